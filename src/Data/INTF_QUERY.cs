/*
 * Defines the order query request and response. P_QUERY sends up to three order identifiers: the
 * platform's trade_no, the merchant's out_trade_no and the channel's channel_trade_no. They are
 * written under their JSON names alongside the inherited accessid and sign. R_QUERY returns the
 * order's identifiers, status, completion time and amounts, plus user identifiers for member-card
 * trades, all as strings.
 */
using Newtonsoft.Json;

namespace ZenriTia.Data
{
    /// <summary>
    /// 查询请求
    /// </summary>
    public class P_QUERY : BaseRequest
    {
        /// <summary>
        /// 联动订单号
        /// </summary>
        private string trade_no;
        /// <summary>
        /// 商户订单号
        /// </summary>
        private string out_trade_no;
        /// <summary>
        /// 渠道订单号
        /// </summary>
        private string channel_trade_no;

        /// <summary>
        /// Unset identifiers stay null in the object; whether they appear in the JSON depends on
        /// the serializer settings used to write it.
        /// </summary>
        [JsonProperty(PropertyName = "trade_no")]
        public string Trade_no { get => trade_no; set => trade_no = value; }
        [JsonProperty(PropertyName = "out_trade_no")]
        public string Out_trade_no { get => out_trade_no; set => out_trade_no = value; }
        [JsonProperty(PropertyName = "channel_trade_no")]
        public string Channel_trade_no { get => channel_trade_no; set => channel_trade_no = value; }
    }

    /// <summary>
    /// 查询响应
    /// </summary>
    public class R_QUERY : BaseResponse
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
        /// 微信/支付宝订单号(仅支付成功时返回)
        /// </summary>
        private string channel_trade_no;
        /// <summary>
        /// WECHAT：微信
        ///ALIPAY：支付宝
        /// </summary>
        private string trade_type;
        /// <summary>
        /// SUCCESS：成功
        /// PAYERROR：失败
        /// USERPAYING：需要再次查询支付状态
        /// REFUND：已退款
        /// NOTPAY：订单生成未支付
        /// CLOSED：已关闭
        /// REVOKED：已撤销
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
        /// 支付金额(单位：分)
        /// </summary>
        private string total_amount;
        /// <summary>
        /// 已退款金额(单位：分)
        /// </summary>
        private string refunded_amount;
        /// <summary>
        /// 剩余可退金额(单位：分)
        /// </summary>
        private string remanent_amount;
        /// <summary>
        /// (仅用于会员卡交易时需要返回)
        /// </summary>
        private string userid;
        /// <summary>
        /// (仅用于会员卡交易时需要返回)
        /// </summary>
        private string openid;

        /// <summary>
        /// As in R_MICROPAY, no JsonProperty names are given, so any Json.NET reading relies on
        /// case-insensitive matching of keys like trade_status.
        /// </summary>
        public string Out_trade_no { get => out_trade_no; set => out_trade_no = value; }
        public string Trade_no { get => trade_no; set => trade_no = value; }
        public string Channel_trade_no { get => channel_trade_no; set => channel_trade_no = value; }
        public string Trade_type { get => trade_type; set => trade_type = value; }
        /// <summary>
        /// This status set is wider than R_MICROPAY's: REFUND, CLOSED and REVOKED can also appear
        /// here, so checks written for payment responses must also handle them.
        /// </summary>
        public string Trade_status { get => trade_status; set => trade_status = value; }
        public string Accept_status { get => accept_status; set => accept_status = value; }
        public string Trade_end_time { get => trade_end_time; set => trade_end_time = value; }
        /// <summary>
        /// Amounts stay strings, so a field absent from the response reads as null rather than
        /// zero.
        /// </summary>
        public string Total_amount { get => total_amount; set => total_amount = value; }
        public string Refunded_amount { get => refunded_amount; set => refunded_amount = value; }
        public string Remanent_amount { get => remanent_amount; set => remanent_amount = value; }
        public string Userid { get => userid; set => userid = value; }
        public string Openid { get => openid; set => openid = value; }
    }
}
