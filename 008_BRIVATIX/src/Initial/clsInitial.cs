/*
 * Runs the startup steps before login. It connects the Access database, then the push server and
 * quote data, works out contract months and symbols, loads personal settings and sound files,
 * connects stock quotes, and builds the report tables. The main status form shows each stage.
 * Three checkpoints can fail: the database connection, the commodity load and the index
 * registration. Each one stops startup the same way: the login form drops its top-most flag, a
 * message is shown, the main form closes, the application exits and the method returns, so no
 * later step runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using C1.Win.C1FlexGrid;


namespace BRIVATIX.Initial
{
    public partial class clsInitial
    {
        private bool isRunAfterLogin;
        public bool is連線大一統Speedy;

        public void BeforeLogin(ref Form loginFrm)
        {
            Global.xx偵測耗時資訊.Watch啟動計時("BeforeLogin");
            
            Global.frmMain.stxfrm.SetStatus("連線資料庫");

            // No separator is added before "DB", so BRIVATIXPath must already end with one.
            string dbPath = Global.BRIVATIXPath + "DB" + Path.DirectorySeparatorChar + Global.MDBFileName;
            if (AccessMDB.Connect(dbPath) == false)
            {
                // Clearing TopMost keeps the message box from sitting behind the login form. The
                // IsDisposed check skips this when the form is already gone.
                if (!loginFrm.IsDisposed)
                    loginFrm.TopMost = false;
                MessageBox.Show("無法開啟" + dbPath + "資料庫", "注意"
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Global.frmMain.Close();
                Application.Exit();
                return;
            }

            // 重新建立ComboBox Table
            Global.DtComboBox = new DataTable("tbComboBox");
            // Type groups rows into sets of choices, Value holds the stored code, and Display is
            // the text shown to the user.
            Global.DtComboBox.Columns.Add("Type", System.Type.GetType("System.String"));
            Global.DtComboBox.Columns.Add("Value", System.Type.GetType("System.Object"));
            Global.DtComboBox.Columns.Add("Display", System.Type.GetType("System.String"));

            Global.DtComboBox.Rows.Add(new Object[] { "OpenClose", "0", "0:新倉" });
            Global.DtComboBox.Rows.Add(new Object[] { "OpenClose", "1", "1:平倉" });
            Global.DtComboBox.Rows.Add(new Object[] { "OpenClose", "2", "2:當沖" });
            // Code "3" is displayed with a blank before the colon, unlike the other three codes.
            Global.DtComboBox.Rows.Add(new Object[] { "OpenClose", "3", " :自動" });

            // ======連線push server
            Global.frmMain.stxfrm.SetStatus("連線Push");
            InitPushServer();
  
            CreateQuoteDataSet();


            Global.Fut1stYearMonth = Get1stYearMonth();
            Global.Fut2ndYearMonth = Get2ndYearMonth();
            Global.Opt1stYearMonth = Global.Fut1stYearMonth;
            // GetValues returns null when the key is absent, so indexing it would throw; the
            // setting must exist in the config file.
            Global.RemoteUri = System.Configuration.ConfigurationManager.AppSettings.GetValues("RemoteUri")[0];

            // ===取得商品
            Global.frmMain.stxfrm.SetStatus("取得國內商品");
            // A negative return means the commodity load failed.
            if (GetCommodity() < 0)
            {
                if (!loginFrm.IsDisposed)
                    loginFrm.TopMost = false;
                MessageBox.Show("取得國內商品檔失敗", "注意"
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Global.frmMain.Close();
                Application.Exit();
                return;
            }
            

            
            Global.FITX1stSymbol = lib.MonthEncode("FITX", Global.Fut1stYearMonth, "0", 'F');
            Global.FITE1stSymbol = lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F');
            Global.FITF1stSymbol = lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F');

            Global.FITX2ndSymbol = lib.MonthEncode("FITX", Global.Fut2ndYearMonth, "0", 'F');
            Global.FITE2ndSymbol = lib.MonthEncode("FITE", Global.Fut2ndYearMonth, "0", 'F');
            Global.FITF2ndSymbol = lib.MonthEncode("FITF", Global.Fut2ndYearMonth, "0", 'F');

            Global.T = Formula.CalT("TXO", Global.Opt1stYearMonth, Formula.getEndDate("TXO", Global.Opt1stYearMonth));

            #region //---取得使用者登登入資料的個人化設定---

            // The object is never used after it is built, so all of its work happens during
            // construction. That work must come before the sound checks, which read
            // Global.PersonalSetting.
            LoadPersonalSettingFromMDB lpnsf = new LoadPersonalSettingFromMDB();

            #endregion
            //Wav

            string winPath = System.Environment.GetEnvironmentVariable("WINDIR") + "\\Media\\";

            // Copies a Windows sound only when the option is on, the target is missing, so an
            // existing file is never overwritten, and the source exists. The relative names
            // resolve against the current working directory.
            if (Global.PersonalSetting.WavOrder == true && !File.Exists("Order.wav") &&
                File.Exists(winPath + "notify.wav"))
                File.Copy(winPath + "notify.wav", "Order.wav");

            if (Global.PersonalSetting.WavDeal == true && !File.Exists("Deal.wav") &&
                File.Exists(winPath + "chimes.wav"))
                File.Copy(winPath + "chimes.wav", "Deal.wav");

            if (Global.PersonalSetting.WavDeal == true && !File.Exists("Fail.wav") &&
                File.Exists(winPath + "Windows 緊急停止.wav"))
                File.Copy(winPath + "Windows 緊急停止.wav", "Fail.wav");

                Global.frmMain.stxfrm.SetStatus("連線股票報價");
                // Both this call and ConnectServer use the number 11 for the stock quote
                // connection.
                mm連線元大股票報價11();
                    Global.clsPushServer.ConnectServer(11);  //連線股票報價
         

                    Global.frmMain.stxfrm.SetStatus("註冊加權報價");
                    if (RegistTWT() < 0)
                    {
                        if (!loginFrm.IsDisposed)
                            loginFrm.TopMost = false;
                        MessageBox.Show("註冊加權失敗", "注意"
                            , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Global.frmMain.Close();
                        Application.Exit();
                        return;
                    }
                
            
            


            
            CreateOIlinkReportDataSet();     // 建立OI對照連動表
            CreateGoTradeDataSet();          // 建立go台指資料表                                              
            CreateOIReportDataSet();         // 建立內盤OIReport(買賣方力道連動功能<台星>)
            CreateReportDataSet();           //建立普通報價MKK

            #region //---計算Fitx1stsymbol的資訊---
            CreateFitxOffsetDataSet();
            CreateFitxOffsetLogDataSet();
            #endregion

            Global.xx偵測耗時資訊.Watch結束計時("BeforeLogin");

            // Hides the status form that showed the stage messages.
            Global.frmMain.stxfrm.Hide();

        }

    }
}
