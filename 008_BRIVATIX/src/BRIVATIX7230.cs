/*
 * Copies orders from a source account onto a second account, scaled by a divisor. The start button
 * checks and fixes the settings and then subscribes Order_ItemChanged to
 * ThreadCallBack.GotOrder_7205. Each new "委託" report for the source account
 * (AInfo.Account/SalesID) becomes an order for the target account (AInfo.AccountB/SalesIDB). The
 * new order's row is kept in map under the source order number, so a later "刪單" report for that
 * number sends a matching cancel. Both account choices and the options are restored in Load and
 * saved in FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{	
	public class BRIVATIX7230 : TBrivatixForm
	{
		public BRIVATIX.Lib.ucGroupAccount ucGroupAccount2;
		public BRIVATIX.Lib.ucGroupAccount ucGroupAccount1;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox hkxHotKey;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.ComponentModel.IContainer components = null;

        //調整數字
        private double div;
        //調整模式
        int type;
        //需求口數
        double sz;

        //使無條件最少1口
        bool baseLot = true;

        /// <summary>
        /// Holds both account selections: the plain fields are the source account and the fields
        /// ending in B are the target. The two combo handlers fill them, and order handling reads
        /// them.
        /// </summary>
        public BRIVATIX.UISetting.SynchronizeHotKey.ASymbolInfo AInfo = new BRIVATIX.UISetting.SynchronizeHotKey.ASymbolInfo();
        string acno = "";
        string sales_id = "";
        string order_no = "";
        string sym = "";
        string bs = "";
        /// <summary>
        /// Maps each source order number to the DataRow from OrderNewRecord for its copied order.
        /// It is cleared on each start and is only touched from Order_ItemChanged.
        /// </summary>
        Dictionary<string, DataRow> map = new Dictionary<string, DataRow>();

        public BRIVATIX7230()
		{
            this.Is顯示右上小框 = false;
            InitializeComponent();
		}
		void btnRun_Click(object sender, EventArgs e)
		{
		    // The button's FlatStyle also serves as the run flag: Standard means stopped and Popup
		    // means running.
		    if(btnRun.FlatStyle == FlatStyle.Standard){
                if(!Global.IsPushLoadComplete){
                    MessageBox.Show("等待回報接收完畢才可啟動!!");
                    return;
                }

                // Rejects the pair only when both the account and the sales ID match. Two
                // different sales IDs under one account are allowed.
                if(AInfo.Account == AInfo.AccountB && AInfo.SalesID == AInfo.SalesIDB){
                    MessageBox.Show("不可同帳號!!");
                    return;
                }

                // Parsed before any state changes, so text that is not a number throws here and
                // leaves the form stopped.
                div = Convert.ToDouble(hkxHotKey.Text);

		        this.btnRun.Text = "停 用";
	            this.btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = Color.Orange;

                // Index 0 (無條件進位) rounds the quantity up and index 1 (無條件捨去) rounds it down; see
                // the switch in Order_ItemChanged.
                type = comboBox1.SelectedIndex ;
                baseLot = checkBox1.Checked ;

                // The inputs stay locked while running, so div, type, baseLot and both accounts
                // cannot change under live orders.
                ucGroupAccount1.Enabled = false;
                ucGroupAccount2.Enabled = false;
                hkxHotKey.Enabled = false;
                comboBox1.Enabled = false;
                checkBox1.Enabled = false;

                // Clearing here means orders copied in an earlier run no longer get their cancels
                // copied.
                map.Clear();
                ThreadCallBack.GotOrder_7205 += new Global.EventHandlerArg1(Order_ItemChanged);
		    }else{
                this.btnRun.Text = "啟 動";
                this.btnRun.FlatStyle = FlatStyle.Standard;
                this.BackColor =  System.Windows.Forms.Control.DefaultBackColor;

                ucGroupAccount1.Enabled = true;
                ucGroupAccount2.Enabled = true;
                hkxHotKey.Enabled = true;
                comboBox1.Enabled = true;
                checkBox1.Enabled = true;

                // Unsubscribing with a new delegate works because delegates to the same method on
                // the same instance compare equal.
                ThreadCallBack.GotOrder_7205 -= new Global.EventHandlerArg1(Order_ItemChanged);
            }
		}

        void combo_Actno_SelectedIndexChanged(object sender,EventArgs e){
			AInfo.Group = ucGroupAccount1.combo_Group.Text;
            AInfo.Account = ucGroupAccount1.combo_Actno.SelectedValue.ToString();
            // Reads sales_id and branch from the DataRowView behind the selected item, so a
            // selected index of -1 throws here.
            AInfo.SalesID = ((System.Data.DataRowView)ucGroupAccount1.combo_Actno.Items[ucGroupAccount1.combo_Actno.SelectedIndex])["sales_id"].ToString();
            AInfo.Broker = ((System.Data.DataRowView)ucGroupAccount1.combo_Actno.Items[ucGroupAccount1.combo_Actno.SelectedIndex])["branch"].ToString();
		}
        void combo_Actno_SelectedIndexChanged2(object sender,EventArgs e){
			AInfo.GroupB = ucGroupAccount2.combo_Group.Text;
            AInfo.AccountB = ucGroupAccount2.combo_Actno.SelectedValue.ToString();
            AInfo.SalesIDB = ((System.Data.DataRowView)ucGroupAccount2.combo_Actno.Items[ucGroupAccount2.combo_Actno.SelectedIndex])["sales_id"].ToString();
            AInfo.BrokerB = ((System.Data.DataRowView)ucGroupAccount2.combo_Actno.Items[ucGroupAccount2.combo_Actno.SelectedIndex])["branch"].ToString();
		}
        
		#region Order

		//委託回報
        private void Order_ItemChanged(Object iptDataRow)
        {
            try
            {
                DataRow Row = (DataRow)iptDataRow;
                
                sym = Row["Sym"].ToString();
                acno =Row["acno"].ToString();
                sales_id = Row["sales_id"].ToString();
                order_no = Row["order_no"].ToString();

                // Reports for any other account or sales ID are ignored, including the copied
                // orders this handler sends for the target account.
                if(AInfo.Account != acno || AInfo.SalesID != sales_id){
                    return;
                }

                string status = Row["status"].ToString();
                // An order number already in map has been copied already. Only a "刪單" report acts
                // on it; every other status returns here, so repeat "委託" reports make no second
                // copy.
                if(map.ContainsKey(order_no)){
                    if(status == "刪單"){
                        DataRow orgDr = map[order_no];
                        // Skips the cancel when the copied row already shows "刪單". The entry is
                        // still removed either way.
                        if(orgDr["status"].ToString() != "刪單"){
                            Order.YOrder cancelOrder = new Order.YOrder();
                            cancelOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
                            cancelOrder.Account = AInfo.AccountB;
                            cancelOrder.SalesID = AInfo.SalesIDB;
                            cancelOrder.OrderNo = orgDr["order_no"].ToString();
                            cancelOrder.SecondaryOrderNo = orgDr["secondary_orderid"].ToString();

                            // Fills in the remaining fields of the cancel from the stored order
                            // data, using the order number and secondary order ID set above.
                            BRIVATIXOrderLib.GetYOrderFromDtOrder(ref cancelOrder);
                            
                            cancelOrder.IsForeign = lib.ConvertSafe<bool>(orgDr["is_foreign"]);
                            cancelOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                            cancelOrder.SendOrder();
                            // Called after SendOrder, as in the new-order path below.
                            BRIVATIXOrderLib.WriteNetworkId();
                        }

                        map.Remove(order_no);
                    }
                    return;
                }

                // Only a first "委託" report for an unseen order number creates a copy. Orders
                // placed before start that later change status never reach here.
                if(status != "委託"){
                    return;
                }

                bs = Row["bs"].ToString().ToUpper();
                sz = Convert.ToDouble(Row["orig_qty"]);
                
                Order.YOrder order = new Order.YOrder();
                order.Symbol = Row["Sym"].ToString();
                order.CP = Convert.ToChar(Row["CP"]);
                order.Commodity = Row["comm_id"].ToString();
                order.MaturityYearMonth = Row["comm_id_month"].ToString();
                order.StrikePrice = Row["excercise_price"].ToString();

                switch(type){
                    case 1:
                        // Example with orig_qty 7 and divisor 3: 7/3 ≈ 2.33, which floors to 2
                        // here and ceils to 3 below. A zero divisor gives an infinite quotient
                        // that Convert.ToUInt16 rejects, so control ends in the catch.
                        order.OrdQty = Convert.ToUInt16(Math.Floor(sz / div));
                        break;
                    default:
                        order.OrdQty = Convert.ToUInt16(Math.Ceiling(sz / div));
                        break;
                }
                // Example with orig_qty 2, divisor 3 and rounding down: the floor is 0, so the
                // copy is sent as 1 lot when baseLot is set and skipped otherwise.
                if(order.OrdQty == 0){
                    if(baseLot){
                        order.OrdQty = 1 ;
                    }else{
                        return;
                    }
                }

                if (Row["bs"].ToString() == "B")
                {
                    order.Side = Order.YOrder.SideEnum.買;

                }else{
                    order.Side = Order.YOrder.SideEnum.賣;
                }

                // Futures (CP 'F') take 當沖 when offset is "沖" and 自動新平倉 otherwise. Every other CP
                // value is sent as a single option with 平倉.
                if (order.CP=='F'){
                    if(Row["offset"].ToString()=="沖"){
                        order.OrderKind = Order.YOrder.OrderKindEnum.當沖;
                    }else{
                        order.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                    }
                    order.TradeKind = Order.YOrder.TradeKindEnum.期貨;
                }else{
                    order.OrderKind = Order.YOrder.OrderKindEnum.平倉;
                    order.TradeKind = Order.YOrder.TradeKindEnum.單式選擇權;
                }

                order.Account = AInfo.AccountB;
                order.SalesID = AInfo.SalesIDB;
                
                order.UpdtFlag = Order.YOrder.UpdtFlagEnum.新增;
                if (Convert.ToBoolean(Row["is_foreign"]))
                {
                    order.IsForeign = true;
                    order.Exchange = Row["exchange"].ToString();
                }

                order.Price = Row["price"].ToString();
                // An empty price means a market order sent as IOC. Any other price is copied as a
                // ROD limit order at that same price string.
                if(order.Price == ""){
                    order.TmInForce = Order.YOrder.TmInForceEnum.IOC;
                    order.Limit = Order.YOrder.LimitEnum.市價;
                }else{
                    order.TmInForce = Order.YOrder.TmInForceEnum.ROD;
                    order.Limit = Order.YOrder.LimitEnum.限價;
                }
                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();

                //Insert Record
                var newRow = BRIVATIXOrderLib.OrderNewRecord(ref order);
                
                //Send
                order.SendOrder();
                BRIVATIXOrderLib.WriteNetworkId();


                // Added only after a successful send, so an exception earlier leaves the order
                // number absent from map.
                map.Add(order_no,newRow);
            }
            catch (Exception ex)
            {
                // Any failure in handling a report is only logged and flushed. The source order is
                // not retried, and the handler stays subscribed.
                Global.swLog.WriteLine("BRIVATIX7205 Order_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
                return;
            }
        }

        #endregion
		private void BRIVATIX7230_Load(object sender, EventArgs e)
		{
			#region 帳號區
            ucGroupAccount1.AccountColumnName = "acno";
            ucGroupAccount1.SalesIdColumnName = "sales_id";
            
            // Restores the source account from the GroupA, AccountA and SalesIDA settings that
            // FormClosing saves.
            ucGroupAccount1.SetAccount(this.GetSettingItem<string>("GroupA"), this.GetSettingItem<string>("AccountA"), this.GetSettingItem<string>("SalesIDA"));

            //接收事件
            ucGroupAccount1.Ext_Actno_SelectedIndexChanged = new System.EventHandler(combo_Actno_SelectedIndexChanged);
            // Called after Ext_Actno_SelectedIndexChanged is assigned, so whatever this call
            // triggers can reach combo_Actno_SelectedIndexChanged.
            ucGroupAccount1.combo_Actno_SelectionChangeCommitted(null, null);

            #region 帳號區

            ucGroupAccount2.AccountColumnName = "acno";
            ucGroupAccount2.SalesIdColumnName = "sales_id";

            ucGroupAccount2.SetAccount(this.GetSettingItem<string>("GroupB"), this.GetSettingItem<string>("AccountB"), this.GetSettingItem<string>("SalesIDB"));

            // The key is built from AInfo's B fields as they stand at this point, before the B
            // handler is attached below.
            UIHelper.LoadAccount(ucGroupAccount2, AInfo.GroupB + "_" + AInfo.AccountB + "_" + AInfo.SalesIDB);


            //接收事件
            ucGroupAccount2.Ext_Actno_SelectedIndexChanged = new System.EventHandler(combo_Actno_SelectedIndexChanged2);
            ucGroupAccount2.combo_Actno_SelectionChangeCommitted(null, null);

            #endregion
		    #endregion

            // TickIndex stores the divisor text and defaults to "3". SelectedIndex is the rounding
            // mode (default 0, round up), and BaseLot defaults to true.
            hkxHotKey.Text = this.GetSettingItem<string>("TickIndex","3");
            comboBox1.SelectedIndex= this.GetSettingItem<int>("SelectedIndex",0) ;
            checkBox1.Checked = this.GetSettingItem<bool>("BaseLot",true) ;
		}
		
		void BRIVATIX7230_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Sets the form name from both account/sales pairs before the settings below are
            // written.
            this.Name = "BRIVATIX7230."+AInfo.Account+"."+AInfo.SalesID+"."+AInfo.AccountB+"."+AInfo.SalesIDB;
			
			#region 帳號區
            SetSettingItem("string","GroupA",AInfo.Group,"false");
            SetSettingItem("string","AccountA",AInfo.Account,"false");
            SetSettingItem("string","SalesIDA",AInfo.SalesID,"false");
            SetSettingItem("string","GroupB",AInfo.GroupB,"false");
            SetSettingItem("string","AccountB",AInfo.AccountB,"false");
            SetSettingItem("string","SalesIDB",AInfo.SalesIDB,"false");
            #endregion
            
            // All three options are stored as strings and read back with GetSettingItem<string>,
            // <int> and <bool> in Load.
            SetSettingItem("string","TickIndex",hkxHotKey.Text,"false");
            SetSettingItem("string","SelectedIndex",comboBox1.SelectedIndex.ToString(),"false");
            SetSettingItem("string","BaseLot",checkBox1.Checked.ToString(),"false");
		}

		#region Windows Forms Designer generated code

		void InitializeComponent()
		{
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.hkxHotKey = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ucGroupAccount2 = new BRIVATIX.Lib.ucGroupAccount();
            this.ucGroupAccount1 = new BRIVATIX.Lib.ucGroupAccount();
            this.btnRun = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(262, 74);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(66, 16);
            this.checkBox1.TabIndex = 123;
            this.checkBox1.Text = "最少1口";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "無條件進位",
            "無條件捨去"});
            this.comboBox1.Location = new System.Drawing.Point(121, 69);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(126, 24);
            this.comboBox1.TabIndex = 122;
            // 
            // hkxHotKey
            // 
            this.hkxHotKey.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.hkxHotKey.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.hkxHotKey.Location = new System.Drawing.Point(65, 68);
            this.hkxHotKey.Name = "hkxHotKey";
            this.hkxHotKey.Size = new System.Drawing.Size(50, 27);
            this.hkxHotKey.TabIndex = 119;
            this.hkxHotKey.Text = "3";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 118;
            this.label1.Text = "口數除數";
            // 
            // ucGroupAccount2
            // 
            this.ucGroupAccount2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucGroupAccount2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucGroupAccount2.BackColor = System.Drawing.Color.Transparent;
            this.ucGroupAccount2.Location = new System.Drawing.Point(65, 36);
            this.ucGroupAccount2.Name = "ucGroupAccount2";
            this.ucGroupAccount2.Size = new System.Drawing.Size(376, 20);
            this.ucGroupAccount2.TabIndex = 115;
            // 
            // ucGroupAccount1
            // 
            this.ucGroupAccount1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucGroupAccount1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucGroupAccount1.BackColor = System.Drawing.Color.Transparent;
            this.ucGroupAccount1.Location = new System.Drawing.Point(65, 6);
            this.ucGroupAccount1.Name = "ucGroupAccount1";
            this.ucGroupAccount1.Size = new System.Drawing.Size(376, 20);
            this.ucGroupAccount1.TabIndex = 114;
            // 
            // btnRun
            // 
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new System.Drawing.Point(349, 66);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(92, 34);
            this.btnRun.TabIndex = 112;
            this.btnRun.Text = "啟 動";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 116;
            this.label2.Text = "來源帳號";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 117;
            this.label3.Text = "自己帳號";
            // 
            // BRIVATIX7230
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 104);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.hkxHotKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucGroupAccount2);
            this.Controls.Add(this.ucGroupAccount1);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "BRIVATIX7230";
            this.Text = "BRIVATIX[7230]-Follow Him";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7230_FormClosing);
            this.Load += new System.EventHandler(this.BRIVATIX7230_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				// Unsubscribes even if the form was never started, so a running copier stops
				// getting reports once the form is disposed.
				ThreadCallBack.GotOrder_7205 -= new Global.EventHandlerArg1(Order_ItemChanged);
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
