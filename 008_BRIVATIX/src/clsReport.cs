/*
 * Receives push callbacks from ClntLib for one connection id and turns order (301) and trade (302)
 * batches into UI notifications. ShowOrd and ShowTrd walk each batch, filter it by order-id prefix
 * for one account value, and drop repeats using composite keys in htOrder. Changes and trades
 * whose original order has not been seen are parked in htNotFindOrigOrder and replayed later.
 * Records go to CallBackFunc either through a synchronous Invoke on FormUI or through
 * Global.PushReportQ, which ProcessReportQ drains. Callback also tracks connection state, counts
 * heartbeat timeouts and schedules reconnects; ThrdFunc runs the client loop that drives it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using static BRIVATIX.PushServer;
using BRIVATIX;
using System.Runtime.InteropServices;
using System.Text;

namespace BRIVATIX
{
	internal class clsReport
	{
		private const string Func = "Report";

		/// <summary>
		/// cbType values handled in Callback; any other value is ignored.
		/// </summary>
		private const int CbTypeRun = 1;
		private const int CbTypeQRegistOk = 3;
		private const int CbTypeConnected = 13;
		private const int CbTypeFailBroken = 15;
		private const int CbTypeHeartbeatTimeout = 16;
		private const int CbTypeData = 20;

		internal int ConnId;

		internal int IsRun = 0;
		internal int IsToStop = 0;
		

		/// <summary>
		/// Becomes 1 on the first CbTypeConnected after ThrdFunc. Later connects then fire
		/// ReRegFunc instead of the command-done callback.
		/// </summary>
		private int IsConned = 0;

		/// <summary>
		/// Counts consecutive heartbeat timeouts per ConnId; any data callback resets the count to
		/// 0.
		/// </summary>
		SortedList listNoHBeat = new SortedList();
		/// <summary>
		/// Keys of records already delivered, each mapped to its SeqNo; cleared when message type
		/// 300 arrives.
		/// </summary>
		Hashtable htOrder = new Hashtable();

		/// <summary>
		/// Counts 101 messages seen while records are parked; reset to 0 once htNotFindOrigOrder
		/// empties.
		/// </summary>
		private int HBeatTimes = 0;
		#region 檢查重複用變數
		System.Timers.Timer timerReConnect;
		/// <summary>
		/// Shared by ShowOrd and ShowTrd and cleared before each record's key is built.
		/// </summary>
		StringBuilder strKey = new StringBuilder(26);
		const string strKeyTradeExecId = "@0";
		const string strKeyOrederExecIdIdx = "~0";
		/// <summary>
		/// Appended as literal text to close an order's own key, and used as a format in ShowOrd,
		/// where 5 formats as "!5".
		/// </summary>
		string strKeyOrederExecId = "!0";

		/// <summary>
		/// Records held back until their original order arrives, keyed by SeqNo as a string; values
		/// are YesClntOrd or YesClntTrd.
		/// </summary>
		Hashtable htNotFindOrigOrder = new Hashtable();
		/// <summary>
		/// Two-character OrdId prefixes checked by the account filter in ShowOrd and ShowTrd.
		/// </summary>
		List<string> listSelfTRNO = new List<string>(33);
		#endregion


		internal DataTable DtActLst;

		internal int RegistCmdId = -1;

		/// <summary>
		/// These are static, so every construction overwrites them for all instances.
		/// </summary>
		static Control FormUI;
		static PushServerCallBackFunc CallBackFunc;
		static PushServerCallBackFunc CbTypeCmdDoneCallBack;
		static CallBackFuncArgConnectId DisConnFunc;
		static CallBackFuncArgConnectId ConnFunc;
		static CallBackFuncArgConnectId ReRegFunc;
		
		
		StringBuilder sb = new StringBuilder();

		public clsReport(int pConnId, Control MainForm, PushServerCallBackFunc pCallBackFunc,
						 CallBackFuncArgConnectId pConnFunc,
						 CallBackFuncArgConnectId pDisConnFunc,
						 CallBackFuncArgConnectId pReRegFunc,
						 PushServerCallBackFunc pCbTypeCmdDoneCallBack)
		{
			ConnId = pConnId;
			FormUI = MainForm;
			CallBackFunc = pCallBackFunc;
			ConnFunc = pConnFunc;
			DisConnFunc = pDisConnFunc;
			ReRegFunc = pReRegFunc;
			CbTypeCmdDoneCallBack = pCbTypeCmdDoneCallBack;


			DtActLst = new DataTable("Act");
			DtActLst.Columns.Add("Acct", Type.GetType("System.String"));
			DtActLst.Columns.Add("Code", Type.GetType("System.String"));
			DtActLst.Columns.Add("Exch", Type.GetType("System.Int16"));
			DtActLst.Columns.Add("LastSeqNo", Type.GetType("System.Int32"));
			DtActLst.Columns.Add("Status", Type.GetType("System.Byte"));
			// Acct as primary key lets ShowOrd and ShowTrd look rows up with Rows.Find.
			DtActLst.PrimaryKey = new DataColumn[] { DtActLst.Columns["Acct"] };

			listSelfTRNO.Add("AA");
			listSelfTRNO.Add("BB");
			listSelfTRNO.Add("CA");
			listSelfTRNO.Add("CB");
			listSelfTRNO.Add("CC");
			listSelfTRNO.Add("CD");
			listSelfTRNO.Add("CE");
			listSelfTRNO.Add("CF");
			listSelfTRNO.Add("CG");
			listSelfTRNO.Add("CH");
			listSelfTRNO.Add("CI");
			listSelfTRNO.Add("CJ");
			listSelfTRNO.Add("CK");
			listSelfTRNO.Add("CL");
			listSelfTRNO.Add("CM");
			listSelfTRNO.Add("CN");
			listSelfTRNO.Add("CO");
			listSelfTRNO.Add("CP");
			listSelfTRNO.Add("CQ");
			listSelfTRNO.Add("CR");
			listSelfTRNO.Add("CS");
			listSelfTRNO.Add("CT");
			listSelfTRNO.Add("CU");
			listSelfTRNO.Add("CV");
			listSelfTRNO.Add("CW");
			listSelfTRNO.Add("CX");
			listSelfTRNO.Add("CY");
			listSelfTRNO.Add("CZ");
			listSelfTRNO.Add("DA");
			listSelfTRNO.Add("DB");
			listSelfTRNO.Add("DC");
			listSelfTRNO.Add("DD");
			listSelfTRNO.Add("DE");
			listSelfTRNO.Add("DF");
			listSelfTRNO.Add("DG");
			listSelfTRNO.Add("DH");
			listSelfTRNO.Add("DI");
			listSelfTRNO.Add("DJ");
			listSelfTRNO.Add("DK");
			listSelfTRNO.Add("DL");
			listSelfTRNO.Add("DM");
			listSelfTRNO.Add("DN");
			listSelfTRNO.Add("DO");
			listSelfTRNO.Add("DP");
			listSelfTRNO.Add("DQ");
			listSelfTRNO.Add("DR");
			listSelfTRNO.Add("DS");
			listSelfTRNO.Add("DT");
			listSelfTRNO.Add("DU");
			listSelfTRNO.Add("DV");
			listSelfTRNO.Add("DW");
			listSelfTRNO.Add("DX");
			listSelfTRNO.Add("DY");
			listSelfTRNO.Add("DZ");
			listSelfTRNO.Add("EE");
			listSelfTRNO.Add("FF");
			listSelfTRNO.Add("GG");
			listSelfTRNO.Add("HH");
			listSelfTRNO.Add("II");
			listSelfTRNO.Add("JJ");
			listSelfTRNO.Add("xa");
			listSelfTRNO.Add("xb");
			listSelfTRNO.Add("xc");
			listSelfTRNO.Add("xd");
			listSelfTRNO.Add("xe");
			listSelfTRNO.Add("xf");
			listSelfTRNO.Add("xg");
			listSelfTRNO.Add("xh");
			listSelfTRNO.Add("xj");
			listSelfTRNO.Add("xi");
			listSelfTRNO.Add("xk");
			listSelfTRNO.Add("xl");

			listSelfTRNO.Add("xm");
			listSelfTRNO.Add("xn");
			listSelfTRNO.Add("xo");
			listSelfTRNO.Add("xp");
			listSelfTRNO.Add("xq");
			listSelfTRNO.Add("xr");

			listSelfTRNO.Add("xs");
			listSelfTRNO.Add("xt");
			listSelfTRNO.Add("xu");
			listSelfTRNO.Add("xv");
			listSelfTRNO.Add("xw");
			listSelfTRNO.Add("xx");
			listSelfTRNO.Add("xy");

			listSelfTRNO.Add("xz");

		}

		/// <summary>
		/// Iterates the order records in one message with GetFirst/GetNext until res is not
		/// positive. Each record is filtered, checked against htOrder, then delivered or parked.
		/// </summary>
		private void ShowOrd(IntPtr msg, int msgLen)
		{
			int res = 0;
			bool blnIsPush = true;
			YesClntOrd fld = new YesClntOrd();
			fld.VerSize = Marshal.SizeOf(fld);

			

			res = ClntLib.YesClntOrdV2GetFirst(msg, msgLen, ref fld);
			while (res > 0)
			{


				// For this account value, modes other than "R" skip orders whose OrdId prefix is
				// in listSelfTRNO, while mode "R" keeps only those.
				if (fld.BrnAcct.Acct == "0000000")
				{

					if (Global.AppConfigMode != "R")
					{
						if (listSelfTRNO.Contains(fld.OrdId.Substring(0, 2)) == false)
						{
						}
						else
						{

							res = ClntLib.YesClntOrdV2GetNext(ref fld);
							continue;
						}
					}
					else
					{

						if (listSelfTRNO.Contains(fld.OrdId.Substring(0, 2)) == false)
						{

							res = ClntLib.YesClntOrdV2GetNext(ref fld);
							continue;
						}
					}



				}



				#region 寫檢查不重複用法
				// Base key is Acct+OrdId+Side; for example "1234567", "X0001" and side 49 give
				// "1234567X00011".
				strKey.Remove(0, strKey.Length);
				strKey.Append(fld.BrnAcct.Acct);
				strKey.Append(fld.OrdId);
				strKey.Append((char)fld.Side);

				// A new order's own key adds "!0~0", giving "1234567X00011!0~0"; a repeat of that
				// key is not delivered.
				if (fld.UpdtFlag == '1')
				{
					strKey.Append(strKeyOrederExecId);
					strKey.Append(strKeyOrederExecIdIdx);

					if (htOrder[strKey.ToString()] == null)
					{
						htOrder.Add(strKey.ToString(), fld.SeqNo);
						if (blnIsPush == false) blnIsPush = true;
					}
					else
					{
						if (blnIsPush == true) blnIsPush = false;
					}
				}
				else
				{
					#region 改刪才記下來
					// If the original order's key is missing, the change is parked by SeqNo and
					// not delivered until ReSendNotFindOrigOrder runs.
					if (htOrder[strKey.ToString() + strKeyOrederExecId + strKeyOrederExecIdIdx] == null)
					{
						YesClntOrd fld2 = new YesClntOrd();
						fld2 = fld;

						htNotFindOrigOrder[fld.SeqNo.ToString()] = fld2;
						if (blnIsPush == true) blnIsPush = false;

						
					}
					else
					{
						// A change key adds the before and after quantities, so BefQty 5 and
						// AftQty 3 give "1234567X00011!5~3".
						strKey.Append(fld.BefQty.ToString(strKeyOrederExecId));
						strKey.Append(fld.AftQty.ToString(strKeyOrederExecIdIdx));

						if (htOrder[strKey.ToString()] == null)
						{
							htOrder.Add(strKey.ToString(), fld.SeqNo);
							if (blnIsPush == false) blnIsPush = true;
						}
						else
						{
							// A repeated change key is still delivered when UpdtFlag is '7' and
							// dropped otherwise.
							if (fld.UpdtFlag == '7')
							{
								if (blnIsPush == false) blnIsPush = true;
							}
							else
							{
								if (blnIsPush == true) blnIsPush = false;
							}
						}
					}
					#endregion
					
				}
				#endregion

				// Once Global.IsPushLoadComplete is set, the listed trader ids go through
				// Global.PushReportQ. Everything else, and all records before the load completes,
				// goes through a blocking Invoke on the UI thread.
				if (blnIsPush)
				{
					if (Global.IsPushLoadComplete)
					{
                        if (Global.Trader.Id == "A100000001" || Global.Trader.Id == "10000002" || Global.Trader.Id == "A100000003" || Global.Trader.Id == "A100000004" || Global.Trader.Id == "A100000005")
                        {
							Global.PushReportQ.Enqueue(new object[] { ConnId, 301, fld });
							Global.PushReportQEvent.Set();
						}
						else
						{
							if (FormUI.IsHandleCreated) FormUI.Invoke(CallBackFunc, new object[] { ConnId, 301, fld });
						}
					}
					else
					{
						if (FormUI.IsHandleCreated) FormUI.Invoke(CallBackFunc, new object[] { ConnId, 301, fld });
					}

					// LastSeqNo is updated only for delivered records whose account already has a
					// row in DtActLst.
					DataRow DrAct = DtActLst.Rows.Find(fld.BrnAcct.Acct);
					if (DrAct != null)
					{
						DrAct["LastSeqNo"] = fld.SeqNo;
					}
					
					// A newly delivered order may release parked changes or trades for the same
					// Acct and OrdId.
					if (fld.UpdtFlag == '1' && htNotFindOrigOrder.Count > 0)
					{
						ReSendNotFindOrigOrder(fld.BrnAcct.Acct, fld.OrdId);
						
					}
				}
				else
				{
					if (Global.IsPushLoadComplete)
					{
                        if (Global.Trader.Id == "A100000001" || Global.Trader.Id == "10000002" || Global.Trader.Id == "A100000003" || Global.Trader.Id == "A100000004" || Global.Trader.Id == "A100000005")
                        {
							Logger.TraceLog("[ShowOrd]重複資料:" + strKey.ToString());
						}
					}
				}

				res = ClntLib.YesClntOrdV2GetNext(ref fld);
			}
		}

		/// <summary>
		/// Same flow as ShowOrd for trade records, but the dedup key uses ExecId and ExecIdIdx, and
		/// the original-order check uses the order's own key.
		/// </summary>
		private void ShowTrd(IntPtr msg, int msgLen)
		{
			int res = 0;
			bool blnIsPush = true;
			YesClntTrd fld = new YesClntTrd();
			fld.VerSize = Marshal.SizeOf(fld);

					

			res = ClntLib.YesClntTrdV2GetFirst(msg, msgLen, ref fld);
			while (res > 0)
			{

				if (fld.BrnAcct.Acct == "0000000")
				{

					if (Global.AppConfigMode != "R")
					{
						if (listSelfTRNO.Contains(fld.OrdId.Substring(0, 2)) == false)
						{
						}
						else
						{

							res = ClntLib.YesClntTrdV2GetNext(ref fld);
							continue;
						}
					}
					else
					{

						if (listSelfTRNO.Contains(fld.OrdId.Substring(0, 2)) == false)
						{

							res = ClntLib.YesClntTrdV2GetNext(ref fld);
							continue;
						}
					}



				}



				#region 寫檢查不重複用法
				strKey.Remove(0, strKey.Length);
				strKey.Append(fld.BrnAcct.Acct);
				strKey.Append(fld.OrdId);
				strKey.Append((char)fld.Side);

				// Key of the original order, for example "1234567X00011!0~0", kept before the
				// trade fields are appended.
				string strTMP2 = strKey.ToString() + strKeyOrederExecId + strKeyOrederExecIdIdx;

				// ExecId 12 with ExecIdIdx 0 gives the trade key "1234567X00011@12~0".
				strKey.Append(Convert.ToInt32(fld.ExecId).ToString(strKeyTradeExecId));
				strKey.Append(fld.ExecIdIdx.ToString(strKeyOrederExecIdIdx));

				if (htOrder[strKey.ToString()] == null)
				{
					htOrder.Add(strKey.ToString(), fld.SeqNo);
                    if (blnIsPush == false) blnIsPush = true;

					

					if (htOrder[strTMP2] == null)
					{
                        // For TrdKind 107 the original order is looked up under the opposite side,
                        // with 49 and 50 swapped.
                        if (fld.TrdKind == 107)
                        {
							strKey.Remove(0, strKey.Length);
							strKey.Append(fld.BrnAcct.Acct);
							strKey.Append(fld.OrdId);
							if (fld.Side == 49)
							{
								strKey.Append((char)50);
							}
							else
							{
								strKey.Append((char)49);
							}
							strTMP2 = strKey.ToString() + strKeyOrederExecId + strKeyOrederExecIdIdx;
                        }

						if (htOrder[strTMP2] == null)
						{
							YesClntTrd fld2 = new YesClntTrd();
							fld2 = fld;

							htNotFindOrigOrder[fld.SeqNo.ToString()] = fld2;
							if (blnIsPush == true) blnIsPush = false;
							
						}
					}
				}
				else
				{
					// A repeated trade key is dropped when Sz is positive.
					if (fld.Sz > 0)
					{
						if (blnIsPush == true) blnIsPush = false;
					}
				}
				#endregion

				if (blnIsPush)
				{
					if (Global.IsPushLoadComplete)
					{
                        if (Global.Trader.Id == "A100000001" || Global.Trader.Id == "10000002" || Global.Trader.Id == "A100000003" || Global.Trader.Id == "A100000004" || Global.Trader.Id == "A100000005")
                        {
							Global.PushReportQ.Enqueue(new object[] { ConnId, 302, fld });
							Global.PushReportQEvent.Set();
							Logger.TraceLog("[ShowTrd]Trade log " + strTMP2);
						}
						else
						{
							if (FormUI.IsHandleCreated) FormUI.Invoke(CallBackFunc, new object[] { ConnId, 302, fld });
						}
					}
					else
					{
						if (FormUI.IsHandleCreated) FormUI.Invoke(CallBackFunc, new object[] { ConnId, 302, fld });
					}

					
					DataRow DrAct = DtActLst.Rows.Find(fld.BrnAcct.Acct);
					if (DrAct != null)
					{
						DrAct["LastSeqNo"] = fld.SeqNo;
					}
				}
				else
				{
					if (Global.IsPushLoadComplete)
					{
                        if (Global.Trader.Id == "A100000001" || Global.Trader.Id == "10000002" || Global.Trader.Id == "A100000003" || Global.Trader.Id == "A100000004" || Global.Trader.Id == "A100000005")
                        {
							Logger.TraceLog("[ShowTrd]重複資料:" + strTMP2);
						}
					}
				}

				res = ClntLib.YesClntTrdV2GetNext(ref fld);
			}
		}

		/// <summary>
		/// Replays parked records through CallBackFunc on the UI thread, skipping PushReportQ and
		/// htOrder. Empty Acct and OrdId replay every parked record; otherwise only records
		/// matching both are replayed.
		/// </summary>
		private void ReSendNotFindOrigOrder(string Acct, string OrdId)
		{


			if (htNotFindOrigOrder.Count > 0)
			{
				StringBuilder strNotFindOrg = new StringBuilder();
				foreach (String strSeq in htNotFindOrigOrder.Keys)
				{
					if (htNotFindOrigOrder[strSeq].GetType().Name == "YesClntOrd")
					{
						YesClntOrd fld = (YesClntOrd)htNotFindOrigOrder[strSeq];
						if ((Acct == "" && OrdId == "") || (fld.BrnAcct.Acct == Acct && fld.OrdId == OrdId))
						{
							if (FormUI.IsHandleCreated) FormUI.Invoke(CallBackFunc, new object[] { ConnId, 301, fld });

							strNotFindOrg.Append(strSeq + "|");
						}
					}
					else if (htNotFindOrigOrder[strSeq].GetType().Name == "YesClntTrd")
					{

						YesClntTrd fld = (YesClntTrd)htNotFindOrigOrder[strSeq];
						if ((Acct == "" && OrdId == "") || (fld.BrnAcct.Acct == Acct && fld.OrdId == OrdId))
						{
							if (FormUI.IsHandleCreated) FormUI.Invoke(CallBackFunc, new object[] { ConnId, 302, fld });
							strNotFindOrg.Append(strSeq + "|");
						}
					}
				}

				// Keys are removed after the loop because changing a Hashtable while enumerating
				// it throws. The trailing "|" leaves an empty last element, so "15|17|" splits
				// into three parts and only 15 and 17 are removed.
				string[] listKey = strNotFindOrg.ToString().Split('|');
				for (int intKey = 0; intKey < listKey.Length - 1; intKey++)
				{
					htNotFindOrigOrder.Remove(listKey[intKey]);
				}

				if (htNotFindOrigOrder.Count <= 0)
				{
					HBeatTimes = 0;
				}
			}
		}
		/// <summary>
		/// Runs on the client library's thread, so UI work is marshalled through FormUI.
		/// BeginInvoke returns at once, while Invoke waits for the handler to finish.
		/// </summary>
		private void Callback(int connId, int cbType, IntPtr cbData, int cbDataLen)
		{
			if (IsToStop == 1) return;

			int res = 0;

			switch (cbType)
			{
				case CbTypeData:
					if (listNoHBeat[ConnId] != null)
					{
						if ((int)listNoHBeat[ConnId] != 0) listNoHBeat[ConnId] = 0;
					}

					res = ClntLib.YesClntMsgType(cbData);
					if (res == 101)
					{
						if (FormUI.IsHandleCreated)
							FormUI.BeginInvoke(CallBackFunc, new object[] { ConnId, 101, ConnId });

						// Parked records are replayed on the second 101 message: the first raises
						// HBeatTimes from 0 to 1, and the second calls ReSendNotFindOrigOrder,
						// which resets it to 0 once the table is empty.
						if (htNotFindOrigOrder.Count > 0)
						{
							//保證有兩次再處理
							if (HBeatTimes < 1)
							{
								HBeatTimes++;
							}
							else
							{
								ReSendNotFindOrigOrder("", "");

							}
						}
						clsConnectServer cl = (clsConnectServer)Global.clsPushServer.listConnectServer[ConnId];
						// Rounds IdxConn down to a multiple of 3, for example 7 to 6, which
						// restarts the three-tick count that timerReConnect_Tick uses for the
						// current Addr entry.
						cl.IdxConn = (cl.IdxConn / 3) * 3;
					}
					else if (res == 301)
					{
						ShowOrd(cbData, cbDataLen);
					}
					else if (res == 302)
					{
						ShowTrd(cbData, cbDataLen);
					}
					else if (res == 300)
					{
						// Type 300 drops all dedup keys and parked records before the UI is told,
						// so later records are checked against an empty history.
						htOrder.Clear();
						htNotFindOrigOrder.Clear();

						if (FormUI.IsHandleCreated)
							FormUI.Invoke(CallBackFunc, new object[] { ConnId, 300, null });
					}
					break;
				case CbTypeQRegistOk:
					RegistCmdId = 0;
					if (FormUI.IsHandleCreated)
						FormUI.BeginInvoke(CbTypeCmdDoneCallBack, new object[] { ConnId, 0, null });
					break;
				case CbTypeRun:
					IsRun = 1;
					break;
				case CbTypeConnected:
					RegistCmdId = 0;
					if (FormUI.IsHandleCreated)
					{
						FormUI.BeginInvoke(CallBackFunc, new object[] { ConnId, 13, ConnId });
					}

					if (IsConned != 1)
					{
						IsConned = 1;
						if (FormUI.IsHandleCreated)
							FormUI.BeginInvoke(CbTypeCmdDoneCallBack, new object[] { ConnId, 0, null });
					}
					else
					{
						if (FormUI.IsHandleCreated) FormUI.BeginInvoke(ReRegFunc, new object[] { ConnId });
					}

					break;
				case CbTypeFailBroken:
					if (FormUI.IsHandleCreated)
					{
						FormUI.BeginInvoke(CallBackFunc, new object[] { ConnId, 15, ConnId });
					}

					IsRun = 0;

					// A one-shot 3000 ms timer is created once and restarted on every broken
					// connection, so each failure schedules one reconnect attempt.
					if (timerReConnect == null)
					{
						timerReConnect = new System.Timers.Timer();

						timerReConnect.AutoReset = false;
						timerReConnect.Interval = 3000;
						timerReConnect.Elapsed +=new System.Timers.ElapsedEventHandler(timerReConnect_Tick);
					}
					timerReConnect.Start();
					break;

				case CbTypeHeartbeatTimeout:
					if (listNoHBeat[ConnId] == null)
					{
						// Two timeouts with no data callback between them (counts 1, then 2)
						// report type 16, clear IsRun and call DisConnFunc.
						listNoHBeat.Add(ConnId, 1);
					}
					else
					{
						listNoHBeat[ConnId] = (int)listNoHBeat[ConnId] + 1;
					}


					if ((int)listNoHBeat[ConnId] >= 2)
					{
						if (FormUI.IsHandleCreated)
							FormUI.BeginInvoke(CallBackFunc, new object[] { ConnId, 16, ConnId });

						IsRun = 0;

						if (FormUI.IsHandleCreated)
						{
							FormUI.BeginInvoke(DisConnFunc, new object[] { ConnId });
						}
					}
					break;

			}

		}
		/// <summary>
		/// Runs on a timer thread and hands ConnFunc to the UI thread. IdxConn goes up by one per
		/// tick and wraps to 0 once IdxConn / 3 reaches Addr.Length; with two addresses, 5 becomes
		/// 6 and then 0.
		/// </summary>
		void timerReConnect_Tick(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (FormUI.IsHandleCreated)
			{
				clsConnectServer cl = (clsConnectServer)Global.clsPushServer.listConnectServer[ConnId];
				cl.IdxConn++;
				if (cl.IdxConn / 3 >= cl.Addr.Length) cl.IdxConn = 0;

				FormUI.BeginInvoke(ConnFunc, new object[] { ConnId });
			}
		}

		/// <summary>
		/// Resets the connection flags, runs the client loop with Callback, and clears IsRun after
		/// YesClntRun2 returns.
		/// </summary>
		public void ThrdFunc()
		{
			IsConned = 0;
			IsToStop = 0;

			
			ClntLib.YesClntRun2(ConnId, Global.ReportUseHttpHead, Global.ReportProxyIP, Global.ReportProxyPort, new YesClntCallBackFunc(Callback));

			IsRun = 0;
		}

		/// <summary>
		/// Delivers queued reports one at a time. Once the queue is empty, it logs any backlog
		/// samples gathered by SendOneReport and waits on Global.PushReportQEvent.
		/// </summary>
		public void ProcessReportQ()
		{
			while (true)
			{
				if (SendOneReport() == false)
				{
					if(sb.Length > 0)
					{
						Logger.TraceLog(String.Format("[rpt Q status]{0}" , sb.ToString()));
						sb.Clear();
					}
					Global.PushReportQEvent.WaitOne();
				}
			}
		}
		bool SendOneReport()
		{
			try
			{
				object[] objRealTimeData = new object[3];

				if (Global.PushReportQ.Count == 0) return false;

				if (Global.PushReportQ.TryDequeue(out objRealTimeData))
				{
					

					//調整
					int intQSize = Global.PushReportQ.Count;
					// Pauses after each dequeue based on how many items remain: under 5 waits 1
					// ms, under 20 waits 3 ms, otherwise 5 ms. With 30 left it also records a
					// sample such as "t:09:15:02.120,c:30".
					if(intQSize < 5)
					{
						Thread.Sleep(1);
					}
					else if (intQSize < 20)
					{
						Thread.Sleep(3);
					}
					else
					{
						Thread.Sleep(5);
						
						sb.Append(String.Format("t:{0},c:{1}  ", DateTime.Now.ToString("HH:mm:ss.fff"),intQSize));
					}
					
					

					if (objRealTimeData != null)
					{
						if (FormUI.IsHandleCreated) FormUI.Invoke(CallBackFunc, new object[] { objRealTimeData[0], objRealTimeData[1], objRealTimeData[2] });
						return true;
					}
				}
				return false;
			}
			catch (Exception Err)
			{
				// A failure is logged and reported as false, so ProcessReportQ waits for the next
				// signal.
				Logger.TraceLog(Err.Message + " " + Err.StackTrace);
				return false;
			}
		}
	}

}
