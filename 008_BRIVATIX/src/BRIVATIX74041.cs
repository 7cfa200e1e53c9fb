/*
 * Shows a quote window for one symbol. A header panel holds the symbol name, a one-cell price grid
 * and a picture box that opens a symbol picker, and a BestQuote control fills the rest. Load, the
 * picker click and SetSymbol all build or fill a TMessagePacket and pass it to OnRecvMessage.
 * OnRecvMessage registers the symbol, rebinds the grid to a filtered view of Global.Ds "Quote",
 * caches that symbol's quote row, subscribes Quote_ItemChanged in ThreadCallBack.dictGotQuote_7205
 * and saves the choice. Quote_ItemChanged keeps totalSz and the 成交量 suffix up to date, and the
 * owner-draw handler appends that suffix to the price and colours it.
 */
namespace BRIVATIX
{
    using C1.Win.C1FlexGrid;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using BRIVATIX.Properties;
    using BRIVATIX.UserControls;

    public class BRIVATIX74041 : TBrivatixForm
    {
        /// <summary>
        /// DataView over the Quote table, filtered to thisSymbol; it is the price grid's data
        /// source.
        /// </summary>
        private DataView BestPrice;
        private System.ComponentModel.Container components;
        private ContextMenu contextMenu1;
        private double dPrice;
        /// <summary>
        /// Quote row found by primary key for the current symbol. While it is null, a non-zero
        /// price is drawn without the suffix or colouring.
        /// </summary>
        private DataRow DrQuote;
        private BestQuote bestQuote;
        private C1FlexGrid gridPrice;
        public System.Windows.Forms.Label Quote_Label;
        private System.Windows.Forms.Panel Quote_Panel;
        public PictureBox pic_Box;
        private Panel panelBest;
        /// <summary>
        /// Packet reused by the picker dialog and SetSymbol; each of them then passes it to
        /// OnRecvMessage.
        /// </summary>
        private TMessagePacket Packet = new TMessagePacket();
        private RegistrySymbolHelper symbolHelper = new RegistrySymbolHelper();
        /// <summary>
        /// Parenthesised size text such as "(25)" that is appended to the price. Both it and
        /// totalSz are reset on every OnRecvMessage.
        /// </summary>
        private string 成交量 = "";
        internal string thisSymbol;
        private int totalSz;

        public BRIVATIX74041()
        {
            base.Is顯示右上小框 = false;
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

        /// <summary>
        /// Only the Price column in non-fixed rows is custom drawn. Colouring compares the last
        /// price with the ask, bid and limit prices in DrQuote.
        /// </summary>
        private void gridPrice_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            C1FlexGrid grid = (C1FlexGrid) sender;
            if (e.Row >= grid.Rows.Fixed)
            {
                if (grid.Cols[e.Col].Name == "Price")
                {
                    if (Convert.ToDouble(grid[e.Row, e.Col]) == 0.0)
                    {
                        // A zero price is shown as "--" in a colour that contrasts with the cell
                        // background.
                        e.Text = "--";
                        e.Style.ForeColor = lib.ContrastColor(e.Style.BackColor);
                    }
                    else if (this.DrQuote != null)
                    {
                        // Text is cut at the first '(' before the current suffix is added, so
                        // suffixes never stack. For example "17250(3)" with 成交量 "(5)" becomes
                        // "17250(5)".
                        e.Text = e.Text.Split(new char[] { '(' })[0] + this.成交量;
                        this.dPrice = Convert.ToDouble(this.DrQuote["Price"]);
                        // At or above a positive ask, the price gets the TopPrc style when it also
                        // reaches a positive TopmostPrice; otherwise it gets a rising colour.
                        if ((this.dPrice >= Convert.ToDouble(this.DrQuote["AskPrice"])) && (Convert.ToDouble(this.DrQuote["AskPrice"]) > 0.0))
                        {
                            if ((this.dPrice >= Convert.ToDouble(this.DrQuote["TopmostPrice"])) && (Convert.ToDouble(this.DrQuote["TopmostPrice"]) > 0.0))
                            {
                                e.Style = this.gridPrice.Styles["TopPrc"];
                            }
                            else if (Global.Trader.isValtedor)
                            {
                                e.Style.ForeColor = Color.LightCoral;
                            }
                            else
                            {
                                e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                            }
                        }
                        else if (this.dPrice <= Convert.ToDouble(this.DrQuote["BidPrice"]))
                        {
                            if ((this.dPrice <= Convert.ToDouble(this.DrQuote["ButtommostPrice"])) && (Convert.ToDouble(this.DrQuote["ButtommostPrice"]) > 0.0))
                            {
                                e.Style = this.gridPrice.Styles["BtmPrc"];
                            }
                            else if (Global.Trader.isValtedor)
                            {
                                e.Style.ForeColor = Color.White;
                            }
                            else
                            {
                                e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                            }
                        }
                        else
                        {
                            // Prices strictly between bid and ask get a neutral contrast colour.
                            e.Style.ForeColor = lib.ContrastColor(e.Style.BackColor);
                        }
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(BRIVATIX74041));
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.Quote_Label = new System.Windows.Forms.Label();
            this.Quote_Panel = new System.Windows.Forms.Panel();
            this.gridPrice = new C1FlexGrid();
            this.pic_Box = new System.Windows.Forms.PictureBox();
            this.panelBest = new System.Windows.Forms.Panel();
            this.bestQuote = new BRIVATIX.UserControls.BestQuote();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.Quote_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Box)).BeginInit();
            this.panelBest.SuspendLayout();
            this.SuspendLayout();
            // Quote_Label
            this.Quote_Label.AutoSize = true;
            this.Quote_Label.Font = new System.Drawing.Font("新細明體", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Quote_Label.Location = new System.Drawing.Point(0, 3);
            this.Quote_Label.Name = "Quote_Label";
            this.Quote_Label.Size = new System.Drawing.Size(80, 17);
            this.Quote_Label.TabIndex = 1;
            this.Quote_Label.Text = "商品名稱";
            // Quote_Panel
            this.Quote_Panel.BackColor = System.Drawing.Color.White;
            this.Quote_Panel.Controls.Add(this.gridPrice);
            this.Quote_Panel.Controls.Add(this.pic_Box);
            this.Quote_Panel.Controls.Add(this.Quote_Label);
            this.Quote_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Quote_Panel.Location = new System.Drawing.Point(0, 0);
            this.Quote_Panel.Name = "Quote_Panel";
            this.Quote_Panel.Size = new System.Drawing.Size(250, 25);
            this.Quote_Panel.TabIndex = 0;
            // gridPrice
            this.gridPrice.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.gridPrice.AutoResize = false;
            this.gridPrice.BackColor = System.Drawing.SystemColors.Window;
            this.gridPrice.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.gridPrice.ColumnInfo = "10,0,0,0,0,120,Columns:";
            this.gridPrice.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F);
            this.gridPrice.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridPrice.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.gridPrice.Location = new System.Drawing.Point(117, 0);
            this.gridPrice.Name = "gridPrice";
            this.gridPrice.Rows.Count = 0;
            this.gridPrice.Rows.Fixed = 0;
            this.gridPrice.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridPrice.Size = new System.Drawing.Size(94, 23);
            this.gridPrice.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("");
            this.gridPrice.TabIndex = 5;
            // pic_Box
            this.pic_Box.BackgroundImage = global::BRIVATIX.Properties.Resources.picSetSymbol;
            this.pic_Box.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pic_Box.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_Box.Dock = System.Windows.Forms.DockStyle.Right;
            this.pic_Box.Location = new System.Drawing.Point(214, 0);
            this.pic_Box.Name = "pic_Box";
            this.pic_Box.Size = new System.Drawing.Size(36, 25);
            this.pic_Box.TabIndex = 4;
            this.pic_Box.TabStop = false;
            this.pic_Box.Click += new System.EventHandler(this.pic_Box_Click);
            // panelBest
            this.panelBest.Controls.Add(this.bestQuote);
            this.panelBest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBest.Location = new System.Drawing.Point(0, 25);
            this.panelBest.Name = "panelBest";
            this.panelBest.Size = new System.Drawing.Size(250, 123);
            this.panelBest.TabIndex = 2;
            // bestQuote
            this.bestQuote.CommodityType = 1;
            this.bestQuote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bestQuote.IsForeign = false;
            this.bestQuote.Location = new System.Drawing.Point(0, 0);
            this.bestQuote.Margin = new System.Windows.Forms.Padding(0);
            this.bestQuote.MarketConnId = 10;
            this.bestQuote.Name = "bestQuote";
            this.bestQuote.Packet = null;
            this.bestQuote.PriceFormat = "";
            this.bestQuote.Size = new System.Drawing.Size(250, 123);
            this.bestQuote.Symbol = "";
            this.bestQuote.SymbolFormat = "";
            this.bestQuote.TabIndex = 0;
            // BRIVATIX74041
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(250, 148);
            this.Controls.Add(this.panelBest);
            this.Controls.Add(this.Quote_Panel);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Icon = ((System.Drawing.Icon)(manager.GetObject("$this.Icon")));
            this.Name = "BRIVATIX74041";
            this.Text = "BRIVATIX[74041]五檔報價Ⅰ";
            this.Closed += new System.EventHandler(this.BRIVATIX74041_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX74041_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.Quote_Panel.ResumeLayout(false);
            this.Quote_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Box)).EndInit();
            this.panelBest.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void pic_Box_Click(object sender, EventArgs e)
        {
            // OnRecvMessage runs again with the shared Packet whatever the dialog returns.
            new BRIVATIX_Symbol(this.Packet).ShowDialog();
            this.OnRecvMessage(this.Packet);
        }

        public override void OnRecvMessage(TMessagePacket Packet)
        {
            // These are cleared before registration, so even a failed registration resets the
            // suffix.
            this.成交量 = "";
            this.totalSz = 0;
            if (!this.symbolHelper.RegistrySymbol(Packet, true, false, false))
            {
                // On failure nothing else changes, and the previous binding and subscription stay
                // in place.
                MessageBox.Show("74041報價註冊失敗 !!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // The form name encodes the symbol, connection and type, for example
                // "BRIVATIX74041|TXF|10|1".
                this.Name = "BRIVATIX74041|" + Packet.Symbol + "|" + Packet.MarketConnId + "|" + Packet.CommodityType;
                this.bestQuote.PriceFormat = lib.PriceFormat(Packet);
                this.bestQuote.Packet = Packet;
                this.bestQuote.is只顯示五檔 = !Packet.IsForeign;
                this.bestQuote.SetSymbol();
                // The view starts with an empty-symbol filter, so no rows are bound while
                // ShowGridPrice sets up the column. The real filter is applied a few steps later.
                this.BestPrice = new DataView(Global.Ds.Tables["Quote"], "[Symbol] = ''", "", DataViewRowState.CurrentRows);
                this.gridPrice.SetDataBinding(this.BestPrice, "");
                this.ShowGridPrice(ref this.gridPrice);
                this.thisSymbol = Packet.Symbol;
                // Rows.Find needs a primary key on the Quote table and yields null when the symbol
                // is absent.
                this.DrQuote = Global.Ds.Tables["Quote"].Rows.Find(this.thisSymbol);
                this.BestPrice.RowFilter = "Symbol = '" + this.thisSymbol + "'";
                this.Quote_Label.Text = Packet.SymbolFullName;
                // Delegate equality compares target and method, so the scan stops this form from
                // subscribing twice to the same symbol. A present key with a null value still gets
                // the handler through +=.
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(this.thisSymbol))
                {
                    bool flag = false;
                    if (ThreadCallBack.dictGotQuote_7205[this.thisSymbol] != null)
                    {
                        foreach (Delegate delegate2 in ThreadCallBack.dictGotQuote_7205[this.thisSymbol].GetInvocationList())
                        {
                            if (delegate2.Equals(new Global.EventHandlerArg1(this.Quote_ItemChanged)))
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
                    if (!flag)
                    {
                        ThreadCallBack.dictGotQuote_7205[this.thisSymbol] += new Global.EventHandlerArg1(this.Quote_ItemChanged);
                    }
                }
                else
                {
                    ThreadCallBack.dictGotQuote_7205.Add(this.thisSymbol, new Global.EventHandlerArg1(this.Quote_ItemChanged));
                }
                // Saved as "symbol;connId;type", which is the format BRIVATIX74041_Load splits on
                // ';'.
                MDBPersonalSetting.SetMDBPersonalSetting("BRIVATIX74041Symbol", Packet.Symbol + ";" + Packet.MarketConnId + ";" + Packet.CommodityType);
                base.OnRecvMessage(Packet);
            }
        }

        /// <summary>
        /// Runs for each level-one update of a subscribed symbol. It only updates fields; the new
        /// text appears at the next owner draw.
        /// </summary>
        private void Quote_ItemChanged(object objItem)
        {
            try
            {
                YesClntSymL1 l = (YesClntSymL1) objItem;
                // A disposed form, or an update for a symbol this form has left, removes this
                // handler from that symbol's entry. This is how subscriptions to earlier symbols
                // are dropped.
                if (base.IsDisposed || (l.Sym.Sym != this.thisSymbol))
                {
                    if (ThreadCallBack.dictGotQuote_7205.ContainsKey(l.Sym.Sym))
                    {
                        ThreadCallBack.dictGotQuote_7205[l.Sym.Sym] -= new Global.EventHandlerArg1(this.Quote_ItemChanged);
                    }
                }
                else if (((l.Mask & 0x100) > 0) || ((l.Mask & 0x200) > 0) || ((l.Mask & 0x400) > 0))
                {
                    // Mask bit 0x100, or MiniTradeShowAccumulateSz being off, replaces the total.
                    // Otherwise 0x200 and 0x400 updates accumulate. For example, sizes 5 (0x100),
                    // 3 and 2 give 5, 8 and then 10, shown as "(10)".
                    if (((l.Mask & 0x100) > 0) || !Global.PersonalSetting.MiniTradeShowAccumulateSz)
                    {
                        this.totalSz = l.Sz;
                    }
                    else
                    {
                        this.totalSz += l.Sz;
                    }
                    this.成交量 = "(" + this.totalSz + ")";
                }

            }
            catch (Exception exception)
            {
                // Exceptions are logged with the stack trace, followed by a blank line and a
                // flush, and are not rethrown.
                Global.swLog.WriteLine("BRIVATIX74041 Quote_ItemChanged: " + exception.Message + exception.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Runs on every successful OnRecvMessage. It adds the TopPrc and BtmPrc styles, then one
        /// column named Price that spans the grid width; setting Cols.Count to 1 trims any extra
        /// columns.
        /// </summary>
        private void ShowGridPrice(ref C1FlexGrid Grid)
        {
            CellStyle cellStyle = Grid.Styles.Add("TopPrc");
            cellStyle.ForeColor = Color.White;
            cellStyle.BackColor = ColorSetting.Instance.ColorTopPrc;

            CellStyle option2 = Grid.Styles.Add("BtmPrc");
            option2.ForeColor = Color.White;
            option2.BackColor = ColorSetting.Instance.ColorBtmPrc;

            Grid.Cols.Add();
            Grid.Cols[0].Name = "Price";
            Grid.Cols[0].Width = 60;
            Grid.Cols[0].TextAlign = TextAlignEnum.RightCenter;
            Grid.Cols[0].Width = Grid.Width;
            Grid.Cols.Count = 1;
            // With isValtedor, the column background turns black and both limit styles get their
            // own colours.
            if (Global.Trader.isValtedor)
            {
                Grid.Cols[0].Style.BackColor = Color.Black;
                Grid.Styles["TopPrc"].ForeColor = Color.Black;
                Grid.Styles["TopPrc"].BackColor = Color.LightCoral;
                Grid.Styles["BtmPrc"].ForeColor = Color.Black;
                Grid.Styles["BtmPrc"].BackColor = Color.White;
            }
            // OwnerDrawCell only fires when DrawMode is OwnerDraw.
            Grid.DrawMode = DrawModeEnum.OwnerDraw;
            Grid.OwnerDrawCell += new OwnerDrawCellEventHandler(this.gridPrice_OwnerDrawCell);
        }

        private void BRIVATIX74041_Closed(object sender, EventArgs e)
        {
            symbolHelper.UnregistrySymbol();
        }

        private void BRIVATIX74041_Load(object sender, EventArgs e)
        {
            // An open BRIVATIX7206 window decides the symbol first, then the saved
            // "symbol;connId;type" setting, then the default symbol.
            if (Global.Trader.isValtedor)
            {
                // The first owned form named BRIVATIX7206 supplies the symbol, with connection 10
                // and commodity type 1.
                foreach (Form form in Global.frmMain.OwnedForms)
                {
                    if (form.Name == "BRIVATIX7206")
                    {
                        TMessagePacket p = new TMessagePacket();
                        p.Symbol = (form as BRIVATIX7206).symbol;
                        p.MarketConnId = 0xa;
                        p.CommodityType = 1;
                        this.OnRecvMessage(p);
                        return;
                    }
                }
            }
            string personalSetting = MDBPersonalSetting.GetMDBPersonalSetting("BRIVATIX74041Symbol");
            if (personalSetting != null)
            {
                string[] strArray = personalSetting.Split(new char[] { ';' });
                // A saved value with fewer than three parts is ignored and does not fall back to
                // the default symbol.
                if (strArray.Length >= 3)
                {
                    TMessagePacket p = new TMessagePacket();
                    p.Symbol = strArray[0];
                    p.MarketConnId = lib.ConvertSafe<int>(strArray[1]);
                    p.CommodityType = lib.ConvertSafe<int>(strArray[2]);
                    // A saved connection other than 10 is skipped unless Global.isForeignTrader is
                    // set, which leaves the window without a symbol.
                    if ((p.MarketConnId != 10) && !Global.isForeignTrader)
                    {
                        return;
                    }
                    this.OnRecvMessage(p);
                }
            }
            else
            {
                TMessagePacket p = new TMessagePacket();
                p.Symbol = Global.FITX1stSymbol;
                p.MarketConnId = 0xa;
                p.CommodityType = 1;
                this.OnRecvMessage(p);
            }
        }

        /// <summary>
        /// Writes into the shared Packet. Connection 11 forces IsForeign to false; other
        /// connections keep its previous value.
        /// </summary>
        internal void SetSymbol(string newSymbol, int marketConnId, int commodityType)
        {
            this.Packet.Symbol = newSymbol;
            this.Packet.MarketConnId = marketConnId;
            this.Packet.CommodityType = commodityType;
            if (marketConnId == 11)
            {
                this.Packet.IsForeign = false;
            }

            this.OnRecvMessage(this.Packet);
        }
    }
}
