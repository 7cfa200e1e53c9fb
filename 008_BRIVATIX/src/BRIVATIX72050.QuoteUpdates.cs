/*
 * Takes quote and best bid/ask callbacks for two symbols, the one in PacketA and the one in
 * PacketB, and copies prices from rowQuote1, rowQuote2, DvBestOrderA and DvBestOrderB into the
 * shared sop object. Every handler that gets past its guard ends by calling UpdatePrice.
 * UpdatePrice pairs A and B prices through sop.Calc, maps the results to keys of DtOwnBidAsk,
 * rewrites that table's PriceMark, AskSz and BidSz columns, and may scroll dgBidAsk. A handler
 * removes itself from the matching ThreadCallBack dictionary when the form is disposed or the
 * symbol does not match, so later callbacks for that symbol stop reaching it. The remaining
 * methods pick a price for a depth level and send delete or new orders through YOrder and the two
 * packets.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Newtonsoft.Json.Linq;


using DallaTor;

namespace BRIVATIX
{
    public partial class BRIVATIX72050 : BRIVATIX.TBrivatixForm
    {
        /// <summary>
        /// Best bid/ask callback for the A symbol, where iptSymbol must be a string. Until
        /// spreadSetting.isA開盤 is set, it seeds sop's A prices from level one and rowQuote1. After
        /// that, it fills up to five levels per side through mm價格檢查 with TickA.
        /// </summary>
        private void A_BestBidAsk_ItemChanged(object iptSymbol)
        {
            try
            {
                // If the form is disposed or the symbol is not PacketA's, the handler unhooks
                // itself from dictGotBestBidAsk_7205, only when that key is present, and returns
                // without touching sop.
                if ((IsDisposed == true) || ((string)iptSymbol != PacketA.Symbol))
                {
                    if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey((string)iptSymbol))
                        ThreadCallBack.dictGotBestBidAsk_7205[(string)iptSymbol] -= new Global.EventHandlerArg1(A_BestBidAsk_ItemChanged);
                    return;
                }

                // isA開盤 picks the branch. The else branch below is the one that can set it, so the
                // deep-book path runs only from the next call onward.
                if (spreadSetting.isA開盤)
                {
                    // Each price goes through mm價格檢查 with its previous sop value and TickA. Sizes
                    // are copied straight from the view row.
                    this.sop.A_Ask1_Price = mm價格檢查(this.sop.A_Ask1_Price, Convert.ToDecimal(this.DvBestOrderA[0]["AskPrc"]), this.spreadSetting.TickA);
                    this.sop.A_Ask1_Size = Convert.ToInt32(this.DvBestOrderA[0]["AskSz"]);
                    this.sop.A_Bid1_Price = mm價格檢查(this.sop.A_Bid1_Price, Convert.ToDecimal(this.DvBestOrderA[0]["BidPrc"]), this.spreadSetting.TickA);
                    this.sop.A_Bid1_Size = Convert.ToInt32(this.DvBestOrderA[0]["BidSz"]);

                    // Levels 2 to 5 are read only when the view has more than four rows, so
                    // indexes 1 to 4 exist. With four rows or fewer, those levels keep whatever
                    // values they held before.
                    if(DvBestOrderA.Count > 4) {
                        this.sop.A_Ask2_Price = mm價格檢查(this.sop.A_Ask2_Price, Convert.ToDecimal(this.DvBestOrderA[1]["AskPrc"]), this.spreadSetting.TickA);
                        this.sop.A_Ask2_Size = Convert.ToInt32(this.DvBestOrderA[1]["AskSz"]);
                        // Each deeper ask level is read only while the one above it is positive.
                        // When a level comes out zero or below, it and every deeper price take the
                        // last positive price. For example, Ask3 at 0 with Ask2 at 101.5 sets
                        // Ask3, Ask4 and Ask5 all to 101.5. The sizes of the copied levels are not
                        // changed.
                        if (sop.A_Ask2_Price > 0)
                        {
                            this.sop.A_Ask3_Price = mm價格檢查(this.sop.A_Ask3_Price, Convert.ToDecimal(this.DvBestOrderA[2]["AskPrc"]), this.spreadSetting.TickA);
                            this.sop.A_Ask3_Size  = Convert.ToInt32(this.DvBestOrderA[2]["AskSz"]);
                            if (sop.A_Ask3_Price > 0)
                            {
                                this.sop.A_Ask4_Price = mm價格檢查(this.sop.A_Ask4_Price, Convert.ToDecimal(this.DvBestOrderA[3]["AskPrc"]), this.spreadSetting.TickA);
                                this.sop.A_Ask4_Size = Convert.ToInt32(this.DvBestOrderA[3]["AskSz"]);
                                if (sop.A_Ask4_Price > 0)
                                {
                                    this.sop.A_Ask5_Price = mm價格檢查(this.sop.A_Ask5_Price, Convert.ToDecimal(this.DvBestOrderA[4]["AskPrc"]), this.spreadSetting.TickA);
                                    this.sop.A_Ask5_Size = Convert.ToInt32(this.DvBestOrderA[4]["AskSz"]);
                                    // Level 5 is the last one read, so when it is not positive it
                                    // simply falls back to level 4.
                                    if (sop.A_Ask5_Price <= 0)
                                    {
                                        this.sop.A_Ask5_Price = this.sop.A_Ask4_Price;
                                    }
                                }
                                else
                                {
                                    this.sop.A_Ask5_Price = this.sop.A_Ask4_Price = this.sop.A_Ask3_Price;
                                }
                            }
                            else
                            {
                                this.sop.A_Ask5_Price = this.sop.A_Ask4_Price = this.sop.A_Ask3_Price = this.sop.A_Ask2_Price;
                            }
                        }
                        else
                        {
                            // Ask2 is not positive, so every deeper ask price collapses onto
                            // Ask1_Price.
                            this.sop.A_Ask5_Price = this.sop.A_Ask4_Price = this.sop.A_Ask3_Price = this.sop.A_Ask2_Price = this.sop.A_Ask1_Price;
                        }

                        // The bid side runs the same cascade on its own, so one side can be five
                        // levels deep while the other has collapsed to level one.
                        this.sop.A_Bid2_Price = mm價格檢查(this.sop.A_Bid2_Price, Convert.ToDecimal(this.DvBestOrderA[1]["BidPrc"]), this.spreadSetting.TickA);
                        this.sop.A_Bid2_Size = Convert.ToInt32(this.DvBestOrderA[1]["BidSz"]);
                        if (sop.A_Bid2_Price > 0)
                        {
                            this.sop.A_Bid3_Price = mm價格檢查(this.sop.A_Bid3_Price, Convert.ToDecimal(this.DvBestOrderA[2]["BidPrc"]), this.spreadSetting.TickA);
                            this.sop.A_Bid3_Size = Convert.ToInt32(this.DvBestOrderA[2]["BidSz"]);
                            if (sop.A_Bid3_Price > 0)
                            {
                                this.sop.A_Bid4_Price = mm價格檢查(this.sop.A_Bid4_Price, Convert.ToDecimal(this.DvBestOrderA[3]["BidPrc"]), this.spreadSetting.TickA);
                                this.sop.A_Bid4_Size = Convert.ToInt32(this.DvBestOrderA[3]["BidSz"]);
                                if (sop.A_Bid4_Price > 0)
                                {
                                    this.sop.A_Bid5_Price = mm價格檢查(this.sop.A_Bid5_Price, Convert.ToDecimal(this.DvBestOrderA[4]["BidPrc"]), this.spreadSetting.TickA);
                                    this.sop.A_Bid5_Size = Convert.ToInt32(this.DvBestOrderA[4]["BidSz"]);
                                    if (sop.A_Bid5_Price <= 0)
                                    {
                                        this.sop.A_Bid5_Price = this.sop.A_Bid4_Price;
                                    }
                                }
                                else
                                {
                                    this.sop.A_Bid5_Price = this.sop.A_Bid4_Price = this.sop.A_Bid3_Price;
                                }
                            }
                            else
                            {
                                this.sop.A_Bid5_Price = this.sop.A_Bid4_Price = this.sop.A_Bid3_Price = this.sop.A_Bid2_Price;
                            }
                        }
                        else
                        {
                            this.sop.A_Bid5_Price = this.sop.A_Bid4_Price = this.sop.A_Bid3_Price = this.sop.A_Bid2_Price = this.sop.A_Bid1_Price;
                        }
                    }
                }
                else
                {
                    // A positive CumVolume in rowQuote1 sets isA開盤 and paints lblA gold. The rest
                    // of this branch still runs on this call, and the deep-book branch takes over
                    // from the next call. The (int) cast needs the column to hold a boxed int.
                    if ((int)this.rowQuote1["CumVolume"] > 0)
                    {
                        this.spreadSetting.isA開盤 = true;
                        this.lblA.BackColor = System.Drawing.Color.Gold;
                    }
                    // A last price of zero or below falls back to ReferencePrice. The level-one
                    // ask and bid below do the same, so none of them is left at zero before
                    // trading starts.
                    this.sop.A_Price = Convert.ToDecimal(this.rowQuote1["Price"]) > 0M ? Convert.ToDecimal(this.rowQuote1["Price"]) : Convert.ToDecimal(this.rowQuote1["ReferencePrice"]);

                    this.sop.A_Ask1_Price = Convert.ToDecimal(this.DvBestOrderA[0]["AskPrc"]) > 0 ? Convert.ToDecimal(this.DvBestOrderA[0]["AskPrc"]) : Convert.ToDecimal(this.rowQuote1["ReferencePrice"]);
                    this.sop.A_Bid1_Price = Convert.ToDecimal(this.DvBestOrderA[0]["BidPrc"]) > 0 ? Convert.ToDecimal(this.DvBestOrderA[0]["BidPrc"]) : Convert.ToDecimal(this.rowQuote1["ReferencePrice"]);
                    // There is no depth yet, so levels 2 to 5 are set to the level-one prices.
                    // This keeps the fallbacks that read A_Ask5_Price or A_Bid5_Price from seeing
                    // zero.
                    this.sop.A_Ask5_Price = this.sop.A_Ask4_Price = this.sop.A_Ask3_Price = this.sop.A_Ask2_Price = this.sop.A_Ask1_Price;
                    this.sop.A_Bid5_Price = this.sop.A_Bid4_Price = this.sop.A_Bid3_Price = this.sop.A_Bid2_Price = this.sop.A_Bid1_Price;
                    this.sop.A_Ask1_Size = Convert.ToInt32(this.DvBestOrderA[0]["AskSz"]);
                    this.sop.A_Bid1_Size = Convert.ToInt32(this.DvBestOrderA[0]["BidSz"]);
                    // A last price outside the level-one bid and ask is replaced by their
                    // midpoint. For example, ask 101, bid 100 and price 103 gives (101 + 100) / 2
                    // = 100.5.
                    if ((this.sop.A_Price > this.sop.A_Ask1_Price) || (this.sop.A_Price < this.sop.A_Bid1_Price))
                    {
                        this.sop.A_Price = (this.sop.A_Ask1_Price + this.sop.A_Bid1_Price) / (Decimal)2;
                    }
                }
                // Runs after both branches, including the seeding pass. UpdatePrice itself returns
                // early while either last price is still zero.
                this.UpdatePrice();

            }
            catch (Exception exception)
            {
                // Any exception, such as a failed cast or a missing view row, is written with its
                // stack trace to Global.swLog, flushed, and not rethrown. The sop fields set
                // before the failure keep their new values.
                Global.swLog.WriteLine("BRIVATIX7205 BestBidAsk_ItemChanged: " + exception.Message + exception.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Level-one quote callback for the B symbol. objItem is cast to YesClntSymL1, and Sym.Sym
        /// gives the symbol. Unlike the best bid/ask handlers, it also unhooks from
        /// dictGotQuote_7205 when spreadSetting.IsRun is false.
        /// </summary>
        private void B_Quote_ItemChanged(object objItem)
        {
            try
            {
                YesClntSymL1 objYesClntSym = (YesClntSymL1)objItem;

                if ((IsDisposed == true) || (spreadSetting.IsRun == false) ||
                    (objYesClntSym.Sym.Sym != PacketB.Symbol))
                {
                    if (ThreadCallBack.dictGotQuote_7205.ContainsKey(objYesClntSym.Sym.Sym))
                        ThreadCallBack.dictGotQuote_7205[objYesClntSym.Sym.Sym] -= new Global.EventHandlerArg1(B_Quote_ItemChanged);
                    return;
                }

                // Once isB開盤 is set, last, ask and bid each pass through mm價格檢查 with TickB. Each
                // one first falls back to ReferencePrice when its own field is zero or below. For
                // example, AskPrice 0 with ReferencePrice 50 sends 50 to the check.
                if (spreadSetting.isB開盤)
                {
                    this.sop.B_Price = mm價格檢查(this.sop.B_Price, Convert.ToDecimal(rowQuote2["Price"]) > 0M ? Convert.ToDecimal(rowQuote2["Price"]) : Convert.ToDecimal(rowQuote2["ReferencePrice"]), this.spreadSetting.TickB);
                    this.sop.B_Size = Convert.ToInt32(rowQuote2["Volume"]);
                    this.sop.B_Ask1_Price = mm價格檢查(this.sop.B_Ask1_Price, Convert.ToDecimal(rowQuote2["AskPrice"]) > 0M ? Convert.ToDecimal(rowQuote2["AskPrice"]) : Convert.ToDecimal(rowQuote2["ReferencePrice"]), this.spreadSetting.TickB);
                    this.sop.B_Bid1_Price = mm價格檢查(this.sop.B_Bid1_Price, Convert.ToDecimal(rowQuote2["BidPrice"]) > 0M ? Convert.ToDecimal(rowQuote2["BidPrice"]) : Convert.ToDecimal(rowQuote2["ReferencePrice"]), this.spreadSetting.TickB);
                }
                else if ((int)rowQuote2["CumVolume"] > 0)
                {
                    // The first call with a positive CumVolume sets the flag, paints lblB gold,
                    // and stores the values without mm價格檢查. When CumVolume is zero and the flag is
                    // unset, sop is left unchanged.
                    this.spreadSetting.isB開盤 = true;
                    this.lblB.BackColor = System.Drawing.Color.Gold;
                    this.sop.B_Price = Convert.ToDecimal(rowQuote2["Price"]) > 0M ? Convert.ToDecimal(rowQuote2["Price"]) : Convert.ToDecimal(rowQuote2["ReferencePrice"]);
                    this.sop.B_Size = Convert.ToInt32(rowQuote2["Volume"]);
                    this.sop.B_Ask1_Price = Convert.ToDecimal(rowQuote2["AskPrice"]) > 0M ? Convert.ToDecimal(rowQuote2["AskPrice"]) : Convert.ToDecimal(rowQuote2["ReferencePrice"]);
                    this.sop.B_Bid1_Price = Convert.ToDecimal(rowQuote2["BidPrice"]) > 0M ? Convert.ToDecimal(rowQuote2["BidPrice"]) : Convert.ToDecimal(rowQuote2["ReferencePrice"]);
                }
                // Called even when neither branch changed sop. A B_Price still at zero then makes
                // UpdatePrice return at once.
                this.UpdatePrice();

            }
            catch (Exception exception)
            {
                Global.swLog.WriteLine("BRIVATIX72051 Quote_ItemChanged: " + exception.Message + exception.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// The same logic as A_BestBidAsk_ItemChanged, applied to the B side through PacketB,
        /// DvBestOrderB, rowQuote2, isB開盤, lblB and TickB. A change to the level cascade has to be
        /// made in both handlers to keep the two sides consistent.
        /// </summary>
        private void B_BestBidAsk_ItemChanged(object iptSymbol)
        {
            try
            {
                if ((IsDisposed == true) || ((string)iptSymbol != PacketB.Symbol))
                {
                    if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey((string)iptSymbol))
                        ThreadCallBack.dictGotBestBidAsk_7205[(string)iptSymbol] -= new Global.EventHandlerArg1(B_BestBidAsk_ItemChanged);
                    return;
                }

                if (spreadSetting.isB開盤)
                {
                    this.sop.B_Ask1_Price = mm價格檢查(this.sop.B_Ask1_Price, Convert.ToDecimal(this.DvBestOrderB[0]["AskPrc"]), this.spreadSetting.TickB);
                    this.sop.B_Ask1_Size = Convert.ToInt32(this.DvBestOrderB[0]["AskSz"]);
                    this.sop.B_Bid1_Price = mm價格檢查(this.sop.B_Bid1_Price, Convert.ToDecimal(this.DvBestOrderB[0]["BidPrc"]), this.spreadSetting.TickB);
                    this.sop.B_Bid1_Size = Convert.ToInt32(this.DvBestOrderB[0]["BidSz"]);

                    // The same guard on more than four rows applies: with a shorter view, levels 2
                    // to 5 keep their earlier values.
                    if(DvBestOrderB.Count > 4) {
                        this.sop.B_Ask2_Price = mm價格檢查(this.sop.B_Ask2_Price, Convert.ToDecimal(this.DvBestOrderB[1]["AskPrc"]), this.spreadSetting.TickB);
                        this.sop.B_Ask2_Size = Convert.ToInt32(this.DvBestOrderB[1]["AskSz"]);
                        if (sop.B_Ask2_Price > 0)
                        {
                            this.sop.B_Ask3_Price = mm價格檢查(this.sop.B_Ask3_Price, Convert.ToDecimal(this.DvBestOrderB[2]["AskPrc"]), this.spreadSetting.TickB);
                            this.sop.B_Ask3_Size = Convert.ToInt32(this.DvBestOrderB[2]["AskSz"]);
                            if (sop.B_Ask3_Price > 0)
                            {
                                this.sop.B_Ask4_Price = mm價格檢查(this.sop.B_Ask4_Price, Convert.ToDecimal(this.DvBestOrderB[3]["AskPrc"]), this.spreadSetting.TickB);
                                this.sop.B_Ask4_Size = Convert.ToInt32(this.DvBestOrderB[3]["AskSz"]);
                                if (sop.B_Ask4_Price > 0)
                                {
                                    this.sop.B_Ask5_Price = mm價格檢查(this.sop.B_Ask5_Price, Convert.ToDecimal(this.DvBestOrderB[4]["AskPrc"]), this.spreadSetting.TickB);
                                    this.sop.B_Ask5_Size = Convert.ToInt32(this.DvBestOrderB[4]["AskSz"]);
                                    if (sop.B_Ask5_Price <= 0)
                                    {
                                        this.sop.B_Ask5_Price = this.sop.B_Ask4_Price;
                                    }
                                }
                                else
                                {
                                    this.sop.B_Ask5_Price = this.sop.B_Ask4_Price = this.sop.B_Ask3_Price;
                                }
                            }
                            else
                            {
                                this.sop.B_Ask5_Price = this.sop.B_Ask4_Price = this.sop.B_Ask3_Price = this.sop.B_Ask2_Price;
                            }
                        }
                        else
                        {
                            this.sop.B_Ask5_Price = this.sop.B_Ask4_Price = this.sop.B_Ask3_Price = this.sop.B_Ask2_Price = this.sop.B_Ask1_Price;
                        }

                        this.sop.B_Bid2_Price = mm價格檢查(this.sop.B_Bid2_Price, Convert.ToDecimal(this.DvBestOrderB[1]["BidPrc"]), this.spreadSetting.TickB);
                        this.sop.B_Bid2_Size = Convert.ToInt32(this.DvBestOrderB[1]["BidSz"]);
                        if (sop.B_Bid2_Price > 0)
                        {
                            this.sop.B_Bid3_Price = mm價格檢查(this.sop.B_Bid3_Price, Convert.ToDecimal(this.DvBestOrderB[2]["BidPrc"]), this.spreadSetting.TickB);
                            this.sop.B_Bid3_Size = Convert.ToInt32(this.DvBestOrderB[2]["BidSz"]);
                            if (sop.B_Bid3_Price > 0)
                            {
                                this.sop.B_Bid4_Price = mm價格檢查(this.sop.B_Bid4_Price, Convert.ToDecimal(this.DvBestOrderB[3]["BidPrc"]), this.spreadSetting.TickB);
                                this.sop.B_Bid4_Size = Convert.ToInt32(this.DvBestOrderB[3]["BidSz"]);
                                if (sop.B_Bid4_Price > 0)
                                {
                                    this.sop.B_Bid5_Price = mm價格檢查(this.sop.B_Bid5_Price, Convert.ToDecimal(this.DvBestOrderB[4]["BidPrc"]), this.spreadSetting.TickB);
                                    this.sop.B_Bid5_Size = Convert.ToInt32(this.DvBestOrderB[4]["BidSz"]);
                                    if (sop.B_Bid5_Price <= 0)
                                    {
                                        this.sop.B_Bid5_Price = this.sop.B_Bid4_Price;
                                    }
                                }
                                else
                                {
                                    this.sop.B_Bid5_Price = this.sop.B_Bid4_Price = this.sop.B_Bid3_Price;
                                }
                            }
                            else
                            {
                                this.sop.B_Bid5_Price = this.sop.B_Bid4_Price = this.sop.B_Bid3_Price = this.sop.B_Bid2_Price;
                            }
                        }
                        else
                        {
                            this.sop.B_Bid5_Price = this.sop.B_Bid4_Price = this.sop.B_Bid3_Price = this.sop.B_Bid2_Price = this.sop.B_Bid1_Price;
                        }
                    }
                }
                else
                {
                    // Before the flag is set, levels 2 to 5 of both B sides copy level one, and
                    // the last price falls back to ReferencePrice.
                    if ((int)this.rowQuote2["CumVolume"] > 0)
                    {
                        this.spreadSetting.isB開盤 = true;
                        this.lblB.BackColor = System.Drawing.Color.Gold;
                    }
                    this.sop.B_Price = Convert.ToDecimal(this.rowQuote2["Price"]) > 0M ? Convert.ToDecimal(this.rowQuote2["Price"]) : Convert.ToDecimal(this.rowQuote2["ReferencePrice"]);

                    this.sop.B_Ask1_Price = Convert.ToDecimal(this.DvBestOrderB[0]["AskPrc"]) > 0 ? Convert.ToDecimal(this.DvBestOrderB[0]["AskPrc"]) : Convert.ToDecimal(this.rowQuote2["ReferencePrice"]);
                    this.sop.B_Bid1_Price = Convert.ToDecimal(this.DvBestOrderB[0]["BidPrc"]) > 0 ? Convert.ToDecimal(this.DvBestOrderB[0]["BidPrc"]) : Convert.ToDecimal(this.rowQuote2["ReferencePrice"]);
                    this.sop.B_Ask5_Price = this.sop.B_Ask4_Price = this.sop.B_Ask3_Price = this.sop.B_Ask2_Price = this.sop.B_Ask1_Price;
                    this.sop.B_Bid5_Price = this.sop.B_Bid4_Price = this.sop.B_Bid3_Price = this.sop.B_Bid2_Price = this.sop.B_Bid1_Price;
                    this.sop.B_Ask1_Size = Convert.ToInt32(this.DvBestOrderB[0]["AskSz"]);
                    this.sop.B_Bid1_Size = Convert.ToInt32(this.DvBestOrderB[0]["BidSz"]);
                    // The midpoint rule matches the A side. For example, B ask 20.5, bid 20.3 and
                    // last 20.0 gives 20.4.
                    if ((this.sop.B_Price > this.sop.B_Ask1_Price) || (this.sop.B_Price < this.sop.B_Bid1_Price))
                    {
                        this.sop.B_Price = (this.sop.B_Ask1_Price + this.sop.B_Bid1_Price) / (Decimal)2;
                    }
                }
                this.UpdatePrice();

            }
            catch (Exception exception)
            {
                // The log tag here is the same text as the A handler's, so the stack trace is what
                // tells the two apart.
                Global.swLog.WriteLine("BRIVATIX7205 BestBidAsk_ItemChanged: " + exception.Message + exception.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }


        /// <summary>
        /// 刷新
        /// </summary>
        void UpdatePrice()
        {
            // Nothing is recomputed until both last prices are nonzero. Until then the ladder
            // keeps its earlier markers.
            if ((sop.A_Price == (decimal)0.0) || (sop.B_Price == (decimal)0.0))
                return;

            // Every rm value is sop.Calc of an A price and a B price. The Bid group pairs A's
            // last, Ask1 and Bid1 to Bid5 with B_Bid1_Price. The Ask group pairs A's last, Bid1
            // and Ask1 to Ask5 with B_Ask1_Price. In each group the 追1 entry takes A's opposite
            // side.
            sop.rm成x成 = sop.Calc(sop.A_Price, sop.B_Price);

            sop.rmBid成x追1 = sop.Calc(sop.A_Price, sop.B_Bid1_Price);
            sop.rmBid追1 = sop.Calc(sop.A_Ask1_Price, sop.B_Bid1_Price);
            sop.rmBid委1 = sop.Calc(sop.A_Bid1_Price, sop.B_Bid1_Price);
            sop.rmBid委2 = sop.Calc(sop.A_Bid2_Price, sop.B_Bid1_Price);
            sop.rmBid委3 = sop.Calc(sop.A_Bid3_Price, sop.B_Bid1_Price);
            sop.rmBid委4 = sop.Calc(sop.A_Bid4_Price, sop.B_Bid1_Price);
            sop.rmBid委5 = sop.Calc(sop.A_Bid5_Price, sop.B_Bid1_Price);

            sop.rmAsk成x追1 = sop.Calc(sop.A_Price, sop.B_Ask1_Price);
            sop.rmAsk追1  = sop.Calc(sop.A_Bid1_Price, sop.B_Ask1_Price);
            sop.rmAsk委1  = sop.Calc(sop.A_Ask1_Price, sop.B_Ask1_Price);
            sop.rmAsk委2  = sop.Calc(sop.A_Ask2_Price, sop.B_Ask1_Price);
            sop.rmAsk委3  = sop.Calc(sop.A_Ask3_Price, sop.B_Ask1_Price);
            sop.rmAsk委4  = sop.Calc(sop.A_Ask4_Price, sop.B_Ask1_Price);
            sop.rmAsk委5  = sop.Calc(sop.A_Ask5_Price, sop.B_Ask1_Price);
            
            // Each vm value is an rm value passed through mappingPrice, mappingPriceBid or
            // mappingPriceAsk. The vm values are used below as primary keys for
            // DtOwnBidAsk.Rows.Find, so a value with no matching row just places no marker.
            sop.vm成x成 = this.mappingPrice(this.sop.rm成x成);

            sop.vmBid追1        = this.mappingPriceBid(this.sop.rmBid追1);
            sop.vmBid成x追1     = this.mappingPriceBid(this.sop.rmBid成x追1);
            sop.vmBid委1        = this.mappingPriceBid(this.sop.rmBid委1);
            sop.vmBid委2        = this.mappingPriceBid(this.sop.rmBid委2);
            sop.vmBid委3        = this.mappingPriceBid(this.sop.rmBid委3);
            sop.vmBid委4        = this.mappingPriceBid(this.sop.rmBid委4);
            sop.vmBid委5        = this.mappingPriceBid(this.sop.rmBid委5);

            sop.vmAsk追1        = this.mappingPriceAsk(this.sop.rmAsk追1);
            sop.vmAsk成x追1     = this.mappingPriceAsk(this.sop.rmAsk成x追1);
            sop.vmAsk委1        = this.mappingPriceAsk(this.sop.rmAsk委1);
            sop.vmAsk委2        = this.mappingPriceAsk(this.sop.rmAsk委2);
            sop.vmAsk委3        = this.mappingPriceAsk(this.sop.rmAsk委3);
            sop.vmAsk委4        = this.mappingPriceAsk(this.sop.rmAsk委4);
            sop.vmAsk委5        = this.mappingPriceAsk(this.sop.rmAsk委5);

            // sop.LogicA runs only after every rm and vm value for this update has been assigned.
            sop.LogicA();

            // Bit 0x100 of PriceMark marks the row of vm成x成. It is cleared in every row here and
            // set again below, so at most one row carries it. Subtracting 0x100 after testing the
            // bit clears only that bit, so 0x103 becomes 0x003.
            foreach (DataRow row in (DtOwnBidAsk.Select("PriceMark <> 0")))
            {
                if (((UInt16)row["PriceMark"] & (UInt16)0x100) > 0)
                {
                    row["PriceMark"] = (UInt16)row["PriceMark"] - 0x100;
                    row.AcceptChanges();
                }
            }

            // AskSz and BidSz are blanked in every row on each update, so markers from earlier
            // prices do not remain next to new ones.
            foreach (DataRow row in (DtOwnBidAsk.Select("AskSz <> '' ")))
            {
                row["AskSz"] = "";
            }
            foreach (DataRow row in (DtOwnBidAsk.Select("BidSz <> '' ")))
            {
                row["BidSz"] = "";
            }

            // Rows.Find needs a primary key on DtOwnBidAsk. When no row matches vm成x成, no row is
            // marked and no scrolling happens.
            DataRow row2 = DtOwnBidAsk.Rows.Find(this.sop.vm成x成);
            if (row2 != null)
            {
                row2["PriceMark"] = (UInt16)row2["PriceMark"] | 0x100;
                row2.AcceptChanges();

                // The cursor is converted to grid client coordinates. The scroll adjustment runs
                // only when the cursor lies outside the tested bounds, so the view stays still
                // while the cursor is over the grid.
                Point pt_ms = dgBidAsk.PointToClient(Cursor.Position);

                if (pt_ms.X < 0 || pt_ms.X > dgBidAsk.Right ||
                    pt_ms.Y < 0 || pt_ms.Y > dgBidAsk.Height)
                {
                    // pos is the index of vm成x成 in the default view's sort order. The code treats
                    // ScrollPosition.Y as the negated offset. If the row above pos is above the
                    // visible area, the grid scrolls so that row sits at the top. If the row below
                    // pos is past the bottom, the grid scrolls so that row's bottom meets the
                    // grid's height.
                    int pos = DtOwnBidAsk.DefaultView.Find(sop.vm成x成);

                    Point pt_sb = dgBidAsk.ScrollPosition;
                    if (pos >= 1 && pt_sb.Y < -(dgBidAsk.Rows[pos - 1].Top))
                    {
                        pt_sb.Y = -dgBidAsk.Rows[pos - 1].Top;
                        dgBidAsk.ScrollPosition = pt_sb;
                    }
                    else if (pos + 1 < dgBidAsk.Rows.Count && pt_sb.Y > -dgBidAsk.Rows[pos + 1].Bottom + dgBidAsk.Height)
                    {
                        pt_sb.Y = -dgBidAsk.Rows[pos + 1].Bottom + dgBidAsk.Height;
                        dgBidAsk.ScrollPosition = pt_sb;
                    }
                }
            }
            // Ask column markers: '*' plus A's last price goes at vmAsk成x追1, '-' plus A_Bid1_Price
            // at vmAsk追1, and plain A_Ask1 and A_Ask2 prices at their rows. When two keys land on
            // the same row, the later write replaces the earlier one.
            row2 = DtOwnBidAsk.Rows.Find(this.sop.vmAsk成x追1);
            if (row2 != null)
            {
                row2["AskSz"] = "*" + sop.A_Price;
            }
            row2 = DtOwnBidAsk.Rows.Find(sop.vmAsk追1);
            if (row2 != null)
            {
                row2["AskSz"] = "-" + sop.A_Bid1_Price;
            }
            row2 = DtOwnBidAsk.Rows.Find(sop.vmAsk委1);
            if (row2 != null)
                row2["AskSz"] = this.sop.A_Ask1_Price;
            row2 = DtOwnBidAsk.Rows.Find(sop.vmAsk委2);
            if (row2 != null)
                row2["AskSz"] = this.sop.A_Ask2_Price;
            // Whatever was written before, the first row of DtOwnBidAsk gets B_Bid1_Price in
            // AskSz, and below it gets B_Ask1_Price in BidSz.
            row2 = DtOwnBidAsk.Rows[0];
            if (row2 != null)
                row2["AskSz"] = this.sop.B_Bid1_Price;

            // Bid column markers: '*' plus A's last price goes at vmBid成x追1, '+' plus A_Ask1_Price
            // at vmBid追1, and plain A_Bid1 and A_Bid2 prices at their rows.
            row2 = DtOwnBidAsk.Rows.Find(sop.vmBid成x追1);
            if (row2 != null)
            {
                row2["BidSz"] = "*" + sop.A_Price;
            }
            row2 = DtOwnBidAsk.Rows.Find(sop.vmBid追1);
            if (row2 != null)
            {
                row2["BidSz"] = "+" + sop.A_Ask1_Price;
            }
            row2 = DtOwnBidAsk.Rows.Find(sop.vmBid委1);
            if (row2 != null)
                row2["BidSz"] = this.sop.A_Bid1_Price;
            row2 = DtOwnBidAsk.Rows.Find(sop.vmBid委2);
            if (row2 != null)
                row2["BidSz"] = this.sop.A_Bid2_Price;
            row2 = DtOwnBidAsk.Rows[0];
            if (row2 != null)
                row2["BidSz"] = this.sop.B_Ask1_Price;
            // row2 here is the first row, so only its changes are accepted. The AskSz and BidSz
            // edits on the other rows remain as pending changes in the DataTable.
            row2.AcceptChanges();

            // MiniTradePrcMiddle chooses the centering mode. Auto recenters on every update.
            // OutWindow recenters only when the cursor, in screen coordinates, is outside the
            // grid's client rectangle. Any other value leaves scrolling to the step above.
            if (Global.PersonalSetting.MiniTradePrcMiddle == Global.enumMiniTradePrcMiddle.Auto)
            {
                SetVerticalScrollbarToMiddle("");
            }
            else if (Global.PersonalSetting.MiniTradePrcMiddle == Global.enumMiniTradePrcMiddle.OutWindow)
            {
                Point pt_ms = Cursor.Position;
                Rectangle r_gd = dgBidAsk.RectangleToScreen(dgBidAsk.ClientRectangle);

                if (pt_ms.X < r_gd.Left || pt_ms.X > r_gd.Right ||
                    pt_ms.Y < r_gd.Top || pt_ms.Y > r_gd.Bottom)
                {
                    SetVerticalScrollbarToMiddle("");
                }
            }
        }

        /// <summary>
        /// '檔1' returns the given price unchanged. '檔2' to '檔5' look up a quote key through
        /// lib.GetQuoteByKey, using the 買 key for any side other than 買 and the 賣 key for 買. For
        /// example, side 買 with '檔3' asks for '賣3'. Any other kind goes to lib.GetTickPriceByHotKey
        /// with the side swapped the same way.
        /// </summary>
        string getPrice(string kind, string symbol, Order.YOrder.SideEnum side, string price) {
          switch (kind) {
            case "檔1":
              return price;
            case "檔2":
              return lib.GetQuoteByKey((side != Order.YOrder.SideEnum.買 ? "買2" : "賣2"), symbol);
            case "檔3":
              return lib.GetQuoteByKey((side != Order.YOrder.SideEnum.買 ? "買3" : "賣3"), symbol);
            case "檔4":
              return lib.GetQuoteByKey((side != Order.YOrder.SideEnum.買 ? "買4" : "賣4"), symbol);
            case "檔5":
              return lib.GetQuoteByKey((side != Order.YOrder.SideEnum.買 ? "買5" : "賣5"), symbol);
            default:
              return lib.GetTickPriceByHotKey((side != Order.YOrder.SideEnum.買 ? Order.YOrder.SideEnum.買 : Order.YOrder.SideEnum.賣), price, kind, symbol);
          }
        }

        /// <summary>
        /// Sends a delete for an order row only after every check passes. The status must not be
        /// '傳送中', is送單中 must be false, network_id must not contain '#E_', and the status must be
        /// '委託', '部份成交' or '減量'. Every other row returns quietly.
        /// </summary>
        void Order_Delete(DataRow row)
        {
            try
            {
                if (row["status"].ToString() == @"傳送中")
                {
                    return;
                }

                if ((bool)row["is送單中"])
                {
                    return;
                }
                if (row["network_id"].ToString().IndexOf("#E_") >= 0)
                {
                    return;
                }

                if (row["status"].ToString() == @"委託" || row["status"].ToString() == "部份成交" || row["status"].ToString() == "減量")
                {
                    // The YOrder is filled from the row first.
                    // BRIVATIXOrderLib.GetYOrderFromDtOrder then completes it by ref, and
                    // IsForeign and a new ClOrdID are set afterwards. A DBNull sales_id becomes
                    // null, not an empty string.
                    Order.YOrder yOrder = new Order.YOrder();
                    yOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
                    yOrder.Account = row["acno"].ToString();
                    yOrder.SalesID = (row["sales_id"] != DBNull.Value ? row["sales_id"].ToString() : null);
                    yOrder.OrderNo = row["order_no"].ToString();
                    yOrder.SecondaryOrderNo = row["secondary_orderid"].ToString();

                    BRIVATIXOrderLib.GetYOrderFromDtOrder(ref yOrder);

                    yOrder.IsForeign = lib.ConvertSafe<bool>(row["is_foreign"]);

                    yOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                    // is送單中 is set before SendOrder, so another call for the same row stops at the
                    // check above. If SendOrder throws, the flag stays set and the exception is
                    // only logged.
                    row["is送單中"] = true;
                    yOrder.SendOrder();
                    yOrder = null;
                }
            }
            catch (Exception exception)
            {
                Global.swLog.WriteLine("DelOrderByClOrdID: " + exception.Message + exception.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// Uses PacketA when symbol equals PacketA.Symbol and PacketB for any other symbol. '+'
        /// becomes 買 and any other character becomes 賣. The call goes to the TMessagePacket
        /// overload, and the returned row is also kept in drCurOrder.
        /// </summary>
        DataRow Order_New(string symbol, Char iptSide, string iprPrice, UInt16 BaseQty)
        {
            TMessagePacket packet;

            if (PacketA.Symbol == symbol)
            {
              packet = PacketA;
            }
            else
            {
              packet = PacketB;
            }

            if (iptSide == '+')
            {
              drCurOrder = this.Order_New(packet, Order.YOrder.SideEnum.買, iprPrice, BaseQty);
            }
            else
            {
              drCurOrder = this.Order_New(packet, Order.YOrder.SideEnum.賣, iprPrice, BaseQty);
            }

            return drCurOrder;
        }

        /// <summary>
        /// Sends through PacketA. A price of "0" is sent as "0" when PacketA.Is可市價 is true.
        /// Otherwise it is replaced by the deepest stored level: A_Ask5_Price for a buy,
        /// A_Bid5_Price for a sell. For example, a buy at "0" with A_Ask5_Price 101.5 sends
        /// "101.5". The handlers' fallback cascade keeps these level-5 prices filled once level one
        /// has been seen.
        /// </summary>
        DataRow OrderA_New(string symbol, Char iptSide, string iprPrice, UInt16 BaseQty)
        {
          if (iptSide == '+') {
            if (iprPrice == "0") {
              if (PacketA.Is可市價) {
                drCurOrder = Order_New(PacketA, Order.YOrder.SideEnum.買, "0", BaseQty);
              } else {
                drCurOrder = Order_New(PacketA, Order.YOrder.SideEnum.買, sop.A_Ask5_Price.ToString(), BaseQty);
              }
            } else {
              drCurOrder = Order_New(PacketA, Order.YOrder.SideEnum.買, iprPrice, BaseQty);
            }
          } else {
            if (iprPrice == "0") {
              if (PacketA.Is可市價) {
                drCurOrder = Order_New(PacketA, Order.YOrder.SideEnum.賣, "0", BaseQty);
              } else {
                drCurOrder = Order_New(PacketA, Order.YOrder.SideEnum.賣, sop.A_Bid5_Price.ToString(), BaseQty);
              }
            } else {
              drCurOrder = Order_New(PacketA, Order.YOrder.SideEnum.賣, iprPrice, BaseQty);
            }
          }

          // Returns the same row that is now held in drCurOrder.
          return drCurOrder;
        }
    }
}
