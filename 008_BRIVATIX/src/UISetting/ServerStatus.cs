using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UISetting
{
    /// <summary>
    /// 設定 page listing the servers the program chose at start-up (quote, report and order
    /// connections), as clsInitial records them in serverStatusList.
    /// </summary>
    public class ServerStatus : UserControl
    {
        /// <summary>
        /// Item and server text in the order recorded. A start-up path may record an item more
        /// than once; the later server replaces the earlier one.
        /// </summary>
        public static ServerStatusList serverStatusList = new ServerStatusList();

        private ListView listView1;
        private ColumnHeader columnItem;
        private ColumnHeader columnServer;

        public ServerStatus()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.listView1 = new ListView();
            this.columnItem = new ColumnHeader();
            this.columnServer = new ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.columnItem.Text = "項目";
            this.columnItem.Width = 120;
            this.columnServer.Text = "伺服器";
            this.columnServer.Width = 220;
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnItem, this.columnServer });
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Name = "listView1";
            this.listView1.TabIndex = 0;
            this.listView1.View = View.Details;
            // 
            // ServerStatus
            // 
            this.Controls.Add(this.listView1);
            this.Name = "ServerStatus";
            this.Size = new Size(360, 240);
            this.Load += new EventHandler(this.ServerStatus_Load);
            this.ResumeLayout(false);
        }

        private void ServerStatus_Load(object sender, EventArgs e)
        {
            listView1.Items.Clear();
            foreach (KeyValuePair<string, string> item in serverStatusList)
            {
                listView1.Items.Add(new ListViewItem(new string[] { item.Key, item.Value }));
            }
        }

        public class ServerStatusList : List<KeyValuePair<string, string>>
        {
            public void Add(string key, string value)
            {
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].Key == key)
                    {
                        this[i] = new KeyValuePair<string, string>(key, value);
                        return;
                    }
                }
                Add(new KeyValuePair<string, string>(key, value));
            }
        }
    }
}
