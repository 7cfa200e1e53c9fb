/*
 * Fills Global.PersonalSetting at startup from the key/value table tblPersonSetting in
 * GridStyle.mdb, then from Global.MainFrmSettig for a further set of options. The constructor
 * opens the database, creates the table if reading it fails, loads all rows, closes the
 * connection, and converts the text value of each known key to the property's type. Unknown keys
 * are ignored, and a setting with no row keeps the value it already had. If the database cannot be
 * opened, the user is told and the application is closed.
 */
using System;
using BRIVATIX.Boundary;
using System.Data;
using Mono.Data.Sqlite;
using System.Linq;
using System.Windows.Forms;
namespace BRIVATIX
{
    public class LoadPersonalSettingFromMDB
    {
        public LoadPersonalSettingFromMDB()
        {
            // BRIVATIXPath must already end with a separator, because "DB" is appended directly.
            string strMDBFile = Global.BRIVATIXPath + "DB" + System.IO.Path.DirectorySeparatorChar + "GridStyle.mdb";
            // OpenMdbFile gives null when the file cannot be opened. In that case the main form is
            // closed, Application.Exit is called, and the return stops the constructor before any
            // setting is touched.
            SqliteConnection oConn = TAccessMdb.OpenMdbFile(strMDBFile);
            if (oConn == null)
            {
                MessageBox.Show("無法開啟" + strMDBFile + "資料庫", "注意", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                Global.frmMain.Close();
                System.Windows.Forms.Application.Exit();
                return;
            }

            // The whole table is loaded at once, and the connection is closed right after, before
            // any value is parsed.
            SqliteDataAdapter objDataAdapter = new SqliteDataAdapter("select * from tblPersonSetting", oConn); //以select指令 
            DataTable table = new DataTable();
            try
            {
                objDataAdapter.Fill(table);//執行
            }
            catch (SqliteException)   //當沒有表格時會當機
            {
                //表格不存在
                new SqliteCommand("create table tblPersonSetting (SettingKey varchar(32) not null, SettingValue varchar(64), primary key(SettingKey))", oConn).ExecuteNonQuery();
                // The new table has SettingKey as its primary key and a nullable SettingValue. The
                // second Fill finds it empty, so every setting keeps its current value.
                objDataAdapter.Fill(table);//執行
            }
            oConn.Close();
            // A value that cannot be converted throws out of the constructor, and the rows after
            // it are not applied. Boolean values are the strings True or False in any letter case.
            foreach (DataRow drSetting in table.Rows)
            {
                string strKey = drSetting["SettingKey"].ToString();
                switch (strKey)
                {
                    case "MiniTradeUseOldMenu":Global.PersonalSetting.MiniTradeUseOldMenu = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "IsUseOriginalCurrency": Global.PersonalSetting.IsUseOriginalCurrency 
                        = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "IsUseTiscGateway": Global.PersonalSetting.IsUseTiscGateway 
                        = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "TiscGatewayCheckLot": Global.PersonalSetting.TiscGatewayCheckLot 
                        = Convert.ToDecimal(drSetting["SettingValue"]); break;
                    case "ChangePriceNewOrderFirst": Global.PersonalSetting.ChangePriceNewOrderFirst
                        = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "IsSelectOrderExecCancel": Global.PersonalSetting.IsSelectOrderExecCancel 
                        = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "IsAutoDecimalPoint": Global.PersonalSetting.IsAutoDecimalPoint 
                        = Convert.ToBoolean(drSetting["SettingValue"]); break;

                    case "ConfirmOrder": Global.PersonalSetting.ConfirmOrder = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "ConfirmCancel": Global.PersonalSetting.ConfirmCancel = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "ConfirmTouch": Global.PersonalSetting.ConfirmTouch = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "PromptOrderFail": Global.PersonalSetting.PromptOrderFail = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "PromptCancelFail": Global.PersonalSetting.PromptCancelFail = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "WavOrder": Global.PersonalSetting.WavOrder = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "WavDeal": Global.PersonalSetting.WavDeal = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "WavFail": Global.PersonalSetting.WavFail = Convert.ToBoolean(drSetting["SettingValue"]); break;

                    // MiniTradeColumn must fit in a byte (0 to 255), and MiniTradeFontSize is
                    // parsed as a float.
                    case "MiniTradeColumn": Global.PersonalSetting.MiniTradeColumn = Convert.ToByte(drSetting["SettingValue"]); break;
                    case "MiniTradeFontSize": Global.PersonalSetting.MiniTradeFontSize=Convert.ToSingle(drSetting["SettingValue"]); break;
                    // Enum.Parse takes the member name as stored, matched with case, or its
                    // numeric value as text.
                    case "MiniTradePrcMiddle": Global.PersonalSetting.MiniTradePrcMiddle = (Global.enumMiniTradePrcMiddle)(Enum.Parse(
                        typeof(Global.enumMiniTradePrcMiddle), drSetting["SettingValue"].ToString())); break;
                    // Several MiniTrade keys set properties with shorter names
                    // (MiniTradeDomesticSz sets DomesticSz), so a table key and its property name
                    // are not always equal.
                    case "MiniTradeDomesticOrderPrompt": Global.PersonalSetting.DomesticOrderPrompt = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "MiniTradeDomesticSz": Global.PersonalSetting.DomesticSz = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "MiniTradePriceTextAlign": Global.PersonalSetting.PriceTextAlign =
                        (C1.Win.C1FlexGrid.TextAlignEnum)(Enum.Parse(typeof(C1.Win.C1FlexGrid.TextAlignEnum), drSetting["SettingValue"].ToString()));break;
                    case "MiniTradeShowAccumulateSz": Global.PersonalSetting.MiniTradeShowAccumulateSz = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "MiniTradeForeignOrderPrompt": Global.PersonalSetting.ForeignOrderPrompt = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    case "MiniTradeMouseInFocus":Global.PersonalSetting.MouseInFocus = Convert.ToBoolean(drSetting["SettingValue"]); break;
                    // One value holds four one-char side codes in the order BidSz, BidPrice,
                    // AskPrice, AskSz. "BSSB" sets B, S, S, B, while a two-char value sets only
                    // the first two and leaves the other two unchanged.
                    case "BestQuoteOrderSide":
                        string s = drSetting["SettingValue"].ToString();
                        if (s.Length > 0) Global.PersonalSetting.BidSzOrderSide = Convert.ToChar(s.Substring(0, 1));
                        if (s.Length > 1) Global.PersonalSetting.BidPriceOrderSide = Convert.ToChar(s.Substring(1, 1));
                        if (s.Length > 2) Global.PersonalSetting.AskPriceOrderSide = Convert.ToChar(s.Substring(2, 1));
                        if (s.Length > 3) Global.PersonalSetting.AskSzOrderSide = Convert.ToChar(s.Substring(3, 1));
                        break;
                }
            }
            // These options are not read from tblPersonSetting; they come from
            // Global.MainFrmSettig, with a typed key and a second value per call, and are set on
            // every load, including when the table is empty.
            Global.PersonalSetting.is只顯示使用中的72052子視窗 = Global.MainFrmSettig.GetSettingItem<bool>("只顯示使用中的72052子視窗", false);
            Global.PersonalSetting.is不反註冊報價 = Global.MainFrmSettig.GetSettingItem<bool>("不反註冊報價", false);
            Global.PersonalSetting.MaxCanOrderNumber = Global.MainFrmSettig.GetSettingItem<int>("最大可輸入下單口數", 100);
            Global.PersonalSetting.MouseWheelNumber = Global.MainFrmSettig.GetSettingItem<int>("滑鼠滾輪速度", 18);
            Global.PersonalSetting.HighlightSpan = Global.MainFrmSettig.GetSettingItem<int>("口數反白時間", 10);
            Global.PersonalSetting.is檢查委託價是否超過成交價 = Global.MainFrmSettig.GetSettingItem<bool>("檢查委託價是否超過成交價", true);
            Global.PersonalSetting.is市價以一定範圍市價委託 = Global.MainFrmSettig.GetSettingItem<bool>("一定範圍市價", false);
            Global.PersonalSetting.is多報價即時備援 = Global.MainFrmSettig.GetSettingItem<bool>("多報價即時備援", false);

            Global.PersonalSetting.is使用72052全顯示可委託口數 = Global.MainFrmSettig.GetSettingItem<bool>("使用72052全顯示可委託口數", false);
            Global.PersonalSetting.is使用72052全顯示未平倉當沖口數 = Global.MainFrmSettig.GetSettingItem<bool>("使用72052全顯示未平倉當沖口數", false);
            Global.PersonalSetting.is使用72052全顯商品名稱最大化 = Global.MainFrmSettig.GetSettingItem<bool>("使用72052全顯商品名稱最大化", false);

            // These two go to fields on Global itself rather than on PersonalSetting.
            Global.isMini開啟報價過瀘L1 = Global.MainFrmSettig.GetSettingItem<bool>("報價過瀘L1", false);
            Global.isMini開啟報價過瀘L2 = Global.MainFrmSettig.GetSettingItem<bool>("報價過瀘L2", false);
        }
    }
}
