/*
 * Shows a live table of open positions from Global.OIReport, limited to the account, trader and
 * symbol combinations listed in the "組合商品" setting, sorted by group and then by sort id.
 * DataBinding tags matching rows with GroupID, SortID and an optional Set ratio, and parks records
 * for rows that do not exist yet until a GotTrade_7205 event brings them. OIReport_GotTrade_7205
 * recomputes the SetDiff column as Lots divided by Set. A 250 ms timer sums five columns per
 * GroupID, using column indexes captured in TitleBarButton_SettingChange. Load must therefore run
 * settings, binding and grid setup before the timer starts and the trade event is subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Linq;
using System.Text;

using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
	/// <summary>
	/// 統計期貨未平倉狀況(依帳號,自訂).
	/// </summary>
	public class BRIVATIX7315 : TBrivatixForm
	{
		/// <summary>
		/// Subtotal timer; it is created in Load, restarted after each tick by its own handler, and
		/// nulled in FormClosing.
		/// </summary>
		System.Timers.Timer CheckTimer;
		/// <summary>
		/// Holds the account + trader + symbol text of the most recent trade event, built the same
		/// way as the dictionary keys below.
		/// </summary>
		string key = "";
		/// <summary>
		/// Group records from the setting whose row is not yet in Global.OIReport; the key is
		/// account, trader and symbol joined with no separator, and the value is the whole
		/// comma-split record (group id, sort id, account, trader, symbol, optional Set).
		/// </summary>
		Dictionary<string, string[]> xx尚未交易商品 = new Dictionary<string, string[]>();
		/// <summary>
		/// Grid column indexes summed by the subtotal timer; they stay 0 until
		/// TitleBarButton_SettingChange reads them from the named columns.
		/// </summary>
		int totalOn = 0, Lots = 0, xx報酬率 = 0, xx市值 = 0, xx成本 = 0;
		/// <summary>
		/// Index of the GroupID column; the subtotals group on it from this column to this column.
		/// </summary>
		int groupOn = 0;

		private System.ComponentModel.IContainer components;
		private C1.Win.C1FlexGrid.C1FlexGrid GridOIReport;
		private System.Windows.Forms.ContextMenu contextMenu2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnSetting;

		#region 建構函數

		/// <summary>
		/// The grid is created by InitializeComponent, so the base-form hook-up that follows must
		/// come after it.
		/// </summary>
		public BRIVATIX7315()
		{
			Is顯示右上小框 = false;
			
			InitializeComponent();

			// Registers the grid with the base form's grid handling, passing no first menu and
			// contextMenu2 as the second.
			AddFlexGridEvent(GridOIReport, (ContextMenu)null, contextMenu2);
		}

		#endregion

		#region 事件涵式


		/// <summary>
		/// Order matters: the setting items must exist before DataBinding reads "組合商品", and the
		/// grid must be styled before the column indexes are captured for the timer.
		/// </summary>
		void BRIVATIX7315_Load(object sender, EventArgs e)
		{
			LoadFormSetting();
			// false keeps any stored values instead of resetting them to the defaults.
			SettingInit(false);	//設定初始值

			DataBinding();	//資料繫結

			// Runs the grid setup again after DataBinding has already run it once, so styles and
			// the draw handler are applied on both passes.
			ShowGridOIReport();	//結果表格初始設定
			
			// Sets the font and stores the Profit, Lots, GroupID, 報酬率, 市值 and 成本 column indexes
			// that CheckTimer_Elapsed passes to Subtotal.
			TitleBarButton_SettingChange();
			
			CheckTimer = new System.Timers.Timer();
			// AutoReset stays true, but the handler stops the timer on entry and starts it again
			// on exit, so ticks cannot overlap while one is waiting on the UI thread.
			CheckTimer.AutoReset = true;
			CheckTimer.Interval = 250;
			CheckTimer.Elapsed += CheckTimer_Elapsed;
			CheckTimer.Start();
			// Runs one tick at once so the subtotals appear without waiting 250 ms.
			CheckTimer_Elapsed(null, null);

			// Subscribed last, so a trade cannot arrive before the pending-record dictionary and
			// the bound view exist; FormClosing removes it.
			OIReport.GotTrade_7205 += OIReport_GotTrade_7205;
		}

		/// <summary>
		/// Recomputes SetDiff for a set of rows; with a null argument it covers every row with Lots
		/// &gt; 0, otherwise the rows for the trade's account, trader and symbol.
		/// </summary>
		void OIReport_GotTrade_7205(DataRow Arg0)
		{
			DataRow[] rs;
			// The null case is used by DataBinding to refresh every open row after regrouping;
			// rows with zero Lots are left untouched.
			if (Arg0 == null)
			{
				rs = Global.OIReport.Select("[Lots]>0");
			}
			else
			{
				// Matches on the trade row's acno, sales_id and Sym fields against the Account,
				// Trader and Symbol columns of the report table.
				rs = Global.OIReport.Select("[Account]='" + Arg0["acno"].ToString() + "' AND [Trader]='" + Arg0["sales_id"].ToString() + "' AND [Symbol]='" + Arg0["Sym"].ToString() + "' ");
				key = Arg0["acno"].ToString() + Arg0["sales_id"].ToString() + Arg0["Sym"].ToString();
				// A group record parked by DataBinding is applied once its row exists: GroupID,
				// SortID and, when the record has a sixth field, Set are copied to the first
				// match, and the entry is removed so this runs only once per key.
				if (xx尚未交易商品.ContainsKey(key))
				{
					rs[0]["GroupID"] = xx尚未交易商品[key][0];
					rs[0]["SortID"] = xx尚未交易商品[key][1];
					// Records with five fields carry no Set, so the row keeps whatever Set value
					// it already had.
					if (xx尚未交易商品[key].Length > 5)
					{
						rs[0]["Set"] = xx尚未交易商品[key][5];
					}
					xx尚未交易商品.Remove(key);
					// The new row changes the grid contents, so column widths are measured again.
					SetFontSize(GridOIReport);
				}
			}

			double a = 0;
			double b = 0;
			foreach(DataRow r in rs)
			{
				b = lib.ConvertSafe<double>(r["Lots"]);
				a = lib.ConvertSafe<double>(r["Set"]);
				// A zero or unparsable Lots or Set shows "--" rather than dividing. Example: Lots
				// 0 with Set 3 gives "--".
				if (b == 0 || a == 0)
				{
					r["SetDiff"] = "--";
				}
				else
				{
					// Example: Lots 10 with Set 3 gives 10 / 3 = 3.333…, which rounds to one
					// decimal, so "3.3" is stored as text.
					r["SetDiff"] = (Math.Round(b / a, 1).ToString());
				}
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread, so all grid work is marshalled to the UI thread with
		/// Invoke.
		/// </summary>
		void CheckTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Stopped first so another tick cannot start while this one is blocked inside Invoke.
			CheckTimer.Stop();
			try
			{
				// After disposal Invoke cannot run, so the tick ends here; this return skips the
				// restart below, so the timer stays stopped.
				if (this.IsDisposed)
				{
					return;
				}
				this.Invoke(new MethodInvoker(delegate()
				{
					// Each call sums one column over rows grouped by the GroupID column, at
					// outline level 0 with an empty caption; the five calls cover Profit, Lots,
					// 報酬率, 市值 and 成本.
					GridOIReport.Subtotal(AggregateEnum.Sum, 0, groupOn, groupOn, totalOn, "");
					GridOIReport.Subtotal(AggregateEnum.Sum, 0, groupOn, groupOn, Lots, "");
					GridOIReport.Subtotal(AggregateEnum.Sum, 0, groupOn, groupOn, xx報酬率, "");
					GridOIReport.Subtotal(AggregateEnum.Sum, 0, groupOn, groupOn, xx市值, "");
					GridOIReport.Subtotal(AggregateEnum.Sum, 0, groupOn, groupOn, xx成本, "");
				}
				));
			}
			catch { }
			// Restarted whether or not Invoke threw, because the empty catch swallows every
			// exception, including those raised while the form closes.
			CheckTimer.Start();
		}

		//初始設定
		private void SettingInit(bool setDefault)
		{
			// The two button items map to TitleBarButton_Button1 (group selection) and
			// TitleBarButton_Button2 (column setup); "字型大小" defaults to 12 and is used as a pixel
			// size.
			InitSettingItem("Button1", "選擇組合商品", "選擇", "true", setDefault);
			InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
			InitSettingItem("Int", "字型大小", "12", "true", setDefault);
			// The group list always passes false where the other items pass setDefault, so a
			// defaults request does not clear it.
			InitSettingItem("string", "組合商品", "", "false", false);
		}

		//資料繫結
		private void DataBinding()
		{
			// Clears every row's grouping first, so a record removed from the setting no longer
			// keeps its row in a group.
			foreach (DataRow r in Global.OIReport.Rows)
			{
				r["GroupID"] = "";
				r["SortID"] = 0;
			}

			string groupFilter = "";
			// The setting is a ';'-separated list of ','-separated records: group id, sort id,
			// account, trader, symbol and optional Set, for example "G1,1,ACC,T1,SYM,2".
			string[] groupInfi = this.GetSettingItem<string>("組合商品").Split(';');

			foreach (string i in groupInfi)
			{
				string[] groupDefine = i.Split(',');
				// The first record with fewer than three fields ends the whole loop, so a trailing
				// ';' (which yields one empty field) stops here, and any records after a short one
				// are not processed.
				if (groupDefine.Length < 3) { break; }

				//snapquote_future.symbol查不到code='REU' and month_market_code='201201', 但snapquote_option有。
				string symbol = new TMessagePacket() { Symbol = groupDefine[4] }.Symbol;
				if (symbol != groupDefine[4])
				{
					// Replace rewrites every occurrence of the old symbol text anywhere in the
					// setting string, not just in this record.
					this.SetSettingItem("組合商品", this.GetSettingItem<string>("組合商品").Replace(groupDefine[4], symbol));
					groupDefine[4] = symbol;
				}

				DataRow[] qr = Global.OIReport.Select("[Account]='" + groupDefine[2] + "' AND [Trader]='" + groupDefine[3] + "' AND [Symbol]='" + groupDefine[4] + "' ");
				// The group fields are copied only to the first matching row; when no row matches,
				// the record waits in the dictionary for a trade event.
				if (qr.Length != 0)
				{
					qr[0]["GroupID"] = groupDefine[0];
					qr[0]["SortID"] = groupDefine[1];
					if (groupDefine.Length > 5)
					{
						qr[0]["Set"] = groupDefine[5];
					}
				}
				else if (!xx尚未交易商品.ContainsKey(groupDefine[2] + groupDefine[3] + groupDefine[4]))
				{
					// Duplicate keys keep the first record seen; later records for the same
					// account, trader and symbol are not parked.
					xx尚未交易商品.Add(groupDefine[2] + groupDefine[3] + groupDefine[4], groupDefine);
				}

				// Every record adds its own OR clause, so its row shows even before GroupID is
				// set; the trailing "OR " is closed by the clause added after the loop.
				groupFilter = groupFilter + "([Account]='" + groupDefine[2] + "' AND [Trader]='" + groupDefine[3] + "' AND [Symbol]='" + groupDefine[4] + "')  OR ";
			}


			// Recomputes SetDiff for all open rows, now that Set values from the setting have been
			// applied.
			OIReport_GotTrade_7205(null);

			// Example with one record: "([Account]='ACC' AND [Trader]='T1' AND [Symbol]='SYM')  OR
			// GroupID <> '' ". With no records, only the GroupID test remains.
			groupFilter = groupFilter + "GroupID <> '' ";

			// Sorting by GroupID and then SortID keeps each group's rows together, which the
			// GroupID subtotals depend on.
			DataView dv = new DataView(Global.OIReport, groupFilter, "GroupID,SortID", DataViewRowState.CurrentRows);

			// Rebinding replaces the grid's columns from the view, so the column setup and width
			// measuring must run again afterwards.
			GridOIReport.SetDataBinding(dv, "");
			ShowGridOIReport();
			SetFontSize(GridOIReport);
		}

		/// <summary>
		/// 設定eGrid顯示字型大小
		/// </summary>
		/// <param name="_c1FlexGrid1"></param>
		private void SetFontSize(C1FlexGrid _c1FlexGrid1)
		{
			// Pixel-unit font in the size from "字型大小"; charset 136 is the GDI charset byte passed
			// to the Font constructor.
			_c1FlexGrid1.Font = new Font("Arial", this.GetSettingItem<int>("字型大小"), FontStyle.Regular, GraphicsUnit.Pixel, 136);
			int a = 0;//a=最長字串的索引,b=最長字串的長度,c=這個字串長度
			int b = 0;
			int c = 0;
			// Only visible columns with a non-blank caption are resized; hidden and captionless
			// columns keep their widths.
			for (int j = 0; j < _c1FlexGrid1.Cols.Count; j++)
			{
				if (_c1FlexGrid1.Cols[j].Visible && _c1FlexGrid1.Cols[j].Caption.Trim() != "")
				{
					a = 0;
					b = 0;
					//找出最長的字串
					for (int i = 0; i < _c1FlexGrid1.Rows.Count; i++)
					{
						// Picks the row whose text is longest, including the header row; if every
						// cell is null, index 0 is used.
						if (_c1FlexGrid1[i, j] != null)
						{
							c = _c1FlexGrid1[i, j].ToString().Length;
							if (c > b)
							{
								b = c;
								a = i;
							}
						}
					}
					//計算欄位寬度
					float fDataLen = 0;
					float fTitleLen = 0;
					// A Graphics object for the screen is used only for measuring and is disposed
					// at the end of the block.
					using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
					{
						// Despite its name, fDataLen holds the caption width here, and fTitleLen
						// later holds the widest cell's width.
						SizeF sz = g.MeasureString(_c1FlexGrid1.Cols[j].Caption, _c1FlexGrid1.Font);
						fDataLen = sz.Width;
						// The type name of the longest cell's value picks how it is measured; a
						// DateTime value keeps the caption size, so its width follows the caption.
						switch (_c1FlexGrid1[a, j].GetType().Name.ToLower())
						{
							case "datetime":
								break;
							case "double":
							case "float":
							case "decimal":
								// Numbers are measured as they would appear with up to five
								// decimals and no trailing zeros, e.g. 12.50000 is measured as
								// "12.5".
								sz = g.MeasureString(System.Convert.ToDecimal(_c1FlexGrid1[a, j]).ToString("0.#####"), _c1FlexGrid1.Font);
								break;
							default:
								sz = g.MeasureString(_c1FlexGrid1[a, j].ToString(), _c1FlexGrid1.Font);
								break;
						}
						fTitleLen = sz.Width;
					}
					//寬度為標題或資料中最寬的
					if (fDataLen > fTitleLen)
					{
						// The wider of caption and cell plus 20 pixels of padding; e.g. a caption
						// of 48.3 px and a cell of 61.7 px give 61.7 converted to int, plus 20.
						_c1FlexGrid1.Cols[j].Width = lib.ConvertSafe<int>(fDataLen) + 20;
					}
					else
					{
						_c1FlexGrid1.Cols[j].Width = lib.ConvertSafe<int>(fTitleLen) + 20;
					}
				}
			}
		}

		/// <summary>
		/// Defines the named cell styles used by the draw handler, then sets caption, name, width,
		/// format and editing for each column by position, trims the grid to the configured count,
		/// applies saved column changes, and turns on owner drawing.
		/// </summary>
		private void ShowGridOIReport()
		{
			//每個avg行都需要秀出
			GridOIReport.SubtotalPosition = SubtotalPositionEnum.BelowData;

			//外觀格式設定-多單
			CellStyle cs = GridOIReport.Styles.Add("Buy");
			// A black ColorBF falls back to a fixed pink for buy rows; any other value is used
			// directly.
			if (ColorSetting.Instance.ColorBF == Color.Black)
			{
				cs.BackColor = Color.FromArgb(255, 192, 192);
			}
			else
			{
				cs.BackColor = ColorSetting.Instance.ColorBF;
			}
			//外觀格式設定-空單
			cs = GridOIReport.Styles.Add("Sell");
			// The sell style also tests ColorBF for black before falling back to PaleGreen;
			// otherwise it takes ColorSF.
			if (ColorSetting.Instance.ColorBF == Color.Black)
			{
				cs.BackColor = Color.PaleGreen;
			}
			else
			{
				cs.BackColor = ColorSetting.Instance.ColorSF;
			}
			//外觀格式設定-現價白字
			cs = GridOIReport.Styles.Add("TopPrc");
			cs.ForeColor = Color.White;
			cs.BackColor = ColorSetting.Instance.ColorTopPrc;
			//外觀格式設定-現價白字
			cs = GridOIReport.Styles.Add("BtmPrc");
			cs.ForeColor = Color.White;
			cs.BackColor = ColorSetting.Instance.ColorBtmPrc;
			// ProfitHigher and ProfitLower format values as whole numbers with thousands
			// separators; the Topmost and Buttommost styles only recolour the cell.
			cs = GridOIReport.Styles.Add("ProfitHigher");
			cs.ForeColor = Color.Blue;
			cs.DataType = typeof(int);
			cs.Format = "#,##0";
			cs.TextAlign = TextAlignEnum.RightCenter;
			cs = GridOIReport.Styles.Add("ProfitLower");
			cs.ForeColor = Color.Red;
			cs.DataType = typeof(int);
			cs.Format = "#,##0";
			cs.TextAlign = TextAlignEnum.RightCenter;
			cs = GridOIReport.Styles.Add("ProfitTopmost");
			cs.ForeColor = Color.White;
			cs.BackColor = Color.Blue;
			cs.TextAlign = TextAlignEnum.RightCenter;
			cs = GridOIReport.Styles.Add("ProfitButtommost");
			cs.ForeColor = Color.White;
			cs.BackColor = Color.Red;
			cs.TextAlign = TextAlignEnum.RightCenter;
			//合計列
			cs = GridOIReport.Styles[CellStyleEnum.GrandTotal];
			cs.ForeColor = Color.Black;
			cs.BackColor = Color.White;

			//欄位排序後顯示設定
			int j = -1;
			// Columns are set by index, so the order of these blocks defines the default layout; j
			// is incremented before each block, starting from -1.
			j++; GridOIReport.Cols[j].Caption = "群組"; GridOIReport.Cols[j].Name = "GroupID";
			GridOIReport.Cols[j].Width = 30; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Yellow;
			j++; GridOIReport.Cols[j].Caption = "商品"; GridOIReport.Cols[j].Name = "CommodityFullName";
			GridOIReport.Cols[j].Width = 125; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.LeftBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;
			j++; GridOIReport.Cols[j].Caption = "CP"; GridOIReport.Cols[j].Name = "CP";
			GridOIReport.Cols[j].Width = 30; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.White;
			((RowCol)GridOIReport.Cols[j]).Visible = false;
			j++; GridOIReport.Cols[j].Caption = "買賣"; GridOIReport.Cols[j].Name = "BS";
			GridOIReport.Cols[j].Width = 30; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			j++; GridOIReport.Cols[j].Caption = "口數"; GridOIReport.Cols[j].Name = "Lots";
			GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;
			j++; GridOIReport.Cols[j].Caption = "均價"; GridOIReport.Cols[j].Name = "AVGPrice";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "#.#####";
			GridOIReport.Cols[j].Width = 65; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.LeftTop;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;
			j++; GridOIReport.Cols[j].Caption = "浮 動 損 益"; GridOIReport.Cols[j].Name = "Profit";
			GridOIReport.Cols[j].Width = 90; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(int);
			((RowCol)GridOIReport.Cols[j]).Format = "#,##0";
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.White;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Red;
			j++; GridOIReport.Cols[j].Caption = "比例"; GridOIReport.Cols[j].Name = "Set";
			GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;
			j++; GridOIReport.Cols[j].Caption = "套數"; GridOIReport.Cols[j].Name = "SetDiff";
			GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;
			j++; GridOIReport.Cols[j].Caption = "昨口數"; GridOIReport.Cols[j].Name = "LotsOld";
			GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.LightBlue;
			j++; GridOIReport.Cols[j].Caption = "昨日均價"; GridOIReport.Cols[j].Name = "AVGPriceOld";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "#####0.#####";
			GridOIReport.Cols[j].Width = 65; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.LeftTop;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.LightBlue;
			j++; GridOIReport.Cols[j].Caption = "今口數"; GridOIReport.Cols[j].Name = "LotsNew";
			GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Pink;
			j++; GridOIReport.Cols[j].Caption = "今日均價"; GridOIReport.Cols[j].Name = "AVGPriceNew";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "0.0";
			GridOIReport.Cols[j].Width = 65; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.LeftTop;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Pink;

			j++; GridOIReport.Cols[j].Caption = "今Ｂ數"; GridOIReport.Cols[j].Name = "BuyLotsNew";
			GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Pink;
			j++; GridOIReport.Cols[j].Caption = "今Ｂ均價"; GridOIReport.Cols[j].Name = "BuyAvgPriceNew";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "#####0.#####";
			GridOIReport.Cols[j].Width = 65; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.LeftTop;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Pink;
			j++; GridOIReport.Cols[j].Caption = "今Ｓ數"; GridOIReport.Cols[j].Name = "SellLotsNew";
			GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Pink;
			j++; GridOIReport.Cols[j].Caption = "今Ｓ均價"; GridOIReport.Cols[j].Name = "SellAvgPriceNew";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "#####0.#####";
			GridOIReport.Cols[j].Width = 65; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.LeftTop;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Pink;

			j++; GridOIReport.Cols[j].Caption = "市價"; GridOIReport.Cols[j].Name = "Price";
			GridOIReport.Cols[j].Width = 55; ((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "#####0.#####";
			((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;
			j++; GridOIReport.Cols[j].Caption = "理論價"; GridOIReport.Cols[j].Name = "TheoyPrice";
			GridOIReport.Cols[j].Width = 55; ((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "0.#####";
			((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.White;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Red;

			j++; GridOIReport.Cols[j].Caption = "外幣損益"; GridOIReport.Cols[j].Name = "EuroProfit";
			GridOIReport.Cols[j].Width = 60; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(int);
			// With IsUseOriginalCurrency the profit columns show two decimals; otherwise they show
			// whole numbers.
			if (Global.PersonalSetting.IsUseOriginalCurrency)
				((RowCol)GridOIReport.Cols[j]).Format = "#,##0.##";
			else
				((RowCol)GridOIReport.Cols[j]).Format = "#,##0";
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.White;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Red;
			j++; GridOIReport.Cols[j].Caption = "理論損益"; GridOIReport.Cols[j].Name = "TheoyProfit";
			GridOIReport.Cols[j].Width = 60; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(int);
			if (Global.PersonalSetting.IsUseOriginalCurrency)
				((RowCol)GridOIReport.Cols[j]).Format = "#,##0.##";
			else
				((RowCol)GridOIReport.Cols[j]).Format = "#,##0";
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;
			((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.White;
			((RowCol)GridOIReport.Cols[j]).StyleFixed.BackColor = Color.Red;

			// The four threshold columns are the only editable ones apart from 成本 and 市值; the draw
			// handler compares them with Price or Profit.
			j++; GridOIReport.Cols[j].Caption = "觸價+"; GridOIReport.Cols[j].Name = "TouchPrice1"; ((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "#,###.#####"; GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = true;
			j++; GridOIReport.Cols[j].Caption = "觸價-"; GridOIReport.Cols[j].Name = "TouchPrice2"; ((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "#,###.#####"; GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = true;
			j++; GridOIReport.Cols[j].Caption = "停損"; GridOIReport.Cols[j].Name = "StopLoss"; ((RowCol)GridOIReport.Cols[j]).DataType = typeof(int);
			((RowCol)GridOIReport.Cols[j]).Format = "#,###"; GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = true;
			j++; GridOIReport.Cols[j].Caption = "停利"; GridOIReport.Cols[j].Name = "StopProfit"; ((RowCol)GridOIReport.Cols[j]).DataType = typeof(int);
			((RowCol)GridOIReport.Cols[j]).Format = "#,###"; GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = true;
						
			j++; GridOIReport.Cols[j].Caption = "帳號"; GridOIReport.Cols[j].Name = "Account";
			GridOIReport.Cols[j].Width = 50; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.LeftCenter;
			j++; GridOIReport.Cols[j].Caption = "分帳"; GridOIReport.Cols[j].Name = "Trader";
			GridOIReport.Cols[j].Width = 40; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.LeftCenter;
			// A zero width hides the Trader column when the trader has only one sales id.
			if (Global.Trader.isMultipleSalesId == false) { GridOIReport.Cols[j].Width = 0; }

			j++; GridOIReport.Cols[j].Caption = "未沖銷買方選擇權巿值+未沖銷賣方選擇權巿值";
			GridOIReport.Cols[j].Name = "opt_value";
			((RowCol)GridOIReport.Cols[j]).Format = "#,###";
			GridOIReport.Cols[j].Width = 80; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			// Margin and premium columns are configured but hidden unless changed through the
			// column style dialog.
			GridOIReport.Cols[j].Visible = false;

			j++; GridOIReport.Cols[j].Caption = "原始保證金";
			GridOIReport.Cols[j].Name = "im";
			((RowCol)GridOIReport.Cols[j]).Format = "#,###";
			GridOIReport.Cols[j].Width = 80; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			GridOIReport.Cols[j].Visible = false;

			j++; GridOIReport.Cols[j].Caption = "維持保證金";
			GridOIReport.Cols[j].Name = "mm";
			((RowCol)GridOIReport.Cols[j]).Format = "#,###";
			GridOIReport.Cols[j].Width = 80; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			GridOIReport.Cols[j].Visible = false;
			j++; GridOIReport.Cols[j].Caption = "權利金收支";
			GridOIReport.Cols[j].Name = "premium";
			((RowCol)GridOIReport.Cols[j]).Format = "#,###";
			GridOIReport.Cols[j].Width = 65; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			GridOIReport.Cols[j].Visible = false;

			j++; GridOIReport.Cols[j].Caption = "商品代號"; GridOIReport.Cols[j].Name = "Symbol";
			GridOIReport.Cols[j].Width = 70; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			// ReferencePrice, TopmostPrice and ButtommostPrice feed the Price colouring in the
			// draw handler and are hidden at the end of this method.
			j++; GridOIReport.Cols[j].Caption = "ReferencePrice"; GridOIReport.Cols[j].Name = "ReferencePrice";
			j++; GridOIReport.Cols[j].Caption = "TopmostPrice"; GridOIReport.Cols[j].Name = "TopmostPrice";
			j++; GridOIReport.Cols[j].Caption = "ButtommostPrice"; GridOIReport.Cols[j].Name = "ButtommostPrice";
			j++; GridOIReport.Cols[j].Caption = "市場契約乘數";
			GridOIReport.Cols[j].Name = "stock_amt";
			GridOIReport.Cols[j].Width = 80; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(int);
			j++; GridOIReport.Cols[j].Caption = "成本契約乘數平均";
			GridOIReport.Cols[j].Name = "avg_stock_amt";
			GridOIReport.Cols[j].Width = 80; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(int);
			j++; GridOIReport.Cols[j].Caption = "配息調整總值";
			GridOIReport.Cols[j].Name = "sum_dividend";
			GridOIReport.Cols[j].Width = 80; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(int);

			j++;
			GridOIReport.Cols[j].Caption = "持有成本"; GridOIReport.Cols[j].Name = "成本";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "###,###,###";
			GridOIReport.Cols[j].Width = 85; ((RowCol)GridOIReport.Cols[j]).AllowEditing = true;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;
			j++;
			GridOIReport.Cols[j].Caption = "市值"; GridOIReport.Cols[j].Name = "市值";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "###,###,###";
			GridOIReport.Cols[j].Width = 85; ((RowCol)GridOIReport.Cols[j]).AllowEditing = true;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;

			j++;
			GridOIReport.Cols[j].Caption = "損益點數"; GridOIReport.Cols[j].Name = "漲跌";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "0.00";
			GridOIReport.Cols[j].Width = 70; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;
			((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightCenter;
			j++;
			GridOIReport.Cols[j].Caption = "報酬率"; GridOIReport.Cols[j].Name = "報酬率";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			((RowCol)GridOIReport.Cols[j]).Format = "0.00%";
			GridOIReport.Cols[j].Width = 65; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;
			j++;
			GridOIReport.Cols[j].Caption = "交易稅(x2)"; GridOIReport.Cols[j].Name = "交易稅";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			GridOIReport.Cols[j].Width = 60; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;

			j++;
			GridOIReport.Cols[j].Caption = "手續費(x2)"; GridOIReport.Cols[j].Name = "手續費";
			((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
			GridOIReport.Cols[j].Width = 60; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.ForeColor = Color.Black;
			((RowCol)GridOIReport.Cols[j]).StyleFixedDisplay.BackColor = SystemColors.Control;

			// Seven extra columns are added only when IsCheckOpenCloseAmount is set.
			if (Global.IsCheckOpenCloseAmount)
			{
				j++;
				GridOIReport.Cols[j].Caption = "當沖在倉"; GridOIReport.Cols[j].Name = "LotsDayTrade";
				GridOIReport.Cols[j].Width = 50; ((RowCol)GridOIReport.Cols[j]).AllowEditing = false;
				((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightBottom;

				j++;
				GridOIReport.Cols[j].Caption = "close_qty_Old"; GridOIReport.Cols[j].Name = "close_qty_Old";
				GridOIReport.Cols[j].Width = 50; ((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightCenter;
				((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
				((RowCol)GridOIReport.Cols[j]).Format = "###0.##";

				j++;
				GridOIReport.Cols[j].Caption = "close_amt_Old"; GridOIReport.Cols[j].Name = "close_amt_Old";
				GridOIReport.Cols[j].Width = 50; ((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightCenter;
				((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
				((RowCol)GridOIReport.Cols[j]).Format = "###0.##";

				j++;
				GridOIReport.Cols[j].Caption = "open_amt_Old"; GridOIReport.Cols[j].Name = "open_amt_Old";
				GridOIReport.Cols[j].Width = 50; ((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightCenter;
				((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
				((RowCol)GridOIReport.Cols[j]).Format = "###0.##";

				j++;
				GridOIReport.Cols[j].Caption = "float_margin"; GridOIReport.Cols[j].Name = "float_margin";
				GridOIReport.Cols[j].Width = 50; ((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightCenter;
				((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
				((RowCol)GridOIReport.Cols[j]).Format = "###0.##";

				j++;
				GridOIReport.Cols[j].Caption = "f_comp_plus"; GridOIReport.Cols[j].Name = "f_comp_plus";
				GridOIReport.Cols[j].Width = 50; ((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightCenter;
				((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
				((RowCol)GridOIReport.Cols[j]).Format = "###0.##";

				j++;
				GridOIReport.Cols[j].Caption = "f_comp_minus"; GridOIReport.Cols[j].Name = "f_comp_minus";
				GridOIReport.Cols[j].Width = 50; ((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightCenter;
				((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
				((RowCol)GridOIReport.Cols[j]).Format = "###0.##";

				j++;
				GridOIReport.Cols[j].Caption = "reduce_im_amt"; GridOIReport.Cols[j].Name = "reduce_im_amt";
				GridOIReport.Cols[j].Width = 50; ((RowCol)GridOIReport.Cols[j]).TextAlign = TextAlignEnum.RightCenter;
				((RowCol)GridOIReport.Cols[j]).DataType = typeof(double);
				((RowCol)GridOIReport.Cols[j]).Format = "###0.##";
			}
			// Fixes the column count at the number configured: 44 here (indexes 0 through 43), or
			// 51 with the open/close columns.
			GridOIReport.Cols.Count = ++j;

			//設定顯示欄位Header文字置中
			for (j = 0; j < GridOIReport.Cols.Count; j++)
				if (GridOIReport.Cols[j].Visible) 
					((RowCol)GridOIReport.Cols[j]).TextAlignFixed = TextAlignEnum.CenterCenter;

			//顯示設定變更內容
			TChangeStyleForm f = new TChangeStyleForm(GridOIReport, false);
			// Applies the saved column layout from the style form after the defaults above.
			f.ModifyField();

			//設定固定欄位,並依組合設定顯示先後順序
			GridOIReport.Cols.Frozen = 0;
			// Freezes as many of the first two columns as are CommodityFullName or BS; with the
			// default order (GroupID, CommodityFullName) one column is frozen.
			for (int i = 0; i < 2; i++)
			{
				if (GridOIReport.Cols[i].Name == "CommodityFullName" ||
					GridOIReport.Cols[i].Name == "BS")
				{
					GridOIReport.Cols.Frozen++;
				}
			}

			((RowCol)GridOIReport.Cols["ReferencePrice"]).Visible = false;
			((RowCol)GridOIReport.Cols["TopmostPrice"]).Visible = false;
			((RowCol)GridOIReport.Cols["ButtommostPrice"]).Visible = false;

			// Each call attaches the draw handler once more.
			GridOIReport.DrawMode = DrawModeEnum.OwnerDraw;
			GridOIReport.OwnerDrawCell += GridOIReport_OwnerDrawCell;
}

		#endregion

		#region 事件

		/// <summary>
		/// Sets per-cell text and style while drawing; any exception is written to Global.swLog,
		/// and the cell is drawn with whatever was set before it.
		/// </summary>
		private void GridOIReport_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
		{
			// Header rows and empty cells keep the grid's default drawing.
			if (e.Row < GridOIReport.Rows.Fixed)
				return;

			if (GridOIReport[e.Row, e.Col] == null)
				return;

			string colName = GridOIReport.Cols[e.Col].Name;
			try
			{
				switch (colName)
				{
					case "CommodityFullName":
						string name = "";
						// The first three characters of the commodity name select the case; a
						// blank name gives "" and goes to the default branch.
						if (GridOIReport[e.Row, "CommodityFullName"].ToString().Trim() != "")
						{
							name = GridOIReport[e.Row, "CommodityFullName"].ToString().Substring(0, 3);
						}
						// The listed prefixes keep their style even when Lots is 0; any other
						// commodity with Lots 0 reverts to the Normal style.
						switch (name)
						{
							case "TX1":
							case "TX2":
							case "TX4":
							case "TX5":
							case "TXU":
							case "TXV":
							case "TXX":
							case "TXY":
							case "TXZ":
								break;
							default:
								// The (int) cast assumes Lots is stored boxed as an int; any other
								// type throws and lands in the catch.
								if (GridOIReport[e.Row, "Lots"] != null && (int)GridOIReport[e.Row, "Lots"] == 0)
								{
									e.Style = GridOIReport.Styles["Normal"];
								}
								break;
						}
						break;
					case "BS":
						// Drawing the BS cell sets the style of the whole row: Normal with blank
						// text when Lots is 0, otherwise Buy for "B" or Sell for "S".
						if (GridOIReport[e.Row, "Lots"] != null && (int)GridOIReport[e.Row, "Lots"] == 0)
						{
							((RowCol)GridOIReport.Rows[e.Row]).Style = GridOIReport.Styles["Normal"];
							e.Text = "";
						}
						else if (GridOIReport[e.Row, "BS"] != null)
						{
							if (GridOIReport[e.Row, "BS"].ToString() == "B")
							{
								((RowCol)GridOIReport.Rows[e.Row]).Style = GridOIReport.Styles["Buy"];
							}
							else if (GridOIReport[e.Row, "BS"].ToString() == "S")
							{
								((RowCol)GridOIReport.Rows[e.Row]).Style = GridOIReport.Styles["Sell"];
							}
						}
						break;
					case "Price":
						// A positive price is compared with ReferencePrice. At or beyond a
						// positive limit price it gets the TopPrc or BtmPrc style; otherwise only
						// the fore colour changes. Example: reference 100, topmost 110, price 110
						// gives TopPrc, while price 105 gives the rising colour.
						if ((double)GridOIReport[e.Row, "Price"] > 0)
						{
							double dPrice = Convert.ToDouble(GridOIReport[e.Row, "Price"]);
							if (dPrice > (double)GridOIReport[e.Row, "ReferencePrice"])
							{
								if ((double)GridOIReport[e.Row, "TopmostPrice"] > 0 &&
									dPrice >= (double)GridOIReport[e.Row, "TopmostPrice"])
								{
									e.Style = GridOIReport.Styles["TopPrc"];
								}
								else
								{
									e.Style.ForeColor = ColorSetting.Instance.ColorRising;
								}
							}
							else if (dPrice < (double)GridOIReport[e.Row, "ReferencePrice"])
							{
								if ((double)GridOIReport[e.Row, "ButtommostPrice"] > 0 &&
									dPrice <= (double)GridOIReport[e.Row, "ButtommostPrice"])
								{
									e.Style = GridOIReport.Styles["BtmPrc"];
								}
								else
								{
									e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
								}
							}
						}
						break;
					case "Lots":
						// Zero quantities and prices show "--" rather than 0.
						if (Convert.ToDouble(GridOIReport[e.Row, colName]) == 0)
						{
							e.Text = "--";
						}
						break;
					case "Profit":
					case "EuroProfit":
					case "TheoyProfit":
						// Positive profit is drawn in blue, negative in red, and zero as "--".
						if ((double)GridOIReport[e.Row, colName] == 0)
						{
							e.Text = "--";
						}
						else if ((double)GridOIReport[e.Row, colName] > 0)
						{
							e.Style = GridOIReport.Styles["ProfitHigher"];
						}
						else if ((double)GridOIReport[e.Row, colName] < 0)
						{
							e.Style = GridOIReport.Styles["ProfitLower"];
						}

						// A null value in column index 2 marks a subtotal row, which gets a bold
						// font two pixels larger; other rows get italic at the set size.
						if (GridOIReport[e.Row, 2] == null) //小計
							e.Style.Font = new Font("Arial", this.GetSettingItem<int>("字型大小") + 2, FontStyle.Bold, GraphicsUnit.Pixel, 136);
						else //個股
							e.Style.Font = new Font("Arial", this.GetSettingItem<int>("字型大小"), FontStyle.Italic, GraphicsUnit.Pixel, 136);
						break;
					case "TheoyPrice":
						if ((double)GridOIReport[e.Row, colName] == 0)
						{
							e.Text = "--";
						}
						break;
					case "LotsOld":
					case "LotsNew":
					case "BuyLotsNew":
					case "SellLotsNew":
						if ((int)GridOIReport[e.Row, colName] == 0)
						{
							e.Text = "--";
						}
						break;
					case "AVGPrice":
					case "AVGPriceOld":
					case "AVGPriceNew":
					case "BuyAvgPriceNew":
					case "SellAvgPriceNew":
						if ((double)GridOIReport[e.Row, colName] == 0)
						{
							e.Text = "--";
						}
						else
						{
							// Right-pads to nine characters with leading spaces, e.g. 1234.5
							// becomes "   1234.5".
							e.Text = ((double)GridOIReport[e.Row, colName]).ToString("###0.#####").PadLeft(9, ' ');
						}
						break;
					case "TouchPrice1":
						// TouchPrice1 flags the cell when Price rises above a positive threshold,
						// and TouchPrice2 when Price falls below it; a zero threshold never flags.
						if (Convert.ToDouble(GridOIReport[e.Row, colName]) > 0 &&
							Convert.ToDouble(GridOIReport[e.Row, "Price"]) > Convert.ToDouble(GridOIReport[e.Row, colName]))
						{
							e.Style = GridOIReport.Styles["ProfitTopmost"];
						}
						break;
					case "TouchPrice2":
						if (Convert.ToDouble(GridOIReport[e.Row, colName]) > 0 &&
							Convert.ToDouble(GridOIReport[e.Row, "Price"]) < Convert.ToDouble(GridOIReport[e.Row, colName]))
						{
							e.Style = GridOIReport.Styles["ProfitButtommost"];
						}
						break;
					case "StopLoss":
						// StopLoss flags when Profit falls below a positive limit, and StopProfit
						// when Profit rises above it, e.g. a stop-loss of 5000 with a profit of
						// 3000 turns red.
						if (Convert.ToInt32(GridOIReport[e.Row, colName]) > 0 &&
							Convert.ToInt32(GridOIReport[e.Row, "Profit"]) < Convert.ToInt32(GridOIReport[e.Row, colName]))
						{
							e.Style = GridOIReport.Styles["ProfitButtommost"];
						}
						break;
					case "StopProfit":
						if (Convert.ToInt32(GridOIReport[e.Row, colName]) > 0 &&
							Convert.ToInt32(GridOIReport[e.Row, "Profit"]) > Convert.ToInt32(GridOIReport[e.Row, colName]))
						{
							e.Style = GridOIReport.Styles["ProfitTopmost"];
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// Only the message and stack trace are logged; drawing continues with the next
				// cell.
				Global.swLog.WriteLine("BRIVATIX7303 GridOIReport_OwnerDrawCell: " + ex.Message + ex.StackTrace);
				Global.swLog.WriteLine();
			}
		}

		/// <summary>
		/// Opens the group-selection dialog on the current setting; only OK saves the edited list
		/// and rebinds, which re-tags rows and rebuilds the view.
		/// </summary>
		public override void TitleBarButton_Button1()
		{
			BRIVATIX73151 f = new BRIVATIX73151();
			f.Info = this.GetSettingItem<string>("組合商品");
			var dr = f.ShowDialog();
			if (dr != DialogResult.OK) { return; }

			fs.Close();

			//儲存
			this.SetSettingItem("組合商品", f.Info);

			//資料重繫結、整理
			DataBinding();
		}

		/// <summary>
		/// Title-bar button for column setup; it runs the same path as the context-menu item.
		/// </summary>
		public override void TitleBarButton_Button2()
		{
			btnChangeStyle_Click(null, null);
		}

		/// <summary>
		/// The dialog edits the grid columns directly; afterwards the frozen count is recalculated
		/// from whatever columns now sit at index 0 and 1.
		/// </summary>
		private void btnChangeStyle_Click(object sender, EventArgs e)
		{
			TChangeStyleForm f = new TChangeStyleForm(GridOIReport, false);
			f.Text = "在倉部位欄位異動";
			f.ShowDialog();

			//設定固定欄位
			GridOIReport.Cols.Frozen = 0;
			for (int i = 0; i < 2; i++)
			{
				if (GridOIReport.Cols[i].Name == "CommodityFullName" ||
					GridOIReport.Cols[i].Name == "BS") { GridOIReport.Cols.Frozen++; }
			}
		}

		/// <summary>
		/// Must run after ShowGridOIReport, because the Subtotal column indexes are looked up by
		/// the names given there.
		/// </summary>
		public override void TitleBarButton_SettingChange()
		{
			// Reads "粗體" to choose bold or regular text at the "字型大小" pixel size.
			GridOIReport.Font = new Font("Arial", this.GetSettingItem<int>("字型大小"), (this.GetSettingItem<bool>("粗體") ? FontStyle.Bold : FontStyle.Regular), GraphicsUnit.Pixel, 136);

			// SafeIndex resolves each named column to its current position, so the timer sums the
			// right columns after a reorder.
			totalOn = GridOIReport.Cols["Profit"].SafeIndex;
			Lots = GridOIReport.Cols["Lots"].SafeIndex;
			groupOn = GridOIReport.Cols["GroupID"].SafeIndex;
			xx報酬率 = GridOIReport.Cols["報酬率"].SafeIndex;
			xx市值 = GridOIReport.Cols["市值"].SafeIndex;
			xx成本 = GridOIReport.Cols["成本"].SafeIndex;

			// Font size changes text width, so columns are measured again.
			SetFontSize(GridOIReport);
		}

		#endregion

		#region 覆蓋表格右鍵選單事件

		/// <summary>
		/// Handles only the "欄位設定" item on a C1FlexGrid menu; every other item, or a menu from
		/// another control, goes to the base handler.
		/// </summary>
		public override void OnContactMenuClick(object sender, EventArgs e)
		{
			// The source control is recognised by its type name, not by reference to this grid.
			if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
			{
				string s = ((MenuItem)sender).Text;

				switch (s)
				{
					case "欄位設定":
						btnChangeStyle_Click(null, null);
						return;
					default:
						break;
				}
			}
			base.OnContactMenuClick(sender, e);
		}
		#endregion

		#region Windows Form Designer Generated Code

		/// <summary>
		/// Disposes the designer container, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the grid fills the form below a 21-pixel top panel that holds
		/// btnSetting on its right, and the Load and FormClosing handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7315));
			this.GridOIReport = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.contextMenu2 = new System.Windows.Forms.ContextMenu();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnSetting = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GridOIReport)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// GridOIReport
			// 
			this.GridOIReport.AutoResize = false;
			this.GridOIReport.BackColor = System.Drawing.SystemColors.Window;
			this.GridOIReport.ColumnInfo = "10,0,0,0,0,90,Columns:";
			this.GridOIReport.Cursor = System.Windows.Forms.Cursors.Hand;
			this.GridOIReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridOIReport.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GridOIReport.ForeColor = System.Drawing.SystemColors.WindowText;
			this.GridOIReport.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
			this.GridOIReport.Location = new System.Drawing.Point(0, 21);
			this.GridOIReport.Name = "GridOIReport";
			this.GridOIReport.Rows.Count = 2;
			this.GridOIReport.Size = new System.Drawing.Size(463, 253);
			this.GridOIReport.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("GridOIReport.Styles"));
			this.GridOIReport.TabIndex = 15;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnSetting);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(463, 21);
			this.panel1.TabIndex = 16;
			// 
			// btnSetting
			// 
			this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
			this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.btnSetting.Location = new System.Drawing.Point(443, 0);
			this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(20, 21);
			this.btnSetting.TabIndex = 76;
			this.btnSetting.UseVisualStyleBackColor = true;
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// BRIVATIX7315
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(463, 274);
			this.Controls.Add(this.GridOIReport);
			this.Controls.Add(this.panel1);
			this.Name = "BRIVATIX7315";
			this.Text = "BRIVATIX[7315]-組合即時損益";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7315_FormClosing);
			this.Load += new System.EventHandler(this.BRIVATIX7315_Load);
			((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GridOIReport)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Unsubscribes the trade event first, so no trade can write to this form's rows after it
		/// closes.
		/// </summary>
		private void BRIVATIX7315_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Without removing the handler, the event would keep this closed form reachable and
			// keep calling it.
			OIReport.GotTrade_7205 -= OIReport_GotTrade_7205;
			if (CheckTimer != null && CheckTimer.Enabled == true)
			{
				// The long interval and the cleared AutoReset are set before stopping, so a tick
				// already in flight does not schedule another one.
				CheckTimer.Interval = 99999;
				CheckTimer.AutoReset = false;
				CheckTimer.Stop();
				CheckTimer.Enabled = false;
				CheckTimer = null;
			}
		}

		/// <summary>
		/// Hands the panel button's click to the base form's btn右上小框按鈕1_Click with a null argument.
		/// </summary>
		private void btnSetting_Click(object sender, EventArgs e)
		{
			this.btn右上小框按鈕1_Click(null);
		}
	}
}
