/*
 * Exercises the request-building helpers with no database or server involved. It covers parameter
 * filters and link strings, MD5 signing, nonce and timestamp, the XML reply and XML parsing, JSON
 * key names of the platform records, and channel names. The expected strings are exact, so they
 * fix key order, encoding and which keys each filter keeps.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;
using Xunit;
using ZenriTia.Bussiness;
using ZenriTia.Data;
using ZenriTia.InnerData;
using ZenriTia.Utils;

namespace ZenriTia.Tests
{
    /// <summary>
    /// 平台请求的组装、签名与XML，渠道名
    /// </summary>
    public class RequestTests
    {
        [Fact]
        public void BuildRequestPara_wx_签名为过滤排序后串的大写MD5()
        {
            // Covers each case the signer must handle: an empty value, a null value, an old sign
            // and sign_type.
            SortedDictionary<string, string> para = new SortedDictionary<string, string>
            {
                { "b", "2" }, { "a", "1" }, { "e", "" }, { "sign", "old" }, { "sign_type", "MD5" }, { "z", null }
            };
            // BuildRequestPara_wx drops sign and the null value but keeps the empty value and
            // sign_type. It joins the pairs in key order, appends &key=k and signs with the
            // uppercase hex MD5.
            Dictionary<string, string> sPara = PosBussiness.BuildRequestPara_wx(para, "MD5", "k", "utf-8");
            // MD5("a=1&b=2&e=&sign_type=MD5&key=k")
            Assert.Equal("449EB03764D0E4CF52CBF3467388D64A", sPara["sign"]);
            Assert.False(sPara.ContainsKey("z"));
            // With the lowercase type "md5" the signer gives an empty string, whereas "MD5" above
            // produced a signature.
            Assert.Equal("", PosBussiness.BuildRequestMysign(sPara, "md5", "k", "utf-8"));
        }

        [Fact]
        public void FilterPara_各版本的过滤与body编码规则()
        {
            SortedDictionary<string, string> para = new SortedDictionary<string, string>
            {
                { "body", "ab" }, { "blank", " " }, { "none", null }, { "service", "s" }, { "SIGN", "x" }, { "sign_type", "MD5" }
            };
            // FilterPara drops the blank value, the null, SIGN and sign_type.
            Assert.Equal("body=ab&service=s", Core.CreateLinkString(Core.FilterPara(para)));
            // FilterPara1 keeps the blank value and sign_type and drops only the null and SIGN.
            Assert.Equal("blank= &body=ab&service=s&sign_type=MD5", Core.CreateLinkString(Core.FilterPara1(para)));
            // FilterPara2 keeps the same keys as FilterPara1 and Base64-encodes body, so "ab"
            // becomes YWI=.
            Assert.Equal("blank= &body=YWI=&service=s&sign_type=MD5", Core.CreateLinkString(Core.FilterPara2(para)));
            // FilterPara3 also drops service.
            Assert.Equal("blank= &body=YWI=&sign_type=MD5", Core.CreateLinkString(Core.FilterPara3(para)));
        }

        [Fact]
        public void CreateLinkString_url编码值与WebUtils排序拼接()
        {
            // Values are URL-encoded with lowercase hex: a space becomes %20 and + becomes %2b.
            // WebUtils.CreateLinkString joins a SortedDictionary's pairs in key order.
            Assert.Equal("k=a%20b%2bc&n=1", Core.CreateLinkString_url(new Dictionary<string, string> { { "k", "a b+c" }, { "n", "1" } }));
            Assert.Equal("a=1&b=2", WebUtils.CreateLinkString(new SortedDictionary<string, string> { { "b", "2" }, { "a", "1" } }));
        }

        [Fact]
        public void 随机串与时间戳()
        {
            string nonce = Core.getNoncestr("utf-8");
            // The nonce is 32 lowercase hex characters, and two calls give different values.
            Assert.Matches("^[0-9a-f]{32}$", nonce);
            Assert.NotEqual(nonce, Core.getNoncestr("utf-8"));
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Both timestamp helpers give Unix seconds; the ±2 second range allows for the clock
            // moving during the test.
            Assert.InRange(long.Parse(Core.getTimestamp()), now - 2, now + 2);
            Assert.InRange(long.Parse(WebUtils.getTimestamp()), now - 2, now + 2);
        }

        [Fact]
        public void Return_XML与DESerializer()
        {
            // A false result gives a compact FAIL document with the message as return_msg, even
            // when the XmlDocument passed in is empty.
            Assert.Equal("<xml><return_code>FAIL</return_code><return_msg>签名错误</return_msg></xml>", Core.Return_XML(false, "签名错误", new XmlDocument()));
            R_WXFace res = XmlHelper.DESerializer<R_WXFace>("<xml><return_code>SUCCESS</return_code><authinfo>abc</authinfo><mch_id>m1</mch_id></xml>");
            Assert.Equal("SUCCESS", res.return_code);
            Assert.Equal("abc", res.authinfo);
            Assert.Equal("m1", res.mch_id);
            // Truncated XML gives null rather than an exception.
            Assert.Null(XmlHelper.DESerializer<R_WXFace>("<xml><return_code>"));
        }

        [Fact]
        public void 平台JSON_文字状态码可读_退款查询请求用下划线键名()
        {
            // Lowercase underscore keys in the platform JSON bind to the capitalised properties,
            // and textual status codes come through unchanged as strings.
            Assert.Equal("REFUNDPROCESSING", JsonConvert.DeserializeObject<R_REFUND>("{\"refund_status\":\"REFUNDPROCESSING\"}").Refund_status);
            Assert.Equal("REFUNDFAIL", JsonConvert.DeserializeObject<R_REFUNDQUERY>("{\"refund_status\":\"REFUNDFAIL\"}").Refund_status);
            Assert.Equal("USERPAYING", JsonConvert.DeserializeObject<R_MICROPAY>("{\"trade_status\":\"USERPAYING\"}").Trade_status);
            Assert.Equal("SUCCESS", JsonConvert.DeserializeObject<R_QUERY>("{\"trade_status\":\"SUCCESS\"}").Trade_status);
            // A refund query serialises with lowercase underscore keys in declaration order, and
            // unset fields are written as null.
            Assert.Equal("{\"accessid\":null,\"sign\":null,\"out_refund_no\":\"r1\",\"refund_no\":null,\"channel_trade_no\":null}",
                JsonConvert.SerializeObject(new P_REFUNDQUERY { Out_refund_no = "r1" }));
        }

        [Fact]
        public void GetChannelType_渠道名()
        {
            Assert.Equal("WECHAT", CommonData.GetChannelType(ChannelType.CT_WX));
            Assert.Equal("ALIPAY", CommonData.GetChannelType(ChannelType.CT_ZFB));
            Assert.Equal("BANK", CommonData.GetChannelType(ChannelType.CT_BANK));
            Assert.Equal("OTHER", CommonData.GetChannelType(ChannelType.CT_OTHERS));
            // CT_YLEWM has no channel name and gives an empty string.
            Assert.Equal("", CommonData.GetChannelType(ChannelType.CT_YLEWM));
        }
    }
}
