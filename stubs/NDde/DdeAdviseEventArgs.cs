// Stand-in for the third-party DDE client library NDde (NDde.Client), which no registry serves:
// the members that 008's BRIVATIX7229CommodityControl calls, on the DDEML of user32 (absent under Mono).
using System;

namespace NDde.Client
{
    /// <summary>One advise (hot link) update of a DDE item: the item name and its new text.</summary>
    public class DdeAdviseEventArgs : EventArgs
    {
        private readonly string item;
        private readonly string text;

        public DdeAdviseEventArgs(string item, string text)
        {
            this.item = item;
            this.text = text;
        }

        public string Item { get { return item; } }

        public string Text { get { return text; } }
    }
}
