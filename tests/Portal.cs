/*
 * Acts as a browser against the running portal and as a direct reader of its database. Each
 * instance keeps one HttpClient with its own cookie container, so the session made by SignIn
 * carries through later Get and Post calls. The static Scalar and Count helpers open a new
 * connection for each query.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Eip.Tests
{
    // 像用户一样经 HTTP 使用运行中的门户；数据库经 SQL Server 替身读取
    public class Portal
    {
        /// <summary>
        /// The EIP_URL and EIP_CS environment variables override both targets, and the values here
        /// apply only when those variables are unset.
        /// </summary>
        public static readonly string Url = Environment.GetEnvironmentVariable("EIP_URL") ?? "http://127.0.0.1:8080/";
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("EIP_CS") ?? "server=127.0.0.1,1433;database=eip;uid=eip;pwd=eip;Encrypt=false";
        readonly HttpClient http;

        public Portal()
        {
            // Redirects are followed automatically, so a post that ends in a redirect returns the
            // final page's text.
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true }) { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromSeconds(100) };
        }

        public static Portal SignIn(string login = "super", string password = "super")
        {
            Portal p = new Portal();
            string page = p.Post("login.aspx", new Dictionary<string, string> { { "login_name", login }, { "password", password } });
            // A successful sign-in leads to a page containing index_head.aspx. Otherwise the reply
            // is put into the exception message.
            if (!page.Contains("index_head.aspx")) throw new Exception("sign-in failed: " + page);
            return p;
        }

        public string Get(string path)
        {
            // This blocks on the task's result, so a failing status surfaces as an
            // AggregateException.
            return http.GetStringAsync(path).Result;
        }

        // 先打开页面取得其隐藏字段（__VIEWSTATE 使 IsPostBack 为真），再提交表单
        public string Post(string path, IDictionary<string, string> fields, string fileField = null, string fileName = null, byte[] file = null, string contentType = "application/octet-stream")
        {
            // Without a file no file part is sent. With one, it travels as a single part under
            // fileField.
            return PostFiles(path, fields, contentType, file == null ? new Tuple<string, string, byte[]>[0] : new[] { Tuple.Create(fileField, fileName, file) });
        }

        // 文件部分如浏览器一样带 Content-Type（页面读 PostedFile.ContentType）
        public string PostFiles(string path, IDictionary<string, string> fields, string contentType, params Tuple<string, string, byte[]>[] files)
        {
            var form = new MultipartFormDataContent();
            // Only hidden inputs written with their attributes in the order type, name, id, value
            // are picked up. A field the caller supplies replaces the page's value instead of
            // being sent twice.
            foreach (Match m in Regex.Matches(Get(path), "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                if (!fields.ContainsKey(m.Groups[1].Value)) form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
            foreach (var f in fields) form.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                var c = new ByteArrayContent(f.Item3);
                c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
                // Every file part carries the one given content type, along with its field name
                // and file name.
                form.Add(c, f.Item1, f.Item2);
            }
            return http.PostAsync(path, form).Result.Content.ReadAsStringAsync().Result;
        }

        public byte[] GetBytes(string path)
        {
            return http.GetByteArrayAsync(path).Result;
        }

        public static object Scalar(string sql, params object[] nameValues)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                con.Open();
                SqlCommand cmd = new SqlCommand(sql, con);
                // Arguments come in name and value pairs; for example, "@e", 5 adds the parameter
                // @e with the value 5.
                for (int i = 0; i < nameValues.Length; i += 2) cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                return cmd.ExecuteScalar();
            }
        }

        public static int Count(string sql, params object[] nameValues)
        {
            // Convert.ToInt32 turns a null result into 0. A one-column select yields its value
            // directly, which the tests use to read ids.
            return Convert.ToInt32(Scalar(sql, nameValues));
        }
    }
}
