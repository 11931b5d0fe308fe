/*
 * Shows a paged, searchable list of approved knowledge documents in Literal1. This happens on the
 * first, non-postback load, once the session has a login flag and a non-empty user id. Page_Load
 * copies mod_no and app_no from the request into fields, because getListField reads them when it
 * builds its detail links. When mod_name is km_all, it builds the column list, the search field
 * list, the request parameter table and a SQL string chosen by user id and tree type. It then adds
 * one toolbar link per right granted by RightManager.ShowRightButton, and DataGridPager_v21 turns
 * these pieces into the HTML shown.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using alveDor;
namespace ixrefen
{
    public class index_kmmap : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the pager HTML. It is left untouched on postback or when mod_name is absent. It
        /// is set to empty text when mod_name names any module other than km_all.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal1;
        /// <summary>
        /// Starts empty and is replaced only by a non-empty request value. It is read later by
        /// getListField and passed through LinkParam into the toolbar links.
        /// </summary>
        public string mod_no = "";
        public string app_no = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string eid = "";
            try
            {
                // If the login entry is missing, the unboxing cast throws and the catch below
                // writes only the redirect, with no alert. A false flag or an empty ue_id writes
                // the alert and then the redirect; each path returns before anything is rendered.
                if (!(bool)(Session["login"]))
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }

                if ((string)Session["ue_id"] == "")
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // This id is embedded in the SQL access filters and passed to every
                // ShowRightButton call below.
                eid = (string)Session["ue_id"];
            }
            catch { Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>"); return; }
            // On postback none of the list building runs.
            if (!this.Page.IsPostBack)
            {
                string strjscript = "";//显示消息的java脚本
                string dbsql = "";//数据库sql
                string modName = "";
                System.Collections.Hashtable parameterTable;
                string searchSql = "";
                // If both search_con and s_field are sent, the s_field block runs second and
                // overwrites this value. Each single quote becomes ] and each percent sign becomes
                // [, so 50%'x' becomes 50[]x].
                if (Request["search_con"] != null && !Request["search_con"].Equals(""))
                {
                    searchSql = Request["search_con"].ToString().Replace("'", "]");
                    searchSql = searchSql.Replace("%", "[");
                }
                if (Request["s_field"] != null && !Request["s_field"].Equals(""))
                {
                    searchSql = Request["s_field"].ToString().Replace("'", "]");
                    searchSql = searchSql.Replace("%", "[");
                }

                // The PageSize app setting must hold an integer. int.Parse throws if the setting
                // is missing or not numeric, and this line is outside the try above.
                int maxPage = int.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]);//每页显示记录
                // The query string is decoded before it is appended, so a request with
                // search=a%20b gives a URL ending in search=a b. This string is the base URL
                // passed to both pager calls.
                string requestUrl = Request.Path + "?" + HttpUtility.UrlDecode(Request.QueryString.ToString());
                if (Request["app_no"] != null && !Request["app_no"].Equals(""))
                {
                    app_no = Request["app_no"].ToString();
                }
                if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
                {
                    mod_no = Request["mod_no"].ToString();
                }

                string useless = "";
                string treetypeid = "";
                // treetypeid is kept raw here. Its single quotes are doubled only where it enters
                // SQL, and the export link gets it through LinkParam.
                if (Request["treetypeid"] != null && !Request["treetypeid"].Equals(""))
                {
                    treetypeid = Request["treetypeid"].ToString();
                }
                

                // Without mod_name nothing below runs and Literal1 keeps the text it already has.
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    priroren.RightManager lrr = new priroren.RightManager();
                    modName = Request["mod_name"];
                    priroren.DataGridPager_v21 objPage;
                    System.Text.StringBuilder strDisp, strOther;
                    // km_all is the only real case. Any other name leaves strjscript empty, so
                    // Literal1 is cleared.
                    switch (modName.ToString())
                    {
                        case "km_all":
                            parameterTable = getRequestParameter();
                            // The seven names line up by position with the seven selected columns,
                            // including edid twice. The first edid is the linked id column; the
                            // last feeds the checkbox column that getListField builds at index 6,
                            // and it is also the key in every detail link.
                            System.Collections.ArrayList listheader = getListField("edid|safe_level_name|subject|writer|publisher|pubdate|edid", "编号|保密等级|标题|作者|发布人|发布日期|编号", modName.ToString());
                            // Nine field names are paired by position with nine labels.
                            // getSearchFieldDate runs its loop over the label list.
                            System.Collections.ArrayList listsearch = getSearchFieldDate("subject|edid|typelistname|safe_level_name|pubdate|publisher|topic_words|writer|description", "标题|文档编号|类型|保密等级|发布日期|发布人|作者|关键字|摘要", modName);

                            objPage = new priroren.DataGridPager_v21();
                            
                            // For user id "33" the owner, reader and role conditions are dropped,
                            // so every approved document is listed, narrowed only by tree type
                            // when one is chosen.
                            if (eid == "33")//最高权限
                            {
                                //最高权限看到所有知识查询所有
                                if (treetypeid != "")
                                {
                                    //知识树选择了按照知识树分类匹配查询所有

                                    dbsql = "SELECT  edid,safe_level_name,subject,writer,publisher,pubdate,edid FROM eip_doc_info_view where  statusname like '已审核' and typelistname like '%," + treetypeid.Replace("'", "''") + ",%'  order by edid desc";
                                }
                                else
                                {

                                    // Without a tree type the only condition is the approval
                                    // status. The newest edid comes first.
                                    dbsql = "SELECT  edid,safe_level_name,subject,writer,publisher,pubdate,edid  FROM eip_doc_info_view where   statusname like '已审核'  order by edid desc ";
                                }

                            }
                            else
                            {
                                //非系统管理员权限：本人文件、指定可见人、角色权限

                                if (treetypeid != "")
                                {
                                    // The commas around the id make it match a whole
                                    // comma-delimited entry. With id 5, a typelistname of
                                    // ',3,5,9,' matches but ',15,' does not.
                                    dbsql = "SELECT  edid,safe_level_name,subject,writer,publisher,pubdate,edid  FROM eip_doc_info_view  where statusname like '已审核' and typelistname like '%," + treetypeid.Replace("'", "''") + ",%' ";

                                    //范围权限    
                                    //本人  或者指定可见人  或者有角色权限   
                                    dbsql += " and (";
                                    // A document passes if the user owns it, or if its safe_level
                                    // is 112 and readerlist holds the user id between commas.
                                    dbsql += "	   (ue_id ='" + eid.ToString() + "') or     (safe_level=112 and readerlist like '%," + eid.ToString() + ",%') or " ;
                                    // Otherwise a document with safe_level 111 passes when the
                                    // EXISTS subquery finds a role of the user granted on one of
                                    // the document's types.
                                    dbsql += "             (safe_level  =111 and exists " ;//角色权限
                                    dbsql += "                           (select bb.ue_id" ;
                                    dbsql += "                               from eip_doc_kmtype_role_reader_right_view aa ";
                                    // The subquery joins the role reader-right view to the user's
                                    // role relations. The user id goes in here unquoted, while the
                                    // owner check above quotes it.
                                    dbsql += "                                 inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id=" +eid.ToString()+" ";
                                    // The role type must appear as a whole comma-delimited entry
                                    // of the outer document's typelistname. This line closes both
                                    // the subquery and the safe_level 111 group; the next line
                                    // closes the opening "and (".
                                    dbsql += "                                             and eip_doc_info_view.typelistname like '%,'+aa.type_name+',%'  )  )";
                                    //上面逗号是方便查询
                                    dbsql += "     )  order by edid desc ";
                                }
                                else
                                {
                                    // This is the same access filter as the tree-type branch,
                                    // minus the typelistname condition, so the two blocks must be
                                    // changed together.
                                    dbsql = "SELECT  edid,safe_level_name,subject,writer,publisher,pubdate,edid FROM eip_doc_info_view  where statusname like '已审核'  ";

                                    //范围权限    
                                    //本人  或者指定可见人  或者有角色权限   
                                    dbsql += " and (";
                                    dbsql += "	      (ue_id ='" + eid.ToString() + "') or  (safe_level=112 and readerlist like '%," + eid.ToString() + ",%') or " ;
                                    dbsql += "             (safe_level  =111 and exists " ;
                                    dbsql += "                           (select bb.ue_id" ;
                                    dbsql += "                               from eip_doc_kmtype_role_reader_right_view aa ";
                                    dbsql += "                                 inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id=" +eid.ToString()+" ";
                                    dbsql += "                                             and eip_doc_info_view.typelistname like '%,'+aa.type_name+',%'  )  )";
                                    //上面逗号是方便查询
                                    dbsql += "     )  order by edid desc ";

                                }
                            }


                            //权限

                            if (lrr.ShowRightButton(eid, app_no, modName, "add"))
                            {
                                // This first right check assigns rather than appends, so it must
                                // stay first. The later checks append in the order edit, delete,
                                // export.
                                useless = "<a href='javascript:add_click(\"km_info_add.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + LinkParam(modName) + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";


                            }
                            if (lrr.ShowRightButton(eid, app_no, modName, "edit"))
                            {
                                // Edit and delete use vbscript: hrefs while add uses javascript:.
                                // Each one calls a named client function with the target page URL.
                                useless = useless + "<a href='vbscript:edit_click(\"km_info_add.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + LinkParam(modName) + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (lrr.ShowRightButton(eid, app_no, modName, "del"))
                            {

                                useless = useless + "<a href='vbscript:del_click(\"km_info_delete.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + LinkParam(modName) + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (lrr.ShowRightButton(eid, app_no, modName, "export"))
                            {
                                // Export calls add_click with km_info_export.aspx and is the only
                                // link that also carries treetypeid.
                                useless = useless + "<a href='vbscript:add_click(\"km_info_export.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&treetypeid=" + LinkParam(treetypeid) + "&mod_name=" + LinkParam(modName) + "\")' ><img src=\"images/btn_export.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            // page_search gets the button markup and returns new markup that
                            // replaces it. That returned string is the toolbar argument for
                            // datagrid_show.
                            useless = objPage.page_search(requestUrl, listsearch, parameterTable, "100%", useless);
                            // datagrid_show gets the title, the SQL text, the page size, the base
                            // URL, the toolbar markup, the column list and the request parameters.
                            // The HTML it returns is appended to strjscript.
                            strjscript += objPage.datagrid_show("技术知识库", dbsql, maxPage, requestUrl, useless, listheader, "100%", parameterTable);
                            break;
                        default:
                            break;
                    }

                    lrr = null;
                    strDisp = new System.Text.StringBuilder();
                    strOther = new System.Text.StringBuilder();
                    strOther.Append(strjscript.ToString());
                    // This runs whenever mod_name is non-empty, whichever case matched.
                    Literal1.Text = strOther.ToString();

                }
            }
        }

        /// <summary>
        /// /得到页面请求的参数
        /// </summary>
        /// <returns></returns>
        private System.Collections.Hashtable getRequestParameter()
        {
            // Each of the seven keys is added exactly once, holding either the request value or an
            // empty string. Request[name] looks the name up in the query string, form, cookies and
            // server variables, in that order.
            Hashtable requestTable = new Hashtable();
            //业务参数
            if (Request["search_con"] != null && !Request["search_con"].Equals(""))
            {
                // The value is stored unchanged, without the quote and percent replacement applied
                // earlier in Page_Load.
                requestTable.Add("search_con", Request["search_con"].ToString());
            }
            else
            {
                requestTable.Add("search_con", "");
            }
            if (Request["search"] != null && !Request["search"].Equals(""))
            {
                requestTable.Add("search", Request["search"].ToString());
            }
            else
            {
                requestTable.Add("search", "");
            }

            if (Request["s_condition"] != null && !Request["s_condition"].Equals(""))
            {
                requestTable.Add("s_condition", Request["s_condition"].ToString());
            }
            else
            {
                requestTable.Add("s_condition", "");
            }
            if (Request["orders"] != null && !Request["orders"].Equals(""))
            {
                requestTable.Add("orders", Request["orders"].ToString());
            }
            else
            {
                requestTable.Add("orders", "");
            }
            // The current page is passed on as text; an empty string means the request named no
            // page.
            if (Request["curpage"] != null && !Request["curpage"].Equals(""))
            {
                requestTable.Add("curpage", Request["curpage"].ToString());
            }
            else
            {
                requestTable.Add("curpage", "");
            }

            // s_field also stays unchanged here, whereas Page_Load's copy of it had its quotes and
            // percent signs replaced.
            if (Request["s_field"] != null && !Request["s_field"].Equals(""))
            {
                requestTable.Add("s_field", Request["s_field"].ToString());
            }
            else
            {
                requestTable.Add("s_field", "");
            }
            if (Request["issubmit"] != null && !Request["issubmit"].Equals(""))
            {
                requestTable.Add("issubmit", Request["issubmit"].ToString());
            }
            else
            {
                requestTable.Add("issubmit", "");
            }
            return requestTable;
        }
        /// <summary>
        /// /得到查询列表
        /// </summary>
        /// <param name="searchFieldName">查询字段（对应表字段名）</param>
        /// <param name="searchShowField">显示字段（显示中文名）</param>
        /// <returns></returns>
        private System.Collections.ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName)
        {
            // The loop runs over the labels. If there are fewer field names than labels,
            // fieldArray[i] throws IndexOutOfRangeException, since nothing here catches it;
            // surplus field names are ignored.
            string[] showFieldArray = searchShowField.Split('|');
            string[] fieldArray = searchFieldName.Split('|');
            System.Collections.ArrayList list = new System.Collections.ArrayList();//返回组合后的列表
            for (int i = 0; i < showFieldArray.Length; i++)
            {
                Hashtable fieldTable = new Hashtable();
                fieldTable.Add("showFieldName", showFieldArray[i].ToString());
                fieldTable.Add("showFieldValue", fieldArray[i].ToString());
                // Every search entry gets empty DateTime, linkType and linkUrl values.
                fieldTable.Add("DateTime", "");
                fieldTable.Add("linkType", "");
                fieldTable.Add("linkUrl", "");
                list.Add(fieldTable);
            }
            return list;
        }

        /// <summary>
        /// Builds the same name and label pairs as getSearchFieldDate, but each table has only
        /// showFieldName, showFieldValue and DateTime.
        /// </summary>
        private System.Collections.ArrayList getSearchField(string searchFieldName, string searchShowField)
        { 
            string[] showFieldArray = searchShowField.Split('|');
            string[] fieldArray = searchFieldName.Split('|');
            System.Collections.ArrayList list = new System.Collections.ArrayList();//返回组合后的列表
            for (int i = 0; i < showFieldArray.Length; i++)
            {
                Hashtable fieldTable = new Hashtable();
                fieldTable.Add("showFieldName", showFieldArray[i].ToString());
                fieldTable.Add("showFieldValue", fieldArray[i].ToString());
                fieldTable.Add("DateTime", "");
                list.Add(fieldTable);
            }
            return list;
        }
        /// <summary>
        /// /得到列表显示字段
        /// </summary>
        /// <param name="FieldName">显示字段（对应表字段名）</param>
        /// <param name="showField">显示字段（显示中文名）</param>
        /// <returns></returns>
        private System.Collections.ArrayList getListField(string FieldName, string showField, string modName)
        {
            // The switch keys on the index as text, so only positions 0 to 6 produce entries and
            // any further labels are skipped. The seven widths add up to 8+8+40+13+13+10+6 = 98%.
            string[] showFieldArray = showField.Split('|');
            string[] fieldArray = FieldName.Split('|');
            System.Collections.ArrayList list = new System.Collections.ArrayList();//返回组合后的列表
            try
            {
                for (int i = 0; i < showFieldArray.Length; i++)
                {
                    Hashtable fieldTable = new Hashtable();
                    switch (i.ToString())
                    {
                        case "0":

                            fieldTable.Add("tableWidth", "8%");
                            fieldTable.Add("showFieldName", showFieldArray[i].ToString());
                            fieldTable.Add("showFieldValue", fieldArray[i].ToString());
                            fieldTable.Add("linkType", "href2");
                            // The link ends in "flag=detail|" followed by the last field name,
                            // then "*", then that name again; the km_all list gives
                            // "flag=detail|edid*edid". mod_no and app_no are URL-encoded, modName
                            // is inserted as given, and the separators are written as &amp;.
                            fieldTable.Add("linkUrl", "km_info_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&amp;app_no=" + HttpUtility.UrlEncode(app_no) + "&amp;modname=" + modName + "&amp;flag=detail|" + fieldArray[showFieldArray.Length - 1].ToString() + "*" + fieldArray[showFieldArray.Length - 1].ToString() + "");
                            fieldTable.Add("order", "t");
                            list.Add(fieldTable);

                            break;
                        case "1":
                            fieldTable.Add("tableWidth", "8%");
                            fieldTable.Add("showFieldName", showFieldArray[i].ToString());
                            fieldTable.Add("showFieldValue", fieldArray[i].ToString());
                            fieldTable.Add("linkType", "href2");
                            fieldTable.Add("linkUrl", "km_info_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&amp;app_no=" + HttpUtility.UrlEncode(app_no) + "&amp;modname=" + modName + "&amp;flag=detail|" + fieldArray[showFieldArray.Length - 1].ToString() + "*" + fieldArray[showFieldArray.Length - 1].ToString() + "");
                            fieldTable.Add("order", "t");
                            list.Add(fieldTable);

                            break;
                        case "2":

                            fieldTable.Add("tableWidth", "40%");
                            fieldTable.Add("showFieldName", showFieldArray[i].ToString());
                            fieldTable.Add("showFieldValue", fieldArray[i].ToString());
                            fieldTable.Add("linkType", "href2");
                            fieldTable.Add("linkUrl", "km_info_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&amp;app_no=" + HttpUtility.UrlEncode(app_no) + "&amp;modname=" + modName + "&amp;flag=detail|" + fieldArray[showFieldArray.Length - 1].ToString() + "*" + fieldArray[showFieldArray.Length - 1].ToString() + "");
                            fieldTable.Add("order", "t");
                            list.Add(fieldTable);

                            break;
                        case "3":

                            fieldTable.Add("tableWidth", "13%");
                            fieldTable.Add("showFieldName", showFieldArray[i].ToString());
                            fieldTable.Add("showFieldValue", fieldArray[i].ToString());
                            fieldTable.Add("linkType", "href2");
                            fieldTable.Add("linkUrl", "km_info_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&amp;app_no=" + HttpUtility.UrlEncode(app_no) + "&amp;modname=" + modName + "&amp;flag=detail|" + fieldArray[showFieldArray.Length - 1].ToString() + "*" + fieldArray[showFieldArray.Length - 1].ToString() + "");
                            fieldTable.Add("order", "t");
                            list.Add(fieldTable);

                            break;
                        case "4":

                            fieldTable.Add("tableWidth", "13%");
                            fieldTable.Add("showFieldName", showFieldArray[i].ToString());
                            fieldTable.Add("showFieldValue", fieldArray[i].ToString());
                            fieldTable.Add("linkType", "href2");
                            fieldTable.Add("linkUrl", "km_info_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&amp;app_no=" + HttpUtility.UrlEncode(app_no) + "&amp;modname=" + modName + "&amp;flag=detail|" + fieldArray[showFieldArray.Length - 1].ToString() + "*" + fieldArray[showFieldArray.Length - 1].ToString() + "");
                            fieldTable.Add("order", "t");
                            list.Add(fieldTable);

                            break;
                        case "5":

                            fieldTable.Add("tableWidth", "10%");
                            fieldTable.Add("showFieldName", showFieldArray[i].ToString());
                            fieldTable.Add("showFieldValue", fieldArray[i].ToString());
                            fieldTable.Add("linkType", "href2");
                            fieldTable.Add("linkUrl", "km_info_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&amp;app_no=" + HttpUtility.UrlEncode(app_no) + "&amp;modname=" + modName + "&amp;flag=detail|" + fieldArray[showFieldArray.Length - 1].ToString() + "*" + fieldArray[showFieldArray.Length - 1].ToString() + "");
                            fieldTable.Add("order", "t");
                            list.Add(fieldTable);

                            break;

                        case "6":

                            fieldTable.Add("tableWidth", "6%");
                            // The last position ignores its label and shows the fixed caption
                            // "选择". It renders as a checkbox bound to that field and is marked
                            // order "f", where the other columns use "t".
                            fieldTable.Add("showFieldName", "选择");
                            fieldTable.Add("showFieldValue", fieldArray[i].ToString());
                            fieldTable.Add("linkType", "checkbox");
                            fieldTable.Add("linkUrl", "");
                            fieldTable.Add("order", "f");
                            list.Add(fieldTable);

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as FieldName holding fewer names than showField, writes its
                // message into the response. The entries built so far are still returned.
                Response.Write(ex.Message);
            }
            return list;
        }

        private static string LinkParam(string value)
        {
            // Null becomes empty. After UrlEncode, single quotes become %27 and then every percent
            // sign becomes %25, so "a/b" turns into "a%2fb" and then "a%252fb", and one pass of
            // percent-decoding on the href still leaves an encoded value.
            return HttpUtility.UrlEncode(value ?? "").Replace("'", "%27").Replace("%", "%25");
        }

        /// <summary>
        /// InitializeComponent attaches Page_Load to Load before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
        }
    }
}
