/*
 * Builds a cascading symbol picker in which each list is refilled from the choice in the list
 * before it. Choosing an exchange runs FillCommodity; choosing a commodity runs FillMonth and then
 * FillCP; and FillCP, or a change of month or call/put, runs FillStrikePrice. The filling flag is
 * raised while a list's items are replaced, so the index changes this causes neither run the next
 * step nor raise the public events. After that, each Fill method picks its own first item, which
 * drives the next level. Loading waits for EnsureLoaded, and SelectedSymbol encodes the chosen
 * parts with lib.MonthEncode and decodes a symbol back into selections with lib.MonthDecode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// Symbol picker made of drop-down lists: exchange, commodity, month, call/put and strike.
    /// Exchanges are TIMEX (domestic, Global.DtCommodityDistinct and Global.DsCommodity), the
    /// foreign exchanges of Global.DtExchange (Global.DtForeignCommodityDistinct and
    /// Global.DtForeignCommodity), and on request COMBINE (the trader's commodity groups), FLEX
    /// (Global.DtFlexSymbol) and KEYIN (a symbol typed into the commodity box). The lists are
    /// filled on first use, so the designer can set the options first.
    /// </summary>
    public class CommoditySelectList : UserControl
    {
        public ComboBox cbxExchange;
        public ComboBox cbxCommodity;
        public ComboBox cbxMonth;
        public ComboBox comCP;
        public ComboBox cbxStrikePrice;
        private FlowLayoutPanel flowLayoutPanel1;

        public event EventHandler ExchangeSelectedIndexChanged;
        public event EventHandler CommoditySelectedIndexChanged;
        public event EventHandler MonthSelectedIndexChanged;
        public event EventHandler CPSelectedIndexChanged;
        public event EventHandler StrikePriceSelectedIndexChanged;

        /// <summary>
        /// Set by EnsureLoaded just before the first fill. Until then, Reload and SetDisplayLimit
        /// only store their option, so several properties set beforehand lead to a single fill.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// While this is set, the index-change handlers return at once, so the cascade and the
        /// public events run only for the selection made after a list is refilled.
        /// </summary>
        private bool filling = false;
        private bool displayMonth = true;
        private bool isOP = false;
        private bool isShowCombine = false;
        private bool isShowKEYIN = false;
        private bool showNearbyMonth = false;
        private bool isShowTIMEX = true;
        private bool onlyShowTIMEX = false;
        private bool showFlex = false;
        private bool onlyShowFlex = false;
        /// <summary>
        /// The view behind cbxCommodity. For TIMEX its RowFilter is displayLimit, which lets
        /// SetDisplayLimit narrow the list without rebuilding it.
        /// </summary>
        private DataView dvCommodity;
        /// <summary>
        /// A filter on Display that applies to TIMEX commodity lists only; when empty, every
        /// commodity is shown.
        /// </summary>
        private string displayLimit = "";

        public CommoditySelectList()
        {
            InitializeComponent();
            this.BindingContext = new BindingContext();
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.cbxExchange = new ComboBox();
            this.cbxCommodity = new ComboBox();
            this.cbxMonth = new ComboBox();
            this.comCP = new ComboBox();
            this.cbxStrikePrice = new ComboBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.cbxExchange);
            this.flowLayoutPanel1.Controls.Add(this.cbxCommodity);
            this.flowLayoutPanel1.Controls.Add(this.cbxMonth);
            this.flowLayoutPanel1.Controls.Add(this.comCP);
            this.flowLayoutPanel1.Controls.Add(this.cbxStrikePrice);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // cbxExchange
            // 
            this.cbxExchange.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxExchange.Margin = new Padding(0, 0, 2, 0);
            this.cbxExchange.Name = "cbxExchange";
            this.cbxExchange.Size = new Size(70, 20);
            this.cbxExchange.TabIndex = 0;
            this.cbxExchange.SelectedIndexChanged += new EventHandler(this.cbxExchange_SelectedIndexChanged);
            // 
            // cbxCommodity
            // 
            this.cbxCommodity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxCommodity.Margin = new Padding(0, 0, 2, 0);
            this.cbxCommodity.Name = "cbxCommodity";
            this.cbxCommodity.Size = new Size(110, 20);
            this.cbxCommodity.TabIndex = 1;
            this.cbxCommodity.SelectedIndexChanged += new EventHandler(this.cbxCommodity_SelectedIndexChanged);
            // 
            // cbxMonth
            // 
            this.cbxMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxMonth.Margin = new Padding(0, 0, 2, 0);
            this.cbxMonth.Name = "cbxMonth";
            this.cbxMonth.Size = new Size(70, 20);
            this.cbxMonth.TabIndex = 2;
            this.cbxMonth.SelectedIndexChanged += new EventHandler(this.cbxMonth_SelectedIndexChanged);
            // 
            // comCP
            // 
            this.comCP.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comCP.Margin = new Padding(0, 0, 2, 0);
            this.comCP.Name = "comCP";
            this.comCP.Size = new Size(36, 20);
            this.comCP.TabIndex = 3;
            this.comCP.SelectedIndexChanged += new EventHandler(this.comCP_SelectedIndexChanged);
            // 
            // cbxStrikePrice
            // 
            this.cbxStrikePrice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxStrikePrice.Margin = new Padding(0);
            this.cbxStrikePrice.Name = "cbxStrikePrice";
            this.cbxStrikePrice.Size = new Size(70, 20);
            this.cbxStrikePrice.TabIndex = 4;
            this.cbxStrikePrice.SelectedIndexChanged += new EventHandler(this.cbxStrikePrice_SelectedIndexChanged);
            // 
            // CommoditySelectList
            // 
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "CommoditySelectList";
            this.Size = new Size(360, 22);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region 屬性
        [DefaultValue(true)]
        public bool DisplayMonth
        {
            get { return displayMonth; }
            // Only hides the month box; the list is still filled, and SelectedMonthValue still
            // reads it.
            set { displayMonth = value; cbxMonth.Visible = value; }
        }

        /// <summary>Options are listed besides futures.</summary>
        [DefaultValue(false)]
        public bool IsOP
        {
            get { return isOP; }
            // Each option setter stores its value and then rebuilds the exchange list, but only
            // once the lists have been loaded.
            set { isOP = value; Reload(); }
        }

        [DefaultValue(false)]
        public bool IsShowCombine
        {
            get { return isShowCombine; }
            set { isShowCombine = value; Reload(); }
        }

        [DefaultValue(false)]
        public bool IsShowKEYIN
        {
            get { return isShowKEYIN; }
            set { isShowKEYIN = value; Reload(); }
        }

        /// <summary>The month list starts with 近月 (the nearest month).</summary>
        [DefaultValue(false)]
        public bool isShowNearbyMonth
        {
            get { return showNearbyMonth; }
            // When set, FillMonth puts 近月 at index 0, ahead of the real months.
            set { showNearbyMonth = value; Reload(); }
        }

        [DefaultValue(true)]
        public bool IsShowTIMEX
        {
            get { return isShowTIMEX; }
            set { isShowTIMEX = value; Reload(); }
        }

        [DefaultValue(false)]
        public bool OnlyShowTIMEX
        {
            get { return onlyShowTIMEX; }
            // Adds TIMEX even when IsShowTIMEX is false, and drops the foreign exchanges.
            set { onlyShowTIMEX = value; Reload(); }
        }

        [DefaultValue(false)]
        public bool isShowFlex
        {
            get { return showFlex; }
            set { showFlex = value; Reload(); }
        }

        [DefaultValue(false)]
        public bool OnlyShowFlex
        {
            get { return onlyShowFlex; }
            // Drops TIMEX and the foreign exchanges; COMBINE and KEYIN still follow their own
            // options.
            set { onlyShowFlex = value; Reload(); }
        }

        [DefaultValue(0.0)]
        public double Price_Sft { get; set; }

        public string SelectedExchangeValue
        {
            // Returns null while no exchange is selected.
            get { EnsureLoaded(); return cbxExchange.SelectedValue == null ? null : cbxExchange.SelectedValue.ToString(); }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                EnsureLoaded();
                // Changing the exchange runs the whole cascade below it and resets commodity,
                // month, CP and strike to their first entries.
                cbxExchange.SelectedValue = value;
            }
        }

        public string SelectedCommodityValue
        {
            get
            {
                EnsureLoaded();
                // For KEYIN the box is editable and has no items, so the typed text serves as the
                // value.
                if (SelectedExchangeValue == "KEYIN") return cbxCommodity.Text.Trim();
                return cbxCommodity.SelectedValue == null ? null : cbxCommodity.SelectedValue.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                EnsureLoaded();
                cbxCommodity.SelectedValue = value;
            }
        }

        public string SelectedCommodityText
        {
            get { EnsureLoaded(); return cbxCommodity.Text; }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                EnsureLoaded();
                // Matches the Display text rather than Com; if nothing matches, the current
                // selection stays.
                int i = cbxCommodity.FindStringExact(value);
                if (i >= 0) cbxCommodity.SelectedIndex = i;
            }
        }

        public string SelectedMonthValue
        {
            get
            {
                EnsureLoaded();
                if (cbxMonth.SelectedItem == null) return "";
                string m = cbxMonth.SelectedItem.ToString();
                // 近月 resolves to the first real month, which FillMonth placed at index 1.
                if (m == "近月") return cbxMonth.Items.Count > 1 ? cbxMonth.Items[1].ToString() : "";
                return m;
            }
        }

        /// <summary>'F' for futures, 'C' or 'P' for options.</summary>
        public char SelectedCP
        {
            get
            {
                EnsureLoaded();
                // Returns 'F' when the commodity is a future, because FillCP disables comCP for
                // futures; otherwise it returns the first character of "C" or "P".
                if (!comCP.Enabled || comCP.SelectedItem == null) return 'F';
                return comCP.SelectedItem.ToString()[0];
            }
            set
            {
                EnsureLoaded();
                // Futures come from the commodity choice, so 'F' has nothing to select here.
                if (value == 'F') return;
                int i = comCP.FindStringExact(value.ToString());
                if (i >= 0) comCP.SelectedIndex = i;
            }
        }

        public string SelectedStrikePrice
        {
            get
            {
                EnsureLoaded();
                // Returns "0" when there is no strike, as with futures.
                return cbxStrikePrice.SelectedItem == null ? "0" : cbxStrikePrice.SelectedItem.ToString();
            }
        }

        /// <summary>The symbol (commodx) of the chosen exchange, commodity, month, CP and strike.</summary>
        public string SelectedSymbol
        {
            get
            {
                EnsureLoaded();
                string exchange = SelectedExchangeValue;
                // KEYIN gives the typed text in upper case. COMBINE gives the group's Display
                // name, which FillCommodity also uses as Com.
                if (exchange == "KEYIN") return cbxCommodity.Text.Trim().ToUpper();
                if (exchange == "COMBINE") return SelectedCommodityValue;
                string com = SelectedCommodityValue;
                if (com == null) return "";
                char cp = SelectedCP;
                // Futures pass a strike of "0" and 'F'; if the encoder returns null, the result
                // becomes "".
                string symbol = lib.MonthEncode(com, SelectedMonthValue, cp == 'F' ? "0" : SelectedStrikePrice, cp);
                return symbol == null ? "" : symbol;
            }
            set
            {
                if (value == null || value.Trim() == "") return;
                EnsureLoaded();
                string com = "", month = "";
                double strike = 0;
                char cp = ' ';
                bool isForeign = false;
                lib.MonthDecode(value, ref com, ref month, ref strike, ref cp, ref isForeign);
                if (com == "") return;
                if (isForeign)
                {
                    // A foreign commodity's exchange is looked up in the distinct table; if it is
                    // not found, the exchange choice stays as it is.
                    DataRow[] rows = Global.DtForeignCommodityDistinct.Select("Com='" + com.Replace("'", "''") + "'");
                    if (rows.Length > 0) cbxExchange.SelectedValue = rows[0]["exchange_id"].ToString();
                }
                else
                {
                    // Every symbol that does not decode as foreign is treated as domestic.
                    cbxExchange.SelectedValue = "TIMEX";
                }
                // The order matters because each assignment runs the cascade and resets the lists
                // below it, so the exchange is set first, then commodity, month, CP and finally
                // strike.
                cbxCommodity.SelectedValue = com;
                int i = cbxMonth.FindStringExact(month);
                if (i >= 0) cbxMonth.SelectedIndex = i;
                if (cp == 'C' || cp == 'P')
                {
                    SelectedCP = cp;
                    // Formatted the same way as in FillStrikePrice so that FindStringExact
                    // matches: 17000 becomes "17000" and 0.5 becomes "0.5".
                    i = cbxStrikePrice.FindStringExact(strike.ToString("###0.#####"));
                    if (i >= 0) cbxStrikePrice.SelectedIndex = i;
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>The commodity list of the chosen exchange (columns Com, Display, CP).</summary>
        public DataView GetCommodxList()
        {
            EnsureLoaded();
            // [7401]/[74012] read the contracts (commodx, cp) of the chosen item: a group's (COMBINE, table CUSTOM) or a commodity's.
            DataTable dt = new DataTable(SelectedExchangeValue == "COMBINE" ? "CUSTOM" : "Contract");
            dt.Columns.Add("commodx", typeof(string));
            dt.Columns.Add("cp", typeof(string));
            if (SelectedExchangeValue == "COMBINE")
                foreach (DataRow dr in GetCombineCommodity().Select("Display='" + ("" + SelectedCommodityText).Replace("'", "''") + "'", "CommodityIndex"))
                {
                    // Symbol3 names the contract as lib.chg_option writes it ("FITX-2612"): the contract of Commodity that it names
                    DataRow c = Array.Find((dr["ExchangeId"].ToString() == "TIMEX" ? Global.DsCommodity.Tables["commodity"] : Global.DtForeignCommodity).Select("commodity='" + dr["Commodity"] + "'"),
                        r => lib.chg_option(r["commodx"].ToString()) == dr["Symbol3"].ToString());
                    // If no contract matches, Symbol3 itself is used, and every group row is
                    // marked as a future.
                    dt.Rows.Add(c != null ? c["commodx"] : dr["Symbol3"], "F");
                }
            else
                foreach (DataRow dr in ContractRows("", "commodx"))
                    dt.Rows.Add(dr["commodx"], dr["cp"]);
            // For KEYIN the view has its columns but no rows, because ContractRows returns nothing
            // for it.
            return new DataView(dt);
        }

        /// <summary>
        /// Order types of the chosen exchange (display, code = YOrder.LimitEnum as byte): 限價
        /// always, 市價/停損/停損限價 where the exchange's order_type names them.
        /// </summary>
        public DataTable GetOrderType()
        {
            DataTable dt = new DataTable("OrderType");
            dt.Columns.Add("display", typeof(string));
            dt.Columns.Add("code", typeof(byte));
            dt.Rows.Add("限價", (byte)Order.YOrder.LimitEnum.限價);
            string exchange = SelectedExchangeValue;
            // TIMEX offers 限價 and 市價 without consulting Global.DtExchange.
            if (exchange == "TIMEX")
            {
                dt.Rows.Add("市價", (byte)Order.YOrder.LimitEnum.市價);
                return dt;
            }
            // Prefixing "" turns a null exchange into an empty filter value; if no row is found,
            // the table holds only 限價.
            DataRow[] rows = Global.DtExchange.Select("exchange_id = '" + ("" + exchange).Replace("'", "''") + "'");
            string orderType = rows.Length > 0 ? rows[0]["order_type"].ToString() : "";
            // These are substring tests on the exchange's order_type text, and each test that
            // matches adds its row in this fixed order.
            if (orderType.IndexOf("市價") >= 0) dt.Rows.Add("市價", (byte)Order.YOrder.LimitEnum.市價);
            if (orderType.IndexOf("STOP") >= 0) dt.Rows.Add("停損", (byte)Order.YOrder.LimitEnum.停損價);
            if (orderType.IndexOf("STPLM") >= 0) dt.Rows.Add("停損限價", (byte)Order.YOrder.LimitEnum.停損限價);
            return dt;
        }

        /// <summary>
        /// The trader's commodity groups (Display, Symbol3, Commodity, CommodityName, ExchangeId,
        /// CommodityIndex), read from the web service once and kept in Global.CombineCommoditySetting.
        /// </summary>
        public static DataTable GetCombineCommodity()
        {
            // The table is static and cached in Global, so the service is queried only on the
            // first call from any instance, and later calls reuse the table.
            if (Global.CombineCommoditySetting == null)
            {
                DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(
                    new string[] { "ServiceName", "ActionCode", "TraderKey" },
                    new string[] { "CombineCommoditySetting", "Query", Global.Trader.Key });
                if (ds != null && ds.Tables.Count > 0)
                    Global.CombineCommoditySetting = ds.Tables[0];
                else
                {
                    // When the service returns nothing, an empty table with the expected columns
                    // is cached instead. This stops repeated queries, and the Select and ToTable
                    // calls on these columns still work.
                    Global.CombineCommoditySetting = new DataTable("CombineCommoditySetting");
                    Global.CombineCommoditySetting.Columns.Add("Display", typeof(string));
                    Global.CombineCommoditySetting.Columns.Add("Symbol3", typeof(string));
                    Global.CombineCommoditySetting.Columns.Add("Commodity", typeof(string));
                    Global.CombineCommoditySetting.Columns.Add("CommodityName", typeof(string));
                    Global.CombineCommoditySetting.Columns.Add("ExchangeId", typeof(string));
                    Global.CombineCommoditySetting.Columns.Add("CommodityIndex", typeof(string));
                }
            }
            return Global.CombineCommoditySetting;
        }

        /// <summary>Limits the domestic commodity list to the rows of a filter on Display.</summary>
        public void SetDisplayLimit(string filter)
        {
            // The filter is always stored. It is applied at once only when the lists are loaded
            // and TIMEX is chosen; otherwise FillCommodity applies it the next time TIMEX is
            // filled.
            displayLimit = filter;
            if (!loaded) return;
            if (SelectedExchangeValue == "TIMEX")
            {
                dvCommodity.RowFilter = filter;
                if (cbxCommodity.Items.Count > 0) cbxCommodity.SelectedIndex = 0;
                // Called directly because the index may already be 0 after filtering, in which
                // case setting it raises no change event.
                cbxCommodity_SelectedIndexChanged(cbxCommodity, EventArgs.Empty);
            }
        }

        public void cbxCommodity_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling) return;
            FillMonth();
            // Months are filled before CP, and FillCP then refills the strikes for the new
            // commodity's option type.
            FillCP();
            if (CommoditySelectedIndexChanged != null) CommoditySelectedIndexChanged(this, EventArgs.Empty);
        }
        #endregion

        #region 內部
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EnsureLoaded();
        }

        private void EnsureLoaded()
        {
            // Nothing is filled in the designer, and loaded stays false there.
            if (loaded || DesignMode) return;
            loaded = true;
            FillExchange();
        }

        private void Reload()
        {
            if (!loaded) return;
            // The chosen exchange is kept across the rebuild; if it is no longer listed, the first
            // entry stays selected.
            string exchange = cbxExchange.SelectedValue as string;
            FillExchange();
            if (exchange != null) cbxExchange.SelectedValue = exchange;
        }

        private void FillExchange()
        {
            DataTable dt = new DataTable("Exchange");
            dt.Columns.Add("exchange_id", typeof(string));
            dt.Columns.Add("exchange_name", typeof(string));
            // The order of the list is COMBINE, TIMEX, the foreign exchanges, FLEX, then KEYIN,
            // each included only when its option allows it.
            if (isShowCombine) dt.Rows.Add("COMBINE", "自選組合");
            if (!onlyShowFlex)
            {
                if (isShowTIMEX || onlyShowTIMEX) dt.Rows.Add("TIMEX", "期交所");
                if (!onlyShowTIMEX && Global.DtExchange != null)
                {
                    foreach (DataRow dr in Global.DtExchange.Rows)
                        dt.Rows.Add(dr["exchange_id"].ToString(), dr["exchange_name"].ToString());
                }
            }
            // FLEX is listed only when Global.DtFlexSymbol exists.
            if ((showFlex || onlyShowFlex) && Global.DtFlexSymbol != null) dt.Rows.Add("FLEX", "彈性商品");
            if (isShowKEYIN) dt.Rows.Add("KEYIN", "自行輸入");

            // Assigning DataSource changes the index itself, so filling keeps the handler from
            // acting on that change.
            filling = true;
            cbxExchange.DataSource = dt;
            cbxExchange.ValueMember = "exchange_id";
            cbxExchange.DisplayMember = "exchange_name";
            filling = false;
            // Going through -1 makes the change to 0 raise the event even when 0 was already
            // selected, which runs FillCommodity for the first exchange.
            cbxExchange.SelectedIndex = -1;
            if (cbxExchange.Items.Count > 0) cbxExchange.SelectedIndex = 0;
        }

        private void cbxExchange_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 is the reset step in FillExchange and is ignored.
            if (filling || cbxExchange.SelectedIndex < 0) return;
            FillCommodity();
            if (ExchangeSelectedIndexChanged != null) ExchangeSelectedIndexChanged(this, EventArgs.Empty);
        }

        private void FillCommodity()
        {
            string exchange = cbxExchange.SelectedValue.ToString();
            DataTable dt = new DataTable("Commodity");
            dt.Columns.Add("Com", typeof(string));
            dt.Columns.Add("Display", typeof(string));
            dt.Columns.Add("CP", typeof(char));
            dt.Columns.Add("SortIndex", typeof(int));
            // Futures only, unless IsOP is set.
            string cpFilter = isOP ? "" : "CP='F'";
            switch (exchange)
            {
                case "TIMEX":
                    // Rows keep the source's SortIndex order, and SortIndex is renumbered by
                    // position (0, 1, 2…) so the view keeps that order.
                    foreach (DataRow dr in Global.DtCommodityDistinct.Select(cpFilter, "SortIndex"))
                        dt.Rows.Add(dr["Com"], dr["Display"], dr["CP"], dt.Rows.Count);
                    break;
                case "COMBINE":
                    // One row for each distinct group Display name, used as both Com and Display.
                    foreach (DataRow dr in new DataView(GetCombineCommodity()).ToTable(true, "Display").Rows)
                        dt.Rows.Add(dr["Display"], dr["Display"], 'F', dt.Rows.Count);
                    break;
                case "FLEX":
                    // Distinct commodity and display pairs, sorted by commodity.
                    foreach (DataRow dr in new DataView(Global.DtFlexSymbol, "", "commodity", DataViewRowState.CurrentRows).ToTable(true, "commodity", "display").Rows)
                        dt.Rows.Add(dr["commodity"], dr["display"], 'F', dt.Rows.Count);
                    break;
                // The KEYIN list stays empty, and the box becomes a text entry below.
                case "KEYIN":
                    break;
                default:
                    // Rows for this exchange, futures only unless IsOP is set, sorted by Display.
                    string filter = "exchange_id='" + exchange.Replace("'", "''") + "'" + (cpFilter == "" ? "" : " and " + cpFilter);
                    foreach (DataRow dr in Global.DtForeignCommodityDistinct.Select(filter, "Display"))
                        dt.Rows.Add(dr["Com"], dr["Display"], dr["CP"], dt.Rows.Count);
                    break;
            }
            // displayLimit narrows only the TIMEX list.
            dvCommodity = new DataView(dt, exchange == "TIMEX" ? displayLimit : "", "SortIndex", DataViewRowState.CurrentRows);

            filling = true;
            cbxCommodity.DropDownStyle = exchange == "KEYIN" ? ComboBoxStyle.Simple : ComboBoxStyle.DropDownList;
            cbxCommodity.DataSource = dvCommodity;
            cbxCommodity.ValueMember = "Com";
            cbxCommodity.DisplayMember = "Display";
            filling = false;
            if (exchange == "KEYIN") cbxCommodity.Text = "";
            else if (cbxCommodity.Items.Count > 0)
            {
                // The drop-down shows at most 20 items before it scrolls.
                cbxCommodity.MaxDropDownItems = Math.Min(cbxCommodity.Items.Count, 20);
                cbxCommodity.SelectedIndex = -1;
                // The -1 then 0 sequence forces the change event, which fills month and CP; return
                // skips the direct call below.
                cbxCommodity.SelectedIndex = 0;
                return;
            }
            // Reached for KEYIN or an empty list. The direct call clears month, CP and strike and
            // still raises CommoditySelectedIndexChanged.
            cbxCommodity_SelectedIndexChanged(cbxCommodity, EventArgs.Empty);
        }

        /// <summary>The rows of every contract (commodx) of the chosen commodity.</summary>
        private DataRow[] ContractRows(string extraFilter, string sort)
        {
            string exchange = cbxExchange.SelectedValue as string;
            object com = cbxCommodity.SelectedValue;
            // There are no contract rows for KEYIN, for COMBINE or while nothing is selected.
            if (com == null || exchange == null || exchange == "KEYIN" || exchange == "COMBINE") return new DataRow[0];
            string filter = "commodity='" + com.ToString().Replace("'", "''") + "'" + (extraFilter == "" ? "" : " and " + extraFilter);
            if (exchange == "FLEX") return Global.DtFlexSymbol.Select(filter, sort);
            if (exchange == "TIMEX") return Global.DsCommodity.Tables[0].Select(filter, sort);
            return Global.DtForeignCommodity.Select(filter, sort);
        }

        private void FillMonth()
        {
            filling = true;
            cbxMonth.Items.Clear();
            // Months are trimmed and deduplicated, keeping the order they are sorted in.
            foreach (DataRow dr in ContractRows("", "month"))
            {
                string m = dr["month"].ToString().Trim();
                if (!cbxMonth.Items.Contains(m)) cbxMonth.Items.Add(m);
            }
            if (showNearbyMonth && cbxMonth.Items.Count > 0) cbxMonth.Items.Insert(0, "近月");
            filling = false;
            // Picking the first month raises the month handler and its event.
            if (cbxMonth.Items.Count > 0) cbxMonth.SelectedIndex = 0;
        }

        private void FillCP()
        {
            char cp = 'F';
            // CP is read from the commodity row; KEYIN or a missing selection counts as a future.
            if (cbxCommodity.SelectedIndex >= 0 && cbxCommodity.SelectedItem is DataRowView)
            {
                object o = ((DataRowView)cbxCommodity.SelectedItem)["CP"];
                if (o != DBNull.Value) cp = Convert.ToChar(o);
            }
            bool option = cp == 'C' || cp == 'P';
            filling = true;
            comCP.Items.Clear();
            if (option)
            {
                comCP.Items.Add("C");
                comCP.Items.Add("P");
            }
            filling = false;
            // For futures, CP and strike are hidden and disabled, and SelectedCP reads Enabled to
            // return 'F'.
            comCP.Enabled = comCP.Visible = option;
            cbxStrikePrice.Enabled = cbxStrikePrice.Visible = option;
            // For options, selecting "C" runs the comCP handler, which fills the strikes; for
            // futures, the direct call empties the strike list.
            if (option) comCP.SelectedIndex = 0;
            else FillStrikePrice();
        }

        private void FillStrikePrice()
        {
            filling = true;
            cbxStrikePrice.Items.Clear();
            if (comCP.Enabled && comCP.SelectedItem != null)
            {
                string month = SelectedMonthValue;
                // Strikes of the chosen month and call/put, sorted by strike_price, then formatted
                // and deduplicated.
                foreach (DataRow dr in ContractRows("month='" + month.Replace("'", "''") + "' and cp='" + comCP.SelectedItem + "'", "strike_price"))
                {
                    string k = lib.ConvertSafe<decimal>(dr["strike_price"]).ToString("###0.#####");
                    if (!cbxStrikePrice.Items.Contains(k)) cbxStrikePrice.Items.Add(k);
                }
            }
            filling = false;
            // The middle strike is selected: with 5 strikes index 2 is chosen, and with 4 strikes
            // index 2 is chosen as well.
            if (cbxStrikePrice.Items.Count > 0) cbxStrikePrice.SelectedIndex = cbxStrikePrice.Items.Count / 2;
        }

        private void cbxMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling) return;
            // The strike list is refilled for the new month only for options.
            if (comCP.Enabled) FillStrikePrice();
            if (MonthSelectedIndexChanged != null) MonthSelectedIndexChanged(this, EventArgs.Empty);
        }

        private void comCP_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling) return;
            FillStrikePrice();
            if (CPSelectedIndexChanged != null) CPSelectedIndexChanged(this, EventArgs.Empty);
        }

        private void cbxStrikePrice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling) return;
            // A strike change refills nothing and only notifies listeners.
            if (StrikePriceSelectedIndexChanged != null) StrikePriceSelectedIndexChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
