// Stand-in for the maker's shared library CommonService (not to be had): JSON, MD5 and database
// helpers. JSON hands on to Newtonsoft.Json; the database is PostgreSQL through Npgsql and Dapper,
// reached by the connection string in the environment variable POS_DB.
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using Dapper;
using Newtonsoft.Json;
using Npgsql;

namespace CommonService.Utils.Common
{
    public class JsonHelper
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}

namespace CommonService.Utils.Crypto
{
    public class EncryptUtils
    {
        /// <summary>
        /// 小写十六进制MD5
        /// </summary>
        public static string GetMD5(string text, string charset)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.GetEncoding(charset).GetBytes(text)));
        }

        /// <summary>
        /// 平台MD5签名：待签名串后接 &amp;key=密钥
        /// </summary>
        public static string MD5Sign(string prestr, string key, string charset)
        {
            return GetMD5(prestr + "&key=" + key, charset);
        }
    }
}

namespace CommonService.Utils.Db
{
    public class DbHelper
    {
        public static DataTable SelectAll(string sql, object param)
        {
            using (NpgsqlConnection conn = Open())
            using (IDataReader reader = conn.ExecuteReader(sql, param))
            {
                DataTable table = new DataTable();
                table.Load(reader);
                return table;
            }
        }

        internal static NpgsqlConnection Open()
        {
            NpgsqlConnection conn = new NpgsqlConnection(Environment.GetEnvironmentVariable("POS_DB"));
            conn.Open();
            return conn;
        }
    }

    public class DbUtils
    {
        public static string GetString(object value)
        {
            return value == null || value is DBNull ? "" : value.ToString();
        }
    }
}
