/*
 * Defines the payment request and response. P_MICROPAY keeps its values in private fields behind
 * properties. Json.NET writes the attributed properties under snake_case names together with the
 * inherited public accessid and sign, so the JSON carries merch_no, out_trade_no, total_amount,
 * auth_code and sn. R_MICROPAY adds the order numbers, channel, status and completion time to the
 * shared response fields.
 */
using Newtonsoft.Json;

namespace ZenriTia.Data
{
    /// <summary>
    /// 支付请求
    /// </summary>
    public class P_MICROPAY : BaseRequest
    {
        /// <summary>
        /// 特约商户ID
        /// </summary>
        private string merch_no;
        /// <summary>
        /// 支付渠道
        /// </summary>
        private string channel_no;
        /// <summary>
        /// 特约商户微信APPID
        /// </summary>
        private string channel_merch_no;
        /// <summary>
        /// 商户唯一订单号
        /// </summary>
        private string out_trade_no;
        /// <summary>
        /// 支付金额,单位为分
        /// </summary>
        private string total_amount;
        /// <summary>
        /// 支付付款码,微信钱包76开头,支付宝防骗码25、26开头
        /// </summary>
        private string auth_code;
        /// <summary>
        /// 终端号
        /// </summary>
        private string sn;

        [JsonProperty(PropertyName = "merch_no")]
        public string Merch_no { get => merch_no; set => merch_no = value; }
        /// <summary>
        /// Json.NET lets JsonIgnore win over JsonProperty, so the channel_no name is never used and
        /// Channel_no is left out of the request JSON.
        /// </summary>
        [JsonProperty(PropertyName = "channel_no")]
        [JsonIgnore]
        public string Channel_no { get => channel_no; set => channel_no = value; }
        /// <summary>
        /// Channel_merch_no is likewise never written to the request JSON.
        /// </summary>
        [JsonIgnore]
        public string Channel_merch_no { get => channel_merch_no; set => channel_merch_no = value; }
        [JsonProperty(PropertyName = "out_trade_no")]
        public string Out_trade_no { get => out_trade_no; set => out_trade_no = value; }
        /// <summary>
        /// The amount is in fen and sent as text, so 12.34 yuan is sent as "1234".
        /// </summary>
        [JsonProperty(PropertyName = "total_amount")]
        public string Total_amount { get => total_amount; set => total_amount = value; }
        [JsonProperty(PropertyName = "auth_code")]
        public string Auth_code { get => auth_code; set => auth_code = value; }
        [JsonProperty(PropertyName = "sn")]
        public string Sn { get => sn; set => sn = value; }
    }

    /// <summary>
    /// 支付响应
    /// </summary>
    public class R_MICROPAY : BaseResponse
    {
        /// <summary>
        /// 商户端平台生成的订单号
        /// </summary>
        private string out_trade_no;
        /// <summary>
        /// 开银平台生成的唯一订单号，通过联动优势平台交易下单异步通知或对账文件可以获取此参数
        /// </summary>
        private string trade_no;
        /// <summary>
        /// 微信/支付宝订单号(仅交易成功时返回)
        /// </summary>
        private string channel_trade_no;
        /// <summary>
        /// 支付渠道类型
        /// WECHAT：微信
        /// ALIPAY：支付宝
        /// </summary>
        private string trade_type;
        /// <summary>
        /// SUCCESS：成功
        /// PAYERROR：失败
        /// USERPAYING：需要再次查询支付状态
        /// NOTPAY：未支付，待发起查询重试
        /// </summary>
        private string trade_status;
        /// <summary>
        /// 订单状态描述
        /// </summary>
        private string accept_status;

        /// <summary>
        /// 支付完成时间 yyyyMMddHHmmss
        /// </summary>
        private string trade_end_time;

        /// <summary>
        /// These properties carry no JsonProperty names. When read with Json.NET, keys such as
        /// out_trade_no still bind, because its name matching ignores case.
        /// </summary>
        public string Out_trade_no { get => out_trade_no; set => out_trade_no = value; }
        public string Trade_no { get => trade_no; set => trade_no = value; }
        public string Channel_trade_no { get => channel_trade_no; set => channel_trade_no = value; }
        public string Trade_type { get => trade_type; set => trade_type = value; }
        public string Trade_status { get => trade_status; set => trade_status = value; }
        public string Accept_status { get => accept_status; set => accept_status = value; }
        /// <summary>
        /// Kept as the raw 14-digit yyyyMMddHHmmss string; parsing it to a DateTime needs that
        /// exact format.
        /// </summary>
        public string Trade_end_time { get => trade_end_time; set => trade_end_time = value; }
    }
}
