namespace BRIVATIX
{
    partial class BRIVATIX72241
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        private void InitializeComponent()
        {
            this.accoutCommoditySelect1 = new BRIVATIX.UserControls.AccoutCommoditySelect();
            this.rbnBuy = new System.Windows.Forms.RadioButton();
            this.rbnSell = new System.Windows.Forms.RadioButton();
            this.lblTotalLot = new System.Windows.Forms.Label();
            this.tbxTotalLot = new System.Windows.Forms.TextBox();
            this.grpPrice = new System.Windows.Forms.GroupBox();
            this.rbnLast = new System.Windows.Forms.RadioButton();
            this.tbxTick = new System.Windows.Forms.TextBox();
            this.rbnMarket = new System.Windows.Forms.RadioButton();
            this.rbnFixed = new System.Windows.Forms.RadioButton();
            this.tbxFixedPrice = new System.Windows.Forms.TextBox();
            this.lblLimit = new System.Windows.Forms.Label();
            this.tbxLimitPrice = new System.Windows.Forms.TextBox();
            this.rbnUp = new System.Windows.Forms.RadioButton();
            this.rbnDown = new System.Windows.Forms.RadioButton();
            this.grpStart = new System.Windows.Forms.GroupBox();
            this.rbnByTime = new System.Windows.Forms.RadioButton();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.rbnByPrice = new System.Windows.Forms.RadioButton();
            this.tbxStartPrice = new System.Windows.Forms.TextBox();
            this.lblRunSec = new System.Windows.Forms.Label();
            this.tbxRunSec = new System.Windows.Forms.TextBox();
            this.lblInterval = new System.Windows.Forms.Label();
            this.tbxIntervalLot = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpPrice.SuspendLayout();
            this.grpStart.SuspendLayout();
            this.SuspendLayout();
            // 
            // accoutCommoditySelect1
            // 
            this.accoutCommoditySelect1.Location = new System.Drawing.Point(8, 8);
            this.accoutCommoditySelect1.Name = "accoutCommoditySelect1";
            this.accoutCommoditySelect1.Size = new System.Drawing.Size(400, 54);
            this.accoutCommoditySelect1.TabIndex = 0;
            // 
            // rbnBuy
            // 
            this.rbnBuy.Checked = true;
            this.rbnBuy.ForeColor = System.Drawing.Color.Red;
            this.rbnBuy.Location = new System.Drawing.Point(8, 68);
            this.rbnBuy.Name = "rbnBuy";
            this.rbnBuy.Size = new System.Drawing.Size(46, 22);
            this.rbnBuy.TabIndex = 1;
            this.rbnBuy.TabStop = true;
            this.rbnBuy.Text = "買";
            // 
            // rbnSell
            // 
            this.rbnSell.ForeColor = System.Drawing.Color.Green;
            this.rbnSell.Location = new System.Drawing.Point(56, 68);
            this.rbnSell.Name = "rbnSell";
            this.rbnSell.Size = new System.Drawing.Size(46, 22);
            this.rbnSell.TabIndex = 2;
            this.rbnSell.Text = "賣";
            // 
            // lblTotalLot
            // 
            this.lblTotalLot.Location = new System.Drawing.Point(112, 70);
            this.lblTotalLot.Name = "lblTotalLot";
            this.lblTotalLot.Size = new System.Drawing.Size(44, 20);
            this.lblTotalLot.Text = "總口數";
            // 
            // tbxTotalLot
            // 
            this.tbxTotalLot.Location = new System.Drawing.Point(158, 68);
            this.tbxTotalLot.Name = "tbxTotalLot";
            this.tbxTotalLot.Size = new System.Drawing.Size(50, 22);
            this.tbxTotalLot.TabIndex = 3;
            this.tbxTotalLot.Text = "1";
            this.tbxTotalLot.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblInterval
            // 
            this.lblInterval.Location = new System.Drawing.Point(216, 70);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(68, 20);
            this.lblInterval.Text = "每次口數";
            // 
            // tbxIntervalLot
            // 
            this.tbxIntervalLot.Location = new System.Drawing.Point(286, 68);
            this.tbxIntervalLot.Name = "tbxIntervalLot";
            this.tbxIntervalLot.Size = new System.Drawing.Size(50, 22);
            this.tbxIntervalLot.TabIndex = 4;
            this.tbxIntervalLot.Text = "1";
            this.tbxIntervalLot.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rbnLast
            // 
            this.rbnLast.Checked = true;
            this.rbnLast.Location = new System.Drawing.Point(8, 18);
            this.rbnLast.Name = "rbnLast";
            this.rbnLast.Size = new System.Drawing.Size(80, 20);
            this.rbnLast.TabIndex = 0;
            this.rbnLast.TabStop = true;
            this.rbnLast.Text = "成交價 +/-";
            // 
            // tbxTick
            // 
            this.tbxTick.Location = new System.Drawing.Point(90, 17);
            this.tbxTick.Name = "tbxTick";
            this.tbxTick.Size = new System.Drawing.Size(40, 22);
            this.tbxTick.TabIndex = 1;
            this.tbxTick.Text = "0";
            this.tbxTick.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rbnMarket
            // 
            this.rbnMarket.Location = new System.Drawing.Point(140, 18);
            this.rbnMarket.Name = "rbnMarket";
            this.rbnMarket.Size = new System.Drawing.Size(56, 20);
            this.rbnMarket.TabIndex = 2;
            this.rbnMarket.Text = "市價";
            // 
            // rbnFixed
            // 
            this.rbnFixed.Location = new System.Drawing.Point(200, 18);
            this.rbnFixed.Name = "rbnFixed";
            this.rbnFixed.Size = new System.Drawing.Size(76, 20);
            this.rbnFixed.TabIndex = 3;
            this.rbnFixed.Text = "指定價格";
            // 
            // tbxFixedPrice
            // 
            this.tbxFixedPrice.Location = new System.Drawing.Point(278, 17);
            this.tbxFixedPrice.Name = "tbxFixedPrice";
            this.tbxFixedPrice.Size = new System.Drawing.Size(70, 22);
            this.tbxFixedPrice.TabIndex = 4;
            this.tbxFixedPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblLimit
            // 
            this.lblLimit.Location = new System.Drawing.Point(8, 48);
            this.lblLimit.Name = "lblLimit";
            this.lblLimit.Size = new System.Drawing.Size(80, 20);
            this.lblLimit.Text = "限制價格(0無)";
            // 
            // tbxLimitPrice
            // 
            this.tbxLimitPrice.Location = new System.Drawing.Point(90, 45);
            this.tbxLimitPrice.Name = "tbxLimitPrice";
            this.tbxLimitPrice.Size = new System.Drawing.Size(70, 22);
            this.tbxLimitPrice.TabIndex = 5;
            this.tbxLimitPrice.Text = "0";
            this.tbxLimitPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rbnUp
            // 
            this.rbnUp.Checked = true;
            this.rbnUp.Location = new System.Drawing.Point(170, 46);
            this.rbnUp.Name = "rbnUp";
            this.rbnUp.Size = new System.Drawing.Size(56, 20);
            this.rbnUp.TabIndex = 6;
            this.rbnUp.TabStop = true;
            this.rbnUp.Text = "以上";
            // 
            // rbnDown
            // 
            this.rbnDown.Location = new System.Drawing.Point(228, 46);
            this.rbnDown.Name = "rbnDown";
            this.rbnDown.Size = new System.Drawing.Size(56, 20);
            this.rbnDown.TabIndex = 7;
            this.rbnDown.Text = "以下";
            // 
            // grpPrice
            // 
            this.grpPrice.Controls.Add(this.rbnLast);
            this.grpPrice.Controls.Add(this.tbxTick);
            this.grpPrice.Controls.Add(this.rbnMarket);
            this.grpPrice.Controls.Add(this.rbnFixed);
            this.grpPrice.Controls.Add(this.tbxFixedPrice);
            this.grpPrice.Controls.Add(this.lblLimit);
            this.grpPrice.Controls.Add(this.tbxLimitPrice);
            this.grpPrice.Controls.Add(this.rbnUp);
            this.grpPrice.Controls.Add(this.rbnDown);
            this.grpPrice.Location = new System.Drawing.Point(8, 96);
            this.grpPrice.Name = "grpPrice";
            this.grpPrice.Size = new System.Drawing.Size(400, 76);
            this.grpPrice.TabIndex = 5;
            this.grpPrice.TabStop = false;
            this.grpPrice.Text = "委託價格";
            // 
            // rbnByTime
            // 
            this.rbnByTime.Checked = true;
            this.rbnByTime.Location = new System.Drawing.Point(8, 18);
            this.rbnByTime.Name = "rbnByTime";
            this.rbnByTime.Size = new System.Drawing.Size(70, 20);
            this.rbnByTime.TabIndex = 0;
            this.rbnByTime.TabStop = true;
            this.rbnByTime.Text = "時間區間";
            // 
            // dtpStart
            // 
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpStart.Location = new System.Drawing.Point(80, 17);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.ShowUpDown = true;
            this.dtpStart.Size = new System.Drawing.Size(90, 22);
            this.dtpStart.TabIndex = 1;
            // 
            // dtpEnd
            // 
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpEnd.Location = new System.Drawing.Point(176, 17);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.ShowUpDown = true;
            this.dtpEnd.Size = new System.Drawing.Size(90, 22);
            this.dtpEnd.TabIndex = 2;
            // 
            // rbnByPrice
            // 
            this.rbnByPrice.Location = new System.Drawing.Point(8, 46);
            this.rbnByPrice.Name = "rbnByPrice";
            this.rbnByPrice.Size = new System.Drawing.Size(70, 20);
            this.rbnByPrice.TabIndex = 3;
            this.rbnByPrice.Text = "觸發價";
            // 
            // tbxStartPrice
            // 
            this.tbxStartPrice.Location = new System.Drawing.Point(80, 45);
            this.tbxStartPrice.Name = "tbxStartPrice";
            this.tbxStartPrice.Size = new System.Drawing.Size(70, 22);
            this.tbxStartPrice.TabIndex = 4;
            this.tbxStartPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblRunSec
            // 
            this.lblRunSec.Location = new System.Drawing.Point(160, 48);
            this.lblRunSec.Name = "lblRunSec";
            this.lblRunSec.Size = new System.Drawing.Size(60, 20);
            this.lblRunSec.Text = "執行秒數";
            // 
            // tbxRunSec
            // 
            this.tbxRunSec.Location = new System.Drawing.Point(222, 45);
            this.tbxRunSec.Name = "tbxRunSec";
            this.tbxRunSec.Size = new System.Drawing.Size(50, 22);
            this.tbxRunSec.TabIndex = 5;
            this.tbxRunSec.Text = "60";
            this.tbxRunSec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // grpStart
            // 
            this.grpStart.Controls.Add(this.rbnByTime);
            this.grpStart.Controls.Add(this.dtpStart);
            this.grpStart.Controls.Add(this.dtpEnd);
            this.grpStart.Controls.Add(this.rbnByPrice);
            this.grpStart.Controls.Add(this.tbxStartPrice);
            this.grpStart.Controls.Add(this.lblRunSec);
            this.grpStart.Controls.Add(this.tbxRunSec);
            this.grpStart.Location = new System.Drawing.Point(8, 176);
            this.grpStart.Name = "grpStart";
            this.grpStart.Size = new System.Drawing.Size(400, 76);
            this.grpStart.TabIndex = 6;
            this.grpStart.TabStop = false;
            this.grpStart.Text = "執行條件";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(252, 258);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "確定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(333, 258);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // BRIVATIX72241
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(416, 292);
            this.Controls.Add(this.accoutCommoditySelect1);
            this.Controls.Add(this.rbnBuy);
            this.Controls.Add(this.rbnSell);
            this.Controls.Add(this.lblTotalLot);
            this.Controls.Add(this.tbxTotalLot);
            this.Controls.Add(this.lblInterval);
            this.Controls.Add(this.tbxIntervalLot);
            this.Controls.Add(this.grpPrice);
            this.Controls.Add(this.grpStart);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "BRIVATIX72241";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新增分批下單";
            this.Load += new System.EventHandler(this.BRIVATIX72241_Load);
            this.grpPrice.ResumeLayout(false);
            this.grpPrice.PerformLayout();
            this.grpStart.ResumeLayout(false);
            this.grpStart.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public BRIVATIX.UserControls.AccoutCommoditySelect accoutCommoditySelect1;
        private System.Windows.Forms.RadioButton rbnBuy;
        private System.Windows.Forms.RadioButton rbnSell;
        private System.Windows.Forms.Label lblTotalLot;
        private System.Windows.Forms.TextBox tbxTotalLot;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.TextBox tbxIntervalLot;
        private System.Windows.Forms.GroupBox grpPrice;
        private System.Windows.Forms.RadioButton rbnLast;
        private System.Windows.Forms.TextBox tbxTick;
        private System.Windows.Forms.RadioButton rbnMarket;
        private System.Windows.Forms.RadioButton rbnFixed;
        private System.Windows.Forms.TextBox tbxFixedPrice;
        private System.Windows.Forms.Label lblLimit;
        private System.Windows.Forms.TextBox tbxLimitPrice;
        private System.Windows.Forms.RadioButton rbnUp;
        private System.Windows.Forms.RadioButton rbnDown;
        private System.Windows.Forms.GroupBox grpStart;
        private System.Windows.Forms.RadioButton rbnByTime;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.RadioButton rbnByPrice;
        private System.Windows.Forms.TextBox tbxStartPrice;
        private System.Windows.Forms.Label lblRunSec;
        private System.Windows.Forms.TextBox tbxRunSec;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
