/*
 * Holds the result PosProc hands back to the caller, and the values PosDBProc.SavePaymentDetail
 * reads when recording a payment. The FACE path fills only ReturnCode, ReturnMsg, Status and
 * Authinfo. SavePaymentDetail uses the fee fields, TransactionId and OutTradeNo.
 */
namespace ZenriTia.InnerData
{
    public class R_Innner_Resp
    {
        private string returnCode;
        private string returnMsg;
        private string status;
        private string outTradeNo;
        private string transactionId;
        private string orderTime;
        private string payTime;
        private string merchantId;
        private string merchantName;
        private string actTotalFee;
        private string couponFee;
        private string couponFee_Shop;
        private string channelTradeNo;
        private string channelType;
        private string authinfo;
        
        public string ReturnCode { get => returnCode; set => returnCode = value; }
        public string ReturnMsg { get => returnMsg; set => returnMsg = value; }
        /// <summary>
        /// MakeResponse sets Status to "1" when return_code is "SUCCESS" and to "0" otherwise.
        /// </summary>
        public string Status { get => status; set => status = value; }
        public string OutTradeNo { get => outTradeNo; set => outTradeNo = value; }
        public string TransactionId { get => transactionId; set => transactionId = value; }
        public string OrderTime { get => orderTime; set => orderTime = value; }
        public string PayTime { get => payTime; set => payTime = value; }
        public string MerchantId { get => merchantId; set => merchantId = value; }
        public string MerchantName { get => merchantName; set => merchantName = value; }
        /// <summary>
        /// SavePaymentDetail parses the three fee strings with int.Parse, so they must hold whole
        /// numbers; null or decimal text such as "12.5" throws there.
        /// </summary>
        public string ActTotalFee { get => actTotalFee; set => actTotalFee = value; }
        public string CouponFee { get => couponFee; set => couponFee = value; }
        public string CouponFee_Shop { get => couponFee_Shop; set => couponFee_Shop = value; }
        public string ChannelTradeNo { get => channelTradeNo; set => channelTradeNo = value; }
        public string ChannelType { get => channelType; set => channelType = value; }
        public string Authinfo { get => authinfo; set => authinfo = value; }
    }
}
