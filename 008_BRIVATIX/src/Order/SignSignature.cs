/*
 * Holds one user ID and certificate serial number and uses them to sign order text. GetCert asks
 * Global.wsRouting for the user's certificate and accepts only replies that start with "0:" or
 * "31:". A "31:" reply also warns that the certificate will expire soon. It returns the second
 * colon-separated field. DoSignSignature passes the stored ID and serial to the external Sign call
 * and returns either the signature or a text that starts with "簽章失敗:".
 */
using System;
using System.Web.Services;
using System.Web;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using BRIVATIX;


namespace BRIVATIX.Order
{
    public class SignSignature
    {
        private bool DisplayConfirm = false;
        private bool HtmlFormat = false;
        public string UID = "";
        private string SN = "";

        public SignSignature(string CertSN, string IdNo)
        {
            // A null or empty serial leaves SN as the empty string it started with.
            if (CertSN != null && CertSN.Length > 0)
            {
                this.SN = CertSN;
            }
            this.UID = IdNo;
        }

        public string GetCert()
        {
            string strReply = Global.wsRouting.GetCert(UID);
            // Any other reply prefix is logged and gives null, which callers must handle.
            if (!strReply.StartsWith("0:") && !strReply.StartsWith("31:"))
            {
                Logger.TraceLog("憑證異常", strReply);
                return null;
            }
            string[] info = strReply.Split(':');
            if (strReply.StartsWith("31:"))
            {//有效天數
                if (!Global.is模擬撮合)
                {
                    // info[3] is read as yyyyMMdd and shown as yyyy/MM/dd. The box is skipped when
                    // Global.is模擬撮合 is set.
                    string ExpireDate = info[3].Substring(0, 4) + "/" + info[3].Substring(4, 2) + "/" + info[3].Substring(6);
                    string display = UID + " 憑證將於\n" + ExpireDate + " 到期";
                    Logger.TraceLog("憑證將到期", display);
                    MessageBox.Show(display, "憑證將到期", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                Logger.TraceLog("憑證資訊", strReply);
            }
            // For a reply "0:X:..." this returns "X".
            return info[1];
        }

        public string DoSignSignature(string iptData)
        {
            string output = "";
            try
            {
                int iRet = YuantaCAPI.Sign(this.UID, this.SN, iptData, this.DisplayConfirm, this.HtmlFormat, ref output);
                // Any non-zero code counts as a failure, and the code is appended to the failure
                // prefix that callers test for.
                if (iRet != 0)
                {
                    Logger.TraceLog(UID + "," + SN + "," + iptData + "," + output);
                    return "簽章失敗:" + iRet.ToString();
                }
            }
            catch (Exception z)
            {
                // An exception also becomes a prefixed string, so callers see failures only
                // through that prefix.
                return "簽章失敗:" + z.ToString();
            }
            return output;
        }
    }
}
