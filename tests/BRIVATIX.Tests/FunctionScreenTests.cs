/*
 * Builds in the static Global the state that the order screens read, then works each screen
 * through its controls and non-public members by reflection and checks two results: the rows in
 * Global.OrderTable and the orders left in the gateway's queue. OrderState stands in for the login
 * path and is created before the screen it serves; its Dispose, or each test's finally block, puts
 * Global back, since every test shares these statics. Modal message boxes are closed by a timer
 * (AnswerMessageBoxes). The group-order test also runs a local SOAP service (Service) that
 * WSRouting is pointed at.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BRIVATIX.Tests
{
    // The 71xx/72xx function screens of 008, driven as the user drives them.
    public class FunctionScreenTests
    {
        /// <summary>
        /// Reads an instance field by name, public or not. A wrong name makes GetField return null
        /// and the call throw NullReferenceException, and a wrong T makes the cast throw.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Only non-public instance methods are searched, so it reaches handlers such as
        /// btnGO_Click but not public ones. Whatever the method throws comes back wrapped in a
        /// TargetInvocationException.
        /// </summary>
        static void Invoke(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        // What the login path (clsInitial) leaves in Global for the order screens: the trader's
        // accounts, the product lists, the open/close choices, the order table, the log and the
        // domestic order gateway (its queue; no worker thread is started, so nothing leaves it).
        sealed class OrderState : IDisposable
        {
            /// <summary>
            /// Its queue is where sent orders collect; Sent reads them from there.
            /// </summary>
            public readonly Order.QualeniaComDef Gateway;
            readonly string logFile = Path.GetTempFileName();
            /// <summary>
            /// Temporary file that replaces the serial-number file for the test; the group-order
            /// test reads the last ClOrdID number back from it.
            /// </summary>
            public readonly string SerialNo = Path.GetTempFileName();
            static readonly FieldInfo SerialNoFile = typeof(BRIVATIXOrderLib).GetField("SerialNoFile", BindingFlags.NonPublic | BindingFlags.Static);
            /// <summary>
            /// Field initialisers run before the constructor body, so this captures the program's
            /// own path before the constructor swaps in SerialNo; Dispose puts it back.
            /// </summary>
            readonly object oldSerialNo = SerialNoFile.GetValue(null);

            public OrderState()
            {
                Global.swLog = new StreamWriter(logFile);
                SerialNoFile.SetValue(null, SerialNo);               // serial_no.ini beside the program
                // xunit runs a shadow copy of BRIVATIX.exe: Mono looks for the native stand-in beside it
                string lib = Path.Combine(Path.GetDirectoryName(typeof(ClntLib).Assembly.Location), "libClntDLibR.so");
                // File.Copy without overwrite throws if the file exists, so the copy is made only
                // once per shadow-copy folder and later tests reuse it.
                if (!File.Exists(lib)) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libClntDLibR.so"), lib);
                Global.clsPushServer = new PushServer(null, null, "0001", "");
                // Builds the quote data set on a fresh clsInitial. Dispose removes the Quote table
                // this adds to Global.Ds, so the next test can build it again without clashing.
                typeof(Initial.clsInitial).GetMethod("CreateQuoteDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Initial.clsInitial(), null);
                // Turned off for the tests and set back to true in Dispose.
                Global.PersonalSetting.ConfirmOrder = false;
                var acc = new DataTable("Account");
                foreach (var c in new[] { "account", "sales_id", "Display", "branch", "branch_full", "IsClientChkMargin", "dm_rate" })
                    acc.Columns.Add(c);
                // Keyed on account plus sales_id. The three traders' rows are what 7213's group
                // reply names, and the 7201 test takes its sales id (0002) from the 2345678 row.
                acc.PrimaryKey = new[] { acc.Columns["account"], acc.Columns["sales_id"] };
                acc.Rows.Add("1234567", "0001", "1234567-0001", "F00", "F000000", "N", "100");
                acc.Rows.Add("2345678", "0002", "2345678-0002", "F00", "F000000", "N", "100");
                acc.Rows.Add("3456789", "0003", "3456789-0003", "F00", "F000000", "N", "100");
                Global.DsAccount = new DataSet();
                Global.DsAccount.Tables.Add(acc);

                var com = new DataTable("commodity");
                foreach (var c in new[] { "commodity", "month", "strike_price", "cp", "commodx" })
                    com.Columns.Add(c);
                // A single product, FITE 202701, whose commodx FITEA7 is the symbol every test
                // expects on its orders.
                com.PrimaryKey = new[] { com.Columns["commodx"] };
                com.Rows.Add("FITE", "202701", "0", "F", "FITEA7");
                Global.DsCommodity = new DataSet();
                Global.DsCommodity.Tables.Add(com);
                Global.DtCommodityDistinct = new DataTable("CommodityDistinct");
                Global.DtCommodityDistinct.Columns.Add("Com");
                Global.DtCommodityDistinct.Columns.Add("Display");
                // CP and SortIndex are typed columns, so the row below passes a char and a byte.
                Global.DtCommodityDistinct.Columns.Add("CP", typeof(char));
                Global.DtCommodityDistinct.Columns.Add("SortIndex", typeof(byte));
                Global.DtCommodityDistinct.PrimaryKey = new[] { Global.DtCommodityDistinct.Columns["Com"] };
                Global.DtCommodityDistinct.Rows.Add("FITE", "FITE 電子", 'F', (byte)1);
                Global.DtMonthDistinct = new DataTable("MonthDistinct");
                Global.DtMonthDistinct.Columns.Add("Com");
                Global.DtMonthDistinct.Columns.Add("Month");
                Global.DtMonthDistinct.Rows.Add("FITE", "202701");
                Global.DtStrikePriceDistinct = new DataTable("StrikePriceDistinct");
                Global.DtStrikePriceDistinct.Columns.Add("Com");
                Global.DtStrikePriceDistinct.Columns.Add("Month");
                Global.DtStrikePriceDistinct.Columns.Add("StrikePrice", typeof(decimal));
                Global.DtComboBox = new DataTable("tbComboBox");
                Global.DtComboBox.Columns.Add("Type");
                Global.DtComboBox.Columns.Add("Value", typeof(object));
                Global.DtComboBox.Columns.Add("Display");
                // The open/close choices; 7201's value "0" is the one that gives the order row its
                // offset 新.
                Global.DtComboBox.Rows.Add("OpenClose", "0", "0:新倉");
                Global.DtComboBox.Rows.Add("OpenClose", "1", "1:平倉");
                Global.DtComboBox.Rows.Add("OpenClose", "2", "2:當沖");
                Global.DtComboBox.Rows.Add("OpenClose", "3", " :自動");

                var o = new DataTable("Orders");
                foreach (var c in new[] { "network_id", "order_no", "status", "acno", "sales_id", "comm_type", "offset", "condition", "comm_id", "comm_id_month", "cp", "Sym", "bs", "comm_id_month2", "cp2", "Sym2", "bs2", "comm_full_name", "CNFullName", "ListID" })
                    o.Columns.Add(c);
                // The typed columns matter to the asserts: Assert.Equal on objects uses Equals, so
                // a price held as decimal would not equal 17500.0, and orig_qty must be a short to
                // equal (short)2.
                foreach (var c in new[] { "order_date", "reply_date" }) o.Columns.Add(c, typeof(DateTime));
                foreach (var c in new[] { "batch_no" }) o.Columns.Add(c, typeof(int));
                foreach (var c in new[] { "orig_qty", "change_qty", "trade_qty", "orig_qty2", "change_qty2", "trade_qty2" }) o.Columns.Add(c, typeof(short));
                foreach (var c in new[] { "price", "price2", "excercise_price2", "stop_price" }) o.Columns.Add(c, typeof(double));
                foreach (var c in new[] { "excercise_price", "total_trade_price", "total_trade_price2" }) o.Columns.Add(c, typeof(decimal));
                foreach (var c in new[] { "is_foreign", "本機" }) o.Columns.Add(c, typeof(bool));
                // The same acno/order_no key as the program's order table, so a second row with
                // the same account and order number is refused.
                o.PrimaryKey = new[] { o.Columns["acno"], o.Columns["order_no"] };
                Global.OrderTable = o;

                Gateway = new Order.QualeniaComDef(ThreadCallBack.SocketOrder, null, Global.swLog, new[] { "127.0.0.1:1" });
                // The gateway's single connection shares the gateway's own queue, so anything
                // handed to it is visible to Sent.
                Gateway.clsQualeniaCom = new Order.IQualeniaCom[] { new Order.QualeniaCom("0", ThreadCallBack.SocketOrder, null, Global.swLog, "127.0.0.1:1", Gateway.queQualeniaCom) };
                Gateway.ThreadNum = 1;
                Global.clsQualeniaComF00 = Gateway;
            }

            /// <summary>
            /// ToArray takes a snapshot without dequeuing, so calling Sent twice returns the same
            /// orders. An item that is not a YOrder makes the cast throw.
            /// </summary>
            public Order.YOrder[] Sent()
            {
                var sent = new List<Order.YOrder>();
                foreach (var item in Gateway.queQualeniaCom.ToArray()) sent.Add((Order.YOrder)item);
                return sent.ToArray();
            }

            /// <summary>
            /// Undoes the constructor so the next test starts from empty Global state.
            /// </summary>
            public void Dispose()
            {
                Global.clsQualeniaComF00 = null;
                Global.clsPushServer.Quit();
                Global.clsPushServer = null;
                Global.Ds.Tables.Remove("Quote");
                Global.OrderTable = null;
                Global.DsAccount = Global.DsCommodity = null;
                Global.DtCommodityDistinct = Global.DtMonthDistinct = Global.DtStrikePriceDistinct = Global.DtComboBox = null;
                Global.PersonalSetting.ConfirmOrder = true;
                // The writer holds the log file open, so it is disposed before the file is
                // deleted.
                Global.swLog.Dispose();
                Global.swLog = null;
                File.Delete(logFile);
                SerialNoFile.SetValue(null, oldSerialNo);
                File.Delete(SerialNo);
            }
        }

        [Fact]
        public void QuickOrder7201_OrderBuiltFromItsFieldsIsRecordedAndSent()
        {
            using (var state = new OrderState())
            using (var f = new BRIVATIX7201())
            {
                f.Show();
                // Sell, open (0), price 17500, 2 lots, account 2345678. The expected row below
                // follows from these inputs: bs S, offset 新, sales_id 0002 taken from the account
                // row.
                Field<RadioButton>(f, "radSell").Checked = true;
                Field<ComboBox>(f, "comOpenClose").SelectedValue = "0";
                Field<TextBox>(f, "txtPrice").Text = "17500";
                Field<TextBox>(f, "txtQty").Text = "2";
                Field<ComboBox>(f, "comActno").SelectedValue = "2345678";
                // The click handler is private, so it is called directly through Invoke with the
                // button as sender.
                Invoke(f, "btnGO_Click", Field<Button>(f, "btnGO"), EventArgs.Empty);

                var row = Assert.Single(Global.OrderTable.Select());
                Assert.Equal(new object[] { "傳送中", "2345678", "0002", "FITEA7", "S", 17500.0, (short)2, "新", "R", "F" },
                    new[] { row["status"], row["acno"], row["sales_id"], row["Sym"], row["bs"], row["price"], row["orig_qty"], row["offset"], row["condition"], row["comm_type"] });
                var sent = Assert.Single(state.Sent());
                // The recorded row and the queued order share one id, which is how the row is tied
                // to what went out.
                Assert.Equal(row["network_id"], sent.ClOrdID);
                Assert.Equal("FITEA7", sent.Symbol);
                Assert.Equal(Order.YOrder.SideEnum.賣, sent.Side);
                Assert.Equal((ushort)2, sent.OrdQty);
                f.Close();
            }
        }

        [Fact]
        public void StopProfitWizard7222_TickCountArmsTheWizard()
        {
            // The wizard reads these statics, so they are set to a known state first and reset in
            // finally.
            Global.IsPushLoadComplete = true;
            Global.StopProfitIndex = -1;
            Global.StopProfitCondition.Clear();
            Global.IsRunStopProfit = false;
            try
            {
                using (var f = new BRIVATIX7222())
                {
                    f.Show();
                    // Showing the screen alone takes slot 0 and stores the default distance of 3
                    // ticks.
                    Assert.Equal(0, Global.StopProfitIndex);
                    Assert.Equal("3", Global.StopProfitCondition[0]);   // default distance
                    // A signed text steps the distance: 3 + 1 = 4. Switching on works here because
                    // IsPushLoadComplete is true.
                    f.TickChanged("+1");
                    f.ButtonSwitch();
                    Assert.True(Global.IsRunStopProfit);
                    Assert.Equal("4", Global.StopProfitCondition[0]);
                    f.Close();
                    Assert.False(Global.IsRunStopProfit);              // closing turns it off
                }
            }
            finally
            {
                Global.IsPushLoadComplete = false;
                Global.StopProfitIndex = -1;
                Global.StopProfitCondition.Clear();
                Global.IsRunStopProfit = false;
            }
        }

        [Fact]
        public void StopProfitWizard7222_TheDistanceStepsDownToOneTickAndNoFurther()
        {
            Global.StopProfitIndex = -1;
            Global.StopProfitCondition.Clear();
            try
            {
                using (var f = new BRIVATIX7222())
                {
                    f.Show();
                    // An unsigned text sets the distance outright: 2, then 2 − 1 = 1. A further −1
                    // leaves it at 1, the floor.
                    f.TickChanged("2");
                    f.TickChanged("-1");
                    Assert.Equal("1", Global.StopProfitCondition[0]);
                    f.TickChanged("-1");
                    Assert.Equal("1", Global.StopProfitCondition[0]);
                    f.Close();
                }
            }
            finally
            {
                Global.StopProfitIndex = -1;
                Global.StopProfitCondition.Clear();
            }
        }
    

        [Fact]
        public void QuickOrder7201_AnAutomaticOrderAbove200LotsGoesOutIn200LotParts()
        {
            using (var state = new OrderState())
            using (var f = new BRIVATIX7201())
            {
                // With autoOrder set, Bid splits the quantity: 450 lots become 200 + 200 + 50.
                // Each part gets its own ClOrdID and its own order row.
                f.autoOrder = true;
                f.Show();
                Field<TextBox>(f, "txtPrice").Text = "17500";
                f.Quantity = "450";
                f.Bid();

                Assert.Equal(new[] { 200, 200, 50 }, state.Sent().Select(o => (int)o.OrdQty));
                Assert.Equal(3, state.Sent().Select(o => o.ClOrdID).Distinct().Count());
                Assert.Equal(new[] { 200, 200, 50 }, Global.OrderTable.Select().Select(r => (int)(short)r["orig_qty"]));
                f.Close();
            }
        }

        [Fact]
        public void StopProfitWizard7222_DoesNotStartBeforeTheFillsAreLoaded()
        {
            // With the fills not yet loaded, switching on shows one message box and the wizard
            // stays off.
            Global.IsPushLoadComplete = false;
            Global.StopProfitIndex = -1;
            Global.StopProfitCondition.Clear();
            try
            {
                using (var f = new BRIVATIX7222())
                using (var timer = new System.Windows.Forms.Timer())
                {
                    f.Show();
                    var boxes = AnswerMessageBoxes(f, timer);
                    f.ButtonSwitch();
                    Assert.Single(boxes);
                    Assert.False(Global.IsRunStopProfit);
                    f.Close();
                }
            }
            finally
            {
                Global.StopProfitIndex = -1;
                Global.StopProfitCondition.Clear();
                Global.IsRunStopProfit = false;
            }
        }

        [Fact]
        public void StopProfitWizard7222_AFillGetsItsCounterOrderTheTickCountAway()
        {
            var oldQuoteTime = Global.QuoteTime;
            using (var state = new OrderState())
            using (var order = new BRIVATIX7201())
            using (var wizard = new BRIVATIX7222())
            {
                try
                {
                    // The fill path needs more of what login builds: the OI report data set, the
                    // FitxOffsetLog table, account fees, a trade table and extra order columns.
                    typeof(Initial.clsInitial).GetMethod("CreateOIReportDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Initial.clsInitial(), null);
                    Global.Ds.Tables.Add("FitxOffsetLog");
                    var fee = new DataTable("AccountFee");
                    foreach (var c in new[] { "account", "exchange", "commodity", "kind", "commission" }) fee.Columns.Add(c);
                    fee.PrimaryKey = new[] { fee.Columns[0], fee.Columns[1], fee.Columns[2], fee.Columns[3] };
                    Global.DsAccountFee = new DataSet();
                    Global.DsAccountFee.Tables.Add(fee);
                    // The trade table copies the order table's columns but drops its acno/order_no
                    // key, so more than one row per order fits. The finally block below removes
                    // each piece, testing with Contains first, since setup may have stopped
                    // partway.
                    Global.TradeTable = Global.OrderTable.Clone();
                    Global.TradeTable.PrimaryKey = null;
                    foreach (var c in new[] { "match_no", "Cross", "secondary_orderid", "沖", "adjust_lastprc" }) Global.TradeTable.Columns.Add(c);
                    foreach (var c in new[] { "close_qty" }) Global.TradeTable.Columns.Add(c, typeof(short));
                    foreach (var c in new[] { "close_amt", "open_amt", "tax", "fee", "premium" }) Global.TradeTable.Columns.Add(c, typeof(double));
                    Global.TradeTable.Columns.Add("IsClose", typeof(bool)).DefaultValue = false;
                    Global.dvTradeCloseAmt = new DataView(Global.TradeTable, "NOT IsClose", "acno,sales_id,Sym,bs", DataViewRowState.CurrentRows);
                    Global.dvTrade = new DataView(Global.TradeTable, "", "acno,sales_id", DataViewRowState.CurrentRows);
                    foreach (var c in new[] { "trade_price", "order_im", "order_premium", "IsFill", "刪", "追", "改", "減" }) Global.OrderTable.Columns.Add(c, c == "IsFill" ? typeof(bool) : c == "trade_price" ? typeof(decimal) : typeof(object));
                    Global.QuoteTime = DateTime.Today.AddHours(14);
                    Global.AppConfigMode = "1";
                    Global.IsPushLoadComplete = true;

                    order.Show();
                    Field<TextBox>(order, "txtPrice").Text = "17500";
                    order.Quantity = "2";
                    // The first queued order: buy 2 FITEA7 at 17500. The wizard is then armed at 5
                    // ticks.
                    order.Bid();                                          // buy 2 FITE at 17500
                    wizard.Show();
                    wizard.TickChanged("5");
                    wizard.ButtonSwitch();
                    var bought = Global.OrderTable.Rows[0];
                    // Set by hand, since no exchange reply arrives in the test.
                    bought["status"] = "委託";                              // the exchange accepted it

                    var fill = new YesClntTrd { OrdId = bought["order_no"].ToString(), SalesId = "0001", Sym = "FITEA7", Time = "093000", ExecId = "E1", Side = 49, PrcUnit = 10, Prc = 17500, Sz = 2 };
                    fill.BrnAcct.Acct = bought["acno"].ToString();
                    // The fill is fed straight into the trade callback, as the push server would
                    // deliver it. That makes the armed wizard queue a second order.
                    ThreadCallBack.PushServerTrade(fill);

                    var counter = state.Sent().Last();
                    Assert.Equal(2, state.Sent().Length);
                    Assert.Equal(Order.YOrder.SideEnum.賣, counter.Side);
                    // One tick is the gap from 17500 to the next price up, as the hot-key lookup
                    // gives it. If that gap were 5, the counter order would be a sell of 2 at
                    // 17500 + 5 × 5 = 17525.
                    double tick = double.Parse(lib.GetTickPriceByHotKey(Order.YOrder.SideEnum.賣, "17500", "1", "FITEA7")) - 17500;
                    Assert.True(tick > 0);
                    Assert.Equal(17500 + 5 * tick, double.Parse(counter.Price));   // 5 ticks above the buy
                    Assert.Equal((ushort)2, counter.OrdQty);
                    wizard.Close();
                    order.Close();
                }
                finally
                {
                    Global.QuoteTime = oldQuoteTime;
                    Global.AppConfigMode = null;
                    Global.IsPushLoadComplete = false;
                    Global.IsRunStopProfit = false;
                    Global.StopProfitIndex = -1;
                    Global.StopProfitCondition.Clear();
                    if (Global.Ds.Relations.Contains("QuoteOIReport")) Global.Ds.Relations.Remove("QuoteOIReport");
                    if (Global.OIReport != null && Global.Ds.Tables.Contains("OIReport")) Global.Ds.Tables.Remove("OIReport");
                    Global.OIReport = null;
                    Global.dvOIReportSymbol = Global.dvOIReportAccountTrader = null;
                    Global.TradeTable = null;
                    Global.dvTrade = Global.dvTradeCloseAmt = null;
                    Global.DsAccountFee = null;
                    if (Global.Ds.Tables.Contains("FitxOffsetLog")) Global.Ds.Tables.Remove("FitxOffsetLog");
                }
            }
        }

        // Closes the message boxes a handler shows (they are modal) and keeps their texts.
        static List<string> AnswerMessageBoxes(Form owner, System.Windows.Forms.Timer timer)
        {
            // A WinForms timer ticks on the UI thread, and a modal box runs its own message loop
            // that still dispatches those ticks. So every 50 ms each open modal form other than
            // owner has its title kept and is closed.
            var texts = new List<string>();
            timer.Interval = 50;
            timer.Tick += (o, e) =>
            {
                // The open forms are copied first because Close changes Application.OpenForms
                // during the loop.
                foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (open != owner && open.Modal)
                    {
                        texts.Add(open.Text);
                        open.Close();
                    }
            };
            timer.Start();
            // The same list goes on filling while the timer runs, so callers read it after the
            // handler returns. The timer stops when the caller's using block disposes it.
            return texts;
        }

        [Fact]
        public void QuickOrder7201_WithoutAnAccountNothingIsRecordedOrSent()
        {
            using (var state = new OrderState())
            using (var f = new BRIVATIX7201())
            using (var timer = new System.Windows.Forms.Timer())
            {
                // With no account rows, pressing GO shows one box and neither records a row nor
                // queues an order.
                Global.DsAccount.Tables[0].Rows.Clear();          // a trader with no domestic account
                f.Show();
                Field<TextBox>(f, "txtPrice").Text = "17500";
                Field<TextBox>(f, "txtQty").Text = "1";
                var boxes = AnswerMessageBoxes(f, timer);
                Invoke(f, "btnGO_Click", Field<Button>(f, "btnGO"), EventArgs.Empty);

                Assert.Single(boxes);
                Assert.Empty(Global.OrderTable.Rows);
                Assert.Empty(state.Sent());
                f.Close();
            }
        }

        // An order handed over from another window (OnRecvMessage) for an account-sales pair that
        // the screen doesn't list leaves the account the user chose.
        [Fact]
        public void QuickOrder7201_AHandedOrderForAnUnlistedAccountKeepsTheChosenAccount()
        {
            using (var state = new OrderState())
            using (var f = new BRIVATIX7201())
            {
                f.Show();
                Field<ComboBox>(f, "comActno").SelectedValue = "2345678";
                // 7654321/0007 is not in the account table, so the handed order leaves the combo
                // box on 2345678.
                f.OnRecvMessage(new TMessagePacket { Status = "Order", Account = "7654321", Sales = "0007", Symbol = "FITEA7", Type = "B", Price = "17500", Count = "1" });

                Assert.Equal("2345678", Field<ComboBox>(f, "comActno").SelectedValue);
                f.Close();
            }
        }
    

        // BRIVATIXService.asmx on 127.0.0.1: InvokeServiceReturnDataSet answers with the table that
        // serve gives for the call's Name/Value parameters (schema and data, each gzipped base64,
        // joined by '_'). WSRouting takes the address an earlier WSRouting found alive (aliveUrl).
        sealed class Service : IDisposable
        {
            /// <summary>
            /// A private static field of WSRouting. Setting it is what makes the new WSRouting use
            /// this listener.
            /// </summary>
            static readonly FieldInfo AliveUrl = typeof(WSRouting).GetField("aliveUrl", BindingFlags.NonPublic | BindingFlags.Static);
            readonly HttpListener http = new HttpListener();
            /// <summary>
            /// Dispose restores the value saved here.
            /// </summary>
            readonly SecurityProtocolType oldProtocol = ServicePointManager.SecurityProtocol;

            public Service(Func<Dictionary<string, string>, DataTable> serve)
            {
                // Binding a TcpListener to port 0 lets the system choose a free port. The probe is
                // stopped so that HttpListener can take the same port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                string root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                http.Prefixes.Add(root);
                http.Start();
                // Serves one request after another until Dispose closes the listener; GetContext
                // then throws and the loop ends. IsBackground keeps this thread from holding the
                // test process open.
                new Thread(() =>
                {
                    try { while (true) Answer(http.GetContext(), serve); }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
                AliveUrl.SetValue(null, root + "BRIVATIXService.asmx");
                Global.wsRouting = new WSRouting();
            }

            /// <summary>
            /// Zip: UTF-8 bytes, then gzip, then base64. Unzip: the reverse.
            /// </summary>
            static string Gz64(string text, bool unzip)
            {
                var outp = new MemoryStream();
                if (unzip)
                    using (var z = new GZipStream(new MemoryStream(Convert.FromBase64String(text)), CompressionMode.Decompress)) z.CopyTo(outp);
                else
                    using (var z = new GZipStream(outp, CompressionMode.Compress)) { var b = Encoding.UTF8.GetBytes(text); z.Write(b, 0, b.Length); }
                // GZipStream writes its footer only when disposed, so ToArray runs after the using
                // block. MemoryStream.ToArray still works on the closed stream.
                return unzip ? Encoding.UTF8.GetString(outp.ToArray()) : Convert.ToBase64String(outp.ToArray());
            }

            static void Answer(HttpListenerContext c, Func<Dictionary<string, string>, DataTable> serve)
            {
                XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", t = "http://tempuri.org/";
                // The body's first element is the SOAP operation. Its input element holds a
                // gzipped, base64 DataSet whose first table has Name/Value rows.
                var call = XDocument.Load(c.Request.InputStream).Root.Element(soap + "Body").Elements().First();
                var input = new DataSet();
                // Trailing NUL characters are stripped before ReadXml parses the unzipped text.
                input.ReadXml(new StringReader(Gz64(call.Element(t + "input").Value, true).TrimEnd('\0')));
                var ds = new DataSet("NewDataSet");
                // Each Name becomes a key; a repeated Name makes ToDictionary throw. serve's
                // single table is the whole reply data set.
                ds.Tables.Add(serve(input.Tables[0].Rows.Cast<DataRow>().ToDictionary(r => r["Name"].ToString(), r => r["Value"].ToString())));
                // The reply is named after the call: for InvokeServiceReturnDataSet, an
                // InvokeServiceReturnDataSetResponse holding an InvokeServiceReturnDataSetResult.
                // That holds the zipped schema and the zipped data, joined by '_'.
                var reply = new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(t + call.Name.LocalName + "Response",
                    new XElement(t + call.Name.LocalName + "Result", Gz64(ds.GetXmlSchema(), false) + "_" + Gz64(ds.GetXml(), false)))));
                byte[] body = Encoding.UTF8.GetBytes(reply.ToString());
                c.Response.ContentType = "text/xml; charset=utf-8";
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }

            public void Dispose()
            {
                // Clears the address set in the constructor, so a WSRouting built later does not
                // take the closed listener.
                AliveUrl.SetValue(null, "");
                Global.wsRouting = null;
                ServicePointManager.SecurityProtocol = oldProtocol;
                http.Close();
            }
        }

        [Fact]
        public void GroupOrder7213_OneOrderPerAccountOfTheGroupTimesItsMultiple()
        {
            var asked = new List<string>();
            Func<Dictionary<string, string>, DataTable> serve = p =>
            {
                // serve runs on the listener thread while the test reads asked, hence the lock.
                lock (asked) asked.Add(p["ActionCode"] + ":" + p["GroupName"]);
                var dt = new DataTable("GroupAccount");
                // Three accounts with multiples 1, 2 and 3. At 2 lots per multiple they should
                // give orders of 2, 4 and 6 lots.
                foreach (var c in new[] { "account", "sales_id", "account_name", "order_multiple" }) dt.Columns.Add(c);
                dt.Rows.Add("1234567", "0001", "甲", "1");
                dt.Rows.Add("2345678", "0002", "乙", "2");
                dt.Rows.Add("3456789", "0003", "丙", "3");
                return dt;
            };
            // A trader key and one group, G1, for the screen to load on Show.
            Global.Trader.Key = "T1";
            Global.DsGroupKey = new DataSet();
            Global.DsGroupKey.Tables.Add("GroupKey").Columns.Add("group_name");
            Global.DsGroupKey.Tables[0].Rows.Add("G1");
            using (var state = new OrderState())
            using (new Service(serve))
            using (var f = new BRIVATIX7213())
            {
                try
                {
                    f.Show();
                    Assert.NotEmpty(asked);
                    Assert.All(asked, a => Assert.Equal("GroupAccount:G1", a));   // never the row's text
                    Field<TextBox>(f, "txtPrice").Text = "17500";
                    Field<TextBox>(f, "txtQty").Text = "2";                 // lots per multiple
                    var grid = Field<C1.Win.C1FlexGrid.C1FlexGrid>(f, "fgTradeList");
                    var bid = f.GetType().GetMethod("Bid", BindingFlags.Instance | BindingFlags.NonPublic);
                    // Each data row below the grid's fixed rows is bid on as a single order, and
                    // each Bid must report true.
                    for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
                        Assert.True((bool)bid.Invoke(f, new object[] { grid.Rows[r], "single" }));

                    var rows = Global.OrderTable.Select("", "acno");
                    Assert.Equal(new[] { "1234567:2", "2345678:4", "3456789:6" }, rows.Select(r => r["acno"] + ":" + r["orig_qty"]));
                    Assert.All(rows, r => Assert.Equal("FITEA7", r["Sym"]));
                    var ids = state.Sent().Select(o => o.ClOrdID).ToArray();
                    Assert.Equal(3, ids.Distinct().Count());
                    Assert.All(ids, id => Assert.Matches("^[0-9]{8}$", id));
                    // The serial file's last entry is the highest ClOrdID read as a number,
                    // without leading zeros. If the ids were 00000001 to 00000003, the file would
                    // end with =3.
                    Assert.EndsWith("=" + int.Parse(ids.Max()), File.ReadAllText(state.SerialNo));
                    f.Close();
                }
                finally
                {
                    // Cleared here because OrderState's Dispose does not touch it.
                    Global.DsGroupKey = null;
                }
            }
        }
    }
}
