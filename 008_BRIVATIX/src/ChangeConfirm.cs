/*
 * Builds a confirm box for the order action named by strType, tinted by buy or sell, with a text
 * box for a new price or quantity that only some actions show. The constructor sets the colours,
 * captions and placement. btnOK_Click checks the box before closing with DialogResult.OK, and the
 * caller then reads textBox_Price. 取消 or Escape closes with Cancel through CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX
{
    /// <summary>
    /// Confirmation box of an order action (新/刪/減/追/改/沖): shows the order text the caller
    /// passes, asks for the new price or quantity where the action needs one (textBox_Price) and
    /// ends with DialogResult.OK when confirmed.
    /// </summary>
    public class ChangeConfirm : Form
    {
        #region 宣告
        private Button btnOK;
        private Button btnCancel;
        private Label Label1;
        private Label lblInfo;
        /// <summary>
        /// Public so the opener can read the entered price or quantity after the dialog returns OK.
        /// </summary>
        public IntegerTextBox textBox_Price;
        #endregion

        #region 初始設定
        /// <summary>
        /// 必要的設計工具變數
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// bs may be "1"/"2" or "B"/"S"; frmOwner may be a Form, a UserControl or null.
        /// </summary>
        public ChangeConfirm(string strType, object comm_id, object bs, object frmOwner)
        {
            InitializeComponent();
            // On a missing symbol or side the error shows and the box keeps the designer defaults:
            // title 確認, button 送單, price box visible.
            if (comm_id == null || bs == null)
            { MessageBox.Show("商品或買賣別 資訊錯誤!!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

            string side = bs.ToString();
            if (side == "1") side = "B";	//Buy
            else if (side == "2") side = "S";	//Sell

            this.lblInfo.Text = comm_id.ToString();

            //依不同下單顯示不同底色 
            if (strType == "新" || strType == "減" || strType == "追" || strType == "改" || strType == "沖")
            {
                // With ColorBF black, fixed light colours replace the scheme; e.g. a new buy gets
                // (255,192,192) and a deleted sell (240,240,255). The sell branches also test
                // ColorBF.
                if (side == "B")
                    this.BackColor = ColorSetting.Instance.ColorBF == Color.Black ? Color.FromArgb(255, 192, 192) : ColorSetting.Instance.ColorBF;
                else if (side == "S")
                    this.BackColor = ColorSetting.Instance.ColorBF == Color.Black ? Color.PaleGreen : ColorSetting.Instance.ColorSF;
            }
            else
            {
                if (side == "B")
                    this.BackColor = ColorSetting.Instance.ColorBF == Color.Black ? Color.FromArgb(255, 240, 240) : ColorSetting.Instance.ColorBC;
                else if (side == "S")
                    this.BackColor = ColorSetting.Instance.ColorBF == Color.Black ? Color.FromArgb(240, 240, 255) : ColorSetting.Instance.ColorSC;
            }

            // Any other strType keeps the designer caption, button text and visible price box.
            switch (strType)
            {
                case "新":
                    this.Text = "確認下單";
                    this.Label1.Visible = false;
                    textBox_Price.Visible = false;
                    btnOK.Text = side == "B" ? "買" : "賣";
                    break;
                case "刪":
                    this.Text = "確認刪單";
                    this.Label1.Visible = false;
                    textBox_Price.Visible = false;
                    btnOK.Text = "刪單";
                    break;
                // 減 reuses the price box for a quantity; btnOK_Click picks its warning from this
                // label text.
                case "減":
                    this.Text = "確認減量";
                    this.Label1.Text = "口數：";
                    btnOK.Text = "減量";
                    break;
                case "追":
                    this.Text = "確認追單";
                    btnOK.Text = "追市價";
                    break;
                case "改":
                    this.Text = "確認改單";
                    btnOK.Text = "改價";
                    break;
                case "沖":
                    this.Text = "確認反向沖銷";
                    // 沖銷反向: the closing order takes the other side.
                    btnOK.Text = side == "B" ? "賣" : "買";
                    break;
            }

            // 設定對齊位置
            if (frmOwner == null)
            {
                this.StartPosition = FormStartPosition.CenterParent;
                this.TopMost = true;
            }
            else
            {
                // Stays empty when frmOwner is neither a Form nor a UserControl, which puts the
                // dialog's centre on the screen's top-left corner.
                Rectangle rect = new Rectangle();
                if (frmOwner is Form)
                {
                    this.TopMost = ((Form)frmOwner).TopMost;
                    rect = ((Form)frmOwner).RectangleToScreen(((Form)frmOwner).ClientRectangle);
                }
                if (frmOwner is UserControl)
                {
                    rect = ((UserControl)frmOwner).RectangleToScreen(((UserControl)frmOwner).ClientRectangle);
                }
                // Centres on the owner's client area; e.g. an owner at (100,200) sized 400x300 and
                // a dialog 230x220 give Left 100+200-115=185 and Top 200+150-110=240.
                this.Left = rect.Left + rect.Width / 2 - Size.Width / 2;
                this.Top = rect.Top + rect.Height / 2 - Size.Height / 2;
            }
        }
        #endregion

        #region Windows Form 設計工具產生之解構程式
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 程式
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.textBox_Price = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(200, 90);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(11, 110);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(56, 17);
            this.Label1.TabIndex = 5;
            this.Label1.Text = "委託價：";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_Price
            // 
            this.textBox_Price.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Price.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_Price.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Price.Location = new System.Drawing.Point(69, 104);
            this.textBox_Price.Name = "textBox_Price";
            this.textBox_Price.Size = new System.Drawing.Size(140, 29);
            this.textBox_Price.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnOK.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOK.Location = new System.Drawing.Point(30, 145);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 31);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "送單";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnCancel.Location = new System.Drawing.Point(122, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 31);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // ChangeConfirm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(224, 188);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.textBox_Price);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "ChangeConfirm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "確認";
            this.Activated += new System.EventHandler(this.ChangeConfirm_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region 事件處理程式
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            //委託價為0則提示不能送單
            if (textBox_Price.Visible == true)
            {
                double value;
                // Blank, non-numeric or zero text keeps the dialog open.
                if (textBox_Price.Text.Trim() == "" || !double.TryParse(textBox_Price.Text.Trim(), out value) || value == 0)
                {
                    // The label tells a quantity from a price, so 減 warns about 口數 and the other
                    // actions about 價格.
                    MessageBox.Show(Label1.Text.IndexOf("口數") >= 0 ? "請輸入委託口數 !!" : "請輸入委託價格 !!", "注意",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                // A hidden box is emptied, so after 新 or 刪 the caller reads an empty string.
                textBox_Price.Text = "";
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void ChangeConfirm_Activated(object sender, System.EventArgs e)
        {
            // Runs on every activation, so typing goes straight into the box when it is shown.
            if (textBox_Price.Visible) textBox_Price.Focus();
            else btnOK.Focus();
        }
        #endregion
    }
}
