/*
 * Carries a hot key and a combination key from whoever raises the event to its handlers; both
 * values are fixed by the constructor and read back through HotKey and ComboKey.
 */
using System;

using BRIVATIX;

namespace BRIVATIX
{
    // This class contains the hotkey info used by the GlobalHotKeyHandler
    public class GlobalHotKeyEventArgs : EventArgs
    {
        //member var 
        private System.Windows.Forms.Keys _hotKey;
        private System.Windows.Forms.Keys _comboKey;

        public System.Windows.Forms.Keys HotKey
        {
            get
            {
                return _hotKey;
            }
            private set
            {

            }
        }

        public System.Windows.Forms.Keys ComboKey
        {
            get
            {
                return _comboKey;
            }
            private set
            {

            }
        }

        //constructor
        public GlobalHotKeyEventArgs(System.Windows.Forms.Keys hotKey, System.Windows.Forms.Keys comboKey)
        {
            // These fields are the only storage; the properties return exactly what is assigned
            // here.
            this._hotKey = hotKey;
            this._comboKey = comboKey;
        }
       
    }

}
