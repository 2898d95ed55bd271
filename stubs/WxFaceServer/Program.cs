// Stand-in for the payment platform's face-payment authinfo endpoint, which can't be had here.
// 用法：WxFaceServer <监听URL> <签名密钥>。每个POST的 <xml> 按库的规则验签（除 sign 外的元素按名排序，
// name=value 以 & 连接，后接 &key=密钥，MD5 大写）；相符则返回由请求算出的 authinfo，否则 FAIL。
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace WxFaceServer
{
    class Program
    {
        static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("刷脸平台替身监听 " + args[0]);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string reply;
                try
                {
                    reply = Answer(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd(), args[1]);
                }
                catch (XmlException ex)
                {
                    reply = new XElement("xml", new XElement("return_code", "FAIL"), new XElement("return_msg", "XML格式错误:" + ex.Message)).ToString();
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentType = "text/xml;charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        static string Answer(string body, string key)
        {
            XElement req = XElement.Parse(body);
            string prestr = string.Join("&", req.Elements()
                .Where(e => e.Name.LocalName != "sign")
                .OrderBy(e => e.Name.LocalName, StringComparer.Ordinal)
                .Select(e => e.Name.LocalName + "=" + e.Value));
            XElement res = new XElement("xml");
            if (MD5Hex(prestr + "&key=" + key).ToUpper() != (string)req.Element("sign"))
            {
                res.Add(new XElement("return_code", "FAIL"), new XElement("return_msg", "签名错误"));
            }
            else
            {
                // Here authinfo is the lowercase MD5 of rawdata, device_id and nonce_str run
                // together, so the same request always gets the same value. The platform issues
                // its own authinfo instead of deriving it from the request.
                res.Add(new XElement("return_code", "SUCCESS"), new XElement("return_msg", "OK"),
                    new XElement("authinfo", MD5Hex((string)req.Element("rawdata") + (string)req.Element("device_id") + (string)req.Element("nonce_str"))),
                    new XElement("appid", (string)req.Element("appid")), new XElement("mch_id", (string)req.Element("mch_id")));
            }
            return res.ToString(SaveOptions.DisableFormatting);
        }

        static string MD5Hex(string text)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }
    }
}
