/*
 * Drives the notice module of the running portal over HTTP as the super user and confirms each
 * outcome by querying the database directly. The helpers build on one another: Upload stores a
 * pending attachment and returns its id, and Add posts a new notice carrying that id and looks up
 * the new edid by its subject. History counts reader-history rows that have a given remark. Each
 * test creates its own notices under a fresh subject, so no test relies on another's data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Eip.Tests
{
    // 通知公告：以超级用户经列表按钮所开的页面新增（先上传附件）、修改、查看、审核、下载、删附件、删除
    public class NoticeTests
    {
        /// <summary>
        /// This query string is appended to the list, add, check and delete page URLs and names the
        /// notice_pub module that those pages act on.
        /// </summary>
        const string Q = "app_no=1&mod_no=1&mod_name=notice_pub";
        /// <summary>
        /// Upload sends these bytes, and the download test compares the downloaded body against
        /// them byte for byte.
        /// </summary>
        static readonly byte[] File = Encoding.UTF8.GetBytes("notice attachment");

        // 经新增页的上传按钮所开的 km_info_upload_frame 内的 upload.aspx 上传一个待传附件，返回其 dtfid
        static string Upload(Portal p)
        {
            // The frame page embeds an iframe whose src carries the query string for upload.aspx,
            // and that string is captured still HTML-encoded.
            string src = Regex.Match(p.Get("km_info_upload_frame.aspx?mod_name=notice_pub&edid=&flag="), "src=\"upload.aspx\\?([^\"]*)\"").Groups[1].Value;
            // HtmlDecode turns attribute entities such as &amp; back into plain separators before
            // the query is reused. Each upload gets a fresh UploadID, and the file goes in the
            // uploadFile field as n.txt, the name that later tests look for.
            string page = p.Post("upload.aspx?UploadID=" + Guid.NewGuid() + "&" + System.Net.WebUtility.HtmlDecode(src), new Dictionary<string, string> { { "btnUpload", "上传" } }, "uploadFile", "n.txt", File);
            // A successful upload answers with returnValue="digits", and those digits are the
            // temporary file id (dtfid). Asserting first makes the test fail here instead of
            // returning an empty id.
            Assert.Matches("returnValue=\"\\d+\"", page);
            return Regex.Match(page, "returnValue=\"(\\d+)\"").Groups[1].Value;
        }

        // 新增一则只给 zhang 看的通知（可带待传附件），返回 edid
        static int Add(Portal p, string subject, string dtfid = "")
        {
            // The only reader is looked up by login name, and the reader list is then posted as
            // "id|zhang".
            string zhang = Portal.Scalar("select ue_id from eip_united_employee where login_name='zhang'").ToString();
            // Callers pass the dtfid with a leading comma, for example ",17". The default empty
            // string adds a notice with no attachment.
            string page = p.Post("km_note_add.aspx?" + Q, new Dictionary<string, string> { { "subject", subject }, { "content", "<p>Body <b>X</b></p>" }, { "safe_level", "112" }, { "reader_listid", zhang + "|zhang" }, { "reader_listname", "张三" }, { "dtfid", dtfid } });
            // self.close() in the reply is the success signal for the save.
            Assert.Contains("self.close()", page);
            // Count converts the first column of the first row to an int, so selecting edid yields
            // the id itself. The random subject makes that row unique.
            return Portal.Count("select edid from eip_news_info where subject=@s", "@s", subject);
        }

        /// <summary>
        /// Eight hex characters from a new GUID keep subjects unique across runs, so a lookup by
        /// subject finds only this test's notice.
        /// </summary>
        static string NewSubject() { return "通知" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        static int History(int edid, string remark)
        {
            // The remark is matched exactly, so a remark that differs in punctuation counts as
            // zero.
            return Portal.Count("select count(*) from eip_news_info_reader_history where edid=@e and remark=@r", "@e", edid.ToString(), "@r", remark);
        }

        /// <summary>
        /// The list page renders its heading and then the licence message. The notice_new module
        /// (mod_no 2) lists in the same way.
        /// </summary>
        [Fact]
        public void List_RunsToTheLicenceMessage()
        {
            Portal p = Portal.SignIn();
            string page = p.Get("index_kmnote.aspx?" + Q);
            Assert.Contains("通知公告", page);
            Assert.Contains("系统未注册", page);
            Assert.Contains("更新公告", p.Get("index_kmnote.aspx?mod_name=notice_new&app_no=1&mod_no=2"));
        }

        [Fact]
        public void Add_StoresTheNoticeItsReaderAndTheUploadedAttachment()
        {
            Portal p = Portal.SignIn();
            string dtfid = Upload(p);
            // The add page, opened in the same session after the upload, already links the pending
            // file by its dtfid.
            Assert.Contains("&id=" + dtfid + "\"", p.Get("km_note_add.aspx?" + Q));
            string subject = NewSubject();
            int edid = Add(p, subject, "," + dtfid);
            // Content is stored HTML-encoded, so <b> becomes &lt;b&gt;. The row is also stored
            // unapproved (status '0'), with news_type 1 and ue_id 33.
            Assert.Contains("Body &lt;b&gt;X", (string)Portal.Scalar("select doc_text from eip_news_info where edid=@e and status='0' and news_type=1 and ue_id=33", "@e", edid));
            Assert.Equal(1, Portal.Count("select count(*) from eip_news_info_reader r join eip_united_employee e on e.ue_id=r.ue_id where r.edid=@e and e.login_name='zhang'", "@e", edid));
            Assert.Equal(1, Portal.Count("select count(*) from eip_news_info_files f join eip_news_info_files_content c on c.difid=f.difid where f.edid=@e and f.filename='n.txt'", "@e", edid));
            // Selecting flag through Count returns the flag value itself, which must be 1 once the
            // notice that uses the file has been saved.
            Assert.Equal(1, Portal.Count("select flag from eip_doc_temp_files where dtfid=@d", "@d", int.Parse(dtfid)));
        }

        [Fact]
        public void Edit_UpdatesTheNoticeReplacesItsReadersAndLogsIt()
        {
            Portal p = Portal.SignIn();
            string subject = NewSubject();
            int edid = Add(p, subject);
            string url = "km_note_add.aspx?" + Q + "&flag=update&edid=" + edid;
            Assert.Contains(subject, p.Get(url));
            // Posting an empty reader_listid removes every reader, and the image tag in the new
            // content is stored encoded too.
            Assert.Contains("self.close()", p.Post(url, new Dictionary<string, string> { { "subject", subject + "改" }, { "content", "<p>New<img src=\"a.png\"></p>" }, { "safe_level", "111" }, { "reader_listid", "" } }));
            Assert.Equal(1, Portal.Count("select count(*) from eip_news_info where edid=@e and subject=@s and safe_level=111 and doc_text like '%New&lt;img src=&quot;a.png&quot;%'", "@e", edid, "@s", subject + "改"));
            Assert.Equal(0, Portal.Count("select count(*) from eip_news_info_reader where edid=@e", "@e", edid));
            Assert.Equal(1, History(edid, "修改"));
        }

        [Fact]
        public void Detail_ShowsTheNoticeWithItsAttachmentAndLogsTheRead()
        {
            Portal p = Portal.SignIn();
            string subject = NewSubject();
            int edid = Add(p, subject, "," + Upload(p));
            // The detail page decodes the stored content back to markup and links the attachment
            // by its name. The check link appears because the notice is still unapproved.
            string page = p.Get("km_note_detail.aspx?mod_no=1&app_no=1&modname=notice_pub&flag=detail&edid=" + edid);
            Assert.Contains(subject, page);
            Assert.Contains("<p>Body <b>X</b></p>", page);
            Assert.Contains(">n.txt</a>", page);
            Assert.Contains("km_note_check.aspx?edid=" + edid, page);
            Assert.Equal(1, History(edid, "阅读"));
        }

        [Fact]
        public void Check_ApprovesTheNoticeAndLogsIt()
        {
            Portal p = Portal.SignIn();
            int edid = Add(p, NewSubject());
            // Approval is a plain GET with the notice id. It sets status to '1' and logs one
            // approval entry, after which the detail page no longer offers the check link.
            Assert.Contains("self.close()", p.Get("km_note_check.aspx?" + Q + "&id=" + edid));
            Assert.Equal("1", Portal.Scalar("select status from eip_news_info where edid=@e", "@e", edid));
            Assert.Equal(1, History(edid, "审核"));
            Assert.DoesNotContain("km_note_check.aspx", p.Get("km_note_detail.aspx?mod_no=1&app_no=1&modname=notice_pub&flag=detail&edid=" + edid));
            // 超级用户修改已审核的通知：发布人不变
            string publisher = (string)Portal.Scalar("select publisher from eip_news_info where edid=@e", "@e", edid);
            Assert.NotEqual("", publisher);
            // The super user's edit of an approved notice posts checkflag 1, and the publisher
            // read just before it must survive the update.
            Assert.Contains("self.close()", p.Post("km_note_add.aspx?" + Q + "&flag=update&edid=" + edid, new Dictionary<string, string> { { "subject", "改" + edid }, { "content", "<p>New</p>" }, { "safe_level", "111" }, { "checkflag", "1" } }));
            Assert.Equal(publisher, Portal.Scalar("select publisher from eip_news_info where edid=@e and subject=@s", "@e", edid, "@s", "改" + edid));
            // 有修改权的普通员工改已审核的通知：被拒
            Assert.Contains("已经审核的不能修改！", Portal.SignIn("zhang", "zhang").Post("km_note_add.aspx?" + Q + "&flag=update&edid=" + edid, new Dictionary<string, string> { { "subject", "张改" + edid }, { "content", "x" }, { "safe_level", "111" } }));
            // The edit posted from zhang's own session was refused, so no notice may carry its
            // subject.
            Assert.Equal(0, Portal.Count("select count(*) from eip_news_info where subject=@s", "@s", "张改" + edid));
        }

        [Fact]
        public void Download_SendsTheAttachmentAndLogsItWithTheTimeOfDay()
        {
            Portal p = Portal.SignIn();
            int edid = Add(p, NewSubject(), "," + Upload(p));
            // As in Add, Count on a one-column select returns the value itself, here the
            // attachment's difid.
            int difid = Portal.Count("select difid from eip_news_info_files where edid=@e", "@e", edid);
            Assert.Equal(File, p.GetBytes("km_note_doc_download.aspx?mod_no=1&mod_name=notice_pub&app_no=1&edid=" + edid + "&id=" + difid));
            // The remark holds the file name after an ASCII colon. reader_date must lie within an
            // hour, either way, of the database's current local timestamp.
            Assert.Equal(1, Portal.Count("select count(*) from eip_news_info_reader_history where edid=@e and remark='下载附件:n.txt' and abs(extract(epoch from reader_date - localtimestamp)) < 3600", "@e", edid.ToString()));
        }

        [Fact]
        public void DocDel_RemovesTheAttachmentAndLogsItsName()
        {
            Portal p = Portal.SignIn();
            int edid = Add(p, NewSubject(), "," + Upload(p));
            int difid = Portal.Count("select difid from eip_news_info_files where edid=@e", "@e", edid);
            // This page signals success with window.close() rather than self.close().
            Assert.Contains("window.close()", p.Get("km_note_doc_del.aspx?edid=" + edid + "&id=" + difid + "&mod_name=notice_pub"));
            Assert.Equal(0, Portal.Count("select count(*) from eip_news_info_files_content where difid=@d", "@d", difid));
            Assert.Equal(0, Portal.Count("select count(*) from eip_news_info_files where edid=@e", "@e", edid));
            // Unlike the download entry, this remark puts a full-width colon before the file name,
            // and History matches it exactly.
            Assert.Equal(1, History(edid, "删除附件：n.txt"));
        }

        [Fact]
        public void Delete_RemovesTheNoticeWithItsReadersAndFiles()
        {
            Portal p = Portal.SignIn();
            int edid = Add(p, NewSubject(), "," + Upload(p));
            Assert.Contains("self.close()", p.Get("km_note_delete.aspx?" + Q + "&id=" + edid));
            // One query sums the notice, reader and file counts for the edid, so a row left behind
            // in any of the three tables makes the sum non-zero.
            Assert.Equal(0, Portal.Count("select (select count(*) from eip_news_info where edid=@e)+(select count(*) from eip_news_info_reader where edid=@e)+(select count(*) from eip_news_info_files where edid=@e)", "@e", edid));
            Assert.Equal(1, History(edid, "删除"));
            int other = Add(p, NewSubject());
            // The second notice is moved to notice_new while the URL still names notice_pub, and
            // Scalar's return value from the update is ignored. zhang's delete is then refused,
            // and the row must remain.
            Portal.Scalar("update eip_news_info set mod_name='notice_new' where edid=@e", "@e", other);
            Assert.Contains("您没有删除权限", Portal.SignIn("zhang", "zhang").Get("km_note_delete.aspx?" + Q + "&id=" + other));
            Assert.Equal(1, Portal.Count("select count(*) from eip_news_info where edid=@e", "@e", other));
        }

        [Fact]
        public void Mistakes_NotSignedInSavesNothingAndDocDelWithoutIdDeletesNothing()
        {
            string subject = NewSubject();
            // A fresh Portal has no session cookie, and Post still fetches the page for its hidden
            // fields before posting.
            string page = new Portal().Post("km_note_add.aspx?" + Q, new Dictionary<string, string> { { "subject", subject }, { "content", "x" }, { "safe_level", "111" } });
            Assert.Contains("login.aspx", page);
            Assert.Equal(0, Portal.Count("select count(*) from eip_news_info where subject=@s", "@s", subject));
            // Without an id, the attachment-delete page reports a parameter error instead of
            // deleting anything.
            Assert.Contains("参数错误", Portal.SignIn().Get("km_note_doc_del.aspx?edid=1&mod_name=notice_pub"));
        }
    }
}
