using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIVATIX.Order;
using BRIVATIX.UserControls.OrderBar.MiniTradePlus;
using Xunit;

namespace BRIVATIX.Tests
{
    /// <summary>
    /// What the login path (clsInitial) leaves in Global for ordering, minimal: the quote table
    /// (one futures row), the position table, the trader's account, the product tables, the open/close choices, the
    /// order table, the log, and the domestic order gateway F00 whose queue is the order layer's
    /// intake (no worker thread is started, so nothing leaves it).
    /// </summary>
    internal sealed class OrderDesk : IDisposable
    {
        public const string Symbol = "FITXA7", Account = "1234567", Sales = "0001";
        public readonly QualeniaComDef Gateway;
        public readonly DataRow Quote;
        private readonly bool confirmOrder = Global.PersonalSetting.ConfirmOrder;
        private readonly DataTable oiReport = Global.OIReport;
        private readonly DataView oiBySymbol = Global.dvOIReportSymbol, oiByAccount = Global.dvOIReportAccountTrader;
        // CommodxHelper keeps the commodity list that it was first used with (in the program, the login's)
        private static readonly FieldInfo CommodxList = typeof(CommodxHelper).GetField("dt", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly object commodxList;

        public OrderDesk()
        {
            Global.swLog = Global.swTraceLog = StreamWriter.Null;
            typeof(Initial.clsInitial).GetMethod("CreateQuoteDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Initial.clsInitial(), null);
            typeof(Initial.clsInitial).GetMethod("CreateOIReportDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Initial.clsInitial(), null);
            Quote = Global.Ds.Tables["Quote"].Rows.Add(Symbol);
            foreach (DataColumn c in Quote.Table.Columns)
                if (c.DataType == typeof(double) || c.DataType == typeof(int)) Quote[c] = 0;
            foreach (var c in new[] { "ReferencePrice", "Price", "BidPrice", "AskPrice" }) Quote[c] = 17000.0;
            Quote["TopmostPrice"] = 17100.0;
            Quote["ButtommostPrice"] = 16900.0;
            Quote["CumVolume"] = 100;
            Global.PersonalSetting.ConfirmOrder = false;

            var acc = new DataTable("Account");
            foreach (var c in new[] { "account", "sales_id", "Display", "branch", "branch_full", "IsClientChkMargin", "dm_rate" }) acc.Columns.Add(c);
            acc.PrimaryKey = new[] { acc.Columns["account"], acc.Columns["sales_id"] };
            acc.Rows.Add(Account, Sales, Account + "-" + Sales, "F00", "F000000", "N", "100");
            Global.DsAccount = new DataSet();
            Global.DsAccount.Tables.Add(acc);
            var com = new DataTable("commodity");
            foreach (var c in new[] { "commodity", "month", "strike_price", "cp", "commodx" }) com.Columns.Add(c);
            com.Rows.Add("FITX", "202701", "0", "F", Symbol);
            com.PrimaryKey = new[] { com.Columns["commodx"] };
            Global.DsCommodity = new DataSet();
            Global.DsCommodity.Tables.Add(com);
            commodxList = CommodxList.GetValue(null);
            CommodxList.SetValue(null, com);     // this desk's list, whichever test used CommodxHelper first
            Global.DtCommodityDistinct = new DataTable("CommodityDistinct");
            Global.DtCommodityDistinct.Columns.Add("Com");
            Global.DtCommodityDistinct.Columns.Add("Display");
            Global.DtCommodityDistinct.Columns.Add("CP", typeof(char));
            Global.DtCommodityDistinct.Columns.Add("SortIndex", typeof(byte));
            Global.DtCommodityDistinct.PrimaryKey = new[] { Global.DtCommodityDistinct.Columns["Com"] };
            Global.DtCommodityDistinct.Rows.Add("FITX", "FITX 台指", 'F', (byte)1);
            Global.DtComboBox = new DataTable("tbComboBox");
            Global.DtComboBox.Columns.Add("Type");
            Global.DtComboBox.Columns.Add("Value", typeof(object));
            Global.DtComboBox.Columns.Add("Display");
            foreach (var v in new[] { "0", "1", "2", "3" }) Global.DtComboBox.Rows.Add("OpenClose", v, v);

            var o = new DataTable("Orders");
            foreach (var c in new[] { "network_id", "order_no", "status", "acno", "sales_id", "comm_type", "offset", "condition", "comm_id", "comm_id_month", "cp", "Sym", "bs", "comm_id_month2", "cp2", "Sym2", "bs2", "comm_full_name", "CNFullName", "ListID" }) o.Columns.Add(c);
            foreach (var c in new[] { "order_date", "reply_date" }) o.Columns.Add(c, typeof(DateTime));
            o.Columns.Add("batch_no", typeof(int));
            foreach (var c in new[] { "orig_qty", "change_qty", "trade_qty", "orig_qty2", "change_qty2", "trade_qty2" }) o.Columns.Add(c, typeof(short));
            foreach (var c in new[] { "price", "price2", "excercise_price2", "stop_price" }) o.Columns.Add(c, typeof(double));
            foreach (var c in new[] { "excercise_price", "total_trade_price", "total_trade_price2" }) o.Columns.Add(c, typeof(decimal));
            foreach (var c in new[] { "is_foreign", "本機", "IsFill", "is送單中" }) o.Columns.Add(c, typeof(bool)).DefaultValue = false;
            o.Columns.Add("同步A腳成交累積口數", typeof(int)).DefaultValue = 0;
            o.PrimaryKey = new[] { o.Columns["acno"], o.Columns["order_no"] };
            Global.OrderTable = o;

            Gateway = new QualeniaComDef(ThreadCallBack.SocketOrder, null, Global.swLog, new[] { "127.0.0.1:1" });
            Gateway.clsQualeniaCom = new IQualeniaCom[] { new QualeniaCom("0", ThreadCallBack.SocketOrder, null, Global.swLog, "127.0.0.1:1", Gateway.queQualeniaCom) };
            Gateway.ThreadNum = 1;
            Global.clsQualeniaComF00 = Gateway;
        }

        /// <summary>The orders handed to the order layer, oldest first.</summary>
        public List<YOrder> Sent()
        {
            var sent = new List<YOrder>();
            foreach (var item in Gateway.queQualeniaCom.ToArray()) sent.Add((YOrder)item);
            return sent;
        }

        public void Dispose()
        {
            Global.clsQualeniaComF00 = null;
            // The position table leaves Global.Ds (and its link to the quote table) first.
            foreach (DataRelation r in new List<DataRelation>(Global.OIReport.ParentRelations.Cast<DataRelation>())) Global.Ds.Relations.Remove(r);
            if (Global.OIReport.DataSet != null) Global.OIReport.DataSet.Tables.Remove(Global.OIReport);
            Global.OIReport = oiReport;
            Global.dvOIReportSymbol = oiBySymbol;
            Global.dvOIReportAccountTrader = oiByAccount;
            Global.Ds.Tables.Remove("Quote");
            Global.OrderTable = null;
            Global.DsAccount = Global.DsCommodity = null;
            CommodxList.SetValue(null, commodxList);
            Global.DtCommodityDistinct = Global.DtComboBox = null;
            Global.PersonalSetting.ConfirmOrder = confirmOrder;
            Logger.WriteTraceLogAllOut();
            Global.swLog = Global.swTraceLog = null;
        }
    }

    /// <summary>The MiniTradePlus order bar and its wizards.</summary>
    public class OrderBarTests
    {
        /// <summary>
        /// The bar as BRIVATIX72052 holds it (miniTradePlus1), given the window's account picker,
        /// open/close kind, inside-ticks box, quantity box, position label and panel as the
        /// window's Load hands them over, then bound to the desk's product (SetSymbol).
        /// </summary>
        private sealed class Bar : IDisposable
        {
            public readonly OrderDesk Desk = new OrderDesk();
            public readonly WebService Service = new WebService();
            public readonly BRIVATIX72052 Host = new BRIVATIX72052();
            public readonly MiniTradePlus Mini;
            public readonly List<string> Boxes = new List<string>();
            private readonly Timer boxCloser = new Timer { Interval = 50 };

            public Bar()
            {
                Mini = Host.miniTradePlus1;
                Host.comOpenClose.DataSource = new DataView(Global.DtComboBox, "[Type]='OpenClose'", "Value", DataViewRowState.CurrentRows);
                Host.comOpenClose.ValueMember = "Value";
                Host.comOpenClose.DisplayMember = "Display";
                Host.comOpenClose.SelectedValue = "3";
                Host.cbxInside.SelectedIndex = 0;
                Mini.UcGroupAccount = Host.UcGroupAccount; Mini.comOpenClose = Host.comOpenClose; Mini.cbxInside = Host.cbxInside;
                Mini.txtQty = Host.numberScroll1.txtQty; Mini.lblPosition = Host.lblPosition; Mini.panel1 = Host.panel1;
                Host.UcGroupAccount.AccountColumnName = "acno";
                Host.UcGroupAccount.SalesIdColumnName = "sales_id";
                // As the window's SetSymbol hands the product over: with the picked account.
                Mini.SetSymbol(new TMessagePacket { Symbol = OrderDesk.Symbol, Account = Host.UcGroupAccount.Account, Sales = Host.UcGroupAccount.SalesID });
                // A message box the bar shows is read and closed, as a user would.
                boxCloser.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.Visible && f.Modal)
                        {
                            Boxes.Add(string.Join("|", Texts(f)));
                            f.Close();
                            break;
                        }
                };
                boxCloser.Start();
            }

            /// <summary>The box's caption and its text (Mono's message box keeps the text in a field of its own).</summary>
            private static IEnumerable<string> Texts(Form box)
            {
                yield return box.Text;
                foreach (FieldInfo f in box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType == typeof(string)) yield return (string)f.GetValue(box);
            }

            /// <summary>A trade of the bar's product at price, as the quote feed hands it to the bar.</summary>
            public void Trade(double price)
            {
                Desk.Quote["Price"] = price;
                var item = new YesClntSymL1 { Mask = YesClntSymMask.YSCM_PRICE | YesClntSymMask.YSCM_HIS_HIGH_PRC | YesClntSymMask.YSCM_HIS_LOW_PRC };
                item.Sym.Sym = OrderDesk.Symbol;
                ThreadCallBack.dictGotQuote_7205[OrderDesk.Symbol](item);
            }

            public void Dispose()
            {
                boxCloser.Dispose();
                Mini.Close();
                Host.Dispose();
                Service.Dispose();
                Desk.Dispose();
            }
        }

        /// <summary>
        /// 中價停損 armed on a long position of 2 with the day's range 16950-17050 (middle 17000):
        /// a trade at 17010 sends nothing; the trade at 17000 sells the 2 lots once; a later
        /// trade at 16990 sends nothing more.
        /// </summary>
        [Fact]
        public void MiddlePriceStopLossSellsTheLongPositionOnceWhenThePriceFallsToTheMiddle()
        {
            using (var bar = new Bar())
            using (var wizardForm = new Form())
            {
                Global.OIReport.Rows.Add(OrderDesk.Account, null, OrderDesk.Sales, OrderDesk.Symbol, "B")["Lots"] = 2;
                bar.Mini.OIReport_ItemChanged(OrderDesk.Symbol);
                bar.Desk.Quote["HighestPrice"] = 17050.0;
                bar.Desk.Quote["LowestPrice"] = 16950.0;
                var wizard = new MPriceStopLoss(bar.Mini.wizardSetting);
                wizardForm.Controls.Add(wizard);
                wizardForm.Show();
                typeof(MPriceStopLoss).GetMethod("btnRun_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, new object[] { null, EventArgs.Empty });

                bar.Trade(17010);
                Assert.Empty(bar.Desk.Sent());
                bar.Trade(17000);
                bar.Trade(16990);

                YOrder sent = Assert.Single(bar.Desk.Sent());
                Assert.Equal(new object[] { YOrder.SideEnum.賣, (ushort)2, OrderDesk.Account, OrderDesk.Sales },
                    new object[] { sent.Side, sent.OrdQty, sent.Account, sent.SalesID });
                Assert.Empty(bar.Boxes);
            }
        }

        /// <summary>A left click on the ladder cell of the price row in column col, as the grid takes it from the mouse.</summary>
        private static double Click(MiniTradePlus mini, string col)
        {
            C1.Win.C1FlexGrid.C1FlexGrid grid = mini.dgBidAsk;
            int row = grid.TopRow + 1;
            System.Drawing.Rectangle cell = grid.GetCellRect(row, grid.Cols[col].Index);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid,
                new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0) });
            return (double)grid[row, "Price"];
        }

        /// <summary>
        /// A left click on the bid (ask) size at a price with 3 lots typed hands the order layer
        /// one buy (sell) of 3 lots at that price on the picked account.
        /// </summary>
        [Theory]
        [InlineData("BidSz", YOrder.SideEnum.買)]
        [InlineData("AskSz", YOrder.SideEnum.賣)]
        public void PriceClickHandsTheOrderLayerOneOrderAtThatPrice(string col, YOrder.SideEnum side)
        {
            using (var bar = new Bar())
            {
                bar.Mini.txtQty.Text = "3";
                double price = Click(bar.Mini, col);

                YOrder sent = Assert.Single(bar.Desk.Sent());
                Assert.Equal(new object[] { OrderDesk.Symbol, side, price, (ushort)3, OrderDesk.Account, OrderDesk.Sales },
                    new object[] { sent.Symbol, sent.Side, double.Parse(sent.Price), sent.OrdQty, sent.Account, sent.SalesID });
                Assert.Empty(bar.Boxes);
            }
        }

        /// <summary>
        /// With the orders written to the local database each time (IsUpdateDBEachTime), a click on one account
        /// pauses the pending write while the order is recorded and sets it going again after the send.
        /// </summary>
        [Fact]
        public void PriceClickOnOneAccountRestartsThePendingDatabaseWrite()
        {
            bool eachTime = Global.IsUpdateDBEachTime;
            System.Timers.Timer timer = Global.timerUpdateDB;
            using (var bar = new Bar())
            using (Global.timerUpdateDB = new System.Timers.Timer { AutoReset = false, Interval = 60000 })
            try
            {
                Global.IsUpdateDBEachTime = true;
                Global.timerUpdateDB.Start();
                bar.Mini.txtQty.Text = "1";
                Click(bar.Mini, "BidSz");

                Assert.Single(bar.Desk.Sent());
                Assert.True(Global.timerUpdateDB.Enabled);
            }
            finally
            {
                Global.IsUpdateDBEachTime = eachTime;
                Global.timerUpdateDB = timer;
            }
        }

        /// <summary>
        /// A left click on the bid-size caption of 中心下單's ladder (its header row) only moves
        /// the selection: nothing reaches the order layer.
        /// </summary>
        [Fact]
        public void CenterOrderHeaderClickSendsNothing()
        {
            using (var bar = new Bar())
            using (var wizardForm = new Form())
            {
                var wizard = new CenterOrderWizard(bar.Host);
                wizardForm.Controls.Add(wizard);
                wizardForm.Show();
                C1.Win.C1FlexGrid.C1FlexGrid grid = wizard.dgBidAsk;
                System.Drawing.Rectangle cell = grid.GetCellRect(0, grid.Cols["BidSz"].Index);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid,
                    new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0) });

                Assert.Empty(bar.Desk.Sent());
            }
        }

        /// <summary>
        /// A bid-size click refuses an empty or zero quantity, a missing account, and in a CD
        /// (parent order) window 3 more lots when 3 of its 5 are filled, each with the box the
        /// code shows, and hands nothing to the order layer.
        /// </summary>
        [Theory]
        [InlineData("", true, 0, "請輸入委託口數!!")]
        [InlineData("0", true, 0, "請輸入委託口數!!")]
        [InlineData("3", false, 0, "請先選擇帳號!!")]
        [InlineData("3", true, 5, "超過限制口數 5")]
        public void PriceClickRefusesNoQuantityNoAccountOrOverTheCdLimitWithItsMessage(string qty, bool account, int cdLots, string message)
        {
            using (var bar = new Bar())
            {
                bar.Mini.txtQty.Text = qty;
                if (!account) bar.Mini.UcGroupAccount.combo_Actno.SelectedIndex = -1;
                if (cdLots > 0)
                {   // as the CD list sets up the window of a parent buy order
                    bar.Mini.ManualOrderListID = "CD0000001";
                    bar.Mini.ManualOrderAccount = OrderDesk.Account;
                    bar.Mini.ManualOrderSalesid = OrderDesk.Sales;
                    bar.Mini.isManualOrder = true;
                    bar.Mini.ManualSide = "1";
                    bar.Mini.ManualCumQty = 3;
                    bar.Mini.ManualOrderQty = cdLots;
                }

                Click(bar.Mini, "BidSz");

                Assert.Contains(message, Assert.Single(bar.Boxes));
                Assert.Empty(bar.Desk.Sent());
                Assert.Empty(Global.OrderTable.Rows);
            }
        }

        /// <summary>
        /// With the local DB written after orders (IsUpdateDBEachTime), an order of the window on its picked account
        /// pauses the pending DB update while it is sent and starts it again afterwards.
        /// </summary>
        [Fact]
        public void AnOrderOnThePickedAccountStartsThePausedDbUpdateAgain()
        {
            bool eachTime = Global.IsUpdateDBEachTime;
            System.Timers.Timer timer = Global.timerUpdateDB;
            using (var bar = new Bar())
            using (var update = new System.Timers.Timer(60000) { AutoReset = false })
            try
            {
                Global.timerUpdateDB = update;
                Global.IsUpdateDBEachTime = true;
                bar.Host.txtQty = bar.Host.numberScroll1.txtQty;    // as the window's Load sets it
                update.Start();
                bar.Host.SendOrder(new TMessagePacket { Symbol = OrderDesk.Symbol }, YOrder.SideEnum.買, "17000", 1, YOrder.LimitEnum.限價, YOrder.TmInForceEnum.ROD);

                Assert.Equal(OrderDesk.Account, Assert.Single(bar.Desk.Sent()).Account);
                Assert.True(update.Enabled);
            }
            finally
            {
                Global.IsUpdateDBEachTime = eachTime;
                Global.timerUpdateDB = timer;
            }
        }

        /// <summary>
        /// The CD wizard of a window that [7231]'s 新增CD條件 opens (a manual-order window, which the desk's
        /// [7228] alone marks as no CD order) is a CD order's: its 總口數 is open and 儲存 shows.
        /// </summary>
        [Fact]
        public void CdWizardOfTheCdListsNewWindowTakesItsOwnTotal()
        {
            using (var bar = new Bar())
            using (var list = new CDWizardList())
            using (var main = new MainFrm())
            using (var wizardForm = new Form())
            {
                MainFrm frmMain = Global.frmMain;
                try
                {
                    Global.frmMain = main;
                    main.Frm7224CD = list;
                    bar.Host.isManualOrder = bar.Mini.isManualOrder = true;   // as btnAddNew_Click sets up its window
                    bar.Mini.ManualOrderListID = CDWizard2.GenSNID();
                    var wizard = new CDWizard2(bar.Mini.wizardSetting, "", "", "", wizardForm);
                    wizardForm.Controls.Add(wizard);
                    wizardForm.Show();

                    var total = (Control)typeof(CDWizard2).GetField("tbxTotalLot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);
                    Assert.True(total.Enabled);
                    Assert.True(wizard.btnSave.Visible);
                }
                finally
                {
                    Global.frmMain = frmMain;
                    OrderScreenTests.EndCdList(list);
                }
            }
        }

        /// <summary>
        /// The CD list's 刪除 (all its rows deleted) while a CD wizard is open: the wizard, told of its row's deletion,
        /// makes no blank row of the same ID in the list again.
        /// </summary>
        [Fact]
        public void CdListsDeleteAllLeavesNoRowOfAnOpenCdWizard()
        {
            using (var bar = new Bar())
            using (var list = new CDWizardList())
            using (var main = new MainFrm())
            using (var wizardForm = new Form())
            {
                MainFrm frmMain = Global.frmMain;
                try
                {
                    Global.frmMain = main;
                    main.Frm7224CD = list;
                    bar.Host.isManualOrder = bar.Mini.isManualOrder = true;
                    bar.Mini.ManualOrderListID = CDWizard2.GenSNID();
                    var wizard = new CDWizard2(bar.Mini.wizardSetting, "", "", "", wizardForm);
                    wizardForm.Controls.Add(wizard);
                    wizardForm.Show();                             // its Load makes the wizard's row
                    Assert.Single(CDWizardList.cdList.Select("SNID='" + bar.Mini.ManualOrderListID + "'"));

                    typeof(CDWizardList).GetMethod("btnDelete_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { null, EventArgs.Empty });

                    Assert.Empty(CDWizardList.cdList.Select("SNID='" + bar.Mini.ManualOrderListID + "'"));
                }
                finally
                {
                    Global.frmMain = frmMain;
                    OrderScreenTests.EndCdList(list);
                }
            }
        }

        /// <summary>
        /// 停利精靈 set to 5 ticks and running: a fill of 2 lots bought at 17000 on the bar's
        /// account hands the order layer one take-profit order, selling the 2 lots above 17000.
        /// </summary>
        [Fact]
        public void StopProfitSendsOneTakeProfitOrderOnAFill()
        {
            using (var bar = new Bar())
            using (var wizardForm = new Form())
            {
                var wizard = new StopProfitWizard(bar.Mini.wizardSetting);
                wizardForm.Controls.Add(wizard);
                wizardForm.Show();                             // its tick box (default 5) becomes the condition
                bar.Mini.wizardSetting.IsRunStopProfit = true; // as its Run button sets it

                DataRow fill = Global.OrderTable.NewRow();
                fill["Sym"] = OrderDesk.Symbol; fill["cp"] = "F"; fill["comm_id"] = "FITX"; fill["comm_id_month"] = "202701"; fill["excercise_price"] = 0m;
                fill["bs"] = "B"; fill["offset"] = "新"; fill["acno"] = OrderDesk.Account; fill["sales_id"] = OrderDesk.Sales;
                fill["trade_qty"] = (short)2; fill["price"] = 17000.0;
                typeof(MiniTradePlus).GetMethod("Trade_ItemChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar.Mini, new object[] { fill });

                YOrder sent = Assert.Single(bar.Desk.Sent());
                Assert.Equal(new object[] { OrderDesk.Symbol, YOrder.SideEnum.賣, (ushort)2, OrderDesk.Account, OrderDesk.Sales, YOrder.LimitEnum.限價 },
                    new object[] { sent.Symbol, sent.Side, sent.OrdQty, sent.Account, sent.SalesID, sent.Limit });
                Assert.True(double.Parse(sent.Price) > 17000, "take-profit price " + sent.Price);
            }
        }

        /// <summary>
        /// The afternoon session of a symbol after its pre-order time (14:40) and before its open (15:00): the
        /// check with pre-orders says trading, and the check without them, which MiniTrade's triggers wait
        /// for, still says not open.
        /// </summary>
        [Fact]
        public void AfternoonSessionIsNotOpenBeforeItsStartAfterThePreOrderCheck()
        {
            var packet = new TMessagePacket();
            typeof(TMessagePacket).GetField("_Symbol", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(packet, "TXFH9");
            packet.xx上午盤結束時間 = DateTime.Now.AddHours(-1);
            packet.xx下午盤預掛時間 = DateTime.Now.AddMinutes(-5);
            packet.xx下午盤開始時間 = DateTime.Now.AddMinutes(15);

            Assert.True(packet.mm下午盤_是否在交易時間());
            Assert.False(packet.mm下午盤_是否在交易時間不含預掛());
        }

        /// <summary>
        /// 下單前檢查價格: a new foreign order buying at more than twice the last trade (17000) is
        /// cancelled by the program before it is sent, with the check's answer.
        /// </summary>
        [Fact]
        public void PriceCheckCancelsANewForeignBuyAboveTwiceTheLastTrade()
        {
            using (new OrderDesk())   // the last trade of OrderDesk.Symbol
            {
                var order = new YOrder { Symbol = OrderDesk.Symbol, IsForeign = true, UpdtFlag = YOrder.UpdtFlagEnum.新增, Side = YOrder.SideEnum.買, Price = "35000", OrdQty = 1 };

                Assert.Equal("系統取消委託", order.SendOrder());
            }
        }

        /// <summary>
        /// 停利精靈 saved on 五檔價 level 2 with a tick box of 7: opening it keeps that choice.
        /// </summary>
        [Fact]
        public void StopProfitKeepsItsSavedLevelChoiceWhenOpened()
        {
            using (var bar = new Bar())
            using (var wizardForm = new Form())
            {
                WizardSetting s = bar.Mini.wizardSetting;
                s.StopProfit_Tick = "7";
                s.StopProfit_L2 = "2";
                s.StopProfit_Index = 1;
                wizardForm.Controls.Add(new StopProfitWizard(s));
                wizardForm.Show();

                Assert.Equal(1, s.StopProfit_Index);
                Assert.Equal("2", s.StopProfitCondition[1]);
            }
        }

        /// <summary>
        /// 市價精靈's order on the bar's one account, with per-order DB updates on and one pending:
        /// the DB update is still pending after the send.
        /// </summary>
        [Fact]
        public void MarketWizardOrderKeepsThePendingDbUpdate()
        {
            System.Timers.Timer timer = Global.timerUpdateDB;
            bool eachTime = Global.IsUpdateDBEachTime;
            using (var bar = new Bar())
            using (var pending = new System.Timers.Timer { AutoReset = false, Interval = 600000 })
            {
                try
                {
                    Global.timerUpdateDB = pending;
                    Global.IsUpdateDBEachTime = true;
                    pending.Start();
                    SyncharonizeSetting s = bar.Mini.syncharonizeSetting;
                    new MarketWizard(s).SendOrder(s.Packet, YOrder.SideEnum.買, "17000", 1, YOrder.LimitEnum.限價, YOrder.TmInForceEnum.ROD);

                    Assert.Single(bar.Desk.Sent());
                    Assert.True(pending.Enabled);
                }
                finally
                {
                    Global.timerUpdateDB = timer;
                    Global.IsUpdateDBEachTime = eachTime;
                }
            }
        }
    }
}
