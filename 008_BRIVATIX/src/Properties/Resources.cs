using System.Drawing;

namespace BRIVATIX.Properties
{
    /// <summary>
    /// The program's images that the screens put on their buttons (settings, copy, symbol set-up,
    /// lock). The image files are not in the repository: each one is a blank placeholder of the
    /// button-icon size.
    /// </summary>
    internal class Resources
    {
        static Bitmap Blank()
        {
            Bitmap bmp = new Bitmap(24, 24);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Transparent);
            }
            return bmp;
        }

        internal static Bitmap ic_menu_copy_holo_light
        {
            get { return Blank(); }
        }

        internal static Bitmap ic_menu_moreoverflow_normal_holo_light
        {
            get { return Blank(); }
        }

        internal static Bitmap picSetSymbol
        {
            get { return Blank(); }
        }

        internal static Bitmap pointer_hand_large
        {
            get { return Blank(); }
        }

        internal static Bitmap pointer_hand_large__3_
        {
            get { return Blank(); }
        }
    }
}
