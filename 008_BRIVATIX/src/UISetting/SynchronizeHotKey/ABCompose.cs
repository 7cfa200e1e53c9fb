using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UISetting.SynchronizeHotKey
{
    /// <summary>
    /// One A/B synchronised set on screen (7223, 72231): the A side (aSymbol1) above the first B
    /// leg (bSymbol1). Set shows a set of Global.ABSyn; the controls write their changes into it
    /// (_ABInfo) as they happen.
    /// </summary>
    public class ABCompose : UserControl
    {
        public ASymbol aSymbol1;
        public BSymbol bSymbol1;
        public ASymbolInfo _ABInfo = new ASymbolInfo();

        public ABCompose()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.aSymbol1 = new ASymbol();
            this.bSymbol1 = new BSymbol();
            this.SuspendLayout();
            // 
            // aSymbol1
            // 
            this.aSymbol1.Dock = DockStyle.Top;
            this.aSymbol1.Name = "aSymbol1";
            this.aSymbol1.Size = new Size(370, 84);
            this.aSymbol1.TabIndex = 0;
            // 
            // bSymbol1
            // 
            this.bSymbol1.Dock = DockStyle.Fill;
            this.bSymbol1.Name = "bSymbol1";
            this.bSymbol1.Size = new Size(370, 80);
            this.bSymbol1.TabIndex = 1;
            // 
            // ABCompose
            // 
            this.Controls.Add(this.bSymbol1);
            this.Controls.Add(this.aSymbol1);
            this.Name = "ABCompose";
            this.Size = new Size(372, 168);
            this.ResumeLayout(false);
        }

        /// <summary>Shows the set; the set keeps two B legs (the second stays unused here).</summary>
        public void Set(ASymbolInfo info)
        {
            _ABInfo = info;
            while (_ABInfo.BInfo.Count < 2)
                _ABInfo.BInfo.Add(new BSymbolInfo());
            aSymbol1.Set(_ABInfo);
            bSymbol1.Set(_ABInfo.BInfo[0]);
        }

        /// <summary>Ends the screen's use of the set: the last account choices are written into it.</summary>
        public void Close()
        {
            _ABInfo.Group = aSymbol1.ucGroupAccount1.Group;
            _ABInfo.Account = aSymbol1.ucGroupAccount1.Account;
            _ABInfo.SalesID = aSymbol1.ucGroupAccount1.SalesID;
            _ABInfo.Broker = aSymbol1.ucGroupAccount1.Broker;
            _ABInfo.GroupB = aSymbol1.ucGroupAccount2.Group;
            _ABInfo.AccountB = aSymbol1.ucGroupAccount2.Account;
            _ABInfo.SalesIDB = aSymbol1.ucGroupAccount2.SalesID;
            _ABInfo.BrokerB = aSymbol1.ucGroupAccount2.Broker;
        }
    }
}
