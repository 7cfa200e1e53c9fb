using System.Data;
using BRIVATIX.Order;
using Xunit;

namespace BRIVATIX.Tests
{
    // A foreign order cancelled from [7301] as the program joins it: BRIVATIXOrderLib.OrderNewRecord keeps the new
    // order (its network id), the OMS's acceptance gives it an order number, 刪 reads it back with GetYOrderFromDtOrder and the
    // cancel is written as YuantaOMSController.SendOrder writes it (FixFactory, AbstractFix.Msg); the OMS's answer is read back by
    // FixExecutionReport as PushServerOrder takes it.
    public class ForeignCancelTests
    {
        [Fact]
        public void ACancelNamesTheClOrdIDOfItsNewOrderAndItsAnswerTheOrderRow()
        {
            DataTable savedOrders = Global.OrderTable;
            DataSet savedAccounts = Global.DsAccount;
            DataTable orders = new DataTable("Orders");
            foreach (string c in new[] { "network_id", "order_no", "order_date", "reply_date", "status", "batch_no", "acno", "sales_id", "comm_type", "offset", "condition",
                "comm_id", "comm_id_month", "excercise_price", "cp", "Sym", "bs", "price", "orig_qty", "change_qty", "trade_qty", "total_trade_price", "comm_id_month2",
                "excercise_price2", "cp2", "Sym2", "bs2", "price2", "orig_qty2", "change_qty2", "trade_qty2", "total_trade_price2", "stop_price", "is_foreign", "comm_full_name", "CNFullName", "ListID", "本機" })
                orders.Columns.Add(c);
            orders.PrimaryKey = new[] { orders.Columns["acno"], orders.Columns["order_no"] };
            DataTable accounts = new DataTable("Account");
            foreach (string c in new[] { "account", "branch", "branch_full" }) accounts.Columns.Add(c);
            accounts.Rows.Add("8801234", "F00", "F000000");
            Global.OrderTable = orders;
            Global.DsAccount = new DataSet();
            Global.DsAccount.Tables.Add(accounts);
            try
            {
                YOrder order = new YOrder { IsForeign = true, Account = "8801234", SalesID = "001", ClOrdID = "00000007", Symbol = "ESZ5", Commodity = "ES",
                    MaturityYearMonth = "202512", Price = "4990", OrdQty = 1 };
                BRIVATIXOrderLib.OrderNewRecord(ref order)["order_no"] = "00000001";   // the OMS accepted it as its order 00000001

                YOrder cancel = new YOrder { Account = "8801234", OrderNo = "00000001", UpdtFlag = YOrder.UpdtFlagEnum.刪單 };
                BRIVATIXOrderLib.GetYOrderFromDtOrder(ref cancel);
                cancel.ClOrdID = Global.PreClOrdID + "00000008";   // as SendOrder sets them
                cancel.ChanncelType = Global.ChanncelType;
                object fix = typeof(Global).Assembly.GetType("BRIVATIX.FixFactory").GetMethod("SendFix").Invoke(null, new object[] { cancel });
                string msg = (string)fix.GetType().GetMethod("Msg").Invoke(fix, null);
                // the new order went out with the day's PreClOrdID and its network id as ClOrdID (YuantaOMSController.SendOrder)
                Assert.Contains("41=" + Global.PreClOrdID + "00000007\u0001", msg);
                Assert.Contains("1=8801234001\u0001", msg);

                object report = typeof(Global).Assembly.GetType("BRIVATIX.FixFactory").GetMethod("CallbackFix").Invoke(null, new object[] { "8" });
                report.GetType().GetMethod("Fill").Invoke(report, new object[] { new[] { "150=4", "39=4", "11=" + Global.PreClOrdID + "00000007", "37=00000001",
                    "1=8801234001", "54=1", "38=1", "14=0", "151=0" } });
                YesClntOrd answer = (YesClntOrd)report.GetType().GetMethod("GetItems").Invoke(report, null);
                Assert.NotNull(orders.Rows.Find(new object[] { answer.BrnAcct.Acct, answer.OrdId }));
                Assert.Equal(1, answer.BefQty);   // the lot the cancel took away (change_qty in PushServerOrder)
            }
            finally
            {
                Global.OrderTable = savedOrders;
                Global.DsAccount = savedAccounts;
            }
        }
    }
}
