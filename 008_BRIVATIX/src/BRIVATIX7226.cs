/*
 * Sets up a two-leg order pair, legs A and B, and passes the user's choices and live quotes into
 * one DeltaNeutralOrder that sends, changes and counts the orders. Clicking a leg's picture box
 * opens a symbol dialog, subscribes that symbol to quote callbacks and copies its contract fields
 * into the leg's order. Quote callbacks then refresh Op or Fp and redraw the delta result and the
 * lot ratio. Order, failed-order and open-interest callbacks are registered in Load, forwarded to
 * DeltaNeutral, and removed in FormClosing. btnRun switches automatic ordering on or off; warnings
 * stop it by clicking btnRun from code.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BRIVATIX.Lib;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// 功能描述 ：投組作業 
    /// </summary>
    public class BRIVATIX7226 : TBrivatixForm
    {

        /// <summary>
        /// Cached "Quote" table row for leg A. It is cleared whenever leg A is picked again, so the
        /// next quote looks up the row of the new symbol.
        /// </summary>
        private DataRow rowQuoteOp;

        /// <summary>
        /// Cached "Quote" table row for leg B, cleared the same way when leg B is picked again.
        /// </summary>
        private DataRow rowQuoteFp;
        /// <summary>
        /// 必須的設計工具變數
        /// </summary>
        private System.ComponentModel.IContainer components;

        private GroupBox GroupSymbo;
        private Label lalFp;
        private PictureBox pictureSymbo2;

        /// <summary>
        /// The symbol dialog writes leg A's selection into Packet1; Packet2 plays the same role for
        /// leg B.
        /// </summary>
        private TMessagePacket Packet1 = new TMessagePacket();

        private TMessagePacket Packet2 = new TMessagePacket();
        private TextBox txtSymbol2;
        private Label label1;
        private Label lalOp;
        private PictureBox pictureSymbo1;
        private TextBox txtSymbol1;
        private Label labelSymbo;

        private GroupBox groupAccount;
        private ucGroupAccount UcGroupAccount;
        private GroupBox groupBox_BS;
        private RadioButton rad_Sell;
        private RadioButton rad_Buy;
        private Label label4;
        private Label label2;
        private Label label3;
        private TextBox txtQty;
        private Label labelQty;
        private Label label8;
        private Label label7;
        private Label label6;
        private Button btnRun;
        private ComboBox cbxOpBidOffer;
        private ComboBox cbxFpBidOffer;
        private Label lalLotRate;
        private Label lalTotalOI;
        private Button btnDelta;
        private TextBox ibxDelta;
        private TextBox ibxFp1;
        private TextBox ibxOp1;
        private Button btnOrderA;
        private Button btnOrderB;
        private Label label10;
        private Button button1;

        /// <summary>
        /// Shared state for the pair: both legs' orders, prices, delta, lot count, fill counters
        /// and run flags. Every handler below reads or writes it.
        /// </summary>
        private DeltaNeutralOrder DeltaNeutral = new DeltaNeutralOrder();

        public BRIVATIX7226()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
            // GroupNotSelectAll is called only when the first table of Global.DsGroupKey has at
            // least one row.
            if (Global.DsGroupKey.Tables[0].Rows.Count > 0)
            {
                UcGroupAccount.GroupNotSelectAll();
            }
        }

        /// <summary>
        /// Fills Packet1 through the dialog and copies symbol, commodity, maturity, strike and CP
        /// into OrderA. A CP of 'F' makes the leg a futures order; any other CP makes it a single
        /// option. The first price comes from the "成交價" quote, and later prices come from
        /// Quote_ItemChanged.
        /// </summary>
        private void pictureSymbo1_Click(object sender, EventArgs e)
        {
            GetSymbol(Packet1);

            rowQuoteOp = null;

            DeltaNeutral.SymbolA = Packet1.Symbol;

            DeltaNeutral.OrderA.Symbol = Packet1.Symbol;
            DeltaNeutral.OrderA.Commodity = Packet1.Commodity;
            DeltaNeutral.OrderA.MaturityYearMonth = Packet1.MaturityYearMonth;
            DeltaNeutral.OrderA.StrikePrice = Packet1.StrikePrice.ToString();
            DeltaNeutral.OrderA.CP = Packet1.CP;

            if (DeltaNeutral.OrderA.CP != 'F')
            {
                DeltaNeutral.OrderA.TradeKind = YOrder.TradeKindEnum.單式選擇權;
            }
            else
            {
                DeltaNeutral.OrderA.TradeKind = YOrder.TradeKindEnum.期貨;
            }

            txtSymbol1.Text = Packet1.Symbol;
            DeltaNeutral.Op = lib.GetQuotePrice<double>("成交價", DeltaNeutral.OrderA.Symbol);
            lalOp.Text = DeltaNeutral.Op.ToString();
        }

        /// <summary>
        /// Mirror of pictureSymbo1_Click for leg B: it writes OrderB, SymbolB and Fp, and resets
        /// the leg B row cache.
        /// </summary>
        private void pictureSymbo2_Click(object sender, EventArgs e)
        {
            GetSymbol(Packet2);

            rowQuoteFp = null;

            DeltaNeutral.SymbolB = Packet2.Symbol;

            DeltaNeutral.OrderB.Symbol = Packet2.Symbol;
            DeltaNeutral.OrderB.Commodity = Packet2.Commodity;
            DeltaNeutral.OrderB.MaturityYearMonth = Packet2.MaturityYearMonth;
            DeltaNeutral.OrderB.StrikePrice = Packet2.StrikePrice.ToString();
            DeltaNeutral.OrderB.CP = Packet2.CP;

            if (DeltaNeutral.OrderB.CP != 'F')
            {
                DeltaNeutral.OrderB.TradeKind = YOrder.TradeKindEnum.單式選擇權;
            }
            else
            {
                DeltaNeutral.OrderB.TradeKind = YOrder.TradeKindEnum.期貨;
            }

            txtSymbol2.Text = Packet2.Symbol;
            DeltaNeutral.Fp = lib.GetQuotePrice<double>("成交價", DeltaNeutral.OrderB.Symbol);
            lalFp.Text = DeltaNeutral.Fp.ToString();
        }

        /// <summary>
        /// Shows the symbol dialog modally; the dialog writes its result into the given packet. An
        /// empty symbol means nothing is subscribed. Otherwise the symbol is registered with the
        /// push server as a one-element array, and its quote and best bid/ask callbacks are routed
        /// to this form.
        /// </summary>
        private void GetSymbol(TMessagePacket Packet)
        {
            BRIVATIX_Symbol frm = new BRIVATIX_Symbol(Packet);
            frm.IsShowForeignCommodity = false;
            frm.ShowDialog();

            if (Packet.Symbol == "")
            {
                return;
            }

            YesClntSym[] array = new YesClntSym[1];
            array[0] = new YesClntSym(1, Packet.Symbol);

            Global.clsPushServer.RegSymL1(10, array); //報價重定與取消
            ThreadCallBack.DelegateQuote(Packet.Symbol, new Global.EventHandlerArg1(this.Quote_ItemChanged));
            ThreadCallBack.DelegateBidAsk(Packet.Symbol, new Global.EventHandlerArg1(this.BestBidAsk_ItemChanged));
        }

        /// <summary>
        /// Registers the three shared callbacks before the account control is wired; FormClosing
        /// removes the same three.
        /// </summary>
        private void BRIVATIX7226_Load(object sender, EventArgs e)
        {
            ThreadCallBack.GotOrder_7205 += new Global.EventHandlerArg1(this.Order_ItemChanged);
            ThreadCallBack.GotFailOrder_7205 += new Global.EventHandlerArg1(this.FailOrder_ItemChanged);
            OIReport.GotOIReport_7205 += new Global.EventHandlerArg1(this.OIReport_ItemChanged);       

            // Setting SelectedIndex fires the SelectedIndexChanged handlers, which copy the index
            // into Op1SendType and Fp1SendType.
            cbxOpBidOffer.SelectedIndex = 0;
            cbxFpBidOffer.SelectedIndex = 0;

            //帳號群組連動
            this.UcGroupAccount.AccountColumnName = "acno";
            this.UcGroupAccount.SalesIdColumnName = "sales_id";
            this.UcGroupAccount.Ext_Actno_SelectedIndexChanged = new EventHandler(this.combo_Actno_SelectedIndexChanged);
            // Called directly with null arguments once the column names and callback are set, so
            // the account selection logic runs once on load.
            this.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            // Final defaults: Op uses index 1 ("first bid/offer"), Fp uses index 0 ("Mkt").
            cbxOpBidOffer.SelectedIndex = 1;
            cbxFpBidOffer.SelectedIndex = 0;
        }

        /// <summary>
        /// The combo items are DataRowView rows, so the selected row's "sales_id" and "branch"
        /// columns give DeltaNeutral its sales id and broker next to the account number.
        /// </summary>
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeltaNeutral.Account = UcGroupAccount.combo_Actno.SelectedValue.ToString();
            DeltaNeutral.Salesid = ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
            DeltaNeutral.Broker = ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["branch"].ToString();
        }


        /// <summary>
        /// Handles level-1 quote pushes. The run-state guards come first, so a finished or
        /// interrupted run stops before any quote is processed.
        /// </summary>
        private void Quote_ItemChanged(object objItem)
        {
            if (DeltaNeutral.啟動自動下單)
            {
                // With automatic ordering on, reaching Lot in leg A fills ends the run. Example:
                // Lot 5 and 5 A fills gives 0 <= 0. ShowWarningMsg clicks btnRun, which turns
                // ordering off, so the next quote does not repeat the message.
                if (DeltaNeutral.Lot - DeltaNeutral.A腳成交數 <= 0)
                {                   
                    ShowWarningMsg("已全部送單完成");
                    return;
                }
            }

            // The flag is cleared before the warning, so each occurrence is reported once.
            if (DeltaNeutral.部分成交但訊息消失)
            {
                DeltaNeutral.部分成交但訊息消失 = false;
                ShowWarningMsg("部分成交但訊號消失");
                return;
            }

            YesClntSymL1 objYesClntSymL1 = (YesClntSymL1)objItem;

            //要求 Dispose 時,退定閱
            if (this.IsDisposed || (objYesClntSymL1.Sym.Sym != DeltaNeutral.SymbolA && objYesClntSymL1.Sym.Sym != DeltaNeutral.SymbolB))
            {
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(objYesClntSymL1.Sym.Sym))
                {
                    ThreadCallBack.dictGotQuote_7205[objYesClntSymL1.Sym.Sym] -= new Global.EventHandlerArg1(this.Quote_ItemChanged);
                }
                return;
            }

            // Prices are refreshed only when bit 256 of Mask is set; other pushes are ignored.
            if ((objYesClntSymL1.Mask & 256) > 0)
            {
                if (objYesClntSymL1.Sym.Sym == DeltaNeutral.SymbolA)
                {
                    if (rowQuoteOp == null)
                    {
                        rowQuoteOp = Global.Ds.Tables["Quote"].Rows.Find(objYesClntSymL1.Sym.Sym);
                    }

                    if (rowQuoteOp == null)
                    {
                        return;
                    }

                    // Falls back to ReferencePrice when Price is not positive. Example: Price 0
                    // and ReferencePrice 52.5 give Op 52.5.
                    DeltaNeutral.Op = ((double)rowQuoteOp["Price"]) > 0 ? (double)rowQuoteOp["Price"] : (double)rowQuoteOp["ReferencePrice"];
                    lalOp.Text = DeltaNeutral.Op.ToString();
                }

                if (objYesClntSymL1.Sym.Sym == DeltaNeutral.SymbolB)
                {
                    if (rowQuoteFp == null)
                    {
                        rowQuoteFp = Global.Ds.Tables["Quote"].Rows.Find(objYesClntSymL1.Sym.Sym);
                    }

                    if (rowQuoteFp == null)
                    {
                        return;
                    }

                    DeltaNeutral.Fp = ((double)rowQuoteFp["Price"]) > 0 ? (double)rowQuoteFp["Price"] : (double)rowQuoteFp["ReferencePrice"];
                    lalFp.Text = DeltaNeutral.Fp.ToString();
                }

                // Runs after either leg updates, unless a row lookup failed and returned early.
                // btnDelta shows the QuoteChange result, and the label shows LotRate, e.g. "口數比：3
                // ：1".
                btnDelta.Text = DeltaNeutral.QuoteChange().ToString();
                lalLotRate.Text = "口數比：" + DeltaNeutral.LotRate.ToString() + " ：1";
            }
        }

        /// <summary>
        /// PerformClick toggles btnRun, so a running strategy is stopped before the sound plays and
        /// the message box blocks.
        /// </summary>
        private void ShowWarningMsg(string msg)
        {
            btnRun.PerformClick();
            Sound s = new Sound();
            s.PlaySoundFile("Deal.wav");
            MessageBox.Show(msg);
        }


        /// <summary>
        /// Accepts an optional leading minus, digits, and an optional dot with optional digits.
        /// "-12.5" and "12." match; ".5" and "1.2.3" do not.
        /// </summary>
        private Regex regex = new System.Text.RegularExpressions.Regex("^(?<Sign>[-]?)(?<Integer>\\d+)([.](?<Decimal>\\d*))?$");
        /// <summary>
        /// Text captured by Number_KeyDown and restored by Number_KeyUp. The three numeric boxes
        /// share this one field.
        /// </summary>
        private string oldNumber = "";

        /// <summary>
        /// 補報價局部更新用
        /// </summary>
        /// <param name="iptSymbol">商品名稱</param>
        private void BestBidAsk_ItemChanged(object iptSymbol)
        {
            // 要求 Dispose 時,退定閱
            if (this.IsDisposed || ((string)iptSymbol != DeltaNeutral.SymbolA && (string)iptSymbol != DeltaNeutral.SymbolB))
            {
                // Beyond this cleanup the handler does nothing for legs A and B.
                if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey((string)iptSymbol))
                {
                    ThreadCallBack.dictGotBestBidAsk_7205[(string)iptSymbol] -= new Global.EventHandlerArg1(this.BestBidAsk_ItemChanged);
                }

                return;
            }
        }

        /// <summary>
        /// 下單回報通知事件
        /// </summary>
        private void Order_ItemChanged(object iptDataRow)
        {
            // A payload that is not a DataRow reaches OrderChange as null. The label then shows
            // the A and B fill counts, e.g. "成交數：2：6".
            DeltaNeutral.OrderChange(iptDataRow as DataRow);

            lalTotalOI.Text = "成交數：" + DeltaNeutral.A腳成交數 + "：" + DeltaNeutral.B腳成交數;
        }

        private void FailOrder_ItemChanged(object iptDataRow)
        {
            DataRow objNewRow = iptDataRow as DataRow;

            // Only failures for the current account and sales id are handled.
            if (!(objNewRow["acno"].ToString() == DeltaNeutral.Account && objNewRow["sales_id"].ToString() == DeltaNeutral.Salesid))
            {
                return;
            }

            // The alert fires only while automatic ordering runs and the failed symbol is leg A or
            // B. Clicking btnRun stops the run before the message box blocks.
            if (DeltaNeutral.啟動自動下單)
            {
                if ((objNewRow["Sym"].ToString() == DeltaNeutral.SymbolA || objNewRow["Sym"].ToString() == DeltaNeutral.SymbolB))
                {
                    btnRun.PerformClick();
                    Sound s = new Sound();
                    s.PlaySoundFile("Deal.wav");
                    MessageBox.Show("下單失敗");
                }
            }
        }

        /// <summary>
        /// 投資組合未平倉量更新事件
        /// </summary>
        /// <param name="iptSym">商品代號</param>
        private void OIReport_ItemChanged(object iptSym)
        {
            // Forwards only the symbol string; DeltaNeutral keeps the open-interest state.
            DeltaNeutral.OIChange(iptSym.ToString());
        }

        #region Form關閉事件

        private void BRIVATIX7226_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Calls DelOrderA before the shared events are removed. Without the removals, the
            // closed form would keep receiving order and open-interest callbacks.
            DeltaNeutral.DelOrderA();

            //取消投組分戶-委託查詢事件註冊
            ThreadCallBack.GotOrder_7205 -= new Global.EventHandlerArg1(this.Order_ItemChanged);
            ThreadCallBack.GotFailOrder_7205 -= new Global.EventHandlerArg1(this.FailOrder_ItemChanged);
            //取消投組分戶-未平倉量查詢事件註冊
            OIReport.GotOIReport_7205 -= new Global.EventHandlerArg1(this.OIReport_ItemChanged);
        }

        #endregion
        private void rad_Buy_CheckedChanged(object sender, EventArgs e)
        {
            // Only rad_Buy has a CheckedChanged handler. Choosing Sell unchecks Buy, fires this
            // handler, and sets the sell side.
            if (rad_Buy.Checked)
            {
                DeltaNeutral.ABS = YOrder.SideEnum.買;
            }
            else
            {
                DeltaNeutral.ABS = YOrder.SideEnum.賣;
            }
        }

        private void txtQty_TextChanged(object sender, EventArgs e)
        {         
            // Lot is parsed on every edit. Writing the text back fires this handler again, but the
            // second pass finds matching text and stops. Example: "007" gives Lot 7, the box shows
            // "7", and the caret is clamped to its length.
            DeltaNeutral.Lot = lib.ConvertSafe<double>(txtQty.Text);
            // A non-empty value is written back, so the box shows what Lot actually holds.
            if (txtQty.Text != "" && txtQty.Text != DeltaNeutral.Lot.ToString())
            {
                int pos = txtQty.SelectionStart;
                txtQty.Text = DeltaNeutral.Lot.ToString();
                txtQty.SelectionStart = Math.Min(pos, txtQty.Text.Length);
            }
        }
        
        private void cbxOpBidOffer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the index is stored, and the two lists differ: Op index 0 is "filled price",
            // while Fp index 0 is "Mkt". The same number therefore means different price types on
            // each leg.
            DeltaNeutral.Op1SendType = cbxOpBidOffer.SelectedIndex.ToString();
        }

        private void cbxFpBidOffer_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeltaNeutral.Fp1SendType = cbxFpBidOffer.SelectedIndex.ToString();
        }

        private void Number_KeyUp(object sender, KeyEventArgs e)
        {
            // A lone "-" or an empty box is left alone as an unfinished entry.
            if (((TextBox)sender).Text == "-" || ((TextBox)sender).Text == "")
            {
                return;
            }

            // Invalid text reverts to the text saved on key down, and the caret moves to the end.
            // Example: typing "." after "1.2" gives "1.2." which still matches, but "1.2.3"
            // reverts to "1.2".
            if (!regex.IsMatch(((TextBox)sender).Text))
            {
                ((TextBox)sender).Text = oldNumber;
                ((TextBox)sender).SelectionStart = ((TextBox)sender).Text.Length;
            }
            else
            {              
                return;
            }
        }

        private void Number_KeyDown(object sender, KeyEventArgs e)
        {
            // Disallowed keys are suppressed before oldNumber is saved, so oldNumber holds the
            // text before the last allowed key.
            Keys key = e.KeyCode;

            //允许输入的键：大键盘上的数字键、小键盘数字键、BackSpase键，Delete键， “.” 键，“-” 键，方向键，home ,end

            if (!((key >= Keys.NumPad0 && key <= Keys.NumPad9) ||
                (key >= Keys.D0 && key <= Keys.D9) ||
                key == Keys.Delete ||
                key == Keys.Back ||
                key == Keys.Decimal || key == Keys.Subtract || key == Keys.OemPeriod ||
                key == Keys.Down || key == Keys.Up || key == Keys.Left || key == Keys.Right ||
                key == Keys.End || key == Keys.Home
                ))
            {
                //输入的不是允许的键时阻止KeyDown键盘事件。
                e.SuppressKeyPress = true;
                return;
            }

            oldNumber = ((TextBox)sender).Text;
        }

        private void ibxDelta_TextChanged(object sender, EventArgs e)
        {
            // Each edit of the three parameter boxes goes straight into DeltaNeutral through
            // lib.ConvertSafe.
            DeltaNeutral.Delta = lib.ConvertSafe<double>(ibxDelta.Text);
        }

        private void ibxOp1_TextChanged(object sender, EventArgs e)
        {
            DeltaNeutral.Op1 = lib.ConvertSafe<double>(ibxOp1.Text);
        }

        private void ibxFp1_TextChanged(object sender, EventArgs e)
        {
            DeltaNeutral.Fp1 = lib.ConvertSafe<double>(ibxFp1.Text);
        }

        private void btnDelta_Click(object sender, EventArgs e)
        {
            // Toggles delta calculation; an orange button marks it on. CalcLotRate runs on every
            // toggle, on or off.
            DeltaNeutral.啟動計算 = !DeltaNeutral.啟動計算;
            if (DeltaNeutral.啟動計算)
            {
                btnDelta.BackColor = Color.Orange;
            }
            else
            {
                btnDelta.BackColor = Control.DefaultBackColor;
            }

            DeltaNeutral.CalcLotRate();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            // btnRun's FlatStyle holds the run state: Standard means stopped, Popup means running.
            // DelOrderA runs before either branch.
            DeltaNeutral.DelOrderA();

            if (btnRun.FlatStyle == FlatStyle.Standard)
            {
                // Starting also switches delta calculation on when btnDelta still has the default
                // color, i.e. is off.
                if (btnDelta.BackColor == Control.DefaultBackColor)
                {
                    btnDelta.PerformClick();
                }

                // Clears the send flags, order ids, leg states and fill counters left from the
                // previous run.
                DeltaNeutral.送單中 = false;
                DeltaNeutral.訊號觸發 = false;
                DeltaNeutral.SendOrderIdA = "";
                DeltaNeutral.SendOrderIdB = "";
                DeltaNeutral.ACurState = DeltaNeutralOrder.State.無訊號;
                DeltaNeutral.BCurState = DeltaNeutralOrder.State.無訊號;
                DeltaNeutral.最後一次不送B腳 = false;
                
                DeltaNeutral.isSendOrderB = false;

                DeltaNeutral.A腳成交數 = 0;
                DeltaNeutral.B腳成交數 = 0;

                lalTotalOI.Text = "成交數：";
                
                DeltaNeutral.Delta = DeltaNeutral.Delta;

                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = Color.Orange;

                // Set only after the counters and states are reset, so the quote handler's Lot
                // check starts from zero fills.
                DeltaNeutral.啟動自動下單 = true;
            }
            else
            {
                // Stopping restores the button, the form color and the flag, so the next click
                // starts again.
                DeltaNeutral.DelOrderA();

                btnRun.Text = "啟動";
                btnRun.FlatStyle = FlatStyle.Standard;
                this.BackColor = Control.DefaultBackColor;
                
                DeltaNeutral.啟動自動下單 = false;
            }
        }

        private void btnOrderA_Click(object sender, EventArgs e)
        {
            // Manual sends of each leg, independent of the run state.
            DeltaNeutral.SendOrderA();
        }

        private void btnOrderB_Click(object sender, EventArgs e)
        {
            DeltaNeutral.SendOrderB();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The "改A" button asks DeltaNeutral to change leg A's order.
            DeltaNeutral.MoveOrderA();
        }

        #region Windows Form設計工具產生的程式碼
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        ///<param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on explicit disposal, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::BRIVATIX.BRIVATIX7226));
            this.GroupSymbo = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.btnOrderB = new System.Windows.Forms.Button();
            this.ibxDelta = new System.Windows.Forms.TextBox();
            this.btnOrderA = new System.Windows.Forms.Button();
            this.ibxFp1 = new System.Windows.Forms.TextBox();
            this.ibxOp1 = new System.Windows.Forms.TextBox();
            this.lalOp = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnDelta = new System.Windows.Forms.Button();
            this.lalLotRate = new System.Windows.Forms.Label();
            this.lalTotalOI = new System.Windows.Forms.Label();
            this.cbxOpBidOffer = new System.Windows.Forms.ComboBox();
            this.cbxFpBidOffer = new System.Windows.Forms.ComboBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.labelQty = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox_BS = new System.Windows.Forms.GroupBox();
            this.rad_Sell = new System.Windows.Forms.RadioButton();
            this.rad_Buy = new System.Windows.Forms.RadioButton();
            this.lalFp = new System.Windows.Forms.Label();
            this.pictureSymbo2 = new System.Windows.Forms.PictureBox();
            this.txtSymbol2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureSymbo1 = new System.Windows.Forms.PictureBox();
            this.txtSymbol1 = new System.Windows.Forms.TextBox();
            this.labelSymbo = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupAccount = new System.Windows.Forms.GroupBox();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.GroupSymbo.SuspendLayout();
            this.groupBox_BS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSymbo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSymbo1)).BeginInit();
            this.groupAccount.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupSymbo
            // 
            this.GroupSymbo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupSymbo.Controls.Add(this.button1);
            this.GroupSymbo.Controls.Add(this.btnOrderB);
            this.GroupSymbo.Controls.Add(this.ibxDelta);
            this.GroupSymbo.Controls.Add(this.btnOrderA);
            this.GroupSymbo.Controls.Add(this.ibxFp1);
            this.GroupSymbo.Controls.Add(this.ibxOp1);
            this.GroupSymbo.Controls.Add(this.lalOp);
            this.GroupSymbo.Controls.Add(this.label10);
            this.GroupSymbo.Controls.Add(this.btnDelta);
            this.GroupSymbo.Controls.Add(this.lalLotRate);
            this.GroupSymbo.Controls.Add(this.lalTotalOI);
            this.GroupSymbo.Controls.Add(this.cbxOpBidOffer);
            this.GroupSymbo.Controls.Add(this.cbxFpBidOffer);
            this.GroupSymbo.Controls.Add(this.btnRun);
            this.GroupSymbo.Controls.Add(this.label8);
            this.GroupSymbo.Controls.Add(this.label6);
            this.GroupSymbo.Controls.Add(this.txtQty);
            this.GroupSymbo.Controls.Add(this.labelQty);
            this.GroupSymbo.Controls.Add(this.label4);
            this.GroupSymbo.Controls.Add(this.label2);
            this.GroupSymbo.Controls.Add(this.label3);
            this.GroupSymbo.Controls.Add(this.groupBox_BS);
            this.GroupSymbo.Controls.Add(this.lalFp);
            this.GroupSymbo.Controls.Add(this.pictureSymbo2);
            this.GroupSymbo.Controls.Add(this.txtSymbol2);
            this.GroupSymbo.Controls.Add(this.label1);
            this.GroupSymbo.Controls.Add(this.pictureSymbo1);
            this.GroupSymbo.Controls.Add(this.txtSymbol1);
            this.GroupSymbo.Controls.Add(this.labelSymbo);
            this.GroupSymbo.Controls.Add(this.label7);
            this.GroupSymbo.Location = new System.Drawing.Point(2, 48);
            this.GroupSymbo.Name = "GroupSymbo";
            this.GroupSymbo.Size = new System.Drawing.Size(433, 235);
            this.GroupSymbo.TabIndex = 187;
            this.GroupSymbo.TabStop = false;
            this.GroupSymbo.Text = "設定";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.button1.Location = new System.Drawing.Point(248, 268);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(50, 24);
            this.button1.TabIndex = 214;
            this.button1.Text = "改A";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnOrderB
            // 
            this.btnOrderB.BackColor = System.Drawing.SystemColors.Control;
            this.btnOrderB.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOrderB.Location = new System.Drawing.Point(190, 268);
            this.btnOrderB.Name = "btnOrderB";
            this.btnOrderB.Size = new System.Drawing.Size(50, 24);
            this.btnOrderB.TabIndex = 206;
            this.btnOrderB.Text = "下B";
            this.btnOrderB.UseVisualStyleBackColor = false;
            this.btnOrderB.Click += new System.EventHandler(this.btnOrderB_Click);
            // 
            // ibxDelta
            // 
            this.ibxDelta.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ibxDelta.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ibxDelta.Location = new System.Drawing.Point(143, 135);
            this.ibxDelta.MaxLength = 10;
            this.ibxDelta.Name = "ibxDelta";
            this.ibxDelta.Size = new System.Drawing.Size(52, 26);
            this.ibxDelta.TabIndex = 213;
            this.ibxDelta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ibxDelta.TextChanged += new System.EventHandler(this.ibxDelta_TextChanged);
            this.ibxDelta.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Number_KeyDown);
            this.ibxDelta.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Number_KeyUp);
            // 
            // btnOrderA
            // 
            this.btnOrderA.BackColor = System.Drawing.SystemColors.Control;
            this.btnOrderA.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOrderA.Location = new System.Drawing.Point(134, 268);
            this.btnOrderA.Name = "btnOrderA";
            this.btnOrderA.Size = new System.Drawing.Size(50, 24);
            this.btnOrderA.TabIndex = 205;
            this.btnOrderA.Text = "下A";
            this.btnOrderA.UseVisualStyleBackColor = false;
            this.btnOrderA.Click += new System.EventHandler(this.btnOrderA_Click);
            // 
            // ibxFp1
            // 
            this.ibxFp1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ibxFp1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ibxFp1.Location = new System.Drawing.Point(12, 118);
            this.ibxFp1.MaxLength = 10;
            this.ibxFp1.Name = "ibxFp1";
            this.ibxFp1.Size = new System.Drawing.Size(67, 26);
            this.ibxFp1.TabIndex = 212;
            this.ibxFp1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ibxFp1.TextChanged += new System.EventHandler(this.ibxFp1_TextChanged);
            this.ibxFp1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Number_KeyDown);
            this.ibxFp1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Number_KeyUp);
            // 
            // ibxOp1
            // 
            this.ibxOp1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ibxOp1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ibxOp1.Location = new System.Drawing.Point(165, 97);
            this.ibxOp1.MaxLength = 10;
            this.ibxOp1.Name = "ibxOp1";
            this.ibxOp1.Size = new System.Drawing.Size(67, 26);
            this.ibxOp1.TabIndex = 211;
            this.ibxOp1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ibxOp1.TextChanged += new System.EventHandler(this.ibxOp1_TextChanged);
            this.ibxOp1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Number_KeyDown);
            this.ibxOp1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Number_KeyUp);
            // 
            // lalOp
            // 
            this.lalOp.AutoSize = true;
            this.lalOp.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lalOp.Location = new System.Drawing.Point(106, 101);
            this.lalOp.Name = "lalOp";
            this.lalOp.Size = new System.Drawing.Size(31, 19);
            this.lalOp.TabIndex = 3;
            this.lalOp.Text = "Op";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label10.Location = new System.Drawing.Point(110, 120);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(125, 12);
            this.label10.TabIndex = 210;
            this.label10.Text = "____________________";
            // 
            // btnDelta
            // 
            this.btnDelta.BackColor = System.Drawing.SystemColors.Control;
            this.btnDelta.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelta.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnDelta.Location = new System.Drawing.Point(265, 106);
            this.btnDelta.Name = "btnDelta";
            this.btnDelta.Size = new System.Drawing.Size(91, 54);
            this.btnDelta.TabIndex = 209;
            this.btnDelta.Text = "計算Delta";
            this.btnDelta.UseVisualStyleBackColor = false;
            this.btnDelta.Click += new System.EventHandler(this.btnDelta_Click);
            // 
            // lalLotRate
            // 
            this.lalLotRate.AutoSize = true;
            this.lalLotRate.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lalLotRate.Location = new System.Drawing.Point(7, 199);
            this.lalLotRate.Name = "lalLotRate";
            this.lalLotRate.Size = new System.Drawing.Size(72, 16);
            this.lalLotRate.TabIndex = 208;
            this.lalLotRate.Text = "口數比：";
            // 
            // lalTotalOI
            // 
            this.lalTotalOI.AutoSize = true;
            this.lalTotalOI.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lalTotalOI.Location = new System.Drawing.Point(142, 199);
            this.lalTotalOI.Name = "lalTotalOI";
            this.lalTotalOI.Size = new System.Drawing.Size(72, 16);
            this.lalTotalOI.TabIndex = 207;
            this.lalTotalOI.Text = "成交數：";
            // 
            // cbxOpBidOffer
            // 
            this.cbxOpBidOffer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOpBidOffer.FormattingEnabled = true;
            this.cbxOpBidOffer.Items.AddRange(new object[] {
            "filled price",
            "first bid/offer",
            "second bid/offer",
            "third bid/offer",
            "fourth bid/offer",
            "first bid/offer"});
            this.cbxOpBidOffer.Location = new System.Drawing.Point(73, 73);
            this.cbxOpBidOffer.Name = "cbxOpBidOffer";
            this.cbxOpBidOffer.Size = new System.Drawing.Size(91, 20);
            this.cbxOpBidOffer.TabIndex = 206;
            this.cbxOpBidOffer.SelectedIndexChanged += new System.EventHandler(this.cbxOpBidOffer_SelectedIndexChanged);
            // 
            // cbxFpBidOffer
            // 
            this.cbxFpBidOffer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFpBidOffer.FormattingEnabled = true;
            this.cbxFpBidOffer.Items.AddRange(new object[] {
            "Mkt",
            "filled price",
            "first bid/offer",
            "second bid/offer",
            "third bid/offer",
            "fourth bid/offer",
            "first bid/offer"});
            this.cbxFpBidOffer.Location = new System.Drawing.Point(265, 73);
            this.cbxFpBidOffer.Name = "cbxFpBidOffer";
            this.cbxFpBidOffer.Size = new System.Drawing.Size(91, 20);
            this.cbxFpBidOffer.TabIndex = 205;
            this.cbxFpBidOffer.SelectedIndexChanged += new System.EventHandler(this.cbxFpBidOffer_SelectedIndexChanged);
            // 
            // btnRun
            // 
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new System.Drawing.Point(357, 199);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(50, 24);
            this.btnRun.TabIndex = 204;
            this.btnRun.Text = "啟動";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label8.Location = new System.Drawing.Point(36, 101);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(26, 13);
            this.label8.TabIndex = 203;
            this.label8.Text = "Fp1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label6.Location = new System.Drawing.Point(156, 164);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 13);
            this.label6.TabIndex = 201;
            this.label6.Text = "Delta";
            // 
            // txtQty
            // 
            this.txtQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtQty.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtQty.Location = new System.Drawing.Point(275, 26);
            this.txtQty.MaxLength = 5;
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(48, 26);
            this.txtQty.TabIndex = 197;
            this.txtQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQty.TextChanged += new System.EventHandler(this.txtQty_TextChanged);
            // 
            // labelQty
            // 
            this.labelQty.AutoSize = true;
            this.labelQty.Location = new System.Drawing.Point(277, 10);
            this.labelQty.Name = "labelQty";
            this.labelQty.Size = new System.Drawing.Size(47, 12);
            this.labelQty.TabIndex = 196;
            this.labelQty.Text = " 口     數";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.Location = new System.Drawing.Point(231, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(28, 19);
            this.label4.TabIndex = 193;
            this.label4.Text = "＝";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new System.Drawing.Point(139, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 19);
            this.label2.TabIndex = 191;
            this.label2.Text = "－";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new System.Drawing.Point(80, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 19);
            this.label3.TabIndex = 190;
            this.label3.Text = "＋";
            // 
            // groupBox_BS
            // 
            this.groupBox_BS.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_BS.Controls.Add(this.rad_Sell);
            this.groupBox_BS.Controls.Add(this.rad_Buy);
            this.groupBox_BS.Location = new System.Drawing.Point(204, 9);
            this.groupBox_BS.Name = "groupBox_BS";
            this.groupBox_BS.Size = new System.Drawing.Size(58, 55);
            this.groupBox_BS.TabIndex = 189;
            this.groupBox_BS.TabStop = false;
            // 
            // rad_Sell
            // 
            this.rad_Sell.BackColor = System.Drawing.Color.Transparent;
            this.rad_Sell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rad_Sell.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rad_Sell.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rad_Sell.Location = new System.Drawing.Point(7, 29);
            this.rad_Sell.Name = "rad_Sell";
            this.rad_Sell.Size = new System.Drawing.Size(56, 24);
            this.rad_Sell.TabIndex = 5;
            this.rad_Sell.Text = "Sell";
            this.rad_Sell.UseVisualStyleBackColor = false;
            // 
            // rad_Buy
            // 
            this.rad_Buy.BackColor = System.Drawing.Color.Transparent;
            this.rad_Buy.Checked = true;
            this.rad_Buy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rad_Buy.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rad_Buy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rad_Buy.Location = new System.Drawing.Point(7, 8);
            this.rad_Buy.Name = "rad_Buy";
            this.rad_Buy.Size = new System.Drawing.Size(56, 24);
            this.rad_Buy.TabIndex = 4;
            this.rad_Buy.TabStop = true;
            this.rad_Buy.Text = "Buy";
            this.rad_Buy.UseVisualStyleBackColor = false;
            this.rad_Buy.CheckedChanged += new System.EventHandler(this.rad_Buy_CheckedChanged);
            // 
            // lalFp
            // 
            this.lalFp.AutoSize = true;
            this.lalFp.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lalFp.Location = new System.Drawing.Point(379, 121);
            this.lalFp.Name = "lalFp";
            this.lalFp.Size = new System.Drawing.Size(28, 19);
            this.lalFp.TabIndex = 9;
            this.lalFp.Text = "Fp";
            // 
            // pictureSymbo2
            // 
            this.pictureSymbo2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureSymbo2.BackgroundImage")));
            this.pictureSymbo2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureSymbo2.Location = new System.Drawing.Point(176, 43);
            this.pictureSymbo2.Name = "pictureSymbo2";
            this.pictureSymbo2.Size = new System.Drawing.Size(22, 20);
            this.pictureSymbo2.TabIndex = 7;
            this.pictureSymbo2.TabStop = false;
            this.pictureSymbo2.Click += new System.EventHandler(this.pictureSymbo2_Click);
            // 
            // txtSymbol2
            // 
            this.txtSymbol2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSymbol2.Location = new System.Drawing.Point(38, 43);
            this.txtSymbol2.Name = "txtSymbol2";
            this.txtSymbol2.ReadOnly = true;
            this.txtSymbol2.Size = new System.Drawing.Size(135, 21);
            this.txtSymbol2.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "B腳";
            // 
            // pictureSymbo1
            // 
            this.pictureSymbo1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureSymbo1.BackgroundImage")));
            this.pictureSymbo1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureSymbo1.Location = new System.Drawing.Point(176, 16);
            this.pictureSymbo1.Name = "pictureSymbo1";
            this.pictureSymbo1.Size = new System.Drawing.Size(22, 20);
            this.pictureSymbo1.TabIndex = 2;
            this.pictureSymbo1.TabStop = false;
            this.pictureSymbo1.Click += new System.EventHandler(this.pictureSymbo1_Click);
            // 
            // txtSymbol1
            // 
            this.txtSymbol1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSymbol1.Location = new System.Drawing.Point(38, 16);
            this.txtSymbol1.Name = "txtSymbol1";
            this.txtSymbol1.ReadOnly = true;
            this.txtSymbol1.Size = new System.Drawing.Size(135, 21);
            this.txtSymbol1.TabIndex = 2;
            // 
            // labelSymbo
            // 
            this.labelSymbo.AutoSize = true;
            this.labelSymbo.Location = new System.Drawing.Point(8, 20);
            this.labelSymbo.Name = "labelSymbo";
            this.labelSymbo.Size = new System.Drawing.Size(25, 12);
            this.labelSymbo.TabIndex = 0;
            this.labelSymbo.Text = "A腳";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label7.Location = new System.Drawing.Point(184, 81);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 13);
            this.label7.TabIndex = 202;
            this.label7.Text = "Op1";
            // 
            // groupAccount
            // 
            this.groupAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupAccount.Controls.Add(this.UcGroupAccount);
            this.groupAccount.Location = new System.Drawing.Point(2, 1);
            this.groupAccount.Name = "groupAccount";
            this.groupAccount.Size = new System.Drawing.Size(433, 42);
            this.groupAccount.TabIndex = 188;
            this.groupAccount.TabStop = false;
            this.groupAccount.Text = "群組帳號";
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UcGroupAccount.Location = new System.Drawing.Point(4, 16);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 1;
            // 
            // BRIVATIX7226
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 284);
            this.Controls.Add(this.groupAccount);
            this.Controls.Add(this.GroupSymbo);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimumSize = new System.Drawing.Size(48, 24);
            this.Name = "BRIVATIX7226";
            this.Text = "BRIVATIX7226";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7226_FormClosing);
            this.Load += new System.EventHandler(this.BRIVATIX7226_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.GroupSymbo.ResumeLayout(false);
            this.GroupSymbo.PerformLayout();
            this.groupBox_BS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureSymbo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSymbo1)).EndInit();
            this.groupAccount.ResumeLayout(false);
            this.groupAccount.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }


}
