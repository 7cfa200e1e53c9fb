/*
 * Sets up a trading window when it loads and lays it out when it resizes. The Load handler first
 * decides which toolbar buttons to show, using one of three layouts. It then settles the window's
 * name and guid and picks a size and position from other open windows, a saved-forms table and the
 * window's own saved settings. Next it binds the open/close combo and hands shared controls to the
 * embedded order panel and info panels. Finally it restores the saved symbol, any saved shortcut
 * windows and the window's place in a window group. LoadBHKeySetting and SaveCustomerSetting read
 * and write numbered batch-hotkey entries under matching "BHK<i>_" keys. The Resize handler sizes
 * the symbol labels and the account control, and Load also calls it directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Data;
using System.Text.RegularExpressions;
using BRIVATIX.UserControls.OrderBar.MiniTradePlus;
using System.Media;

namespace BRIVATIX
{
    public partial class BRIVATIX72052 : TBrivatixForm, IHotKey
    {
        private void BRIVATIX72052_Load(object sender, EventArgs e)
        {
            // All ten quantity buttons share the btnQty1 Click and MouseDown handlers, so one pair
            // of handlers serves every quantity button; a new quantity button needs both
            // subscriptions added here.
            btnQty10.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            btnQty9.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            btnQty8.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            btnQty7.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            btnQty6.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            btnQty5.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            btnQty4.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            btnQty3.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            btnQty2.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            btnQty1.Click += new System.EventHandler(this.btnQty1_Click);
            btnQty1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnQty1_MouseDown);
            // Three layouts are possible. The first is the new menu outside manual-order mode. The
            // second is manual-order mode, which is chosen whenever isManualOrder is true,
            // whatever the old-menu setting. The third is the old menu, used when
            // MiniTradeUseOldMenu is true and the window is not in manual-order mode.
            if (!Global.PersonalSetting.MiniTradeUseOldMenu && !isManualOrder)
            {
                MakeContentForm(); //載入隱藏按鈕清單
                // In this branch, toolbar buttons pass the flags (true, false, false), the three
                // menu items pass (false, true, false) and the group buttons pass (false, false,
                // true). btnLock, btnAddins, btnShortcut and btnGrpset use the two-argument form
                // instead.
                Check72052Width(btnTouchWizard, "TouchWizard", true, false, false);
                Check72052Width(btnSettingWizard, "SettingWizard", true, false, false);
                // The cloud button is checked under "[true]" only when the server's "lib" list has
                // that entry for this trader's Id; otherwise it is checked under "CloudWizard"
                // like its neighbours.
                if (ByServer.IsExist("lib", "自營雲端單", Global.Trader.Id)) //增加權限設定雲端單顯示與否
                    Check72052Width(btnCloudWizard, "[true]", true, false, false);
                else
                    Check72052Width(btnCloudWizard, "CloudWizard", true, false, false);
                Check72052Width(btnSynchronizeWizard, "SynchronizeWizard", true, false, false);
                Check72052Width(btnQuoteWizard, "QuoteWizard", true, false, false);
                Check72052Width(btnBeQuoteWizard, "BeQuoteWizard", true, false, false);
                Check72052Width(btnOrderLimitWizard, "OrderLimitWizard", true, false, false);
                Check72052Width(btnStopProfitWizard, "StopProfitWizard", true, false, false);
                Check72052Width(btnMarketWizard, "MarketWizard", true, false, false);
                Check72052Width(btnContinueMarketWizard, "ContinueMarketWizard", true, false, false);
                Check72052Width(btnCenterOrderWizard , "[true]", true, false, false);
                Check72052Width(btnCDWizard, "CDWizard", true, false, false);
                Check72052Width(btnTimerWizard, "TimerWizard", true, false, false);
                Check72052Width(btnOCOWizard, "OCO", true, false, false);
                Check72052Width(btnLock, "[true]");
                Check72052Width(btnHotKeyWizard, "HotKey", true, false, false); //改用第三方程式設定
                Check72052Width(btnClearance, "ClearanceWizard", true, false, false);
                Check72052Width(btnMPriceStopLoss, "MPriceStopLossWizard", true, false, false);
                Check72052Width(btnOnlyClick, "OnlyClick", true, false, false);
                Check72052Width(btnSendManual, "SendManual", true, false, false);
                Check72052Width(btnLegalInfo, "LegalInfo", true, false, false);
                Check72052Width(btnStockQ, "[true]", true, false, false);
                Check72052Width(btnTimeLimitWizard, "TimeLimitWizard", true, false, false);
                Check72052Width(menuItem74053, "[true]",false,true,false); //大盤指數
                Check72052Width(menuItem74051, "[true]",false,true,false); //權值指數成份股
                Check72052Width(menuItem7401, "[true]",false,true,false);  //買賣報價單
                                                                     //群組
                Check72052Width(btnCopy, "[true]",false,false,true); //複製視窗
                Check72052Width(btnH, "[true]",false,false,true); //隱藏按鈕
                Check72052Width(btnMakeGroup, "[true]",false,false,true);
                Check72052Width(btnGrpMoveNext, "[true]",false,false,true); //群組移動
                Check72052Width(btnGrpMovePrev, "[true]",false,false,true);
                Check72052Width(btnGrpSameSize, "[true]",false,false,true);
                Check72052Width(btnGrpSameWidth, "[true]",false,false,true);
                Check72052Width(btnGrpSameHeight, "[true]",false,false,true);
                Check72052Width(btnGrpAllClose, "[true]",false,false,true);
                Check72052Width(btnGrpSameSymbol, "[true]",false,false,true);
                Check72052Width(btnGrpSameLot, "[true]",false,false,true); //群組外掛
                Check72052Width(btnGrpSameAcnt, "[true]",false,false,true);

                Check72052Width(btnAddins, "[true]");
                Check72052Width(btnShortcut, "[true]");


                Check72052Width(btnGrpset, "[true]"); //設定群組隱藏按鈕

                // This overwrites whatever visibility btnShortcut received from the
                // Check72052Width call above. The "FG" lookup here is keyed by Trader.Key, not by
                // Trader.Id as the cloud check is.
                btnShortcut.Visible = ByServer.IsExist("FG", Global.Trader.Key, "Shortct");
            }
            else if (isManualOrder)
            {
                // Manual-order mode always shows exactly these five buttons. It hides the long
                // list of buttons below one by one instead of going through Check72052Width.
                btnCDWizard.Visible = true;
                btnSendManual.Visible = true;
                btnLegalInfo.Visible = true;
                btnLock.Visible = true;
                btnOrderList.Visible = true;

                // This is the only place in this file where totalButtonWidth is assigned; it is
                // read after the branches to widen the form. For example, widths of 60, 60, 60, 40
                // and 50 sum to 270, which exceeds 260, so the form becomes 282 wide.
                totalButtonWidth = btnCDWizard.Width + btnSendManual.Width + btnLegalInfo.Width + btnLock.Width + btnOrderList.Width;

                //隱藏其他button
                btnCloudWizard.Visible = false;
                btnTouchWizard.Visible = false;
                btnSettingWizard.Visible = false;
                btnSynchronizeWizard.Visible = false;
                btnQuoteWizard.Visible = false;
                btnBeQuoteWizard.Visible = false;
                btnOrderLimitWizard.Visible = false;
                btnStopProfitWizard.Visible = false;
                btnMarketWizard.Visible = false;
                btnCenterOrderWizard.Visible = false;
                btnOCOWizard.Visible = false;
                btnHotKeyWizard.Visible = false;
                btnClearance.Visible = false;
                btnOnlyClick.Visible = false;
                btnAddins.Visible = false;
                btnStockQ.Visible = false;
                btnShortcut.Visible = false;
                btnSetting.Visible = false;
                menuItem7401.Visible = false;
                menuItem74051.Visible = false;
                menuItem74053.Visible = false;
                btnContinueMarketWizard.Visible = false;
                btnMPriceStopLoss.Visible = false;
                btnTimeLimitWizard.Visible = false;
                btnGrpset.Visible = false;
                btnGrpMoveNext.Visible = false;
                btnGrpMovePrev.Visible = false;
                btnGrpSameSize.Visible = false;
                btnGrpSameWidth.Visible = false;
                btnGrpSameHeight.Visible = false;
                btnGrpAllClose.Visible = false;
                btnGrpSameSymbol.Visible = false;
                btnGrpSameLot.Visible = false;
                btnGrpSameAcnt.Visible = false;


            }
            else
            {
                // The old-menu layout runs the same per-button checks with all three flags false.
                // It skips the group buttons and btnStockQ, and it hides the add-ins button, the
                // shortcut button and the three menu items outright.
                Check72052Width(btnTouchWizard, "TouchWizard", false, false, false);
                Check72052Width(btnSettingWizard, "SettingWizard", false, false, false);
                Check72052Width(btnCloudWizard, "CloudWizard", false, false, false);
                Check72052Width(btnSynchronizeWizard, "SynchronizeWizard", false, false, false);
                Check72052Width(btnQuoteWizard, "QuoteWizard", false, false, false);
                Check72052Width(btnBeQuoteWizard, "BeQuoteWizard", false, false, false);
                Check72052Width(btnOrderLimitWizard, "OrderLimitWizard", false, false, false);
                Check72052Width(btnStopProfitWizard, "StopProfitWizard", false, false, false);
                Check72052Width(btnMarketWizard, "MarketWizard", false, false, false);
                Check72052Width(btnContinueMarketWizard, "ContinueMarketWizard", false, false, false);
                Check72052Width(btnCenterOrderWizard, "[true]", false, false, false);
                Check72052Width(btnCDWizard, "CDWizard", false, false, false);
                Check72052Width(btnTimerWizard, "TimerWizard", false, false, false);
                Check72052Width(btnOCOWizard, "OCO", false, false, false);
                Check72052Width(btnHotKeyWizard, "HotKey", false, false, false); //改用第三方程式設定
                Check72052Width(btnClearance, "ClearanceWizard", false, false, false);
                Check72052Width(btnMPriceStopLoss, "MPriceStopLossWizard", false, false, false);
                Check72052Width(btnTimeLimitWizard, "TimeLimitWizard", false, false, false);
                Check72052Width(btnOnlyClick, "OnlyClick", false, false, false);
                Check72052Width(btnSendManual, "SendManual", false, false, false);
                Check72052Width(btnLegalInfo, "LegalInfo", false, false, false);
                Check72052Width(btnLock, "[true]");
                btnAddins.Visible = false;
                btnShortcut.Visible = false;
                menuItem7401.Visible = false; //買賣報價單
                menuItem74051.Visible = false; //權照指數成份股
                menuItem74053.Visible = false; //大盤指數
            }

            // The flag is true only when the server value equals "Y" exactly; any other value,
            // including an empty one, leaves it false.
            is使用新版顏色 = ByServer.Get("lib", "72052使用新版顏色") == "Y";
            // These three controls are hidden on every load, whichever layout branch ran; panel2
            // is still positioned at the very end of Load.
            panel2.Visible = false;
            btnTopMost.Visible = false;
            flpFunBtm.Visible = false;

            // The main-form setting defaults to true when absent, so lblSymbol only moves to (0,
            // -1) when the setting is explicitly false.
            if (!Global.MainFrmSettig.GetSettingItem<bool>("商品快切", true))
            {
                lblSymbol.Location = new Point(0, -1); //隱藏商品快切板
            }

            // 260 is the fallback width, widened to totalButtonWidth + 12 when the buttons need
            // more; for example, 300 gives 312. The size copied from another window and the saved
            // Width setting further down can still replace it.
            this.Width = 260;
            if (totalButtonWidth > 260)
            {
                this.Width = totalButtonWidth + 12;
            }
            // LoadBHKeySetting runs after LoadFormSetting and reads its entries through
            // CheckSettingItemExist and GetSettingItem.
            CheckLockOrder("");
            LoadFormSetting();
            LoadBHKeySetting();
            SettingInit(false); //初始化:lot
            TitleBarButton_SettingChange();

            int maxWidth = 0;
            int maxHeight = 0;
            // The window name carries the identity used for saved settings and shortcut windows.
            // An empty name gets a fresh "BRIVATIX72052.<guid>".
            if (this.Name == "")
            {
                guid = Guid.NewGuid().ToString();
                this.Name = "BRIVATIX72052." + guid;
            }
            else
            {
                // A generated guid string contains no dots, so a plain "BRIVATIX72052.<guid>" name
                // splits into exactly two parts.
                string[] FormNameSplit = this.Name.Split('.');
                // A name with five or more dot-separated parts carries symbol, group, account and
                // sales ID in parts 1 to 4. These are written into settings before the name is
                // reduced below. For example, "BRIVATIX72052.S.G.A.X" stores S, G, A and X, and the
                // window then gets a new guid name.
                if (FormNameSplit.Length > 4)
                {
                    SetSettingItem("string", "Symbol", FormNameSplit[1], "false");
                    SetSettingItem("string", "Group", FormNameSplit[2], "false");
                    SetSettingItem("string", "Account", FormNameSplit[3], "false");
                    SetSettingItem("string", "SalesID", FormNameSplit[4], "false");
                }

                // Only the exact form "BRIVATIX72052.<guid>" keeps its guid. Any other name is replaced
                // with a new one, so settings saved under that other name are not picked up by
                // name again.
                if (FormNameSplit.Length == 2 && FormNameSplit[0] == "BRIVATIX72052")
                {
                    // The name is rebuilt unchanged, and guid is recovered from it. That guid is
                    // later passed to ShortcutFormSetting for every shortcut window opened below.
                    this.Name = "BRIVATIX72052." + FormNameSplit[1];
                    guid = FormNameSplit[1];
                }
                else
                {
                    guid = Guid.NewGuid().ToString();
                    this.Name = "BRIVATIX72052." + guid;
                }
            }

            //設定大小 現正開啟的有沒有小洋菇視窗 先抓自己開啟的72052
            maxWidth = 0;
            maxHeight = 0;
            // Copies the size of the first other 72052 window found among the main form's owned
            // forms. The break stops the search at the first qualifying window.
            foreach (Form frm in Global.frmMain.OwnedForms)
            {
                if (frm.GetType().Name == this.GetType().Name)
                {
                    // Windows whose order panel is in OnlyClickRun mode are skipped, so their size
                    // is never copied.
                    if (frm.GetType().Name == "BRIVATIX72052" && ((BRIVATIX72052)frm).miniTradePlus1.wizardSetting.OnlyClickRun == true)
                    {
                        continue;
                    }

                    maxWidth = frm.Width;
                    maxHeight = frm.Height;
                    break;
                }
            }
            //本來現正開啟的視窗，在一開啟時沒有值，除非有重開視窗，要從資料庫撿資料
            if (maxWidth == 0 || maxHeight == 0)
            {
                // When no open window supplied a size, the first row from the saved-forms table
                // whose FormName starts with "BRIVATIX72052" is used. WSize and HSize are unboxed
                // straight to int, so those columns must hold int values.
                DataRow[] dr;
                dr = Global.FLastFormShowDataTable.Select("FormName like 'BRIVATIX72052%'");
                if (dr.Length > 0)
                {
                    maxWidth = (int)dr[0]["WSize"];
                    maxHeight = (int)dr[0]["HSize"];
                }
            }

            // Both values must be positive for the copied size to apply, and it is floored at 300
            // by 500; for example, a copied 280×450 becomes 300×500.
            if (maxWidth > 0 && maxHeight > 0)
            {
                this.Width = Math.Max(300, maxWidth); //雲端單外掛只隱藏掛單，因此不用判斷
                this.Height = Math.Max(500, maxHeight);
            }

            // Saved settings override everything computed so far. Each default is the current
            // value, so a missing key keeps the size or position worked out above.
            this.Left = this.GetSettingItem<int>("Left", this.Left);
            this.Top = this.GetSettingItem<int>("Top", this.Top);
            this.Width = this.GetSettingItem<int>("Width", this.Width);
            this.Height = this.GetSettingItem<int>("Height", this.Height);
            this.groupID = this.GetSettingItem<string>("MPlusGroupID");

            // A position of (0, 0) is treated as unset, and the window is centred in the working
            // area of the screen holding frmMain. For example, with a 1920×1040 area at the origin
            // and a 300×500 window, Top = floor(540 × 0.5) = 270 and Left = floor(1620 × 0.5) =
            // 810.
            if (this.Top == 0 && this.Left == 0)
            {
                Rectangle rec = Screen.GetWorkingArea(Global.frmMain);
                this.Top = rec.Y + Convert.ToInt32(Math.Floor((rec.Height - this.Height) * 0.5));
                this.Left = rec.X + Convert.ToInt32(Math.Floor((rec.Width - this.Width) * 0.5));
            }

            // The combo is bound to a filtered copy of the shared combo table: only rows of Type
            // 'OpenClose', sorted by Value. The selection starts at "3", and GetOpenCloseSetting
            // runs after that, so it can replace the default.
            DataTable dt = Global.DtComboBox.DefaultView.ToTable();
            DvOpenClose = new DataView(dt, "[Type]='OpenClose'", "Value", DataViewRowState.CurrentRows);
            comOpenClose.DataSource = this.DvOpenClose;
            comOpenClose.ValueMember = "Value";
            comOpenClose.DisplayMember = "Display";
            comOpenClose.SelectedValue = "3";
            GetOpenCloseSetting();

            cbxInside.SelectedIndex = 0;

            // GroupNotSelectAll is called only when the first table of DsGroupKey has at least one
            // row.
            if (Global.DsGroupKey.Tables[0].Rows.Count > 0)
                UcGroupAccount.GroupNotSelectAll();

            // The form's txtQty field and the order panel's txtQty both refer to numberScroll1's
            // text box. These shared controls are handed over before the symbol restore and the
            // account refresh further down.
            txtQty = numberScroll1.txtQty;
            miniTradePlus1.UcGroupAccount = UcGroupAccount;
            miniTradePlus1.comOpenClose = comOpenClose;
            miniTradePlus1.cbxInside = cbxInside;
            numberScroll1.IsUseMaxLimit = true;
            numberScroll2.IsUseMaxLimit = true;
            miniTradePlus1.txtQty = numberScroll1.txtQty;
            miniTradePlus1.lblPosition = lblPosition;
            miniTradePlus1.panel1 = panel1;
            infoOIProfit1.UcGroupAccount = UcGroupAccount; //未平倉損益
            infoAvgPrice1.UcGroupAccount = UcGroupAccount;
            infoTotalProfit1.UcGroupAccount = UcGroupAccount;
            infoCloseProfit1.UcGroupAccount = UcGroupAccount; //總損               今日實現
            infoTotalProfitOneSymbol1.UcGroupAccount = UcGroupAccount; //平倉損益

            // Each of the two profit rows is either 18 pixels high or collapsed to 0, depending on
            // its main-form setting; both default to hidden.
            if (Global.MainFrmSettig.GetSettingItem<bool>("顯示總損", false))
                tableLayoutPanel1.RowStyles[0].Height = 18;
            else
                tableLayoutPanel1.RowStyles[0].Height = 0;
            if (Global.MainFrmSettig.GetSettingItem<bool>("顯示平倉損益", false))
                tableLayoutPanel1.RowStyles[1].Height = 18;
            else
                tableLayoutPanel1.RowStyles[1].Height = 0;

            // The column names and the external handler are set first. The handler is then invoked
            // once with null arguments, so the account-dependent display is refreshed at load
            // without any user selection.
            UcGroupAccount.AccountColumnName = "acno";
            UcGroupAccount.SalesIdColumnName = "sales_id";
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = new EventHandler(combo_Actno_SelectedIndexChanged);
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null); //重新顯示口數

            SetTopMost();
            // A saved symbol is rebuilt into a packet together with its saved group, account and
            // sales ID. If custom symbols are disabled globally and the packet is flagged as one,
            // the window logs, closes, and returns. That return skips every later step, including
            // shortcut windows and group linking.
            if (this.GetSettingItem<string>("Symbol") != "")
            {
                TMessagePacket setpacket = new TMessagePacket();
                setpacket.Symbol = this.GetSettingItem<string>("Symbol");
                setpacket.Group = this.GetSettingItem<string>("Group");
                setpacket.Account = this.GetSettingItem<string>("Account");
                setpacket.Sales = this.GetSettingItem<string>("SalesID");
                if (Global.is啟用客製化商品 == false && setpacket.Is客製化商品)
                {
                    Logger.TraceLog("[72052]開啟舊視窗 不支援客製化商品", setpacket.Symbol);
                    this.Close();
                    return;
                }
                SetSymbol(setpacket);
            }

            // A packet passed in through Tag is applied after the saved symbol, so it wins when
            // both exist.
            if (this.Tag != null)
            {
                TMessagePacket Message = (TMessagePacket)this.Tag;
                SetSymbol(Message);
            }


            //群組內容
            BRIVATIX72052_Resize(null, null);
            if (UcGroupAccount.hasGroup)
            {
                UcGroupAccount.Width = panel1.Width - UcGroupAccount.Left;
            }
            else
            {
                UcGroupAccount.Width = picSetSymbol.Right - 1;
            }

            // The default lot comes from a setting that defaults to 0 when absent.
            miniTradePlus1.DefaultLot = this.GetSettingItem<int>("預設口數(0為無)", 0);

            //開啟快捷鍵設定視窗
            if (this.GetSettingItem<string>("ShowBRIVATIX74012") != "")
            {
                // The saved value is "Top,Left,Height,Width", separated by commas. int.Parse
                // throws on any non-numeric part, and fewer than four parts causes an index error.
                string[] ShortcutWindLocation = this.GetSettingItem<string>("ShowBRIVATIX74012").Split(',');

                // A shortcut window is created only when shortcutForm has no entry under the enum
                // name or the stored form has no window handle. Show and TopLevel come first, then
                // ShortcutFormSetting with this window's guid, and the saved bounds are applied
                // last so they replace the position Show chose.
                if (!shortcutForm.ContainsKey(BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString()) || !shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString()].IsHandleCreated)
                {
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString()] = new BRIVATIX74012();
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString()].Show();
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString()].TopLevel = true;
                    ShortcutFormSetting(BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString(), this.guid);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString()].Top = int.Parse(ShortcutWindLocation[0]);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString()].Left = int.Parse(ShortcutWindLocation[1]);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString()].Height = int.Parse(ShortcutWindLocation[2]);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74012.ToString()].Width = int.Parse(ShortcutWindLocation[3]);
                }
            }
            //開啟大盤指數視窗
            if (this.GetSettingItem<string>("ShowBRIVATIX74051") != "")
            {
                string[] ShortcutWindLocation = this.GetSettingItem<string>("ShowBRIVATIX74051").Split(',');

                if (!shortcutForm.ContainsKey(BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()) || !shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()].IsHandleCreated)
                {
                    // The index window receives the symbol, MarketConnId and CommodityType from
                    // this.Packet, which reflects any SetSymbol call above. Its setup picture is
                    // hidden.
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()] = new BRIVATIX74051();
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()].Show();
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()].TopLevel = true;
                    ((BRIVATIX74051)(shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()])).SetSymbol(this.Packet.Symbol, this.Packet.MarketConnId,this.Packet.CommodityType);
                    ((BRIVATIX74051)(shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()])).pic_Setup.Visible = false;
                    ShortcutFormSetting(BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString(), this.guid);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()].Top = int.Parse(ShortcutWindLocation[0]);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()].Left = int.Parse(ShortcutWindLocation[1]);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()].Height = int.Parse(ShortcutWindLocation[2]);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74051.ToString()].Width = int.Parse(ShortcutWindLocation[3]);
                }
            }
            //開啟權照指數成份股
            if (this.GetSettingItem<string>("ShowBRIVATIX74053") != "")
            {
                string[] ShortcutWindLocation = this.GetSettingItem<string>("ShowBRIVATIX74053").Split(',');

                if (!shortcutForm.ContainsKey(BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()) || !shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()].IsHandleCreated)
                {
                    // The constituents window receives the whole packet, and SetNoSymbolChange is
                    // called on its commodity selector after the symbol is set.
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()] = new BRIVATIX74053();
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()].Show();
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()].TopLevel = true;
                    ((BRIVATIX74053)(shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()])).SetSymbol(this.Packet);
                    ((BRIVATIX74053)(shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()])).commoditySelect1.SetNoSymbolChange();
                    ShortcutFormSetting(BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString(), this.guid);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()].Top = int.Parse(ShortcutWindLocation[0]);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()].Left = int.Parse(ShortcutWindLocation[1]);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()].Height = int.Parse(ShortcutWindLocation[2]);
                    shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX74053.ToString()].Width = int.Parse(ShortcutWindLocation[3]);
                }
            }
            //群組
            if ((this.GetSettingItem<string>("MPlusGroupID") != ""))
            {
                groupID = this.GetSettingItem<string>("MPlusGroupID");
                int myGroupIndex = int.Parse(groupID.Substring(0,1));
                string frmName;

                // The position-0 window puts itself first in its LinkedList. It then scans the
                // owned forms for other windows with the same key and a nonzero position that are
                // not yet in the list.
                if (myGroupIndex == 0) //主視窗是靠左  //最左
                {
                    load_groupForm.AddFirst(this);
                    groupForm = new List<BRIVATIX72052>(load_groupForm);

                    foreach (Form frm in Global.frmMain.OwnedForms)
                    {
                        frmName = frm.GetType().Name;
                        if (frmName == "BRIVATIX72052")
                        {
                            BRIVATIX72052 childFrm = ((BRIVATIX72052)frm);
                            if (childFrm != this && childFrm.groupID.Length > 0 && groupID.Substring(1) == childFrm.groupID.Substring(1))
                            {
                                // Each found window is inserted before the first list entry with a
                                // higher position, which keeps the list in ascending order. For
                                // example, a list of [0, 3] with a child at 2 becomes [0, 2, 3]. A
                                // child with no higher entry ahead of it is appended at the end.
                                int childFrmIndex = int.Parse(childFrm.groupID.Substring(0, 1));
                                if (childFrmIndex != 0 && !load_groupForm.Contains(childFrm))
                                {
                                    foreach (BRIVATIX72052 loadGroupFrm in load_groupForm)
                                    {
                                        int loadFrmIndex = int.Parse(loadGroupFrm.groupID.Substring(0, 1));
                                        //load_groupForm為LinkedList，可以指定要放在集合中哪一個元素之前
                                        if (childFrmIndex < loadFrmIndex)
                                        {
                                            load_groupForm.AddBefore(load_groupForm.Find(loadGroupFrm), childFrm);
                                            // After every insertion, groupForm is rebuilt as a new
                                            // List copy of the linked list, and that same instance
                                            // is given to every other member. All members
                                            // therefore share one ordered list.
                                            groupForm = new List<BRIVATIX72052>(load_groupForm);

                                            foreach (BRIVATIX72052 f in groupForm)
                                            {
                                                if (f != this)
                                                {
                                                    f.groupForm = groupForm;
                                                }
                                            }

                                            break;
                                        }
                                    }
                                    if (!load_groupForm.Contains(childFrm))
                                    {
                                        load_groupForm.AddLast(childFrm); //加入目前最右邊，後面如果有剩下的，還是會調整左右順序
                                        groupForm = new List<BRIVATIX72052>(load_groupForm);

                                        foreach (BRIVATIX72052 f in groupForm)
                                        {
                                            if(f != this)
                                            {
                                                f.groupForm = groupForm;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A non-zero window does the reverse. It finds its group's position-0 window
                    // that does not yet hold it and inserts itself into that window's list using
                    // the same ordering rule. Either load order therefore ends with one ordered
                    // list.
                    foreach (Form frm in Global.frmMain.OwnedForms)
                    {
                        frmName = frm.GetType().Name;
                        if (frmName == "BRIVATIX72052")
                        {
                            BRIVATIX72052 mainFrm = ((BRIVATIX72052)frm);
                            if (mainFrm != this && mainFrm.groupID.Length > 0 && groupID.Substring(1) == mainFrm.groupID.Substring(1) && int.Parse(mainFrm.groupID.Substring(0, 1)) == 0 && !mainFrm.load_groupForm.Contains(this))
                            {
                                foreach (BRIVATIX72052 loadGroupFrm in mainFrm.load_groupForm)
                                {
                                    int loadFrmIndex = int.Parse(loadGroupFrm.groupID.Substring(0, 1));

                                    //load_groupForm為LinkedList，可以指定要放在集合中哪一個元素之前
                                    if (myGroupIndex < loadFrmIndex)
                                    {
                                        mainFrm.load_groupForm.AddBefore(mainFrm.load_groupForm.Find(loadGroupFrm), this);
                                        mainFrm.groupForm = new List<BRIVATIX72052>(mainFrm.load_groupForm);

                                        foreach (BRIVATIX72052 f in mainFrm.groupForm)
                                        {
                                            if (f != mainFrm)
                                            {
                                                f.groupForm = mainFrm.groupForm;
                                            }
                                        }
                                        break;
                                    }
                                }
                                if (!mainFrm.load_groupForm.Contains(this))
                                {
                                    mainFrm.load_groupForm.AddLast(this); //加入目前最右邊，後面如果有剩下的，還是會調整左右順序
                                    mainFrm.groupForm = new List<BRIVATIX72052>(mainFrm.load_groupForm);

                                    foreach (BRIVATIX72052 f in mainFrm.groupForm)
                                    {
                                        if (f != mainFrm)
                                        {
                                            f.groupForm = mainFrm.groupForm;
                                        }
                                    }
                                }
                                // The main window's group button is relabelled once this window
                                // has joined its group.
                                mainFrm.btnGrpset.Text = "群組";
                            }
                        }
                    }
                }
                // The windows are positioned only after membership is settled. This window's own
                // group button is relabelled only when its shared list has more than one member.
                GroupLocationControl();
                if (groupForm.Count > 1)
                    btnGrpset.Text = "群組";
            }

            // Right-aligns panel2 inside panel1.
            panel2.Left = panel1.Width - panel2.Width;//熱鍵按鈕位置

        }

        /// <summary>
        /// Reads entries numbered 0, 1, 2 and so on, and stops at the first index whose
        /// "_HotKeyText" key is missing, so a gap ends the list. Each field falls back to its own
        /// default: "B" for side, 'F' for CP and 0 for lot.
        /// </summary>
        public void LoadBHKeySetting()
        {
            try
            {
                //載入批次熱鍵設定值
                for (int i = 0; CheckSettingItemExist("BHK" + i + "_HotKeyText"); i++)
                {
                    BRIVATIX.UserControls.OrderBar.MiniTradePlus.BatchHotKeyInfo hotkeyInfo = new BRIVATIX.UserControls.OrderBar.MiniTradePlus.BatchHotKeyInfo();
                    hotkeyInfo.HotKeyText = this.GetSettingItem<string>("BHK" + i + "_HotKeyText", "");
                    hotkeyInfo.HotKey = this.GetSettingItem<string>("BHK" + i + "_HotKey", "");
                    hotkeyInfo.Lot = this.GetSettingItem<ushort>("BHK" + i + "_Lot", 0);
                    hotkeyInfo.BS = this.GetSettingItem<string>("BHK" + i + "_BS", "B");
                    hotkeyInfo.Symbol = this.GetSettingItem<string>("BHK" + i + "_Symbol", "");
                    hotkeyInfo.CP = this.GetSettingItem<char>("BHK" + i + "_CP", 'F');
                    hotkeyInfo.Exchange = this.GetSettingItem<string>("BHK" + i + "_Exchange", "");
                    hotkeyInfo.MaturityYearMonth = this.GetSettingItem<string>("BHK" + i + "_MaturityYearMonth", "");
                    hotkeyInfo.Commodity = this.GetSettingItem<string>("BHK" + i + "_Commodity", "");
                    hotkeyInfo.StrikePrice = this.GetSettingItem<string>("BHK" + i + "_StrikePrice", "");
                    hotkeyInfo.IsForeign = this.GetSettingItem<bool>("BHK" + i + "_IsForeign", false);
                    hotkeyInfo.Group = this.GetSettingItem<string>("BHK" + i + "_Group", ""); //群組 
                    hotkeyInfo.Account = this.GetSettingItem<string>("BHK" + i + "_Account", "");//帳號
                    hotkeyInfo.SalesID = this.GetSettingItem<string>("BHK" + i + "_SalesID", "");//業務員
                    hotkeyInfo.Broker = this.GetSettingItem<string>("BHK" + i + "_Broker", "");//營業員
                    // The tick list is split on commas. An empty setting gives a list holding one
                    // empty string, not an empty list.
                    hotkeyInfo.Tick = new List<string>(this.GetSettingItem<string>("BHK" + i + "_Tick", "").Split(','));//比價刻度
                    
                    // Whether an entry counts as already present depends on BatchHotKeyInfo's
                    // equality, since List.Contains uses it.
                    if(!BHotKeyList.Contains(hotkeyInfo))
                        BHotKeyList.Add(hotkeyInfo);
                }
            }
            catch (Exception ex)
            {
                // On an exception the error is logged with the window name, and entries added
                // before the failure stay in BHotKeyList.
                Logger.TraceLog("Error LoadBHKeySetting " + this.Name + " " + ex.ToString());
            }
        }

        /// <summary>
        /// Copies the current group, account, sales ID and broker from the account control into
        /// Packet first, so the saved values match what is selected now. A combo with no selection
        /// yields a null SelectedValue.
        /// </summary>
        public void SaveCustomerSetting()
        {
            //如果有設定的話，再開的時候面板要帶剛剛設的商品
            Packet.Group = (string)this.UcGroupAccount.combo_Group.SelectedValue;
            Packet.Account = (string)this.UcGroupAccount.combo_Actno.SelectedValue;
            Packet.Sales = this.UcGroupAccount.SalesID;
            Packet.Broker = this.UcGroupAccount.Broker;

            this.SetSettingItem("string", "Symbol", Packet.Symbol, "false");
            this.SetSettingItem("string", "Group", Packet.Group, "false");
            this.SetSettingItem("string", "Account", Packet.Account, "false");
            this.SetSettingItem("string", "SalesID", Packet.Sales, "false");
            this.SetSettingItem("string", "MPlusGroupID", groupID, "false");
            // Both quantities and the HideDetail flag are saved only when the first quantity box
            // is non-empty.
            if (numberScroll1.txtQty.Text != "")
            {
                this.SetSettingItem("Int", "MiniTradeQuantity1", numberScroll1.txtQty.Text, "false");
                this.SetSettingItem("Int", "MiniTradeQuantity2", numberScroll2.txtQty.Text, "false");
                this.SetSettingItem("Bool", "HideDetail", hideDetail.ToString(), "false");
            }

            //如果有設定的話，再開的時候面板要帶剛剛設的商品
            for (int i = 0; i < BHotKeyList.Count; i++)
            {
                // Writes each batch hotkey under "BHK<i>_" for indices 0 to Count − 1, the same
                // keys LoadBHKeySetting reads back.
                this.SetSettingItem("string", "BHK" + i + "_HotKeyText", BHotKeyList[i].HotKeyText, "false");
                this.SetSettingItem("string", "BHK" + i + "_HotKey", BHotKeyList[i].HotKey, "false");
                this.SetSettingItem("ushort", "BHK" + i + "_Lot", BHotKeyList[i].Lot.ToString(), "false");
                this.SetSettingItem("string", "BHK" + i + "_BS", BHotKeyList[i].BS, "false");
                this.SetSettingItem("string", "BHK" + i + "_Symbol", BHotKeyList[i].Symbol, "false");
                this.SetSettingItem("char", "BHK" + i + "_CP", BHotKeyList[i].CP.ToString(), "false");
                this.SetSettingItem("string", "BHK" + i + "_Exchange", BHotKeyList[i].Exchange, "false");
                this.SetSettingItem("string", "BHK" + i + "_MaturityYearMonth", BHotKeyList[i].MaturityYearMonth, "false");
                this.SetSettingItem("string", "BHK" + i + "_Commodity", BHotKeyList[i].Commodity, "false");
                this.SetSettingItem("string", "BHK" + i + "_StrikePrice", BHotKeyList[i].StrikePrice, "false");
                this.SetSettingItem("Bool", "BHK" + i + "_IsForeign", BHotKeyList[i].IsForeign.ToString(), "false");
                this.SetSettingItem("string", "BHK" + i + "_Group", BHotKeyList[i].Group, "false");
                this.SetSettingItem("string", "BHK" + i + "_Account", BHotKeyList[i].Account, "false");
                this.SetSettingItem("string", "BHK" + i + "_SalesID", BHotKeyList[i].SalesID, "false");
                this.SetSettingItem("string", "BHK" + i + "_Broker", BHotKeyList[i].Broker, "false");
                // The ticks are joined with commas, matching the Split in LoadBHKeySetting.
                this.SetSettingItem("string", "BHK" + i + "_Tick", string.Join(",", BHotKeyList[i].Tick.ToArray()), "false");
            }

            // The log line reads groupForm.Count, so groupForm must be non-null when settings are
            // saved.
            Logger.TraceLogFlush(string.Format("SaveCustomerSetting {0} {1} {2} {3} {4} {5}:{6} {7}", Packet.Group, Packet.Broker, Packet.Account, Packet.Sales, Packet.Symbol, this.groupID, this.groupForm.Count, this.Name));
        }

        /// <summary>
        /// 視窗resize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BRIVATIX72052_Resize(object sender, EventArgs e)
        {
            // The left edge of lblCPchange is the reference point for the widths below; the symbol
            // table panel ends 2 pixels before it.
            int location = lblCPchange.Left;

            tlpSymbol.Width = location - 2;

            // With the maximise setting on, the symbol label spans from lblSymLeft's left edge to
            // 2 pixels before picSetSymbol. Otherwise it starts at x = 56.
            if (Global.PersonalSetting.is使用72052全顯商品名稱最大化)
            {
                lblSymbol.Left = lblSymLeft.Left;
                lblSymbol.Width = picSetSymbol.Left - 2;
            }
            else
            {
                lblSymbol.Left = 56;
                if (this.lblSymbol.Location.X == 0)
                {
                    lblSymbol.Width = location;
                }
                else
                {
                    lblSymbol.Width = location - 56;
                }
            }

            // lblSymbol2's width follows the left edge of picSetSymbol2 plus 10 pixels.
            lblSymbol2.Width = picSetSymbol2.Left + 10;

            // The position label sits just right of whichever quantity scroller is visible: the
            // second one when shown, otherwise the first.
            if (numberScroll2.Visible)
                lblPosition.Left = numberScroll2.Right;
            else
                lblPosition.Left = numberScroll1.Right;

            // With a group present, the account control stretches to panel1's right edge. Without
            // a group, it ends 1 pixel before the right edge of picSetSymbol.
            if (UcGroupAccount.hasGroup)
            {
                UcGroupAccount.Width = panel1.Width - UcGroupAccount.Left;

            }
            else
            {
                UcGroupAccount.Width = picSetSymbol.Right - 1;
            }

        }
    }
}
