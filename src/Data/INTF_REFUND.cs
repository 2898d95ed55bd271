/*
 * Defines the refund request and response. P_REFUND names the refund by the merchant's
 * out_refund_no and gives the amount in fen. It points at the original order through trade_no or
 * out_trade_no, and carries the notify_url for the asynchronous result. R_REFUND reports the
 * platform refund number, status, error details and the order's total, refunded and remaining
 * amounts. Unlike the other response types here, every R_REFUND property has an explicit JSON
 * name.
 */
using Newtonsoft.Json;

namespace ZenriTia.Data
{
    /// <summary>
    /// 退款请求    接口地址： /v1/transaction/refund/{merch_no}
    /// </summary>
    public class P_REFUND : BaseRequest
    {
        /// <summary>
        /// 商户退款单号
        /// </summary>
        private string out_refund_no;
        /// <summary>
        /// 退款金额(单位：分)
        /// </summary>
        private string refund_amount;
        /// <summary>
        /// 开银平台订单号(与out_trade_no至少二选一)
        /// </summary>
        private string trade_no;
        /// <summary>
        /// 商户订单号(与trade_no至少二选一)
        /// </summary>
        private string out_trade_no;
        /// <summary>
        /// 微信/支付宝订单号
        /// </summary>
        private string channel_trade_no;
        /// <summary>
        /// 通知地址(暂不支持同步返回，必须使用异步通知方式)
        /// </summary>
        private string notify_url;
        /// <summary>
        /// 终端号
        /// </summary>
        private string sn;
        /// <summary>
        /// 退款描述
        /// </summary>
        private string remark;

        /// <summary>
        /// P_REFUNDQUERY also takes an out_refund_no, so keeping this value lets a later refund
        /// query find the refund.
        /// </summary>
        [JsonProperty(PropertyName = "out_refund_no")]
        public string Out_refund_no { get => out_refund_no; set => out_refund_no = value; }
        /// <summary>
        /// The refund amount is in fen and sent as text, so refunding 5.00 yuan means "500".
        /// </summary>
        [JsonProperty(PropertyName = "refund_amount")]
        public string Refund_amount { get => refund_amount; set => refund_amount = value; }
        [JsonProperty(PropertyName = "trade_no")]
        public string Trade_no { get => trade_no; set => trade_no = value; }
        [JsonProperty(PropertyName = "out_trade_no")]
        public string Out_trade_no { get => out_trade_no; set => out_trade_no = value; }
        [JsonProperty(PropertyName = "channel_trade_no")]
        public string Channel_trade_no { get => channel_trade_no; set => channel_trade_no = value; }
        [JsonProperty(PropertyName = "notify_url")]
        public string Notify_url { get => notify_url; set => notify_url = value; }
        [JsonProperty(PropertyName = "sn")]
        public string Sn { get => sn; set => sn = value; }
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get => remark; set => remark = value; }
    }

    /// <summary>
    /// 退款响应
    /// </summary>
    public class R_REFUND : BaseResponse
    {
        /// <summary>
        /// 开银平台生成的退款单号
        /// </summary>
        private string refund_no;
        /// <summary>
        /// 微信/支付宝订单号
        /// </summary>
        private string channel_trade_no;
        /// <summary>
        /// WECHAT：微信
        /// ALIPAY：支付宝
        /// </summary>
        private string trade_type;
        /// <summary>
        /// SUCCESS：退款成功
        /// REFUNDPROCESSING：退款处理中
        /// </summary>
        private string refund_status;
        /// <summary>
        /// 退款错误码
        /// </summary>
        private string error_code;
        /// <summary>
        /// 退款错误信息
        /// </summary>
        private string error_msg;
        /// <summary>
        /// 订单总金额
        /// </summary>
        private string total_amount;
        /// <summary>
        /// 已退款金额
        /// </summary>
        private string refunded_amount;
        /// <summary>
        /// 剩余可退金额
        /// </summary>
        private string remanent_amount;

        /// <summary>
        /// Explicit JsonProperty names bind these response keys exactly, without relying on
        /// case-insensitive matching.
        /// </summary>
        [JsonProperty(PropertyName = "refund_no")]
        public string Refund_no { get => refund_no; set => refund_no = value; }
        [JsonProperty(PropertyName = "channel_trade_no")]
        public string Channel_trade_no { get => channel_trade_no; set => channel_trade_no = value; }
        [JsonProperty(PropertyName = "trade_type")]
        public string Trade_type { get => trade_type; set => trade_type = value; }
        [JsonProperty(PropertyName = "refund_status")]
        public string Refund_status { get => refund_status; set => refund_status = value; }
        /// <summary>
        /// R_REFUND declares its own error_code and error_msg behind these properties, which hide
        /// BaseResponse's Error_code and Error_msg. Code holding the object as BaseResponse reads
        /// the base fields, which JSON reading through R_REFUND leaves unset.
        /// </summary>
        [JsonProperty(PropertyName = "error_code")]
        public string Error_code { get => error_code; set => error_code = value; }
        [JsonProperty(PropertyName = "error_msg")]
        public string Error_msg { get => error_msg; set => error_msg = value; }
        /// <summary>
        /// These three amounts describe the order rather than this refund; R_REFUND has no field
        /// for the amount just refunded.
        /// </summary>
        [JsonProperty(PropertyName = "total_amount")]
        public string Total_amount { get => total_amount; set => total_amount = value; }
        [JsonProperty(PropertyName = "refunded_amount")]
        public string Refunded_amount { get => refunded_amount; set => refunded_amount = value; }
        [JsonProperty(PropertyName = "remanent_amount")]
        public string Remanent_amount { get => remanent_amount; set => remanent_amount = value; }
    }
}
