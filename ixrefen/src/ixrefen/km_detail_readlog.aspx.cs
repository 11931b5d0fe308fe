/*
 * Shows a paged reading log for one document or news item: who read it, when, and the recorded
 * remark. Page_Load checks the session login flag and user id. On the first request only, it picks
 * a source view from the modname parameter, builds the SQL for the requested edid, and passes it
 * with column and search definitions to priroren.DataGridPager_v21. The helper methods turn
 * pipe-separated field and caption strings into lists of hashtables and collect the paging and
 * search request values given to the pager. OnInit attaches Page_Load to the Load event.
 */
namespace ixrefen
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class km_detail_readlog : Page
    {
        protected Literal Literal1;
        /// <summary>
        /// Page title. It is set only in the two recognized modname branches and stays empty
        /// otherwise.
        /// </summary>
        public string modTitle = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            string str = "";
            try
            {
                // Unboxing throws when login is absent. The catch then redirects without the alert
                // that is shown for an explicit false flag or an empty user id.
                if (!((bool) base.Session["login"]))
                {
                    base.Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    base.Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // A missing ue_id casts to null, which does not equal the empty string, so it
                // passes this check.
                if (((string) base.Session["ue_id"]) == "")
                {
                    base.Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    base.Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                str = (string) base.Session["ue_id"];
            }
            catch
            {
                base.Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // The grid is built only on the first request; a postback skips all of this.
            if (!base.Page.IsPostBack)
            {
                Hashtable requestParameter;
                ArrayList listField;
                ArrayList searchFieldDate;
                string str4 = "";
                string sSql = "";
                string str2 = "";
                // int.Parse throws on a missing or non-numeric PageSize setting, and nothing in
                // this method catches it.
                int pagesize = int.Parse(ConfigurationManager.AppSettings["PageSize"]);
                string str7 = "";
                if (!(base.Request["search_con"] == null) && !base.Request["search_con"].Equals(""))
                {
                    str7 = base.Request["search_con"].ToString().Replace("'", "]");
                    str7 = str7.Replace("%", "[");
                }
                if (!(base.Request["s_field"] == null) && !base.Request["s_field"].Equals(""))
                {
                    str7 = base.Request["s_field"].ToString().Replace("'", "]");
                    str7 = str7.Replace("%", "[");
                }
                string str8 = "";
                string str9 = "";
                string str10 = "";
                // The current path with its full query string is handed as sPath to both pager
                // calls.
                string sPath = base.Request.Path + "?" + base.Request.QueryString.ToString();
                if (!(base.Request["app_no"] == null) && !base.Request["app_no"].Equals(""))
                {
                    str8 = base.Request["app_no"].ToString();
                }
                if (!(base.Request["edid"] == null) && !base.Request["edid"].Equals(""))
                {
                    str9 = base.Request["edid"].ToString();
                }
                // Nothing is rendered unless modname is present. Any value other than km or note
                // leaves the literal empty.
                if (!(base.Request["modname"] == null) && !base.Request["modname"].Equals(""))
                {
                    priroren.RightManager right = new priroren.RightManager();
                    str10 = base.Request["modname"];
                    string str11 = str10.ToString();
                    if (str11 != null)
                    {
                        switch (str11)
                        {
                            // km reads the document reader-history view. The note branch below is
                            // identical except that it reads the news reader-history view.
                            case "km":
                            {
                                requestParameter = this.getRequestParameter();
                                listField = this.getListField("employee_name|reader_date|remark", "阅读人|阅读时间|操作");
                                searchFieldDate = this.getSearchFieldDate("employee_name|reader_date|remark", "阅读人|阅读时间|操作");
                                priroren.DataGridPager_v21 _v2 = new priroren.DataGridPager_v21();
                                // edid is placed inside a quoted literal with single quotes
                                // doubled, so O'Neil becomes 'O''Neil'. An empty edid matches only
                                // rows whose edid equals the empty string.
                                sSql = "SELECT employee_name,reader_date,remark FROM eip_doc_info_reader_history_view where edid ='" + str9.ToString().Replace("'", "''") + "' order by reader_date desc";
                                // page_search's returned string is passed into datagrid_show, so
                                // the search call must come first. Only datagrid_show's result is
                                // appended to str4 and shown in the literal.
                                str2 = _v2.page_search(sPath, searchFieldDate, requestParameter, "100%", str2);
                                str4 = str4 + _v2.datagrid_show("阅读日志", sSql, pagesize, sPath, str2, listField, "100%", requestParameter);
                                this.modTitle = "阅读日志";
                                break;
                            }
                            case "note":
                            {
                                requestParameter = this.getRequestParameter();
                                listField = this.getListField("employee_name|reader_date|remark", "阅读人|阅读时间|操作");
                                searchFieldDate = this.getSearchFieldDate("employee_name|reader_date|remark", "阅读人|阅读时间|操作");
                                priroren.DataGridPager_v21 _v3 = new priroren.DataGridPager_v21();
                                sSql = "SELECT employee_name,reader_date,remark FROM eip_news_info_reader_history_view where edid ='" + str9.ToString().Replace("'", "''") + "' order by reader_date desc";
                                str2 = _v3.page_search(sPath, searchFieldDate, requestParameter, "100%", str2);
                                str4 = str4 + _v3.datagrid_show("阅读日志", sSql, pagesize, sPath, str2, listField, "100%", requestParameter);
                                this.modTitle = "阅读日志";
                                break;
                            }
                        }
                    }
                    right = null;
                    this.Literal1.Text = str4.ToString();
                }
            }
        }

        /// <summary>
        /// Returns a table in which all eight keys are always present. A missing or empty request
        /// value is stored as an empty string, so the pager can read every key without a null
        /// check. The Request indexer looks in the query string, form, cookies and server
        /// variables, in that order.
        /// </summary>
        private Hashtable getRequestParameter()
        {
            Hashtable hashtable = new Hashtable();
            if (!(base.Request["search_con"] == null) && !base.Request["search_con"].Equals(""))
            {
                hashtable.Add("search_con", base.Request["search_con"].ToString());
            }
            else
            {
                hashtable.Add("search_con", "");
            }
            if (!(base.Request["search"] == null) && !base.Request["search"].Equals(""))
            {
                hashtable.Add("search", base.Request["search"].ToString());
            }
            else
            {
                hashtable.Add("search", "");
            }
            if (!(base.Request["s_condition"] == null) && !base.Request["s_condition"].Equals(""))
            {
                hashtable.Add("s_condition", base.Request["s_condition"].ToString());
            }
            else
            {
                hashtable.Add("s_condition", "");
            }
            if (!(base.Request["orders"] == null) && !base.Request["orders"].Equals(""))
            {
                hashtable.Add("orders", base.Request["orders"].ToString());
            }
            else
            {
                hashtable.Add("orders", "");
            }
            if (!(base.Request["curpage"] == null) && !base.Request["curpage"].Equals(""))
            {
                hashtable.Add("curpage", base.Request["curpage"].ToString());
            }
            else
            {
                hashtable.Add("curpage", "");
            }
            if (!(base.Request["s_field"] == null) && !base.Request["s_field"].Equals(""))
            {
                hashtable.Add("s_field", base.Request["s_field"].ToString());
            }
            else
            {
                hashtable.Add("s_field", "");
            }
            if (!(base.Request["issubmit"] == null) && !base.Request["issubmit"].Equals(""))
            {
                hashtable.Add("issubmit", base.Request["issubmit"].ToString());
            }
            else
            {
                hashtable.Add("issubmit", "");
            }
            if (!(base.Request["issubmitlink"] == null) && !base.Request["issubmitlink"].Equals(""))
            {
                hashtable.Add("issubmitlink", base.Request["issubmitlink"].ToString());
            }
            else
            {
                hashtable.Add("issubmitlink", "");
            }
            return hashtable;
        }

        /// <summary>
        /// Pairs each caption from searchShowField with the field name at the same position in
        /// searchFieldName. The caption list drives the loop, so if it has more items than the
        /// field list the indexing throws. Example: names a|b with captions X|Y give two entries,
        /// X/a and Y/b, each with an empty DateTime.
        /// </summary>
        private ArrayList getSearchField(string searchFieldName, string searchShowField)
        {
            char[] separator = new char[] { '|' };
            string[] strArray = searchShowField.Split(separator);
            separator = new char[] { '|' };
            string[] strArray2 = searchFieldName.Split(separator);
            ArrayList list = new ArrayList();
            for (int i = 0; i < strArray.Length; i++)
            {
                Hashtable hashtable = new Hashtable();
                hashtable.Add("showFieldName", strArray[i].ToString());
                hashtable.Add("showFieldValue", strArray2[i].ToString());
                hashtable.Add("DateTime", "");
                list.Add(hashtable);
            }
            return list;
        }

        /// <summary>
        /// Same pairing as getSearchField, with empty linkType and linkUrl entries added to each
        /// hashtable.
        /// </summary>
        private ArrayList getSearchFieldDate(string searchFieldName, string searchShowField)
        {
            char[] separator = new char[] { '|' };
            string[] strArray = searchShowField.Split(separator);
            separator = new char[] { '|' };
            string[] strArray2 = searchFieldName.Split(separator);
            ArrayList list = new ArrayList();
            for (int i = 0; i < strArray.Length; i++)
            {
                Hashtable hashtable = new Hashtable();
                hashtable.Add("showFieldName", strArray[i].ToString());
                hashtable.Add("showFieldValue", strArray2[i].ToString());
                hashtable.Add("DateTime", "");
                hashtable.Add("linkType", "");
                hashtable.Add("linkUrl", "");
                list.Add(hashtable);
            }
            return list;
        }

        /// <summary>
        /// Builds column definitions whose width depends on position: first 20%, second 34%, third
        /// 42%, each with order set to t. Columns after the third match no case and are dropped.
        /// Any exception, such as there being fewer field names than captions, is written into the
        /// response, and the columns built so far are returned.
        /// </summary>
        private ArrayList getListField(string FieldName, string showField)
        {
            char[] separator = new char[] { '|' };
            string[] strArray = showField.Split(separator);
            separator = new char[] { '|' };
            string[] strArray2 = FieldName.Split(separator);
            ArrayList list = new ArrayList();
            try
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    Hashtable hashtable = new Hashtable();
                    switch (i)
                    {
                        case 0:
                        {
                            hashtable.Add("tableWidth", "20%");
                            hashtable.Add("showFieldName", strArray[i].ToString());
                            hashtable.Add("showFieldValue", strArray2[i].ToString());
                            hashtable.Add("linkType", "");
                            hashtable.Add("linkUrl", "");
                            hashtable.Add("order", "t");
                            list.Add(hashtable);
                            continue;
                        }
                        case 1:
                        {
                            hashtable.Add("tableWidth", "34%");
                            hashtable.Add("showFieldName", strArray[i].ToString());
                            hashtable.Add("showFieldValue", strArray2[i].ToString());
                            hashtable.Add("linkType", "");
                            hashtable.Add("linkUrl", "");
                            hashtable.Add("order", "t");
                            list.Add(hashtable);
                            continue;
                        }
                        case 2:
                        {
                            hashtable.Add("tableWidth", "42%");
                            hashtable.Add("showFieldName", strArray[i].ToString());
                            hashtable.Add("showFieldValue", strArray2[i].ToString());
                            hashtable.Add("linkType", "");
                            hashtable.Add("linkUrl", "");
                            hashtable.Add("order", "t");
                            list.Add(hashtable);
                            continue;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                base.Response.Write(exception.Message);
            }
            return list;
        }

        /// <summary>
        /// Attaches Page_Load to the page's Load event.
        /// </summary>
        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            // Running this before base.OnInit registers the handler before the Load event fires.
            this.InitializeComponent();
            base.OnInit(e);
        }
    }
}
