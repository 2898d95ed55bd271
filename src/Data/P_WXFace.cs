using System.Xml.Serialization;

namespace ZenriTia.Data
{
    /// <summary>
    /// 申请授权码(微信刷脸)
    /// </summary>
    public class P_WXFace : BaseRequest
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string store_id;
        /// <summary>
        /// 门店名称（32）
        /// </summary>
        public string store_name;
        /// <summary>
        /// 终端设备号(门店号或收银设备ID)
        /// </summary>
        public string device_id;
        /// <summary>
        /// 商家数据包
        /// </summary>
        public string attach;
        /// <summary>
        /// 刷脸设备传入的原始信息参数 3s超时
        /// </summary>
        public string rawdata;
        /// <summary>
        /// 微信分配的公众账号ID
        /// </summary>
        public string appid;
        /// <summary>
        /// 	微信支付分配的商户号
        /// </summary>
        public string mch_id;
        /// <summary>
        /// 微信分配的子商户公众账号ID
        /// </summary>
        public string sub_appid;
        /// <summary>
        /// 微信支付分配的子商户号
        /// </summary>
        public string sub_mch_id;
        /// <summary>
        /// 真实 UTC 时间,10位时间戳(含用于生成sign的时间now参数,误差前后不能超过3秒)
        /// </summary>
        public int now;
        /// <summary>
        /// 版本号 (必须为：3.1)
        /// </summary>
        public string version;
        /// <summary>
        /// 签名类型，仅支持：MD5
        /// </summary>
        public string sign_type;
        /// <summary>
        /// 随机字符串（数字 + 大小写字符）
        /// </summary>
        public string nonce_str;
    }

    /// <summary>
    /// 刷脸响应
    /// </summary>
    [XmlRootAttribute(ElementName = "xml")]
    public class R_WXFace : BaseResponse
    {
        /// <summary>
        /// 授权码
        /// </summary>
        [XmlElement(ElementName = "authinfo")]
        public string authinfo;
        /// <summary>
        /// 微信分配的公众账号ID
        /// </summary>
        [XmlElement(ElementName = "appid")]
        public string appid;
        /// <summary>
        /// 	微信支付分配的商户号
        /// </summary>
        [XmlElement(ElementName = "mch_id")]
        public string mch_id;
        /// <summary>
        /// 微信分配的子商户公众账号ID
        /// </summary>
        [XmlElement(ElementName = "sub_appid")]
        public string sub_appid;
        /// <summary>
        /// 微信支付分配的子商户号
        /// </summary>
        [XmlElement(ElementName = "sub_mch_id")]
        public string sub_mch_id;
    }
}
