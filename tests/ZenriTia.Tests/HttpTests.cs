/*
 * Tests Core's plain HTTP helpers against a local HttpListener on a port chosen at run time. Post
 * must return the server's answer unchanged. GetHttpServer must return the answer and report
 * online, and with nothing listening it must report offline and return text starting with 错误：.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using ZenriTia.Bussiness;

namespace ZenriTia.Tests
{
    /// <summary>
    /// 普通HTTP调用
    /// </summary>
    public class HttpTests
    {
        private static string FreeUrl()
        {
            // Binding to port 0 lets the OS pick an unused loopback port. The probe is stopped at
            // once, so the port is free for the listener, or, in the offline test, has nothing on
            // it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        [Fact]
        public void Post与GetHttpServer读回服务端应答()
        {
            string url = FreeUrl();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // 应答 "方法:请求体"，末尾带一个XML非法控制字符
            Task server = Task.Run(() =>
            {
                // Exactly two requests are served, the Post call and then the GetHttpServer call;
                // after that the task ends.
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + ":" + body + "\u0001");
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                }
            });
            // The body goes out as given, so %20 comes back undecoded.
            Assert.Equal("POST:a=1&b=%20", Core.Post(url, "a=1&b=%20"));
            bool online;
            // A GET has no body, so the answer is only the method, the colon and the control
            // character. GetHttpServer returns that character unchanged.
            Assert.Equal("GET:\u0001", Core.GetHttpServer(url, 5000, "utf-8", out online));
            Assert.True(online);
            // The wait is bounded so a stuck server task cannot hang the test; the listener is
            // shut down afterwards.
            server.Wait(5000);
            listener.Stop();
        }

        [Fact]
        public void GetHttpServer_连不上时离线并返回错误()
        {
            bool online;
            string result = Core.GetHttpServer(FreeUrl(), 5000, "utf-8", out online);
            Assert.False(online);
            Assert.StartsWith("错误：", result);
        }
    }
}
