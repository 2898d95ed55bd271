/*
 * Defines the trade type codes and the mapping from ChannelType to the channel names used by the
 * payment platform.
 */
using CommonService.PubData;

namespace ZenriTia.InnerData
{
    public class CommonData
    {
        /// <summary>
        /// Of these codes, PosProc.General dispatches only TRADETYPE_FACE; it rejects the others.
        /// </summary>
        public const string TRADETYPE_SALE = "SALE";
        public const string TRADETYPE_QUERY = "SALEQUERY";
        public const string TRADETYPE_REFUND = "REFUND";
        public const string TRADETYPE_REFUNDQUERY = "REFUNDQUERY";
        public const string TRADETYPE_FACE = "FACE";//获取交易授权码

        public static string GetChannelType(ChannelType channelType)
        {
            switch (channelType)
            {
                case ChannelType.CT_BANK:
                    return "BANK";
                case ChannelType.CT_WX:
                    return "WECHAT";
                case ChannelType.CT_ZFB:
                    return "ALIPAY";
                case ChannelType.CT_OTHERS:
                    return "OTHER";
                // Any ChannelType not listed maps to an empty string.
                default:
                    return "";
            }
        }
    }
}
