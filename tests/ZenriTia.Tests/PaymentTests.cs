/*
 * Writes one payment record through PosDBProc.SavePaymentDetail and reads it back from POS_O2OPAY
 * by POSID. It checks where each argument and each fee field of the response lands. A second call
 * with an over-long terminal number checks the false result when the insert fails.
 */
using System;
using System.Data;
using CommonService.PubData;
using CommonService.Utils.Db;
using Xunit;
using ZenriTia.DBProc;
using ZenriTia.InnerData;

namespace ZenriTia.Tests
{
    /// <summary>
    /// 记录交易流水，需要 POS_DB 指向载入 db/schema.sql 的库
    /// </summary>
    public class PaymentTests
    {
        [Fact]
        public void SavePaymentDetail_写入一行_插入失败返回false()
        {
            // A new 9-character terminal number on each run means the select below finds only this
            // run's row, even in a database that was used before.
            string sktno = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The fees are strings here but come back from the table as integers 100, 10 and 5, so
            // they are converted on the way in.
            R_Innner_Resp res = new R_Innner_Resp { ActTotalFee = "100", CouponFee = "10", CouponFee_Shop = "5", TransactionId = "wx001", OutTradeNo = "out001" };
            MsgInfo msgInfo;
            Assert.True(PosDBProc.SavePaymentDetail("SALE", "WECHAT", "134567", sktno, "12", res, out msgInfo));

            DataTable rows = DbHelper.SelectAll("select * from POS_O2OPAY where POSID = :POSID", new { POSID = sktno });
            Assert.Single(rows.Rows);
            DataRow row = rows.Rows[0];
            // The order number is the terminal number, then 0000012, which carries receipt number
            // 12, then six digits.
            Assert.Matches("^" + sktno + "0000012[0-9]{6}$", (string)row["ORDERNO"]);
            // The arguments map in order to APPTYPE, BUYERCODE, PAYCODE, POSID and RECEIPTNO.
            Assert.Equal("134567", row["PAYCODE"]);
            Assert.Equal("12", row["RECEIPTNO"]);
            Assert.Equal("SALE", row["APPTYPE"]);
            Assert.Equal("WECHAT", row["BUYERCODE"]);
            Assert.Equal(new object[] { 100, 10, 5, "wx001", "out001" },
                new[] { row["ACTTOTALFEE"], row["COUPONFEE"], row["COUPONFEE_SHOP"], row["TRANSACTIONID"], row["OUTTRADENO"] });

            // 订单号超过 ORDERNO 的长度，插入失败
            Assert.False(PosDBProc.SavePaymentDetail("SALE", "WECHAT", "134567", new string('9', 30), "12", res, out msgInfo));
            // On a failed insert the test expects only the false result, with msgInfo left null.
            Assert.Null(msgInfo);
        }
    }
}
