/*
 * Opens the main form's child windows from menu items and quick buttons, and runs the manual-order
 * windows driven by the FIXOMS link. Most handlers follow one pattern: when the form field is null
 * or disposed, create the form, attach it to the FFormsTab strip, show it, make it top-level and
 * owned by the main form; otherwise focus the existing one. Many of them also set a usage flag in
 * Global.TraderStatisticsInfo. Open72052 opens small trade windows either on a private STA thread
 * or on the UI thread, reusing a matching owned window. menuItem7228_Click rewrites an ini file,
 * starts FIXOMS and subscribes dlgBRIVATIXOrderForFIXOMASFO_CallBRIVATIX, which keeps
 * ListIDOrderForm (one window per order ID) in step with incoming order rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text.RegularExpressions;
using System.Data;
using System.Net.Mail;
using System.Net.Mime;
using Newtonsoft.Json.Linq;

namespace BRIVATIX
{
	public partial class MainFrm : Form
	{
		/// <summary>
		/// 開啟小交易視窗
		/// </summary>
		public void Open72052(string FormName)
		{
			// Records that the small trade window was used, whichever path opens it below.
			Global.TraderStatisticsInfo["72052"] = "1";
			// With the flag set, each window gets its own thread and message loop through
			// ShowDialog. Such a window is never given an Owner, so the reuse search over
			// OwnedForms further down never finds it.
			if (Global.isMini開啟用獨立Thread)
			{
				// WinForms needs an STA thread, which is why SetApartmentState is called before
				// Start.
				Thread thread = new Thread(() =>
				{
					BRIVATIX72052 f72052 = new BRIVATIX72052();

					// Global.FormThreadList gets the form before any symbol is set, including
					// windows that open with no symbol.
					Global.FormThreadList.Add(f72052);

					f72052.Name = FormName;

					// FormName is dot-separated, e.g. "BRIVATIX72052.TXF.G1.ACC1.S01.3" gives [1]
					// symbol, [2] group, [3] account, [4] sales and an optional [5] count. With
					// fewer than five parts the window opens with no symbol.
					string[] contentArr = FormName.Split('.');

					if (contentArr.Length < 5)
					{
						// ShowDialog blocks until the window closes; the return then ends the
						// thread.
						f72052.ShowDialog();
						return;
					}

					TMessagePacket packet = new TMessagePacket();
					packet.Symbol = contentArr[1];
					packet.Group = contentArr[2];
					packet.Account = contentArr[3];
					packet.Sales = contentArr[4];

					// Fills in the rest of the packet from the symbol, so the packet is complete
					// before the form receives it.
					lib.FillPacketBySymbol(packet);

					// miniTradePlusCount is static and shared by every 72052 window, and it only
					// ever rises. With a current value of 2, a fifth part of "3" sets it to 3,
					// while "1" leaves it at 2.
					if (contentArr.Length > 5 && lib.ConvertSafe<int>(contentArr[5]) > BRIVATIX72052.miniTradePlusCount)
					{
						BRIVATIX72052.miniTradePlusCount = lib.ConvertSafe<int>(contentArr[5]);
					}

					// On this path the packet reaches the form through Tag, not through SetSymbol
					// as on the UI-thread path.
					f72052.Tag = packet;
					f72052.Name = FormName;
					OpenLastForm(f72052);

					f72052.TopLevel = true;
					f72052.ShowDialog();
				});
				// A fresh GUID gives each window thread a distinct name.
				string name = Guid.NewGuid().ToString();
				thread.Name = name;
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				return;
			}

			string[] contentArray = FormName.Split('.');
			// The reuse search runs only when the name has at least five parts. It compares
			// symbol, group, account and sales; the optional count part is used only to raise the
			// shared count.
			if (contentArray.Length > 4)
			{
				//所有名子一樣
				foreach (Form form in Global.frmMain.OwnedForms)
				{
					string formName = form.GetType().Name;
					if (formName == "BRIVATIX72052")
					{
						// The Frm72052 field is overwritten by every 72052 form inspected,
						// matching or not. After a failed search it is replaced again at the
						// creation step below.
						Frm72052 = (BRIVATIX72052)form;
						if (Frm72052.Packet.Symbol == contentArray[1] && Frm72052.Packet.Group == contentArray[2] && Frm72052.Packet.Account == contentArray[3] && Frm72052.Packet.Sales == contentArray[4])
						{
							if (contentArray.Length > 5 && lib.ConvertSafe<int>(contentArray[5]) > BRIVATIX72052.miniTradePlusCount)
							{
								BRIVATIX72052.miniTradePlusCount = lib.ConvertSafe<int>(contentArray[5]);
							}
							// A hidden match is made visible again and re-attached to the tab
							// strip. Its symbol is not reset, because it already matches.
							Frm72052.Visible = true;
							Frm72052.SetFormsTab(FFormsTab);
							Frm72052.Show();
							return;
						}
					}
				}
			}

			// The window is shown before its symbol is known. With fewer than five name parts it
			// stays open with no symbol.
			Frm72052 = new BRIVATIX72052();
			Frm72052.Name = FormName;
			Frm72052.SetFormsTab(FFormsTab);
			Frm72052.Owner = this;
			Frm72052.Show();
			Frm72052.TopLevel = true;

			if (contentArray.Length < 5)
				return;

			TMessagePacket tPacket = new TMessagePacket();
			tPacket.Symbol = contentArray[1];
			tPacket.Group = contentArray[2];
			tPacket.Account = contentArray[3];
			tPacket.Sales = contentArray[4];
			lib.FillPacketBySymbol(tPacket);

			// SetSymbol comes before GetOpenCloseSetting and OpenLastForm, so both of those see
			// the new packet.
			Frm72052.SetSymbol(tPacket);
			Frm72052.GetOpenCloseSetting();
			OpenLastForm(Frm72052);
		}

		/// <summary>
		/// 複製小交易視窗
		/// </summary>
		/// <returns>Frm72052_2</returns>
		public BRIVATIX72052 Copy72052(DataTable SettingItem)
		{
			// Builds a separate window from a copy of the settings table, so later edits to either
			// table do not affect the other. The GUID suffix makes each copy's name unique.
			BRIVATIX72052 Frm72052_2 = new BRIVATIX72052();
			Frm72052_2.SettingItem = SettingItem.Copy();

			// Collects the four setting rows first and then removes them, so the copy does not
			// carry over these items.
			DataRow[] drs = Frm72052_2.SettingItem.Select("ItemText  in ('ShowBRIVATIX74012','ShowBRIVATIX74053','ShowBRIVATIX74051','MPlusGroupID')");
			for (int i = 0; i < drs.Length; i++)
			{
				Frm72052_2.SettingItem.Rows.Remove(drs[i]);
			}
			Frm72052_2.Name = "BRIVATIX72052." + System.Guid.NewGuid().ToString();
			Frm72052_2.SetFormsTab(FFormsTab);
			Frm72052_2.Show();
			Frm72052_2.TopLevel = true;
			Frm72052_2.Owner = this;

			return Frm72052_2;
		}

		/// <summary>
		/// 連續注意單
		/// </summary>
		private void menuItem7704_Click(object sender, System.EventArgs e)
		{
			Open7704("");
		}

		public void Open7704(string FormName)
		{
			// Always creates a new form and overwrites the field; earlier 7704 windows stay open.
			// This window is not attached to the tab strip.
			Frm7704 = new BRIVATIX7704();
			Frm7704.Name = FormName;
			Frm7704.Show();
			Frm7704.TopLevel = true;
			Frm7704.Owner = this;
		}
		/// <summary>
		/// 線圖報價
		/// </summary>
		public void menuItem7105_Click(object sender, System.EventArgs e)
		{
			// Only one chart-quote window exists at a time. A second click focuses it instead of
			// opening another.
			if (Frm7105 == null || Frm7105.IsDisposed)
			{
				Frm7105 = new BRIVATIX7105();
				Frm7105.SetFormsTab(FFormsTab);
				#region 20140211　Fix：線圖報價畫面位置不固定
				Frm7105.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				#endregion

				Frm7105.Show();
				Frm7105.TopLevel = true;
				Frm7105.Owner = this;
			}
			else
			{
				Frm7105.Focus();
			}
		}

		/// <summary>
		/// 客戶群一年趨勢
		/// </summary>
		private void menuItem7806_Click(object sender, System.EventArgs e)
		{
			Global.TraderStatisticsInfo["7806"] = "1";
			if (Frm7806 == null || Frm7806.IsDisposed)
			{
				Frm7806 = new BRIVATIX7303_5();
				// A null sender means the call came from code, not the menu, and selects page 3
				// instead of page 9 of the shared 7303_5 form.
				if (sender == null)
				{
					Frm7806.SeletedPageIndex = 3;
				}
				else
				{
					Frm7806.SeletedPageIndex = 9;
				}
				Frm7806.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				Frm7806.Show();
				Frm7806.TopLevel = true;
				Frm7806.Owner = this;
			}
			else
			{
				Frm7806.Focus();
			}
		}

		/// <summary>
		/// 客戶群清算曲線圖
		/// </summary>
		private void menuItem7807_Click(object sender, System.EventArgs e)
		{
			if (Frm7807 == null || Frm7807.IsDisposed)
			{
				Frm7807 = new BRIVATIX7303_5();
				// As in the 7806 handler, a null sender selects page 14 and a menu click selects
				// page 15.
				if (sender == null)
				{
					Frm7807.SeletedPageIndex = 14;
				}
				else
				{
					Frm7807.SeletedPageIndex = 15;
				}
				Frm7807.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				Frm7807.Show();
				Frm7807.TopLevel = true;
				Frm7807.Owner = this;
			}
			else
			{
				Frm7807.Focus();
			}
		}


		/// <summary>
		/// 時報表
		/// </summary>
		private void menuItem7226_Click(object sender, System.EventArgs e)
		{
			Global.TraderStatisticsInfo["7226"] = "1";
			// No reuse check here: every click opens another hourly report.
			Frm7226 = new BRIVATIX7226();
			Frm7226.SetFormsTab(FFormsTab);
			Frm7226.Show();
			Frm7226.TopLevel = true;
			Frm7226.Owner = this;
		}

		private void menuItem7407_Click(object sender, System.EventArgs e)
		{
			// The chart window runs a modal loop on its own background thread, so it does not keep
			// the process alive at exit. The th and cf fields hold only the latest one, while
			// Global.ThreadList keeps every thread started.
			th = new Thread(() =>
			{
				cf = new ChartForm();
				cf.TopLevel = true;
				cf.ShowDialog();
			});
			th.IsBackground = true;
			th.Start();
			Global.ThreadList.Add(th);
		}

		/// <summary>
		/// 瀏覽／交易表單
		/// </summary>
		private void menuItem7213_Click(object sender, System.EventArgs e)
		{
			// CheckOpenedFormsCount returns false to block opening, and nothing happens then.
			if (!CheckOpenedFormsCount())
			{
				return;
			}

			if (Frm7213 == null || Frm7213.IsDisposed)
			{
				Frm7213 = new BRIVATIX7213();
				Frm7213.SetFormsTab(FFormsTab);
				Frm7213.Show();
				Frm7213.TopLevel = true;
				Frm7213.Owner = this;
			}
			else
			{
				Frm7213.Focus();
			}
		}


		/// <summary>
		/// 獲利表
		/// </summary>
		private void menuItem7313_Click(object sender, System.EventArgs e)
		{
			if (Frm7313 == null || Frm7313.IsDisposed)
			{
				Frm7313 = new BRIVATIX7303_5();
				Frm7313.SetFormsTab(FFormsTab);
				// Page 11 of the shared 7303_5 form is the profit table.
				Frm7313.SeletedPageIndex = 11;
				Frm7313.Show();
				Frm7313.TopLevel = true;
				Frm7313.Owner = this;
			}
			else
			{
				Frm7313.Focus();
			}
		}

		/// <summary>
		/// 選擇權即時成交明細
		/// </summary>
		private void menuItem7227_Click(object sender, System.EventArgs e)
		{
			if (Frm7227 == null || Frm7227.IsDisposed)
			{
				Frm7227 = new BRIVATIX7227();
				Frm7227.SetFormsTab(FFormsTab);
				Frm7227.Show();
				Frm7227.TopLevel = true;
				Frm7227.Owner = this;
			}
			else
			{
				Frm7227.Focus();
			}
		}

		/// <summary>
		/// 母單傳送程式
		/// </summary>
		private void menuItem7228_Click(object sender, EventArgs e)
		{
			string prg_id = "";
			// The trader subtype chooses which server-ID key is read: "外法" uses FixomsSvrID, and
			// every other subtype uses the 內法 key.
			if (Global.Trader.SubType == "外法")
			{
				prg_id = ByServer.Get("lib", "FixomsSvrID");
				
			}
			else
			{
				prg_id = ByServer.Get("lib", "FixomsSvrID內法");
			}
		
			// The path is relative to the working directory, for example ./ini/<id>.ini. When the
			// file is missing the rewrite is skipped and FIXOMS still starts.
			string strPath = Path.Combine(".", "ini", prg_id + ".ini");
			string line = "";
			StringBuilder _sb = new StringBuilder();
			if (File.Exists(strPath))
			{
				// Copies the file line by line. The line right after each ";@ID" marker is
				// replaced with the login text in brackets, so ";@ID" followed by "[OLD]" becomes
				// ";@ID" followed by "[login]".
				bool bNextLine = false;
				using (StreamReader sr = new StreamReader(strPath))
				{
					// The loop really ends when ReadLine returns null at end of file; int.MaxValue
					// is only an outer bound.
					for (int i = 0; i < int.MaxValue; i++)
					{
						line = sr.ReadLine();

						if (line == null)
						{
							break;
						}

						if (bNextLine)
						{
							line = "[" + Global.Trader.BRIVATIXLoginText + "]";
							//已找到第1個ID並修改,不再尋找
							bNextLine = false;
						}


						// The marker test runs after the replacement, so the marker line itself is
						// kept and only the line after it changes.
						if (line.Trim() == ";@ID")
						{
							bNextLine = true;
						}
						_sb.AppendLine(line);
					}
				}

				// The reader is closed before this point, and the writer then overwrites the whole
				// file with the buffered text.
				using (StreamWriter objCsWriter = new StreamWriter(strPath))
				{
					objCsWriter.WriteLine(_sb.ToString());
				}
			}
			// FIXOMS gets the main form before SYSStartJAS is called.
			FIXOMS.Global.SetBRIVATIXForm(this);
			Logger.TraceLogFlush(Global.Trader.SubType + " FixomsSvrID "+ prg_id);
			if (FIXOMS.Global.SYSStartJAS(Global.Trader.BRIVATIXLoginText, prg_id))
			{
				// Removing the handler before adding it keeps exactly one subscription, even if
				// the menu item is clicked repeatedly after successful starts.
				FIXOMS.Global.evnCallBRIVATIXOrder -= new FIXOMS.Global.dlgBRIVATIXOrder(this.dlgBRIVATIXOrderForFIXOMASFO_CallBRIVATIX);
				FIXOMS.Global.evnCallBRIVATIXOrder += new FIXOMS.Global.dlgBRIVATIXOrder(this.dlgBRIVATIXOrderForFIXOMASFO_CallBRIVATIX);
			}
			else
			{
				MessageBox.Show("開啟母單失敗!");
			}
		}
		public void dlgBRIVATIXOrderForFIXOMASFO_CallBRIVATIX(DataRow dr, string MsgFlag)
		{
			try
			{
				// A null row is the signal to close every manual-order window and empty the map.
				if (dr == null)
				{
					foreach (var item in ListIDOrderForm)
					{
						if (item.Value != null && !item.Value.IsDisposed)
						{
							item.Value.Close();
						}
					}
					ListIDOrderForm.Clear();
					return;
				}
				bool OpenNew = false;
				// Only MsgFlag "0" may create a window. Any other flag can only update a window
				// that is already open.
				if (MsgFlag == "0")
					OpenNew = true;
				string Account = dr["RealAccount"].ToString();//實體帳號
				string SubAccount = dr["SubAccount"].ToString();//副帳號
				string brivatix_symbol = dr["StockID"].ToString();
				string brivatix_order_no = dr["OrderID"].ToString();//ID
				string brivatix_trader = dr["Trader"].ToString();
				string brivatix_OrderQty = dr["OrderQty"].ToString();//OrderQty
				string brivatix_AvgPx = dr["AvgPx"].ToString();//平均成交價
				string brivatix_CumQty = dr["CumQty"].ToString();//成交數量
				string brivatix_Side = dr["Side"].ToString();//多空
				string brivatix_OrdStatus = dr["OrdStatus"].ToString();//動做 0開 1改 2成交 3刪光
				string brivatix_OrdType = dr["OrdType"].ToString();//市價，限價
				string brivatix_Price = dr["Price"].ToString();

				// An empty sub-account becomes "0000". That value is then used as the packet's
				// Sales and in the account lookup below.
				if (SubAccount == "")
				{
					SubAccount = "0000";
				}
				bool bOpenNew = false;
				Logger.TraceLogFlush("[MO]開啟視窗", MsgFlag, Account, SubAccount, brivatix_symbol, brivatix_order_no, brivatix_trader, brivatix_OrderQty, brivatix_AvgPx, brivatix_CumQty, brivatix_Side, brivatix_OrdStatus);

				// && binds tighter than ||, so this reads as: status is not 0, 1 or 2, or the
				// trader is empty.
				if (brivatix_OrdStatus != "0" && brivatix_OrdStatus != "1" && brivatix_OrdStatus != "2" || brivatix_trader == "")
				{
					if (CDWizardList.cdList != null && CDWizardList.cdList.Rows.Count > 0)
					{
						//特殊條件，暫停中
						if (CDWizardList.cdList.Select("SNID='" + brivatix_order_no.Replace("'", "''") + "'").Length != 0 && brivatix_trader != "")
						{
							DataRow[] drcd = CDWizardList.cdList.Select("SNID='" + brivatix_order_no.Replace("'", "''") + "'");

							string OrderType = string.Empty;
							// Maps the status code to a label that is used only in the log and
							// message text: 3 or 4 is cancel, 6 is waiting cancel, 5 is change,
							// and anything else is other.
							if (brivatix_OrdStatus == "3" || brivatix_OrdStatus == "4")
							{
								OrderType = "取消";
							}
							else if (brivatix_OrdStatus == "6")
							{
								OrderType = "等待取消";
							}
							else if (brivatix_OrdStatus == "5")
							{
								OrderType = "異動";
							}
							else
							{
								OrderType = "其他";
							}
							Logger.TraceLogFlush(string.Format("[MO]收到{0}指令,暫停執行。", OrderType), MsgFlag, Account, SubAccount, brivatix_symbol, brivatix_order_no, brivatix_trader, brivatix_OrderQty, brivatix_AvgPx, brivatix_CumQty, brivatix_Side, brivatix_OrdStatus);

							// A non-cancel status moves the row to "-8" (paused) once, showing a
							// message box. A cancel status (3 or 4) moves the row to "-9" unless
							// it is already there. For example, status "5" on a row at "0" gives
							// "-8", while status "3" on the same row gives "-9".
							if (drcd[0]["Status"].ToString() != "-8" && brivatix_OrdStatus != "3" && brivatix_OrdStatus != "4")
							{
								drcd[0]["Status"] = "-8";
								lib.ShowErrorBox(string.Format("收到 Manual Order {0} {1}指令,暫停執行。", brivatix_order_no, OrderType));
							}
							else if (drcd[0]["Status"].ToString() != "-9")
							{
								if (brivatix_OrdStatus == "3" || brivatix_OrdStatus == "4")
								{
									drcd[0]["Status"] = "-9";
									lib.ShowErrorBox(string.Format("收到 Manual Order {0} {1}指令,做廢。", brivatix_order_no, OrderType));
								}
							}
							// Only status 5 goes on to update the window; every other status stops
							// once the row is marked.
							if (brivatix_OrdStatus != "5")
							{
								return;
							}
						}
					}

					// An empty trader always stops here, whether or not a conditional row was
					// found.
					if (brivatix_trader == "")
					{
						Logger.TraceLogFlush("[MO]收到空白Trader指令。", MsgFlag, Account, SubAccount, brivatix_symbol, brivatix_order_no, brivatix_trader, brivatix_OrderQty, brivatix_AvgPx, brivatix_CumQty, brivatix_Side, brivatix_OrdStatus);
						return;
					}
				}
				BRIVATIX72052 Frm72052;
				if (ListIDOrderForm.ContainsKey(brivatix_order_no))
				{
					Frm72052 = ListIDOrderForm[brivatix_order_no];
					// A closed window for a known order is rebuilt under the same key, but only on
					// MsgFlag "0".
					if (Frm72052 == null || Frm72052.IsDisposed)
					{
						if (!OpenNew)
							return;
						Frm72052 = new BRIVATIX72052();
						ListIDOrderForm[brivatix_order_no] = Frm72052;
						Frm72052.Text = brivatix_order_no;
						Frm72052.SetFormsTab(FFormsTab);
						Frm72052.isManualOrder = true;//20150806
						Frm72052.isCDOrder = false;//20150806
						Frm72052.Show();
						Frm72052.TopMost = true;
						Frm72052.Owner = Global.frmMain;
						Frm72052.Is顯示右上小框 = false;
						bOpenNew = true;
						Logger.TraceLogFlush("[MO]重開已存視窗");
					}
					else if (brivatix_OrdStatus != "0" && brivatix_OrdStatus != "1" && brivatix_OrdStatus != "2" && brivatix_OrdStatus != "5" || brivatix_trader == "")
					{
						Frm72052.Close();
						Frm72052 = null;
						Logger.TraceLogFlush("[MO]關閉視窗", MsgFlag, Account, SubAccount, brivatix_symbol, brivatix_order_no, brivatix_trader, brivatix_OrderQty, brivatix_AvgPx, brivatix_CumQty, brivatix_Side, brivatix_OrdStatus);
						return;
					}
				}
				else
				{
					// A new order ID needs all three: MsgFlag "0", a status of 0, 1, 2 or 5, and a
					// non-empty trader.
					if (!OpenNew)
						return;
					if (brivatix_OrdStatus != "0" && brivatix_OrdStatus != "1" && brivatix_OrdStatus != "2" && brivatix_OrdStatus != "5")
						return;
					if (brivatix_trader == "")
						return;

					ListIDOrderForm.Add(brivatix_order_no, new BRIVATIX72052());
					Frm72052 = ListIDOrderForm[brivatix_order_no];
					Frm72052.Text = brivatix_order_no;
					Frm72052.SetFormsTab(FFormsTab);
					Frm72052.isManualOrder = true;//20150806
					Frm72052.isCDOrder = false;//20150806
					Frm72052.Show();
					Frm72052.TopMost = true;
					Frm72052.Owner = Global.frmMain;
					Frm72052.Is顯示右上小框 = false;
					bOpenNew = true;
					Logger.TraceLogFlush("[MO]新開視窗");
				}
				// The one-time setup runs only for a window created by this call. Later rows for
				// the same order skip straight to the quantity and price updates.
				if (bOpenNew)
				{
					TMessagePacket tPacket = new TMessagePacket();
					tPacket.Symbol = brivatix_symbol;
					// The group is set to "?" because manual orders come with account and
					// sub-account only.
					tPacket.Group = "?";
					tPacket.Account = Account;
					tPacket.Sales = SubAccount;
					//20150806
					Frm72052.isManualOrder = true;
					Frm72052.Name = brivatix_order_no;
					Frm72052.miniTradePlus1.AvgMark = false;
					lib.FillPacketBySymbol(tPacket);
					Logger.TraceLogFlush("FillPacketBySymbol");
					Frm72052.SetSymbol(tPacket);
					Logger.TraceLogFlush("SetSymbol(Packet);");
					//20150806
					Frm72052.panel1.Height = 55;//brivatix1.6
					Frm72052.panel2.Visible = false;
					Frm72052.comOpenClose.Top = 33;//brivatix1.6
					Frm72052.cbxInside.Top = 33;
					Frm72052.tlpLot.Top = 29;//brivatix1.6
					Frm72052.btnLock.Visible = true;
					Frm72052.btnCopy.Visible = false;
					Frm72052.btnMakeGroup.Visible = false;
					Frm72052.btnHide.Visible = false;
					Frm72052.flpFunBtm.Visible = true;
					Frm72052.btnTopMost.Visible = false;
					Frm72052.panel5.Visible = false;
					Frm72052.UcGroupAccount.Visible = false;
					// Zero heights on the first three rows of the layout collapse those sections,
					// and row 4 is fixed at 42.
					Frm72052.tableLayoutPanel1.RowStyles[0].Height = 0;
					Frm72052.tableLayoutPanel1.RowStyles[1].Height = 0;
					Frm72052.tableLayoutPanel1.RowStyles[2].Height = 0;
					Frm72052.tableLayoutPanel1.RowStyles[4].Height = 42;

					Frm72052.Text = "母單:" + brivatix_order_no + " 帳號:" + Account + "-" + SubAccount;
					Frm72052.SetFormsTab(FFormsTab);
					Frm72052.miniTradePlus1.ManualOrderListID = brivatix_order_no;
					Frm72052.miniTradePlus1.ManualOrderGroupListID = string.Empty;
					Frm72052.miniTradePlus1.ManualOrderAccount = Account;
					Frm72052.miniTradePlus1.ManualOrderSalesid = SubAccount;
					Logger.TraceLog("[MO][72052]" + Frm72052.Text);
					// The replacement label and panel have no parent, so position updates written
					// to them never appear on screen.
					Frm72052.miniTradePlus1.lblPosition = new Label();//不顯示部位
					Frm72052.miniTradePlus1.panel1 = new Panel();//不顯示部位
					Frm72052.miniTradePlus1.isManualOrder = true;
					Frm72052.miniTradePlus1.isManualOrderGroup = false;
					// The branch comes from the first row in Global.DsAccount whose account and
					// sales_id match. If no row matches, ManualOrderBranch is left as it was.
					// ChangeAccount runs afterwards in both cases.
					DataView dvAcc = new DataView(Global.DsAccount.Tables[0], "account ='" + Frm72052.miniTradePlus1.ManualOrderAccount.Replace("'", "''") + "' and sales_id='" + Frm72052.miniTradePlus1.ManualOrderSalesid.Replace("'", "''") + "'", "", DataViewRowState.CurrentRows);
					if (dvAcc.Count > 0)
					{
						Frm72052.miniTradePlus1.ManualOrderBranch = dvAcc[0]["branch"].ToString();
					}
					Frm72052.miniTradePlus1.ChangeAccount();
				}
				// Every accepted row refreshes side and quantities, whether the window is new or
				// existing.
				Frm72052.miniTradePlus1.ManualSide = brivatix_Side;
				Frm72052.miniTradePlus1.ManualCumQty = lib.ConvertSafe<int>(brivatix_CumQty);
				Frm72052.miniTradePlus1.ManualOrderQty = lib.ConvertSafe<int>(brivatix_OrderQty);
				// OrdType "2" carries a limit price. It is stored only when it parses as a double;
				// otherwise the previous limit is kept.
				if (brivatix_OrdType == "2")
				{
					double checkDouble;
					if (!string.IsNullOrEmpty(brivatix_Price) && double.TryParse(brivatix_Price, out checkDouble))
					{
						checkDouble = lib.ConvertSafe<double>(brivatix_Price);
						Frm72052.miniTradePlus1.ManualPriceLimit = brivatix_Price;
					}
				}
				Frm72052.Is顯示右上小框 = false;
				Logger.TraceLogFlush("[MO]PreAvgPx");
				Frm72052.ChangeAvgPrice(brivatix_AvgPx);
				Logger.TraceLogFlush("[MO]PreOrderQty");
				Frm72052.ChangeOrderQty(brivatix_OrderQty);
				Logger.TraceLogFlush("[MO]PreCumQty");
				// Side "2" shows the filled quantity as negative, so a CumQty of 5 is shown as
				// "-5".
				if (Frm72052.miniTradePlus1.ManualSide == "2")
				{
					Frm72052.ChangeCumQty("-" + brivatix_CumQty);
				}
				else
				{
					Frm72052.ChangeCumQty(brivatix_CumQty);
				}
				Frm72052.Focus();
				Logger.TraceLogFlush("[MO]Focus");
				// The CD wizard is opened and saved once per window. The cast that follows relies
				// on btnCDWizard_Click having stored a CDWizard2 as the first control under this
				// key.
				if (!Frm72052.wizardForm.ContainsKey(BRIVATIX72052.Wizards.CDWizard2.ToString()))
				{
					Frm72052.btnCDWizard_Click(null, null);
					((CDWizard2)Frm72052.wizardForm[BRIVATIX72052.Wizards.CDWizard2.ToString()].Controls[0]).btnSave_Click(null, null);
					Logger.TraceLogFlush("[MO]CDWizard");
				}
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// 群管理
		/// </summary>
		private void menuItem7314_Click(object sender, System.EventArgs e)
		{
			// Single instance of the group-management window.
			if (Frm7314 == null || Frm7314.IsDisposed)
			{
				Frm7314 = new BRIVATIX7314();
				Frm7314.SetFormsTab(FFormsTab);
				Frm7314.Show();
				Frm7314.TopLevel = true;
				Frm7314.Owner = this;
			}
			else
			{
				Frm7314.Focus();
			}
		}

		private void menuItem7303_7_Click(object sender, System.EventArgs e)
		{
			// Page 12 of the shared 7303_5 form; one instance, stored in its own field.
			Global.TraderStatisticsInfo["7303_7"] = "1";
			if (Frm7303_7 == null || Frm7303_7.IsDisposed)
			{
				Frm7303_7 = new BRIVATIX7303_5();
				Frm7303_7.SetFormsTab(FFormsTab);
				Frm7303_7.SeletedPageIndex = 12;
				Frm7303_7.Show();
				Frm7303_7.TopLevel = true;
				Frm7303_7.Owner = this;
			}
			else
			{
				Frm7303_7.Focus();
			}
		}

		private void menuItem7303_8_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Double-clicking the tray icon toggles between minimized and normal. Afterwards the
		/// "顯示主選單" setting, if it exists, decides whether the main form stays visible; otherwise it
		/// is shown.
		/// </summary>
		private void nlnSystemBar_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (WindowState == FormWindowState.Minimized)
			{
				Visible = true;
				WindowState = FormWindowState.Normal;
				//20150227
				if (Global.MainFrmSettig.CheckSettingItemExist("顯示主選單"))
				{
					Visible = Global.MainFrmSettig.GetSettingItem<bool>("顯示主選單");
				}
				else
				{
					Visible = true;
				}
			}
			else
			{
				Visible = true;
				WindowState = FormWindowState.Minimized;
				//20150227
				if (Global.MainFrmSettig.CheckSettingItemExist("顯示主選單"))
				{
					Visible = Global.MainFrmSettig.GetSettingItem<bool>("顯示主選單");
				}
				else
				{
					Visible = true;
				}
			}
		}

		private void menuItemTest_Click(object sender, System.EventArgs e)
		{
			// The TxtQuote object is created and loaded once, and each later click replays it.
			if (t == null)
			{
				t = new TxtQuote();
				t.Load();
			}
			t.Play();
		}

		private void menuItem7315_Click(object sender, System.EventArgs e)
		{
			Open7315("");
		}

		/// <summary>
		/// 多商品彙總表
		/// </summary>
		/// <param name="FormName"></param>
		public void Open7315(string FormName)
		{
			// The window name is always "BRIVATIX7315.Open", whatever FormName is passed.
			Global.TraderStatisticsInfo["7315"] = "1";
			if (Frm7315 == null || Frm7315.IsDisposed)
			{
				Frm7315 = new BRIVATIX7315();
				Frm7315.Name = "BRIVATIX7315.Open";
				Frm7315.SetFormsTab(FFormsTab);
				Frm7315.Show();
				Frm7315.TopLevel = true;
				Frm7315.Owner = this;
			}
			else
			{
				Frm7315.Focus();
			}
		}

		/// <summary>
		/// 台股/期貨多商品彙總表
		/// </summary>
		private void menuItem7229_Click(object sender, System.EventArgs e)
		{//ADDv9.4
			Open7229("BRIVATIX7229");
		}

		public void Open7229(string FormName)
		{//ADDv9.4
			if (Frm7229 == null || Frm7229.IsDisposed)
			{
				// Unlike most handlers here, the usage flag is set only when a new window is
				// created.
				Global.TraderStatisticsInfo["7229"] = "1";
				Frm7229 = new BRIVATIX7229();
				Frm7229.Name = FormName;
				Frm7229.SetFormsTab(FFormsTab);
				Frm7229.Show();
				Frm7229.TopLevel = true;
				Frm7229.Owner = this;
			}
			else
			{
				Frm7229.Focus();
			}
		}

		/// <summary>
		/// 各類型負責人未沖銷部位彙總表
		/// </summary>
		private void menuItem7804_Click(object sender, System.EventArgs e)
		{//ADDv1.7 1.4
			// This summary window is not attached to the tab strip. It opens centered and topmost,
			// with both isAllLog and isUploadPrintScreen turned on.
			if (Frm7804 == null || Frm7804.IsDisposed)
			{
				Frm7804 = new BRIVATIX7804();
				Frm7804.StartPosition = FormStartPosition.CenterScreen;
				Frm7804.TopMost = true;
				Frm7804.isAllLog = true;
				Frm7804.isUploadPrintScreen = true;
				Frm7804.Show();
			}
			else
			{
				Frm7804.Focus();
			}
		}

		/// <summary>
		/// Double-clicking a tab toggles its form between minimized and normal. A bad cast or a
		/// missing selection is logged instead of being raised.
		/// </summary>
		private void FFormsTab_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				TFormsTab frmCheck = (TFormsTab)sender;
				TTabPage ttb = (TTabPage)frmCheck.TabPages[frmCheck.SelectedIndex];
				if (ttb.FForm.WindowState == System.Windows.Forms.FormWindowState.Minimized)
				{
					ttb.FForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
				}
				else
				{
					ttb.FForm.WindowState = System.Windows.Forms.FormWindowState.Minimized;
				}
			}
			catch (Exception ex)
			{
				Logger.TraceLogFlush("FFormsTab_MouseDoubleClick " + ex.ToString());
			}
		}

		private void menuItem7230_Click(object sender, System.EventArgs e)
		{
			Open7230("BRIVATIX7230");
		}

		/// <summary>
		/// 線上更新狀態
		/// </summary>
		/// <param name="FormName"></param>
		public void Open7230(string FormName)
		{
			// Every call opens a new update-status window; there is no reuse check.
			Global.TraderStatisticsInfo["7230"] = "1";
			BRIVATIX7230 brivatixFrm = new BRIVATIX7230();
			brivatixFrm.Name = FormName;
			brivatixFrm.SetFormsTab(FFormsTab);
			brivatixFrm.Show();
			brivatixFrm.TopLevel = true;
			brivatixFrm.Owner = this;
		}

		private void btnQ1M_Click(object sender, EventArgs e)
		{
			// The quick buttons forward to menu handlers with a null sender, which is the same way
			// code-driven calls are marked elsewhere in this class.
			menuItem7205_Click(null, null);
		}

		private void btnQ2MP_Click(object sender, EventArgs e)
		{
			menuItem72052_Click(null, null);
		}

		private void btnQ3O_Click(object sender, EventArgs e)
		{
			menuItem7301_Click(null, null);
		}

		private void btnQ4T_Click(object sender, EventArgs e)
		{
			menuItem7302_Click(null, null);
		}

		private void btnQ5L_Click(object sender, EventArgs e)
		{
			menuItem7303_Click(null, null);
		}

		private void btnQ6M_Click(object sender, EventArgs e)
		{
			menuItem7309_Click(null, null);
		}

		private void btnQ7E_Click(object sender, EventArgs e)
		{
			menuItem7804_Click(null, null);
		}
		private void menuItem7240_Click(object sender, EventArgs e)
		{//ADDv9.4

			Open7240("BRIVATIX7240");
		}
		public void Open7240(string FormName)
		{//ADDv9.4
			// Like 7230, every call creates another instance.
			Global.TraderStatisticsInfo["7240"] = "1";
			BRIVATIX7240 brivatixFrm = new BRIVATIX7240();
			brivatixFrm.Name = FormName;
			brivatixFrm.SetFormsTab(FFormsTab);
			brivatixFrm.Show();
			brivatixFrm.TopLevel = true;
			brivatixFrm.Owner = this;
		}

		/// <summary>
		/// YMF重要訊息
		/// </summary>
		private void menuItemYMFMSG_Click(object sender, System.EventArgs e)
		{//ADDv6.1
			// Shows the one shared message window held in Global.BrivatixMsg.
			Global.BrivatixMsg.Show();
		}

		static string uid = "";

		static string pwd = "";

		static bool from_brivatix_update = false;//20150709

		static int TimesHBeat = 0;

		private void btnQ8C_Click(object sender, EventArgs e)
		{
			// A modal symbol picker owned by the main form. Cross futures are always listed, and
			// custom products only when the global option is on.
			new BRIVATIX_Symbol()
			{
				IsShowCrossFutures = true,
				IsShowFlex = Global.is啟用客製化商品,
			}.ShowDialog(this);
		}

		private void menuItem7231_Click(object sender, System.EventArgs e)
		{
			Global.TraderStatisticsInfo["7231"] = "1";
			// The usage flag is recorded even when CheckOpenedFormsCount blocks opening.
			if (!CheckOpenedFormsCount()) return;

			if (Frm7224CD == null || Frm7224CD.IsDisposed)
			{
				Frm7224CD = new CDWizardList();
				Frm7224CD.SetFormsTab(FFormsTab);
				Frm7224CD.Show();
				Frm7224CD.TopLevel = true;
				Frm7224CD.Owner = this;
			}
			else
			{
				// An existing list window is re-attached to the tab strip, shown again if hidden,
				// re-owned and focused, instead of being rebuilt.
				Frm7224CD.SetFormsTab(FFormsTab);
				if (!Frm7224CD.Visible)
					Frm7224CD.Show();
				Frm7224CD.TopLevel = true;
				Frm7224CD.Owner = this;
				Frm7224CD.Focus();
			}
		}

		private void menuItem7232_Click(object sender, EventArgs e)
		{

		}

		private void menuItemOFFICIAL_Click(object sender, EventArgs e)
		{
			// Opens a fixed web address with the system's default handler.
			System.Diagnostics.Process.Start("https://www.futures-broker.example/");
		}


		private void menuItem7320_Click(object sender, EventArgs e)
		{
			Global.TraderStatisticsInfo["7320"] = "1";
			// Same reuse path as the conditional-order list: a hidden window is shown again rather
			// than recreated.
			if (Frm7320 == null || Frm7320.IsDisposed)
			{
				Frm7320 = new BRIVATIX7320();
				Frm7320.SetFormsTab(FFormsTab);
				Frm7320.Show();
				Frm7320.TopLevel = true;
				Frm7320.Owner = this;
			}
			else
			{
				Frm7320.SetFormsTab(FFormsTab);
				if (!Frm7320.Visible)
					Frm7320.Show();
				Frm7320.TopLevel = true;
				Frm7320.Owner = this;
				Frm7320.Focus();

			}
		}
	}
}
