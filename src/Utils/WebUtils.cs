/*
 * Provides the Unix timestamp in seconds and joins sorted key-value pairs into a query-style
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZenriTia.Utils
{
    public class WebUtils
    {
        /// <summary>
        /// 生成时间戳
        /// </summary>
        /// <returns></returns>
        public static string getTimestamp()
        {
            // Convert.ToInt64 rounds the fractional seconds to the nearest whole second instead of
            // truncating.
            return Convert.ToInt64((DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds).ToString();
        }

        public static string CreateLinkString(SortedDictionary<string, string> dicArray)
        {
            StringBuilder prestr = new StringBuilder();
            foreach (KeyValuePair<string, string> item in dicArray)
            {
                prestr.Append(item.Key + "=" + item.Value + "&");
            }
            // Drops the trailing '&', so {b:2, a:1} gives "a=1&b=2". For an empty dictionary this
            // Remove throws.
            prestr.Remove(prestr.Length - 1, 1);
            return prestr.ToString();
        }
    }
}
