/*
 * Hosts one `ABCompose` control and persists its setup through the form's setting store. Load
 * reads symbol A, symbol B, the A and B group/account/sales IDs, tick index, `itbA`/`itbB`,
 * quantity mode, three average-tick texts and same/opposite order, and pushes each into the child
 * controls. After each value is assigned, the matching handler is called explicitly, so dependent
 * state updates regardless of whether an event fired. Closing writes the same keys back from
 * `_ABInfo` and the controls, then closes the composite. `ButtonSwitch` forwards to the A-side run
 * button.
 */
#region 畫面上所使用的全部Library
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DallaTor;
using System.Timers;
using BRIVATIX.UISetting.SynchronizeHotKey;
using System.Windows.Forms.DataVisualization.Charting;
#endregion

namespace BRIVATIX
{
    public class BRIVATIX72231 : TBrivatixForm
    {
        private System.ComponentModel.IContainer components;
        public BRIVATIX.UISetting.SynchronizeHotKey.ABCompose abCompose1;

        /// <summary>
        /// `Set` is given a fresh `ASymbolInfo` before Load runs, so the composite already has an
        /// info object when Load fills it.
        /// </summary>
        public BRIVATIX72231()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
            this.abCompose1.Set(new ASymbolInfo());
        }
        /// <summary>
        /// Toggles the A side exactly as its run-button click does, passing null sender and args.
        /// </summary>
        public void ButtonSwitch(string key)
        {
            this.abCompose1.aSymbol1.btnRun_Click(null, null);
        }

        /// <summary>
        /// The rename to "BRIVATIX72231.&lt;guid&gt;" happens before `LoadFormSetting`, so that
        /// call sees the suffixed name. After renaming, the equality test fails, so the name is
        /// kept on any later load.
        /// </summary>
        private void BRIVATIX72231_Load(object sender, EventArgs e)
        {
            if (this.Name == "BRIVATIX72231")
                this.Name = "BRIVATIX72231." + Guid.NewGuid().ToString();

            LoadFormSetting();
            TitleBarButton_SettingChange();

            // Builds a packet from the saved symbol A, lets `lib.FillPacketBySymbol` complete it,
            // then hands it to the A side and refreshes the shown name.
            TMessagePacket msg = new TMessagePacket();
            msg.Symbol = GetSettingItem<string>("SymbolA");
            lib.FillPacketBySymbol(msg);
            this.abCompose1.aSymbol1.Packet = msg;        // 刷新显示
            this.abCompose1.aSymbol1.showSymbolName();

            this.abCompose1.bSymbol1.commoditySelect1.SetSymbol(GetSettingItem<string>("SymbolB"));
            //下單條件
            this.abCompose1.aSymbol1.ucGroupAccount1.SetAccount(GetSettingItem<string>("GroupA"), GetSettingItem<string>("AccountA"), GetSettingItem<string>("SalesIDA"));
            // Each `SetAccount` is followed by the selection-committed handler so the account
            // choice is applied as if picked by the user.
            this.abCompose1.aSymbol1.ucGroupAccount1.combo_Actno_SelectionChangeCommitted(null, null);
            this.abCompose1.aSymbol1.ucGroupAccount2.SetAccount(GetSettingItem<string>("GroupB"), GetSettingItem<string>("AccountB"), GetSettingItem<string>("SalesIDB"));
            this.abCompose1.aSymbol1.ucGroupAccount2.combo_Actno_SelectionChangeCommitted(null, null);
            //Tick
            this.abCompose1.bSymbol1.nsTick.SelectedIndex = GetSettingItem<int>("TickIndex");
            //esignal
            this.abCompose1.bSymbol1.itbA.Text = GetSettingItem<string>("itbA");
            this.abCompose1.bSymbol1.itbA_TextChanged(null, null);
            this.abCompose1.bSymbol1.itbB.Text = GetSettingItem<string>("itbB");
            this.abCompose1.bSymbol1.itbB_TextChanged(null, null);
            //數量
            switch (GetSettingItem<string>("rbn"))
            {
                case "1":
                    this.abCompose1.bSymbol1.rbn1.Checked = true;
                    this.abCompose1.bSymbol1.rbn1_CheckedChanged(null, null);
                    break;
                case "2":
                    this.abCompose1.bSymbol1.rbn2.Checked = true;
                    this.abCompose1.bSymbol1.rbn2_CheckedChanged(null, null);
                    break;
                case "3":
                    this.abCompose1.bSymbol1.rbn3.Checked = true;
                    this.abCompose1.bSymbol1.rbn3_CheckedChanged(null, null);
                    break;
            }
            // Each average-tick text is followed by its matching quantity handler, 1 with 1, 2
            // with 2, 3 with 3.
            this.abCompose1.bSymbol1.nsAvgTick1.Text = GetSettingItem<string>("nsAvgTick1");
            this.abCompose1.bSymbol1.txtQty1_TextChanged(null, null);
            this.abCompose1.bSymbol1.nsAvgTick2.Text = GetSettingItem<string>("nsAvgTick2");
            this.abCompose1.bSymbol1.txtQty2_TextChanged(null, null);
            this.abCompose1.bSymbol1.nsAvgTick3.Text = GetSettingItem<string>("nsAvgTick3");
            this.abCompose1.bSymbol1.txtQty3_TextChanged(null, null);
            //依序或反向
            if (GetSettingItem<string>("os") == "2")
                this.abCompose1.bSymbol1.rbnSame.Checked = true;
            else
                this.abCompose1.bSymbol1.rbnOpposite.Checked = true;

            // Called once after either branch, so same/opposite state is applied whichever button
            // was checked.
            this.abCompose1.bSymbol1.rbnOpposite_CheckedChanged(null, null);
        }




        /// <summary>
        /// A and B symbols and accounts come from `_ABInfo` (symbol B from its first `BInfo` entry)
        /// with "true" as the last argument; control values use "false". Every value is written as
        /// type "string", including `TickIndex`, which Load reads back as an int. If no quantity
        /// button is checked, no "rbn" entry is written.
        /// </summary>
        private void BRIVATIX72231_FormClosing(object sender, FormClosingEventArgs e)
        {
            SetSettingItem("string", "SymbolA", this.abCompose1._ABInfo.Symbol, "true");
            SetSettingItem("string", "GroupA", this.abCompose1._ABInfo.Group, "true");
            SetSettingItem("string", "AccountA", this.abCompose1._ABInfo.Account, "true");
            SetSettingItem("string", "SalesIDA", this.abCompose1._ABInfo.SalesID, "true");

            SetSettingItem("string", "SymbolB", this.abCompose1._ABInfo.BInfo[0].Symbol, "true");

            SetSettingItem("string", "GroupB", this.abCompose1._ABInfo.GroupB, "true");
            SetSettingItem("string", "AccountB", this.abCompose1._ABInfo.AccountB, "true");
            SetSettingItem("string", "SalesIDB", this.abCompose1._ABInfo.SalesIDB, "true");

            //Tick
            SetSettingItem("string", "TickIndex", this.abCompose1.bSymbol1.nsTick.SelectedIndex.ToString(), "false");

            //esignal
            SetSettingItem("string", "itbA", this.abCompose1.bSymbol1.itbA.Text, "false");
            SetSettingItem("string", "itbB", this.abCompose1.bSymbol1.itbB.Text, "false");

            //數量 upDown
            if (this.abCompose1.bSymbol1.rbn1.Checked)
                SetSettingItem("string", "rbn", "1", "false");
            else if (this.abCompose1.bSymbol1.rbn2.Checked)
                SetSettingItem("string", "rbn", "2", "false");
            else if (this.abCompose1.bSymbol1.rbn3.Checked)
                SetSettingItem("string", "rbn", "3", "false");

            SetSettingItem("string", "nsAvgTick1", this.abCompose1.bSymbol1.nsAvgTick1.Text, "false");
            SetSettingItem("string", "nsAvgTick2", this.abCompose1.bSymbol1.nsAvgTick2.Text, "false");
            SetSettingItem("string", "nsAvgTick3", this.abCompose1.bSymbol1.nsAvgTick3.Text, "false");

            //依序或反向
            if (this.abCompose1.bSymbol1.rbnSame.Checked)
                SetSettingItem("string", "os", "2", "false");
            else
                SetSettingItem("string", "os", "1", "false");

            // An exception from closing the composite is logged instead of escaping the closing
            // handler.
            try
            {
                this.abCompose1.Close();
            }
            catch (Exception ex)
            {
                Logger.TraceLog("Error BRIVATIX7223_FormClosing " + ex.ToString());
            }

        }

        public static int TotalCount = 0;
        private int myCount;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.abCompose1 = new BRIVATIX.UISetting.SynchronizeHotKey.ABCompose();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.SuspendLayout();
            // 
            // abCompose1
            // 
            this.abCompose1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.abCompose1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abCompose1.Location = new System.Drawing.Point(0, 0);
            this.abCompose1.Name = "abCompose1";
            this.abCompose1.Size = new System.Drawing.Size(495, 144);
            this.abCompose1.TabIndex = 1;
            // 
            // BRIVATIX72231
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(495, 144);
            this.Controls.Add(this.abCompose1);
            this.Name = "BRIVATIX72231";
            this.Text = "BRIVATIX[72231]同步下單";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX72231_FormClosing);
            this.Load += new System.EventHandler(this.BRIVATIX72231_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
