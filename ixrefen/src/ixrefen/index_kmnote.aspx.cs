/*
 * Builds and renders a paged notice list for the logged-in user. It first checks the session login
 * flag and user id. It then reads the application, module and search values from the request and
 * picks one of two notice modules by mod_name. For that module it builds a SQL query and a row of
 * action buttons, each button gated by a per-action permission check. The helper methods pack the
 * column layout, search fields and request parameters into Hashtables and ArrayLists, which go
 * with the query to a pager object whose HTML lands in Literal1. app_no and mod_no must be read
 * from the request before getListField runs, because its detail link embeds them, and the list is
 * built only on the first, non-postback request.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace ixrefen
{
    /// <summary>
    /// Code-behind page whose only rendered output is the HTML string written into Literal1 during
    /// Page_Load.
    /// </summary>
    public class index_kmnote : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the whole list HTML; it is left untouched on postbacks and when mod_name is
        /// missing or empty.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal1;
        /// <summary>
        /// Stays empty unless mod_name matches one of the two handled modules, in which case it
        /// holds that module's display title.
        /// </summary>
        public string modTitle = ""; 
        /// <summary>
        /// Filled from the request in Page_Load; getListField reads it, together with app_no, to
        /// build the detail-page link, so it must be set before that call.
        /// </summary>
        public string mod_no = ""; 
        public string app_no = ""; 
        /// <summary>
        /// Runs in a fixed order: session check, then request parsing, then module dispatch, then
        /// output to Literal1. Every early return still lets the page render, so only the written
        /// script performs the redirect.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string uid = "";
            //******取session值是否存在开始***
            try
            {
                // If the "login" key is missing, unboxing null to bool throws, and control jumps
                // to the catch below instead of showing the alert.
                if (!(bool)Session["login"])
                {
                    // The alert runs first, and then the parent frame is sent to login.aspx, so
                    // the whole frameset is replaced and not just this page.
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // An empty user id counts as logged out, even when the login flag is true.
                if ((string)Session["ue_id"] == "")
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // uid is later spliced into the SQL filters and passed to every permission check.
                uid = (string)Session["ue_id"];
            }
            catch
            {
                // Any failure while reading the session redirects without an alert, unlike the two
                // explicit checks above.
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            //******取session值是否存在结束***
            if (!this.Page.IsPostBack)
            {
                
                /**生成信息列表开始***/
                string sqlL="";//字段
                string modName="";//模块名称
                string linkBtn="";//按钮
                if (Request["search_con"] != null && !Request["search_con"].Equals(""))
                {
                    sqlL = Request["search_con"].ToString().Replace("'","]");   
                    sqlL = sqlL.Replace("%","[");                              
                }
                if (Request["s_field"] != null && !Request["s_field"].Equals(""))
                {
                    sqlL = Request["s_field"].ToString().Replace("'","]");
                    sqlL = sqlL.Replace("%","[");
                }
                // A missing or non-numeric PageSize app setting makes int.Parse throw here, and
                // nothing in this method catches it.
                int PageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"]);  
                StringBuilder result = new StringBuilder();
                // Rebuilds the current URL from the path and the decoded query string, for example
                // "/index_kmnote.aspx?mod_name=notice_pub&app_no=1". The pager uses it as the base
                // for its own links.
                string curPageLink = Request.Path + "?" + HttpUtility.UrlDecode(Request.QueryString.ToString());                               
                // Request[...] looks in the query string, form, cookies and server variables, so
                // these values can come from any of them; empty values keep the "" default.
                if (Request["app_no"] != null && !Request["app_no"].Equals(""))
                {
                    app_no = Request["app_no"].ToString();
                }
                if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
                {
                    mod_no = Request["mod_no"].ToString();
                }
                string treetypeid="";
                if (Request["treetypeid"] != null && !Request["treetypeid"].Equals(""))
                {
                    treetypeid = Request["treetypeid"].ToString();
                }  
                // Without mod_name nothing is built and Literal1 keeps its markup value.
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                { 
                   // One permission object serves every button check for this request.
                   priroren.RightManager lr = new priroren.RightManager ();   
                   modName = Request["mod_name"];
                    // Only "notice_pub" and "notice_new" are handled; any other name builds
                    // nothing and writes an empty string to Literal1.
                    switch (modName.ToString())
                    {
                        case "notice_pub" :
                            // Search and paging state is passed through to the pager so that its
                            // links can keep it.
                            Hashtable paraHash= getRequestParameter ();
                            // Six database columns are paired by position with six captions, and
                            // the last column, edid, is also the key used in the detail link and
                            // by the checkbox column.
                            ArrayList list= getListField("safe_level_name|subject|pubdate|publisher|statusname|edid","保密等级|标题|发布日期|发布人|状态|编号",modName .ToString ()); 
                            // The five search fields are paired by position with their captions;
                            // the pairing is done by index, so both lists must have the same
                            // length.
                            ArrayList searchfield = getSearchFieldDate("subject|typelistname|safe_level_name|pubdate|publisher","标题|类型|保密等级|发布日期|发布人",modName);
                            string sqlL200 = "";
                            string addBtn200="";  
                            linkBtn = ""; 
                            priroren.DataGridPager_v21 p200 = new priroren.DataGridPager_v21 ();
                            // The "add" permission also decides the query: users with it see rows
                            // of every status, and users without it see only approved ones.
                            if (lr.ShowRightButton (uid,app_no,modName,"add") )  
                            { 
                                 // Single quotes in mod_no and uid are doubled so they stay inside
                                 // the SQL string literals. The readerlist test wraps uid in
                                 // commas so that it matches only a whole entry; for example
                                 // ",12," matches ",3,12,7," but not ",112,".
                                 sqlL200 = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_news_info_view where news_type='" + mod_no.Replace("'", "''") + "' and ((ue_id ='" + uid.Replace("'", "''") + "' or readerlist like '%," + uid.Replace("'", "''") + ",%') or safe_level  =111) order by edid desc";
                                 // app_no and mod_no are URL-encoded twice, so "&" becomes "%26"
                                 // and then "%2526"; the link target gets them still encoded once
                                 // after the first decoding.
                                 addBtn200 = "<a href='javascript:add_click(\"km_note_add.aspx?app_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(app_no)) + "&mod_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(mod_no)) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                            } 
                            else
                            {
                                // This query is the same as the one above with one extra filter:
                                // statusname must equal '已审核' (reviewed).
                                sqlL200 = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_news_info_view where news_type='" + mod_no.Replace("'", "''") + "' and statusname='已审核' and  ((ue_id ='" + uid.Replace("'", "''") + "' or readerlist like '%," + uid.Replace("'", "''") + ",%') or safe_level  =111) order by edid desc";
                            }
                            // addBtn200 is empty when the user lacks the add permission, so the
                            // add button then simply drops out of the button row.
                            linkBtn  = linkBtn + addBtn200;
                            // Edit, delete and review buttons are each appended only when
                            // ShowRightButton returns true for that action. Unlike the add link,
                            // they use vbscript: links.
                            if (lr.ShowRightButton (uid,app_no,modName,"edit") )  
                            { 
                                 linkBtn  = linkBtn + "<a href='vbscript:edit_click(\"km_note_add.aspx?app_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(app_no)) + "&mod_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(mod_no)) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";  
                            } 
                            if (lr.ShowRightButton (uid,app_no,modName,"del") )  
                            { 
                                 linkBtn  = linkBtn + "<a href='vbscript:del_click(\"km_note_delete.aspx?app_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(app_no)) + "&mod_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(mod_no)) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }  
                            if (lr.ShowRightButton (uid,app_no,modName,"check") )  
                            { 
                                 linkBtn  = linkBtn + "<a href='vbscript:check_click(\"km_note_check.aspx?app_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(app_no)) + "&mod_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(mod_no)) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";  
                            } 
                            // page_search takes the search fields and the button row and returns
                            // the combined HTML that replaces linkBtn; this HTML is then passed on
                            // as the toolbar of the grid.
                            linkBtn = p200.page_search(curPageLink,searchfield,paraHash,"100%",linkBtn);
                            // The pager runs the query and returns the grid HTML, paged by
                            // PageSize and with links based on curPageLink.
                            result.Append (p200.datagrid_show("通知公告", sqlL200, PageSize, curPageLink, linkBtn, list, "100%", paraHash ));
                            modTitle = "通知公告";
                            break;
                        // Same steps as notice_pub. Only the variable names and the title passed
                        // to the grid and to modTitle differ.
                        case "notice_new" : 
                            Hashtable paraHash0 = getRequestParameter (); 
                            ArrayList list0 = getListField("safe_level_name|subject|pubdate|publisher|statusname|edid","保密等级|标题|发布日期|发布人|状态|编号",modName .ToString ());  
                            ArrayList searchfield0 = getSearchFieldDate("subject|typelistname|safe_level_name|pubdate|publisher","标题|类型|保密等级|发布日期|发布人",modName);
                            string sqlL0 = "";
                            string addBtn0="";  
                            linkBtn = ""; 
                            priroren.DataGridPager_v21 p0 = new priroren.DataGridPager_v21 ();
                            if (lr.ShowRightButton (uid,app_no,modName,"add") )  
                            { 
                                 sqlL0 = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_news_info_view where news_type='" + mod_no.Replace("'", "''") + "' and ( (ue_id ='" + uid.Replace("'", "''") + "' or readerlist like '%," + uid.Replace("'", "''") + ",%') or safe_level  =111) order by edid desc";
                                 addBtn0 = "<a href='javascript:add_click(\"km_note_add.aspx?app_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(app_no)) + "&mod_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(mod_no)) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";  
                            } 
                            else
                            {
                                sqlL0 = "SELECT  safe_level_name,subject,pubdate,publisher,statusname,edid FROM eip_news_info_view where news_type='" + mod_no.Replace("'", "''") + "' and statusname='已审核' and  ((ue_id ='" + uid.Replace("'", "''") + "' or readerlist like '%," + uid.Replace("'", "''") + ",%')  or safe_level  =111) order by edid desc";
                            } 
                            linkBtn  = linkBtn + addBtn0;
                            if (lr.ShowRightButton (uid,app_no,modName,"edit") )  
                            { 
                                 linkBtn  = linkBtn + "<a href='vbscript:edit_click(\"km_note_add.aspx?app_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(app_no)) + "&mod_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(mod_no)) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";  
                            } 
                            if (lr.ShowRightButton (uid,app_no,modName,"del") )  
                            { 
                                 linkBtn  = linkBtn + "<a href='vbscript:del_click(\"km_note_delete.aspx?app_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(app_no)) + "&mod_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(mod_no)) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }  
                            if (lr.ShowRightButton (uid,app_no,modName,"check") )  
                            { 
                                 linkBtn  = linkBtn + "<a href='vbscript:check_click(\"km_note_check.aspx?app_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(app_no)) + "&mod_no=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(mod_no)) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";  
                            } 
                            linkBtn = p0.page_search(curPageLink,searchfield0,paraHash0,"100%",linkBtn);
                            result.Append (p0.datagrid_show("更新公告", sqlL0, PageSize, curPageLink, linkBtn, list0, "100%", paraHash0 ));
                            modTitle = "更新公告";
                            break;
                    } 
                    // Releases the permission object once all button checks for both branches are
                    // done.
                    lr = null; 
                    StringBuilder builder = new StringBuilder ();  
                    StringBuilder builder1 = new StringBuilder ();  
                    // Only the result of the matched case is copied to Literal1; result stays
                    // empty if no case matched.
                    builder1.Append (result.ToString ()); 
                    Literal1.Text = builder1.ToString ();  
                } 
               /**生成信息列表结束***/
            }
        }
        
        /// <summary>
        /// Always returns exactly seven keys: search_con, search, s_condition, orders, curpage,
        /// s_field and issubmit. A missing or empty request value is stored as "", so the pager can
        /// read every key without a null check.
        /// </summary>
        private Hashtable getRequestParameter()
        {
            Hashtable paraHash = new Hashtable();
            if (Request["search_con"] != null && !Request["search_con"].Equals(""))
            {
                paraHash.Add("search_con", Request["search_con"].ToString());
            }
            else
            {
                paraHash.Add("search_con", "");
            }
            if (Request["search"] != null && !Request["search"].Equals(""))
            {
                paraHash.Add("search", Request["search"].ToString());
            }
            else
            {
                paraHash.Add("search", "");
            }
            if (Request["s_condition"] != null && !Request["s_condition"].Equals(""))
            {
                paraHash.Add("s_condition", Request["s_condition"].ToString());
            }
            else
            {
                paraHash.Add("s_condition", "");
            }
            if (Request["orders"] != null && !Request["orders"].Equals(""))
            {
                paraHash.Add("orders", Request["orders"].ToString());
            }
            else
            {
                paraHash.Add("orders", "");
            }
            if (Request["curpage"] != null && !Request["curpage"].Equals(""))
            {
                paraHash.Add("curpage", Request["curpage"].ToString());
            }
            else
            {
                paraHash.Add("curpage", "");
            }
            if (Request["s_field"] != null && !Request["s_field"].Equals(""))
            {
                paraHash.Add("s_field", Request["s_field"].ToString());
            }
            else
            {
                paraHash.Add("s_field", "");
            }
            if (Request["issubmit"] != null && !Request["issubmit"].Equals(""))
            {
                paraHash.Add("issubmit", Request["issubmit"].ToString());
            }
            else
            {
                paraHash.Add("issubmit", "");
            }
            return paraHash;
        }        

        /// <summary>
        /// Builds one Hashtable per caption, pairing caption j with field name j and leaving
        /// DateTime, linkType and linkUrl empty. Splitting on '|' means "a|b" gives two entries,
        /// and if there are fewer field names than captions, the indexing throws.
        /// </summary>
        private ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName)
        {
            string[] showField = searchShowField.Split('|');
            string[] FieldName = searchFieldName.Split('|');
            ArrayList list = new ArrayList();
            for (int j = 0; j < showField.Length; j++)
            {
                Hashtable fieldHash = new Hashtable();
                fieldHash.Add("showFieldName", showField[j].ToString());
                fieldHash.Add("showFieldValue", FieldName[j].ToString());
                fieldHash.Add("DateTime", "");
                fieldHash.Add("linkType", "");
                fieldHash.Add("linkUrl", "");
                list.Add(fieldHash);
            }
            return list;
        }

        /// <summary>
        /// Same pairing as getSearchFieldDate, but each entry holds only showFieldName,
        /// showFieldValue and DateTime, without the link keys.
        /// </summary>
        private ArrayList getSearchField(string searchFieldName, string searchShowField)
        {
            string[] showField = searchShowField.Split('|');
            string[] FieldName = searchFieldName.Split('|');
            ArrayList list = new ArrayList();
            for (int j = 0; j < showField.Length; j++)
            {
                Hashtable fieldHash = new Hashtable();
                fieldHash.Add("showFieldName", showField[j].ToString());
                fieldHash.Add("showFieldValue", FieldName[j].ToString());
                fieldHash.Add("DateTime", "");
                list.Add(fieldHash);
            }
            return list;
        }

        /// <summary>
        /// Builds the column definitions for the grid, setting each column's width, caption, field,
        /// link type and sort flag by its position. With six columns the widths add up to
        /// 13+40+12+12+8+6 = 91%. Positions beyond 5 fall through the switch and produce no column.
        /// </summary>
        private ArrayList getListField(string FieldName, string showField, string modName)
        {
            string[] showfield = showField.Split('|');
            string[] fieldname = FieldName.Split('|');
            ArrayList list = new ArrayList();
            try
            {
                for (int i = 0; i < showfield.Length; i++)
                {
                    Hashtable fieldHash = new Hashtable();
                    // The position decides the column's role, so reordering the caller's field
                    // list changes which field gets the detail link and which becomes the
                    // checkbox.
                    switch (i.ToString())
                    {
                        case "0":
                            fieldHash.Add("tableWidth", "13%");
                            fieldHash.Add("showFieldName", showfield[i].ToString());
                            fieldHash.Add("showFieldValue", fieldname[i].ToString());
                            fieldHash.Add("linkType", "");
                            fieldHash.Add("linkUrl", "");
                            // "t" marks a column as sortable; only the checkbox column at position
                            // 5 uses "f".
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                            break;
                        case "1":
                            fieldHash.Add("tableWidth", "40%");
                            fieldHash.Add("showFieldName", showfield[i].ToString());
                            fieldHash.Add("showFieldValue", fieldname[i].ToString());
                            fieldHash.Add("linkType", "href2");
                            // The title column links to the detail page. Its URL ends with "|",
                            // then the last field name, "*", and the last field name again; for
                            // the notice lists this gives "...&amp;flag=detail|edid*edid". mod_no
                            // and app_no are encoded only once here.
                            fieldHash.Add("linkUrl", "km_note_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&amp;app_no=" + HttpUtility.UrlEncode(app_no) + "&amp;modname=" + modName + "&amp;flag=detail|" + fieldname[showfield.Length - 1].ToString() + "*" + fieldname[showfield.Length - 1].ToString());
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                            break;
                        case "2":
                            fieldHash.Add("tableWidth", "12%");
                            fieldHash.Add("showFieldName", showfield[i].ToString());
                            fieldHash.Add("showFieldValue", fieldname[i].ToString());
                            fieldHash.Add("linkType", "");
                            fieldHash.Add("linkUrl", "");
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                            break;
                        case "3":
                            fieldHash.Add("tableWidth", "12%");
                            fieldHash.Add("showFieldName", showfield[i].ToString());
                            fieldHash.Add("showFieldValue", fieldname[i].ToString());
                            fieldHash.Add("linkType", "");
                            fieldHash.Add("linkUrl", "");
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                            break;
                        case "4":
                            fieldHash.Add("tableWidth", "8%");
                            fieldHash.Add("showFieldName", showfield[i].ToString());
                            fieldHash.Add("showFieldValue", fieldname[i].ToString());
                            fieldHash.Add("linkType", "");
                            fieldHash.Add("linkUrl", "");
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                            break;
                        case "5":
                            fieldHash.Add("tableWidth", "6%");
                            // The caller's caption for this position is ignored and replaced with
                            // "选择" (select), and the column shows a checkbox bound to the last
                            // field.
                            fieldHash.Add("showFieldName", "选择");
                            fieldHash.Add("showFieldValue", fieldname[i].ToString());
                            fieldHash.Add("linkType", "checkbox");
                            fieldHash.Add("linkUrl", "");
                            fieldHash.Add("order", "f");
                            list.Add(fieldHash);
                            break;
                    }
                }
            }
            catch (Exception ooo)
            {
                Response.Write(ooo.Message);
            }
            return list;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that Page_Load is attached to Load
        /// before the page lifecycle continues.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
