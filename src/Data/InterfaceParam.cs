/*
 * Holds one POS_INTERFACE configuration row as PosDBProc.GetInterfaceParam fills it: name, URL,
 * key and secret plus six numbered values, each read as a string. Id is set from the requested id
 * rather than from the row.
 */
using Newtonsoft.Json;

namespace ZenriTia.Data
{
    public class InterfaceParam
    {
        /// <summary>
        /// ID
        /// </summary>
        private int id;
        /// <summary>
        /// 接口名称
        /// </summary>
        private string name;
        /// <summary>
        /// 接口URL
        /// </summary>
        private string url;
        /// <summary>
        /// appkey
        /// </summary>
        private string appkey;
        /// <summary>
        /// 密钥
        /// </summary>
        private string appsecret;
        private string val1;
        private string val2;
        private string val3;
        /// <summary>
        /// 门店编号
        /// </summary>
        private string val4;
        /// <summary>
        /// 门店名称
        /// </summary>
        private string val5;
        /// <summary>
        /// 终端号
        /// </summary>
        private string val6;

        public int Id { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        /// <summary>
        /// Url and the key pair are copied from the table without checks, so empty columns arrive
        /// as whatever DbUtils.GetString returns for them.
        /// </summary>
        public string Url { get => url; set => url = value; }
        public string Appkey { get => appkey; set => appkey = value; }
        public string Appsecret { get => appsecret; set => appsecret = value; }
        public string Val1 { get => val1; set => val1 = value; }
        public string Val2 { get => val2; set => val2 = value; }
        public string Val3 { get => val3; set => val3 = value; }
        public string Val4 { get => val4; set => val4 = value; }
        public string Val5 { get => val5; set => val5 = value; }
        public string Val6 { get => val6; set => val6 = value; }
    }
}
