/*
 * Relays each _DMelvoTraEvents callback to a matching public delegate field, so other code can
 * receive these notifications by assigning handlers. Each interface method checks its own delegate
 * and, when one is set, invokes it with the same arguments in the same order, unchanged. When the
 * field is null the callback is dropped with no effect. The constructor starts every delegate at
 * null and the cookie at zero. The fields share no other state, so handlers can be assigned or
 * cleared independently.
 */
using System;
using System.Runtime.InteropServices;

namespace CynoLin
{
    //
    // _DMelvoTraEvents_SinkHelper.
    // 
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _DMelvoTraEvents_SinkHelper : _DMelvoTraEvents
    {
        /// <summary>
        /// Each delegate field pairs with one interface method below. If a combined delegate is
        /// assigned, that method calls every handler in order, and a handler that throws stops the
        /// later ones and passes the exception out to the method's caller.
        /// </summary>
        public _DMelvoTraEvents_OnMktStatusChangeEventHandler m_OnMktStatusChangeDelegate;
        public _DMelvoTraEvents_OnRegErrorEventHandler m_OnRegErrorDelegate;
        public _DMelvoTraEvents_OnGetMktDataEventHandler m_OnGetMktDataDelegate;
        public _DMelvoTraEvents_OnGetMktQuoteEventHandler m_OnGetMktQuoteDelegate;
        public _DMelvoTraEvents_OnGetMktAllEventHandler m_OnGetMktAllDelegate;
        public _DMelvoTraEvents_OnGetDelayCloseEventHandler m_OnGetDelayCloseDelegate;
        public _DMelvoTraEvents_OnGetBreakResumeEventHandler m_OnGetBreakResumeDelegate;
        public _DMelvoTraEvents_OnGetTradeStatusEventHandler m_OnGetTradeStatusDelegate;
        public _DMelvoTraEvents_OnTickRegErrorEventHandler m_OnTickRegErrorDelegate;
        public _DMelvoTraEvents_OnGetTickDataEventHandler m_OnGetTickDataDelegate;
        public _DMelvoTraEvents_OnTickRangeDataErrorEventHandler m_OnTickRangeDataErrorDelegate;
        public _DMelvoTraEvents_OnGetTickRangeDataEventHandler m_OnGetTickRangeDataDelegate;
        public _DMelvoTraEvents_OnGetTimePackEventHandler m_OnGetTimePackDelegate;
        public _DMelvoTraEvents_OnGetDelayOpenEventHandler m_OnGetDelayOpenDelegate;
        public _DMelvoTraEvents_OnGetFutStatusEventHandler m_OnGetFutStatusDelegate;
        public _DMelvoTraEvents_OnGetLimitChangeEventHandler m_OnGetLimitChangeDelegate;

        /// <summary>
        /// Public so other code can store and read a value here; the constructor sets it to zero
        /// and no method in this class uses it.
        /// </summary>
        public int m_dwCookie;

        //
        // Handle OnMktStatusChange Event.
        //
        public void OnMktStatusChange(Int32 dStatus, System.String bstrDateTime, Int32 dwParam)
        {
           // The null test is the only guard: with no handler assigned the callback returns
           // quietly, so a missing subscription is never reported.
           if(m_OnMktStatusChangeDelegate != null)
           {
               // Arguments pass straight through with no conversion, so a null or empty string
               // reaches the handler as it came.
               m_OnMktStatusChangeDelegate(dStatus, bstrDateTime, dwParam);
               // Nothing follows the call, so this return has the same effect as falling out of
               // the block.
               return ;
            }
        }

        //
        // Handle OnRegError Event.
        //
        public void OnRegError(System.String bstrStockNo, Int32 dBidAsk, Int32 dQuoteErr, Int32 dwParam)
        {
           if(m_OnRegErrorDelegate != null)
           {
               // dBidAsk and dQuoteErr go through as raw integers; interpreting them is left to
               // the handler.
               m_OnRegErrorDelegate(bstrStockNo, dBidAsk, dQuoteErr, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetMktData Event.
        //
        public void OnGetMktData(System.String bstrStockNo, System.String bstrBestBidPrice, System.String bstrBestBidQty, System.String bstrBestAskPrice, Int32 dwParam)
        {
           if(m_OnGetMktDataDelegate != null)
           {
               // Four strings and dwParam are forwarded in declaration order. Because adjacent
               // parameters share the string type, a reordering in the delegate's signature would
               // still compile, so the order must be checked by hand.
               m_OnGetMktDataDelegate(bstrStockNo, bstrBestBidPrice, bstrBestBidQty, bstrBestAskPrice, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetMktQuote Event.
        //
        public void OnGetMktQuote(System.String bstrStockNo, System.String bstrBestBidPrice, System.String bstrBestBidQty, Int32 dwParam)
        {
           if(m_OnGetMktQuoteDelegate != null)
           {
               m_OnGetMktQuoteDelegate(bstrStockNo, bstrBestBidPrice, bstrBestBidQty, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetMktAll Event.
        //
        public void OnGetMktAll(System.String bstrStockNos, System.String bstrTime, System.String bstrMatchPrice, System.String bstrMatchQty, System.String bstrTradeAmt, System.String bstrTotalQty, System.String bstrAmplitude, System.String bstrBestBidPrice1, System.String bstrBestBidQty1, System.String bstrBestBidPrice2, System.String bstrBestBidQty2, System.String bstrBestBidPrice3, System.String bstrBestBidQty3, System.String bstrBestBidPrice4, System.String bstrBestBidQty4, System.String bstrBestBidPrice5, System.String bstrBestBidQty5, System.String bstrBestAskPrice1, System.String bstrBestAskQty1, Int32 dwParam)
        {
           if(m_OnGetMktAllDelegate != null)
           {
               // Nineteen strings are forwarded before dwParam: the stock number list, time, match
               // price and quantity, trade amount, total quantity, amplitude, five bid price and
               // quantity pairs, then one ask price and quantity pair. All are strings, so the
               // compiler catches a count mismatch but not a swap.
               m_OnGetMktAllDelegate(bstrStockNos, bstrTime, bstrMatchPrice, bstrMatchQty, bstrTradeAmt, bstrTotalQty, bstrAmplitude, bstrBestBidPrice1, bstrBestBidQty1, bstrBestBidPrice2, bstrBestBidQty2, bstrBestBidPrice3, bstrBestBidQty3, bstrBestBidPrice4, bstrBestBidQty4, bstrBestBidPrice5, bstrBestBidQty5, bstrBestAskPrice1, bstrBestAskQty1, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetDelayClose Event.
        //
        public void OnGetDelayClose(System.String bstrStockNo, System.String bstrClosePrice, Int32 dwParam)
        {
           if(m_OnGetDelayCloseDelegate != null)
           {
               m_OnGetDelayCloseDelegate(bstrStockNo, bstrClosePrice, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetBreakResume Event.
        //
        public void OnGetBreakResume(System.String bastrStockNo, System.String bstrStockNa, System.String bstrTime, Int32 nIsResponse)
        {
           if(m_OnGetBreakResumeDelegate != null)
           {
               // Unlike most methods here the final integer is nIsResponse rather than dwParam,
               // and it goes to the delegate's last parameter unchanged.
               m_OnGetBreakResumeDelegate(bastrStockNo, bstrStockNa, bstrTime, nIsResponse);
               return ;
            }
        }

        //
        // Handle OnGetTradeStatus Event.
        //
        public void OnGetTradeStatus(System.String bstrStockNo, System.String bstrTradeStatus, Int32 dwParam)
        {
           if(m_OnGetTradeStatusDelegate != null)
           {
               m_OnGetTradeStatusDelegate(bstrStockNo, bstrTradeStatus, dwParam);
               return ;
            }
        }

        //
        // Handle OnTickRegError Event.
        //
        public void OnTickRegError(System.String bstrStockNo, Int32 dBidAsk, Int32 dQuoteErr, Int32 dwParam)
        {
           if(m_OnTickRegErrorDelegate != null)
           {
               // Same parameter shape as OnRegError but routed to its own delegate, so assigning
               // only the OnRegError handler does not surface these errors.
               m_OnTickRegErrorDelegate(bstrStockNo, dBidAsk, dQuoteErr, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetTickData Event.
        //
        public void OnGetTickData(System.String bstrStockNo, System.String bstrTime, System.String bstrMatchPrice, System.String bstrMatchQty, System.String bstrAccQty, System.String bstrBestBidPrice, System.String bstrBestBidQty, System.String bstrBestAskPrice, System.String bstrBestAskQty, System.String bstrTickQty, Int32 dwParam)
        {
           if(m_OnGetTickDataDelegate != null)
           {
               // Ten strings then dwParam; bstrTickQty comes last, after the best ask pair,
               // matching the delegate's positional order.
               m_OnGetTickDataDelegate(bstrStockNo, bstrTime, bstrMatchPrice, bstrMatchQty, bstrAccQty, bstrBestBidPrice, bstrBestBidQty, bstrBestAskPrice, bstrBestAskQty, bstrTickQty, dwParam);
               return ;
            }
        }

        //
        // Handle OnTickRangeDataError Event.
        //
        public void OnTickRangeDataError(System.String bstrStockNo, Int32 dRangeErr, Int32 dwParam)
        {
           if(m_OnTickRangeDataErrorDelegate != null)
           {
               // dRangeErr is forwarded as a raw integer with no check of its value.
               m_OnTickRangeDataErrorDelegate(bstrStockNo, dRangeErr, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetTickRangeData Event.
        //
        public void OnGetTickRangeData(System.String bstrStockNos, System.String bstrMatchPrice, System.String bstrMatchQty, System.String bstrMatchAccQty, System.String bstrTotalMatch, Int32 dwParam)
        {
           if(m_OnGetTickRangeDataDelegate != null)
           {
               // Five strings then dwParam, with bstrStockNos first; the delegate receives them
               // positionally, so its parameter order must match this call.
               m_OnGetTickRangeDataDelegate(bstrStockNos, bstrMatchPrice, bstrMatchQty, bstrMatchAccQty, bstrTotalMatch, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetTimePack Event.
        //
        public void OnGetTimePack(System.String bstrStockNo, System.String bstrTime, Int32 dwParam)
        {
           if(m_OnGetTimePackDelegate != null)
           {
               // Only the stock number, time string and dwParam are relayed; the time text is not
               // parsed here.
               m_OnGetTimePackDelegate(bstrStockNo, bstrTime, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetDelayOpen Event.
        //
        public void OnGetDelayOpen(System.String bstrStockNo, System.String bstrOpenPrice, Int32 dwParam)
        {
           if(m_OnGetDelayOpenDelegate != null)
           {
               // The open price stays a string, so any numeric conversion and its failure handling
               // belong in the handler.
               m_OnGetDelayOpenDelegate(bstrStockNo, bstrOpenPrice, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetFutStatus Event.
        //
        public void OnGetFutStatus(System.String bstrStockNo, System.String bstrFutType, System.String bstrTime, System.String bstrStatus, System.String bstrContent, Int32 dwParam)
        {
           if(m_OnGetFutStatusDelegate != null)
           {
               // Type, time, status and content all arrive as strings and are not parsed here, so
               // any validation belongs in the handler.
               m_OnGetFutStatusDelegate(bstrStockNo, bstrFutType, bstrTime, bstrStatus, bstrContent, dwParam);
               return ;
            }
        }

        //
        // Handle OnGetLimitChange Event.
        //
        public void OnGetLimitChange(System.String bstrStockNo, System.String bstrChangeType, System.String bstrTime, System.String bstrChargeDown_UpLimit, System.String bstrBeLine, Int32 dwParam)
        {
           if(m_OnGetLimitChangeDelegate != null)
           {
               // bstrChargeDown_UpLimit and bstrBeLine are forwarded in the fourth and fifth
               // string positions; keep that order if the delegate changes.
               m_OnGetLimitChangeDelegate(bstrStockNo, bstrChangeType, bstrTime, bstrChargeDown_UpLimit, bstrBeLine, dwParam);
               return ;
            }
        }

        //
        // Constructor.
        //
        internal _DMelvoTraEvents_SinkHelper()
        {
           // Being internal, this constructor can only be called from the same assembly. The
           // explicit assignments repeat the defaults C# already gives these fields, so a new
           // instance has no handlers and a zero cookie until other code assigns them.
           m_dwCookie = 0;
           m_OnMktStatusChangeDelegate = null;
           m_OnRegErrorDelegate = null;
           m_OnGetMktDataDelegate = null;
           m_OnGetMktQuoteDelegate = null;
           m_OnGetMktAllDelegate = null;
           m_OnGetDelayCloseDelegate = null;
           m_OnGetBreakResumeDelegate = null;
           m_OnGetTradeStatusDelegate = null;
           m_OnTickRegErrorDelegate = null;
           m_OnGetTickDataDelegate = null;
           m_OnTickRangeDataErrorDelegate = null;
           m_OnGetTickRangeDataDelegate = null;
           m_OnGetTimePackDelegate = null;
           m_OnGetDelayOpenDelegate = null;
           m_OnGetFutStatusDelegate = null;
           m_OnGetLimitChangeDelegate = null;
        }
    }
}
