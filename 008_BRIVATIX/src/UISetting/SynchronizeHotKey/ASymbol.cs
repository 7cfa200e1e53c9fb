/*
 * Edits the A side of a synchronised set held in an ASymbolInfo. Set binds a set and fills the
 * controls; after that, account changes, the symbol dialog and hot key edits all write straight
 * back into that same object. The setting flag keeps the pickers' change callbacks from
 * overwriting the set while Set loads it. The run button flips IsRun, copies it to the first B leg
 * and locks the account and symbol controls while running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Lib;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX.UISetting.SynchronizeHotKey
{
    /// <summary>
    /// A side of an A/B synchronised set: the A symbol, the accounts of the A and B legs, the hot
    /// key, and the run button that switches the set on and off. Every change is written into the
    /// set at once.
    /// </summary>
    public class ASymbol : UserControl
    {
        public ucGroupAccount ucGroupAccount1;
        public ucGroupAccount ucGroupAccount2;
        public TMessagePacket Packet = new TMessagePacket();
        public Button btnRun;
        private Button picSetSymbol;
        private Label lblSymbol;
        private Label lblA;
        private Label lblB;
        private Label lblHotKey;
        private HotKeyTextBox tbxHotKey;

        private ASymbolInfo info = new ASymbolInfo();
        private bool setting = false;

        public ASymbol()
        {
            InitializeComponent();
            // Both pickers share one handler, because any change rewrites the accounts of both
            // legs.
            ucGroupAccount1.Ext_Actno_SelectedIndexChanged = new EventHandler(this.Account_Changed);
            ucGroupAccount2.Ext_Actno_SelectedIndexChanged = new EventHandler(this.Account_Changed);
        }

        private void InitializeComponent()
        {
            this.lblA = new Label();
            this.ucGroupAccount1 = new ucGroupAccount();
            this.lblB = new Label();
            this.ucGroupAccount2 = new ucGroupAccount();
            this.picSetSymbol = new Button();
            this.lblSymbol = new Label();
            this.lblHotKey = new Label();
            this.tbxHotKey = new HotKeyTextBox();
            this.btnRun = new Button();
            this.SuspendLayout();
            // 
            // lblA
            // 
            this.lblA.Location = new Point(2, 5);
            this.lblA.Size = new Size(24, 18);
            this.lblA.Text = "A";
            // 
            // ucGroupAccount1
            // 
            this.ucGroupAccount1.Location = new Point(26, 2);
            this.ucGroupAccount1.Name = "ucGroupAccount1";
            this.ucGroupAccount1.Size = new Size(280, 24);
            this.ucGroupAccount1.TabIndex = 0;
            // 
            // lblB
            // 
            this.lblB.Location = new Point(2, 33);
            this.lblB.Size = new Size(24, 18);
            this.lblB.Text = "B";
            // 
            // ucGroupAccount2
            // 
            this.ucGroupAccount2.Location = new Point(26, 30);
            this.ucGroupAccount2.Name = "ucGroupAccount2";
            this.ucGroupAccount2.Size = new Size(280, 24);
            this.ucGroupAccount2.TabIndex = 1;
            // 
            // picSetSymbol
            // 
            this.picSetSymbol.Location = new Point(2, 58);
            this.picSetSymbol.Name = "picSetSymbol";
            this.picSetSymbol.Size = new Size(44, 23);
            this.picSetSymbol.TabIndex = 2;
            this.picSetSymbol.Text = "商品";
            this.picSetSymbol.UseVisualStyleBackColor = true;
            this.picSetSymbol.Click += new EventHandler(this.picSetSymbol_Click);
            // 
            // lblSymbol
            // 
            this.lblSymbol.BorderStyle = BorderStyle.FixedSingle;
            this.lblSymbol.Location = new Point(50, 58);
            this.lblSymbol.Name = "lblSymbol";
            this.lblSymbol.Size = new Size(140, 23);
            this.lblSymbol.TabIndex = 3;
            this.lblSymbol.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblHotKey
            // 
            this.lblHotKey.Location = new Point(196, 62);
            this.lblHotKey.Size = new Size(32, 18);
            this.lblHotKey.Text = "快鍵";
            // 
            // tbxHotKey
            // 
            this.tbxHotKey.Location = new Point(230, 58);
            this.tbxHotKey.Name = "tbxHotKey";
            this.tbxHotKey.Size = new Size(76, 22);
            this.tbxHotKey.TabIndex = 4;
            this.tbxHotKey.TextChanged += new EventHandler(this.tbxHotKey_TextChanged);
            // 
            // btnRun
            // 
            this.btnRun.Location = new Point(310, 2);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(56, 79);
            this.btnRun.TabIndex = 5;
            this.btnRun.Text = "啟動";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // ASymbol
            // 
            this.Controls.Add(this.lblA);
            this.Controls.Add(this.ucGroupAccount1);
            this.Controls.Add(this.lblB);
            this.Controls.Add(this.ucGroupAccount2);
            this.Controls.Add(this.picSetSymbol);
            this.Controls.Add(this.lblSymbol);
            this.Controls.Add(this.lblHotKey);
            this.Controls.Add(this.tbxHotKey);
            this.Controls.Add(this.btnRun);
            this.Name = "ASymbol";
            this.Size = new Size(370, 84);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>Shows the set: its accounts, symbol, hot key and run state.</summary>
        public void Set(ASymbolInfo aInfo)
        {
            info = aInfo;
            // The account pickers report each selection; the set's stored accounts are applied
            // first and only then read back.
            setting = true;
            ucGroupAccount1.SetAccount(info.Group, info.Account, info.SalesID);
            ucGroupAccount2.SetAccount(info.GroupB, info.AccountB, info.SalesIDB);
            setting = false;
            // A new packet is made each time so no symbol from a previously shown set carries
            // over. An empty Symbol leaves the label blank.
            Packet = new TMessagePacket();
            if (info.Symbol != "")
            {
                Packet.Symbol = info.Symbol;
                // The rest of the packet is filled from the symbol here, before showSymbolName
                // copies Commodity and IsForeign into the set.
                lib.FillPacketBySymbol(Packet);
            }
            showSymbolName();
            tbxHotKey.Text = info.HotKey;
            ShowRun();
        }

        /// <summary>Shows the A symbol and writes it into the set.</summary>
        public void showSymbolName()
        {
            lblSymbol.Text = Packet.Symbol == "" ? "" : lib.chg_option(Packet.Symbol);
            // Called after each symbol change so the set's Symbol, Commodity and IsForeign match
            // Packet.
            info.Symbol = Packet.Symbol;
            info.Commodity = Packet.Commodity;
            info.IsForeign = Packet.IsForeign;
        }

        private void picSetSymbol_Click(object sender, EventArgs e)
        {
            // The dialog works on a copy, and an empty symbol on return keeps the current one.
            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = Packet.Symbol;
            new BRIVATIX_Symbol(packet).ShowDialog(this.FindForm());
            if (packet.Symbol == "") return;
            Packet = packet;
            showSymbolName();
        }

        /// <summary>Writes both legs' accounts into the set.</summary>
        private void Account_Changed(object sender, EventArgs e)
        {
            // Ignored while Set loads stored accounts, so the state between the two SetAccount
            // calls is never written back.
            if (setting) return;
            info.Group = ucGroupAccount1.Group;
            info.Account = ucGroupAccount1.Account;
            info.SalesID = ucGroupAccount1.SalesID;
            info.Broker = ucGroupAccount1.Broker;
            info.GroupB = ucGroupAccount2.Group;
            info.AccountB = ucGroupAccount2.Account;
            info.SalesIDB = ucGroupAccount2.SalesID;
            info.BrokerB = ucGroupAccount2.Broker;
        }

        private void tbxHotKey_TextChanged(object sender, EventArgs e)
        {
            info.HotKey = tbxHotKey.Text;
        }

        /// <summary>Switches the set on or off (the first B leg follows it).</summary>
        public void btnRun_Click(object sender, EventArgs e)
        {
            // Starting needs an A symbol and an A account; stopping needs neither.
            if (!info.IsRun && (info.Symbol == "" || info.Account == ""))
            {
                MessageBox.Show("請設定A腳商品與帳號!!", "同步下單", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Accounts are read once more before the toggle, so the set holds the pickers' current
            // choice even if no change callback fired.
            Account_Changed(sender, e);
            info.IsRun = !info.IsRun;
            // Only the first B leg is switched; any other legs keep their IsUse.
            if (info.BInfo.Count > 0) info.BInfo[0].IsUse = info.IsRun;
            Logger.TraceLog("[同步下單]" + (info.IsRun ? "啟動 " : "停止 ") + info.Symbol + " " + info.Account);
            ShowRun();
        }

        private void ShowRun()
        {
            btnRun.Text = info.IsRun ? "停止" : "啟動";
            btnRun.BackColor = info.IsRun ? Color.LightCoral : SystemColors.Control;
            // While running, the accounts and symbol cannot be changed, but the hot key box stays
            // editable.
            ucGroupAccount1.Enabled = ucGroupAccount2.Enabled = picSetSymbol.Enabled = !info.IsRun;
        }
    }
}
