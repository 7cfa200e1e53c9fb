/*
 * Extends WebBrowser by setting Silent on the native browser interface as soon as it attaches,
 * which suppresses its dialog boxes, and drops that reference on detach.
 */
using System.Windows.Forms;
using SHDocVw;
namespace BRIVATIX
{
    public class EWebBrowser : WebBrowser
    {
        private IWebBrowser2 Iwb2;
        protected override void AttachInterfaces(object nativeActiveXObject)
        {
            Iwb2 = (IWebBrowser2)nativeActiveXObject;
            Iwb2.Silent = true;
            base.AttachInterfaces(nativeActiveXObject);
        }
        protected override void DetachInterfaces()
        {
            Iwb2 = null;
            base.DetachInterfaces();
        }
    }
}
