/*
 * Holds the frame end mark and the XML templates, and builds the XML status strings that
 * Connection returns and raises through TClientEvent.
 */
namespace TClient
{
    public static class PublicVariable
    {
        public const string EndMark = "#3#3#3END";
        public const string ReturnMsg = "<?xml version=\"1.0\" encoding=\"big5\" ?><Root><MFLAG>{0}</MFLAG><RETC>{1}</RETC><TIME>{2}</TIME><EMSG>{3}</EMSG><DATA>{4}</DATA></Root>";
        public const string LoginStr = "<?xml version=\"1.0\" encoding=\"Big5\"?><Root><FUNC>001</FUNC><ID>{0}</ID><PASS>{1}</PASS><VER>{2}</VER></Root>";

        public static string GetReturnMsg(string ID, Command flag, string DATA)
        {
            string returnmsg;
            try
            {
                // Fills ReturnMsg with the command's number as MFLAG, ID as RETC, "0" as TIME, and
                // "【ID】" plus that ID's Message text from Config.msgdt as EMSG, with DATA last.
                // For example, ID "0000" with Command.Order gives MFLAG 4.
                returnmsg = string.Format(ReturnMsg, (int)flag, ID, "0", string.Format("【{0}】{1}", ID, Config.msgdt.Rows.Find(ID)["Message"]), DATA);
            }
            catch
            {
                // Reached when the table is not loaded or no row has this ID (Find returns null
                // and the indexer throws); EMSG then states the message is undefined.
                returnmsg = string.Format(ReturnMsg, (int)flag, ID, "0", string.Format("【{0}】未定義訊息", ID), DATA);
            }
            return returnmsg;
        }
    }
}
