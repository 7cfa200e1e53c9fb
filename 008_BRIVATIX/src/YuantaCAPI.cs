/*
 * Wraps a native signing DLL. The static constructor sends the app name, message font and language
 * before first use, and Setup can change them later. Sign tries up to four certificate subject
 * patterns in turn, moving to the next only while the DLL returns 5010. On success it copies the
 * native result string into Signature and then frees the native buffer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace BRIVATIX
{
    public class YuantaCAPI
    {
        /// <summary>
        /// Title is sent again on every Sign call, so a later Setup with a non-empty title changes
        /// subsequent prompts.
        /// </summary>
        private static string Title = "元大安控模組";

        /// <summary>
        /// MANUAL and AUTO are alternatives, and Sign adds exactly one of them. All flag values use
        /// distinct bits, so adding them equals OR-ing them.
        /// </summary>
        const int FSCAPI_FLAG_SELCERT_MANUAL = 1;
        const int FSCAPI_FLAG_SELCERT_AUTO = 2;
        const int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x0010;
        const int FS_FLAG_SUBJECT_PARTIALMATCH = 0x00080000;
        const int FSCAPI_FLAG_SELCERT_USEIE = 0x0200;

        [DllImport("YuantaCAPIDLL.dll")]
        public static extern int FSCAPI_Sign([MarshalAs(UnmanagedType.LPStr)] string data, int dataLength, [MarshalAs(UnmanagedType.LPStr)] string subject, int flags, int keyUsage, out IntPtr result);

        [DllImport("YuantaCAPIDLL.dll")]
        public static extern void FSXCAPISetDisplayMessage([MarshalAs(UnmanagedType.LPStr)] string data, int dataLength);

        [DllImport("YuantaCAPIDLL.dll")]
        public static extern void FSXCAPISetDisplayMessageFont([MarshalAs(UnmanagedType.LPStr)] string font, int size);

        [DllImport("YuantaCAPIDLL.dll")]
        public static extern int FSXCAPI_SetLanguage([MarshalAs(UnmanagedType.LPStr)] string language, int flags);

        [DllImport("YuantaCAPIDLL.dll")]
        public static extern void FSXCAPISetAppName([MarshalAs(UnmanagedType.LPStr)] string title);

        [DllImport("YuantaCAPIDLL.dll")]
        public static extern void FSCAPIMemFree(IntPtr pMem);


        /// <summary>
        /// This runs before the first access to any static member, so the defaults apply even if
        /// Setup is never called.
        /// </summary>
        static YuantaCAPI()
        {
            Setup(Title, "新細明體", 12, "Big5");
        }

        /// <summary>
        /// A null or empty argument skips that setting and leaves the previous one in place; size
        /// is used only together with a non-empty font.
        /// </summary>
        public static void Setup(string title, string font, int size, string language)
        {
            if (title != null && title.Length > 0)
            {
                YuantaCAPI.Title = title;
                YuantaCAPI.FSXCAPISetAppName(YuantaCAPI.Title);
            }
            if (font != null && font.Length > 0)
            {
                YuantaCAPI.FSXCAPISetDisplayMessageFont(font, size);
            }
            if (language != null && language.Length > 0)
            {
                YuantaCAPI.FSXCAPI_SetLanguage(language, 0);
            }
        }

        public static int Sign(string UID, string SN, string PlainText, bool DisplayConfirm, bool HtmlFormat, ref string Signature)
        {
            int ret;
            IntPtr result;
            ret = -9999;
            // This is the byte length in the system ANSI code page, the same conversion LPStr
            // marshalling uses. On code page 950, two Chinese characters give 4.
            int l = Encoding.Default.GetBytes(PlainText).Length;

            // Example: DisplayConfirm true and HtmlFormat false give 0x80000 + 0x10 + 1 = 0x80011.
            int flags = FS_FLAG_SUBJECT_PARTIALMATCH + FSCAPI_FLAG_SELCERT_CHECKVALID;
            if (DisplayConfirm)
            {
                flags += FSCAPI_FLAG_SELCERT_MANUAL;
            }
            else
            {
                flags += FSCAPI_FLAG_SELCERT_AUTO;
            }
            if (HtmlFormat)
            {
                flags += FSCAPI_FLAG_SELCERT_USEIE;
            }

            try
            {
                YuantaCAPI.FSXCAPISetDisplayMessage(PlainText, l);
                YuantaCAPI.FSXCAPISetAppName(Title);
                // The first attempt matches the certificate by serial number.
                ret = YuantaCAPI.FSCAPI_Sign(PlainText, l, "SN=" + SN, flags, 0, out result);

                if (ret == 5010)
                {
                    YuantaCAPI.FSXCAPISetDisplayMessage(PlainText, l);
                    YuantaCAPI.FSXCAPISetAppName(Title);
                    // The fallback subjects are built from UID, joined by a newline. For UID
                    // "A123" this gives "CN=TWA123 Yuanta\nOU=YUANTA".
                    ret = FSCAPI_Sign(PlainText, l, "CN=TW" + UID + " Yuanta\nOU=YUANTA", flags, 0, out result);
                }
                if (ret == 5010)
                {
                    YuantaCAPI.FSXCAPISetDisplayMessage(PlainText, l);
                    YuantaCAPI.FSXCAPISetAppName(Title);
                    ret = FSCAPI_Sign(PlainText, l, "CN=" + UID + "\nOU=FUH-HWA", flags, 0, out result);
                }
                if (ret == 5010)
                {
                    YuantaCAPI.FSXCAPISetDisplayMessage(PlainText, l);
                    YuantaCAPI.FSXCAPISetAppName(Title);
                    ret = FSCAPI_Sign(PlainText, l, "CN=" + UID + "\nOU=Fuhwa", flags, 0, out result);
                }

                // Any non-zero code leaves Signature unchanged and result unread.
                if (ret == 0)
                {
                    try
                    {
                        // The text is copied into a managed string before the buffer is freed. Any
                        // failure here is swallowed, and 0 is still returned.
                        Signature = Marshal.PtrToStringAnsi(result);
                        FSCAPIMemFree(result);
                    }
                    catch { };
                }
                return ret;
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine(ex.ToString());
                // An exception returns -9999, a failure code, while Signature is left unchanged.
                return -9999;
            }
        }
    }
}
