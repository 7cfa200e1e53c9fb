using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.SqlClient;
using System.Web;

namespace BRIVATIX
{
    public partial class MainFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer-built layout; menu Index values set each item's position within its parent
        /// menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem7100 = new System.Windows.Forms.MenuItem();
            this.menuItem7101 = new System.Windows.Forms.MenuItem();
            this.menuItem7102 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItemLineNotify = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem7103 = new System.Windows.Forms.MenuItem();
            this.menuItem7105 = new System.Windows.Forms.MenuItem();
            this.menuItem7804 = new System.Windows.Forms.MenuItem();
            this.menuItem7806 = new System.Windows.Forms.MenuItem();
            this.menuItem7807 = new System.Windows.Forms.MenuItem();
            this.menuItemYMFMSG = new System.Windows.Forms.MenuItem();
            this.menuItem7802 = new System.Windows.Forms.MenuItem();
            this.menuItemOFFICIAL = new System.Windows.Forms.MenuItem();
            this.menuItem7803 = new System.Windows.Forms.MenuItem();
            this.menuItem7801 = new System.Windows.Forms.MenuItem();
            this.WebMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItemTest = new System.Windows.Forms.MenuItem();
            this.menuItem7200 = new System.Windows.Forms.MenuItem();
            this.menuItem7201 = new System.Windows.Forms.MenuItem();
            this.menuItem7202 = new System.Windows.Forms.MenuItem();
            this.menuItem7203 = new System.Windows.Forms.MenuItem();
            this.menuItem7205 = new System.Windows.Forms.MenuItem();
            this.menuItem72051 = new System.Windows.Forms.MenuItem();
            this.menuItem72052 = new System.Windows.Forms.MenuItem();
            this.menuItem7206 = new System.Windows.Forms.MenuItem();
            this.menuItem7207 = new System.Windows.Forms.MenuItem();
            this.menuItem7208 = new System.Windows.Forms.MenuItem();
            this.menuItem7209 = new System.Windows.Forms.MenuItem();
            this.menuItem7210 = new System.Windows.Forms.MenuItem();
            this.menuItem7213 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem7221 = new System.Windows.Forms.MenuItem();
            this.menuItem7222 = new System.Windows.Forms.MenuItem();
            this.menuItem7223 = new System.Windows.Forms.MenuItem();
            this.menuItem7224 = new System.Windows.Forms.MenuItem();
            this.menuItem7225 = new System.Windows.Forms.MenuItem();
            this.menuItem7226 = new System.Windows.Forms.MenuItem();
            this.menuItem7227 = new System.Windows.Forms.MenuItem();
            this.menuItem7228 = new System.Windows.Forms.MenuItem();
            this.menuItem7231 = new System.Windows.Forms.MenuItem();
            this.menuItem7232 = new System.Windows.Forms.MenuItem();
            this.menuItem7229 = new System.Windows.Forms.MenuItem();
            this.menuItem7230 = new System.Windows.Forms.MenuItem();
            this.menuItem7240 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem7601 = new System.Windows.Forms.MenuItem();
            this.menuItem7704 = new System.Windows.Forms.MenuItem();
            this.menuItem7300 = new System.Windows.Forms.MenuItem();
            this.menuItem7301 = new System.Windows.Forms.MenuItem();
            this.menuItem7302 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem7303 = new System.Windows.Forms.MenuItem();
            this.menuItem7312 = new System.Windows.Forms.MenuItem();
            this.menuItem7303_1 = new System.Windows.Forms.MenuItem();
            this.menuItem7303_5 = new System.Windows.Forms.MenuItem();
            this.menuItem7303_2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem7306 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem7309 = new System.Windows.Forms.MenuItem();
            this.menuItem7310 = new System.Windows.Forms.MenuItem();
            this.menuItem7310_1 = new System.Windows.Forms.MenuItem();
            this.menuItem7313 = new System.Windows.Forms.MenuItem();
            this.menuItem7303_6 = new System.Windows.Forms.MenuItem();
            this.menuItem7303_7 = new System.Windows.Forms.MenuItem();
            this.menuItem7303_8 = new System.Windows.Forms.MenuItem();
            this.menuItem7311 = new System.Windows.Forms.MenuItem();
            this.menuItem7314 = new System.Windows.Forms.MenuItem();
            this.menuItem7315 = new System.Windows.Forms.MenuItem();
            this.menuItem7320 = new System.Windows.Forms.MenuItem();
            this.menuItem7400 = new System.Windows.Forms.MenuItem();
            this.menuItem7401 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem7408 = new System.Windows.Forms.MenuItem();
            this.menuItem7409 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem74041 = new System.Windows.Forms.MenuItem();
            this.menuItem74042 = new System.Windows.Forms.MenuItem();
            this.menuItem7405 = new System.Windows.Forms.MenuItem();
            this.menuItem74051 = new System.Windows.Forms.MenuItem();
            this.menuItem74052 = new System.Windows.Forms.MenuItem();
            this.menuItem74053 = new System.Windows.Forms.MenuItem();
            this.menuItem7406 = new System.Windows.Forms.MenuItem();
            this.menuItem7407 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem7703 = new System.Windows.Forms.MenuItem();
            this.FTabControlPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnQ8C = new System.Windows.Forms.Button();
            this.btnQ1M = new System.Windows.Forms.Button();
            this.btnQ2MP = new System.Windows.Forms.Button();
            this.btnQ3O = new System.Windows.Forms.Button();
            this.btnQ4T = new System.Windows.Forms.Button();
            this.btnQ5L = new System.Windows.Forms.Button();
            this.btnQ7E = new System.Windows.Forms.Button();
            this.frmMainLable1 = new System.Windows.Forms.Label();
            this.FFormsTab = new TFormsTab();
            this.FFormInputComboBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Pic_Err = new System.Windows.Forms.PictureBox();
            this.Pic_Ok = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.Photo_ImgList = new System.Windows.Forms.ImageList(this.components);
            this.nlnSystemBar = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsSystemBarMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsLock = new System.Windows.Forms.ToolStripMenuItem();
            this.tsShowMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7301_1 = new System.Windows.Forms.MenuItem();
            this.FTabControlPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Pic_Err)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pic_Ok)).BeginInit();
            this.cmsSystemBarMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem7100,
            this.menuItem7200,
            this.menuItem7300,
            this.menuItem7400});
            // 
            // menuItem7100
            // 
            this.menuItem7100.Index = 0;
            this.menuItem7100.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem7101,
            this.menuItem7102,
            this.menuItem10,
            this.menuItemLineNotify,
            this.menuItem9,
            this.menuItem7103,
            this.menuItem7105,
            this.menuItem7804,
            this.menuItem7806,
            this.menuItem7807,
            this.menuItemYMFMSG,
            this.menuItem7802,
            this.menuItemOFFICIAL,
            this.menuItem7803,
            this.menuItem7801,
            this.WebMenuItem,
            this.menuItemTest});
            this.menuItem7100.Text = "系統";
            // 
            // menuItem7101
            // 
            this.menuItem7101.Index = 0;
            this.menuItem7101.Text = "[7101]群組設定";
            this.menuItem7101.Click += new System.EventHandler(this.menuItem7101_Click);
            // 
            // menuItem7102
            // 
            this.menuItem7102.Index = 1;
            this.menuItem7102.Text = "[7102]群組指派";
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 2;
            this.menuItem10.Text = "-";
            // 
            // menuItemLineNotify
            // 
            this.menuItemLineNotify.Index = 3;
            this.menuItemLineNotify.Text = "LINE訊息通知";
            this.menuItemLineNotify.Visible = false;
            this.menuItemLineNotify.Click += new System.EventHandler(this.menuItemLineNotify_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 4;
            this.menuItem9.Text = "-";
            // 
            // menuItem7103
            // 
            this.menuItem7103.Index = 5;
            this.menuItem7103.Text = "[7103]系統設定";
            this.menuItem7103.Click += new System.EventHandler(this.menuItem7103_Click);
            // 
            // menuItem7105
            // 
            this.menuItem7105.Index = 6;
            this.menuItem7105.Text = "[7105]版面控制";
            this.menuItem7105.Click += new System.EventHandler(this.menuItem7105_Click);
            // 
            // menuItem7804
            // 
            this.menuItem7804.Index = 7;
            this.menuItem7804.Text = "異常(錯誤)回報";
            this.menuItem7804.Click += new System.EventHandler(this.menuItem7804_Click);
            // 
            // menuItem7806
            // 
            this.menuItem7806.Index = 8;
            this.menuItem7806.Text = "公告資料";
            this.menuItem7806.Click += new System.EventHandler(this.menuItem7806_Click);
            // 
            // menuItem7807
            // 
            this.menuItem7807.Index = 9;
            this.menuItem7807.Text = "新功能資訊";
            this.menuItem7807.Click += new System.EventHandler(this.menuItem7807_Click);
            // 
            // menuItemYMFMSG
            // 
            this.menuItemYMFMSG.Index = 10;
            this.menuItemYMFMSG.Text = "訊息框";
            this.menuItemYMFMSG.Click += new System.EventHandler(this.menuItemYMFMSG_Click);
            // 
            // menuItem7802
            // 
            this.menuItem7802.Index = 11;
            this.menuItem7802.Text = "變更密碼";
            this.menuItem7802.Click += new System.EventHandler(this.menuItem7802_Click);
            // 
            // menuItemOFFICIAL
            // 
            this.menuItemOFFICIAL.Index = 12;
            this.menuItemOFFICIAL.Text = "元大期貨官方網站";
            this.menuItemOFFICIAL.Click += new System.EventHandler(this.menuItemOFFICIAL_Click);
            // 
            // menuItem7803
            // 
            this.menuItem7803.Index = 13;
            this.menuItem7803.Text = "離開";
            this.menuItem7803.Click += new System.EventHandler(this.menuItem7803_Click);
            // 
            // menuItem7801
            // 
            this.menuItem7801.Index = 14;
            this.menuItem7801.Text = "關於";
            this.menuItem7801.Visible = false;
            this.menuItem7801.Click += new System.EventHandler(this.menuItem7801_Click);
            // 
            // WebMenuItem
            // 
            this.WebMenuItem.Index = 15;
            this.WebMenuItem.Text = "Web";
            this.WebMenuItem.Visible = false;
            this.WebMenuItem.Click += new System.EventHandler(this.WebMenuItem_Click);
            // 
            // menuItemTest
            // 
            this.menuItemTest.Index = 16;
            this.menuItemTest.Text = "測試";
            this.menuItemTest.Visible = false;
            this.menuItemTest.Click += new System.EventHandler(this.menuItemTest_Click);
            // 
            // menuItem7200
            // 
            this.menuItem7200.Index = 1;
            this.menuItem7200.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem7201,
            this.menuItem7202,
            this.menuItem7203,
            this.menuItem7205,
            this.menuItem72051,
            this.menuItem72052,
            this.menuItem7206,
            this.menuItem7207,
            this.menuItem7208,
            this.menuItem7209,
            this.menuItem7210,
            this.menuItem7213,
            this.menuItem7,
            this.menuItem7221,
            this.menuItem7222,
            this.menuItem7223,
            this.menuItem7224,
            this.menuItem7225,
            this.menuItem7226,
            this.menuItem7227,
            this.menuItem7228,
            this.menuItem7231,
            this.menuItem7232,
            this.menuItem7229,
            this.menuItem7230,
            this.menuItem7240,
            this.menuItem5,
            this.menuItem7601,
            this.menuItem7704});
            this.menuItem7200.Text = "下單框";
            // 
            // menuItem7201
            // 
            this.menuItem7201.Index = 0;
            this.menuItem7201.Text = "[7201]期貨快速下單";
            this.menuItem7201.Click += new System.EventHandler(this.menuItem7201_Click);
            // 
            // menuItem7202
            // 
            this.menuItem7202.Index = 1;
            this.menuItem7202.Text = "[7202]期貨批次下單";
            this.menuItem7202.Visible = false;
            this.menuItem7202.Click += new System.EventHandler(this.menuItem7202_Click);
            // 
            // menuItem7203
            // 
            this.menuItem7203.Index = 2;
            this.menuItem7203.Text = "[7203]期貨批次下單匣(25.01.08停用)";
            this.menuItem7203.Visible = false;
            this.menuItem7203.Click += new System.EventHandler(this.menuItem7203_Click);
            // 
            // menuItem7205
            // 
            this.menuItem7205.Index = 3;
            this.menuItem7205.Text = "[7205]MiniTrade";
            this.menuItem7205.Click += new System.EventHandler(this.menuItem7205_Click);
            // 
            // menuItem72051
            // 
            this.menuItem72051.Index = 4;
            this.menuItem72051.Text = "[72051]價差組合";
            this.menuItem72051.Visible = false;
            this.menuItem72051.Click += new System.EventHandler(this.menuItem72051_Click);
            // 
            // menuItem72052
            // 
            this.menuItem72052.Index = 5;
            this.menuItem72052.Text = "[72052]MiniTrade+";
            this.menuItem72052.Click += new System.EventHandler(this.menuItem72052_Click);
            // 
            // menuItem7206
            // 
            this.menuItem7206.Index = 6;
            this.menuItem7206.Text = "[7206]橫式下單";
            this.menuItem7206.Click += new System.EventHandler(this.menuItem7206_Click);
            // 
            // menuItem7207
            // 
            this.menuItem7207.Index = 7;
            this.menuItem7207.Text = "[7207]期權商品群組下單";
            this.menuItem7207.Click += new System.EventHandler(this.menuItem7207_Click);
            // 
            // menuItem7208
            // 
            this.menuItem7208.Index = 8;
            this.menuItem7208.Text = "[7208]國外商品下單";
            this.menuItem7208.Click += new System.EventHandler(this.menuItem7208_Click);
            // 
            // menuItem7209
            // 
            this.menuItem7209.Index = 9;
            this.menuItem7209.Text = "[7209]跨月單(13.07.18停用)";
            this.menuItem7209.Visible = false;
            this.menuItem7209.Click += new System.EventHandler(this.menuItem7209_Click);
            // 
            // menuItem7210
            // 
            this.menuItem7210.Index = 10;
            this.menuItem7210.Text = "[7210]下單精靈";
            this.menuItem7210.Click += new System.EventHandler(this.menuItem7210_Click);
            // 
            // menuItem7213
            // 
            this.menuItem7213.Index = 11;
            this.menuItem7213.Text = "[7213]多帳號下單";
            this.menuItem7213.Click += new System.EventHandler(this.menuItem7213_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 12;
            this.menuItem7.Text = "-";
            // 
            // menuItem7221
            // 
            this.menuItem7221.Index = 13;
            this.menuItem7221.Text = "[7221]期 | 權條件式下單";
            this.menuItem7221.Click += new System.EventHandler(this.menuItem7221_Click);
            // 
            // menuItem7222
            // 
            this.menuItem7222.Index = 14;
            this.menuItem7222.Text = "[7222]停利精靈";
            this.menuItem7222.Click += new System.EventHandler(this.menuItem7222_Click);
            // 
            // menuItem7223
            // 
            this.menuItem7223.Index = 15;
            this.menuItem7223.Text = "[7223]同步下單";
            this.menuItem7223.Click += new System.EventHandler(this.menuItem7223_Click);
            // 
            // menuItem7224
            // 
            this.menuItem7224.Index = 16;
            this.menuItem7224.Text = "[7224]CD單(舊)";
            this.menuItem7224.Click += new System.EventHandler(this.menuItem7224_Click);
            // 
            // menuItem7225
            // 
            this.menuItem7225.Index = 17;
            this.menuItem7225.Text = "[7225]選擇權群組";
            this.menuItem7225.Click += new System.EventHandler(this.menuItem7225_Click);
            // 
            // menuItem7226
            // 
            this.menuItem7226.Index = 18;
            this.menuItem7226.Text = "[7226]Delta Neutral";
            this.menuItem7226.Click += new System.EventHandler(this.menuItem7226_Click);
            // 
            // menuItem7227
            // 
            this.menuItem7227.Index = 19;
            this.menuItem7227.Text = "[7227]鉅額交易";
            this.menuItem7227.Click += new System.EventHandler(this.menuItem7227_Click);
            // 
            // menuItem7228
            // 
            this.menuItem7228.Index = 20;
            this.menuItem7228.Text = "[7228]ManualOrder";
            this.menuItem7228.Click += new System.EventHandler(this.menuItem7228_Click);
            // 
            // menuItem7231
            // 
            this.menuItem7231.Index = 21;
            this.menuItem7231.Text = "[7231]CD單";
            this.menuItem7231.Click += new System.EventHandler(this.menuItem7231_Click);
            // 
            // menuItem7232
            // 
            this.menuItem7232.Index = 22;
            this.menuItem7232.Text = "[7232]CD單(測試中)";
            this.menuItem7232.Click += new System.EventHandler(this.menuItem7232_Click);
            // 
            // menuItem7229
            // 
            this.menuItem7229.Index = 23;
            this.menuItem7229.Text = "[7229]簡易造市";
            this.menuItem7229.Click += new System.EventHandler(this.menuItem7229_Click);
            // 
            // menuItem7230
            // 
            this.menuItem7230.Index = 24;
            this.menuItem7230.Text = "[7230]Follow Him";
            this.menuItem7230.Click += new System.EventHandler(this.menuItem7230_Click);
            // 
            // menuItem7240
            // 
            this.menuItem7240.Index = 25;
            this.menuItem7240.Text = "[7240]漲跌價差進場";
            this.menuItem7240.Click += new System.EventHandler(this.menuItem7240_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 26;
            this.menuItem5.Text = "-";
            // 
            // menuItem7601
            // 
            this.menuItem7601.Index = 27;
            this.menuItem7601.Text = "[7601]交易分析";
            this.menuItem7601.Visible = false;
            this.menuItem7601.Click += new System.EventHandler(this.menuItem7601_Click);
            // 
            // menuItem7704
            // 
            this.menuItem7704.Index = 28;
            this.menuItem7704.Text = "[7704]計時器";
            this.menuItem7704.Visible = false;
            this.menuItem7704.Click += new System.EventHandler(this.menuItem7704_Click);
            // 
            // menuItem7300
            // 
            this.menuItem7300.Index = 2;
            this.menuItem7300.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem7301,
            this.menuItem7301_1,
            this.menuItem7302,
            this.menuItem1,
            this.menuItem7303,
            this.menuItem7312,
            this.menuItem7303_1,
            this.menuItem7303_5,
            this.menuItem7303_2,
            this.menuItem3,
            this.menuItem7306,
            this.menuItem2,
            this.menuItem7309,
            this.menuItem7310,
            this.menuItem7310_1,
            this.menuItem7313,
            this.menuItem7303_6,
            this.menuItem7303_7,
            this.menuItem7303_8,
            this.menuItem7311,
            this.menuItem7314,
            this.menuItem7315,
            this.menuItem7320});
            this.menuItem7300.Text = "委成回與帳務";
            // 
            // menuItem7301
            // 
            this.menuItem7301.Index = 0;
            this.menuItem7301.Text = "[7301]委託回報";
            this.menuItem7301.Click += new System.EventHandler(this.menuItem7301_Click);
            // 
            // menuItem7302
            // 
            this.menuItem7302.Index = 2;
            this.menuItem7302.Text = "[7302]成交回報";
            this.menuItem7302.Click += new System.EventHandler(this.menuItem7302_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "-";
            // 
            // menuItem7303
            // 
            this.menuItem7303.Index = 4;
            this.menuItem7303.Text = "[7303]國內財務&未平倉部位";
            this.menuItem7303.Click += new System.EventHandler(this.menuItem7303_Click);
            // 
            // menuItem7312
            // 
            this.menuItem7312.Index = 5;
            this.menuItem7312.Text = "[7312]簡易在倉";
            this.menuItem7312.Click += new System.EventHandler(this.menuItem7312_Click);
            // 
            // menuItem7303_1
            // 
            this.menuItem7303_1.Index = 6;
            this.menuItem7303_1.Text = "[7303_1]未平倉部位[風險係數]";
            this.menuItem7303_1.Click += new System.EventHandler(this.menuItem7303_1_Click);
            // 
            // menuItem7303_5
            // 
            this.menuItem7303_5.Index = 7;
            this.menuItem7303_5.Text = "[7303_5]權益綜合查詢(Web)";
            this.menuItem7303_5.Click += new System.EventHandler(this.menuItem7303_5_Click);
            // 
            // menuItem7303_2
            // 
            this.menuItem7303_2.Enabled = false;
            this.menuItem7303_2.Index = 8;
            this.menuItem7303_2.Text = "[7303_2]虛擬部位試算";
            this.menuItem7303_2.Visible = false;
            this.menuItem7303_2.Click += new System.EventHandler(this.menuItem7303_2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 9;
            this.menuItem3.Text = "-";
            // 
            // menuItem7306
            // 
            this.menuItem7306.Index = 10;
            this.menuItem7306.Text = "[7306]今日成交紀錄";
            this.menuItem7306.Click += new System.EventHandler(this.menuItem7306_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 11;
            this.menuItem2.Text = "-";
            // 
            // menuItem7309
            // 
            this.menuItem7309.Index = 12;
            this.menuItem7309.Text = "[7309]帳務查詢(後台)";
            this.menuItem7309.Click += new System.EventHandler(this.menuItem7309_Click);
            // 
            // menuItem7310
            // 
            this.menuItem7310.Index = 13;
            this.menuItem7310.Text = "[7310]國內線上出金及轉匯(Web)";
            this.menuItem7310.Click += new System.EventHandler(this.menuItem7310_Click);
            // 
            // menuItem7310_1
            // 
            this.menuItem7310_1.Index = 14;
            this.menuItem7310_1.Text = "[7310]線上出金及轉匯";
            this.menuItem7310_1.Click += new System.EventHandler(this.menuItem7310_1_Click);
            // 
            // menuItem7313
            // 
            this.menuItem7313.Index = 15;
            this.menuItem7313.Text = "[7313]國內部位查詢(Web)";
            this.menuItem7313.Click += new System.EventHandler(this.menuItem7313_Click);
            // 
            // menuItem7303_6
            // 
            this.menuItem7303_6.Index = 16;
            this.menuItem7303_6.Text = "[7303_6]財務國內外互轉(Web)";
            this.menuItem7303_6.Visible = false;
            this.menuItem7303_6.Click += new System.EventHandler(this.menuItem7303_6_Click);
            // 
            // menuItem7303_7
            // 
            this.menuItem7303_7.Index = 17;
            this.menuItem7303_7.Text = "[7303_7]國外線上出金及轉匯(Web)";
            this.menuItem7303_7.Click += new System.EventHandler(this.menuItem7303_7_Click);
            // 
            // menuItem7303_8
            // 
            this.menuItem7303_8.Index = 18;
            this.menuItem7303_8.Text = "[7303_8]國外出入金及互轉查詢(Web)";
            this.menuItem7303_8.Visible = false;
            this.menuItem7303_8.Click += new System.EventHandler(this.menuItem7303_8_Click);
            // 
            // menuItem7311
            // 
            this.menuItem7311.Index = 19;
            this.menuItem7311.Text = "[7311]大小台指互抵";
            this.menuItem7311.Click += new System.EventHandler(this.menuItem7311_Click);
            // 
            // menuItem7314
            // 
            this.menuItem7314.Index = 20;
            this.menuItem7314.Text = "[7314]國外查詢(後台)";
            this.menuItem7314.Click += new System.EventHandler(this.menuItem7314_Click);
            // 
            // menuItem7315
            // 
            this.menuItem7315.Index = 21;
            this.menuItem7315.Text = "[7315]組合即時損益";
            this.menuItem7315.Click += new System.EventHandler(this.menuItem7315_Click);
            // 
            // menuItem7320
            // 
            this.menuItem7320.Index = 22;
            this.menuItem7320.Text = "[7320]雲端單查詢";
            this.menuItem7320.Click += new System.EventHandler(this.menuItem7320_Click);
            // 
            // menuItem7400
            // 
            this.menuItem7400.Index = 3;
            this.menuItem7400.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem7401,
            this.menuItem11,
            this.menuItem4,
            this.menuItem7408,
            this.menuItem7409,
            this.menuItem12,
            this.menuItem74041,
            this.menuItem74042,
            this.menuItem7405,
            this.menuItem74051,
            this.menuItem74052,
            this.menuItem74053,
            this.menuItem7406,
            this.menuItem7407,
            this.menuItem8,
            this.menuItem7703});
            this.menuItem7400.Text = "市場報價";
            // 
            // menuItem7401
            // 
            this.menuItem7401.Index = 0;
            this.menuItem7401.Text = "[7401]期貨報價";
            this.menuItem7401.Click += new System.EventHandler(this.menuItem7401_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 1;
            this.menuItem11.Text = "[7402]選擇權報價";
            this.menuItem11.Click += new System.EventHandler(this.menuItem7402_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // menuItem7408
            // 
            this.menuItem7408.Index = 3;
            this.menuItem7408.Text = "[7408]Greeks";
            this.menuItem7408.Click += new System.EventHandler(this.menuItem7408_Click);
            // 
            // menuItem7409
            // 
            this.menuItem7409.Index = 4;
            this.menuItem7409.Text = "[7409]Greeks2";
            this.menuItem7409.Click += new System.EventHandler(this.menuItem7409_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 5;
            this.menuItem12.Text = "-";
            // 
            // menuItem74041
            // 
            this.menuItem74041.Index = 6;
            this.menuItem74041.Text = "[7404-1]五檔報價Ⅰ";
            this.menuItem74041.Click += new System.EventHandler(this.menuItem74041_Click);
            // 
            // menuItem74042
            // 
            this.menuItem74042.Index = 7;
            this.menuItem74042.Text = "[7404-2]五檔報價Ⅱ";
            this.menuItem74042.Click += new System.EventHandler(this.menuItem74042_Click);
            // 
            // menuItem7405
            // 
            this.menuItem7405.Index = 8;
            this.menuItem7405.Text = "[7405]即時走勢";
            this.menuItem7405.Click += new System.EventHandler(this.menuItem7405_Click);
            // 
            // menuItem74051
            // 
            this.menuItem74051.Index = 9;
            this.menuItem74051.Text = "[74051]走勢圖";
            this.menuItem74051.Click += new System.EventHandler(this.menuItem74051_Click);
            // 
            // menuItem74052
            // 
            this.menuItem74052.Index = 10;
            this.menuItem74052.Text = "[74052]歷史走勢圖";
            this.menuItem74052.Visible = false;
            this.menuItem74052.Click += new System.EventHandler(this.menuItem74052_Click);
            // 
            // menuItem74053
            // 
            this.menuItem74053.Index = 11;
            this.menuItem74053.Text = "[74053]即時Tick";
            this.menuItem74053.Click += new System.EventHandler(this.menuItem74053_Click);
            // 
            // menuItem7406
            // 
            this.menuItem7406.Index = 12;
            this.menuItem7406.Text = "[7406]類股指數";
            this.menuItem7406.Click += new System.EventHandler(this.menuItem7406_Click);
            // 
            // menuItem7407
            // 
            this.menuItem7407.Index = 13;
            this.menuItem7407.Text = "[7407]Tick走勢圖";
            this.menuItem7407.Click += new System.EventHandler(this.menuItem7407_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 14;
            this.menuItem8.Text = "-";
            // 
            // menuItem7703
            // 
            this.menuItem7703.Index = 15;
            this.menuItem7703.Text = "[7703]期貨|選擇權綜合畫面";
            this.menuItem7703.Click += new System.EventHandler(this.menuItem7703_Click);
            // 
            // FTabControlPanel
            // 
            this.FTabControlPanel.BackColor = System.Drawing.SystemColors.Control;
            this.FTabControlPanel.Controls.Add(this.flowLayoutPanel1);
            this.FTabControlPanel.Controls.Add(this.frmMainLable1);
            this.FTabControlPanel.Controls.Add(this.FFormsTab);
            this.FTabControlPanel.Controls.Add(this.FFormInputComboBox);
            this.FTabControlPanel.Controls.Add(this.panel1);
            this.FTabControlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.FTabControlPanel.Location = new System.Drawing.Point(0, 0);
            this.FTabControlPanel.Name = "FTabControlPanel";
            this.FTabControlPanel.Size = new System.Drawing.Size(478, 68);
            this.FTabControlPanel.TabIndex = 3;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.btnQ8C);
            this.flowLayoutPanel1.Controls.Add(this.btnQ1M);
            this.flowLayoutPanel1.Controls.Add(this.btnQ2MP);
            this.flowLayoutPanel1.Controls.Add(this.btnQ3O);
            this.flowLayoutPanel1.Controls.Add(this.btnQ4T);
            this.flowLayoutPanel1.Controls.Add(this.btnQ5L);
            this.flowLayoutPanel1.Controls.Add(this.btnQ7E);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(43, 1);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(435, 41);
            this.flowLayoutPanel1.TabIndex = 7;
            // 
            // btnQ8C
            // 
            this.btnQ8C.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(207)))));
            this.btnQ8C.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQ8C.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnQ8C.Location = new System.Drawing.Point(0, 0);
            this.btnQ8C.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnQ8C.Name = "btnQ8C";
            this.btnQ8C.Size = new System.Drawing.Size(59, 41);
            this.btnQ8C.TabIndex = 7;
            this.btnQ8C.Text = "商品";
            this.btnQ8C.UseVisualStyleBackColor = false;
            this.btnQ8C.Click += new System.EventHandler(this.btnQ8C_Click);
            // 
            // btnQ1M
            // 
            this.btnQ1M.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(207)))));
            this.btnQ1M.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQ1M.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnQ1M.Location = new System.Drawing.Point(60, 0);
            this.btnQ1M.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnQ1M.Name = "btnQ1M";
            this.btnQ1M.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.btnQ1M.Size = new System.Drawing.Size(59, 41);
            this.btnQ1M.TabIndex = 0;
            this.btnQ1M.Text = "M";
            this.btnQ1M.UseVisualStyleBackColor = false;
            this.btnQ1M.Click += new System.EventHandler(this.btnQ1M_Click);
            // 
            // btnQ2MP
            // 
            this.btnQ2MP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(207)))));
            this.btnQ2MP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQ2MP.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnQ2MP.Location = new System.Drawing.Point(120, 0);
            this.btnQ2MP.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnQ2MP.Name = "btnQ2MP";
            this.btnQ2MP.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.btnQ2MP.Size = new System.Drawing.Size(59, 41);
            this.btnQ2MP.TabIndex = 1;
            this.btnQ2MP.Text = "M+";
            this.btnQ2MP.UseVisualStyleBackColor = false;
            this.btnQ2MP.Click += new System.EventHandler(this.btnQ2MP_Click);
            // 
            // btnQ3O
            // 
            this.btnQ3O.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(207)))));
            this.btnQ3O.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQ3O.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnQ3O.Location = new System.Drawing.Point(180, 0);
            this.btnQ3O.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnQ3O.Name = "btnQ3O";
            this.btnQ3O.Size = new System.Drawing.Size(59, 41);
            this.btnQ3O.TabIndex = 2;
            this.btnQ3O.Text = "委回";
            this.btnQ3O.UseVisualStyleBackColor = false;
            this.btnQ3O.Click += new System.EventHandler(this.btnQ3O_Click);
            // 
            // btnQ4T
            // 
            this.btnQ4T.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(207)))));
            this.btnQ4T.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQ4T.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnQ4T.Location = new System.Drawing.Point(240, 0);
            this.btnQ4T.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnQ4T.Name = "btnQ4T";
            this.btnQ4T.Size = new System.Drawing.Size(59, 41);
            this.btnQ4T.TabIndex = 3;
            this.btnQ4T.Text = "成回";
            this.btnQ4T.UseVisualStyleBackColor = false;
            this.btnQ4T.Click += new System.EventHandler(this.btnQ4T_Click);
            // 
            // btnQ5L
            // 
            this.btnQ5L.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(239)))), ((int)(((byte)(207)))));
            this.btnQ5L.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQ5L.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnQ5L.Location = new System.Drawing.Point(300, 0);
            this.btnQ5L.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnQ5L.Name = "btnQ5L";
            this.btnQ5L.Size = new System.Drawing.Size(59, 41);
            this.btnQ5L.TabIndex = 4;
            this.btnQ5L.Text = "財務";
            this.btnQ5L.UseVisualStyleBackColor = false;
            this.btnQ5L.Click += new System.EventHandler(this.btnQ5L_Click);
            // 
            // btnQ7E
            // 
            this.btnQ7E.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.btnQ7E.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQ7E.Font = new System.Drawing.Font("微軟正黑體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnQ7E.Location = new System.Drawing.Point(360, 0);
            this.btnQ7E.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnQ7E.Name = "btnQ7E";
            this.btnQ7E.Size = new System.Drawing.Size(59, 41);
            this.btnQ7E.TabIndex = 6;
            this.btnQ7E.Text = "異常\r\n回報";
            this.btnQ7E.UseVisualStyleBackColor = false;
            this.btnQ7E.Click += new System.EventHandler(this.btnQ7E_Click);
            // 
            // frmMainLable1
            // 
            this.frmMainLable1.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.frmMainLable1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.frmMainLable1.Location = new System.Drawing.Point(0, 45);
            this.frmMainLable1.Name = "frmMainLable1";
            this.frmMainLable1.Size = new System.Drawing.Size(39, 21);
            this.frmMainLable1.TabIndex = 3;
            this.frmMainLable1.Text = "視窗";
            this.frmMainLable1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FFormsTab
            // 
            this.FFormsTab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FFormsTab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FFormsTab.Location = new System.Drawing.Point(39, 45);
            this.FFormsTab.Name = "FFormsTab";
            this.FFormsTab.SelectedIndex = 0;
            this.FFormsTab.Size = new System.Drawing.Size(437, 24);
            this.FFormsTab.TabIndex = 2;
            this.FFormsTab.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FFormsTab_MouseDoubleClick);
            // 
            // FFormInputComboBox
            // 
            this.FFormInputComboBox.Enabled = false;
            this.FFormInputComboBox.Location = new System.Drawing.Point(40, 47);
            this.FFormInputComboBox.Name = "FFormInputComboBox";
            this.FFormInputComboBox.Size = new System.Drawing.Size(80, 20);
            this.FFormInputComboBox.TabIndex = 4;
            this.FFormInputComboBox.Visible = false;
            this.FFormInputComboBox.SelectedIndexChanged += new System.EventHandler(this.FFormInputComboBox_SelectedIndexChanged);
            this.FFormInputComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FFormInputComboBox_KeyPress);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Pic_Err);
            this.panel1.Controls.Add(this.Pic_Ok);
            this.panel1.Location = new System.Drawing.Point(0, 1);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(40, 40);
            this.panel1.TabIndex = 8;
            // 
            // Pic_Err
            // 
            this.Pic_Err.Image = ((System.Drawing.Image)(resources.GetObject("Pic_Err.Image")));
            this.Pic_Err.Location = new System.Drawing.Point(1, 1);
            this.Pic_Err.Margin = new System.Windows.Forms.Padding(0);
            this.Pic_Err.Name = "Pic_Err";
            this.Pic_Err.Size = new System.Drawing.Size(40, 40);
            this.Pic_Err.TabIndex = 5;
            this.Pic_Err.TabStop = false;
            // 
            // Pic_Ok
            // 
            this.Pic_Ok.BackColor = System.Drawing.Color.Transparent;
            this.Pic_Ok.Image = ((System.Drawing.Image)(resources.GetObject("Pic_Ok.Image")));
            this.Pic_Ok.Location = new System.Drawing.Point(1, 1);
            this.Pic_Ok.Margin = new System.Windows.Forms.Padding(0);
            this.Pic_Ok.Name = "Pic_Ok";
            this.Pic_Ok.Size = new System.Drawing.Size(40, 40);
            this.Pic_Ok.TabIndex = 6;
            this.Pic_Ok.TabStop = false;
            // 
            // Photo_ImgList
            // 
            this.Photo_ImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Photo_ImgList.ImageStream")));
            this.Photo_ImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.Photo_ImgList.Images.SetKeyName(0, "");
            this.Photo_ImgList.Images.SetKeyName(1, "");
            // 
            // nlnSystemBar
            // 
            this.nlnSystemBar.ContextMenuStrip = this.cmsSystemBarMenu;
            this.nlnSystemBar.Icon = ((System.Drawing.Icon)(resources.GetObject("nlnSystemBar.Icon")));
            this.nlnSystemBar.Text = "BRIVATIX";
            this.nlnSystemBar.Visible = true;
            this.nlnSystemBar.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.nlnSystemBar_MouseDoubleClick);
            // 
            // cmsSystemBarMenu
            // 
            this.cmsSystemBarMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLock,
            this.tsShowMenu,
            this.tsExit});
            this.cmsSystemBarMenu.Name = "cmsSystemBarMenu";
            this.cmsSystemBarMenu.Size = new System.Drawing.Size(164, 70);
            // 
            // tsLock
            // 
            this.tsLock.Name = "tsLock";
            this.tsLock.Size = new System.Drawing.Size(163, 22);
            this.tsLock.Text = "鎖定/解鎖YMF";
            this.tsLock.Click += new System.EventHandler(this.tsLock_Click);
            // 
            // tsShowMenu
            // 
            this.tsShowMenu.Name = "tsShowMenu";
            this.tsShowMenu.Size = new System.Drawing.Size(163, 22);
            this.tsShowMenu.Text = "顯示/隱藏主選單";
            this.tsShowMenu.Click += new System.EventHandler(this.tsShowMenu_Click);
            // 
            // tsExit
            // 
            this.tsExit.Name = "tsExit";
            this.tsExit.Size = new System.Drawing.Size(163, 22);
            this.tsExit.Text = "關閉YMF";
            this.tsExit.Click += new System.EventHandler(this.tsExit_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = -1;
            this.menuItem6.Text = "";
            // 
            // menuItem7301_1
            // 
            this.menuItem7301_1.Index = 1;
            this.menuItem7301_1.Text = "[7301]委託回報(非綁)";
            this.menuItem7301_1.Click += new System.EventHandler(this.menuItem7301_1_Click);
            // 
            // MainFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(478, 45);
            this.Controls.Add(this.FTabControlPanel);
            this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BRIVATIX-期貨交易系統";
            this.Activated += new System.EventHandler(this.MainFrm_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFrm_Closing);
            this.Closed += new System.EventHandler(this.MainFrm_Closed);
            this.Load += new System.EventHandler(this.MainFrm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFrm_KeyDown);
            this.FTabControlPanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Pic_Err)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pic_Ok)).EndInit();
            this.cmsSystemBarMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
