/*
 * Lets a form of this type scan the other forms of its kind, switch its option symbol to the
 * opposite call or put, start grouping, and dispose its components. The check walks the forms
 * owned by Global.frmMain and compares symbol, account and the live touch setting. The call/put
 * switch decodes the current symbol, asks the foreign or domestic commodity table for the other
 * side at the same commodity, month and strike, and passes the result to SetSymbol.
 */
using System;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    public partial class BRIVATIX72052 : TBrivatixForm, IHotKey
    {
        /// <summary>
        /// 若檢查有，則同商潛的無法開實單
        /// </summary>
        public bool 檢查是否有同帳號同商品的72052也開啟實單觸價()
        {
            // Returns true when another open BRIVATIX72052 owned by the main form has the same
            // symbol and account and is running live touch orders. Only forms owned by
            // Global.frmMain are checked.
            string sym = this.Packet.Symbol;
            string acc = this.Packet.Account;
            foreach (Form f in Global.frmMain.OwnedForms)
            {
                string name = f.GetType().Name;
                // The runtime type name must equal the string exactly, so a form of a derived type
                // with another name is not counted.
                if (name == "BRIVATIX72052")
                {
                    BRIVATIX72052 fm = (BRIVATIX72052) f;
                    // Comparing miniTradePlus1 references skips this form itself, which would
                    // otherwise match its own symbol and account.
                    if (fm.miniTradePlus1 != this.miniTradePlus1)
                    {
                        if (fm.Packet.Symbol == sym)
                        {
                            if (fm.Packet.Account == acc)
                            {
                                if (fm.miniTradePlus1.wizardSetting.RealTouchRun)
                                    return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        private void lblCPchange_Click(object sender, System.EventArgs e)
        {
            // With no symbol loaded there is nothing to decode, so the click does nothing.
            if (Packet.Symbol != "")
            {
                string sym = Packet.Symbol;
                string commodityID = "";
                string month = "";
                char CP = ' ';
                double strikePrice = 0;
                bool isForeign = false;
                // MonthDecode fills the ref variables. isForeign picks which commodity table is
                // searched, and CP picks the side.
                lib.MonthDecode(sym, ref commodityID, ref month, ref strikePrice, ref CP, ref isForeign);
                string symCP = "";

                if (isForeign)
                {
                    // The filter asks for the opposite side: a decoded 'C' searches cp='P', and
                    // any other CP, including the initial blank, searches cp='C'. For example, a
                    // call at strike 100 looks up the put at strike 100 in the same month.
                    if (CP == 'C')
                        symCP = CommodxHelper.GetCommodxForeign(
                            String.Format("Commodity='{0}' AND month = '{1}' AND Strike_Price = '{2}' AND cp='P'",
                                commodityID, month, strikePrice), "Strike_Price DESC");
                    else
                        symCP = CommodxHelper.GetCommodxForeign(
                            String.Format("Commodity='{0}' AND month = '{1}' AND Strike_Price = '{2}' AND cp='C'",
                                commodityID, month, strikePrice), "Strike_Price DESC");
                }
                else
                {
                    if (CP == 'C')
                        symCP = CommodxHelper.GetCommodx(
                            String.Format("Commodity='{0}' AND month = '{1}' AND Strike_Price = '{2}' AND cp='P'",
                                commodityID, month, strikePrice), "Strike_Price DESC");
                    else
                        symCP = CommodxHelper.GetCommodx(
                            String.Format("Commodity='{0}' AND month = '{1}' AND Strike_Price = '{2}' AND cp='C'",
                                commodityID, month, strikePrice), "Strike_Price DESC");
                }

                // An empty result means no counterpart was found, and the current symbol stays.
                if (symCP != "")
                {
                    Logger.TraceLog("SymCP_Change " + Packet.Symbol + "→" + symCP);
                    // The new packet carries only the found symbol into SetSymbol.
                    var p = new TMessagePacket();
                    p.Symbol = symCP;
                    SetSymbol(p);
                }
            }
        }

        private void btnMakeGroup_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕3_Click(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            // The base class is disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
