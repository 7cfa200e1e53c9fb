/*
 * Callback signatures for market-data events. RegGWQuoteControl attaches handlers that match the
 * status, registration-error and per-quote ones.
 */
namespace BRIVATIX
{
    public delegate void OnGetMktDataEventHandler();
    public delegate void OnMktStatusChangeEventHandler(int status, string msg, string tag, int reqType);
    public delegate void OnRegErrorEventHandler(string symbol, string errCode, int reqType);
    public delegate void OnGetMktAllEventHandler(string symbol, string matchTime);
}
