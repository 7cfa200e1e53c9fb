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
