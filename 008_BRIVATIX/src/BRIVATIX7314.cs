/*
 * Queries an overseas back-office web service for one account and shows the reply in one
 * owner-drawn grid, in one of four modes chosen by radio buttons: orders, trades, an open-position
 * list and a live position summary. UpdateVerifyInfoPolaris is the single path for a query. It
 * first obtains a login key that is kept for one calendar day. It then calls the matching Show*
 * method to rebuild the DataTable, DataView and grid columns for the mode, and finally fetches XML
 * and copies each record into that table. The account selector, the query button and every radio
 * button all lead to that method, while TradeGrid_OwnerDrawCell colours rows as the grid paints.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;
using BRIVATIX.Lib;

namespace BRIVATIX
{
    /// <summary>
    /// State shared across calls lives in the login key fields, the table fields and the one
    /// DataView bound to TradeGrid. Each query rebuilds the view for the selected mode instead of
    /// reusing the previous one.
    /// </summary>
    public class BRIVATIX7314 : TBrivatixForm
    {
        /// <summary>
        /// Login key taken from the login page reply and sent as the UK parameter on every data
        /// request. It is empty until it is loaded from ByServer or fetched.
        /// </summary>
        string UK = "";
        /// <summary>
        /// Date on which UK was obtained, in yyyy/MM/dd form. The empty string also marks "not yet
        /// loaded from ByServer", so the shared values are read once per form instance, unless
        /// ByServer hands back an empty date, in which case they are read again on the next query.
        /// </summary>
        string UKDate = "";
        public BRIVATIX7314()
        {
            this.Is顯示右上小框 = false;
            InitializeComponent();

            // This call must follow InitializeComponent, because TradeGrid and contextMenu2 are
            // created there and are null before it runs.
            this.AddFlexGridEvent(TradeGrid, null, contextMenu2);
        }

        /// <summary>
        /// Load handler. It registers the title-bar Button1 item without resetting it to default,
        /// tells the account selector which column names hold the account and the sales id, and
        /// routes the selector's account change to combo_Actno_SelectedIndexChanged so that picking
        /// an account re-runs the query.
        /// </summary>
        private void BRIVATIX7314_Load(object sender, EventArgs e)
        {
            SettingInit(false);
            UcGroupAccount.AccountColumnName = "acno";
            UcGroupAccount.SalesIdColumnName = "sales_id";
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = new EventHandler(combo_Actno_SelectedIndexChanged);
            // The hook is assigned on the line above before this direct call with null arguments,
            // so anything this call raises through Ext_Actno_SelectedIndexChanged already reaches
            // this form.
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);
        }

        /// <summary>
        /// Runs one complete query for the selected account and mode. The login key step sits
        /// outside the try block, so an exception from that request or from ByServer reaches the
        /// caller instead of the warning box. Everything after it is caught. The grid is rebuilt
        /// before the data request is sent, so if the request or the parsing fails, the user sees
        /// the new mode's columns holding only the rows added before the failure.
        /// </summary>
        public void UpdateVerifyInfoPolaris()
        {
            // One helper instance serves both the login request and the data request; its Url is
            // set again before each GET.
            HttpHelper http = new HttpHelper();
            string responseContent = "";

            string strLoginURL = "";
            string strIP = "";

            // The base address and the login query string both come from ByServer; channel=YT is
            // appended after whatever UKGetString holds.
            strIP = ByServer.GetEachTime("lib", "UKIP");
            strLoginURL = strIP + "/FutureGLWeb/login/atmOnlineLogin.aspx?" + ByServer.GetEachTime("lib", "UKGetString") + "&channel=YT";

            //如果 session 沒東西是產生，是上次產生的，或是過了1天了重新產生。否測取出設定。
            if (UKDate == "") { UKDate = ByServer.GetEachTime("lib", "UKDate"); UK = ByServer.GetEachTime("lib", "UK"); }
            // The date test is a plain string comparison with today's date formatted the same way.
            // A key fetched on an earlier day is therefore replaced on the first query of a new
            // day, and within one day only the first query sends the login request.
            if (UK == "" || UKDate != DateTime.Now.ToString("yyyy/MM/dd"))
            {
                http.Url = strLoginURL;
                // The login reply is only searched for the key with a regular expression. It is
                // never parsed as XML, so it does not have to be well-formed.
                responseContent = http.Get("");
                // The greedy (.*) runs to the last </UK> on the same line, because . does not
                // cross a newline; a body containing <UK>ab</UK> yields the key ab. When the
                // pattern never matches, UK keeps its previous value, which may still be empty,
                // and that value is sent on the data request.
                Regex r = new Regex("<UK>(.*)</UK>");
                if (r.IsMatch(responseContent))
                {
                    // Only the first match is used; m.Groups[1] is the text captured between the
                    // tags.
                    Match m = r.Matches(responseContent)[0];
                    UK = m.Groups[1].Value;
                    // The date and key go back to ByServer so later form instances skip the login
                    // request on the same day; a reply without <UK> stores nothing.
                    ByServer.Set("lib", "UKDate", DateTime.Now.ToString("yyyy/MM/dd"));
                    ByServer.Set("lib", "UK", UK);
                }
            }

            try
            {
                // Account and sales id come from the account selector. An empty account ends the
                // query silently, after the key step and before any Show* call, so the grid keeps
                // the previous mode's columns and rows.
                string sno = UcGroupAccount.GetAccount();
                string salesID = UcGroupAccount.GetSaleID();
                if (sno == "")
                    return;

                // The radio buttons choose both the table builder and the service page. rbnOI2 has
                // no test of its own: the live position mode is the final else, which is also
                // taken when none of the other three buttons is checked.
                if (rbnOrder.Checked)
                {
                    ShowOrder();
                    // actno is the account with the sales id appended, unless the id is 0000 or
                    // 000. For example, account 1234567 with id 12 is sent as actno=123456712, and
                    // with id 0000 as actno=1234567. company comes from AcnoGetBranchFull for the
                    // same account. The order and trade pages also get enttype=A; the two position
                    // pages do not.
                    http.Url = strIP + "/FutureGLWeb/fotordG.aspx?" + "UK=" + UK + "&actno=" + sno + ((salesID == "0000" || salesID == "000") ? "" : salesID) + "&company=" + BRIVATIXOrderLib.AcnoGetBranchFull(sno) + "&enttype=A";
                }
                else if (rbnTrade.Checked)
                {
                    ShowTrade();
                    http.Url = strIP + "/FutureGLWeb/fbtdtr.aspx?" + "UK=" + UK + "&actno=" + sno + ((salesID == "0000" || salesID == "000") ? "" : salesID) + "&company=" + BRIVATIXOrderLib.AcnoGetBranchFull(sno) + "&enttype=A";
                }
                else if (rbnOI.Checked)
                {
                    ShowOI();
                    http.Url = strIP + "/FutureGLWeb/fowopt.aspx?" + "UK=" + UK + "&actno=" + sno + ((salesID == "0000" || salesID == "000") ? "" : salesID) + "&company=" + BRIVATIXOrderLib.AcnoGetBranchFull(sno);
                }
                else
                {
                    ShowOI2();
                    http.Url = strIP + "/FutureGLWeb/foi068.aspx?" + "UK=" + UK + "&actno=" + sno + ((salesID == "0000" || salesID == "000") ? "" : salesID) + "&company=" + BRIVATIXOrderLib.AcnoGetBranchFull(sno);
                }
                // In the order and trade modes, Show* has just built a new OrderTable, so this
                // empties a table that is already empty. In the two position modes, it empties the
                // table left over from an earlier order or trade query, which is no longer bound
                // to the grid.
                if (OrderTable != null)
                {
                    OrderTable.Clear();
                }

                // UTF-8 decoding is set here, after the login request has already gone out, and it
                // applies to this second GET.
                http.Encode = System.Text.Encoding.UTF8;
                responseContent = http.Get("");

                XmlDocument doc = new XmlDocument();
                // LoadXml throws on an empty or malformed body. That lands in the catch below
                // before any row has been added, leaving the freshly built grid empty.
                doc.LoadXml(responseContent);
                XmlElement root = doc.DocumentElement;
                if (rbnOrder.Checked)
                {
                    // SelectNodes with a bare name matches only direct children of the root
                    // element. If there are none, the loop adds nothing and the grid shows just
                    // its headers.
                    XmlNodeList Lt = root.SelectNodes("fotord");
                    string tmpStr = "";
                    for (int rowCount = 0; rowCount < Lt.Count; rowCount++)
                    {
                        // Every listed child element must be present. SelectSingleNode returns
                        // null for a missing one, and reading InnerText then throws. The rows
                        // added before that record stay, and the remaining records are skipped
                        // with a warning.
                        DataRow row = OrderTable.NewRow();
                        row["orddt"] = Lt[rowCount].SelectSingleNode("orddt").InnerText;
                        row["ordno"] = Lt[rowCount].SelectSingleNode("ordno").InnerText;
                        tmpStr = Lt[rowCount].SelectSingleNode("ordtype").InnerText;
                        // The four order-type codes become Chinese labels. Any other code falls to
                        // default and leaves ordtype as DBNull, so that cell shows nothing for the
                        // row.
                        switch (tmpStr)
                        {
                            case "MKT":
                                row["ordtype"] = "市價";
                                break;
                            case "LMT":
                                row["ordtype"] = "限價";
                                break;
                            case "STP":
                                row["ordtype"] = "停損市價";
                                break;
                            case "SWL":
                                row["ordtype"] = "停損限價";
                                break;
                            default:
                                break;
                        }
                        // The remaining fields are copied as raw strings with no numeric parsing,
                        // so prices and quantities keep the service's own formatting.
                        row["ps"] = Lt[rowCount].SelectSingleNode("ps").InnerText;
                        row["exh"] = Lt[rowCount].SelectSingleNode("exh").InnerText;
                        row["comno"] = Lt[rowCount].SelectSingleNode("comno").InnerText;
                        row["comym"] = Lt[rowCount].SelectSingleNode("comym").InnerText;
                        row["qty"] = Lt[rowCount].SelectSingleNode("qty").InnerText;
                        row["trdqty"] = Lt[rowCount].SelectSingleNode("trdqty").InnerText;
                        row["utprice"] = Lt[rowCount].SelectSingleNode("utprice").InnerText;
                        row["stkprice"] = Lt[rowCount].SelectSingleNode("stkprice").InnerText;
                        row["cp"] = Lt[rowCount].SelectSingleNode("cp").InnerText;
                        row["triggerprice"] = Lt[rowCount].SelectSingleNode("triggerprice").InnerText;
                        row["ordtime"] = Lt[rowCount].SelectSingleNode("ordtime").InnerText;
                        row["dtover"] = Lt[rowCount].SelectSingleNode("dtover").InnerText;
                        row["status"] = Lt[rowCount].SelectSingleNode("status").InnerText;
                        row["closetrd"] = Lt[rowCount].SelectSingleNode("closetrd").InnerText;
                        // Rows.Add puts each row straight into the table that DvDetail wraps, so
                        // the grid shows it without rebinding.
                        OrderTable.Rows.Add(row);
                    }
                }
                else if (rbnTrade.Checked)
                {
                    // Trade records come from fbtdtr children and go into OrderTable, which
                    // ShowTrade has just rebuilt with trade columns in place of the order ones.
                    XmlNodeList Lt = root.SelectNodes("fbtdtr");
                    string tmpStr = "";
                    for (int rowCount = 0; rowCount < Lt.Count; rowCount++)
                    {
                        DataRow row = OrderTable.NewRow();
                        row["trddt"] = Lt[rowCount].SelectSingleNode("trddt").InnerText;
                        row["ordno"] = Lt[rowCount].SelectSingleNode("ordno").InnerText;
                        // Same code-to-label mapping as in the order mode; unknown codes leave the
                        // cell empty here too.
                        tmpStr = Lt[rowCount].SelectSingleNode("ordtype").InnerText;
                        switch (tmpStr)
                        {
                            case "MKT":
                                row["ordtype"] = "市價";
                                break;
                            case "LMT":
                                row["ordtype"] = "限價";
                                break;
                            case "STP":
                                row["ordtype"] = "停損市價";
                                break;
                            case "SWL":
                                row["ordtype"] = "停損限價";
                                break;
                            default:
                                break;
                        }
                        row["ps"] = Lt[rowCount].SelectSingleNode("ps").InnerText;
                        row["exh"] = Lt[rowCount].SelectSingleNode("exh").InnerText;
                        row["comno"] = Lt[rowCount].SelectSingleNode("comno").InnerText;
                        row["comym"] = Lt[rowCount].SelectSingleNode("comym").InnerText;
                        row["qty"] = Lt[rowCount].SelectSingleNode("qty").InnerText;
                        // The XML element trdprc1 fills the table column trdprc, which is the name
                        // the trade grid column uses.
                        row["trdprc"] = Lt[rowCount].SelectSingleNode("trdprc1").InnerText;
                        row["trdtm"] = Lt[rowCount].SelectSingleNode("trdtm").InnerText;
                        row["dtover"] = Lt[rowCount].SelectSingleNode("dtover").InnerText;
                        row["stkprice"] = Lt[rowCount].SelectSingleNode("stkprice").InnerText;
                        row["cp"] = Lt[rowCount].SelectSingleNode("cp").InnerText;
                        OrderTable.Rows.Add(row);
                    }
                }
                else if (rbnOI.Checked)
                {
                    // Open-position records go into OITable, created by ShowOI earlier in this
                    // call. Twelve of its twenty-three columns are filled here; the rest stay
                    // DBNull.
                    XmlNodeList Lt = root.SelectNodes("fowopt");
                    for (int rowCount = 0; rowCount < Lt.Count; rowCount++)
                    {
                        DataRow row = OITable.NewRow();
                        row["trddt"] = Lt[rowCount].SelectSingleNode("trddt").InnerText;
                        row["ordno"] = Lt[rowCount].SelectSingleNode("ordno").InnerText;
                        row["ps"] = Lt[rowCount].SelectSingleNode("ps").InnerText;
                        row["exh"] = Lt[rowCount].SelectSingleNode("exh").InnerText;
                        row["comno"] = Lt[rowCount].SelectSingleNode("comno").InnerText;
                        row["comym"] = Lt[rowCount].SelectSingleNode("comym").InnerText;
                        row["qty"] = Lt[rowCount].SelectSingleNode("qty").InnerText;
                        row["trdprc1"] = Lt[rowCount].SelectSingleNode("trdprc1").InnerText;
                        row["prtlos"] = Lt[rowCount].SelectSingleNode("prtlos").InnerText;
                        row["dtover"] = Lt[rowCount].SelectSingleNode("dtover").InnerText;
                        row["stkprice"] = Lt[rowCount].SelectSingleNode("stkprice").InnerText;
                        row["cp"] = Lt[rowCount].SelectSingleNode("cp").InnerText;
                        OITable.Rows.Add(row);
                    }
                }
                else
                {
                    // The live position page nests its records one level deeper, so this path
                    // selects foi068 elements inside the foi068s children of the root. The
                    // upper-case element names must match exactly, because XML names are
                    // case-sensitive.
                    XmlNodeList Lt = root.SelectNodes("foi068s/foi068");
                    for (int rowCount = 0; rowCount < Lt.Count; rowCount++)
                    {
                        // Eighteen of OI2Table's thirty-two columns are filled. exh, MKTPRC,
                        // BORDQTY, SORDQTY and the numbered price columns stay DBNull. A row whose
                        // CALLPUT is not N is still added to the table, but the view's filter
                        // keeps it out of the grid.
                        DataRow row = OI2Table.NewRow();
                        row["COMNO"] = Lt[rowCount].SelectSingleNode("COMNO").InnerText;
                        row["COMYM"] = Lt[rowCount].SelectSingleNode("COMYM").InnerText;
                        row["BSOPTQTY"] = Lt[rowCount].SelectSingleNode("BSOPTQTY").InnerText;
                        row["SSOPTQTY"] = Lt[rowCount].SelectSingleNode("SSOPTQTY").InnerText;
                        row["BTRDQTY"] = Lt[rowCount].SelectSingleNode("BTRDQTY").InnerText;
                        row["STRDQTY"] = Lt[rowCount].SelectSingleNode("STRDQTY").InnerText;
                        row["BTRDPRC"] = Lt[rowCount].SelectSingleNode("BTRDPRC").InnerText;
                        row["STRDPRC"] = Lt[rowCount].SelectSingleNode("STRDPRC").InnerText;
                        row["BOSTQTY"] = Lt[rowCount].SelectSingleNode("BOSTQTY").InnerText;
                        row["SOSTQTY"] = Lt[rowCount].SelectSingleNode("SOSTQTY").InnerText;
                        row["BCOPTQTY"] = Lt[rowCount].SelectSingleNode("BCOPTQTY").InnerText;
                        row["SCOPTQTY"] = Lt[rowCount].SelectSingleNode("SCOPTQTY").InnerText;
                        row["BCOPTPRC1"] = Lt[rowCount].SelectSingleNode("BCOPTPRC1").InnerText;
                        row["SCOPTPRC1"] = Lt[rowCount].SelectSingleNode("SCOPTPRC1").InnerText;
                        row["BPRTLOS"] = Lt[rowCount].SelectSingleNode("BPRTLOS").InnerText;
                        row["SPRTLOS"] = Lt[rowCount].SelectSingleNode("SPRTLOS").InnerText;
                        row["STKPRC"] = Lt[rowCount].SelectSingleNode("STKPRC").InnerText;
                        row["CALLPUT"] = Lt[rowCount].SelectSingleNode("CALLPUT").InnerText;
                        OI2Table.Rows.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure after the key step, from the account lookup to a missing XML
                // element, is reported by its message in a warning box owned by this form. The
                // query then ends with whatever rows were already added.
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// The single view bound to TradeGrid. Each Show* method replaces it, so it always wraps
        /// the table of the mode built most recently.
        /// </summary>
        private System.Data.DataView DvDetail;
        /// <summary>
        /// Used by both the order and the trade modes, with a different column set in each.
        /// ShowOrder and ShowTrade each assign a new instance.
        /// </summary>
        private System.Data.DataTable OrderTable;
        private System.Data.DataTable TradeTable;
        /// <summary>
        /// Table for the open-position list, rebuilt by ShowOI.
        /// </summary>
        private System.Data.DataTable OITable;
        /// <summary>
        /// Table for the live position summary. Rows reach the grid only through the filtered and
        /// sorted view set up in ShowOI2.
        /// </summary>
        private System.Data.DataTable OI2Table;

        /// <summary>
        /// Builds a new empty order table with seventeen string columns, binds a fresh view of it
        /// to TradeGrid, and configures grid column positions 0 through 15. It runs before the data
        /// request, so the grid is reset even when that request later fails.
        /// </summary>
        private void ShowOrder()
        {
            OrderTable = new System.Data.DataTable("Order");
            OrderTable.Columns.Add("orddt", typeof(System.String));
            OrderTable.Columns.Add("ordno", typeof(System.String));
            OrderTable.Columns.Add("ordtype", typeof(System.String));
            OrderTable.Columns.Add("ps", typeof(System.String));
            OrderTable.Columns.Add("exh", typeof(System.String));
            OrderTable.Columns.Add("comno", typeof(System.String));
            OrderTable.Columns.Add("comym", typeof(System.String));
            OrderTable.Columns.Add("stkprice", typeof(System.String));
            OrderTable.Columns.Add("cp", typeof(System.String));
            OrderTable.Columns.Add("qty", typeof(System.String));
            OrderTable.Columns.Add("trdqty", typeof(System.String));
            OrderTable.Columns.Add("utprice", typeof(System.String));
            OrderTable.Columns.Add("triggerprice", typeof(System.String));
            OrderTable.Columns.Add("ordtime", typeof(System.String));
            OrderTable.Columns.Add("dtover", typeof(System.String));
            OrderTable.Columns.Add("status", typeof(System.String));
            OrderTable.Columns.Add("closetrd", typeof(System.String));
            // CaseSensitive makes the view's filter and sort comparisons exact-case. This order
            // view uses neither, so the setting only matters if one is added.
            OrderTable.CaseSensitive = true;

            // An empty filter and sort show every current row in insertion order, which is the
            // order of the records in the XML.
            DvDetail = new DataView(OrderTable, "", "", System.Data.DataViewRowState.CurrentRows);
            TradeGrid.SetDataBinding(DvDetail, "");

            // The Buy and Sell styles take their colours from the shared ColorSetting instance.
            // TradeGrid_OwnerDrawCell looks them up by these exact names.
            var style = this.TradeGrid.Styles.Add("Buy");
            style.ForeColor = ColorSetting.Instance.ColorB;
            style.BackColor = ColorSetting.Instance.ColorBC;
            var style2 = this.TradeGrid.Styles.Add("Sell");
            style2.ForeColor = ColorSetting.Instance.ColorS;
            style2.BackColor = ColorSetting.Instance.ColorSC;

            #region 欄寬
            // TradeCol starts at -1 so that each block's increment yields the index of the column
            // it configures: 0 for the first block and 15 for the last one here.
            int TradeCol = -1;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "交易日期";
            TradeGrid.Cols[TradeCol].Name = "orddt";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "委託單號";
            TradeGrid.Cols[TradeCol].Name = "ordno";
            TradeGrid.Cols[TradeCol].Width = 60;
            // TextAlign sets the data cells and TextAlignFixed sets the header cells. Blocks that
            // set only TextAlign, like this one, leave the header alignment at the grid's default.
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "單據類別";
            TradeGrid.Cols[TradeCol].Name = "ordtype";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "商品代號";
            TradeGrid.Cols[TradeCol].Name = "comno";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "商品月份";
            TradeGrid.Cols[TradeCol].Name = "comym";
            TradeGrid.Cols[TradeCol].Width = 50;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "履約價";
            TradeGrid.Cols[TradeCol].Name = "stkprice";
            TradeGrid.Cols[TradeCol].Width = 70;
            // Prices and quantities are right-aligned, while codes, dates and flags are centred;
            // the other modes follow the same split.
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "C/P";
            TradeGrid.Cols[TradeCol].Name = "cp";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "買賣";
            TradeGrid.Cols[TradeCol].Name = "ps";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "委託價";
            TradeGrid.Cols[TradeCol].Name = "utprice";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols[TradeCol].Caption = "停損價";
            TradeGrid.Cols[TradeCol].Name = "triggerprice";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "數量";
            TradeGrid.Cols[TradeCol].Name = "qty";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "成交量";
            TradeGrid.Cols[TradeCol].Name = "trdqty";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols[TradeCol].Caption = "下單時間";
            TradeGrid.Cols[TradeCol].Name = "ordtime";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "當沖";
            TradeGrid.Cols[TradeCol].Name = "dtover";
            TradeGrid.Cols[TradeCol].Width = 30;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "狀態說明";
            TradeGrid.Cols[TradeCol].Name = "status";
            TradeGrid.Cols[TradeCol].Width = 120;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "已結";
            TradeGrid.Cols[TradeCol].Name = "closetrd";
            TradeGrid.Cols[TradeCol].Width = 30;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // Assigning Cols.Count = TradeCol + 1, here 16, fixes the grid's column count at the
            // positions configured above.
            this.TradeGrid.Cols.Count = TradeCol + 1;
            // Each mode gives the grid its own name (TradeGridOrder, TradeGridTrade, TradeGridOI,
            // TradeGridOI2), and the name is set before TChangeStyleForm is created from the grid
            // on the next lines.
            this.TradeGrid.Name = "TradeGridOrder";
            #endregion

            // ModifyField runs on a TChangeStyleForm that is never shown; the dialog itself is
            // opened only by btnChangeStyle_Click.
            var changeStyleForm = new BRIVATIX.TChangeStyleForm(this.TradeGrid, false);
            changeStyleForm.ModifyField();
        }
        /// <summary>
        /// Same pattern as ShowOrder, for trades. It builds a new OrderTable with fifteen string
        /// columns and an unfiltered view, and configures grid positions 0 through 11. firm and
        /// abbr are columns that the trade loop does not fill.
        /// </summary>
        private void ShowTrade()
        {
            OrderTable = new System.Data.DataTable("Order");
            OrderTable.Columns.Add("ordno", typeof(System.String));
            OrderTable.Columns.Add("ordtype", typeof(System.String));
            OrderTable.Columns.Add("exh", typeof(System.String));
            OrderTable.Columns.Add("firm", typeof(System.String));
            OrderTable.Columns.Add("ps", typeof(System.String));
            OrderTable.Columns.Add("abbr", typeof(System.String));
            OrderTable.Columns.Add("comym", typeof(System.String));
            OrderTable.Columns.Add("cp", typeof(System.String));
            OrderTable.Columns.Add("stkprice", typeof(System.String));
            OrderTable.Columns.Add("qty", typeof(System.String));
            OrderTable.Columns.Add("trdprc", typeof(System.String));
            OrderTable.Columns.Add("comno", typeof(System.String));
            OrderTable.Columns.Add("trddt", typeof(System.String));
            OrderTable.Columns.Add("trdtm", typeof(System.String));
            OrderTable.Columns.Add("dtover", typeof(System.String));
            OrderTable.CaseSensitive = true;

            DvDetail = new DataView(OrderTable, "", "", System.Data.DataViewRowState.CurrentRows);
            TradeGrid.SetDataBinding(DvDetail, "");

            var style = this.TradeGrid.Styles.Add("Buy");
            style.ForeColor = ColorSetting.Instance.ColorB;
            style.BackColor = ColorSetting.Instance.ColorBC;
            var style2 = this.TradeGrid.Styles.Add("Sell");
            style2.ForeColor = ColorSetting.Instance.ColorS;
            style2.BackColor = ColorSetting.Instance.ColorSC;

            #region 欄寬
            int TradeCol = -1;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "交易日期";
            TradeGrid.Cols[TradeCol].Name = "trddt";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "委託單號";
            TradeGrid.Cols[TradeCol].Name = "ordno";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "單據類別";
            TradeGrid.Cols[TradeCol].Name = "ordtype";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "商品代號";
            TradeGrid.Cols[TradeCol].Name = "comno";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "商品月份";
            TradeGrid.Cols[TradeCol].Name = "comym";
            TradeGrid.Cols[TradeCol].Width = 50;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "履約價";
            TradeGrid.Cols[TradeCol].Name = "stkprice";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "C/P";
            TradeGrid.Cols[TradeCol].Name = "cp";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "買賣";
            TradeGrid.Cols[TradeCol].Name = "ps";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            // The trade loop fills this trdprc column from the XML element trdprc1.
            TradeGrid.Cols[TradeCol].Caption = "成交價";
            TradeGrid.Cols[TradeCol].Name = "trdprc";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeCol = TradeCol + 1;

            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "成交量";
            TradeGrid.Cols[TradeCol].Name = "qty";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols[TradeCol].Caption = "下單時間";
            TradeGrid.Cols[TradeCol].Name = "trdtm";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "當沖";
            TradeGrid.Cols[TradeCol].Name = "dtover";
            TradeGrid.Cols[TradeCol].Width = 30;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // Twelve positions are kept: Cols.Count becomes 12.
            this.TradeGrid.Cols.Count = TradeCol + 1;
            this.TradeGrid.Name = "TradeGridTrade";
            #endregion

            var changeStyleForm = new BRIVATIX.TChangeStyleForm(this.TradeGrid, false);
            changeStyleForm.ModifyField();
        }
        /// <summary>
        /// Builds OITable with twenty-three string columns for the open-position list and
        /// configures ten grid positions. This mode runs only when rbnOI is checked, and the
        /// designer leaves that button invisible.
        /// </summary>
        private void ShowOI()
        {
            OITable = new System.Data.DataTable("OI");
            OITable.Columns.Add("trddt", typeof(System.String));
            OITable.Columns.Add("ps", typeof(System.String));
            OITable.Columns.Add("qty", typeof(System.String));
            OITable.Columns.Add("comno", typeof(System.String));
            OITable.Columns.Add("comym", typeof(System.String));
            OITable.Columns.Add("stkprice", typeof(System.String));
            OITable.Columns.Add("cp", typeof(System.String));
            OITable.Columns.Add("exh", typeof(System.String));
            OITable.Columns.Add("mktpre1", typeof(System.String));
            OITable.Columns.Add("mktp1", typeof(System.String));
            OITable.Columns.Add("mktp2", typeof(System.String));
            OITable.Columns.Add("mktp3", typeof(System.String));
            OITable.Columns.Add("prtlos", typeof(System.String));
            OITable.Columns.Add("ordno", typeof(System.String));
            OITable.Columns.Add("trdprc1", typeof(System.String));
            OITable.Columns.Add("trdpc1", typeof(System.String));
            OITable.Columns.Add("trdpc2", typeof(System.String));
            OITable.Columns.Add("trdpc3", typeof(System.String));
            OITable.Columns.Add("prtlos1", typeof(System.String));
            OITable.Columns.Add("currency", typeof(System.String));
            OITable.Columns.Add("dtover", typeof(System.String));
            OITable.Columns.Add("im", typeof(System.String));
            OITable.Columns.Add("fee", typeof(System.String));
            OITable.CaseSensitive = true;

            // Unlike the live position view, this view has no filter and no sort.
            DvDetail = new DataView(OITable, "", "", System.Data.DataViewRowState.CurrentRows);
            TradeGrid.SetDataBinding(DvDetail, "");

            var style = this.TradeGrid.Styles.Add("Buy");
            style.ForeColor = ColorSetting.Instance.ColorB;
            style.BackColor = ColorSetting.Instance.ColorBC;
            var style2 = this.TradeGrid.Styles.Add("Sell");
            style2.ForeColor = ColorSetting.Instance.ColorS;
            style2.BackColor = ColorSetting.Instance.ColorSC;
            #region 欄寬
            int TradeCol = -1;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "成交日期";
            TradeGrid.Cols[TradeCol].Name = "trddt";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "委託單號";
            TradeGrid.Cols[TradeCol].Name = "ordno";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "商品代號";
            TradeGrid.Cols[TradeCol].Name = "comno";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "商品月份";
            TradeGrid.Cols[TradeCol].Name = "comym";
            TradeGrid.Cols[TradeCol].Width = 50;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "履約價";
            TradeGrid.Cols[TradeCol].Name = "stkprice";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeCol = TradeCol + 1;

            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "C/P";
            TradeGrid.Cols[TradeCol].Name = "cp";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "買賣";
            TradeGrid.Cols[TradeCol].Name = "ps";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "未平倉損益";
            TradeGrid.Cols[TradeCol].Name = "prtlos";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "未平倉口數";
            TradeGrid.Cols[TradeCol].Name = "qty";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "當沖";
            TradeGrid.Cols[TradeCol].Name = "dtover";
            TradeGrid.Cols[TradeCol].Width = 30;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // Ten positions are kept: Cols.Count becomes 10.
            this.TradeGrid.Cols.Count = TradeCol + 1;
            this.TradeGrid.Name = "TradeGridOI";
            #endregion

            var changeStyleForm = new BRIVATIX.TChangeStyleForm(this.TradeGrid, false);
            changeStyleForm.ModifyField();
        }
        /// <summary>
        /// Builds the live position summary: OI2Table with thirty-two string columns, a filtered
        /// and sorted view, and twenty grid positions. Only COMNO, COMYM and the buy and sell
        /// average-price and quantity columns are left visible.
        /// </summary>
        private void ShowOI2()
        {
            OI2Table = new System.Data.DataTable("OI2");
            OI2Table.Columns.Add("exh", typeof(System.String));
            OI2Table.Columns.Add("COMNO", typeof(System.String));
            OI2Table.Columns.Add("COMYM", typeof(System.String));
            OI2Table.Columns.Add("CALLPUT", typeof(System.String));
            OI2Table.Columns.Add("STKPRC", typeof(System.String));
            OI2Table.Columns.Add("MKTPRC", typeof(System.String));
            OI2Table.Columns.Add("BSOPTQTY", typeof(System.String));
            OI2Table.Columns.Add("SSOPTQTY", typeof(System.String));
            OI2Table.Columns.Add("BORDQTY", typeof(System.String));
            OI2Table.Columns.Add("SORDQTY", typeof(System.String));
            OI2Table.Columns.Add("BTRDQTY", typeof(System.String));
            OI2Table.Columns.Add("BTRDPRC", typeof(System.String));
            OI2Table.Columns.Add("STRDQTY", typeof(System.String));
            OI2Table.Columns.Add("STRDPRC", typeof(System.String));
            OI2Table.Columns.Add("BOSTQTY", typeof(System.String));
            OI2Table.Columns.Add("SOSTQTY", typeof(System.String));
            OI2Table.Columns.Add("BCOPTQTY", typeof(System.String));
            OI2Table.Columns.Add("SCOPTQTY", typeof(System.String));
            OI2Table.Columns.Add("BCOPTPRC1", typeof(System.String));
            OI2Table.Columns.Add("BCOPTPRC2", typeof(System.String));
            OI2Table.Columns.Add("BCOPTPRC3", typeof(System.String));
            OI2Table.Columns.Add("SCOPTPRC1", typeof(System.String));
            OI2Table.Columns.Add("SCOPTPRC2", typeof(System.String));
            OI2Table.Columns.Add("SCOPTPRC3", typeof(System.String));
            OI2Table.Columns.Add("BPRTLOS", typeof(System.String));
            OI2Table.Columns.Add("SPRTLOS", typeof(System.String));
            OI2Table.Columns.Add("BTRDPRC1", typeof(System.String));
            OI2Table.Columns.Add("BTRDPRC2", typeof(System.String));
            OI2Table.Columns.Add("BTRDPRC3", typeof(System.String));
            OI2Table.Columns.Add("STRDPRC1", typeof(System.String));
            OI2Table.Columns.Add("STRDPRC2", typeof(System.String));
            OI2Table.Columns.Add("STRDPRC3", typeof(System.String));
            OI2Table.CaseSensitive = true;

            // The filter keeps only rows whose CALLPUT is exactly N. Because CaseSensitive is set,
            // a value of n is hidden too, as is an empty or missing value.
            string strFilter = "CALLPUT = 'N'"; //只顯示個股
            // BPRTLOS is a string column, so the descending sort compares text, not amounts. For
            // example, 9 is placed before 10 and before 100, because the first character decides.
            string strOrder = "BPRTLOS DESC";

            DvDetail = new DataView(OI2Table, strFilter, strOrder, System.Data.DataViewRowState.CurrentRows);

            TradeGrid.SetDataBinding(DvDetail, "");

            C1.Win.C1FlexGrid.CellStyle styleBuy = this.TradeGrid.Styles.Add("Buy");
            styleBuy.ForeColor = ColorSetting.Instance.ColorB;
            styleBuy.BackColor = ColorSetting.Instance.ColorBC;
            C1.Win.C1FlexGrid.CellStyle styleSell = this.TradeGrid.Styles.Add("Sell");
            styleSell.ForeColor = ColorSetting.Instance.ColorS;
            styleSell.BackColor = ColorSetting.Instance.ColorSC;

            #region 欄寬
            int TradeCol = -1;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "商品代號";
            TradeGrid.Cols[TradeCol].Name = "COMNO";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "商品月份";
            TradeGrid.Cols[TradeCol].Name = "COMYM";
            TradeGrid.Cols[TradeCol].Width = 60;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "C/P";
            TradeGrid.Cols[TradeCol].Name = "CALLPUT";
            TradeGrid.Cols[TradeCol].Width = 40;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            // CALLPUT is hidden; because of the view's filter, every row that does appear would
            // show N here.
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "履約價";
            TradeGrid.Cols[TradeCol].Name = "STKPRC";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "昨留買";
            TradeGrid.Cols[TradeCol].Name = "BSOPTQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            // From here through SOSTQTY, the quantity and average columns stay in the grid but are
            // hidden. They can only be shown again through the column-settings dialog, if it
            // offers that.
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "昨留賣";
            TradeGrid.Cols[TradeCol].Name = "SSOPTQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "本委買";
            TradeGrid.Cols[TradeCol].Name = "BORDQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "本委賣";
            TradeGrid.Cols[TradeCol].Name = "SORDQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "目前成買";
            TradeGrid.Cols[TradeCol].Name = "BTRDQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "目前成買均";
            TradeGrid.Cols[TradeCol].Name = "BTRDPRC";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "目前成賣";
            TradeGrid.Cols[TradeCol].Name = "STRDQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "目前成賣均";
            TradeGrid.Cols[TradeCol].Name = "STRDPRC";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "本日平倉買";
            TradeGrid.Cols[TradeCol].Name = "BOSTQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "本日平倉賣";
            TradeGrid.Cols[TradeCol].Name = "SOSTQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            // The buy trio BCOPTPRC1, BCOPTQTY and BPRTLOS is the set of columns that
            // TradeGrid_OwnerDrawCell checks against BCOPTQTY. The sell trio below mirrors it with
            // SCOPTQTY.
            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "買-均價";
            TradeGrid.Cols[TradeCol].Name = "BCOPTPRC1";
            TradeGrid.Cols[TradeCol].Width = 80;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "買-口數";
            TradeGrid.Cols[TradeCol].Name = "BCOPTQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "買-即時損益";
            TradeGrid.Cols[TradeCol].Name = "BPRTLOS";
            TradeGrid.Cols[TradeCol].Width = 80;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            // BPRTLOS is hidden even though the view sorts on it, so the rows appear ordered by a
            // value the user cannot see.
            TradeGrid.Cols[TradeCol].Visible = false;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "賣-均價";
            TradeGrid.Cols[TradeCol].Name = "SCOPTPRC1";
            TradeGrid.Cols[TradeCol].Width = 80;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "賣-口數";
            TradeGrid.Cols[TradeCol].Name = "SCOPTQTY";
            TradeGrid.Cols[TradeCol].Width = 70;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            TradeCol = TradeCol + 1;
            TradeGrid.Cols.Add();
            TradeGrid.Cols[TradeCol].Caption = "賣-即時損益";
            TradeGrid.Cols[TradeCol].Name = "SPRTLOS";
            TradeGrid.Cols[TradeCol].Width = 80;
            TradeGrid.Cols[TradeCol].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            TradeGrid.Cols[TradeCol].Visible = false;

            // Twenty positions are kept: Cols.Count becomes 20.
            this.TradeGrid.Cols.Count = TradeCol + 1;
            this.TradeGrid.Name = "TradeGridOI2";
            #endregion

            var changeStyleForm = new BRIVATIX.TChangeStyleForm(this.TradeGrid, false);
            changeStyleForm.ModifyField();
        }
        /// <summary>
        /// Reached through the account selector's Ext_Actno_SelectedIndexChanged hook set in the
        /// Load handler, so each account change re-queries in the current mode.
        /// </summary>
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVerifyInfoPolaris();
        }

        /// <summary>
        /// The query button runs the same full query. This also refetches the login key if the day
        /// has changed since the key was obtained.
        /// </summary>
        private void butQuery_Click(object sender, EventArgs e)
        {
            UpdateVerifyInfoPolaris();
        }

        /// <summary>
        /// Called for every cell the grid paints, because DrawMode is OwnerDraw. It draws nothing
        /// itself: it only changes the row style or blanks e.Text, and the grid then paints with
        /// those values. Header rows are skipped so they keep their own look.
        /// </summary>
        private void TradeGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (e.Row < this.TradeGrid.Rows.Fixed)
                return;
            // In the order, trade and open-position modes, the ps column decides the row colour. B
            // gives the Buy style, S gives the Sell style, and any other value leaves the row
            // style as it was. The style applies to the whole row, not only to the ps cell.
            if (this.TradeGrid.Cols[e.Col].Name == "ps")
            {
                if ((string)((C1.Win.C1FlexGrid.C1FlexGridBase)this.TradeGrid)[e.Row, "ps"] == "B")
                {
                    this.TradeGrid.Rows[e.Row].Style = this.TradeGrid.Styles["Buy"];
                }
                else if ((string)((C1.Win.C1FlexGrid.C1FlexGridBase)this.TradeGrid)[e.Row, "ps"] == "S")
                {
                    this.TradeGrid.Rows[e.Row].Style = this.TradeGrid.Styles["Sell"];
                }
            }
            else if (this.TradeGrid.Cols[e.Col].Name == "BCOPTQTY" || this.TradeGrid.Cols[e.Col].Name == "BPRTLOS" || this.TradeGrid.Cols[e.Col].Name == "BCOPTPRC1")
            {
                // In the live position mode, each buy-side cell checks the row's BCOPTQTY text.
                // Any value other than the exact string 0 colours the row with Buy. A value of 0
                // makes these three cells draw blank, so a row with BCOPTQTY 0 and SCOPTQTY 3
                // shows only its sell figures.
                if ((string)((C1.Win.C1FlexGrid.C1FlexGridBase)this.TradeGrid)[e.Row, "BCOPTQTY"] != "0")
                {
                    this.TradeGrid.Rows[e.Row].Style = this.TradeGrid.Styles["Buy"];
                }
                else
                {
                    e.Text = "";
                }
            }
            else if (this.TradeGrid.Cols[e.Col].Name == "SCOPTQTY" || this.TradeGrid.Cols[e.Col].Name == "SPRTLOS" || this.TradeGrid.Cols[e.Col].Name == "SCOPTPRC1")
            {
                // The sell side mirrors this with SCOPTQTY and the Sell style. Both sides assign
                // the same row style, so for a row where both quantities are non-zero, the colour
                // comes from whichever side's cell was painted last.
                if ((string)((C1.Win.C1FlexGrid.C1FlexGridBase)this.TradeGrid)[e.Row, "SCOPTQTY"] != "0")
                {
                    this.TradeGrid.Rows[e.Row].Style = this.TradeGrid.Styles["Sell"];
                }
                else
                {
                    e.Text = "";
                }
            }
        }

        /// <summary>
        /// Shared by all four radio buttons. CheckedChanged fires both for the button being cleared
        /// and for the one being set, so the Checked test lets only the newly selected button run
        /// the query, once per switch.
        /// </summary>
        private void rbnOrder_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
                UpdateVerifyInfoPolaris();
        }

        /// <summary>
        /// Handles context menu clicks. The item whose text is 欄位設定, on a menu whose source
        /// control's type is named C1FlexGrid, opens the column-settings dialog and stops there.
        /// Every other item, or the same text coming from another control, goes to the base
        /// handler.
        /// </summary>
        public override void OnContactMenuClick(object sender, EventArgs e)
        {
            if (((System.Windows.Forms.MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                var menu = ((System.Windows.Forms.MenuItem)sender).Text;
                if (menu == "欄位設定")
                {
                    this.btnChangeStyle_Click(null, null);
                    return; //不須再執行下列程式，所以加這行
                }
            }
            base.OnContactMenuClick(sender, e);
        }
        /// <summary>
        /// Opens TChangeStyleForm modally for TradeGrid as it is currently laid out, so the
        /// settings act on the grid of whichever mode was built last.
        /// </summary>
        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            TChangeStyleForm frm = new BRIVATIX.TChangeStyleForm(this.TradeGrid, false);
            frm.ShowDialog();
        }

        /// <summary>
        /// Title-bar Default button. It re-registers the Button1 item with setDefault true, whereas
        /// the Load handler passes false.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }

        /// <summary>
        /// Title-bar Button1 opens the same column-settings dialog as the context menu item.
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            this.btnChangeStyle_Click(null, null);
        }

        /// <summary>
        /// Registers the title-bar item Button1 with the strings 欄位, 設定 and true, passing
        /// setDefault through unchanged. Load and the Default button are its two callers.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            InitSettingItem("Button1", "欄位", "設定", "true", setDefault);
        }

        /// <summary>
        /// The click sender is dropped, and the inherited handler receives null as its argument.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            //TitleBar 的事件，名稱跟sender 不同，所以這邊幫他接
            this.btn右上小框按鈕1_Click(null);
        }

        /// <summary>
        /// When disposing is true, disposes the component container if one exists, then lets the
        /// base form release its own resources. When disposing is false, only the base call runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. A top panel holds the query button, the account selector, the mode
        /// radio buttons and the settings button, and the grid fills the rest of the form. The grid
        /// is read-only, selects whole rows and uses OwnerDraw, so every cell passes through
        /// TradeGrid_OwnerDrawCell. rbnOrder is checked before its CheckedChanged handler is
        /// attached, so building the form starts no query. All four radio buttons share that
        /// handler, and rbnOI is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.TradeGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSetting = new System.Windows.Forms.Button();
            this.groupBox_BS = new System.Windows.Forms.GroupBox();
            this.rbnOI2 = new System.Windows.Forms.RadioButton();
            this.rbnOI = new System.Windows.Forms.RadioButton();
            this.rbnTrade = new System.Windows.Forms.RadioButton();
            this.rbnOrder = new System.Windows.Forms.RadioButton();
            this.butQuery = new System.Windows.Forms.Button();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TradeGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox_BS.SuspendLayout();
            this.SuspendLayout();
            // 
            // TradeGrid
            // 
            this.TradeGrid.AllowEditing = false;
            this.TradeGrid.AutoResize = false;
            this.TradeGrid.BackColor = System.Drawing.SystemColors.Window;
            this.TradeGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.TradeGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.TradeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TradeGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.TradeGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.TradeGrid.Location = new System.Drawing.Point(0, 42);
            this.TradeGrid.Name = "TradeGrid";
            this.TradeGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.TradeGrid.Size = new System.Drawing.Size(857, 673);
            this.TradeGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("");
            this.TradeGrid.TabIndex = 4;
            this.TradeGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.TradeGrid_OwnerDrawCell);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.groupBox1.Controls.Add(this.btnSetting);
            this.groupBox1.Controls.Add(this.groupBox_BS);
            this.groupBox1.Controls.Add(this.butQuery);
            this.groupBox1.Controls.Add(this.UcGroupAccount);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(857, 42);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // btnSetting
            // 
            this.btnSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(829, 13);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 24);
            this.btnSetting.TabIndex = 75;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // groupBox_BS
            // 
            this.groupBox_BS.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_BS.Controls.Add(this.rbnOI2);
            this.groupBox_BS.Controls.Add(this.rbnOI);
            this.groupBox_BS.Controls.Add(this.rbnTrade);
            this.groupBox_BS.Controls.Add(this.rbnOrder);
            this.groupBox_BS.Location = new System.Drawing.Point(393, 6);
            this.groupBox_BS.Name = "groupBox_BS";
            this.groupBox_BS.Size = new System.Drawing.Size(319, 32);
            this.groupBox_BS.TabIndex = 46;
            this.groupBox_BS.TabStop = false;
            // 
            // rbnOI2
            // 
            this.rbnOI2.BackColor = System.Drawing.Color.Transparent;
            this.rbnOI2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbnOI2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rbnOI2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbnOI2.Location = new System.Drawing.Point(120, 8);
            this.rbnOI2.Name = "rbnOI2";
            this.rbnOI2.Size = new System.Drawing.Size(79, 24);
            this.rbnOI2.TabIndex = 77;
            this.rbnOI2.TabStop = true;
            this.rbnOI2.Text = "即時部位";
            this.rbnOI2.UseVisualStyleBackColor = false;
            this.rbnOI2.CheckedChanged += new System.EventHandler(this.rbnOrder_CheckedChanged);
            // 
            // rbnOI
            // 
            this.rbnOI.BackColor = System.Drawing.Color.Transparent;
            this.rbnOI.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbnOI.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rbnOI.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbnOI.Location = new System.Drawing.Point(199, 8);
            this.rbnOI.Name = "rbnOI";
            this.rbnOI.Size = new System.Drawing.Size(114, 24);
            this.rbnOI.TabIndex = 76;
            this.rbnOI.TabStop = true;
            this.rbnOI.Text = "未平倉成交清單";
            this.rbnOI.UseVisualStyleBackColor = false;
            this.rbnOI.Visible = false;
            this.rbnOI.CheckedChanged += new System.EventHandler(this.rbnOrder_CheckedChanged);
            // 
            // rbnTrade
            // 
            this.rbnTrade.BackColor = System.Drawing.Color.Transparent;
            this.rbnTrade.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbnTrade.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rbnTrade.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbnTrade.Location = new System.Drawing.Point(63, 8);
            this.rbnTrade.Name = "rbnTrade";
            this.rbnTrade.Size = new System.Drawing.Size(52, 24);
            this.rbnTrade.TabIndex = 2;
            this.rbnTrade.TabStop = true;
            this.rbnTrade.Text = "成交";
            this.rbnTrade.UseVisualStyleBackColor = false;
            this.rbnTrade.CheckedChanged += new System.EventHandler(this.rbnOrder_CheckedChanged);
            // 
            // rbnOrder
            // 
            this.rbnOrder.BackColor = System.Drawing.Color.Transparent;
            this.rbnOrder.Checked = true;
            this.rbnOrder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbnOrder.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rbnOrder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbnOrder.Location = new System.Drawing.Point(6, 8);
            this.rbnOrder.Name = "rbnOrder";
            this.rbnOrder.Size = new System.Drawing.Size(52, 24);
            this.rbnOrder.TabIndex = 1;
            this.rbnOrder.TabStop = true;
            this.rbnOrder.Text = "委託";
            this.rbnOrder.UseVisualStyleBackColor = false;
            this.rbnOrder.CheckedChanged += new System.EventHandler(this.rbnOrder_CheckedChanged);
            // 
            // butQuery
            // 
            this.butQuery.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.butQuery.Location = new System.Drawing.Point(4, 14);
            this.butQuery.Name = "butQuery";
            this.butQuery.Size = new System.Drawing.Size(52, 24);
            this.butQuery.TabIndex = 45;
            this.butQuery.Text = "查詢";
            this.butQuery.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.butQuery.UseVisualStyleBackColor = false;
            this.butQuery.Click += new System.EventHandler(this.butQuery_Click);
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(62, 14);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 44;
            // 
            // BRIVATIX7314
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(857, 715);
            this.Controls.Add(this.TradeGrid);
            this.Controls.Add(this.groupBox1);
            this.Name = "BRIVATIX7314";
            this.Text = "BRIVATIX[7314]-國外後台查詢";
            this.Load += new System.EventHandler(this.BRIVATIX7314_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TradeGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_BS.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The one grid used by all four modes; each Show* call replaces its binding, its columns
        /// and its name.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid TradeGrid;
        /// <summary>
        /// Context menu created in InitializeComponent and handed to AddFlexGridEvent together with
        /// the grid in the constructor.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Supplies the account and the sales id for each query, and raises the account-change hook
        /// set in the Load handler.
        /// </summary>
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.Button butQuery;
        private System.Windows.Forms.GroupBox groupBox_BS;
        private System.Windows.Forms.RadioButton rbnTrade;
        private System.Windows.Forms.RadioButton rbnOrder;
        private System.Windows.Forms.Button btnSetting;
        /// <summary>
        /// Hidden by the designer. The open-position list mode runs only when this button becomes
        /// checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rbnOI;
        /// <summary>
        /// Not tested directly anywhere: the live position mode is the final else in the query,
        /// taken whenever none of the other three buttons is checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rbnOI2;
    }
}
