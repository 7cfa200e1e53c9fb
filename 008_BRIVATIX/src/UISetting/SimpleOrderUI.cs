/*
 * A one-row order-entry control with a symbol picker, buy/sell radio buttons, open/close and
 * strategy drop-downs, and price and quantity boxes. The controls are laid out left to right
 * without wrapping. Callers read the line through BS, OC and SID and through the public controls,
 * and can set which flex symbols the picker offers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.UserControls;

namespace BRIVATIX.UISetting
{
    /// <summary>
    /// One order line of the block-trade screens (7227x): symbol, buy/sell, open/close, strategy
    /// id, price and lots.
    /// </summary>
    public class SimpleOrderUI : UserControl
    {
        public CommoditySelectList fcSymbol;
        public Panel panel2;
        private RadioButton rbnBuy;
        private RadioButton rbnSell;
        public ComboBox comOpenClose;
        public ComboBox comStrategyId;
        public TextBox txtPrice;
        public TextBox txtQty;
        private FlowLayoutPanel flowLayoutPanel1;

        public SimpleOrderUI()
        {
            InitializeComponent();
            if (Global.DtComboBox != null)
            {
                // Open/close choices come from the shared combo rows of type OpenClose, excluding
                // value 2 and sorted by value. When Global.DtComboBox is null the list stays empty
                // and OC reports 3.
                comOpenClose.DataSource = new DataView(Global.DtComboBox, "[Type]='OpenClose' AND Value<>'2'", "Value", DataViewRowState.CurrentRows);
                comOpenClose.ValueMember = "Value";
                comOpenClose.DisplayMember = "Display";
            }
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.fcSymbol = new CommoditySelectList();
            this.panel2 = new Panel();
            this.rbnBuy = new RadioButton();
            this.rbnSell = new RadioButton();
            this.comOpenClose = new ComboBox();
            this.comStrategyId = new ComboBox();
            this.txtPrice = new TextBox();
            this.txtQty = new TextBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.fcSymbol);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.comOpenClose);
            this.flowLayoutPanel1.Controls.Add(this.comStrategyId);
            this.flowLayoutPanel1.Controls.Add(this.txtPrice);
            this.flowLayoutPanel1.Controls.Add(this.txtQty);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // fcSymbol
            // 
            this.fcSymbol.IsOP = true;
            this.fcSymbol.IsShowKEYIN = true;
            this.fcSymbol.OnlyShowTIMEX = true;
            this.fcSymbol.Margin = new Padding(0);
            this.fcSymbol.Name = "fcSymbol";
            this.fcSymbol.Price_Sft = 1.0;
            this.fcSymbol.Size = new Size(360, 22);
            this.fcSymbol.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbnBuy);
            this.panel2.Controls.Add(this.rbnSell);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(80, 22);
            this.panel2.TabIndex = 1;
            // 
            // rbnBuy
            // 
            this.rbnBuy.Checked = true;
            this.rbnBuy.ForeColor = Color.Red;
            this.rbnBuy.Location = new Point(2, 2);
            this.rbnBuy.Name = "rbnBuy";
            this.rbnBuy.Size = new Size(38, 18);
            this.rbnBuy.TabIndex = 0;
            this.rbnBuy.TabStop = true;
            this.rbnBuy.Text = "買";
            // 
            // rbnSell
            // 
            this.rbnSell.ForeColor = Color.Green;
            this.rbnSell.Location = new Point(42, 2);
            this.rbnSell.Name = "rbnSell";
            this.rbnSell.Size = new Size(38, 18);
            this.rbnSell.TabIndex = 1;
            this.rbnSell.Text = "賣";
            // 
            // comOpenClose
            // 
            this.comOpenClose.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comOpenClose.Margin = new Padding(0, 0, 2, 0);
            this.comOpenClose.Name = "comOpenClose";
            this.comOpenClose.Size = new Size(64, 20);
            this.comOpenClose.TabIndex = 2;
            // 
            // comStrategyId
            // 
            this.comStrategyId.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comStrategyId.Items.AddRange(new object[] { "無", "1", "2", "3", "4", "5" });
            this.comStrategyId.Margin = new Padding(0, 0, 2, 0);
            this.comStrategyId.Name = "comStrategyId";
            this.comStrategyId.SelectedIndex = 0;
            this.comStrategyId.Size = new Size(44, 20);
            this.comStrategyId.TabIndex = 3;
            // 
            // txtPrice
            // 
            this.txtPrice.Margin = new Padding(0, 0, 2, 0);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new Size(70, 22);
            this.txtPrice.TabIndex = 4;
            this.txtPrice.TextAlign = HorizontalAlignment.Right;
            // 
            // txtQty
            // 
            this.txtQty.Margin = new Padding(0);
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new Size(50, 22);
            this.txtQty.TabIndex = 5;
            this.txtQty.TextAlign = HorizontalAlignment.Right;
            // 
            // SimpleOrderUI
            // 
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "SimpleOrderUI";
            this.Size = new Size(694, 22);
            this.panel2.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>Strategy id of the line; "無" when the line belongs to no strategy.</summary>
        public string SID
        {
            get { return comStrategyId.SelectedItem == null ? "無" : comStrategyId.SelectedItem.ToString(); }
        }

        /// <summary>"B" or "S".</summary>
        public string BS
        {
            // Sell is reported whenever buy is unchecked, since the two radio buttons share
            // panel2.
            get { return rbnBuy.Checked ? "B" : "S"; }
        }

        /// <summary>Open/close code (0 新倉, 1 平倉, 3 自動).</summary>
        public string OC
        {
            get { return comOpenClose.SelectedValue == null ? "3" : comOpenClose.SelectedValue.ToString(); }
        }

        /// <summary>Only 彈性(客製化) symbols are offered.</summary>
        public bool IsOnlyShowFlex
        {
            get { return fcSymbol.OnlyShowFlex; }
            set { fcSymbol.OnlyShowFlex = value; }
        }

        /// <summary>彈性(客製化) symbols are offered besides the others.</summary>
        public bool IsShowFlex
        {
            get { return fcSymbol.isShowFlex; }
            set { fcSymbol.isShowFlex = value; }
        }
    }
}
