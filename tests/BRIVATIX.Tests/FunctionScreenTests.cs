using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BRIVATIX.Tests
{
    // Issue 11: the 71xx/72xx function screens of 008, driven as the user drives them.
    public class FunctionScreenTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static void Invoke(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        // What the login path (clsInitial) leaves in Global for the order screens: the trader's
        // accounts, the product lists, the open/close choices, the order table, the log and the
        // domestic order gateway (its queue; no worker thread is started, so nothing leaves it).
        sealed class OrderState : IDisposable
        {
            public readonly Order.QualeniaComDef Gateway;
            readonly string logFile = Path.GetTempFileName();

            public OrderState()
            {
                Global.swLog = new StreamWriter(logFile);
                // xunit runs a shadow copy of BRIVATIX.exe: Mono looks for the native stand-in beside it
                string lib = Path.Combine(Path.GetDirectoryName(typeof(ClntLib).Assembly.Location), "libClntDLibR.so");
                if (!File.Exists(lib)) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libClntDLibR.so"), lib);
                Global.clsPushServer = new PushServer(null, null, "0001", "");
                typeof(Initial.clsInitial).GetMethod("CreateQuoteDataSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Initial.clsInitial(), null);
                Global.PersonalSetting.ConfirmOrder = false;
                var acc = new DataTable("Account");
                foreach (var c in new[] { "account", "sales_id", "Display", "branch", "branch_full", "IsClientChkMargin", "dm_rate" })
                    acc.Columns.Add(c);
                acc.PrimaryKey = new[] { acc.Columns["account"], acc.Columns["sales_id"] };
                acc.Rows.Add("1234567", "0001", "1234567-0001", "F00", "F000000", "N", "100");
                acc.Rows.Add("2345678", "0002", "2345678-0002", "F00", "F000000", "N", "100");
                acc.Rows.Add("3456789", "0003", "3456789-0003", "F00", "F000000", "N", "100");
                Global.DsAccount = new DataSet();
                Global.DsAccount.Tables.Add(acc);

                var com = new DataTable("commodity");
                foreach (var c in new[] { "commodity", "month", "strike_price", "cp", "commodx" })
                    com.Columns.Add(c);
                com.PrimaryKey = new[] { com.Columns["commodx"] };
                com.Rows.Add("FITX", "202701", "0", "F", "FITXA7");
                Global.DsCommodity = new DataSet();
                Global.DsCommodity.Tables.Add(com);
                Global.DtCommodityDistinct = new DataTable("CommodityDistinct");
                Global.DtCommodityDistinct.Columns.Add("Com");
                Global.DtCommodityDistinct.Columns.Add("Display");
                Global.DtCommodityDistinct.Columns.Add("CP", typeof(char));
                Global.DtCommodityDistinct.Columns.Add("SortIndex", typeof(byte));
                Global.DtCommodityDistinct.PrimaryKey = new[] { Global.DtCommodityDistinct.Columns["Com"] };
                Global.DtCommodityDistinct.Rows.Add("FITX", "FITX 台指", 'F', (byte)1);
                Global.DtMonthDistinct = new DataTable("MonthDistinct");
                Global.DtMonthDistinct.Columns.Add("Com");
                Global.DtMonthDistinct.Columns.Add("Month");
                Global.DtMonthDistinct.Rows.Add("FITX", "202701");
                Global.DtStrikePriceDistinct = new DataTable("StrikePriceDistinct");
                Global.DtStrikePriceDistinct.Columns.Add("Com");
                Global.DtStrikePriceDistinct.Columns.Add("Month");
                Global.DtStrikePriceDistinct.Columns.Add("StrikePrice", typeof(decimal));
                Global.DtComboBox = new DataTable("tbComboBox");
                Global.DtComboBox.Columns.Add("Type");
                Global.DtComboBox.Columns.Add("Value", typeof(object));
                Global.DtComboBox.Columns.Add("Display");
                Global.DtComboBox.Rows.Add("OpenClose", "0", "0:新倉");
                Global.DtComboBox.Rows.Add("OpenClose", "1", "1:平倉");
                Global.DtComboBox.Rows.Add("OpenClose", "2", "2:當沖");
                Global.DtComboBox.Rows.Add("OpenClose", "3", " :自動");

                var o = new DataTable("Orders");
                foreach (var c in new[] { "network_id", "order_no", "status", "acno", "sales_id", "comm_type", "offset", "condition", "comm_id", "comm_id_month", "cp", "Sym", "bs", "comm_id_month2", "cp2", "Sym2", "bs2", "comm_full_name" })
                    o.Columns.Add(c);
                foreach (var c in new[] { "order_date", "reply_date" }) o.Columns.Add(c, typeof(DateTime));
                foreach (var c in new[] { "batch_no" }) o.Columns.Add(c, typeof(int));
                foreach (var c in new[] { "orig_qty", "change_qty", "trade_qty", "orig_qty2", "change_qty2", "trade_qty2" }) o.Columns.Add(c, typeof(short));
                foreach (var c in new[] { "price", "price2", "excercise_price2", "stop_price" }) o.Columns.Add(c, typeof(double));
                foreach (var c in new[] { "excercise_price", "total_trade_price", "total_trade_price2" }) o.Columns.Add(c, typeof(decimal));
                foreach (var c in new[] { "is_foreign", "本機" }) o.Columns.Add(c, typeof(bool));
                o.PrimaryKey = new[] { o.Columns["acno"], o.Columns["order_no"] };
                Global.OrderTable = o;

                Gateway = new Order.QualeniaComDef(ThreadCallBack.SocketOrder, null, Global.swLog, new[] { "127.0.0.1:1" });
                Gateway.clsQualeniaCom = new Order.IQualeniaCom[] { new Order.QualeniaCom("0", ThreadCallBack.SocketOrder, null, Global.swLog, "127.0.0.1:1", Gateway.queQualeniaCom) };
                Gateway.ThreadNum = 1;
                Global.clsQualeniaComF00 = Gateway;
            }

            public Order.YOrder[] Sent()
            {
                var sent = new List<Order.YOrder>();
                foreach (var item in Gateway.queQualeniaCom.ToArray()) sent.Add((Order.YOrder)item);
                return sent.ToArray();
            }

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
                Global.swLog.Dispose();
                Global.swLog = null;
                File.Delete(logFile);
            }
        }

        [Fact]
        public void QuickOrder7201_OrderBuiltFromItsFieldsIsRecordedAndSent()
        {
            using (var state = new OrderState())
            using (var f = new BRIVATIX7201())
            {
                f.Show();
                Field<RadioButton>(f, "radSell").Checked = true;
                Field<ComboBox>(f, "comOpenClose").SelectedValue = "0";
                Field<TextBox>(f, "txtPrice").Text = "17500";
                Field<TextBox>(f, "txtQty").Text = "2";
                Field<ComboBox>(f, "comActno").SelectedValue = "2345678";
                Invoke(f, "btnGO_Click", Field<Button>(f, "btnGO"), EventArgs.Empty);

                var row = Assert.Single(Global.OrderTable.Select());
                Assert.Equal(new object[] { "傳送中", "2345678", "0002", "FITXA7", "S", 17500.0, (short)2, "新", "R", "F" },
                    new[] { row["status"], row["acno"], row["sales_id"], row["Sym"], row["bs"], row["price"], row["orig_qty"], row["offset"], row["condition"], row["comm_type"] });
                var sent = Assert.Single(state.Sent());
                Assert.Equal(row["network_id"], sent.ClOrdID);
                Assert.Equal("FITXA7", sent.Symbol);
                Assert.Equal(Order.YOrder.SideEnum.賣, sent.Side);
                Assert.Equal((ushort)2, sent.OrdQty);
                f.Close();
            }
        }

        [Fact]
        public void StopProfitWizard7222_TickCountArmsTheWizard()
        {
            Global.IsPushLoadComplete = true;
            Global.StopProfitIndex = -1;
            Global.StopProfitCondition.Clear();
            Global.IsRunStopProfit = false;
            try
            {
                using (var f = new BRIVATIX7222())
                {
                    f.Show();
                    Assert.Equal(0, Global.StopProfitIndex);
                    Assert.Equal("3", Global.StopProfitCondition[0]);   // default distance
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
    

        // Closes the message boxes a handler shows (they are modal) and keeps their texts.
        static List<string> AnswerMessageBoxes(Form owner, System.Windows.Forms.Timer timer)
        {
            var texts = new List<string>();
            timer.Interval = 50;
            timer.Tick += (o, e) =>
            {
                foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (open != owner && open.Modal)
                    {
                        texts.Add(open.Text);
                        open.Close();
                    }
            };
            timer.Start();
            return texts;
        }

        [Fact]
        public void QuickOrder7201_WithoutAnAccountNothingIsRecordedOrSent()
        {
            using (var state = new OrderState())
            using (var f = new BRIVATIX7201())
            using (var timer = new System.Windows.Forms.Timer())
            {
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
    }
}
