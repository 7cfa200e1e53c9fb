using System.Windows.Forms;

namespace BRIVATIX.UserControls.CustomControls
{
    /// <summary>
    /// Text box in which a hot key is set by pressing it: the key combination becomes the text and
    /// the Tag.
    /// </summary>
    public class HotKeyTextBox : TextBox
    {
        public HotKeyTextBox()
        {
            ReadOnly = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            Text = e.KeyData.ToString();
            Tag = e.KeyData.ToString();
            e.SuppressKeyPress = true;
            base.OnKeyDown(e);
        }
    }
}
