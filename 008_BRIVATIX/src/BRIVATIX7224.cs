/*
 * Runs a list of split orders for futures and options, each started either at a set time or when
 * the price reaches a trigger. Each item is entered through a BRIVATIX72241 dialog and stored as a
 * CDInfo in CDInfoItem under an id taken from Global.CDItemCount. It is also shown as a row of
 * cdList, which is bound to SmartOrderGrid. The row's Doing flag marks it active. Every 200 ms
 * timer1_Tick reads quotes for each active row, checks the price limit, waits for the start price
 * or the time window, and then calls SendOrder with the lot that CaleNextTime prepares. cdList,
 * CDInfoItem and dic_is觸發 share the item id as their key and are filled together in
 * btnAddNew_Click.
 */
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace BRIVATIX
{
    public partial class BRIVATIX7224 : TBrivatixForm
    {
        /// <summary>
        /// Copies of the two Bool settings, refreshed by TitleBarButton_SettingChange, so each
        /// timer pass reads a field instead of the setting store.
        /// </summary>
        bool is觸發時音效 = false;
        bool is未觸發時音效 = false;
        /// <summary>
        /// Order parameters and running state for each item, keyed by the value in a row's CDItemID
        /// column. timer1_Tick indexes this directly, so an active row with no entry here would
        /// throw KeyNotFoundException.
        /// </summary>
        Dictionary<int, CDInfo> CDInfoItem = new Dictionary<int, CDInfo>();
        /// <summary>
        /// Sorted view of cdList that the grid is bound to. SmartOrderGrid_MouseClick maps grid
        /// rows to this view's indexes, not to cdList's.
        /// </summary>
        DataView DvGoTrade;
        DataTable cdList = new DataTable();
        /// <summary>
        /// Last alert state per item id: null before any alert, false after a "limit not met"
        /// alert, true after a "sent" alert. A sound fires only when the state is not already of
        /// the same kind. So a row that stays outside its limit on every 200 ms tick alerts once,
        /// not five times a second.
        /// </summary>
        Dictionary<int, bool?> dic_is觸發 = new Dictionary<int, bool?>(); 

        /// <summary>
        /// Each new item's packet is passed to RegistrySymbol as soon as the dialog is confirmed,
        /// before timer1_Tick reads quotes for that symbol.
        /// </summary>
        RegistrySymbolHelper symbolHelperA = new RegistrySymbolHelper();

        public BRIVATIX7224()
        {
            this.Is顯示右上小框 = false;
            InitializeComponent();
        }

        /// <summary>
        /// Settings are loaded and applied first. The cdList schema must exist before ShowGrid
        /// binds the view, because the grid columns defined there are named after these table
        /// columns.
        /// </summary>
        private void BRIVATIX7224_Load(object sender, EventArgs e)
        {
            this.LoadFormSetting();
            this.SettingInit(false);
            TitleBarButton_SettingChange();


            // These column names are the keys used by ShowGrid, the owner-draw handler and
            // timer1_Tick. Doing is the only Boolean column and CDItemID the only int column,
            // matching the (bool) and (int) casts in the timer. The other columns hold text.
            cdList.Columns.Add("Doing", Type.GetType("System.Boolean"));
            cdList.Columns.Add("Del");
            cdList.Columns.Add("CDItemID", typeof(int));
            cdList.Columns.Add("Account");
            cdList.Columns.Add("BS");
            cdList.Columns.Add("Symbol");
            cdList.Columns.Add("OrderType");
            cdList.Columns.Add("PriceLimit");
            cdList.Columns.Add("StartTime");
            cdList.Columns.Add("EndTime");
            cdList.Columns.Add("Memo");
            cdList.Columns.Add("TotalLot");
            cdList.Columns.Add("LastLot");
            cdList.Columns.Add("Group");
            ShowGrid();
        }
        /// <summary>
        /// setDefault is passed straight to InitSettingItem. Load calls this with false, and the
        /// title bar's default button calls it with true.
        /// </summary>
        void SettingInit(bool setDefault)
        {
            InitSettingItem("Bool", "觸發時提示框及音效", "否", "true", setDefault);
            InitSettingItem("Bool", "未觸發時提示框及音效", "否", "true", setDefault);
        }
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }
        /// <summary>
        /// Load calls this once after SettingInit, so the two sound flags match the stored settings
        /// before any timer pass runs.
        /// </summary>
        public override void TitleBarButton_SettingChange()
        {
            if (this.GetSettingItem<bool>("觸發時提示框及音效"))
                is觸發時音效 = true;
            else
                is觸發時音效 = false;
            if (this.GetSettingItem<bool>("未觸發時提示框及音效"))
                is未觸發時音效 = true;
            else
                is未觸發時音效 = false;
        }

        void ShowGrid()
        {
            // Sorting by CDItemID ascending keeps grid rows in creation order, since ids only
            // grow.
            DvGoTrade = new DataView(cdList, "", "[CDItemID] ASC", DataViewRowState.CurrentRows);
            SmartOrderGrid.SetDataBinding(DvGoTrade, "");

            // These style names are the ones SmartOrderGrid_OwnerDrawCell looks up. Renaming one
            // here without changing it there would make the lookup fail inside that handler's try
            // block.
            SmartOrderGrid.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            SmartOrderGrid.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
            SmartOrderGrid.Styles.Add("BuyCancel").BackColor = ColorSetting.Instance.ColorBC;
            SmartOrderGrid.Styles.Add("SellCancel").BackColor = ColorSetting.Instance.ColorSC;
            SmartOrderGrid.Styles.Add("Alert").BackColor = System.Drawing.Color.Yellow;
            int i;
            #region 定義行
            // i starts at -1, so each "Cols.Add(); i++" leaves i on the column just added. Each
            // Name matches a cdList column.
            i = -1;
            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "執行";
            SmartOrderGrid.Cols[i].Name = "Doing";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            // Doing is left editable, so a single row can be switched on or off in the grid.
            // timer1_Tick acts only on rows where it is true.
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Pink;



            SmartOrderGrid.Cols.Add(); i++;
            // This column holds the text "刪" set in btnAddNew_Click. SmartOrderGrid_MouseClick
            // deletes a row when a cell with exactly that text is clicked, and AllowEditing false
            // keeps the text from being changed.
            SmartOrderGrid.Cols[i].Caption = "刪";
            SmartOrderGrid.Cols[i].Name = "Del";
            SmartOrderGrid.Cols[i].Width = 20;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Pink;
            SmartOrderGrid.Cols[i].AllowEditing = false;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "序號";
            SmartOrderGrid.Cols[i].Name = "CDItemID";
            SmartOrderGrid.Cols[i].Width = 40;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.White;
            SmartOrderGrid.Cols[i].AllowEditing = false;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "帳號";
            SmartOrderGrid.Cols[i].Name = "Account";
            SmartOrderGrid.Cols[i].Width = 80;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            SmartOrderGrid.Cols[i].AllowEditing = false;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "買賣";
            SmartOrderGrid.Cols[i].Name = "BS";
            SmartOrderGrid.Cols[i].Width = 30;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            SmartOrderGrid.Cols[i].AllowEditing = false;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "商品";
            SmartOrderGrid.Cols[i].Name = "Symbol";
            SmartOrderGrid.Cols[i].Width = 120;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Cols[i].AllowEditing = false;
            

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "送單方式";
            SmartOrderGrid.Cols[i].Name = "OrderType";
            SmartOrderGrid.Cols[i].Width = 55;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Cols[i].AllowEditing = false;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "價格限制";
            SmartOrderGrid.Cols[i].Name = "PriceLimit";
            SmartOrderGrid.Cols[i].Width = 60;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Yellow;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "啟動時間";
            SmartOrderGrid.Cols[i].Name = "StartTime";
            SmartOrderGrid.Cols[i].Width = 70;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Yellow;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "停止時間";
            SmartOrderGrid.Cols[i].Name = "EndTime";
            SmartOrderGrid.Cols[i].Width = 70;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Yellow;
            SmartOrderGrid.Cols[i].AllowEditing = false;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "下單方式";
            SmartOrderGrid.Cols[i].Name = "Memo";
            SmartOrderGrid.Cols[i].Width = 120;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Red;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "總口數";
            SmartOrderGrid.Cols[i].Name = "TotalLot";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Red;
            SmartOrderGrid.Cols[i].AllowEditing = false;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "剩餘數";
            SmartOrderGrid.Cols[i].Name = "LastLot";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.Red;
            SmartOrderGrid.Cols[i].AllowEditing = false;

            SmartOrderGrid.Cols.Add(); i++;
            SmartOrderGrid.Cols[i].Caption = "Group";
            SmartOrderGrid.Cols[i].Name = "Group";
            SmartOrderGrid.Cols[i].Width = 50;
            SmartOrderGrid.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            SmartOrderGrid.Cols[i].StyleFixed.BackColor = System.Drawing.Color.LightBlue;
            SmartOrderGrid.Cols[i].AllowEditing = false;

            // After fourteen adds i is 13, so ++i sets Count to 14: one grid column per cdList
            // column.
            SmartOrderGrid.Cols.Count = ++i;
            #endregion

            // Index 2 is the 序號 (CDItemID) column; Doing is 0 and Del is 1.
            SmartOrderGrid.Col = 2;


            // OwnerDrawCell is raised only in OwnerDraw mode, and that handler is where row
            // colours are chosen.
            SmartOrderGrid.DrawMode = DrawModeEnum.OwnerDraw;
            SmartOrderGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(SmartOrderGrid_OwnerDrawCell);

        }
        /// <summary>
        /// Recolours the whole row whenever its BS or Doing cell is drawn. Active rows get Buy or
        /// Sell, inactive rows get BuyCancel or SellCancel, and any BS value other than "B" is
        /// treated as sell. Callers that change Doing call Refresh so the new colour shows.
        /// </summary>
        private void SmartOrderGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Header rows and empty cells are skipped.
            if (e.Row < SmartOrderGrid.Rows.Fixed) return;
            if (SmartOrderGrid[e.Row, e.Col] == null) return;
            try
            {
                string sCol = SmartOrderGrid.Cols[e.Col].Name;
                if (sCol == "BS" || sCol == "Doing")
                {
                    // Doing is tested for DBNull first because casting DBNull with (bool) throws.
                    if (SmartOrderGrid[e.Row, "Doing"] != DBNull.Value && (bool)SmartOrderGrid[e.Row, "Doing"])
                    {
                        if (SmartOrderGrid[e.Row, "BS"].ToString() == "B")
                        {
                            SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["Buy"];
                        }
                        else
                        {
                            SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["Sell"];
                        }
                    }
                    else
                    {
                        if (SmartOrderGrid[e.Row, "BS"].ToString() == "B")
                        {
                            SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["BuyCancel"];
                        }
                        else
                        {
                            SmartOrderGrid.Rows[e.Row].Style = SmartOrderGrid.Styles["SellCancel"];
                        }
                    }
                }
            }
            catch (Exception ex) { 
                // A failure while drawing one cell is logged and flushed to the shared log, and is
                // not thrown out of the paint handler.
                Global.swLog.WriteLine("BRIVATIX7221 SmartOrderGrid_OwnerDrawCell: " + ex.ToString());
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Opens the entry dialog with a fresh CDInfo and, if it is confirmed, creates the item:
        /// registers the symbol, assigns a new id, and adds one row showing the item's settings as
        /// text. It also makes sure the timer is running.
        /// </summary>
        private void btnAddNew_Click(object sender, EventArgs e)
        {
            BRIVATIX72241 brivaTix7224 = new BRIVATIX72241();
            brivaTix7224.Info = new CDInfo();

            try
            {
                // Prefills the dialog from the selected row. The Account column holds
                // "account-salesid", as built below, so Split('-') recovers both parts. The empty
                // catch means a malformed account or any other prefill error just leaves the
                // dialog blank.
                if (SmartOrderGrid.RowSel > 0)
                {
                    string sGroup = SmartOrderGrid.Rows[SmartOrderGrid.RowSel]["Group"].ToString();
                    string sAccount = SmartOrderGrid.Rows[SmartOrderGrid.RowSel]["Account"].ToString();
                    string sSymbol = SmartOrderGrid.Rows[SmartOrderGrid.RowSel]["Symbol"].ToString();
                    brivaTix7224.accoutCommoditySelect1.UcGroupAccount.SetAccount(sGroup, sAccount.Split('-')[0], sAccount.Split('-')[1]);
                    TMessagePacket t = new TMessagePacket();
                    t.Symbol = sSymbol;
                    brivaTix7224.accoutCommoditySelect1.SetSymbol(t);
                }
            }
            catch
            { }

            brivaTix7224.ShowDialog();
            // ShowDialog blocks until the dialog closes. isOK false means the entry was cancelled,
            // so nothing is stored.
            if (!brivaTix7224.Info.isOK)
                return;

            symbolHelperA.RegistrySymbol(brivaTix7224.Info.Packet, false, false, false);

            // Pre-increment on the shared counter: if Global.CDItemCount is 3, the new item gets
            // id 4. The same id is used in both dictionaries and in the row. Because the counter
            // is never lowered, ids stay unique even after rows are deleted.
            CDInfoItem.Add(++Global.CDItemCount, brivaTix7224.Info);
            dic_is觸發.Add(Global.CDItemCount, null);

            DataRow dr = cdList.NewRow();
            // New rows start inactive, and the timer skips them until Doing is set.
            dr["Doing"] = false;
            dr["Del"] = "刪";
            dr["CDItemID"] = Global.CDItemCount;
            dr["Group"] = brivaTix7224.Info.Group;
            dr["Account"] = brivaTix7224.Info.Account + "-" + brivaTix7224.Info.Saleid;
            if (brivaTix7224.Info.BS == Order.YOrder.SideEnum.買)
                dr["BS"] = "B";
            else
                dr["BS"] = "S";
            dr["Symbol"] = brivaTix7224.Info.Packet.Symbol;

            // With no fixed price, a limit order shows the trade price plus a tick offset.
            // SendTick 2 gives "成交價+2", 0 gives "成交價+0", and -1 gives "成交價-1", because the minus
            // comes from ToString. A market order shows "市價". A fixed price is shown as it is.
            if (brivaTix7224.Info.xx指定價格 == "")
                dr["OrderType"] = brivaTix7224.Info.SendKind == Order.YOrder.LimitEnum.限價 ? "成交價" + (brivaTix7224.Info.SendTick > -1 ? "+" : "") + brivaTix7224.Info.SendTick.ToString() : "市價";
            else
                dr["OrderType"] = brivaTix7224.Info.xx指定價格;



            // A PriceLimit of 0 means no limit and leaves the cell blank. For example, 16500 with
            // IsOver shows "16500以上", and without IsOver it shows "16500以下".
            if (brivaTix7224.Info.PriceLimit == 0)
                dr["PriceLimit"] = "";
            else
                dr["PriceLimit"] = brivaTix7224.Info.PriceLimit + (brivaTix7224.Info.IsOver ? "以上" : "以下");
            // A time-started item shows its window. A price-started item shows its trigger price
            // and run length, such as "觸100" and "執30秒". timer1_Tick replaces these with clock
            // times once the trigger fires.
            if (brivaTix7224.Info.isStartByTime)
            {
                dr["StartTime"] = brivaTix7224.Info.StartTime.ToString("HH:mm:ss");
                dr["EndTime"] = brivaTix7224.Info.EndTime.ToString("HH:mm:ss");
            }
            else
            {
                dr["StartTime"] = "觸" + brivaTix7224.Info.StartPrice.ToString();
                dr["EndTime"] = "執" + brivaTix7224.Info.RunSec + "秒";
            }
            // CaleMemo fills memo, so it must run before memo is copied into the row.
            brivaTix7224.Info.CaleMemo();
            dr["Memo"] = brivaTix7224.Info.memo;
            dr["TotalLot"] = brivaTix7224.Info.TotalLot;
            dr["LastLot"] = brivaTix7224.Info.LastLot;

            cdList.Rows.Add(dr);
            // The timer is started here even though the new row is inactive, so ticks do nothing
            // for it until Doing is set.
            if (!timer1.Enabled)
            {
                timer1.Enabled = true;
                timer1.Start();
            }
        }
        /// <summary>
        /// One pass over every active row, in this order: refresh the current price, end expired
        /// windows, enforce the price limit, detect the price trigger, then send the next lot once
        /// the window has started. A row that fails a check is skipped with continue for this tick
        /// only.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (cdList.Rows.Count == 0)
                timer1.Enabled = false;

            // Stopping the timer while the pass runs keeps a new tick from starting before this
            // one ends. It is restarted after the loop.
            timer1.Stop();
            foreach (DataRow dr in cdList.Rows)
            {
                if ((bool)dr["Doing"])
                {
                    CDInfo info = CDInfoItem[(int)dr["CDItemID"]];
                    bool? is觸發 = dic_is觸發[(int)dr["CDItemID"]];

                    // If there is no trade yet (price and volume both 0), the reference price is
                    // used, so trigger checks do not compare against 0.
                    info.curPrice = lib.ConvertSafe<double>(lib.GetQuoteByKey("成交價", info.Packet.Symbol));
                    if (info.curPrice == 0 && lib.ConvertSafe<double>(lib.GetQuoteByKey("成交量", info.Packet.Symbol)) == 0)
                    {
                        info.curPrice = lib.ConvertSafe<double>(lib.GetQuoteByKey("參考價", info.Packet.Symbol));
                    }
                    // A time-window item stops itself one second after EndTime. For example, with
                    // EndTime 10:00:00, the first tick after 10:00:01 clears Doing.
                    if (info.isStartByTime && DateTime.Now > info.EndTime.AddSeconds(1)) 
                    {
                        dr["Doing"] = false;
                        continue;
                    }

                    // Blocks sending while the order price is on the wrong side of PriceLimit.
                    // With IsOver and a limit of 100, a price of 98 is blocked because 100 > 98.
                    // Without IsOver, a price of 102 is blocked because 100 < 102.
                    if (info.PriceLimit != 0)
                    {
                        if (info.xx指定價格 == "")
                        {
                            string sPrice = lib.GetQuoteByKey("成交價", info.Packet.Symbol);
                            // For 'Y' packets with no trade yet, the reference price stands in for
                            // the missing trade price.
                            if (info.Packet.CP == 'Y' && lib.ConvertSafe<double>(sPrice) == 0 && lib.ConvertSafe<int>(lib.GetQuoteByKey("成交量", info.Packet.Symbol)) == 0)
                            {
                                sPrice = lib.GetQuoteByKey("參考價", info.Packet.Symbol);
                            }
                            // dPrice is the price the order would actually carry: the trade price
                            // shifted by SendTick ticks on the order's side. This is the same
                            // calculation SendOrder uses for a limit order without a fixed price.
                            double dPrice = lib.ConvertSafe<double>(lib.GetTickPriceByHotKey修正邏輯(info.BS, sPrice, info.SendTick.ToString(), info.Packet.Symbol));
                            if ((info.IsOver && info.PriceLimit > dPrice) || (!info.IsOver && info.PriceLimit < dPrice))
                            {
                                // Alerts only when the item's last state is not already false, and
                                // then records false. The sound and message box therefore come
                                // once per blocked stretch, not on every tick.
                                if (is未觸發時音效 && (is觸發 != false || is觸發 == null))
                                {
                                    Sound yS = new Sound();
                                    yS.PlaySoundFile("notify.wav");
                                    is觸發 = false;
                                    dic_is觸發[(int)dr["CDItemID"]] = is觸發;
                                    lib.ShowErrorBox("超過指定價格。(" + dPrice + ")");
                                }
                                // Skipping here also skips trigger tracking, so lastPrice is not
                                // updated while the limit blocks the row.
                                continue;
                            }
                        }
                        else
                        {
                            // With a fixed order price, that price is tested against the limit
                            // instead of the live quote.
                            if ((info.IsOver && info.PriceLimit > lib.ConvertSafe<double>(info.xx指定價格)) ||
                                (!info.IsOver && info.PriceLimit < lib.ConvertSafe<double>(info.xx指定價格)))
                            {
                                if (is未觸發時音效 && (is觸發 != false || is觸發 == null))
                                {
                                    Sound yS = new Sound();
                                    yS.PlaySoundFile("notify.wav");
                                    is觸發 = false;
                                    dic_is觸發[(int)dr["CDItemID"]] = is觸發;
                                    lib.ShowErrorBox("超過價格限制。(" + info.xx指定價格 + ")");
                                }
                                continue;
                            }
                        }
                    }
                    // The first tick after a row becomes active only records a starting price. A
                    // trigger needs two ticks to compare, so nothing is sent on this tick.
                    if (!info.isSetLastPrice)
                    {
                        info.lastPrice = info.curPrice;
                        info.isSetLastPrice = true;
                    }
                    else
                    {
                        // A buy triggers when the price has not fallen since the last tick and is
                        // at or above StartPrice. A sell triggers when the price has not risen and
                        // is at or below StartPrice. For example, a buy with StartPrice 100, last
                        // 99 and current 101 triggers; with RunSec 30 the window becomes now to
                        // now + 30 s, and the row switches to time mode.
                        if (!info.isStartByTime)
                        {
                            if ((info.BS == Order.YOrder.SideEnum.買 && info.lastPrice <= info.curPrice && info.StartPrice <= info.curPrice) ||
                                (info.BS == Order.YOrder.SideEnum.賣 && info.lastPrice >= info.curPrice && info.StartPrice >= info.curPrice))
                            {
                                info.StartTime = DateTime.Now;
                                info.EndTime = DateTime.Now.AddSeconds(info.RunSec);
                                info.isStartByTime = true;
                                dr["StartTime"] = info.StartTime.ToString("HH:mm:ss");
                                dr["EndTime"] = info.EndTime.ToString("HH:mm:ss");
                            }
                            // lastPrice is updated on every tick in price mode, so each comparison
                            // is against the previous tick, about 200 ms earlier.
                            info.lastPrice = info.curPrice;
                        }
                        if (info.isStartByTime)
                        {
                            if (DateTime.Now >= info.StartTime)
                            {
                                // CaleNextTime must run before SendOrder, which sends nothing when
                                // NextLot is 0.
                                info.CaleNextTime();

                                SendOrder(info);

                                // NextLot is cleared after each send, so the same lot is not sent
                                // again on the next tick unless CaleNextTime sets a new one.
                                info.NextLot = 0;
                                dr["LastLot"] = info.LastLot;
                                dr["Memo"] = info.memo;
                                // When nothing is left to send, the row turns itself off.
                                if (info.LastLot == 0)
                                    dr["Doing"] = false;

                                // Plays the triggered sound only when the last state was not
                                // already true, so it does not repeat on every lot sent.
                                if (is觸發時音效 && (is觸發 != true || is觸發 == null))
                                {
                                    Sound yS = new Sound();
                                    yS.PlaySoundFile("notify.wav");
                                    is觸發 = true;
                                    dic_is觸發[(int)dr["CDItemID"]] = is觸發;
                                }

                            }
                        }
                    }
                }
            }
            timer1.Start();
            // Repaints so changes to Doing, LastLot and times show, and so the owner-draw handler
            // recolours rows.
            SmartOrderGrid.Refresh();
        }
        /// <summary>
        /// Builds and sends one new order for info.NextLot lots, and does nothing when NextLot is
        /// 0. The trade kind comes from Packet.CP: 'F' is futures, 'Y' is futures with
        /// IsCrossMonth, and anything else is a single option. Market orders go out at price "0"
        /// with IOC. Limit orders use either the fixed price or the tick-shifted trade price, with
        /// ROD.
        /// </summary>
        public void SendOrder(CDInfo info)
        {
            if (info.NextLot == 0)
                return;
            Order.YOrder Neworder = new Order.YOrder();
            Neworder.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;

            switch (info.Packet.CP)
            {
                case 'F':
                    Neworder.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                    break;
                case 'Y':
                    Neworder.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                    Neworder.IsCrossMonth = true;
                    break;
                default:
                    Neworder.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
                    break;
            }
            if (info.SendKind == Order.YOrder.LimitEnum.市價)
            {
                Neworder.Limit = Order.YOrder.LimitEnum.市價;
                Neworder.Price = "0";
                Neworder.TmInForce = Order.YOrder.TmInForceEnum.IOC;
            }
            else
            {
                Neworder.Limit = Order.YOrder.LimitEnum.限價;
                if (info.xx指定價格 == "")
                {
                    Neworder.Price = lib.GetTickPriceByHotKey修正邏輯(info.BS, lib.GetQuoteByKey("成交價", info.Packet.Symbol), info.SendTick.ToString(), info.Packet.Symbol);
                }
                else
                {
                    Neworder.Price = info.xx指定價格;
                }
                Neworder.TmInForce = Order.YOrder.TmInForceEnum.ROD;
            }
            Neworder.Symbol = info.Packet.Symbol;
            Neworder.StrikePrice = info.Packet.StrikePrice.ToString();
            Neworder.CP = info.Packet.CP;
            Neworder.Side = info.BS;
            Neworder.IsForeign = info.Packet.IsForeign;
            if (Neworder.IsForeign)
            {
                Neworder.Exchange = info.Packet.Exchange;
                Neworder.Commodity = info.Packet.Commodity;
                Neworder.MaturityYearMonth = info.Packet.MaturityYearMonth;
            }
            else
            { 
                if (info.Packet.CP=='Y')
                {
                    // For 'Y' packets, only the part of Commodity before the first '→' is sent. A
                    // value without '→' is sent whole.
                    string[] aryCommodity = info.Packet.Commodity.Split('→');
                    if (aryCommodity.Length > 0)
                        Neworder.Commodity = aryCommodity[0];
                    else
                        Neworder.Commodity = info.Packet.Commodity;
                }
                else
                    Neworder.Commodity = info.Packet.Commodity;
                Neworder.MaturityYearMonth = info.Packet.MaturityYearMonth;
            }
            Neworder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
            // When per-order DB updates are on, the update timer is paused around the send and
            // restarted afterwards.
            if (Global.IsUpdateDBEachTime&&Global.timerUpdateDB.Enabled)
                Global.timerUpdateDB.Stop();
            // Convert.ToUInt16 throws OverflowException if NextLot is negative or above 65535.
            Neworder.OrdQty = Convert.ToUInt16(info.NextLot);
            Neworder.Account = info.Account;
            Neworder.SalesID = info.Saleid;
            // The id is taken before the order is recorded and sent, and WriteNetworkId runs only
            // after SendOrder returns.
            Neworder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            BRIVATIXOrderLib.OrderNewRecord(ref Neworder);
            Neworder.SendOrder();
            BRIVATIXOrderLib.WriteNetworkId();

            if (Global.IsUpdateDBEachTime)
                Global.timerUpdateDB.Start();

        }

        /// <summary>
        /// Deletes the clicked row when the cell clicked shows "刪", skipping header rows and
        /// columns.
        /// </summary>
        private void SmartOrderGrid_MouseClick(object sender, MouseEventArgs e)
        {
            HitTestInfo ht = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).HitTest(e.X, e.Y);
            if (ht.Row >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed && ht.Column >= ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Cols.Fixed)
            {
                if (((C1.Win.C1FlexGrid.C1FlexGrid)sender)[ht.Row, ht.Column] != null && ((C1.Win.C1FlexGrid.C1FlexGrid)sender)[ht.Row, ht.Column].ToString() == "刪")
                {

                    DataView dvRpt = (DataView)((C1.Win.C1FlexGrid.C1FlexGrid)sender).DataSource;
                    // The grid row minus the fixed-row count is the index into the sorted view,
                    // and deleting through the view deletes the cdList row. Its entries in
                    // CDInfoItem and dic_is觸發 are left in place.
                    dvRpt[ht.Row - ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed].Row.Delete();
                    return;
                }
            }
        }

        /// <summary>
        /// Stops the timer and removes every row. It walks from the last row down, so each Delete
        /// does not shift the indexes still to be visited.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            timer1.Stop();
            int iCount = cdList.Rows.Count - 1;
            for (int i = iCount; i >= 0; i--)
            {
                cdList.Rows[i].Delete();
            }
        }

        /// <summary>
        /// Turns every row on and starts the timer. Each row still needs one tick to record its
        /// starting price before it can trigger or send.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            foreach (DataRow dr in cdList.Rows)
            {
                dr["Doing"] = true;
            }
            SmartOrderGrid.Refresh();
            timer1.Start();
        }

        /// <summary>
        /// Turns every row off and stops the timer. A later start resumes with whatever state each
        /// CDInfo already holds.
        /// </summary>
        private void btnOver_Click(object sender, EventArgs e)
        {
            foreach (DataRow dr in cdList.Rows)
            {
                dr["Doing"] = false;
            }
            timer1.Stop();
        }

        /// <summary>
        /// Opens the same settings box as the title bar button, passing null.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }
    }

}
