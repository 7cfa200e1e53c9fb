using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// A key combination that acts in every window of the program (Global.GlobalAllHotKey): the key
    /// and its modifier keys, as GlobalHotKeyEventArgs reports them.
    /// </summary>
    public class GlobalHotKey
    {
        public Keys HotKey;
        public Keys ComboKey;

        public GlobalHotKey(Keys hotKey, Keys comboKey)
        {
            HotKey = hotKey;
            ComboKey = comboKey;
        }
    }
}
