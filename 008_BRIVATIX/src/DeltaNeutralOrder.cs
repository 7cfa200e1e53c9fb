/*
 * Runs a two-order strategy: OrderA is sent on side ABS for SymbolA, and as it fills, one-lot
 * OrderB orders go out on SymbolB on the side that CheckPara derives. Property setters store
 * parameters, copy account, sales id and broker into both order controls, and recompute 參數完整
 * through CheckPara; Delta and Lot also recompute LotRate. QuoteChange computes a signal price and
 * sends, reprices or deletes A. OrderChange reads status rows and advances ACurState and
 * BCurState, sending B on A fills and resetting once both legs are fully filled. 送單中 is set when a
 * request goes out and cleared by certain status rows, and QuoteChange leaves orders alone while
 * it is set.
 */
namespace BRIVATIX
{
    using Order;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class DeltaNeutralOrder
    {
        /// <summary>
        /// These are the order numbers of the working A and B orders, taken from 委託 status rows;
        /// SendOrderIdA is blanked when A is deleted.
        /// </summary>
        public string SendOrderIdA = "";
        public string SendOrderIdB = "";
        public OrderControl OrderA = new OrderControl();
        public OrderControl OrderB = new OrderControl();
        private string _account = "";
        private string _salesid = "";
        private string _broker = "";
        private string _SymbolA = "";
        private string _SymbolB = "";
        /// <summary>
        /// _BBS has no setter of its own; CheckPara derives it from ABS and OrderA.CP.
        /// </summary>
        private YOrder.SideEnum _ABS = YOrder.SideEnum.買;
        private YOrder.SideEnum _BBS = YOrder.SideEnum.買;
        private string _Op1SendType = "0";
        private string _Fp1SendType = "0";
        /// <summary>
        /// double.MaxValue marks a number as not set yet, and CheckPara treats it as missing.
        /// </summary>
        private double _Op = double.MaxValue;
        private double _Fp = double.MaxValue;
        private double _Op1 = double.MaxValue;
        private double _Fp1 = double.MaxValue;
        private double _Delta = double.MaxValue;
        private double _Lot = double.MaxValue;
        public bool 參數完整;
        /// <summary>
        /// 啟動計算 gates all of QuoteChange, while 啟動自動下單 gates only its order actions.
        /// </summary>
        public bool 啟動自動下單;
        public bool 啟動計算;
        public bool 送單中;
        public bool 訊號觸發;
        public bool isSendOrderB;
        /// <summary>
        /// A腳成交數 adds up A fills across cycles and is compared with Lot to size and stop further A
        /// orders.
        /// </summary>
        public int A腳成交數;
        public int B腳成交數;
        private double OrderAPrice;
        private double OrderBPrice;
        public bool 部分成交但訊息消失;
        public bool 最後一次不送B腳;
        /// <summary>
        /// LotRate is the number of lots per A order. CalcLotRate sets it, and SendOrderA lowers it
        /// to the remaining lots near the end.
        /// </summary>
        public double LotRate;
        private double curPrice;
        private double result;
        /// <summary>
        /// A最後成交量 holds the last cumulative trade_qty seen for the current A order, so that partial
        /// fill reports add only the increase.
        /// </summary>
        private int A最後成交量;
        public State ACurState;
        public State BCurState;

        public string Account
        {
            get => 
                this._account;
            set
            {
                this._account = value;
                this.OrderA.Account = value;
                this.OrderB.Account = value;
                this.CheckPara();
            }
        }

        public string Salesid
        {
            get => 
                this._salesid;
            set
            {
                this._salesid = value;
                this.OrderA.SalesID = value;
                this.OrderB.SalesID = value;
                this.CheckPara();
            }
        }

        public string Broker
        {
            get => 
                this._broker;
            set
            {
                this._broker = value;
                this.OrderA.Broker = value;
                this.OrderB.Broker = value;
                this.CheckPara();
            }
        }

        public string SymbolA
        {
            get => 
                this._SymbolA;
            set
            {
                this._SymbolA = value;
                this.CheckPara();
            }
        }

        public string SymbolB
        {
            get => 
                this._SymbolB;
            set
            {
                this._SymbolB = value;
                this.CheckPara();
            }
        }

        public YOrder.SideEnum ABS
        {
            get => 
                this._ABS;
            set
            {
                this._ABS = value;
                this.CheckPara();
            }
        }

        public string Op1SendType
        {
            get => 
                this._Op1SendType;
            set
            {
                this._Op1SendType = value;
                this.CheckPara();
            }
        }

        public string Fp1SendType
        {
            get => 
                this._Fp1SendType;
            set
            {
                this._Fp1SendType = value;
                this.CheckPara();
            }
        }

        public double Op
        {
            get => 
                this._Op;
            set
            {
                this._Op = value;
                this.CheckPara();
            }
        }

        public double Fp
        {
            get => 
                this._Fp;
            set
            {
                this._Fp = value;
                this.CheckPara();
            }
        }

        public double Op1
        {
            get => 
                this._Op1;
            set
            {
                this._Op1 = value;
                this.CheckPara();
            }
        }

        public double Fp1
        {
            get => 
                this._Fp1;
            set
            {
                this._Fp1 = value;
                this.CheckPara();
            }
        }

        public double Delta
        {
            get => 
                this._Delta;
            set
            {
                this._Delta = value;
                this.CalcLotRate();
                this.CheckPara();
            }
        }

        public double Lot
        {
            get => 
                this._Lot;
            set
            {
                this._Lot = value;
                this.CalcLotRate();
                this.CheckPara();
            }
        }

        /// <summary>
        /// Lot cancels out, so the result is |ceil(4 / Delta)|. For example, Delta 0.5 gives 8,
        /// Delta 0.3 gives ceil(13.33) = 14, and Delta -0.3 gives ceil(-13.33) = -13, hence 13.
        /// Nothing changes until both values are set.
        /// </summary>
        public void CalcLotRate()
        {
            if ((this._Delta != double.MaxValue) && (this._Lot != double.MaxValue))
            {
                this.LotRate = Math.Abs(Math.Ceiling((double)(this.Lot / (this.Lot * (this._Delta / 4.0)))));
            }
        }

        /// <summary>
        /// ABS 買 with OrderA.CP 'C', or ABS 賣 with CP 'P', makes B 賣, and every other mix makes B
        /// 買. CP is read only at setter time. 參數完整 is true only when account, sales id and both
        /// symbols are non-empty and all six numbers are set; broker and the send types are not
        /// checked.
        /// </summary>
        private void CheckPara()
        {
            if (((this._ABS == YOrder.SideEnum.買) && (this.OrderA.CP == 'C')) || ((this._ABS == YOrder.SideEnum.賣) && (this.OrderA.CP == 'P')))
            {
                this._BBS = YOrder.SideEnum.賣;
            }
            else
            {
                this._BBS = YOrder.SideEnum.買;
            }
            if (((((((this._account == "") || (this._salesid == "")) || ((this._SymbolA == "") || (this._SymbolB == ""))) || (((this._Op == double.MaxValue) || (this._Fp == double.MaxValue)) || ((this._Op1 == double.MaxValue) || (this._Fp1 == double.MaxValue)))) || (this._Delta == double.MaxValue)) || (this._Lot == double.MaxValue)))
            {
                this.參數完整 = false;
            }
            else
            {
                this.參數完整 = true;
            }
        }

        /// <summary>
        /// Returns 0 without acting unless parameters are complete and 啟動計算 is set. The signal is
        /// Fp1 + (Op - Op1) / Delta rounded to 2 places, so Fp1 100, Op 5.2, Op1 5.0 and Delta 0.5
        /// give 100.4.
        /// </summary>
        public double QuoteChange()
        {
            if (!this.參數完整 || !this.啟動計算)
            {
                return 0.0;
            }
            this.result = Math.Round((double) (this._Fp1 + ((this._Op - this._Op1) / this._Delta)), 2);
            if (this.啟動自動下單 && !this.送單中)
            {
                // The signal holds when B buys and the result is above Fp, or when B sells and the
                // result is below Fp. The first hit sends A; after that, a working or partly
                // filled A is repriced only when its price source has moved.
                if (((this._BBS == YOrder.SideEnum.買) && (this.result > this.Fp)) || ((this._BBS == YOrder.SideEnum.賣) && (this.result < this.Fp)))
                {
                    if (!this.訊號觸發)
                    {
                        this.訊號觸發 = true;
                        this.SendOrderA();
                    }
                    else if ((this.ACurState == State.A腳委託成功) || (this.ACurState == State.A腳部分成交))
                    {
                        // Send type "0" prices A at Op; any other type looks up a quote keyed by
                        // the side word followed by the type.
                        if (this.Op1SendType == "0")
                        {
                            this.curPrice = this.Op;
                        }
                        else
                        {
                            this.curPrice = lib.ConvertSafe<double>(lib.GetQuoteByKey(((this.ABS == YOrder.SideEnum.買) ? "買" : "賣") + this.Op1SendType, this.SymbolA));
                        }
                        if (this.curPrice != this.OrderAPrice)
                        {
                            this.OrderAPrice = this.curPrice;
                            this.MoveOrderA();
                        }
                    }
                }
                else if (this.ACurState == State.A腳部分成交)
                {
                    this.送單中 = true;
                    this.DelOrderA();
                    this.部分成交但訊息消失 = true;
                }
                else if (this.ACurState == State.A腳委託成功)
                {
                    this.送單中 = true;
                    this.DelOrderA();
                }
            }
            return (double) this.result;
        }

        /// <summary>
        /// Only rows for this account and sales id count, and only while A lots remain or a signal
        /// is active. Sym decides whether a row belongs to leg A or leg B.
        /// </summary>
        public void OrderChange(DataRow drInput)
        {
            if ((drInput["acno"].ToString() == this.Account) && (drInput["sales_id"].ToString() == this.Salesid))
            {
                if ((this.Lot - this.A腳成交數) != 0.0 || this.訊號觸發)
                {
                    if (drInput["Sym"].ToString() == this.SymbolA)
                    {
                        if ((this.ACurState != State.A腳委託成功) && (drInput["status"].ToString() == "委託"))
                        {
                            this.ACurState = State.A腳委託成功;
                            this.SendOrderIdA = drInput["order_no"].ToString();
                            this.送單中 = false;
                            this.A最後成交量 = 0;
                        }
                        else if (drInput["status"].ToString() == "刪單")
                        {
                            this.ACurState = State.無訊號;
                            if (this.BCurState == State.B腳全部成交)
                            {
                                this.BCurState = State.無訊號;
                            }
                            this.SendOrderIdA = "";
                            this.訊號觸發 = false;
                            this.送單中 = false;
                            this.A最後成交量 = 0;
                        }
                        else if (drInput["status"].ToString() == "部份成交")
                        {
                            this.ACurState = State.A腳部分成交;
                            // On a partial A fill, B goes out once trade_qty reaches 80% of
                            // orig_qty, such as 8 of 10, as long as no send is pending and B is
                            // idle. When 最後一次不送B腳 is set, B is marked filled without sending.
                            if (((!this.送單中 && (this.BCurState == State.無訊號)) && (lib.ConvertSafe<double>(drInput["trade_qty"]) / lib.ConvertSafe<double>(drInput["orig_qty"]) >= 0.8)))
                            {
                                if (this.最後一次不送B腳)
                                {
                                    this.BCurState = State.B腳全部成交;
                                }
                                else
                                {
                                    this.SendOrderB();
                                }
                            }
                            // Fills are counted as the change in cumulative trade_qty, so reports
                            // of 3 and then 7 add 3 and then 4.
                            this.A腳成交數 += lib.ConvertSafe<int>(drInput["trade_qty"]) - this.A最後成交量;
                            this.A最後成交量 = lib.ConvertSafe<int>(drInput["trade_qty"]);
                        }
                        else if ((this.ACurState != State.A腳全部成交) && (drInput["status"].ToString() == "成交"))
                        {
                            this.ACurState = State.A腳全部成交;
                            if (!this.送單中 && (this.BCurState == State.無訊號))
                            {
                                if (this.最後一次不送B腳)
                                {
                                    this.BCurState = State.B腳全部成交;
                                }
                                else
                                {
                                    this.SendOrderB();
                                }
                            }
                            // A full fill adds whatever the partial reports have not counted yet,
                            // then resets the baseline to 0 for the next A order.
                            this.A腳成交數 += lib.ConvertSafe<int>(drInput["trade_qty"]) - this.A最後成交量;
                            this.A最後成交量 = 0;
                        }
                    }
                    else if (drInput["Sym"].ToString() == this.SymbolB)
                    {
                        if ((this.BCurState != State.B腳委託成功) && (drInput["status"].ToString() == "委託"))
                        {
                            this.BCurState = State.B腳委託成功;
                            this.SendOrderIdB = drInput["order_no"].ToString();
                            this.送單中 = false;
                        }
                        else if (((this.BCurState != State.無訊號) && (this.BCurState != State.B腳全部成交)) && (drInput["status"].ToString() == "成交"))
                        {
                            // Each B fill report counts one, matching the one-lot B orders. If A
                            // has no fill at that point, B drops straight back to 無訊號.
                            this.BCurState = State.B腳全部成交;
                            this.B腳成交數++;
                            if ((this.ACurState != State.A腳部分成交) && (this.ACurState != State.A腳全部成交))
                            {
                                this.BCurState = State.無訊號;
                            }
                        }
                    }
                    // When both legs are fully filled the cycle ends: states and the signal reset,
                    // so a later QuoteChange signal starts a new A order.
                    if ((this.ACurState == State.A腳全部成交) && (this.BCurState == State.B腳全部成交))
                    {
                        this.最後一次不送B腳 = false;
                        this.ACurState = State.無訊號;
                        this.BCurState = State.無訊號;
                        this.訊號觸發 = false;
                    }
                }
            }
        }

        public void FailOrder(DataRow drInput)
        {
        }

        public void OIChange(string iptSym)
        {
        }

        /// <summary>
        /// 送單中 is set first, so QuoteChange takes no order action until a status row clears it.
        /// When fewer lots remain than LotRate, LotRate shrinks to the remainder and stays there.
        /// If the remainder is under half the old rate, B is skipped: LotRate 8 with 3 lots left
        /// gives 3, and 3 &lt; 4 sets 最後一次不送B腳.
        /// </summary>
        public void SendOrderA()
        {
            this.送單中 = true;
            if (this.Op1SendType == "0")
            {
                this.OrderAPrice = this.Op;
            }
            else
            {
                this.OrderAPrice = lib.ConvertSafe<double>(lib.GetQuoteByKey(((this.ABS == YOrder.SideEnum.買) ? "買" : "賣") + this.Op1SendType, this.SymbolA));
            }
            if ((this.Lot - this.A腳成交數) < this.LotRate)
            {
                double lotRate = this.LotRate;
                this.LotRate = this.Lot - this.A腳成交數;
                if ((lotRate / 2.0) > this.LotRate)
                {
                    this.最後一次不送B腳 = true;
                }
            }
            this.OrderA.NewOrder(this._ABS, this.OrderAPrice.ToString(), lib.ConvertSafe<ushort>(this.LotRate));
        }

        /// <summary>
        /// Reprices the working A order, identified by its order number, with the price QuoteChange
        /// has just stored.
        /// </summary>
        public void MoveOrderA()
        {
            this.OrderA.ChangeOrder(this.SendOrderIdA, this.OrderAPrice.ToString());
        }

        /// <summary>
        /// Does nothing when no A order number is known. Otherwise it marks a send as pending and
        /// clears the number, which OrderChange sets again only on a new 委託 row.
        /// </summary>
        public void DelOrderA()
        {
            if (this.SendOrderIdA != "")
            {
                this.送單中 = true;
                this.OrderA.DelOrder(this.SendOrderIdA);
                this.SendOrderIdA = "";
            }
        }

        /// <summary>
        /// B always goes out for one lot. The sell side uses Fp for send type "0" and a 賣 quote
        /// otherwise. The buy side uses price 0 for "0", Fp for "1" and a 買 quote for any other
        /// type.
        /// </summary>
        public void SendOrderB()
        {
            this.送單中 = true;
            if (this._BBS == YOrder.SideEnum.賣)
            {
                if (this.Fp1SendType == "0")
                {
                    this.OrderBPrice = this.Fp;
                }
                else
                {
                    this.OrderBPrice = lib.ConvertSafe<double>(lib.GetQuoteByKey("賣" + this.Fp1SendType, this.SymbolB));
                }
                this.OrderB.NewOrder(YOrder.SideEnum.賣, this.OrderBPrice.ToString(), 1);
            }
            else
            {
                if (this.Fp1SendType == "0")
                {
                    this.OrderBPrice = 0.0;
                }
                else if (this.Fp1SendType == "1")
                {
                    this.OrderBPrice = this.Fp;
                }
                else
                {
                    this.OrderBPrice = lib.ConvertSafe<double>(lib.GetQuoteByKey("買" + this.Fp1SendType, this.SymbolB));
                }
                this.OrderB.NewOrder(YOrder.SideEnum.買, this.OrderBPrice.ToString(), 1);
            }
        }

        /// <summary>
        /// These are the leg states read and set by OrderChange and QuoteChange; 無訊號 is the idle
        /// state that both legs return to.
        /// </summary>
        public enum State
        {
            無訊號,
            A腳委託成功,
            A腳部分成交,
            A腳全部成交,
            B腳委託成功,
            B腳全部成交
        }
    }
}
