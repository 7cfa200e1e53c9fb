using System;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// Extra confirmation of 7227 when a legal trader's block order reaches 1000 lots in total:
    /// OK is available only after the trader ticks the confirmation.
    /// </summary>
    public partial class BRIVATIX72271 : Form
    {
        public BRIVATIX72271()
        {
            InitializeComponent();
        }

        private void chkConfirm_CheckedChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = chkConfirm.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Logger.TraceLog("[BRIVATIX72271]鉅額委託確認");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
