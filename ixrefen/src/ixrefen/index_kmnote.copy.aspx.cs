/*
 * Renders a paged, searchable list of notices for the logged-in user into Literal1 on the first,
 * non-postback request. Page_Load checks the session login flag and user id, then reads app_no,
 * mod_no and mod_name from the request. For "notice_pub" or "notice_new" it builds one SQL query
 * and a toolbar of add, edit, delete and check links, each shown only when
 * RightManager.ShowRightButton allows it. getRequestParameter, getSearchFieldDate and getListField
 * turn request values and pipe-separated field lists into the Hashtable and ArrayList shapes that
 * DataGridPager_v21.page_search and datagrid_show consume. Any other mod_name leaves the literal
 * empty.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using priroren;
using System.Text;

namespace ixrefen
{
    /// <summary>
    /// Page class whose only output is the HTML string assigned to Literal1. The public fields
    /// below are filled while that string is built.
    /// </summary>
    public class index_kmnote : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the whole generated body in one assignment at the end of Page_Load. It is never
        /// set when mod_name is absent.
        /// </summary>
        protected Literal Literal1;
        /// <summary>
        /// Set to the grid caption of the matched mode. It stays empty when mod_name is missing or
        /// matches no case.
        /// </summary>
        public string modTitle = "";
        /// <summary>
        /// Filled from the request before getListField runs. getListField reads this field to build
        /// the detail link, so it must be assigned first.
        /// </summary>
        public string mod_no = "";
        /// <summary>
        /// Like mod_no, this is read back by getListField for the detail link and by every toolbar
        /// link, so it is assigned before either is built.
        /// </summary>
        public string app_no = "";
        /// <summary>
        /// Runs through the Load handler that InitializeComponent attaches in OnInit.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Holds the session user id. It is used both as the ue_id match in the SQL text and as
            // the user passed to ShowRightButton.
            string branchid = "";
            try
            {
                // If Session["login"] is missing, unboxing null to bool throws. The catch below
                // then redirects to login.aspx without the alert.
                if ((bool)(Session["login"]) == false)
                {
                    // The alert is written first, so the user sees the message before the parent
                    // window is sent to login.aspx.
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // A missing ue_id casts to null, which does not equal "", so only an empty string
                // is turned away here.
                if ((string)Session["ue_id"] == "")
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                branchid = (string)Session["ue_id"];
            }
            catch
            {
                // Reached when either session cast throws. Only the redirect script is written,
                // and the rest of the page is skipped.
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // The list is built only on the first request. A postback runs the login check above
            // and nothing else.
            if (!IsPostBack)
            {
                string body = "";
                Hashtable Htb;
                ArrayList listAl;
                ArrayList listAl2;
                string SQLStr = "";
                string addright = "";
                string rightstr = "";
                string search_con = "";
                // Apostrophes become ']' and percent signs become '['. For example, a'b% turns
                // into a]b[.
                if (Request["search_con"] != null && !Request["search_con"].Equals(""))
                {
                    search_con = Request["search_con"].ToString().Replace("'", "]");
                    search_con = search_con.Replace("%", "[");
                }
                // When both are present, s_field is applied second and wins over search_con.
                if (Request["s_field"] != null && !Request["s_field"].Equals(""))
                {
                    search_con = Request["s_field"].ToString().Replace("'", "]");
                    search_con = search_con.Replace("%", "[");
                }
                // int.Parse throws if the PageSize app setting is missing or not a whole number.
                // Nothing here catches that.
                int PageSize = int.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]);
                // Base URL that the grid reuses for paging and search links. For example,
                // /index_kmnote.aspx?mod_name=notice_pub&app_no=1 keeps the current query,
                // decoded.
                string turnpageFileName = Request.Path + "?" + HttpUtility.UrlDecode(Request.QueryString.ToString());

                if (Request["app_no"] != null && !Request["app_no"].Equals(""))
                {
                    app_no = Request["app_no"].ToString();
                }
                if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
                {
                    mod_no = Request["mod_no"].ToString();
                }
                string treeTypeId = "";
                if (Request["treetypeid"] != null && !Request["treetypeid"].Equals(""))
                {
                    treeTypeId = Request["treetypeid"].ToString();
                }
                // Without a mod_name the page builds nothing and Literal1 keeps its default text.
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    RightManager right = new RightManager();
                    string modname = Request["mod_name"];
                    DataGridPager_v21 DataGrid;
                    StringBuilder strTemplate;
                    StringBuilder strCtl;
                    // Doubles single quotes so mod_no can sit inside a quoted SQL literal. For
                    // example, a'b becomes a''b.
                    string modNoSql = mod_no.Replace("'", "''");
                    string _var_0 = modname.ToString();
                    if (_var_0 != null)
                    {
                        // Only the two notice modes are handled. Any other value leaves body
                        // empty.
                        switch (_var_0)
                        {
                            case "notice_pub":

                                // Each call returns a new Hashtable that holds all seven search
                                // keys. Both page_search and datagrid_show receive this same
                                // table.
                                Htb = getRequestParameter();
                                // The order of field names matters. getListField sizes columns by
                                // position, and it uses the last name, edid, both as the title
                                // link key and as the checkbox column.
                                listAl = getListField("safe_level_name|subject|pubdate|publisher|statusname|edid", "保密等级|标题|发布日期|发布人|状态|编号", modname.ToString());
                                // Display labels and column names are paired by position. Both
                                // lists hold five entries here.
                                listAl2 = getSearchFieldDate("subject|typelistname|safe_level_name|pubdate|publisher", "标题|类型|保密等级|发布日期|发布人", modname);
                                DataGrid = new DataGridPager_v21();
                                // Users with the add right see rows in every status. Everyone else
                                // gets only rows whose statusname is '已审核'.
                                if (right.ShowRightButton(branchid, app_no, modname, "add"))
                                {

                                    // Matches rows the user owns, rows whose comma-wrapped
                                    // readerlist contains the user, or rows with safe_level 111.
                                    // For example, branchid 7 matches readerlist ",3,7,9," through
                                    // like '%,7,%'.
                                    SQLStr = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_news_info_view where news_type='" + modNoSql + "' and ((ue_id ='" + branchid.ToString() + "' or readerlist like '%," + branchid.ToString() + ",%')"
                                        +" or safe_level  =111) order by edid desc";
                                    // Starts the toolbar with the add link. UrlArg is applied
                                    // twice, so a value is percent-encoded two times. For example,
                                    // "a b" becomes "a+b" and then "a%2bb".
                                    addright = "<a href='javascript:add_click(\"km_note_add.aspx?app_no=" + UrlArg(UrlArg(app_no)) + "&mod_no=" + UrlArg(UrlArg(mod_no)) + "&mod_name=" + UrlArg(UrlArg(modname)) + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                                }
                                else
                                {

                                    SQLStr = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_news_info_view where news_type='" + modNoSql + "' and statusname='已审核' and  ((ue_id ='" + branchid.ToString() + "' or readerlist like '%," + branchid.ToString() + ",%')"
                                        + " or safe_level  =111) order by edid desc";
                                    // Clearing here means the edit, delete and check links below
                                    // always append to an empty toolbar when add is not allowed.
                                    addright = "";
                                }

                                // The links are appended in a fixed order: add, edit, delete,
                                // check. The add link uses a javascript: URL, and the other three
                                // use vbscript: URLs.
                                if (right.ShowRightButton(branchid, app_no, modname, "edit"))
                                {
                                    addright = addright + "<a href='vbscript:edit_click(\"km_note_add.aspx?app_no=" + UrlArg(UrlArg(app_no)) + "&mod_no=" + UrlArg(UrlArg(mod_no)) + "&mod_name=" + UrlArg(UrlArg(modname)) + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                if (right.ShowRightButton(branchid, app_no, modname, "del"))
                                {
                                    addright = addright + "<a href='vbscript:del_click(\"km_note_delete.aspx?app_no=" + UrlArg(UrlArg(app_no)) + "&mod_no=" + UrlArg(UrlArg(mod_no)) + "&mod_name=" + UrlArg(UrlArg(modname)) + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                if (right.ShowRightButton(branchid, app_no, modname, "check"))
                                {
                                    addright = addright + "<a href='vbscript:check_click(\"km_note_check.aspx?app_no=" + UrlArg(UrlArg(app_no)) + "&mod_no=" + UrlArg(UrlArg(mod_no)) + "&mod_name=" + UrlArg(UrlArg(modname)) + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                // page_search gets the toolbar and the search field list. It
                                // returns the header HTML that datagrid_show places above the
                                // grid.
                                rightstr = DataGrid.page_search(turnpageFileName, listAl2, Htb, "100%", addright);
                                // datagrid_show runs SQLStr with PageSize rows per page. It
                                // returns the grid HTML, which is appended to body.
                                body = body + DataGrid.datagrid_show("通知公告", SQLStr, PageSize, turnpageFileName, rightstr, listAl, "100%", Htb);
                                modTitle = "通知公告";
                                break;
                            // Same layout and rights logic as notice_pub. Only the caption and
                            // title differ.
                            case "notice_new": // 更新公告

                                Htb = getRequestParameter();
                                listAl = getListField("safe_level_name|subject|pubdate|publisher|statusname|edid", "保密等级|标题|发布日期|发布人|状态|编号", modname.ToString());
                                listAl2 = getSearchFieldDate("subject|typelistname|safe_level_name|pubdate|publisher", "标题|类型|保密等级|发布日期|发布人", modname);
                                DataGrid = new DataGridPager_v21();
                                if (right.ShowRightButton(branchid, app_no, modname, "add"))
                                {
                                    SQLStr = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_news_info_view where news_type='" + modNoSql + "' and ( (ue_id ='" + branchid.ToString() + "' or readerlist like '%," + branchid.ToString() + ",%')"
                                        + " or safe_level  =111) order by edid desc";
                                    addright = "<a href='javascript:add_click(\"km_note_add.aspx?app_no=" + UrlArg(UrlArg(app_no)) + "&mod_no=" + UrlArg(UrlArg(mod_no)) + "&mod_name=" + UrlArg(UrlArg(modname)) + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                                }
                                else
                                {
                                    // addright is not reset in this branch. It is still the empty
                                    // string from its declaration because only one case runs per
                                    // request.
                                    SQLStr = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_news_info_view where news_type='" + modNoSql + "' and statusname='已审核' and  ((ue_id ='" + branchid.ToString() + "' or readerlist like '%," + branchid.ToString() + ",%')"
                                        + "  or safe_level  =111) order by edid desc";
                                }

                                if (right.ShowRightButton(branchid, app_no, modname, "edit"))
                                {
                                    addright = addright + "<a href='vbscript:edit_click(\"km_note_add.aspx?app_no=" + UrlArg(UrlArg(app_no)) + "&mod_no=" + UrlArg(UrlArg(mod_no)) + "&mod_name=" + UrlArg(UrlArg(modname)) + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                if (right.ShowRightButton(branchid, app_no, modname, "del"))
                                {
                                    addright = addright + "<a href='vbscript:del_click(\"km_note_delete.aspx?app_no=" + UrlArg(UrlArg(app_no)) + "&mod_no=" + UrlArg(UrlArg(mod_no)) + "&mod_name=" + UrlArg(UrlArg(modname)) + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                if (right.ShowRightButton(branchid, app_no, modname, "check"))
                                {
                                    addright = addright + "<a href='vbscript:check_click(\"km_note_check.aspx?app_no=" + UrlArg(UrlArg(app_no)) + "&mod_no=" + UrlArg(UrlArg(mod_no)) + "&mod_name=" + UrlArg(UrlArg(modname)) + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                // As in notice_pub, the header returned by page_search becomes the
                                // rightstr argument of the grid.
                                rightstr = DataGrid.page_search(turnpageFileName, listAl2, Htb, "100%", addright);
                                body = body + DataGrid.datagrid_show("更新公告", SQLStr, PageSize, turnpageFileName, rightstr, listAl, "100%", Htb);
                                modTitle = "更新公告";
                                break;
                        }
                    }
                    right = null;
                    strTemplate = new StringBuilder();
                    strCtl = new StringBuilder();
                    // body is copied through a StringBuilder into the literal. When no case
                    // matched, body is "", so the literal ends up empty.
                    strCtl.Append(body.ToString());
                    Literal1.Text = strCtl.ToString();
                }


            }
        }

        /// <summary>
        /// Encodes a value for use inside the single-quoted href attributes built above. Any
        /// apostrophe left by UrlEncode becomes %27, so O'K yields O%27K.
        /// </summary>
        private static string UrlArg(string value)
        {
            return HttpUtility.UrlEncode(value).Replace("'", "%27");
        }

        #region searchField type date

        /// <summary>
        /// 读取查询请求参数
        /// </summary>
        private Hashtable getRequestParameter()
        {
            // Always returns the same seven keys. A missing or empty request value is stored as
            // "", so the grid can read any key without a null check.
            Hashtable Htb = new Hashtable();
            if (Request["search_con"] != null && !Request["search_con"].Equals(""))
            {
                Htb.Add("search_con", Request["search_con"].ToString());
            }
            else
            {
                Htb.Add("search_con", "");
            }
            if (Request["search"] != null && !Request["search"].Equals(""))
            {
                Htb.Add("search", Request["search"].ToString());
            }
            else
            {

                Htb.Add("search", "");
            }
            if (Request["s_condition"] != null && !Request["s_condition"].Equals(""))
            {
                Htb.Add("s_condition", Request["s_condition"].ToString());
            }
            else
            {
                Htb.Add("s_condition", "");
            }
            if (Request["orders"] != null && !Request["orders"].Equals(""))
            {
                Htb.Add("orders", Request["orders"].ToString());
            }
            else
            {
                Htb.Add("orders", "");
            }
            if (Request["curpage"] != null && !Request["curpage"].Equals(""))
            {
                Htb.Add("curpage", Request["curpage"].ToString());
            }
            else
            {
                Htb.Add("curpage", "");
            }
            if (Request["s_field"] != null && !Request["s_field"].Equals(""))
            {
                Htb.Add("s_field", Request["s_field"].ToString());
            }
            else
            {
                Htb.Add("s_field", "");
            }
            if (Request["issubmit"] != null && !Request["issubmit"].Equals(""))
            {
                Htb.Add("issubmit", Request["issubmit"].ToString());
            }
            else
            {
                Htb.Add("issubmit", "");
            }
            return Htb;
        }
        /// <summary>
        /// 查询字段 date
        /// </summary>
        /// <param name="searchFieldName">查询字段名称集</param>
        /// <param name="searchShowField">查询字段显示名称集</param>
        private ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName)
        {
            // One Hashtable is built per display label. The loop count comes from the labels, so
            // the names list needs at least as many entries. The linkType and linkUrl keys are
            // always empty here.
            String[] s1 = searchShowField.Split('|');
            String[] s2 = searchFieldName.Split('|');
            ArrayList listAll = new ArrayList();

            // For example, names "subject|pubdate" with labels "标题|发布日期" yield two tables, pairing
            // 标题 with subject and 发布日期 with pubdate.
            for (int i = 0; i < s1.Length; i++)
            {
                Hashtable Htb = new Hashtable();
                Htb.Add("showFieldName", s1[i].ToString());
                Htb.Add("showFieldValue", s2[i].ToString());
                Htb.Add("DateTime", "");
                Htb.Add("linkType", "");
                Htb.Add("linkUrl", "");
                listAll.Add(Htb);
            }

            return listAll;
        }

        #endregion
        #region searchField

        /// <summary>
        /// 查询字段
        /// </summary>
        /// <param name="searchFieldName">查询字段名称集</param>
        /// <param name="searchShowField">查询字段显示名称集</param>
        private ArrayList getSearchField(string searchFieldName, string searchShowField)
        {
            // Same pairing as getSearchFieldDate, but each entry carries only the showFieldName,
            // showFieldValue and DateTime keys, with no link keys.
            String[] s1 = searchShowField.Split('|');
            String[] s2 = searchFieldName.Split('|');
            ArrayList listAll = new ArrayList();

            for (int i = 0; i < s1.Length; i++)
            {
                Hashtable Htb = new Hashtable();
                Htb.Add("showFieldName", s1[i].ToString());
                Htb.Add("showFieldValue", s2[i].ToString());
                Htb.Add("DateTime", "");
                listAll.Add(Htb);
            }

            return listAll;
        }
        #endregion
        #region 列表显示字段datagrid

        /// <summary>
        /// 列表显示字段
        /// </summary>
        /// <param name="FieldName">输出数据集字段</param>
        /// <param name="showField">显示字段说明</param>
        private ArrayList getListField(string FieldName, string showField, string modName)
        {
            // Builds column descriptors by position. Indexes 0 to 5 get widths of 13, 40, 12, 12,
            // 8 and 6 percent, and any index past 5 is dropped.
            String[] s1 = showField.Split('|');
            String[] s2 = FieldName.Split('|');
            ArrayList listAll = new ArrayList();
            // An exception, such as an index error when fewer names than labels are given, is
            // written to the response. The columns added so far are still returned.
            try
            {
                for (int i = 0; i < s1.Length; i++)
                {
                    Hashtable Htb = new Hashtable();
                    switch (i.ToString())
                    {
                        case "0":
                            Htb.Add("tableWidth", "13%");
                            Htb.Add("showFieldName", s1[i].ToString());
                            Htb.Add("showFieldValue", s2[i].ToString());
                            Htb.Add("linkType", "");
                            Htb.Add("linkUrl", "");
                            Htb.Add("order", "t");
                            listAll.Add(Htb);
                            break;
                        // The second column is a link to km_note_detail.aspx. The detail key comes
                        // from the last field name: with six labels and s2[5] = "edid", the URL
                        // ends in flag=detail|edid*edid.
                        case "1":
                            Htb.Add("tableWidth", "40%");
                            Htb.Add("showFieldName", s1[i].ToString());
                            Htb.Add("showFieldValue", s2[i].ToString());
                            Htb.Add("linkType", "href2");
                            // The separators are written as &amp;, so the URL stays valid once it
                            // is placed in HTML. mod_no, app_no and modName go through UrlArg
                            // once.
                            Htb.Add("linkUrl", "km_note_detail.aspx?mod_no=" + UrlArg(mod_no) + "&amp;app_no=" + UrlArg(app_no) + "&amp;modname=" + UrlArg(modName) + "&amp;flag=detail|" + s2[s1.Length - 1].ToString() + "*" + s2[s1.Length - 1].ToString() + "");
                            Htb.Add("order", "t");
                            listAll.Add(Htb);
                            break;
                        case "2":
                            Htb.Add("tableWidth", "12%");
                            Htb.Add("showFieldName", s1[i].ToString());
                            Htb.Add("showFieldValue", s2[i].ToString());
                            Htb.Add("linkType", "");
                            Htb.Add("linkUrl", "");
                            Htb.Add("order", "t");
                            listAll.Add(Htb);
                            break;
                        case "3":
                            Htb.Add("tableWidth", "12%");
                            Htb.Add("showFieldName", s1[i].ToString());
                            Htb.Add("showFieldValue", s2[i].ToString());
                            Htb.Add("linkType", "");
                            Htb.Add("linkUrl", "");
                            Htb.Add("order", "t");
                            listAll.Add(Htb);
                            break;
                        case "4":
                            Htb.Add("tableWidth", "8%");
                            Htb.Add("showFieldName", s1[i].ToString());
                            Htb.Add("showFieldValue", s2[i].ToString());
                            Htb.Add("linkType", "");
                            Htb.Add("linkUrl", "");
                            Htb.Add("order", "t");
                            listAll.Add(Htb);
                            break;
                        // The last column ignores its label and shows "选择" as a checkbox column.
                        // It holds the record field and has order set to "f" instead of "t".
                        case "5":
                            Htb.Add("tableWidth", "6%");
                            Htb.Add("showFieldName", "选择");
                            Htb.Add("showFieldValue", s2[i].ToString());
                            Htb.Add("linkType", "checkbox");
                            Htb.Add("linkUrl", "");
                            Htb.Add("order", "f");
                            listAll.Add(Htb);
                            break;
                        default:
                            break;
                    }
                }

            }
            catch (Exception e)
            {
                // Only the exception message is written, and execution continues to the return
                // below.
                Response.Write(e.Message);
            }
            return listAll;
        }
        #endregion

        /// <summary>
        /// Registers Page_Load before base.OnInit runs the rest of the page's initialization.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Only the Load handler is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
