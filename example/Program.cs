// 宿主一侧：读取收银请求JSON文件，交给 PosProc.General，打印应答。
using System;
using System.IO;
using CommonService.PubData;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenriTia.Proc;

namespace ZenriTia.Example
{
    class Program
    {
        static int Main(string[] args)
        {
            object resObj;
            MsgInfo msgInfo;
            // Reads the JSON request from the path in args[0]. On success the response object is
            // printed as indented JSON and the exit code is 0; otherwise msgInfo is printed as
            // code and message and the exit code is 1.
            if (PosProc.General(JToken.Parse(File.ReadAllText(args[0])), out resObj, out msgInfo))
            {
                Console.WriteLine(JsonConvert.SerializeObject(resObj, Formatting.Indented));
                return 0;
            }
            Console.WriteLine(msgInfo);
            return 1;
        }
    }
}
