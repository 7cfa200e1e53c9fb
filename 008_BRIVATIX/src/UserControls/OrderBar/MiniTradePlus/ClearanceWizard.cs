/*
 * Panel that toggles a WizardSetting's ClearanceRun flag and tracks a high and low price for the
 * setting's symbol. On load it registers the symbol's quotes and hooks tChartCheckDataSource into
 * ThreadCallBack.dictGotTS_7405 once per symbol. Each callback takes the row before the newest in
 * that symbol's "Min" table in Global.DsTS and copies its HighPrc and LowPrc into the setting and
 * the two read-only boxes. The fixed-price check box can hold those values while a position is
 * open, and the callback unhooks itself once the control is disposed or the symbol changes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;




namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public class ClearanceWizard : UserControl
    {
        WizardSetting s;
        /// <summary>
        /// Row count last acted on; because it starts at 1, the table needs at least two rows
        /// before the first update.
        /// </summary>
        private int curCount = 1;
        /// <summary>
        /// Holds ' ' when updates may run, and '+' or '-' once a long or short position has been
        /// seen with fixed prices on.
        /// </summary>
        private char xx目前部位方向 = ' ';

        private IContainer components = null;
        private GroupBox groupBox1;
        private Button btnRun;
        private Label label1;
        private Label label2;
        public TextBox tbxLowPrice;
        private Label label3;
        public TextBox tbxHighPrice;
        private CheckBox cbxFixPrice;
        private Label label4;

        public ClearanceWizard(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {

            Global.TraderStatisticsInfo["ClearanceWizard"] = "1";

            if (btnRun.FlatStyle == FlatStyle.Standard)
            {
                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = Color.Orange;
                s.ClearanceRun = true;
            }
            else
            {
                btnRun.Text = "啟動";
                btnRun.FlatStyle = FlatStyle.Standard;
                this.BackColor = SystemColors.Control;
                s.ClearanceRun = false;
            }

            // Both starting and stopping clear IsSendStopOrder.
            s.IsSendStopOrder = false;
        }

        private void ClearanceWizard_Load(object sender, EventArgs e)
        {
            if (s.ClearanceRun)
            {
                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = Color.Orange;
            }

            //先註冊報價 否則無法更新高低價
            RegistrySymbolHelper r = new RegistrySymbolHelper();
            // If registration fails, the method returns before subscribing, so the high and low
            // boxes are not filled for this load.
            if (!r.RegistrySymbol(s.Packet,false,true,false))
            {
                MessageBox.Show("74051報價註冊失敗 !!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //訂閱主圖   
            string sym = s.Packet.Symbol;

            if (ThreadCallBack.dictGotTS_7405.ContainsKey(sym))
            {
                bool flag = false;
                if (ThreadCallBack.dictGotTS_7405[sym] != null)
                {
                    // Delegates compare equal by target and method, so a fresh delegate for this
                    // instance's handler matches one already in the list and prevents a duplicate
                    // subscription.
                    Delegate[] hh = ThreadCallBack.dictGotTS_7405[sym].GetInvocationList();
                    foreach (Delegate h in hh)
                    {
                        if (h.Equals(new Global.EventHandlerArg1(tChartCheckDataSource)))
                        {
                            flag = true;
                            break;
                        }
                    }
                }
                if (!flag)
                {
                    ThreadCallBack.dictGotTS_7405[sym] += new Global.EventHandlerArg1(tChartCheckDataSource);
                }
            }
            else
            {
                ThreadCallBack.dictGotTS_7405.Add(sym, new Global.EventHandlerArg1(tChartCheckDataSource));
            }
        }

        /// <summary>
        /// 算出高低價
        /// </summary>
        /// <param name="iptSym"></param>
        void tChartCheckDataSource(object iptSym)
        {
            // 已被關閉或是使用者更改合約時 將舊事件移除，或停用時也須如此
            if (this.IsDisposed || iptSym.ToString() != s.Packet.Symbol)
            {
                if (ThreadCallBack.dictGotTS_7405.ContainsKey(iptSym.ToString()))
                {
                    ThreadCallBack.dictGotTS_7405[iptSym.ToString()] -= new Global.EventHandlerArg1(tChartCheckDataSource);
                }
                return;
            }

            // Trace: with fixing on and a long position, every callback sets '+' and returns. If
            // the position flips to short while '+' is held, neither branch matches, the direction
            // resets and this callback updates; the next one then sets '-'.
            if (s.IsClearanceFixPrice && s.frm.xx在倉部位 != 0)
            {
                if (s.frm.xx在倉部位 > 0 && xx目前部位方向 != '-')
                {
                    xx目前部位方向 = '+';
                    return;
                }
                else if (s.frm.xx在倉部位 < 0 && xx目前部位方向 != '+')
                {
                    xx目前部位方向 =  '-';
                    return;
                }
            }
            xx目前部位方向 = ' ';

            // 避免連續添加Key
            if (Global.DsTS.Tables[iptSym.ToString() + "Min"] == null) { return; }
            // The method acts only when the row count has grown past curCount. For example,
            // curCount 4 with 5 rows sets curCount to 5 and reads row index 3.
            if (Global.DsTS.Tables[iptSym.ToString() + "Min"].Rows.Count <= curCount) { return; }

            curCount = Global.DsTS.Tables[iptSym.ToString() + "Min"].Rows.Count;
            DataRow dr = Global.DsTS.Tables[iptSym.ToString() + "Min"].Rows[Global.DsTS.Tables[iptSym.ToString() + "Min"].Rows.Count - 2];

            s.HighPrice = (double)dr["HighPrc"];
            s.LowPrice = (double)dr["LowPrc"];
            tbxHighPrice.Text = s.HighPrice.ToString();
            tbxLowPrice.Text = s.LowPrice.ToString();
        }

        private void cbxFixPrice_CheckedChanged(object sender, EventArgs e)
        {
            s.IsClearanceFixPrice = cbxFixPrice.Checked;
            if (!s.IsClearanceFixPrice)
            {
                // Turning fixing off runs the callback at once, but it still updates only if the
                // table has gained rows since curCount.
                tChartCheckDataSource(s.Packet.Symbol);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.cbxFixPrice = new CheckBox();
            this.tbxLowPrice = new TextBox();
            this.label3 = new Label();
            this.tbxHighPrice = new TextBox();
            this.label2 = new Label();
            this.btnRun = new Button();
            this.label1 = new Label();
            this.label4 = new Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cbxFixPrice);
            this.groupBox1.Controls.Add(this.tbxLowPrice);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbxHighPrice);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnRun);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(70, 354);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "清倉";
            // 
            // cbxFixPrice
            // 
            this.cbxFixPrice.CheckAlign = ContentAlignment.TopCenter;
            this.cbxFixPrice.Location = new Point(4, 240);
            this.cbxFixPrice.Name = "cbxFixPrice";
            this.cbxFixPrice.Size = new Size(60, 102);
            this.cbxFixPrice.TabIndex = 280;
            this.cbxFixPrice.Text = "*固定\r\n以目前\r\n高低值\r\n平倉後\r\n才更新\r\n";
            this.cbxFixPrice.TextAlign = ContentAlignment.MiddleCenter;
            this.cbxFixPrice.UseVisualStyleBackColor = true;
            this.cbxFixPrice.CheckedChanged += new EventHandler(this.cbxFixPrice_CheckedChanged);
            // 
            // tbxLowPrice
            // 
            this.tbxLowPrice.BorderStyle = BorderStyle.FixedSingle;
            this.tbxLowPrice.Enabled = false;
            this.tbxLowPrice.Font = new Font("Courier New", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.tbxLowPrice.Location = new Point(3, 202);
            this.tbxLowPrice.MaxLength = 3;
            this.tbxLowPrice.Name = "tbxLowPrice";
            this.tbxLowPrice.Size = new Size(61, 26);
            this.tbxLowPrice.TabIndex = 279;
            this.tbxLowPrice.TextAlign = HorizontalAlignment.Center;
            this.tbxLowPrice.WordWrap = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(4, 184);
            this.label3.Name = "label3";
            this.label3.Size = new Size(63, 15);
            this.label3.TabIndex = 278;
            this.label3.Text = "買單出(低)";
            // 
            // tbxHighPrice
            // 
            this.tbxHighPrice.BorderStyle = BorderStyle.FixedSingle;
            this.tbxHighPrice.Enabled = false;
            this.tbxHighPrice.Font = new Font("Courier New", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.tbxHighPrice.Location = new Point(3, 152);
            this.tbxHighPrice.MaxLength = 3;
            this.tbxHighPrice.Name = "tbxHighPrice";
            this.tbxHighPrice.Size = new Size(61, 26);
            this.tbxHighPrice.TabIndex = 277;
            this.tbxHighPrice.TextAlign = HorizontalAlignment.Center;
            this.tbxHighPrice.WordWrap = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(4, 134);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 15);
            this.label2.TabIndex = 33;
            this.label2.Text = "賣單出(高)";
            // 
            // btnRun
            // 
            this.btnRun.BackColor = SystemColors.Control;
            this.btnRun.Font = new Font("新細明體", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new Point(6, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(58, 34);
            this.btnRun.TabIndex = 8;
            this.btnRun.Text = "啟動";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(-6, 53);
            this.label1.Name = "label1";
            this.label1.Size = new Size(201, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "-------------------------------------------------";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(7, 71);
            this.label4.Name = "label4";
            this.label4.Size = new Size(53, 48);
            this.label4.TabIndex = 281;
            this.label4.Text = "*請等待\r\n高低點\r\n計算正確\r\n再啟動\r\n";
            this.label4.TextAlign = ContentAlignment.TopCenter;
            // 
            // ClearanceWizard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ClearanceWizard";
            this.Size = new Size(70, 354);
            this.Load += new EventHandler(this.ClearanceWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
