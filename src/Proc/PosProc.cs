/*
 * Handles the face-recognition authorization request for the POS. General copies the incoming
 * object into a P_Innner_Request, checks its trade type and passes FACE requests to Func_FACE.
 * Func_FACE runs MakeRequest to build a P_WXFace and calls PosBussiness.GetAuthInfo with it. Only
 * when that call succeeds does it run MakeResponse, which turns the platform reply into an
 * R_Innner_Resp returned as resObj.
 */
using System;
using ZenriTia.InnerData;
using ZenriTia.Data;
using CommonService.PubData;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace ZenriTia.Proc
{
    public class PosProc
    {
        public static bool General(object reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            #region 对象转化1
            P_Innner_Request innerReqObj = null;
            try
            {
                // The JSON round trip accepts any object whose public members serialize to names
                // matching P_Innner_Request's properties. Any exception in either step becomes an
                // E2001 error.
                innerReqObj = CommonService.Utils.Common.JsonHelper.FromJson<P_Innner_Request>(CommonService.Utils.Common.JsonHelper.ToJson(reqObj));
            }
            catch (Exception ex)
            {
                msgInfo = ErrorMsg.E2001("入参转化失败");
                return false;
            }
            #endregion
            #region 业务场景判断1
            string tradeType = innerReqObj.TradeType;
            if (string.IsNullOrEmpty(tradeType))
            {
                msgInfo = ErrorMsg.E2001("交易类型错误");
                return false;
            }
            else if (tradeType.Equals(CommonData.TRADETYPE_FACE)) return Func_FACE(innerReqObj, out resObj, out msgInfo);
            else
            {
                // Every other non-empty type ends here, including "face" in lower case, because
                // string.Equals compares ordinally and is case-sensitive.
                msgInfo = ErrorMsg.E2001("不支持此交易类型");
                return false;
            }
            #endregion
        }

        /// <summary>
        /// 刷脸获取授权码
        /// </summary>
        /// <param name="innerReqObj"></param>
        /// <param name="resObj"></param>
        /// <param name="msgInfo"></param>
        /// <returns></returns>
        public static bool Func_FACE(P_Innner_Request innerReqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            /** ----------------------------
                 *      1.入参转换
                 * ---------------------------*/
            object reqObj;
            // MakeRequest returns true on every path, so only reqObj matters here; for any
            // TradeType other than FACE it stays null.
            MakeRequest(innerReqObj, out reqObj, out msgInfo);
            P_WXFace wxfaceReqObj = (P_WXFace)reqObj;
            /** ----------------------------
                 *      2.向平台发请求
                 * ---------------------------*/
            R_WXFace wxfaceResObj;
            // GetAuthInfo overwrites both wxfaceResObj and msgInfo through out parameters.
            bool ok = Bussiness.PosBussiness.GetAuthInfo(wxfaceReqObj, out wxfaceResObj, out msgInfo);
            /** ---------- 获取授权码成功--------------*/
            if (ok)
            {
                #region 组装返回参数
                R_Innner_Resp res;
                // MakeResponse sets msgInfo to null, so on success the caller receives a null
                // msgInfo whatever GetAuthInfo returned in it.
                MakeResponse(innerReqObj, wxfaceResObj, out res, out msgInfo);
                resObj = res;
                #endregion
            }
            // On failure resObj stays null and msgInfo holds what GetAuthInfo set.
            return ok;
        }

        /// <summary>
        /// 请求转换
        /// </summary>
        /// <param name="reqObj"></param>
        /// <param name="req"></param>
        /// <param name="msgInfo"></param>
        /// <returns></returns>
        static bool MakeRequest(P_Innner_Request reqObj, out object req, out MsgInfo msgInfo)
        {
            req = null;
            msgInfo = null;
            /**************微信刷脸***************/
            if (reqObj.TradeType.Equals(CommonData.TRADETYPE_FACE))
            {
                // Only device_id, rawdata and the inherited interfaceId and storeId are set here.
                // The WeChat ids, now, version, sign fields and nonce are left at their defaults.
                req = new P_WXFace();
                ((P_WXFace)req).interfaceId = reqObj.InterfaceId;
                ((P_WXFace)req).device_id = reqObj.Sktno;
                ((P_WXFace)req).rawdata = reqObj.Attach;
                ((P_WXFace)req).storeId = reqObj.StoreId;//门店ids
            }
            return true;
        }

        /// <summary>
        /// 响应转换
        /// </summary>
        /// <param name="resObj"></param>
        /// <param name="resDic"></param>
        /// <param name="msgInfo"></param>
        /// <returns></returns>
        static bool MakeResponse(P_Innner_Request _Innner_Request, object resObj, out R_Innner_Resp _Innner_Resp, out MsgInfo msgInfo)
        {
            msgInfo = null;
            _Innner_Resp = new R_Innner_Resp();
            /****获取授权码*****/
            BaseResponse res = (BaseResponse)resObj;
            /** 支付出错 **/
            if (!res.return_code.Equals("SUCCESS"))
            {
                // Reached for any return_code other than exactly "SUCCESS". A null return_code
                // never gets here, because the Equals call throws first.
                _Innner_Resp.Status = "0";
                _Innner_Resp.ReturnCode = res.return_code;
                _Innner_Resp.ReturnMsg = res.return_msg;
            }
            /** 获取成功 **/
            else
            {
                _Innner_Resp.ReturnCode = res.return_code;
                _Innner_Resp.ReturnMsg = res.return_msg;
                _Innner_Resp.Status = "1";
                // The cast holds only because Func_FACE passes an R_WXFace; any other BaseResponse
                // subtype would throw InvalidCastException here.
                _Innner_Resp.Authinfo = ((R_WXFace)res).authinfo;//授权码
            }
            return true;
        }
    }
}
