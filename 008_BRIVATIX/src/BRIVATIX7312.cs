/*
 * Shows the open-position summary for one symbol and account, with the account and symbol selector
 * hidden until the small gold button is pressed. The selector's group-account object is shared
 * with the profit and average-price controls. Symbol or account changes are forwarded to both, and
 * the form Name is rebuilt to carry symbol and account. The chosen symbol and account are stored
 * as SelectSymbol and SelectAccount setting rows on closing and restored on load.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.UserControls;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Newtonsoft.Json;
using BRIVATIX.UserControls.InfoBar;
using C1.Win.C1FlexGrid;
using System.Xml.Serialization;

namespace BRIVATIX
{
    public partial class BRIVATIX7312 : TBrivatixForm
    {
        /// <summary>
        /// Holds the last symbol packet from the selector; it stays null until a symbol is chosen.
        /// </summary>
        TMessagePacket _packet;

        public BRIVATIX7312()
        {
            Is顯示右上小框 = false;
            this.InitializeComponent();
        }

        /// <summary>
        /// 載入表單，配合SettingItem的設定
        /// </summary>
        private void BRIVATIX7312_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            // Runs before the SettingItem rows are read in the loop below.
            LoadFormSetting();

            // The handlers are wired before the restore at the end, so any events that the restore
            // raises reach them.
            accoutCommoditySelect1.ChangeSymbolEven += accoutCommoditySelect1_ChangeSymbolEven;
            accoutCommoditySelect1.UcGroupAccount.Ext_Actno_SelectedIndexChanged = combo_Actno_SelectedIndexChanged;

            // All three controls share one group-account instance, so they read the same
            // selection.
            openInterestProfit1.UcGroupAccount = accoutCommoditySelect1.UcGroupAccount;
            infoAvgPrice1.UcGroupAccount = accoutCommoditySelect1.UcGroupAccount;

            accoutCommoditySelect1.Visible = false;

            TMessagePacket symbol = null;
            string[] account = null;
            
            // If a setting name appears twice, the later row wins.
            foreach (DataRow dr in SettingItem.Rows)
            {
                switch (dr["ItemText"].ToString())
                {
                    case "SelectSymbol":
                        symbol = new TMessagePacket();
                        symbol.Symbol = dr["ItemValue"].ToString();
                        lib.FillPacketBySymbol(symbol);
                        break;
                    case "SelectAccount":
                        // The closing handler writes this value as group, account and SalesID
                        // joined by commas, and SetAccount reads the parts at positions 0, 1 and
                        // 2.
                        account = dr["ItemValue"].ToString().Split(',');
                        break;
                }
            }

            if (symbol != null)
                accoutCommoditySelect1.SetSymbol(symbol);

            if (account != null)
                accoutCommoditySelect1.UcGroupAccount.SetAccount(account[0], account[1], account[2]);
        }

        private void accoutCommoditySelect1_ChangeSymbolEven(TMessagePacket packet)
        {
            openInterestProfit1.PacketChange(packet);
            infoAvgPrice1.PacketChange(packet);
            _packet = packet;
            // The form name encodes symbol and account, for example "BRIVATIX7312.TXF.123".
            this.Name = "BRIVATIX7312." + _packet.Symbol + "." + accoutCommoditySelect1.UcGroupAccount.Account;
        }
        
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            openInterestProfit1.AccountChange();
            infoAvgPrice1.AccountChange();


            if (_packet == null)
            {
                // With no symbol chosen yet, the symbol segment is empty, giving
                // "BRIVATIX7312..123".
                this.Name = "BRIVATIX7312." + "." + accoutCommoditySelect1.UcGroupAccount.Account;
                return;
            }

            this.Name = "BRIVATIX7312." + _packet.Symbol + "." + accoutCommoditySelect1.UcGroupAccount.Account;
        }        
        private void showProfit()
        {
        }
        
        private void showReportList()
        {
        }
        
        private void btnAccount_Click(object sender, EventArgs e)
        {
            // The form height grows or shrinks by the selector's height, which keeps the other
            // controls the same size. While the selector is hidden, the title shows the account,
            // and the previous title stays if reading it throws.
            accoutCommoditySelect1.Visible = !accoutCommoditySelect1.Visible;

            if (accoutCommoditySelect1.Visible)
            {
                this.Height += accoutCommoditySelect1.Height;
                this.Text = "BRIVATIX[7312]簡易在倉";
            }
            else
            {
                this.Height -= accoutCommoditySelect1.Height;
                try
                {
                    this.Text = accoutCommoditySelect1.UcGroupAccount.Account;
                }
                catch
                {
                }
            }
        }
        
        private void BRIVATIX7312_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The symbol is saved only after one has been chosen, but the account triple is always
            // saved.
            if (_packet != null)
                SetSettingItem("String", "SelectSymbol", _packet.Symbol, "false");

            SetSettingItem("String", "SelectAccount", accoutCommoditySelect1.UcGroupAccount.Group + "," + accoutCommoditySelect1.UcGroupAccount.Account + "," + accoutCommoditySelect1.UcGroupAccount.SalesID, "false");
        }
    }
}
