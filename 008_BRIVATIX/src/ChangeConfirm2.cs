/*
 * Shows a small confirmation dialog for an order action: new, delete, reduce, chase, change price,
 * reverse offset, or a typed-in price. The constructor sets the colour, title, button text and
 * buy/sell choice from the action type and side code, then centres the dialog over its owner. On
 * OK the price or quantity box is validated first. Most actions then just close with DialogResult
 * OK. The typed-price action checks the owning window's manual-order quantity and price limits and
 * sends a limit ROD order itself, and can stay open for more entries.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Order;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX
{
    public class ChangeConfirm2 : Form
    {
        #region 宣告
        private Button btnOK;
        private Button btnCancel;
        private Label Label1;
        public IntegerTextBox textBox_Price;
        private GroupBox groupBox1;
        public RadioButton rbnSell;
        public RadioButton rbnBuy;
        private BRIVATIX72052 frm72052;	//for 自鍵價位
        /// <summary>
        /// Keeps the action type passed to the constructor so btnOK_Click can tell the typed-price
        /// action apart from the confirm-only ones.
        /// </summary>
        private string Type;

        /// <summary>
        /// Read only on the typed-price path, where it decides whether the dialog closes after each
        /// order is sent.
        /// </summary>
        private CheckBox cbxAutoClose;
        #endregion

        #region 初始設定
        /// <summary>
        /// 必要的設計工具變數
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ChangeConfirm2(string strType, object comm_id, string bs, object frmOwner)
        {
            InitializeComponent();
            // A null product or side shows an error and stops here, so the dialog keeps its
            // designer defaults: title "確認", OK text "送單", buy checked.
            if (comm_id == null || bs == null)
            { MessageBox.Show("商品或買賣別 資訊錯誤!!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

            Type = strType;
            // The owner must be an BRIVATIX72052; any other type makes this cast throw.
            frm72052 = (BRIVATIX72052)frmOwner;
            if (frm72052 != null) this.TopMost = frm72052.TopMost;
            // Side codes "1" and "2" are turned into "B" and "S" so the checks below compare
            // letters only.
            if (bs == "1") bs = "B";	//Buy
            else if (bs == "2") bs = "S";	//Sell

            //依不同下單顯示不同底色 
            if (strType == "新" || strType == "減" || strType == "追" || strType == "改" || strType == "沖" || strType == "自鍵價位")
            {
                // When ColorBF is black, fixed default colours are used instead of the colour
                // settings. For example, a new buy order with ColorBF black gets RGB(255,192,192).
                if (bs.ToString() == "B")
                { if (ColorSetting.Instance.ColorBF == Color.Black)
                    {
                        this.BackColor = Color.FromArgb(255, 192, 192);
                    } else
                    {
                        this.BackColor = ColorSetting.Instance.ColorBF;
                    }
                }
                else if (bs.ToString() == "S")
                {
                    if (ColorSetting.Instance.ColorBF == Color.Black)
                    {
                        this.BackColor = Color.PaleGreen;
                    } else
                    {
                        this.BackColor = ColorSetting.Instance.ColorSF;
                    }
                }
            }
            else
            {
                // Delete and any other action type not listed above get the paler buy and sell
                // colours.
                if (bs.ToString() == "B")
                { if (ColorSetting.Instance.ColorBF == Color.Black)
                    {
                        this.BackColor = Color.FromArgb(255, 240, 240);
                    } else
                    {
                        this.BackColor = ColorSetting.Instance.ColorBC;
                    }
                }
                else if (bs.ToString() == "S")
                {
                    if (ColorSetting.Instance.ColorBF == Color.Black)
                    {
                        this.BackColor = Color.FromArgb(240, 240, 255);
                    }
                    else
                    {
                        this.BackColor = ColorSetting.Instance.ColorSC;
                    }
                }
            }
            //買賣別
            if (strType != "沖" && bs.ToString() == "B" || (strType == "沖" && bs.ToString() == "S") || bs.ToString() == "") //沖銷反向
            {
                this.rbnBuy.Checked = true;
            }
            else
            {
                this.rbnSell.Checked = true;
            }

            // Each case sets the title and OK text. New and delete hide the input box, reduce
            // relabels it to lots, and chase, change price and reverse keep the price label.
            switch (strType)
            {
                case "新":
                    this.Text = "確認下單";
                    this.Label1.Visible = false;
                    textBox_Price.Visible = false;
                    // Any side other than "B" labels the button "賣".
                    if (bs.ToString() == "B")
                        btnOK.Text = "買";
                    else
                        btnOK.Text = "賣";
                    break;
                case "刪":
                    this.Text = "確認刪單";
                    this.Label1.Visible = false;
                    textBox_Price.Visible = false;
                    btnOK.Text = "刪單";
                    break;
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
                    if (bs.ToString() == "B")
                        btnOK.Text = "買";
                    else
                        btnOK.Text = "賣";
                    break;
                case "自鍵價位":
                    this.Text = string.Format("商品：{0} 自鍵價位", comm_id);

                    // Uses frm72052 without a null check, so this action needs a non-null owner.
                    // In manual-order mode the side radios are locked to the preset side.
                    if (frm72052.miniTradePlus1.isManualOrder == true)
                        this.groupBox1.Enabled = false;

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
                // A Form or a UserControl owner gives its client area in screen coordinates. For
                // any other owner type the rectangle stays empty at (0,0).
                Rectangle rect = new Rectangle();
                if (frmOwner is Form)
                {
                    rect = ((Form)frmOwner).RectangleToScreen(((Form)frmOwner).ClientRectangle);
                }
                if (frmOwner is UserControl)
                {
                    rect = ((UserControl)frmOwner).RectangleToScreen(((UserControl)frmOwner).ClientRectangle);
                }

                // Centres on the owner. For example, if rect.Left is 100, rect.Width is 400 and
                // the dialog's Width is 200, then Left = 100 + 200 - 100 = 200.
                this.Left = rect.Left + rect.Width / 2 - Size.Width / 2;
                this.Top = rect.Top + rect.Height / 2 - Size.Height / 2;
            }
            GetFocus();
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
        /// <summary>
        /// 設計工具支援所需的方法 - 不要使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbnSell = new System.Windows.Forms.RadioButton();
            this.rbnBuy = new System.Windows.Forms.RadioButton();
            this.cbxAutoClose = new System.Windows.Forms.CheckBox();
            this.textBox_Price = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnOK.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOK.Location = new System.Drawing.Point(20, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(68, 31);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "送單";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnCancel.Location = new System.Drawing.Point(110, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 31);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(11, 78);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(56, 17);
            this.Label1.TabIndex = 5;
            this.Label1.Text = "委託價：";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbnSell);
            this.groupBox1.Controls.Add(this.rbnBuy);
            this.groupBox1.Location = new System.Drawing.Point(12, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(162, 54);
            this.groupBox1.TabIndex = 286;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "買賣別";
            // 
            // rbnSell
            // 
            this.rbnSell.AutoSize = true;
            this.rbnSell.Font = new System.Drawing.Font("新細明體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rbnSell.ForeColor = System.Drawing.Color.Green;
            this.rbnSell.Location = new System.Drawing.Point(92, 17);
            this.rbnSell.Name = "rbnSell";
            this.rbnSell.Size = new System.Drawing.Size(49, 25);
            this.rbnSell.TabIndex = 1;
            this.rbnSell.Text = "賣";
            this.rbnSell.UseVisualStyleBackColor = true;
            // 
            // rbnBuy
            // 
            this.rbnBuy.AutoSize = true;
            this.rbnBuy.Checked = true;
            this.rbnBuy.Font = new System.Drawing.Font("新細明體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rbnBuy.ForeColor = System.Drawing.Color.Red;
            this.rbnBuy.Location = new System.Drawing.Point(23, 17);
            this.rbnBuy.Name = "rbnBuy";
            this.rbnBuy.Size = new System.Drawing.Size(49, 25);
            this.rbnBuy.TabIndex = 0;
            this.rbnBuy.TabStop = true;
            this.rbnBuy.Text = "買";
            this.rbnBuy.UseVisualStyleBackColor = true;
            // 
            // cbxAutoClose
            // 
            this.cbxAutoClose.AutoSize = true;
            this.cbxAutoClose.Checked = true;
            this.cbxAutoClose.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxAutoClose.Location = new System.Drawing.Point(54, 154);
            this.cbxAutoClose.Name = "cbxAutoClose";
            this.cbxAutoClose.Size = new System.Drawing.Size(120, 16);
            this.cbxAutoClose.TabIndex = 287;
            this.cbxAutoClose.Text = "送單後關閉鍵入框";
            this.cbxAutoClose.UseVisualStyleBackColor = true;
            // 
            // textBox_Price
            // 
            this.textBox_Price.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Price.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_Price.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Price.Location = new System.Drawing.Point(69, 70);
            this.textBox_Price.Name = "textBox_Price";
            this.textBox_Price.Size = new System.Drawing.Size(105, 29);
            this.textBox_Price.TabIndex = 7;
            // 
            // ChangeConfirm2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(190, 180);
            this.Controls.Add(this.cbxAutoClose);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBox_Price);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ChangeConfirm2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "確認";
            this.Activated += new System.EventHandler(this.ChangeConfirm_Activated);
            this.Load += new System.EventHandler(this.ChangeConfirm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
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
                try
                {
                    // double.Parse throws on text that isn't a number, and that exception lands in
                    // the same catch, so its own message is shown as the warning.
                    if (textBox_Price.Text.Trim() == "" || double.Parse(textBox_Price.Text.Trim()) == 0)
                    {
                        String Msg = "";
                        // The label text shows whether the box holds a lot count (reduce) or a
                        // price, and so picks the prompt.
                        if (Label1.Text.IndexOf("口數") >= 0)
                        {
                            Msg = "請輸入委託口數 !!";
                        }
                        else
                        {
                            Msg = "請輸入委託價格 !!";
                        }
                        // The exception is only used to jump to the shared warning box and return
                        // without confirming.
                        throw (new Exception(Msg));
                    }
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.Message, "注意",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                // A hidden box is emptied so that stale text never goes along with new or delete
                // confirmations.
                textBox_Price.Text = "";
            }
            if (Type == "自鍵價位")
            {
                string strPrice = textBox_Price.Text.Trim();
                double dPrice;

                // Unlike the check above, a bad price here is only logged, and the dialog stays
                // open with no message.
                if (!double.TryParse(strPrice, out dPrice))
                {
                    Logger.TraceLog(this.Name + " 使用自鍵價位:價格輸入錯誤");
                    return;
                }

                Logger.TraceLog(this.Name, " 使用自鍵價位:OK", strPrice);

                YOrder.SideEnum side = rbnBuy.Checked == true ? YOrder.SideEnum.買 : YOrder.SideEnum.賣;

                // The lot limit counts the already filled quantity plus the own resting bid (for
                // buy) or ask (for sell) plus this order. For example, cumulative 3, own bid 2,
                // order 1 and limit 5 give 6 > 5, so the order is refused.
                if (frm72052.isManualOrder == true)
                {
                    int nAsk = lib.ConvertSafe<int>(frm72052.miniTradePlus1.DtOwnBidAsk.Rows[0]["OwnAsk"]);
                    int nBid = lib.ConvertSafe<int>(frm72052.miniTradePlus1.DtOwnBidAsk.Rows[0]["OwnBid"]);
                    int nOrderQty = lib.ConvertSafe<int>(frm72052.miniTradePlus1.txtQty.Text);

                    if (side == YOrder.SideEnum.買)
                    {
                        if (frm72052.miniTradePlus1.ManualCumQty + nBid + nOrderQty > frm72052.miniTradePlus1.ManualOrderQty)
                        {
                            MessageBox.Show("超過限制口數 " + frm72052.miniTradePlus1.ManualOrderQty);
                            return;
                        }
                    }

                    if (side == YOrder.SideEnum.賣)
                    {
                        if (frm72052.miniTradePlus1.ManualCumQty + nAsk + nOrderQty > frm72052.miniTradePlus1.ManualOrderQty)
                        {
                            MessageBox.Show("超過限制口數 " + frm72052.miniTradePlus1.ManualOrderQty);
                            return;
                        }
                    }

                    // An empty or zero limit skips the price check.
                    if (frm72052.miniTradePlus1.ManualPriceLimit.Trim().Length > 0)
                    {
                        double dPriceLimit = lib.ConvertSafe<double>(frm72052.miniTradePlus1.ManualPriceLimit);
                        double dPriceLast = dPrice;

                        //任一錯，都會終止
                        if (dPriceLimit != 0)
                        {
                            // With ManualIsOver true the price must be at least the limit, and
                            // with it false at most the limit. For example, a limit of 100 with
                            // ManualIsOver true refuses a price of 99.
                            if (frm72052.miniTradePlus1.ManualIsOver == true && dPriceLimit > dPriceLast ||
                                frm72052.miniTradePlus1.ManualIsOver == false && dPriceLimit < dPriceLast)
                            {
                                lib.ShowErrorBox("超過限制價格 (" + dPriceLimit + ")。");
                                return;
                            }
                        }
                    }
                }

                // The quantity comes from the trading panel's quantity box, not from this dialog,
                // and is converted to UInt16. The order is always sent as a limit ROD order.
                frm72052.SendOrder(frm72052.Packet, side, strPrice,
                    lib.ConvertSafe<UInt16>(frm72052.miniTradePlus1.txtQty.Text),
                    YOrder.LimitEnum.限價, YOrder.TmInForceEnum.ROD);

                if (this.cbxAutoClose.Checked)
                {
                    this.Close();
                }
                else
                {
                    // Staying open clears the price and puts the cursor back in the box so the
                    // next price can be typed at once.
                    GetFocus();
                    this.textBox_Price.Clear();
                }
                // This path sends the order itself and returns without setting DialogResult.
                return;
            }

            // Confirm-only actions report OK through DialogResult to the code that opened the
            // dialog.
            this.Close();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Logger.TraceLog(this.Name + " 使用手動送單:Cancel");
            this.Close();
            this.DialogResult = DialogResult.Cancel;
        }

        private void ChangeConfirm_Load(object sender, System.EventArgs e)
        {
            // Focus is set on Load and again on every Activated, so typing always goes into the
            // input box.
            GetFocus();
        }
        private void GetFocus()
        {
            textBox_Price.Focus();
        }

        private void ChangeConfirm_Activated(object sender, System.EventArgs e)
        {
            textBox_Price.Focus();
        }

        /// <summary>
        /// Outside the reverse-offset title, this resets the button to "改價" and enables the input.
        /// For reverse offset it takes the side from the back colour, and a colour that matches
        /// neither ColorBF nor ColorSF leaves the button text empty.
        /// </summary>
        private void chk_Now_CheckedChanged(object sender, System.EventArgs e)
        {

            //沖銷
            if (this.Text != "確認反向沖銷")
            {
                btnOK.Text = "改價";
                textBox_Price.Enabled = true;
            }
            else
            {
                if (this.BackColor == ColorSetting.Instance.ColorBF)
                {
                    this.btnOK.Text = "買";
                }
                else if (this.BackColor == ColorSetting.Instance.ColorSF)
                {
                    this.btnOK.Text = "賣";
                }
                else
                {
                    this.btnOK.Text = "";
                }
            }
        }

        private void textBox_Price_TextChanged(object sender, EventArgs e)
        {
            
        }
        #endregion
    }
}
