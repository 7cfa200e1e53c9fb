/*
 * Builds an order form for saved combinations of futures and option legs. The user picks a
 * portfolio group and then a combination; the combination's legs load into a grid, with lot counts
 * scaled by a multiplier. Each leg can be sent alone from its send cell, or all checked legs can
 * be sent at once. Load fills the group list, the group selection filters the combination list,
 * and the combination selection loads the legs, registers each symbol with the push server and,
 * for limit legs, waits for a quote price before SetTradeStyle lays out the columns. Edits to
 * order type or price go through fgTradeList_AfterEdit, which keeps LimitEnum, Price and
 * TmInForceEnum consistent. Bid turns one grid row into a YOrder, then checks, confirms, records
 * and sends it; messageCount, shared with btnBidSelected_Click, limits batch confirmation to one
 * prompt per click.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRIVATIX;

namespace BRIVATIX
{
    public partial class BRIVATIX7207 : TBrivatixForm
    {
        /// <summary>
        /// Counts Bid calls in batch mode since btnBidSelected_Click last reset it; Bid shows the
        /// batch confirmation prompt only while it is still 0.
        /// </summary>
        private int messageCount = 0;
        private string traderKey = Global.Trader.Key.Trim();

        public BRIVATIX7207()
        {
            // The base-form flag is set before InitializeComponent runs, so it is already in place
            // when the controls are built.
            Is顯示右上小框 = false;
            InitializeComponent();
        }

        private void btnCommoditySet_Click(object sender, EventArgs e)
        {
            BRIVATIX72071 frm = new BRIVATIX72071 ();
            frm.ShowDialog ();
            // After the modal settings dialog closes, the load handler runs again with null
            // arguments, so the group and combination lists are rebuilt from current data.
            this.BRIVATIX7207_Load(null, null);
        }

        //載入
        private void BRIVATIX7207_Load(object sender, EventArgs e)
        {
            this.InitCommodxSetting();
        }

        //初始化 商品設定下拉式選單
        private void InitCommodxSetting()
        {
            //委託價格
                //讀取資料
            DataTable dt = lib.GetGroup7207 ();

                //整理順序－因為 dataset 中GroupSn是我當初設定，給群組編號的，並不是按照是建立順序排列
                //所以要先整理後，才可在下拉式選單中正確顯示
            this.cbxGroup.SelectedIndexChanged -= new EventHandler(cbxGroup_SelectedIndexChanged);
            // ToTable with distinct set to true keeps one row per GroupId, so a group that owns
            // several combinations appears only once in the list.
            this.cbxGroup.DataSource = dt.DefaultView.ToTable(true, "GroupId");
            this.cbxGroup.DisplayMember = "GroupId";
            this.cbxGroup.ValueMember = "GroupId";
            this.cbxGroup.SelectedIndexChanged += new EventHandler(cbxGroup_SelectedIndexChanged);
            
            //如果只有一個以上項目，這時SelectedIndexChanged事件不會觸發，這裡手動 call 一次 event
            this.cbxGroup_SelectedIndexChanged(null, null);
        }

        //[事件] 群組編號下拉式選單異動
        private void cbxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler works on a copy of the global group table, so the RowFilter set below
            // does not touch the shared table's default view.
            DataTable d1 = Global.dsGroup7207.Tables[0].Copy();
            DataView d2 = d1.DefaultView;

            // With no selected group, for example when the list is empty, the order controls are
            // disabled and the combination list and grid are cleared before returning.
            if (cbxGroup.SelectedValue == null)
            {
                this.cbxSelected.Visible = false;
                this.cbxCommodx.DataSource = null;
                this.fgTradeList.DataSource = null;
                this.btnBidSelected.Enabled = false;
                this.btnMarketPrice.Enabled = false;
                this.btnReverse.Enabled = false;
                this.tbxMultiple.Enabled = false;
                return;
            }
            else
            {
                this.cbxSelected.Visible = true;
                this.btnBidSelected.Enabled = true;
                this.btnMarketPrice.Enabled = true;
                this.btnReverse.Enabled = true;
                this.tbxMultiple.Enabled = true;
            }

            //加入群組編號下拉式選單設定事件
            this.cbxCommodx.SelectedIndexChanged -= new EventHandler(cbxCommodx_SelectedIndexChanged);
            // Single quotes in the group id are doubled so the value stays a single string literal
            // in the filter expression; for example, O'K becomes 'O''K'.
            d2.RowFilter = "GroupId = '" + cbxGroup.SelectedValue.ToString().Replace("'", "''") + "'";
            // Each combination is shown by GroupName, and its GroupSn becomes SelectedValue, which
            // cbxCommodx_SelectedIndexChanged passes to lib.GetCommodx7207.
            this.cbxCommodx.DataSource = d2;
            this.cbxCommodx.DisplayMember = "GroupName";
            this.cbxCommodx.ValueMember = "GroupSn";
            this.cbxCommodx.SelectedIndexChanged += new EventHandler(cbxCommodx_SelectedIndexChanged);
            
            //加入 call 一次 event
            this.cbxCommodx_SelectedIndexChanged(null, null);
        }

        //[事件] 組別編號下拉式選單異動
        private void cbxCommodx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no combination selected, the method returns and the grid keeps what it already
            // shows.
            if (cbxCommodx.SelectedValue == null)
                return;

            int cntWait = 0;
            DataTable dt = lib.GetCommodx7207(cbxCommodx.SelectedValue.ToString()).Copy();

            // Columns added by name alone have the string type, so Checked, Sn, Bid, IncreaseLot
            // and ResultLot hold text, not bool or int.
            dt.Columns.Add("Checked");      //是否確認傳送
            dt.Columns.Add("Sn");           //No 序號
            dt.Columns.Add("Bid");          //下單
            dt.Columns.Add("IncreaseLot");  //追價口數
            dt.Columns.Add("ResultLot");    //真實口數

            string strThisSymbol = "";
            DataRow dr = null;
            YesClntSym[] _YesClntSym = new YesClntSym[1];
            // mul starts at 1 and is passed by reference to ConvertSafe together with the
            // multiplier text.
            int mul = 1;
            lib.ConvertSafe<int>(this.tbxMultiple.Text, ref mul);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["Checked"] = true;
                dt.Rows[i]["Sn"] = i + 1;
                dt.Rows[i]["Bid"] = "【送單】";
                // Example: Lot 2 at multiplier 3 gives IncreaseLot 6, and ResultLot copies that
                // value.
                dt.Rows[i]["IncreaseLot"] = Convert.ToInt32(dt.Rows[i]["Lot"]) * mul;
                dt.Rows[i]["ResultLot"] = dt.Rows[i]["IncreaseLot"];

                strThisSymbol = dt.Rows[i]["Commodx"].ToString();
                if (strThisSymbol != "")
                {
                    _YesClntSym[0] = new YesClntSym(1, strThisSymbol);    //1:為PC Key on Version
                    // A negative result from RegSymL1 is followed by an UnRegSymL1 call with the
                    // same count and symbol array.
                    if (Global.clsPushServer.RegSymL1(10, _YesClntSym) < 0)
                        Global.clsPushServer.UnRegSymL1(10, _YesClntSym);
                    
                    //限價狀態尋找該商品 成交價，代入 datatable
                    if (dt.Rows[i]["LimitEnum"].ToString() == "限價")
                    {
                        // Without a Quote table the method returns here, before the table is bound
                        // to the grid.
                        if (Global.Ds.Tables.Contains("Quote") == false)
                            return;
                        else
                        {
                            dr = null;
                            cntWait = 0;
                            // Polls the Quote table by symbol (Rows.Find searches its primary key)
                            // until a row appears or DoWait gives up; each pass pumps the message
                            // loop.
                            while (dr == null)
                            {
                                if (DoWait(strThisSymbol, ref cntWait))
                                    break;
                                dr = Global.Ds.Tables["Quote"].Rows.Find(strThisSymbol);
                            }
                        }

                        // When no quote row arrived, the leg keeps its stored price and the loop
                        // moves on to the next leg.
                        if (dr == null)
                            continue;

                        cntWait = 0;
                        // A quote row can exist before it carries a trade, so this waits until its
                        // time field is filled and fetches the row again on each pass.
                        while (dr["time"].ToString() == "")
                        {
                            if (DoWait(strThisSymbol, ref cntWait))
                                break;
                            dr = Global.Ds.Tables["Quote"].Rows.Find(strThisSymbol);
                        }

                        // The quote price is copied only when the stored price is missing or zero,
                        // so a price saved with the combination takes precedence.
                        if (dt.Rows[i]["Price"] == null || dt.Rows[i]["Price"] == DBNull.Value || (decimal)dt.Rows[i]["Price"] == 0)
                            dt.Rows[i]["Price"] = dr["Price"];
                    }
                }
            }

            // AcceptChanges marks the filled rows as unchanged before they are bound.
            dt.AcceptChanges();
            fgTradeList.DataSource = dt;

            // The column layout looks up the columns bound just above, so it must run after
            // DataSource is set.
            this.SetTradeStyle();
        }

        //等待基準時間
        private bool DoWait(string thisSymbol, ref int count)
        {
            //委託價格有數值為正常，沒有數值程式會等待，超過則表示網路有問題
            Application.DoEvents();
            // count++ compares the old value: the 33rd call sleeps one second, and the 64th call
            // shows the message and returns true, so a waiting loop runs its Find at most 63
            // times.
            if (count++ == 32)
                Thread.Sleep(1000);
            if (count == 64)
            {
                MessageBox.Show("連接速度過慢或商品已不存在，無法取得 " + lib.chg_option(thisSymbol) + " 成交價");
                return true;
            }
            return false;
        }

        //設定交易明細表格狀態
        private void SetTradeStyle()
        {
            //委託狀態欄位顏色
            fgTradeList.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            // Named Buy and Sell styles take their colors from ColorSetting;
            // fgTradeList_OwnerDrawCell assigns them to rows by side.
            fgTradeList.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;

            //由 Cols 取用欄位名稱
            C1.Win.C1FlexGrid.Column tradeCell = null;

            //隱藏所有 ID 欄位
            tradeCell = fgTradeList.Cols["CommoditySn"];
            // The id columns stay bound so their values travel with the row, but they are not
            // shown.
            tradeCell.Visible = false;
            tradeCell = fgTradeList.Cols["GroupSn"];
            tradeCell.Visible = false;

            //[GUI 第一欄]序號
            tradeCell = fgTradeList.Cols["Sn"];
            tradeCell.Caption = "序號";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.Width = 30;
            tradeCell.AllowEditing = false;
            // Sn, Checked, Bid, Price, IncreaseLot and LimitEnum are moved to positions 0 to 5 in
            // that order, and ResultLot later to 12; the other columns keep their relative order.
            tradeCell.Move(0);

            //[GUI 第二欄]確認
            tradeCell = fgTradeList.Cols["Checked"];
            tradeCell.Caption = "";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            // The combo list together with the bool data type makes the cell edit as true or
            // false.
            tradeCell.ComboList = "true|false";
            tradeCell.Width = 30;
            tradeCell.DataType = typeof(bool);
            tradeCell.AllowEditing = true;
            tradeCell.Move(1);

            //[GUI 第三欄]送出 
            tradeCell = fgTradeList.Cols["Bid"];
            tradeCell.Caption = "下單";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.Width = 40;
            // The send cell is read-only; a click on it is handled by BRIVATIX7207_MouseClick,
            // which sends that row.
            tradeCell.AllowEditing = false;
            tradeCell.Move(2);

            //[GUI 第四欄]單價
            tradeCell = fgTradeList.Cols["Price"];
            tradeCell.Caption = "單價";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            // The format shows up to two decimals and drops trailing zeros, so 12.50 shows as 12.5
            // and 0 shows as 0.
            tradeCell.Format = "#########0.##";
            tradeCell.Width = 50;
            tradeCell.AllowEditing = true;
            tradeCell.Move(3);

            //[GUI 第五欄]追價口數
            tradeCell = fgTradeList.Cols["IncreaseLot"];
            tradeCell.Caption = "追價口數";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.Width = 55;
            // IncreaseLot is the quantity used by a single send; a batch send ignores it and uses
            // Lot times the multiplier.
            tradeCell.AllowEditing = true;
            tradeCell.Move(4);

            //[GUI 第六欄]委託方式
            tradeCell = fgTradeList.Cols["LimitEnum"];
            tradeCell.Caption = "委託方式";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            // Choosing 市價 (market) or 限價 (limit) triggers fgTradeList_AfterEdit, which sets Price
            // and TmInForceEnum to match.
            tradeCell.ComboList = "市價|限價";
            tradeCell.Width = 55;
            tradeCell.AllowEditing = true;
            tradeCell.Move(5);

            //[GUI]商品名稱
            tradeCell = fgTradeList.Cols["CommodityId"];
            tradeCell.Caption = "商品名稱";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.AllowEditing = false;
            tradeCell.Width = 130;

            //[GUI]商品代碼
            tradeCell = fgTradeList.Cols["Commodx"];
            tradeCell.Caption = "商品代碼";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.AllowEditing = false;
            tradeCell.Width = 80;

            //[GUI]買賣方向
            tradeCell = fgTradeList.Cols["SideEnum"];
            tradeCell.Caption = "買賣";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.ComboList = "買|賣";
            tradeCell.Width = 35;
            // Side can't be edited in the cell; btnReverse_Click is the only code here that
            // changes it.
            tradeCell.AllowEditing = false;

            //[GUI]下單類型
            tradeCell = fgTradeList.Cols["TmInForceEnum"];
            tradeCell.Caption = "委託類別";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.ComboList = "ROD|IOC|FOK";
            tradeCell.Width = 60;
            // Time in force is read-only in the grid and is set by fgTradeList_AfterEdit when the
            // order type or price changes.
            tradeCell.AllowEditing = false;

            //[GUI]數量
            tradeCell = fgTradeList.Cols["ResultLot"];
            tradeCell.Caption = "口數";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.Format = "#########0.##";
            tradeCell.Width = 40;
            // ResultLot shows Lot times the multiplier and is recomputed in
            // tbxMultiple_TextChanged.
            tradeCell.Move(12);
            tradeCell.AllowEditing = false;

            //[GUI]基量
            tradeCell = fgTradeList.Cols["Lot"];
            tradeCell.Caption = "基量";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.Width = 40;
            tradeCell.AllowEditing = false;

            //[GUI]下單帳號
            tradeCell = fgTradeList.Cols["FullAccount"];
            tradeCell.Caption = "下單帳號";
            tradeCell.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            tradeCell.StyleFixed.BackColor = Color.Yellow;
            tradeCell.Width = 150;
            DataTable dtAccount = Global.DsAccount.Tables[0];
            StringBuilder sbAccount = new StringBuilder();
            foreach (DataRow drAccount in dtAccount.Rows)
                sbAccount.Append(drAccount["Display"].ToString() + "|");
            // Example: accounts shown as A and B give "A|B|", which TrimEnd turns into "A|B"; Bid
            // later finds the account by this same Display text.
            tradeCell.ComboList = sbAccount.ToString().TrimEnd('|');

            //GUI [更新日期欄]
            tradeCell = fgTradeList.Cols["UpdateDate"];
            tradeCell.Visible = false;
        }

        //部位買賣方向反轉
        private void btnReverse_Click(object sender, EventArgs e)
        {
            // Each data row flips side: 買 becomes 賣, and any other value, 賣 included, becomes 買;
            // starting at Rows.Fixed skips the header row.
            for (int i = fgTradeList.Rows.Fixed; i < fgTradeList.Rows.Count; i++)
				if (fgTradeList.Rows[i]["SideEnum"].ToString() == "買")
					fgTradeList.Rows[i]["SideEnum"] = "賣";
                else
                    fgTradeList.Rows[i]["SideEnum"] = "買";
        }

        //當倍數點擊後全選
        private void mtbMultiple_Click(object sender, EventArgs e)
        {
            this.tbxMultiple.SelectAll();
        }

        //勾選傳送
        private void btnBidSelected_Click(object sender, EventArgs e)
        {
            bool isChecked = false;
            if (fgTradeList.DataSource != null)
            {
                // messageCount is reset so that Bid asks for batch confirmation once during this
                // click.
                messageCount = 0;
                for (int i = fgTradeList.Rows.Fixed; i < fgTradeList.Rows.Count; i++)
                {
                    //使用 convert 的原因是委託明細表格顯示內容為文字字串，非布林值
                    lib.ConvertSafe<bool>(fgTradeList[i, "Checked"], ref isChecked);
                    if (isChecked)
                    {
                        // Rows are sent top to bottom; the first Bid that returns false, after a
                        // failed check or a cancelled prompt, ends the loop, while rows already
                        // sent stay sent.
                        if (!this.Bid(fgTradeList.Rows[i], "multi"))        //送出委託單
                            return;
                        // isChecked goes back to false after a send, so the next row doesn't start
                        // from this row's true.
                        isChecked = false;
                    }
                }
            }
        }

        //“委託狀態”欄修改底色
        private void fgTradeList_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                if (fgTradeList.DataSource == null)
                    return;

                if (fgTradeList[e.Row, 0] == null)
                    return;

                int i = e.Row;
                if (i < fgTradeList.Rows.Fixed)
                    return;

                object thisSideEnum = fgTradeList[i, "SideEnum"];
                if (thisSideEnum == null)
                    return;

                if (thisSideEnum.ToString() == "買")
                {
                    // A style is reassigned only when it differs, so repeated paints leave it
                    // alone; rows whose side is neither 買 nor 賣 keep their current style.
                    if (fgTradeList.Rows[i].Style == null || fgTradeList.Rows[i].Style.Name != "Buy")
                        fgTradeList.Rows[i].Style = fgTradeList.Styles["Buy"];
                }
                else if (thisSideEnum.ToString() == "賣")
                {
                    if (fgTradeList.Rows[i].Style == null || fgTradeList.Rows[i].Style.Name != "Sell")
                        fgTradeList.Rows[i].Style = fgTradeList.Styles["Sell"];
                }
            }
            catch { }
        }

        //委託模式全選-市價
        private void btnMarketPrice_Click(object sender, EventArgs e)
        {
            int colLimitEnum = fgTradeList.Cols["LimitEnum"].Index;
            for (int i = fgTradeList.Rows.Fixed; i < fgTradeList.Rows.Count; i++)
            {
                // fgTradeList_AfterEdit reads the grid's current Row and Col, not its arguments,
                // so the cursor is moved onto each row's LimitEnum cell before the call with null
                // arguments.
                fgTradeList.Col = colLimitEnum;
                fgTradeList.Row = i;
                fgTradeList[i, "LimitEnum"] = "市價";
                // For each row, the call sets Price to 0 and TmInForceEnum to IOC.
                this.fgTradeList_AfterEdit(null, null);
            }
        }

        //倍數變動
        private void tbxMultiple_TextChanged(object sender, EventArgs e)
        {
            int mul;
            // Text that is not an integer, such as an emptied box, leaves all lot counts
            // unchanged.
            if (!int.TryParse(this.tbxMultiple.Text, out mul))
                return;

            //將 1 倍數改為 N 倍數後，追價口數、口數都需要乘上倍數，如此實際送單數量才正確
            //如果倍數超過兩位數時，請提醒客戶。
            if (mul > 9)
            {
                // A multiplier of 10 or more selects the text and shows a warning, but the loop
                // below still applies the value.
                this.tbxMultiple.SelectAll();
                MessageBox.Show("注意!倍數已超過兩位數");
            }

            for (int i = fgTradeList.Rows.Fixed; i < fgTradeList.Rows.Count; i++)
            {
                // Both lot columns are recomputed from Lot, which replaces any manual IncreaseLot
                // edit; for example, Lot 2 at multiplier 5 puts 10 in each.
                fgTradeList[i, "ResultLot"] = Convert.ToInt32(fgTradeList[i, "Lot"]) * mul;
                fgTradeList[i, "IncreaseLot"] = Convert.ToInt32(fgTradeList[i, "Lot"]) * mul;
            }
        }

        //限制倍數輸入數字
        private void tbxMultiple_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each keystroke is tested alone; a character that is not a single digit is marked
            // handled, so the text box does not insert it.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("^\\d$");
            if (!reg.IsMatch(e.KeyChar.ToString()))
                e.Handled = true;
        }

        //進入時全選倍數
        private void tbxMultiple_MouseDown(object sender, MouseEventArgs e)
        {
            this.tbxMultiple.SelectAll();
        }

        //勾選確認傳送全選
        private void cbxSelected_CheckedChanged(object sender, EventArgs e)
        {
            if (fgTradeList.DataSource != null)
            {
                for (int i = fgTradeList.Rows.Fixed; i < fgTradeList.Rows.Count; i++)
                {
                    // The header checkbox state is written into the Checked cell of every data
                    // row.
                    fgTradeList[i, "Checked"] = cbxSelected.Checked;
                }
            }
        }

        private void fgTradeList_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Row and Col come from the grid cursor, which the bulk price buttons set before
            // calling this handler with null arguments.
            int thisRow = fgTradeList.Row;
            if (fgTradeList.Cols[fgTradeList.Col].Name == "LimitEnum")
            {
                // Market orders get price 0 and IOC.
                if (fgTradeList[thisRow, "LimitEnum"].ToString() == "市價")
                {
                    fgTradeList[thisRow, "Price"] = 0;
                    fgTradeList[thisRow, "TmInForceEnum"] = "IOC";
                }
                else
                {
                    // A limit order takes the current quote price and ROD; with an empty symbol,
                    // no Quote table or no quote row, the row is left unchanged.
                    string strThisSymbol = fgTradeList[thisRow, "commodx"].ToString();
                    if (strThisSymbol == "")
                        return;

                    if (Global.Ds.Tables.Contains("Quote") == false)
                        return;
                    DataRow dr = Global.Ds.Tables["Quote"].Rows.Find(strThisSymbol);
                    if (dr == null)
                        return;
                    fgTradeList[thisRow, "Price"] = dr["Price"];
                    fgTradeList[thisRow, "TmInForceEnum"] = "ROD";
                }
            }
            else if (fgTradeList.Cols[fgTradeList.Col].Name == "Price")
            {
                // A typed price of "0" switches the row to market and IOC, and any other text
                // switches it to limit and ROD.
                if (fgTradeList[thisRow, "Price"].ToString() == "0")
                {
                    fgTradeList[thisRow, "LimitEnum"] = "市價";
                    fgTradeList[thisRow, "TmInForceEnum"] = "IOC";
                }
                else
                {
                    fgTradeList[thisRow, "LimitEnum"] = "限價";
                    fgTradeList[thisRow, "TmInForceEnum"] = "ROD";
                }
            }
        }

        //實際送出下單委辦
        private bool Bid(C1.Win.C1FlexGrid.Row r, string kind)
        {
            decimal price = 0;
            int ordQty = 0;
            string limitEnum = "";
            string commodityId = "";
            string commodx = "";
            string sideEnum = "";
            string tmInForceEnum = "";
            int lot = 0;
            string fullAccount = "";

            // Each cell is converted into a local that already holds a default value.
            lib.ConvertSafe<decimal>(r["Price"], ref price);
            lib.ConvertSafe<int>(r["IncreaseLot"], ref ordQty);
            lib.ConvertSafe<string>(r["LimitEnum"], ref limitEnum);
            lib.ConvertSafe<string>(r["CommodityId"], ref commodityId);
            lib.ConvertSafe<string>(r["Commodx"], ref commodx);
            lib.ConvertSafe<string>(r["SideEnum"], ref sideEnum);
            lib.ConvertSafe<string>(r["TmInForceEnum"], ref tmInForceEnum);
            lib.ConvertSafe<int>(r["Lot"], ref lot);
            lib.ConvertSafe<string>(r["FullAccount"], ref fullAccount);

            //檢查倍數:單筆送單使用追價口數；勾選傳送時使用 [基量] * [倍數] 送單數量
            int mul=1;
            lib.ConvertSafe<int>(this.tbxMultiple.Text, ref mul);

            // A quantity that is negative or above 65535 becomes 0, so the zero check below
            // rejects it.
            UInt16 ordQty2 = 0;
            // Example: Lot 2 at multiplier 3 sends 6 in a batch, while a single send uses the
            // row's IncreaseLot.
            if (kind == "single")
                ordQty2 = lib.ConvertSafe<ushort>(ordQty);
            else
                ordQty2 = lib.ConvertSafe<ushort>(lot * mul);

            // The account row is found by its display text, with quotes doubled the same way as in
            // the group RowFilter.
            DataRow[] drAccount = Global.DsAccount.Tables[0].Select("Display ='" + (fullAccount ?? "").Replace("'", "''") + "'");
            // The checks run in this order; the first one that fails shows a message and returns
            // false, which also ends a batch in btnBidSelected_Click.
            if (commodx == "")
            {
                MessageBox.Show("請選擇商品!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (drAccount.Length == 0)
            {
                MessageBox.Show("找不到指定交易帳號!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tmInForceEnum == "")
            {
                MessageBox.Show(commodityId + "請選擇委託類別!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (limitEnum == "")
            {
                MessageBox.Show(commodityId + "請選擇委託方式!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (limitEnum == "限價" && price == 0)
            {
                MessageBox.Show(commodityId + "「限價」請輸入委託價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (ordQty2 == 0)
            {
                MessageBox.Show(commodityId + "請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            string comm = "";           //Commodity
            string strMothYear = "";    //Maturity
            double srtPrice = 0;        //Strike Price
            char pc = ' ';               //標的 Put/Call

            // MonthDecode fills the commodity, maturity, strike and put/call character by
            // reference from the symbol; pc then chooses between futures and options.
            lib.MonthDecode(commodx, ref comm, ref strMothYear, ref srtPrice, ref pc);

            //建立此筆記錄
            BRIVATIX.Order.YOrder yOrder = new BRIVATIX.Order.YOrder();

            //委託狀態：新增
            yOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;

            //委託帳號
            yOrder.Account = drAccount[0]["account"].ToString();

            //營業員代號
            yOrder.SalesID = drAccount[0]["sales_id"].ToString();

            //標的
            yOrder.Commodity = comm;

            //契約年月
            yOrder.MaturityYearMonth = strMothYear;

            //買賣
            if (sideEnum == "買")
                yOrder.Side = Order.YOrder.SideEnum.買;
            else
                yOrder.Side = Order.YOrder.SideEnum.賣;

            //委託類型：市價，限價
            if (limitEnum == "市價")
            {
                yOrder.Limit = Order.YOrder.LimitEnum.市價;
                yOrder.Price = "0";
            }
            else
            {
                yOrder.Limit = Order.YOrder.LimitEnum.限價;
                yOrder.Price = price.ToString();
            }

            //委託口數
            yOrder.OrdQty = ordQty2;

            //Time In Force 委託單性質：ROD,FOK,IOC
            switch (tmInForceEnum)
            {
                case "ROD":
                    yOrder.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    break;
                case "IOC":
                    yOrder.TmInForce = Order.YOrder.TmInForceEnum.IOC;
                    break;
                case "FOK":
                    yOrder.TmInForce = Order.YOrder.TmInForceEnum.FOK;
                    break;
                default:
                    // Any other time-in-force text falls back to ROD.
                    yOrder.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    break;
            }
            
            //委託種類：標的為 'F' 時為期貨，否則為單式選擇權
            if (pc == 'F')
            {
                // A pc of 'F' builds a futures order with automatic open/close; any other value
                // builds a single option order that opens a new position and carries strike and
                // CP.
                yOrder.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                //委託類型：自動新平倉
                yOrder.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                yOrder.Symbol = commodx;
            }
            else
            {
                yOrder.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
                yOrder.OrderKind = Order.YOrder.OrderKindEnum.新倉;
                yOrder.StrikePrice = srtPrice.ToString();
                yOrder.CP = pc;
                yOrder.Symbol = commodx;
            }
      
            //如果有系統設定開啟[2.送單需經過確認]，則送單會需經過表單確認
            if (Global.PersonalSetting.ConfirmOrder)
            {
                // A single send shows a dialog with the symbol, the price or 市價, the quantity and
                // the order kind; any result other than OK cancels the order.
                if (kind == "single")       //CASE 1:單次確認
                {
                    ChangeConfirm objChangeConfirm = new ChangeConfirm(
                    "新",
                    lib.chg_option(yOrder.Symbol) + "\n" +
                    ((yOrder.Limit == Order.YOrder.LimitEnum.限價) ? (yOrder.Price) : ("市價")) + "\n" +
                    (yOrder.OrdQty) + " 口" + (yOrder.OrderKind == Order.YOrder.OrderKindEnum.自動新平倉 ? "\n" : "\n" + yOrder.OrderKind.ToString()),
                    (yOrder.Side == Order.YOrder.SideEnum.買) ? "B" : (yOrder.Side == Order.YOrder.SideEnum.賣) ? "S" : "",
                    this
                    );
                    if (objChangeConfirm.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                        return false;
                }
                else                        //CASE 2:整筆確認
                {
                    // In a batch, only the first call since the reset shows the prompt, with
                    // Cancel as default; choosing Cancel stops the batch before any row is sent,
                    // and later rows skip the prompt.
                    if (messageCount++ == 0 && MessageBox.Show("是否確認傳送所有勾選項目?", "提醒", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                        return false;
                }
            }

            //委託序號 Client Order ID
            yOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();

            // The database update timer is stopped while the record is written and started again
            // afterwards when IsUpdateDBEachTime is set.
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
                Global.timerUpdateDB.Stop();

            // WriteNetworkId runs after the order has taken its ID from GetNetworkId.
            BRIVATIXOrderLib.WriteNetworkId();

            //建立委託檔
            BRIVATIXOrderLib.OrderNewRecord(ref yOrder);
            if (Global.IsUpdateDBEachTime)
                Global.timerUpdateDB.Start();

            //送出委託單
            yOrder.SendOrder();
            yOrder = null;

            // Returning true tells the batch loop to go on to the next checked row.
            return true;
        }

        //滑鼠操作-點擊下單
        private void BRIVATIX7207_MouseClick(object sender, MouseEventArgs e)
        {
            // 實際點擊到的 Row & Col 號碼 ！
            C1.Win.C1FlexGrid.HitTestInfo hit = fgTradeList.HitTest(e.X, e.Y);
            // Only clicks on data cells in the Bid column send; the row sent is the grid's current
            // row, with kind "single".
            if (hit.Row >= fgTradeList.Rows.Fixed && hit.Column >= fgTradeList.Cols.Fixed)
                if (fgTradeList.Cols[hit.Column].Name == "Bid")
                {
                    this.Bid(fgTradeList.Rows[fgTradeList.Row], "single");
                }
        }

        //委託模式全選-限價
        private void btnLimitPrice_Click(object sender, EventArgs e)
        {
            // Like btnMarketPrice_Click, except each row gets 限價, which loads the quote price and
            // ROD, or stays unchanged when no quote is found.
            int colLimitEnum = fgTradeList.Cols["LimitEnum"].Index;
            for (int i = fgTradeList.Rows.Fixed; i < fgTradeList.Rows.Count; i++)
            {
                fgTradeList.Col = colLimitEnum;
                fgTradeList.Row = i;
                fgTradeList[i, "LimitEnum"] = "限價";
                this.fgTradeList_AfterEdit(null, null);
            }
        }
    }
}
