/*
 * Holds the user's display colors and stores them as XML on a server. Each color lives in a public
 * Color field that XmlSerializer ignores, paired with a string property that exposes it as HTML
 * color text under an element named after the field, so the XML carries only those strings. One
 * shared object sits behind Instance. LoadSetting replaces it with the server copy obtained
 * through GetServerSetting and GetSetting, UpdateSetting sends it back serialized by Save, and
 * DefalutSetting asks the server to reset and installs fresh defaults. All three server calls go
 * through Global.wsRouting with the same four parameter names and differ in the action code G, S
 * or D.
 */
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace BRIVATIX
{
    public class ColorSetting
    {
        /// <summary>
        /// The field initializers are the defaults, and the constructor adds nothing. A new object,
        /// including one XmlSerializer builds before applying the stored elements, starts from
        /// these values, and any element absent from the XML keeps its default.
        /// </summary>
        [XmlIgnore]
        public Color MiniPrice = Color.Red;

        [XmlIgnore]
        public Color MiniPriceBg = Color.Yellow;

        [XmlIgnore]
        public Color MiniMid = Color.Black;

        [XmlIgnore]
        public Color MiniTouch = Color.LightGray;

        [XmlIgnore]
        public Color OrderHighlight = Color.Blue;

        [XmlIgnore]
        public Color MiniMidBg = Color.FromArgb(255, 255, 230);

        [XmlIgnore]
        public Color ColorBF = Color.FromArgb(255, 192, 192);

        [XmlIgnore]
        public Color ColorSF = Color.PaleGreen;

        [XmlIgnore]
        public Color ColorB = Color.Red;

        [XmlIgnore]
        public Color ColorS = Color.Green;

        /// <summary>
        /// ColorBC and ColorBC2 start with the same color, as do ColorSC and ColorSC2, but each is
        /// stored under its own element and can be changed separately.
        /// </summary>
        [XmlIgnore]
        public Color ColorBC = Color.FromArgb(255, 240, 240);

        [XmlIgnore]
        public Color ColorBC2 = Color.FromArgb(255, 240, 240);

        [XmlIgnore]
        public Color ColorSC = Color.FromArgb(240, 240, 255);

        [XmlIgnore]
        public Color ColorSC2 = Color.FromArgb(240, 240, 255);

        [XmlIgnore]
        public Color ColorQuote = Color.FromArgb(210,255,210);

        [XmlIgnore]
        public Color ColorQuoteC = Color.FromArgb(242, 255, 242);

        [XmlIgnore]
        public Color ColorRising = Color.Red;

        [XmlIgnore]
        public Color ColorDecline = Color.Green;

        [XmlIgnore]
        public Color ColorTextBackground = Color.White;

        [XmlIgnore]
        public Color ColorTopPrc = Color.Red;

        [XmlIgnore]
        public Color ColorRefPrc = Color.Blue;

        [XmlIgnore]
        public Color ColorBtmPrc = Color.Green;

        [XmlIgnore]
        public Color ColorflPrc = Color.Black;

        [XmlIgnore]
        public Color ColorflPrcTWT = Color.FromArgb(225, 130, 255);

        [XmlIgnore]
        public Color ColorAxes = Color.Black;

        [XmlIgnore]
        public Color ColorBackground = Color.White;

        [XmlIgnore]
        public Color ColorVolume = Color.DarkOrange;

        [XmlIgnore]
        public Color ColorVolumeAxes = Color.DarkOrange;

        [XmlIgnore]
        public Color CallColorText = Color.FromArgb(128, 64, 32);

        [XmlIgnore]
        public Color PutColorText = Color.Blue;

        [XmlIgnore]
        public Color HighestPriceColorText = Color.Black;

        [XmlIgnore]
        public Color HighestPriceColorBG = Color.Pink;

        [XmlIgnore]
        public Color LowestPriceColorText = Color.Black;

        [XmlIgnore]
        public Color LowestPriceColorBG = Color.LightGreen;
        
        [XmlIgnore]
        public Color AvgBuyColorBG = Color.FromArgb(230, 255, 230);

        [XmlIgnore]
        public Color AvgSellColorBG = Color.FromArgb(255, 230, 230);

        [XmlIgnore]
        public Color MarkBG = Color.FromArgb(255, 255, 230);

        /// <summary>
        /// Backing store for Instance. It is static, so XmlSerializer never writes it, and
        /// LoadSetting, UpdateSetting and DefalutSetting all act on it rather than on the object
        /// they are called on.
        /// </summary>
        [XmlIgnore]
        private static ColorSetting _instance;

        /// <summary>
        /// ToHtml writes a named color by name and any other color as #RRGGBB, dropping alpha, and
        /// FromHtml reads either form back. MiniPrice, Color.Red, is stored as Red.
        /// </summary>
        [XmlElement("MiniPrice")]
        public string MiniPriceHtml
        {
            get { return ColorTranslator.ToHtml(MiniPrice); }
            set { MiniPrice = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("MiniPriceBg")]
        public string MiniPriceBgHtml
        {

            get { return ColorTranslator.ToHtml(MiniPriceBg); }
            set { MiniPriceBg = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("MiniMid")]
        public string MiniMidHtml
        {

            get { return ColorTranslator.ToHtml(MiniMid); }
            set { MiniMid = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("MiniTouch")]
        public string MiniTouchHtml
        {

            get { return ColorTranslator.ToHtml(MiniTouch); }
            set { MiniTouch = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("OrderHighlight")]
        public string OrderHighlightHtml
        {

            get { return ColorTranslator.ToHtml(OrderHighlight); }
            set { OrderHighlight = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// MiniMidBg is built with FromArgb(255, 255, 230) rather than taken from a named color, so
        /// it is written as #FFFFE6.
        /// </summary>
        [XmlElement("MiniMidBg")]
        public string MiniMidBgHtml
        {

            get { return ColorTranslator.ToHtml(MiniMidBg); }
            set { MiniMidBg = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// ColorBF, FromArgb(255, 192, 192), is stored as #FFC0C0.
        /// </summary>
        [XmlElement("ColorBF")]
        public string ColorBFHtml
        {

            get { return ColorTranslator.ToHtml(ColorBF); }
            // A string FromHtml cannot parse throws here, and that makes the whole deserialization
            // in Load fail rather than skipping just this one color.
            set { ColorBF = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorSF")]
        public string ColorSFHtml
        {

            get { return ColorTranslator.ToHtml(ColorSF); }
            set { ColorSF = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorB")]
        public string ColorBHtml
        {
            get { return ColorTranslator.ToHtml(ColorB); }
            set { ColorB = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorS")]
        public string ColorSHtml
        {

            get { return ColorTranslator.ToHtml(ColorS); }
            set { ColorS = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorBC")]
        public string ColorBCHtml
        {

            get { return ColorTranslator.ToHtml(ColorBC); }
            set { ColorBC = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorBC2")]
        public string ColorBC2Html
        {

            get { return ColorTranslator.ToHtml(ColorBC2); }
            set { ColorBC2 = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorSC")]
        public string ColorSCHtml
        {

            get { return ColorTranslator.ToHtml(ColorSC); }
            set { ColorSC = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorSC2")]
        public string ColorSC2Html
        {

            get { return ColorTranslator.ToHtml(ColorSC2); }
            set { ColorSC2 = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// ColorQuote, FromArgb(210, 255, 210), round-trips as #D2FFD2.
        /// </summary>
        [XmlElement("ColorQuote")]
        public string ColorQuoteHtml
        {

            get { return ColorTranslator.ToHtml(ColorQuote); }
            set { ColorQuote = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorQuoteC")]
        public string ColorQuoteCHtml
        {

            get { return ColorTranslator.ToHtml(ColorQuoteC); }
            set { ColorQuoteC = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorRising")]
        public string ColorRisingHtml
        {

            get { return ColorTranslator.ToHtml(ColorRising); }
            set { ColorRising = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorDecline")]
        public string ColorDeclineHtml
        {
            get { return ColorTranslator.ToHtml(ColorDecline); }
            set { ColorDecline = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorTextBackground")]
        public string ColorTextBackgroundHtml
        {
            get { return ColorTranslator.ToHtml(ColorTextBackground); }
            set { ColorTextBackground = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Derived, not stored: XmlIgnore and the missing setter keep it out of the XML. A
        /// background that is not pure white in RGB comes back with the same RGB at alpha 200, so
        /// (240, 240, 240) gives ARGB (200, 240, 240, 240). Pure white, the default, maps to the
        /// opaque color (255, 255, 204).
        /// </summary>
        [XmlIgnore]
        public Color ColorTextBackground2
        {
            get { return ((ColorTextBackground.R != 255 || ColorTextBackground.G != 255 || ColorTextBackground.B != 255) ? Color.FromArgb(200, ColorTextBackground.R, ColorTextBackground.G, ColorTextBackground.B) : Color.FromArgb(255, 255, 204)); }
        }
        
        [XmlElement("ColorTopPrc")]
        public string ColorTopPrcHtml
        {
            get { return ColorTranslator.ToHtml(ColorTopPrc); }
            set { ColorTopPrc = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorRefPrc")]
        public string ColorRefPrcHtml
        {

            get { return ColorTranslator.ToHtml(ColorRefPrc); }
            set { ColorRefPrc = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorBtmPrc")]
        public string ColorBtmPrcHtml
        {

            get { return ColorTranslator.ToHtml(ColorBtmPrc); }
            set { ColorBtmPrc = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorflPrc")]
        public string ColorflPrcHtml
        {
            get { return ColorTranslator.ToHtml(ColorflPrc); }
            set { ColorflPrc = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// ColorflPrcTWT, FromArgb(225, 130, 255), is stored as #E182FF.
        /// </summary>
        [XmlElement("ColorflPrcTWT")]
        public string ColorflPrcTWTHtml
        {
            get { return ColorTranslator.ToHtml(ColorflPrcTWT); }
            set { ColorflPrcTWT = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorAxes")]
        public string ColorAxesHtml
        {

            get { return ColorTranslator.ToHtml(ColorAxes); }
            set { ColorAxes = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorBackground")]
        public string ColorBackgroundHtml
        {

            get { return ColorTranslator.ToHtml(ColorBackground); }
            set { ColorBackground = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorVolume")]
        public string ColorVolumeHtml
        {

            get { return ColorTranslator.ToHtml(ColorVolume); }
            set { ColorVolume = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("ColorVolumeAxes")]
        public string ColorVolumeAxesHtml
        {

            get { return ColorTranslator.ToHtml(ColorVolumeAxes); }
            set { ColorVolumeAxes = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// CallColorText, FromArgb(128, 64, 32), is stored as #804020, while PutColorText, a named
        /// color, is stored as Blue.
        /// </summary>
        [XmlElement("CallColorText")]
        public string CallColorTextHtml
        {

            get { return ColorTranslator.ToHtml(CallColorText); }
            set { CallColorText = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("PutColorText")]
        public string PutColorTextHtml
        {

            get { return ColorTranslator.ToHtml(PutColorText); }
            set { PutColorText = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("HighestPriceColorText")]
        public string HighestPriceColorTextHtml
        {
            get { return ColorTranslator.ToHtml(HighestPriceColorText); }
            set { HighestPriceColorText = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("HighestPriceColorBG")]
        public string HighestPriceColorBGHtml
        {
            get { return ColorTranslator.ToHtml(HighestPriceColorBG); }
            set { HighestPriceColorBG = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("LowestPriceColorText")]
        public string LowestPriceColorTextHtml
        {
            get { return ColorTranslator.ToHtml(LowestPriceColorText); }
            set { LowestPriceColorText = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("LowestPriceColorBG")]
        public string LowestPriceColorBGHtml
        {
            get { return ColorTranslator.ToHtml(LowestPriceColorBG); }
            set { LowestPriceColorBG = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("AvgBuyColorBG")]
        public string AvgBuyColorBGHtml
        {
            get { return ColorTranslator.ToHtml(AvgBuyColorBG); }
            set { AvgBuyColorBG = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("AvgSellColorBG")]
        public string AvgSellColorBGHtml
        {

            get { return ColorTranslator.ToHtml(AvgSellColorBG); }
            set { AvgSellColorBG = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Last of the color pairs. A new color needs both a Color field and a string property like
        /// these, or it is neither saved nor loaded.
        /// </summary>
        [XmlElement("MarkBG")]
        public string MarkBGHtml
        {

            get { return ColorTranslator.ToHtml(MarkBG); }
            set { MarkBG = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Created on first read with double-checked locking on the type object; the setter
        /// replaces the shared object without taking the lock. LoadSetting and DefalutSetting
        /// change what later reads return, so code holding an earlier reference keeps the old
        /// colors.
        /// </summary>
        public static ColorSetting Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (typeof(ColorSetting))
                    {
                        if (_instance == null)
                        {
                            _instance = new ColorSetting();
                        }
                    }
                }
                return _instance;
            }
            set { _instance = value; }
        }

        /// <summary>客戶代號</summary>
        [XmlIgnore]
        public string userId = Global.Trader.Key; //客戶代號

        /// <summary>
        /// Runs the field initializers, which include reading Global.Trader.Key into userId.
        /// XmlSerializer needs this public parameterless constructor and calls it on every Load.
        /// </summary>
        public ColorSetting()
        {
        }

        public void LoadSetting()
        {
            // Replaces the shared object, not this one. Nothing is caught here, so an exception
            // from Load reaches the caller and the previous instance stays in place.
            _instance = GetServerSetting();
        }

        /// <summary>
        /// 取得主機資料庫設定值
        /// </summary>
        /// <returns></returns>
        public ColorSetting GetServerSetting()
        {
            string xml = GetSetting();
            // Empty text covers a failed call, missing rows and a null cell alike, and each of
            // them falls back to defaults.
            if (xml == "")
            {
                return new ColorSetting();
            }
            else
            {
                return Load(xml);
            }
        }

        /// <summary>
        /// 呼叫主機服務取得使用者色碼設定
        /// </summary>
        /// <returns>Xml 字串</returns>
        public string GetSetting()
        {
            try
            {
                // Sent with action code G and an empty XML slot; the trader key identifies the
                // user. The setting text comes from the first column of the first row of the first
                // table.
                DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey", "ColorSettingXml" }
                    , new string[] { "ColorSetting", "G", Global.Trader.Key, "" });
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                // Any exception from the service call is swallowed, so an unreachable server
                // yields defaults rather than an error.
                return "";
            }
        }

        /// <summary>
        /// 儲存色碼至資料庫中
        /// </summary>
        public void UpdateSetting()
        {
            // Sends the shared instance with action code S, whatever object this method is called
            // on. Failures are not caught.
            Global.wsRouting.InvokeServiceNonReturn(new string[] { "ServiceName", "ActionCode", "TraderKey", "ColorSettingXml" }
                , new string[] { "ColorSetting", "S", Global.Trader.Key, Save(_instance) });
        }

        /// <summary>
        /// 回復預設值
        /// </summary>
        public void DefalutSetting()
        {
            // Sent with action code D and empty XML. The local reset to defaults happens only if
            // this call returns without throwing.
            Global.wsRouting.InvokeServiceNonReturn(new string[] { "ServiceName", "ActionCode", "TraderKey", "ColorSettingXml" }
                , new string[] { "ColorSetting", "D", Global.Trader.Key, "" });
            Instance = new ColorSetting();
        }

        /// <summary>
        /// 以指定的xml文件讀取色碼設定
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        private ColorSetting Load(string xmlString)
        {
            // Encoding.Default turns the text into bytes, matching the encoding Save uses to turn
            // bytes back into text.
            MemoryStream memoryStream = new MemoryStream(Encoding.Default.GetBytes(xmlString));
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ColorSetting));
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are rejected and no external resources are resolved while the server text is
            // read.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(memoryStream, readerSettings))
            {
                // Elements the class does not know are skipped, and each known element is applied
                // through its string property's setter.
                return (ColorSetting)xmlSerializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// 將目前設定之參數儲存至指定xml
        /// </summary>
        /// <param name="input"></param>
        private string Save(ColorSetting input)
        {
            MemoryStream memoryStream = new MemoryStream();
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ColorSetting));
            // Only public instance members without XmlIgnore are written, so the output holds one
            // element per string color property and nothing else.
            xmlSerializer.Serialize(memoryStream, input);
            // The bytes are decoded with Encoding.Default to form the string that UpdateSetting
            // sends.
            return Encoding.Default.GetString(memoryStream.ToArray());
        }
    }
}
