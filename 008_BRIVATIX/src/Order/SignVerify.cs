/*
 * Runs a background queue that signs orders and sends them for verification. Process is an endless
 * loop: it takes one VerifyDataFormat at a time from QueueOrderSignVerify, or blocks on arEvent
 * when the queue is empty. DoSignVerify signs each item with the cached SignSignature when the
 * item's ID matches, or with a new one for any other ID, and passes a successful signature to
 * DoVerify. DoVerify chooses the service call and action code from the order type name and sends
 * them through Global.wsRouting. In config mode "1" it also swaps the web service URL for the
 * duration of the call.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Services;
using System.Threading;
using System.Collections;
using System.Web;
using BRIVATIX;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace BRIVATIX.Order
{
    public class SignVerify
    {
        /// <summary>
        /// Because this is an AutoResetEvent, a Set made while Process is busy stays signaled, and
        /// the next WaitOne returns at once. Each item added to the queue needs a Set afterward, or
        /// Process may stay blocked.
        /// </summary>
        public AutoResetEvent arEvent = new AutoResetEvent(false);

        /// <summary>
        /// Every access must lock this queue object itself, because Process dequeues under that
        /// lock from its own thread.
        /// </summary>
        public Queue<VerifyDataFormat> QueueOrderSignVerify = new Queue<VerifyDataFormat>();

        /// <summary>
        /// Signer for the ID given to the constructor. It is reused for every item with the same
        /// ID.
        /// </summary>
        private SignSignature clsSignSignature;
        /// <summary>
        /// Set to true after the first processed item and never reset in this class.
        /// </summary>
        public bool HasSendOrder = false;
        
        public SignVerify(string strCertSN, string strIdNo)
        {
            clsSignSignature = new SignSignature(strCertSN, strIdNo);
        }

        public void Process()
        {
            VerifyDataFormat verifyData = null;
            // The loop has no exit, so Process holds whichever thread calls it for good.
            while (true)
            {
                // Only the dequeue is inside the lock, so signing and network calls never block
                // callers that enqueue.
                lock (QueueOrderSignVerify)
                {
                    if (QueueOrderSignVerify.Count > 0)
                    {
                        verifyData = QueueOrderSignVerify.Dequeue();
                    }
                    else
                    {
                        verifyData = null;
                    }
                }

                if (verifyData == null)
                {
                    // The wait has no timeout. An item enqueued with no Set after it is picked up
                    // only at the next Set.
                    arEvent.WaitOne();
                }
                else
                {
                    DoSignVerify(verifyData);
                    HasSendOrder = true;
                    // Short pause after each item before the queue is checked again.
                    Thread.Sleep(10);
                }

            }
        }

        private void DoSignVerify(VerifyDataFormat verifyData)
        {
            string strSignSignature = null;
            try
            {
                // An item with a different ID gets a new signer built from its own certificate
                // serial and ID.
                if (verifyData.strIdNo == clsSignSignature.UID)
                {
                    strSignSignature = clsSignSignature.DoSignSignature(verifyData.SendDatagetOrderString);
                }
                else
                {
                    SignSignature _SignSignature = new SignSignature(verifyData.strCertSN, verifyData.strIdNo);
                    strSignSignature = _SignSignature.DoSignSignature(verifyData.SendDatagetOrderString);
                }
                // A failed signature carries the failure prefix and is never sent for
                // verification. It is only dropped here.
                if (!strSignSignature.StartsWith("簽章失敗:"))
                {
                    DoVerify(strSignSignature, verifyData);
                }
            }
            catch (WebException)//連續線失敗retry
            {
                // On a WebException the verification is retried once after one second with the
                // signature already made. A second failure is only logged.
                Thread.Sleep(1000);

                try
                {
                    DoVerify(strSignSignature, verifyData);
                }
                catch (Exception err)
                {
                    Logger.TraceLog("驗章失敗", err);
                }
            }
            catch (Exception err)
            {
                Logger.TraceLog("簽驗章失敗", err);
            }
        }

        private void DoVerify(string strSignSignature, VerifyDataFormat verifyData)
        {
            //驗章用的URL改變
            string strHaveVerifyUrl = Global.wsRouting.ws.Url;
            // In mode "1" verification goes to a fixed service address. The URL saved just above
            // is put back in the finally block.
            if (Global.AppConfigMode == "1")
            {
                Global.wsRouting.ws.Url = "http://203.0.113.10/TradeWebService/TradeService.asmx";
            }
            try
            {
            // With Global.Is期貨自建7777RA set, each case makes one generic call that returns a reply,
            // and the reply may be logged. Otherwise each case makes a generic call with no result
            // and then a SignatureVerify call with the same action code as a char.
            if (Global.Is期貨自建7777RA)
            {
                string rtvString = "";
                // Action codes sent in the actioncode field: change price 6, cancel 3, reduce 2,
                // new order 1. The ActionCode field is "fu" in this branch and empty in the other.
                if (verifyData.SendDataGetTypeName == "ChangePriceOrderClass")
                {
                    rtvString = Global.wsRouting.InvokeServiceReturnString(
                        new string[] { "ServiceName", "ActionCode", "id", "orderstring", "signature", "broker", "branch", "cp", "account", "orderno", "actioncode", "channelcode" }
                        , new string[] { "OrderSignVerify", "fu", verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.Branch, verifyData.CP.ToString(), verifyData.OrderDataAccount, verifyData.OrderDataOrderNo, "6", Global.ChanncelType });
                }
                else if (verifyData.SendDataGetTypeName == "CancelOrderClass")
                {
                    rtvString = Global.wsRouting.InvokeServiceReturnString(
                        new string[] { "ServiceName", "ActionCode", "id", "orderstring", "signature", "broker", "branch", "cp", "account", "orderno", "actioncode", "channelcode" }
                        , new string[] { "OrderSignVerify", "fu", verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.Branch, verifyData.CP.ToString(), verifyData.OrderDataAccount, verifyData.OrderDataOrderNo, "3", Global.ChanncelType });
                }
                else if (verifyData.SendDataGetTypeName == "ReduceOrderClass")
                {
                    rtvString = Global.wsRouting.InvokeServiceReturnString(
                        new string[] { "ServiceName", "ActionCode", "id", "orderstring", "signature", "broker", "branch", "cp", "account", "orderno", "actioncode", "channelcode" }
                        , new string[] { "OrderSignVerify", "fu", verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.Branch, verifyData.CP.ToString(), verifyData.OrderDataAccount, verifyData.OrderDataOrderNo, "2", Global.ChanncelType });
                }
                else if (verifyData.SendDataGetTypeName == "NewOrderClass" || verifyData.OrderDatartnCode == "0")
                {
                    // This case catches a new-order type or any other type whose OrderDatartnCode
                    // is "0". It sends the returned order number OrderDatartnOrderNo, while the
                    // change, cancel and reduce cases send OrderDataOrderNo.
                    rtvString = Global.wsRouting.InvokeServiceReturnString(
                        new string[] { "ServiceName", "ActionCode", "id", "orderstring", "signature", "broker", "branch", "cp", "account", "orderno", "actioncode", "channelcode" }
                        , new string[] { "OrderSignVerify", "fu", verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.Branch, verifyData.CP.ToString(), verifyData.OrderDataAccount, verifyData.OrderDatartnOrderNo, "1", Global.ChanncelType });
                }
                else
                {
                    Thread.Sleep(500);//非期貨或 送單失敗的驗章資料
                    // The fallback verifies by network ID using strReplyNID, and rtvString stays
                    // empty.
                    Global.wsRouting.SignatureVerify_Network(verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.strReplyNID);
                }

                // Foreign orders also send their verification info with code "G". rtvString is
                // then cleared, so the log below records an empty reply for them.
                if (verifyData.IsForeign)
                {
                    Global.wsRouting.UpdateForeignVerifyInfo(verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.OrderDataAccount, verifyData.OrderDatartnOrderNo, "G");
                    rtvString = "";
                }
                // The log write happens only when Global.Is寫入CAlog is set, and it records the type
                // name, returned order number, reply and signature.
                if (Global.Is寫入CAlog)
                {
                    Logger.TraceLog(verifyData.SendDataGetTypeName, verifyData.OrderDatartnOrderNo, rtvString, strSignSignature);
                }
            }
            else
            {
                if (verifyData.SendDataGetTypeName == "ChangePriceOrderClass")
                {
                    Global.wsRouting.InvokeServiceNonReturn(
                        new string[] { "ServiceName", "ActionCode", "id", "orderstring", "signature", "broker", "branch", "cp", "account", "orderno", "actioncode", "channelcode" }
                        , new string[] { "OrderSignVerify", "", verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.Branch, verifyData.CP.ToString(), verifyData.OrderDataAccount, verifyData.OrderDataOrderNo, "6", Global.ChanncelType });
                    // This branch makes two service calls per order. If the generic call throws,
                    // SignatureVerify is skipped and the exception reaches DoSignVerify.
                    Global.wsRouting.SignatureVerify(verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.OrderDataAccount, verifyData.OrderDataOrderNo, '6');
                }
                else if (verifyData.SendDataGetTypeName == "CancelOrderClass")
                {
                    Global.wsRouting.InvokeServiceNonReturn(
                        new string[] { "ServiceName", "ActionCode", "id", "orderstring", "signature", "broker", "branch", "cp", "account", "orderno", "actioncode", "channelcode" }
                        , new string[] { "OrderSignVerify", "", verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.Branch, verifyData.CP.ToString(), verifyData.OrderDataAccount, verifyData.OrderDataOrderNo, "3", Global.ChanncelType });
                    Global.wsRouting.SignatureVerify(verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.OrderDataAccount, verifyData.OrderDataOrderNo, '3');
                }
                else if (verifyData.SendDataGetTypeName == "ReduceOrderClass")
                {
                    Global.wsRouting.InvokeServiceNonReturn(
                        new string[] { "ServiceName", "ActionCode", "id", "orderstring", "signature", "broker", "branch", "cp", "account", "orderno", "actioncode", "channelcode" }
                        , new string[] { "OrderSignVerify", "", verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.Branch, verifyData.CP.ToString(), verifyData.OrderDataAccount, verifyData.OrderDataOrderNo, "2", Global.ChanncelType });
                    Global.wsRouting.SignatureVerify(verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.OrderDataAccount, verifyData.OrderDataOrderNo, '2');
                }
                else if (verifyData.SendDataGetTypeName == "NewOrderClass" || verifyData.OrderDatartnCode == "0")
                {
                    Global.wsRouting.InvokeServiceNonReturn(
                        new string[] { "ServiceName", "ActionCode", "id", "orderstring", "signature", "broker", "branch", "cp", "account", "orderno", "actioncode", "channelcode" }
                        , new string[] { "OrderSignVerify", "", verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.Branch, verifyData.CP.ToString(), verifyData.OrderDataAccount, verifyData.OrderDatartnOrderNo, "1", Global.ChanncelType });
                    Global.wsRouting.SignatureVerify(verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.Broker, verifyData.OrderDataAccount, verifyData.OrderDatartnOrderNo, '1');
                }
                else
                {
                    Thread.Sleep(500);//非期貨或 送單失敗的驗章資料
                    Global.wsRouting.SignatureVerify_Network(verifyData.strIdNo, verifyData.SendDatagetOrderString, strSignSignature, verifyData.strReplyNID);
                }
            }

            }
            finally
            {
                // This restore also runs when any call above throws, so the service gets back its
                // old URL after a failure.
                Global.wsRouting.ws.Url = strHaveVerifyUrl;
            }

        }
    }
}
