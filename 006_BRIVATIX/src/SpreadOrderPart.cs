/*
 * Runs a two-leg spread strategy. Leg A is worked with limit orders at chosen book levels, and
 * each A fill is hedged with proportional leg B orders. Outside code fills the quote fields, the
 * position views and the two keyed order lists, then calls LogicA on each tick and LogicB on each
 * trade report. LogicA rechecks the passive B orders, then scans sellList against the ask side,
 * then scans buyList against the bid side. The two scans reuse the same private scratch fields, so
 * they must run one after the other. Orders leave only through the Order* events, whose handlers
 * return or receive the DataRow that is tracked as the live order.
 */
using System.Security;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.IO;
using System.IO.IsolatedStorage;
using System.Timers;
using System.Collections.Generic;
using System.Data;
using System;

namespace BRIVATIX
{
	public class SpreadOrderPart
	{
		/// <summary>
		/// Writer used by TraceLogRelease. It must be assigned before that method is called.
		/// </summary>
		public StreamWriter swLog;
		/// <summary>
		/// Maps a detached placeholder row to the row that replaces it. Each scan swaps in the
		/// mapped row and deletes the entry. The dictionary indexer throws KeyNotFoundException if
		/// a detached row has no mapping.
		/// </summary>
		public Dictionary<DataRow, DataRow> Push比Socket先收到委託;
		public SpreadSetting spreadSetting;
		/// <summary>
		/// Leg A quote: five ask levels plus the last price. These are read only as input by the
		/// scans and by the B hedge.
		/// </summary>
		public decimal A_Ask1_Price = 0.0M, A_Ask2_Price = 0.0M, A_Ask3_Price = 0.0M, A_Ask4_Price = 0.0M, A_Ask5_Price = 0.0M, A_Price = 0.0M;
		public decimal A_Bid1_Price = 0.0M, A_Bid2_Price = 0.0M, A_Bid3_Price = 0.0M, A_Bid4_Price = 0.0M, A_Bid5_Price = 0.0M;
		public decimal B_Ask1_Price = 0.0M, B_Ask2_Price = 0.0M, B_Ask3_Price = 0.0M, B_Ask4_Price = 0.0M, B_Ask5_Price = 0.0M, B_Price = 0.0M;
		public decimal B_Bid1_Price = 0.0M, B_Bid2_Price = 0.0M, B_Bid3_Price = 0.0M, B_Bid4_Price = 0.0M, B_Bid5_Price = 0.0M;
		/// <summary>
		/// Working entries keyed by click price. The Ask scan handles sellList and the Bid scan
		/// handles buyList. An entry is dropped once its 總停損口數 falls to zero or below.
		/// </summary>
		public Dictionary<decimal, SpreadOrderInfo> buyList, sellList;
		/// <summary>
		/// Position views. Only the first row is read, through its Lots and BS columns.
		/// </summary>
		public DataView A_OI, B_OI;
		public int A_Ask1_Size, A_Ask2_Size, A_Ask3_Size, A_Ask4_Size, A_Ask5_Size, A_Size, A_Bid1_Size, A_Bid2_Size, A_Bid3_Size, A_Bid4_Size, A_Bid5_Size;
		public int B_Ask1_Size, B_Ask2_Size, B_Ask3_Size, B_Ask4_Size, B_Ask5_Size, B_Size, B_Bid1_Size, B_Bid2_Size, B_Bid3_Size, B_Bid4_Size, B_Bid5_Size;
		/// <summary>
		/// Returns 0 when the view is null or empty. The (int) unbox throws if the Lots column
		/// holds any type other than Int32.
		/// </summary>
		public int mm取得A在倉()
		{
			if (A_OI == null || A_OI.Count == 0) { return 0; }
			return (int)A_OI[0]["Lots"];
		}
		/// <summary>
		/// Returns an empty string when there is no position row. Take-profit logic compares the
		/// result with "B" or "S".
		/// </summary>
		public string mm取得A_BS()
		{
			if (A_OI == null || A_OI.Count == 0) { return ""; }
			return A_OI[0]["BS"].ToString();
		}
		public int mm取得B在倉()
		{
			if (B_OI == null || B_OI.Count == 0) { return 0; }
			return (int)B_OI[0]["Lots"];
		}
		public string mm取得B_BS()
		{
			if (B_OI == null || B_OI.Count == 0) { return ""; }
			return B_OI[0]["BS"].ToString();
		}

		/// <summary>
		/// Sums each leg's deviation from its base price, weighted by tick value. Example: price1
		/// 105 with base A 100 and TickValue1 2 gives 10; price2 48 with base B 50 and TickValue2 3
		/// gives -6; the result is 4.
		/// </summary>
		public decimal Calc(decimal price1, decimal price2)
		{
			return	(price1 - spreadSetting.xx基準價A)* spreadSetting.TickValue1 +
				(price2 - spreadSetting.xx基準價B)*spreadSetting.TickValue2;
		}
		/// <summary>
		/// Does nothing unless both legs report open. The passive B orders are rechecked before
		/// either A scan touches the shared scratch fields.
		/// </summary>
		public void LogicA()
		{
			if (spreadSetting.isA開盤 && spreadSetting.isB開盤)
			{
				_B_1_掛委是否轉市價();
				_1_Ask觸價狀況判斷();
				_1_Bid觸價狀況判斷();
			}
		}

		/// <summary>
		/// Handles one trade report. It finds the entry on the reported side whose current A order
		/// has the same order_no, hedges on B, reduces the entry's lots and optionally adds a
		/// take-profit entry on the opposite list.
		/// </summary>
		public void LogicB(DataRow DrTrade)
		{
			ushort trade_qty = 0;

			String side = DrTrade["bs"].ToString().ToUpper();

			Dictionary<decimal, SpreadOrderInfo> OrderList;

			if (side == "B") OrderList = buyList; else OrderList = sellList;

			foreach (var item in OrderList)
			{
				SpreadOrderInfo orderInfo = item.Value;
				if (orderInfo.curAOrder == null) continue;
				if (orderInfo.curAOrder["order_no"].ToString() == DrTrade["order_no"].ToString())
				{
					if (orderInfo.APrice == decimal.MinValue)//委託就被成交才會有的狀況
					{
						// This branch only records the cumulative fill and sends no B hedge. It
						// still falls through to the lot reduction and take-profit steps below.
						trade_qty = Convert.ToUInt16(DrTrade["trade_qty"]);
						orderInfo.curAOrder["同步A腳成交累積口數"] = trade_qty;
					}
					else//被推價格就一定是沒成交，只是已進行委託，所以不會影響到寫入的部分
					{
						try
						{
							trade_qty = Convert.ToUInt16(DrTrade["trade_qty"]);
							// Copies the row's own cumulative trade_qty. The scans clear curAOrder
							// once IsFill is set and this value equals trade_qty.
							orderInfo.curAOrder["同步A腳成交累積口數"] = (Int16)orderInfo.curAOrder["trade_qty"];

							DealrRatio dealrRatio;
							if (side == "B") dealrRatio = spreadSetting.Buy成交比; else dealrRatio = spreadSetting.Sell成交比;
							// Buys add and sells subtract, so A腳成交數 carries a sign.
							dealrRatio.A腳成交數 += (side == "B" ? trade_qty : -trade_qty);
							// B lots due = round(|A fills| / SendLotA × SendLotB) minus lots
							// already sent. Example: SendLotA 2, SendLotB 3 and one A fill give
							// 1.5, which Math.Round's default to-even rule turns into 2.
							dealrRatio.B本次口數 = Convert.ToInt16(Math.Round(Math.Abs(Convert.ToDouble(dealrRatio.A腳成交數) / Convert.ToDouble(spreadSetting.SendLotA) * Convert.ToDouble(spreadSetting.SendLotB)))) - dealrRatio.B腳已下單數;
							// Sets the lot count to 1 when rounding gave 0 on the first partial
							// fill. Example: SendLotA 2, SendLotB 1 and one fill give 0.5, which
							// rounds to 0 and is raised to 1 here.
							if (dealrRatio.A腳成交數 != 0 && dealrRatio.B腳已下單數 == 0 && dealrRatio.B本次口數 == 0) dealrRatio.B本次口數 = 1;
							// Wraps the count so a full A set starts over. C# % keeps the
							// dividend's sign, so -3 % 2 is -1.
							dealrRatio.A腳成交數 = dealrRatio.A腳成交數 % spreadSetting.SendLotA;

							if (dealrRatio.B本次口數 > 0)
							{
								double B剩下的口數 = dealrRatio.B本次口數;
								ushort qty = 0;
								// Market-chasing mode. If the top of book is lopsided against the
								// hedge side, the order rests at the far best price and is tracked
								// in B_OrderList. Otherwise it is priced 19 B ticks through the
								// last price.
								if (spreadSetting.is追B市價)
								{
									qty = Convert.ToUInt16(B剩下的口數);
									if (orderInfo.BSide == '-')
									{
										if (B_Bid1_Size > 100 && B_Ask1_Size < 10)
										{
											SpreadOrderInfo tmp = new SpreadOrderInfo();
											// The B order row is kept in curAOrder. BPrice holds
											// the near best price that _B_1_掛委是否轉市價 compares
											// against later.
											tmp.curAOrder = OrderB_New("", '-', B_Ask1_Price.ToString(), qty);
											tmp.BPrice = B_Bid1_Price;
											B_OrderList.Add(tmp);
										}
										else
											OrderB_New("", '-', (B_Price - spreadSetting.TickB * 19).ToString(), qty);
									}
									else
									{
										if (B_Ask1_Size > 100 && B_Bid1_Size < 10)
										{
											SpreadOrderInfo tmp = new SpreadOrderInfo();
											tmp.curAOrder = OrderB_New("", '+', B_Bid1_Price.ToString(), qty);
											tmp.BPrice = B_Ask1_Price;
											B_OrderList.Add(tmp);
										}
										else
											OrderB_New("", '+', (B_Price + spreadSetting.TickB * 19).ToString(), qty);
									}
								}
								else
								{
									// Spreads the due lots over xx作均價 prices one TickB apart,
									// starting at the stored BPrice and moving in the order's
									// direction. When xx作均價 is 0, nothing is sent.
									decimal price = orderInfo.BPrice;
									for (int i = 0; i < spreadSetting.xx作均價; i++)
									{
										if (B剩下的口數 <= 0) break;

										// Each step takes the ceiling of remaining lots divided by
										// the steps left. Example: 5 lots over 3 steps become 2, 2
										// and 1.
										qty = (ushort)Math.Ceiling(B剩下的口數 / (spreadSetting.xx作均價 - i));

										if (B剩下的口數 < qty) qty = (ushort)B剩下的口數;

										if (orderInfo.BSide == '-')
										{
											OrderB_New("", '-', price.ToString(), qty);
											price -= spreadSetting.TickB;
										}
										else
										{
											OrderB_New("", '+', price.ToString(), qty);
											price += spreadSetting.TickB;
										}
										B剩下的口數 -= qty;
									}
								}
							}

							// Resets the sent count when the A count has just wrapped to zero.
							// Otherwise it records this batch, modulo SendLotB when SendLotB is
							// above 1. Example: SendLotB 3, already 2, batch 2 gives 4 % 3 = 1.
							if (dealrRatio.A腳成交數 == 0)
							{
								dealrRatio.B腳已下單數 = 0;
							}
							else if (spreadSetting.SendLotB == 1)
							{
								dealrRatio.B腳已下單數 = dealrRatio.B本次口數;
							}
							else
							{
								dealrRatio.B腳已下單數 += dealrRatio.B本次口數;
								dealrRatio.B腳已下單數 = dealrRatio.B腳已下單數 % spreadSetting.SendLotB;
							}
							dealrRatio.B本次口數 = 0;
						}
						catch (Exception ex)
						{
							throw ex;
						}
					}

					// Removing the key is safe only because the method returns at the end of this
					// branch, before the foreach advances again.
					orderInfo.總停損口數 -= trade_qty;
					if (orderInfo.總停損口數 <= 0)
						OrderList.Remove(item.Key);

					// Take-profit. A buy fill adds sell lots at click price + xx停利金額, and a sell
					// fill adds buy lots at click price − xx停利金額. Example: click 100 with 停利 5
					// adds lots to the sell entry keyed 105.
					if (spreadSetting.is停利)
					{
						decimal add價格 = 0;
						if (side == "B")
						{
							if (spreadSetting.is補回 || mm取得A_BS() == "B")
							{
								add價格 = orderInfo.點擊價格 + spreadSetting.xx停利金額;
								Dictionary<decimal, SpreadOrderInfo> dictAllOrders = sellList;
								// Locks on the opposite list instance itself. Any other code
								// touching that list must lock the same object.
								lock (dictAllOrders)
								{
									SpreadOrderInfo findOrderInfo;
									// Lots merge into an existing entry at the same price rather
									// than creating a duplicate key.
									if (sellList.TryGetValue(add價格, out findOrderInfo))
									{
										findOrderInfo.總停損口數 += trade_qty;
									}
									else
										sellList.Add(add價格, new SpreadOrderInfo()
										{
											點擊價格 = add價格,
											當時成交金額 = rmAsk追1,
											總停損口數 = trade_qty,
											spreadSetting = this.spreadSetting
										});
								}
							}
						}
						else
						{
							if (spreadSetting.is補回 || mm取得A_BS() == "S")
							{
								add價格 = orderInfo.點擊價格 - spreadSetting.xx停利金額;
								Dictionary<decimal, SpreadOrderInfo> dictAllOrders = buyList;
								lock (dictAllOrders)
								{
									SpreadOrderInfo findOrderInfo;
									if (buyList.TryGetValue(add價格, out findOrderInfo))
									{
										findOrderInfo.總停損口數 += trade_qty;
									}
									else
										buyList.Add(add價格, new SpreadOrderInfo()
										{
											點擊價格 = add價格,
											當時成交金額 = rmBid追1,
											總停損口數 = trade_qty,
											spreadSetting = this.spreadSetting
										});
								}
							}
						}
					}
					// Leaves as soon as the first matching entry is handled. Execution reaches the
					// line after the loop only when no entry matched.
					return;
				}
			}
			ShowListItem();
		}

		public void ShowListItem()
		{
			foreach (var o in sellList)
			{
			}
			foreach (var o in buyList)
			{
			}
		}
		/// <summary>
		/// Rechecks B orders that were rested passively under the market-chasing mode. Walking
		/// backward lets RemoveAt leave unvisited indexes unchanged.
		/// </summary>
		private void _B_1_掛委是否轉市價()
		{
			for (int i = B_OrderList.Count - 1; i > -1; i--)
			{
				orderInfo = B_OrderList[i];
				try
				{
					if ((bool)orderInfo.curAOrder["IsFill"])
					{
						B_OrderList.RemoveAt(i);
						continue;
					}
					// Only orders whose order_no has no "!" are repriced.
					if (orderInfo.curAOrder["order_no"].ToString().IndexOf("!") == -1)
					{
						// A buy is repriced if best-ask size drops below 50 or best ask moves off
						// the stored BPrice. A sell is checked the same way on the bid side.
						// Either way it is moved 19 ticks through BPrice and no longer tracked.
						if ((orderInfo.curAOrder["BS"].ToString() == "B" && (B_Ask1_Size < 50 || B_Ask1_Price != orderInfo.BPrice))
							|| (orderInfo.curAOrder["BS"].ToString() == "S" && (B_Bid1_Size < 50 || B_Bid1_Price != orderInfo.BPrice)))
						{
							if (orderInfo.curAOrder["BS"].ToString() == "B")
								Order_Change(orderInfo.curAOrder, (orderInfo.BPrice + spreadSetting.TickB * 19).ToString(), 0);
							else
								Order_Change(orderInfo.curAOrder, (orderInfo.BPrice - spreadSetting.TickB * 19).ToString(), 0);

							B_OrderList.Remove(orderInfo);
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure while reading the row passes the entry to TraceLog and removes
					// it, so it is not retried.
					TraceLog(orderInfo.APrice, orderInfo.BPrice, ex.ToString());
					B_OrderList.RemoveAt(i);
				}
			}
		}
		public bool is符合B委託的A丟單口數;//這個為之後保留一起送出口數用，目前應該會沒用到，
		/// <summary>
		/// Price of the A order being judged in the current scan.
		/// </summary>
		private decimal A委託單價格;
		private bool isA委1量大於設定;
		private bool isA委2量大於設定;
		private bool isA委1委2總量大於設定;
		private bool isB追1量大於設定;
		private decimal xx金額差;
		private bool is在可容忍的金額差內;
		/// <summary>
		/// Count of this class's own confirmed A orders at the best same-side level. Their orig_qty
		/// is subtracted from A委1_Siz so that size reflects only other depth.
		/// </summary>
		private int A委1套數;
		private int A委2套數;
		private bool isA委1套數符合B追1委1量;
		/// <summary>
		/// Shared cursor used by _B_1_掛委是否轉市價.
		/// </summary>
		private SpreadOrderInfo orderInfo;
		private DataRow curOrder;
		/// <summary>
		/// Passive B hedge orders awaiting repricing. Filled or repriced entries are removed.
		/// </summary>
		private System.Collections.Generic.List<SpreadOrderInfo> B_OrderList = new List<SpreadOrderInfo>();
		/// <summary>
		/// Per-scan copy of leg A's opposite best level (the chase price), its five same-side
		/// levels and leg B's chase level. Each scan refills these from its own side.
		/// </summary>
		private decimal A追_Pri;
		private int A追_Siz;
		private decimal A委1_Pri;
		private int A委1_Siz;
		private decimal A委2_Pri;
		private int A委2_Siz;
		private decimal A委3_Pri;
		private int A委3_Siz;
		private decimal A委4_Pri;
		private int A委4_Siz;
		private decimal A委5_Pri;
		private int A委5_Siz;
		private decimal B追_Pri;
		private int B追_Siz;
		/// <summary>
		/// True when the last B price lies beyond the B chase price. Levels -1 and 0 then return
		/// from the whole scan.
		/// </summary>
		private bool isB追1是假的;
		private ushort xxA剩餘口數;
		private ushort xxA最佳送單口數;
		/// <summary>
		/// rmAsk追1 and rmBid追1 are thresholds on entry keys that pick level -1, and they seed
		/// 當時成交金額 for take-profit entries. rmAsk委1 and rmBid委1 feed the price gap xx金額差.
		/// </summary>
		public decimal rmBid追1 = 0.0M, rmBid成x追1 = 0.0M, rmBid委5 = 0.0M, rmBid委4 = 0.0M, rmBid委3 = 0.0M, rmBid委2 = 0.0M, rmBid委1 = 0.0M, rm成x成 = 0.0M, rmAsk委1 = 0.0M, rmAsk委2 = 0.0M, rmAsk委3 = 0.0M, rmAsk委4 = 0.0M, rmAsk委5 = 0.0M, rmAsk成x追1 = 0.0M, rmAsk追1 = 0.0M;
		public decimal vmBid追1 = 0.0M, vmBid成x追1 = 0.0M, vmBid委5 = 0.0M, vmBid委4 = 0.0M, vmBid委3 = 0.0M, vmBid委2 = 0.0M, vmBid委1 = 0.0M, vm成x成 = 0.0M, vmAsk委1 = 0.0M, vmAsk委2 = 0.0M, vmAsk委3 = 0.0M, vmAsk委4 = 0.0M, vmAsk委5 = 0.0M, vmAsk成x追1 = 0.0M, vmAsk追1 = 0.0M, vm委6 = 0.0M, vm委5 = 0.0M, vm委4 = 0.0M, vm委3 = 0.0M, vm委2 = 0.0M, vm委1 = 0.0M, vm成x追1 = 0.0M, vm追1 = 0.0M;
		/// <summary>
		/// The events are invoked without a null check, so handlers must be attached before LogicA
		/// or LogicB run.
		/// </summary>
		public event Order_New_Evnet Order_New;
		public event Order_New_Evnet OrderA_New;
		public event Order_New_Evnet OrderB_New;
		public event Order_Change_Evnet Order_Change;
		public event Order_Delete_Evnet Order_Delete;
		/// <summary>
		/// A new-order handler returns the DataRow that is then tracked as curAOrder.
		/// </summary>
		public delegate DataRow Order_New_Evnet(string symbol, char iptSide, string iprPrice, ushort BaseQty);
		public delegate void Order_Change_Evnet(DataRow row, string newPrice, ushort qty);
		public delegate void Order_Delete_Evnet(DataRow row);
		/// <summary>
		/// Level chosen per entry. The scans set it to int.MaxValue, or to -1 when the key crosses
		/// the chase threshold.
		/// </summary>
		int xx點擊價觸價等級 = int.MaxValue;
		/// <summary>
		/// Set by each scan. A sells and B buys for the Ask scan; the Bid scan reverses both.
		/// </summary>
		char A買賣方向 = ' ', B買賣方向 = ' ';
		/// <summary>
		/// Scans sellList. Pass one fixes placeholder rows, collects live and dead keys and counts
		/// own best-level size. Pass two places, reprices or deletes each entry's A order.
		/// </summary>
		private void _1_Ask觸價狀況判斷()
		{
			if (sellList.Count == 0) return;
			A追_Pri = A_Bid1_Price;
			A追_Siz = A_Bid1_Size;
			A委1_Pri = A_Ask1_Price;
			A委1_Siz = A_Ask1_Size;
			A委2_Pri = A_Ask2_Price;
			A委2_Siz = A_Ask2_Size;
			A委3_Pri = A_Ask3_Price;
			A委3_Siz = A_Ask3_Size;
			A委4_Pri = A_Ask4_Price;
			A委4_Siz = A_Ask4_Size;
			A委5_Pri = A_Ask5_Price;
			A委5_Siz = A_Ask5_Size;
			B追_Pri = B_Ask1_Price;
			B追_Siz = B_Ask1_Size;
			// Keys are collected first so sellList is modified only after enumeration ends.
			List<decimal> list = new List<decimal>();
			List<decimal> listRemove = new List<decimal>();
			// The set counters start from zero on each scan, before the loop that counts our
			// own sets at the best price.
			A委1套數 = 0;
			A委2套數 = 0;

			foreach (KeyValuePair<decimal, SpreadOrderInfo> item in sellList)
			{
				// Replaces a detached placeholder with the row recorded for it.
				if (item.Value.curAOrder != null && item.Value.curAOrder.RowState == DataRowState.Detached)
				{
					DataRow tmpDR = item.Value.curAOrder;
					item.Value.curAOrder = Push比Socket先收到委託[item.Value.curAOrder];
					Push比Socket先收到委託.Remove(tmpDR);
				}
				if (item.Value.總停損口數 <= 0)
					listRemove.Add(item.Key);
				else
				{
					list.Add(item.Key);
					if (item.Value.curAOrder != null
					    && (bool)item.Value.curAOrder["is委託成功"]
					    && item.Value.curAOrder["price"].ToString() != "" //這個可在委託送出後算尚未回傳的量
					    && (decimal)item.Value.curAOrder["price"] == A委1_Pri)
					{
						A委1_Siz -= (Int16)item.Value.curAOrder["orig_qty"];
						A委1套數++;
					}
				}
			}

			if (listRemove.Count > 0)
			{
				foreach (decimal key in listRemove)
				{
					sellList.Remove(key);
				}
			}

			A買賣方向 = '-';
			B買賣方向 = '+';

			// Ask side: a last B price above B best ask marks the B quote as false.
			isB追1是假的 = this.B_Price > B追_Pri;
			// Integer division. Example: B ask size 7 with SendLotB 2 gives 3 sets, compared
			// against own orders at A's best level.
			isA委1套數符合B追1委1量 = B追_Siz / spreadSetting.SendLotB > A委1套數;

			foreach (decimal key in list)
			{
				SpreadOrderInfo item = sellList[key];
				if (item.curAOrder != null)
				{
					// Skips entries whose order is still being sent.
					if ((bool)item.curAOrder["is送單中"])
						continue;
					// With take-profit on, an untraded order smaller than the entry's lots, where
					// those lots are at most SendLotA, is deleted. Processing of the entry
					// continues afterward.
					if (this.spreadSetting.is停利 && (Int16)item.curAOrder["trade_qty"] == 0 && (Int16)item.curAOrder["orig_qty"] < item.總停損口數 && item.總停損口數 <= spreadSetting.SendLotA)
					{
						Order_Delete(item.curAOrder);
					}
					// Once the fill is fully synced by LogicB, the order is dropped so a fresh one
					// is placed below.
					if (((bool)item.curAOrder["IsFill"] && ((int)item.curAOrder["同步A腳成交累積口數"]) == (Int16)item.curAOrder["trade_qty"]))
					{
						item.curAOrder = null;
					}
					else
						//委託單沒回傳前會是!開頭
						if (!(bool)item.curAOrder["is委託成功"] && item.curAOrder["order_no"].ToString().IndexOf("!") == -1)
						{
							// Marks the order as accepted once its order_no no longer carries "!".
							item.curAOrder["is委託成功"] = true;
						}

				}

				xx點擊價觸價等級 = int.MaxValue;
				// Level -1 when the click price is below the ask chase threshold. Otherwise level
				// stays int.MaxValue, which in the repricing switch falls to default.
				if (key < rmAsk追1) xx點擊價觸價等級 = -1;

				if (item.curAOrder == null)
				{
					_2_委託邏輯(item, xx點擊價觸價等級);
					continue;
				}
				else if ((bool)item.curAOrder["is委託成功"] && item.APrice != decimal.MinValue)
				{
					A委託單價格 = (decimal)item.curAOrder["price"];
					isA委1量大於設定 = A委1_Siz > spreadSetting.A續掛委1量;
					isA委2量大於設定 = A委2_Siz > spreadSetting.A續掛委1量;
					isA委1委2總量大於設定 = A委1_Siz + A委2_Siz > spreadSetting.A續掛委1量;
					isB追1量大於設定 = B追_Siz > spreadSetting.A要成交B追1量;
					// Example: rmAsk委1 12 and key 10 give a gap of 2. With tolerance 1,
					// is在可容忍的金額差內 is true.
					xx金額差 = rmAsk委1 - key;
					is在可容忍的金額差內 = xx金額差 > spreadSetting.xx可容忍續掛金額差;
					// An order already at best level can only stay or back off to level 2.
					if (A委1_Pri == A委託單價格)
					{
						_2_1_掛價在委1判斷是否改委2(item);
					}
					else
						switch (xx點擊價觸價等級)
						{
							case -1:
								if (isB追1是假的)
									return;
								// Moves to the chase price when B depth exceeds its setting and
								// other-party best size exceeds the chase threshold.
								if (A追_Pri != A委託單價格
									&& isB追1量大於設定
									&& A委1_Siz > spreadSetting.A改追委1量)
								{
									Order_Change(item.curAOrder, A追_Pri.ToString(), 0);
									item.APrice = A追_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A追", A買賣方向, item.curAOrder["price"]);
								}
								break;
							case 0:
								if (isB追1是假的)
									return;
								if (A_Price < A委託單價格
									&& isB追1量大於設定
									&& A委1_Siz > spreadSetting.A改追委1量)
								{
									Order_Change(item.curAOrder, A_Price.ToString(), 0);
									item.APrice = A_Price;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 成", A買賣方向, A委託單價格, "→", A_Price, B追_Pri);
								}
								break;
							case 1:
								if (A委1_Pri < A委託單價格)
								{
									Order_Change(item.curAOrder, A委1_Pri.ToString(), 0);
									item.APrice = A委1_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委1", A買賣方向, A委託單價格, "→", A委1_Pri, B追_Pri);
								}
								break;
							case 2:
								if (A委2_Pri < A委託單價格)
								{
									Order_Change(item.curAOrder, A委2_Pri.ToString(), 0);
									item.APrice = A委2_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委2", A買賣方向, A委託單價格, "→", A委2_Pri, B追_Pri);
								}
								else if (A委2_Pri > A委託單價格)
								{
									if (spreadSetting.A調整續掛 >= 2)
										_2_1_掛價在委1判斷是否改委2(item);
									else
									{
										Order_Delete(item.curAOrder);
										TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
									}
								}
								break;
							case 3:
								if (A委3_Pri < A委託單價格)
								{
									Order_Change(item.curAOrder, A委3_Pri.ToString(), 0);
									item.APrice = A委3_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委3", A買賣方向, A委託單價格, "→", A委3_Pri, B追_Pri);
								}
								else if (A委3_Pri > A委託單價格)
								{
									if (spreadSetting.A調整續掛 >= 3)
									{
										if (!isA委1量大於設定 && isA委2量大於設定
											&& A委託單價格 != A委2_Pri)
										{
											Order_Change(item.curAOrder, A委2_Pri.ToString(), 0);
											item.APrice = A委2_Pri;
											item.BSide = B買賣方向;
											item.BPrice = B追_Pri;
											TraceLog(item.curAOrder["order_no"], "A 重 委2", A買賣方向, A委託單價格, "→", A委2_Pri, B追_Pri);
										}
										else if (!isA委1委2總量大於設定)
										{
											Order_Change(item.curAOrder, A委3_Pri.ToString(), 0);
											item.APrice = A委3_Pri;
											item.BSide = B買賣方向;
											item.BPrice = B追_Pri;
											TraceLog(item.curAOrder["order_no"], "A 退 委3", A買賣方向, A委託單價格, "→", A委3_Pri, B追_Pri);
										}
									}
									else
									{
										Order_Delete(item.curAOrder);
										TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
									}
								}
								break;
							case 4:
								if (A委4_Pri < A委託單價格)
								{
									Order_Change(item.curAOrder, A委4_Pri.ToString(), 0);
									item.APrice = A委4_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委4", A買賣方向, A委託單價格, "→", A委4_Pri, B追_Pri);
								}
								else if (A委4_Pri < A委託單價格)
								{
									if (spreadSetting.A調整續掛 < 4)
									{
										Order_Delete(item.curAOrder);
										TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
									}
								}
								break;
							case 5:
								if (A委5_Pri < A委託單價格)
								{
									Order_Change(item.curAOrder, A委5_Pri.ToString(), 0);
									item.APrice = A委5_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委5", A買賣方向, A委託單價格, "→", A委5_Pri, B追_Pri);
								}
								else if (A委5_Pri > A委託單價格)
								{
									if (spreadSetting.A調整續掛 < 5)
									{
										Order_Delete(item.curAOrder);
										TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
									}
								}
								break;
							// Any level without its own case cancels the order.
							default:
								Order_Delete(item.curAOrder);
								TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
								break;
						}
				}
			}

		}


		/// <summary>
		/// Mirror of the Ask scan for buyList. A buys at bid levels, B sells at B best bid, and
		/// every price comparison is reversed.
		/// </summary>
		private void _1_Bid觸價狀況判斷()
		{
			if (buyList.Count == 0) return;
			A追_Pri = A_Ask1_Price;
			A追_Siz = A_Ask1_Size;
			A委1_Pri = A_Bid1_Price;
			A委1_Siz = A_Bid1_Size;
			A委2_Pri = A_Bid2_Price;
			A委2_Siz = A_Bid2_Size;
			A委3_Pri = A_Bid3_Price;
			A委3_Siz = A_Bid3_Size;
			A委4_Pri = A_Bid4_Price;
			A委4_Siz = A_Bid4_Size;
			A委5_Pri = A_Bid5_Price;
			A委5_Siz = A_Bid5_Size;
			B追_Pri = B_Bid1_Price;
			B追_Siz = B_Bid1_Size;
			List<decimal> list = new List<decimal>();
			List<decimal> listRemove = new List<decimal>();
			A委1套數 = 0;
			A委2套數 = 0;
			foreach (KeyValuePair<decimal, SpreadOrderInfo> item in buyList)
			{
				if (item.Value.curAOrder != null
					&& item.Value.curAOrder.RowState == DataRowState.Detached)
				{
					DataRow tmpDR = item.Value.curAOrder;
					item.Value.curAOrder = Push比Socket先收到委託[item.Value.curAOrder];
					Push比Socket先收到委託.Remove(tmpDR);
				}

				if (item.Value.總停損口數 <= 0)
					listRemove.Add(item.Key);
				else
				{
					list.Add(item.Key);
					if (item.Value.curAOrder != null
					    && (bool)item.Value.curAOrder["is委託成功"]
					    && item.Value.curAOrder["price"].ToString() != "" //這個可在委託送出後算尚未回傳的量
					    && (decimal)item.Value.curAOrder["price"] == A委1_Pri)
					{
						A委1_Siz -= (Int16)item.Value.curAOrder["orig_qty"];
						A委1套數++;
					}
				}
			}
			if (listRemove.Count > 0)
			{
				foreach (decimal key in listRemove)
				{
					buyList.Remove(key);
				}
			}

			A買賣方向 = '+';
			B買賣方向 = '-';

			// Bid side: a last B price below B best bid marks the B quote as false.
			isB追1是假的 = this.B_Price < B追_Pri;
			isA委1套數符合B追1委1量 = B追_Siz / spreadSetting.SendLotB > A委1套數;

			foreach (decimal key in list)
			{
				SpreadOrderInfo item = buyList[key];
				if (item.curAOrder != null)
				{
					if ((bool)item.curAOrder["is送單中"])
						continue;
					if (spreadSetting.is停利 && (Int16)item.curAOrder["trade_qty"] == 0 && (Int16)item.curAOrder["orig_qty"] < item.總停損口數 && item.總停損口數 <= spreadSetting.SendLotA)
					{
						Order_Delete(item.curAOrder);
					}
					if (((bool)item.curAOrder["IsFill"] && (int)item.curAOrder["同步A腳成交累積口數"] == (Int16)item.curAOrder["trade_qty"]))
					{
						item.curAOrder = null;
					}
					else
						//委託單沒回傳前會是!開頭
						if (!(bool)item.curAOrder["is委託成功"] && item.curAOrder["order_no"].ToString().IndexOf("!") == -1)
						{
							item.curAOrder["is委託成功"] = true;
						}
				}

				xx點擊價觸價等級 = int.MaxValue;
				// Level -1 when the click price is above the bid chase threshold.
				if (key > rmBid追1) xx點擊價觸價等級 = -1; ;

				if (item.curAOrder == null)
				{
					_2_委託邏輯(item, xx點擊價觸價等級);
					continue;
				}
				else if ((bool)item.curAOrder["is委託成功"] && item.APrice != decimal.MinValue)
				{
					A委託單價格 = (decimal)item.curAOrder["price"];
					isA委1量大於設定 = A委1_Siz > spreadSetting.A續掛委1量;
					isA委2量大於設定 = A委2_Siz > spreadSetting.A續掛委1量;
					isA委1委2總量大於設定 = A委1_Siz + A委2_Siz > spreadSetting.A續掛委1量;
					isB追1量大於設定 = B追_Siz > spreadSetting.A要成交B追1量;
					// The gap is measured as key minus rmBid委1, so a larger click price means more
					// room.
					xx金額差 = key - rmBid委1;
					is在可容忍的金額差內 = xx金額差 > spreadSetting.xx可容忍續掛金額差;
					if (A委1_Pri == A委託單價格)
					{
						_2_1_掛價在委1判斷是否改委2(item);
					}
					else
						switch (xx點擊價觸價等級)
						{
							case -1:
								if (isB追1是假的)
									return;
								if (A追_Pri != A委託單價格
									&& isB追1量大於設定
									&& A委1_Siz > spreadSetting.A改追委1量)
								{
									Order_Change(item.curAOrder, A追_Pri.ToString(), 0);
									item.APrice = A追_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A追", A買賣方向, item.curAOrder["price"]);
								}
								break;
							case 0:
								if (isB追1是假的)
									return;
								if (A_Price > A委託單價格
									&& isB追1量大於設定
									&& A委1_Siz > spreadSetting.A改追委1量)
								{
									Order_Change(item.curAOrder, A_Price.ToString(), 0);
									item.APrice = A_Price;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 成", A買賣方向, A委託單價格, "→", A_Price, B追_Pri);
								}
								break;
							case 1:
								if (A委1_Pri > A委託單價格)
								{
									Order_Change(item.curAOrder, A委1_Pri.ToString(), 0);
									item.APrice = A委1_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委1", A買賣方向, A委託單價格, "→", A委1_Pri, B追_Pri);
								}
								break;
							case 2:
								if (A委2_Pri > A委託單價格)
								{
									Order_Change(item.curAOrder, A委2_Pri.ToString(), 0);
									item.APrice = A委2_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委2", A買賣方向, A委託單價格, "→", A委2_Pri, B追_Pri);
								}
								else if (A委2_Pri < A委託單價格)
								{
									if (spreadSetting.A調整續掛 >= 2)
										_2_1_掛價在委1判斷是否改委2(item);
									else
									{
										Order_Delete(item.curAOrder);
										TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
									}
								}
								break;
							case 3:
								if (A委3_Pri > A委託單價格)
								{
									Order_Change(item.curAOrder, A委3_Pri.ToString(), 0);
									item.APrice = A委3_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委3", A買賣方向, A委託單價格, "→", A委3_Pri, B追_Pri);
								}
								else if (A委3_Pri < A委託單價格)
								{
									if (spreadSetting.A調整續掛 >= 3)
									{
										if (!isA委1量大於設定 && isA委2量大於設定
											&& A委託單價格 != A委2_Pri)
										{
											Order_Change(item.curAOrder, A委2_Pri.ToString(), 0);
											item.APrice = A委2_Pri;
											item.BSide = B買賣方向;
											item.BPrice = B追_Pri;
											TraceLog(item.curAOrder["order_no"], "A 重 委2", A買賣方向, A委託單價格, "→", A委2_Pri, B追_Pri);
										}
										else if (!isA委1委2總量大於設定)
										{
											Order_Change(item.curAOrder, A委3_Pri.ToString(), 0);
											item.APrice = A委3_Pri;
											item.BSide = B買賣方向;
											item.BPrice = B追_Pri;
											TraceLog(item.curAOrder["order_no"], "A 退 委3", A買賣方向, A委託單價格, "→", A委3_Pri, B追_Pri);
										}
									}
									else
									{
										Order_Delete(item.curAOrder);
										TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
									}
								}
								break;
							case 4:
								if (A委4_Pri > A委託單價格)
								{
									Order_Change(item.curAOrder, A委4_Pri.ToString(), 0);
									item.APrice = A委4_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委4", A買賣方向, A委託單價格, "→", A委4_Pri, B追_Pri);
								}
								else if (A委4_Pri < A委託單價格)
								{
									if (spreadSetting.A調整續掛 < 4)
									{
										Order_Delete(item.curAOrder);
										TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
									}
								}
								break;
							case 5:
								if (A委5_Pri > A委託單價格)
								{
									Order_Change(item.curAOrder, A委5_Pri.ToString(), 0);
									item.APrice = A委5_Pri;
									item.BSide = B買賣方向;
									item.BPrice = B追_Pri;
									TraceLog(item.curAOrder["order_no"], "A 進 委5", A買賣方向, A委託單價格, "→", A委5_Pri, B追_Pri);
								}
								else if (A委5_Pri < A委託單價格)
								{
									if (spreadSetting.A調整續掛 < 5)
									{
										Order_Delete(item.curAOrder);
										TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
									}
								}
								break;
							default:
								Order_Delete(item.curAOrder);
								TraceLog(item.curAOrder["order_no"], "刪單", A買賣方向);
								break;
						}
				}
			}

		}
		/// <summary>
		/// Keeps an order at best level while other-party size exceeds the tolerance and the gap is
		/// under the maximum deviation. It also keeps it while the gap is within tolerance, or
		/// while the gap is positive and own sets are fewer than B depth supports. Otherwise it
		/// moves the order to level 2. It reads the current scan's scratch fields, so it is valid
		/// only inside a scan.
		/// </summary>
		private void _2_1_掛價在委1判斷是否改委2(SpreadOrderInfo item)
		{
			if ((A委1_Siz > spreadSetting.可容忍續掛委1量 && xx金額差 < (decimal)spreadSetting.可容忍最大偏離金額)
				|| (is在可容忍的金額差內 || (xx金額差 > 0 && isA委1套數符合B追1委1量)))
			{
				return;
			}
			Order_Change(item.curAOrder, A委2_Pri.ToString(), 0);
			item.APrice = A委2_Pri;
			item.BSide = B買賣方向;
			item.BPrice = B追_Pri;
			TraceLog(item.curAOrder["order_no"], "A 退 委2", A買賣方向, A委託單價格, "→", A委2_Pri, B追_Pri);
		}
		/// <summary>
		/// Places a new A order for an entry without one, sized by mm取得丟單口数. It stores APrice,
		/// BSide and BPrice, which LogicB later uses to price the B hedge. Levels 2–5 need A預掛檔數 to
		/// reach that level. When nothing is placed, curAOrder stays null and the entry is retried
		/// on the next scan.
		/// </summary>
		private void _2_委託邏輯(SpreadOrderInfo item, int xx點擊價觸價等級)
		{
			switch (xx點擊價觸價等級)
			{
				case -1:
					// No chase order is placed while the B quote is flagged false.
					if (isB追1是假的)
						return;
					item.curAOrder = OrderA_New("", A買賣方向, A追_Pri.ToString(), item.mm取得丟單口數());
					item.APrice = A追_Pri;
					item.BSide = B買賣方向;
					item.BPrice = B追_Pri;
					TraceLog("New A成", A買賣方向, A_Price, B追_Pri);
					break;
				case 0:
					item.curAOrder = OrderA_New("", A買賣方向, A_Price.ToString(), item.mm取得丟單口數());
					item.APrice = A_Price;
					item.BSide = B買賣方向;
					item.BPrice = B追_Pri;
					TraceLog("New A成", A買賣方向, A_Price, B追_Pri);
					break;
				case 1:
					item.curAOrder = OrderA_New("", A買賣方向, A委1_Pri.ToString(), item.mm取得丟單口數());
					item.APrice = A委1_Pri;
					item.BSide = B買賣方向;
					item.BPrice = B追_Pri;
					TraceLog("New A委1", A買賣方向, A委1_Pri, B追_Pri);
					break;
				case 2:
					if (spreadSetting.A預掛檔數 < 2)
						break;
					item.curAOrder = OrderA_New("", A買賣方向, A委2_Pri.ToString(), item.mm取得丟單口數());
					item.APrice = A委2_Pri;
					item.BSide = B買賣方向;
					item.BPrice = B追_Pri;
					TraceLog("New A委2", A買賣方向, A委2_Pri, B追_Pri);
					break;
				case 3:
					if (spreadSetting.A預掛檔數 < 3) return;
					item.curAOrder = OrderA_New("", A買賣方向, A委3_Pri.ToString(), item.mm取得丟單口數());
					item.APrice = A委3_Pri;
					item.BSide = B買賣方向;
					item.BPrice = B追_Pri;
					TraceLog("New A委3", A買賣方向, A委3_Pri, B追_Pri);
					break;
				case 4:
					if (spreadSetting.A預掛檔數 < 4)
						break;
					item.curAOrder = OrderA_New("", A買賣方向, A委4_Pri.ToString(), item.mm取得丟單口數());
					item.APrice = A委4_Pri;
					item.BSide = B買賣方向;
					item.BPrice = B追_Pri;
					TraceLog("New A委4", A買賣方向, A委4_Pri, B追_Pri);
					break;
				case 5:
					if (spreadSetting.A預掛檔數 < 5)
						break;
					item.curAOrder = OrderA_New("", A買賣方向, A委5_Pri.ToString(), item.mm取得丟單口數());
					item.APrice = A委5_Pri;
					item.BSide = B買賣方向;
					item.BPrice = B追_Pri;
					TraceLog("New A委5", A買賣方向, A委5_Pri, B追_Pri);
					break;
				default:
					break;
			}
		}
		private void DebugWrite(params object[] context)
		{
		}
		/// <summary>
		/// Writes one line: a HH:mm:ss.fff timestamp, then each argument followed by a space.
		/// Example: ("A", 5) gives "09:30:01.250 A 5 ". A null argument throws.
		/// </summary>
		public void TraceLogRelease(params object[] context)
		{
			string tmpString = DateTime.Now.ToString("HH:mm:ss.fff ");
			for (int i = 0; i < context.Length; i++)
			{
				tmpString += context[i].ToString() + " ";
			}
			swLog.WriteLine(tmpString);
		}
		public void TraceLog(params object[] context)
		{
		}

		/// <summary>
		/// Throws on null, since ToString is called directly.
		/// </summary>
		public string O2S(Object o)
		{
			return o.ToString();
		}
	}
}
