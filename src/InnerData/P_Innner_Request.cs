/*
 * Holds the caller's request in the form PosProc works with. General fills it by serializing the
 * incoming object to JSON and reading that JSON back as this type.
 */
namespace ZenriTia.InnerData
{
    public class P_Innner_Request
    {
        private string interfaceId;
        private string tradeType;
        private string sktno;
        private string jlbh;
        private string operator1;
        private string outTradeNo;
        private string totalFee;
        private string buyerCode;
        private string attach;
        private string storeId;
        private string refundNo;
        private string skfs;

        /// <summary>
        /// Values travel only through these public properties, so incoming JSON keys must match the
        /// property names, such as TradeType or Sktno, ignoring case.
        /// </summary>
        public string InterfaceId { get => interfaceId; set => interfaceId = value; }
        public string TradeType { get => tradeType; set => tradeType = value; }
        public string Sktno { get => sktno; set => sktno = value; }
        public string Jlbh { get => jlbh; set => jlbh = value; }
        public string Operator1 { get => operator1; set => operator1 = value; }
        public string OutTradeNo { get => outTradeNo; set => outTradeNo = value; }
        public string TotalFee { get => totalFee; set => totalFee = value; }
        public string BuyerCode { get => buyerCode; set => buyerCode = value; }
        /// <summary>
        /// For FACE trades, Attach carries the face device's raw data into P_WXFace.rawdata.
        /// </summary>
        public string Attach { get => attach; set => attach = value; }
        public string StoreId { get => storeId; set => storeId = value; }
        public string RefundNo { get => refundNo; set => refundNo = value; }
        public string Skfs { get => skfs; set => skfs = value; }
    }
}
