/*
 * Requests authorization info for a device from a payment gateway. GetAuthInfo loads the store's
 * interface settings from the database and fills the request with them plus a fixed version, the
 * MD5 sign type, a timestamp and a nonce, then builds a sorted parameter set. BuildRequestPara_wx
 * filters that set, signs it through BuildRequestMysign with the interface Appkey and appends the
 * uppercased sign. Core.Post sends the result as XML, and analyzeXML copies return_code,
 * return_msg and authinfo from the reply into the result.
 */
using CommonService.Utils.Crypto;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml;
using ZenriTia.Data;
using ZenriTia.DBProc;
using CommonService;
using CommonService.PubData;
using ZenriTia.Utils;

namespace ZenriTia.Bussiness
{
    public class PosBussiness
    {
        /// <summary>
        /// 获取授权信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="res"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool GetAuthInfo(P_WXFace req, out R_WXFace res, out MsgInfo msg)
        {

            msg = null;

            string errMsg = string.Empty;
            res = null;
            //初始化接口参数
            InterfaceParam interfaceParam = null;
            // storeId and interfaceId select the stored settings. If the lookup fails, its error
            // text is wrapped as E2002 and res stays null.
            bool bOk = PosDBProc.GetInterfaceParam(req.storeId, req.interfaceId, out interfaceParam, out errMsg);
            if(bOk==false)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }
            //初始化旧接口参数
            req.accessid = interfaceParam.Appkey;
            req.accesskey = interfaceParam.Appsecret;
            req.appid = interfaceParam.Val1;
            req.mch_id = interfaceParam.Val2;
            req.sub_appid = interfaceParam.Val3;
            req.sub_mch_id = interfaceParam.Val4;
            req.store_id = interfaceParam.Val5;
            req.store_name = interfaceParam.Val6;
            //固定
            req.version = "1";
            req.sign_type = "MD5";
            req.now = int.Parse(Utils.WebUtils.getTimestamp());
            req.nonce_str = Core.getNoncestr("utf-8");

            // The SortedDictionary keeps keys ordered for the signed string. It accepts null
            // values, which FilterPara1 later drops, so a null device_id or rawdata is neither
            // signed nor sent. sub_appid and sub_mch_id are added only when non-empty.
            SortedDictionary<string, string> sParaTemp = new SortedDictionary<string, string>();

            sParaTemp.Add("store_id", req.store_id);
            sParaTemp.Add("store_name", req.store_name);
            sParaTemp.Add("device_id", req.device_id);
            sParaTemp.Add("rawdata", req.rawdata);
            sParaTemp.Add("appid", req.appid);
            sParaTemp.Add("mch_id", req.mch_id);
            if(!string.IsNullOrEmpty(req.sub_appid))
                sParaTemp.Add("sub_appid", req.sub_appid);
            if (!string.IsNullOrEmpty(req.sub_mch_id))
                 sParaTemp.Add("sub_mch_id", req.sub_mch_id);
            sParaTemp.Add("now", req.now.ToString());
            sParaTemp.Add("version", req.version);
            sParaTemp.Add("sign_type", req.sign_type);
            sParaTemp.Add("nonce_str", req.nonce_str);

            Dictionary<string, string> sPara = BuildRequestPara_wx(sParaTemp, req.sign_type, interfaceParam.Appkey, "utf-8");                             //待请求参数数组
            
            
            // The request is sent without a client certificate. Exceptions from Core.Post occur
            // outside the try below and reach the caller; only failures while parsing the reply
            // become E2002.
            string response = Core.Post(req.device_id, "", interfaceParam.Url, sPara, "", "", false);

            try
            {
                res = new R_WXFace();
                // A reply that lacks one of the three fields leaves that property unset instead of
                // failing. return_code is not checked here, so a true result only means the XML
                // parsed.
                analyzeXML(response, ref res);
                bOk = true;
            }
            catch (Exception ex)
            {
                msg = ErrorMsg.E2002("操作失败:" + ex.Message);
                return false;
            }
            return bOk;
        }

        public static Dictionary<string, string> BuildRequestPara_wx(SortedDictionary<string, string> sParaTemp
             , string sign_type, string key, string input_charset)
        {
            // Two separate filtered copies are made so that adding sign to dicPara does not change
            // sPara, the set that was signed. sign_type stays in both, because FilterPara1 keeps
            // it.
            Dictionary<string, string> sPara = Core.FilterPara1(sParaTemp);
            Dictionary<string, string> dicPara = Core.FilterPara1(sParaTemp);
            string mysign = BuildRequestMysign(sPara, sign_type, key, input_charset).ToUpper();
            dicPara.Add("sign", mysign);

            return dicPara;
        }


        public static string BuildRequestMysign(Dictionary<string, string> sPara, string sign_type, string key, string input_charset)
        {
            string prestr = Core.CreateLinkString(sPara); 
            string mysign = "";

            // Only the exact string MD5 selects MD5Sign; any other value, including "md5",
            // produces an empty signature.
            switch (sign_type)
            {
                case "MD5":
                    mysign = EncryptUtils.MD5Sign(prestr, key, input_charset);
                    break;
                default:
                    mysign = "";
                    break;
            }

            return mysign;
        }

        private static void analyzeXML(string xmlString, ref R_WXFace response)
        {
            // The reply is parsed as a whole document, and with XmlResolver null no external
            // resources are fetched. Malformed XML throws XmlException, which GetAuthInfo catches.
            var xmlReader = new XmlTextReader(xmlString, XmlNodeType.Document, null);
            xmlReader.XmlResolver = null;

            while (xmlReader.Read())
            {
                //process element config
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    switch (xmlReader.Name)
                    {
                        case "return_code":
                            {
                                // The extra Read moves from the element to its content node (text
                                // or CDATA), whose Value holds the field; an empty value leaves
                                // the field unchanged.
                                xmlReader.Read();
                                if (xmlReader.Value != "")
                                {
                                    response.return_code = xmlReader.Value;
                                }
                                break;
                            }
                        case "return_msg":
                            {
                                xmlReader.Read();
                                if (xmlReader.Value != "")
                                {
                                    response.return_msg = xmlReader.Value;
                                }
                                break;
                            }
                        case "authinfo":
                            {
                                xmlReader.Read();
                                if (xmlReader.Value != "")
                                {
                                    response.authinfo = xmlReader.Value;
                                }
                                break;
                            }
                            default:continue;
                    }
                }
            }
            xmlReader.Close();
        }

    }
}
