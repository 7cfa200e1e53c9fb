/*
 * Shows an 11-row price ladder centred on the mini-trade panel's 最新報價, and turns left-clicks on
 * its bid or ask column into buy or sell orders at the clicked row's price. Load builds the
 * backing DataTable, then ShowBest binds it to dgBidAsk, registers the cell styles, cuts the grid
 * to four columns and hooks owner drawing and resizing. While the control is loaded it registers
 * itself in miniTradePlus1.wizardSetting and sets IsRunCenterOrder, which the host form's closing
 * clears. QuoteReset and Quote_ItemChanged rewrite the prices in place, and both mouse-up handlers
 * send focus back to the quantity box.
 */
using System;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using MelvoTra;
using System.Drawing;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public class CenterOrderWizard : UserControl
    {
        /// <summary>
        /// Host form; every price, tick size, order and quantity-box access in this control goes
        /// through its miniTradePlus1 panel.
        /// </summary>
        private BRIVATIX72052 frm72052;
        /// <summary>
        /// Backing table for the grid: 11 rows whose PriceMark runs 0 to 10 from the top, with row
        /// 5 holding the centre price. Its rows are created only in Load, so QuoteReset and
        /// Quote_ItemChanged need Load to have run first.
        /// </summary>
        private DataTable dtL2;
        public bool isCreate = false;
        private System.ComponentModel.IContainer components = null;
        public C1FlexGrid dgBidAsk;
        /// <summary>
        /// Grid column indexes set by ShowBest. They stay -1 until then, so before the grid is set
        /// up the owner-draw handler matches no column.
        /// </summary>
        private Int32 intColPrice = -1;
        private Int32 intColPriceMark = -1;
        private Int32 intColOwnBid = -1;
        private Int32 intColOwnAsk = -1;

        /// <summary>
        /// Only keeps the host form; nothing is read from it until Load, which needs miniTradePlus1
        /// to already hold a quote and a tick size.
        /// </summary>
        public CenterOrderWizard(BRIVATIX72052 frm)
        {
            InitializeComponent();
            frm72052 = frm;
        }

        /// <summary>
        /// Hooked to the parent form in Load; clearing the flag tells the panel the centre-order
        /// ladder is no longer running.
        /// </summary>
        private void CenterOrderWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            frm72052.miniTradePlus1.wizardSetting.IsRunCenterOrder = false;
        }

        /// <summary>
        /// Load needs Parent to be a Form: both event hookups cast it, and ShowBest sets its
        /// height.
        /// </summary>
        private void CenterOrderWizard_Load(object sender, EventArgs e)
        {           
            //這邊的欄位名稱和TB OwnBidAsk的欄位名稱要一樣
            dtL2 = new DataTable("OwnBidAsk");
            // Marks, partial sizes and own-order counts are UInt16, while sizes and price are
            // Double. The owner-draw handler unboxes PriceMark straight to UInt16, so that
            // column's type must stay UInt16.
            dtL2.Columns.Add("OwnBid", typeof(UInt16));
            dtL2.Columns.Add("BidSz", typeof(Double));
            dtL2.Columns.Add("BidPartialSz", typeof(UInt16));
            dtL2.Columns.Add("PriceMark", typeof(UInt16));
            dtL2.Columns.Add("Price", System.Type.GetType("System.Double"));
            dtL2.Columns.Add("AskPartialSz", typeof(UInt16));
            dtL2.Columns.Add("AskSz", typeof(Double));
            dtL2.Columns.Add("OwnAsk", typeof(UInt16));

            //給初始值
            for (int i = 0; i < 11; i++)
            {
                // Only PriceMark and Price are filled here; the size and own-order columns are
                // left as DBNull.
                DataRow dr = dtL2.NewRow();
                dr["PriceMark"] = i;
                // Prices step down one tick per row: 最新報價 + 5 ticks - i ticks. With 最新報價 100 and
                // xx最小跳動點數 0.5, row 0 is 102.5, row 5 is 100 and row 10 is 97.5.
                dr["Price"] = frm72052.miniTradePlus1.最新報價 + frm72052.miniTradePlus1.xx最小跳動點數 * 5 - frm72052.miniTradePlus1.xx最小跳動點數 * i;
                dtL2.Rows.Add(dr);
            }

            //文字粗體
            Global.PersonalSetting.MiniTradeFontBidAskBold =(Global.MainFrmSettig.GetSettingItem<Boolean>("MiniTrade委買賣加粗", false)) ==true ? FontStyle.Bold : FontStyle.Regular;

            // The bold setting must be stored before this call, because ShowBest reads
            // MiniTradeFontBidAskBold for the grid and size-column fonts.
            ShowBest();

            // Applied after ShowBest has set up the Price column; clicks that send orders later
            // format prices with this same string.
            dgBidAsk.Cols["Price"].Format = frm72052.miniTradePlus1.價格格式;

            // Sizes the columns once by hand, because the Resize handler is only attached at the
            // end of ShowBest.
            CenterOrderWizard_Resize(null, null);

            // Registers this instance with the panel; FormClosing sets the flag back to false.
            frm72052.miniTradePlus1.wizardSetting.IsRunCenterOrder = true;
            frm72052.miniTradePlus1.wizardSetting.CenterOrder = this;

            ((Form)this.Parent).FormClosing += CenterOrderWizard_FormClosing;
            ((Form)this.Parent).MouseUp += CenterOrderWizard_MouseUp;

        }

        /// <summary>
        /// Attached to the parent form's MouseUp. The first click focuses the quantity box, and a
        /// later click while it has focus selects its text, so a new quantity can be typed straight
        /// away.
        /// </summary>
        private void CenterOrderWizard_MouseUp(object sender, MouseEventArgs e)
        {
            if (frm72052.miniTradePlus1.txtQty.Focused==false)
            {
                frm72052.miniTradePlus1.txtQty.Focus();
            }
            else
            {
                frm72052.miniTradePlus1.txtQty.SelectAll();
            }
        }


        private void CenterOrderWizard_MouseClick(object sender, MouseEventArgs e)
        {
        }



        /// <summary>
        /// Re-centres all 11 prices on the current 最新報價 with the same formula as Load. It leaves
        /// the price format and the size columns unchanged.
        /// </summary>
        public void QuoteReset()
        {
            for (int i = 0; i < 11; i++)
            {
                dtL2.Rows[i]["Price"] = frm72052.miniTradePlus1.最新報價 + frm72052.miniTradePlus1.xx最小跳動點數 * 5 - frm72052.miniTradePlus1.xx最小跳動點數 * i;
            }
        }


        /// <summary>
        /// Recomputes every row's price from 最新報價 and the tick size, then reapplies 價格格式 so the
        /// instrument's decimal places show.
        /// </summary>
        public void Quote_ItemChanged(double price)
        {
            //如果商品代號有變動，則要重新產生價格
            for (int i = 0; i < dtL2.Rows.Count; i++)
            {                                                 //中間索引 + 跳動單位*5 - 跳動單位 * i
                dtL2.Rows[i]["Price"] = dtL2.Rows[i]["Price"] = frm72052.miniTradePlus1.最新報價 + frm72052.miniTradePlus1.xx最小跳動點數 * 5 - frm72052.miniTradePlus1.xx最小跳動點數 * i;
            }
            dgBidAsk.Cols["Price"].Format = frm72052.miniTradePlus1.價格格式;
        }

        /// <summary>
        /// Binds dtL2, sets the fonts and the parent height, registers the named cell styles, then
        /// reconfigures the first four grid columns and attaches owner drawing and resizing. In
        /// this file it is called only from Load.
        /// </summary>
        private void ShowBest()
        {
            // Font sizes are in pixels: a MiniTradeFontSize of 12 gives 18-pixel grid text and a
            // 17-pixel header.
            float size = Global.PersonalSetting.MiniTradeFontSize + 6;
            dgBidAsk.SetDataBinding(dtL2.DefaultView, "");
            dgBidAsk.Font = new Font("Arial", size, Global.PersonalSetting.MiniTradeFontBidAskBold, GraphicsUnit.Pixel, 0x88);
            dgBidAsk.Styles["Fixed"].Font = new Font("新細明體", size - 1, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            dgBidAsk.Styles["Fixed"].TextAlign = TextAlignEnum.CenterBottom;
            dgBidAsk.Styles["Frozen"].Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            int pad = 6;
            // The height fits the header plus exactly 11 data rows, each with 6 pixels of padding.
            // With a header font height of 17 and a row font height of 19 it is 23 + 25 * 11 = 298
            // pixels, which matches the grid having no scroll bars.
            this.Parent.Height = Convert.ToInt32(dgBidAsk.Styles["Fixed"].Font.Height + pad) + Convert.ToInt32((dgBidAsk.Font.Height + pad)) * 11;

            //成交量(一般部分成交量)
            CellStyle cs = dgBidAsk.Styles.Add("BidPartialFill");
            // Each style below is registered by name in dgBidAsk.Styles; this file applies Price
            // to the price column and LastPrice from the owner-draw handler.
            cs.ForeColor = ColorSetting.Instance.ColorTopPrc;
            cs.BackColor = Color.Yellow;

            CellStyle cs1 = dgBidAsk.Styles.Add("AskPartialFill");
            cs1.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            cs1.BackColor = Color.Yellow;

            CellStyle cs3 = dgBidAsk.Styles.Add("BidStop");
            cs3.ForeColor = ColorSetting.Instance.ColorB;
            cs3.BackColor = Color.YellowGreen;

            CellStyle cs4 = dgBidAsk.Styles.Add("AskStop");
            cs4.ForeColor = ColorSetting.Instance.ColorS;
            cs4.BackColor = Color.YellowGreen;

            CellStyle cs5 = dgBidAsk.Styles.Add("BidStopLimit");
            cs5.ForeColor = ColorSetting.Instance.ColorB;
            cs5.BackColor = Color.Gray;

            CellStyle cs6 = dgBidAsk.Styles.Add("AskStopLimit");
            cs6.ForeColor = ColorSetting.Instance.ColorS;
            cs6.BackColor = Color.Gray;

            CellStyle cs7 = dgBidAsk.Styles.Add("Price");
            cs7.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs7.ForeColor = ColorSetting.Instance.MiniMid;
            cs7.BackColor = ColorSetting.Instance.MiniMidBg;
            // Price text follows PriceTextAlign only when DomesticSz is true; otherwise it is
            // centred.
            cs7.TextAlign = (Global.PersonalSetting.DomesticSz == true) ? Global.PersonalSetting.PriceTextAlign : TextAlignEnum.CenterCenter;

            CellStyle cs7refsets = dgBidAsk.Styles.Add("PriceFixed");
            // Header price font is 74% of size, rounded to one decimal, with a floor of 9.5. A
            // size of 18 gives 13.3; a size of 10 gives 7.4, so 9.5 is used.
            cs7refsets.Font = new Font("Arial Narrow", Math.Max(9.5f, (float)Math.Round(size * 0.74f, 1)), FontStyle.Regular, GraphicsUnit.Pixel, 0x88);
            cs7refsets.ForeColor = Color.Black;
            cs7refsets.BackColor = Color.White;
            cs7refsets.TextAlign = TextAlignEnum.CenterTop;

            CellStyle cs8 = dgBidAsk.Styles.Add("TopPrc");
            cs8.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs8.ForeColor = Color.White;
            cs8.BackColor = ColorSetting.Instance.ColorTopPrc;
            CellStyle cs10 = dgBidAsk.Styles.Add("BtmPrc");
            cs10.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs10.ForeColor = Color.White;
            cs10.BackColor = ColorSetting.Instance.ColorBtmPrc;


            CellStyle cs11 = dgBidAsk.Styles.Add("LastPrice");
            cs11.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs11.ForeColor = ColorSetting.Instance.MiniPrice;
            cs11.BackColor = ColorSetting.Instance.MiniPriceBg;

            CellStyle cs12 = dgBidAsk.Styles.Add("BAvgPrice");
            cs12.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs12.ForeColor = Color.Red;
            cs12.Border.Color = Color.Red;
            cs12.BackColor = Color.FromArgb(0xff, 0xff, 0xe6);
            cs12.Border.Style = BorderStyleEnum.Double;
            cs12.Border.Width = 1;

            CellStyle cs13 = dgBidAsk.Styles.Add("BAvgPriceMark");
            cs13.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs13.ForeColor = Color.Red;
            cs13.Border.Color = Color.RoyalBlue;
            cs13.BackColor = Color.FromArgb(0xff, 0xff, 0xe6);
            cs13.Border.Style = BorderStyleEnum.Double;
            cs13.Border.Width = 1;

            CellStyle cs14 = dgBidAsk.Styles.Add("LastBAvgPrice");
            cs14.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs14.ForeColor = Color.Red;
            cs14.Border.Color = Color.Red;
            cs14.BackColor = ColorSetting.Instance.MiniPriceBg;
            cs14.Border.Style = BorderStyleEnum.Double;
            cs14.Border.Width = 1;

            CellStyle cs15 = dgBidAsk.Styles.Add("SAvgPrice");
            cs15.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs15.ForeColor = Color.Green;
            cs15.Border.Color = Color.Green;
            cs15.BackColor = Color.FromArgb(0xff, 0xff, 0xe6);
            cs15.Border.Style = BorderStyleEnum.Double;
            cs15.Border.Width = 1;

            CellStyle cs16 = dgBidAsk.Styles.Add("SAvgPriceMark");
            cs16.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs16.ForeColor = Color.Green;
            cs16.Border.Color = Color.RoyalBlue;
            cs16.BackColor = Color.FromArgb(0xff, 0xff, 0xe6);
            cs16.Border.Style = BorderStyleEnum.Double;
            cs16.Border.Width = 1;

            CellStyle cs17 = dgBidAsk.Styles.Add("LastSAvgPrice");
            cs17.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            cs17.ForeColor = Color.Green;
            cs17.Border.Color = Color.Green;
            cs17.BackColor = ColorSetting.Instance.MiniPriceBg;
            cs17.Border.Style = BorderStyleEnum.Double;
            cs17.Border.Width = 1;

            CellStyle csPriceMark = dgBidAsk.Styles.Add("Mark");
            csPriceMark.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csPriceMark.ForeColor = Color.RoyalBlue;
            csPriceMark.Border.Color = Color.RoyalBlue;
            csPriceMark.BackColor = Color.FromArgb(0xff, 0xff, 0xe6);
            csPriceMark.Border.Style = BorderStyleEnum.Double;
            csPriceMark.Border.Width = 1;

            CellStyle csLPriceMark = dgBidAsk.Styles.Add("LastPriceMark");
            csLPriceMark.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csLPriceMark.ForeColor = Color.RoyalBlue;
            csLPriceMark.Border.Color = Color.RoyalBlue;
            csLPriceMark.BackColor = ColorSetting.Instance.MiniPriceBg;
            csLPriceMark.Border.Style = BorderStyleEnum.Double;
            csLPriceMark.Border.Width = 1;

            CellStyle csLTopPrc = dgBidAsk.Styles.Add("LastTopPrc");
            csLTopPrc.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csLTopPrc.ForeColor = ColorSetting.Instance.MiniPrice;
            csLTopPrc.BackColor = ColorSetting.Instance.MiniPriceBg;

            csLTopPrc.Border.Color = ColorSetting.Instance.ColorTopPrc;
            csLTopPrc.Border.Style = BorderStyleEnum.Double;
            csLTopPrc.Border.Width = 1;

            CellStyle csLBtmPrc = dgBidAsk.Styles.Add("LastBtmPrc");
            csLBtmPrc.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csLBtmPrc.ForeColor = ColorSetting.Instance.MiniPrice;
            csLBtmPrc.BackColor = ColorSetting.Instance.MiniPriceBg;

            csLBtmPrc.Border.Color = ColorSetting.Instance.ColorBtmPrc;
            csLBtmPrc.Border.Style = BorderStyleEnum.Double;
            csLBtmPrc.Border.Width = 1;
            CellStyle csBidPat = dgBidAsk.Styles.Add("BidSz");
            csBidPat.Font = new Font("Arial", size, Global.PersonalSetting.MiniTradeFontBidAskBold, GraphicsUnit.Pixel, 0x88);
            csBidPat.ForeColor = ColorSetting.Instance.ColorTopPrc;
            csBidPat.BackColor = ColorSetting.Instance.ColorBC;
            CellStyle csAskPat = dgBidAsk.Styles.Add("AskSz");
            csAskPat.Font = new Font("Arial", size, Global.PersonalSetting.MiniTradeFontBidAskBold, GraphicsUnit.Pixel, 0x88);
            csAskPat.ForeColor = ColorSetting.Instance.ColorBtmPrc;
            csAskPat.BackColor = ColorSetting.Instance.ColorSC;
            CellStyle csHigh = dgBidAsk.Styles.Add("HighPrcMark");
            csHigh.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csHigh.ForeColor = Color.White;
            csHigh.BackColor = Color.Pink;
            CellStyle csLow = dgBidAsk.Styles.Add("LowPrcMark");
            csLow.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csLow.ForeColor = Color.White;
            csLow.BackColor = Color.LightGreen;
            CellStyle csLastHigh = dgBidAsk.Styles.Add("LastHighPrcMark");
            csLastHigh.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csLastHigh.ForeColor = ColorSetting.Instance.MiniPrice;
            csLastHigh.BackColor = ColorSetting.Instance.MiniPriceBg;
            csLastHigh.Border.Color = Color.Pink;
            csLastHigh.Border.Style = BorderStyleEnum.Double;
            csLastHigh.Border.Width = 1;
            CellStyle csLastLow = dgBidAsk.Styles.Add("LastLowPrcMark");
            csLastLow.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csLastLow.ForeColor = ColorSetting.Instance.MiniPrice;
            csLastLow.BackColor = ColorSetting.Instance.MiniPriceBg;
            csLastLow.Border.Color = Color.LightGreen;
            csLastLow.Border.Style = BorderStyleEnum.Double;
            csLastLow.Border.Width = 1;
            CellStyle csHighPrc = dgBidAsk.Styles.Add("HighPrc");
            csHighPrc.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csHighPrc.ForeColor = Color.White;
            csHighPrc.BackColor = Color.Pink;
            CellStyle csLowPrc = dgBidAsk.Styles.Add("LowPrc");
            csLowPrc.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csLowPrc.ForeColor = Color.White;
            csLowPrc.BackColor = Color.LightGreen;
            CellStyle csLastHighPrc = dgBidAsk.Styles.Add("LastHighPrc");
            csLastHighPrc.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csLastHighPrc.ForeColor = ColorSetting.Instance.MiniPrice;
            csLastHighPrc.BackColor = ColorSetting.Instance.MiniPriceBg;
            csLastHighPrc.Border.Color = Color.Pink;
            csLastHighPrc.Border.Style = BorderStyleEnum.Double;
            csLastHighPrc.Border.Width = 1;
            CellStyle csLastLowPrc = dgBidAsk.Styles.Add("LastLowPrc");
            csLastLowPrc.Font = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Pixel, 0x88);
            csLastLowPrc.ForeColor = ColorSetting.Instance.MiniPrice;
            csLastLowPrc.BackColor = ColorSetting.Instance.MiniPriceBg;
            csLastLowPrc.Border.Color = Color.LightGreen;
            csLastLowPrc.Border.Style = BorderStyleEnum.Double;
            csLastLowPrc.Border.Width = 1;

            #region 新增欄位內容

            //先從Index=0開始
            Int32 j = -1;

            // j starts at -1 and is incremented after each Cols.Add, so the settings that follow
            // address columns 0 to 3 by index.
            dgBidAsk.Cols.Add();
            j++;
            dgBidAsk.Cols[j].Caption = "買";
            dgBidAsk.Cols[j].Name = "BidSz";
            dgBidAsk.Cols[j].DataType = typeof(UInt16);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Style.ForeColor = ColorSetting.Instance.ColorB;
            dgBidAsk.Cols[j].StyleFixed.BackColor = ColorSetting.Instance.ColorTopPrc;

            //Price mark
            dgBidAsk.Cols.Add();
            j++;
            dgBidAsk.Cols[j].Caption = "PriceMark";
            dgBidAsk.Cols[j].Name = "PriceMark";
            dgBidAsk.Cols[j].DataType = typeof(UInt16);
            // PriceMark stays in the grid, hidden, because the owner-draw handler reads each row's
            // mark from it through intColPriceMark.
            dgBidAsk.Cols[j].Visible = false;
            intColPriceMark = j;//記錄索引值


            dgBidAsk.Cols.Add();
            j++;
            dgBidAsk.Cols[j].Caption = "價格";
            dgBidAsk.Cols[j].Name = "Price";
            // The Price column takes the shared Price style, so its font, colours and alignment
            // come from that style.
            dgBidAsk.Cols[j].Style = dgBidAsk.Styles["Price"];
            intColPrice = j; //記錄索引值

            dgBidAsk.Cols.Add();
            j++;
            dgBidAsk.Cols[j].Caption = "賣";
            dgBidAsk.Cols[j].Name = "AskSz";
            dgBidAsk.Cols[j].DataType = typeof(UInt16);
            dgBidAsk.Cols[j].Format = "####";
            dgBidAsk.Cols[j].TextAlign = TextAlignEnum.RightBottom;
            dgBidAsk.Cols[j].TextAlignFixed = TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[j].Style.ForeColor = ColorSetting.Instance.ColorS;
            dgBidAsk.Cols[j].StyleFixed.BackColor = ColorSetting.Instance.ColorBtmPrc;

            // Cuts the grid down to the four configured columns, dropping any further columns the
            // data binding created.
            dgBidAsk.Cols.Count = j + 1;

            #endregion

            // Bid and ask colours are set again by name after the column setup, which adds the
            // ColorBC and ColorSC cell backgrounds.
            dgBidAsk.Cols["BidSz"].StyleFixed.BackColor = ColorSetting.Instance.ColorTopPrc;
            dgBidAsk.Cols["BidSz"].Style.ForeColor = ColorSetting.Instance.ColorB;
            dgBidAsk.Cols["BidSz"].Style.BackColor = ColorSetting.Instance.ColorBC;

            dgBidAsk.Cols["AskSz"].StyleFixed.BackColor = ColorSetting.Instance.ColorBtmPrc;
            dgBidAsk.Cols["AskSz"].Style.ForeColor = ColorSetting.Instance.ColorS;
            dgBidAsk.Cols["AskSz"].Style.BackColor = ColorSetting.Instance.ColorSC;

            // Owner-draw mode makes BestGrid_OwnerDrawCell run for the cells, letting it swap in
            // the LastPrice style.
            dgBidAsk.DrawMode = DrawModeEnum.OwnerDraw;
            dgBidAsk.OwnerDrawCell += BestGrid_OwnerDrawCell;

            // Keeps the 2:3:2 column split when the docked grid changes size.
            dgBidAsk.Resize += new EventHandler(CenterOrderWizard_Resize);
        }

        /// <summary>
        /// Highlights the centre price cell. When drawing the Price column it reads the row's
        /// hidden PriceMark and uses the LastPrice style where the mark is 5. Exceptions are logged
        /// and not rethrown, so a bad cell does not break painting.
        /// </summary>
        private void BestGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                // Header rows and rows past the end are drawn normally.
                if (e.Row < dgBidAsk.Rows.Fixed || e.Row >= dgBidAsk.Rows.Count) return;

                if (dgBidAsk[e.Row, e.Col] == null) return;

                if (e.Col == intColPrice)
                {
                    // Mark 0 is the top row and is skipped. Only mark 5, the row priced at 最新報價
                    // when the prices were last computed, gets LastPrice.
                    UInt16 pMark= (UInt16)dgBidAsk[e.Row, intColPriceMark];

                    if(pMark > 0)//表資料標記大於0則呈現
                    {
                        //索引值5為最新成交價
                        if(pMark == 5)
                        {
                            e.Style = dgBidAsk.Styles["LastPrice"];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Flushing each time keeps the entry in the log even if the process ends soon
                // after.
                Global.swLog.WriteLine("BRIVATIX7205 BestGrid_OwnerDrawCell: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }


        /// <summary>
        /// Splits the grid width into sevenths: bid and ask take two each and price takes three. A
        /// 211-pixel grid gives wh = 30, so the columns are 60, 90 and 60 pixels.
        /// </summary>
        void CenterOrderWizard_Resize(object sender, EventArgs e)
        {
            int wh = dgBidAsk.Width / 7;
            dgBidAsk.Cols["BidSz"].Width = dgBidAsk.Cols["AskSz"].Width = (wh * 2);
            dgBidAsk.Cols["Price"].Width = (wh * 3);
        }

        private void dgBidAsk_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
        {
            // Presses on or outside the grid edge are logged and ignored before HitTest runs.
            if (e.X <= 0 || e.X >= dgBidAsk.Width || e.Y <= 0 || e.Y >= dgBidAsk.Height)
            {
                Logger.TraceLogFlush("MiniTradePlus dgBidAsk_BeforeMouseDown() e.X=" + e.X + ",e.Y=" + e.Y);
                return;
            }
            HitTestInfo hi = dgBidAsk.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Left)
            {
                // The current cell moves to the clicked cell even for header rows; those then
                // return without sending an order.
                dgBidAsk.Row = hi.Row;
                dgBidAsk.Col = hi.Column;
                if (hi.Row < dgBidAsk.Rows.Fixed) return;
                // Only the bid and ask columns send orders; clicking a price does nothing. The
                // row's Double price is turned into text with the Price column's format, so with
                // format 0.0 a price of 102.5 is sent as "102.5".
                if (dgBidAsk.Cols[hi.Column].Name == "BidSz")
                {
                    string price = ((Double)dgBidAsk[hi.Row, "Price"]).ToString(dgBidAsk.Cols["Price"].Format);
                    frm72052.miniTradePlus1.SendOrder(Order.YOrder.SideEnum.Buy, price, false);
                }
                else if (dgBidAsk.Cols[hi.Column].Name == "AskSz")
                {
                    string price = ((Double)dgBidAsk[hi.Row, "Price"]).ToString(dgBidAsk.Cols["Price"].Format);
                    frm72052.miniTradePlus1.SendOrder(Order.YOrder.SideEnum.Sell, price, false);
                }
            }
        }

        /// <summary>
        /// Same focus handling as the parent-form handler, for mouse-ups on the grid itself.
        /// </summary>
        private void dgBidAsk_MouseUp(object sender, MouseEventArgs e)
        {
            if (frm72052.miniTradePlus1.txtQty.Focused == false)
            {
                frm72052.miniTradePlus1.txtQty.Focus();
            }
            else
            {
                frm72052.miniTradePlus1.txtQty.SelectAll();
            }
        }

        /// <summary>
        /// Standard designer disposal: components is disposed only when disposing is true and the
        /// container exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the grid is read-only, cannot be sorted, dragged or resized by the user,
        /// has no scroll bars and fills the control. Its base styles come from the resource file,
        /// the grid's mouse handlers are wired here, and Load is hooked to the control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CenterOrderWizard));
            this.dgBidAsk = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).BeginInit();
            this.SuspendLayout();
            // 
            // dgBidAsk
            // 
            this.dgBidAsk.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgBidAsk.AllowEditing = false;
            this.dgBidAsk.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.dgBidAsk.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.dgBidAsk.AutoResize = false;
            this.dgBidAsk.BackColor = System.Drawing.SystemColors.Window;
            this.dgBidAsk.ColumnInfo = "5,0,0,0,0,90,Columns:0{TextAlignFixed:CenterBottom;}\t1{TextAlignFixed:CenterBottom;}\t2{TextAlignFixed:CenterBottom;}\t3{TextAlignFixed:CenterBottom;}\t4{TextAlignFixed:CenterBottom;}\t";
            this.dgBidAsk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgBidAsk.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Manual;
            this.dgBidAsk.ExtendLastCol = true;
            this.dgBidAsk.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgBidAsk.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgBidAsk.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dgBidAsk.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.dgBidAsk.Location = new System.Drawing.Point(0, 0);
            this.dgBidAsk.Name = "dgBidAsk";
            this.dgBidAsk.Rows.Count = 1;
            this.dgBidAsk.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgBidAsk.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.dgBidAsk.ShowSort = false;
            this.dgBidAsk.Size = new System.Drawing.Size(211, 208);
            this.dgBidAsk.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("dgBidAsk.Styles"));
            this.dgBidAsk.TabIndex = 35;
            this.dgBidAsk.TabStop = false;
            this.dgBidAsk.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.dgBidAsk_BeforeMouseDown);
            this.dgBidAsk.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgBidAsk_MouseUp);
            // 
            // CenterOrderWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.dgBidAsk);
            this.Name = "CenterOrderWizard";
            this.Size = new System.Drawing.Size(211, 208);
            this.Load += new System.EventHandler(this.CenterOrderWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
