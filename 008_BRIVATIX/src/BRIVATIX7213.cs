/*
 * Places the same order for each account in a chosen group. Load fills the group list and the
 * time-in-force and open/close choices, then resets the inputs. Picking a group fetches that
 * group's accounts from the routing service into tmpCommodx, which is bound to fgTradeList with
 * three extra columns: Lot, Bid and BidCount. A click on a Bid cell builds one order from the
 * shared inputs plus the grid's current row, and records and sends it. It then raises that row's
 * BidCount, which the owner-draw handler paints as the Bid cell text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;


namespace BRIVATIX
{
    public partial class BRIVATIX7213 : TBrivatixForm
    {
        /// <summary>
        /// View of the OpenClose rows of Global.DtComboBox that is bound to comOpenClose;
        /// comMonth_SelectedIndexChanged changes its RowFilter and returns early while it is still
        /// null before Load.
        /// </summary>
        private DataView DvOpenClose;

        public BRIVATIX7213()
        {
            this.Is顯示右上小框 = false;
            InitializeComponent();
        }

        // 保存的商品清單，與 fgTradeList 互相對應！
        private DataTable tmpCommodx;

        /// <summary>
        /// Counts calls to Bid whose kind is not "single" while order confirmation is on; only the
        /// call that finds it at zero shows the batch prompt.
        /// </summary>
        private int messageCount;

        /// <summary>
        /// Order matters here: the time-in-force items and the open/close view must exist before
        /// btnClear_Click selects "ROD" and value "3" in them.
        /// </summary>
        private void BRIVATIX7213_Load(object sender, EventArgs e)
        {
            ShowAllGroup();

            //設ROD預設為ROD
            comROD.Items.Add("ROD");
            // These three texts are the ones Bid's time-in-force switch and
            // chkMarket_CheckedChanged match against.
            comROD.Items.Add("FOK");
            comROD.Items.Add("IOC");

            // Sorted by Value; the filter here matches the one comMonth_SelectedIndexChanged uses
            // when day trading (Value '2') is allowed.
            DvOpenClose = new DataView(
                Global.DtComboBox,
                "[Type]='OpenClose'",
                "Value",
                DataViewRowState.CurrentRows);
            this.comOpenClose.DataSource = DvOpenClose;
            this.comOpenClose.ValueMember = "Value";
            this.comOpenClose.DisplayMember = "Display";

            // Runs last so its defaults land in lists that are already filled.
            this.btnClear_Click(this.btnClear, EventArgs.Empty);
        }

        private void ShowAllGroup()
        {
            // With no group rows the combo stays unbound, so no accounts are fetched and the grid
            // stays empty.
            if (Global.DsGroupKey.Tables[0].Rows.Count > 0)
            {
                // The members are set before the list is bound, so the selection change that binding
                // raises already reads a group name, not the row.
                this.com_GroupSelect.ValueMember = "group_name";
                this.com_GroupSelect.DisplayMember = "group_name";
                // Rows whose group_name is the literal '*******' are left out of the list.
                this.com_GroupSelect.DataSource = new DataView(
                    Global.DsGroupKey.Tables[0],
                    "group_name <> '*******'",
                    "",
                    DataViewRowState.CurrentRows);                

                if (com_GroupSelect.Items.Count > 0)
                {
                    // If binding already selected index 0, setting it again raises no change
                    // event, so the handler is also called directly to be sure the first group's
                    // accounts are loaded.
                    com_GroupSelect.SelectedIndex = 0;
                    com_GroupSelect_SelectedIndexChanged(null, null);
                }
            }

        }
        


        #region 下單程式


        private void com_GroupSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null while the list is empty or not yet bound; the grid then keeps whatever it
            // showed.
            if (com_GroupSelect.SelectedValue == null)
            {
                return;
            }

            // Only TraderKey and GroupName carry values; the other keys are sent as empty strings.
            DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(
                                new string[] { "ServiceName", "ActionCode", "TraderKey", "GroupName", "Account", "SalesId", "OrderSort", "OrderMultiple" },
                                new string[] { "BRIVATIX7101", "GroupAccount", Global.Trader.Key, com_GroupSelect.SelectedValue.ToString(), "", "", "", "" });

            // On no result the previous tmpCommodx and grid are left unchanged.
            if (ds == null || ds.Tables.Count == 0)
            {
                return;
            }

            tmpCommodx = ds.Tables[0];
            // These columns exist only on the client: Lot starts as the account's order_multiple,
            // Bid holds placeholder text, and BidCount counts orders sent for that row.
            tmpCommodx.Columns.Add("Lot");
            tmpCommodx.Columns.Add("Bid");
            tmpCommodx.Columns.Add("BidCount");

            for (int i = 0; i < tmpCommodx.Rows.Count; i++)
            {
                tmpCommodx.Rows[i]["Bid"] = "送單 0";
                tmpCommodx.Rows[i]["BidCount"] = 0;
                tmpCommodx.Rows[i]["Lot"] = tmpCommodx.Rows[i]["order_multiple"];
            }

            // Marks the filled-in values as unchanged before the table is bound.
            tmpCommodx.AcceptChanges();
            // Clears the old layout before rebinding, so the column setup below is reapplied for
            // each group.
            this.fgTradeList.Clear();
            this.fgTradeList.DataSource = tmpCommodx;
            this.fgTradeList.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            this.fgTradeList.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
            this.fgTradeList.Font = new Font("Arial", 16, Global.PersonalSetting.MiniTradeFontBidAskBold, GraphicsUnit.Pixel, (byte)136);

            C1.Win.C1FlexGrid.Column col;
            // Columns are looked up by the names the service table uses: account, sales_id,
            // account_name and order_multiple.
            col = this.fgTradeList.Cols["account"];
            col.Caption = "帳號";
            col.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.AllowEditing = false;
            col.Width = 80;

            col = this.fgTradeList.Cols["sales_id"];
            col.Caption = "分帳";
            col.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.AllowEditing = false;
            col.Width = 60;

            col = this.fgTradeList.Cols["account_name"];
            col.Caption = "姓名";
            col.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.AllowEditing = false;
            col.Width = 130;

            // Lot is the one editable column, so the user can change an account's lots before
            // sending; Bid reads the edited value.
            col = this.fgTradeList.Cols["Lot"];
            col.Caption = "口數";
            col.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.Width = 50;
            col.AllowEditing = true;

            // Kept hidden because btnReLot_Click copies it back into Lot.
            this.fgTradeList.Cols["order_multiple"].Visible = false;

            this.fgTradeList.Cols["BidCount"].Visible = false;
            // Styled to look like a button; its text comes from fgTradeList_OwnerDrawCell, not
            // from the stored "送單 0".
            col = this.fgTradeList.Cols["Bid"];
            col.Caption = "下單";
            col.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            col.StyleFixed.BackColor = Color.Yellow;
            col.Style.BackColor = Color.LightGray;
            col.Style.Border.Color = Color.Black;
            col.Style.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            col.Style.Font = new Font("Arial", 16, FontStyle.Bold, GraphicsUnit.Pixel, (byte)136);
            col.Width = 50;
            col.AllowEditing = false;
        }

        private void fgTradeList_MouseClick(object sender, MouseEventArgs e)
        {
            C1.Win.C1FlexGrid.HitTestInfo hitT = this.fgTradeList.HitTest(e.X, e.Y);
            // Ignores clicks on the fixed header row and column.
            if (hitT.Row >= this.fgTradeList.Rows.Fixed && hitT.Column >= this.fgTradeList.Cols.Fixed)
            {
                if (this.fgTradeList.Cols[hitT.Column].Name == "Bid")
                {
                    // Uses the grid's current row, and kind "single" selects the per-order
                    // confirmation dialog in Bid.
                    Bid(this.fgTradeList.Rows[this.fgTradeList.Row], "single");
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted DataTable.Select filter, e.g.
        /// a'b becomes a''b; null is returned as is.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns true only when an order was recorded and sent. Every early return shows a
        /// message or a declined confirmation, and nothing is sent.
        /// </summary>
        private bool Bid(C1.Win.C1FlexGrid.Row r, string kind)
        {
            decimal price;
            price = 0;

            string strLimit = "";
            string strHead = "";
            string strSymbol = "";
            string account = "";
            string salesID = "";
            string strBuyOrSell = "";
            int lot = 1;
            int qty = 0;
            ushort _qty = 0;

            strSymbol = foreignCommoditySelectList1.SelectedSymbol;
            lib.ConvertSafe(txtPrice.Text, ref price);
            lib.ConvertSafe(r["Lot"], ref qty);
            lib.ConvertSafe(r["account"], ref account);
            lib.ConvertSafe(r["sales_id"], ref salesID);
            lib.ConvertSafe(txtQty.Text, ref lot);

            // The order quantity is the row's Lot times the multiplier in txtQty, e.g. Lot 3 ×
            // multiplier 2 = 6 lots. A product that is negative or above 65535 becomes 0, so the
            // zero check below rejects it.
            _qty = lib.ConvertSafe<ushort>(qty * lot);

            if (chkMarket.Checked)
            {
                strLimit = "市價";
            }
            else
            {
                strLimit = "限價";
            }

            if (radBuy.Checked)
            {
                strBuyOrSell = "買";
            }
            else
            {
                strBuyOrSell = "賣";
            }

            // The row's account and sales id must match a row in Global.DsAccount; that row
            // supplies the order's Account and SalesID.
            DataRow[] drc = Global.DsAccount.Tables[0].Select("account ='" + EscapeFilterValue(account) + "' and sales_id='" + EscapeFilterValue(salesID) + "'");

            // The checks run in this order: product, account, order type, a price for limit
            // orders, then quantity. Only the first failure is reported.
            if (strSymbol == "")
            {
                MessageBox.Show("請選擇商品!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (drc.Length == 0)
            {
                MessageBox.Show("找不到指定交易帳號!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (strLimit == "")
            {
                MessageBox.Show(strHead + "請選擇委託方式!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (strLimit == "限價" && price == 0)
            {
                MessageBox.Show(strHead + "「限價」請輸入委託價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (_qty == 0)
            {
                MessageBox.Show(strHead + "請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            string sc = "";
            string ym = "";
            double sp = 0;
            char cp = ' ';
            // Splits the selected symbol into commodity, year-month, strike and a call/put flag; a
            // flag of 'F' is treated as a future below.
            lib.MonthDecode(strSymbol, ref sc, ref ym, ref sp, ref cp);

            Order.YOrder o = new Order.YOrder();
            o.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
            o.Account = drc[0]["account"].ToString();
            o.SalesID = drc[0]["sales_id"].ToString();
            o.Commodity = sc;
            o.MaturityYearMonth = ym;
            if (strBuyOrSell == "買")
            {
                o.Side = Order.YOrder.SideEnum.買;
            }
            else
            {
                o.Side = Order.YOrder.SideEnum.賣;
            }
            if (strLimit == "市價")
            {
                o.Limit = Order.YOrder.LimitEnum.市價;
                // Market orders carry price "0" whatever txtPrice holds.
                o.Price = "0";
            }
            else
            {
                o.Limit = Order.YOrder.LimitEnum.限價;
                o.Price = price.ToString();
            }
            o.OrdQty = _qty;
            // The combo values "0", "1" and "2" each map to their own OrderKind; "3" and any other
            // value map to 自動新平倉. SelectedValue must be non-null here.
            switch (this.comOpenClose.SelectedValue.ToString())
            {
                case "0":
                    o.OrderKind = Order.YOrder.OrderKindEnum.新倉;
                    break;
                case "1":
                    o.OrderKind = Order.YOrder.OrderKindEnum.平倉;
                    break;
                case "2":
                    o.OrderKind = Order.YOrder.OrderKindEnum.當沖;
                    break;
                case "3":
                    o.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    break;
                default:
                    o.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    break;
            }

            // Matched on the displayed text; anything unrecognised falls back to ROD.
            switch (this.comROD.Text)
            {
                case "ROD":
                    o.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    break;
                case "IOC":
                    o.TmInForce = Order.YOrder.TmInForceEnum.IOC;
                    break;
                case "FOK":
                    o.TmInForce = Order.YOrder.TmInForceEnum.FOK;
                    break;
                default:
                    o.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    break;
            }

            // Futures set only the symbol; options also carry the strike and the call/put flag.
            if (cp == 'F')
            {
                o.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                o.Symbol = strSymbol;

            }
            else
            {
                o.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
                o.StrikePrice = sp.ToString();
                o.CP = cp;
                o.Symbol = strSymbol;
            }

            // Confirmation applies only when the personal setting is on. A single order gets a
            // dialog showing symbol, price (or 市價), lots and the order kind unless it is 自動新平倉.
            if (Global.PersonalSetting.ConfirmOrder)
            {
                //訉問是否要下此筆
                if (kind == "single")
                {
                    ChangeConfirm c = new ChangeConfirm("新", lib.chg_option(o.Symbol) + "\n" + (o.Limit == Order.YOrder.LimitEnum.限價 ? o.Price : "市價") + "\n" + o.OrdQty + " 口" + (o.OrderKind == Order.YOrder.OrderKindEnum.自動新平倉 ? "\n" : "\n" + o.OrderKind.ToString()), o.Side == Order.YOrder.SideEnum.買 ? "B" : o.Side == Order.YOrder.SideEnum.賣 ? "S" : "", this);

                    if (c.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                }
                else
                {
                    // The post-increment means only the first batch call prompts; the count rises
                    // before the answer, so later batch calls skip the prompt either way.
                    if (this.messageCount++ == 0)
                    {
                        if (MessageBox.Show("是否確認傳送所有勾選項目?", "提醒", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                        {
                            return false;
                        }
                    }
                }
            }
            // The order id comes from GetNetworkId, and WriteNetworkId then runs before the record
            // is written.
            o.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            // When IsUpdateDBEachTime is set, the database timer is stopped around OrderNewRecord
            // and started again after it.
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
            {
                Global.timerUpdateDB.Stop();
            }
            BRIVATIXOrderLib.WriteNetworkId();
            //把下單資料存入ds及資料庫

            BRIVATIXOrderLib.OrderNewRecord(ref o);
            if(Global.IsUpdateDBEachTime)
            {
                Global.timerUpdateDB.Start();
            }




            // Sent only after the order has been recorded.
            o.SendOrder();

            o = null;



            // Raises the row's sent count; e.g. a second send on a row makes its Bid cell draw "送單
            // 2".
            r["BidCount"] = lib.ConvertSafe<int>(r["BidCount"]) + 1;

            return true;
        }

        #endregion

        #region form event

        //買賣單選取時，價格文字背景改變
        private void radBuySell_CheckedChanged(object sender, EventArgs e)
        {
            // For buys, an enabled call/put selector unchecks Market, and otherwise Market is
            // shown; sells always show Market. The panel colour follows the side.
            if (radBuy.Checked)
            {
                if (this.foreignCommoditySelectList1.comCP.Enabled)
                {
                    this.chkMarket.Checked = false;
                }
                else
                {
                    this.chkMarket.Visible = true;
                }

                this.panel_photo.BackColor = ColorSetting.Instance.ColorBF;
            }
            else if (radSell.Checked)
            {
                this.chkMarket.Visible = true;
                this.panel_photo.BackColor = ColorSetting.Instance.ColorSF;
            }
            this.txtPrice.Focus();
        }

        //選擇市價時，委託價文字欄位設為不使用
        private void chkMarket_CheckedChanged(object sender, EventArgs e)
        {
            // Market orders disable and clear the price and switch to IOC; going back to limit
            // re-enables the price and switches to ROD.
            if (chkMarket.Checked)
            {
                txtPrice.Enabled = false;
                txtPrice.Text = "";
                comROD.Text = "IOC";
            }
            else
            {
                txtPrice.Enabled = true;
                txtPrice.Text = "";
                txtPrice.Focus();
                comROD.Text = "ROD";
            }
        }

        //清除
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Unchecking chkMarket also runs chkMarket_CheckedChanged when the box was checked;
            // both paths end with ROD and an empty price.
            comROD.Text = "ROD";
            comOpenClose.SelectedValue = "3";       //指令狀態固定設成自動新平倉
            chkMarket.Checked = false;
            txtPrice.Enabled = true;
            txtPrice.Text = "";
            txtQty.Text = "1";
            this.txtPrice.Focus();
        }
        //選擇月份後連動開平倉選項
        private void comMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null until Load has built the view.
            if (DvOpenClose == null)
            {
                return;
            }

            string filter = null;

            // For the commodities listed here, the first two month entries (index 0 or 1) keep day
            // trading (Value '2'). For example, FITX at month index 2, or any other commodity,
            // excludes it.
            if (this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FITX"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FITE"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FIZE"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FITF"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FIZF"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FITM"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FIMTX"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FIMTX1"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FIMTX2"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FIMTX4"
                    || this.foreignCommoditySelectList1.SelectedCommodityValue.ToString() == "FIMTX5")
            {
                if (this.foreignCommoditySelectList1.cbxMonth.SelectedIndex < 2)
                {
                    filter = "[Type]='OpenClose'";
                }
                else
                {
                    filter = "[Type]='OpenClose' AND Value<>'2'";
                }
            }
            else
            {
                filter = "[Type]='OpenClose' AND Value<>'2'";
            }

            // The selection is reset to "3" only when the filter actually changes, since a new
            // filter may hide the current choice; the price is cleared in every case.
            if (DvOpenClose.RowFilter != filter)
            {
                DvOpenClose.RowFilter = filter;
                this.comOpenClose.SelectedValue = "3";       //指令狀態固定設成自動新平倉
            }

            txtPrice.Text = "";
        }

        private void btnReLot_Click(object sender, EventArgs e)
        {
            // Nothing to restore before a group has been loaded.
            if (tmpCommodx == null)
            {
                return;
            }

            for (int i = 0; i < tmpCommodx.Rows.Count; i++)
            {
                // Restores each row's lots from the hidden order_multiple and zeroes its sent
                // count.
                tmpCommodx.Rows[i]["Lot"] = tmpCommodx.Rows[i]["order_multiple"];
                tmpCommodx.Rows[i]["BidCount"] = 0;
            }
            tmpCommodx.AcceptChanges();
        }

        private void foreignCommoditySelectList1_CommoditySelectedIndexChanged(object sender, EventArgs e)
        {
            // Futures always show the Market box; for others the buy/sell handler reapplies the
            // rules for the current side.
            if (foreignCommoditySelectList1.SelectedCP == 'F')
            {
                this.chkMarket.Visible = true;
            }
            else
            {
                radBuySell_CheckedChanged(null, null);
            }
        }

        private void fgTradeList_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                // These guards return before drawing for unbound or empty cells, and any exception
                // is swallowed so painting never throws.
                if (this.fgTradeList.DataSource == null) return;
                if (this.fgTradeList[e.Row, 0] == null) return;
                if (this.fgTradeList[e.Row, "Bid"] == null) return;


                if (e.Row == 0) return;

                // Only cells in column 5 of data rows get their text replaced with "送單 " plus that
                // row's BidCount.
                if (e.Row > 0 && e.Col == 5)
                {
                    e.Text = "送單 " + this.fgTradeList[e.Row, "BidCount"].ToString();
                }
            }
            catch
            {
            }
        }
        #endregion


    }
}
