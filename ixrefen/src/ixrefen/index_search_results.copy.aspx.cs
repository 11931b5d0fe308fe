/*
 * Runs a full-text document search for a logged-in user and renders the paged results into a
 * Literal. Page_Load first checks the session. It then reads the search words, match mode, column
 * scope, excluded term and day window from the request and builds a SQL WHERE fragment of LIKE
 * tests from them. That fragment is stored in Session["search_con"] so later paging requests can
 * reuse it. It is then wrapped in a SELECT with approval and reader-access filters and passed to
 * priroren.DataGridPager_v21, along with the column layout from getListField and the request
 * values from getRequestParameter. mod_no and app_no are filled from the request before
 * getListField runs, because the detail link it builds embeds them.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Text;

namespace ixrefen
{
    /// <summary>
    /// 
    /// 功能：全文检索 
    /// 创建日期：2007-11-16
    /// </summary>  
    public class index_search_results : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the markup returned by datagrid_Search_Result_Show; Page_Load sets its Text as
        /// its last step, so nothing is shown here when Page_Load returns early after a failed
        /// session check.
        /// </summary>
        protected System.Web.UI.WebControls.Literal litSearchResult;

        /// <summary>
        /// Filled from the mod_no request value in Page_Load and placed in the detail link that
        /// getListField builds, so it must be assigned before getListField is called; it stays
        /// empty when the request omits it.
        /// </summary>
        public string mod_no = "";
        /// <summary>
        /// Filled from the app_no request value and used in the same detail link as mod_no, under
        /// the same ordering rule.
        /// </summary>
        public string app_no = "";

        /// <summary>
        /// Removes each listed character or sequence by plain substring replacement, one pass per
        /// entry in the order written. Because "%20" is removed before "%", "a%20b" becomes "ab";
        /// if "%" went first, the result would be "a20b".
        /// </summary>
        private static string strFilter(string str)
        {//检索效验
            str = str.Replace("'", "");
            str = str.Replace("\"", "");
            str = str.Replace("\\", "");
            str = str.Replace("?", "");
            str = str.Replace("？", "");
            str = str.Replace(";", "");
            str = str.Replace("&apos;", "");
            str = str.Replace("&", "");
            str = str.Replace("%20", "");
            // Only paired hyphens are removed: "a---b" loses the first pair and becomes "a-b", and
            // "====" disappears entirely at the next step.
            str = str.Replace("--", "");
            str = str.Replace("==", "");
            str = str.Replace("<", "");
            str = str.Replace(">", "");
            str = str.Replace("%", "");
            return str;
        }

        /// <summary>
        /// Runs once per request through the handler wired in InitializeComponent. The order is:
        /// session check, read filters, build the WHERE fragment, merge it with any saved
        /// condition, wrap it in the access-filtered SELECT, then render through the pager.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Set from Session["ue_id"] after the checks below; later compared with "33" to choose
            // the query form and spliced into the reader-access filters.
            string userId = "";  //用户名

            //检查系统的合法性
            try
            {
                // The unboxing cast throws when the session has no "login" entry, and the catch
                // below then redirects without the alert. A stored false shows the alert and
                // redirects. Returning ends Page_Load early, so no query runs.
                if (!(bool)Session["login"])
                {
                    // Uses parent.location so that when this page sits inside a frame, the
                    // enclosing window goes to login.aspx rather than just this frame.
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // An empty ue_id is treated the same as a false login flag.
                if ((string)Session["ue_id"] == "")
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                userId = (string)Session["ue_id"];

            }
            catch
            {
                // Reached when a session value cannot be cast, for example when "login" is
                // missing. This path redirects without showing the alert.
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            //检查系统的合法性结束



            string search_text = "";
            // MatchType selects how words combine: 1 means every word must appear (and), 2 means
            // any word (or), 3 means the whole text is one phrase. The default "0" matches no case
            // in the switches below, so it adds no keyword test.
            string MatchType = "0";

            // Excluded term. It gets its own not-like tests after the keyword tests are built.
            string notInclude = "";
            // keyInclude selects the columns searched: 1 is subject; 2 is description and
            // topic_words; 3 is those two plus subject and doc_text. The default "0" matches no
            // case, so no keyword or exclusion test is added.
            string keyInclude = "0";
            // Number of days back from today, as text; converted with int.Parse only when the date
            // test is built.
            string pubdate = "";

            if (Request["search_text"] != null && !Request["search_text"].Equals(""))
            {
                // Trimming first means the split below yields no empty pieces at either end.
                // Single quotes are doubled so words sit inside the quoted LIKE literals built
                // below; O'Neil becomes O''Neil.
                search_text = Request["search_text"].ToString().Trim().Replace("'", "''");
            }

            if (Request["KeyMatch"] != null && !Request["KeyMatch"].Equals(""))
            {
                // Kept as raw text. The int.Parse calls below throw FormatException on non-numeric
                // values, and nothing in Page_Load catches that.
                MatchType = Request["KeyMatch"].ToString();
            }


            if (Request["notInclude"] != null && !Request["notInclude"].Equals(""))
            {
                // Quotes are doubled as for search_text; inner spaces are stripped later, before
                // this value is used.
                notInclude = Request["notInclude"].ToString().Replace("'", "''");
            }
            if (Request["keyInclude"] != null && !Request["keyInclude"].Equals(""))
            {
                keyInclude = Request["keyInclude"].ToString();
            }

            if (Request["pubdate"] != null && !Request["pubdate"].Equals(""))
            {
                // Must be numeric for int.Parse in the date test below.
                pubdate = Request["pubdate"].ToString();
            }

            // Collects the keyword, exclusion and date tests as a WHERE fragment without the WHERE
            // keyword. It starts with "and" when exclusion or date tests are added but no keyword
            // tests are.
            string strTempSearchWhere = "";

            // Counts the pieces made by splitting on single spaces, including empty pieces between
            // repeated spaces: "a b" gives 2, "a  b" gives 3, and "" gives 1.
            int wordCountPerSpace = 0;
            // 1-based position of the current piece in the builder loops. The piece whose position
            // equals wordCountPerSpace is written without a trailing connector.
            int wordCountPerKeyIndex = 0;
            //matchtype 0 并且 ,1 或者  
            //检索的词
            foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
            {
                // Uses the same split as the builder loops, so the count and the positions line
                // up.
                wordCountPerSpace++;
            }
            // With empty search text, no keyword test is built and only exclusion or date tests
            // can follow.
            if (search_text != "")
            {
                // Outer switch on the column scope. A value outside 1 to 3 adds nothing, and a
                // non-numeric value throws.
                switch (int.Parse(keyInclude))
                {
                    case 1:
                        // Inner switch on the match mode, repeated under each column scope.
                        switch (int.Parse(MatchType))
                        {
                            case 1:
                                // With several pieces, each nonblank piece adds a subject test
                                // joined by and. For example, "red  car" splits into red, "", car
                                // (count 3). red at position 1 gets " and ". The blank at 2 is
                                // skipped but still advances the position. car at 3 equals the
                                // count and ends without a connector. The result is subject like
                                // '%red%' and subject like '%car%'.
                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        // Blank pieces from repeated spaces are skipped, so no
                                        // like '%%' test is produced. Skipping them also leaves no
                                        // dangling connector.
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " subject like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " subject like '%" + strSearchWord.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        // Advances for blank pieces too, so the last piece's
                                        // position still equals wordCountPerSpace.
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " subject like '%" + search_text.ToString().Trim() + "%' ";
                                }
                                break;
                            case 2:
                                // Assigning instead of appending makes no difference here, because
                                // the fragment is still empty. The parentheses keep the or-chain
                                // together when exclusion or date tests are later appended with
                                // and.
                                strTempSearchWhere = "(";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " subject like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " subject like '%" + strSearchWord.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " subject like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                strTempSearchWhere += " ) ";
                                break;
                            case 3:
                                // Phrase mode uses the whole text, inner spaces included, as one
                                // pattern: "red car" matches only subjects containing that exact
                                // substring.
                                strTempSearchWhere += " subject like '%" + search_text + "%' ";
                                break;
                        }

                        break;
                    // Scope 2 searches description and topic_words.
                    case 2:
                        switch (int.Parse(MatchType))
                        {
                            case 1:
                                // All-words mode builds (description holds every word) or
                                // (topic_words holds every word). Words are not mixed across
                                // columns: red only in description and car only in topic_words
                                // does not match "red car".
                                strTempSearchWhere += "(";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " description like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " description like '%" + strSearchWord.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " description like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                // Closes the description group and opens the topic_words group.
                                // Both groups are built by the same position rules as the subject
                                // case.
                                strTempSearchWhere += ") or (";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " topic_words like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " topic_words like '%" + strSearchWord.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " topic_words like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                strTempSearchWhere += ") ";

                                break;
                            case 2:
                                // Any-word mode builds ((description like a or description like
                                // b)) or ((topic_words like a or topic_words like b)), so one word
                                // in either column is enough.
                                strTempSearchWhere += "((";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " description like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " description like '%" + strSearchWord.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " description like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                strTempSearchWhere += ")) or ((";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " topic_words like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " topic_words like '%" + strSearchWord.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " topic_words like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                strTempSearchWhere += ")) ";

                                break;
                            case 3:
                                // The phrase must appear whole in description or in topic_words.
                                strTempSearchWhere += " ( description like '%" + search_text + "%' ";
                                strTempSearchWhere += " or topic_words like '%" + search_text + "%' ) ";
                                break;

                        }
                        break;
                    // Scope 3 applies the same construction to four columns (description,
                    // topic_words, subject, doc_text), joined by or in that order.
                    case 3:
                        switch (int.Parse(MatchType))
                        {
                            case 1:
                                // All-words mode for four columns: a row matches when any single
                                // column contains every word.
                                strTempSearchWhere += "(";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " description like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " description like '%" + strSearchWord.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " description like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                // Each ") or (" closes one column's group and opens the next, so
                                // the four groups stay separate.
                                strTempSearchWhere += ") or (";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " topic_words like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " topic_words like '%" + strSearchWord.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " topic_words like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                strTempSearchWhere += ") or (";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " subject like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " subject like '%" + strSearchWord.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " subject like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                strTempSearchWhere += ") or (";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " doc_text like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " doc_text like '%" + strSearchWord.ToString().Trim() + "%' and ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " doc_text like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                // Closes the doc_text group, the last of the four.
                                strTempSearchWhere += ") ";

                                break;
                            case 2:
                                // Any-word mode for four columns: any word in any of the four
                                // columns is enough.
                                strTempSearchWhere += "((";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " description like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " description like '%" + strSearchWord.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " description like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                // Group separators use double parentheses, matching the "(("
                                // opened for this mode.
                                strTempSearchWhere += ")) or ((";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " topic_words like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " topic_words like '%" + strSearchWord.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " topic_words like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                strTempSearchWhere += ")) or ((";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " subject like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " subject like '%" + strSearchWord.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " subject like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                strTempSearchWhere += ")) or ((";

                                if (wordCountPerSpace > 1)
                                {
                                    wordCountPerKeyIndex = 1;
                                    foreach (string strSearchWord in Regex.Split(search_text, " ", RegexOptions.IgnoreCase))
                                    {
                                        if (strSearchWord.ToString().Trim() != "")
                                        {
                                            if (wordCountPerSpace == wordCountPerKeyIndex)
                                            {
                                                strTempSearchWhere += " doc_text like '%" + strSearchWord.ToString().Trim() + "%' ";
                                            }
                                            else
                                            {
                                                strTempSearchWhere += " doc_text like '%" + strSearchWord.ToString().Trim() + "%' or ";
                                            }
                                        }
                                        wordCountPerKeyIndex++;
                                    }
                                }
                                else
                                {
                                    //只有一个词的时候
                                    strTempSearchWhere += " doc_text like '%" + search_text.ToString().Trim() + "%' ";
                                }

                                // Closes the last doc_text group opened by ")) or ((".
                                strTempSearchWhere += ")) ";

                                break;
                            case 3:
                                // The phrase must appear whole in at least one of the four
                                // columns.
                                strTempSearchWhere += " ( description like '%" + search_text + "%' ";
                                strTempSearchWhere += " or topic_words like '%" + search_text + "%' ";

                                strTempSearchWhere += " or subject like '%" + search_text + "%'  ";
                                strTempSearchWhere += " or doc_text like '%" + search_text + "%' ) ";
                                break;

                        }
                        break;
                }
            }

            //排除的词
            notInclude = notInclude.Replace(" ", "");

            // Spaces were removed from notInclude just above, so "foo bar" is excluded as the
            // single substring "foobar", not as two words.
            if (notInclude != "")
            {
                // Uses the same column scopes as the keyword tests; a scope outside 1 to 3 adds no
                // exclusion.
                switch (int.Parse(keyInclude))
                {
                    // Scope 1 keeps rows whose subject does not contain the term.
                    case 1:
                        strTempSearchWhere += " and  subject not like '%" + notInclude + "%' ";
                        break;
                    // The two not-like tests are joined by or, so a row is dropped only when both
                    // description and topic_words contain the term.
                    case 2:
                        strTempSearchWhere += " and (";
                        strTempSearchWhere += "  description not like '%" + notInclude + "%' ";
                        strTempSearchWhere += " or ";
                        strTempSearchWhere += "  topic_words not like '%" + notInclude + "%'  ";
                        strTempSearchWhere += " ) ";
                        break;

                    case 3:
                        // Same or-joined form over four columns: a row is kept when at least one
                        // of the four columns lacks the term.
                        strTempSearchWhere += " and ( description not like '%" + notInclude + "%' ";
                        strTempSearchWhere += " or  topic_words not like '%" + notInclude + "%' ";
                        strTempSearchWhere += " or subject not like '%" + notInclude + "%'  ";
                        strTempSearchWhere += " or doc_text not like '%" + notInclude + "%' ) ";
                        break;
                }
            }

            //何时的文档最近的文档
            if (pubdate != "")
            {
                pubdate += "";
                // The value "731" reverses the comparison and keeps rows dated on or before today
                // minus 731 days. Any other value keeps rows dated on or after today minus that
                // many days; for example, "30" gives the last 30 days. The boundary date is
                // written as yyyy-MM-dd text.
                if (pubdate == "731")
                {
                    strTempSearchWhere += " and pubdate <= '" + DateTime.Now.AddDays(-int.Parse(pubdate)).ToString("yyyy-MM-dd") + "' ";

                }
                else
                {
                    // A non-numeric pubdate makes int.Parse throw here.
                    strTempSearchWhere += " and pubdate >= '" + DateTime.Now.AddDays(-int.Parse(pubdate)).ToString("yyyy-MM-dd") + "' ";

                }

            }



            // Receives the markup from the pager; copied into litSearchResult at the end.
            string strTempLastSearchUrl = "";  //查询结果
            string showField = "";  //查询显示的字段
            // Holds the full SELECT statement, not only a condition.
            string strSearchWhere = "";  //查询条件
            // Passed to the pager as an empty order string; the ORDER BY is already written into
            // strSearchWhere.
            string orders = "";  //排序条件
            // The condition carried over from an earlier request. It is used only when this
            // request builds no tests of its own.
            string search_con = "";  //查询条件




            // 翻页链接带来的 search_con 只表示沿用本会话上一次的检索条件，条件本身留在服务器上
            if (Request["search_con"] != null && !Request["search_con"].Equals("") && Session["search_con"] != null)
            {
                // The request's search_con value serves only as a flag. The condition itself comes
                // from the session, and only when the session holds one.
                search_con = Session["search_con"].ToString();
            }
            // Runs after the session lookup, so a nonempty s_field replaces the session condition.
            if (Request["s_field"] != null && !Request["s_field"].Equals(""))
            {
                // Single quotes become "]" and percent signs "[". The result is kept only if
                // priroren.DataGridPager.IsSearchCondition accepts it; otherwise search_con is
                // cleared.
                search_con = Request["s_field"].ToString();
                search_con = search_con.Replace("'", "]");
                search_con = search_con.Replace("%", "[");
                if (!priroren.DataGridPager.IsSearchCondition(search_con)) search_con = "";
            }

            // Tests built in this request take priority. The carried-over condition is used only
            // when none were built, for example on a paging request.
            if (strTempSearchWhere == "")
            {
                strTempSearchWhere = search_con;
            }
            else
            {
                // Stores the new tests so a following request that carries search_con can reuse
                // them.
                Session["search_con"] = strTempSearchWhere;
            }
            // Keeps the WHERE clause valid. An empty fragment becomes " 1=1 ". A fragment with
            // only an exclusion, such as " and  subject not like '%x%' ", starts with "and " after
            // TrimStart and becomes " 1=1  and  subject not like '%x%' ".
            if (strTempSearchWhere.Trim() == "" || strTempSearchWhere.TrimStart().StartsWith("and "))
            {
                strTempSearchWhere = " 1=1 " + strTempSearchWhere;
            }


            // Rows per page come from the PageSize app setting; int.Parse throws if the setting is
            // missing or not a number.
            int pageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"]);

            // This fallback only changes the text handed to the pager. The WHERE fragment was
            // already built, so it adds no tests.
            if (search_text == "")
            {
                if (Request["search_text_search"] != null && !Request["search_text_search"].Equals(""))
                {
                    search_text = Request["search_text_search"].ToString();
                }

            }


            // Set to Request.Path below and passed to the pager.
            string currPage = "";



            //获得查询的当前页
            currPage = Request.Path;


            // These two fields must be set before getListField runs, because its detail link reads
            // them.
            if (Request["app_no"] != null && !Request["app_no"].Equals(""))
            {
                app_no = Request["app_no"].ToString();

            }
            if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
            {
                mod_no = Request["mod_no"].ToString();
            }
            //查询所需要的字段
            if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
            {
                // The mod_name value is passed to getListField as modName and ends up in the
                // detail link's modname parameter.
                showField = Request["mod_name"];
            }

            else
            {
                showField = "";
            }

            priroren.RightManager objRight = new priroren.RightManager();

            // Request values handed to the pager, each present as a key even when empty.
            System.Collections.Hashtable tReq = getRequestParameter();
            // Six column names paired by position with six display labels. Order matters:
            // getListField assigns width and link type by index and uses the last name, edid, in
            // the detail link.
            System.Collections.ArrayList listFieldMem = getListField("subject|typelistname|description|publisher|pubdate|edid", "标题|文档类型|摘要|发布人|发布日期|编号", showField.ToString());

            priroren.DataGridPager_v21 objDataGird = new priroren.DataGridPager_v21();

            // When userId is "33", the query carries no status or reader-access condition and uses
            // the fragment as the whole WHERE clause.
            if (userId == "33")
            {
                strSearchWhere = "SELECT  subject,typelistname,description,publisher,pubdate,edid FROM eip_doc_info_view_search where   " + strTempSearchWhere + " order by edid desc";
            }
            else 
            {
                // For every other user, only rows with statusname '已审核' qualify, and the access
                // test opened below must also hold.
                strSearchWhere = "SELECT  subject,typelistname,description,publisher,pubdate,edid  FROM eip_doc_info_view_search  where statusname like '已审核' ";

                    strSearchWhere += " and (";
                
                    // The user id is wrapped in commas, so id 5 matches ",5," inside ",3,5,9," but
                    // not ",15,". This relies on readerlist holding ids with a comma on each side.
                    strSearchWhere = strSearchWhere + " (safe_level=112 and readerlist like '%," + userId.ToString() + ",%') or ";
                    // For safe_level 111, a row qualifies when a role linked to this user has a
                    // type_name that appears comma-delimited inside the row's typelistname.
                    strSearchWhere += " (safe_level  =111 and exists ";

                    strSearchWhere += " (select bb.ue_id";
                    strSearchWhere += "    from eip_doc_kmtype_role_reader_right_view aa ";
                    strSearchWhere = strSearchWhere + "    inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id=" + userId.ToString() + " ";
                    // The subquery refers to the outer row through
                    // eip_doc_info_view_search.typelistname. The three closing parentheses close
                    // the subquery, the exists group and the access group opened at " and (".
                    strSearchWhere += "    and eip_doc_info_view_search.typelistname like '%,'+aa.type_name+',%'  )))   ";
                    // The search fragment is parenthesized so its internal or tests cannot escape
                    // the and with the status and access filters.
                    strSearchWhere = strSearchWhere + "   and (" + strTempSearchWhere + ")  order by edid desc ";
                
            }



            orders = "";     //排序条件

            // Gives the pager the search text, full SQL, page size, path, empty order, column
            // layout, request table, match mode and column scope; the pager returns the markup to
            // display.
            strTempLastSearchUrl += objDataGird.datagrid_Search_Result_Show(search_text, strSearchWhere, pageSize, currPage, orders, listFieldMem, "100%", tReq, MatchType, keyInclude);
            objRight = null;
            System.Text.StringBuilder bfTop = new System.Text.StringBuilder();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(strTempLastSearchUrl.ToString());

            // Publishes the result. This assignment is the page's only visible output when the
            // session checks pass.
            this.litSearchResult.Text = sb.ToString();
        }


        /// <summary>
        /// Copies seven request values into a Hashtable. A missing or empty value is stored as "",
        /// so every key exists and reads never return null.
        /// </summary>
        private System.Collections.Hashtable getRequestParameter()
        {


            System.Collections.Hashtable reqPara = new System.Collections.Hashtable();
            if (Request["search_con"] != null && !Request["search_con"].Equals(""))
            {
                // Forwards the raw search_con value, although Page_Load itself only checks whether
                // it is present.
                reqPara.Add("search_con", Request["search_con"].ToString());
            }
            else
            {
                reqPara.Add("search_con", "");
            }

            if (Request["search"] != null && !Request["search"].Equals(""))
            {
                reqPara.Add("search", Request["search"].ToString());
            }
            else
            {
                reqPara.Add("search", "");
            }

            if (Request["s_condition"] != null && !Request["s_condition"].Equals(""))
            {
                reqPara.Add("s_condition", Request["s_condition"].ToString());
            }
            else
            {
                reqPara.Add("s_condition", "");
            }

            if (Request["orders"] != null && !Request["orders"].Equals(""))
            {
                reqPara.Add("orders", Request["orders"].ToString());
            }
            else
            {
                reqPara.Add("orders", "");
            }

            if (Request["curpage"] != null && !Request["curpage"].Equals(""))
            {
                reqPara.Add("curpage", Request["curpage"].ToString());
            }
            else
            {
                reqPara.Add("curpage", "");
            }


            if (Request["s_field"] != null && !Request["s_field"].Equals(""))
            {
                reqPara.Add("s_field", Request["s_field"].ToString());
            }
            else
            {
                reqPara.Add("s_field", "");
            }

            if (Request["issubmit"] != null && !Request["issubmit"].Equals(""))
            {
                reqPara.Add("issubmit", Request["issubmit"].ToString());
            }
            else
            {
                reqPara.Add("issubmit", "");
            }


            return reqPara;
        }

        /// <summary>
        /// Builds one Hashtable per label, pairing labels and column names by position, with empty
        /// DateTime, linkType and linkUrl entries. The loop length comes from the labels, so fewer
        /// column names than labels throws IndexOutOfRangeException, and extra column names are
        /// ignored.
        /// </summary>
        private System.Collections.ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName)
        {

            string[] fields = searchShowField.Split('|');
            string[] fieldNames = searchFieldName.Split('|');
            //fields[i].ToString() 显示字段
            //fieldNames[i].ToString() 数据库字段

            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();

            for (int i = 0; i < fields.Length; i++)
            {

                System.Collections.Hashtable reqPara = new System.Collections.Hashtable();
                reqPara.Add("showFieldName", fields[i].ToString());
                reqPara.Add("showFieldValue", fieldNames[i].ToString());

                reqPara.Add("DateTime", "");
                reqPara.Add("linkType", "");
                reqPara.Add("linkUrl", "");
                arrayList.Add(reqPara);

            }
            return arrayList;
        }

        /// <summary>
        /// Same pairing by position as getSearchFieldDate, but adds only an empty DateTime entry
        /// and no link entries.
        /// </summary>
        private System.Collections.ArrayList getSearchField(string searchFieldName, string searchShowField)
        {

            string[] fields = searchShowField.Split('|');
            string[] fieldNames = searchFieldName.Split('|');
            //fields[i].ToString() 显示字段
            //fieldNames[i].ToString() 数据库字段

            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();

            for (int i = 0; i < fields.Length; i++)
            {

                System.Collections.Hashtable reqPara = new System.Collections.Hashtable();
                reqPara.Add("showFieldName", fields[i].ToString());
                reqPara.Add("showFieldValue", fieldNames[i].ToString());

                reqPara.Add("DateTime", "");

                arrayList.Add(reqPara);

            }
            return arrayList;
        }


        /// <summary>
        /// Builds the column layout for the pager: one Hashtable per label with width, label,
        /// column name, link type, link URL and sort flag. The layout is fixed by index; positions
        /// beyond 5 match no case and are left out.
        /// </summary>
        private System.Collections.ArrayList getListField(string FieldName, string showField, string modName)
        {

            string[] fields = showField.Split('|');
            string[] fieldNames = FieldName.Split('|');
            //fields[i].ToString() 显示字段
            //fieldNames[i].ToString() 数据库字段

            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            try
            {
                for (int i = 0; i < fields.Length; i++)
                {

                    System.Collections.Hashtable reqPara = new System.Collections.Hashtable();


                    // Switches on the index as text, so each position 0 to 5 gets its own
                    // settings. The widths total 13+47+12+12+6+6 = 96%.
                    switch (i.ToString())
                    {
                        case "0":
                            reqPara.Add("tableWidth", "13%");
                            reqPara.Add("showFieldName", fields[i].ToString());
                            reqPara.Add("showFieldValue", fieldNames[i].ToString());
                            reqPara.Add("linkType", ""); //tag标签查询其他表
                            reqPara.Add("linkUrl", "");
                            reqPara.Add("order", "t");
                            arrayList.Add(reqPara);
                            break;
                        case "1":
                            reqPara.Add("tableWidth", "47%");
                            reqPara.Add("showFieldName", fields[i].ToString());
                            reqPara.Add("showFieldValue", fieldNames[i].ToString());
                            reqPara.Add("linkType", "href4");
                            // The detail link carries mod_no, app_no and modName with "&amp;"
                            // separators, followed by "|edid*edid" for the arguments Page_Load
                            // passes. It reads fieldNames at the label count minus one, so both
                            // lists must be the same length.
                            reqPara.Add("linkUrl", "km_info_detail.aspx?mod_no=" + mod_no.ToString() + "&amp;app_no=" + app_no.ToString() + "&amp;modname=" + modName + "&amp;flag=detail|" + fieldNames[fields.Length - 1].ToString() + "*" + fieldNames[fields.Length - 1].ToString() + "");
                            reqPara.Add("order", "t");
                            arrayList.Add(reqPara);
                            break;

                        case "2":
                            reqPara.Add("tableWidth", "12%");
                            reqPara.Add("showFieldName", fields[i].ToString());
                            reqPara.Add("showFieldValue", fieldNames[i].ToString());
                            reqPara.Add("linkType", "");
                            reqPara.Add("linkUrl", "");
                            reqPara.Add("order", "t");
                            arrayList.Add(reqPara);
                            break;

                        case "3":
                            reqPara.Add("tableWidth", "12%");
                            reqPara.Add("showFieldName", fields[i].ToString());
                            reqPara.Add("showFieldValue", fieldNames[i].ToString());
                            reqPara.Add("linkType", "");
                            reqPara.Add("linkUrl", "");
                            reqPara.Add("order", "t");
                            arrayList.Add(reqPara);
                            break;

                        case "4":
                            reqPara.Add("tableWidth", "6%");
                            // Positions 4 and 5 replace the label with "选择" and use the checkbox
                            // link type, with sort flag "f" instead of the "t" used by the other
                            // columns.
                            reqPara.Add("showFieldName", "选择");
                            reqPara.Add("showFieldValue", fieldNames[i].ToString());
                            reqPara.Add("linkType", "checkbox");
                            reqPara.Add("linkUrl", "");
                            reqPara.Add("order", "f");
                            arrayList.Add(reqPara);
                            break;
                        case "5":
                            reqPara.Add("tableWidth", "6%");
                            reqPara.Add("showFieldName", "选择");
                            reqPara.Add("showFieldValue", fieldNames[i].ToString());
                            reqPara.Add("linkType", "checkbox");
                            reqPara.Add("linkUrl", "");
                            reqPara.Add("order", "f");
                            arrayList.Add(reqPara);
                            break;

                    }



                }
            }
            catch (Exception e)
            {
                // Any exception writes its message to the response, and the columns added so far
                // are still returned, so the page keeps running with a partial layout.
                Response.Write(e.Message);
            }
            return arrayList;
        }

        /// <summary>
        /// Subscribes Page_Load to the Load event before the base OnInit runs; Load fires later in
        /// the page life cycle, so the handler is in place in time.
        /// </summary>
        override protected void OnInit(EventArgs e)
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
