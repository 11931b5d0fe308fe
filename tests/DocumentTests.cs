/*
 * Integration tests drive the knowledge-document pages of the portal over HTTP with signed-in
 * Portal sessions, then check the effects by querying the database through Portal.Count and
 * Portal.Scalar. Most tests first build a document with AddDocument, which uploads a pending
 * attachment and then posts the new-document form in the same session. They then read back its
 * number, attachment id or view columns with the small query helpers. Subjects and file names
 * carry a fresh Uid, so queries by subject or file name pick out only the rows this run created.
 * The Paging test skips the web layer and calls the stored procedure over its own SqlConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Eip.Tests
{
    // 知识文档：新建、修改、审核、附件上传/下载/删除、导出、搜索与列表、阅读日志、分页过程 Paging
    public class DocumentTests
    {
        /// <summary>
        /// Query string of the new-document form; the edit tests reuse it with flag=update and the
        /// document number appended.
        /// </summary>
        const string Add = "km_info_add.aspx?app_no=2&mod_no=3&mod_name=km_mypubinfo";

        /// <summary>
        /// First 8 hex digits of a new Guid, used to make subjects and file names distinct on every
        /// call.
        /// </summary>
        static string Uid() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Reads its arguments as alternating key and value, so Form("a", "1", "b", "2") gives a→1
        /// and b→2. A repeated key keeps its last value, and an odd count throws when the missing
        /// value is indexed.
        /// </summary>
        static Dictionary<string, string> Form(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        // 经 km_info_upload_frame 打开的 upload.aspx 上传附件（edid 为空则为待传附件）
        static string Upload(Portal p, string edid, string name, byte[] data)
        {
            // The frame page embeds upload.aspx with its own query string, and the pattern
            // captures that query. It is HTML-decoded below so that &amp; separators become &
            // before being appended to the post URL. If the frame has no such src, the capture is
            // empty and only UploadID is sent.
            string src = Regex.Match(p.Get("km_info_upload_frame.aspx?mod_name=km_mypubinfo&flag=&edid=" + edid), "src=\"upload.aspx\\?([^\"]*)\"").Groups[1].Value;
            // A fresh UploadID is made for every call, and the file goes in the uploadFile field
            // as text/plain alongside the btnUpload button value.
            return p.Post("upload.aspx?UploadID=" + Uid() + "&" + WebUtility.HtmlDecode(src), Form("btnUpload", "上传"), "uploadFile", name, data, "text/plain");
        }

        // 先上传待传附件，再保存新建表单（隐藏字段 dtfid 带上待传附件）；返回新文档号
        static int AddDocument(Portal p, string subject, string readers, string file)
        {
            // With an empty edid the upload becomes a pending file in this session; the form
            // posted next names no file, so the attachment the tests look for comes from this
            // step.
            Upload(p, "", file, Encoding.UTF8.GetBytes("内容" + file));
            // Types and their names are ;-separated lists. Readers are id|name pairs separated by
            // ;, which the tests expect stored as ,33,34,. The body is HTML that is expected back
            // entity-encoded.
            p.Post(Add, Form("subject", subject, "km_typesid", "22;23", "km_types", "软件开发;网络技术", "safe_level", "112", "reader_listid", readers, "content", "<P>Hello <B>World</B></P>"));
            // The subject is unique through Uid, so the largest edid carrying it is the document
            // just created.
            return Portal.Count("select max(edid) from eip_doc_info where subject=@s", "@s", subject);
        }

        /// <summary>
        /// Largest attachment id of a document; for a document made by AddDocument this is the
        /// attachment it uploaded.
        /// </summary>
        static int Difid(int edid) { return Portal.Count("select max(difid) from eip_doc_info_files where edid=@e", "@e", edid); }
        /// <summary>
        /// Reads one column of eip_doc_info_view for a document; the column name is placed into the
        /// SQL text itself, and the tests pass only fixed names.
        /// </summary>
        static object Doc(string column, int edid) { return Portal.Scalar("select " + column + " from eip_doc_info_view where edid=@e", "@e", edid); }
        /// <summary>
        /// ids may be a comma-separated list, which the export test uses to approve two documents
        /// in one request.
        /// </summary>
        static string Approve(Portal p, string ids) { return p.Get("km_info_check.aspx?app_no=2&mod_no=4&mod_name=km_checkpubinfo&id=" + ids); }

        static object Content(int edid, string file)
        {
            return Portal.Scalar("select c.content from eip_doc_info_files f join eip_doc_info_files_content c on c.difid=f.difid where f.edid=@e and f.filename=@f", "@e", edid, "@f", file);
        }

        /// <summary>
        /// Counts history rows of one document whose remark matches exactly, for example 修改, 审核 or
        /// 下载附件: followed by a file name; the edid is bound as a string here.
        /// </summary>
        static int History(int edid, string remark)
        {
            return Portal.Count("select count(*) from eip_doc_info_reader_history where edid=@e and remark=@r", "@e", edid.ToString(), "@r", remark);
        }

        [Fact]
        public void AddDocument_StoresTypesReadersBodyAndMovesThePendingAttachment()
        {
            Portal p = Portal.SignIn();
            string s = "doc" + Uid();
            // The upload answer sets window.returnValue, and the new-document form fetched next
            // already lists the pending file before anything is saved.
            Assert.Contains("window.returnValue=\"", Upload(p, "", "p" + s + ".txt", new byte[] { 1 }));
            Assert.Contains("p" + s + ".txt", p.Get(Add));
            int edid = AddDocument(p, s, "33|super;34|zhang", s + ".txt");
            Assert.Equal(2, Portal.Count("select count(*) from eip_doc_info_kmtype where edid=@e", "@e", edid));
            Assert.Equal(",33,34,", Doc("readerlist", edid));
            Assert.Equal("&lt;P&gt;Hello &lt;B&gt;World&lt;/B&gt;&lt;/P&gt;", Doc("doc_text", edid));
            Assert.Equal("系统管理员", Doc("publisher", edid));
            Assert.Equal(Encoding.UTF8.GetBytes("内容" + s + ".txt"), Content(edid, s + ".txt"));
            // The pattern %s.txt also matches the earlier "p" + s + ".txt" upload. Both pending
            // files must therefore have left the unflagged state (flag null or 0) once the
            // document was saved.
            Assert.Equal(0, Portal.Count("select count(*) from eip_doc_temp_files where filename like @f and isnull(flag,0)=0", "@f", "%" + s + ".txt"));
        }

        [Fact]
        public void EditDocument_ReplacesTypesAndReadersAndLogsTheChange()
        {
            Portal p = Portal.SignIn();
            string s = "doc" + Uid();
            int edid = AddDocument(p, s, "33|super;34|zhang", s + ".txt");
            string edit = Add + "&flag=update&edid=" + edid;
            Assert.Contains(s + ".txt", p.Get(edit));
            // The edit narrows types to 22 and readers to 33. The body holds one image with an
            // absolute ShowImgFromDatabase address and one relative image.
            p.Post(edit, Form("subject", s + "b", "km_typesid", "22", "safe_level", "111", "reader_listid", "33|super", "content", "<img src=\"http://h/UploadImage/ShowImgFromDatabase.aspx?id=1\"><img src=\"b.png\">"));
            Assert.Equal(new object[] { s + "b", ",软件开发,", ",33," }, new[] { Doc("subject", edid), Doc("typelistname", edid), Doc("readerlist", edid) });
            // The host part of the absolute image address is expected to be stripped to a relative
            // UploadImage path, while b.png stays as posted; both are stored entity-encoded.
            Assert.Equal("&lt;img src=&quot;UploadImage/ShowImgFromDatabase.aspx?id=1&quot;&gt;&lt;img src=&quot;b.png&quot;&gt;", Doc("doc_text", edid));
            // The edit must write exactly one 修改 entry to the reader history.
            Assert.Equal(1, History(edid, "修改"));
        }

        [Fact]
        public void ApproveDocument_SetsTheStatusAndLogsIt()
        {
            Portal p = Portal.SignIn();
            int edid = AddDocument(p, "doc" + Uid(), "33|super", Uid() + ".txt");
            // A reply containing self.close() is taken as the approval having gone through.
            Assert.Contains("self.close()", Approve(p, edid.ToString()));
            Assert.Equal("已审核", Doc("statusname", edid));
            Assert.Equal(1, History(edid, "审核"));
        }

        [Fact]
        public void EditingAnApprovedDocument_IsRefusedToOrdinaryUsers()
        {
            string s = "doc" + Uid();
            int edid = AddDocument(Portal.SignIn(), s, "33|super;34|zhang", s + ".txt");
            Approve(Portal.SignIn(), edid.ToString());
            // zhang is a reader of the document but not its publisher; after approval his edit
            // post is refused and the subject stays as created.
            string page = Portal.SignIn("zhang", "zhang").Post(Add + "&flag=update&edid=" + edid, Form("subject", "changed", "safe_level", "111"));
            Assert.Contains("已经审核的不能修改！", page);
            Assert.Equal(s, Doc("subject", edid));
        }

        [Fact]
        public void DownloadAttachment_IsAllowedToReadersOnly()
        {
            Portal super = Portal.SignIn(), zhang = Portal.SignIn("zhang", "zhang");
            string f = Uid() + ".txt";
            // own lists only reader 33 (super) and shared only reader 34 (zhang); both are
            // published by super.
            int own = AddDocument(super, "doc" + Uid(), "33|super", f), shared = AddDocument(super, "doc" + Uid(), "34|zhang", Uid() + ".txt");
            string url = "km_info_doc_download.aspx?mod_no=3&mod_name=km_mypubinfo&app_no=2&edid=";
            Assert.Equal(Encoding.UTF8.GetBytes("内容" + f), super.GetBytes(url + own + "&id=" + Difid(own)));
            Assert.Equal(1, History(own, "下载附件:" + f));
            // zhang is not in the reader list of own, so the download page answers with the
            // refusal text instead of the file.
            Assert.Contains("您没有下载权限", zhang.Get(url + own + "&id=" + Difid(own)));
            Assert.StartsWith("内容", Encoding.UTF8.GetString(zhang.GetBytes(url + shared + "&id=" + Difid(shared))));
            // Asking under shared's edid for own's attachment id must not hand out own's content,
            // so the attachment has to be checked against the document named in the request.
            Assert.DoesNotContain("内容" + f, Encoding.UTF8.GetString(zhang.GetBytes(url + shared + "&id=" + Difid(own))));
        }

        [Fact]
        public void DeleteAttachment_RemovesStoredAndPendingFilesAndLogsTheName()
        {
            Portal p = Portal.SignIn();
            string f = Uid() + ".txt";
            int edid = AddDocument(p, "doc" + Uid(), "33|super", f), difid = Difid(edid);
            // Through the km_checkpubinfo module zhang is refused, and the attachment row checked
            // next is still present.
            Assert.Contains("您没有删除权限", Portal.SignIn("zhang", "zhang").Get("km_info_doc_del.aspx?mod_name=km_checkpubinfo&edid=" + edid + "&id=" + difid));
            Assert.Equal(1, Portal.Count("select count(*) from eip_doc_info_files where difid=@d", "@d", difid));
            Assert.Contains("window.close()", p.Get("km_info_doc_del.aspx?mod_name=km_mypubinfo&edid=" + edid + "&id=" + difid));
            // Both the attachment row and its stored content must be gone, so their two counts add
            // up to zero.
            Assert.Equal(0, Portal.Count("select count(*) from eip_doc_info_files where difid=@d", "@d", difid) + Portal.Count("select count(*) from eip_doc_info_files_content where difid=@d", "@d", difid));
            // This history entry uses the full-width colon ：, unlike the ASCII colon in the
            // download entry.
            Assert.Equal(1, History(edid, "删除附件：" + f));
            // A pending upload reports its dtfid in window.returnValue; deleting with an empty
            // edid treats id as that dtfid and removes the temp row.
            string dtfid = Regex.Match(Upload(p, "", f, new byte[] { 1 }), "returnValue=\"(\\d+)\"").Groups[1].Value;
            p.Get("km_info_doc_del.aspx?mod_name=km_mypubinfo&edid=&id=" + dtfid);
            Assert.Equal(0, Portal.Count("select count(*) from eip_doc_temp_files where dtfid=@d", "@d", dtfid));
        }

        [Fact]
        public void UploadOntoADocument_StoresTheFilePlainOrZipped()
        {
            Portal p = Portal.SignIn();
            string f = Uid() + ".txt", z = Uid() + ".txt";
            int edid = AddDocument(p, "doc" + Uid(), "33|super", Uid() + ".txt");
            // Uploading through upload.aspx onto an existing document stores the bytes unchanged.
            Upload(p, edid.ToString(), f, new byte[] { 7, 8 });
            Assert.Equal(new byte[] { 7, 8 }, Content(edid, f));
            // km_info_upload.aspx with a file1 field stores the file zipped: the stored content
            // starts with the zip signature PK, although 100 zero bytes were sent.
            p.Post("km_info_upload.aspx?mod_name=km_mypubinfo&flag=&edid=" + edid, Form(), "file1", z, new byte[100]);
            Assert.Equal("PK", Encoding.ASCII.GetString((byte[])Content(edid, z), 0, 2));
            // With an empty edid the same page makes a pending file instead and answers with its
            // dtfid, expected to be the newest temp row with that file name.
            string page = p.Post("km_info_upload.aspx?mod_name=km_mypubinfo&flag=&edid=", Form(), "file1", f, new byte[10]);
            Assert.Contains("window.returnValue=\"" + Portal.Count("select max(dtfid) from eip_doc_temp_files where filename=@f", "@f", f) + "\"", page);
        }

        [Fact]
        public void Export_WritesTheAttachmentsOfApprovedDocumentsTheUserMayRead()
        {
            Portal super = Portal.SignIn(), zhang = Portal.SignIn("zhang", "zhang");
            string fa = Uid() + ".txt", fb = Uid() + ".txt";
            int a = AddDocument(super, "doc" + Uid(), "33|super", fa), b = AddDocument(super, "doc" + Uid(), "34|zhang", fb);
            Approve(super, a + "," + b);
            string page = super.Get("km_info_export.aspx?app_no=3&mod_no=6&mod_name=km_all");
            // The export page names the directory it wrote to. Each file there is named by the
            // document number followed by the attachment name, so document 12 with x.txt gives
            // 12x.txt.
            string dir = Regex.Match(page, "在路径： (\\S+) 下成功生成\\d+个文件").Groups[1].Value;
            Assert.Equal("内容" + fa, File.ReadAllText(Path.Combine(dir, a + fa)));
            // Both exported files are deleted before zhang exports, so the checks below see only
            // what zhang's export wrote.
            foreach (string old in new[] { a + fa, b + fb }) File.Delete(Path.Combine(dir, old));
            // Both documents carry type 软件开发, but zhang may read only b, so only b's file should
            // be written.
            Assert.Contains("成功生成", zhang.Get("km_info_export.aspx?treetypeid=" + Uri.EscapeDataString("软件开发")));
            Assert.True(File.Exists(Path.Combine(dir, b + fb)));
            // Neither a's file nor a's file name under b's number may appear.
            Assert.False(File.Exists(Path.Combine(dir, a + fa)) || File.Exists(Path.Combine(dir, b + fa)));
            File.Delete(Path.Combine(dir, b + fb));
        }

        [Fact]
        public void ListsAndSearch_RunToTheLicenceMessage()
        {
            Portal p = Portal.SignIn();
            string form = p.Get("index_nav.aspx?mod_name=km_seach&app_no=3&mod_no=7");
            Assert.Contains("action=\"index_search_results.aspx\"", form);
            Assert.Contains("name=\"mod_no\" value=\"7\"", form);
            // Each of these list, map, search and read-log pages is expected to end at the 系统未注册
            // message for the default sign-in.
            foreach (string url in new[] { "index_kmpub.aspx?app_no=2&mod_no=3&mod_name=km_mypubinfo", "index_kmpub.aspx?app_no=2&mod_no=4&mod_name=km_checkpubinfo",
                "index_kmpub.aspx?app_no=2&mod_no=5&mod_name=km_share", "index_kmmap.aspx?app_no=3&mod_no=6&mod_name=km_all&treetypeid=" + Uri.EscapeDataString("软件开发"),
                "index_search_results.aspx?search_text=Hello+World&KeyMatch=2&keyInclude=3&notInclude=&pubdate=30&app_no=3&mod_no=7&mod_name=km_seach",
                "km_detail_readlog.aspx?modname=km&edid=1" })
                Assert.Contains("系统未注册", p.Get(url));
            // zhang lacks the approval right and gets a permission message on the approval list
            // instead.
            Assert.Contains("您没有审核权限", Portal.SignIn("zhang", "zhang").Get("index_kmpub.aspx?app_no=2&mod_no=4&mod_name=km_checkpubinfo"));
        }

        [Fact]
        public void ReadLogMessagePage_FramesTheEncodedUrl()
        {
            // The sUrl value ends with a quote and an onload attribute; the page must HTML-encode
            // it inside the frame src so the quote cannot close the attribute.
            string page = Portal.SignIn().Get("km_detail_readlog_msg.aspx?sUrl=" + Uri.EscapeDataString("km_detail_readlog.aspx?modname=km&edid=1\" onload=\"x"));
            Assert.Contains("src=\"km_detail_readlog.aspx?modname=km&amp;edid=1&quot; onload=&quot;x\"", page);
        }

        // 与网格 DataGridPager_v21 相同的调用：存储过程 Paging，参数名与 SqlDbType 相同；idName 为旧式调用才带
        static List<object[]> Paging(SqlConnection con, int getCount, int page, string order, string idName, string where)
        {
            SqlCommand comm = new SqlCommand("Paging", con);
            comm.CommandType = CommandType.StoredProcedure;
            comm.Parameters.Add("@tableName", SqlDbType.VarChar).Value = "eip_doc_info_view";
            comm.Parameters.Add("@showFields", SqlDbType.VarChar).Value = "edid,subject,statusname,edid";
            comm.Parameters.Add("@orderField", SqlDbType.VarChar).Value = order;
            // A page size of 2 over the three rows inserted by the test gives a full first page
            // and a one-row second page.
            comm.Parameters.Add("@PageSize", SqlDbType.Int).Value = 2;
            comm.Parameters.Add("@PageIndex", SqlDbType.Int).Value = page;
            comm.Parameters.Add("@GetRecordCount", SqlDbType.Int).Value = getCount;
            // OrderType 1 is expected to sort by orderField descending, since the first row of
            // page 1 must be the largest edid.
            comm.Parameters.Add("@OrderType", SqlDbType.Int).Value = 1;
            comm.Parameters.Add("@strWhere", SqlDbType.VarChar).Value = where;
            // A null idName leaves the parameter out, while any other value, an empty string
            // included, sends it.
            if (idName != null) comm.Parameters.Add("@idName", SqlDbType.VarChar).Value = idName;
            var rows = new List<object[]>();
            using (SqlDataReader dr = comm.ExecuteReader())
                while (dr.Read())
                {
                    object[] row = new object[dr.FieldCount];
                    dr.GetValues(row);
                    // For a count call every row is replaced by its Total column alone; the
                    // indexer throws if the result has no column of that name.
                    rows.Add(getCount == 1 ? new object[] { dr["Total"] } : row);
                }
            return rows;
        }

        [Fact]
        public void Paging_ReturnsTheCountAsTotalAndOnePageOfRows_InBothCallForms()
        {
            string s = "pg" + Uid();
            // The rows are inserted directly, without the pages, and the where filter below
            // expects all three to read 未审核.
            for (int i = 0; i < 3; i++) Portal.Scalar("insert into eip_doc_info (subject, ue_id, safe_level) values (@s, 33, 111)", "@s", s);
            int last = Portal.Count("select max(edid) from eip_doc_info where subject=@s", "@s", s), low = Portal.Count("select min(edid) from eip_doc_info where subject=@s", "@s", s);
            // The where text goes to the procedure as a filter string; the Uid in the subject
            // makes it match only these three rows.
            string where = "subject like '%" + s + "%' and statusname like '未审核'";
            using (SqlConnection con = new SqlConnection(Portal.ConnectionString))
            {
                con.Open();
                foreach (string idName in new[] { null, "edid" })
                {
                    // The count call passes null for the new form and an empty idName for the old
                    // one, and expects Total to be 3.
                    Assert.Equal(3, Convert.ToInt32(Paging(con, 1, 1, "edid", idName == null ? null : "", where)[0][0]));
                    List<object[]> first = Paging(con, 0, 1, "edid", idName, where), second = Paging(con, 0, 2, "edid", idName, where);
                    // showFields names edid twice, so each row has four values; with descending
                    // order the first row is the largest edid.
                    Assert.Equal(new object[] { last, s, "未审核", last }, first[0]);
                    Assert.Equal(new[] { 2, 1 }, new[] { first.Count, second.Count });
                    // The second page holds the one remaining row, the smallest edid.
                    Assert.Equal(low, second[0][0]);
                }
                // An empty orderField still yields a first page of two rows.
                Assert.Equal(2, Paging(con, 0, 1, "", null, where).Count);
            }
        }
    }
}
