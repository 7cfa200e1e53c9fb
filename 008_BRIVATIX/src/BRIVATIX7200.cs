/*
 * A Windows Forms window for simple market making. The user picks an account through the
 * group/account selector and a product through a symbol dialog, then sends a two-sided quote order
 * or cancels every order of the selected account. Choosing a product registers its contracts with
 * the push server for level-1 and best bid/ask feeds, and adds this form's handlers to per-symbol
 * delegate dictionaries. Those handlers, together with global order and trade events hooked in
 * Load and unhooked in Closing, write the latest price, best bid, order remainder and trade
 * quantity into four labels. The per-symbol handlers remove themselves the first time they fire
 * after the form is disposed.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using BRIVATIX.Lib;

namespace BRIVATIX
{
    public class BRIVATIX7200 : TBrivatixForm
    {
        // 產品別
        string thisCom = "";

        /// <summary>
        /// Keyed by Price with a default view sorted by price descending, so each row is one price
        /// level and the highest price shows first.
        /// </summary>
        private DataTable DtOwnBidAsk;
        private DataView DvBestOrder;
        private DataView DvOrder;
        private DataView DvOIReport;

        // 最佳5檔 刪除用
        private Dictionary<string, C1.Win.C1FlexGrid.HitTestInfo> hitHistory = new Dictionary<string, C1.Win.C1FlexGrid.HitTestInfo>();
        private Hashtable htChgPriceBatchNo = new Hashtable();

        /// <summary>
        /// Shared with the symbol dialog, which edits it in place. SaveCustomerSetting also stores
        /// the chosen group, account and sales id in it.
        /// </summary>
        public TMessagePacket Packet = new TMessagePacket();

        ucGroupAccount UcGroupAccount;
        private C1.Win.C1FlexGrid.C1FlexGrid dgBidAsk;
        private PictureBox picSetSymbol;

        private Panel panel1;
        private Button button2;
        private Label label2;
        private Label label1;
        private Button button1;

        private Label label3;
        private Label label4;

        private System.ComponentModel.IContainer components;

        public BRIVATIX7200()
        {
            InitializeComponent();

            int w = 0;
            int h = 0;
            // Copies the size of the first window of this same class owned by the main form, so a
            // new window opens at the size of one already open.
            foreach (Form item in Global.frmMain.OwnedForms)
            {
                if (item.GetType().Name == this.GetType().Name)
                {
                    w = item.Width;
                    h = item.Height;
                    break;
                }
            }

            // Falls back to the saved form records. Any record whose FormName starts with
            // BRIVATIX7200 matches, and the first one wins.
            if (w == 0 || h == 0)
            {
                DataRow[] dr = Global.FLastFormShowDataTable.Select("FormName like 'BRIVATIX7200%'");
                if (dr.Length != 0)
                {
                    w = (int)dr[0]["WSize"];
                    h = (int)dr[0]["HSize"];
                }
            }

            // Applies the size only when both values are positive; otherwise the designer's
            // default size stays.
            if (w > 0 && h > 0)
            {
                this.Width = w;
                this.Height = h;
            }

            if (Global.DsGroupKey.Tables[0].Rows.Count > 0)
            {
                UcGroupAccount.GroupNotSelectAll(); // 群組類別 取消全部選項
            }

            // 建立自算BidAsk Table
            DtOwnBidAsk = new DataTable("OwnBidAsk");
            DtOwnBidAsk.Columns.Add("Bid", typeof(ushort));             //第一個委買價錢檔的委託數量
            DtOwnBidAsk.Columns.Add("BidStopLimit", typeof(ushort));    //第一個委買價錢檔的國內T盤委託數量
            DtOwnBidAsk.Columns.Add("BidStop", typeof(ushort));         //第一個委買價錢檔的國內盤後委託數量
            DtOwnBidAsk.Columns.Add("OwnBid", typeof(ushort));          //第一個委買價錢檔的LP委託數量
            DtOwnBidAsk.Columns.Add("BidSz", typeof(ushort));           //第一個委買價錢檔的委託數量-成交數量(也就是剩餘數量)
            DtOwnBidAsk.Columns.Add("BidPartialSz", typeof(ushort));    //第一個委買價錢檔的X交所目前揭示成交數量

            DtOwnBidAsk.Columns.Add("PriceMark", typeof(ushort));       //X換價格註記
            DtOwnBidAsk.Columns.Add("Price", Type.GetType("System.Double")); //第一個委買/委賣價錢

            DtOwnBidAsk.Columns.Add("AskPartialSz", typeof(ushort));    //第一個委賣價錢檔的X交所目前揭示成交數量
            DtOwnBidAsk.Columns.Add("AskSz", typeof(ushort));           //第一個委賣價錢檔的委託數量-成交數量(也就是剩餘數量)
            DtOwnBidAsk.Columns.Add("OwnAsk", typeof(ushort));          //第一個委賣價錢檔的LP委託數量
            DtOwnBidAsk.Columns.Add("AskStop", typeof(ushort));         //第一個委賣價錢檔的國內盤後委託數量
            DtOwnBidAsk.Columns.Add("AskStopLimit", typeof(ushort));    //第一個委賣價錢檔的國內T盤委託數量
            DtOwnBidAsk.Columns.Add("Ask", typeof(ushort));             //第一個委賣價錢檔的委託數量
            // Price is the primary key, so adding a second row with exactly the same double price
            // throws a constraint exception instead of creating a duplicate level.
            DtOwnBidAsk.PrimaryKey = new DataColumn[] { DtOwnBidAsk.Columns["Price"] };
            DtOwnBidAsk.DefaultView.Sort = "Price desc";
        }

        #region Dispose(bool disposing)
        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }            
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Designer layout: a top panel holds the selector, the symbol picker, the order and
        /// cancel-all buttons and four status labels, and the grid fills the rest of the window.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7200));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.picSetSymbol = new System.Windows.Forms.PictureBox();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.dgBidAsk = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.picSetSymbol);
            this.panel1.Controls.Add(this.UcGroupAccount);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.ForeColor = System.Drawing.Color.DarkViolet;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(767, 122);
            this.panel1.TabIndex = 32;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(238, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 12);
            this.label3.TabIndex = 46;
            this.label3.Text = "報價L1";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(451, 70);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 45;
            this.button2.Text = "全刪";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(123, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 43;
            this.label2.Text = "成交";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(38, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 42;
            this.label1.Text = "委託";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(352, 70);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 41;
            this.button1.Text = "下單";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // picSetSymbol
            // 
            this.picSetSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSetSymbol.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picSetSymbol.BackgroundImage")));
            this.picSetSymbol.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picSetSymbol.Location = new System.Drawing.Point(711, 4);
            this.picSetSymbol.Name = "picSetSymbol";
            this.picSetSymbol.Size = new System.Drawing.Size(44, 20);
            this.picSetSymbol.TabIndex = 40;
            this.picSetSymbol.TabStop = false;
            this.picSetSymbol.Click += new System.EventHandler(this.picSetSymbol_Click);
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.Color.Transparent;
            this.UcGroupAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UcGroupAccount.Location = new System.Drawing.Point(12, 12);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(296, 24);
            this.UcGroupAccount.TabIndex = 1;
            // 
            // dgBidAsk
            // 
            this.dgBidAsk.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgBidAsk.AllowEditing = false;
            this.dgBidAsk.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.dgBidAsk.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.dgBidAsk.AutoResize = false;
            this.dgBidAsk.BackColor = System.Drawing.SystemColors.Window;
            this.dgBidAsk.ColumnInfo = "5,0,0,0,0,90,Columns:0{TextAlignFixed:CenterBottom;}\t1{TextAlignFixed:CenterBotto" +
                "m;}\t2{TextAlignFixed:CenterBottom;}\t3{TextAlignFixed:CenterBottom;}\t4{TextAlign" +
                "Fixed:CenterBottom;}\t";
            this.dgBidAsk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgBidAsk.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Manual;
            this.dgBidAsk.ExtendLastCol = true;
            this.dgBidAsk.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgBidAsk.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgBidAsk.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dgBidAsk.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.dgBidAsk.Location = new System.Drawing.Point(0, 122);
            this.dgBidAsk.Name = "dgBidAsk";
            this.dgBidAsk.Rows.Count = 2;
            this.dgBidAsk.Rows.Frozen = 1;
            this.dgBidAsk.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgBidAsk.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.dgBidAsk.ShowSort = false;
            this.dgBidAsk.Size = new System.Drawing.Size(767, 270);
            this.dgBidAsk.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("dgBidAsk.Styles"));
            this.dgBidAsk.TabIndex = 0;
            this.dgBidAsk.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(238, 97);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 12);
            this.label4.TabIndex = 47;
            this.label4.Text = "報價L2";
            // 
            // BRIVATIX7200
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(767, 392);
            this.Controls.Add(this.dgBidAsk);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.MaximizeBox = false;
            this.Name = "BRIVATIX7200";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "[BRIVATIX7200]-簡易造市";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.BRIVATIX7200_Closing);
            this.Load += new System.EventHandler(this.BRIVATIX7200_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region BRIVATIX7200_Load(object sender, EventArgs e)
        private void BRIVATIX7200_Load(object sender, EventArgs e)
        {
            // The filter "1=2" matches no row, so each view starts empty until a real filter is
            // assigned.
            DvBestOrder = new DataView(Global.DsBestOrder.Tables["BestOrder"], "1=2", "TickNo asc", DataViewRowState.CurrentRows);
            DvOrder = new DataView(Global.OrderTable, "1=2", "Price asc", DataViewRowState.CurrentRows);
            DvOIReport = new DataView(Global.OIReport, "1=2", "", DataViewRowState.CurrentRows);

            UcGroupAccount.AccountColumnName = "acno";
            UcGroupAccount.SalesIdColumnName = "sales_id";
            // The selector calls back into this form when the account changes. The commit handler
            // is then invoked once with null arguments so the selector sets up its initial account
            // state.
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = combo_Actno_SelectedIndexChanged;
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            // These are static events, so they must stay paired with the removals in Closing.
            // Otherwise the publishers keep calling into a closed form.
            ThreadCallBack.GotOrder_7205 += Order_ItemChanged;
            OIReport.GotTrade_7205 += Trade_ItemChanged;
        }
        #endregion

        /// <summary>
        /// Builds a view of the commodity rows whose commodity starts with Com and whose CP is not
        /// 'Y'. It then registers every matching contract for level-1 and best bid/ask updates,
        /// grouped by market connection id. An empty view registers nothing and is still returned.
        /// </summary>
        public DataView RegistrySymbol(string Com)
        {
            // 重設下市商品選擇權註冊
            DataView dv = new DataView(Global.DsCommodity.Tables[0], "[commodity] LIKE '" + Com + "%' and CP <> 'Y' ", "", DataViewRowState.CurrentRows);

            // 註冊symbol 0:measageno group
            Dictionary<int, YesClntSym[]> dictClntSym = new Dictionary<int, YesClntSym[]>();
            string[] symArray = null;
            int sym_Type = 1;
            int sym_EX = 10;
            if (dv.Count > 0)
            {
                symArray = new string[dv.Count];
                for (int i = 0; i < dv.Count; i++)
                {
                    // A type-1 commodity uses connection 10, and other types ask
                    // lib.CheckMarketConnId with 12 as its second argument. If the table has no
                    // commodity_type column, every row is treated as type 1 on connection 10.
                    if (dv.Table.Columns.IndexOf("commodity_type") > -1)
                    {
                        sym_Type = lib.ConvertSafe<int>(dv[i]["commodity_type"]);
                        if (sym_Type == 1)
                            sym_EX = 10;
                        else
                            sym_EX = lib.CheckMarketConnId(dv[i]["commodx"].ToString(), 12);
                    }
                    else
                    {
                        sym_Type = 1;
                        sym_EX = 10;
                    }

                    symArray[i] = dv[i]["commodx"].ToString();

                    // Grows the array for that connection by one per symbol. For example, two
                    // type-1 rows and one other row give {10: [a, b], id: [c]}, which leads to two
                    // RegSymL1 and RegSymBest call pairs.
                    if (dictClntSym.ContainsKey(sym_EX))
                    {
                        YesClntSym[] tmp = dictClntSym[sym_EX];
                        Array.Resize<YesClntSym>(ref tmp, tmp.Length + 1);
                        tmp[tmp.Length - 1] = new YesClntSym(sym_Type, dv[i]["commodx"].ToString());
                        dictClntSym[sym_EX] = tmp;
                    }
                    else
                    {
                        YesClntSym[] yesClntSymArray = new YesClntSym[1];
                        yesClntSymArray[0] = new YesClntSym(sym_Type, dv[i]["commodx"].ToString());
                        dictClntSym.Add(sym_EX, yesClntSymArray);
                    }
                }

                foreach (KeyValuePair<int, YesClntSym[]> item in dictClntSym)
                {
                    Global.clsPushServer.RegSymL1(item.Key, item.Value);
                    Global.clsPushServer.RegSymBest(item.Key, item.Value);
                }
            }

            return dv;
        }

        #region SetSymbol(TMessagePacket inputPacket)
        /// <summary>
        /// Registers the product's contracts, then makes sure each contract's quote and best
        /// bid/ask delegate contains this form's handler exactly once.
        /// </summary>
        internal void SetSymbol(TMessagePacket inputPacket)
        {
            string symbol = inputPacket.Commodity;
            DataView dv = RegistrySymbol(symbol);  // 註冊遠通報商品

            for (int i = 0; i < dv.Count; i++)
            {
                symbol = dv[i]["commodx"].ToString();

                // 報價回報 若尚未註冊則加入
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(symbol))
                {
                    bool is_exist = false;
                    // A key can hold null once all handlers are removed. In that case is_exist
                    // stays false, and Delegate.Combine with null simply returns the new handler.
                    if (ThreadCallBack.dictGotQuote_7205[symbol] != null)
                    {
                        {
                            foreach (Delegate evnt in ThreadCallBack.dictGotQuote_7205[symbol].GetInvocationList())
                            {
                                // Delegate equality compares the target object and the method. A
                                // fresh delegate therefore matches one this same form added
                                // earlier but not another window's handler, so several windows can
                                // subscribe to one symbol.
                                if (evnt.Equals(new Global.EventHandlerArg1(Quote_ItemChanged)))
                                {
                                    is_exist = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!is_exist)
                    {
                        ThreadCallBack.dictGotQuote_7205[symbol] = (Global.EventHandlerArg1)
                            Delegate.Combine(ThreadCallBack.dictGotQuote_7205[symbol], new Global.EventHandlerArg1(Quote_ItemChanged));
                    }
                }
                else
                {
                    ThreadCallBack.dictGotQuote_7205.Add(symbol, new Global.EventHandlerArg1(Quote_ItemChanged));
                }


                // 最佳五檔回報 若尚未註冊則加入
                if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey(symbol))
                {
                    bool is_exist = false;
                    if (ThreadCallBack.dictGotBestBidAsk_7205[symbol] != null)
                    {
                        {
                            foreach (Delegate evnt in ThreadCallBack.dictGotBestBidAsk_7205[symbol].GetInvocationList())
                            {
                                if (evnt.Equals(new Global.EventHandlerArg1(BestBidAsk_ItemChanged)))
                                {
                                    is_exist = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!is_exist)
                    {
                        ThreadCallBack.dictGotBestBidAsk_7205[symbol] = (Global.EventHandlerArg1)
                            Delegate.Combine(ThreadCallBack.dictGotBestBidAsk_7205[symbol], new Global.EventHandlerArg1(BestBidAsk_ItemChanged));
                    }
                }
                else
                {
                    ThreadCallBack.dictGotBestBidAsk_7205.Add(symbol, new Global.EventHandlerArg1(BestBidAsk_ItemChanged));
                }
            }
        }
        #endregion

        #region picSetSymbol_Click(object sender, EventArgs e)
        private void picSetSymbol_Click(object sender, EventArgs e)
        {
            // The dialog edits Packet directly. An empty Symbol afterwards means the user
            // cancelled, and SetSymbol then uses Packet.Commodity as the prefix for contract
            // lookup.
            BRIVATIX_Symbol ys = new BRIVATIX_Symbol(Packet);
            ys.ShowDialog();

            if (Packet.Symbol == "") return;  // 取消不做設定

            SetSymbol(Packet);
        }
        #endregion

        #region BRIVATIX7200_Closing(object sender, CancelEventArgs e)
        private void BRIVATIX7200_Closing(object sender, CancelEventArgs e)
        {
            ThreadCallBack.GotOrder_7205 -= Order_ItemChanged;
            OIReport.GotTrade_7205 -= Trade_ItemChanged;
        }
        #endregion
        
        private void Quote_ItemChanged(object objItem)
        {
            try
            {
                // The quote feed passes a YesClntSymL1. The handler looks up its symbol in the
                // Quote table.
                YesClntSymL1 Quote = (YesClntSymL1)objItem;

                // A disposed form unhooks itself from that symbol's delegate, so later updates
                // stop reaching it.
                if (this.IsDisposed)
                {
                    if (ThreadCallBack.dictGotQuote_7205.ContainsKey(Quote.Sym.Sym))
                    {
                        ThreadCallBack.dictGotQuote_7205[Quote.Sym.Sym] = (Global.EventHandlerArg1)
                            Delegate.Remove(ThreadCallBack.dictGotQuote_7205[Quote.Sym.Sym], new Global.EventHandlerArg1(Quote_ItemChanged));
                    }
                    return;
                }

                // Find uses the Quote table's primary key. A symbol that is not in the table gives
                // null, and the resulting exception is caught and written to the log.
                DataRow newRow = Global.Ds.Tables["Quote"].Rows.Find(Quote.Sym.Sym);

                label3.Text = newRow["Symbol"].ToString() + " " + newRow["Price"].ToString();

            }
            catch (Exception exc)
            {
                Global.swLog.WriteLine("BRIVATIX7200 Quote_ItemChanged: " + exc.Message + exc.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        private void BestBidAsk_ItemChanged(object iptSymbol)
        {
            try
            {
                // Here the argument is the symbol string itself, and the same self-removal as
                // Quote_ItemChanged applies once the form is disposed.
                if (this.IsDisposed)
                {
                    if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey((string)iptSymbol))
                    {
                        ThreadCallBack.dictGotBestBidAsk_7205[(string)iptSymbol] = (Global.EventHandlerArg1)
                            Delegate.Remove(ThreadCallBack.dictGotBestBidAsk_7205[(string)iptSymbol], new Global.EventHandlerArg1(BestBidAsk_ItemChanged));
                    }
                    return;
                }

                // Reads the quote field named 買1 for that symbol as a double and shows it.
                label4.Text = lib.GetQuotePrice<double>("買1", (string)iptSymbol).ToString();
            }
            catch (Exception exc)
            {
                Global.swLog.WriteLine("BRIVATIX7200 BestBidAsk_ItemChanged: " + exc.Message + exc.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any account change, or a null order callback, saves the selector state into
                // Packet and the form name.
                SaveCustomerSetting();
            }
            catch (Exception exc)
            {
                Global.swLog.WriteLine("BRIVATIX7200 combo_Actno_SelectedIndexChanged: " + exc.Message + exc.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// 委託回覆
        /// </summary>
        /// <param name="iptDataRow">委託回覆DataRow</param>
        private void Order_ItemChanged(object iptDataRow)
        {
            try
            {
                // A null row re-runs the account-change path, which saves the current settings.
                if (iptDataRow == null)
                {
                    combo_Actno_SelectedIndexChanged(null, null);
                    return;
                }
                DataRow dr = iptDataRow as DataRow;

                // Remaining lots are orig_qty minus change_qty minus trade_qty. For example, 10 -
                // 3 - 2 shows "sym 5". The fields are unboxed as short, so the columns must hold
                // Int16 values or the cast throws.
                label1.Text = dr["Sym"].ToString() + " " + ((short)dr["orig_qty"] - (short)dr["change_qty"] - (short)dr["trade_qty"]).ToString();
            }
            catch (Exception exc)
            {
                Global.swLog.WriteLine("BRIVATIX7200 Order_ItemChanged: " + exc.Message + exc.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        // 成交回報 顯示成交口數
        private void Trade_ItemChanged(DataRow DrTrade)
        {
            // label2 shows the quantity of the latest trade report only, replacing the previous
            // value rather than adding to it.
            string Sym = DrTrade["Sym"].ToString();     // Symbol
            string acno = DrTrade["acno"].ToString();     // 帳號
            string sales_id = DrTrade["sales_id"].ToString();     // 營業員
            string order_no = DrTrade["order_no"].ToString();     // 委託書號
            string bs = DrTrade["bs"].ToString().ToUpper();  // B / S
            short qty = (short)DrTrade["trade_qty"];  // 成交口數
            label2.Text = qty.ToString();
           
        }    
        // 下委託單
        void NewOrder(string symbol, Order.YOrder.SideEnum iptSide, string iprPrice,string iprPrice2, ushort BaseQty, string comOpenClose)
        {
            // Setting Symbol lets TMessagePacket split it into commodity, maturity, strike and CP,
            // which are then copied into the order.
            TMessagePacket tempPacket = new TMessagePacket
            {
                Symbol = symbol
            };
            string com = tempPacket.Commodity;
            string yyyymm = tempPacket.MaturityYearMonth;
            string price = tempPacket.StrikePrice.ToString();
            char cp = tempPacket.CP;

            if (UcGroupAccount.combo_Actno.SelectedIndex == -1)
            {
                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // 修正使用者由群組選項換成全部後，不更新Actno清單，於接單前範圍該參數
            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                UcGroupAccount.combo_Group_SelectionChangeCommitted(UcGroupAccount.combo_Group, EventArgs.Empty);
            }

            Order.YOrder newPacket = new Order.YOrder();
            newPacket.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
            // This kind only decides which quote kind is chosen further down: CP 'F' becomes
            // futures quote, anything else becomes option quote.
            if (cp == 'F')
                newPacket.TradeKind = Order.YOrder.TradeKindEnum.期貨;
            else
                newPacket.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
            newPacket.Symbol = symbol;
            newPacket.StrikePrice = price;
            newPacket.CP = cp;
            newPacket.Side = iptSide;
            newPacket.Price = iprPrice;
            newPacket.IsForeign = false;
            newPacket.Commodity = com;
            newPacket.MaturityYearMonth = yyyymm;
            // The second leg always takes the opposite side at Price2. With button1, the order
            // buys at 247 and sells at 257.
            if (newPacket.Side == Order.YOrder.SideEnum.買)
            {
                newPacket.Side2 = Order.YOrder.SideEnum.賣;
                newPacket.Price2 = iprPrice2;
            }
            else
            {
                newPacket.Side2 = Order.YOrder.SideEnum.買;
                newPacket.Price2 = iprPrice2;
            }
            // OrdQty2 stays at BaseQty for every account, while OrdQty below is scaled by each
            // account's order_multiple.
            newPacket.OrdQty2 = BaseQty;
            if (newPacket.TradeKind == Order.YOrder.TradeKindEnum.期貨)
                newPacket.TradeKind = Order.YOrder.TradeKindEnum.期貨報價;
            else
                newPacket.TradeKind = Order.YOrder.TradeKindEnum.選擇權報價;
            newPacket.TmInForce = Order.YOrder.TmInForceEnum.QUO;

            // Both legs share one contract, so the leg-one contract fields are copied to leg two.
            newPacket.CP2 = newPacket.CP;  //給造市模式用
            newPacket.Symbol2 = newPacket.Symbol;
            newPacket.MaturityYearMonth2 = newPacket.MaturityYearMonth;
            newPacket.StrikePrice2 = newPacket.StrikePrice;
            newPacket.Limit2 = newPacket.Limit;

            // The codes 0 to 3 map to new, close, day-trade and auto open/close. Any other code
            // shows a prompt and sends nothing.
            switch (comOpenClose)
            {
                case "0":
                    newPacket.OrderKind = Order.YOrder.OrderKindEnum.新倉;
                    break;
                case "1":
                    newPacket.OrderKind = Order.YOrder.OrderKindEnum.平倉;
                    break;
                case "2":
                    newPacket.OrderKind = Order.YOrder.OrderKindEnum.當沖;
                    break;
                case "3":
                    newPacket.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    break;
                default:
                    MessageBox.Show("請選擇 新平倉,當沖,自動 !!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
            }
            //國外當沖(不平倉) 改為 自動新平倉
            if (!Global.國內可當沖 && newPacket.OrderKind == Order.YOrder.OrderKindEnum.當沖)
                newPacket.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;

            // The confirm text omits the order kind for auto open/close. Cancelling the dialog
            // returns before the DB timer is touched.
            if (Global.PersonalSetting.ConfirmOrder)
            {
                ChangeConfirm conf = new ChangeConfirm("新", lib.chg_option(newPacket.Symbol) + "\n" +
                    newPacket.Price + "\n" +
                    BaseQty.ToString() + " 口" +
                    (newPacket.OrderKind == Order.YOrder.OrderKindEnum.自動新平倉 ? "\n" : "\n" + newPacket.OrderKind.ToString())
                //自動新平倉：表示自己選是用新平倉 時 不顯示自倉時只顯示口數 且Mail內容為自倉 只是判斷自然人該筆委託書專用
                               , newPacket.Side == Order.YOrder.SideEnum.買 ? "B" : newPacket.Side == Order.YOrder.SideEnum.賣 ? "S" : "", this);
                if (conf.ShowDialog(this) != DialogResult.OK)
                {
                    Logger.TraceLog(this.Name + " 使用下單確認框:Cancel");
                    return;
                }
                else
                {
                    Logger.TraceLog(this.Name + " 使用下單確認框:OK");
                }
            }

            // 下單前先暫停DBCommand執行
            if (Global.IsUpdateDBEachTime && Global.timerUpdateDB.Enabled)
                Global.timerUpdateDB.Stop();
            // 修正無子帳號時，下單ACNO為空，吃錯誤
            if (UcGroupAccount.combo_Actno.SelectedValue.ToString() == "")
            {
                // Index 0 is the "all" entry, so a count of 1 means the group has no real
                // accounts. The loop below starts at 1 for the same reason.
                if (UcGroupAccount.combo_Actno.Items.Count == 1)
                {
                    MessageBox.Show("此群組無設定帳號!!", "群組帳號", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (Global.IsUpdateDBEachTime)
                        Global.timerUpdateDB.Start();
                    return;
                }

                for (int i = 1; i <= (UcGroupAccount.combo_Actno.Items.Count - 1); i++)
                {
                    DataRowView drv = (DataRowView)UcGroupAccount.combo_Actno.Items[i];
                    // Example: BaseQty 20 with multiple 3 gives OrdQty 60. The product is cast to
                    // ushort, so a result above 65535 wraps.
                    newPacket.OrdQty = (ushort)(BaseQty * Convert.ToUInt16(drv["order_multiple"]));
                    newPacket.Account = drv["account"].ToString();
                    newPacket.SalesID = drv["sales_id"].ToString();
                    // The same packet object is reused for each account with a new ClOrdID. Each
                    // order is recorded first, and one with quantity 0 is recorded but not sent.
                    newPacket.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    BRIVATIXOrderLib.OrderNewRecord(ref newPacket); // 把委託寫入預設台                    
                    if (newPacket.OrdQty > 0)
                    {
                        newPacket.SendOrder();
                    }
                }
            }
            else
            {
                newPacket.OrdQty = BaseQty;
                newPacket.Account = UcGroupAccount.combo_Actno.SelectedValue.ToString();
                newPacket.SalesID = ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
                newPacket.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                BRIVATIXOrderLib.OrderNewRecord(ref newPacket); // 把委託寫入預設台
                newPacket.SendOrder();
            }

            // The network id is written once, after every order in this call has been sent.
            BRIVATIXOrderLib.WriteNetworkId();  // 下委託單後同步更新serial_no.ini

            // 下單後恢復執行DBCommand執行
            if (Global.IsUpdateDBEachTime)
                Global.timerUpdateDB.Start();
            newPacket = null;
        }
        // 刪除帳號所有委託
        void DelOrder()
        {
            // 刪除契約，對Scon下單 OrderTable由回報回來再作修改
            if (UcGroupAccount.combo_Actno.SelectedIndex == -1)
            {
                // Nothing is cancelled until an account is selected.
                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            CancelAll ca = new CancelAll();

            // Builds the cancel filter from the selected account value and the sales_id of the
            // selected item.
            ca.DoCancelAll("acno='" + UcGroupAccount.combo_Actno.SelectedValue.ToString()
                + "' AND sales_id='" + ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString()
                + "' ", 0);
        }

        public void SaveCustomerSetting()
        {
            // Skipped while thisCom is empty, so the form name keeps its designer value.
            if (thisCom != "")
            {
                // The casts yield null when nothing is selected, and concatenation then writes an
                // empty segment into the name.
                Packet.Group = (string)UcGroupAccount.combo_Group.SelectedValue;
                Packet.Account = (string)UcGroupAccount.combo_Actno.SelectedValue;
                Packet.Sales = UcGroupAccount.SalesID;
                // The form name carries the settings, joined by '|', and stays prefixed with
                // "BRIVATIX7200", which is what the LIKE lookup on saved sizes matches.
                this.Name = "BRIVATIX7200|" + thisCom + "|" + Packet.MiniTradeQuantity + "|" + Packet.Group + "|" + Packet.Account + "|" + Packet.Sales;
            }
        }
        
        //買
        private void button1_Click(object sender, EventArgs e)
        {
            // Fixed test quote: buy at 247 and sell at 257 for 20 lots, with code "3" for auto
            // open/close.
            NewOrder("TXO09000G5", Order.YOrder.SideEnum.買, "247" , "257", 20, "3");
        }
        //全刪
        private void button2_Click(object sender, EventArgs e)
        {
            // Cancels every order matching the selected account and its sales id.
            DelOrder();
        }
    }
}
