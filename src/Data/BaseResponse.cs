/*
 * Holds the fields all platform responses share: return_code and return_msg are read from XML
 * elements of those names, sign from an element named sign, and the error code and message through
 * the two properties.
 */
using System.Xml.Serialization;

namespace ZenriTia.Data
{
    public class BaseResponse
    {
        /// <summary>
        /// 请求返回状态码
        /// </summary>
        [XmlElement(ElementName = "return_code")]
        public string return_code;
        /// <summary>
        /// 返回信息，如非空，为错误原因
        /// </summary>
        [XmlElement(ElementName = "return_msg")]
        public string return_msg;
        /// <summary>
        /// 错误代码
        /// </summary>
        private string error_code;
        /// <summary>
        /// 错误代码描述
        /// </summary>
        private string error_msg;
        /// <summary>
        /// 签名串，平台返回
        /// </summary>
        public string sign;

        public string Error_code { get => error_code; set => error_code = value; }
        public string Error_msg { get => error_msg; set => error_msg = value; }
    }
}
