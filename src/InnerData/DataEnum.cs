/*
 * Two enumerations classify a payment's channel and a trade's result. ChannelType gives each
 * member a Description text, while TradeStatus uses fixed numbers.
 */
namespace ZenriTia.InnerData
{
    /// <summary>
    /// Numbering starts at 1, so CT_ZFB is 2, CT_YLEWM 3, CT_BANK 4 and CT_OTHERS 5, and 0 is not a
    /// defined member.
    /// </summary>
    public enum ChannelType
    {
        [System.ComponentModel.Description("WECHAT")]
        CT_WX = 1,
        [System.ComponentModel.Description("ALIPAY")]
        CT_ZFB,
        [System.ComponentModel.Description("YLEWM")]
        CT_YLEWM,
        [System.ComponentModel.Description("BANK")]
        CT_BANK,
        [System.ComponentModel.Description("OTHER")]
        CT_OTHERS,
    }

    /// <summary>
    /// 交易状态
    /// </summary>
    public enum TradeStatus
    {
        /// <summary>
        /// 失败
        /// </summary>
        TS_FAILED = 0,
        /// <summary>
        /// 成功
        /// </summary>
        TS_SUCCESS = 1,
        /// <summary>
        /// 需查询
        /// </summary>
        TS_NEEDQUERY = 2,
        /// <summary>
        /// 未知
        /// </summary>
        TS_UNKNOWN = 3
    }
}
