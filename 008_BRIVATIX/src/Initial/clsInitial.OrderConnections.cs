/*
 * Opens the order-routing and quote connections after login, and checks a trader login that fills
 * the shared Global state those connections read. CheckTrader looks up the trader through the
 * routing web service and can compare a password hash. It then writes the key, type, server flags
 * and AppConfigMode into Global, sends a client description to the login log and sets
 * Global.InternetIp from the reply. The connection methods pick a server address from a ByServer
 * override first, then GetOrderServer, then a fixed fallback, so they must run after CheckTrader.
 * Each opened connection is stored in a Global field and usually recorded in
 * UISetting.ServerStatus.serverStatusList.
 */
using C1.Win.C1FlexGrid;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using System.Web.Services;
using System.Windows.Forms;
using BRIVATIX;
using BRIVATIX.Order;

namespace BRIVATIX.Initial
{
	public partial class clsInitial
	{
		/// <summary>
		/// Decides which domestic order connections to open, using the server_order flag,
		/// AppConfigMode and Global.Trader set by CheckTrader, and the account rows already loaded
		/// in Global.DsAccount.
		/// </summary>
		public void mm連線國內下單主機()
		{
			Logger.TraceLog("mm連線國內下單主機");

			// Without synchronized ordering the pool is pinned to one connection, so
			// AddThread(Global.OrderConnectionMinCnt) below starts exactly one thread.
			if (!Global.使用元大同步下單)
			{
				Global.OrderConnectionMaxCnt = 1;
				Global.OrderConnectionMinCnt = 1;
			}

			int NoSubThread;
			string[] strIP;

			// Asks the routing service for the trader's group account count; the group_account_cnt
			// column of the first row is read next.
			DataSet dsResult = Global.wsRouting.InvokeServiceReturnDataSet(new string[]
			{
				"ServiceName",
				"ActionCode",
				"TraderKey",
				"Branch",
				"Account"
			}, new string[]
			{
				"Initial",
				"GroupAccountNum",
				Global.Trader.Key,
				"",
				""
			});

			// Short-circuit order matters: an empty row set skips the Convert call. Only a
			// non-foreign trader whose count is above 1 (for example 2) turns IsUpdateDBEachTime
			// on; a count of 1 leaves it as it was.
			if (!Global.isForeignTrader && dsResult.Tables[0].Rows.Count > 0 && Convert.ToInt32(dsResult.Tables[0].Rows[0]["group_account_cnt"]) > 1)
			{
				Global.IsUpdateDBEachTime = true;
			}

			// With server_order '1' outside mode "1", only the unified connection is used.
			// is國內使用大一統下單 copies is連線大一統Speedy, which stays false when Is大一統可否下單 blocks the
			// connection.
			if (Global.thisServerOrder == '1' && Global.AppConfigMode != "1")
			{
				this.mm連線大一統Speedy下單主機();
				Global.is國內使用大一統下單 = this.is連線大一統Speedy;
			}
			else
			{
				// Rows outside the listed accounts are the ordinary ones. Only the first of them
				// has its DMAIp checked below.
				DataRow[] rows = Global.DsAccount.Tables[0].Select("account not in ('0000000','8888882','8888812','8888825','8888838','8000000','8000013')");

				// 為了避免 人民幣造市 的 TCP 連線，而 和 DMA H1 的 TCP 連線混用
				if (!Global.is人民幣造市 && rows.Length != 0)
				{
					// 憑證 或 交易者金鑰為DMAIp
					if (Global.CertSN != null || ((Global.AppConfigMode != "1" || Global.Trader.Key.Length < 8) && !(Global.AppConfigMode == "3" || Global.AppConfigMode == "V" || Global.AppConfigMode == "M")) || (rows[0]["DMAIp"] != DBNull.Value && IsListedIp(rows[0]["DMAIp"].ToString(), Global.InternetIp)))
					{
						// Reached when a certificate exists, or the mode and key-length test
						// passes outside modes 3, V and M, or the first ordinary account's DMAIp
						// list contains the internet IP. The status entry is added even when the
						// server list is null and no connection is built.
						strIP = lib.GetOrderServerList(QualeniaComType.Type000);
                        UISetting.ServerStatus.serverStatusList.Add("下單使用2", "OrderServer");

                        if (strIP != null)
						{
							// Every QualeniaComDef created in this file shares
							// ThreadCallBack.SocketOrder, so replies from all order connections
							// reach the same handler.
							IQualeniaCom.CallBack yeh = new IQualeniaCom.CallBack(ThreadCallBack.SocketOrder);
							Global.clsQualeniaComF00 = new QualeniaComDef(yeh, Global.frmMain, Global.swLog, strIP);
							Global.clsQualeniaComF00.AddThread(Global.OrderConnectionMinCnt);
						}
					}
				}

				// An account that appears in this list but not in the earlier one matches both
				// selections, so it counts for both blocks.
				rows = Global.DsAccount.Tables[0].Select("account in ('0000000','8888882','8888811','8888812','8888825','8888838','8000000','8000013')");   // 8000000: 可看此組的成交
				// The block also runs with no special account at all, as long as 登入Speedy資料 is
				// non-empty.
				if (rows.Length != 0 || Global.登入Speedy資料 != "")
				{
					if (Global.登入Speedy資料 != "")
					{
						// A non-empty ByServer address for this trader key wins outright. Only an
						// empty string falls through to the routing service.
						string riskMode = ByServer.GetServerIP("SPEEDY", Global.Trader.Key);
						if (riskMode == "")
						{
							// Each branch asks GetOrderServer for a server type: SP2 by default,
							// SP for M and for 0, 4 and 7. It records the choice in the status
							// list and takes the first row's ServerIP, or a fixed fallback when no
							// row comes back.
							switch (Global.AppConfigMode)
							{
							default:
								dsResult = Global.wsRouting.GetOrderServer("SP2", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
                                UISetting.ServerStatus.serverStatusList.Add("下單使用自營1", "SP2");

                                if (dsResult.Tables[0].Rows.Count == 0)
								{
									riskMode = "10.220.34.219:23456";
								}
								else
								{
									riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
								}
								break;
							case "M":
								dsResult = Global.wsRouting.GetOrderServer("SP", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
                                UISetting.ServerStatus.serverStatusList.Add("下單使用自營2", "SP");

                                if (dsResult.Tables[0].Rows.Count == 0)
								{
									riskMode = "10.220.34.219:23456";
								}
								else
								{
									riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
								}
								break;
							case "0":
							case "4":
							case "7":
								dsResult = Global.wsRouting.GetOrderServer("SP", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
                                UISetting.ServerStatus.serverStatusList.Add("下單使用自營3", "SP");

                                if (dsResult.Tables[0].Rows.Count == 0)
								{
									riskMode = "10.220.34.219:23456";
								}
								else
								{
									riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
								}
								break;
							}
						}
						else
						{
                            UISetting.ServerStatus.serverStatusList.Add("下單使用自營4", "SPEEDY");
                        }
						// The address string may hold several comma-separated servers. For example
						// "a:1,b:2" becomes two entries passed to QualeniaComDef.
						strIP = riskMode.Split(new char[]
						{
							','
						});
						IQualeniaCom.CallBack yeh2 = new IQualeniaCom.CallBack(ThreadCallBack.SocketOrder);
						Global.clsQualeniaComSpeedy = new QualeniaComDef(yeh2, Global.frmMain, Global.swLog, strIP);
						// One thread is started here regardless of OrderConnectionMinCnt.
						Global.clsQualeniaComSpeedy.AddThreadSpeedy(1);
					}

					// is人民幣造市 is set in CheckTrader from a ByServer.IsExist lookup. When it is
					// true, the second pool is not opened.
					if (!Global.is人民幣造市)
					{
						strIP = lib.GetOrderServerList(QualeniaComType.Type999);
						if (strIP != null)
						{
							// The thread count depends on where the client runs. On the two listed
							// local address prefixes, modes 0, 4 and 7 get 10 threads and other
							// modes get 2. Any other local address gets 6.
							if (Global.LocalIp.StartsWith("10.220.1.") || Global.LocalIp.StartsWith("10.228.8."))
							{
								if (Global.AppConfigMode == "0" || Global.AppConfigMode == "4" || Global.AppConfigMode == "7")
								{
									NoSubThread = 10;
								}
								else
								{
									NoSubThread = 2;
								}
							}
							else
							{
								NoSubThread = 6;
							}
							IQualeniaCom.CallBack yeh3 = new IQualeniaCom.CallBack(ThreadCallBack.SocketOrder);
							Global.clsQualeniaCom999 = new QualeniaComDef(yeh3, Global.frmMain, Global.swLog, strIP);
							Global.clsQualeniaCom999.AddThread(NoSubThread);
						}
					}
				}
			}

			//是否需要自訂SYMBOL
			if (Global.is啟用客製化商品)
			{
				// This can only turn custom symbols off, never on. They stay enabled only if
				// unified ordering is in use or a BradeRiaQuote object exists.
				Global.is啟用客製化商品 = (Global.is國內使用大一統下單 || Global.BradeRiaQuote != null);
			}
		}

		/// <summary>
		/// Replaces Global.oms with a new OMSHelper on every call, even when no connection is made.
		/// It connects only under the same test as the domestic path, but here the key-length
		/// threshold is 9 instead of 8 and account 8888811 counts as special. dtAccount becomes the
		/// helper's registryAccount.
		/// </summary>
		private static void mm連線國外下單主機(DataTable dtAccount)
		{
			Global.oms = new OMSHelper();
			DataRow[] rows = Global.DsAccount.Tables[0].Select("account not in ('0000000','8888882','8888811','8888812','8888825','8888838','8000000','8000013')");

			if (rows.Length != 0)
			{
				if (Global.CertSN != null || ((Global.AppConfigMode != "1" || Global.Trader.Key.Length < 9) && !(Global.AppConfigMode == "3" || Global.AppConfigMode == "V" || Global.AppConfigMode == "M")) || (rows[0]["DMAIp"] != DBNull.Value && IsListedIp(rows[0]["DMAIp"].ToString(), Global.InternetIp)))
				{
					Global.oms.trader_key = Global.Trader.Key;
					Global.oms.clientIp = Global.InternetIp;
					Global.oms.registryAccount = dtAccount;
                    // The log records the number of registered account rows and the client IP,
                    // which CheckTrader set from the login log reply.
                    Logger.TraceLogFlush("連線國外下單主機 RegistryAccount : " + dtAccount.Rows.Count + " " + Global.oms.clientIp);
                    Global.oms.Connect();
				}
			}
		}

		/// <summary>
		/// Uses the same three-step lookup: a SPEEDYII override, then GetOrderServer("SPF"), then a
		/// fixed fallback. Modes 0, 4 and 7 get a different fallback from default and M. Unlike the
		/// other methods here, it adds no status entry.
		/// </summary>
		public void mm連線國外SpeedyII下單主機()
		{
			string riskMode = ByServer.GetServerIP("SPEEDYII", Global.Trader.Key);
			if (riskMode == "")
			{
				switch (Global.AppConfigMode)
				{
				default:
					{
						DataSet dsResult = Global.wsRouting.GetOrderServer("SPF", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
						if (dsResult.Tables[0].Rows.Count == 0)
						{
							riskMode = "10.204.6.11:45678";
						}
						else
						{
							riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
						}
						break;
					}
				case "M":
					{
						DataSet dsResult = Global.wsRouting.GetOrderServer("SPF", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
						if (dsResult.Tables[0].Rows.Count == 0)
						{
							riskMode = "10.204.6.11:45678";
						}
						else
						{
							riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
						}
						break;
					}
				case "0":
				case "4":
				case "7":
					{
						DataSet dsResult = Global.wsRouting.GetOrderServer("SPF", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
						if (dsResult.Tables[0].Rows.Count == 0)
						{
							riskMode = "10.214.22.3:45678";
						}
						else
						{
							riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
						}
						break;
					}
				}
			}
			string[] strIP = riskMode.Split(new char[]
			{
				','
			});
			IQualeniaCom.CallBack yeh = new IQualeniaCom.CallBack(ThreadCallBack.SocketOrder);
			Global.clsQualeniaComSpeedyII = new QualeniaComDef(yeh, Global.frmMain, Global.swLog, strIP);
			// Starts a single thread through AddThreadSpeedyII.
			Global.clsQualeniaComSpeedyII.AddThreadSpeedyII(1);
		}
		
		/// <summary>
		/// Returns early in two cases: when Is大一統可否下單 is false, and when a connection was already
		/// attempted. Repeated calls therefore build at most one connection.
		/// </summary>
		public void mm連線大一統Speedy下單主機()
		{
			if (!Global.Is大一統可否下單)
			{
				// Returns before setting is連線大一統Speedy, so the domestic method then copies false
				// into is國內使用大一統下單.
				lib.ShowErrorBox(new object[]{"無憑證且非DMAIp，無法下單!!"});
				return;
			}
			Logger.TraceLog("mm連線大一統Speedy下單主機");
			if (is連線大一統Speedy)
			    return;
			// The flag is set before the connection is built, so any later call returns early even
			// if the construction below fails.
			is連線大一統Speedy = true;
			string riskMode = ByServer.GetServerIP("SPEEDYIII", Global.Trader.Key);
			if (riskMode == "")
			{
				DataSet dsResult;
				// Only mode "1" asks for the ONEIM server type; every other mode asks for ONE. The
				// fallback address differs by mode when the service returns no rows.
				switch (Global.AppConfigMode)
				{
				default:
					dsResult = Global.wsRouting.GetOrderServer("ONE", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
                    UISetting.ServerStatus.serverStatusList.Add("下單使用4", "ONE");

                    if (dsResult.Tables[0].Rows.Count == 0)
					{
						riskMode = "order-gateway.example";
					}
					else
					{
						riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
					}
					break;
				case "M":
					dsResult = Global.wsRouting.GetOrderServer("ONE", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
                    UISetting.ServerStatus.serverStatusList.Add("下單使用1", "ONE");

                    if (dsResult.Tables[0].Rows.Count == 0)
					{
						riskMode = "order-gateway.example";
					}
					else
					{
						riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
					}
					break;
				case "1":
					dsResult = Global.wsRouting.GetOrderServer("ONEIM", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
                    UISetting.ServerStatus.serverStatusList.Add("下單使用2", "ONEIM");

                    if (dsResult.Tables[0].Rows.Count == 0)
					{
						riskMode = "10.214.18.52";
					}
					else
					{
						riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
					}
					break;
				case "0":
				case "4":
				case "7":
					dsResult = Global.wsRouting.GetOrderServer("ONE", Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
                    UISetting.ServerStatus.serverStatusList.Add("下單使用3", "ONE");

                    if (dsResult.Tables[0].Rows.Count == 0)
					{
						riskMode = "10.214.220.90:45678";
					}
					else
					{
						riskMode = dsResult.Tables[0].Rows[0]["ServerIP"].ToString();
					}
					break;
				}
			}
			else
			{
                UISetting.ServerStatus.serverStatusList.Add("下單使用5", "SPEEDYIII");
            }
			
			string[] strIP = riskMode.Split(new char[]
			{
				','
			});

			IQualeniaCom.CallBack yeh = new IQualeniaCom.CallBack(ThreadCallBack.SocketOrder);
			Global.clsQualeniaCom大一統 = new QualeniaComDef(yeh, Global.frmMain, Global.swLog, strIP);
			// Uses the same single-thread start call as the SpeedyII connection.
			Global.clsQualeniaCom大一統.AddThreadSpeedyII(1);
		}

		/// <summary>
		/// Picks the foreign quote server list and registers it as a Market connection on
		/// Global.clsPushServer. A YQOF override for the trader key is used as is. Otherwise a
		/// ByServer section and key are chosen by mode, and some modes depend on VPN login.
		/// </summary>
		private void mm連線國外報價()
		{
			string[] strIP = null;
			string strSpeedyIIIEXServerIP = ByServer.GetServerIP("YQOF", Global.Trader.Key);

			if (strSpeedyIIIEXServerIP == "")
			{
				switch (Global.AppConfigMode)
				{
					case "4":
						strIP = ByServer.Get("內部國外報價", "元大路透").Split(new char[] { ',' });
						ByServer.Get("內部國外報價", "寶來路透").Split(new char[] { ',' });
                        UISetting.ServerStatus.serverStatusList.Add("國外報價使用1", "內部國外報價,元大路透");

                        break;
					case "1":
					case "K":
					case "R":
						if (Global.is自營VPN登入)
						{
							strIP = ByServer.Get("外部國外報價", "路透").Split(new char[] { ',' });
							ByServer.Get("外部國外報價", "路透").Split(new char[] { ',' });
                            UISetting.ServerStatus.serverStatusList.Add("國外報價使用2", "外部國外報價,路透");
                        }
                        else
						{
							strIP = ByServer.Get("內部國外報價", "元大路透").Split(new char[] { ',' });
							ByServer.Get("內部國外報價", "寶來路透").Split(new char[] { ',' });
                            UISetting.ServerStatus.serverStatusList.Add("國外報價使用3", "內部國外報價,元大路透");
                        }
						break;
					case "0":
					case "2":
					case "3":
                    case "V":
                    case "M":
                    case "6":
                    case "P":
						strIP = ByServer.Get("外部國外報價", "路透").Split(new char[] { ',' });
						ByServer.Get("外部國外報價", "對外IP").Split(new char[] { ',' });
                        UISetting.ServerStatus.serverStatusList.Add("國外報價使用4", "外部國外報價,路透");
                        break;
					default:
						strIP = ByServer.Get("外部國外報價", "路透").Split(new char[] { ',' });
						ByServer.Get("外部國外報價", "對外IP").Split(new char[] { ',' });
                        UISetting.ServerStatus.serverStatusList.Add("國外報價使用5", "外部國外報價,路透");
                        break;
				}
                // Checked after the switch, so on this local subnet it replaces whatever the mode
                // branch chose.
                if (Global.LocalIp.IndexOf("10.253.134.") > -1)
                {
                    strIP = ByServer.Get("外部國外報價", "對外IP").Split(new char[] { ',' });
                    UISetting.ServerStatus.serverStatusList.Add("國外報價使用6", "外部國外報價,對外IP");
                }
            }
            else
			{
				strIP = strSpeedyIIIEXServerIP.Split(new char[] { ',' });
				strSpeedyIIIEXServerIP.Split(new char[] { ',' });
                UISetting.ServerStatus.serverStatusList.Add("國外報價使用7", "YQOF");
            }

			// The ports are computed by portArray from the same address list that is passed
			// alongside it.
			Global.clsPushServer.AddConnect(PushServer.ConnectTypeEnum.Market, 12, strIP, portArray(strIP));
		}

		/// <summary>
		/// Returns "" on success, "密碼錯誤" on a password mismatch and "找不到該使用者代號" when no row is
		/// found. strAccount must hold branch|account: with "B|A" and trader id "T", the split
		/// gives ["B","A","T"] and T is sent as TraderKey. Fewer parts throw
		/// IndexOutOfRangeException.
		/// </summary>
		public string CheckTrader(string strAccount, string strTraderId, string strPassword, bool IsAdmin, bool CheckPassword)
		{
			string[] strAccountID = (strAccount + "|" + strTraderId).Split(new char[] { '|' });
			
			DataSet dsResult = Global.wsRouting.InvokeServiceReturnDataSet(new string[]{"ServiceName", "ActionCode", "TraderKey", "Branch", "Account"}, new string[]{"Initial", "Trader", strAccountID[2], strAccountID[0], strAccountID[1]});
			
			if (dsResult.Tables[0].Rows.Count > 0)
			{
				// When the stored password is null, only an empty password passes. Otherwise
				// strHash(strPassword) must match the stored string exactly.
				if (CheckPassword)
				{
					if (dsResult.Tables[0].Rows[0]["password"] != DBNull.Value)
					{
						if (strHash(strPassword) != dsResult.Tables[0].Rows[0]["password"].ToString())
						{
							return "密碼錯誤";
						}
					}
					else if (strPassword != "")
					{
						return "密碼錯誤";
					}
				}
				Global.Trader.Key = dsResult.Tables[0].Rows[0]["trader_key"].ToString();
				if (dsResult.Tables[0].Rows[0]["AE"] != DBNull.Value)
				{
					Global.Trader.AE = dsResult.Tables[0].Rows[0]["AE"].ToString();
				}
				Global.Trader.Type = dsResult.Tables[0].Rows[0]["trader_type"].ToString();
				// Type 7 is rewritten as type 5 with a SubType, so it then follows the case "5"
				// path below.
				if (Global.Trader.Type == "7")
				{
					Global.Trader.SubType = "外法";
					Global.Trader.Type = "5";
				}
				// Convert.ToChar needs each server flag column to hold a one-character value.
				this.thisServerPush = Convert.ToChar(dsResult.Tables[0].Rows[0]["server_push"]);
				Global.thisServerOrder = Convert.ToChar(dsResult.Tables[0].Rows[0]["server_order"]);
				Global.Trader.Id = dsResult.Tables[0].Rows[0]["trader_id"].ToString();
				Global.Trader.Account = dsResult.Tables[0].Rows[0]["account"].ToString();
				Global.Trader.Name = lib.姓名隱中間字其餘明文(dsResult.Tables[0].Rows[0]["trader_name"].ToString());

				// The switch works on a copy of the type. strType is reused later for the local IP
				// and the trader key.
				string strType = Global.Trader.Type;
				switch (strType)
				{
					case "1":
						{
							// A non-admin login of type 1 is downgraded to type 2.
							if (!IsAdmin)
							{
								Global.Trader.Type = "2";
							}
							break;
						}
					case "3":
						{
							Global.Trader.Key = "RiskManage";
							break;
						}
					case "4":
						{
							Global.Trader.Key = "RiskManage";
							break;
						}
					case "5":
						{
							Global.Trader.Key = "Legal";
							Global.AppConfigMode = "K";
							// dsResult is replaced by a fixed lookup. The trader_type check under
							// mode 3 further down reads this second result.
							dsResult = Global.wsRouting.InvokeServiceReturnDataSet(new string[]{"ServiceName", "ActionCode", "TraderKey", "Branch", "Account"}, new string[]{"Initial", "Trader", "Legal", "F00", "7777777"});
							strType = Global.LocalIp;
							// The code is chosen by exact match on the local IP. An unlisted
							// address leaves strLegalTRNo unchanged.
							if (strType != null)
							{
								switch (strType)
								{
									case "10.228.10.116":
										Global.strLegalTRNo = "0f";
										break;
									case "10.228.10.112":
										Global.strLegalTRNo = "0j";
										break;
									case "10.228.10.115":
										Global.strLegalTRNo = "0x";
										break;
									case "10.228.10.92":
										Global.strLegalTRNo = "0d";
										break;
									case "10.228.10.104":
										Global.strLegalTRNo = "0g";
										break;
									case "10.228.10.108":
										Global.strLegalTRNo = "0i";
										break;
									case "10.228.10.110":
										Global.strLegalTRNo = "0v";
										break;
									case "10.228.10.117":
										Global.strLegalTRNo = "0y";
										break;
									case "10.229.19.10":
										Global.strLegalTRNo = "9a";
										break;
									case "10.229.19.5":
										Global.strLegalTRNo = "9b";
										break;
									case "10.229.19.7":
										Global.strLegalTRNo = "9c";
										break;
									case "10.229.19.48":
										Global.strLegalTRNo = "0w";
										break;
									case "10.229.19.31":
										Global.strLegalTRNo = "0z";
										break;
									case "10.229.19.51":
										Global.strLegalTRNo = "0m";
										break;
									case "10.229.19.40":
										Global.strLegalTRNo = "0a";
										break;
									case "10.229.19.65":
										Global.strLegalTRNo = "0t";
										break;
								}
							}
							break;
						}
					case "6":
							// Type 6 forces mode R, which later selects the default web service
							// URL.
							Global.AppConfigMode = "R";
							break;
				}
				if (Global.is模擬撮合)
				{
					Global.Trader.Name = "模擬撮合版";
				}
				Global.Trader.Pwd = strPassword;
				// Push mode '2' falls back to '0' when McastClntR.dll is missing from the working
				// directory, or when the mode is 3.
				if (this.thisServerPush == '2')
				{
					if (!File.Exists("McastClntR.dll"))
					{
						this.thisServerPush = '0';
					}
					else if (Global.AppConfigMode == "3")
					{
						this.thisServerPush = '0';
					}
				}
				// Mode 3 resolves to V only when trader_type is V. Any other value, M included,
				// gives M.
				if (Global.AppConfigMode == "3")
				{
					if (dsResult.Tables[0].Rows[0]["trader_type"].ToString() == "V")
					{
						Global.AppConfigMode = "V";
					}
					else if (dsResult.Tables[0].Rows[0]["trader_type"].ToString() == "M")
					{
						Global.AppConfigMode = "M";
					}
					else
					{
						Global.AppConfigMode = "M";
					}
				}
				// The listed keys mark isYunlin. Types 3, 4 and 5 have already had their key
				// rewritten, so they never match here.
				switch (strType = Global.Trader.Key)
				{
					case "X000000001":
					case "X000000002":
					case "X000000003":
					case "X000000004":
					case "X000000005":
					case "X000000006":
					case "X000000007":
					case "X000000008":
					case "X000000009":
					case "X000000010":
						Global.Trader.isYunlin = true;
						break;
				}
				// Builds the client description sent with the login log. It holds the product
				// version, the exe write time (UTC plus 8 hours, formatted MM-dd HH:mm), an
				// optional .net4 marker, the OS version and a bracketed connection kind.
				StringBuilder sb = new StringBuilder("", 512);
				string text = File.ReadAllText("BRIVATIX.exe.config", Encoding.GetEncoding(950));
				RegistryKey net40 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Client");
				// The .net4 marker is left out when the registry key is missing, its Install value
				// is missing, or Install is 0.
				if (net40 == null || net40.GetValue("Install") == null || (int)net40.GetValue("Install") == 0)
				{
					sb.Append(Application.ProductVersion + "#" + File.GetLastWriteTimeUtc("BRIVATIX.exe").AddHours(8.0).ToString("MM-dd HH:mm"));
				}
				else
				{
					sb.Append(Application.ProductVersion + "#" + File.GetLastWriteTimeUtc("BRIVATIX.exe").AddHours(8.0).ToString("MM-dd HH:mm") + " | .net4");
				}
				try
				{
					OperatingSystem os = Environment.OSVersion;
					sb.Append(" | " + os);
					// The kind is 統 for server_order '1'. Otherwise GetOrderServer by mode decides
					// it: no rows gives 無, the 人民幣造市 flag gives 專, any loopback ServerIP gives 外,
					// and the rest give 內 in mode 1 and 專 in other modes.
					if (Global.thisServerOrder == '1')
					{
						//大一統
						Global.thisServerOrderKind = "統";
						sb.Append(string.Format(" |[{0}]", Global.thisServerOrderKind));
					}
					else
					{
						// is人民幣造市 is assigned only when this query returns rows. On the 統 or 無
						// paths it keeps its earlier value, and isForeignTrader below follows it.
						DataSet orderServer = Global.wsRouting.GetOrderServer(Global.AppConfigMode, Global.LocalIp, Global.Trader.Id, Global.Trader.Key, Global.Trader.Type, "");
						if (orderServer == null || orderServer.Tables[0].Rows.Count == 0)
						{
							//無下單
							Global.thisServerOrderKind = "無";
							sb.Append(string.Format(" |[{0}]", Global.thisServerOrderKind));
						}
						else if (Global.is人民幣造市 = ByServer.IsExist("Speedy", "人民幣造市", Global.Trader.Key))
						{
							//人民幣造市
							Global.thisServerOrderKind = "專";
							sb.Append(string.Format(" |[{0}]", Global.thisServerOrderKind));
						}
						else
						{
							// The loop stops at the first loopback row, so 外 is appended at most
							// once.
							bool flag = false;
							for (int i = 0; i < orderServer.Tables[0].Rows.Count; i++)
							{
								if (orderServer.Tables[0].Rows[i]["ServerIP"].ToString() == "127.0.0.1")
								{
									//外部
									Global.thisServerOrderKind = "外";
									sb.Append(string.Format(" |[{0}]", Global.thisServerOrderKind));
									flag = true;
									break;
								}
							}
							if (!flag)
							{
								if (Global.AppConfigMode == "1")
								{
									//內部
									Global.thisServerOrderKind = "內";
									sb.Append(string.Format(" |[{0}]", Global.thisServerOrderKind));
								}
								else
								{
									//專線
									Global.thisServerOrderKind = "專";
									sb.Append(string.Format(" |[{0}]", Global.thisServerOrderKind));
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}
				if (Global.is人民幣造市)
				{
					// 人民幣造市不用下單線登入
					Global.isForeignTrader = false;
				}
				else
				{
					// 其他則使用下單線登入
					Global.isForeignTrader = true;
				}
				// Caps the text at 512 characters. For example, 600 characters lose 88 starting at
				// index 512.
				if (sb.Length > 512)
				{
					sb.Remove(512, sb.Length - 512);
				}
				// The service URL is switched only for the login log call. It is set back to this
				// saved value after the try and catch, whichever one runs.
				string URI = Global.wsRouting.ws.Url;
				switch (Global.AppConfigMode)
				{
				case "4":
				case "0":
				case "7":
					// 測試
					Global.wsRouting.ws.Url = "https://webservice.example/BRIVATIXWebServiceTest/BRIVATIXService.asmx";
					break;
				default:
					Global.wsRouting.ws.Url = WSRouting.UrlOuter_WebService[0];
					break;
				}
				try 
				{
					// The reply is the client address as the server sees it. Private-range replies
					// are replaced with fixed public addresses, and the more specific prefix is
					// tested first so the broader one does not catch it. Any exception also sets a
					// fixed fallback address.
					Global.InternetIp = Global.wsRouting.Update_BRIVATIX_Login_Log(Global.Trader.Id, Global.LocalIp, sb.ToString());
					if (Global.InternetIp.StartsWith("10.229.237.27"))
					{
						Logger.TraceLog("GI為周 先改 (IP:" + Global.InternetIp + ")" + "(LP:" + Global.LocalIp + ")");
						Global.InternetIp = "203.0.113.10";
					}
					else if (Global.InternetIp.StartsWith("10.229.237"))
					{
						Logger.TraceLog("GI為V 先改 (IP:" + Global.InternetIp + ")" + "(LP:" + Global.LocalIp + ")");
						Global.InternetIp = "203.0.113.10";
					}
					else if (Global.InternetIp.StartsWith("10."))
					{
						Logger.TraceLog("GI為內 先改 (IP:" + Global.InternetIp + ")" + "(LP:" + Global.LocalIp + ")");
						Global.InternetIp = "203.0.113.20";
					}
				}
				catch
				{
					// 為了避免當機，使用公司最常見IP
					Global.InternetIp = "203.0.113.20";
					Logger.TraceLog("Update_BRIVATIX_Login_Log Exception GI 先改 (" + Global.LocalIp + ")");
				}
				// Put WS back
				Global.wsRouting.ws.Url = URI;
				// An empty string tells the caller that the login succeeded.
				return "";
			}
			return "找不到該使用者代號";
		}

	}
}
