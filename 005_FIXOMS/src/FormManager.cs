/*
 * Keeps at most one live instance of each of several forms in static fields. An open method
 * creates and shows a form when its field is null or disposed, and otherwise focuses the existing
 * one. Each method then sets the window state to normal, except the ER editor's, which keeps its
 * current state.
 */
using System.Windows.Forms;
using System.Data;
using FIXOMS.ER;

namespace FIXOMS
{
    public class FormManager
    {
        public static frmEditER frmEditER;
        public static FIXOMS162 Window162;
        public static FIXOMS171 Window171;
        public static FIXOMS535 Window535;
        public static FIXOMS538 Window538;

        public static void Openfrm162()
        {
            // A closed form reports IsDisposed, so the next call builds a fresh instance instead
            // of focusing a dead one.
            if (Window162 == null || Window162.IsDisposed)
            {
                Window162 = new FIXOMS162();
                Window162.Show();
            }
            else
            {
                Window162.Focus();
            }
            Window162.WindowState = FormWindowState.Normal;
        }

        public static void Openfrm171(int ParentForm)
        {
            // Any value other than 1 makes the call do nothing.
            if (ParentForm == 1)
            {
                if (Window171 == null || Window171.IsDisposed)
                {
                    Window171 = new FIXOMS171();
                    Window171.MdiParent = Global.frm533;
                    Window171.Show();
                }
                else
                {
                    Window171.Focus();
                }
                Window171.WindowState = FormWindowState.Normal;
            }

        }
        public static void Openfrm535()
        {
            if (Window535 == null || Window535.IsDisposed)
            {
                Window535 = new FIXOMS535();
                Window535.Show();
            }
            else
            {
                Window535.Focus();
            }
            Window535.WindowState = FormWindowState.Normal;
        }

        public static void OpenfrmEditER()
        {
            if (frmEditER == null || frmEditER.IsDisposed)
            {
                frmEditER = new frmEditER();
                frmEditER.Show();
            }
            else
            {
                frmEditER.Focus();
            }
        }
        public static void Openfrm538(DataRow dr)
        {
            if (Window538 == null || Window538.IsDisposed)
            {
                Window538 = new FIXOMS538();
                // The row is loaded before Show, so the form already holds the data when it first
                // appears.
                Window538.LoadData(dr);
                Window538.Show();
            }
            else
            {
                // The existing window is reused but reloaded, so the row passed last replaces what
                // it showed before.
                Window538.LoadData(dr);
                Window538.Focus();
            }
            Window538.WindowState = FormWindowState.Normal;
        }
    }
}
