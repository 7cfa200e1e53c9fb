/*
 * Shows the eight order-confirmation, failure-prompt and sound flags of Global.PersonalSetting as
 * check boxes. On save it writes them back to the shared in-memory setting and, one named entry
 * per flag, through MDBPersonalSetting. Load fills the boxes, and Cancel only closes the form,
 * leaving both copies unchanged.
 */
using System;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// 下單設定: the order confirmations, failure prompts and sounds of Global.PersonalSetting,
    /// saved to the personal settings under the names LoadPersonalSettingFromMDB reads.
    /// </summary>
    public partial class BRIVATIXOrderSet : TBrivatixForm
    {
        public BRIVATIXOrderSet()
        {
            // Set before InitializeComponent, so the value is in place before the designer code
            // builds the controls.
            Is顯示右上小框 = false;
            InitializeComponent();
        }

        private void BRIVATIXOrderSet_Load(object sender, EventArgs e)
        {
            // Load runs after InitializeComponent, so every box exists; each box is refilled from
            // the shared setting whenever Load fires.
            chkConfirmOrder.Checked = Global.PersonalSetting.ConfirmOrder;
            chkConfirmCancel.Checked = Global.PersonalSetting.ConfirmCancel;
            chkConfirmTouch.Checked = Global.PersonalSetting.ConfirmTouch;
            chkPromptOrderFail.Checked = Global.PersonalSetting.PromptOrderFail;
            chkPromptCancelFail.Checked = Global.PersonalSetting.PromptCancelFail;
            chkWavOrder.Checked = Global.PersonalSetting.WavOrder;
            chkWavDeal.Checked = Global.PersonalSetting.WavDeal;
            chkWavFail.Checked = Global.PersonalSetting.WavFail;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Memory is updated before persisting, so if a call below throws, the new values
            // already apply in this session while the form stays open.
            Global.PersonalSetting.ConfirmOrder = chkConfirmOrder.Checked;
            Global.PersonalSetting.ConfirmCancel = chkConfirmCancel.Checked;
            Global.PersonalSetting.ConfirmTouch = chkConfirmTouch.Checked;
            Global.PersonalSetting.PromptOrderFail = chkPromptOrderFail.Checked;
            Global.PersonalSetting.PromptCancelFail = chkPromptCancelFail.Checked;
            Global.PersonalSetting.WavOrder = chkWavOrder.Checked;
            Global.PersonalSetting.WavDeal = chkWavDeal.Checked;
            Global.PersonalSetting.WavFail = chkWavFail.Checked;

            // bool.ToString writes "True" or "False"; each key string must match the name used
            // when the setting is read back.
            MDBPersonalSetting.SetMDBPersonalSetting("ConfirmOrder", chkConfirmOrder.Checked.ToString());
            MDBPersonalSetting.SetMDBPersonalSetting("ConfirmCancel", chkConfirmCancel.Checked.ToString());
            MDBPersonalSetting.SetMDBPersonalSetting("ConfirmTouch", chkConfirmTouch.Checked.ToString());
            MDBPersonalSetting.SetMDBPersonalSetting("PromptOrderFail", chkPromptOrderFail.Checked.ToString());
            MDBPersonalSetting.SetMDBPersonalSetting("PromptCancelFail", chkPromptCancelFail.Checked.ToString());
            MDBPersonalSetting.SetMDBPersonalSetting("WavOrder", chkWavOrder.Checked.ToString());
            MDBPersonalSetting.SetMDBPersonalSetting("WavDeal", chkWavDeal.Checked.ToString());
            MDBPersonalSetting.SetMDBPersonalSetting("WavFail", chkWavFail.Checked.ToString());
            // OK tells a caller that used ShowDialog that the values were saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel carries DialogResult.Cancel and is the form's CancelButton, so Escape ends
            // here too and nothing is written.
            this.Close();
        }
    }
}
