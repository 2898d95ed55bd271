/*
 * Static helpers prepare key/value parameter sets for signed gateway requests and send them over
 * HTTP. Callers pass a SortedDictionary through one of the FilterPara variants, which all drop
 * null values and the sign entry; depending on the variant they also drop empty values, sign_type
 * or service, or rewrite body as Base64. CreateLinkString joins the surviving entries into the
 * string that gets signed. The signed set is then either wrapped as XML by PostData_XML and sent
 * by the certificate-capable Post overload, or URL-encoded by CreateLinkString_url and sent by the
 * form Post overload. getNoncestr and getTimestamp supply random and time fields for such
 * requests.
 */
using CommonService.Utils.Crypto;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

namespace ZenriTia.Bussiness
{
    public class Core
    {
        #region 配置参数
        /// <summary>
        /// 除去数组中的空值和签名参数
        /// </summary>
        /// <param name="dicArrayPre">过滤前的参数组</param>
        /// <returns>过滤后的参数组</returns>
        public static Dictionary<string, string> FilterPara(SortedDictionary<string, string> dicArrayPre)
        {
            // Only entries with a non-null value survive, and keys named sign or sign_type (in any
            // letter case) are dropped along with empty or whitespace-only values. For example,
            // {a:"1", b:" ", Sign:"x"} yields {a:"1"}. Entries are added in the input's sorted key
            // order.
            Dictionary<string, string> dicArray = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> temp in dicArrayPre)
            {
                if (temp.Value != null)
                {
                    if (temp.Key.ToLower() != "sign" && temp.Key.ToLower() != "sign_type" && temp.Value.Trim() != "")
                    {
                        dicArray.Add(temp.Key, temp.Value);
                    }
                }
            }
            return dicArray;
        }
        /// <summary>
        /// 过滤空值
        /// </summary>
        /// <param name="dicArrayPre"></param>
        /// <returns></returns>
        public static Dictionary<string, string> FilterPara1(SortedDictionary<string, string> dicArrayPre)
        {
            // Unlike FilterPara, only null values and the sign key (any case) are removed. Empty
            // values and sign_type are kept and so reach the signed string; {a:"",
            // sign_type:"MD5"} stays whole.
            Dictionary<string, string> dicArray = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> temp in dicArrayPre)
            {
                if (temp.Value != null)
                {
                    if (temp.Key.ToLower() != "sign")
                    {
                        dicArray.Add(temp.Key, temp.Value);
                    }
                }
            }
            return dicArray;
        }
        /// <summary>
        /// base64 body
        /// </summary>
        /// <param name="dicArrayPre"></param>
        /// <returns></returns>
        public static Dictionary<string, string> FilterPara2(SortedDictionary<string, string> dicArrayPre)
        {
            // Filters the same way as FilterPara1, except that a key equal to body in any case has
            // its value replaced by the Base64 of its UTF-8 bytes, so body "abc" becomes "YWJj".
            Dictionary<string, string> dicArray = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> temp in dicArrayPre)
            {
                if (temp.Value != null)
                {
                    if (temp.Key.ToLower() != "sign")
                    {
                        if (temp.Key.ToLower() == "body")
                        {
                            byte[] bytes = Encoding.UTF8.GetBytes(temp.Value);//UTF8
                            dicArray.Add(temp.Key, Convert.ToBase64String(bytes));
                        }
                        else
                            dicArray.Add(temp.Key, temp.Value);
                    }
                }
            }

            return dicArray;
        }

        /// <summary>
        /// 过滤空值 
        /// baes64：isProcBody控制全局是否处理body base64
        /// </summary>
        /// <param name="dicArrayPre"></param>
        /// <returns></returns>
        public static Dictionary<string, string> FilterPara2_1(bool isProcBody, SortedDictionary<string, string> dicArrayPre)
        {
            // With isProcBody false the result matches FilterPara1, and with it true it matches
            // FilterPara2, so the flag alone decides whether body is Base64-encoded.
            Dictionary<string, string> dicArray = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> temp in dicArrayPre)
            {
                if (temp.Value != null)
                {
                    if (temp.Key.ToLower() != "sign")
                    {
                        //默认情况直接加入
                        if (!isProcBody)
                        {
                            dicArray.Add(temp.Key, temp.Value);
                        }
                        else {
                            if (temp.Key.ToLower() == "body")
                            {
                                //生成body_base64
                                byte[] bytes = Encoding.UTF8.GetBytes(temp.Value);//UTF8
                                dicArray.Add(temp.Key, Convert.ToBase64String(bytes));
                            }
                            else
                                dicArray.Add(temp.Key, temp.Value);
                        }
                    }
                }
            }

            return dicArray;
        }

        /// <summary>
        /// Works like FilterPara2 but also leaves out a service key (any case); body is always
        /// Base64-encoded here.
        /// </summary>
        public static Dictionary<string, string> FilterPara3(SortedDictionary<string, string> dicArrayPre)
        {
            Dictionary<string, string> dicArray = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> temp in dicArrayPre)
            {
                if (temp.Value != null)
                {
                    if (temp.Key.ToLower() != "sign" && temp.Key.ToLower() != "service")
                    {
                        if (temp.Key.ToLower() == "body")
                        {
                            byte[] bytes = Encoding.UTF8.GetBytes(temp.Value);
                            dicArray.Add(temp.Key, Convert.ToBase64String(bytes));
                        }
                        else
                            dicArray.Add(temp.Key, temp.Value);
                    }
                }
            }

            return dicArray;
        }


        /// <summary>
        /// 过滤非签名参数
        /// baes64:bProcBody控制全局是否处理body base64
        /// </summary>
        /// <param name="dicArrayPre"></param>
        /// <returns></returns>
        public static Dictionary<string, string> FilterPara3_1(bool bProcBody, SortedDictionary<string, string> dicArrayPre)
        {
            // Flag-driven form of FilterPara3: with bProcBody false, every non-null entry other
            // than sign and service is copied unchanged; with it true, body is Base64-encoded as
            // in FilterPara3.
            Dictionary<string, string> dicArray = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> temp in dicArrayPre)
            {
                if (temp.Value != null)
                {
                    if (temp.Key.ToLower() != "sign" && temp.Key.ToLower() != "service")
                    {
                        if (!bProcBody)
                        {
                            dicArray.Add(temp.Key, temp.Value);
                        }
                        else
                        {
                            if (temp.Key.ToLower() == "body")
                            {
                                //生成body_base64
                                byte[] bytes = Encoding.UTF8.GetBytes(temp.Value);
                                dicArray.Add(temp.Key, Convert.ToBase64String(bytes));
                            }
                            else
                                dicArray.Add(temp.Key, temp.Value);
                        }

                    }
                }
            }

            return dicArray;
        }


        /// <summary>
        /// HttpUtility.UrlEncode turns a space into "+", which the Replace below changes to "%20".
        /// A literal plus in the input is already encoded as %2b, so only spaces are affected; "a
        /// b+c" becomes "a%20b%2bc".
        /// </summary>
        private static string UrlEncode(string str)
        {
            //HttpUtility类位于System.Web.dll中，先导入
            string encodeStr = System.Web.HttpUtility.UrlEncode(str, Encoding.UTF8);
            encodeStr = encodeStr.Replace("+", "%20");
            return encodeStr;
        }



        /// <summary>
        /// 把数组所有元素，按照“参数=参数值”的模式用“&”字符拼接成字符串
        /// </summary>
        /// <param name="dicArray">需要拼接的数组</param>
        /// <returns>拼接完成以后的字符串</returns>
        public static string CreateLinkString(Dictionary<string, string> dicArray)
        {
            // Keys and values are written raw, in the dictionary's enumeration order, so the
            // caller fixes the order through the filtered dictionary. {a:"1", b:""} gives
            // "a=1&b=", and a null value also gives "key=".
            StringBuilder prestr = new StringBuilder();
            foreach (KeyValuePair<string, string> temp in dicArray)
            {
                if (string.IsNullOrEmpty(temp.Value))
                {
                    prestr.Append(temp.Key + "=" + temp.Value + "&");
                }
                else
                {
                    prestr.Append(temp.Key + "=" + temp.Value + "&");
                }
            }

            // Removes the trailing "&". With an empty dictionary the builder is empty and
            // Remove(-1, 1) throws ArgumentOutOfRangeException, so callers must pass at least one
            // entry.
            prestr.Remove(prestr.Length - 1, 1);
            return prestr.ToString();
        }


        //url生成字符串
        public static string CreateLinkString_url(Dictionary<string, string> dicArray)
        {
            StringBuilder prestr = new StringBuilder();
            foreach (KeyValuePair<string, string> temp in dicArray)
            {
                // Only values pass through UrlEncode; keys are appended as given, so they must
                // already be URL-safe.
                prestr.Append(temp.Key + "=" + UrlEncode(temp.Value) + "&");
            }

            // Removes the trailing "&" the same way as CreateLinkString, with the same need for at
            // least one entry.
            prestr.Remove(prestr.Length - 1, 1);
            return prestr.ToString();
        }

        /// <summary>
        /// 取出一个随机的字符串
        /// </summary>
        /// <returns></returns>
        public static string getNoncestr(string charset)
        {
            // Four bytes from the cryptographic generator become an unsigned 32-bit number (0 to
            // 4294967295). Its decimal text is hashed by EncryptUtils.GetMD5 with the given
            // charset, so the nonce comes from at most 2^32 inputs.
            byte[] rnd = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(rnd);
            }

            return EncryptUtils.GetMD5(BitConverter.ToUInt32(rnd, 0).ToString(), charset);
        }


        /// <summary>
        /// Unix时间戳(秒)
        /// </summary>
        /// <returns></returns>
        public static string getTimestamp()
        {
            // Returns whole seconds since the Unix epoch. Convert.ToInt64 rounds the fractional
            // seconds to the nearest value (ties to even) rather than truncating, so 12.6 seconds
            // gives "13".
            return Convert.ToInt64((DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds).ToString();
        }


        /// <summary>
        /// Builds &lt;xml&gt;&lt;key&gt;value&lt;/key&gt;...&lt;/xml&gt; inside the passed document
        /// and returns its InnerXml. The document must not have a root yet, because appending a
        /// second root element throws.
        /// </summary>
        protected static string PostData_XML(IDictionary<string, string> parameters, XmlDocument xmldoc)
        {
            IEnumerator<KeyValuePair<string, string>> dem = parameters.GetEnumerator();

            XmlElement xmlel = xmldoc.CreateElement("xml");
            xmldoc.AppendChild(xmlel);


            while (dem.MoveNext())
            {
                string key = dem.Current.Key;
                string val = dem.Current.Value;
                // Null or empty values become empty text nodes, so the element is still written as
                // <key></key>.
                if (string.IsNullOrEmpty(val))
                {
                    val = "";
                }
                // Entries with an empty key are skipped. Any other key is used directly as the
                // element name, so it must be a valid XML name or CreateElement throws.
                if (!string.IsNullOrEmpty(key))
                {
                    // attach, detail and body (exact case), plus a non-empty sign, go into CDATA
                    // so characters like < and & stay unescaped; body "a<b" is written as
                    // <body><![CDATA[a<b]]></body>. All other values are escaped as text.
                    XmlElement el = xmldoc.CreateElement(key);
                    //这些字段用CDATA包裹
                    if ((key == "attach") || (key == "detail") || (key == "body") || (key == "sign" && val != ""))
                        el.AppendChild(xmldoc.CreateCDataSection(val));
                    else
                        el.AppendChild(xmldoc.CreateTextNode(val));
                    xmlel.AppendChild(el);
                }
            }

            return xmldoc.InnerXml;
        }



        /// <summary>
        /// 回传参数返回XML格式
        /// </summary>
        /// <param name="result"></param>
        /// <param name="error"></param>
        /// <param name="xmldoc"></param>
        /// <returns></returns>
        public static string Return_XML(bool result, string error, XmlDocument xmldoc)
        {
            // Writes a fixed two-field reply, with return_code set to SUCCESS or FAIL from result
            // and return_msg holding error as text. For example, (false, "bad") gives
            // <xml><return_code>FAIL</return_code><return_msg>bad</return_msg></xml>. As with
            // PostData_XML, the document must have no root yet.
            XmlElement xmlel = xmldoc.CreateElement("xml");
            xmldoc.AppendChild(xmlel);

            XmlElement el = xmldoc.CreateElement("return_code");
            if (result)
                el.AppendChild(xmldoc.CreateTextNode("SUCCESS"));
            else
                el.AppendChild(xmldoc.CreateTextNode("FAIL"));
            xmlel.AppendChild(el);

            el = xmldoc.CreateElement("return_msg");
            el.AppendChild(xmldoc.CreateTextNode(error));
            xmlel.AppendChild(el);

            return xmldoc.InnerXml;

        }


        /// <summary>
        /// 特数情况下 （https）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // Accepts the server certificate only when the SSL policy check reported no errors; a
            // name mismatch, chain error or missing certificate rejects the connection.
            return errors == SslPolicyErrors.None;

        }

        /// <summary>
        /// 发送请求(改动过的Post)微信正式使用
        /// </summary>
        /// <param name="posId"></param>
        /// <param name="sPath"></param>
        /// <param name="url"></param>
        /// <param name="params_tmp"></param>
        /// <param name="mch_id"></param>
        /// <param name="certificate"></param>
        /// <param name="isCertificate"></param>
        /// <returns></returns>
        public static string Post(string posId, string sPath, string url, IDictionary<string, string> params_tmp, string mch_id, string certificate, bool isCertificate)
        {
            // Sends params_tmp as an XML body built by PostData_XML and returns the response text.
            // The validation callback is assigned to the static ServicePointManager property, so
            // it applies process-wide to later requests, not only this one.
            string strResult = string.Empty;
            if (isCertificate)
            {
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;//验证服务器证书回调自动验证
            }
            //创建请求
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;

            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
            }

            request.Method = "POST";


            if (isCertificate)
            {
                //携带证书信息 证书路径  初始化本地证书集合
                String certPath = certificate;
                //证书密码就是商户ID
                String password = mch_id;
                // The file at certificate is loaded as a client certificate with mch_id as its
                // password and MachineKeySet storage. A wrong path or password throws here, before
                // anything is sent.
                request.ClientCertificates.Add(new X509Certificate2(certPath, password, X509KeyStorageFlags.MachineKeySet));
            }

            //默认10分 
            request.Timeout = 600000;
            request.ContentType = "text/xml;charset=utf-8";

            //xml

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;//禁止解析外部XML实体
            // A fresh document is used on each call, as PostData_XML requires, and both the
            // request and the raw response are written to the interface log.
            string post_parameters = PostData_XML(params_tmp, xmldoc);


            CommonService.LogHelper.InfoInterface("微信发送:", post_parameters);

            byte[] postByte = Encoding.UTF8.GetBytes(post_parameters);
            // ContentLength is the UTF-8 byte count, not the string length, so multi-byte
            // characters in values are counted correctly.
            request.ContentLength = postByte.Length;
            Stream RequestStream = request.GetRequestStream();
            RequestStream.Write(postByte, 0, postByte.Length);
            RequestStream.Close();

            // GetResponse throws WebException on timeouts and non-success status codes, and that
            // exception reaches the caller.
            HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();

            Encoding encoding = System.Text.Encoding.UTF8;
            Stream stream = null;
            StreamReader textReader = null;
            stream = httpResponse.GetResponseStream();
            textReader = new StreamReader(stream, encoding);

            strResult = textReader.ReadToEnd();

            if (textReader != null) textReader.Close();
            if (stream != null) stream.Close();
            if (httpResponse != null) httpResponse.Close();
            // The removed ranges cover every C0 control character except tab, line feed and
            // carriage return, which are the only ones XML 1.0 allows. The logged text can
            // therefore contain characters that the returned text lacks.
            CommonService.LogHelper.InfoInterface("微信接收:", strResult);
            //去除导致xml解析异常的控制字符
            return Regex.Replace(strResult, @"[\x00-\x08\x0B\x0C\x0E-\x1F]", "");

        }


        /// <summary>
        /// 发送请求(改动过的Post)支付宝正式使用
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postInfo"></param>
        /// <returns></returns>
        public static string Post(string url, string postInfo)
        {
            // This form-encoded overload sets no client certificate and no validation callback,
            // and logs nothing.
            string strResult = string.Empty;

            //创建请求
            // postInfo is sent unchanged, so the caller must already have form-encoded it, for
            // example with CreateLinkString_url.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;


            request.Method = "POST";
            //默认10分 
            request.Timeout = 600000;
            request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
            //发送数据
            byte[] input = System.Text.Encoding.UTF8.GetBytes(postInfo);
            request.ContentLength = input.Length;
            Stream RequestStream = request.GetRequestStream();
            RequestStream.Write(input, 0, input.Length);
            RequestStream.Close();
            HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();

            Encoding encoding = System.Text.Encoding.UTF8;
            Stream stream = null;
            StreamReader textReader = null;
            stream = httpResponse.GetResponseStream();
            textReader = new StreamReader(stream, encoding);

            strResult = textReader.ReadToEnd();

            if (textReader != null) textReader.Close();
            if (stream != null) stream.Close();
            if (httpResponse != null) httpResponse.Close();

            // The same control-character ranges as in the XML overload are stripped from the reply
            // before it is returned.
            return Regex.Replace(strResult, @"[\x00-\x08\x0B\x0C\x0E-\x1F]", "");

        }



        /// <summary>
        /// 读取证书文件   
        /// 验证后，的确是包含证书的
        /// 
        /// </summary>
        private static void Read()
        {
            // Reading starts 113 bytes into the file and takes at most 20000 bytes. The decoder
            // then runs over the whole buffer, so bytes past bytesRead stay zero and become NUL
            // characters in str. An IOException while opening or reading ends the method early.
            int bytesRead = 0;
            int offset = 0;

            //B――byte
            byte[] buffer = new byte[20000];
            char[] chars = new char[20000];

            FileStream fileStream;
            try
            {

                //打开文件
                fileStream = new FileStream("C:\\apiclient_cert.p12", FileMode.Open);

                //定位到读取文件的指定位置
                fileStream.Seek(113, SeekOrigin.Begin);

                //读取文件到buffer
                bytesRead = fileStream.Read(buffer, offset, buffer.Length);
            }
            catch (IOException)
            {
                return;
            }



            //验证读取到的buffer，会发现开头和最后都有无用的东西
            Decoder d = Encoding.UTF8.GetDecoder();
            d.GetChars(buffer, 0, buffer.Length, chars, 0);
            string str = new string(chars);





        }


        /// <summary>
        /// 获取Http请求数据
        /// </summary>
        /// <param name="strUrl">网址</param>
        /// <param name="timeout">超时时间(ms)</param>
        /// <param name="input_charset">编码格式</param>
        /// <param name="online">是否联网</param>
        /// <returns>返回请求站点响应字符串</returns>
        public static string GetHttpServer(string strUrl, int timeout, string input_charset, out bool online)
        {
            // Issues a GET (the HttpWebRequest default) and reports success through online rather
            // than through the return value. On any exception it returns an error prefix plus the
            // exception message with online false, so callers must check online to tell a page
            // from an error text.
            string errorMsg = "";
            online = false;
            try
            {
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(strUrl);
                myReq.Timeout = timeout;
                // The charset is resolved before the request is made, so an unknown name fails
                // here and is reported as an error without any network call.
                Encoding responseEncoding = Encoding.GetEncoding(input_charset);
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                Stream myStream = HttpWResp.GetResponseStream();
                StreamReader sr = new StreamReader(myStream, responseEncoding);
                StringBuilder strBuilder = new StringBuilder();
                string strLine;
                // ReadLine strips line terminators and the lines are joined without separators, so
                // a body of "a\r\nb" comes back as "ab".
                while ((strLine = sr.ReadLine()) != null)
                {
                    strBuilder.Append(strLine);
                }
                myStream.Close();
                //返回联网成功
                online = true;
                return strBuilder.ToString();
            }
            catch (Exception exp)
            {
                online = false;
                errorMsg = "错误：" + exp.Message;
                return errorMsg;
            }
        }
        #endregion
    }
}
