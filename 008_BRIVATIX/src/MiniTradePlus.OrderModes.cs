/*
 * Handles order entry from a price-ladder grid (dgBidAsk). A click sends one order, a pair of
 * orders or a ladder of orders from the clicked row's Price, using the tick size from
 * Formula.getTickPrice and quantities from wizardSetting, txtQty or the open position. Touch
 * entries live in the buyList and sellList dictionaries, keyed by price. TouchOrderMode,
 * MixedAutoStopOrder, RecalculateMoveStopOrder, ReverseOI and ExitTocuh edit those entries, and
 * RecalculateOrder then writes their lot totals into the BidTouch/AskTouch columns of DtOwnBidAsk.
 * Each dictionary is locked while it is enumerated or changed.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
	public partial class MiniTradePlus : UserControl
	{
		/// <summary>
		/// Snaps the vertical scroll to a row edge two rows above the new top row. The handler
		/// detaches itself first, because setting ScrollPosition can raise AfterScroll again. Every
		/// path reattaches it.
		/// </summary>
		private void dgBidAsk_AfterScroll(object sender, RangeEventArgs e)
		{
			dgBidAsk.AfterScroll -= new RangeEventHandler(dgBidAsk_AfterScroll);
			// A negative top row means there is no usable range, so it reattaches and returns
			// without moving the grid.
			if (e.NewRange.r1 < 0)
			{
				dgBidAsk.AfterScroll += new RangeEventHandler(dgBidAsk_AfterScroll);
				return;
			}
			Point scrollPosition = dgBidAsk.ScrollPosition;
			// r1 - 2 is out of range when r1 is 0 or 1. The empty catch absorbs that, so execution
			// still reaches the reattach below.
			try
			{
				// If the bottom row moved up, the view aligns to the top edge of row r1-2; if it
				// moved down, to that row's bottom edge. Example: new r1 = 5 while scrolling down
				// gives Y = -Rows[3].Bottom. An equal bottom row leaves Y unchanged.
				if (e.OldRange.BottomRow > e.NewRange.BottomRow)
				{
					scrollPosition.Y = -dgBidAsk.Rows[e.NewRange.r1 - 2].Top;
				}
				else if (e.OldRange.BottomRow < e.NewRange.BottomRow)
				{
					scrollPosition.Y = -dgBidAsk.Rows[e.NewRange.r1 - 2].Bottom;
				}
				dgBidAsk.ScrollPosition = scrollPosition;
			}
			catch
			{
			}
			dgBidAsk.AfterScroll += new RangeEventHandler(dgBidAsk_AfterScroll);
		}

		/// <summary>
		/// Releases the designer's components container only on an explicit Dispose, then lets the
		/// base control dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the grid: five columns, one frozen header row, vertical scrollbar only,
		/// editing/sorting/resizing off, manual drop mode, styles from resources. It also wires the
		/// events. BeginInit/EndInit and Suspend/ResumeLayout bracket the setup so it applies as
		/// one batch.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MiniTradePlus));
			this.dgBidAsk = new C1.Win.C1FlexGrid.C1FlexGrid();
			((ISupportInitialize)this.dgBidAsk).BeginInit();
			base.SuspendLayout();
			this.dgBidAsk.AllowDragging = AllowDraggingEnum.None;
			this.dgBidAsk.AllowEditing = false;
			this.dgBidAsk.AllowResizing = AllowResizingEnum.None;
			this.dgBidAsk.AllowSorting = AllowSortingEnum.None;
			this.dgBidAsk.AutoResize = false;
			this.dgBidAsk.BackColor = SystemColors.Window;
			this.dgBidAsk.ColumnInfo = "5,0,0,0,0,90,Columns:0{TextAlignFixed:CenterBottom;}\t1{TextAlignFixed:CenterBottom;}\t2{TextAlignFixed:CenterBottom;}\t3{TextAlignFixed:CenterBottom;}\t4{TextAlignFixed:CenterBottom;}\t";
			this.dgBidAsk.Dock = DockStyle.Fill;
			this.dgBidAsk.DropMode = DropModeEnum.Manual;
			this.dgBidAsk.ExtendLastCol = true;
			this.dgBidAsk.FocusRect = FocusRectEnum.None;
			this.dgBidAsk.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.dgBidAsk.ForeColor = SystemColors.WindowText;
			this.dgBidAsk.HighLight = HighLightEnum.Never;
			this.dgBidAsk.Location = new Point(0, 0);
			this.dgBidAsk.Name = "dgBidAsk";
			this.dgBidAsk.Rows.Count = 2;
			this.dgBidAsk.Rows.Frozen = 1;
			this.dgBidAsk.ScrollBars = ScrollBars.Vertical;
			this.dgBidAsk.SelectionMode = SelectionModeEnum.Cell;
			this.dgBidAsk.ShowSort = false;
			this.dgBidAsk.Size = new Size(249, 264);
			this.dgBidAsk.Styles = new CellStyleCollection(resources.GetString("dgBidAsk.Styles"));
			this.dgBidAsk.TabIndex = 34;
			this.dgBidAsk.TabStop = false;
			this.dgBidAsk.AfterScroll += new RangeEventHandler(dgBidAsk_AfterScroll);
			this.dgBidAsk.DragDrop += new DragEventHandler(dgBidAsk_DragDrop);
			this.dgBidAsk.DragOver += new DragEventHandler(dgBidAsk_DragOver);
			this.dgBidAsk.MouseEnter += new EventHandler(dgBidAsk_MouseEnter);
			this.dgBidAsk.MouseUp += new MouseEventHandler(dgBidAsk_MouseUp);
			this.dgBidAsk.Resize += new EventHandler(dgBidAsk_Resize);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.dgBidAsk);
			base.Name = "MiniTradePlus";
			base.Size = new Size(249, 264);
            base.Load += new EventHandler(MiniTradePlus_Load);
            base.Resize += new EventHandler(MiniTradePlus_Resize);
			((ISupportInitialize)this.dgBidAsk).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Cancels the current symbol/account/sales_id orders through CancelAll, then sends two
		/// orders around the clicked price. On an AskSz cell it sends 賣 at the price and 買
		/// BeQuoteTick ticks lower; on any other cell, 買 at the price and 賣 BeQuoteTick ticks
		/// higher. Example: price 100, tick 0.5, BeQuoteTick 4 puts the second order at 98 or 102.
		/// </summary>
		private void mm準造市(HitTestInfo hti)
		{
			// sales_id is read by treating the combo's selected item as a DataRowView and taking
			// its sales_id column.
			new CancelAll().DoCancelAll("Sym='" + this.Packet.Symbol + "' AND acno='" + this.UcGroupAccount.combo_Actno.SelectedValue.ToString() + "' AND sales_id='" + ((DataRowView)this.UcGroupAccount.combo_Actno.Items[this.UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString() + "' ", 0);
			double num = Convert.ToDouble(this.dgBidAsk[hti.Row, "Price"].ToString());
			// The tick is computed once at the clicked price and reused for the whole offset.
			decimal num2 = Convert.ToDecimal(Formula.getTickPrice(this.Packet, num));
			decimal num3 = 0m;
			if (this.dgBidAsk.Cols[hti.Column].Name == "AskSz")
			{
				this.SendOrder(YOrder.SideEnum.賣, num.ToString(), false);
				num3 = Convert.ToDecimal(num) - Convert.ToDecimal(num2 * Convert.ToDecimal(this.wizardSetting.BeQuoteTick));
				this.SendOrder(YOrder.SideEnum.買, num3.ToString(), false);
			}
			else
			{
				this.SendOrder(YOrder.SideEnum.買, num.ToString(), false);
				num3 = Convert.ToDecimal(num) + Convert.ToDecimal(num2 * Convert.ToDecimal(this.wizardSetting.BeQuoteTick));
				this.SendOrder(YOrder.SideEnum.賣, num3.ToString(), false);
			}
		}

		/// <summary>
		/// Sends count orders on one side, starting at the clicked price and one tick apart. 賣
		/// orders step up and 買 orders step down. Example: count 3 on an AskSz cell at 100 with
		/// tick 1 sends 100, 101, 102. A count of zero or less sends nothing.
		/// </summary>
		private void SimpleSettingOrderMode(HitTestInfo hti, int count)
		{
			YOrder.SideEnum side = YOrder.SideEnum.買;
			if (this.dgBidAsk.Cols[hti.Column].Name == "AskSz")
			{
				side = YOrder.SideEnum.賣;
			}
			int num = count;
			int num2 = 1;
			double num3 = Convert.ToDouble(this.dgBidAsk[hti.Row, "Price"].ToString());
			// The tick is taken at the starting price only and reused for every step.
			double tickPrice = Formula.getTickPrice(this.Packet, num3);
			for (int i = 0; i < num; i++)
			{
				this.SendOrder(side, num3.ToString(), false);
				if (side == YOrder.SideEnum.賣)
				{
					num3 += tickPrice * (double)num2;
				}
				else
				{
					num3 -= tickPrice * (double)num2;
				}
			}
		}

		/// <summary>
		/// Runs only while wizardSetting.SetRun is true. An AskSetting cell means 賣 and any other
		/// cell means 買; the row's Price is passed on to SettingOrder.
		/// </summary>
		private void SettingOrderMode(HitTestInfo hti)
		{
			if (!this.wizardSetting.SetRun)
			{
				return;
			}
			YOrder.SideEnum iptSide = YOrder.SideEnum.買;
			if (this.dgBidAsk.Cols[hti.Column].Name == "AskSetting")
			{
				iptSide = YOrder.SideEnum.賣;
			}
			double iprPrice = Convert.ToDouble(this.dgBidAsk[hti.Row, "Price"].ToString());
			this.SettingOrder(iptSide, iprPrice);
		}

		/// <summary>
		/// Splits a quantity into DAY orders, starting at iprPrice and moving Set_TickInterval
		/// ticks per order. The price rises for 買 with Set_Direction "O" or 賣 with "I", and falls
		/// otherwise. Each returned ClOrdID goes into wizardSetting.ClOrdIDList. FirstConfirm stays
		/// false while sending and becomes true only if the loop finishes; a null order or an empty
		/// quantity returns before that.
		/// </summary>
		public void SettingOrder(YOrder.SideEnum iptSide, double iprPrice)
		{
			int num = lib.ConvertSafe<ushort>(this.wizardSetting.Set_Tick);
			int num2 = lib.ConvertSafe<int>(this.wizardSetting.Set_TickInterval);
			double totalQty = this.GetTotalQty(iptSide, num);
			// The starting per-order quantity is the total divided by Set_Tick, rounded up: 10
			// over 3 gives 4.
			ushort num3 = (ushort)Math.Ceiling(totalQty / (double)num);
			double tickPrice = Formula.getTickPrice(this.Packet, iprPrice);
			ushort num4 = lib.ConvertSafe<ushort>(this.wizardSetting.Set_DLot);
			ushort num5 = lib.ConvertSafe<ushort>(this.wizardSetting.Set_DMulti);
			ushort num6 = 0;
			// For method "D", the total comes from txtQty for the side. Order k (counting from 0)
			// gets Set_DLot + Set_DLot*Set_DMulti*k, cut down to what remains. Example: total 10,
			// DLot 1, DMulti 1 gives 1, 2, 3, 4.
			if (this.wizardSetting.Set_Method == "D")
			{
				totalQty = (double)this.txtQty.TextBS<ushort>(iptSide);
				if (totalQty <= 0.0)
				{
					return;
				}
				do
				{
					num3 = (ushort)((int)num4 + (int)num4 * (int)num5 * (int)num6);
					if (totalQty - (double)num3 < 0.0)
					{
						num3 = (ushort)totalQty;
					}
					YOrder yOrder = this.SendOrder(this.Packet, iptSide, iprPrice.ToString(), num3, YOrder.TmInForceEnum.DAY, false, false, false);
					if (yOrder == null)
					{
						return;
					}
					this.wizardSetting.ClOrdIDList.Add(yOrder.ClOrdID);
					this.FirstConfirm = false;
					if ((iptSide == YOrder.SideEnum.買 && this.wizardSetting.Set_Direction == "O") || (iptSide == YOrder.SideEnum.賣 && this.wizardSetting.Set_Direction == "I"))
					{
						iprPrice += tickPrice * (double)num2;
					}
					else
					{
						iprPrice -= tickPrice * (double)num2;
					}
					totalQty -= (double)num3;
					num6 += 1;
				}
				while (totalQty > 0.0);
			}
			else
			{
				// Other methods send at most Set_Tick orders. Kind "A" re-divides the remainder by
				// the orders left, rounding up, so 10 over 3 gives 4, 3, 3. Other kinds keep the
				// first amount and cut the last order: 4, 4, 2.
				for (int i = 0; i < num; i++)
				{
					if (totalQty <= 0.0)
					{
						return;
					}
					if (this.wizardSetting.Set_Kind == "A")
					{
						num3 = (ushort)Math.Ceiling(totalQty / (double)(num - i));
					}
					if (totalQty < (double)num3)
					{
						num3 = (ushort)totalQty;
					}
					YOrder yOrder = this.SendOrder(this.Packet, iptSide, iprPrice.ToString(), num3, YOrder.TmInForceEnum.DAY, false, false, false);
					if (yOrder == null)
					{
						return;
					}
					this.wizardSetting.ClOrdIDList.Add(yOrder.ClOrdID);
					this.FirstConfirm = false;
					if ((iptSide == YOrder.SideEnum.買 && this.wizardSetting.Set_Direction == "O") || (iptSide == YOrder.SideEnum.賣 && this.wizardSetting.Set_Direction == "I"))
					{
						iprPrice += tickPrice * (double)num2;
					}
					else
					{
						iprPrice -= tickPrice * (double)num2;
					}
					totalQty -= (double)num3;
				}
			}
			this.FirstConfirm = true;
		}

		/// <summary>
		/// Computes a per-level lot. When Set_UseOI is on, the lblPosition colour matches the side
		/// (red for 賣, green for 買) and the position is non-zero, it returns the position over
		/// tickCount, rounded up; 7 over 3 gives 3. Otherwise kind "A" spreads Set_Lot (LotKind
		/// "C") or txtQty over tickCount with a minimum of 1, and other kinds return the lot as is.
		/// </summary>
		private ushort GetBaseQty(YOrder.SideEnum iptSide, double TotalQty, int tickCount)
		{
			if (this.wizardSetting.Set_UseOI && ((iptSide == YOrder.SideEnum.賣 && this.lblPosition.ForeColor == Color.Red) || (iptSide == YOrder.SideEnum.買 && this.lblPosition.ForeColor == Color.Green)))
			{
				double num = (double)Math.Abs(lib.ConvertSafe<ushort>(this.lblPosition.Text));
				if (num != 0.0)
				{
					return (ushort)Math.Ceiling(num / (double)tickCount);
				}
			}
			if (this.wizardSetting.Set_Kind == "A")
			{
				ushort result;
				if (this.wizardSetting.Set_LotKind == "C")
				{
					result = (ushort)Math.Ceiling(lib.ConvertSafe<double>(this.wizardSetting.Set_Lot) / (double)tickCount);
				}
				else
				{
					result = (ushort)Math.Ceiling((double)this.txtQty.TextBS<double>(iptSide) / (double)tickCount);
				}
				if (result == 0)
				{
					return 1;
				}
				return result;
			}
			else
			{
				if (this.wizardSetting.Set_LotKind == "C")
				{
					return lib.ConvertSafe<ushort>(this.wizardSetting.Set_Lot);
				}
				return this.txtQty.TextBS<ushort>(iptSide);
			}
		}

		/// <summary>
		/// Computes the total lots that SettingOrder splits. The same position rule returns the
		/// absolute position. Kind "A" returns the lot as is. Other kinds return lot times
		/// tickCount, so the even split in SettingOrder gives each level one lot: lot 2 over 5
		/// levels gives 10, then 2 each.
		/// </summary>
		private int GetTotalQty(YOrder.SideEnum iptSide, int tickCount)
		{
			if (this.wizardSetting.Set_UseOI && ((iptSide == YOrder.SideEnum.賣 && this.lblPosition.ForeColor == Color.Red) || (iptSide == YOrder.SideEnum.買 && this.lblPosition.ForeColor == Color.Green)))
			{
				// Parsed as int here, so a signed position text keeps its sign until Math.Abs.
				int num = lib.ConvertSafe<int>(this.lblPosition.Text);
				if (num != 0)
				{
					return Math.Abs(num);
				}
			}
			if (this.wizardSetting.Set_Kind == "A")
			{
				if (this.wizardSetting.Set_LotKind == "C")
				{
					return lib.ConvertSafe<ushort>(this.wizardSetting.Set_Lot);
				}
				return (int)this.txtQty.TextBS<ushort>(iptSide);
			}
			else
			{
				if (this.wizardSetting.Set_LotKind == "C")
				{
					return (int)lib.ConvertSafe<ushort>(this.wizardSetting.Set_Lot) * tickCount;
				}
				return (int)this.txtQty.TextBS<ushort>(iptSide) * tickCount;
			}
		}

		/// <summary>
		/// A left click adds the side's txtQty lots to the entry at the clicked price, creating a
		/// StopOrderInfo with 最新報價 if none exists. It then logs and calls UpdatePrice. A right
		/// click removes that price's whole entry. For every button, RecalculateOrder then
		/// refreshes the grid columns.
		/// </summary>
		private void TouchOrderMode(YOrder.SideEnum iptSide, Dictionary<double, StopOrderInfo> list, HitTestInfo hti, MouseButtons button)
		{
			// The Price cell is unboxed straight to double, so it must hold a double value, not
			// text.
			double num = (double)this.dgBidAsk[hti.Row, "Price"];
			StopOrderInfo stopOrderInfo;
			if (button == MouseButtons.Left)
			{
				object obj = list;
				lock (obj)
				{
					if (list.TryGetValue(num, out stopOrderInfo))
					{
						list[num].總停損口數 = stopOrderInfo.總停損口數 + this.txtQty.TextBS<int>(iptSide);
					}
					else
					{
						list.Add(num, new StopOrderInfo(num, this.最新報價, this.txtQty.TextBS<int>(iptSide)));
					}
					Logger.TraceLog(string.Concat(new object[]
					{
						"人工自點 ",
						this.Packet.Symbol,
						" ",
						this.UcGroupAccount.combo_Actno.SelectedValue.ToString(),
						" 觸價位置 ",
						iptSide,
						" ",
						num,
						" 總停損口數",
						list[num].總停損口數,
						" 目前成交 ",
						this.最新報價,
						" 總數",
						list.Count,
						"\t",
						base.Parent.Parent.Name
					}));
				}
				this.UpdatePrice();
			}
			else if (button == MouseButtons.Right)
			{
				object obj2 = list;
				lock (obj2)
				{
					if (list.ContainsKey(num))
					{
						list.Remove(num);
						Logger.TraceLog(string.Concat(new object[]
						{
							" 刪除觸價 ",
							iptSide,
							" ",
							num,
							"\t",
							base.Parent.Parent.Name
						}));
					}
				}
			}
			this.RecalculateOrder();
		}

		/// <summary>
		/// Zeroes BidTouch/AskTouch on rows that have them. For each list key found as a primary
		/// key in DtOwnBidAsk, it writes 總停損口數 to that row and adds it to totalBuy/totalSell; keys
		/// with no matching row are skipped and not counted. Row 0 then receives both totals.
		/// Errors go to Global.swLog.
		/// </summary>
		private void RecalculateOrder()
		{
			try
			{
				this.totalSell = 0;
				this.totalBuy = 0;
				DataRow[] array = this.DtOwnBidAsk.Select("BidTouch > 0 OR AskTouch > 0");
				for (int i = 0; i < array.Length; i++)
				{
					DataRow dataRow = array[i];
					dataRow["BidTouch"] = 0;
					dataRow["AskTouch"] = 0;
				}
				DataRow dataRow2 = null;
				foreach (double current in this.buyList.Keys)
				{
					// Rows.Find searches the table's primary key with the price value, so a match
					// depends on that key holding prices.
					dataRow2 = this.DtOwnBidAsk.Rows.Find(current);
					if (dataRow2 != null)
					{
						this.totalBuy += this.buyList[current].總停損口數;
						dataRow2["BidTouch"] = this.buyList[current].總停損口數;
					}
				}
				foreach (double current2 in this.sellList.Keys)
				{
					dataRow2 = this.DtOwnBidAsk.Rows.Find(current2);
					if (dataRow2 != null)
					{
						this.totalSell += this.sellList[current2].總停損口數;
						dataRow2["AskTouch"] = this.sellList[current2].總停損口數;
					}
				}
				if (this.DtOwnBidAsk.Rows.Count > 0)
				{
					this.DtOwnBidAsk.Rows[0]["BidTouch"] = this.totalBuy;
					this.DtOwnBidAsk.Rows[0]["AskTouch"] = this.totalSell;
				}
			}
			catch (Exception ex)
			{
				Global.swLog.WriteLine(ex.ToString());
				Global.swLog.Flush();
			}
		}

		/// <summary>
		/// For entries with a non-zero 停損單號: if 總停損口數 equals 自動停損口數, the entry is removed. If it is
		/// larger, the automatic lots are subtracted and 自動停損口數 and 停損單號 are zeroed, so 5 total
		/// with 2 automatic leaves 3. Keys are collected first because a Dictionary cannot be
		/// changed while it is enumerated.
		/// </summary>
		private void ReverseOI(Dictionary<double, StopOrderInfo> touchList)
		{
			List<double> list = new List<double>();
			lock (touchList)
			{
				foreach (KeyValuePair<double, StopOrderInfo> current in touchList)
				{
					if (current.Value.停損單號 != 0)
					{
						if (current.Value.總停損口數 == current.Value.自動停損口數)
						{
							list.Add(current.Key);
						}
						else if (current.Value.總停損口數 - current.Value.自動停損口數 > 0)
						{
							current.Value.總停損口數 -= current.Value.自動停損口數;
							current.Value.自動停損口數 = 0;
							current.Value.停損單號 = 0;
						}
					}
				}
				foreach (double current2 in list)
				{
					touchList.Remove(current2);
				}
			}
		}

		/// <summary>
		/// Both exits use type 'L'; ExitShort works on buyList and ExitLong on sellList.
		/// </summary>
		private void ExitShort()
		{
			this.ExitTocuh(this.buyList, 'L');
		}

		private void ExitLong()
		{
			this.ExitTocuh(this.sellList, 'L');
		}

		/// <summary>
		/// Releases |intPosition - oldPostion| minus touchOIlot lots, and resets touchOIlot. Each
		/// pass picks the entry of the given type with the lowest non-zero 停損單號 and takes lots from
		/// its 自動停損口數. Entries whose 總停損口數 drops to zero or below are queued for removal.
		/// </summary>
		private void ExitTocuh(Dictionary<double, StopOrderInfo> tocuhList, char type)
		{
			int num = Math.Abs(this.intPosition - this.oldPostion) - this.touchOIlot;
			this.touchOIlot = 0;
			if (num == 0)
			{
				return;
			}
			int num2 = num;
			int num3 = int.MaxValue;
			int num4 = 0;
			// Prices to remove are queued in this array and removed after the loop. The first 0.0
			// slot marks the end of the queue.
			double[] array = new double[512];
			StopOrderInfo stopOrderInfo = null;
			try
			{
				do
				{
					num3 = int.MaxValue;
					stopOrderInfo = null;
					lock (tocuhList)
					{
						foreach (KeyValuePair<double, StopOrderInfo> current in tocuhList)
						{
							if (type == current.Value.停損停利單 && current.Value.停損單號 != 0 && num3 > current.Value.停損單號)
							{
								num3 = current.Value.停損單號;
								stopOrderInfo = current.Value;
							}
						}
					}
					// No eligible entry is left, so num2 is set to 0 and the loop ends.
					if (stopOrderInfo == null)
					{
						num2 = 0;
						break;
					}
					num2 -= stopOrderInfo.自動停損口數;
					// Trace with 3 to release: A (auto 2, lowest number) takes the else branch, so
					// total -2, auto 0, unlinked, 1 left. Then B (auto 5) takes this branch, so
					// total -1, auto 4, and the loop ends.
					if (stopOrderInfo.自動停損口數 - num > 0)
					{
						stopOrderInfo.總停損口數 -= num;
						stopOrderInfo.自動停損口數 -= num;
					}
					else
					{
						stopOrderInfo.總停損口數 -= stopOrderInfo.自動停損口數;
						stopOrderInfo.自動停損口數 = 0;
						stopOrderInfo.停損單號 = 0;
					}
					if (stopOrderInfo.總停損口數 <= 0)
					{
						array[num4++] = stopOrderInfo.停損所在價格;
					}
					num = num2;
				}
				while (num > 0 && num2 > 0);
			}
			catch (Exception ex)
			{
				// The failure is logged with the list size and counts, then an error box is shown;
				// the removal step below still runs.
				Global.swLog.WriteLine(string.Concat(new object[]
				{
					"Exception ExitTocuh: ",
					base.Parent.Parent.Name,
					" ListCount ",
					tocuhList.Count,
					" Count ",
					num4,
					" 抵消停損後剩餘口數 ",
					num2,
					" ",
					ex.ToString()
				}));
				Global.swLog.WriteLine("");
				Global.swLog.Flush();
				lib.ShowErrorBox("觸價錯誤");
			}
			try
			{
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i] == 0.0)
					{
						break;
					}
					tocuhList.Remove(array[i]);
				}
			}
			catch (Exception ex2)
			{
				Global.swLog.WriteLine(string.Concat(new object[]
				{
					"Exception ExitTocuh Remove: ",
					base.Parent.Parent.Name,
					"  delList.Length ",
					array.Length,
					" 平倉口數 ",
					num,
					" ",
					ex2.ToString()
				}));
				Global.swLog.WriteLine("");
				Global.swLog.Flush();
				lib.ShowErrorBox("觸價錯誤");
			}
		}

		/// <summary>
		/// Does nothing if the position or average is zero. A positive position uses 賣, sellList
		/// and sellPosCount; a negative one uses 買, buyList and buyPosCount. It adds or merges an
		/// 'L' entry at the trigger price, sets its 自動停損口數 and 總停損口數 from |position|, and copies
		/// the count into 停損單號. It then calls UpdatePrice and RecalculateOrder.
		/// </summary>
		public void MixedAutoStopOrder()
		{
			if (this.xx在倉均價 == 0.0 || this.xx在倉部位 == 0.0)
			{
				return;
			}
			YOrder.SideEnum iptSide = YOrder.SideEnum.買;
			Dictionary<double, StopOrderInfo> dictionary = this.buyList;
			int num = 0;
			if (this.xx在倉部位 > 0.0)
			{
				iptSide = YOrder.SideEnum.賣;
				dictionary = this.sellList;
				num = this.sellPosCount;
			}
			else
			{
				num = this.buyPosCount;
			}
			double num2;
			// A fixed TouchFixPrice is used when IsTouchFixPrice is on and it is a number.
			// Otherwise getPrice offsets the average by Touch_AutoTick.
			if (this.wizardSetting.IsTouchFixPrice && !double.IsNaN(this.wizardSetting.TouchFixPrice))
			{
				num2 = this.wizardSetting.TouchFixPrice;
			}
			else
			{
				num2 = lib.ConvertSafe<double>(this.getPrice(iptSide, this.Packet, this.xx在倉均價, lib.ConvertSafe<int>(this.wizardSetting.Touch_AutoTick)));
			}
			// In fixed mode, a NaN TouchFixPrice is filled with the computed price, so later calls
			// reuse it.
			if (this.wizardSetting.IsTouchFixPrice && double.IsNaN(this.wizardSetting.TouchFixPrice))
			{
				this.wizardSetting.TouchFixPrice = num2;
			}
			object obj = dictionary;
			lock (obj)
			{
				if (dictionary.ContainsKey(num2))
				{
					// Merging adds lots but overwrites 追蹤移動價格 and 停損單號.
					dictionary[num2].總停損口數 += lib.ConvertSafe<int>(Math.Abs(this.xx在倉部位));
					dictionary[num2].追蹤移動價格 = this.xx在倉均價;
					dictionary[num2].停損單號 = num;
					dictionary[num2].自動停損口數 += lib.ConvertSafe<int>(Math.Abs(this.xx在倉部位));
					Logger.TraceLog(string.Concat(new object[]
					{
						"R 程式自動 追隨價位",
						this.xx在倉均價,
						" 觸價位置",
						num2,
						" 總停損口數",
						dictionary[num2].總停損口數,
						" 停損單號",
						dictionary[num2].停損單號,
						" 自動停損口數",
						dictionary[num2].自動停損口數,
						"\t",
						base.Parent.Parent.Name
					}));
				}
				else
				{
					dictionary.Add(num2, new StopOrderInfo(num2, this.xx在倉均價, lib.ConvertSafe<int>(Math.Abs(this.xx在倉部位)), num, 'L'));
					Logger.TraceLog(string.Concat(new object[]
					{
						"N 程式自動 追隨價位",
						this.xx在倉均價,
						" 觸價位置",
						num2,
						" 總停損口數",
						dictionary[num2].總停損口數,
						" 停損單號",
						dictionary[num2].停損單號,
						" 自動停損口數",
						dictionary[num2].自動停損口數,
						"\t",
						base.Parent.Parent.Name
					}));
				}
			}
			this.UpdatePrice();
			this.RecalculateOrder();
		}

		/// <summary>
		/// Resets every entry's 追蹤移動價格 to getPrice of 最新報價 for its list's side, offset by
		/// Touch_MoveTick - 1.
		/// </summary>
		public void SetMoveStopOrderTarget()
		{
			object obj = this.buyList;
			lock (obj)
			{
				foreach (KeyValuePair<double, StopOrderInfo> current in this.buyList)
				{
					current.Value.追蹤移動價格 = lib.ConvertSafe<double>(this.getPrice(YOrder.SideEnum.買, this.Packet, this.最新報價, lib.ConvertSafe<int>(this.wizardSetting.Touch_MoveTick) - 1));
				}
			}
			obj = this.sellList;
			lock (obj)
			{
				foreach (KeyValuePair<double, StopOrderInfo> current2 in this.sellList)
				{
					current2.Value.追蹤移動價格 = lib.ConvertSafe<double>(this.getPrice(YOrder.SideEnum.賣, this.Packet, this.最新報價, lib.ConvertSafe<int>(this.wizardSetting.Touch_MoveTick) - 1));
				}
			}
		}

		/// <summary>
		/// Runs only when the price changed. On a fall, buyList entries with key &gt; 追蹤移動價格 &gt;
		/// latest price shift down by as many ticks as it takes to walk 追蹤移動價格 to the latest price
		/// or below. On a rise, sellList entries shift up in the mirror case. The list is rebuilt
		/// into a new dictionary, merging entries that land on the same price.
		/// </summary>
		private void RecalculateMoveStopOrder()
		{
			if (this.上一次報價 == this.最新報價)
			{
				return;
			}
			Dictionary<double, StopOrderInfo> dictionary = new Dictionary<double, StopOrderInfo>();
			double num = 0.0;
			if (this.上一次報價 > this.最新報價)
			{
				object obj = this.buyList;
				lock (obj)
				{
					foreach (KeyValuePair<double, StopOrderInfo> current in this.buyList)
					{
						if (current.Key > current.Value.追蹤移動價格 && current.Value.追蹤移動價格 > this.最新報價)
						{
							int num2 = 0;
							num = current.Key;
							double num3 = current.Value.追蹤移動價格;
							// Example: latest 98, tracking 100, key 102, tick 1. Two steps reach
							// 98, so the key becomes 100 and the tracking value 98.
							while (num3 > this.最新報價)
							{
								// The tick is taken just below num3, so a step down uses the tick
								// size of the price it moves into.
								num3 -= Formula.getTickPrice(this.Packet, num3 - 0.0001);
								num2++;
							}
							for (int i = 0; i < num2; i++)
							{
								num -= Formula.getTickPrice(this.Packet, num - 0.0001);
							}
							current.Value.追蹤移動價格 = this.最新報價;
							Logger.TraceLog(string.Concat(new object[]
							{
								"Buy 移動 ",
								this.Packet.Symbol,
								" 觸價位置 ",
								current.Key,
								" → ",
								num,
								" 目前成交 ",
								this.最新報價
							}));
						}
						else
						{
							num = current.Key;
						}
						// Round-tripping through a string removes floating-point residue from
						// repeated tick steps, so prices that should match are equal as keys.
						num = lib.ConvertSafe<double>(num.ToString());
						if (dictionary.ContainsKey(num))
						{
							// When entries merge, lots are summed and the tracking price is reset.
							// The buy side keeps the smaller 停損單號; the sell side below keeps the
							// larger.
							dictionary[num].總停損口數 += current.Value.總停損口數;
							dictionary[num].追蹤移動價格 = this.最新報價;
							dictionary[num].自動停損口數 += current.Value.自動停損口數;
							if (dictionary[num].停損單號 > current.Value.停損單號)
							{
								dictionary[num].停損單號 = current.Value.停損單號;
							}
						}
						else
						{
							// 停損所在價格 is kept equal to the new key, since ExitTocuh removes entries
							// by this value.
							current.Value.停損所在價格 = num;
							dictionary.Add(num, current.Value);
						}
					}
					this.buyList = dictionary;
				}
			}
			else
			{
				object obj = this.sellList;
				lock (obj)
				{
					foreach (KeyValuePair<double, StopOrderInfo> current2 in this.sellList)
					{
						if (current2.Key < current2.Value.追蹤移動價格 && current2.Value.追蹤移動價格 < this.最新報價)
						{
							int num4 = 0;
							num = current2.Key;
							double num5 = current2.Value.追蹤移動價格;
							while (num5 < this.最新報價)
							{
								num5 += Formula.getTickPrice(this.Packet, num5);
								num4++;
							}
							for (int j = 0; j < num4; j++)
							{
								num += Formula.getTickPrice(this.Packet, num);
							}
							current2.Value.追蹤移動價格 = this.最新報價;
							Logger.TraceLog(string.Concat(new object[]
							{
								"Sell 移動 ",
								this.Packet.Symbol,
								" 觸價位置 ",
								current2.Key,
								" →",
								num,
								" 目前成交 ",
								this.最新報價
							}));
						}
						else
						{
							num = current2.Key;
						}
						num = lib.ConvertSafe<double>(num.ToString());
						if (dictionary.ContainsKey(num))
						{
							dictionary[num].總停損口數 += current2.Value.總停損口數;
							dictionary[num].追蹤移動價格 = this.最新報價;
							dictionary[num].自動停損口數 += current2.Value.自動停損口數;
							if (dictionary[num].停損單號 < current2.Value.停損單號)
							{
								dictionary[num].停損單號 = current2.Value.停損單號;
							}
						}
						else
						{
							current2.Value.停損所在價格 = num;
							dictionary.Add(num, current2.Value);
						}
					}
					this.sellList = dictionary;
				}
			}
			this.上一次報價 = this.最新報價;
			this.RecalculateOrder();
		}

		/// <summary>
		/// Skipped while pauseAutoTouch is set. The position must be refreshed before
		/// RecalculateAutoStopOrder reads it.
		/// </summary>
		public void GetAutoStopPrice()
		{
			if (this.pauseAutoTouch)
			{
				return;
			}
			this.mm取得在倉均價和部位();
			this.RecalculateAutoStopOrder();
		}

		/// <summary>
		/// Filters Global.OIReport by the account filter plus the symbol. It adds B lots and
		/// subtracts S lots: B 3 and S 1 give 2. The average price comes from the last matching
		/// row. With no rows, the position is 0 and the average keeps its old value.
		/// </summary>
		private void mm取得在倉均價和部位()
		{
			this.xx在倉部位 = 0.0;
			// The account filter uses acno/sales_id, but OIReport names those columns
			// Account/Trader, so the names are swapped before Select.
			string text = this.UcGroupAccount.WhereAccount.Replace("acno", "Account").Replace("sales_id", "Trader") + " AND ";
			text = text + "[Symbol]='" + this.Packet.Symbol + "'";
			DataRow[] array = Global.OIReport.Select(text);
			for (int i = 0; i < array.Length; i++)
			{
				DataRow dataRow = array[i];
				if (dataRow["BS"].ToString() == "B")
				{
					this.xx在倉部位 += (double)((int)dataRow["Lots"]);
				}
				if (dataRow["BS"].ToString() == "S")
				{
					this.xx在倉部位 -= (double)((int)dataRow["Lots"]);
				}
				this.xx在倉均價 = lib.ConvertSafe<double>(dataRow["AVGPrice"]);
			}
			// Formatting with the symbol's PriceFormat and parsing back rounds the average to the
			// displayed decimals.
			this.xx在倉均價 = lib.ConvertSafe<double>(this.xx在倉均價.ToString(lib.PriceFormat(this.Packet)));
		}
	}
}
