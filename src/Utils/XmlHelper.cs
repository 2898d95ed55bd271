/*
 * Turns an XML string into an object of the requested class using XmlSerializer.
 */
using System;

namespace ZenriTia.Utils
{
    public class XmlHelper
    {
        /// <summary>
        /// XML反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strXML"></param>
        /// <returns></returns>
        public static T DESerializer<T>(string strXML) where T : class
        {
            // Any failure returns null, so callers can't tell the causes apart. Failures include
            // malformed XML, a root element that doesn't match the type, and a null input.
            try
            {
                using (System.IO.StringReader sr = new System.IO.StringReader(strXML))
                {
                    System.Xml.Serialization.XmlSerializer xmldes = new System.Xml.Serialization.XmlSerializer(typeof(T));
                    return xmldes.Deserialize(sr) as T;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
