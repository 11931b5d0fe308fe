/*
 * Tests utility code: XML serialisation round trips, value formatting, and date parsing and
 * checks. It also tests HTTP login and send against a listener that the test itself starts on the
 * loopback address, echoing back what each request carried.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using priroren.Orgnize.EipUnited;
using priroren.Orgnize.Utility;
using Xunit;
using OrgUtility = priroren.Orgnize.Utility.Utility;

namespace Eip.Tests
{
    // 工具类：XML 序列化、HTTP 登录与发送（测试自带的本机监听）、格式化与日期
    public class OrgUtilityTests
    {
        [Fact]
        public void XmlAdapter_RoundTripsAnObject()
        {
            string xml = XmlAdapter.Object2Xml(new EipArea { AreaCode = "0101", AreaName = "上海", AreaLevel = 1 }, typeof(EipArea));
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", xml);
            EipArea back = (EipArea)XmlAdapter.Xml2Object(xml, typeof(EipArea));
            Assert.Equal("上海", back.AreaName);
            Assert.Equal(1, back.AreaLevel);
        }

        [Fact]
        public void XmlAdapter_BadXmlIsReported()
        {
            // Malformed XML is reported as an exception whose message says the serialised object
            // could not be built.
            Assert.Contains("构造序列化对象实例失败", Assert.ThrowsAny<Exception>(() => XmlAdapter.Xml2Object("<EipArea>", typeof(EipArea))).Message);
        }

        // 本机监听：POST /login 正确时下发 cookie；其它请求回显方法、查询串与 cookie
        static HttpListener Serve(out string url)
        {
            // Binding a TcpListener to port 0 lets the system pick a free port, which is read and
            // released so that HttpListener can take it.
            TcpListener t = new TcpListener(IPAddress.Loopback, 0);
            t.Start(); int port = ((IPEndPoint)t.LocalEndpoint).Port; t.Stop();
            url = "http://127.0.0.1:" + port + "/";
            HttpListener l = new HttpListener();
            l.Prefixes.Add(url);
            l.Start();
            // Requests are served one at a time on a background task until the listener stops.
            // GetContext then throws and the loop returns.
            Task.Run(() =>
            {
                while (l.IsListening)
                {
                    HttpListenerContext c;
                    try { c = l.GetContext(); } catch { return; }
                    string body = new StreamReader(c.Request.InputStream).ReadToEnd();
                    // The sid cookie is set only for /login with the exact body user=a&pwd=b.
                    if (c.Request.Url.AbsolutePath == "/login" && body == "user=a&pwd=b") c.Response.AppendCookie(new Cookie("sid", "42", "/"));
                    // The reply echoes the method, the query and the Cookie header joined by |, so
                    // the test can see what HttpUtility actually sent.
                    byte[] b = Encoding.UTF8.GetBytes(c.Request.HttpMethod + "|" + c.Request.Url.Query + "|" + c.Request.Headers["Cookie"]);
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    c.Response.Close();
                }
            });
            return l;
        }

        [Fact]
        public void HttpUtility_LogsInAndSendsWithTheCookie()
        {
            string url;
            using (HttpListener l = Serve(out url))
            {
                // With the wrong password no cookie comes back, and Login returns null.
                Assert.Null(HttpUtility.Login(url + "login", "user=a&pwd=x"));
                CookieCollection cookies = HttpUtility.Login(url + "login", "user=a&pwd=b");
                Assert.Equal("42", cookies["sid"].Value);
                // For GET, the data b=2 is appended to the existing query to give ?a=1&b=2, and
                // the login cookie is sent with the request.
                using (HttpWebResponse r = HttpUtility.Send(url + "data?a=1", "GET", "b=2", cookies))
                    Assert.Equal("GET|?a=1&b=2|sid=42", new StreamReader(r.GetResponseStream()).ReadToEnd());
            }
        }

        [Fact]
        public void HttpUtility_UnreachableServerIsReported()
        {
            string url;
            // The listener is started and closed at once, so nothing answers at that port. Send
            // must then throw HttpUtilityException, and its message names the method.
            Serve(out url).Close();
            Assert.Contains("[Method=POST]", Assert.Throws<HttpUtilityException>(() => HttpUtility.Send(url, "POST", "x=1", null)).Message);
        }

        [Fact]
        public void Utility_FormatsValues()
        {
            // The value is padded with the fill character to the given width. A value already
            // longer than the width is returned as it is.
            Assert.Equal("007", OrgUtility.FormatValue(7, "0", 3));
            Assert.Equal("1234", OrgUtility.FormatValue("1234", "0", 3));
            Assert.Equal("A105", OrgUtility.GetOrder("A", 1, "5"));
            // Each byte becomes two upper-case hex digits.
            Assert.Equal("0AFF", OrgUtility.GetStringFromBytes(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("S-1-5-18", OrgUtility.GuidByteToString(new byte[] { 1, 1, 0, 0, 0, 0, 0, 5, 0x12, 0, 0, 0 }));
            Assert.Equal("user", OrgUtility.GetLoginNameFromDN("DOMAIN\\user"));
            Assert.Equal("YWJj", OrgUtility.ToBase64("abc"));
            Assert.Equal("abc", OrgUtility.FromBase64("YWJj"));
            Assert.True(OrgUtility.IsNumber("-12"));
            Assert.False(OrgUtility.IsNumber("1a"));
        }

        [Fact]
        public void Utility_ParsesAndChecksDates()
        {
            // A date with hours and minutes is accepted, here on a leap day.
            Assert.Equal(new DateTime(2024, 2, 29, 13, 5, 0), OrgUtility.ParseDate("2024-02-29 13:05"));
            // The default DateTime counts as null, while today does not.
            Assert.True(OrgUtility.IsNullDataTime(new DateTime()));
            Assert.False(OrgUtility.IsNullDataTime(DateTime.Today));
        }

        [Fact]
        public void Utility_BadDateIsRefused()
        {
            // February 30 does not exist, so parsing throws FormatException.
            Assert.Throws<FormatException>(() => OrgUtility.ParseDate("2024-02-30"));
        }
    }
}
