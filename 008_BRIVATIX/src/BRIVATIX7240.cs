/*
 * Runs a form that watches the spread between two commodities. The user picks each commodity with
 * its own group, account and reference price. The setting button builds one message packet per
 * leg. It subscribes the form to order, failed-order and trade events and to per-symbol quote and
 * best bid/ask callback lists, then opens symbol-filtered views on the shared best-order table.
 * Each best bid/ask or priced order callback for either symbol recomputes two spreads from those
 * views, and a 250 ms timer copies the latest values into two labels. The views exist only after
 * the setting step, which is also the only place the callbacks and timer are switched on.
 */
namespace BRIVATIX
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using BRIVATIX.Lib;
    using BRIVATIX.UserControls;
    using BRIVATIX.UserControls.CustomControls;

    public class BRIVATIX7240 : TBrivatixForm
    {
        /// <summary>
        /// Toggled by btnRun_Click; its text and colour on the button show the current state.
        /// </summary>
        private bool is執行中;
        private int myCount;
        /// <summary>
        /// Built in btnSetting_Click from the first commodity list and account selector. Its Symbol
        /// is what every callback compares incoming rows against.
        /// </summary>
        public TMessagePacket PacketA;
        public TMessagePacket PacketB;
        private DataTable DtOwnBidAsk;
        private DataRow rowQuote1;
        private DataRow rowQuote2;
        /// <summary>
        /// Live views on Global.DsBestOrder's BestOrder table, filtered to one symbol and sorted by
        /// TickNo ascending. Index 0 is therefore the current row with the lowest TickNo. They stay
        /// null until btnSetting_Click runs.
        /// </summary>
        private DataView DvBestOrderA;
        private DataView DvBestOrderB;
        private string bs;
        private ushort sz;
        /// <summary>
        /// The two computed spreads, written by UpdatePrice and read by timer1_Tick. They start at
        /// 0, so the labels show 0 until both views have at least one row.
        /// </summary>
        private decimal S_TX_B_STW;
        private decimal B_TX_S_STW;
        /// <summary>
        /// Reference prices parsed from the reference text boxes in btnSetting_Click. UpdatePrice
        /// subtracts them from each leg's price.
        /// </summary>
        private decimal Ref_STW;
        private decimal Ref_TX;
        private IContainer components;
        private GroupBox groupBox3;
        private Label label1;
        public ucGroupAccount ucGroupAccount2;
        private Label label8;
        private IntegerTextBox tbxLotB;
        private CommoditySelectList commodityList2;
        private IntegerTextBox tbxReferenceValueB;
        private Label label9;
        private GroupBox groupBox1;
        public ucGroupAccount ucGroupAccount1;
        private Label label10;
        private IntegerTextBox tbxLotA;
        private IntegerTextBox tbxReferenceValueA;
        private Label label13;
        private CommoditySelectList commodityList1;
        private Button btnSetting;
        private IntegerTextBox integerTextBox1;
        private Label labS_TX;
        private Label label3;
        private Label label4;
        private IntegerTextBox integerTextBox2;
        private Label labS_STW;
        private Label label6;
        private IntegerTextBox integerTextBox3;
        private Button btnRun;
        private Timer timer1;

        /// <summary>
        /// Is顯示右上小框 is set before InitializeComponent builds the controls.
        /// </summary>
        public BRIVATIX7240()
        {
            this.Is顯示右上小框 = false;
            this.InitializeComponent();
        }

        /// <summary>
        /// Best bid/ask callback for the first leg. When the form is disposed, or the callback
        /// fires for a symbol other than PacketA's, it removes itself from that symbol's delegate
        /// chain so it is not called again. Otherwise it recomputes the spreads. Exceptions are
        /// written to Global.swLog and flushed instead of being rethrown.
        /// </summary>
        private void A_BestBidAsk_ItemChanged(object iptSymbol)
        {
            try
            {
                if (base.IsDisposed || (((string) iptSymbol) != this.PacketA.Symbol))
                {
                    if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey((string) iptSymbol))
                    {
                        ThreadCallBack.dictGotBestBidAsk_7205[(string) iptSymbol] = (Global.EventHandlerArg1) Delegate.Remove(ThreadCallBack.dictGotBestBidAsk_7205[(string) iptSymbol], new Global.EventHandlerArg1(this.A_BestBidAsk_ItemChanged));
                    }
                }
                else
                {
                    this.UpdatePrice();
                }
            }
            catch (Exception exception)
            {
                Global.swLog.WriteLine("BRIVATIX7205 BestBidAsk_ItemChanged: " + exception.Message + exception.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        private void A_Quote_ItemChanged(object objItem)
        {
        }

        /// <summary>
        /// Mirror of A_BestBidAsk_ItemChanged for the second leg. It checks against PacketB.Symbol
        /// and removes B_BestBidAsk_ItemChanged from the chain.
        /// </summary>
        private void B_BestBidAsk_ItemChanged(object iptSymbol)
        {
            try
            {
                if (base.IsDisposed || (((string) iptSymbol) != this.PacketB.Symbol))
                {
                    if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey((string) iptSymbol))
                    {
                        ThreadCallBack.dictGotBestBidAsk_7205[(string) iptSymbol] = (Global.EventHandlerArg1) Delegate.Remove(ThreadCallBack.dictGotBestBidAsk_7205[(string) iptSymbol], new Global.EventHandlerArg1(this.B_BestBidAsk_ItemChanged));
                    }
                }
                else
                {
                    this.UpdatePrice();
                }
            }
            catch (Exception exception)
            {
                Global.swLog.WriteLine("BRIVATIX7205 BestBidAsk_ItemChanged: " + exception.Message + exception.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        private void B_Quote_ItemChanged(object objItem)
        {
        }

        /// <summary>
        /// Flips is執行中 and swaps the button text and colour between the two states: gold while the
        /// flag is true, system control colour while it is false.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            if (this.is執行中)
            {
                this.btnRun.Text = "停用中";
                this.btnRun.BackColor = SystemColors.Control;
                this.is執行中 = false;
            }
            else
            {
                this.btnRun.Text = "執行中";
                this.btnRun.BackColor = Color.Gold;
                this.is執行中 = true;
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // No code here re-enables this button, so packets, subscriptions and reference prices
            // are set once per form.
            // An empty reference box makes Convert.ToDecimal throw FormatException. That happens
            // before any subscription is made or the setting button is disabled.
            this.Ref_STW = Convert.ToDecimal(this.tbxReferenceValueA.Text);
            this.Ref_TX = Convert.ToDecimal(this.tbxReferenceValueB.Text);
            this.btnSetting.Enabled = false;
            // Each packet gets its symbol and whatever lib.FillPacketBySymbol adds. Group, account
            // and sales id then come from the matching account selector. Sales id is read from the
            // selected DataRowView's sales_id column, so an account must be selected or indexing
            // with SelectedIndex fails.
            this.PacketA = this.FillPacket(this.commodityList1.SelectedSymbol);
            this.PacketB = this.FillPacket(this.commodityList2.SelectedSymbol);
            this.PacketA.Group = (string) this.ucGroupAccount1.combo_Group.SelectedValue;
            this.PacketA.Account = this.ucGroupAccount1.combo_Actno.SelectedValue.ToString();
            this.PacketA.Sales = ((DataRowView) this.ucGroupAccount1.combo_Actno.Items[this.ucGroupAccount1.combo_Actno.SelectedIndex])["sales_id"].ToString();
            this.PacketB.Group = (string) this.ucGroupAccount2.combo_Group.SelectedValue;
            this.PacketB.Account = this.ucGroupAccount2.combo_Actno.SelectedValue.ToString();
            this.PacketB.Sales = ((DataRowView) this.ucGroupAccount2.combo_Actno.Items[this.ucGroupAccount2.combo_Actno.SelectedIndex])["sales_id"].ToString();
            // Removing the handler before adding it keeps the form subscribed at most once per
            // event, even if this setup runs more than once.
            ThreadCallBack.GotOrder_7205 -= new Global.EventHandlerArg1(this.Order_ItemChanged);
            ThreadCallBack.GotOrder_7205 += new Global.EventHandlerArg1(this.Order_ItemChanged);
            ThreadCallBack.GotFailOrder_7205 -= new Global.EventHandlerArg1(this.FailOrder_ItemChanged);
            ThreadCallBack.GotFailOrder_7205 += new Global.EventHandlerArg1(this.FailOrder_ItemChanged);
            OIReport.GotTrade_7205 -= new Global.EventHandlerArg2(this.Trade_ItemChanged);
            OIReport.GotTrade_7205 += new Global.EventHandlerArg2(this.Trade_ItemChanged);
            // Delegate.Equals matches on target object and method, so a fresh wrapper of
            // A_Quote_ItemChanged equals one already in the chain. The loop therefore detects an
            // existing subscription, and Combine is skipped to avoid a duplicate call per quote. A
            // missing key adds a new entry holding just this handler.
            if (ThreadCallBack.dictGotQuote_7205.ContainsKey(this.PacketA.Symbol))
            {
                bool flag = false;
                if (ThreadCallBack.dictGotQuote_7205[this.PacketA.Symbol] != null)
                {
                    foreach (Delegate delegate2 in ThreadCallBack.dictGotQuote_7205[this.PacketA.Symbol].GetInvocationList())
                    {
                        if (delegate2.Equals(new Global.EventHandlerArg1(this.A_Quote_ItemChanged)))
                        {
                            flag = true;
                            break;
                        }
                    }
                }
                if (!flag)
                {
                    ThreadCallBack.dictGotQuote_7205[this.PacketA.Symbol] = (Global.EventHandlerArg1) Delegate.Combine(ThreadCallBack.dictGotQuote_7205[this.PacketA.Symbol], new Global.EventHandlerArg1(this.A_Quote_ItemChanged));
                }
            }
            else
            {
                ThreadCallBack.dictGotQuote_7205.Add(this.PacketA.Symbol, new Global.EventHandlerArg1(this.A_Quote_ItemChanged));
            }
            if (ThreadCallBack.dictGotQuote_7205.ContainsKey(this.PacketB.Symbol))
            {
                bool flag2 = false;
                if (ThreadCallBack.dictGotQuote_7205[this.PacketB.Symbol] != null)
                {
                    foreach (Delegate delegate3 in ThreadCallBack.dictGotQuote_7205[this.PacketB.Symbol].GetInvocationList())
                    {
                        if (delegate3.Equals(new Global.EventHandlerArg1(this.B_Quote_ItemChanged)))
                        {
                            flag2 = true;
                            break;
                        }
                    }
                }
                if (!flag2)
                {
                    ThreadCallBack.dictGotQuote_7205[this.PacketB.Symbol] = (Global.EventHandlerArg1) Delegate.Combine(ThreadCallBack.dictGotQuote_7205[this.PacketB.Symbol], new Global.EventHandlerArg1(this.B_Quote_ItemChanged));
                }
            }
            else
            {
                ThreadCallBack.dictGotQuote_7205.Add(this.PacketB.Symbol, new Global.EventHandlerArg1(this.B_Quote_ItemChanged));
            }
            // The same check-then-combine pattern registers the best bid/ask handlers. These are
            // what drive UpdatePrice. Each leg's handler goes under its own symbol's key. If both
            // legs share a symbol, both handlers land in the same chain.
            if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey(this.PacketA.Symbol))
            {
                bool flag3 = false;
                if (ThreadCallBack.dictGotBestBidAsk_7205[this.PacketA.Symbol] != null)
                {
                    foreach (Delegate delegate4 in ThreadCallBack.dictGotBestBidAsk_7205[this.PacketA.Symbol].GetInvocationList())
                    {
                        if (delegate4.Equals(new Global.EventHandlerArg1(this.A_BestBidAsk_ItemChanged)))
                        {
                            flag3 = true;
                            break;
                        }
                    }
                }
                if (!flag3)
                {
                    ThreadCallBack.dictGotBestBidAsk_7205[this.PacketA.Symbol] = (Global.EventHandlerArg1) Delegate.Combine(ThreadCallBack.dictGotBestBidAsk_7205[this.PacketA.Symbol], new Global.EventHandlerArg1(this.A_BestBidAsk_ItemChanged));
                }
            }
            else
            {
                ThreadCallBack.dictGotBestBidAsk_7205.Add(this.PacketA.Symbol, new Global.EventHandlerArg1(this.A_BestBidAsk_ItemChanged));
            }
            if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey(this.PacketB.Symbol))
            {
                bool flag4 = false;
                if (ThreadCallBack.dictGotBestBidAsk_7205[this.PacketB.Symbol] != null)
                {
                    foreach (Delegate delegate5 in ThreadCallBack.dictGotBestBidAsk_7205[this.PacketB.Symbol].GetInvocationList())
                    {
                        if (delegate5.Equals(new Global.EventHandlerArg1(this.B_BestBidAsk_ItemChanged)))
                        {
                            flag4 = true;
                            break;
                        }
                    }
                }
                if (!flag4)
                {
                    ThreadCallBack.dictGotBestBidAsk_7205[this.PacketB.Symbol] = (Global.EventHandlerArg1) Delegate.Combine(ThreadCallBack.dictGotBestBidAsk_7205[this.PacketB.Symbol], new Global.EventHandlerArg1(this.B_BestBidAsk_ItemChanged));
                }
            }
            else
            {
                ThreadCallBack.dictGotBestBidAsk_7205.Add(this.PacketB.Symbol, new Global.EventHandlerArg1(this.B_BestBidAsk_ItemChanged));
            }
            // The row filter is built by concatenating the symbol between single quotes. The views
            // must exist before the timer and callbacks can call UpdatePrice, which reads row 0 of
            // each.
            this.DvBestOrderA = new DataView(Global.DsBestOrder.Tables["BestOrder"], "Sym='" + this.PacketA.Symbol + "'", "TickNo asc", DataViewRowState.CurrentRows);
            this.DvBestOrderB = new DataView(Global.DsBestOrder.Tables["BestOrder"], "Sym='" + this.PacketB.Symbol + "'", "TickNo asc", DataViewRowState.CurrentRows);
            // Display updates start only now; after the timer is on, the form settings are saved.
            this.timer1.Enabled = true;
            base.SaveFormSetting(@"FormSetting\");
        }

        /// <summary>
        /// Every month, strike or call/put change on either commodity list passes the list's
        /// current SelectedSymbol to lib.SetB5BySymbol.
        /// </summary>
        private void commodityList1_CPSelectedIndexChanged(object sender, EventArgs e)
        {
            lib.SetB5BySymbol(this.commodityList1.SelectedSymbol);
        }

        private void commodityList1_MonthSelectedIndexChanged(object sender, EventArgs e)
        {
            lib.SetB5BySymbol(this.commodityList1.SelectedSymbol);
        }

        private void commodityList1_StrikePriceSelectedIndexChanged(object sender, EventArgs e)
        {
            lib.SetB5BySymbol(this.commodityList1.SelectedSymbol);
        }

        private void commodityList2_CPSelectedIndexChanged(object sender, EventArgs e)
        {
            lib.SetB5BySymbol(this.commodityList2.SelectedSymbol);
        }

        private void commodityList2_MonthSelectedIndexChanged(object sender, EventArgs e)
        {
            lib.SetB5BySymbol(this.commodityList2.SelectedSymbol);
        }

        private void commodityList2_StrikePriceSelectedIndexChanged(object sender, EventArgs e)
        {
            lib.SetB5BySymbol(this.commodityList2.SelectedSymbol);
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
        /// Creates a packet holding only the symbol and lets lib.FillPacketBySymbol complete it.
        /// Callers use the returned packet's Symbol, so whatever that call leaves in Symbol is what
        /// gets used.
        /// </summary>
        private TMessagePacket FillPacket(string symbol)
        {
            TMessagePacket packet = new TMessagePacket {
                Symbol = symbol
            };
            lib.FillPacketBySymbol(packet);
            return packet;
        }

        /// <summary>
        /// For an order-failure row on either leg's symbol, clears the row's is送單中 flag. Rows for
        /// other symbols are left untouched.
        /// </summary>
        private void FailOrder_ItemChanged(object iptDataRow)
        {
            DataRow row = iptDataRow as DataRow;
            if ((row["Sym"].ToString() == this.PacketA.Symbol) || (row["Sym"].ToString() == this.PacketB.Symbol))
            {
                row["is送單中"] = false;
            }
        }

        /// <summary>
        /// Builds and lays out the controls. timer1 is created with the components container, so
        /// Dispose releases it along with the container. Its 250 ms interval sets how often the
        /// spread labels refresh.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupBox3 = new GroupBox();
            this.label1 = new Label();
            this.ucGroupAccount2 = new ucGroupAccount();
            this.label8 = new Label();
            this.tbxLotB = new IntegerTextBox();
            this.commodityList2 = new CommoditySelectList();
            this.tbxReferenceValueB = new IntegerTextBox();
            this.label9 = new Label();
            this.groupBox1 = new GroupBox();
            this.ucGroupAccount1 = new ucGroupAccount();
            this.label10 = new Label();
            this.tbxLotA = new IntegerTextBox();
            this.tbxReferenceValueA = new IntegerTextBox();
            this.label13 = new Label();
            this.commodityList1 = new CommoditySelectList();
            this.btnSetting = new Button();
            this.integerTextBox1 = new IntegerTextBox();
            this.labS_TX = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.integerTextBox2 = new IntegerTextBox();
            this.labS_STW = new Label();
            this.label6 = new Label();
            this.integerTextBox3 = new IntegerTextBox();
            this.btnRun = new Button();
            this.timer1 = new Timer(this.components);
            ((ISupportInitialize) this.SettingItem).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.ucGroupAccount2);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.tbxLotB);
            this.groupBox3.Controls.Add(this.commodityList2);
            this.groupBox3.Controls.Add(this.tbxReferenceValueB);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Location = new Point(12, 0x79);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(0x171, 0x69);
            this.groupBox3.TabIndex = 0x2b;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "商品二";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 0x52);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x29, 12);
            this.label1.TabIndex = 0x6f;
            this.label1.Text = "參考價";
            this.ucGroupAccount2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ucGroupAccount2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ucGroupAccount2.BackColor = Color.Transparent;
            this.ucGroupAccount2.Location = new Point(6, 0x15);
            this.ucGroupAccount2.Name = "ucGroupAccount2";
            this.ucGroupAccount2.Size = new Size(0x157, 0x14);
            this.ucGroupAccount2.TabIndex = 110;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(0x96, 0x52);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x1d, 12);
            this.label8.TabIndex = 0x10;
            this.label8.Text = "口數";
            this.tbxLotB.BorderStyle = BorderStyle.FixedSingle;
            this.tbxLotB.CharacterCasing = CharacterCasing.Upper;
            this.tbxLotB.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.tbxLotB.Location = new Point(0xca, 0x4a);
            this.tbxLotB.Name = "tbxLotB";
            this.tbxLotB.Size = new Size(0x25, 0x1a);
            this.tbxLotB.TabIndex = 1;
            this.commodityList2.DisplayMonth = true;
            this.commodityList2.IsOP = false;
            this.commodityList2.IsShowCombine = false;
            this.commodityList2.IsShowKEYIN = false;
            this.commodityList2.isShowNearbyMonth = false;
            this.commodityList2.IsShowTIMEX = true;
            this.commodityList2.Location = new Point(6, 0x2e);
            this.commodityList2.Margin = new Padding(0);
            this.commodityList2.Name = "commodityList2";
            this.commodityList2.OnlyShowTIMEX = false;
            this.commodityList2.Price_Sft = 100.0;
            this.commodityList2.SelectedCommodityText = null;
            this.commodityList2.SelectedCommodityValue = null;
            this.commodityList2.SelectedExchangeValue = null;
            this.commodityList2.SelectedSymbol = " ";
            this.commodityList2.Size = new Size(0x132, 0x19);
            this.commodityList2.TabIndex = 12;
            this.commodityList2.MonthSelectedIndexChanged += new EventHandler(this.commodityList2_MonthSelectedIndexChanged);
            this.commodityList2.StrikePriceSelectedIndexChanged += new EventHandler(this.commodityList2_StrikePriceSelectedIndexChanged);
            this.commodityList2.CPSelectedIndexChanged += new EventHandler(this.commodityList2_CPSelectedIndexChanged);
            this.tbxReferenceValueB.BorderStyle = BorderStyle.FixedSingle;
            this.tbxReferenceValueB.CharacterCasing = CharacterCasing.Upper;
            this.tbxReferenceValueB.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.tbxReferenceValueB.Location = new Point(60, 0x4a);
            this.tbxReferenceValueB.Name = "tbxReferenceValueB";
            this.tbxReferenceValueB.Size = new Size(0x52, 0x1a);
            this.tbxReferenceValueB.TabIndex = 0;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(7, 0x34);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x1d, 12);
            this.label9.TabIndex = 8;
            this.label9.Text = "基準";
            this.groupBox1.Controls.Add(this.ucGroupAccount1);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tbxLotA);
            this.groupBox1.Controls.Add(this.tbxReferenceValueA);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.commodityList1);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x171, 0x67);
            this.groupBox1.TabIndex = 0x2a;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "商品一";
            this.ucGroupAccount1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ucGroupAccount1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ucGroupAccount1.BackColor = Color.Transparent;
            this.ucGroupAccount1.Location = new Point(6, 0x15);
            this.ucGroupAccount1.Name = "ucGroupAccount1";
            this.ucGroupAccount1.Size = new Size(0x165, 0x14);
            this.ucGroupAccount1.TabIndex = 0x6d;
            this.label10.AutoSize = true;
            this.label10.Location = new Point(0x94, 0x51);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x1d, 12);
            this.label10.TabIndex = 14;
            this.label10.Text = "口數";
            this.tbxLotA.BorderStyle = BorderStyle.FixedSingle;
            this.tbxLotA.CharacterCasing = CharacterCasing.Upper;
            this.tbxLotA.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.tbxLotA.Location = new Point(0xc9, 0x49);
            this.tbxLotA.Name = "tbxLotA";
            this.tbxLotA.Size = new Size(0x24, 0x1a);
            this.tbxLotA.TabIndex = 1;
            this.tbxReferenceValueA.BorderStyle = BorderStyle.FixedSingle;
            this.tbxReferenceValueA.CharacterCasing = CharacterCasing.Upper;
            this.tbxReferenceValueA.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.tbxReferenceValueA.Location = new Point(0x3a, 0x49);
            this.tbxReferenceValueA.Name = "tbxReferenceValueA";
            this.tbxReferenceValueA.Size = new Size(0x52, 0x1a);
            this.tbxReferenceValueA.TabIndex = 0;
            this.label13.AutoSize = true;
            this.label13.Location = new Point(6, 0x51);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0x29, 12);
            this.label13.TabIndex = 8;
            this.label13.Text = "參考價";
            this.commodityList1.DisplayMonth = true;
            this.commodityList1.IsOP = false;
            this.commodityList1.IsShowCombine = false;
            this.commodityList1.IsShowKEYIN = false;
            this.commodityList1.isShowNearbyMonth = false;
            this.commodityList1.IsShowTIMEX = true;
            this.commodityList1.Location = new Point(6, 0x2f);
            this.commodityList1.Margin = new Padding(0);
            this.commodityList1.Name = "commodityList1";
            this.commodityList1.OnlyShowTIMEX = false;
            this.commodityList1.Price_Sft = 100.0;
            this.commodityList1.SelectedCommodityText = null;
            this.commodityList1.SelectedCommodityValue = null;
            this.commodityList1.SelectedExchangeValue = null;
            this.commodityList1.SelectedSymbol = " ";
            this.commodityList1.Size = new Size(0x132, 0x19);
            this.commodityList1.TabIndex = 7;
            this.commodityList1.MonthSelectedIndexChanged += new EventHandler(this.commodityList1_MonthSelectedIndexChanged);
            this.commodityList1.StrikePriceSelectedIndexChanged += new EventHandler(this.commodityList1_StrikePriceSelectedIndexChanged);
            this.commodityList1.CPSelectedIndexChanged += new EventHandler(this.commodityList1_CPSelectedIndexChanged);
            this.btnSetting.FlatStyle = FlatStyle.Popup;
            this.btnSetting.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.btnSetting.Location = new Point(0x24, 0xef);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new Size(0x135, 0x1b);
            this.btnSetting.TabIndex = 0x2d;
            this.btnSetting.Text = "Step 1. 設定完成";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new EventHandler(this.btnSetting_Click);
            this.integerTextBox1.BorderStyle = BorderStyle.FixedSingle;
            this.integerTextBox1.CharacterCasing = CharacterCasing.Upper;
            this.integerTextBox1.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.integerTextBox1.Location = new Point(0x107, 0x120);
            this.integerTextBox1.Name = "integerTextBox1";
            this.integerTextBox1.Size = new Size(0x52, 0x1a);
            this.integerTextBox1.TabIndex = 0x2e;
            this.labS_TX.AutoSize = true;
            this.labS_TX.Font = new Font("新細明體", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.labS_TX.Location = new Point(0x11, 0x123);
            this.labS_TX.Name = "labS_TX";
            this.labS_TX.Size = new Size(0xc1, 0x13);
            this.labS_TX.TabIndex = 0x2f;
            this.labS_TX.Text = "(賣)TX - (買)STW*23";
            this.labS_TX.TextAlign = ContentAlignment.MiddleRight;
            this.label3.AutoSize = true;
            this.label3.Font = new Font("新細明體", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.label3.Location = new Point(230, 0x123);
            this.label3.Name = "label3";
            this.label3.Size = new Size(20, 0x13);
            this.label3.TabIndex = 0x30;
            this.label3.Text = ">";
            this.label4.AutoSize = true;
            this.label4.Font = new Font("新細明體", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.label4.Location = new Point(0xe5, 0x14e);
            this.label4.Name = "label4";
            this.label4.Size = new Size(20, 0x13);
            this.label4.TabIndex = 0x33;
            this.label4.Text = ">";
            this.integerTextBox2.BorderStyle = BorderStyle.FixedSingle;
            this.integerTextBox2.CharacterCasing = CharacterCasing.Upper;
            this.integerTextBox2.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.integerTextBox2.Location = new Point(0x107, 0x14b);
            this.integerTextBox2.Name = "integerTextBox2";
            this.integerTextBox2.Size = new Size(0x52, 0x1a);
            this.integerTextBox2.TabIndex = 0x31;
            this.labS_STW.AutoSize = true;
            this.labS_STW.Font = new Font("新細明體", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.labS_STW.Location = new Point(0x11, 0x14e);
            this.labS_STW.Name = "labS_STW";
            this.labS_STW.Size = new Size(0xc1, 0x13);
            this.labS_STW.TabIndex = 50;
            this.labS_STW.Text = "(賣)STW*23 - (買)TX";
            this.labS_STW.TextAlign = ContentAlignment.MiddleCenter;
            this.label6.AutoSize = true;
            this.label6.Font = new Font("新細明體", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.label6.Location = new Point(0x68, 0x17c);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x4c, 0x10);
            this.label6.TabIndex = 0x35;
            this.label6.Text = "目標套數";
            this.integerTextBox3.BorderStyle = BorderStyle.FixedSingle;
            this.integerTextBox3.CharacterCasing = CharacterCasing.Upper;
            this.integerTextBox3.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.integerTextBox3.Location = new Point(0xc6, 0x177);
            this.integerTextBox3.Name = "integerTextBox3";
            this.integerTextBox3.Size = new Size(0x25, 0x1a);
            this.integerTextBox3.TabIndex = 0x34;
            this.btnRun.FlatStyle = FlatStyle.Popup;
            this.btnRun.Font = new Font("新細明體", 18f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
            this.btnRun.Location = new Point(0x26, 0x1a2);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(0x12f, 0x3d);
            this.btnRun.TabIndex = 0x36;
            this.btnRun.Text = "Step 2.執行下單";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            this.timer1.Interval = 250;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x189, 0x1ec);
            base.Controls.Add(this.btnRun);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.integerTextBox3);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.integerTextBox2);
            base.Controls.Add(this.labS_STW);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.integerTextBox1);
            base.Controls.Add(this.labS_TX);
            base.Controls.Add(this.btnSetting);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox1);
            this.Location = new Point(0, 0);
            base.MinimumSize = new Size(60, 0x23);
            base.Name = "BRIVATIX7240";
            this.Text = "BRIVATIX7240";
            base.Load += new EventHandler(this.BRIVATIX7240_Load);
            ((ISupportInitialize) this.SettingItem).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Does nothing until PacketA has a symbol, which happens only in btnSetting_Click. A row
        /// counts only if its Sym matches either leg and its price column is not DBNull. For such a
        /// row, is送單中 is cleared and the spreads are recomputed. Errors are logged to Global.swLog
        /// rather than propagated.
        /// </summary>
        private void Order_ItemChanged(object iptDataRow)
        {
            if ((this.PacketA != null) && (this.PacketA.Symbol != null))
            {
                try
                {
                    if (iptDataRow != null)
                    {
                        DataRow row = iptDataRow as DataRow;
                        if (((row["Sym"].ToString() == this.PacketA.Symbol) || (row["Sym"].ToString() == this.PacketB.Symbol)) && (row["price"] != DBNull.Value))
                        {
                            row["is送單中"] = false;
                            this.UpdatePrice();
                        }
                    }
                }
                catch (Exception exception)
                {
                    Global.swLog.WriteLine("BRIVATIX7205 Order_ItemChanged: " + exception.Message + exception.StackTrace);
                    Global.swLog.WriteLine("");
                    Global.swLog.Flush();
                }
            }
        }

        /// <summary>
        /// Compares the trade row's symbol with both legs; neither branch changes any state.
        /// </summary>
        private void Trade_ItemChanged(DataRow DrTrade)
        {
            if ((DrTrade["Sym"].ToString() != this.PacketA.Symbol) && (DrTrade["Sym"].ToString() != this.PacketB.Symbol))
            {
            }
        }

        /// <summary>
        /// Needs at least one row in each view; otherwise the previous spread values are kept. The
        /// first spread is (leg B bid − Ref_TX) − (leg A ask − Ref_STW) × 23. Example: B bid 9000,
        /// Ref_TX 8900, A ask 300.5, Ref_STW 300 gives 100 − 11.5 = 88.5. The second is (A bid −
        /// Ref_STW) × 23 − (B ask − Ref_TX). Example: A bid 300.4 and B ask 9001 give 9.2 − 101 =
        /// −91.8.
        /// </summary>
        private void UpdatePrice()
        {
            if ((this.DvBestOrderA.Count != 0) && (this.DvBestOrderB.Count != 0))
            {
                this.S_TX_B_STW = (Convert.ToDecimal(this.DvBestOrderB[0]["BidPrc"]) - this.Ref_TX) - ((Convert.ToDecimal(this.DvBestOrderA[0]["AskPrc"]) - this.Ref_STW) * 23M);
                this.B_TX_S_STW = ((Convert.ToDecimal(this.DvBestOrderA[0]["BidPrc"]) - this.Ref_STW) * 23M) - (Convert.ToDecimal(this.DvBestOrderB[0]["AskPrc"]) - this.Ref_TX);
            }
        }

        /// <summary>
        /// Loads saved form settings and restores both account selectors from the
        /// GroupA/AccountA/SalesIDA and GroupB/AccountB/SalesIDB items. Default symbols for the two
        /// lists come from CommodxHelper.NotExistAutoChangeCommodx, passed through FillPacket.
        /// </summary>
        private void BRIVATIX7240_Load(object sender, EventArgs e)
        {
            base.LoadFormSetting();
            this.ucGroupAccount1.SetAccount(base.GetSettingItem<string>("GroupA"), base.GetSettingItem<string>("AccountA"), base.GetSettingItem<string>("SalesIDA"));
            this.ucGroupAccount2.SetAccount(base.GetSettingItem<string>("GroupB"), base.GetSettingItem<string>("AccountB"), base.GetSettingItem<string>("SalesIDB"));
            this.commodityList1.SelectedSymbol = this.FillPacket(CommodxHelper.NotExistAutoChangeCommodx("STW1508")).Symbol;
            this.commodityList2.SelectedSymbol = this.FillPacket(CommodxHelper.NotExistAutoChangeCommodx("TXFI5")).Symbol;
            // The account and sales-id column names are set before the selection-committed handler
            // is invoked with null arguments. That call is then made on each selector with its
            // column names already in place.
            this.ucGroupAccount1.AccountColumnName = "acno";
            this.ucGroupAccount1.SalesIdColumnName = "sales_id";
            this.ucGroupAccount1.combo_Actno_SelectionChangeCommitted(null, null);
            this.ucGroupAccount2.AccountColumnName = "acno";
            this.ucGroupAccount2.SalesIdColumnName = "sales_id";
            this.ucGroupAccount2.combo_Actno_SelectionChangeCommitted(null, null);
        }

        /// <summary>
        /// Runs on the form's timer and only copies the latest spread values into the two labels,
        /// using decimal.ToString with the current culture.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.labS_TX.Text = this.S_TX_B_STW.ToString();
            this.labS_STW.Text = this.B_TX_S_STW.ToString();
        }
    }
}
