// Stand-in for the maker's shared library CommonService (not to be had): records an O2O payment
// in POS_O2OPAY.
using System;
using Dapper;
using CommonService.PubData;
using CommonService.Utils.Db;
using Npgsql;

namespace CommonService.CommonProc
{
    public class CommonProc
    {
        /// <summary>
        /// 插入一条O2O交易流水
        /// </summary>
        public static bool SavePayment_o2o(P_PosO2OPay input, R_PosO2OPay result, ref MsgInfo msgInfo)
        {
            DynamicParameters param = new DynamicParameters(input);
            param.AddDynamicParams(result);
            try
            {
                using (NpgsqlConnection conn = DbHelper.Open())
                {
                    conn.Execute("insert into POS_O2OPAY (ORDERNO,PAYCODE,POSID,RECEIPTNO,APPTYPE,BUYERCODE,GUID,ACTTOTALFEE,COUPONFEE,COUPONFEE_SHOP,TRANSACTIONID,OUTTRADENO)"
                        + " values (@Orderno,@PayCode,@PosId,@ReceiptNo,@AppType,@BuyerCode,@Guid,@actTotalFee,@couponFee,@couponFee_Shop,@transactionId,@outTradeNo)", param);
                }
                return true;
            }
            catch (Exception ex)
            {
                msgInfo = ErrorMsg.E2002("保存交易流水失败:" + ex.Message);
                return false;
            }
        }
    }
}
