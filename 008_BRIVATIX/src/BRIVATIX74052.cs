/*
 * Shows the price chart of one symbol chosen by the user or sent in by another screen. The symbol
 * can arrive through OnRecvMessage or the pic_Setup picker. Either way it is put in lalTarget.Tag
 * and ShowDiagram is called. ShowDiagram completes a packet from the symbol, subscribes it through
 * symbolHelper, and hands the packet to the chart. The subscription lasts until the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.UserControls;

namespace BRIVATIX
{
    /// <summary>
    /// [74052] 歷史走勢圖: the price line of one symbol over the session so far, drawn from the
    /// ticks stored for it (Global.DsTS). lalTarget names the symbol and keeps it in its Tag;
    /// pic_Setup picks another one. The live chart with the quote row is BRIVATIX74051.
    /// </summary>
    public class BRIVATIX74052 : TBrivatixForm
    {
        private Panel panel1;
        public Label lalTarget;
        public PictureBox pic_Setup;
        private CurrentChartControl chart;
        private RegistrySymbolHelper symbolHelper = new RegistrySymbolHelper();
        private System.ComponentModel.IContainer components = null;

        public BRIVATIX74052()
        {
            this.Is顯示右上小框 = false;
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lalTarget = new System.Windows.Forms.Label();
            this.pic_Setup = new System.Windows.Forms.PictureBox();
            this.chart = new CurrentChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Setup)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lalTarget);
            this.panel1.Controls.Add(this.pic_Setup);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(429, 24);
            this.panel1.TabIndex = 0;
            // 
            // lalTarget
            // 
            this.lalTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lalTarget.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lalTarget.Location = new System.Drawing.Point(0, 0);
            this.lalTarget.Name = "lalTarget";
            this.lalTarget.Size = new System.Drawing.Size(385, 24);
            this.lalTarget.TabIndex = 0;
            this.lalTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pic_Setup
            // 
            this.pic_Setup.BackgroundImage = global::BRIVATIX.Properties.Resources.picSetSymbol;
            this.pic_Setup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pic_Setup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_Setup.Dock = System.Windows.Forms.DockStyle.Right;
            this.pic_Setup.Location = new System.Drawing.Point(385, 0);
            this.pic_Setup.Name = "pic_Setup";
            this.pic_Setup.Size = new System.Drawing.Size(44, 24);
            this.pic_Setup.TabIndex = 1;
            this.pic_Setup.TabStop = false;
            this.pic_Setup.Click += new System.EventHandler(this.pic_Setup_Click);
            // 
            // chart
            // 
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.Location = new System.Drawing.Point(0, 24);
            this.chart.Name = "chart";
            this.chart.PriceAxisVisible = true;
            this.chart.ShowBottomLine = true;
            this.chart.ShowMidLine = true;
            this.chart.ShowTopLine = true;
            this.chart.Size = new System.Drawing.Size(429, 276);
            this.chart.TabIndex = 1;
            // 
            // BRIVATIX74052
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(429, 300);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.panel1);
            this.Name = "BRIVATIX74052";
            this.Text = "BRIVATIX[74052]歷史走勢圖";
            this.Closed += new System.EventHandler(this.BRIVATIX74052_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Setup)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Draws the symbol held in lalTarget.Tag: its ticks are subscribed from the start of the
        /// session and the chart follows them.
        /// </summary>
        public void ShowDiagram()
        {
            string symbol = lalTarget.Tag == null ? "" : lalTarget.Tag.ToString();
            // With no symbol in the Tag, nothing is subscribed and the chart stays as it is.
            if (symbol == "") return;

            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = symbol;
            lib.FillPacketBySymbol(packet);
            // If registration fails, a warning is shown and the label, chart and form name keep
            // their previous symbol.
            if (!symbolHelper.RegistrySymbol(packet, false, true, false))
            {
                MessageBox.Show("74052報價註冊失敗 !!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The label shows lib.chg_option's form of the symbol, while the Tag keeps the raw
            // symbol that ShowDiagram reads.
            lalTarget.Text = lib.chg_option(symbol);
            chart.Packet = packet;
            chart.SetSymbol();
            // The saved window list reopens the chart from this name ("74052|symbol").
            this.Name = "BRIVATIX74052|" + symbol;
            // This calls the base method and not this class's override, which would store the
            // symbol again and re-enter ShowDiagram.
            base.OnRecvMessage(packet);
        }

        public override void OnRecvMessage(TMessagePacket Packet)
        {
            lalTarget.Tag = Packet.Symbol;
            ShowDiagram();
        }

        private void pic_Setup_Click(object sender, EventArgs e)
        {
            TMessagePacket packet = new TMessagePacket();
            new BRIVATIX_Symbol(packet).ShowDialog();
            // An empty symbol from the dialog keeps the current chart.
            if (packet.Symbol == "") return;
            lalTarget.Tag = packet.Symbol;
            ShowDiagram();
        }

        private void BRIVATIX74052_Closed(object sender, EventArgs e)
        {
            // Releases the subscription that symbolHelper made in ShowDiagram.
            symbolHelper.UnregistrySymbol();
        }
    }
}
