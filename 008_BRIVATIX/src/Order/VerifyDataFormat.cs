/*
 * Carries one queued job to SignVerify: who signs (ID, certificate serial), the order text to
 * sign, and the type, broker, account and order-number fields that choose and fill the
 * verification call.
 */
namespace BRIVATIX.Order
{
    public class VerifyDataFormat
    {
        public string strReplyNID;

        public string SendDataGetTypeName;

        public string strIdNo;
        public string strCertSN;
        public string SendDatagetOrderString;

        public string Broker;
        public string Branch;

        public string OrderDataAccount;
        public string OrderDataOrderNo;
        public string OrderDatartnCode;
        public string OrderDatartnOrderNo;

        public char CP;
        public string ChannelCode;
        public bool IsForeign;
    }
}
