/*
 * Static WinForms helpers: fitting a label's font to its width, enabling or disabling child
 * controls by type, and saving and restoring an account selection on a ucGroupAccount. The
 * selection is stored through MDBPersonalSetting as one string holding group, account and sales ID
 * joined by underscores. LoadAccount(string, ...) reads that string and passes it to
 * LoadAccount(ucGroupAccount, string), which splits it and selects matching combo entries. A part
 * containing an underscore would shift the fields on reload.
 */
using System;
using System.Windows.Forms;
using BRIVATIX.Lib;
using BRIVATIX.Script;
using System.Drawing;

namespace BRIVATIX
{
    public class UIHelper
    {
        /// <summary>
        /// GDI畫出label長度，再加大label固定長度，使其相符字數
        /// </summary>
        /// <param name="lblSymbol"></param>
        /// <param name="minSize"></param>
        /// <param name="maxSize"></param>
        public static void mm調整Label字型大小(Label lblSymbol,int minSize,int maxSize)
        {
            float labelSize = 0;
            float textSize = 0;
            bool shrunk = false;
            while (true)
            {
                // A screen Graphics is made on each pass only to measure the text in the label's
                // current font.
                using (Graphics grf = Graphics.FromHwnd(System.IntPtr.Zero))
                {
                    labelSize = lblSymbol.Size.Width;
                    try
                    {
                        var textSizeF = grf.MeasureString(lblSymbol.Text, lblSymbol.Font);
                        textSize = textSizeF.Width;
                    }
                    catch (Exception)
                    {
                        //強制不會再變大
                        textSize = labelSize;
                    }
                }
                // Shrinks by one pixel while the text is wider than the label and grows while more
                // than 10 pixels are spare, but never grows again after a shrink, so the loop
                // cannot switch back and forth: a 100-pixel label usually settles on a font whose
                // text measures between 90 and 100 pixels.
                if (labelSize < textSize && minSize < lblSymbol.Font.Size)
                {
                    // Each step builds a new Arial font in pixel units, so the label's original
                    // font family is replaced after the first change; shrinking stops at minSize
                    // and growing at maxSize.
                    lblSymbol.Font = new Font("Arial", lblSymbol.Font.Size - 1.0f, lblSymbol.Font.Style, GraphicsUnit.Pixel, Convert.ToByte(136));
                    shrunk = true;
                }
                else if (!shrunk && labelSize > textSize + 10 && lblSymbol.Font.Size < maxSize)
                    lblSymbol.Font = new Font("Arial", lblSymbol.Font.Size + 1.0f, lblSymbol.Font.Style, GraphicsUnit.Pixel, Convert.ToByte(136));
                else
                    break;
            }
        }

        public static void LoadAccount(string settingName, ucGroupAccount ui)
        {
            string selectSymbol = MDBPersonalSetting.GetMDBPersonalSetting(settingName);
            if (selectSymbol == null || selectSymbol == "")
                return;
            LoadAccount(ui, selectSymbol);           
        }

        /// <summary>
        /// Writes e.g. "G1_1234567_0001", or "_1234567_0001" when the control has no group;
        /// combo_Actno must have a selected value, since it is converted to a string.
        /// </summary>
        public static void SaveAccount(string settingName, ucGroupAccount ui)
        {
            string groupName = "";
            string actno = "";
            string salesID = "";
            if (ui.hasGroup)
            {
                groupName = ui.combo_Group.Text;
            }
            actno = ui.combo_Actno.SelectedValue.ToString();
            salesID = ui.SalesID;

            

            MDBPersonalSetting.SetMDBPersonalSetting(settingName, groupName + "_" + actno + "_" + salesID);
        }

        /// <summary>
        /// Only direct children whose type equals disableType exactly are changed; nested controls,
        /// subclasses and names listed in exceptions are left alone.
        /// </summary>
        public static void EnabledControl(Control target, Type disableType, bool isEnable,params string[] exceptions)
        {
           foreach (Control ctrl in target.Controls)
            {
                if (ctrl.GetType() == disableType)
                {
                    if (exceptions.Length == 0 || Array.IndexOf(exceptions, ctrl.Name) <= -1)
                    {
                        ctrl.Enabled = isEnable;
                    }
                }
            } 
        }

        public static void LoadAccount(ucGroupAccount ui, string selectSymbol)
        {
            try
            {
                // Fewer than three underscore-separated parts means no usable setting; extra parts
                // are ignored.
                if (selectSymbol.Split('_').Length < 3)
                    return;

                string groupName = selectSymbol.Split('_')[0];
                string actno = selectSymbol.Split('_')[1];
                string salesID = selectSymbol.Split('_')[2];
                if (actno != "")
                {
                    if (ui.hasGroup)
                    {
                        if (groupName != null)
                            ui.combo_Group.SelectedValue = groupName;
                    }
                    // A real sales ID narrows the search to text containing account and sales ID,
                    // e.g. "1234567-0001"; when Global.is模擬撮合 is set the search text is built from
                    // the sales ID alone.
                    if (salesID != "" && salesID != "0000" && salesID != "000")
                    {
                        ui.SalesID = salesID;

                        string workStr = actno + "-" + salesID;
                        if (Global.is模擬撮合)
                        {
                            workStr = "模擬撮合-000" + salesID + "-0000";
                        }
                        // Selects each item in turn until its text contains workStr; with no match
                        // the last item stays selected, and each change raises the combo's
                        // selection events.
                        for (int i = 0; i < ui.combo_Actno.Items.Count; i++)
                        {
                            ui.combo_Actno.SelectedIndex = i;
                            if (ui.combo_Actno.Text.IndexOf(workStr) > -1)
                                break;
                        }
                    }
                    else
                    {
                        // An empty sales ID is set on the control as "0000", while "0000" or "000"
                        // are kept as read, and the search uses the account alone.
                        if (salesID == "")
                            ui.SalesID = "0000";
                        else
                            ui.SalesID = salesID;

                        string workStr = actno;
                        if (Global.is模擬撮合)
                        {
                            workStr = "模擬撮合-000" + salesID + "-0000";
                        }
                        for (int i = 0; i < ui.combo_Actno.Items.Count; i++)
                        {
                            ui.combo_Actno.SelectedIndex = i;
                            if (ui.combo_Actno.Text.IndexOf(workStr) > -1)
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
