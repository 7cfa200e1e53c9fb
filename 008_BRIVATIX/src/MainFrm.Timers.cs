/*
 * Timer-driven upkeep for the main form. CheckTimer_Elapsed runs on a System.Timers thread, stops
 * its timer, works through jobs each gated by a due time kept in CheckNextTime under a string key,
 * then restarts the timer, so ticks do not pile up while the work runs. It marshals UI work
 * through Invoke or BeginInvoke. Its jobs force push-load completion when reports stop, redraw
 * open-interest rows for queued symbols, move Quote rows through AMPM states with quote
 * registration calls, and adjust BRIVATIX72052 windows around the midday break. They also trim
 * cancelled orders and fetch account margin, whose result arrives in
 * brivatixWs_SybaseQuery_Cps_custCompleted; the remaining members restart the program, auto-login,
 * parse proxy settings, mirror menus and open child forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.IO;
using Newtonsoft.Json;
using System.Timers;
using BRIVATIX.Initial;
using System.Diagnostics;
using System.Threading;
using BRIVATIX.BRIVATIXWebReference;

namespace BRIVATIX
{
    public partial class MainFrm : Form
    {
        /// <summary>
        /// Jobs run in a fixed order each tick: push-load check, queued row refresh, the 60-second
        /// quote/session block, one-shot notices, heartbeat log, title refresh, cancelled-order
        /// cleanup, per-window afternoon checks, then margin polling. A job reads CheckNextTime and
        /// writes its next due time, so this dictionary is the only schedule state; a job whose key
        /// was never added never runs.
        /// </summary>
        private void CheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stopping first keeps a long tick from overlapping the next one; the registration
                // loops below can sleep for seconds. Both exit paths, the normal end and the outer
                // catch, call Start again.
                CheckTimer.Stop();

                // The empty catch below swallows any error in these two jobs, so the scheduled
                // jobs after it still run on this tick.
                try
                {
                    //本機系統時間已經開啟 但下單回報卻一直沒接到 這時要主動改IsPushLoadComplete
                    if (!Global.IsPushLoadComplete)
                    {
                        DateTime now = DateTime.Now;
                        // xx最後收到回報時間 holds the time of the last report; the gap from now decides
                        // whether to stop waiting for more.
                        TimeSpan tsp = now.Subtract(xx最後收到回報時間);

                        // Example: last report at 10:00:00.000 and a tick at 10:00:01.200 gives
                        // 1200 ms, which passes the one-second limit and forces completion.
                        if (tsp.TotalMilliseconds > 1000D)
                        {
                            // Invoke blocks this timer thread until the UI thread has run
                            // PushLoadComplete and the sum updates, so the queue drain below
                            // starts only after they finish.
                            Invoke((MethodInvoker)(() =>
                            {
                                Global.isPushServerLoadComplete = true;
                                Logger.TraceLog("PushLoadComplete 一直在下單 沒辦法收到2次回報 no heart的狀況");
                                this.PushLoadComplete();

                                // Every row of the first DsOIReportSum table has its sum
                                // recomputed, keyed by the row's account and trader columns.
                                foreach (DataRow row in Global.DsOIReportSum.Tables[0].Rows)
                                {
                                    OIReport.UpdateSum(row["account"].ToString(), row["trader"].ToString(), false, true);
                                }
                            }));


                        }

                    }

                    if (Global.OIReportRefresh != null && Global.OIReportRefresh.Count > 0)
                    {
                        // The count is captured once, so symbols enqueued while this loop runs
                        // wait for the next tick; the Count check inside stops early if the queue
                        // is emptied by another caller meanwhile.
                        int count = Global.OIReportRefresh.Count;
                        // Used as a set to drop duplicates and empty symbols. Example: a queue of
                        // "A", "B", "A", "" yields keys A and B, so each symbol's rows are redrawn
                        // once.
                        Dictionary<string, int> d = new Dictionary<string, int>();
                        string symbol = "";
                        for (int i = 0; i < count; i++)
                        {
                            if (Global.OIReportRefresh.Count > 0)
                            {
                                symbol = Global.OIReportRefresh.Dequeue();
                                if (string.IsNullOrEmpty(symbol) == false && !d.ContainsKey(symbol))
                                {
                                    d.Add(symbol, 1);
                                }
                            }

                        }


                        foreach (KeyValuePair<string, int> kv in d)
                        {
                            // FindRows looks up the view's sort key and returns zero or more rows;
                            // a symbol with no rows does nothing.
                            DataRowView[] rowsOIReport = Global.dvOIReportSymbol.FindRows(kv.Key);

                            for (int rowNo = 0; rowNo < rowsOIReport.Length; rowNo++)
                            {
                                // Invoke is synchronous, so the lambda reads rowNo before the loop
                                // advances it; each row costs one round trip to the UI thread.
                                this.Invoke((MethodInvoker)(() =>
                                {
                                    OIReport.UpdateRow(rowsOIReport[rowNo].Row, false);

                                }));



                            }

                        }

                    }
                }
                catch
                {

                }

                // The first tick creates the schedule with its first run 60 seconds later and logs
                // that due time.
                if (CheckNextTime.ContainsKey("檢查商品是否收盤") == false)
                {
                    CheckNextTime.Add("檢查商品是否收盤", DateTime.Now.AddSeconds(60));
                    Logger.TraceLogFlush("檢查商品是否收盤時間 ", CheckNextTime["檢查商品是否收盤"].ToString());
                }
                if (DateTime.Now >= CheckNextTime["檢查商品是否收盤"])
                {
                    // The next due time steps 60 seconds from the old due time, not from now.
                    // After a stall the job catches up one step per tick: due 09:01:00 and a tick
                    // at 09:03:10 runs it and sets 09:02:00, which is already due on the next
                    // tick.
                    CheckNextTime["檢查商品是否收盤"] = CheckNextTime["檢查商品是否收盤"].AddSeconds(60);

                    if (Global.Ds.Tables.Contains("Quote"))
                    {
                        // Symbols are grouped by MarketConnId so that RegSym below sends one batch
                        // per connection instead of one call per symbol.
                        Dictionary<int, YesClntSym[]> dictYesClnt_上午收盤反註冊 = new Dictionary<int, YesClntSym[]>();
                        Dictionary<int, YesClntSym[]> dictYesClnt_下午盤前註冊 = new Dictionary<int, YesClntSym[]>();
                        foreach (DataRow dr in Global.Ds.Tables["Quote"].Rows)
                        {
                            TMessagePacket packet = new TMessagePacket();
                            // AMPM acts as a per-row state: 1 or 4 waits for the morning close, 3
                            // waits for afternoon trading, and 2 means afternoon registration is
                            // done. The (int) casts require the column to hold an int; any other
                            // value throws, and the outer catch then skips the rest of the tick.
                            if ((int)dr["AMPM"] == 1 || (int)dr["AMPM"] == 4)
                            {
                                packet.Symbol = dr["Symbol"].ToString();

                                // Only rows whose morning session has closed are processed; the
                                // others keep their state and are checked again after the next
                                // 60-second step.
                                if (packet.mm上午盤_是否收盤() == true)
                                {//如果沒有下午盤或是是小時收 那#rr就是最後一筆資料

                                    // Each row takes one of two quote paths. When BradeRiaQuote is
                                    // absent or its is使用國內報價 flag is off, it is queued for the
                                    // batched unregister below. Otherwise ReRegSymbol全日盤 is called
                                    // on it at once.
                                    if (Global.BradeRiaQuote == null || ((BradeRia)Global.BradeRiaQuote).is使用國內報價 == false)
                                    {
                                        #region 國外報價
                                        YesClntSym[] a0 = null;

                                        if (dictYesClnt_上午收盤反註冊.TryGetValue(packet.MarketConnId, out a0) == false)
                                        {
                                            a0 = new YesClntSym[0];
                                            dictYesClnt_上午收盤反註冊.Add(packet.MarketConnId, a0);
                                        }
                                        // Array.Resize allocates a new array and updates only the
                                        // local a0, so the next line stores the new array back
                                        // into the dictionary; without it the dictionary would
                                        // keep the old, shorter array.
                                        Array.Resize(ref a0, a0.Length + 1);
                                        a0[a0.Length - 1] = new YesClntSym(packet.CommodityType, packet.Symbol);
                                        dictYesClnt_上午收盤反註冊[packet.MarketConnId] = a0;
                                        Logger.TraceLog("上午收盤反註冊 ", packet.MarketConnId.ToString(), packet.CommodityType.ToString(), packet.Symbol);
                                        #endregion
                                    }
                                    else if (Global.BradeRiaQuote != null && ((BradeRia)Global.BradeRiaQuote).is使用國內報價)
                                    {
                                        ((BradeRia)Global.BradeRiaQuote).ReRegSymbol全日盤(packet.Symbol);
                                        Logger.TraceLog("上午收盤反註冊 ", packet.MarketConnId.ToString(), packet.CommodityType.ToString(), packet.Symbol);

                                    }

                                    // The row moves to 3 on either path, so it is not handled as a
                                    // morning close again and waits for the afternoon check.
                                    dr["AMPM"] = 3;
                                }
                            }
                            else if ((int)dr["AMPM"] == 3)
                            {
                                packet.Symbol = dr["Symbol"].ToString();

                                // A row in state 3 is registered only once its afternoon session
                                // counts as trading; until then it stays at 3 and is retried on
                                // each 60-second step.
                                if (packet.mm下午盤_是否在交易時間() == true)
                                {
                                    if (Global.BradeRiaQuote == null || ((BradeRia)Global.BradeRiaQuote).is使用國內報價 == false)
                                    {
                                        #region 國外報價
                                        YesClntSym[] a0 = null;

                                        if (dictYesClnt_下午盤前註冊.TryGetValue(packet.MarketConnId, out a0) == false)
                                        {
                                            a0 = new YesClntSym[0];
                                            dictYesClnt_下午盤前註冊.Add(packet.MarketConnId, a0);
                                        }
                                        Array.Resize(ref a0, a0.Length + 1);
                                        a0[a0.Length - 1] = new YesClntSym(packet.CommodityType, packet.Symbol);
                                        dictYesClnt_下午盤前註冊[packet.MarketConnId] = a0;
                                        Logger.TraceLog("下午盤前註冊 ", packet.MarketConnId.ToString(), packet.CommodityType.ToString(), packet.Symbol);
                                        #endregion

                                        // Only the batched path marks the row done here; the
                                        // registration itself is sent after all rows have been
                                        // scanned.
                                        dr["AMPM"] = 2;
                                    }
                                    else if (Global.BradeRiaQuote != null && ((BradeRia)Global.BradeRiaQuote).is使用國內報價)
                                    {
                                        // The domestic path waits 7 minutes after xx下午盤預掛時間.
                                        // Example: with that time at 13:45, a check at 13:51
                                        // leaves the row at 3 and a check at 13:53 registers it
                                        // and sets 2.
                                        if (DateTime.Now > packet.xx下午盤預掛時間.AddMinutes(7))//改成國內盤前7分鐘就送
                                        {


                                            ((BradeRia)Global.BradeRiaQuote).ReRegSymbol(packet.Symbol);
                                            Logger.TraceLog("下午盤前註冊 ", packet.MarketConnId.ToString(), packet.CommodityType.ToString(), packet.Symbol);

                                            dr["AMPM"] = 2;
                                        }

                                    }
                                    else
                                    {
                                        dr["AMPM"] = 2;
                                    }

                                }
                            }
                        }

                        // This pass runs after the state changes above, so a row just moved from 1
                        // to 3 is skipped here.
                        if (Global.BradeRiaQuote != null && ((BradeRia)Global.BradeRiaQuote).is使用國內報價)
                        {
                            foreach (DataRow dr in Global.Ds.Tables["Quote"].Rows)
                            {
                                TMessagePacket packet = new TMessagePacket();
                                // Rows still at 1 whose afternoon session is not trading get
                                // ReRegSymbolAM and move to 4. That keeps them out of this pass
                                // later, while 4 stays eligible for the morning-close check above.
                                if ((int)dr["AMPM"] == 1)
                                {

                                    packet.Symbol = dr["Symbol"].ToString();
                                    if (packet.mm下午盤_是否在交易時間() == false)
                                    {

                                        ((BradeRia)Global.BradeRiaQuote).ReRegSymbolAM(packet.Symbol);
                                        Logger.TraceLog("上午盤註冊 ", packet.MarketConnId.ToString(), packet.CommodityType.ToString(), packet.Symbol);
                                        dr["AMPM"] = 4;
                                    }
                                }


                            }

                        }


                        #region 國外報價上午收盤反註冊
                        // Each connection first gets an unregister batch and then a PackType_Este
                        // batch for the same symbols. An empty array is skipped, although arrays
                        // here always hold at least one symbol.
                        foreach (KeyValuePair<int, YesClntSym[]> dict in dictYesClnt_上午收盤反註冊)
                        {
                            int key = dict.Key;
                            YesClntSym[] items = dict.Value;

                            if (items.Length > 0)
                            {
                                Global.clsPushServer.RegSym(key, items, (int)PackType.PackType_UnReg, xx報價源.Yuanta);
                                // Each send is followed by two 500 ms sleeps around
                                // Application.DoEvents, so one batch holds this tick for about 1
                                // second and one connection for about 2. Example: morning and
                                // afternoon batches on three connections together hold it for
                                // about 12 seconds.
                                System.Threading.Thread.Sleep(500);
                                System.Windows.Forms.Application.DoEvents();
                                System.Threading.Thread.Sleep(500);
                                Global.clsPushServer.RegSym(key, items, (int)PackType.PackType_Este, xx報價源.Yuanta);
                                System.Threading.Thread.Sleep(500);
                                System.Windows.Forms.Application.DoEvents();
                                System.Threading.Thread.Sleep(500);
                            }
                        }
                        #endregion

                        #region 國外報價下午盤前註冊
                        foreach (KeyValuePair<int, YesClntSym[]> dict in dictYesClnt_下午盤前註冊)
                        {
                            int key = dict.Key;
                            YesClntSym[] items = dict.Value;

                            if (items.Length > 0)
                            {
                                // The afternoon batch registers with PackType_Reg and then
                                // PackType_Sesn, using the same pacing as the morning batch.
                                Global.clsPushServer.RegSym(key, items, (int)PackType.PackType_Reg, xx報價源.Yuanta);
                                System.Threading.Thread.Sleep(500);
                                System.Windows.Forms.Application.DoEvents();
                                System.Threading.Thread.Sleep(500);
                                Global.clsPushServer.RegSym(key, items, (int)PackType.PackType_Sesn, xx報價源.Yuanta);
                                System.Threading.Thread.Sleep(500);
                                System.Windows.Forms.Application.DoEvents();
                                System.Threading.Thread.Sleep(500);
                            }
                        }
                        #endregion
                    }
                    // This loop sits inside the 60-second gate, so each window is checked about
                    // once a minute. Windows are matched by type name, so renaming the
                    // BRIVATIX72052 class would make this case stop matching with no error.
                    foreach (var frms in Global.frmMain.OwnedForms)
                    {
                        switch (frms.GetType().Name)
                        {
                            case "BRIVATIX72052":
                                {
                                    BRIVATIX72052 frm72052 = (BRIVATIX72052)frms;
                                    // Is上午盤收盤清空過觸價單 makes the clear happen once. It is set only
                                    // when the touch prices are actually cleared, so the check
                                    // repeats each minute until the morning session is closed and
                                    // the afternoon one is not yet trading.
                                    if (frm72052.Packet.Is有下午盤 && frm72052.Packet.Is上午盤收盤清空過觸價單 == false)
                                    {
                                        frm72052.mm檢查上午盤是否收盤();

                                        if (frm72052.Packet.mm上午盤_是否收盤() == true && frm72052.Packet.Is上午盤收盤清空過觸價單 == false)
                                        {
                                            if (frm72052.Packet.mm下午盤_是否在交易時間() == false)
                                            {
                                                Logger.TraceLogFlush(frm72052.Packet.Symbol + " 上午盤收盤清空觸價單");
                                                frm72052.miniTradePlus1.ClearTouchPrice();
                                                frm72052.Packet.Is上午盤收盤清空過觸價單 = true;
                                            }
                                        }
                                    }
                                    if (frm72052.Packet.Is有下午盤 && frm72052.Packet.Is下午盤開盤前重畫標記 == false)
                                    {
                                        if (frm72052.Packet.mm下午盤_是否在交易時間() == true)
                                        {
                                            try
                                            {
                                                // BeginInvoke queues the redraw without waiting. The
                                                // flag is set inside the delegate, after SetSymbol,
                                                // so the redraw counts as done only once it has run
                                                // on the UI thread.
                                                Global.frmMain.BeginInvoke((MethodInvoker)(() =>
                                                {
                                                    Logger.TraceLogFlush(frm72052.Packet.Symbol + " 下午盤開盤重畫標記");
                                                    frm72052.SetSymbol(frm72052.Packet);
                                                    frm72052.Packet.Is下午盤開盤前重畫標記 = true;
                                                }));
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                    }


                                    if (frm72052.Packet.Is有下午盤)
                                    {
                                        // There is no done-flag here, so the reset repeats every
                                        // minute while the morning session is closed and the
                                        // afternoon one is not trading.
                                        if (frm72052.miniTradePlus1.wizardSetting.IsRunMPriceStopLoss == true)
                                        {
                                            if (frm72052.Packet.mm上午盤_是否收盤() == true && frm72052.Packet.mm下午盤_是否在交易時間() == false)
                                            {
                                                Logger.TraceLogFlush(frm72052.Packet.Symbol + " 上午盤收盤 重置中價停損價格");
                                                frm72052.miniTradePlus1.wizardSetting.MPriceStopLossRun = false;
                                                // The daily high is set to Double.MinValue and the
                                                // low to Double.MaxValue, sentinels that any real
                                                // price lies above and below.
                                                frm72052.miniTradePlus1.wizardSetting.MPSL_當日最高價 = Double.MinValue;
                                                frm72052.miniTradePlus1.wizardSetting.MPSL_當日最低價 = Double.MaxValue;
                                            }
                                        }
                                    }
                                    break;
                                }
                        }
                    }
                }

                // A one-shot notice: removing the key before showing the box means it appears
                // once, even though the box stays open.
                if (CheckNextTime.ContainsKey("七點半通知重啟") && DateTime.Now >= CheckNextTime["七點半通知重啟"])
                {
                    CheckNextTime.Remove("七點半通知重啟");
                    lib.ShowErrorBoxNoClose("配合每日07:30國內盤前部位轉檔排程\n>>點我立即重啟<<\n請重啟YMF系統 以取得國內正確留倉部位");
                }

                // A one-shot job: the log is sent only if the order-sign checker exists and
                // reports that an order was sent; the key is removed either way.
                if (CheckNextTime.ContainsKey("清盤前自動寫入log") && DateTime.Now >= CheckNextTime["清盤前自動寫入log"])
                {
                    CheckNextTime.Remove("清盤前自動寫入log");
                    if (Global.clsOrderSignVerify != null && Global.clsOrderSignVerify.HasSendOrder == true)
                    {
                        BRIVATIX7804 y7804 = new BRIVATIX7804();
                        y7804.SendLog();
                    }
                }

                if (!CheckNextTime.ContainsKey("清盤時是否被休眠"))
                {
                    CheckNextTime.Add("清盤時是否被休眠", DateTime.Now);
                }
                // The first tick logs at once because the due time starts at now. The next due
                // time is counted from now, not from the old due time, so a long pause produces a
                // single log line with the stale due time instead of a catch-up run.
                if (DateTime.Now >= CheckNextTime["清盤時是否被休眠"])
                {
                    Logger.TraceLog("清盤時是否被休眠", CheckNextTime["清盤時是否被休眠"].ToString());

                    CheckNextTime["清盤時是否被休眠"] = DateTime.Now.AddSeconds(600);
                }

                try
                {
                    if (this.IsDisposed == false)
                    {
                        if (menuItem7229.Visible == true)
                        {
                            // The title refresh runs only while menuItem7229 is visible and its
                            // key exists, and steps 30 seconds from its old due time, catching up
                            // after a stall like the quote check.
                            if (CheckNextTime.ContainsKey("造市顯示成委") && DateTime.Now >= CheckNextTime["造市顯示成委"])
                            {
                                try
                                {
                                    Global.frmMain.BeginInvoke((MethodInvoker)(() =>
                                    {
                                        int intOrder = Global.OrderTable.Rows.Count;
                                        int intTrade = Global.TradeTable.Rows.Count;

                                        // The counts are read on the UI thread inside the
                                        // delegate, so they reflect the tables when the title is
                                        // set, not when the tick ran.
                                        Global.frmMain.Text = "BRIVATIX - " + Global.Trader.Name + " 登入 - 國內委託有效日：" + Global.xx本日交易日期StringF1 + "  (委託：" + intOrder + " 成交：" + intTrade + ")";
                                    }));

                                    CheckNextTime["造市顯示成委"] = CheckNextTime["造市顯示成委"].AddSeconds(30);
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }

                #region 每五分鐘自動清空OrderTable的刪單(自動下單造市用的)
                if (Global.is自動清空刪單)
                {
                    // The first tick with is自動清空刪單 on schedules the first cleanup 300 seconds
                    // ahead and logs the time.
                    if (!CheckNextTime.ContainsKey("自動清空刪單"))
                    {
                        CheckNextTime.Add("自動清空刪單", DateTime.Now.AddSeconds(300));
                        Logger.TraceLogFlush("建立自動清空OrderTable中的刪單排程", CheckNextTime["自動清空刪單"].ToString());

                    }



                    if (CheckNextTime.ContainsKey("自動清空刪單") && DateTime.Now >= CheckNextTime["自動清空刪單"])
                    {
                        // This catch only sees failures to queue the delegate; exceptions thrown
                        // inside it are raised on the UI thread.
                        try
                        {
                            Global.frmMain.BeginInvoke((MethodInvoker)(() =>
                            {
                                // Only cancelled orders older than 3 minutes are removed. Example:
                                // at 14:10:00 the cutoff literal is 14:07:00 today, so a row with
                                // status '刪單' and an order_date of 14:08:30 stays until a later
                                // run.
                                DataRow[] row1 = Global.OrderTable.Select("status='刪單' and order_date<#" + DateTime.Now.AddMinutes(-3).ToString("yyyy-MM-dd HH:mm:ss") + "#");
                                if (row1.Length > 0)
                                {
                                    foreach (DataRow dr in row1)
                                    {
                                        dr.Delete();
                                    }

                                    // Delete marks a row as Deleted, and AcceptChanges then
                                    // removes it from the table; without that step the rows would
                                    // stay in the table in the Deleted state.
                                    Global.OrderTable.AcceptChanges();
                                }
                                // The summary table gets the same filter and the same removal when
                                // DsOrderSum exists and has a table.
                                if (Global.DsOrderSum != null && Global.DsOrderSum.Tables.Count > 0)
                                {
                                    DataRow[] row2 = Global.DsOrderSum.Tables[0].Select("status='刪單' and order_date<#" + DateTime.Now.AddMinutes(-3).ToString("yyyy-MM-dd HH:mm:ss") + "#");
                                    if (row2.Length > 0)
                                    {
                                        foreach (DataRow dr in row2)
                                        {
                                            dr.Delete();
                                        }
                                        Global.DsOrderSum.Tables[0].AcceptChanges();
                                    }
                                }



                                // The next run is scheduled 300 seconds from when the delegate
                                // runs, and the log line records how many OrderTable rows were
                                // removed.
                                CheckNextTime["自動清空刪單"] = DateTime.Now.AddSeconds(300);
                                Logger.TraceLogFlush("自動清空OrderTable中的刪單", row1.Length.ToString());

                            }));
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLogFlush("自動清空OrderTable中的刪單 例外:" + ex.Message + "(" + ex.StackTrace + ")");

                        }
                    }

                }
                #endregion

                #region 下午盤檢查
                // Unlike the block at 257, this loop runs on every tick, so its 5-second-wide
                // windows can be caught. Each window is prompted at xx下午盤預掛時間 plus 8 min 25 s and
                // redrawn at plus 8 min 30 s.
                foreach (var frms in Global.frmMain.OwnedForms)
                {
                    switch (frms.GetType().Name)
                    {
                        case "BRIVATIX72052":
                            {
                                BRIVATIX72052 frm72052 = (BRIVATIX72052)frms;
                                if (frm72052.Packet.Is有下午盤 && frm72052.need重畫漲跌幅 == true)
                                {
                                    // Example: with a time of 13:45:00, the redraw happens on the
                                    // first tick after 13:53:30. Clearing need重畫漲跌幅 stops it from
                                    // repeating and also blocks the prompt if no tick fell between
                                    // 13:53:25 and 13:53:30.
                                    if (DateTime.Now > frm72052.Packet.xx下午盤預掛時間.AddMinutes(8).AddSeconds(30))
                                    {
                                        // The window redraws synchronously on its own thread
                                        // before the flag is cleared and the top and bottom prices
                                        // are logged.
                                        frm72052.Invoke((MethodInvoker)(() =>
                                        {
                                            frm72052.SetSymbol(frm72052.Packet);
                                        }));
                                        frm72052.need重畫漲跌幅 = false;

                                        Console.WriteLine(frm72052.Packet.Symbol + string.Format(" 重畫漲跌幅完畢 T:{0} / B:{1}", frm72052.miniTradePlus1.TopmostPrice, frm72052.miniTradePlus1.ButtommostPrice));
                                        Logger.TraceLog(frm72052.Packet.Symbol + string.Format(" 重畫漲跌幅完畢 T:{0} / B:{1}", frm72052.miniTradePlus1.TopmostPrice, frm72052.miniTradePlus1.ButtommostPrice));
                                        // After the redraw, BrivatixMsg is hidden on the main
                                        // form's thread.
                                        Global.frmMain.Invoke((MethodInvoker)(() =>
                                        {
                                            Global.BrivatixMsg.Hide();
                                        }));
                                    }
                                }

                                // The prompt needs both flags; it is skipped once the redraw has
                                // happened, because the redraw clears need重畫漲跌幅.
                                if (frm72052.Packet.Is有下午盤 && frm72052.need重畫漲跌幅 == true &&  frm72052.need提示重畫漲跌幅 == true)
                                {

                                    if (DateTime.Now > frm72052.Packet.xx下午盤預掛時間.AddMinutes(8).AddSeconds(25))
                                    {
                                        
                                        frm72052.need提示重畫漲跌幅 = false;

                                        lib.ShowErrorBox("5秒後重畫漲跌幅");
                                        Console.WriteLine("5秒後重畫漲跌幅");
                                        Logger.TraceLog(frm72052.Packet.Symbol +" 5秒後重畫漲跌幅");

                                        // Because the time check uses the outer window's time,
                                        // which has already passed, every other window still
                                        // waiting gets its prompt flag cleared, so one message
                                        // covers them all.
                                        foreach (var frms2 in Global.frmMain.OwnedForms)
                                        {
                                            switch (frms2.GetType().Name)
                                            {
                                                case "BRIVATIX72052":
                                                    {
                                                        BRIVATIX72052 frm72052_2 = (BRIVATIX72052)frms2;
                                                        if (frm72052_2.Packet.Is有下午盤 && frm72052_2.need重畫漲跌幅 == true && frm72052_2.need提示重畫漲跌幅 == true)
                                                        {
                                                            if (DateTime.Now > frm72052.Packet.xx下午盤預掛時間.AddMinutes(8).AddSeconds(25))
                                                            {
                                                                frm72052_2.need提示重畫漲跌幅 = false;
                                                            }
                                                        }
                                                    }break;
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                    }


                }
                #endregion


                #region 即時更新使用者目前保證金和權益總值
                // Margin polling runs every 600 seconds, only when CCMIsClientChkMargin is on and
                // the key already exists. If the call throws, the due time is not advanced, so it
                // retries on every tick until it succeeds.
                if (Global.CCMIsClientChkMargin && CheckNextTime.ContainsKey("CCMGetCurMargin"))
                {
                    if (DateTime.Now >= CheckNextTime["CCMGetCurMargin"])
                    {
                        try
                        {
                            CCMGetCurMargin_Elapsed();
                            CheckNextTime["CCMGetCurMargin"] = CheckNextTime["CCMGetCurMargin"].AddSeconds(600);
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog(ex.Message);
                        }
                    }
                }
                #endregion

                // This restart is reached only when no exception escaped; the catch below restarts
                // the timer too.
                CheckTimer.Start();

            }
            catch (Exception ex)
            {
                Logger.TraceLog(ex.Message);
                // An exception here skips every job after the failing one for this tick, but the
                // timer still resumes.
                CheckTimer.Start();
            }
        }

        /// <summary>
        /// The counter is reset even when the form has no handle yet, so the label shows only what
        /// was added since the previous reset.
        /// </summary>
        private void timerRecDataRate_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.IsHandleCreated)
            {
                this.Invoke((MethodInvoker)(RefreshRate));
            }
            cntRecData = 0;
        }

        /// <summary>
        /// Only accounts whose IsClientChkMargin is 'N' are polled; with none, no query is sent.
        /// is切換凌群後台 picks between two query paths.
        /// </summary>
        private void CCMGetCurMargin_Elapsed()
        {
            DataRow[] rows = Global.DsAccount.Tables["Account"].Select("IsClientChkMargin = 'N'");

            if (rows.Length > 0)
            {
                if (Global.is切換凌群後台 == false)
                {
                    string[] accounts = new string[rows.Length];
                    int i = 0;
                    foreach (DataRow dr in rows)
                    {
                        // Each account becomes "branch|account|sales_id"; for example, branch A1,
                        // account 123 and sales ID 9 give "A1|123|9".
                        accounts[i++] = dr["branch"] + "|" + dr["account"] + "|" + dr["sales_id"];
                    }
                    BRIVATIXWebService brivatixWs = Global.wsRouting.SybaseQuery_Cps_cust("sybase_brivatix", accounts);
                    // Removing the handler before adding it keeps exactly one subscription on this
                    // service object, even across repeated polls.
                    brivatixWs.SybaseQuery_Cps_custCompleted -= brivatixWs_SybaseQuery_Cps_custCompleted;
                    brivatixWs.SybaseQuery_Cps_custCompleted += brivatixWs_SybaseQuery_Cps_custCompleted;
                }
                else
                {
                    Dictionary<string, AccountDetail> dtAccount = new Dictionary<string, AccountDetail>();
                    foreach (DataRow dr in rows)
                    {
                        AccountDetail aCount = new AccountDetail();
                        aCount.brach = dr["branch"].ToString();
                        aCount.branch_full = dr["branch_full"].ToString();
                        aCount.account = dr["account"].ToString();
                        aCount.subAccount = dr["sales_id"].ToString();
                        // The key is account followed by sales_id; when two rows give the same
                        // key, only the first is kept.
                        if (!dtAccount.ContainsKey(aCount.account + aCount.subAccount))
                        {
                            dtAccount.Add(aCount.account + aCount.subAccount, aCount);
                        }
                    }

                    mm查凌群後台_客戶財務查詢(dtAccount);
                }
            }
        }
        /// <summary>
        /// Errors from the query are shown in a message box instead of being passed to the caller.
        /// </summary>
        public void mm查凌群後台_客戶財務查詢(Dictionary<string, AccountDetail> htAaccount)
        {
            try
            {
                Global.edsQuery.mm查凌群後台_客戶財務查詢(htAaccount);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }




        /// <summary>
        /// The timer is stopped and disabled first so no tick runs during shutdown. sec 0 launches
        /// the update executable; any other value launches the auto-run executable only if it
        /// exists, and otherwise the timer simply stays stopped.
        /// </summary>
        public void AutoRestart(double sec)
        {
            CheckTimer.Stop();
            CheckTimer.Enabled = false;

            if (sec == 0)
            {
                Process temp = new Process();
                temp.StartInfo.FileName = "BRIVATIX_Update.exe";
                // The trader ID and password are passed as two space-separated arguments, so the
                // launched program receives them in that order.
                temp.StartInfo.Arguments = Global.Trader.Id + " " + Global.Trader.Pwd;
                temp.Start();

                this.Invoke((MethodInvoker)(() =>
                {
                    Close();
                }));
            }
            else
            {
                if (System.IO.File.Exists("BRIVATIX_AutoRun.exe"))
                {
                    Process temp = new Process();
                    temp.StartInfo.FileName = "BRIVATIX_AutoRun.exe";
                    // Arguments: ID, password, tt後台清盤結束時間 as HH:mm, then sec. Example: 05:00 and
                    // sec 30 end the string with "05:00 30".
                    temp.StartInfo.Arguments = Global.Trader.Id + " " + Global.Trader.Pwd
                                            + " " + Global.tt後台清盤結束時間.ToString("HH:mm") + " " + sec.ToString();  //AutoRun資料夾下的執行檔帶帳號密碼

                    temp.Start();

                    this.Invoke((MethodInvoker)(() =>
                    {
                        Close();
                    }));

                    // After closing the form this waits 30 seconds on the calling thread and then
                    // kills the process, so it ends even if Close did not.
                    System.Threading.Thread.Sleep(30 * 1000);
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
        }

        private void mm調整常用功能寬度()
        {
            // The panel width minus 10 is split across the seven buttons with integer division; a
            // 710-pixel panel gives 100 pixels each, and any remainder is left unused.
            int yy = (flowLayoutPanel1.Width - 10) / 7;

            btnQ1M.Width = yy;
            btnQ2MP.Width = yy;
            btnQ3O.Width = yy;
            btnQ4T.Width = yy;
            btnQ5L.Width = yy;
            btnQ7E.Width = yy;
            btnQ8C.Width = yy;
        }

        private void autoLogin_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is stopped and disposed first, so the auto-login fires only once.
            autoLogin.Stop();
            autoLogin.Close();
            autoLogin.Dispose();

            // Both uid and pwd must be non-empty; otherwise the login form is left for the user.
            if (uid != "" && pwd != "")
            {
                if (loginFrm is LoginFrmAD)
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        ((LoginFrmAD)loginFrm).txtTraderId.Text = uid;
                        ((LoginFrmAD)loginFrm).txtPassword.Text = pwd;
                        ((LoginFrmAD)loginFrm).btn_Login_Click(null, null);
                    }));
                }
                else
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        ((LoginFrm)loginFrm).txtTraderId.Text = uid;
                        // LoginFrm signs in with the ID kept in Tag (Text may show it masked).
                        ((LoginFrm)loginFrm).txtTraderId.Tag = uid;
                        ((LoginFrm)loginFrm).txtPassword.Text = pwd;
                        ((LoginFrm)loginFrm).btn_Login_Click(null, null);
                    }));
                }
            }
        }
        /// <summary>
        /// The setting has the form "head;ip;port". Exactly three parts overwrite all three ref
        /// values, for example "http;host;8080" gives port 8080. A null string or any other part
        /// count leaves the caller's values unchanged.
        /// </summary>
        private void LoadProxySetting(string proxySetting, ref string useHttpHead, ref string proxyIP, ref int proxyPort)
        {
            if (proxySetting == null) return;
            string[] proxys = proxySetting.Split(';');
            if (proxys.Length == 3)
            {
                useHttpHead = proxys[0];
                proxyIP = proxys[1];
                proxyPort = lib.ConvertSafe<int>(proxys[2]);
            }
        }


        /// <summary>
        /// The handler detaches itself first, so each poll is handled once. On error it returns
        /// silently and the previous dts is kept.
        /// </summary>
        private void brivatixWs_SybaseQuery_Cps_custCompleted(object sender, BRIVATIX.BRIVATIXWebReference.SybaseQuery_Cps_custCompletedEventArgs e)
        {
            (sender as BRIVATIXWebService).SybaseQuery_Cps_custCompleted -= brivatixWs_SybaseQuery_Cps_custCompleted;
            if (e.Error != null) return;

 
            dts = e.Result;
            
            
            try
            {

                // Only account_name is checked; if it is missing, all seven display columns are
                // added together, so a result set holds all of them or none.
                if (dts.Tables[0].Columns.IndexOf("account_name") < 0)
                {
                    dts.Tables[0].Columns.Add("account_name", typeof(string));
                    dts.Tables[0].Columns.Add("Deposit", typeof(int));
                    dts.Tables[0].Columns.Add("Contract", typeof(int));
                    dts.Tables[0].Columns.Add("TodayProfit", typeof(Double));
                    dts.Tables[0].Columns.Add("TodayProfit%", typeof(Double));
                    dts.Tables[0].Columns.Add("TotalProfit", typeof(Double));
                    dts.Tables[0].Columns.Add("TotalProfit%", typeof(Double));
                    
                }
                
                
                
                // DataSetSum builds the summary dataset on first use, so the Rows.Find lookups
                // below always have a table.
                if (Global.DsOIReportSum == null)
                {
                    DataSetSum.CreateDataSetOIReportSum();
                }

                DataRow drSum = null;
                DataRow drAccount = null;
                double doubleEquity = 0;
                foreach (DataRow dr in dts.Tables[0].Rows)
                {
                    // Rows.Find needs a two-column primary key on the account table; a match
                    // supplies the display name.
                    drAccount = Global.DsAccount.Tables[0].Rows.Find(new object[] { dr["rtn_account"], dr["rtn_da_ae"] });

                    if (drAccount != null)
                    {
                        // The name is everything before the last '-': "Name-123" gives "Name". A
                        // display with no '-' makes Substring throw, and the catch below then ends
                        // the whole update.
                        dr["account_name"] = drAccount["Display"].ToString().Substring(0, drAccount["Display"].ToString().LastIndexOf("-"));
                    }
                    if (dr["rtn_currency"].ToString() == "TWD")
                    {
                        drSum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { dr["rtn_account"], dr["rtn_da_ae"] });

                        if (drSum != null)
                        {
                            // A non-zero other_comm_exp is subtracted from the commission, and the
                            // line below adds it back into TodayProfit.
                            if (Convert.ToInt32(drSum["other_comm_exp"]) != 0)
                            {
                                dr["commission"] = Convert.ToInt32(dr["commission"]) - Convert.ToInt32(drSum["other_comm_exp"]);
                            }

                            // Example: equity 1,000,000 plus other_comm_exp 200, minus withdrawal
                            // 50,000 and prev_account_value 900,000, gives 50,200.
                            dr["TodayProfit"] = Convert.ToDouble(dr["equit_float_premium"]) + Convert.ToInt32(drSum["other_comm_exp"])
                                                - Convert.ToDouble(dr["withdrawal"]) - Convert.ToDouble(drSum["prev_account_value"]);

                            doubleEquity += Convert.ToDouble(dr["equit_float_premium"]);

                            // Percentages are computed only when Contract is positive, which also
                            // avoids dividing by zero. Example: 50,200 × 100 / 500,000 gives
                            // 10.04.
                            if ((int)drSum["Contract"] > 0)
                            {
                                dr["Deposit"] = (int)drSum["Deposit"];
                                dr["Contract"] = (int)drSum["Contract"];
                                dr["TodayProfit%"] = Convert.ToDouble(dr["TodayProfit"]) * 100 / (int)drSum["Contract"];
                                // TotalProfit is equity plus Deposit minus Contract; its
                                // percentage uses the same Contract divisor.
                                dr["TotalProfit"] = Convert.ToDouble(dr["equit_float_premium"]) + (int)drSum["Deposit"] - (int)drSum["Contract"];
                                dr["TotalProfit%"] = Convert.ToDouble(dr["TotalProfit"]) * 100 / (int)drSum["Contract"];
                            }


                            drSum["money_flow"] = dr["withdrawal"];

                            // The summary row takes the withdrawal as money_flow and is then
                            // recomputed through OIReport.UpdateSum.
                            OIReport.UpdateSum(drSum["account"].ToString(), drSum["trader"].ToString(), false, false);
                        }
                    }
                    else
                    {
                        // A non-TWD row has no summary row, so its profit subtracts the row's own
                        // rtn_cash_forward instead of prev_account_value.
                        dr["TodayProfit"] = Convert.ToDouble(dr["equit_float_premium"]) - Convert.ToDouble(dr["withdrawal"]) - Convert.ToDouble(dr["rtn_cash_forward"]);

                        double ExchangeRateCurrency = 1;

                        // TryGetValue sets the rate to 0 when the currency is missing, overwriting
                        // the default of 1, so that row adds nothing to the total.
                        Global.ExchangeRate.TryGetValue(dr["rtn_currency"].ToString(), out ExchangeRateCurrency);
                        doubleEquity += lib.ConvertSafe<double>(dr["equit_float_premium"]) * ExchangeRateCurrency;
                    }

                    
                }
                

                // Rows are sorted by equity descending, so the first TWD row holds the largest
                // value; Convert.ToInt32 rounds it before it is passed on.
                DataRow[] rows = dts.Tables[0].Select("rtn_currency = 'TWD'", "equit_float_premium DESC");


                if(rows.Length>0)
                    DataSetSum.UpdateQtyCheck(Convert.ToInt32(rows[0]["equit_float_premium"]));
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Hidden items are skipped. Each copy is inserted at the top, so items copied in the order
        /// A then B show B above A.
        /// </summary>
        private void CopyMenuItemSet(MenuItem mi)
        {
            if (mi.Visible == false) return;

            ToolStripMenuItem ts = new ToolStripMenuItem();
            ts.Text = mi.Text;
            ts.Tag = mi;
            ts.Click += new EventHandler(ts_Click);
            cmsSystemBarMenu.Items.Insert(0, ts);
        }

        private void ts_Click(object sender, EventArgs e)
        {
            // The copy's Tag holds the original MenuItem, so clicking the copy runs the original's
            // click handler.
            MenuItem mi = (MenuItem)(((ToolStripMenuItem)sender).Tag);
            mi.PerformClick();

        }

        /// <summary>
        /// Only one instance is kept. A null or disposed form is recreated, while an open one just
        /// gets focus; this menu path also passes the CheckOpenedFormsCount gate first.
        /// </summary>
        private void menuItem7301_Click(object sender, EventArgs e)
        {
            if (CheckOpenedFormsCount() == false) return;

            if (Frm7301 == null || Frm7301.IsDisposed)
            {
                Frm7301 = new BRIVATIX7301();
                Frm7301.SetFormsTab(FFormsTab);
                Frm7301.Show();
                Frm7301.TopLevel = true;
                // Setting Owner adds the form to this form's OwnedForms, the collection the timer
                // loops above walk through.
                Frm7301.Owner = this;
            }
            else
            {
                Frm7301.Focus();
            }
        }

        private void menuItem7301_1_Click(object sender, EventArgs e)
        {
            // This form follows the same single-instance pattern but opens without the
            // CheckOpenedFormsCount gate.
            if (Frm7301MONEY == null || Frm7301MONEY.IsDisposed)
            {
                Frm7301MONEY = new BRIVATIX7301MONEY();
                Frm7301MONEY.SetFormsTab(FFormsTab);
                Frm7301MONEY.Show();
                Frm7301MONEY.TopLevel = true;
                Frm7301MONEY.Owner = this;
            }
            else
            {
                Frm7301MONEY.Focus();
            }
        }

        private void RefreshRate()
        {
            // This runs on the UI thread through the Invoke in timerRecDataRate_Tick, just before
            // the counter is reset.
            frmMainLable1.Text = cntRecData.ToString();
        }

    }
}
