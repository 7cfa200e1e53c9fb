/*
 * A dialog for applying for bulk orders. The user enters an initiating code, up to four
 * comma-separated participant codes and up to ten order rows. btnOK_Click checks the connection,
 * the participants and each row's lots against rules for its product type, then asks for
 * confirmation. It then builds SendInfo entries, maps each broker_id to a cm_id through
 * brivatix7227.P06 and passes the result to brivatix7227.NewB21 before closing. brivatix7227 must
 * be assigned before the form loads, because both Load and the click handler use it without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.UISetting;

namespace BRIVATIX
{
    public partial class BRIVATIX72273 : Form
    {
        public BRIVATIX7227 brivatix7227;

        public BRIVATIX72273()
        {
            // When DesignMode is true the constructor returns before InitializeComponent, so no
            // child controls exist.
            if (DesignMode) return;

            InitializeComponent();
        }

        #region ※ 查詢權限OO

        #region Event

        #region btnOK 送出
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The connection is checked before any input, so nothing is validated while
            // disconnected.
            if (!brivatix7227.FTransport.IsConnected())
            {
                lib.ShowErrorBox("未連線!! 無法下單鉅額，請重啟 7227");
                return;
            }

            double price = 0;
            int qty = 0;

            //防呆資料
            if (tbxParticipant_fcm_id.Text.Trim() == "" || tbxParticipant_fcm_id.Text.Trim().Length < 5)
            {
                MessageBox.Show("請填參與期貨商!!");
                return;
            }

            foreach (var item in orderInfoList)
            {
                // Rows whose exchange value is "KEYIN" are skipped during validation only. The
                // order-building loop below still reads them.
                if (item.fcSymbol.SelectedExchangeValue == "KEYIN") continue;

                qty = lib.ConvertSafe<int>(item.txtQty.Text);
                price = lib.ConvertSafe<double>(item.txtPrice.Text);

                // The first row with zero lots and zero price ends validation, so rows below it
                // are never checked here.
                if (qty == 0 && price == 0)
                {
                    break;
                }
                // A row with exactly one of price or lots at zero rejects the whole application.
                if ((qty == 0 && price != 0) || (qty != 0 && price == 0))
                {
                    MessageBox.Show("請填所有價位及口數是否填正確!!");
                    return;
                }
                // Products whose code starts with "RH" or "RT" are tested first and need at least
                // 50 lots, whatever their futures/option type.
                if (item.fcSymbol.SelectedCommodityValue.Substring(0, 2) == "RH" || item.fcSymbol.SelectedCommodityValue.Substring(0, 2) == "RT")
                {
                    if (qty < 50)
                    {
                        MessageBox.Show("人民幣商品單筆不可少於50口");
                        return;
                    }
                }
                else if (item.fcSymbol.SelectedCP.ToString() == "F") //期貨
                {
                    // A future under 100 lots is still allowed if any row with the same two-letter
                    // prefix is a non-future with at least 200 lots; an "MX" future may also lean
                    // on a "TX" row. For example, MX future 30 lots plus a TX option row of 200
                    // passes. The inner scan covers all ten rows, including those after a blank
                    // row.
                    if (qty < 100)
                    {
                        bool YesSend = false;
                        foreach (var item2 in orderInfoList)
                        {
                            if (item.fcSymbol.SelectedCommodityValue.Substring(0, 2) == item2.fcSymbol.SelectedCommodityValue.Substring(0, 2)
                                || (item.fcSymbol.SelectedCommodityValue.Substring(0, 2) == "MX" && item2.fcSymbol.SelectedCommodityValue.Substring(0, 2) == "TX")
                                )
                            {
                                if (item2.fcSymbol.SelectedCP.ToString() != "F" && item2.txtQty.Text.Trim() != "" && lib.ConvertSafe<int>(item2.txtQty.Text) >= 200)
                                {
                                    YesSend = true;
                                    break;
                                }
                            }
                        }

                        if (YesSend == false)
                        {
                            MessageBox.Show("期貨單筆不可少於100口");
                            return;
                        }
                    }
                }
                else //選擇權
                {
                    // Options need at least 200 lots.
                    if (qty < 200)
                    {
                        MessageBox.Show("選擇權單筆不可少於200口");
                        return;
                    }
                }
                // The 10000-lot ceiling applies to every product type after its minimum check.
                if (qty > 10000)
                {
                    MessageBox.Show("單筆不可超過一萬口");
                    return;
                }
            }

            // Button2 (Cancel) is the default, so pressing Enter does not confirm.
            if (MessageBox.Show("確定申請?", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                return;

            #region 準備委託單
            // Orders are built in row order, and the first row with a zero price or zero lots
            // stops the loop.
            List<BRIVATIX7227.SendInfo> ActionList = new List<BRIVATIX7227.SendInfo>();
            foreach (var item in orderInfoList)
            {

                BRIVATIX7227.SendInfo SendInfo = new BRIVATIX7227.SendInfo();//準備 SendInfo
                // The typed price is scaled by the symbol's Price_Sft. For example, 15.5 with
                // Price_Sft 100 gives 1550.
                SendInfo.price = lib.ConvertSafe<double>(item.txtPrice.Text) * item.fcSymbol.Price_Sft;//價格
                SendInfo.lots = lib.ConvertSafe<int>(item.txtQty.Text);
                if (SendInfo.price == 0)
                {
                    break;
                }
                if (SendInfo.lots == 0)
                {
                    break;
                }
                SendInfo.commodx = item.fcSymbol.SelectedSymbol.ToString();//商品

                SendInfo.bs = item.BS;
                ActionList.Add(SendInfo);
            }
            #endregion

            // An empty list means the first row had no usable order, so nothing is sent.
            if (ActionList.Count > 0)
            {
                //參與的期貨商檢查
                string[] Mrs_Broker_ID = tbxParticipant_fcm_id.Text.ToUpper().Trim().Split(',');//所有參與商

                // Counting comes from the comma split, so "A,B,C,D,E" is five entries and is
                // rejected.
                if (Mrs_Broker_ID.Length > 4)
                {
                    MessageBox.Show("最多4個參與商!!");
                    return;
                }

                //cm_id 和 broker_id(營業員的broker) 做轉換(找對甲方再下單)
                try
                {
                    for (int i = 0; i < Mrs_Broker_ID.Length; i++)
                    {
                        // Each code is replaced in place by the cm_id of the first P06 row with
                        // that broker_id. Quotes are doubled so the Select filter stays well
                        // formed. With no match, indexing [0] throws, and the catch aborts the
                        // whole application.
                        Mrs_Broker_ID[i] = brivatix7227.P06.Select("broker_id = '" + Mrs_Broker_ID[i].ToUpper().Trim().Replace("'", "''") + "'")[0]["cm_id"].ToString();
                    }
                }
                catch
                {
                    MessageBox.Show("找不到參與商");
                    return;
                }

                try
                {
                    brivatix7227.fcm_code = tbxfcm_id.Text.ToUpper().Trim();
                    // The initiator's code is stored on brivatix7227 before its cm_id is looked up, so
                    // fcm_code changes even when the lookup fails.
                    brivatix7227.fcm_id = brivatix7227.P06.Select("broker_id = '" + brivatix7227.fcm_code.Replace("'", "''") + "'")[0]["cm_id"].ToString();
                }
                catch
                {
                    MessageBox.Show("找不到發起商");
                    return;
                }

                // NewB21 is reached only after every participant and the initiator have resolved
                // to cm_ids. The form closes straight after the call.
                brivatix7227.NewB21(Mrs_Broker_ID, ActionList);
                this.Close();
            }
            else
            {
                MessageBox.Show("沒有委託單");
                return;
            }
        }
        #endregion

        /// <summary>
        /// Hides the panel2, comOpenClose and comStrategyId parts of every row, then fills
        /// orderInfoList in screen order for btnOK_Click to walk.
        /// </summary>
        private void BRIVATIX72273_Load(object sender, EventArgs e)
        {
            simpleOrderUI1.panel2.Visible = false;
            simpleOrderUI2.panel2.Visible = false;
            simpleOrderUI3.panel2.Visible = false;
            simpleOrderUI4.panel2.Visible = false;
            simpleOrderUI5.panel2.Visible = false;
            simpleOrderUI6.panel2.Visible = false;
            simpleOrderUI7.panel2.Visible = false;
            simpleOrderUI8.panel2.Visible = false;
            simpleOrderUI9.panel2.Visible = false;
            simpleOrderUI10.panel2.Visible = false;

            simpleOrderUI1.comOpenClose.Visible = false;
            simpleOrderUI2.comOpenClose.Visible = false;
            simpleOrderUI3.comOpenClose.Visible = false;
            simpleOrderUI4.comOpenClose.Visible = false;
            simpleOrderUI5.comOpenClose.Visible = false;
            simpleOrderUI6.comOpenClose.Visible = false;
            simpleOrderUI7.comOpenClose.Visible = false;
            simpleOrderUI8.comOpenClose.Visible = false;
            simpleOrderUI9.comOpenClose.Visible = false;
            simpleOrderUI10.comOpenClose.Visible = false;

            simpleOrderUI1.comStrategyId.Visible = false;
            simpleOrderUI2.comStrategyId.Visible = false;
            simpleOrderUI3.comStrategyId.Visible = false;
            simpleOrderUI4.comStrategyId.Visible = false;
            simpleOrderUI5.comStrategyId.Visible = false;
            simpleOrderUI6.comStrategyId.Visible = false;
            simpleOrderUI7.comStrategyId.Visible = false;
            simpleOrderUI8.comStrategyId.Visible = false;
            simpleOrderUI9.comStrategyId.Visible = false;
            simpleOrderUI10.comStrategyId.Visible = false;

            orderInfoList.Add(simpleOrderUI1);
            orderInfoList.Add(simpleOrderUI2);
            orderInfoList.Add(simpleOrderUI3);
            orderInfoList.Add(simpleOrderUI4);
            orderInfoList.Add(simpleOrderUI5);
            orderInfoList.Add(simpleOrderUI6);
            orderInfoList.Add(simpleOrderUI7);
            orderInfoList.Add(simpleOrderUI8);
            orderInfoList.Add(simpleOrderUI9);
            orderInfoList.Add(simpleOrderUI10);

            //商品開放
            string[] CommodityArr = ByServer.Get("lib", "鉅額可交易商品").Split(',');
            string strCondition = "";
            for (int i = 0; i < CommodityArr.Length; i++)
            {
                // This builds the same filter as the user control, but joins with "or" and no
                // leading space. "TX,MX" gives " Display like 'TX'or Display like 'MX'".
                strCondition = strCondition + " Display like '" + CommodityArr[i] + "'";
                if (i < CommodityArr.Length - 1)
                {
                    strCondition += "or";
                }
            }

            foreach (var item in orderInfoList)
            {
                // Flex display follows brivatix7227.rbnFlex as it stands when the form loads.
                item.fcSymbol.isShowFlex = brivatix7227.rbnFlex.Checked;
                item.fcSymbol.SetDisplayLimit("(\t" + strCondition + ") ");

                // Both row-level flex flags mirror the symbol picker's flag, so all three match
                // the radio button's state at load.
                item.IsOnlyShowFlex = brivatix7227.rbnFlex.Checked;
                item.IsShowFlex = brivatix7227.rbnFlex.Checked;
            }

            //發起商，非管理者才能使用，且無法輸入其他發起商
            if (brivatix7227.Identity == "")
            {
                // With an empty Identity the field stays editable, pre-filled with "F021". The
                // caret is placed after that text so the user can finish typing the code.
                tbxfcm_id.Text = "F021";
                tbxfcm_id.SelectionStart = tbxfcm_id.Text.Length;
                tbxfcm_id.Focus();
            }
            else
            {
                // Otherwise the initiator is fixed to brivatix7227.fcm_code and the example hint is
                // hidden.
                tbxfcm_id.Text = brivatix7227.fcm_code;
                tbxfcm_id.Enabled = false;
                label6.Visible = false;
            }
        }
        #endregion
        #endregion

    }
}
