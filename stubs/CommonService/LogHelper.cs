// Stand-in for the maker's shared library CommonService (not to be had): logging as a
// time-stamped line on standard error.
using System;

namespace CommonService
{
    public class LogHelper
    {
        public static void Info(string msg, string extra)
        {
            Write(msg + " " + extra);
        }

        public static void InfoInterface(string title, string content)
        {
            Write(title + content);
        }

        private static void Write(string line)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + line);
        }
    }
}
