/*
 * Takes the rows selected in a source C1FlexGrid and groups the fills by commodity name and
 * buy/sell side into quantity-weighted average prices. The results are bound to this form's own
 * grid. Load runs first: it decides whether Greeks mode applies, then builds dtAVG through
 * CalculateAvgPrice, FillAVG and GenerateSelectedRow, and finally formats the columns in ShowGrid.
 * In Greeks mode a two-second timer calls UpdateGreeks3. Each call reprices every average row from
 * the shared quote tables in Global and writes delta, gamma, vega, implied volatility and profit.
 * It then fills the trailing summary rows with totals per underlying group and per stock-future
 * id. The row layout that CalculateAvgPrice builds (count, the three group rows, then one row per
 * id in 個股id_list) is the shared state the timer path depends on.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DallaTor;

using static BRIVATIX.Global;

namespace BRIVATIX
{
    /// <summary>
    /// The source grid is only read by this form; every computed value goes into its own DataTables
    /// and grid.
    /// </summary>
    public class BRIVATIX7301AVG : System.Windows.Forms.Form
    {
        /// <summary>
        /// The caller's grid. Its Selected rows are read once, during Load, so later changes to the
        /// selection do not affect this window.
        /// </summary>
        private C1FlexGrid c1FlexGrid;
        private System.ComponentModel.IContainer components;
        private C1.Win.C1FlexGrid.C1FlexGrid fgAVGList;

        /// <summary>
        /// The constructor only stores the grid. All data work waits for the Load event, so public
        /// fields such as isFrom7302 can still be set between construction and showing the form.
        /// </summary>
        public BRIVATIX7301AVG(C1FlexGrid c1)
        {
            InitializeComponent();
            this.c1FlexGrid = c1;
        }

        /// <summary>
        /// Holds the index of every source row already passed to GenerateSelectedRow. A fill
        /// reached both through its order node and through its own selection is therefore added
        /// only once.
        /// </summary>
        List<int> list = new List<int>();
        public string ACNT = String.Empty;
        public string TRADER = String.Empty;
        /// <summary>
        /// Holds the distinct stock-future ids in first-seen order, filled by FillAVG. The position
        /// of an id in this list decides which trailing summary row receives its totals in
        /// UpdateGreeks3.
        /// </summary>
        List<string> 個股id_list = new List<string>();

        private void BRIVATIX7301AVG_Load(object sender, EventArgs e)
        {
            // The Greeks-mode flag has to be set before CalculateAvgPrice runs.
            // GenerateSelectedRow, FillAVG and the extra-column creation all read it, so setting
            // it later would leave the symbol and Greeks columns missing or empty.
            if (isFrom7302) {
				if (Global.Trader.KeyCode == "TRADER_KEYCODE_1" || Global.Trader.KeyCode == "TRADER_KEYCODE_2" || Global.Trader.Id.ToUpper() == "TRADER_ID_1") {
					is許德盈 = true;
                    // This is the Windows Forms timer, so Tick runs on the UI thread and can write
                    // into dtAVG while the grid is bound to it. Interval 2000 means a refresh
                    // roughly every two seconds.
                    t = new Timer();
                    t.Interval = 2000;
                    t.Tick += T_Tick;
                    t.Start();

                    Logger.TraceLogFlush("[7302AVG][isGreeks=true]");
				}
            }

            // When no source rows are selected, CalculateAvgPrice returns before binding,
            // DataSource stays null and ShowGrid is skipped. Without that check, ShowGrid would
            // look up columns that do not exist.
            CalculateAvgPrice(c1FlexGrid);
            if (fgAVGList.DataSource != null)
                ShowGrid();
        }

        /// <summary>
        /// Holds the Greeks-mode flag. It controls the extra columns, the symbol capture, the
        /// summary rows and the timer.
        /// </summary>
        bool is許德盈;
        private Timer t;
        /// <summary>
        /// Timer handler that drives the periodic Greeks refresh.
        /// </summary>
        private void T_Tick(object sender, EventArgs e)
        {
            // Stopping the timer here and restarting it at the end keeps a slow refresh from
            // overlapping the next tick. The next run starts two seconds after this one finishes,
            // not two seconds after it began.
            t.Stop();

            // While the form is hidden the calculation is skipped, but the timer is still
            // restarted below.
            if (this.Visible)
            {
                try
                {
                    UpdateGreeks3();
                }
                catch (Exception ex)
                {
                    // Any exception, including one caused by dtAVG being null when nothing was
                    // selected, is only logged, and the loop keeps ticking.
                    Logger.TraceLogFlush("[7302AVG][T_Tick]error:" + ex.Message);
                }
            }
            t.Start();
        }

        /// <summary>
        /// Public and read only in the Load handler, so the caller must set it before the form is
        /// shown for Greeks mode to be possible.
        /// </summary>
        public bool isFrom7302 = false;
        /// <summary>
        /// Formats the bound columns. The columns it looks up by name come from dtAVG, so it must
        /// run after CalculateAvgPrice has bound the table.
        /// </summary>
        private void ShowGrid()
        {
            //==================== ✅ Styles ====================
            fgAVGList.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            // OwnerDrawCell assigns these two named styles per row according to the BS cell,
            // colouring buy and sell rows.
            fgAVGList.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;

            //==================== ✅ fgAVGList ====================
            C1.Win.C1FlexGrid.Column fgAVGList_CommFullName = fgAVGList.Cols["comm_full_name"];     // 商品
            fgAVGList_CommFullName.Caption = "商　品　名　稱";
            fgAVGList_CommFullName.Width = 130;
            fgAVGList_CommFullName.TextAlign = TextAlignEnum.LeftCenter;
            fgAVGList_CommFullName.AllowEditing = false;

            C1.Win.C1FlexGrid.Column fgAVGList_BS = fgAVGList.Cols["BS"];           // BS
            fgAVGList_BS.Caption = "BS";
            fgAVGList_BS.Width = 30;
            fgAVGList_BS.TextAlign = TextAlignEnum.CenterCenter;
            fgAVGList_BS.AllowEditing = false;

            C1.Win.C1FlexGrid.Column fgAVGList_tradeQty = fgAVGList.Cols["trade_qty"];    // 數量
            fgAVGList_tradeQty.Caption = "成交量";
            fgAVGList_tradeQty.DataType = typeof(int);
            // The format "#,###" groups thousands; for example, a quantity of 1500 displays as
            // 1,500.
            fgAVGList_tradeQty.Format = "#,###";
            fgAVGList_tradeQty.Width = 50;
            fgAVGList_tradeQty.TextAlign = TextAlignEnum.CenterCenter;
            fgAVGList_tradeQty.AllowEditing = false;

            C1.Win.C1FlexGrid.Column fgAVGList_tradePrice = fgAVGList.Cols["trade_price"];    // 成交價格
            fgAVGList_tradePrice.Caption = "成交價格";
            fgAVGList_tradePrice.DataType = typeof(double);
            fgAVGList_tradePrice.Format = "###0.###";
            fgAVGList_tradePrice.Width = 70;
            fgAVGList_tradePrice.TextAlign = TextAlignEnum.CenterCenter;
            fgAVGList_tradePrice.AllowEditing = false;

            C1.Win.C1FlexGrid.Column fgAVGList_symbol = fgAVGList.Cols["symbol"];
            fgAVGList_symbol.Caption = "商品代碼";
            fgAVGList_symbol.DataType = typeof(string);
            fgAVGList_symbol.Width = 70;
            fgAVGList_symbol.TextAlign = TextAlignEnum.CenterCenter;
            fgAVGList_symbol.AllowEditing = false;
            // The symbol column is filled only in Greeks mode (GenerateSelectedRow copies "Sym"
            // only then), so outside that mode it is hidden.
            fgAVGList_symbol.Visible = is許德盈;

            // The columns in this block exist only when CalculateAvgPrice added them in Greeks
            // mode. Looking them up outside that mode would fail, which is why the whole block
            // sits behind the same flag.
            if (is許德盈)
            {
                C1.Win.C1FlexGrid.Column fgAVGList_市價 = fgAVGList.Cols["MarketPrice"];    // 市價
                fgAVGList_市價.Caption = "市價";
                fgAVGList_市價.DataType = typeof(double);
                fgAVGList_市價.Width = 70;
                fgAVGList_市價.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_市價.AllowEditing = false;

                C1.Win.C1FlexGrid.Column fgAVGList_cp = fgAVGList.Cols["CP"];              // CP
                fgAVGList_cp.Caption = "CP";
                fgAVGList_cp.DataType = typeof(string);
                fgAVGList_cp.Width = 35;
                fgAVGList_cp.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_cp.AllowEditing = false;

                C1.Win.C1FlexGrid.Column fgAVGList_StockId = fgAVGList.Cols["stock_id"];
                fgAVGList_StockId.Caption = "個股期代碼";
                fgAVGList_StockId.DataType = typeof(string);
                fgAVGList_StockId.Width = 35;
                fgAVGList_StockId.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_StockId.AllowEditing = false;

                // The t, imv, per-unit Delta and per-unit Gamma columns are hidden. The visible
                // risk columns are the position-scaled TDelta, TGamma and Vega, plus Profit.
                C1.Win.C1FlexGrid.Column fgAVGList_t = fgAVGList.Cols["t"];           // T
                fgAVGList_t.Caption = "T";
                fgAVGList_t.DataType = typeof(double);
                fgAVGList_t.Format = "#0.######";
                fgAVGList_t.Width = 60;
                fgAVGList_t.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_t.AllowEditing = false;
                fgAVGList_t.Visible = false;

                C1.Win.C1FlexGrid.Column fgAVGList_imv = fgAVGList.Cols["imv"];           // imv
                fgAVGList_imv.Caption = "imv";
                fgAVGList_imv.DataType = typeof(double);
                fgAVGList_imv.Format = "###0.###";
                fgAVGList_imv.Width = 60;
                fgAVGList_imv.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_imv.AllowEditing = false;
                fgAVGList_imv.Visible = false;

                C1.Win.C1FlexGrid.Column fgAVGList_Delta = fgAVGList.Cols["Delta"];           // Delta
                fgAVGList_Delta.Caption = "Delta";
                fgAVGList_Delta.DataType = typeof(double);
                fgAVGList_Delta.Format = "###0.###";
                fgAVGList_Delta.Width = 65;
                fgAVGList_Delta.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_Delta.AllowEditing = false;
                fgAVGList_Delta.Visible = false;

                C1.Win.C1FlexGrid.Column fgAVGList_TDelta = fgAVGList.Cols["TDelta"];           // ΔΔ
                // The captions of TDelta here and TGamma below reuse the words Delta and Gamma, so
                // the visible position columns are labelled that way while the per-unit columns
                // stay hidden.
                fgAVGList_TDelta.Caption = "Delta";
                fgAVGList_TDelta.DataType = typeof(double);
                fgAVGList_TDelta.Format = "###0.###";
                fgAVGList_TDelta.Width = 65;
                fgAVGList_TDelta.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_TDelta.AllowEditing = false;

                C1.Win.C1FlexGrid.Column fgAVGList_Gamma = fgAVGList.Cols["Gamma"];           // Gamma
                fgAVGList_Gamma.Caption = "Gamma";
                fgAVGList_Gamma.DataType = typeof(double);
                fgAVGList_Gamma.Format = "###0.######";
                fgAVGList_Gamma.Width = 60;
                fgAVGList_Gamma.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_Gamma.AllowEditing = false;
                fgAVGList_Gamma.Visible = false;

                C1.Win.C1FlexGrid.Column fgAVGList_TGamma = fgAVGList.Cols["TGamma"];           // ΓΓ
                fgAVGList_TGamma.Caption = "Gamma";
                fgAVGList_TGamma.DataType = typeof(double);
                fgAVGList_TGamma.Format = "###0.######";
                fgAVGList_TGamma.Width = 60;
                fgAVGList_TGamma.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_TGamma.AllowEditing = false;

                C1.Win.C1FlexGrid.Column fgAVGList_Vega = fgAVGList.Cols["Vega"];           // Vega
                fgAVGList_Vega.Caption = "Vega";
                fgAVGList_Vega.DataType = typeof(double);
                fgAVGList_Vega.Format = "###0.###";
                fgAVGList_Vega.Width = 60;
                fgAVGList_Vega.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_Vega.AllowEditing = false;

                C1.Win.C1FlexGrid.Column fgAVGList_Profit = fgAVGList.Cols["Profit"];           // Profit
                fgAVGList_Profit.Caption = "損益";
                fgAVGList_Profit.DataType = typeof(double);
                fgAVGList_Profit.Format = "#,###,###,##0.###";
                fgAVGList_Profit.Width = 60;
                fgAVGList_Profit.TextAlign = TextAlignEnum.CenterCenter;
                fgAVGList_Profit.AllowEditing = false;

                // Widens the form so the extra Greeks columns fit beside the base ones.
                Width = 580;
            }
        }

        /// <summary>
        /// Builds dtSelected from the selected source rows, collapses it into one average row per
        /// name/side/symbol combination in dtAVG, appends the summary rows in Greeks mode, and
        /// binds the result to fgAVGList.
        /// </summary>
        private void CalculateAvgPrice(C1FlexGrid flexGrid)
        {
            RowCollection rcs = flexGrid.Rows.Selected;
            // With no selection the method returns without creating dtAVG or binding the grid.
            if (rcs.Count == 0) { return; }

            dtSelected = new DataTable("AVG");
            dtSelected.Columns.Add("comm_full_name", typeof(string));
            dtSelected.Columns.Add("bs", typeof(string));
            dtSelected.Columns.Add("trade_qty", typeof(int));
            // trade_price is stored as decimal, so the quantity × price sums in FillAVG are done
            // in decimal arithmetic.
            dtSelected.Columns.Add("trade_price", typeof(decimal));
            dtSelected.Columns.Add("symbol", typeof(string));

            string sOrderNo = "";
            Row nRow = null;
            foreach (Row r in rcs)
            {
                // Skips rows already collected through their order node earlier in this loop.
                if (list.Contains(r.Index))
                    continue;
                try
                {
                    // A row whose trade_qty cell holds a string is skipped. If the lookup itself
                    // throws, the empty catch ignores the error and the row goes on to the checks
                    // below.
                    if (r["trade_qty"].GetType() == typeof(string))
                        continue;
                }
                catch
                { }

                try
                {
                    // A node row stands for a whole order. The rows below it are collected as long
                    // as their order_no equals the node's data, stopping at the next node.
                    // Example: a node at index 4 with rows 5 and 6 sharing its order_no, then a
                    // node at 7, adds rows 5 and 6.
                    if (r.IsNode)
                    {
                        sOrderNo = r.Node.Data.ToString();
                        for (int i = r.Index + 1; i < flexGrid.Rows.Count; i++)
                        {
                            nRow = flexGrid.Rows[i];
                            if (nRow.IsNode || sOrderNo != nRow["order_no"].ToString())
                                break;

                            GenerateSelectedRow(dtSelected, nRow);
                        }
                    }
                    else
                    {
                        // A plain row is added on its own only when r.Node is null or that node's
                        // row is not itself selected. A selected node has already supplied it
                        // through the branch above.
                        if (r.Node == null || !r.Node.Row.Selected)
                        {
                            GenerateSelectedRow(dtSelected, r);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing row is written to the shared log with its stack trace and skipped;
                    // the rest of the selection is still processed.
                    Global.swLog.WriteLine($"7301AVG ERROR:{ex.Message}");
                    Global.swLog.WriteLine(ex.StackTrace);
                    Global.swLog.Flush();
                }
            }

            // Clone copies only the schema, so dtAVG starts empty with the same five columns.
            dtAVG = dtSelected.Clone();

            if (is許德盈)
            {
                dtAVG.Columns.Add("stock_id", typeof(string));
                dtAVG.Columns.Add("CP", typeof(string));
                dtAVG.Columns.Add("MarketPrice", typeof(double));
                dtAVG.Columns.Add("t", typeof(double));
                dtAVG.Columns.Add("imv", typeof(double));
                dtAVG.Columns.Add("Delta", typeof(double));
                dtAVG.Columns.Add("TDelta", typeof(double));
                dtAVG.Columns.Add("Gamma", typeof(double));
                dtAVG.Columns.Add("TGamma", typeof(double));
                dtAVG.Columns.Add("Vega", typeof(double));
                dtAVG.Columns.Add("Profit", typeof(double));
            }

            // The DESC on bs puts "S" before "B" within each commodity name. ToTable(true, …) then
            // keeps one row per distinct name/side/symbol, and each of those drives one FillAVG
            // call.
            dtSelected.DefaultView.Sort = "comm_full_name,bs DESC";
            foreach (DataRow dr in dtSelected.DefaultView.ToTable(true, new string[] { "comm_full_name", "bs", "symbol" }).Rows)
            {
                FillAVG(dtSelected, dtAVG, dr);
            }
            // count is the number of average rows. The summary rows added next start at index
            // count, which is where UpdateGreeks3 looks for them.
            count = dtAVG.Rows.Count;

            // Appends the TX, TE and TF summary rows, then one row per stock-future id. Example: 4
            // average rows and 2 ids give group rows at 4–6 and id rows at 7 and 8. The empty bs
            // keeps these rows out of the Buy/Sell styling.
            if (is許德盈)
            {
                DataRow row = dtAVG.NewRow();
                row["comm_full_name"] = "";
                row["bs"] = "";
                row["CP"] = "";
                dtAVG.Rows.Add(row);

                row = dtAVG.NewRow();
                row["comm_full_name"] = "";
                row["bs"] = "";
                row["CP"] = "";
                dtAVG.Rows.Add(row);

                row = dtAVG.NewRow();
                row["comm_full_name"] = "";
                row["bs"] = "";
                row["CP"] = "";
                dtAVG.Rows.Add(row);

                foreach (var dr in 個股id_list)
                {
                    row = dtAVG.NewRow();
                    row["comm_full_name"] = "";
                    row["bs"] = "";
                    row["CP"] = "";
                    dtAVG.Rows.Add(row);
                }
            }

            // Binding here is what makes fgAVGList.DataSource non-null for the check in Load.
            fgAVGList.DataSource = dtAVG;
        }

        /// <summary>
        /// Writes one quantity-weighted average row. Example: fills of 2 @ 100 and 3 @ 110 give a
        /// total quantity of 5 and a sum of 200 + 330 = 530, so the average is 530 / 5 = 106.
        /// </summary>
        private void FillAVG(DataTable source, DataTable target, DataRow condition)
        {
            int iTotalQty = 0;
            decimal dTotal = 0;
            // The filter matches on commodity name and side only. The symbol in condition is used
            // just for the Greeks-mode fields below.
            DataRow[] dtSources = source.Select("comm_full_name = '" + condition["comm_full_name"].ToString() + "' AND bs ='" + condition["bs"].ToString() + "' ");
            foreach (DataRow dr in dtSources)
            {
                iTotalQty = iTotalQty + (int)dr["trade_qty"];
                dTotal = dTotal + ((int)dr["trade_qty"] * (decimal)dr["trade_price"]);
            }

            DataRow dtRow = target.NewRow();
            dtRow["comm_full_name"] = condition["comm_full_name"];
            dtRow["bs"] = condition["bs"];
            dtRow["trade_qty"] = iTotalQty;
            // Decimal division. GenerateSelectedRow drops rows whose quantity reads "0", so each
            // group that reaches this line has at least one nonzero fill.
            dtRow["trade_price"] = dTotal / iTotalQty;
            if (is許德盈)
            {
                dtRow["symbol"] = condition["symbol"].ToString();
                // Only the packet's Symbol is set; its stock-future id and Is個股期貨 values are then
                // read to label the row and build the id list.
                var p = new TMessagePacket();
                p.Symbol = condition["symbol"].ToString();
                dtRow["stock_id"] = p.個股期貨代碼;

                // Each stock-future id is recorded once, in the order first met, which fixes its
                // summary row position.
                if (p.Is個股期貨 && !個股id_list.Contains(p.個股期貨代碼))
                    個股id_list.Add(p.個股期貨代碼);
            }

            target.Rows.Add(dtRow);
        }

        /// <summary>
        /// Holds the number of average rows, set in CalculateAvgPrice and used by UpdateGreeks3 as
        /// the first summary row index.
        /// </summary>
        int count;
        /// <summary>
        /// The three front-month symbols are copied from Global when the form is created and serve
        /// as primary-key lookups into Global.Ds.Tables[0] on each refresh.
        /// </summary>
        string dataiTX = Global.FITX1stSymbol;
        string dataiTE = Global.FITE1stSymbol;
        string dataiTF = Global.FITF1stSymbol;
        /// <summary>
        /// A variant that treats the last row of dtAVG as a single summary row and adds every other
        /// row's position Greeks and profit into it.
        /// </summary>
        private void UpdateGreeks()
        {
            // Rows.Find needs the table's primary key. A symbol that is not found leaves that
            // underlying price at 0.
            DataRow row1stiTX = Global.Ds.Tables[0].Rows.Find(dataiTX);     
            DataRow row1stiTE = Global.Ds.Tables[0].Rows.Find(dataiTE);     
            DataRow row1stiTF = Global.Ds.Tables[0].Rows.Find(dataiTF);     

            double iTX = 0;
            if (row1stiTX != null)
                iTX = Convert.ToDouble(row1stiTX["price"]);

            double iTE = 0;
            if (row1stiTE != null)
                iTE = Convert.ToDouble(row1stiTE["price"]);

            double iTF = 0;
            if (row1stiTF != null)
                iTF = Convert.ToDouble(row1stiTF["price"]);

            Console.WriteLine("期貨位置: TX → " + iTX + ", TE → " + iTE + ", TF → " + iTF);

            double sumDelta = 0;
            double sumGamma = 0;
            double sumVega = 0;
            double sumProfit = 0;

            DataRow sumRow = dtAVG.Rows[dtAVG.Rows.Count - 1];
            foreach (DataRow dr in dtAVG.Rows)
            {
                if (dr != sumRow)
                {
                    try
                    {
                        // The current market price comes from the Quote table keyed by symbol. A
                        // missing quote gives 0.
                        DataRow QRow = Global.Ds.Tables["Quote"].Rows.Find(dr["symbol"].ToString());
                        double dPrice = 0;
                        if (QRow == null)
                            dPrice = 0;
                        else
                            dPrice = Convert.ToDouble(QRow["Price"]);

                        int 數量 = Convert.ToInt32(dr["trade_qty"]);

                        TMessagePacket p = new TMessagePacket();
                        p.Symbol = dr["symbol"].ToString();
                        dr["CP"] = p.CP;
                        dr["MarketPrice"] = dPrice;

                        double mul = 0;

                        // With no quote, mul stays 0, so every position-scaled value computed
                        // later for this row comes out 0.
                        if ((double)dr["MarketPrice"] == 0)
                        {
                            dr["Profit"] = DBNull.Value;
                        }
                        else
                        {
                            // Futures use a fixed multiplier for the listed commodities and
                            // Formula.getComPointValue for any other; all options use 50.
                            if (p.CP == 'F')
                            {
                                switch (p.Commodity)
                                {
                                    case "FITM":
                                        mul = 10;
                                        break;
                                    case "FIMTX":
                                        mul = 50;
                                        break;
                                    case "FITX":
                                        mul = 200;
                                        break;
                                    case "FITE":
                                        mul = 4000;
                                        break;
                                    case "FIZE":
                                        mul = 500;
                                        break;
                                    case "FITF":
                                        mul = 1000;
                                        break;
                                    default:
                                        mul = Formula.getComPointValue(p.Commodity);
                                        break;
                                }
                            }
                            else
                            {
                                mul = 50;
                            }
                        }                      

                        if (p.CP == 'F')
                        {
                            // Futures delta is quantity × side × multiplier. Example: 3 FITX sold
                            // gives 3 × −1 × 200 = −600.
                            dr["TDelta"] = 數量 * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            dr["Delta"] = 數量 * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            dr["TGamma"] = 0;
                            dr["Gamma"] = 0;
                            dr["Vega"] = 0;
                        }
                        else
                        {
                            string FCom = "";
                            // Maps the option commodity to its futures commodity for GetGreeks.
                            if (p.Commodity == "TEO")
                                FCom = "FITE";
                            else if (p.Commodity == "TFO")
                                FCom = "FITF";
                            else if (p.Commodity == "TXO")
                                FCom = "FITX";

                            double iF = 0;
                            // Any option commodity other than TEO or TFO is priced against the TX
                            // front-month price.
                            if (p.Commodity == "TEO")
                                iF = iTE;
                            else if (p.Commodity == "TFO")
                                iF = iTF;
                            else
                                iF = iTX;

                            string month = p.MaturityYearMonth;

                            double r = 0;

                            double t = 0;
                            // When Formula.getEndDate returns null, t stays 0.
                            string endDate = Formula.getEndDate(p.Commodity, month);
                            if (endDate != null)
                            {
                                t = Formula.CalLeftDay(p.Commodity, month, endDate);
                                // Divides the remaining days by 252 to give the time in years used
                                // in the d1 formula in GetGreeks.
                                t = (t + 0) / 252;
                            }

                            double M, g, d, v, T, imV;
                            M = g = d = v = T = imV = 0;

                            GetGreeks(p.StrikePrice, iF, p.Commodity, FCom, month, r, t, dPrice, p.CP, ref imV, ref g, ref d, ref v, ref T, ref M);

                            // A NaN Greek becomes 0. Otherwise the value is scaled by quantity,
                            // side and multiplier. Example: d = 0.42 on 2 lots bought with mul 50
                            // gives 2 × 0.42 × 1 × 50 = 42.
                            dr["TDelta"] = double.IsNaN(d) ? 0 : 數量 * d * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            dr["Delta"] = double.IsNaN(d) ? 0 : d;
                            dr["TGamma"] = double.IsNaN(g) ? 0 : 數量 * g * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            dr["Gamma"] = double.IsNaN(g) ? 0 : g * ((dr["bs"].ToString() == "B") ? 1 : -1);
                            dr["Vega"] = double.IsNaN(v) ? 0 : 數量 * v * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            // The volatility is rounded to 6 places and scaled by 100. Example:
                            // 0.183456 is shown as 18.3456.
                            dr["imv"] = Math.Round(imV, 6) * 100;
                            dr["t"] = t;
                        }

                        sumDelta += Convert.ToDouble(dr["TDelta"]);
                        sumGamma += Convert.ToDouble(dr["TGamma"]);
                        sumVega += Convert.ToDouble(dr["Vega"]);

                        // A buy profits when the market rises: (market − average) × quantity ×
                        // mul. A sell uses (average − market). Example: bought 5 at 106, market
                        // 110, mul 200 gives 4 × 5 × 200 = 4000.
                        if ((dr["bs"].ToString() == "B"))
                        {
                            dr["Profit"] = ((Convert.ToDouble(dr["MarketPrice"]) - Convert.ToDouble(dr["trade_price"])) * Convert.ToInt32(dr["trade_qty"]) * mul);
                        }
                        else
                        {
                            dr["Profit"] = ((Convert.ToDouble(dr["trade_price"]) - Convert.ToDouble(dr["MarketPrice"])) * Convert.ToInt32(dr["trade_qty"]) * mul);
                        }

                        sumProfit += Convert.ToDouble(dr["Profit"]);
                    }
                    catch (Exception)
                    {

                    }

                }
            }

            // The summary row's symbol cell shows the time of the last refresh.
            sumRow["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");                
            sumRow["TDelta"] = sumDelta;
            sumRow["TGamma"] = sumGamma;
            sumRow["Vega"] = sumVega;
            sumRow["Profit"] = sumProfit;
        }

        /// <summary>
        /// A variant with five trailing summary rows: TX, TE and TF groups, then stock futures
        /// split into buy and sell totals.
        /// </summary>
        private void UpdateGreeks2()
        {
            DataRow row1stiTX = Global.Ds.Tables[0].Rows.Find(dataiTX);
            DataRow row1stiTE = Global.Ds.Tables[0].Rows.Find(dataiTE);
            DataRow row1stiTF = Global.Ds.Tables[0].Rows.Find(dataiTF);

            double iTX = 0;
            if (row1stiTX != null)
                iTX = Convert.ToDouble(row1stiTX["price"]);

            double iTE = 0;
            if (row1stiTE != null)
                iTE = Convert.ToDouble(row1stiTE["price"]);

            double iTF = 0;
            if (row1stiTF != null)
                iTF = Convert.ToDouble(row1stiTF["price"]);

            Console.WriteLine("期貨位置: TX → " + iTX + ", TE → " + iTE + ", TF → " + iTF);

            double sumDeltaTX = 0;
            double sumGammaTX = 0;
            double sumVegaTX = 0;
            double sumProfitTX = 0;
            double sumDeltaTE = 0;
            double sumGammaTE = 0;
            double sumVegaTE = 0;
            double sumProfitTE = 0;
            double sumDeltaTF = 0;
            double sumGammaTF = 0;
            double sumVegaTF = 0;
            double sumProfitTF = 0;
            double sumDeltaStockB = 0;
            double sumGammaStockB = 0;
            double sumVegaStockB = 0;
            double sumProfitStockB = 0;
            double sumDeltaStockS = 0;
            double sumGammaStockS = 0;
            double sumVegaStockS = 0;
            double sumProfitStockS = 0;

            // The last five rows of dtAVG are assumed to be the summary rows, in this order.
            DataRow sumRowTX = dtAVG.Rows[dtAVG.Rows.Count - 5];
            DataRow sumRowTE = dtAVG.Rows[dtAVG.Rows.Count - 4];
            DataRow sumRowTF = dtAVG.Rows[dtAVG.Rows.Count - 3];
            DataRow sumRowStockB = dtAVG.Rows[dtAVG.Rows.Count - 2];
            DataRow sumRowStockS = dtAVG.Rows[dtAVG.Rows.Count - 1];

            foreach (DataRow dr in dtAVG.Rows)
            {
                if (dr != sumRowTX && dr != sumRowTE && dr != sumRowTF && dr != sumRowStockB && dr != sumRowStockS)
                {
                    try
                    {
                        DataRow QRow = Global.Ds.Tables["Quote"].Rows.Find(dr["symbol"].ToString());
                        double dPrice = 0;
                        if (QRow == null)
                            dPrice = 0;
                        else
                            dPrice = Convert.ToDouble(QRow["Price"]);

                        int 數量 = Convert.ToInt32(dr["trade_qty"]);

                        TMessagePacket p = new TMessagePacket();
                        p.Symbol = dr["symbol"].ToString();
                        dr["CP"] = p.CP;
                        dr["MarketPrice"] = dPrice;

                        double mul = 0;

                        if ((double)dr["MarketPrice"] == 0)
                        {
                            dr["Profit"] = DBNull.Value;
                        }
                        else
                        {
                            if (p.CP == 'F')
                            {
                                switch (p.Commodity)
                                {
                                    case "FIMTX":
                                        mul = 50;
                                        break;
                                    case "FITX":
                                        mul = 200;
                                        break;
                                    case "FITE":
                                        mul = 4000;
                                        break;
                                    case "FIZE":
                                        mul = 500;
                                        break;
                                    case "FITF":
                                        mul = 1000;
                                        break;
                                    default:
                                        mul = Formula.getComPointValue(p.Commodity);
                                        break;
                                }
                            }
                            else
                            {
                                mul = 50;
                            }
                        }

                        if (p.CP == 'F')
                        {
                            // Stock-future delta uses the trade price as a notional. Example: 2
                            // lots sold at 85.5 with a point value of 100 gives 2 × 85.5 × −1 ×
                            // 100 = −17100.
                            if (p.Is個股期貨)
                            {
                                double price = 0;
                                if (double.TryParse(dr["trade_price"].ToString(), out price))
                                {
                                    dr["TDelta"] = 數量 * price * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                                    dr["Delta"] = 數量 * price * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                                }
                            }
                            else
                            {
                                
                                dr["TDelta"] = 數量 * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                                dr["Delta"] = 數量 * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            }
                                
                            dr["TGamma"] = 0;
                            dr["Gamma"] = 0;
                            dr["Vega"] = 0;
                        }
                        else
                        {
                            string FCom = "";
                            if (p.Commodity == "TEO")
                                FCom = "FITE";
                            else if (p.Commodity == "TFO")
                                FCom = "FITF";
                            else if (p.Commodity == "TXO")
                                FCom = "FITX";

                            double iF = 0;
                            if (p.Commodity == "TEO")
                                iF = iTE;
                            else if (p.Commodity == "TFO")
                                iF = iTF;
                            else
                                iF = iTX;

                            string month = p.MaturityYearMonth;

                            double r = 0;

                            double t = 0;
                            string endDate = Formula.getEndDate(p.Commodity, month);
                            if (endDate != null)
                            {
                                t = Formula.CalLeftDay(p.Commodity, month, endDate);
                                t = (t + 0) / 252;
                            }

                            double M, g, d, v, T, imV;
                            M = g = d = v = T = imV = 0;

                            GetGreeks(p.StrikePrice, iF, p.Commodity, FCom, month, r, t, dPrice, p.CP, ref imV, ref g, ref d, ref v, ref T, ref M);

                            dr["TDelta"] = double.IsNaN(d) ? 0 : 數量 * d * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            dr["Delta"] = double.IsNaN(d) ? 0 : d;
                            dr["TGamma"] = double.IsNaN(g) ? 0 : 數量 * g * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            dr["Gamma"] = double.IsNaN(g) ? 0 : g * ((dr["bs"].ToString() == "B") ? 1 : -1);
                            dr["Vega"] = double.IsNaN(v) ? 0 : 數量 * v * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            dr["imv"] = Math.Round(imV, 6) * 100;
                            dr["t"] = t;
                        }

                        if ((dr["bs"].ToString() == "B"))
                        {
                            dr["Profit"] = ((Convert.ToDouble(dr["MarketPrice"]) - Convert.ToDouble(dr["trade_price"])) * Convert.ToInt32(dr["trade_qty"]) * mul);
                        }
                        else
                        {
                            dr["Profit"] = ((Convert.ToDouble(dr["trade_price"]) - Convert.ToDouble(dr["MarketPrice"])) * Convert.ToInt32(dr["trade_qty"]) * mul);
                        }

                        // Each row's figures go into the group for its commodity. Stock futures
                        // that fall outside the listed codes are totalled by side, and any other
                        // commodity is left out of every total.
                        switch (p.Commodity)
                        {
                            case "FITX":
                            case "FIMTX":
                            case "FIMTX1":
                            case "FIMTX2":
                            case "FIMTX4":
                            case "FIMTX5":
                            case "TXO":
                            case "TX1":
                            case "TX2":
                            case "TX4":
                            case "TX5":
                            case "TXU":
                            case "TXV":
                            case "TXX":
                            case "TXY":
                            case "TXZ":
                                sumDeltaTX += Convert.ToDouble(dr["TDelta"]);
                                sumGammaTX += Convert.ToDouble(dr["TGamma"]);
                                sumVegaTX += Convert.ToDouble(dr["Vega"]);
                                sumProfitTX += Convert.ToDouble(dr["Profit"]);
                                break;
                            case "FITE":
                            case "TEO":
                                sumDeltaTE += Convert.ToDouble(dr["TDelta"]);
                                sumGammaTE += Convert.ToDouble(dr["TGamma"]);
                                sumVegaTE += Convert.ToDouble(dr["Vega"]);
                                sumProfitTE += Convert.ToDouble(dr["Profit"]);
                                break;
                            case "FITF":
                            case "TFO":
                                sumDeltaTF += Convert.ToDouble(dr["TDelta"]);
                                sumGammaTF += Convert.ToDouble(dr["TGamma"]);
                                sumVegaTF += Convert.ToDouble(dr["Vega"]);
                                sumProfitTF += Convert.ToDouble(dr["Profit"]);
                                break;
                            default:
                                if (p.Is個股期貨)
                                {
                                    if ((dr["bs"].ToString() == "B"))
                                    {
                                        sumDeltaStockB += Convert.ToDouble(dr["TDelta"]);
                                        sumGammaStockB += Convert.ToDouble(dr["TGamma"]);
                                        sumVegaStockB += Convert.ToDouble(dr["Vega"]);
                                        sumProfitStockB += Convert.ToDouble(dr["Profit"]);
                                    }
                                    else
                                    {
                                        sumDeltaStockS += Convert.ToDouble(dr["TDelta"]);
                                        sumGammaStockS += Convert.ToDouble(dr["TGamma"]);
                                        sumVegaStockS += Convert.ToDouble(dr["Vega"]);
                                        sumProfitStockS += Convert.ToDouble(dr["Profit"]);
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            // Summary labels and values are rewritten on every call, along with a refresh
            // timestamp in the symbol cell.
            sumRowTX["comm_full_name"] = "TX期權";
            sumRowTX["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");
            sumRowTX["TDelta"] = sumDeltaTX;
            sumRowTX["TGamma"] = sumGammaTX;
            sumRowTX["Vega"] = sumVegaTX;
            sumRowTX["Profit"] = sumProfitTX;

            sumRowTE["comm_full_name"] = "TE期權";
            sumRowTE["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");
            sumRowTE["TDelta"] = sumDeltaTE;
            sumRowTE["TGamma"] = sumGammaTE;
            sumRowTE["Vega"] = sumVegaTE;
            sumRowTE["Profit"] = sumProfitTE;

            sumRowTF["comm_full_name"] = "TF期權";
            sumRowTF["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");
            sumRowTF["TDelta"] = sumDeltaTF;
            sumRowTF["TGamma"] = sumGammaTF;
            sumRowTF["Vega"] = sumVegaTF;
            sumRowTF["Profit"] = sumProfitTF;

            sumRowStockB["comm_full_name"] = "個股B";
            sumRowStockB["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");
            sumRowStockB["TDelta"] = sumDeltaStockB;
            sumRowStockB["TGamma"] = sumGammaStockB;
            sumRowStockB["Vega"] = sumVegaStockB;
            sumRowStockB["Profit"] = sumProfitStockB;

            sumRowStockS["comm_full_name"] = "個股S";
            sumRowStockS["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");
            sumRowStockS["TDelta"] = sumDeltaStockS;
            sumRowStockS["TGamma"] = sumGammaStockS;
            sumRowStockS["Vega"] = sumVegaStockS;
            sumRowStockS["Profit"] = sumProfitStockS;
        }

        /// <summary>
        /// The refresh the timer runs. It locates the summary rows by count rather than from the
        /// end, so it matches the layout built in CalculateAvgPrice.
        /// </summary>
        private void UpdateGreeks3()
        {
            DataRow row1stiTX = Global.Ds.Tables[0].Rows.Find(dataiTX);
            DataRow row1stiTE = Global.Ds.Tables[0].Rows.Find(dataiTE);
            DataRow row1stiTF = Global.Ds.Tables[0].Rows.Find(dataiTF);

            double iTX = 0;
            if (row1stiTX != null)
                iTX = Convert.ToDouble(row1stiTX["price"]);

            double iTE = 0;
            if (row1stiTE != null)
                iTE = Convert.ToDouble(row1stiTE["price"]);

            double iTF = 0;
            if (row1stiTF != null)
                iTF = Convert.ToDouble(row1stiTF["price"]);

            Console.WriteLine("期貨位置: TX → " + iTX + ", TE → " + iTE + ", TF → " + iTF);

            double sumDeltaTX = 0;
            double sumGammaTX = 0;
            double sumVegaTX = 0;
            double sumProfitTX = 0;
            double sumDeltaTE = 0;
            double sumGammaTE = 0;
            double sumVegaTE = 0;
            double sumProfitTE = 0;
            double sumDeltaTF = 0;
            double sumGammaTF = 0;
            double sumVegaTF = 0;
            double sumProfitTF = 0;
            Dictionary<string, double> sumDeltaStockId = new Dictionary<string, double>();
            Dictionary<string, double> sumGammaStockId = new Dictionary<string, double>();
            Dictionary<string, double> sumVegaStockId = new Dictionary<string, double>();
            Dictionary<string, double> sumProfitStockId = new Dictionary<string, double>();

            // The three group rows sit directly after the count average rows.
            DataRow sumRowTX = dtAVG.Rows[count];
            DataRow sumRowTE = dtAVG.Rows[count + 1];
            DataRow sumRowTF = dtAVG.Rows[count + 2];

            foreach (DataRow dr in dtAVG.Rows)
            {
                // The average rows come first, so reaching the TX summary row ends the per-row
                // pass.
                if (dr == sumRowTX)
                    break;
                try
                {
                    DataRow QRow = Global.Ds.Tables["Quote"].Rows.Find(dr["symbol"].ToString());
                    double dPrice = 0;
                    if (QRow == null)
                        dPrice = 0;
                    else
                        dPrice = Convert.ToDouble(QRow["Price"]);

                    int 數量 = Convert.ToInt32(dr["trade_qty"]);

                    TMessagePacket p = new TMessagePacket();
                    p.Symbol = dr["symbol"].ToString();
                    dr["CP"] = p.CP;
                    dr["MarketPrice"] = dPrice;

                    double mul = 0;

                    if ((double)dr["MarketPrice"] == 0)
                    {
                        // The DBNull set here is overwritten by the profit step below. With mul
                        // still 0, the stored profit for an unquoted row ends up 0.
                        dr["Profit"] = DBNull.Value;
                    }
                    else
                    {
                        if (p.CP == 'F')
                        {
                            switch (p.Commodity)
                            {
                                case "FIMTX":
                                    mul = 50;
                                    break;
                                case "FITX":
                                    mul = 200;
                                    break;
                                case "FITE":
                                    mul = 4000;
                                    break;
                                case "FIZE":
                                    mul = 500;
                                    break;
                                case "FITF":
                                    mul = 1000;
                                    break;
                                default:
                                    mul = Formula.getComPointValue(p.Commodity);
                                    break;
                            }
                        }
                        else
                        {
                            mul = 50;
                        }
                    }

                    if (p.CP == 'F')
                    {
                        if (p.Is個股期貨)
                        {
                            double price = 0;
                            // If the trade price does not parse, the delta cells keep whatever
                            // they held before. If that is still DBNull, the conversion in the
                            // totals step throws, and the row is logged and left out of every sum.
                            if (double.TryParse(dr["trade_price"].ToString(), out price))
                            {
                                dr["TDelta"] = 數量 * price * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                                dr["Delta"] = 數量 * price * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            }
                        }
                        else
                        {

                            dr["TDelta"] = 數量 * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                            dr["Delta"] = 數量 * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                        }

                        dr["TGamma"] = 0;
                        dr["Gamma"] = 0;
                        dr["Vega"] = 0;
                    }
                    else
                    {
                        string FCom = "";
                        if (p.Commodity == "TEO")
                            FCom = "FITE";
                        else if (p.Commodity == "TFO")
                            FCom = "FITF";
                        else if (p.Commodity == "TXO")
                            FCom = "FITX";

                        double iF = 0;
                        if (p.Commodity == "TEO")
                            iF = iTE;
                        else if (p.Commodity == "TFO")
                            iF = iTF;
                        else
                            iF = iTX;

                        string month = p.MaturityYearMonth;

                        double r = 0;

                        double t = 0;
                        string endDate = Formula.getEndDate(p.Commodity, month);
                        if (endDate != null)
                        {
                            t = Formula.CalLeftDay(p.Commodity, month, endDate);
                            t = (t + 0) / 252;
                        }

                        double M, g, d, v, T, imV;
                        M = g = d = v = T = imV = 0;

                        GetGreeks(p.StrikePrice, iF, p.Commodity, FCom, month, r, t, dPrice, p.CP, ref imV, ref g, ref d, ref v, ref T, ref M);

                        dr["TDelta"] = double.IsNaN(d) ? 0 : 數量 * d * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                        dr["Delta"] = double.IsNaN(d) ? 0 : d;
                        dr["TGamma"] = double.IsNaN(g) ? 0 : 數量 * g * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                        dr["Gamma"] = double.IsNaN(g) ? 0 : g * ((dr["bs"].ToString() == "B") ? 1 : -1);
                        dr["Vega"] = double.IsNaN(v) ? 0 : 數量 * v * ((dr["bs"].ToString() == "B") ? 1 : -1) * mul;
                        dr["imv"] = Math.Round(imV, 6) * 100;
                        dr["t"] = t;
                    }

                    if ((dr["bs"].ToString() == "B"))
                    {
                        dr["Profit"] = ((Convert.ToDouble(dr["MarketPrice"]) - Convert.ToDouble(dr["trade_price"])) * Convert.ToInt32(dr["trade_qty"]) * mul);
                    }
                    else
                    {
                        dr["Profit"] = ((Convert.ToDouble(dr["trade_price"]) - Convert.ToDouble(dr["MarketPrice"])) * Convert.ToInt32(dr["trade_qty"]) * mul);
                    }

                    switch (p.Commodity)
                    {
                        case "FITX":
                        case "FIMTX":
                        case "FIMTX1":
                        case "FIMTX2":
                        case "FIMTX4":
                        case "FIMTX5":
                        case "TXO":
                        case "TX1":
                        case "TX2":
                        case "TX4":
                        case "TX5":
                        case "TXU":
                        case "TXV":
                        case "TXX":
                        case "TXY":
                        case "TXZ":
                            sumDeltaTX += Convert.ToDouble(dr["TDelta"]);
                            sumGammaTX += Convert.ToDouble(dr["TGamma"]);
                            sumVegaTX += Convert.ToDouble(dr["Vega"]);
                            sumProfitTX += Convert.ToDouble(dr["Profit"]);
                            break;
                        case "FITE":
                        case "TEO":
                            sumDeltaTE += Convert.ToDouble(dr["TDelta"]);
                            sumGammaTE += Convert.ToDouble(dr["TGamma"]);
                            sumVegaTE += Convert.ToDouble(dr["Vega"]);
                            sumProfitTE += Convert.ToDouble(dr["Profit"]);
                            break;
                        case "FITF":
                        case "TFO":
                            sumDeltaTF += Convert.ToDouble(dr["TDelta"]);
                            sumGammaTF += Convert.ToDouble(dr["TGamma"]);
                            sumVegaTF += Convert.ToDouble(dr["Vega"]);
                            sumProfitTF += Convert.ToDouble(dr["Profit"]);
                            break;
                        default:
                            // The four dictionaries always get keys together, so a later lookup by
                            // an id either finds all four values or none.
                            if (p.Is個股期貨)
                            {
                                if (sumDeltaStockId.ContainsKey(p.個股期貨代碼))
                                {
                                    sumDeltaStockId[p.個股期貨代碼] += Convert.ToDouble(dr["TDelta"]);
                                    sumGammaStockId[p.個股期貨代碼] += Convert.ToDouble(dr["TGamma"]);
                                    sumVegaStockId[p.個股期貨代碼] += Convert.ToDouble(dr["Vega"]);
                                    sumProfitStockId[p.個股期貨代碼] += Convert.ToDouble(dr["Profit"]);
                                }
                                else
                                {
                                    sumDeltaStockId.Add(p.個股期貨代碼, Convert.ToDouble(dr["TDelta"]));
                                    sumGammaStockId.Add(p.個股期貨代碼, Convert.ToDouble(dr["TGamma"]));
                                    sumVegaStockId.Add(p.個股期貨代碼, Convert.ToDouble(dr["Vega"]));
                                    sumProfitStockId.Add(p.個股期貨代碼, Convert.ToDouble(dr["Profit"]));
                                }
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A failing row is logged and contributes nothing to any total; the remaining
                    // rows are still processed.
                    Logger.TraceLogFlush("[7302AVG][UpdateGreeks3_1]error:" + ex.Message);
                }
            }

            sumRowTX["comm_full_name"] = "TX期權";
            sumRowTX["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");
            sumRowTX["TDelta"] = sumDeltaTX;
            sumRowTX["TGamma"] = sumGammaTX;
            sumRowTX["Vega"] = sumVegaTX;
            sumRowTX["Profit"] = sumProfitTX;

            sumRowTE["comm_full_name"] = "TE期權";
            sumRowTE["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");
            sumRowTE["TDelta"] = sumDeltaTE;
            sumRowTE["TGamma"] = sumGammaTE;
            sumRowTE["Vega"] = sumVegaTE;
            sumRowTE["Profit"] = sumProfitTE;

            sumRowTF["comm_full_name"] = "TF期權";
            sumRowTF["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");
            sumRowTF["TDelta"] = sumDeltaTF;
            sumRowTF["TGamma"] = sumGammaTF;
            sumRowTF["Vega"] = sumVegaTF;
            sumRowTF["Profit"] = sumProfitTF;

            // The stock-id rows start three past count, after the TX, TE and TF group rows,
            // following the order of 個股id_list.
            int j = 3;
            foreach (var dr in 個股id_list)
            {
                try
                {
                    // If every row of an id failed above, its key is missing. The resulting
                    // exception is logged, and that summary row keeps its previous values.
                    dtAVG.Rows[count + j]["comm_full_name"] = dr + " 個股";
                    dtAVG.Rows[count + j]["symbol"] = DateTime.Now.ToString("HH:mm:ss.fff");
                    dtAVG.Rows[count + j]["TDelta"] = sumDeltaStockId[dr];
                    dtAVG.Rows[count + j]["TGamma"] = sumGammaStockId[dr];
                    dtAVG.Rows[count + j]["Vega"] = sumVegaStockId[dr];
                    dtAVG.Rows[count + j]["Profit"] = sumProfitStockId[dr];
                }
                catch (Exception ex)
                {

                    Logger.TraceLogFlush("[7302AVG][UpdateGreeks3_2]error:" + ex.Message);
                }
                j++;
            }
        }

        /// <summary>
        /// Uses X as the strike, s as the underlying price, MP as the option's market price and CP
        /// as 'C' or a put. It returns implied volatility and Greeks through the ref parameters.
        /// All outputs are zeroed first, so a NaN volatility leaves the caller with zeros.
        /// </summary>
        private void GetGreeks(double X, double s, string com, string fcom, string month, double r, double t, double MP, char CP, ref double imv, ref double gamma, ref double delta, ref double vega, ref double theta, ref double tsfs)
        {
            double P_maxOI;
            double C_maxOI;
            double M_maxOI;

            P_maxOI = 0;
            C_maxOI = 0;
            M_maxOI = 0;
            tsfs = 0;

            double tempTSFS = 0;

            gamma = 0;
            delta = 0;
            vega = 0;
            theta = 0;
            imv = 0;

            // For the listed commodity codes, the passed-in underlying price is replaced by a
            // synthetic level derived from that option chain.
            if (com == "TX1" || com == "TX2" || com == "TX4" || com == "TX5" || com == "TXU" || com == "TXV" || com == "TXX" || com == "TXY" || com == "TXZ")
            {
                // Walks the quotes for this commodity and month from the lowest strike upward.
                foreach (DataRowView drv in new DataView(Global.DsOptionQuote.Tables[0], "[Commodity] = '" + com + "' AND [Month] = '" + month + "'", "[StrikePrice] ASC", DataViewRowState.CurrentRows))
                {
                    double Strike;
                    if (double.TryParse(drv["StrikePrice"].ToString(), out Strike))
                    {
                        double C = 0;
                        double P = 0;
                        double.TryParse(drv["C_Price"].ToString(), out C);
                        double.TryParse(drv["P_Price"].ToString(), out P);

                        // A missing call or put price is filled by put-call parity. Example: s =
                        // 17000, strike 17100, P = 150 gives C = 17000 − 17100 + 150 = 50.
                        if (C == 0 && P > 0)
                        {
                            C = s - Strike + P;
                        }
                        else if (C > 0 && P == 0)
                        {
                            P = Strike + C - s;
                        }

                        // Strike + call − put is the synthetic underlying level at this strike.
                        // Continuing the example: 17100 + 50 − 150 = 17000.
                        double M = Strike + C - P;

                        // As the code stands, P_maxOI holds the previous strike's call and C_maxOI
                        // its put. The step fires where the call falls below the put after being
                        // at or above it, and takes the midpoint of the two synthetic levels.
                        // Example: 17020 at one strike and 17030 at the next give 17025.
                        if (P_maxOI >= C_maxOI && P_maxOI != 0 && C_maxOI != 0 && C < P)
                        {
                            tsfs = (tempTSFS + M) / 2;                            
                        }

                        P_maxOI = C;
                        C_maxOI = P;
                        tempTSFS = M;
                    }
                }

                // If no crossing was found, tsfs is still 0 and the underlying passed on is 0.
                s = tsfs;
            }

            double d1, d2, Nd1, Npd1;
            d1 = d2 = Nd1 = Npd1 = 0;

            // The implied volatility is solved from the option's market price by
            // BRIVATIX7410.AAIMV.
            imv = BRIVATIX7410.AAIMV(s, X, r, t, MP, CP);
            // double.Equals, unlike ==, treats NaN as equal to NaN, so this test really skips the
            // Greeks when no volatility was found.
            if (!double.NaN.Equals(imv))
            {
                // These are the Black-Scholes d1 and d2 terms. With r = 0 from the callers, d1
                // reduces to (ln(s/X) + σ²t/2) / (σ√t).
                d1 = (Math.Log(s / X) + (r + imv * imv * 0.5) * t) / (imv * Math.Sqrt(t));
                d2 = d1 - imv * Math.Sqrt(t);
                Npd1 = BRIVATIX7410.FNorm(d1);
                Nd1 = CP == 'C' ? BRIVATIX7410.SNorm(d1) : BRIVATIX7410.SNorm(-d1);

                // Gamma is rounded to 6 places. Put delta is the negative of SNorm(−d1).
                gamma = Math.Round(Npd1 / s / imv / Math.Sqrt(t), 6);
                delta = CP == 'C' ? Nd1 : -Nd1;
                // Vega is divided by 100, giving the change per one percentage point of
                // volatility.
                vega = s * Npd1 * Math.Sqrt(t) / 100;
                // Theta is divided by 252 to express it per day on the same day basis as t.
                theta = CP == 'C' ? (-s * Npd1 * imv / 2 / Math.Sqrt(t) - r * X * BRIVATIX7410.SNorm(d2) / Math.Exp(r * t)) / 252 : (-s * Npd1 * imv / 2 / Math.Sqrt(t) + r * X * BRIVATIX7410.SNorm(-d2) / Math.Exp(r * t)) / 252;
            }
        }

        #region [ Implementation ]

        /// <summary>
        /// Holds the name of the source price column. It is decided once, from the first row that
        /// passes the probe below, then reused for every later row.
        /// </summary>
        string priceFieldName = "";
        /// <summary>
        /// Copies one source fill into dtTemp when it has a nonzero quantity and a price. Its index
        /// is recorded first, so even a rejected row counts as processed.
        /// </summary>
        private void GenerateSelectedRow(DataTable dtTemp, Row row)
        {
            list.Add(row.Index);

            if (priceFieldName == "")
            {
                try
                {
                    // An empty trade_price on the probing row returns without choosing a column,
                    // so the next row probes again.
                    if (row["trade_price"].ToString() == "")
                        return;

                    priceFieldName = "trade_price";
                }
                catch
                {
                    // If the source grid has no trade_price column, the lookup throws and the
                    // column named price is used instead.
                    priceFieldName = "price";
                }
            }
            if (row[priceFieldName] == null)
            {
                return;
            }

            // Quantities whose text is "0" and empty prices are dropped, so they never enter an
            // average.
            if (row["trade_qty"].ToString() != "0" && row[priceFieldName].ToString() != "")
            {
                DataRow drTemp = dtTemp.NewRow();
                drTemp["comm_full_name"] = row["comm_full_name"];
                drTemp["bs"] = row["bs"];
                drTemp["trade_qty"] = row["trade_qty"];
                drTemp["trade_price"] = row[priceFieldName];
                if (is許德盈)
                {
                    // The symbol is copied only in Greeks mode. Otherwise it stays null, and the
                    // distinct step in CalculateAvgPrice groups on name and side alone.
                    drTemp["symbol"] = row["Sym"];
                }
                dtTemp.Rows.Add(drTemp);
            }
        }

        /// <summary>
        /// Holds the raw selected fills; it exists only to feed FillAVG.
        /// </summary>
        DataTable dtSelected;
        /// <summary>
        /// The table bound to fgAVGList and rewritten in place by each timer refresh: count average
        /// rows first, then the summary rows.
        /// </summary>
        DataTable dtAVG;      

        #endregion

        #region fgAVGList

        /// <summary>
        /// Sets each data row's style from its BS cell while the grid paints.
        /// </summary>
        private void fgAVGList_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                if (fgAVGList.DataSource == null)
                    return;

                // Rows with an empty first cell are left unstyled.
                if (fgAVGList[e.Row, 0] == null)
                    return;

                // Header rows keep their fixed style.
                if (e.Row < fgAVGList.Rows.Fixed)
                    return;

                if (fgAVGList[e.Row, "BS"] == null)
                    return;
                if (fgAVGList[e.Row, "BS"].ToString() == "B")
                {
                    // The style is assigned only when it differs, so repeated paints do not keep
                    // resetting it. Rows whose BS is neither B nor S, such as the summary rows,
                    // keep the default style.
                    if (fgAVGList.Rows[e.Row].Style == null || fgAVGList.Rows[e.Row].Style.Name != "Buy")
                    {
                        fgAVGList.Rows[e.Row].Style = fgAVGList.Styles["Buy"];
                    }
                }
                else if (fgAVGList.Rows[e.Row]["BS"].ToString() == "S")
                {
                    if (fgAVGList.Rows[e.Row].Style == null || fgAVGList.Rows[e.Row].Style.Name != "Sell")
                    {
                        fgAVGList.Rows[e.Row].Style = fgAVGList.Styles["Sell"];
                    }
                }
            }
            catch { }
        }

        #endregion fgAVGList

        #region Dispose

        /// <summary>
        /// Disposes the designer container. The Greeks timer is created in Load outside that
        /// container, so it is not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7301AVG));
            this.fgAVGList = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fgAVGList)).BeginInit();
            this.SuspendLayout();
            // 
            // fgAVGList
            // 
            this.fgAVGList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgAVGList.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgAVGList.AutoResize = false;
            this.fgAVGList.BackColor = System.Drawing.SystemColors.Window;
            this.fgAVGList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Fixed3D;
            this.fgAVGList.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.fgAVGList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.fgAVGList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgAVGList.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.fgAVGList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.fgAVGList.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fgAVGList.Location = new System.Drawing.Point(0, 0);
            this.fgAVGList.Name = "fgAVGList";
            this.fgAVGList.Rows.Count = 2;
            this.fgAVGList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.fgAVGList.Size = new System.Drawing.Size(292, 252);
            this.fgAVGList.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("fgAVGList.Styles"));
            this.fgAVGList.TabIndex = 10;
            this.fgAVGList.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.fgAVGList_OwnerDrawCell);
            // 
            // BRIVATIX7301AVG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 252);
            this.Controls.Add(this.fgAVGList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BRIVATIX7301AVG";
            this.Text = "均價明細";
            this.Load += new System.EventHandler(this.BRIVATIX7301AVG_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fgAVGList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
