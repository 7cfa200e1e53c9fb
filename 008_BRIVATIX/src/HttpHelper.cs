/*
 * Sends form-encoded POST and query-string GET requests to Url, optionally through a configured
 * proxy, and returns each response body as text decoded with Encode. Cookies carry across calls:
 * each request gets a fresh CookieContainer seeded from CookieCollection, and any cookies a
 * response brings replace CookieCollection for the next request. Url and the proxy settings have
 * to be set before Post or Get is called, because both read them through GetProxy and Url on every
 * request.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Windows.Forms;


namespace BRIVATIX
{
    public class HttpHelper
    {
        private bool _enableProxy;
        private bool _enableCookie;
        private string _proxyPort = "";
        private string _proxyServer = "";
        private string _proxyLoginName = "";
        private string _proxyLoginPassword = "";
        private string _proxyDomain = "";
        private string _url = "";
        private CookieCollection _cookieCollection;
        public System.Text.Encoding Encode = System.Text.Encoding.Default;

        public bool EnableProxy
        {
            get
            {
                return this._enableProxy;
            }
            set
            {
                this._enableProxy = value;

            }
        }

        public bool EnableCookie
        {
            get
            {
                return this._enableCookie;
            }
            set
            {
                this._enableCookie = value;
            }
        }


        public string ProxyPort
        {
            get
            {
                return _proxyPort;
            }
            set
            {
                _proxyPort = value;
            }
        }

        public string ProxyServer
        {
            get
            {
                return _proxyServer;
            }
            set
            {
                _proxyServer = value;
            }
        }

        public string ProxyLoginName
        {
            get
            {
                return _proxyLoginName;
            }
            set
            {
                _proxyLoginName = value;
            }
        }

        public string ProxyLoginPassword
        {
            get
            {
                return _proxyLoginPassword;

            }
            set
            {
                _proxyLoginPassword = value;
            }
        }

        public string ProxyDomain
        {
            get
            {
                return _proxyDomain;
            }
            set
            {
                _proxyDomain = value;
            }
        }

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        public CookieCollection CookieCollection
        {
            get
            {
                return _cookieCollection;
            }
            set
            {
                _cookieCollection = value;
            }
        }

        /// <summary>
        /// Returns null when EnableProxy is false, so the request is sent directly with no proxy.
        /// </summary>
        public WebProxy GetProxy()
        {
            if (EnableProxy)
            {
                // ProxyPort is parsed here, so its default empty string or any non-numeric text
                // throws a FormatException before a request is made.
                WebProxy proxyObject = new WebProxy(this.ProxyServer, int.Parse(this.ProxyPort));
                // Addresses on the local network skip the proxy even when it is enabled.
                proxyObject.BypassProxyOnLocal = true;
                // The proxy login name, password and domain are sent as the proxy credentials.
                NetworkCredential networkCre = new NetworkCredential(this.ProxyLoginName, this.ProxyLoginPassword, this.ProxyDomain);
                proxyObject.Credentials = networkCre;
                return proxyObject;
            }
            else
            {
                return null;
            }


        }

        public string Post(String data)
        {
            try
            {
                // The body is always encoded as UTF-8; Encode is used only to decode the response.
                // ContentLength is the byte count, not the character count: "a=é" is 3 characters
                // but 4 bytes.
                byte[] bs = Encoding.UTF8.GetBytes(data);
                HttpWebRequest httpwebrequest = (HttpWebRequest)HttpWebRequest.Create(Url);

                httpwebrequest.Proxy = this.GetProxy();
                httpwebrequest.Method = "POST";
                httpwebrequest.ContentType = "application/x-www-form-urlencoded";
                httpwebrequest.ContentLength = bs.Length;

                if (CookieCollection == null)
                {
                    CookieContainer cookie = new CookieContainer();
                    httpwebrequest.CookieContainer = cookie;
                }
                else
                {
                    httpwebrequest.CookieContainer = new CookieContainer();
                    // Stored cookies are added under Url's Uri so the container sends them with
                    // this request.
                    httpwebrequest.CookieContainer.Add(new Uri(this.Url), CookieCollection);
                }

                // SecurityProtocol is process-wide and is set before the request stream opens the
                // connection, so it also applies to every other request in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                
                // The whole body is written and the stream is closed before GetResponse is called.
                Stream stream = httpwebrequest.GetRequestStream();
                stream.Write(bs, 0, bs.Length);
                stream.Close();

                HttpWebResponse response = (HttpWebResponse)httpwebrequest.GetResponse();
                // A response without cookies leaves the previous CookieCollection in place, so a
                // session survives replies that set no cookies.
                if (response.Cookies.Count > 0)
                {
                    this.CookieCollection = response.Cookies;
                }
                // The response and its reader are disposed once the body is read.
                using (response)
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encode))
                {
                    return reader.ReadToEnd();
                }

            }
            catch
            {
                throw;
            }
        }

        public string Get(String data)
        {
            // The caller passes an already-encoded query such as "k=v&k2=v2". An empty string adds
            // nothing, while null still passes this test and appends a bare "?".
            if (data != "")
            {
                data = "?" + data;
            }
            
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            HttpWebRequest httpwebrequest = (HttpWebRequest)HttpWebRequest.Create(Url + data);
            httpwebrequest.Proxy = this.GetProxy();
            // Both the response wait and stream reads time out after 15 seconds; Post keeps the
            // default timeouts.
            httpwebrequest.Timeout = 15000;
            httpwebrequest.ReadWriteTimeout = 15000;
            if (CookieCollection == null)
            {
                CookieContainer cookie = new CookieContainer();
                httpwebrequest.CookieContainer = cookie;
            }
            else
            {
                httpwebrequest.CookieContainer = new CookieContainer();
                // Cookies are keyed to Url alone, without the query string appended above.
                httpwebrequest.CookieContainer.Add(new Uri(this.Url), CookieCollection);
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            
            HttpWebResponse response = (HttpWebResponse)httpwebrequest.GetResponse();
            if (response.Cookies.Count > 0)
            {
                this.CookieCollection = response.Cookies;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encode))
            {
                return reader.ReadToEnd();
            }
        }

        public bool Login(String uid, String pwd)
        {
            return false;
        }
    }
}
