/*
 * Fills a reused list window from one order row. The AmendedTag text is split into tag and value
 * pairs, and each tag becomes a column name, so the row's current value can sit beside the amended
 * one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace FIXOMS.F500
{
    /// <summary>
    /// Replace Info: lists the fields that a pending replace amends (AmendedTag, entries split by
    /// char 2, tag and value by char 3, as DAL.ProcAmendedTag reads it), with the order's current
    /// value beside the new one. It is made once and hidden on close; closing enables 533 again.
    /// </summary>
    public class frmReplaceInfo : System.Windows.Forms.Form
    {
        internal System.Windows.Forms.ListView lvInfo;

        public frmReplaceInfo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lvInfo = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            //
            // lvInfo
            //
            this.lvInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvInfo.View = System.Windows.Forms.View.Details;
            this.lvInfo.FullRowSelect = true;
            this.lvInfo.Columns.Add("Field", 140);
            this.lvInfo.Columns.Add("Order", 160);
            this.lvInfo.Columns.Add("Replace", 160);
            this.lvInfo.Name = "lvInfo";
            //
            // frmReplaceInfo
            //
            this.ClientSize = new System.Drawing.Size(480, 85);
            this.Controls.Add(this.lvInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "frmReplaceInfo";
            this.Text = "Replace Info";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReplaceInfo_FormClosing);
            this.ResumeLayout(false);
        }

        public void SelCol(DataRow dr, Point pLoc, Size sz)
        {
            this.Location = pLoc;
            this.Size = sz;
            this.Text = "Replace Info - OrderID " + dr["OrderID"].ToString();
            this.lvInfo.Items.Clear();
            // For example, "44" char 3 "10.5" char 2 "38" char 3 "2000" gives two entries: tag 44
            // with value 10.5 and tag 38 with value 2000.
            string[] AmendedTagArray = dr["AmendedTag"].ToString().Split(Convert.ToChar(2));
            for (int i = 0; i < AmendedTagArray.Length; i++)
            {
                int FIXPos = AmendedTagArray[i].IndexOf(Convert.ToChar(3));
                // The first entry without char 3 stops the loop and drops any entries after it;
                // the empty piece left by a trailing char 2 ends it this way.
                if (FIXPos == -1) break;
                string fixTag = AmendedTagArray[i].Substring(0, FIXPos);
                string fixVal = AmendedTagArray[i].Substring(FIXPos + 1);
                string colName = FIXParser.htTagNameMap.Contains(fixTag) ? FIXParser.htTagNameMap[fixTag].ToString() : fixTag;
                // If the row's table has no column by that name, the Order cell is left empty.
                string orig = dr.Table.Columns.Contains(colName) ? dr[colName].ToString() : "";
                this.lvInfo.Items.Add(new ListViewItem(new string[] { colName, orig, fixVal }));
            }
        }

        private void frmReplaceInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close becomes a hide, which keeps the instance for the next SelCol;
            // other close reasons let the form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            // This runs for every close reason, whether the form was hidden or closed.
            if (Global.frm533 != null && !Global.frm533.IsDisposed)
            {
                Global.frm533.Enabled = true;
            }
        }
    }
}
