/*
 * Reads one store's interface configuration from the POS_INTERFACE table and records a finished
 * payment through the shared CommonService saver. GetInterfaceParam turns the fdbh and id strings
 * into integers, selects the matching row and copies its columns into an InterfaceParam.
 * SavePaymentDetail builds an order number, wraps the amounts from the caller's R_Innner_Resp into
 * the saver's input and result objects, and passes them on. Both methods return success as a bool
 * and give the reason in an out message.
 */
using CommonService;
using CommonService.PubData;
using CommonService.Utils.Db;
using ZenriTia.Data;
using ZenriTia.InnerData;
using System;
using System.Data;
using System.Linq;
using System.Text;
using ZenriTia.Utils;

namespace ZenriTia.DBProc
{
    public class PosDBProc
    {
        /// <summary>
        /// 查询接口参数
        /// </summary>
        /// <param name="fdbh"></param>
        /// <param name="id"></param>
        /// <param name="res"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool GetInterfaceParam(string fdbh, string id, out InterfaceParam res, out string msg)
        {
            msg = string.Empty;
            res = null;
            // Both keys are parsed before the try block, so a null or non-numeric id or fdbh makes
            // int.Parse throw to the caller instead of returning false.
            int ID = int.Parse(id);
            int FDBH = int.Parse(fdbh);
            StringBuilder sql = new StringBuilder();
            try
            {
                sql.Append("select ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2,VAL3,VAL4,VAL5,VAL6,VAL7,VAL8 from POS_INTERFACE WHERE ID= :ID AND FDBH=:FDBH");
                // The anonymous object's ID and FDBH properties supply the values for the :ID and
                // :FDBH placeholders by name.
                object obj = new { ID = ID, FDBH = FDBH };

                DataTable result = CommonService.Utils.Db.DbHelper.SelectAll(sql.ToString(), obj);
                if (result != null && result.Rows.Count > 0)
                {
                    // If several rows match, only the first is read. Id comes from the parsed
                    // argument, not from the row, and every text column goes through
                    // DbUtils.GetString.
                    res = new InterfaceParam();
                    res.Id = ID;
                    res.Name = DbUtils.GetString(result.Rows[0]["NAME"]);
                    res.Url = DbUtils.GetString(result.Rows[0]["URL"]);
                    res.Appkey = DbUtils.GetString(result.Rows[0]["APPKEY"]);
                    res.Appsecret = DbUtils.GetString(result.Rows[0]["APPSECRET"]);
                    res.Val1 = DbUtils.GetString(result.Rows[0]["VAL1"]);
                    res.Val2 = DbUtils.GetString(result.Rows[0]["VAL2"]);
                    res.Val3 = DbUtils.GetString(result.Rows[0]["VAL3"]);
                    res.Val4 = DbUtils.GetString(result.Rows[0]["VAL4"]);
                    res.Val5 = DbUtils.GetString(result.Rows[0]["VAL5"]);
                    res.Val6 = DbUtils.GetString(result.Rows[0]["VAL6"]);
                }
                else 
                {
                    msg = "此接口参数未定义";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                msg = "查询接口参数异常:" + ex.Message;
                LogHelper.Info(msg + ":" + ex.Message, "");
                return false;
            }
        }

        /// <summary>
        /// 插入交易流水
        /// </summary>
        /// <param name="payCode"></param>
        /// <param name="res"></param>
        /// <param name="msgInfo"></param>
        /// <returns></returns>
        public static bool SavePaymentDetail(string tradeType,string channelType, string payCode, string sktno, string jlbh, R_Innner_Resp res, out MsgInfo msgInfo)
        {
            msgInfo = null;
            // jlbh is padded on the left to at least 7 characters with '0' ("12" becomes
            // "0000012"), and the suffix is on the 24-hour clock.
            string Orderno = sktno + jlbh.PadLeft(7, '0') + DateTime.Now.ToString("HHmmss");
            // With sktno "01" and jlbh "12" at 14:05:09, the order number is "010000012140509";
            // the same value is logged if saving fails.
            P_PosO2OPay input = new P_PosO2OPay
            {
                Orderno = Orderno,
                PayCode = payCode,
                PosId = sktno,
                ReceiptNo = jlbh,
                AppType = tradeType,
                BuyerCode = channelType,
                Guid = Guid.NewGuid().ToString("N"),
            };
            // Each fee string is parsed to int with no try block, so a null, empty or non-numeric
            // fee in res throws here before anything is saved.
            R_PosO2OPay result = new R_PosO2OPay
            {
                actTotalFee = int.Parse(res.ActTotalFee),
                couponFee = int.Parse(res.CouponFee),
                couponFee_Shop = int.Parse(res.CouponFee_Shop),
                transactionId = res.TransactionId,
                outTradeNo = res.OutTradeNo
            };
            bool ok = CommonService.CommonProc.CommonProc.SavePayment_o2o(input, result, ref msgInfo);
            // On failure the saver's message is logged and msgInfo is then set to null, so the
            // caller sees false with no message.
            if (!ok)
            {
                LogHelper.Info("SavePayment_o2o失败：" + Orderno + ":" + msgInfo, "");
                msgInfo = null;
            }
            return ok;
        }
    }
}
