/*
 * Serves a paged knowledge-document list for a logged-in user, choosing the list by the mod_name
 * request value. On first load Page_Load reads the request and builds a SQL query for the chosen
 * list. It adds a toolbar link for each right RightManager grants, then hands the query, column
 * layout and search fields to DataGridPager_v21, whose returned HTML becomes Literal1's text. The
 * private helpers turn pipe-separated field-name and caption strings into lists of Hashtables for
 * the grid, and gather the paging and search request values into one Hashtable. getListField reads
 * the app_no and mod_no fields, so Page_Load sets those before calling it.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using priroren;
using larkADB;
using lark.Orgnize;


namespace ixrefen
{
    /// <summary>
    /// Page whose whole output is the grid HTML placed in Literal1; postbacks leave Literal1
    /// untouched, so the list is rendered only on the first GET.
    /// </summary>
    public class index_kmpub : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the HTML string returned by datagrid_show; it is set to an empty string when
        /// mod_name matches no list case or the check-rights test fails.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal1;

        /// <summary>
        /// Heading text of the list that was built; it stays empty for redirects, unknown mod_name
        /// values and a refused check list.
        /// </summary>
        public string modTitle = "";
        /// <summary>
        /// Taken from the query string; it is URL-encoded into every toolbar link and into the
        /// title link built by getListField, so it must be set before those run.
        /// </summary>
        public string mod_no = "";
        public string app_no = "";

        #region 页面加载事件

        /// <summary>
        /// Guards the session, then on first load picks the list by mod_name, builds its SQL and
        /// toolbar, and renders it through DataGridPager_v21 into Literal1.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            String txt_tree_type="";
            string userId = "";
            try
            {
                // The Boolean cast throws when Session["login"] is missing, which sends control to
                // the catch below and so also redirects to login.
                if (!((Boolean)Session["login"]))
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // Only an empty string fails this test; a missing ue_id casts to null, is not
                // equal to "", and continues as userId.
                if (((String)Session["ue_id"]) == "")
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                userId = (String)Session["ue_id"];
            }
            catch
            {
                // Reached for any exception in the session checks, most often a missing login
                // flag; it redirects the parent frame without an alert.
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // Postbacks skip all list building, so the grid is drawn from the query string of the
            // initial request.
            if (this.Page.IsPostBack == false)
            {
                Hashtable requestParameter;
                ArrayList arr_fielddate, arr_showfield;

                String strTable = "";
                String mod_name = "";
                String strSql = "";
                string button_list = "";
                string search_con = "";

                if (Request["search_con"] != null && !Request["search_con"].Equals(""))
                {
                    search_con = Request["search_con"].ToString().Replace("'", "]");
                    search_con = search_con.Replace("%", "[");
                }

                if (Request["s_field"] != null && !Request["s_field"].Equals(""))
                {
                    search_con = Request["s_field"].ToString().Replace("'", "]");
                    search_con = search_con.Replace("%", "[");
                }

                //设置每页显示行数
                int PageSize = int.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]);
                //url
                string url1 = Request.Path + "?" + HttpUtility.UrlDecode(Request.QueryString.ToString());

                // app_no and mod_no are read before the switch because the rights checks, the
                // toolbar URLs and getListField's detail link all use them.
                if (Request["app_no"] != null && !Request["app_no"].Equals(""))
                    app_no = Request["app_no"].ToString();

                if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
                    mod_no = Request["mod_no"].ToString();

                if (Request["treetypeid"] != null && !Request["treetypeid"].Equals(""))
                {
                    txt_tree_type = Request["treetypeid"].ToString();
                }

                // With no mod_name in the request nothing is rendered and Literal1 keeps its
                // markup value.
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    DataGridPager_v21 larkGrid;

                    RightManager rightManagerCheck = new RightManager();
                    mod_name = Request["mod_name"];
                    // Encoded once here so every toolbar URL below carries the same escaped
                    // values; mod_name itself is appended to those URLs without encoding.
                    string appNoParam = HttpUtility.UrlEncode(app_no);
                    string modNoParam = HttpUtility.UrlEncode(mod_no);

                    // Each list case builds its SQL, toolbar and column layout, then renders; a
                    // mod_name that matches no case falls through with strTable still empty.
                    switch (mod_name.ToString())
                    {
                        // Response.Redirect ends the current response, so the break and the code
                        // after the switch do not run for the two notice cases.
                        case "notice_pub":
                        {
                            Response.Redirect("index_kmnote.aspx?mod_name=notice_pub");
                            break;
                        }
                        case "notice_new":
                        {
                            Response.Redirect("index_kmnote.aspx?mod_name=notice_new");
                            break;
                        }
                        // Lists only documents whose ue_id equals the current user, newest edid
                        // first.
                        case "km_mypubinfo":
                        {
                            requestParameter = getRequestParameter();
                            // The six field names and six captions pair up by position;
                            // getListField gives each position a fixed width and role, so
                            // reordering them changes which column gets the title link and which
                            // gets the checkbox.
                            arr_fielddate = getListField("safe_level_name|subject|pubdate|publisher|statusname|edid", "保密等级|标题|发布日期|发布人|状态|编号", mod_name.ToString());
                            arr_showfield = getSearchFieldDate("subject|typelistname|safe_level_name|pubdate|publisher|topic_words|writer|description", "标题|类型|保密等级|发布日期|发布人|作者|关键字|摘要", mod_name);
                            larkGrid = new DataGridPager_v21();
                            // Single quotes in userId are doubled so the value stays inside the
                            // SQL string literal.
                            strSql = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_doc_info_view where ue_id ='" + userId.ToString().Replace("'", "''") + "' order by edid desc";

                            // Each right is checked separately, so the toolbar holds anywhere from
                            // zero to four links, in the order add, edit, delete, check.
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "add"))
                            {
                                button_list = button_list + "<a href='javascript:add_click(\"km_info_add.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "edit"))
                            {
                                button_list += "<a href='vbscript:edit_click(\"km_info_add.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "del"))
                            {
                                button_list += "<a href='vbscript:del_click(\"km_info_delete.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "check"))
                            {
                                button_list += "<a href='vbscript:check_click(\"km_info_check.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                          
                            // The toolbar string is passed through page_search with the
                            // search-field list and request values, and its return value replaces
                            // button_list before the grid is drawn.
                            button_list = larkGrid.page_search(url1, arr_showfield, requestParameter, "100%", button_list);

                            // PageSize comes from the PageSize app setting; int.Parse throws if
                            // that setting is missing or not a number, and nothing in this method
                            // catches it.
                            strTable += larkGrid.datagrid_show("我的发布", strSql, PageSize, url1, button_list, arr_fielddate, "100%", requestParameter);

                            modTitle = "我的发布";
                            break;
                        }
                        case "km_checkpubinfo":
                        {
                            // 审核列表列出全部文档，只给有审核权限的人
                            if (!rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "check"))
                            {
                                // After this alert the break skips the grid, so Literal1 is set to
                                // the still-empty strTable.
                                Response.Write("<script>alert('您没有审核权限');</script>");
                                break;
                            }
                            requestParameter = getRequestParameter();
                            arr_fielddate = getListField("safe_level_name|subject|pubdate|publisher|statusname|edid", "保密等级|标题|发布日期|发布人|状态|编号", mod_name.ToString());
                            arr_showfield = getSearchFieldDate("subject|typelistname|safe_level_name|pubdate|publisher|topic_words|writer|description", "标题|类型|保密等级|发布日期|发布人|作者|关键字|摘要", mod_name);
                            larkGrid = new DataGridPager_v21();
                            // Unlike the personal list, this query has no user filter and returns
                            // every row of the view.
                            strSql = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_doc_info_view order by edid desc";

                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "add"))
                            {
                                button_list = button_list + "<a href='javascript:add_click(\"km_info_add.aspx?app_no=" + appNoParam+"&mod_no="+modNoParam +"&mod_name="+mod_name.ToString() +"\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "edit"))
                            {
                                button_list += "<a href='vbscript:edit_click(\"km_info_add.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "del"))
                            {
                                button_list += "<a href='vbscript:del_click(\"km_info_delete.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "check"))
                            {
                                button_list += "<a href='vbscript:check_click(\"km_info_check.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }

                            button_list = larkGrid.page_search(url1, arr_showfield, requestParameter, "100%", button_list);
                            strTable += larkGrid.datagrid_show("知识审核", strSql, PageSize, url1, button_list, arr_fielddate, "100%", requestParameter);

                            modTitle = "知识审核";
                            break;
                        }
                        case "km_share":
                        {
                            requestParameter = getRequestParameter();

                            arr_fielddate = getListField("safe_level_name|subject|pubdate|publisher|statusname|edid", "保密等级|标题|发布日期|发布人|状态|编号", mod_name.ToString());
                            arr_showfield = getSearchFieldDate("subject|typelistname|safe_level_name|pubdate|publisher|topic_words|writer|description", "标题|类型|保密等级|发布日期|发布人|作者|关键字|摘要", mod_name);
                            larkGrid = new DataGridPager_v21();

                            // For this single user id the query drops the reader filter below and
                            // returns every approved document.
                            if (userId == "33")
                            {
                                strSql = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_doc_info_view where statusname like '已审核'  " +
                                   " order by edid desc";
                            }
                            else
                            {
                                // Other users see documents with safe_level 111, plus safe_level
                                // 112 ones whose readerlist contains the id wrapped in commas; for
                                // userId 5, a readerlist of ",3,5,9," matches while "5,9" does
                                // not, because the pattern needs a comma on both sides.
                                strSql = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_doc_info_view where statusname like '已审核'  " +
                                   "and ((safe_level=112 and readerlist like '%," + userId.ToString().Replace("'", "''") + ",%') or safe_level  =111)  order by edid desc";
                            }

                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "add"))
                            {
                                button_list = button_list + "<a href='javascript:add_click(\"km_info_add.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "edit"))
                            {
                                button_list += "<a href='vbscript:edit_click(\"km_info_add.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "del"))
                            {
                                button_list += "<a href='vbscript:del_click(\"km_info_delete.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rightManagerCheck.ShowRightButton(userId, app_no, mod_name.ToString(), "check"))
                            {
                                button_list += "<a href='vbscript:check_click(\"km_info_check.aspx?app_no=" + appNoParam + "&mod_no=" + modNoParam + "&mod_name=" + mod_name.ToString() + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }

                            button_list = larkGrid.page_search(url1, arr_showfield, requestParameter, "100%", button_list);
                            strTable += larkGrid.datagrid_show("知识共享", strSql, PageSize, url1, button_list, arr_fielddate, "100%", requestParameter);

                            modTitle = "知识共享";
                            break;
                        }
                       

                    } // end switch.


                    // Releases the rights checker before the result is written to the page.
                    rightManagerCheck = null;

                    StringBuilder sb = new StringBuilder();
                    StringBuilder sbf = new StringBuilder();
                    sbf.Append(strTable.ToString());

                    // Whatever strTable holds, empty or grid HTML, replaces the Literal's text
                    // here.
                    Literal1.Text = sbf.ToString();
                }
            }
        
        }

        #endregion

        #region 组织表头字段名

        /// <summary>
        /// Always returns a Hashtable with the same seven keys; any request value that is missing
        /// or empty is stored as "", so the grid can read each key without null checks.
        /// </summary>
        private Hashtable getRequestParameter()
        {
            Hashtable requestParameter = new Hashtable();
            // Request[...] searches query string, form, cookies and server variables, so a value
            // from any of these sources is accepted.
            if (Request["search_con"] != null && !Request["search_con"].Equals(""))
            {
                requestParameter.Add("search_con", Request["search_con"].ToString());
            }
            else
            {
                requestParameter.Add("search_con", "");
            }
            if (Request["search"] != null && !Request["search"].Equals(""))
            {
                requestParameter.Add("search", Request["search"].ToString());
            }
            else
            {
                requestParameter.Add("search", "");
            }
            if (Request["s_condition"] != null && !Request["s_condition"].Equals(""))
            {
                requestParameter.Add("s_condition", Request["s_condition"].ToString());
            }
            else
            {
                requestParameter.Add("s_condition", "");
            }
            if (Request["orders"] != null && !Request["orders"].Equals(""))
            {
                requestParameter.Add("orders", Request["orders"].ToString());
            }
            else
            {
                requestParameter.Add("orders", "");
            }
            if (Request["curpage"] != null && !Request["curpage"].Equals(""))
            {
                requestParameter.Add("curpage", Request["curpage"].ToString());
            }
            else
            {
                requestParameter.Add("curpage", "");
            }
            if (Request["s_field"] != null && !Request["s_field"].Equals(""))
            {
                requestParameter.Add("s_field", Request["s_field"].ToString());
            }
            else
            {
                requestParameter.Add("s_field", "");
            }
            if (Request["issubmit"] != null && !Request["issubmit"].Equals(""))
            {
                requestParameter.Add("issubmit", Request["issubmit"].ToString());
            }
            else
            {
                requestParameter.Add("issubmit", "");
            }

            return requestParameter;
        }

        /// <summary>
        /// Builds one Hashtable per search field, pairing a caption with the field name at the same
        /// index; DateTime, linkType and linkUrl are always empty strings here.
        /// </summary>
        private ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName)
        {
            // The loop runs over the captions, so the field-name string must have at least as many
            // pipe-separated parts or indexing FieldName throws IndexOutOfRangeException.
            string[] showField = searchShowField.Split('|');
            string[] FieldName = searchFieldName.Split('|');

            ArrayList arr_field = new ArrayList();
            for (int i = 0; i < showField.Length; i++)
            {
                Hashtable showFieldName = new Hashtable();
                showFieldName.Add("showFieldName", showField[i].ToString());
                showFieldName.Add("showFieldValue", FieldName[i].ToString());
                showFieldName.Add("DateTime", "");
                showFieldName.Add("linkType", "");
                showFieldName.Add("linkUrl", "");
                arr_field.Add(showFieldName);
            }
            return arr_field;
        }

        /// <summary>
        /// Same pairing as getSearchFieldDate but each entry holds only showFieldName,
        /// showFieldValue and DateTime.
        /// </summary>
        private ArrayList getSearchField(string searchFieldName, string searchShowField)
        {
            string[] showField = searchShowField.Split('|');
            string[] FieldName = searchFieldName.Split('|');

            ArrayList arr_field = new ArrayList();
            for (int i = 0; i < showField.Length; i++)
            {
                Hashtable showFieldName = new Hashtable();
                showFieldName.Add("showFieldName", showField[i].ToString());
                showFieldName.Add("showFieldValue", FieldName[i].ToString());
                showFieldName.Add("DateTime", "");
                arr_field.Add(showFieldName);
            }
            return arr_field;
        }

        /// <summary>
        /// Builds the grid's column descriptions by position: column 0 is 13% wide, column 1 is 40%
        /// and carries the detail link, columns 2 and 3 are 12%, column 4 is 8%, and column 5 is a
        /// 6% checkbox column.
        /// </summary>
        private ArrayList getListField(string FieldName, string showField, string modName)
        {
            string[] showField_1 = showField.Split('|');
            string[] FieldName1 = FieldName.Split('|');

            ArrayList arr_field = new ArrayList();
            try
            {
                // Positions beyond 5 match no case, so their Hashtable is created but never added
                // and those columns are dropped.
                for (int i = 0; i < showField_1.Length; i++)
                {
                    Hashtable showFieldName = new Hashtable();
                    // The index is compared as a string, so each case label is the text of a
                    // position.
                    switch (i.ToString())
                    {
                        case "0":
                            showFieldName.Add("tableWidth", "13%");
                            showFieldName.Add("showFieldName", showField_1[i].ToString());
                            showFieldName.Add("showFieldValue", FieldName1[i].ToString());
                            showFieldName.Add("linkType", "");
                            showFieldName.Add("linkUrl", "");
                            showFieldName.Add("order", "t");
                            arr_field.Add(showFieldName);
                            break;
                        // Only this column gets a link; its linkType is href2 and the target page
                        // is km_info_detail.aspx.
                        case "1":     //link page title
                            showFieldName.Add("tableWidth", "40%");
                            showFieldName.Add("showFieldName", showField_1[i].ToString());
                            showFieldName.Add("showFieldValue", FieldName1[i].ToString());
                            showFieldName.Add("linkType", "href2");
                            // The key part of the URL uses the last field name twice, once after
                            // "|" and once after "*"; with the lists used here that is
                            // "flag=detail|edid*edid". The "&amp;" separators keep the URL in
                            // HTML-escaped form.
                            showFieldName.Add("linkUrl", "km_info_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&amp;app_no=" + HttpUtility.UrlEncode(app_no) + "&amp;modname=" + modName + "&amp;flag=detail|" + FieldName1[showField_1.Length - 1].ToString() + "*" + FieldName1[showField_1.Length - 1].ToString());
                            showFieldName.Add("order", "t");
                            arr_field.Add(showFieldName);
                            break;
                        case "2":
                            showFieldName.Add("tableWidth", "12%");
                            showFieldName.Add("showFieldName", showField_1[i].ToString());
                            showFieldName.Add("showFieldValue", FieldName1[i].ToString());
                            showFieldName.Add("linkType", "");
                            showFieldName.Add("linkUrl", "");
                            showFieldName.Add("order", "t");
                            arr_field.Add(showFieldName);
                            break;
                        case "3":
                            showFieldName.Add("tableWidth", "12%");
                            showFieldName.Add("showFieldName", showField_1[i].ToString());
                            showFieldName.Add("showFieldValue", FieldName1[i].ToString());
                            showFieldName.Add("linkType", "");
                            showFieldName.Add("linkUrl", "");
                            showFieldName.Add("order", "t");
                            arr_field.Add(showFieldName);
                            break;
                        case "4":
                            showFieldName.Add("tableWidth", "8%");
                            showFieldName.Add("showFieldName", showField_1[i].ToString());
                            showFieldName.Add("showFieldValue", FieldName1[i].ToString());
                            showFieldName.Add("linkType", "");
                            showFieldName.Add("linkUrl", "");
                            showFieldName.Add("order", "t");
                            arr_field.Add(showFieldName);
                            break;
                        // The caption argument is ignored for this position and replaced by a
                        // fixed caption; it is the only column whose order value is "f" rather
                        // than "t".
                        case "5":
                            showFieldName.Add("tableWidth", "6%");
                            showFieldName.Add("showFieldName", "选择");
                            showFieldName.Add("showFieldValue", FieldName1[i].ToString());
                            showFieldName.Add("linkType", "checkbox");
                            showFieldName.Add("linkUrl", "");
                            showFieldName.Add("order", "f");
                            arr_field.Add(showFieldName);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a field-name string with fewer parts than the captions,
                // writes its message into the response and returns the columns built so far.
                Response.Write(e.Message);
            }
            return arr_field;
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load to the Load event before base.OnInit runs, so the
        /// handler is in place when the page raises Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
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
    }
}
