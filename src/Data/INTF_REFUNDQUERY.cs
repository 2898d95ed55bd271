/*
 * Defines the refund query request and response. P_REFUNDQUERY identifies a refund by the
 * merchant's out_refund_no, the platform's refund_no or the channel order number. These are
 * written under their JSON names with the inherited accessid and sign. R_REFUNDQUERY returns the
 * refund's identifiers, status, error reason, amounts and completion time.
 */
using Newtonsoft.Json;

namespace ZenriTia.Data
{
    /// <summary>
    /// 退款查询请求    /v1/transaction/refund/{merch_no}
    /// </summary>
    public class P_REFUNDQUERY : BaseRequest
    {
        /// <summary>
        /// 商户退款单号
        /// </summary>
        private string out_refund_no;
        /// <summary>
        /// 开银平台生成的退款单号
        /// </summary>
        private string refund_no;
        /// <summary>
        /// 微信/支付宝订单号
        /// </summary>
        private string channel_trade_no;

        /// <summary>
        /// These carry the same kinds of numbers as P_REFUND's out_refund_no and R_REFUND's
        /// refund_no.
        /// </summary>
        [JsonProperty(PropertyName = "out_refund_no")]
        public string Out_refund_no { get => out_refund_no; set => out_refund_no = value; }
        [JsonProperty(PropertyName = "refund_no")]
        public string Refund_no { get => refund_no; set => refund_no = value; }
        [JsonProperty(PropertyName = "channel_trade_no")]
        public string Channel_trade_no { get => channel_trade_no; set => channel_trade_no = value; }
    }

    /// <summary>
    /// 退款查询响应
    /// </summary>
    public class R_REFUNDQUERY : BaseResponse
    {
        /// <summary>
        /// 开银平台生成的退款单号
        /// </summary>
        private string refund_no;
        /// <summary>
        /// 商户退款单号
        /// </summary>
        private string out_refund_no;
        /// <summary>
        /// 微信/支付宝订单号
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
        /// REFUNDFAIL：退款失败
        /// REFUNDCLOSE：退款关闭
        /// </summary>
        private string refund_status;
        /// <summary>
        /// 非 SUCCESS 状态时， error_code 为失败原因，
        /// ACCOUNTERROR：账号异常
        /// REFUND_CLOSED：退款已关闭
        /// BALANCENOTENOUGH：余额不足
        /// </summary>
        private string error_code;
        /// <summary>
        /// 退款错误码
        /// </summary>
        private string error_msg;
        /// <summary>
        /// 退款金额
        /// </summary>
        private string refund_amount;
        /// <summary>
        /// 订单总金额
        /// </summary>
        private string total_amount;
        /// <summary>
        /// 退款成功时间
        /// yyyyMMddHHmmss
        /// </summary>
        private string trade_end_time;
        /// <summary>
        /// 剩余可退金额
        /// </summary>
        private string remanent_amount;

        /// <summary>
        /// No JsonProperty names are given here, so any Json.NET reading depends on
        /// case-insensitive key matching, as with R_QUERY.
        /// </summary>
        public string Refund_no { get => refund_no; set => refund_no = value; }
        public string Out_refund_no { get => out_refund_no; set => out_refund_no = value; }
        public string Channel_trade_no { get => channel_trade_no; set => channel_trade_no = value; }
        public string Trade_type { get => trade_type; set => trade_type = value; }
        public string Refund_status { get => refund_status; set => refund_status = value; }
        /// <summary>
        /// Like R_REFUND, this class redeclares Error_code and Error_msg, hiding BaseResponse's.
        /// Read them through an R_REFUNDQUERY reference, not a BaseResponse one.
        /// </summary>
        public string Error_code { get => error_code; set => error_code = value; }
        public string Error_msg { get => error_msg; set => error_msg = value; }
        /// <summary>
        /// Amounts stay strings, so one the response omits reads as null rather than zero.
        /// </summary>
        public string Refund_amount { get => refund_amount; set => refund_amount = value; }
        public string Total_amount { get => total_amount; set => total_amount = value; }
        public string Trade_end_time { get => trade_end_time; set => trade_end_time = value; }
        public string Remanent_amount { get => remanent_amount; set => remanent_amount = value; }
    }
}
