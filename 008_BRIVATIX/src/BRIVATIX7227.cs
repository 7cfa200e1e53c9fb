/*
 * Enters block-trade futures and options orders, checks each order through a gateway connection
 * (FTransport_凌群後台) and sends the final B01, B11, B21 or B31 messages on a second connection
 * (FTransport); both connections are built on the MBusAPI COM library. Load registers the library,
 * reads settings and connects both transports. btnOK_Click validates the account pages, then
 * mm舊版鉅額 or NewB31 sends each filled order for checking and records it in the 凌群_ dictionaries.
 * The gateway reply handler counts the replies for each batch. After the last reply it either
 * sends the batch or cancels the orders that passed. Other buttons and grid clicks query a web
 * service and send deletes.
 */
using MBusAPI;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;

namespace BRIVATIX
{
  public partial class BRIVATIX7227 : TBrivatixForm
  {
    /// <summary>
    /// Broker table read in Load from web-service action P06. Lookups select a row by broker_id and
    /// read cm_id: btnOK_Click, NewB01, DelB01, DelB21 and DelB31 do this. btnQueryBlock_Click goes
    /// the other way, from cm_id to broker_id. Select throws if the quoted value contains a quote,
    /// and the Select(...)[0] calls in the delete builders throw when no row matches.
    /// </summary>
    public DataTable P06;
    /// <summary>
    /// Connection that carries the final order messages. MBusSendOrder is the only sender on it.
    /// Its three handlers keep lblConnectStatus in step with the link state.
    /// </summary>
    public MdTransport FTransport;
    /// <summary>
    /// Subscribed in Load to subject "ORDER.FUT" with key "all", on the FTransport connection.
    /// </summary>
    public MdListener FListener;
    /// <summary>
    /// Connection to the checking gateway. mm寫凌群後台_委託 sends every check request and every cancel on
    /// it, under subject "SCSGW".
    /// </summary>
    public MdTransport FTransport_凌群後台;
    /// <summary>
    /// Receives "SCSGW_RESULT" messages under key "BRIVATIX"+IP16. That is the key mm寫凌群後台_委託 sends
    /// under, so the two must be changed together.
    /// </summary>
    public MdListener FListener_凌群後台;
    /// <summary>
    /// Session flag set by rbnAM_CheckedChanged: 0 while rbnAM is checked, 1 otherwise.
    /// MBusSendOrder writes it as the TradeKind field, and each SendInfo built for the gateway
    /// carries it as ampm.
    /// </summary>
    private int xx上下午盤 = 0;
    /// <summary>
    /// Account pages keyed by their tab index. Key 2 is the designer page registered in Load, and
    /// pages added through the "+" tab get keys 3 to 6. Removal deletes key TabCount-1 together
    /// with the last tab, so keys must stay equal to tab positions; btnClear_Click and
    /// btnQuery_Click index it by SelectedIndex.
    /// </summary>
    private Dictionary<int, BRIVATIX72272> orderInfoListGroup = new Dictionary<int, BRIVATIX72272>();
    /// <summary>
    /// Plain-order batches, each keyed by the GUID made in mm舊版鉅額. The pass flag starts true and
    /// turns false on any failed reply. The progress counter counts replies, the message list
    /// collects failure texts, and 凌群_委託資訊 holds the batch's orders keyed by their order_time
    /// string.
    /// </summary>
    private Dictionary<string, bool> 凌群_檢核結果 = new Dictionary<string, bool>();
    private Dictionary<string, int> 凌群_檢核進度 = new Dictionary<string, int>();
    private Dictionary<string, List<string>> 凌群_檢核結果訊息 = new Dictionary<string, List<string>>();
    private Dictionary<string, Dictionary<string, BRIVATIX7227.SendInfo>> 凌群_委託資訊 = new Dictionary<string, Dictionary<string, SendInfo>>();
    /// <summary>
    /// Pair-order batches keyed by block-trade ID, with the same roles as the plain-order tables
    /// above. 凌群_配對委託資訊 nests orders by account and then by a per-order GUID. This matches how the
    /// reply handler slices CLIENT.UDD for the ID and GUID, and R010 for the account.
    /// </summary>
    private Dictionary<string, bool> 凌群_配對檢核結果 = new Dictionary<string, bool>();
    private Dictionary<string, int> 凌群_配對檢核進度 = new Dictionary<string, int>();
    private Dictionary<string, List<string>> 凌群_配對檢核結果訊息 = new Dictionary<string, List<string>>();
    private Dictionary<string, Dictionary<string, Dictionary<string, SendInfo>>> 凌群_配對委託資訊 = new Dictionary<string, Dictionary<string, Dictionary<string, SendInfo>>>();
    /// <summary>
    /// Tag built in Load from the Internet IP and the milliseconds of the load time. It is appended
    /// to the listener and send key, and it is embedded in the B01, B11 and B31 messages.
    /// </summary>
    private string IP16 = "";
    private IContainer components;
    private Label lblConnectStatus;
    private Button btnOK;
    private Button btnClear;
    private Button btnQuery;
    private C1.Win.C1FlexGrid.C1FlexGrid iptC1FlexGrid;
    /// <summary>
    /// Two-character prefix and running number, both set by GetOrderNO2. The number is only fetched
    /// from the service when a page starts, and is incremented locally between fetches.
    /// </summary>
    private string order_no_container;
    private int order_no_count;
    private GroupBox groupBox1;
    private RadioButton rbnBlock;
    private RadioButton rbnDef;
    private Button btnQueryBlock;
    private Button btnBlock;
    private C1.Win.C1FlexGrid.C1FlexGrid c1gb;
    private C1.Win.C1FlexGrid.C1FlexGrid c1gs;
    private Label label4;
    private Label lalBlockTradeId;
    private BRIVATIX72273 brivatix72273;
    private BRIVATIX72272 brivaTix722721;
    /// <summary>
    /// Per-strategy-ID working tables, rebuilt for every account page in btnOK_Click. In each
    /// KeyValuePair the Key holds the first leg seen for that ID and the Value holds the second
    /// leg. count_strategy counts legs, and target_strategy keeps the commodity value both legs
    /// must share.
    /// </summary>
    private Dictionary<string, int> count_strategy = new Dictionary<string, int>();
    private Dictionary<string, string> target_strategy = new Dictionary<string, string>();
    private Dictionary<string, KeyValuePair<string, string>> bs_strategy = new Dictionary<string, KeyValuePair<string, string>>();
    private Dictionary<string, KeyValuePair<string, string>> MY_strategy = new Dictionary<string, KeyValuePair<string, string>>();
    private Dictionary<string, KeyValuePair<double, double>> price_strategy = new Dictionary<string, KeyValuePair<double, double>>();
    private Dictionary<string, KeyValuePair<double, double>> price_shift_strategy = new Dictionary<string, KeyValuePair<double, double>>();
    /// <summary>
    /// For each account, maps each strategy ID to the 13-field comma string built in btnOK_Click;
    /// NewB31 reads it to build the spread order. Unlike the other strategy tables, it is reset
    /// once per click rather than once per page, so it carries entries for every page.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> symbol_strategy = new Dictionary<string, Dictionary<string, string>>();
    private Dictionary<string, KeyValuePair<int, int>> lot_strategy = new Dictionary<string, KeyValuePair<int, int>>();
    private Dictionary<string, KeyValuePair<string, string>> OC_strategy = new Dictionary<string, KeyValuePair<string, string>>();
    /// <summary>
    /// Firm codes. InitForm fills them from settings. In broker mode btnOK_Click replaces both,
    /// NewB01 refreshes fcm_id, and DelB01 always overwrites fcm_id, so each message uses whatever
    /// value the last of these left behind.
    /// </summary>
    public string fcm_code = "";
    public string fcm_id = "";
    private string cm_id = "";
    private string SpeedyServerIP = "";
    private string SpeedyServerHostName = "";
    private string ScsgwMBusIP = "";
    /// <summary>
    /// Fixed values sent with every request by mm查後台委成回. ib_branch is also overwritten with
    /// characters 17-19 of the GDD block of each gateway reply, so its value depends on the latest
    /// reply.
    /// </summary>
    private string rcv_branch = "000";
    private string ib_branch = "000";
    private string order_type = "L";
    private string order_condition = "R";
    private string method = "0";
    private string status_code = "00";
    private string xma_money = "";
    private string host_id = "MBus";
    private string ChannelCode = "KYG";
    private string CA = "";
    private string IP = "";
    private string ID = "";
    private string trans_no = "";
    private string UDD = "";
    /// <summary>
    /// "S" or "F" for the two dealer function groups and empty otherwise. Empty means broker mode,
    /// where btnOK_Click and NewB01 derive the firm code from the page's broker through P06. "S"
    /// and "F" make the order builders send branch "999".
    /// </summary>
    public string Identity = "";
    private TabControl tabControl1;
    private TabPage tabPage1;
    private TabPage tabPage2;
    private TabPage tabPage3;
    private Button btnClearAll;
    private GroupBox groupBox2;
    private RadioButton rbnAll;
    private RadioButton rbn15;
    private Label label1;
    private Label label2;
    private GroupBox groupBox3;
    private RadioButton rbnPM;
    private RadioButton rbnAM;
    private Label lblConnectStatus2;
    private Button button2;
    private Button button1;
    private Label label3;
    private GroupBox groupBox4;
    public RadioButton rbnFlex;
    private RadioButton rbnNormal;
    private Label lblConnectStatus3;

    public BRIVATIX7227()
    {
      this.Is顯示右上小框 = false;
      this.InitializeComponent();
    }

    /// <summary>
    /// Runs setup in a fixed order: permission-driven layout, MBusAPI registration, web-service
    /// address, IP16, InitForm for the addresses, InitMBusAPI for the objects, and then Create,
    /// listener and Connect for each transport. Create reads the addresses InitForm sets, so
    /// InitForm must stay before it. The orderInfoListGroup entry for page 2 must exist before
    /// rbnNormalFlex_CheckedChanged runs at the end.
    /// </summary>
    private void BRIVATIX7227_Load(object sender, EventArgs e)
    {
      this.FormBorderStyle = FormBorderStyle.Sizable;
      // Users without the "7227Order" server setting are switched to pair mode and lose the
      // new-order and both clear buttons. Setting rbnBlock.Checked here also fires its handler
      // before Load's own calls below.
      if (!ByServer.IsExist("FG", Global.Trader.Key, "7227Order"))
      {
        this.rbnBlock.Checked = true;
        this.rbnDef.Visible = false;
        this.btnOK.Visible = false;
        this.btnClear.Visible = false;
        this.btnClearAll.Visible = false;
      }
      if (File.Exists(Path.Combine(Environment.CurrentDirectory, "MBusAPI.dll")))
      {
                try
                {
                    // regsvr32 /s registers without dialogs. Process.Start returns without
                    // waiting, so registration may still be running when the registry is first
                    // checked below.
                    Process.Start("regsvr32.exe", " /s " + Path.Combine(Environment.CurrentDirectory, "MBusAPI.dll"));
                    // A missing MBusAPI.MdMessage class key means the COM class is not available.
                    // After one DoEvents the key is checked again: still missing gives the rights
                    // message, present gives the restart message. In both cases the main form
                    // closes and the application exits.
                    if (Registry.ClassesRoot.OpenSubKey("MBusAPI.MdMessage", false) == null)
                    {
                        Application.DoEvents();
                        if (Registry.ClassesRoot.OpenSubKey("MBusAPI.MdMessage", false) == null)
                        {
                            MessageBox.Show("權限不足!!無法註冊MBusAPI下單元件\n請以管理者身份啟動程式");
                        }
                        else
                        {
                            MessageBox.Show("註冊MBusAPI下單元件 請重新啟動程式");
                        }
                        Global.frmMain.Close();
                        Application.Exit();
                        return;
                    }
                }
                catch(Exception ex)
                {
                    // A failure starting regsvr32 or reading the registry is logged, shown with
                    // its full text, and also ends the application.
                    Logger.TraceLogFlush(ex.ToString());

                    MessageBox.Show("註冊MBusAPI下單元件失敗\n請以管理者身份啟動程式\n" + ex.ToString());
                    Global.frmMain.Close();
                    Application.Exit();
                    return;
                }
      }
      else
        MessageBox.Show("注意無MBusAPI元件無法下鉅額單");
      // Both mode handlers are run by hand so the layout matches whichever radio is checked,
      // whether that is the designer default rbnDef or rbnBlock set by the permission check. Each
      // handler also selects page 2.
      this.rbnDef_CheckedChanged((object) null, (EventArgs) null);
      this.rbnBlock_CheckedChanged((object) null, (EventArgs) null);
      // Table 0 of the P06 result is kept for the whole life of the form. A call that fails or
      // returns no table throws here and ends Load.
      this.P06 = Global.wsRouting.InvokeServiceReturnDataSet(new string[2]
      {
        "ServiceName",
        "ActionCode"
      }, new string[2]{ "BRIVATIX7227II", "P06" }).Tables[0];
      // AppConfigMode "4" points the routing web service at the BRIVATIXWebServiceTest path, and
      // any other mode at BRIVATIXWebService. The host comes from the "指定鉅額WebService" setting in
      // both cases.
      if (Global.AppConfigMode == "4")
            {
                Global.wsRouting.ws.Url = "http://" + ByServer.Get("MBus", "指定鉅額WebService") + "/BRIVATIXWebServiceTest/BRIVATIXService.asmx";

                // The hidden button1 is shown only when the local IP equals one of the two listed
                // values.
                if (Global.LocalIp == "10.229.18.3" || Global.LocalIp == "10.229.8.147")
                {
                    button1.Visible = true;
                }
            }
      else
        Global.wsRouting.ws.Url = "http://" + ByServer.Get("MBus", "指定鉅額WebService") + "/BRIVATIXWebService/BRIVATIXService.asmx";

      this.rbnFlex.Enabled = Global.is啟用客製化商品;

      this.brivaTix722721.UcGroupAccount.切換為國內帳號();
      // IP16 is the third and fourth octets of Global.InternetIp as two-digit upper-case hex,
      // followed by the milliseconds of the current time. Octets 10 and 255 at 123 ms give
      // "0A"+"FF"+"123" = "0AFF123". Two forms loaded in different milliseconds get different
      // tags. Text with fewer than four dot-separated parts throws here.
      string[] strArray = Global.InternetIp.Split('.');
      this.IP16 = Convert.ToString(Convert.ToInt32(strArray[2]), 16).ToUpper().PadLeft(2, '0') + Convert.ToString(Convert.ToInt32(strArray[3]), 16).ToUpper().PadLeft(2, '0') + DateTime.Now.ToString("fff");
      this.lblConnectStatus3.Text = this.IP16;
      // The designer account page sits at tab index 2 because the "+" and "-" pages were added to
      // tabControl1 first. Registering it under key 2 keeps keys equal to tab positions.
      this.orderInfoListGroup.Add(2, (BRIVATIX72272) this.tabControl1.TabPages[2].Controls[0]);
      this.InitForm();
      this.InitMBusAPI();
      this.FTransport.Destroy();
      // Destroy is called before Create, and the listener is created on the transport before
      // Connect(10) is called; the gateway transport below follows the same order. The status
      // label shows "Connection..." until FTransport_OnAppConnected or FTransport_OnAppError
      // replaces it.
      this.FTransport.Create("OBBERA", "BRIVATIXConntion", this.SpeedyServerIP, (short) 12345, true);
      Logger.TraceLog(new object[2]
      {
        "[BRIVATIX7227鉅額]Speedy連線 ",
        this.SpeedyServerIP
      });
      this.FListener.Create(this.FTransport, "ORDER.FUT", "all");
            lblConnectStatus.Text = SpeedyServerIP + " Connection...";
            lblConnectStatus.ForeColor = Color.Black;
            FTransport.Connect(10);

            this.FTransport_凌群後台.Destroy();
      this.FTransport_凌群後台.Create("OBBERA", "YMFSCSGW", this.ScsgwMBusIP, (short) 12345, true);
      Logger.TraceLog(new object[2]
      {
        "[BRIVATIX7227鉅額]Scsgw連線 ",
        this.ScsgwMBusIP
      });
      // The listener key here and the send key in mm寫凌群後台_委託 are both "BRIVATIX"+IP16. IP16 must
      // be set before this line.
      this.FListener_凌群後台.Create(this.FTransport_凌群後台, "SCSGW_RESULT", "BRIVATIX" + this.IP16);
            lblConnectStatus2.Text = ScsgwMBusIP + " Connection...";
            lblConnectStatus2.ForeColor = Color.Black;
            FTransport_凌群後台.Connect(10);
      // Applies the current flex choice to the rows of page 2. This needs key 2 of
      // orderInfoListGroup, which was registered above.
      this.rbnNormalFlex_CheckedChanged((object) null, (EventArgs) null);
    }

    /// <summary>
    /// For each connection, tears down the listener and then disconnects the transport, marking the
    /// label red on yellow. Each block runs only when that listener exists.
    /// </summary>
    private void BRIVATIX7227_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (this.FListener != null)
      {
        this.FListener.Destroy();
        this.lblConnectStatus.Text = this.SpeedyServerIP + " Disconnect...";
        this.lblConnectStatus.ForeColor = Color.Red;
        this.lblConnectStatus.BackColor = Color.Yellow;
        this.FTransport.Disconnect();
      }
      if (this.FListener_凌群後台 == null)
        return;
      this.FListener_凌群後台.Destroy();
      this.lblConnectStatus2.Text = this.ScsgwMBusIP + " Disconnect...";
      this.lblConnectStatus2.ForeColor = Color.Red;
      this.lblConnectStatus2.BackColor = Color.Yellow;
      this.FTransport_凌群後台.Disconnect();
    }

    /// <summary>
    /// Clears the rows of the page at the selected tab index. Only indices 2 and up have entries in
    /// orderInfoListGroup.
    /// </summary>
    private void btnClear_Click(object sender, EventArgs e)
    {
      this.orderInfoListGroup[this.tabControl1.SelectedIndex].Clear();
    }

    private void btnClearAll_Click(object sender, EventArgs e)
    {
      foreach (BRIVATIX72272 brivaTix72272 in this.orderInfoListGroup.Values)
        brivaTix72272.Clear();
    }

    /// <summary>
    /// Validates every account page, builds the per-account strategy strings, asks for confirmation
    /// twice, and then sends through NewB31 in pair mode or through mm舊版鉅額 otherwise. Any rule
    /// failure shows a message and returns before anything is sent. Both connections must report
    /// connected first; either missing one stops with the same message.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      if (!this.FTransport.IsConnected())
      {
        lib.ShowErrorBox((object) "未連線!! 無法下單鉅額，請重啟 7227");
      }
      else
      {
        if (!this.FTransport_凌群後台.IsConnected())
        {
          lib.ShowErrorBox((object) "未連線!! 無法下單鉅額，請重啟 7227");
        }
        else
        {
          double num1 = 0.0;
          int num2 = 0;
          int num3 = 0;
          // Pair mode needs a block-trade ID picked from c1gb. The label reads "--" from the
          // designer and "" after a pick that c1gb_MouseDown rejected.
          if (this.rbnBlock.Checked && (this.lalBlockTradeId.Text == "--" || this.lalBlockTradeId.Text == ""))
          {
            int num4 = (int) MessageBox.Show("未選擇申報編號!!，請在右下框中選擇要執行的申報編號");
          }
          else
          {
            // brokerFull and cmId come from the first page in broker mode; every later page's
            // cm_id, held in str, must match them.
            string brokerFull = "";
            string cmId = "";
            string str = "";
            // Reset once per click so that strategy strings from an earlier attempt cannot reach
            // NewB31.
            this.symbol_strategy = new Dictionary<string, Dictionary<string, string>>();
            foreach (BRIVATIX72272 brivaTix72272 in this.orderInfoListGroup.Values)
            {
              // Broker mode only: each page's full broker ID must have a P06 row, and all pages
              // must map to one cm_id. Pages whose brokers both map to "A" pass; a third page
              // mapping to "B" stops with the multi-account firm message.
              if (this.Identity == "")
              {
                DataRow[] dataRowArray = this.P06.Select("broker_id = '" + brivaTix72272.UcGroupAccount.GetBrokerFull() + "'");
                if (dataRowArray.Length != 0)
                {
                  str = dataRowArray[0]["cm_id"].ToString();
                }
                else
                {
                  int num4 = (int) MessageBox.Show("branchFull設定有誤");
                  return;
                }
                if (cmId == "")
                {
                  brokerFull = brivaTix72272.UcGroupAccount.GetBrokerFull();
                  cmId = str;
                }
                else if (cmId != str)
                {
                  int num4 = (int) MessageBox.Show("多帳號中期貨商代號必需相同");
                  return;
                }
              }
              // sid1 starts at "0". Like "無", "0" means the row carries no strategy and skips the
              // strategy checks.
              string sid1 = "0";
              if (!this.symbol_strategy.ContainsKey(brivaTix72272.UcGroupAccount.GetAccount()))
                this.symbol_strategy.Add(brivaTix72272.UcGroupAccount.GetAccount(), new Dictionary<string, string>());
              // The strategy tables are reset for each page, so both legs of a strategy must sit
              // on the same account page.
              this.count_strategy = new Dictionary<string, int>();
              this.target_strategy = new Dictionary<string, string>();
              this.bs_strategy = new Dictionary<string, KeyValuePair<string, string>>();
              this.MY_strategy = new Dictionary<string, KeyValuePair<string, string>>();
              this.price_strategy = new Dictionary<string, KeyValuePair<double, double>>();
              this.price_shift_strategy = new Dictionary<string, KeyValuePair<double, double>>();
              this.lot_strategy = new Dictionary<string, KeyValuePair<int, int>>();
              this.OC_strategy = new Dictionary<string, KeyValuePair<string, string>>();
              foreach (BRIVATIX.UISetting.SimpleOrderUI simpleOrderUi in brivaTix72272.orderInfoList)
              {
                // The first row whose quantity and price both convert to zero ends the scan of
                // this page. Rows after it are neither checked nor counted, and the senders also
                // stop at that row.
                num2 = lib.ConvertSafe<int>((object) simpleOrderUi.txtQty.Text);
                num1 = lib.ConvertSafe<double>((object) simpleOrderUi.txtPrice.Text);
                sid1 = simpleOrderUi.SID;
                if (num2 == 0 && num1 == 0.0)
                {
                  break;
                }
                else
                {
                                // Exactly one of quantity and price being zero is rejected for the
                                // whole click.
                                if (num2 == 0 && num1 != 0.0 || num2 != 0 && num1 == 0.0)
                  {
                    int num4 = (int) MessageBox.Show("請填所有價位及口數是否填正確!!");
                    return;
                  }
                  else if (simpleOrderUi.fcSymbol.SelectedCommodityValue.Substring(0, 2) == "RH" || simpleOrderUi.fcSymbol.SelectedCommodityValue.Substring(0, 2) == "RT")
                  {
                    // Commodity values starting with "RH" or "RT" need at least 50 lots. This
                    // branch comes before the futures branch, so these rows skip the 100-lot rule
                    // and all strategy checks.
                    if (num2 < 50)
                    {
                      int num4 = (int) MessageBox.Show("人民幣商品單筆不可少於50口");
                      return;
                    }
                  }
                  else if (simpleOrderUi.fcSymbol.SelectedCP.ToString() == "F")
                  {
                    // A futures row below 100 lots passes only when the page has a non-futures row
                    // with the same two-letter commodity prefix and at least 200 lots. For an "MX"
                    // row, a "TX" row also counts. Example: an MX futures row of 60 lots with a TX
                    // non-futures row of 200 lots passes; with 150 lots it is rejected.
                    if (num2 < 100)
                    {
                      bool flag = false;
                      foreach (BRIVATIX.UISetting.SimpleOrderUI simpleOrderUi1 in brivaTix72272.orderInfoList)
                      {
                        if ((simpleOrderUi.fcSymbol.SelectedCommodityValue.Substring(0, 2) == simpleOrderUi1.fcSymbol.SelectedCommodityValue.Substring(0, 2) || simpleOrderUi.fcSymbol.SelectedCommodityValue.Substring(0, 2) == "MX" && simpleOrderUi1.fcSymbol.SelectedCommodityValue.Substring(0, 2) == "TX") && (simpleOrderUi1.fcSymbol.SelectedCP.ToString() != "F" && !(simpleOrderUi1.txtQty.Text.Trim() == "") && lib.ConvertSafe<int>((object) simpleOrderUi1.txtQty.Text) >= 200))
                        {
                          flag = true;
                          break;
                        }
                      }
                      if (!flag)
                      {
                        int num4 = (int) MessageBox.Show("期貨單筆不可少於100口");
                        return;
                      }
                    }
                    // Strategy legs are tracked only for futures rows. The first row with an ID
                    // records its side, the two symbol characters at positions 3-4, its price,
                    // price shift, lots, open/close code and commodity in the Key halves. A second
                    // row must have the opposite side, equal lots, the same open/close code and
                    // the same commodity, and it fills the Value halves.
                    if (sid1 != "無" && sid1 != "0")
                    {
                      if (this.count_strategy.ContainsKey(sid1))
                      {
                        // The side is compared with the first leg only. A third leg with the
                        // opposite side therefore passes here, and the count check after the loop
                        // rejects it.
                        if (this.bs_strategy[sid1].Key == simpleOrderUi.BS)
                        {
                          int num4 = (int) MessageBox.Show("相同策略組合僅支援一買一賣");
                          return;
                        }
                        else if (num2 != this.lot_strategy[sid1].Key)
                        {
                          int num4 = (int) MessageBox.Show("相同策略組合僅支援口數相同");
                          return;
                        }
                        else if (simpleOrderUi.OC != this.OC_strategy[sid1].Key)
                        {
                          int num4 = (int) MessageBox.Show("相同策略組合僅支援相同開平倉碼");
                          return;
                        }
                        else if (simpleOrderUi.fcSymbol.SelectedCommodityValue == this.target_strategy[sid1])
                        {
                          // The second leg is accepted: the count becomes 2, and each pair keeps
                          // the first leg in Key with this row in Value.
                          this.count_strategy[sid1]++;
                          this.bs_strategy[sid1] = new KeyValuePair<string, string>(this.bs_strategy[sid1].Key, simpleOrderUi.BS);
                          this.MY_strategy[sid1] = new KeyValuePair<string, string>(this.MY_strategy[sid1].Key, simpleOrderUi.fcSymbol.SelectedSymbol.Substring(3, 2));
                          this.price_strategy[sid1] = new KeyValuePair<double, double>(this.price_strategy[sid1].Key, lib.ConvertSafe<double>((object) simpleOrderUi.txtPrice.Text));
                          this.price_shift_strategy[sid1] = new KeyValuePair<double, double>(this.price_shift_strategy[sid1].Key, simpleOrderUi.fcSymbol.Price_Sft);
                          this.lot_strategy[sid1] = new KeyValuePair<int, int>(this.lot_strategy[sid1].Key, num2);
                          this.OC_strategy[sid1] = new KeyValuePair<string, string>(this.OC_strategy[sid1].Key, simpleOrderUi.OC);
                        }
                        else
                        {
                          int num4 = (int) MessageBox.Show("目前策略組合僅支援相同商品");
                          return;
                        }
                      }
                      else
                      {
                        // First leg of an ID: the Value halves start empty or zero. The ID is
                        // reserved in symbol_strategy with an empty string until the pair is
                        // resolved after the loop.
                        this.bs_strategy.Add(sid1, new KeyValuePair<string, string>(simpleOrderUi.BS, ""));
                        this.MY_strategy.Add(sid1, new KeyValuePair<string, string>(simpleOrderUi.fcSymbol.SelectedSymbol.Substring(3, 2), ""));
                        this.price_strategy.Add(sid1, new KeyValuePair<double, double>(lib.ConvertSafe<double>((object) simpleOrderUi.txtPrice.Text), 0.0));
                        this.price_shift_strategy.Add(sid1, new KeyValuePair<double, double>(simpleOrderUi.fcSymbol.Price_Sft, 0.0));
                        this.lot_strategy.Add(sid1, new KeyValuePair<int, int>(num2, 0));
                        this.OC_strategy.Add(sid1, new KeyValuePair<string, string>(simpleOrderUi.OC, ""));
                        this.target_strategy.Add(sid1, simpleOrderUi.fcSymbol.SelectedCommodityValue);
                        this.count_strategy.Add(sid1, 1);
                        this.symbol_strategy[brivaTix72272.UcGroupAccount.GetAccount()].Add(sid1, "");
                      }
                    }
                  }
                  else
                  {
                    // Option rows need at least 200 lots and may not carry a strategy ID.
                    if (num2 < 200)
                    {
                      int num4 = (int) MessageBox.Show("選擇權單筆不可少於200口");
                      return;
                    }
                    else if (sid1 != "無" && sid1 != "0")
                    {
                      int num4 = (int) MessageBox.Show("選擇權尚不支援策略組合");
                      return;
                    }
                  }
                  // Applies to every row type. Accepted lots add up in num3 across all pages for
                  // the large-order check after the loop.
                  if (num2 > 10000)
                  {
                    int num4 = (int) MessageBox.Show("單筆不可超過一萬口");
                    return;
                  }
                  else
                  {
                    num3 += num2;
                  }
                }
              }
              // Each strategy ID on the page must end with exactly two legs. The legs are ordered
              // by the two symbol characters: the second character is compared first (giving ±10),
              // and the first character only on a tie (giving ±5). An identical
              // commodity-plus-characters text gives 0 and is rejected with the message that the
              // months must differ.
              foreach (KeyValuePair<string, int> keyValuePair in this.count_strategy)
              {
                if (keyValuePair.Value != 0)
                {
                  if (keyValuePair.Value == 2)
                  {
                    string str1 = this.target_strategy[keyValuePair.Key] + this.MY_strategy[keyValuePair.Key].Key;
                    string str2 = this.target_strategy[keyValuePair.Key] + this.MY_strategy[keyValuePair.Key].Value;
                    string str3 = this.MY_strategy[keyValuePair.Key].Key.Substring(1);
                    string str4 = this.MY_strategy[keyValuePair.Key].Value.Substring(1);
                    string str5 = this.MY_strategy[keyValuePair.Key].Key.Substring(0, 1);
                    string str6 = this.MY_strategy[keyValuePair.Key].Value.Substring(0, 1);
                    // Worked case: Key "H4" and Value "M4" tie on "4", and "H" sorts before "M",
                    // so num5 = -5 and the first leg sorts earlier. Key "M5" and Value "H4"
                    // compare "5" with "4" first, giving +10, so the second leg sorts earlier.
                    int num4 = string.CompareOrdinal(str1.ToUpper(), str2.ToUpper());
                    int num5 = 0;
                    if (num4 == 0)
                    {
                      num5 = 0;
                    }
                    else
                    {
                      int num6 = string.CompareOrdinal(str3.ToUpper(), str4.ToUpper());
                      if (num6 == 0)
                      {
                        int num7 = string.CompareOrdinal(str5.ToUpper(), str6.ToUpper());
                        if (num7 == 0)
                        {
                          num5 = 0;
                        }
                        else
                        {
                          if (num7 < 0)
                          {
                            num5 = -5;
                          }
                          else if (num7 > 0)
                          {
                            num5 = 5;
                          }
                        }
                      }
                      else
                      {
                        if (num6 < 0)
                        {
                          num5 = -10;
                        }
                        else if (num6 > 0)
                        {
                          num5 = 10;
                        }
                      }
                    }
                    if (num5 == 0)
                    {
                      int num6 = (int) MessageBox.Show("相同策略組合識別碼之月份應不同");
                      return;
                    }
                    else if (num5 < 0)
                    {
                      // Builds the 13 fields NewB31 splits. Field 0 is the side of the leg that
                      // sorts later, field 1 is the later price minus the earlier one, and field 2
                      // is the earlier leg's symbol, "/", and the later leg's two characters.
                      // Fields 3-7 hold the first leg's side, lots, shifted price, open/close code
                      // and symbol; fields 8-12 hold the same for the second leg. Example with
                      // num5 < 0 and prices 100 then 105: field 1 is 5. The next branch mirrors
                      // this with the legs swapped.
                      this.symbol_strategy[brivaTix72272.UcGroupAccount.GetAccount()][keyValuePair.Key] = this.bs_strategy[keyValuePair.Key].Value + "," + (this.price_strategy[keyValuePair.Key].Value - this.price_strategy[keyValuePair.Key].Key).ToString() + "," + str1 + "/" + this.MY_strategy[keyValuePair.Key].Value + "," + this.bs_strategy[keyValuePair.Key].Key + "," + (object) this.lot_strategy[keyValuePair.Key].Key + "," + (object) (this.price_strategy[keyValuePair.Key].Key * this.price_shift_strategy[keyValuePair.Key].Key) + "," + this.OC_strategy[keyValuePair.Key].Key + "," + str1 + "," + this.bs_strategy[keyValuePair.Key].Value + "," + (object) this.lot_strategy[keyValuePair.Key].Value + "," + (object) (this.price_strategy[keyValuePair.Key].Value * this.price_shift_strategy[keyValuePair.Key].Value) + "," + this.OC_strategy[keyValuePair.Key].Value + "," + str2;
                    }
                    else if (num5 > 0)
                      this.symbol_strategy[brivaTix72272.UcGroupAccount.GetAccount()][keyValuePair.Key] = this.bs_strategy[keyValuePair.Key].Key + "," + (this.price_strategy[keyValuePair.Key].Key - this.price_strategy[keyValuePair.Key].Value).ToString() + "," + str2 + "/" + this.MY_strategy[keyValuePair.Key].Key + "," + this.bs_strategy[keyValuePair.Key].Key + "," + (object) this.lot_strategy[keyValuePair.Key].Key + "," + (object) (this.price_strategy[keyValuePair.Key].Key * this.price_shift_strategy[keyValuePair.Key].Key) + "," + this.OC_strategy[keyValuePair.Key].Key + "," + str1 + "," + this.bs_strategy[keyValuePair.Key].Value + "," + (object) this.lot_strategy[keyValuePair.Key].Value + "," + (object) (this.price_strategy[keyValuePair.Key].Value * this.price_shift_strategy[keyValuePair.Key].Value) + "," + this.OC_strategy[keyValuePair.Key].Value + "," + str2;
                    // Logs the strategy ID with its commodity, symbol-character pair and side
                    // pair, so a sent spread can be traced back to its rows.
                    Logger.TraceLog(new object[5]
                    {
                      (object) "[鉅額新單使用策略組合] ",
                      (object) keyValuePair.Key,
                      (object) this.target_strategy[keyValuePair.Key],
                      (object) this.MY_strategy[keyValuePair.Key],
                      (object) this.bs_strategy[keyValuePair.Key]
                    });
                  }
                  else
                  {
                    int num4 = (int) MessageBox.Show("相同策略組合識別碼之個數應為2");
                    return;
                  }
                }
              }
            }
            
            // A total of 1000 lots or more for trader key "Legal" also needs the BRIVATIX72271
            // dialog to return OK.
            if (num3 >= 1000 && Global.Trader.Key == "Legal" && new BRIVATIX72271().ShowDialog() != DialogResult.OK)
              return;
            string str7 = "";
            if (this.rbnBlock.Checked)
              str7 = "請注意：申報編號是否重覆使用!!";
            // Two separate confirmations, each defaulting to Cancel. In pair mode both carry the
            // warning about reusing a declaration ID.
            if (MessageBox.Show(str7 + "\n是否確定新單", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
              return;
            if (MessageBox.Show(str7 + "\n再次確定是否新單", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
              return;
            // In broker mode the first page's broker and cm_id become the form's firm codes for
            // every message that follows, including later deletes that do not remap them.
            if (this.Identity == "")
            {
              this.fcm_code = brokerFull;
              this.fcm_id = cmId;
            }
                        // Pair mode passes the strategy strings to NewB31. The plain path does not
                        // use them and sends only the rows of page 2.
                        if (this.rbnBlock.Checked)
                            this.NewB31(this.symbol_strategy);
                        else
                            mm舊版鉅額();
          }
        }
      }
    }

        /// <summary>
        /// Plain path: builds one SendInfo per filled row of page 2 and sends each to the gateway
        /// for checking under one new GUID. Nothing goes to the order connection here.
        /// FListener_凌群中台_OnMessageReceived calls NewB01 once every order of this GUID has a reply
        /// and none has failed.
        /// </summary>
        private void mm舊版鉅額()
        {
            string str1 = Guid.NewGuid().ToString();
            if (!this.凌群_檢核結果.ContainsKey(str1))
            {
                this.凌群_檢核結果.Add(str1, true);
                this.凌群_檢核進度.Add(str1, 0);
                this.凌群_檢核結果訊息.Add(str1, new List<string>());
                this.凌群_委託資訊.Add(str1, new Dictionary<string, BRIVATIX7227.SendInfo>());
            }
            string str2 = "委託書號：\n";
            int num = 0;
            // One serial fetch per batch. Orders take the fetched value and then consecutive
            // numbers, padded to ten digits: 500 gives "0000000500", then "0000000501".
            int int32 = Convert.ToInt32(this.GetNetworkSerialNO2());
            DateTime dateTime = DateTime.MinValue;
            foreach (BRIVATIX.UISetting.SimpleOrderUI simpleOrderUi in this.orderInfoListGroup[2].orderInfoList)
            {
                BRIVATIX7227.SendInfo info = new BRIVATIX7227.SendInfo();
                info.price = lib.ConvertSafe<double>((object)simpleOrderUi.txtPrice.Text) * simpleOrderUi.fcSymbol.Price_Sft;
                info.lots = lib.ConvertSafe<int>((object)simpleOrderUi.txtQty.Text);
                // A zero price ends the scan. A zero lot count returns at once, and orders already
                // sent stay registered under the GUID.
                if (info.price == 0.0)
                    break;
                if (info.lots == 0)
                    return;
                info.ActionCode = !(simpleOrderUi.fcSymbol.SelectedCP.ToString() == "F") ? "O" : "F";
                info.commodx = simpleOrderUi.fcSymbol.SelectedSymbol.ToString();
                info.bs = simpleOrderUi.BS;
                info.CmdType = "0";
                BRIVATIX7227.SendInfo sendInfo1 = info;
                string str3;
                // Action_Code is "1" in either mode, which To凌群MBus writes as "01".
                if (!this.rbnBlock.Checked)
                    str3 = "1";
                else
                    str3 = "1";
                sendInfo1.Action_Code = str3;
                BRIVATIX7227.SendInfo sendInfo2 = info;
                int num1 = int32;
                int32 = num1 + 1;
                string str4 = num1.ToString().PadLeft(10, '0');
                sendInfo2.network_sno = str4;
                // GetOrderNO2(0) fetches a fresh base from the service for the first row, and
                // later rows add one each. The order number gets a "#" prefix, which builders drop
                // with Substring(1, 5).
                info.order_no = "#" + this.GetOrderNO2(num++);
                str2 = str2 + info.order_no + "\n";
                if (this.Identity == "S" || this.Identity == "F")
                    info.branch = "999";
                else
                    info.branch = this.orderInfoListGroup[2].UcGroupAccount.GetBroker();
                info.branchFull = this.orderInfoListGroup[2].UcGroupAccount.GetBrokerFull();
                info.account = this.orderInfoListGroup[2].UcGroupAccount.GetAccount();
                info.ae = this.orderInfoListGroup[2].UcGroupAccount.GetSaleID();
                info.cust_kind = "1";
                // Open/close code "3" goes out as "X"; other codes pass through unchanged.
                info.open_offset = simpleOrderUi.OC.Replace("3", "X");
                // order_time is the key in 凌群_委託資訊, and through CLIENT.UDD it is also how replies
                // find their order, so it must differ for each order. The first order takes the
                // current time, and each later one adds 10*(num+1) ms to the previous time. num
                // has already been advanced, so the offsets are 0, +30 and +70 ms, far enough
                // apart for the HHmmssff hundredths to differ.
                if (dateTime == DateTime.MinValue)
                    dateTime = DateTime.Now;
                else
                    dateTime = dateTime.AddMilliseconds((double)(10 * (num + 1)));
                info.order_time = dateTime.ToString("HHmmssff");
                info.guid = str1;
                info.fcm_code = this.fcm_code;
                info.ip = this.IP;
                info.channelcode = this.ChannelCode;
                info.ampm = this.xx上下午盤.ToString();
                // The order is stored before it is sent so that a quick reply can find it.
                // Dictionary.Add throws on a repeated order_time, which stops the loop and leaves
                // the rest unsent.
                this.凌群_委託資訊[str1].Add(info.order_time, info);
                this.mm寫凌群後台_委託(info);
            }
        }

    /// <summary>
    /// Sets Identity, the firm codes and the order-server address and host name from the "MBus"
    /// settings by function group. Securities and futures dealers get "S" and "F"; the
    /// securities-corporate group and all others keep an empty Identity and differ only in their
    /// firm-code keys. The gateway address, cm_id and local IP do not depend on the group.
    /// </summary>
    private void InitForm()
    {
      if (Global.FunctionGroup == "證券自營")
      {
        this.Identity = "S";
        this.fcm_code = ByServer.Get("MBus", "證券自營商代碼");
        this.fcm_id = ByServer.Get("MBus", "fscm_id");
        this.SpeedyServerHostName = ByServer.Get("MBus", "SpeedyServerHostNameS");
        this.SpeedyServerIP = ByServer.Get("MBus", "SpeedyServerIPS");
      }
      else if (Global.FunctionGroup == "期貨自營")
      {
        this.Identity = "F";
        this.fcm_code = ByServer.Get("MBus", "期貨自營商代碼");
        this.fcm_id = ByServer.Get("MBus", "ffcm_id");
        this.SpeedyServerHostName = ByServer.Get("MBus", "SpeedyServerHostNameF");
        this.SpeedyServerIP = ByServer.Get("MBus", "SpeedyServerIPF");
      }
      else
      {
        if (Global.FunctionGroup == "證券法人")
        {
          this.fcm_code = ByServer.Get("MBus", "證券法人代碼");
          this.fcm_id = ByServer.Get("MBus", "fsfcm_id");
        }
        else
        {
          this.fcm_code = ByServer.Get("MBus", "期貨商代碼");
          this.fcm_id = ByServer.Get("MBus", "fcm_id");
        }
        this.SpeedyServerHostName = ByServer.Get("MBus", "SpeedyServerHostName");
        this.SpeedyServerIP = ByServer.Get("MBus", "SpeedyServerIP");
      }
      this.ScsgwMBusIP = ByServer.Get("MBus", "ScsgwMBusIP");
      this.cm_id = ByServer.Get("MBus", "cm_id");
      this.IP = Global.LocalIp;
    }

    /// <summary>
    /// Adds row styles and the eleven columns of the order-query grid, then turns on owner drawing
    /// so c1FlexGrid_OwnerDrawCell can colour rows. The column names must match the query table's
    /// fields, because the draw handler and the delete click read cells by name.
    /// </summary>
    private void ShowGrid()
    {
      int num1 = -1;
      this.iptC1FlexGrid.Styles["Highlight"].Clear();
      C1.Win.C1FlexGrid.CellStyle cellStyle1 = this.iptC1FlexGrid.Styles.Add("Highlight");
      cellStyle1.ForeColor = Color.Blue;
      cellStyle1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Underline, GraphicsUnit.Point, (byte) 0);
      C1.Win.C1FlexGrid.CellStyle cellStyle2 = this.iptC1FlexGrid.Styles.Add("HighlightAlignLeft");
      cellStyle2.ForeColor = Color.White;
      cellStyle2.BackColor = Color.Gold;
      cellStyle2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Underline, GraphicsUnit.Point, (byte) 0);
      cellStyle2.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
      this.iptC1FlexGrid.Styles.Add("Buy").BackColor = Color.Pink;
      this.iptC1FlexGrid.Styles.Add("Sell").BackColor = Color.LightGreen;
      this.iptC1FlexGrid.Styles.Add("BuyCancel").BackColor = Color.Gray;
      this.iptC1FlexGrid.Styles.Add("SellCancel").BackColor = Color.Gray;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "刪";
      this.iptC1FlexGrid.Cols[num1].Name = "刪";
      this.iptC1FlexGrid.Cols[num1].Width = 50;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.iptC1FlexGrid.Cols[num1].AllowSorting = false;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "委託書";
      this.iptC1FlexGrid.Cols[num1].Name = "order_no";
      this.iptC1FlexGrid.Cols[num1].Width = 60;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "CP";
      this.iptC1FlexGrid.Cols[num1].Name = "cp";
      this.iptC1FlexGrid.Cols[num1].Width = 25;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "商品";
      this.iptC1FlexGrid.Cols[num1].Name = "commodity";
      this.iptC1FlexGrid.Cols[num1].Width = 90;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "BS";
      this.iptC1FlexGrid.Cols[num1].Name = "bs";
      this.iptC1FlexGrid.Cols[num1].Width = 30;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "委託價格";
      this.iptC1FlexGrid.Cols[num1].Name = "price";
      this.iptC1FlexGrid.Cols[num1].DataType = typeof (Decimal);
      this.iptC1FlexGrid.Cols[num1].Format = "#####0.####";
      this.iptC1FlexGrid.Cols[num1].Width = 80;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "委託";
      this.iptC1FlexGrid.Cols[num1].Name = "org_lots";
      this.iptC1FlexGrid.Cols[num1].DataType = typeof (int);
      this.iptC1FlexGrid.Cols[num1].Format = "#,###";
      this.iptC1FlexGrid.Cols[num1].Width = 40;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "取消";
      this.iptC1FlexGrid.Cols[num1].Name = "reduce_lots";
      this.iptC1FlexGrid.Cols[num1].DataType = typeof (int);
      this.iptC1FlexGrid.Cols[num1].Format = "#,###";
      this.iptC1FlexGrid.Cols[num1].Width = 40;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "成交";
      this.iptC1FlexGrid.Cols[num1].Name = "trans_lots";
      this.iptC1FlexGrid.Cols[num1].DataType = typeof (int);
      this.iptC1FlexGrid.Cols[num1].Format = "#,###";
      this.iptC1FlexGrid.Cols[num1].Width = 40;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "狀態";
      this.iptC1FlexGrid.Cols[num1].Name = "status";
      this.iptC1FlexGrid.Cols[num1].DataType = typeof (string);
      this.iptC1FlexGrid.Cols[num1].Format = "#,###";
      this.iptC1FlexGrid.Cols[num1].Width = 60;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      this.iptC1FlexGrid.Cols.Add();
      ++num1;
      this.iptC1FlexGrid.Cols[num1].Caption = "委託時間";
      this.iptC1FlexGrid.Cols[num1].Name = "trade_time";
      this.iptC1FlexGrid.Cols[num1].DataType = typeof (string);
      this.iptC1FlexGrid.Cols[num1].Width = 80;
      this.iptC1FlexGrid.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.iptC1FlexGrid.Cols[num1].AllowEditing = false;
      // Setting Cols.Count to the number of columns just configured drops any further bound
      // columns from view.
      int num2 = num1 + 1;
      this.iptC1FlexGrid.Cols.Count = num2;
      int index = 0;
      for (int local_5 = num2; index < local_5; ++index)
        this.iptC1FlexGrid.Cols[index].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.iptC1FlexGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
      this.iptC1FlexGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.c1FlexGrid_OwnerDrawCell);
    }

    /// <summary>
    /// Sets whole-row styles while the grid paints. Only the cell spanning the grid's horizontal
    /// middle and the reduce_lots cell trigger the update, not every cell. Rows turn grey when
    /// reduced lots reach ordered lots or the status is "E"; otherwise buys are pink and sells
    /// light green. A style is only reassigned when its name differs.
    /// </summary>
    private void c1FlexGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
    {
      C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid = (C1.Win.C1FlexGrid.C1FlexGrid) sender;
      // Fixed header rows keep their default look.
      if (e.Row < c1FlexGrid.Rows.Fixed)
        return;
      try
      {
        // Errors, such as a cell that cannot be cast to decimal, are written to the log and do not
        // stop painting.
        if (c1FlexGrid.Cols[e.Col].Left + c1FlexGrid.ScrollPosition.X < c1FlexGrid.Width / 2 && c1FlexGrid.Cols[e.Col].Right + c1FlexGrid.ScrollPosition.X >= c1FlexGrid.Width / 2 || c1FlexGrid.Cols[e.Col].Name == "reduce_lots")
        {
          if (c1FlexGrid[e.Row, "org_lots"] == null)
            return;
          if ((decimal) c1FlexGrid[e.Row, "reduce_lots"] >= (decimal) c1FlexGrid[e.Row, "org_lots"])
          {
            if ((string) c1FlexGrid[e.Row, "bs"] == "B")
            {
              if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "BuyCancel")
                c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["BuyCancel"];
            }
            else if ((string) c1FlexGrid[e.Row, "bs"] == "S" && (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "SellCancel"))
              c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["SellCancel"];
          }
          else if ((string) c1FlexGrid[e.Row, "bs"] == "B")
          {
            if ((string) c1FlexGrid[e.Row, "status"] == "E")
            {
              if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "BuyCancel")
                c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["BuyCancel"];
            }
            else if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "Buy")
              c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["Buy"];
          }
          else if ((string) c1FlexGrid[e.Row, "bs"] == "S")
          {
            if ((string) c1FlexGrid[e.Row, "status"] == "E")
            {
              if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "SellCancel")
                c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["SellCancel"];
            }
            else if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "Sell")
              c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["Sell"];
          }
        }
      }
      catch (Exception ex)
      {
        Global.swLog.WriteLine("7301 c1FlexGrid_OwnerDrawCell ERROR:" + ex.Message);
        Global.swLog.WriteLine(ex.StackTrace);
        Global.swLog.Flush();
      }
    }

    /// <summary>
    /// Deletes a plain order from the query grid. Only a left click on a data cell whose text is
    /// "刪" (set by btnQuery_Click) asks for confirmation and sends a delete; any other click
    /// returns quietly.
    /// </summary>
    private void iptC1FlexGrid_MouseDown(object sender, MouseEventArgs e)
    {
      if (!this.FTransport.IsConnected())
      {
        lib.ShowErrorBox((object) "未連線!! 無法下單鉅額，請重啟 7227");
      }
      else
      {
        C1.Win.C1FlexGrid.HitTestInfo ht = this.iptC1FlexGrid.HitTest(e.X, e.Y);
        if (ht.Row < 0 || ht.Column < 0 || (e.Button != MouseButtons.Left || ht.Row < this.iptC1FlexGrid.Rows.Fixed) || (ht.Column < this.iptC1FlexGrid.Cols.Fixed || this.iptC1FlexGrid[ht.Row, ht.Column] == null || this.iptC1FlexGrid[ht.Row, ht.Column].ToString() != "刪"))
          return;
        if (MessageBox.Show("是否確定刪單", "", MessageBoxButtons.OKCancel) != DialogResult.OK)
          return;
        BRIVATIX7227.SendInfo info = new BRIVATIX7227.SendInfo();
        info.ActionCode = this.iptC1FlexGrid[ht.Row, "cp"].ToString().Trim() == "F" ? "F" : "O";
        info.network_sno = this.GetNetworkSerialNO2().ToString();
        info.order_no = this.iptC1FlexGrid[ht.Row, "order_no"].ToString().Trim();
        info.commodx = this.iptC1FlexGrid[ht.Row, "commodity"].ToString().Trim();
        info.bs = this.iptC1FlexGrid[ht.Row, "bs"].ToString().Trim();
        // The account and sales ID come from the designer page, not from the selected tab.
        info.account = this.brivaTix722721.UcGroupAccount.GetAccount();
        info.ae = this.brivaTix722721.UcGroupAccount.GetSaleID();
        // B11 is chosen when any other row's order number shares its first five characters with
        // this one, the same multi-leg form NewB01 uses for several orders; otherwise B01.
        string code = "B01";
        for (int index = 1; index < this.iptC1FlexGrid.Rows.Count; ++index)
        {
          if (index != ht.Row && this.iptC1FlexGrid[index, "order_no"].ToString().Substring(0, 5) == info.order_no.Substring(0, 5))
          {
            code = "B11";
            break;
          }
        }
        this.DelB01(code, info);
        lib.ShowErrorBox((object) "刪單執行");
      }
    }

    /// <summary>
    /// Creates the message-bus objects of the Speedy order connection and of the risk gateway
    /// (凌群後台) with their listeners, and wires their events to the handlers below.
    /// </summary>
    private void InitMBusAPI()
    {
      // Only creates the objects and attaches the handlers. Load calls Create and Connect later,
      // after InitForm has filled the addresses.
      this.FTransport = new MdTransport();
      this.FTransport.OnAppConnected += new IMdTransportEvents_OnConnectedEventHandler(this.FTransport_OnAppConnected);
      this.FTransport.OnAppDisconnected += new IMdTransportEvents_OnDisconnectedEventHandler(this.FTransport_OnAppDisconnected);
      this.FTransport.OnAppError += new IMdTransportEvents_OnErrorEventHandler(this.FTransport_OnAppError);
      this.FListener = new MdListener();
      this.FListener.OnMessageReceived += new IMdListenerEvents_OnMessageReceivedEventHandler(this.FListener_OnMessageReceived);
      this.FTransport_凌群後台 = new MdTransport();
      this.FTransport_凌群後台.OnAppConnected += new IMdTransportEvents_OnConnectedEventHandler(this.FTransport_凌群中台_OnAppConnected);
      this.FTransport_凌群後台.OnAppDisconnected += new IMdTransportEvents_OnDisconnectedEventHandler(this.FTransport_凌群中台_OnAppDisconnected);
      this.FTransport_凌群後台.OnAppError += new IMdTransportEvents_OnErrorEventHandler(this.FTransport_凌群中台_OnAppError);
      this.FListener_凌群後台 = new MdListener();
      this.FListener_凌群後台.OnMessageReceived += new IMdListenerEvents_OnMessageReceivedEventHandler(this.FListener_凌群中台_OnMessageReceived);
    }

    /// <summary>
    /// These handlers only update the status label and log, and the error and disconnect handlers
    /// also show a box. Nothing here reconnects; the senders check IsConnected before sending.
    /// </summary>
    private void FTransport_OnAppConnected(MdTransport Transport)
    {
      this.lblConnectStatus.Text = this.SpeedyServerIP + " Connected!";
      this.lblConnectStatus.ForeColor = Color.Black;
      Logger.TraceLog((object) ("FTransport_OnAppConnected " + this.lblConnectStatus.Text));
    }

    private void FTransport_OnAppError(MdTransport Transport, string ErrorMessage)
    {
      this.lblConnectStatus.Text = this.SpeedyServerIP + " Connection failed!" + ErrorMessage;
      this.lblConnectStatus.ForeColor = Color.Red;
      this.lblConnectStatus.BackColor = Color.Yellow;
      Logger.TraceLog((object) ("FTransport_OnAppError " + this.lblConnectStatus.Text));
      lib.ShowErrorBox((object) "連線失敗!! 無法下單!!");
    }

    private void FTransport_OnAppDisconnected(MdTransport Transport)
    {
      this.lblConnectStatus.Text = this.SpeedyServerIP + " Disconnected";
      this.lblConnectStatus.ForeColor = Color.Red;
      this.lblConnectStatus.BackColor = Color.Yellow;
      Logger.TraceLog((object) ("FTransport_OnAppDisconnected " + this.lblConnectStatus.Text));
      lib.ShowErrorBox((object) "鉅額斷線!! 無法下單");
    }

    private void FListener_OnMessageReceived(string Subject, string Key, MdMessage Message)
    {
      int num = Message.GetFieldCount();
    }

    /// <summary>
    /// Same pattern for the gateway link, shown on lblConnectStatus2.
    /// </summary>
    private void FTransport_凌群中台_OnAppConnected(MdTransport Transport)
    {
      this.lblConnectStatus2.Text = this.ScsgwMBusIP + " Connected!";
      this.lblConnectStatus2.ForeColor = Color.Black;
      Logger.TraceLog((object) ("FTransport_凌群中台_OnAppConnected " + this.lblConnectStatus2.Text));
    }

    private void FTransport_凌群中台_OnAppError(MdTransport Transport, string ErrorMessage)
    {
      this.lblConnectStatus2.Text = this.ScsgwMBusIP + " Connection failed!" + ErrorMessage;
      this.lblConnectStatus2.ForeColor = Color.Red;
      this.lblConnectStatus2.BackColor = Color.Yellow;
      Logger.TraceLog((object) ("FTransport_凌群中台_OnAppError " + this.lblConnectStatus2.Text));
      lib.ShowErrorBox((object) "連線失敗!! 無法下單!!");
    }

    private void FTransport_凌群中台_OnAppDisconnected(MdTransport Transport)
    {
      this.lblConnectStatus2.Text = this.ScsgwMBusIP + " Disconnected";
      this.lblConnectStatus2.ForeColor = Color.Red;
      this.lblConnectStatus2.BackColor = Color.Yellow;
      Logger.TraceLog((object) ("FTransport_凌群中台_OnAppDisconnected " + this.lblConnectStatus2.Text));
      lib.ShowErrorBox((object) "鉅額斷線!! 無法下單");
    }

    /// <summary>
    /// Handles each gateway reply. It reads the header fields, splits ORDER with ParseEDS, and cuts
    /// CLIENT.UDD back into the GUID (characters 0-35), order_time (36-43) and, for pair orders,
    /// the block-trade ID (44-53). Pair replies update the 凌群_配對 batches and plain replies update
    /// the 凌群_ batches. When a batch's last reply arrives, a clean batch is sent and a failed batch
    /// has its passed orders cancelled.
    /// </summary>
    private void FListener_凌群中台_OnMessageReceived(string Subject, string Key, MdMessage Message)
    {
      Logger.TraceLog((object) ("FListener_凌群中台_OnMessageReceived " + Subject + " : " + Key));
      string str1 = string.Empty;
      string str2 = string.Empty;
      string str3 = string.Empty;
      string str4 = string.Empty;
      string str5 = string.Empty;
      string str6 = string.Empty;
      object obj;
      int errvalue = -1;
      string RET_TARGETSERVICE = string.Empty;
      string RET_SOURCESERVICE = string.Empty;
      string RET_TYPE = string.Empty;
      string RET_TAIFEXSTATUS = string.Empty;
      string RET_EDSERRCODE = string.Empty;
      string RET_R010 = string.Empty;
      string RET_GDD = string.Empty;
      string RET_TICK = string.Empty;
      string RET_YNFO = string.Empty;
      string RET_MSG = string.Empty;
      string strguid = string.Empty;
      string strorder_time = string.Empty;
      string stritems = string.Empty;
      string ae = string.Empty;
      string sale = string.Empty;
      string blocktradeId = string.Empty;
      string straccount = string.Empty;
      try
      {
        // 取回應訊息
        Message.GetBytesValue("SOURCE.ID", out obj);
        str1 = Encoding.UTF8.GetString((byte[]) obj);
        Message.GetBytesValue("TARGET.ID", out obj);
        str2 = Encoding.UTF8.GetString((byte[]) obj);
        errvalue = Message.GetIntegerValue("RETURN.CODE", errvalue);
        str3 = errvalue.ToString();
        Message.GetBytesValue("ERROR.MSG", out obj);
        str4 = Encoding.UTF8.GetString((byte[]) obj);
        Message.GetBytesValue("ORDER", out obj);
        // ORDER is decoded with Encoding.Default and the other fields with UTF-8. ParseEDS's fixed
        // offsets count characters of this decoded text.
        str5 = Encoding.Default.GetString((byte[]) obj);
        this.ParseEDS(str5, out RET_TARGETSERVICE, out RET_SOURCESERVICE, out RET_TYPE, out RET_TAIFEXSTATUS, out RET_EDSERRCODE, out RET_R010, out RET_GDD, out RET_TICK, out RET_YNFO, out RET_MSG);
        Message.GetBytesValue("CLIENT.UDD", out obj);
        str6 = Encoding.UTF8.GetString((byte[]) obj);
        // This slicing has its own empty catch, so short UDD or GDD text leaves the remaining
        // values empty and the handler still logs. GDD positions used: ae 13-16, ib branch 17-19,
        // block-trade ID 54-68, sale 80-83.
        try
        {
          strguid = str6.Substring(0, 36);
          strorder_time = str6.Substring(36, 8);
          this.ib_branch = RET_GDD.Substring(17, 3);
          ae = RET_GDD.Substring(13, 4);
          sale = RET_GDD.Substring(80, 4);
          blocktradeId = RET_GDD.Substring(54, 15);
        }
        catch (Exception)
        {
        }
        // UDD longer than 53 characters carries a block-trade ID, which only NewB31 sets. The
        // reply writes the gateway's customer kind (R010 character 33), open/close code (70),
        // error code, ae and sale into the stored order, and the B31 build below reads them. The
        // account key is R010 characters 26-32.
        try
        {
          if (str6.Length > 53)
          {
            stritems = str6.Substring(44, 10);
            straccount = RET_R010.Substring(26, 7);
            this.凌群_配對委託資訊[stritems][straccount][strguid].cust_kind = RET_R010.Substring(33, 1);
            this.凌群_配對委託資訊[stritems][straccount][strguid].open_offset = RET_R010.Substring(70, 1);
            this.凌群_配對委託資訊[stritems][straccount][strguid].edserrcode = RET_EDSERRCODE;
            this.凌群_配對委託資訊[stritems][straccount][strguid].ae = ae;
            this.凌群_配對委託資訊[stritems][straccount][strguid].sale = sale;
          }
        }
        catch (Exception)
        {
        }
        Logger.TraceLog((object) string.Format("FListener_凌群後台_OnMessageReceived: [SOURCE.ID]={0},[TARGET.ID]={1},[RETURN.CODE]={2},[ERROR.MSG]={3},[ORDER]={4},[CLIENT.UDD]={5}", (object) str1, (object) str2, (object) str3, (object) str4, (object) str5, (object) str6));

        Logger.TraceLog((object) string.Format("FListener_凌群後台_OnMessageReceived: EDS後台:[RET_TYPE]={0},[RET_EDSERRCODE]={1},[RET_R010]={2},[RET_GDD]={3},[RET_TICK]={4},[RET_YNFO]={5},[RET_MSG]={6}", (object) RET_TYPE, (object) RET_EDSERRCODE, (object) RET_R010, (object) RET_GDD, (object) RET_TICK, (object) RET_YNFO, (object) RET_MSG.Trim()));
      }
      catch (Exception ex)
      {
        Logger.TraceLog((object) ("FListener_凌群後台_OnMessageReceived Exception1 :" + ex.Message + "(" + ex.StackTrace + ")"));
      }
      try
      {
        int orderCount;
        // Pair replies are recognised by the block-trade ID taken from UDD. Plain replies leave
        // stritems empty and fall through to the GUID lookup.
        if (this.凌群_配對委託資訊.ContainsKey(stritems))
        {
          // A non-zero RETURN.CODE, or an EDS error code other than "000", fails the whole batch
          // and records the order number, commodity and text. A failed reply whose account or GUID
          // is not stored throws here and is logged by the last catch without being counted.
          if (str3 != "0")
          {
            this.凌群_配對檢核結果[stritems] = false;
            this.凌群_配對檢核結果訊息[stritems].Add(this.凌群_配對委託資訊[stritems][straccount][strguid].order_no + " " + this.凌群_配對委託資訊[stritems][straccount][strguid].commodx + " " + str4 + "(" + str3 + ")");
          }
          else if (RET_EDSERRCODE != "000")
          {
            this.凌群_配對檢核結果[stritems] = false;
            this.凌群_配對檢核結果訊息[stritems].Add(this.凌群_配對委託資訊[stritems][straccount][strguid].order_no + " " + this.凌群_配對委託資訊[stritems][straccount][strguid].commodx + " " + RET_MSG.Trim() + "(" + RET_EDSERRCODE + ")");
          }
          // Progress is compared with the total number of stored orders over all accounts. Two
          // accounts with three and two orders finish at the fifth reply.
          this.凌群_配對檢核進度[stritems]++;
          orderCount = 0;
          foreach (Dictionary<string, BRIVATIX7227.SendInfo> accountOrders in this.凌群_配對委託資訊[stritems].Values)
            orderCount += accountOrders.Count;
          if (this.凌群_配對檢核進度[stritems] >= orderCount && (this.凌群_配對委託資訊[stritems].Count >= 0))
          {
            if (this.凌群_配對檢核結果[stritems])
            {
              if (this.凌群_配對委託資訊[stritems].Count > 0)
              {
                string message1 = "委託書號：\n";
                string str7 = "F";
                // The B31 serial is fetched fresh at completion, separately from the serials
                // NewB31 gave the orders.
                int int32 = Convert.ToInt32(this.GetNetworkSerialNO2());
                // Header: fcm_id, the block-trade ID currently in lalBlockTradeId, the serial,
                // "0", cm_id, "2", "0000"+IP16 cut to 8 characters, and the number of account
                // pages. Example: IP16 "0AFF123" gives "00000AFF".
                string str8 = "B31" + this.fcm_id + this.lalBlockTradeId.Text + int32.ToString().PadLeft(10, '0') + "0" + this.cm_id + "2" + ("0000" + this.IP16).PadRight(8, ' ').Substring(0, 8) + this.orderInfoListGroup.Values.Count.ToString().PadLeft(2, '0');
                foreach (string str9 in this.凌群_配對委託資訊[stritems].Keys)
                {
                  string str10 = "";
                  string str11 = "";
                  string str12 = "";
                  string str13 = "";
                  string str14 = "";
                  string str15 = "";
                  int num = 0;
                  foreach (BRIVATIX7227.SendInfo sendInfo in this.凌群_配對委託資訊[stritems][str9].Values)
                  {
                    if (sendInfo.strategy_ID != "0")
                    {
                      // A strategy order stands for two legs taken from its stored 16-field
                      // string: fields 7, 5, 4 and 3 for the first leg, fields 12, 10, 9 and 8 for
                      // the second, and the two order numbers from fields 13 and 14. Each leg is
                      // symbol (20), price (9), lots (8), side 1 for buy or 2, C when open_offset
                      // is "1" or O otherwise, strategy ID and type, then "#".
                      string[] strArray = sendInfo.strategy_origininfo.Split(',');
                      message1 = message1 + strArray[13] + "\n";
                      str10 = str10 + strArray[7].PadRight(20, ' ') + strArray[5].PadLeft(9, '0') + strArray[4].PadLeft(8, '0') + (strArray[3] == "B" ? "1" : "2") + (sendInfo.open_offset == "1" ? "C" : "O") + sendInfo.strategy_ID + sendInfo.strategy_type + "#";
                      message1 = message1 + strArray[14] + "\n";
                      str10 = str10 + strArray[12].PadRight(20, ' ') + strArray[10].PadLeft(9, '0') + strArray[9].PadLeft(8, '0') + (strArray[8] == "B" ? "1" : "2") + (sendInfo.open_offset == "1" ? "C" : "O") + sendInfo.strategy_ID + sendInfo.strategy_type + "#";
                      // num counts strategy orders, so that the account's leg count adds one extra
                      // leg for each.
                      ++num;
                      try
                      {
                        // Records each leg pair to the web service under action NNS, with the
                        // order number sent without its "#". Failures are ignored, so the message
                        // is still sent.
                        Global.wsRouting.InvokeServiceReturnDataSet(new string[20]
                        {
                          "ServiceName",
                          "ActionCode",
                          "block_trade_id",
                          "commodx",
                          "order_no",
                          "price",
                          "lots",
                          "bs",
                          "open_offset",
                          "strategyID",
                          "strategyType",
                          "symbol_1",
                          "side_1",
                          "cp_1",
                          "price_1",
                          "symbol_2",
                          "side_2",
                          "cp_2",
                          "price_2",
                          "order_time"
                        }, new string[20]
                        {
                          "BRIVATIX7227II",
                          "NNS",
                          stritems,
                          sendInfo.commodx,
                          sendInfo.order_no.Substring(1, 5),
                          sendInfo.price.ToString(),
                          sendInfo.lots.ToString(),
                          sendInfo.bs == "B" ? "1" : "2",
                          sendInfo.open_offset == "1" ? "C" : "O",
                          sendInfo.strategy_ID,
                          sendInfo.strategy_type,
                          strArray[7].PadRight(10, ' '),
                          strArray[3] == "B" ? "1" : "2",
                          strArray[15],
                          strArray[5].PadLeft(9, '0'),
                          strArray[12].PadRight(10, ' '),
                          strArray[8] == "B" ? "1" : "2",
                          strArray[15],
                          strArray[10].PadLeft(9, '0'),
                          DateTime.Now.ToString("HHmmssfff")
                        });
                      }
                      catch (Exception)
                      {
                      }
                    }
                    else
                    {
                      // A plain order is one leg with strategy "00".
                      message1 = message1 + sendInfo.order_no + "\n";
                      str10 = str10 + sendInfo.commodx.PadRight(20, ' ') + sendInfo.price.ToString().PadLeft(9, '0') + sendInfo.lots.ToString().PadLeft(8, '0') + (sendInfo.bs == "B" ? "1" : "2") + (sendInfo.open_offset == "1" ? "C" : "O") + "00#";
                      try
                      {
                        Global.wsRouting.InvokeServiceReturnDataSet(new string[20]
                        {
                          "ServiceName",
                          "ActionCode",
                          "block_trade_id",
                          "commodx",
                          "order_no",
                          "price",
                          "lots",
                          "bs",
                          "open_offset",
                          "strategyID",
                          "strategyType",
                          "symbol_1",
                          "side_1",
                          "cp_1",
                          "price_1",
                          "symbol_2",
                          "side_2",
                          "cp_2",
                          "price_2",
                          "order_time"
                        }, new string[20]
                        {
                          "BRIVATIX7227II",
                          "NNS",
                          stritems,
                          sendInfo.commodx,
                          sendInfo.order_no.Substring(1, 5),
                          sendInfo.price.ToString(),
                          sendInfo.lots.ToString(),
                          sendInfo.bs == "B" ? "1" : "2",
                          sendInfo.open_offset == "1" ? "C" : "O",
                          "0",
                          "0",
                          "",
                          "",
                          "",
                          "",
                          "",
                          "",
                          "",
                          "",
                          DateTime.Now.ToString("HHmmssfff")
                        });
                      }
                      catch (Exception)
                      {
                      }
                    }
                    // The first order of each account supplies that account's header fields: order
                    // number, account, customer kind, ae and sale.
                    if (str11 == "")
                    {
                      str11 = sendInfo.order_no.Substring(1, 5);
                      str12 = sendInfo.account;
                      str13 = sendInfo.cust_kind;
                      str14 = sendInfo.ae;
                      str15 = sendInfo.sale;
                    }
                  }
                  // Leg count = stored orders + strategy orders. One strategy order plus one plain
                  // order gives 2 + 1 = "03".
                  str8 = str8 + str11 + str12 + str13 + (this.凌群_配對委託資訊[stritems][str9].Count + num).ToString().PadLeft(2, '0') + str10;
                  try
                  {
                    // Records the account header to the web service under action NA. Errors are
                    // swallowed.
                    Global.wsRouting.InvokeServiceReturnDataSet(new string[9]
                    {
                      "ServiceName",
                      "ActionCode",
                      "block_trade_id",
                      "ib",
                      "ae",
                      "sale",
                      "IP",
                      "order_time",
                      "flex"
                    }, new string[9]
                    {
                      "BRIVATIX7227II",
                      "NA",
                      str11,
                      this.ib_branch,
                      str14,
                      str15,
                      blocktradeId,
                      DateTime.Now.ToString("HHmmssfff"),
                      this.rbnFlex.Checked ? "flex" : ""
                    });
                  }
                  catch (Exception)
                  {
                  }
                }
                // Flex mode prefixes the message with "X", as the B21 and B31 delete builders also
                // do.
                if (this.rbnFlex.Checked)
                  str8 = "X" + str8;
                Logger.TraceLog((object) ("配對鉅額(B31) " + str8));
                // Sent with kind "F", so it goes on the futures subject.
                this.MBusSendOrder(str7, str8);
                lib.ShowErrorBox((object) (message1 + "送單執行"));
              }
              else
              {
                lib.ShowErrorBox((object) "沒有委託單");
                return;
              }
            }
            else
            {
              // Failed batch: orders whose reply carried "000" are sent to the gateway again with
              // Action_Code "3" (written as "03" by To凌群MBus), then all failure texts are shown
              // together. Orders that failed are not resent.
              foreach (string key in this.凌群_配對委託資訊[stritems].Keys)
              {
                foreach (BRIVATIX7227.SendInfo info in this.凌群_配對委託資訊[stritems][key].Values)
                {
                  if (info.edserrcode == "000")
                  {
                    info.Action_Code = "3";
                    this.mm寫凌群後台_委託(info);
                  }
                }
              }
              string text = string.Join("\n", this.凌群_配對檢核結果訊息[stritems].ToArray());
              lib.ShowErrorBox((object) text);
            }
          }
          else
          {
            // Batch not complete yet: only the progress is logged.
            Logger.TraceLog((object) ("配對鉅額(B31) 檢核進度 " + stritems + ":" + this.凌群_配對檢核進度[stritems] + "/" + orderCount));
          }
        }
        else if (this.凌群_委託資訊.ContainsKey(strguid))
        {
          // Plain reply: R010 character 33 becomes the order's customer kind, which NewB01 writes
          // into the message. A reply whose order_time key is not stored throws and is logged by
          // the last catch.
          this.凌群_委託資訊[strguid][strorder_time].cust_kind = RET_R010.Substring(33, 1);
          this.凌群_委託資訊[strguid][strorder_time].edserrcode = RET_EDSERRCODE;
          if (str3 != "0")
          {
            this.凌群_檢核結果[strguid] = false;
            this.凌群_檢核結果訊息[strguid].Add(this.凌群_委託資訊[strguid][strorder_time].order_no + " " + this.凌群_委託資訊[strguid][strorder_time].commodx + " " + str4 + "(" + str3 + ")");
          }
          else if (RET_EDSERRCODE != "000")
          {
            this.凌群_檢核結果[strguid] = false;
            this.凌群_檢核結果訊息[strguid].Add(this.凌群_委託資訊[strguid][strorder_time].order_no + " " + this.凌群_委託資訊[strguid][strorder_time].commodx + " " + RET_MSG.Trim() + "(" + RET_EDSERRCODE + ")");
          }
          // Plain batches finish when the reply count equals the order count, and NewB01 receives
          // the orders in the dictionary's enumeration order.
          this.凌群_檢核進度[strguid]++;
          int count = this.凌群_委託資訊[strguid].Count;
          if (this.凌群_檢核進度[strguid] == count && (this.凌群_委託資訊[strguid].Count >= 0))
          {
            if (this.凌群_檢核結果[strguid])
            {
              if (this.凌群_委託資訊[strguid].Count > 0)
              {
                List<BRIVATIX7227.SendInfo> infoList = new List<BRIVATIX7227.SendInfo>();
                infoList.AddRange((IEnumerable<BRIVATIX7227.SendInfo>)this.凌群_委託資訊[strguid].Values);
                this.NewB01(infoList);
              }
              else
              {
                int num = (int) MessageBox.Show("沒有委託單");
                return;
              }
              string message1 = string.Empty;
              foreach (BRIVATIX7227.SendInfo sendInfo in this.凌群_委託資訊[strguid].Values)
                message1 = message1 + sendInfo.order_no + "\n";
              lib.ShowErrorBox((object) (message1 + "送單執行"));
            }
            else
            {
              // Same cancel-and-report step as the pair path, for the plain batch.
              foreach (BRIVATIX7227.SendInfo info in this.凌群_委託資訊[strguid].Values)
              {
                if (info.edserrcode == "000")
                {
                  info.Action_Code = "3";
                  this.mm寫凌群後台_委託(info);
                }
              }
              string text = string.Join("\n", this.凌群_檢核結果訊息[strguid].ToArray());
              lib.ShowErrorBox((object) text);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Logger.TraceLog((object) ("FListener_凌群中台_OnMessageReceived Exception2 :" + ex.Message + "(" + ex.StackTrace + ")"));
      }
    }

    /// <summary>
    /// Splits a reply's ORDER text at fixed offsets: target 0-9, source 10-19, type 20, status
    /// 21-22, error code 23-25, R010 26-100, GDD 101-226, tick 227-237, flag 238 and message
    /// 243-323; characters 239-242 are not read. Text shorter than 324 characters throws, and the
    /// reply handler's first catch logs it.
    /// </summary>
    private void ParseEDS(string oRDER, out string rET_TARGETSERVICE, out string rET_SOURCESERVICE, out string rET_TYPE, out string rET_TAIFEXSTATUS, out string rET_EDSERRCODE, out string rET_R010, out string rET_GDD, out string rET_TICK, out string rET_YNFO, out string rET_MSG)
    {
      rET_TARGETSERVICE = oRDER.Substring(0, 10);
      rET_SOURCESERVICE = oRDER.Substring(10, 10);
      rET_TYPE = oRDER.Substring(20, 1);
      rET_TAIFEXSTATUS = oRDER.Substring(21, 2);
      rET_EDSERRCODE = oRDER.Substring(23, 3);
      rET_R010 = oRDER.Substring(26, 75);
      rET_GDD = oRDER.Substring(101, 126);
      rET_TICK = oRDER.Substring(227, 11);
      rET_YNFO = oRDER.Substring(238, 1);
      rET_MSG = oRDER.Substring(243, 81);
    }

    /// <summary>
    /// Wraps a body in a new MdMessage and sends it on FTransport, addressed to
    /// SpeedyServerHostName. Kind "F" goes to SPEEDY.FTP.FUT and any other kind to SPEEDY.FTP.OPT.
    /// </summary>
    private void MBusSendOrder(string snedKind, string msg)
    {
      // new MdMessage() (which the COM build compiled as a creation by class id 446A5F7C-...): the
      // component's class, stubs/MBusAPI. It is destroyed after sending.
      MdMessage mdMessage = new MdMessage();
      mdMessage.Create();
      mdMessage.SetField("TradeKind", (object) this.xx上下午盤);
      // ReqID is the current HHmmss read as an integer, so 09:30:15 gives 93015. Two sends within
      // the same second share a ReqID.
      mdMessage.SetField("ReqID", (object) Convert.ToInt32(DateTime.Now.ToString("HHmmss")));
      mdMessage.SetField("Body", msg);
      Logger.TraceLog((object) ("MBusSendOrder(Body):" + msg));
      if (snedKind == "F")
        this.FTransport.Send("SPEEDY.FTP.FUT", this.SpeedyServerHostName, mdMessage);
      else
        this.FTransport.Send("SPEEDY.FTP.OPT", this.SpeedyServerHostName, mdMessage);
      mdMessage.Destroy();
      mdMessage = (MdMessage) null;
    }

    /// <summary>
    /// Sends one order to the risk gateway for checking. The reply comes back on SCSGW_RESULT under
    /// the key "BRIVATIX"+IP16 registered in Load, and CLIENT.UDD is echoed back so the reply can be
    /// matched.
    /// </summary>
    public void mm寫凌群後台_委託(BRIVATIX7227.SendInfo info)
    {
      // To凌群MBus needs order_time of at least 6 characters and order_no of at least 6 (a "#" plus
      // 5); shorter values throw here before anything is sent.
      string s = info.To凌群MBus();
      MdMessage mdMessage = new MdMessage();
      mdMessage.Create();
      mdMessage.SetField("SOURCE.ID", "BlockTrade");
      mdMessage.SetField("TARGET.ID", "WESPD310");
      mdMessage.SetField("ORDER", (object) s);
      Logger.TraceLog((object) ("mm寫凌群後台_委託(ORDER):" + s));
      // CLIENT.UDD is the 36-character GUID, the 8-character order_time and the block-trade ID.
      // The reply handler slices it at 36 and 44, so both lengths must stay fixed. Plain orders
      // have no ID and give 44 characters.
      mdMessage.SetField("CLIENT.UDD", (object) (info.guid + info.order_time + info.blocktradeId));
      this.FTransport_凌群後台.Send("SCSGW", "BRIVATIX" + this.IP16, mdMessage);
      mdMessage.Destroy();
      mdMessage = (MdMessage) null;
    }

    /// <summary>
    /// Posts one order's fields plus the form's fixed values to service BRIVATIX7227 and returns
    /// the resulting DataSet. The price is multiplied by 100 first, so 175.5 is sent as "17550".
    /// </summary>
    private DataSet mm查後台委成回(BRIVATIX7227.SendInfo info)
    {
      return Global.wsRouting.InvokeServiceReturnDataSet(new string[32]
      {
        "ServiceName",
        "ActionCode",
        "CmdType",
        "Action_Code",
        "order_time",
        "order_no",
        "network_sno",
        "rcv_branch",
        "ib_branch",
        "branch",
        "account",
        "cust_kind",
        "commodx",
        "bs",
        "lots",
        "price",
        "ae",
        "order_type",
        "open_offset",
        "order_condition",
        "method",
        "status_code",
        "xma_money",
        "host_id",
        "ChannelCode",
        "CA",
        "IP",
        "ID",
        "trans_no",
        "market_serial_no",
        "UDD",
        "Identity"
      }, new string[32]
      {
        "BRIVATIX7227",
        info.ActionCode,
        info.CmdType,
        info.Action_Code,
        info.order_time,
        info.order_no,
        info.network_sno,
        this.rcv_branch,
        this.ib_branch,
        info.branch,
        info.account,
        info.cust_kind,
        info.commodx,
        info.bs,
        info.lots.ToString(),
        (info.price * 100.0).ToString(),
        info.ae,
        this.order_type,
        info.open_offset,
        this.order_condition,
        this.method,
        this.status_code,
        this.xma_money,
        this.host_id,
        this.ChannelCode,
        this.CA,
        this.IP,
        this.ID,
        this.trans_no,
        info.market_serial_no,
        this.UDD,
        this.Identity
      });
    }

    /// <summary>
    /// For count 0 it fetches the number for Identity from the service; otherwise it adds one. The
    /// fetched value "AB012" gives prefix "AB" and number 12, so the results are "AB012" and then
    /// "AB013". Past 999 the number grows to four digits. A fetched value shorter than five
    /// characters throws.
    /// </summary>
    private string GetOrderNO2(int count)
    {
      if (count == 0)
      {
        DataTable table = Global.wsRouting.InvokeServiceReturnDataSet(new string[3]
        {
          "ServiceName",
          "ActionCode",
          "Identity"
        }, new string[3]
        {
          "BRIVATIX7227II",
          "order_no_count",
          this.Identity
        }).Tables[0];
        string Value = table.Rows[0][0].ToString();
        this.order_no_container = Value.Substring(0, 2);
        this.order_no_count = Convert.ToInt32(Value.Substring(2, 3));
      }
      else
        ++this.order_no_count;
      return this.order_no_container + this.order_no_count.ToString().PadLeft(3, '0');
    }

    /// <summary>
    /// Returns the next network serial as text from the service; callers pad it to ten digits or
    /// convert it to an integer.
    /// </summary>
    private string GetNetworkSerialNO2()
    {
      return Global.wsRouting.InvokeServiceReturnDataSet(new string[2]
      {
        "ServiceName",
        "ActionCode"
      }, new string[2]
      {
        "BRIVATIX7227II",
        "network_serial_no"
      }).Tables[0].Rows[0][0].ToString();
    }

    /// <summary>
    /// fcm_code followed by the service's number padded to three digits: 7 gives fcm_code+"007".
    /// </summary>
    private string GetBlockTradeID()
    {
      return this.fcm_code + Global.wsRouting.InvokeServiceReturnDataSet(new string[2]
      {
        "ServiceName",
        "ActionCode"
      }, new string[2]
      {
        "BRIVATIX7227II",
        "block_trade_id"
      }).Tables[0].Rows[0][0].ToString().PadLeft(3, '0');
    }

    /// <summary>
    /// Posts a delete request for one order number to service BRIVATIX7227 with fixed literal
    /// fields and the local IP. The same fresh serial fills both network_sno and market_serial_no.
    /// </summary>
    private void deltest(string orderno)
    {
      string str1 = "F";
      string str2 = "1";
      string str3 = "3";
      string str4 = DateTime.Now.ToString("HHmmssff");
      string str5 = orderno;
      string str6 = this.GetNetworkSerialNO2().ToString();
      string str7 = "000";
      string str8 = "000";
      string str9 = "F00";
      string str10 = "";
      string str11 = "";
      string str12 = "";
      string str13 = "B";
      string str14 = "2";
      string str15 = "";
      string str16 = "";
      string str17 = "L";
      string str18 = "X";
      string str19 = "R";
      string str20 = "0";
      string str21 = "00";
      string str22 = "";
      string str23 = "MBus";
      string str24 = "KYG";
      string str25 = "";
      string localIp = Global.LocalIp;
      string str26 = "";
      string str27 = "";
      string str28 = str6;
      string str29 = "";
      Global.wsRouting.InvokeServiceReturnDataSet(new string[31]
      {
        "ServiceName",
        "ActionCode",
        "CmdType",
        "Action_Code",
        "order_time",
        "order_no",
        "network_sno",
        "rcv_branch",
        "ib_branch",
        "branch",
        "account",
        "cust_kind",
        "commodx",
        "bs",
        "lots",
        "price",
        "ae",
        "order_type",
        "open_offset",
        "order_condition",
        "method",
        "status_code",
        "xma_money",
        "host_id",
        "ChannelCode",
        "CA",
        "IP",
        "ID",
        "trans_no",
        "market_serial_no",
        "UDD"
      }, new string[31]
      {
        "BRIVATIX7227",
        str1,
        str2,
        str3,
        str4,
        str5,
        str6,
        str7,
        str8,
        str9,
        str10,
        str11,
        str12,
        str13,
        str14,
        str15,
        str16,
        str17,
        str18,
        str19,
        str20,
        str21,
        str22,
        str23,
        str24,
        str25,
        localIp,
        str26,
        str27,
        str28,
        str29
      });
    }

    /// <summary>
    /// Builds B01 for a single order, or B11 for several, from the checked orders of one plain
    /// batch, then sends it. In broker mode fcm_id is refreshed from the first order's branchFull
    /// when P06 has that row.
    /// </summary>
    private void NewB01(List<BRIVATIX7227.SendInfo> infoList)
    {
      string str1 = "";
      string str2 = "";
      if (this.Identity == "")
      {
        DataRow[] dataRowArray = this.P06.Select("broker_id = '" + infoList[0].branchFull + "'");
        if (dataRowArray.Length != 0)
        {
          this.fcm_id = dataRowArray[0]["cm_id"].ToString();
        }
      }
      if (infoList.Count == 1)
      {
        str1 = infoList[0].ActionCode;
        // Single order: serial (10), "0", cm_id, order number without "#", symbol (20), price (9,
        // already scaled by Price_Sft), lots (8), account, customer kind, side 1/2, "20", C or O,
        // and ae+IP16 cut to 8. Example: price 17500 and 100 lots give "000017500" and "00000100".
        str2 = "B01" + this.fcm_id + infoList[0].network_sno.PadLeft(10, '0') + "0" + this.cm_id + infoList[0].order_no.Substring(1, 5) + infoList[0].commodx.PadRight(20, ' ') + infoList[0].price.ToString().PadLeft(9, '0') + infoList[0].lots.ToString().PadLeft(8, '0') + infoList[0].account + infoList[0].cust_kind + (infoList[0].bs == "B" ? "1" : "2") + "20" + (infoList[0].open_offset == "1" ? "C" : "O") + (infoList[0].ae + this.IP16).PadRight(8, ' ').Substring(0, 8);
      }
      else
      {
        // Several orders are sent as kind "F", with the header taken from the first order, a
        // two-digit count, and one leg per order ending in "00".
        str1 = "F";
        str2 = "B11" + this.fcm_id + infoList[0].network_sno.PadLeft(10, '0') + "0" + this.cm_id + infoList[0].order_no.Substring(1, 5) + infoList[0].account + infoList[0].cust_kind + "0" + (infoList[0].ae + this.IP16).PadRight(8, ' ').Substring(0, 8) + infoList.Count.ToString().PadLeft(2, '0');
        foreach (BRIVATIX7227.SendInfo sendInfo in infoList)
          str2 = str2 + sendInfo.commodx.PadRight(20, ' ') + sendInfo.price.ToString().PadLeft(9, '0') + sendInfo.lots.ToString().PadLeft(8, '0') + (sendInfo.bs == "B" ? "1" : "2") + (sendInfo.open_offset == "1" ? "C" : "O") + "00";
      }
      Logger.TraceLog((object) ("鉅額電文(新單) " + str1 + " " + str2));
      this.MBusSendOrder(str1, str2);
    }

    /// <summary>
    /// Builds and sends a delete. The account is looked up in Global.DsAccount, and its branch_full
    /// is mapped through P06 to fcm_id, which is stored in the field. No match throws.
    /// </summary>
    private void DelB01(string code, BRIVATIX7227.SendInfo info)
    {
      string str1 = "";
      string str2 = "";
      DataTable table = new DataView(Global.DsAccount.Tables[0], "[account]='" + info.account + " '", "", DataViewRowState.CurrentRows).ToTable();
      this.fcm_id = this.P06.Select("broker_id = '" + table.Rows[0]["branch_full"].ToString() + "'")[0]["cm_id"].ToString();
      if (code == "B01")
      {
        str1 = info.ActionCode;
        // Delete form of B01: "4" where new orders carry "0", zero-filled price and lots, customer
        // kind "0", and "000" in place of the "20" plus open/close part.
        str2 = "B01" + this.fcm_id + info.network_sno.PadLeft(10, '0') + "4" + this.cm_id + info.order_no.Substring(1, 5) + info.commodx.PadRight(20, ' ') + "0".PadRight(9, '0') + "0".PadRight(8, '0') + info.account + "0" + (info.bs == "B" ? "1" : "2") + "000" + (info.ae + this.IP16).PadRight(8, ' ').Substring(0, 8);
      }
      else
      {
        str1 = "F";
        // B11 delete: header only, with count "00" and no legs.
        str2 = "B11" + this.fcm_id + info.network_sno.PadLeft(10, '0') + "4" + this.cm_id + info.order_no.Substring(1, 5) + info.account + "00" + (info.ae + this.IP16).PadRight(8, ' ').Substring(0, 8) + "00";
      }
      Logger.TraceLog((object) ("鉅額電文(刪單) " + str1 + " " + str2));
      this.MBusSendOrder(str1, str2);
    }

    /// <summary>
    /// Declares a block trade and sends B21. The form's own fcm_id is put in front when the
    /// participants lack it, and the count includes it: participants P1 and P2 give "03" and the
    /// list "own,P1,P2". A new block-trade ID is fetched and its pair batch created. The
    /// declaration (NB) and each leg (NS) are recorded to the web service; errors are logged and
    /// the message is still sent.
    /// </summary>
    public void NewB21(string[] participantfcm, List<BRIVATIX7227.SendInfo> infoList)
    {
      string str1 = "";
      string str2 = "";
      string str3 = participantfcm.Length.ToString();
      string str4 = "";
      string str5 = "";
      if (Array.IndexOf<string>(participantfcm, this.fcm_id) > -1)
      {
        str4 = string.Join("", participantfcm);
        str5 = string.Join(",", participantfcm);
        str3 = participantfcm.Length.ToString();
      }
      else
      {
        str4 = this.fcm_id + string.Join("", participantfcm);
        str5 = this.fcm_id + "," + string.Join(",", participantfcm);
        str3 = (participantfcm.Length + 1).ToString();
      }
      string str6 = str3.PadLeft(2, '0');
      string str7 = this.GetNetworkSerialNO2().PadLeft(10, '0');
      string blockTradeId = this.GetBlockTradeID();
      if (!this.凌群_配對檢核結果.ContainsKey(blockTradeId))
      {
        this.凌群_配對檢核結果.Add(blockTradeId, true);
        this.凌群_配對檢核進度.Add(blockTradeId, 0);
        this.凌群_配對檢核結果訊息.Add(blockTradeId, new List<string>());
        this.凌群_配對委託資訊.Add(blockTradeId, new Dictionary<string, Dictionary<string, BRIVATIX7227.SendInfo>>());
      }
      str1 = "F";
      // Header: fcm_id, block-trade ID, serial, "0", participant count, the joined IDs, "#2" and
      // the leg count. Each leg then adds symbol (20), price (9) and lots (8).
      str2 = "B21" + this.fcm_id + blockTradeId + str7 + "0" + str6 + str4 + "#2" + infoList.Count.ToString().PadLeft(2, '0');
      string serviceName = "BRIVATIX7227II";
      try
      {
        Global.wsRouting.InvokeServiceNonReturn(new string[6]
        {
          "ServiceName",
          "ActionCode",
          "block_trade_id",
          "fcm_id",
          "participant_fcm_id",
          "flex"
        }, new string[6] { serviceName, "NB", blockTradeId, this.fcm_id, str5, rbnFlex.Checked ? "flex" : "" });
      }
      catch (Exception ex)
      {
        Logger.TraceLog((object) ("新增(B21) Exception.1:" + ex.Message + "(" + ex.StackTrace + ")"));
      }
      foreach (BRIVATIX7227.SendInfo sendInfo in infoList)
      {
        str2 = str2 + sendInfo.commodx.PadRight(20, ' ') + sendInfo.price.ToString().PadLeft(9, '0') + sendInfo.lots.ToString().PadLeft(8, '0');
        try
        {
          Global.wsRouting.InvokeServiceNonReturn(new string[8]
          {
            "ServiceName",
            "ActionCode",
            "block_trade_id",
            "participant_fcm_id",
            "commodx",
            "price",
            "lots",
            "flex"
          }, new string[8] { serviceName, "NS", blockTradeId, "", sendInfo.commodx, sendInfo.price.ToString(), sendInfo.lots.ToString(), rbnFlex.Checked ? "flex" : "" });
        }
        catch (Exception ex)
        {
          Logger.TraceLog((object) ("新增(B21) Exception.2:" + ex.Message + "(" + ex.StackTrace + ")"));
        }
      }
      if (rbnFlex.Checked)
        str2 = "X" + str2;
      Logger.TraceLog((object) ("新增(B21) " + str2));
      this.MBusSendOrder(str1, str2);
    }

    /// <summary>
    /// Cancels a declared block trade. fcm_id arrives as a broker ID from the 發起 column and is
    /// replaced by its P06 cm_id; no match throws.
    /// </summary>
    public void DelB21(string fcm_id, string block_trade_id)
    {
      string str1 = "";
      string str2 = "";
      string str3 = this.GetNetworkSerialNO2().PadLeft(10, '0');
      fcm_id = this.P06.Select("broker_id = '" + fcm_id + "'")[0]["cm_id"].ToString();
      string str4 = "F";
      // "400" stands where the new form has "0" plus the two-digit count, and the leg count is
      // "00" with no legs.
      string str5 = "B21" + fcm_id + block_trade_id + str3 + "400" + "#2" + "0".PadLeft(2, '0');
      if (rbnFlex.Checked)
        str5 = "X" + str5;
      Logger.TraceLog((object) ("刪除(B21) " + str5));
      this.MBusSendOrder(str4, str5);
    }

    /// <summary>
    /// Pair path: builds one SendInfo per order on every account page, where a strategy pair
    /// becomes one spread order. Each order is tagged with its own GUID and the selected
    /// block-trade ID, stored under ID, account and GUID, and sent for checking. The reply handler
    /// builds and sends B31 once all replies are in.
    /// </summary>
    private void NewB31(Dictionary<string, Dictionary<string, string>> 策略組合)
    {
      List<BRIVATIX7227.SendInfo> infoList = new List<BRIVATIX7227.SendInfo>();
      string str1 = "委託書號：\n";
      string key = Guid.NewGuid().ToString();
      // Reusing a block-trade ID starts its batch over, so replies from an earlier attempt no
      // longer count.
      if (this.凌群_配對檢核結果.ContainsKey(this.lalBlockTradeId.Text))
      {
        this.凌群_配對檢核結果[this.lalBlockTradeId.Text] = true;
        this.凌群_配對檢核進度[this.lalBlockTradeId.Text] = 0;
        this.凌群_配對檢核結果訊息[this.lalBlockTradeId.Text] = new List<string>();
        this.凌群_配對委託資訊[this.lalBlockTradeId.Text] = new Dictionary<string, Dictionary<string, BRIVATIX7227.SendInfo>>();
      }
      // One serial fetch; every order on every page then takes the next number.
      int int32 = Convert.ToInt32(this.GetNetworkSerialNO2());
      string str2 = "B31" + this.fcm_id + this.lalBlockTradeId.Text + int32.ToString().PadLeft(10, '0') + "0" + this.cm_id + "2" + ("0000" + this.IP16).PadRight(8, ' ').Substring(0, 8) + this.orderInfoListGroup.Values.Count.ToString().PadLeft(2, '0');
      string str3;
      foreach (BRIVATIX72272 brivaTix72272 in this.orderInfoListGroup.Values)
      {
        // index restarts on each page, so GetOrderNO2 fetches a fresh base for each account page.
        int index = 0;
        List<string> list = new List<string>();
        foreach (BRIVATIX.UISetting.SimpleOrderUI simpleOrderUi in brivaTix72272.orderInfoList)
        {
          BRIVATIX7227.SendInfo info = new BRIVATIX7227.SendInfo();
          // Rows whose strategy ID is listed for this account are handled once per ID. The row of
          // the second leg is found in list and skipped.
          if (simpleOrderUi.SID != "無" && 策略組合[brivaTix72272.UcGroupAccount.GetAccount()].ContainsKey(simpleOrderUi.SID))
          {
            if (!list.Contains(simpleOrderUi.SID))
            {
              info.strategy_origininfo = 策略組合[brivaTix72272.UcGroupAccount.GetAccount()][simpleOrderUi.SID];
              string[] strArray = 策略組合[brivaTix72272.UcGroupAccount.GetAccount()][simpleOrderUi.SID].Split(',');
              // A resolved pair: price is field 1 (later minus earlier) scaled by this row's
              // Price_Sft, symbol is field 2 and side is field 0. Two order numbers are used and
              // appended, together with this row's CP, as fields 13-15, which the reply handler
              // reads.
              if (strArray.Length == 13)
              {
                info.price = lib.ConvertSafe<double>((object) strArray[1]) * simpleOrderUi.fcSymbol.Price_Sft;
                info.commodx = strArray[2];
                info.bs = strArray[0];
                info.order_no = "#" + this.GetOrderNO2(index++);
                info.strategy_origininfo = info.strategy_origininfo + "," + info.order_no + ",#" + this.GetOrderNO2(index++) + "," + simpleOrderUi.fcSymbol.SelectedCP.ToString();
                list.Add(simpleOrderUi.SID);
              }
              else
              {
                info.price = lib.ConvertSafe<double>((object) simpleOrderUi.txtPrice.Text) * simpleOrderUi.fcSymbol.Price_Sft;
                if (info.price == 0.0)
                  break;
                if (info.lots == 0)
                  break;
                info.commodx = simpleOrderUi.fcSymbol.SelectedSymbol.ToString();
                info.bs = simpleOrderUi.BS;
                info.order_no = "#" + this.GetOrderNO2(index++);
              }
            }
            else
              continue;
          }
          else
          {
            // Plain rows: a zero price or zero lots ends this page.
            info.price = lib.ConvertSafe<double>((object) simpleOrderUi.txtPrice.Text) * simpleOrderUi.fcSymbol.Price_Sft;
            info.lots = lib.ConvertSafe<int>((object) simpleOrderUi.txtQty.Text);
            if (info.price == 0.0)
              break;
            else if (info.lots == 0)
              break;
            else
            {
              info.commodx = simpleOrderUi.fcSymbol.SelectedSymbol.ToString();
              info.bs = simpleOrderUi.BS;
              info.order_no = "#" + this.GetOrderNO2(index++);
            }
          }
          // Lots come from the current row; for a spread that is the first leg, whose lots
          // btnOK_Click required to equal the second leg's.
          info.lots = lib.ConvertSafe<int>((object) simpleOrderUi.txtQty.Text);
          info.ActionCode = !(simpleOrderUi.fcSymbol.SelectedCP.ToString() == "F") ? "O" : "F";
          info.CmdType = "0";
          BRIVATIX7227.SendInfo sendInfo1 = info;
          str3 = "1";
          sendInfo1.Action_Code = str3;
          BRIVATIX7227.SendInfo sendInfo2 = info;
          int num1 = int32;
          int32 = num1 + 1;
          string str4 = num1.ToString().PadLeft(10, '0');
          sendInfo2.network_sno = str4;
          str1 = str1 + info.order_no + "\n";
          if (this.Identity == "S" || this.Identity == "F")
            info.branch = "999";
          else
            info.branch = brivaTix72272.UcGroupAccount.GetBroker();
          info.account = brivaTix72272.UcGroupAccount.GetAccount();
          info.ae = brivaTix72272.UcGroupAccount.GetSaleID();
          // Customer kind starts blank, and the gateway reply fills it in.
          info.cust_kind = " ";
          info.open_offset = simpleOrderUi.OC.Replace("3", "X");
          // Strategy ID comes from the combo, with "無" sent as "0"; the type is "2" when an ID is
          // set and "0" otherwise.
          info.strategy_ID = simpleOrderUi.comStrategyId.SelectedItem.ToString().Replace("無", "0");
          info.strategy_type = simpleOrderUi.comStrategyId.SelectedItem.ToString() == "無" ? "0" : "2";
          info.order_time = DateTime.Now.ToString("HHmmssff");
          // The GUID for each order is the innermost dictionary key, and CLIENT.UDD carries it
          // back so the reply finds its order.
          key = Guid.NewGuid().ToString();
          info.guid = key;
          info.fcm_code = this.fcm_code;
          info.ip = this.IP;
          info.channelcode = this.ChannelCode;
          info.ampm = this.xx上下午盤.ToString();
          info.blocktradeId = this.lalBlockTradeId.Text;
          // Creates the batch on first use when the ID was not reset above, then the account
          // level. A repeated GUID would make Add throw.
          if (!this.凌群_配對檢核結果.ContainsKey(info.blocktradeId))
          {
            this.凌群_配對檢核結果.Add(info.blocktradeId, true);
            this.凌群_配對檢核進度.Add(info.blocktradeId, 0);
            this.凌群_配對檢核結果訊息.Add(info.blocktradeId, new List<string>());
            this.凌群_配對委託資訊.Add(info.blocktradeId, new Dictionary<string, Dictionary<string, BRIVATIX7227.SendInfo>>());
          }
          if (!this.凌群_配對委託資訊[info.blocktradeId].ContainsKey(info.account))
            this.凌群_配對委託資訊[info.blocktradeId].Add(info.account, new Dictionary<string, BRIVATIX7227.SendInfo>());
          this.凌群_配對委託資訊[info.blocktradeId][info.account].Add(key, info);
          this.mm寫凌群後台_委託(info);
        }
      }
    }

    /// <summary>
    /// Maps a back-office return code to display text. Codes not listed return the generic failure
    /// text.
    /// </summary>
    private static string OrderErrorCode(int returnCode)
    {
      switch (returnCode)
      {
        case -102:
          return "後檯:非該商品交易時段,請重試";
        case -100:
          return "後檯:未簽署盤後交易,此單有控管";
        case -101:
          return "後檯:此單有控管,禁下盤後交易";
        case -104:
          return "後檯:非交易日不可接受委託";
        case -103:
          return "後檯:盤後盤不可接受當沖委託";
        case -1:
          return "後檯:保證金不足";
        case -2:
          return "後檯:查無此商品代號,請與營業員聯絡";
        case -3:
          return "後檯:查無此帳號或帳號重複";
        case -4:
          return "後檯:此商品已到期!不可交易";
        case -5:
          return "後檯:接收前檯主機連線資料長度不對";
        case -6:
          return "後檯:此委託單已存在";
        case -7:
          return "後檯:查無此委託單";
        case -8:
          return "後檯:查無此成交單";
        case -9:
          return "後檯:此成交單已存在";
        case -10:
          return "後檯:此委託單已取消";
        case -11:
          return "後檯:此委託單已全部成交";
        case -12:
          return "後檯:無剩餘口數可取消";
        case -13:
          return "後檯:剩餘口數不足減量";
        case -14:
          return "後檯:留倉口數不足!不可下平倉單";
        case -15:
          return "後檯:刪除口數大於已成交口數";
        case -16:
          return "後檯:查無此交易月份";
        case -17:
          return "後檯:有留倉部位!不可下新單";
        case -18:
          return "後檯:查無此營業員(AE)";
        case -19:
          return "後檯:非正常客戶!不可下單";
        case -20:
          return "後檯:結算會員代號錯誤";
        case -21:
          return "後檯:價格超出漲跌幅限制";
        case -22:
          return "後檯:價格或委託條件有誤";
        case -23:
          return "後檯:非當沖委託時段/月份,請改用新、平倉或自動(系統)方式委託";
        case -24:
          return "後檯:跨月價差單不可當沖委託";
        case -25:
          return "後檯:讀取子帳資料錯誤或不存在";
        case -26:
          return "後檯:讀取子帳部位檔錯誤或不存在";
        case -27:
          return "後檯:讀取子帳財務錯誤或不存在";
        case -28:
          return "後檯:跨月可足額平倉不可新單";
        case -29:
          return "後檯:新增資金流向檔失敗";
        case -30:
          return "後檯:系統參數檔未定義";
        case -31:
          return "後檯:交易稅未定義";
        case -32:
          return "後檯:幣別主檔未定義";
        case -33:
          return "後檯:報價主檔未定義";
        case -34:
          return "後檯:跨月無足額平倉不可平倉";
        case -35:
          return "後檯:子帳財務不足不可下單";
        case -36:
          return "後檯:更新子帳單式部位檔錯誤";
        case -37:
          return "後檯:新增子帳財務檔錯誤";
        case -38:
          return "後檯:新增子帳單式部位檔錯誤";
        case -39:
          return "後檯:新憎子帳組合部位檔錯誤";
        case -40:
          return "後檯:委託檔新增失敗";
        case -41:
          return "後檯:選擇權買方暫不開放市價單,請改用限價單委託";
        case -42:
          return "後檯:成交檔新增失敗";
        case -43:
          return "後檯:未平倉檔新增失敗";
        case -44:
          return "後檯:部位檔新增失敗";
        case -45:
          return "後檯:網路委託檔新增失敗!請重試!";
        case -46:
          return "後檯:網路委託明細檔新增失敗";
        case -47:
          return "後檯：期交所限制部位，不可下單";
        case -48:
          return "後檯:新增或更新子帳成交檔失敗";
        case -49:
          return "後檯:跨月近月在前遠月在後";
        case -50:
          return "後檯:委託檔更新失敗";
        case -51:
          return "後檯:成交檔更新失敗";
        case -52:
          return "後檯:部位檔更新失敗";
        case -53:
          return "後檯:財務匯總檔更新失敗";
        case -54:
          return "後檯:財務明細檔更新失敗";
        case -55:
          return "後檯:限制警示檔更新失敗";
        case -56:
          return "後檯:客戶主檔更新失敗!請重試!";
        case -57:
          return "後檯:無近月部位或委託部位超過留倉部位!";
        case -58:
          return "後檯:網路委託檔更新失敗!請重試!";
        case -59:
          return "後檯:網路委託明細檔更新失敗!請重試!";
        case -60:
          return "後檯:部位檔無該客戶之交易商品";
        case -61:
          return "後檯:該客戶無保證金";
        case -62:
          return "後檯:無委託商品所需保證金幣別";
        case -63:
          return "後檯:部位檔無該客戶之交易商品資料";
        case -64:
          return "後檯:經紀商主檔無該經紀商資料";
        case -79:
          return "後檯:網路委託檔讀取失敗!請重試!";
        case -65:
          return "後檯:查無此網路委託單號";
        case -66:
          return "後檯:此商品或月份不可委託當沖";
        case -67:
          return "後檯:新增子帳資金流向檔失敗";
        case -68:
          return "後檯:新增子帳平倉檔失敗";
        case -69:
          return "後檯:更新子帳未平倉檔失敗";
        case -70:
          return "後檯:內部員工不可下網路單";
        case -71:
          return "後檯:客戶為線上開戶,可委託額度不足";
        case -72:
          return "後檯:美籍客戶不可委託此商品新單";
        case -80:
          return "後檯:商品月份檔讀取失敗!請重試!";
        case -81:
          return "後檯:委託檔讀取失敗!請重試!";
        case -82:
          return "後檯:SERIAL_NO_CTRL檔讀取失敗!請重試!";
        case -83:
          return "後檯:部位檔讀取失敗!請重試!";
        case -84:
          return "後檯:客戶主檔讀取失敗!請重試!";
        case -85:
          return "後檯:商品主檔讀取失敗!請重試!";
        case -86:
          return "後檯:客戶保證金調整檔讀取失敗!請重試!";
        case -87:
          return "後檯:幣別主檔讀取失敗!請重試!";
        case -88:
          return "後檯:客戶財務主檔讀取失敗!請重試!";
        case -89:
          return "後檯:客戶財務明細檔讀取失敗!請重試!";
        case -90:
          return "後檯:商品報價主檔讀取失敗!請重試!";
        case -91:
          return "後檯:商品報價參數檔讀取失敗!請重試!";
        case -92:
          return "後檯:成交檔讀取失敗!請重試!";
        case -93:
          return "後檯:限制警示檔讀取失敗!請重試!";
        case -94:
          return "後檯:經紀商主檔讀取失敗!請重試!";
        case -95:
          return "後檯:限制警示檔無該客戶資料!不可執行下單";
        case -96:
          return "後檯:口數大於部位限制!不可執行下單";
        case -77:
          return "後檯:價格之最小跳動錯誤";
        case -97:
          return "後檯:客戶限制只能委託平倉單!不可執行下單";
        case -78:
          return "後檯:未簽署市價單風險,不可委託";
        case -98:
          return "後檯:尚未執行開盤作業!不可執行下單";
        case -99:
          return "後檯:主機資料庫SQLSERVER資料不一致!作業失敗";
        case -74:
          return "後檯:客戶未申請當沖";
        case -75:
          return "後檯:讀取或更新子帳部位檔錯誤";
        case -76:
          return "後檯:客戶可委託當沖額度不足";
        case -73:
          return "後檯:子帳組合平倉口數不一致";
        default:
          return "委託失敗誤錯代碼";
      }
    }

    /// <summary>
    /// Cancels a completed block-trade order. Like DelB21, it maps the passed broker ID to cm_id
    /// through P06 (no match throws) and obtains a fresh serial.
    /// </summary>
    public void DelB31(string fcm_id, string block_trade_id)
    {
      string str1 = "";
      string str2 = "";
      string str3 = this.GetNetworkSerialNO2().PadLeft(10, '0');
      fcm_id = this.P06.Select("broker_id = '" + fcm_id + "'")[0]["cm_id"].ToString();
      string str4 = "F";
      // B31 cancel: "4" where the new form has "0", then cm_id, "2", "0000"+IP16 cut to 8
      // characters, and "00" pages.
      string str5 = "B31" + fcm_id + block_trade_id + str3 + "4" + this.cm_id + "2" + ("0000" + this.IP16).PadRight(8, ' ').Substring(0, 8) + "0".PadLeft(2, '0');
      if (rbnFlex.Checked)
        str5 = "X" + str5;
      Logger.TraceLog((object) ("刪除(B31) " + str5));
      this.MBusSendOrder(str4, str5);
    }

    /// <summary>
    /// Queries the orders of the selected page's account through Global.edsQuery and binds them to
    /// iptC1FlexGrid, newest first.
    /// </summary>
    private void btnQuery_Click(object sender, EventArgs e)
    {
      BRIVATIX7227.SendInfo info = new BRIVATIX7227.SendInfo();
      info.ActionCode = "L";
      info.account = this.orderInfoListGroup[this.tabControl1.SelectedIndex].UcGroupAccount.GetAccount();
      if (info.account == string.Empty)
      {
        int num = (int) MessageBox.Show("請指定要查詢的帳號");
      }
      else
      {
        info.ae = this.orderInfoListGroup[this.tabControl1.SelectedIndex].UcGroupAccount.GetSaleID();
        info.branch = this.orderInfoListGroup[this.tabControl1.SelectedIndex].UcGroupAccount.GetBroker();
        info.branchFull = this.orderInfoListGroup[this.tabControl1.SelectedIndex].UcGroupAccount.GetBrokerFull();
        DataSet result = new DataSet();
        Global.edsQuery.mm查凌群後台_委回資料查詢(result, new AccountDetail(info.branch, info.branchFull, info.account));
        result.Tables[0].Columns.Add("刪", typeof (string));
        // A result table named "E" carries an error text in the "Value" column of row 0.
        if (result.Tables[0].TableName == "E")
        {
          int num = (int) MessageBox.Show(result.Tables[0].Rows[0]["Value"].ToString());
        }
        else
        {
          for (int index = 0; index < result.Tables[0].Rows.Count; ++index)
          {
            // Marks "刪" on orders with lots left, meaning ordered lots above reduced plus traded,
            // whose order number has "0" at position 5, outside pair mode. Example: 100 ordered,
            // 20 reduced and 30 traded leaves 50 and is marked.
            if ((decimal) result.Tables[0].Rows[index]["org_lots"] > (decimal) result.Tables[0].Rows[index]["reduce_lots"] + (decimal) result.Tables[0].Rows[index]["trans_lots"] && (result.Tables[0].Rows[index]["order_no"].ToString().Substring(5, 1) == "0" && !this.rbnBlock.Checked))
              result.Tables[0].Rows[index]["刪"] = (object) "刪";
            // Eight-digit times without colons become "HH:mm:ss.ff": "09301525" becomes
            // "09:30:15.25". The DESC sort below then works on this text.
            if (result.Tables[0].Rows[index]["trade_time"].ToString().Length == 8 && !result.Tables[0].Rows[index]["trade_time"].ToString().Contains(":"))
              result.Tables[0].Rows[index]["trade_time"] = (object) (result.Tables[0].Rows[index]["trade_time"].ToString().Substring(0, 2) + ":" + result.Tables[0].Rows[index]["trade_time"].ToString().Substring(2, 2) + ":" + result.Tables[0].Rows[index]["trade_time"].ToString().Substring(4, 2) + "." + result.Tables[0].Rows[index]["trade_time"].ToString().Substring(6, 2));
          }
          DataView dv = new DataView(result.Tables[0], "", "trade_time DESC", DataViewRowState.CurrentRows);
          this.iptC1FlexGrid.SetDataBinding((object) dv, "");
          this.ShowGrid();
        }
      }
    }

    /// <summary>
    /// Default mode: narrow form, hidden block-trade ID, extra account pages removed together with
    /// their keys, and page 2 selected.
    /// </summary>
    private void rbnDef_CheckedChanged(object sender, EventArgs e)
    {
      if (this.rbnDef.Checked)
      {
        this.groupBox1.Width = 305;
        this.Width = 743;
        this.label4.Visible = false;
        this.lalBlockTradeId.Visible = false;
        while (this.tabControl1.TabCount > 3)
        {
          this.orderInfoListGroup.Remove(this.tabControl1.TabCount - 1);
          this.tabControl1.TabPages.RemoveAt(this.tabControl1.TabCount - 1);
        }
      }
      this.tabControl1.SelectedIndex = 2;
    }

    /// <summary>
    /// Pair mode widens the form to show the block-trade grids and the ID label. Extra account
    /// pages stay.
    /// </summary>
    private void rbnBlock_CheckedChanged(object sender, EventArgs e)
    {
      if (this.rbnBlock.Checked)
      {
        this.groupBox1.Width = 620;
        this.Width = 1158;
        this.label4.Visible = true;
        this.lalBlockTradeId.Visible = true;
      }
      this.tabControl1.SelectedIndex = 2;
    }

    /// <summary>
    /// Opens the declaration dialog with a back reference to this form; OK refreshes the
    /// block-trade list.
    /// </summary>
    private void btnBlock_Click(object sender, EventArgs e)
    {
      this.brivatix72273 = new BRIVATIX72273();
      this.brivatix72273.brivatix7227 = this;
      if (this.brivatix72273.ShowDialog() != DialogResult.OK)
        return;
      this.btnQueryBlock_Click(sender, e);
    }

    /// <summary>
    /// Lists block trades (action GB) into c1gb. It adds the delete mark and the initiator and
    /// participant broker columns by mapping cm_id through P06, formats the time and translates the
    /// error codes.
    /// </summary>
    private void btnQueryBlock_Click(object sender, EventArgs e)
    {
      BRIVATIX7227.SendInfo info = new BRIVATIX7227.SendInfo();
      info.ActionCode = "L";
      info.account = this.brivaTix722721.UcGroupAccount.GetAccount();
      info.ae = this.brivaTix722721.UcGroupAccount.GetSaleID();
      string serviceName = "BRIVATIX7227II";
      DataSet dataSet = Global.wsRouting.InvokeServiceReturnDataSet(new string[4]
      {
        "ServiceName",
        "ActionCode",
        "Identity",
        "flex"
      }, new string[4]
      {
        serviceName,
        "GB",
        this.Identity,
        rbnFlex.Checked ? "flex" : ""
      });
      dataSet.Tables[0].Columns.Add("刪", typeof (string));
      dataSet.Tables[0].Columns.Add("發起", typeof (string));
      dataSet.Tables[0].Columns.Add("參與", typeof (string));
      Encoding encoding = Encoding.GetEncoding("ISO-8859-1");
      for (int index = 0; index < dataSet.Tables[0].Rows.Count; ++index)
      {
        // A row is deletable when its status is 申請完成 or 委託完成. c1gb_MouseDown chooses DelB21 or
        // DelB31 by the same two values.
        if (dataSet.Tables[0].Rows[index]["order_status"].ToString().Trim() == "申請完成" || dataSet.Tables[0].Rows[index]["order_status"].ToString().Trim() == "委託完成")
          dataSet.Tables[0].Rows[index]["刪"] = (object) "刪";
        try
        {
          DataRow[] dataRowArray = this.P06.Select("cm_id = '" + dataSet.Tables[0].Rows[index]["fcm_id"].ToString().Trim() + "'");
          if (dataRowArray.Length != 0)
            dataSet.Tables[0].Rows[index]["發起"] = (object) dataRowArray[0]["broker_id"].ToString();
          // Participants arrive as comma-separated cm_ids. Each match appends its broker ID and a
          // comma, and the trailing comma is trimmed. Lookup errors are swallowed, so the row
          // still shows.
          string[] strArray = dataSet.Tables[0].Rows[index]["participant_fcm_id"].ToString().Trim().Split(',');
          for (int i_InputIndex = 0; i_InputIndex < strArray.Length; ++i_InputIndex)
          {
            dataRowArray = this.P06.Select("cm_id = '" + strArray[i_InputIndex].Trim() + "'");
            if (dataRowArray.Length != 0)
            {
              DataRow row = dataSet.Tables[0].Rows[index];
              row["參與"] = row["參與"] + dataRowArray[0]["broker_id"].ToString() + ",";
            }
          }
          dataSet.Tables[0].Rows[index]["參與"] = (object) dataSet.Tables[0].Rows[index]["參與"].ToString().TrimEnd(',');
        }
        catch
        {
        }
        dataSet.Tables[0].Rows[index]["transacttime"].ToString().Substring(0, 6);
        // "093015xx" becomes "09:30:15". A value shorter than six characters throws and stops the
        // listing.
        dataSet.Tables[0].Rows[index]["transacttime"] = (object) (dataSet.Tables[0].Rows[index]["transacttime"].ToString().Substring(0, 2) + ":" + dataSet.Tables[0].Rows[index]["transacttime"].ToString().Substring(2, 2) + ":" + dataSet.Tables[0].Rows[index]["transacttime"].ToString().Substring(4, 2));
        dataSet.Tables[0].Rows[index]["error_code"] = (object) this.ErrMsg(dataSet.Tables[0].Rows[index]["error_code"].ToString());
      }
      // The 10-minute view compares HH:mm:ss text, which orders correctly within one day.
      DataView dv = !this.rbn15.Checked ? new DataView(dataSet.Tables[0], "", "transacttime DESC", DataViewRowState.CurrentRows) : new DataView(dataSet.Tables[0], " transacttime > '" + DateTime.Now.AddMinutes(-10.0).ToString("HH:mm:ss") + "' ", "transacttime DESC", DataViewRowState.CurrentRows);
      this.c1gb.SetDataBinding((object) dv, "");
      this.ShowGridGB();
    }

    /// <summary>
    /// Translates exchange error codes: "000" becomes blank text and any unknown code is shown as
    /// it is.
    /// </summary>
    private string ErrMsg(string code)
    {
      switch (code)
      {
        case "000":
          return "";
        case "001":
          return "(001)交易時間已結束";
        case "002":
          return "(002)尚未開始接收委託或暫停交易或者收單階段無此種委託";
        case "014":
          return "(014)投資人帳號錯誤 檢查並更正投資人帳號";
        case "020":
          return "(020)商品代號錯誤 檢查並更正商品代號";
        case "021":
          return "(021)超過該商品漲跌停價 檢查並更正委託價位";
        case "031":
          return "(031)期貨商代號、報價商品類別、造市者帳號不一致";
        case "077":
          return "(077)無此商品契約";
        case "152":
          return "(152)委託口數不符鉅額交易規定";
        case "158":
          return "(158)申報鉅額交易參與期貨商數不符規定";
        case "159":
          return "(159)申報鉅額交易中participant_fcm_count與實際所帶參與期貨商不一致";
        case "160":
          return "(160)participant_fcm_id錯誤";
        case "161":
          return "(161)申報鉅額交易申報商品數不符規定";
        case "162":
          return "(162)鉅額交易申報編號不存在系統中";
        case "163":
          return "(163)申報鉅額交易已成交";
        case "164":
          return "(164)申報鉅額交易失敗";
        case "165":
          return "(165)申報鉅額交易已取消";
        case "166":
          return "(166)申報鉅額交易等待確認明細中";
        case "167":
          return "(167)期貨商編號與代表期貨商不符";
        case "168":
          return "(168)symbol_type錯誤";
        case "169":
          return "(169)申報鉅額交易確認明細委託書數量不符規定";
        case "170":
          return "(170)申報鉅額交易確認明細實際委託書數量與order_count不一致";
        case "171":
          return "(171)該鉅額交易未在等待確認明細狀態不得輸入確認訊息";
        case "172":
          return "(172)申報鉅額交易確認明細投資人帳號重複";
        case "175":
          return "(175)鉅額交易逾時未能完成確認";
        case "176":
          return "(176)鉅額交易明細彙總後與申報總檔內容不一致";
        case "177":
          return "(177)申報鉅額交易逾越部位限制";
        default:
          return code;
      }
    }

    /// <summary>
    /// Column set for c1gb. The names must match the columns btnQueryBlock_Click adds, because
    /// c1gb_MouseDown reads cells by these names.
    /// </summary>
    private void ShowGridGB()
    {
      int num1 = -1;
      this.c1gb.Styles["Highlight"].Clear();
      C1.Win.C1FlexGrid.CellStyle cellStyle1 = this.c1gb.Styles.Add("Highlight");
      cellStyle1.ForeColor = Color.Blue;
      cellStyle1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Underline, GraphicsUnit.Point, (byte) 0);
      C1.Win.C1FlexGrid.CellStyle cellStyle2 = this.c1gb.Styles.Add("HighlightAlignLeft");
      cellStyle2.ForeColor = Color.White;
      cellStyle2.BackColor = Color.Gold;
      cellStyle2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Underline, GraphicsUnit.Point, (byte) 0);
      cellStyle2.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
      this.c1gb.Styles.Add("Buy").BackColor = Color.Pink;
      this.c1gb.Styles.Add("Sell").BackColor = Color.LightGreen;
      this.c1gb.Styles.Add("BuyCancel").BackColor = Color.Gray;
      this.c1gb.Styles.Add("SellCancel").BackColor = Color.Gray;
      this.c1gb.Cols.Add();
      ++num1;
      this.c1gb.Cols[num1].Caption = "異動時間";
      this.c1gb.Cols[num1].Name = "transacttime";
      this.c1gb.Cols[num1].DataType = typeof (string);
      this.c1gb.Cols[num1].Width = 60;
      this.c1gb.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.c1gb.Cols[num1].AllowEditing = false;
      this.c1gb.Cols.Add();
      ++num1;
      this.c1gb.Cols[num1].Caption = "刪";
      this.c1gb.Cols[num1].Name = "刪";
      this.c1gb.Cols[num1].Width = 25;
      this.c1gb.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.c1gb.Cols[num1].AllowSorting = false;
      this.c1gb.Cols[num1].AllowEditing = false;
      this.c1gb.Cols.Add();
      ++num1;
      this.c1gb.Cols[num1].Caption = "狀態";
      this.c1gb.Cols[num1].Name = "order_status";
      this.c1gb.Cols[num1].Width = 60;
      this.c1gb.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.c1gb.Cols[num1].AllowEditing = false;
      this.c1gb.Cols.Add();
      ++num1;
      this.c1gb.Cols[num1].Caption = "申報編號";
      this.c1gb.Cols[num1].Name = "block_trade_id";
      this.c1gb.Cols[num1].Width = 80;
      this.c1gb.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.c1gb.Cols[num1].AllowEditing = false;
      this.c1gb.Cols.Add();
      ++num1;
      this.c1gb.Cols[num1].Caption = "期貨商";
      this.c1gb.Cols[num1].Name = "發起";
      this.c1gb.Cols[num1].Width = 50;
      this.c1gb.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.c1gb.Cols[num1].AllowEditing = false;
      this.c1gb.Cols.Add();
      ++num1;
      this.c1gb.Cols[num1].Caption = "參與商";
      this.c1gb.Cols[num1].Name = "參與";
      this.c1gb.Cols[num1].Width = 250;
      this.c1gb.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
      this.c1gb.Cols[num1].AllowEditing = false;
      this.c1gb.Cols.Add();
      ++num1;
      this.c1gb.Cols[num1].Caption = "錯誤碼";
      this.c1gb.Cols[num1].Name = "error_code";
      this.c1gb.Cols[num1].Width = 300;
      this.c1gb.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
      this.c1gb.Cols[num1].AllowEditing = false;
      int num2 = num1 + 1;
      this.c1gb.Cols.Count = num2;
      int index = 0;
      for (int local_5 = num2; index < local_5; ++index)
        this.c1gb.Cols[index].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
    }

    /// <summary>
    /// Detail grid columns. c1gs_MouseDown reads symbol and price by these names.
    /// </summary>
    private void ShowGridGS()
    {
      int num1 = -1;
      this.c1gs.Styles["Highlight"].Clear();
      C1.Win.C1FlexGrid.CellStyle cellStyle1 = this.c1gs.Styles.Add("Highlight");
      cellStyle1.ForeColor = Color.Blue;
      cellStyle1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Underline, GraphicsUnit.Point, (byte) 0);
      C1.Win.C1FlexGrid.CellStyle cellStyle2 = this.c1gs.Styles.Add("HighlightAlignLeft");
      cellStyle2.ForeColor = Color.White;
      cellStyle2.BackColor = Color.Gold;
      cellStyle2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Underline, GraphicsUnit.Point, (byte) 0);
      cellStyle2.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
      this.c1gs.Styles.Add("Buy").BackColor = Color.Pink;
      this.c1gs.Styles.Add("Sell").BackColor = Color.LightGreen;
      this.c1gs.Styles.Add("BuyCancel").BackColor = Color.Gray;
      this.c1gs.Styles.Add("SellCancel").BackColor = Color.Gray;
      this.c1gs.Cols.Add();
      ++num1;
      this.c1gs.Cols[num1].Caption = "申報編號";
      this.c1gs.Cols[num1].Name = "block_trade_id";
      this.c1gs.Cols[num1].Width = 80;
      this.c1gs.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.c1gs.Cols[num1].AllowEditing = false;
      this.c1gs.Cols.Add();
      ++num1;
      this.c1gs.Cols[num1].Caption = "商品";
      this.c1gs.Cols[num1].Name = "symbol";
      this.c1gs.Cols[num1].Width = 80;
      this.c1gs.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
      this.c1gs.Cols[num1].AllowEditing = false;
      this.c1gs.Cols.Add();
      ++num1;
      this.c1gs.Cols[num1].Caption = "價格";
      this.c1gs.Cols[num1].Name = "price";
      this.c1gs.Cols[num1].DataType = typeof (Decimal);
      this.c1gs.Cols[num1].Format = "#####0.####";
      this.c1gs.Cols[num1].Width = 70;
      this.c1gs.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
      this.c1gs.Cols[num1].AllowEditing = false;
      this.c1gs.Cols.Add();
      ++num1;
      this.c1gs.Cols[num1].Caption = "口數";
      this.c1gs.Cols[num1].Name = "qty";
      this.c1gs.Cols[num1].DataType = typeof (int);
      this.c1gs.Cols[num1].Format = "#,###";
      this.c1gs.Cols[num1].Width = 40;
      this.c1gs.Cols[num1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
      this.c1gs.Cols[num1].AllowEditing = false;
      int num2 = num1 + 1;
      this.c1gs.Cols.Count = num2;
      int index = 0;
      for (int local_5 = num2; index < local_5; ++index)
        this.c1gs.Cols[index].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
    }

    /// <summary>
    /// A click on "刪" cancels the block trade according to its status. A click on any other cell
    /// loads its details into c1gs and, for a usable status, selects its ID for btnOK_Click. In
    /// both cases the extra account pages are then removed.
    /// </summary>
    private void c1gb_MouseDown(object sender, MouseEventArgs e)
    {
      if (!this.FTransport.IsConnected())
      {
        lib.ShowErrorBox((object) "未連線!! 無法下單鉅額，請重啟 7227");
      }
      else
      {
        C1.Win.C1FlexGrid.HitTestInfo ht = this.c1gb.HitTest(e.X, e.Y);
        if (ht.Row < 0 || ht.Column < 0)
          return;
        if (e.Button == MouseButtons.Left && ht.Row >= this.c1gb.Rows.Fixed && ht.Column >= this.c1gb.Cols.Fixed && this.c1gb[ht.Row, ht.Column] != null)
        {
          if (this.c1gb[ht.Row, ht.Column].ToString() == "刪")
          {
            if (MessageBox.Show("是否確定刪單", "", MessageBoxButtons.OKCancel) != DialogResult.OK)
              return;
            // Any status other than the two listed sends nothing, yet the same "刪單執行" box is still
            // shown.
            if (this.c1gb[ht.Row, "order_status"].ToString() == "申請完成")
              this.DelB21(this.c1gb[ht.Row, "發起"].ToString().Trim(), this.c1gb[ht.Row, "block_trade_id"].ToString().Trim());
            else if (this.c1gb[ht.Row, "order_status"].ToString() == "委託完成")
              this.DelB31(this.c1gb[ht.Row, "發起"].ToString().Trim(), this.c1gb[ht.Row, "block_trade_id"].ToString().Trim());
            MessageBox.Show("刪單執行");
          }
          else
          {
            DataSet dataSet = Global.wsRouting.InvokeServiceReturnDataSet(new string[5]
            {
              "ServiceName",
              "ActionCode",
              "block_trade_id",
              "Identity",
              "flex"
            }, new string[5]
            {
              "BRIVATIX7227II",
              "GS",
              this.c1gb[ht.Row, "block_trade_id"].ToString().Trim(),
              this.Identity,
              rbnFlex.Checked ? "flex" : ""
            });
            for (int index = 0; index < dataSet.Tables[0].Rows.Count; ++index)
            {
              TMessagePacket messagePacket = new TMessagePacket();
              messagePacket.Symbol = dataSet.Tables[0].Rows[index]["symbol"].ToString().Trim();
              // Prices are scaled down by 10 to the power price_sft of the symbol's commodity:
              // 1750000 with price_sft 2 gives 17500. Quantity is converted to text. Symbols with
              // no commodity row keep their raw values.
              DataView dataView = new DataView(Global.DtCommodityDistinct, "Com = '" + messagePacket.Commodity + "' ", "", DataViewRowState.CurrentRows);
              if (dataView.Count > 0)
              {
                double num = Math.Pow(10.0, Convert.ToDouble(dataView[0]["price_sft"]));
                dataSet.Tables[0].Rows[index]["price"] = (object) (Convert.ToDouble(dataSet.Tables[0].Rows[index]["price"]) / num).ToString();
                dataSet.Tables[0].Rows[index]["qty"] = (object) Convert.ToDouble(dataSet.Tables[0].Rows[index]["qty"]).ToString();
              }
            }
            DataView dv = new DataView(dataSet.Tables[0], "", "", DataViewRowState.CurrentRows);
            this.c1gs.SetDataBinding((object) dv, "");
            this.ShowGridGS();
            // The ID is cleared first, so a row with an empty or unusable status leaves no ID
            // selected and btnOK_Click refuses to send.
            this.lalBlockTradeId.Text = "";
            if (this.c1gb[ht.Row, "order_status"].ToString().Trim() == "")
            {
              MessageBox.Show("狀態未回覆，請先查詢");
              return;
            }
            if (this.c1gb[ht.Row, "order_status"].ToString() != "申請完成" && this.c1gb[ht.Row, "order_status"].ToString() != "委託完成")
            {
              MessageBox.Show("非申請/委託 完成狀況，無法使用");
              return;
            }
            this.lalBlockTradeId.Text = this.c1gb[ht.Row, "block_trade_id"].ToString().Trim();
          }
        }
        // The handler is detached while tabs are removed, so the removals do not run the "+" and
        // "-" logic, and it is restored afterwards.
        this.tabControl1.SelectedIndexChanged -= new EventHandler(this.tabControl1_SelectedIndexChanged);
        while (this.tabControl1.TabCount > 3)
        {
          this.orderInfoListGroup.Remove(this.tabControl1.TabCount - 1);
          this.tabControl1.TabPages.RemoveAt(this.tabControl1.TabCount - 1);
        }
        this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
        this.tabControl1.SelectedIndex = 2;
      }
    }

    /// <summary>
    /// Default mode always returns to page 2. In pair mode, selecting "+" adds an account page
    /// keyed by its new index, and selecting "-" removes the last added page and then selects the
    /// last tab.
    /// </summary>
    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.SuspendLayout();
      if (this.rbnDef.Checked)
      {
        this.tabControl1.SelectedIndex = 2;
      }
      else
      {
        if (this.tabControl1.SelectedTab.Text == "+")
        {
          // Seven tabs, meaning "+", "-" and five account pages, is the limit.
          if (this.tabControl1.TabCount == 7)
          {
            this.tabControl1.SelectedIndex = 2;
            lib.ShowErrorBox((object) "交易人已達上限");
          }
          else
          {
            BRIVATIX72272 brivaTix72272 = new BRIVATIX72272();
            brivaTix72272.Location = new Point(2, 6);
            brivaTix72272.Size = new Size(713, 312);
            TabPage tabPage = new TabPage();
            tabPage.Controls.Add((Control) brivaTix72272);
            tabPage.Location = new Point(4, 22);
            tabPage.Padding = new Padding(3);
            tabPage.Size = new Size(719, 321);
            tabPage.TabIndex = 0;
            tabPage.Text = "帳號";
            tabPage.UseVisualStyleBackColor = true;
            this.tabControl1.Controls.Add((Control) tabPage);
            this.tabControl1.SelectedIndex = this.tabControl1.TabCount - 1;
            this.orderInfoListGroup.Add(this.tabControl1.TabCount - 1, brivaTix72272);
            // New pages show the strategy combo on their first row.
            this.orderInfoListGroup[this.tabControl1.TabCount - 1].orderInfoList[0].comStrategyId.Visible = true;
          }
        }
        else if (this.tabControl1.SelectedTab.Text == "-")
        {
          if (this.tabControl1.TabCount > 3)
          {
            this.orderInfoListGroup.Remove(this.tabControl1.TabCount - 1);
            this.tabControl1.TabPages.RemoveAt(this.tabControl1.TabCount - 1);
          }
          this.tabControl1.SelectedIndex = this.tabControl1.TabCount - 1;
        }
      }
      this.ResumeLayout();
    }

    /// <summary>
    /// Copies the c1gs rows into the rows of the selected page, with grid row n going to page row
    /// n-1 because row 0 is the header. The strategy combo is enabled only for non-option symbols.
    /// The page is cleared first, and errors such as more rows than the page holds are swallowed.
    /// </summary>
    private void c1gs_MouseDown(object sender, MouseEventArgs e)
    {
      C1.Win.C1FlexGrid.HitTestInfo ht = this.c1gb.HitTest(e.X, e.Y);
      if (ht.Row < 0 || ht.Column < 0 || (e.Button != MouseButtons.Left || ht.Row < this.c1gb.Rows.Fixed) || (ht.Column < this.c1gb.Cols.Fixed || this.c1gb[ht.Row, ht.Column] == null))
        return;
      this.orderInfoListGroup[this.tabControl1.SelectedIndex].Clear();
      try
      {
        for (int index = 1; index < this.c1gs.Rows.Count; ++index)
        {
          this.orderInfoListGroup[this.tabControl1.SelectedIndex].orderInfoList[index - 1].fcSymbol.SelectedSymbol = this.c1gs.Rows[index]["symbol"].ToString().Trim();
          this.orderInfoListGroup[this.tabControl1.SelectedIndex].orderInfoList[index - 1].txtPrice.Text = this.c1gs.Rows[index]["price"].ToString().Trim();
          if (this.orderInfoListGroup[this.tabControl1.SelectedIndex].orderInfoList[index - 1].fcSymbol.SelectedCP == 'C' || this.orderInfoListGroup[this.tabControl1.SelectedIndex].orderInfoList[index - 1].fcSymbol.SelectedCP == 'P')
            this.orderInfoListGroup[this.tabControl1.SelectedIndex].orderInfoList[index - 1].comStrategyId.Enabled = false;
          else
            this.orderInfoListGroup[this.tabControl1.SelectedIndex].orderInfoList[index - 1].comStrategyId.Enabled = true;
        }
      }
      catch
      {
      }
    }

    private void rbn15_CheckedChanged(object sender, EventArgs e)
    {
      this.btnQueryBlock_Click((object) null, (EventArgs) null);
    }

    private void rbnAll_CheckedChanged(object sender, EventArgs e)
    {
      this.btnQueryBlock_Click((object) null, (EventArgs) null);
    }

    /// <summary>
    /// Both session radios share this handler, so each switch fires it twice. The value always
    /// follows rbnAM.Checked, so the final state is correct.
    /// </summary>
    private void rbnAM_CheckedChanged(object sender, EventArgs e)
    {
      if (this.rbnAM.Checked)
      {
        this.xx上下午盤 = 0;
        Logger.TraceLog((object) "選擇 鉅額電文 上午盤單別");
      }
      else
      {
        this.xx上下午盤 = 1;
        Logger.TraceLog((object) "選擇 鉅額電文 下午盤單別");
      }
    }

    private void button1_Click(object sender, EventArgs e)
    {
   
    }

    /// <summary>
    /// Posts one NS record with fixed literal values to the web service. The button starts hidden.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
    {
      Global.wsRouting.InvokeServiceNonReturn(new string[9]
      {
        "ServiceName",
        "ActionCode",
        "block_trade_id",
        "participant_fcm_id",
        "commodx",
        "price",
        "lots",
        "Identity",
        "flex"
      }, new string[9]
      {
        "BRIVATIX7227II",
        "NS",
        "F021919005",
        "",
        "MXFH0",
        "1261600",
        "100",
        "",
        rbnFlex.Checked ? "flex" : ""
      });
    }

    /// <summary>
    /// Sets flex display on the rows of page 2 only. Pages added later are not updated by this
    /// handler.
    /// </summary>
    private void rbnNormalFlex_CheckedChanged(object sender, EventArgs e)
    {
      foreach (BRIVATIX.UISetting.SimpleOrderUI simpleOrderUi in this.orderInfoListGroup[2].orderInfoList)
      {
        simpleOrderUi.IsOnlyShowFlex = this.rbnFlex.Checked;
        simpleOrderUi.IsShowFlex = this.rbnFlex.Checked;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. "+" is added at tab 0, "-" at tab 1 and the account page at tab 2, which
    /// are the positions the rest of the form relies on.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblConnectStatus2 = new Label();
      this.label2 = new Label();
      this.label1 = new Label();
      this.c1gs = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.groupBox2 = new GroupBox();
      this.label3 = new Label();
      this.rbnAll = new RadioButton();
      this.rbn15 = new RadioButton();
      this.button2 = new Button();
      this.button1 = new Button();
      this.btnClearAll = new Button();
      this.lalBlockTradeId = new Label();
      this.label4 = new Label();
      this.c1gb = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.groupBox1 = new GroupBox();
      this.groupBox4 = new GroupBox();
      this.rbnFlex = new RadioButton();
      this.rbnNormal = new RadioButton();
      this.groupBox3 = new GroupBox();
      this.rbnPM = new RadioButton();
      this.rbnAM = new RadioButton();
      this.btnQueryBlock = new Button();
      this.btnBlock = new Button();
      this.rbnBlock = new RadioButton();
      this.rbnDef = new RadioButton();
      this.lblConnectStatus = new Label();
      this.iptC1FlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.btnQuery = new Button();
      this.btnClear = new Button();
      this.btnOK = new Button();
      this.tabControl1 = new TabControl();
      this.tabPage2 = new TabPage();
      this.tabPage3 = new TabPage();
      this.tabPage1 = new TabPage();
      this.brivaTix722721 = new BRIVATIX72272();
      this.lblConnectStatus3 = new Label();
      ((ISupportInitialize) this.SettingItem).BeginInit();
      this.c1gs.BeginInit();
      this.groupBox2.SuspendLayout();
      this.c1gb.BeginInit();
      this.groupBox1.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.iptC1FlexGrid.BeginInit();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.SuspendLayout();
      this.lblConnectStatus2.AutoSize = true;
      this.lblConnectStatus2.Location = new Point(433, 74);
      this.lblConnectStatus2.Name = "lblConnectStatus2";
      this.lblConnectStatus2.Size = new Size(41, 12);
      this.lblConnectStatus2.TabIndex = 86;
      this.lblConnectStatus2.Text = "未連線";
      this.label2.AutoSize = true;
      this.label2.Font = new Font("新細明體", 11.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 136);
      this.label2.ForeColor = Color.Red;
      this.label2.Location = new Point(761, 260);
      this.label2.Name = "label2";
      this.label2.Size = new Size(352, 15);
      this.label2.TabIndex = 85;
      this.label2.Text = "3.\"申請完成\"記得點一下要處理哪筆的\"申報編號\"";
      this.label1.ForeColor = Color.Red;
      this.label1.Location = new Point(14, 74);
      this.label1.Name = "label1";
      this.label1.Size = new Size(604, 55);
      this.label1.TabIndex = 84;
      this.label1.Text = "註1:同契約同價格之委託針對有設定子帳者,請先選取其中一個子帳做委託\r\n       成交後再使用子帳部位移轉方式做移轉\r\n註2:每筆申報編號裡的單筆委託不可超過9999口\r\n       超過9999口者，請分批申報配對，或改由交易所網路申報配對，再由人工補單進後台。";
      this.c1gs.AllowEditing = false;
      this.c1gs.AutoResize = false;
      this.c1gs.BackColor = SystemColors.Window;
      this.c1gs.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
      this.c1gs.ColumnInfo = "10,0,0,0,0,95,Columns:";
      this.c1gs.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
      this.c1gs.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
      this.c1gs.Location = new Point(761, 46);
      this.c1gs.Name = "c1gs";
      this.c1gs.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
      this.c1gs.Size = new Size(370, 197);
      this.c1gs.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("");
      this.c1gs.TabIndex = 69;
      this.c1gs.MouseDown += new MouseEventHandler(this.c1gs_MouseDown);
      this.groupBox2.Controls.Add((Control) this.label3);
      this.groupBox2.Controls.Add((Control) this.rbnAll);
      this.groupBox2.Controls.Add((Control) this.rbn15);
      this.groupBox2.Location = new Point(761, 3);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new Size(370, 37);
      this.groupBox2.TabIndex = 83;
      this.groupBox2.TabStop = false;
      this.label3.AutoSize = true;
      this.label3.Location = new Point(290, 12);
      this.label3.Name = "label3";
      this.label3.Size = new Size(75, 12);
      this.label3.TabIndex = 78;
      this.label3.Text = "[VER凌群3.3]";
      this.rbnAll.AutoSize = true;
      this.rbnAll.Location = new Point(96, 14);
      this.rbnAll.Name = "rbnAll";
      this.rbnAll.Size = new Size(47, 16);
      this.rbnAll.TabIndex = 1;
      this.rbnAll.Text = "全部";
      this.rbnAll.UseVisualStyleBackColor = true;
      this.rbnAll.CheckedChanged += new EventHandler(this.rbnAll_CheckedChanged);
      this.rbn15.AutoSize = true;
      this.rbn15.Checked = true;
      this.rbn15.Location = new Point(9, 14);
      this.rbn15.Name = "rbn15";
      this.rbn15.Size = new Size(71, 16);
      this.rbn15.TabIndex = 0;
      this.rbn15.TabStop = true;
      this.rbn15.Text = "10分鐘內";
      this.rbn15.UseVisualStyleBackColor = true;
      this.rbn15.CheckedChanged += new EventHandler(this.rbn15_CheckedChanged);
      this.button2.Location = new Point(656, 40);
      this.button2.Name = "button2";
      this.button2.Size = new Size(75, 23);
      this.button2.TabIndex = 77;
      this.button2.Text = "2.新增";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Visible = false;
      this.button2.Click += new EventHandler(this.button2_Click);
      this.button1.Location = new Point(657, 11);
      this.button1.Name = "button1";
      this.button1.Size = new Size(105, 23);
      this.button1.TabIndex = 76;
      this.button1.Text = "4.PASS中台新單";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Visible = false;
      this.button1.Click += new EventHandler(this.button1_Click);
      this.btnClearAll.Location = new Point(397, 492);
      this.btnClearAll.Name = "btnClearAll";
      this.btnClearAll.Size = new Size(121, 23);
      this.btnClearAll.TabIndex = 82;
      this.btnClearAll.Text = "全部頁面清除";
      this.btnClearAll.UseVisualStyleBackColor = true;
      this.btnClearAll.Click += new EventHandler(this.btnClearAll_Click);
      this.lalBlockTradeId.AutoSize = true;
      this.lalBlockTradeId.Font = new Font("新細明體", 11.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 136);
      this.lalBlockTradeId.ForeColor = Color.Red;
      this.lalBlockTradeId.Location = new Point(133, 52);
      this.lalBlockTradeId.Name = "lalBlockTradeId";
      this.lalBlockTradeId.Size = new Size(19, 15);
      this.lalBlockTradeId.TabIndex = 79;
      this.lalBlockTradeId.Text = "--";
      this.label4.AutoSize = true;
      this.label4.Location = new Point(14, 55);
      this.label4.Name = "label4";
      this.label4.Size = new Size(113, 12);
      this.label4.TabIndex = 78;
      this.label4.Text = "鉅額交易申報編號：";
      this.c1gb.AllowEditing = false;
      this.c1gb.AutoResize = false;
      this.c1gb.BackColor = SystemColors.Window;
      this.c1gb.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
      this.c1gb.ColumnInfo = "10,0,0,0,0,95,Columns:";
      this.c1gb.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
      this.c1gb.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
      this.c1gb.Location = new Point(761, 283);
      this.c1gb.Name = "c1gb";
      this.c1gb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
      this.c1gb.Size = new Size(370, 441);
      this.c1gb.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("");
      this.c1gb.TabIndex = 67;
      this.c1gb.MouseDown += new MouseEventHandler(this.c1gb_MouseDown);
      this.groupBox1.Controls.Add((Control) this.groupBox4);
      this.groupBox1.Controls.Add((Control) this.groupBox3);
      this.groupBox1.Controls.Add((Control) this.btnQueryBlock);
      this.groupBox1.Controls.Add((Control) this.btnBlock);
      this.groupBox1.Controls.Add((Control) this.rbnBlock);
      this.groupBox1.Controls.Add((Control) this.rbnDef);
      this.groupBox1.Location = new Point(16, 1);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new Size(625, 48);
      this.groupBox1.TabIndex = 66;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "模式";
      this.groupBox4.BackColor = Color.PeachPuff;
      this.groupBox4.Controls.Add((Control) this.rbnFlex);
      this.groupBox4.Controls.Add((Control) this.rbnNormal);
      this.groupBox4.Location = new Point(310, 9);
      this.groupBox4.Margin = new Padding(0);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new Size(130, 37);
      this.groupBox4.TabIndex = 87;
      this.groupBox4.TabStop = false;
      this.rbnFlex.AutoSize = true;
      this.rbnFlex.Location = new Point(63, 14);
      this.rbnFlex.Name = "rbnFlex";
      this.rbnFlex.Size = new Size(59, 16);
      this.rbnFlex.TabIndex = 1;
      this.rbnFlex.Text = "客製化";
      this.rbnFlex.UseVisualStyleBackColor = true;
      this.rbnFlex.CheckedChanged += new EventHandler(this.rbnNormalFlex_CheckedChanged);
      this.rbnNormal.AutoSize = true;
      this.rbnNormal.Checked = true;
      this.rbnNormal.Location = new Point(12, 14);
      this.rbnNormal.Name = "rbnNormal";
      this.rbnNormal.Size = new Size(47, 16);
      this.rbnNormal.TabIndex = 0;
      this.rbnNormal.TabStop = true;
      this.rbnNormal.Text = "一般";
      this.rbnNormal.UseVisualStyleBackColor = true;
      this.rbnNormal.CheckedChanged += new EventHandler(this.rbnNormalFlex_CheckedChanged);
      this.groupBox3.BackColor = Color.BurlyWood;
      this.groupBox3.Controls.Add((Control) this.rbnPM);
      this.groupBox3.Controls.Add((Control) this.rbnAM);
      this.groupBox3.Location = new Point(142, 9);
      this.groupBox3.Margin = new Padding(0);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new Size(165, 37);
      this.groupBox3.TabIndex = 86;
      this.groupBox3.TabStop = false;
      this.rbnPM.AutoSize = true;
      this.rbnPM.Location = new Point(84, 14);
      this.rbnPM.Name = "rbnPM";
      this.rbnPM.Size = new Size(78, 16);
      this.rbnPM.TabIndex = 1;
      this.rbnPM.Text = "下午T+1盤";
      this.rbnPM.UseVisualStyleBackColor = true;
      this.rbnPM.CheckedChanged += new EventHandler(this.rbnAM_CheckedChanged);
      this.rbnAM.AutoSize = true;
      this.rbnAM.Checked = true;
      this.rbnAM.Location = new Point(12, 14);
      this.rbnAM.Name = "rbnAM";
      this.rbnAM.Size = new Size(66, 16);
      this.rbnAM.TabIndex = 0;
      this.rbnAM.TabStop = true;
      this.rbnAM.Text = "上午T盤";
      this.rbnAM.UseVisualStyleBackColor = true;
      this.rbnAM.CheckedChanged += new EventHandler(this.rbnAM_CheckedChanged);
      this.btnQueryBlock.Location = new Point(538, 16);
      this.btnQueryBlock.Name = "btnQueryBlock";
      this.btnQueryBlock.Size = new Size(75, 23);
      this.btnQueryBlock.TabIndex = 75;
      this.btnQueryBlock.Text = "2.配對查詢";
      this.btnQueryBlock.UseVisualStyleBackColor = true;
      this.btnQueryBlock.Click += new EventHandler(this.btnQueryBlock_Click);
      this.btnBlock.Location = new Point(452, 16);
      this.btnBlock.Name = "btnBlock";
      this.btnBlock.Size = new Size(75, 23);
      this.btnBlock.TabIndex = 74;
      this.btnBlock.Text = "1.配對申請";
      this.btnBlock.UseVisualStyleBackColor = true;
      this.btnBlock.Click += new EventHandler(this.btnBlock_Click);
      this.rbnBlock.AutoSize = true;
      this.rbnBlock.Location = new Point(64, 21);
      this.rbnBlock.Name = "rbnBlock";
      this.rbnBlock.Size = new Size(71, 16);
      this.rbnBlock.TabIndex = 1;
      this.rbnBlock.Text = "申報配對";
      this.rbnBlock.UseVisualStyleBackColor = true;
      this.rbnBlock.CheckedChanged += new EventHandler(this.rbnBlock_CheckedChanged);
      this.rbnDef.AutoSize = true;
      this.rbnDef.Checked = true;
      this.rbnDef.Location = new Point(6, 21);
      this.rbnDef.Name = "rbnDef";
      this.rbnDef.Size = new Size(47, 16);
      this.rbnDef.TabIndex = 0;
      this.rbnDef.TabStop = true;
      this.rbnDef.Text = "一般";
      this.rbnDef.UseVisualStyleBackColor = true;
      this.rbnDef.CheckedChanged += new EventHandler(this.rbnDef_CheckedChanged);
      this.lblConnectStatus.AutoSize = true;
      this.lblConnectStatus.Location = new Point(433, 55);
      this.lblConnectStatus.Name = "lblConnectStatus";
      this.lblConnectStatus.Size = new Size(41, 12);
      this.lblConnectStatus.TabIndex = 63;
      this.lblConnectStatus.Text = "未連線";
      this.iptC1FlexGrid.AllowEditing = false;
      this.iptC1FlexGrid.AutoResize = false;
      this.iptC1FlexGrid.BackColor = SystemColors.Window;
      this.iptC1FlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
      this.iptC1FlexGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
      this.iptC1FlexGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
      this.iptC1FlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
      this.iptC1FlexGrid.Location = new Point(9, 532);
      this.iptC1FlexGrid.Name = "iptC1FlexGrid";
      this.iptC1FlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
      this.iptC1FlexGrid.Size = new Size(715, 194);
      this.iptC1FlexGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("");
      this.iptC1FlexGrid.TabIndex = 45;
      this.iptC1FlexGrid.MouseDown += new MouseEventHandler(this.iptC1FlexGrid_MouseDown);
      this.btnQuery.Location = new Point(12, 492);
      this.btnQuery.Name = "btnQuery";
      this.btnQuery.Size = new Size(96, 23);
      this.btnQuery.TabIndex = 41;
      this.btnQuery.Text = "5.委成回查詢";
      this.btnQuery.UseVisualStyleBackColor = true;
      this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
      this.btnClear.Location = new Point(528, 492);
      this.btnClear.Name = "btnClear";
      this.btnClear.Size = new Size(115, 23);
      this.btnClear.TabIndex = 40;
      this.btnClear.Text = "單一頁面清除";
      this.btnClear.UseVisualStyleBackColor = true;
      this.btnClear.Click += new EventHandler(this.btnClear_Click);
      this.btnOK.Location = new Point(649, 492);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(75, 23);
      this.btnOK.TabIndex = 39;
      this.btnOK.Text = "4.新單";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      this.tabControl1.Controls.Add((Control) this.tabPage2);
      this.tabControl1.Controls.Add((Control) this.tabPage3);
      this.tabControl1.Controls.Add((Control) this.tabPage1);
      this.tabControl1.Location = new Point(2, 132);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new Size(727, 354);
      this.tabControl1.TabIndex = 81;
      this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
      this.tabPage2.Location = new Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Size = new Size(719, 328);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "+";
      this.tabPage2.UseVisualStyleBackColor = true;
      this.tabPage3.Location = new Point(4, 22);
      this.tabPage3.Name = "tabPage3";
      this.tabPage3.Size = new Size(719, 328);
      this.tabPage3.TabIndex = 2;
      this.tabPage3.Text = "-";
      this.tabPage3.UseVisualStyleBackColor = true;
      this.tabPage1.Controls.Add((Control) this.brivaTix722721);
      this.tabPage1.Location = new Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new Padding(3);
      this.tabPage1.Size = new Size(719, 328);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "帳號";
      this.tabPage1.UseVisualStyleBackColor = true;
      this.brivaTix722721.Location = new Point(2, 6);
      this.brivaTix722721.Name = "brivaTix722721";
      this.brivaTix722721.Size = new Size(718, 312);
      this.brivaTix722721.TabIndex = 80;
      this.lblConnectStatus3.AutoSize = true;
      this.lblConnectStatus3.Location = new Point(433, 91);
      this.lblConnectStatus3.Name = "lblConnectStatus3";
      this.lblConnectStatus3.Size = new Size(25, 12);
      this.lblConnectStatus3.TabIndex = 87;
      this.lblConnectStatus3.Text = "UID";
      this.AutoScaleDimensions = new SizeF(6f, 12f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(1082, 737);
      this.Controls.Add((Control) this.lblConnectStatus3);
      this.Controls.Add((Control) this.button2);
      this.Controls.Add((Control) this.lblConnectStatus2);
      this.Controls.Add((Control) this.button1);
      this.Controls.Add((Control) this.label2);
      this.Controls.Add((Control) this.label1);
      this.Controls.Add((Control) this.c1gs);
      this.Controls.Add((Control) this.groupBox2);
      this.Controls.Add((Control) this.btnClearAll);
      this.Controls.Add((Control) this.lalBlockTradeId);
      this.Controls.Add((Control) this.label4);
      this.Controls.Add((Control) this.c1gb);
      this.Controls.Add((Control) this.groupBox1);
      this.Controls.Add((Control) this.lblConnectStatus);
      this.Controls.Add((Control) this.iptC1FlexGrid);
      this.Controls.Add((Control) this.btnQuery);
      this.Controls.Add((Control) this.btnClear);
      this.Controls.Add((Control) this.btnOK);
      this.Controls.Add((Control) this.tabControl1);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.MinimumSize = new Size(48, 39);
      this.Name = "BRIVATIX7227";
      this.Text = "BRIVATIX7227";
      this.FormClosed += new FormClosedEventHandler(this.BRIVATIX7227_FormClosed);
      this.Load += new EventHandler(this.BRIVATIX7227_Load);
      ((ISupportInitialize) this.SettingItem).EndInit();
      this.c1gs.EndInit();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.c1gb.EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.iptC1FlexGrid.EndInit();
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// One order's fields, shared by the builders, the batch dictionaries and the gateway request.
    /// </summary>
    public class SendInfo
    {
      public string ActionCode = "";
      public string CmdType = "";
      public string Action_Code = "";
      public string branch = "";
      public string branchFull = "";
      public string account = "";
      public string ae = "";
      public string sale = "";
      public string commodx = "";
      public string bs = "";
      /// <summary>
      /// Defaults to "1". NewB31 sets " ", and gateway replies overwrite it.
      /// </summary>
      public string cust_kind = "1";
      public string open_offset = "";
      public string order_time = "";
      public string order_no = "";
      public string network_sno = "";
      /// <summary>
      /// "0" means no strategy, and the B31 build compares strategy_ID with "0" to choose the leg
      /// format.
      /// </summary>
      public string strategy_ID = "0";
      public string strategy_type = "0";
      public string strategy_symbol = "";
      public string strategy_origininfo = "";
      public string strategy_price = "";
      public string guid = "";
      public string fcm_code = "";
      public string channelcode = "";
      public string ip = "";
      public string ampm = "";
      public string edserrcode = "";
      public string blocktradeId = "";
      public int lots;
      public double price;

      /// <summary>
      /// The market serial number is the network serial itself.
      /// </summary>
      public string market_serial_no
      {
        get
        {
          return this.network_sno;
        }
      }

      /// <summary>
      /// Builds the fixed-width check request. Action_Code "1" adds "01", "3" adds "03", and any
      /// other value adds nothing, which shortens the text. Price 17500 gives "000017500" and -5
      /// gives "-00000005". Lots are padded to four digits, so 10000 lots take five. network_sno
      /// loses its leading zeros and is padded to 8: "0000000501" gives "00000501".
      /// </summary>
      public string To凌群MBus()
      {
        string s = "WESPD310".PadRight(10, ' ') + "NSK-CHECK".PadRight(10, ' ') + this.ActionCode + "30";
        if (this.Action_Code == "1")
          s += "01";
        else if (this.Action_Code == "3")
          s += "03";
        return s + "00" + this.order_time.Substring(0, 6) + "00" + this.fcm_code + this.order_no.Substring(1, 5) + this.account + this.cust_kind + this.commodx.PadRight(20, ' ') + this.bs + "L" + (this.price < 0.0 ? "-" + Math.Abs(this.price).ToString().PadLeft(8, '0') : this.price.ToString().PadLeft(9, '0')) + this.lots.ToString().PadLeft(4, '0') + "R" + this.open_offset + "F021#0D0x78888888" + this.ae + this.branch + this.network_sno.TrimStart(new char[1]
        {
          '0'
        }).PadLeft(8, '0') + this.channelcode + " ".PadRight(23, ' ') + this.ip.PadRight(15, ' ') + " ".PadRight(11, ' ') + " ".PadRight(4, ' ') + this.ampm + " ".PadRight(9, ' ') + " ".PadRight(32, ' ') + "1".PadRight(11, '0') + "N";
      }
    }
  }
}
