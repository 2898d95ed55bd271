using Newtonsoft.Json;

namespace ZenriTia.Data
{
    /// <summary>
    /// Base request fields. JsonIgnore keeps interfaceId, accesskey and storeId out of the JSON
    /// body; only accessid and sign are sent.
    /// </summary>
    public class BaseRequest
    {
        /// <summary>
        /// 接口列表ID(仅集中化使用)
        /// </summary>
         [JsonIgnore]
        public string interfaceId;
        /// <summary>
        /// 接入ID（统一下发）
        /// </summary>
        public string accessid;
        /// <summary>
        /// 接入密钥（统一下发）
        /// </summary>
         [JsonIgnore]
        public string accesskey;
        /// <summary>
        /// 签名sha256(accessid + accesskey + 时间戳)
        /// </summary>
        public string sign;
        /// <summary>
        /// 门店编号(仅集中化使用)
        /// </summary>
        [JsonIgnore]
        public string storeId;
    }
}
