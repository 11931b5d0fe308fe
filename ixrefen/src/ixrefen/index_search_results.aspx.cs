/*
 * Runs a keyword document search for a logged-in session and shows the pager's result markup in
 * litSearchResult. Page_Load reads the search form values and turns them into a SQL condition over
 * subject, description, topic_words and doc_text, following the chosen scope and match mode, then
 * adds exclusion and publish-date clauses. A condition built this way is stored in the session so
 * that later page requests without search text can reuse it, and s_field may supply a condition
 * instead. The condition is placed in a SELECT over eip_doc_info_view_search, limited by status
 * and reader rights except for one fixed user id. It is passed, together with column descriptors
 * from getListField and request values from getRequestParameter, to priroren.DataGridPager_v21.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Configuration;
using priroren;

namespace ixrefen
{
    /// <summary>
    /// index_search_results 的摘要说明。
    /// </summary>
    public class index_search_results : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the entire result markup; it is the only control Page_Load writes.
        /// </summary>
        protected System.Web.UI.WebControls.Literal litSearchResult;

        /// <summary>
        /// Copied from the request's mod_no and app_no. getListField URL-encodes them into the
        /// detail link, so they must be set before it is called.
        /// </summary>
        public string mod_no = "";
        public string app_no = "";

        /// <summary>
        /// Strips characters in a fixed order, each Replace running over the output of the one
        /// before. %20 is removed whole before the lone % pass, so a%20b becomes ab rather than
        /// a20b, and "it's 50%" becomes "its 50".
        /// </summary>
        private static string strFilter(string str)
        {
            str = str.Replace("'", "");
            str = str.Replace("\"", "");
            str = str.Replace("\\", "");
            str = str.Replace("?", "");
            str = str.Replace("？", "");
            str = str.Replace(";", "");
            str = str.Replace("&apos;", "");
            str = str.Replace("&", "");
            str = str.Replace("%20", "");
            str = str.Replace("--", "");
            str = str.Replace("==", "");
            str = str.Replace("<", "");
            str = str.Replace(">", "");
            str = str.Replace("%", "");
            return str;

        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Attaches Page_Load to Load before the base Init handling runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();

            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Stays empty unless both session checks pass. It is later compared with a fixed id
            // and concatenated into the access part of the query.
            string uid = "";//设置用户ID

            //=========================
            //权限控制
            //=========================
            try
            {
                // A missing login entry makes the unboxing cast throw, so control goes to the
                // catch and redirects without the alert.
                if (!(bool)Session["login"])
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                else
                {
                    // A missing ue_id casts to null and so passes this empty-string test.
                    if (((string)Session["ue_id"]) == "")
                    {
                        Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                        Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                        return;
                    }
                    else
                    {
                        uid = (string)Session["ue_id"];
                    }
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }

            // searchType and keyInclude start as "0", which matches no case in the switches below,
            // so without KeyMatch and keyInclude no keyword or exclusion clause is built.
            string nosearchkey = "";
            string keyText = "";
            string searchType = "0";
            string notInclude="";
            string keyInclude = "0";
            string search_date="";
            //搜索内容
            if (Request["search_text"] != null && !Request["search_text"].Equals(""))
            {
                // Trimmed, with single quotes doubled so each term stays inside the quoted LIKE
                // literals built below: O'Neil becomes O''Neil.
                keyText = Request["search_text"].ToString().Trim().Replace("'", "''");
            }
            //搜索方式
            if (Request["KeyMatch"] != null && !Request["KeyMatch"].Equals(""))
            {
                searchType = Request["KeyMatch"].ToString();
            }
            //排除关键字
            if (Request["notInclude"] != null && !Request["notInclude"].Equals(""))
            {
                // Quotes are doubled like the search text, but the value is not trimmed; all
                // spaces are removed later.
                notInclude = Request["notInclude"].ToString().Replace("'", "''");
            }
            //包含关键字
            if (Request["keyInclude"] != null && !Request["keyInclude"].Equals(""))
            {
                keyInclude = Request["keyInclude"].ToString();
            }
            //发布日期范围
            if (Request["pubdate"] != null && !Request["pubdate"].Equals(""))
            {
                // Kept as text and parsed only when the date clause is built; a non-number makes
                // int.Parse throw there.
                search_date = Request["pubdate"].ToString();

            }

            //如果是用空格 分开 则是查找关键字
            string[] s1 = Regex.Split(keyText, " ", RegexOptions.IgnoreCase);

            // s1 holds keyText split on single spaces, so runs of spaces leave empty entries that
            // the loops skip. key_count counts every entry, empty ones included, and is 1 for an
            // empty keyText.
            string keyIncludeSQL_search = "";
            int key_count = 0;
            // k1 is the 1-based position of the current entry; the loops compare it with key_count
            // to leave the connector off the last entry. Because keyText is trimmed, the last
            // entry is never empty, so the final connector is always dropped. For example, "a  b"
            // splits into a, empty and b, giving subject like '%a%' and subject like '%b%'.
            int k1 = 0;
            foreach (string key in s1)
            {
                key_count = key_count + 1;
            }

            // An empty search text builds no keyword clause; the exclusion and date steps below
            // can still add conditions.
            if (keyText != "")
            {
                // int.Parse throws on a non-numeric keyInclude or KeyMatch. Values outside 1 to 3
                // fall through both switches and add nothing.
                int ki = int.Parse(keyInclude);
                switch (ki)
                {
                    //只查找标题中包含的信息
                    case 1:
                        // Scope 1 searches subject alone. Mode 1 ANDs one LIKE per term, mode 2
                        // ORs them inside parentheses, and mode 3 matches the whole text as one
                        // phrase, spaces included.
                        int j1 = int.Parse(searchType);
                        switch (j1)
                        {
                            //包含所有
                            case 1:
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + key.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    // A single entry uses the whole trimmed text, which equals
                                    // that entry.
                                    keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                break;
                            //包含任意
                            case 2:
                                keyIncludeSQL_search = "(";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + key.ToString().Trim() + "%' or ";
                                            }

                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + " ) ";
                                break;
                            //包含精确短语
                            case 3:
                                // Exact phrase: keyText is used whole, so "red car" must appear
                                // with that space.
                                keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + keyText + "%' ";
                                break;
                        }
                        break;
                    //只查找摘要和专业主题词中包含的信息
                    case 2:
                        // Scope 2 searches description and topic_words. Each field gets its own
                        // group of per-term tests and the two groups are ORed, so in mode 1 every
                        // term must be in description, or every term in topic_words, not spread
                        // across both.
                        int j2 = int.Parse(searchType);
                        switch (j2)
                        {
                            //包含所有
                            case 1:
                                keyIncludeSQL_search += "(";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + key.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                // Closes the description group and opens the topic_words group.
                                // With terms a and b, mode 1 yields ( description like '%a%' and
                                // description like '%b%' ) or ( topic_words like '%a%' and
                                // topic_words like '%b%' ).
                                keyIncludeSQL_search = keyIncludeSQL_search + ") or (";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + key.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ") ";
                                break;
                            //包含任意
                            case 2:
                                // Mode 2 wraps each field's ORed terms in double parentheses,
                                // giving ((d1 or d2)) or ((t1 or t2)), so any term in either field
                                // matches.
                                keyIncludeSQL_search += "((";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + key.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ")) or ((";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + key.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ")) ";
                                break;
                            //包含精确短语
                            case 3:
                                // Phrase mode ORs the whole text against both fields in one
                                // parenthesised group.
                                keyIncludeSQL_search = keyIncludeSQL_search + " ( description like '%" + keyText + "%' ";
                                keyIncludeSQL_search = keyIncludeSQL_search + " or topic_words like '%" + keyText + "%' ) ";
                                break;
                        }
                        break;
                    //全库查找
                    case 3:
                        // Scope 3 repeats the per-field grouping across description, topic_words,
                        // subject and doc_text in that order. The four groups are ORed, so in mode
                        // 1 a single field has to hold every term.
                        int j3 = int.Parse(searchType);
                        switch (j3)
                        {
                            //包含所有
                            case 1:
                                keyIncludeSQL_search += "(";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + key.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ") or (";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + key.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ") or (";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + key.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ") or (";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " doc_text like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " doc_text like '%" + key.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " doc_text like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ") ";
                                break;
                            //包含任意
                            case 2:
                                // Mode 2 over the four fields: a row matches when any term appears
                                // in any one of them.
                                keyIncludeSQL_search += "((";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + key.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " description like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ")) or ((";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + key.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " topic_words like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ")) or ((";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + key.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " subject like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                keyIncludeSQL_search = keyIncludeSQL_search + ")) or ((";
                                //大于一个关键字
                                if (key_count > 1)
                                {

                                    k1 = 1;
                                    foreach (string key in s1)
                                    {
                                        if (key.ToString().Trim() != "")
                                        {
                                            if (key_count == k1)
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " doc_text like '%" + key.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                keyIncludeSQL_search = keyIncludeSQL_search + " doc_text like '%" + key.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        //标记一次
                                        k1 = k1 + 1;

                                    }
                                }
                                else
                                {
                                    keyIncludeSQL_search = keyIncludeSQL_search + " doc_text like '%" + keyText.ToString().Trim() + "%' ";
                                }
                                // Closes the doc_text group, completing four double-parenthesised
                                // groups joined by OR.
                                keyIncludeSQL_search = keyIncludeSQL_search + ")) ";



                                break;
                            //包含精确短语
                            case 3:
                                // Phrase mode over all four fields, ORed in one group.
                                keyIncludeSQL_search = keyIncludeSQL_search + " ( description like '%" + keyText + "%' ";
                                keyIncludeSQL_search = keyIncludeSQL_search + " or topic_words like '%" + keyText + "%' ";
                                keyIncludeSQL_search = keyIncludeSQL_search + " or subject like '%" + keyText + "%'  ";
                                keyIncludeSQL_search = keyIncludeSQL_search + " or doc_text like '%" + keyText + "%' ) ";

                                break;
                        }
                        break;
                }
            }

            // The keyword clause is wrapped once more so its ORs stay grouped when the exclusion
            // and date tests are joined with AND. Without it, A or B and pubdate >= x would limit
            // only B by date.
            if (keyIncludeSQL_search != "")
            {
                keyIncludeSQL_search = "(" + keyIncludeSQL_search + ")";
            }
            // All spaces are removed, so the exclusion is a single term: "foo bar" excludes rows
            // containing foobar.
            notInclude = notInclude.Replace(" ", "");

            if (notInclude != "")
            {
                // Uses the same keyInclude scope as the keyword search, and a scope outside 1 to 3
                // ignores the exclusion. The joining AND is added only when a clause already
                // exists, so an exclusion alone starts the condition.
                int ki = int.Parse(keyInclude);
                switch (ki)
                {
                    //只查找标题中包含的信息
                    case 1:
                        keyIncludeSQL_search = keyIncludeSQL_search + (keyIncludeSQL_search != "" ? " and " : "") + " subject not like '%" + notInclude + "%' ";

                        break;
                    //只查找摘要和专业主题词中包含的信息
                    case 2:
                        // Scope 2 requires the term to be absent from both description and
                        // topic_words.
                        keyIncludeSQL_search += (keyIncludeSQL_search != "" ? " and (" : " (");
                        keyIncludeSQL_search = keyIncludeSQL_search + "  description not like '%" + notInclude + "%' ";
                        keyIncludeSQL_search += " and ";
                        keyIncludeSQL_search = keyIncludeSQL_search + "  topic_words not like '%" + notInclude + "%'  ";
                        keyIncludeSQL_search += " ) ";
                        break;
                    //全库 排除
                    case 3:
                        // Scope 3 requires the term to be absent from all four fields.
                        keyIncludeSQL_search = keyIncludeSQL_search + (keyIncludeSQL_search != "" ? " and" : "") + " ( description not like '%" + notInclude + "%' ";
                        keyIncludeSQL_search = keyIncludeSQL_search + " and  topic_words not like '%" + notInclude + "%' ";
                        keyIncludeSQL_search = keyIncludeSQL_search + " and subject not like '%" + notInclude + "%'  ";
                        keyIncludeSQL_search = keyIncludeSQL_search + " and doc_text not like '%" + notInclude + "%' ) ";
                        break;
                }
            }

            // The date limit applies on its own even without keywords or exclusions.
            if (search_date != "")
            {
                search_date = search_date + "";

                // The value 731 flips the comparison, so only rows with pubdate at or before the
                // date 731 days back are kept. Any other number N keeps rows with pubdate at or
                // after the date N days before today, formatted yyyy-MM-dd; for example, 7 keeps
                // the last seven days.
                if (search_date == "731")
                {
                    keyIncludeSQL_search = keyIncludeSQL_search + (keyIncludeSQL_search != "" ? " and" : "") + " pubdate <= '" + DateTime.Now.AddDays(-int.Parse(search_date)).ToString("yyyy-MM-dd") + "' ";
                }
                else
                {
                    keyIncludeSQL_search = keyIncludeSQL_search + (keyIncludeSQL_search != "" ? " and" : "") + " pubdate >= '" + DateTime.Now.AddDays(-int.Parse(search_date)).ToString("yyyy-MM-dd") + "' ";
                }
            }

            string content = "";
            string searchTitle = "";
            string sql = "";
            string sql_search = "";
            string Action = "";

            // Condition carried over from an earlier request: taken from the session when
            // search_con is sent, and replaced by s_field when that is present.
            string search_condition = "";

            // 翻页链接带来的 search_con 只表示沿用本会话上一次的检索条件，条件本身留在服务器上
            if (Request["search_con"] != null && !Request["search_con"].Equals("") && Session["search_con"] != null)
            {
                search_condition = Session["search_con"].ToString();
            }
            // s_field takes precedence over the session value. Its single quotes become ] and its
            // percent signs become [ before the check. A value that
            // priroren.DataGridPager.IsSearchCondition rejects clears search_condition, discarding
            // any session value too.
            if (Request["s_field"] != null && !Request["s_field"].Equals(""))
            {
                search_condition = Request["s_field"].ToString().Replace("'", "]");
                search_condition = search_condition.Replace("%", "[");
                if (!priroren.DataGridPager.IsSearchCondition(search_condition)) search_condition = "";
            }
            // A condition built from this request wins and is saved in the session for later page
            // requests; only when nothing was built is the carried-over condition used.
            if (keyIncludeSQL_search == "")
            {
                keyIncludeSQL_search = search_condition;
            }
            else
            {
                Session["search_con"] = keyIncludeSQL_search;
            }
            // An empty condition becomes 1=1 so the WHERE clause stays valid, and a carried-over
            // condition that starts with "and " gets 1=1 in front for the same reason.
            if (keyIncludeSQL_search.Trim() == "") keyIncludeSQL_search = " 1=1 "; else if (keyIncludeSQL_search.TrimStart().StartsWith("and ")) keyIncludeSQL_search = " 1=1 " + keyIncludeSQL_search;
            // PageSize must exist in appSettings and be numeric; int.Parse throws otherwise.
            int page_size = int.Parse(ConfigurationManager.AppSettings["PageSize"]);

            // The fallback text is read after the condition is built, so it reaches only the pager
            // call and never the SQL.
            if (keyText == "")
            {
                if (Request["search_text_search"] != null && !Request["search_text_search"].Equals(""))
                {
                    keyText = Request["search_text_search"].ToString();
                }
            }



            string strURL = "";
            // The page's own path, handed to the pager.
            strURL = Request.Path;
            // app_no and mod_no keep their empty defaults when absent; they must be set here,
            // before getListField builds its link.
            if (Request["app_no"] != null && !Request["app_no"].Equals(""))
            {
                app_no = Request["app_no"].ToString();
            }

            if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
            {
                mod_no = Request["mod_no"].ToString();
            }


            // searchTitle becomes the modName argument of getListField and is written into its
            // link as given.
            if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
            {
                searchTitle = Request["mod_name"];
            }
            else
            {
                searchTitle = "";
            }
            priroren.RightManager rr = new priroren.RightManager();
            //础化请求参数
            System.Collections.Hashtable hy = getRequestParameter();
            //定义要查找的表字段
            System.Collections.ArrayList aa_Search_field = getListField("subject|typelistname|description|publisher|pubdate|edid", "标题|文档类型|摘要|发布人|发布日期|编号", searchTitle.ToString());
            // Receives the SQL, page size, path, column list and request values below; the string
            // it returns is the search output.
            priroren.DataGridPager_v21 largstSearch = new priroren.DataGridPager_v21();

            string searchBox = "";

            // For this one fixed uid, the status and access filters are left out and only the
            // search condition applies.
            if (uid == "33")
            {
                sql_search = "SELECT  subject,typelistname,description,publisher,pubdate,edid FROM eip_doc_info_view_search where   " + keyIncludeSQL_search + " order by edid desc";
            }
            else
            {
                // Otherwise a document must have the fixed status and be readable: safe_level 112
                // with uid between commas in readerlist, or safe_level 111 with one of the user's
                // roles granting a type_name that appears between commas in typelistname. The
                // search condition is ANDed after these in its own parentheses.
                sql_search = "SELECT  subject,typelistname,description,publisher,pubdate,edid  FROM eip_doc_info_view_search  where statusname like '已审核' ";
                sql_search += " and (";
                sql_search = sql_search + " (safe_level=112 and readerlist like '%," + uid.ToString() + ",%') or ";
                sql_search += " (safe_level  =111 and exists ";
                sql_search += " (select bb.ue_id";
                sql_search += "    from eip_doc_kmtype_role_reader_right_view aa ";
                sql_search = sql_search + "    inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id=" + uid.ToString() + " ";
                sql_search += "    and eip_doc_info_view_search.typelistname like '%,'+aa.type_name+',%'  )))   ";
                sql_search = sql_search + "   and (" + keyIncludeSQL_search + ")  order by edid desc ";
            }



            //定义内容处理
            searchBox = "";

            // keyText, searchType and keyInclude go to the pager alongside the SQL and an empty
            // searchBox; the returned markup becomes the literal's text.
            content += largstSearch.datagrid_Search_Result_Show(keyText, sql_search, page_size, strURL, searchBox, aa_Search_field, "100%", hy, searchType, keyInclude);
            rr = null;

            StringBuilder builder_search = new StringBuilder();
            StringBuilder builder_total = new StringBuilder();
            builder_total.Append(content.ToString());

            litSearchResult.Text = builder_total.ToString();

        }

        /// <summary>
        /// Copies seven request values into a Hashtable, storing an empty string for any that is
        /// missing or empty, so every key is present for the pager. Request[...] looks in the query
        /// string, form, cookies and server variables in turn.
        /// </summary>
        System.Collections.Hashtable getRequestParameter()
        {
            System.Collections.Hashtable y = new System.Collections.Hashtable();
            if (Request["search_con"] != null && !Request["search_con"].Equals(""))
            {
                y.Add("search_con", Request["search_con"].ToString());
            }
            else
            {
                y.Add("search_con", "");
            }
            if (Request["search"] != null && !Request["search"].Equals(""))
            {
                y.Add("search", Request["search"].ToString());
            }
            else
            {
                y.Add("search", "");
            }
            if (Request["s_condition"] != null && !Request["s_condition"].Equals(""))
            {
                y.Add("s_condition", Request["s_condition"].ToString());
            }
            else
            {
                y.Add("s_condition", "");
            }
            if (Request["orders"] != null && !Request["orders"].Equals(""))
            {
                y.Add("orders", Request["orders"].ToString());
            }
            else
            {
                y.Add("orders", "");
            }
            if (Request["curpage"] != null && !Request["curpage"].Equals(""))
            {
                y.Add("curpage", Request["curpage"].ToString());
            }
            else
            {
                y.Add("curpage", "");
            }
            if (Request["s_field"] != null && !Request["s_field"].Equals(""))
            {
                y.Add("s_field", Request["s_field"].ToString());
            }
            else
            {
                y.Add("s_field", "");
            }
            if (Request["issubmit"] != null && !Request["issubmit"].Equals(""))
            {
                y.Add("issubmit", Request["issubmit"].ToString());
            }
            else
            {
                y.Add("issubmit", "");
            }
            return y;
        }


        /// <summary>
        /// 取得查询后的字段名称
        /// </summary>
        /// <param name="searchFieldName"></param>
        /// <param name="searchShowField"></param>
        /// <param name="modName"></param>
        /// <returns></returns>
        System.Collections.ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName)
        {

            // Pairs display names and column names by position: "a|b" with "A|B" gives two
            // entries, A to a and B to b, each with empty DateTime, linkType and linkUrl. The loop
            // runs over the display names, so searchFieldName needs at least as many entries or
            // indexing throws.
            string strFeldName_search = searchShowField;
            string[] arrFeldName_search = strFeldName_search.Split('|');
            string strFeldValue_search = searchFieldName;
            string[] arrFeldValues_search = strFeldValue_search.Split('|');
            System.Collections.ArrayList arrFields = new ArrayList();

            for (int i = 0; i < arrFeldName_search.Length; i++)
            {
                System.Collections.Hashtable ht = new Hashtable();
                ht.Add("showFieldName", arrFeldName_search[i].ToString());
                ht.Add("showFieldValue", arrFeldValues_search[i].ToString());
                ht.Add("DateTime", "");
                ht.Add("linkType", "");
                ht.Add("linkUrl", "");
                arrFields.Add(ht);
            }

            return arrFields;
        }

        /// <summary>
        /// 取得查询后的字段名称
        /// </summary>
        /// <param name="searchFieldName"></param>
        /// <param name="searchShowField"></param>
        /// <returns></returns>
        System.Collections.ArrayList getSearchField(string searchFieldName, string searchShowField)
        {

            // Same pairing without the link keys; each Hashtable holds showFieldName,
            // showFieldValue and an empty DateTime.
            string strFeldName_search = searchShowField;
            string[] arrFeldName_search = strFeldName_search.Split('|');
            string strFeldValue_search = searchFieldName;
            string[] arrFeldValues_search = strFeldValue_search.Split('|');
            System.Collections.ArrayList arrFields = new ArrayList();

            for (int i = 0; i < arrFeldName_search.Length; i++)
            {
                System.Collections.Hashtable ht = new Hashtable();
                ht.Add("showFieldName", arrFeldName_search[i].ToString());
                ht.Add("showFieldValue", arrFeldValues_search[i].ToString());
                ht.Add("DateTime", "");
                arrFields.Add(ht);
            }

            return arrFields;
        }


        /// <summary>
        /// 取得字段名称
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="showField"></param>
        /// <param name="modName"></param>
        /// <returns></returns>
        System.Collections.ArrayList getListField(string FieldName, string showField, string modName)
        {

            // Builds one column descriptor per position, paired by index like the helpers above
            // but with fixed widths chosen by position. With the call in Page_Load the widths are
            // 13, 47, 12, 12, 6 and 6 percent, 96 in total.
            string strFeldName_search = showField;
            string[] arrFeldName_search = strFeldName_search.Split('|');
            string strFeldValue_search = FieldName;
            string[] arrFeldValues_search = strFeldValue_search.Split('|');

            System.Collections.ArrayList ArrRetuern = new ArrayList();

            try
            {
                // Positions past 5 match no case, so their Hashtable is built but never added.
                for (int i = 0; i < arrFeldName_search.Length; i++)
                {
                    System.Collections.Hashtable ht = new Hashtable();
                    switch (i.ToString())
                    {                        
                        //标题
                        case "0":

                            // Position 0, subject in the call above, is plain text with order flag
                            // t.
                            ht.Add("tableWidth", "13%");
                            ht.Add("showFieldName", arrFeldName_search[i].ToString());
                            ht.Add("showFieldValue", arrFeldValues_search[i].ToString());
                            ht.Add("linkType", "");
                            ht.Add("linkUrl", "");
                            ht.Add("order", "t");
                            ArrRetuern.Add(ht);

                            break;
                        //文档类型
                        case "1":
                            // Position 1 carries the link: linkType href4 and a URL to
                            // km_info_detail.aspx. The URL holds URL-encoded mod_no and app_no,
                            // modName as given and ampersands written as &amp;, then |edid*edid,
                            // taken from the last field name indexed by the label count.
                            ht.Add("tableWidth", "47%");
                            ht.Add("showFieldName", arrFeldName_search[i].ToString());
                            ht.Add("showFieldValue", arrFeldValues_search[i].ToString());
                            ht.Add("linkType", "href4");
                            ht.Add("linkUrl", "km_info_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&amp;app_no=" + HttpUtility.UrlEncode(app_no) + "&amp;modname=" + modName + "&amp;flag=detail|" + arrFeldValues_search[arrFeldName_search.Length - 1].ToString() + "*" + arrFeldValues_search[arrFeldName_search.Length - 1].ToString());
                            ht.Add("order", "t");
                            ArrRetuern.Add(ht);
                            break;
                        //摘要
                        case "2":

                            // Positions 2 and 3 are plain columns with order flag t, like position
                            // 0.
                            ht.Add("tableWidth", "12%");
                            ht.Add("showFieldName", arrFeldName_search[i].ToString());
                            ht.Add("showFieldValue", arrFeldValues_search[i].ToString());
                            ht.Add("linkType", "");
                            ht.Add("linkUrl", "");
                            ht.Add("order", "t");
                            ArrRetuern.Add(ht);

                            break;

                        //发布人
                        case "3":
                            ht.Add("tableWidth", "12%");
                            ht.Add("showFieldName", arrFeldName_search[i].ToString());
                            ht.Add("showFieldValue", arrFeldValues_search[i].ToString());
                            ht.Add("linkType", "");
                            ht.Add("linkUrl", "");
                            ht.Add("order", "t");
                            ArrRetuern.Add(ht);
                            break;


                        //操作
                        case "5":

                            // Position 5 becomes a checkbox column with order flag f, under a
                            // fixed label instead of the passed one.
                            ht.Add("tableWidth", "6%");
                            ht.Add("showFieldName", "选择");
                            ht.Add("showFieldValue", arrFeldValues_search[i].ToString());
                            ht.Add("linkType", "checkbox");
                            ht.Add("linkUrl", "");
                            ht.Add("order", "f");
                            ArrRetuern.Add(ht);
                            break;

                        //发布日期
                        case "4":
                           
                            // Position 4 is set up exactly like position 5, so with the call above
                            // the pubdate column also appears as a checkbox under the same fixed
                            // label.
                            ht.Add("tableWidth", "6%");
                            ht.Add("showFieldName", "选择");
                            ht.Add("showFieldValue", arrFeldValues_search[i].ToString());
                            ht.Add("linkType", "checkbox");
                            ht.Add("linkUrl", "");
                            ht.Add("order", "f");
                            ArrRetuern.Add(ht);
                            break;

                    }
                }
            }
            catch (Exception err)
            {
                // On an exception the message is written to the response, and the columns added so
                // far are still returned.
                Response.Write(err.Message);
            }



            return ArrRetuern;
        }

        #endregion
    }
}
