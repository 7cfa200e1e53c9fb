/*
 * Button handlers for the form: the style button edits gridCash through a dialog, two buttons
 * forward to the top-right box handlers, and copy stores the form's geometry and display state in
 * SettingItem for the main form's Copy7303.
 */
using System;
using System.Windows.Forms;


namespace BRIVATIX
{
    public partial class BRIVATIX7303 : TBrivatixForm
    {
        #region 按鈕區域
        /// <summary>
        /// 色彩透明度
        /// </summary>
        private void btnChangeStyle2_Click(object sender, EventArgs e)
        {
            TChangeStyleForm f = new TChangeStyleForm(gridCash, false);
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The grid is repainted only when the dialog closes with OK.
                gridCash.Refresh();
            }
        }

        /// <summary>
        /// 設定按鈕
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }

        /// <summary>
        /// 複製按鈕
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕2_Click();
        }

        /// <summary>
        /// 複製按鈕
        /// </summary>
        public override void btn右上小框按鈕2_Click()
        {
            // Left shifts by -25 and Top by +25, so a form at (100, 100) records (75, 125).
            SetSettingItem("Int", "Left", (Left - 25).ToString(), "false");
            SetSettingItem("Int", "Top", (Top + 25).ToString(), "false");
            SetSettingItem("Int", "Width", Width.ToString(), "false");
            SetSettingItem("Int", "Height", Height.ToString(), "false");
            SetSettingItem("string", "Opacity", Opacity.ToString(), "false");
            SetSettingItem("string", "TopMost", TopMost.ToString(), "false");

            // Runs after all six items are set, so Copy7303 receives the updated SettingItem.
            Global.frmMain.Copy7303(SettingItem);
        }

        #endregion
    } //end class
} //end namespace
