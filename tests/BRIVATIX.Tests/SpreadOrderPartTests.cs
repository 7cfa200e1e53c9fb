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
            // A ratio of 3 A lots to 2 B lots. B lots owed after k A lots = round(k / 3 * 2).
            var setting = new SpreadSetting { SendLotA = 3, SendLotB = 2, xx作均價 = 1, TickB = 1 };
            var orders = new DataTable();
            orders.Columns.Add("order_no");
            orders.Columns.Add("trade_qty", typeof(short));
            orders.Columns.Add("同步A腳成交累積口數", typeof(short));
            // The A order starts with nothing filled.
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
            // Records each B order as side, price and lots.
            sop.OrderB_New += (symbol, side, price, qty) => { bOrders.Add(side + price + "x" + qty); return null; };

            var trades = orders.Clone();
            trades.Columns.Add("bs");
            sop.LogicB(trades.Rows.Add("A1", (short)1, (short)0, "b"));
            Assert.Equal(new[] { "-50x1" }, bOrders);          // 1 of 3 A lots: round(1/3*2) = 1 B lot
            // The stop-loss lot count falls by the A lots filled, 3 to 2.
            Assert.Equal(2, sop.buyList[100m].總停損口數);

            sop.LogicB(trades.Rows.Add("A1", (short)2, (short)0, "b"));
            Assert.Equal(new[] { "-50x1", "-50x1" }, bOrders); // 3 of 3: 2 B lots in all, one already sent
            // Once all three A lots are filled the entry leaves buyList.
            Assert.Empty(sop.buyList);
        }
    }
}
