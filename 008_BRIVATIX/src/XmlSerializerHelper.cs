using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace BRIVATIX
{
    public class XmlSerializerHelper
    {
        /// <summary>
        /// 反序列化XMl
        /// </summary>        
        /// <param name="xmlString">XMl 資料內容</param>
        /// <typeparam name="T">指定序列化的物件類型</typeparam>
        /// <returns>反序列化完成後的物件.</returns>        
        public static T Load<T>(string xmlString)
        {

            // Encoded as UTF-8, which is what the reader assumes when no other encoding is declared.
            using (MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
            {
                var serializer = new XmlSerializer(typeof(T));

                XmlReaderSettings settings = new XmlReaderSettings();
                // Prohibiting DTDs and dropping the resolver stops the reader from expanding
                // entities or fetching external resources while it parses.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(memStream, settings))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// 序列化成XMl字串
        /// </summary>
        /// <typeparam name="T">指定序列化的物件類型</typeparam>
        /// <returns>XMl格式字串</returns>        
        public static String Save<T>(T input)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(T));

                serializer.Serialize(memStream, input);

                // Decoded as UTF-8, the encoding the serializer writes and Load uses to encode, so a
                // Save then Load round-trips.
                return Encoding.UTF8.GetString(memStream.ToArray());
            }

        }
    }
}
