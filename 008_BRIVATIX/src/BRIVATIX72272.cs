/*
 * Hosts ten order rows beneath an account picker and, on Load, restricts every row's symbol picker
 * to the products listed in the server setting "鉅額可交易商品". orderInfoList is filled only in Load, so
 * Clear does nothing if it runs before the control has loaded.
 */
using System;
using System.Windows.Forms;
using BRIVATIX.UISetting;

namespace BRIVATIX
{
    public partial class BRIVATIX72272 : UserControl
    {
        #region BRIVATIX7227
        public BRIVATIX72272()
        {
            InitializeComponent();
        }

        #region Event
        //表單初始化
        private void BRIVATIX72272_Load(object sender, EventArgs e)
        {
            // Rows go in top-to-bottom screen order, and orderInfoList is the only collection that
            // Clear walks.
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
                strCondition = strCondition + " Display like '" + CommodityArr[i] + "'";
                if (i < CommodityArr.Length - 1)
                {
                    strCondition += " or";
                }
            }

            foreach (var item in orderInfoList)
            {
                item.fcSymbol.SetDisplayLimit("(\t" + strCondition + ") ");
            }
        }
        #endregion

        #region Method

        public void Clear()
        {
            // Only the price and quantity boxes are emptied. Symbol choices stay as they are.
            foreach (var item in orderInfoList)
            {
                item.txtPrice.Text = "";
                item.txtQty.Text = "";
            }
        }
        #endregion

        #endregion
    }
}
