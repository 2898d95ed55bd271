// Stand-in for the maker's shared library CommonService (not to be had): the message and payment
// record types that this library uses, with only the members it calls.
namespace CommonService.PubData
{
    /// <summary>
    /// 返回信息：代码与内容
    /// </summary>
    public class MsgInfo
    {
        public string Code { get; set; }
        public string Message { get; set; }

        public override string ToString()
        {
            return Code + " " + Message;
        }
    }

    /// <summary>
    /// 错误信息
    /// </summary>
    public class ErrorMsg
    {
        public static MsgInfo E2001(string msg)
        {
            return new MsgInfo { Code = "2001", Message = msg };
        }

        public static MsgInfo E2002(string msg)
        {
            return new MsgInfo { Code = "2002", Message = msg };
        }
    }

    /// <summary>
    /// 交易流水（请求部分）
    /// </summary>
    public class P_PosO2OPay
    {
        public string Orderno { get; set; }
        public string PayCode { get; set; }
        public string PosId { get; set; }
        public string ReceiptNo { get; set; }
        public string AppType { get; set; }
        public string BuyerCode { get; set; }
        public string Guid { get; set; }
    }

    /// <summary>
    /// 交易流水（结果部分）
    /// </summary>
    public class R_PosO2OPay
    {
        public int actTotalFee { get; set; }
        public int couponFee { get; set; }
        public int couponFee_Shop { get; set; }
        public string transactionId { get; set; }
        public string outTradeNo { get; set; }
    }
}
