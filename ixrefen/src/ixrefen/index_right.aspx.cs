/*
 * Builds the HTML for a home-page panel from three SQL queries, after checking that the session is
 * logged in. The panel holds the newest notice the user may read, shown as a title, date, inline
 * frame and more link, plus a short list of the notices after it and a list of the latest
 * documents the user may read. Page_Load opens one connection and reuses one command, whose @ue_id
 * parameter stays attached while its text is swapped for each query. The notice results go into
 * public string fields and litNewList, and the document list goes into litNewDoc. Each section
 * falls back to a fixed placeholder table when its query returns no rows.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace ixrefen
{
    /// <summary>
    /// All output is produced in one pass of Page_Load; OnInit attaches that handler.
    /// </summary>
    public class index_right : System.Web.UI.Page
    {
        /// <summary>
        /// HTML-encodes database text before it is placed inside markup, so a subject such as
        /// A&lt;B renders as A&amp;lt;B instead of opening a tag.
        /// </summary>
        private static string strHtml(string str)
        {
            str = System.Web.HttpUtility.HtmlEncode(str);
            return str;
        }

        /// <summary>
        /// Inverse of strHtml: turns entities such as &amp;lt; back into their characters.
        /// </summary>
        private static string strEnHtml(string str)
        {
            str = System.Web.HttpUtility.HtmlDecode(str);
            return str;
        }
        /// <summary>
        /// Public HTML fragments filled by Page_Load; all four stay empty strings when the login
        /// check returns early. newsTitle holds the newest notice's link and date, InfoContent
        /// holds its clickable inline frame or the placeholder, newsContentHref holds the matching
        /// more link, and newsList holds the table that is also copied into litNewList.
        /// </summary>
        public string InfoContent = "";
        public string newsTitle = "";
        public string newsList = "";
        public string newsContentHref = "";
        /// <summary>
        /// Literal controls that receive the notice list and the document list; Page_Load writes
        /// their Text without a null check, so both must exist.
        /// </summary>
        protected System.Web.UI.WebControls.Literal litNewList;
        protected System.Web.UI.WebControls.Literal litNewDoc;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Stays empty unless both session checks pass; it becomes the @ue_id value for every
            // query below.
            string ue_id = "";
            //权限检查
            try
            {
                // Unboxing a missing login entry throws, which lands in the catch below and
                // redirects without the alert. A false value writes an alert and then a script
                // that sends the parent frame to login.aspx.
                if ((bool)Session["login"] != true)
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");

                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // A missing ue_id casts to null, which does not equal the empty string, so only an
                // explicitly empty id is rejected here.
                if ((string)Session["ue_id"] == "")
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");

                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                ue_id = (string)Session["ue_id"];
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            //权限检查
            //得到连接字符串
            String sConnStr = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
            //得得到SQLConnection对象
            SqlConnection conTmp = new SqlConnection();
            // The connection is created before the try so the finally can reach it. The normal
            // path disposes it and sets it to null, so the finally disposes it only when a query,
            // read or parse throws first.
            try
            {
            conTmp.ConnectionString = sConnStr;
            conTmp.Open();


            //得到SQLCommand对象
            SqlCommand comTmp = new SqlCommand();
            comTmp.Connection = conTmp;
            // Added once and kept for all three queries: only CommandText changes, so every
            // statement must keep using the @ue_id name.
            comTmp.Parameters.AddWithValue("@ue_id", ue_id);

            SqlDataReader mdTmp;
            string sqlString = "";
            string mod_key="";
            string mod_no="";
            string app_no = "";
            ///common///
            sqlString = "SELECT top 1 subject, pubdate, publisher, operatedate, doc_text,typelistname,edid,mod_key,mod_no,app_no FROM eip_news_info_view_list  where statusname like '已审核' and ( (ue_id =@ue_id or readerlist like '%,'+@ue_id+',%')  or safe_level  =111) order by edid desc";
           
           
            // Picks the newest (highest edid) notice whose status equals the fixed literal and
            // that the user may see, either as its ue_id, as an entry in readerlist, or because
            // safe_level is 111. The readerlist test wraps the id in commas, so with readerlist
            // ",12,345," the id 345 matches but 34 does not.
            comTmp.CommandText = sqlString;
            comTmp.CommandType = CommandType.Text;
            mdTmp = comTmp.ExecuteReader();
            // Only one row is read. Without one, the else branch puts the placeholder in
            // InfoContent and an unlinked more image in newsContentHref, while newsTitle stays
            // empty.
            if (mdTmp.Read())
            {
                 mod_key=mdTmp["mod_key"].ToString();
                 mod_no = mdTmp["mod_no"].ToString();
                 app_no = mdTmp["app_no"].ToString();
                // The subject is HTML-encoded; mod_no, app_no, mod_key and edid go into the
                // window.open URL as read.
                newsTitle = "<span style='cursor:hand;color: #346699;' class=\"linkash\" onclick=\"window.open('km_note_detail.aspx?mod_no=" + mod_no + "&app_no=" + app_no + "&modname=" + mod_key + "&flag=detail&edid=" + mdTmp["edid"].ToString() + "','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" >" + strHtml(mdTmp["subject"].ToString()) + "</span>";
                // pubdate is turned into text and parsed back with DateTime.Parse, so a null
                // pubdate (empty text) raises FormatException. Only month and day are displayed.
                newsTitle += "&nbsp;&nbsp;[" + System.DateTime.Parse(mdTmp["pubdate"].ToString()).ToString("MM-dd") + "]";

                DateTime old_time = System.DateTime.Parse(mdTmp["pubdate"].ToString());
                DateTime now = System.DateTime.Now;
                TimeSpan ts = now - old_time;
                // TimeSpan.Days truncates toward zero: 2 days 23 hours gives 2 and earns the new
                // icon, while 3 days 1 hour gives 3 and does not. A pubdate in the future gives a
                // negative count and also shows the icon.
                int i = ts.Days;
                if (i < 3)
                {
                    newsTitle += "&nbsp;&nbsp;<img src=\"img/new.gif\" border=0 align=\"absmiddle\">";
                }

                // At first InfoContent holds only the opening clickable span. It is copied into
                // newsContentHref, closed around the more image, before the frame and closing tag
                // are appended, so both fragments open the same detail window.
                InfoContent = "<span style='cursor:hand;color: #346699;' class=\"linkash\" onclick=\"window.open('km_note_detail.aspx?mod_no=" + mod_no + "&app_no=" + app_no + "&modname=" + mod_key + "&flag=detail&edid=" + mdTmp["edid"].ToString() + "','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" >";
                newsContentHref = InfoContent + "<img src=\"img/more.gif\" width=\"49\" height=\"12\" border=\"0\"></span>";

                // The frame loads index_kmnote_show.aspx with the same four query values at a
                // fixed 140 pixel height, and it sits inside the clickable span.
                InfoContent = InfoContent + "<IFRAME id=\"iframelist\" style=\"PADDING-LEFT: 0px; PADDING-TOP: 0px\" name=\"iframelist\" src=\"index_kmnote_show.aspx?mod_no=" + mod_no + "&app_no=" + app_no + "&modname=" + mod_key + "&flag=detail&edid=" + mdTmp["edid"].ToString() + "\" frameBorder=\"0\" width=\"100%\" scrolling=\"no\" height=\"140\"></IFRAME></span>";

            }
            else
            {
                InfoContent =    "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"100%\"><tr  height=148px> <td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有通知公告信息!</div></td></tr></table>";
                newsContentHref = "<img src=\"img/more.gif\" width=\"49\" height=\"12\" border=\"0\">";
            }
            // Closing is required before ExecuteReader runs again on this connection, unless
            // multiple active result sets are enabled in the connection string.
            mdTmp.Close();



            ///common///

            ///list///
            sqlString = "SELECT top 7 subject, pubdate, publisher, operatedate, doc_text,typelistname,edid,mod_key,mod_no,app_no FROM eip_news_info_view_list  where statusname like '已审核' and ((ue_id =@ue_id or readerlist like '%,'+@ue_id+',%') or safe_level  =111) order by edid desc";
            // Same filter and order as the single-row query but up to seven rows, so its first row
            // is the notice already shown above.
            comTmp.CommandText = sqlString;
            comTmp.CommandType = CommandType.Text;
            // Counts every row read, including the skipped first one; it decides whether the
            // placeholder is used below.
            int rows = 0;
            newsList = " <table width=\"98%\"  border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"1\" style=\"color: #346699;\">";

            mdTmp = comTmp.ExecuteReader();
            while (mdTmp.Read())
            {
                // Row 0 is skipped because newsTitle already shows it, so at most six notices are
                // listed.
                if (rows == 0)
                { 
                
                }
                else
                {
                    mod_key = mdTmp["mod_key"].ToString();
                    mod_no = mdTmp["mod_no"].ToString();
                    app_no = mdTmp["app_no"].ToString();
                    newsList += "<tr >";
                    newsList += "    <td  height=\"23\" width=\"80%\"><img src=\"img/subject_ico.gif\" width=\"6\" height=\"7\" align=\"absmiddle\">&nbsp;<span style='cursor:hand' class=\"linkash\" onclick=\"window.open('km_note_detail.aspx?mod_no=" + mod_no + "&app_no=" + app_no + "&modname=" + mod_key + "&flag=detail&edid=" + mdTmp["edid"].ToString() + "','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" >" + strHtml(mdTmp["subject"].ToString()) + "</span>";
                    DateTime ch_old_time = System.DateTime.Parse(mdTmp["pubdate"].ToString());
                    DateTime ch_now = System.DateTime.Now;
                    TimeSpan ch_ts = ch_now - ch_old_time;
                    int ch_i = ch_ts.Days;
                    // Same truncated day count as for the top notice.
                    if (ch_i < 3)
                    {
                        newsList += "&nbsp;&nbsp;<img src=\"img/new.gif\" border=0 align=\"absmiddle\">";
                    }
                    newsList += "</td><td height=\"23\"  width=\"18%\">[" + System.DateTime.Parse(mdTmp["pubdate"].ToString()).ToString("MM-dd") + "]</td>";
                    
                    newsList += "  </tr>";
                }
                rows = rows + 1;
            }
            mdTmp.Close();

            // The trailing more row and the closing tag are added even when no data rows were
            // listed.
            newsList += " <tr >";
            newsList += "              <td  height=\"18\" colspan=\"2\" ><div align=\"right\"><a href=\"index_kmnote.aspx?mod_name=notice_pub&app_no=17&mod_no=30\"><img src=\"img/more.gif\" width=\"49\" height=\"12\" border=\"0\"></a></div></td>";
            newsList += "              </tr>";
            newsList += "          </table>";
            // Only a completely empty result swaps in the placeholder. With exactly one row, the
            // table holds nothing but the more row.
            if (rows == 0)
            {
                newsList = "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"100%\"><tr  height=148px> <td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有通知公告信息!</div></td></tr></table>";
            
            }
            litNewList.Text = newsList.ToString();
            ///list///
            string newsListStr = "";
            // Selects up to ten newest documents with the fixed status. A document is visible when
            // the user is its ue_id, when safe_level is 112 and the id is in readerlist, or when
            // safe_level is 111 and one of the user's roles has reader right on a type_name found
            // between commas in its typelistname.
            string sSQLStr = "SELECT  top 10 subject,edid,pubdate,publisher,typelistname,mod_name,mod_no,app_no,mod_key   FROM eip_doc_info_view_list  where statusname like '已审核'  ";
            sSQLStr += " and (";
            sSQLStr += "\t       (ue_id =@ue_id) or (safe_level=112 and readerlist like '%,'+@ue_id+',%') or ";
            sSQLStr += "             (safe_level  =111 and exists ";
            sSQLStr += "                           (select bb.ue_id";
            sSQLStr += "                               from eip_doc_kmtype_role_reader_right_view aa ";
            sSQLStr += "                                 inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id=@ue_id ";
            sSQLStr += "                                             and eip_doc_info_view_list.typelistname like '%,'+aa.type_name+',%'  )  )";
            sSQLStr += "     )   order by edid desc ";
          




            comTmp.CommandText = sSQLStr;
            comTmp.CommandType = CommandType.Text;
            mdTmp = comTmp.ExecuteReader();
            int nDay = 0;
            string SpanSubject = "";
            string SpanNew = "";
            int count = 0; ;


            while (mdTmp.Read())
            {
                SpanSubject = "<span style='cursor:hand;color: #346699;' class=\"linkash\" onclick=\"window.open('km_info_detail.aspx?mod_no=" + mdTmp["mod_no"].ToString() + "&app_no=" + mdTmp["app_no"].ToString() + "&modname=" + mdTmp["mod_key"].ToString() + "&flag=detail&edid=" + mdTmp["edid"].ToString() + "','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" >" + strHtml(mdTmp["subject"].ToString()) + "</span>";
               

                // Same truncated whole-day count as the notices: under 3 days old shows the new
                // icon.
                DateTime old_time = System.DateTime.Parse(mdTmp["pubdate"].ToString());
                DateTime now = System.DateTime.Now;
                TimeSpan ts = now - old_time;
                nDay = ts.Days;
                if (nDay < 3)
                {
                    SpanNew = "&nbsp;&nbsp;<img src=\"img/new.gif\" border=0 align=\"absmiddle\">";
                }
                else
                {
                    // Reset on every row because SpanNew lives outside the loop; without it, an
                    // older document would inherit the previous row's new icon.
                    SpanNew = "";
                }

               // The label shows only the first comma-separated entry. The tooltip shows the whole
               // list minus its last character, so "Tech,Law," gives [Tech] and Tech,Law.
               String typelistname="";
                if (mdTmp["typelistname"].ToString().Trim() != "")
                {

                    String[] strarr = mdTmp["typelistname"].ToString().Split(',');
                    typelistname = strarr[0].ToString();

                }

                String typeTitle = mdTmp["typelistname"].ToString();
                // Guards Substring against an empty string, where a length of -1 would throw.
                if (typeTitle.Length > 0)
                {
                    typeTitle = typeTitle.Substring(0, typeTitle.Length - 1);
                }

                // Each document is its own five-cell table followed by a separator row whose
                // colspan of 5 matches the cell count.
                newsListStr += "<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >";
                newsListStr += "<tr >";
                newsListStr += "<td width=\"3%\" height=\"23\"><div align=\"center\"><img src=\"img/subject_ico.gif\" align=\"absmiddle\"></div></td>";
                newsListStr += "<td width=\"15%\" height=\"23\" style=\"color: #346699;\" title=\"" + strHtml(typeTitle) + "\">[" + strHtml(typelistname) + "]</td>";

                newsListStr += "<td width=\"60%\"  height=\"23\" style=\"color: #346699;\" title=\"" + strHtml(typeTitle) + "\">" + SpanSubject + "</td>";
                newsListStr += "<td width=\"11%\" height=\"23\" style=\"color: #346699;\">" + strHtml(mdTmp["publisher"].ToString()) + " </td>";
                newsListStr += "<td width=\"11%\" height=\"23\" style=\"color: #346699;\">[" + System.DateTime.Parse(mdTmp["pubdate"].ToString()).ToString("MM-dd") + "]" + SpanNew + "</td>";

                newsListStr += "</tr>";
                newsListStr += "<tr>";
                newsListStr += "<td height=\"5\" colspan=\"5\" background=\"img/line_across.gif\"></td>";
                newsListStr += "</tr>";
                newsListStr += "</table>";

                count++;
            }
         

            // When no document was readable, the accumulated string is replaced by a placeholder
            // table with a documents message.
            if (count == 0)
            {
                newsListStr = "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"100%\"><tr  height=148px> <td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有最新文档知识!</div></td></tr></table>";

            }

            litNewDoc.Text = newsListStr;
            mdTmp.Close();

            mdTmp.Dispose();

            comTmp.Dispose();
            comTmp = null;
            //释放资源
            conTmp.Close();
            conTmp.Dispose();
            conTmp = null;
            }
            finally
            {
                if (conTmp != null) conTmp.Dispose();
            }
        }

        /// <summary>
        /// Attaches Page_Load to the Load event during Init, before the base Init handling, so
        /// Page_Load runs when the page reaches Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }

}
