/*
 * Each test builds a request, as an anonymous object or a bare string, and passes it straight to
 * PosProc.General, then reads the R_Innner_Resp or MsgInfo it returns. The success case relies on
 * interface row 1 of store 101 holding the key the face-platform stub signs with. The mismatch
 * case copies that row as ID 2 with another key, so the stub answers FAIL. The last two tests
 * cover the false-return path and its codes: an undefined interface ID, and a bad TradeType or
 * input that cannot be converted.
 */
using System;
using CommonService.PubData;
using Dapper;
using Npgsql;
using Xunit;
using ZenriTia.InnerData;
using ZenriTia.Proc;

namespace ZenriTia.Tests
{
    /// <summary>
    /// 刷脸授权与请求检查，经宿主的入口 PosProc.General；
    /// 需要载入 db/sample.sql 的库与按示例行启动的刷脸平台替身（./test.sh 负责）
    /// </summary>
    public class FaceTests
    {
        /// <summary>
        /// StoreId and InterfaceId select the POS_INTERFACE row with FDBH 101 and the given ID.
        /// Sktno and Attach are fixed, so the requests differ only in the interface.
        /// </summary>
        private static object FaceRequest(string interfaceId)
        {
            return new { TradeType = "FACE", InterfaceId = interfaceId, StoreId = "101", Sktno = "POS-T1", Attach = "raw-t1" };
        }

        [Fact]
        public void FACE_取得平台授权码()
        {
            object resObj;
            MsgInfo msgInfo;
            Assert.True(PosProc.General(FaceRequest("1"), out resObj, out msgInfo));
            R_Innner_Resp res = (R_Innner_Resp)resObj;
            Assert.Equal("1", res.Status);
            Assert.Equal("SUCCESS", res.ReturnCode);
            // The stub returns authinfo as a lowercase MD5 hex string, hence exactly 32 characters
            // of 0-9a-f.
            Assert.Matches("^[0-9a-f]{32}$", res.Authinfo);
        }

        [Fact]
        public void FACE_密钥与平台不符时Status为0()
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(Environment.GetEnvironmentVariable("POS_DB")))
            {
                // Copies store 101's row 1 as ID 2 and changes only APPKEY. "on conflict do
                // nothing" lets the test run again on the same database without a duplicate-key
                // error.
                conn.Execute("insert into POS_INTERFACE (ID,FDBH,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2,VAL3,VAL4,VAL5,VAL6)"
                    + " select 2,FDBH,NAME,@key,APPSECRET,URL,VAL1,VAL2,VAL3,VAL4,VAL5,VAL6 from POS_INTERFACE where ID = 1 and FDBH = 101"
                    + " on conflict do nothing", new { key = "not-the-platform-key" });
            }
            object resObj;
            MsgInfo msgInfo;
            // A signature failure on the platform side still makes General return true. The
            // failure travels inside the response as Status "0" together with the platform's
            // return_code and return_msg.
            Assert.True(PosProc.General(FaceRequest("2"), out resObj, out msgInfo));
            R_Innner_Resp res = (R_Innner_Resp)resObj;
            Assert.Equal("0", res.Status);
            Assert.Equal("FAIL", res.ReturnCode);
            Assert.Equal("签名错误", res.ReturnMsg);
            // The stub sends no authinfo element on FAIL, so the field stays null.
            Assert.Null(res.Authinfo);
        }

        [Fact]
        public void FACE_接口未定义()
        {
            object resObj;
            MsgInfo msgInfo;
            // An interface ID with no row gives false and code 2002 instead of a response object.
            Assert.False(PosProc.General(FaceRequest("999"), out resObj, out msgInfo));
            Assert.Equal("2002", msgInfo.Code);
            Assert.Equal("此接口参数未定义", msgInfo.Message);
        }

        [Fact]
        public void General_交易类型与入参检查()
        {
            object resObj;
            MsgInfo msgInfo;
            // Every input check here reports code 2001, and MsgInfo.ToString joins code and
            // message with a space. An empty TradeType and an unsupported one such as SALE get
            // different messages.
            Assert.False(PosProc.General(new { TradeType = "", InterfaceId = "1", StoreId = "101" }, out resObj, out msgInfo));
            Assert.Equal("2001 交易类型错误", msgInfo.ToString());
            Assert.False(PosProc.General(new { TradeType = "SALE", InterfaceId = "1", StoreId = "101" }, out resObj, out msgInfo));
            Assert.Equal("2001 不支持此交易类型", msgInfo.ToString());
            // A plain string cannot be converted into a request, so conversion fails before any
            // type check.
            Assert.False(PosProc.General("not a request", out resObj, out msgInfo));
            Assert.Equal("2001 入参转化失败", msgInfo.ToString());
        }
    }
}
