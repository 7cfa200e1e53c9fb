using System;
using System.Collections.Generic;
using System.Data;
using Xunit;

namespace BRIVATIX.Tests
{
    public class SpreadOrderPartTests
    {
        [Fact]
        public void LegAFillsAreHedgedOnLegBInProportionAcrossPartialFills()
        {
            var setting = new SpreadSetting { SendLotA = 3, SendLotB = 2, xx作均價 = 1, TickB = 1 };
            var orders = new DataTable();
            orders.Columns.Add("order_no");
            orders.Columns.Add("trade_qty", typeof(short));
            orders.Columns.Add("同步A腳成交累積口數", typeof(short));
            var aOrder = orders.Rows.Add("A1", (short)0, (short)0);
            var sop = new SpreadOrderPart
            {
                spreadSetting = setting,
                sellList = new Dictionary<decimal, SpreadOrderInfo>(),
                buyList = new Dictionary<decimal, SpreadOrderInfo>
                {
                    [100m] = new SpreadOrderInfo { curAOrder = aOrder, 總停損口數 = 3, BSide = '-', BPrice = 50m, spreadSetting = setting },
                },
            };
            var bOrders = new List<string>();
            sop.OrderB_New += (symbol, side, price, qty) => { bOrders.Add(side + price + "x" + qty); return null; };

            var trades = orders.Clone();
            trades.Columns.Add("bs");
            sop.LogicB(trades.Rows.Add("A1", (short)1, (short)0, "b"));
            Assert.Equal(new[] { "-50x1" }, bOrders);          // 1 of 3 A lots: round(1/3*2) = 1 B lot
            Assert.Equal(2, sop.buyList[100m].總停損口數);

            sop.LogicB(trades.Rows.Add("A1", (short)2, (short)0, "b"));
            Assert.Equal(new[] { "-50x1", "-50x1" }, bOrders); // 3 of 3: 2 B lots in all, one already sent
            Assert.Empty(sop.buyList);
        }

        [Theory]
        [InlineData(true)]  // ask scan: own sell resting at the best ask
        [InlineData(false)] // bid scan: own buy resting at the best bid
        public void OwnOrderAtBestStepsBackToLevel2WhenBBestCannotTakeItsSets(bool askScan)
        {
            var orders = new DataTable();
            orders.Columns.Add("order_no");
            orders.Columns.Add("price", typeof(decimal));
            orders.Columns.Add("orig_qty", typeof(short));
            orders.Columns.Add("trade_qty", typeof(short));
            orders.Columns.Add("is委託成功", typeof(bool));
            orders.Columns.Add("is送單中", typeof(bool));
            orders.Columns.Add("IsFill", typeof(bool));
            var setting = new SpreadSetting { isA開盤 = true, isB開盤 = true, xx可容忍續掛金額差 = 10 };
            var own = new SpreadOrderInfo { 總停損口數 = 1, APrice = 100m, spreadSetting = setting, curAOrder = orders.Rows.Add("A1", 100m, (short)1, (short)0, true, false, false) };
            var sop = new SpreadOrderPart
            {
                spreadSetting = setting,
                sellList = new Dictionary<decimal, SpreadOrderInfo>(),
                buyList = new Dictionary<decimal, SpreadOrderInfo>(),
            };
            (askScan ? sop.sellList : sop.buyList)[10m] = own;
            // Our 1 lot is the whole best A level (one set), B's best level holds 1 lot with
            // SendLotB 1 (so it can take one set, not more), and the spread is 5 past the trigger
            // price 10, inside the tolerance of 10.
            if (askScan) { sop.A_Ask1_Price = 100m; sop.A_Ask1_Size = 1; sop.A_Ask2_Price = 101m; sop.B_Ask1_Size = 1; sop.rmAsk委1 = 15m; }
            else { sop.A_Bid1_Price = 100m; sop.A_Bid1_Size = 1; sop.A_Bid2_Price = 99m; sop.B_Bid1_Size = 1; sop.rmBid委1 = 5m; }
            var changes = new List<string>();
            sop.Order_Change += (row, price, qty) => changes.Add(price);

            sop.LogicA();

            Assert.Equal(new[] { askScan ? "101" : "99" }, changes);
        }
    }
}
