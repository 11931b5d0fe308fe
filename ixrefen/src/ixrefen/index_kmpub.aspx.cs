/*
 * Renders the document lists for "km_mypubinfo", "km_checkpubinfo" and "km_share", and sends the
 * two notice modes to index_kmnote.aspx. Page_Load checks the session as the notice page does,
 * then chooses a SQL query over eip_doc_info_view for the requested mode. It adds toolbar links
 * according to RightManager.ShowRightButton and passes field descriptors from getListField and
 * getSearchFieldDate, plus request conditions from getRequestParameter, to DataGridPager_v21.
 * LinkParam encodes values placed in toolbar links. The generated HTML is written to Literal1 on
 * the first request only.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace ixrefen
{
    /// <summary>
    /// index_kmpub 的摘要说明。
    /// </summary>
    public class index_kmpub : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the whole generated list HTML. It is left untouched when mod_name is absent.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal1;

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Attaches Page_Load before the base initialization runs.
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
        /// <summary>
        /// Public field set to the caption of whichever document mode was rendered. It is empty
        /// otherwise.
        /// </summary>
        public string modTitle = "";
        /// <summary>
        /// Read from the request before any link is built. getListField reads this field for the
        /// detail URL.
        /// </summary>
        public string mod_no = "";
        /// <summary>
        /// Same as mod_no: forwarded in redirects, toolbar links and the detail link.
        /// </summary>
        public string app_no = "";

        /// <summary>
        /// Runs through the Load handler that InitializeComponent attaches.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {

            // Session user id. It is used as the owner filter, the readerlist match and the user
            // passed to every rights check.
            string ue_id = "";
            try
            {
                // A missing login flag throws when unboxed, which sends control to the catch
                // below.
                if (!((bool)Session["login"]))
                {

                    //验证是否已正确登录,如没有登录则退出系统

                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");

                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");

                    return;

                }
                else
                {
                    // A missing ue_id casts to null, which is not equal to "", so only an empty
                    // string is rejected here.
                    if ((string)Session["ue_id"] == "")
                    {
                        //验证是否已正确登录,如没有登录则退出系统

                        Response.Write("<script language=javascript>alert('请重新登陆!');</script>");

                        Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");

                        return;
                    }

                    //返回用户帐户
                    ue_id = (string)Session["ue_id"];
                }
            }
            catch
            {
                // Reached when a session value has the wrong type or is missing. Only the redirect
                // script is written.
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }

            // Postbacks stop after the login check, and no list is built.
            if (!this.Page.IsPostBack)
            {
                Hashtable Condition;
                ArrayList listField, searchField;
                string modTools = "";
                string modName = "";
                string SqlString = "";
                string search_word = "";

                //特殊字符串替换
                if (Request["search_con"] != null && !Request["search_con"].Equals(""))
                {
                    // ' becomes ] and % becomes [. For example, 50%'off turns into 50[]off.
                    search_word = Request["search_con"].ToString().Replace("'", "]");
                    search_word = search_word.Replace("%", "[");
                }
                if (Request["s_field"] != null && !Request["s_field"].Equals(""))
                {
                    // Applied after search_con, so s_field wins when both are supplied.
                    search_word = Request["s_field"].ToString().Replace("'", "]");
                    search_word = search_word.Replace("%", "[");
                }


                // int.Parse throws if the PageSize app setting is missing or not numeric.
                int pageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"]);

                //返回跳转URL
                string strlink = Request.Path + "?" + System.Web.HttpUtility.UrlDecode(Request.QueryString.ToString());

                //权限应用系统编号
                if (Request["app_no"] != null && !Request["app_no"].Equals(""))
                {
                    app_no = Request["app_no"].ToString();
                }
                //模块编号
                if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
                {
                    mod_no = Request["mod_no"].ToString();
                }

                string treeFolder = "";
                //树型节点ID
                if (Request["treetypeid"] != null && !Request["treetypeid"].Equals(""))
                {
                    treeFolder = Request["treetypeid"].ToString();
                }

                //模块类别标识
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    //权限判断
                    priroren.RightManager galnoro = new priroren.RightManager();

                    // Drives the switch below. An unlisted value leaves modTools empty, so the
                    // literal is set to "".
                    modName = Request["mod_name"];

                    priroren.DataGridPager_v21 grid;

                    // Shared by all cases. It starts empty because only one case runs per request.
                    string rightButton = "";
                    switch (modName.ToString())
                    {
                        // 公告通知发布
                        case "notice_pub":
                            {

                                // Only mod_name, app_no and mod_no are forwarded, so search and
                                // paging values are not passed on. Response.Redirect ends the
                                // response, so the break after it is not reached.
                                Response.Redirect("index_kmnote.aspx?mod_name=notice_pub&app_no=" + HttpUtility.UrlEncode(app_no) + "&mod_no=" + HttpUtility.UrlEncode(mod_no));

                                break;
                            }
                        // 公告通知审核发布
                        case "notice_new":
                            {

                                Response.Redirect("index_kmnote.aspx?mod_name=notice_new&app_no=" + HttpUtility.UrlEncode(app_no) + "&mod_no=" + HttpUtility.UrlEncode(mod_no));

                                break;
                            }
                        // 我的发布
                        case "km_mypubinfo":
                            {
                                // New condition table holding all seven search keys. Both
                                // page_search and datagrid_show receive it.
                                Condition = getRequestParameter();

                                //检索和取字 - 显示中文字段
                                listField = getListField("edid|safe_level_name|subject|writer|publisher|pubdate|statusname|edid", "编号|保密等级|标题|作者|发布人|发布日期|状态|编号", modName.ToString());
                                //检索条件 - 数据库中的字段名
                                searchField = getSearchFieldDate("subject|edid|typelistname|safe_level_name|pubdate|publisher|topic_words|writer|description", "标题|文档编号|类型|保密等级|发布日期|发布人|作者|关键字|摘要", modName);
                                grid = new priroren.DataGridPager_v21();

                                // Limited to documents whose ue_id equals the current user, newest
                                // edid first.
                                SqlString = "SELECT  edid,safe_level_name,subject,writer,publisher,pubdate,statusname,edid FROM eip_doc_info_view where ue_id ='" + ue_id.ToString() + "' order by edid desc";

                                //添加
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "add"))
                                {
                                    // app_no and mod_no go through LinkParam, but modName is
                                    // inserted as read from the request.
                                    rightButton = rightButton + "<a href='javascript:add_click(\"km_info_add.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                                }
                                //修改		
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "edit"))
                                {
                                    rightButton = rightButton + "<a href='vbscript:edit_click(\"km_info_add.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                //删除
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "del"))
                                {
                                    rightButton = rightButton + "<a href='vbscript:del_click(\"km_info_delete.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                //已审核
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "check"))
                                {
                                    rightButton = rightButton + "<a href='vbscript:check_click(\"km_info_check.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }

                                // The toolbar string is replaced by the header HTML returned from
                                // page_search. That header is then passed to datagrid_show.
                                rightButton = grid.page_search(strlink, searchField, Condition, "100%", rightButton);

                                // The grid HTML is appended to modTools, which becomes the literal
                                // text.
                                modTools = modTools + grid.datagrid_show("我的发布", SqlString, pageSize, strlink, rightButton, listField, "100%", Condition);
                                modTitle = "我的发布";
                                break;


                            }

                        // 知识审核
                        case "km_checkpubinfo":
                            {
                                // 审核列表列出全部文档，只给有审核权限的人
                                if (!galnoro.ShowRightButton(ue_id, app_no, modName, "check"))
                                {
                                    Response.Write("<script>alert('您没有审核权限');</script>");
                                    break;
                                }
                                Condition = getRequestParameter();

                                //检索和取字 - 显示中文字段
                                listField = getListField("edid|safe_level_name|subject|writer|publisher|pubdate|statusname|edid", "编号|保密等级|标题|作者|发布人|发布日期|状态|编号", modName.ToString());
                                //检索条件 - 数据库中的字段名
                                searchField = getSearchFieldDate("subject|edid|typelistname|safe_level_name|pubdate|publisher|topic_words|writer|description", "标题|文档编号|类型|保密等级|发布日期|发布人|作者|关键字|摘要", modName);
                                grid = new priroren.DataGridPager_v21();
                                // No owner or status filter applies, so every document in the view
                                // is listed.
                                SqlString = "SELECT edid,safe_level_name,subject,writer,publisher,pubdate,statusname,edid FROM eip_doc_info_view order by edid desc";
                                //添加
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "add"))
                                {
                                    rightButton = rightButton + "<a href='javascript:add_click(\"km_info_add.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                                }
                                //修改		
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "edit"))
                                {
                                    rightButton = rightButton + "<a href='vbscript:edit_click(\"km_info_add.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                //删除
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "del"))
                                {
                                    rightButton = rightButton + "<a href='vbscript:del_click(\"km_info_delete.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                //已审核
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "check"))
                                {
                                    rightButton = rightButton + "<a href='vbscript:check_click(\"km_info_check.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }

                                rightButton = grid.page_search(strlink, searchField, Condition, "100%", rightButton);

                                modTools = modTools + grid.datagrid_show("知识审核", SqlString, pageSize, strlink, rightButton, listField, "100%", Condition);
                                modTitle = "知识审核";
                                break;

                            }
                        // 知识共享（知识公布）
                        case "km_share":
                            {
                                // Same field setup as the other two document modes. Only the SQL
                                // filter differs.
                                Condition = getRequestParameter();

                                //检索和取字 - 显示中文字段
                                listField = getListField("edid|safe_level_name|subject|writer|publisher|pubdate|statusname|edid", "编号|保密等级|标题|作者|发布人|发布日期|状态|编号", modName.ToString());
                                //检索条件 - 数据库中的字段名
                                searchField = getSearchFieldDate("subject|edid|typelistname|safe_level_name|pubdate|publisher|topic_words|writer|description", "标题|文档编号|类型|保密等级|发布日期|发布人|作者|关键字|摘要", modName);
                                grid = new priroren.DataGridPager_v21();

                                //知识公布  （只显示已发布的知识文档）
                                if (ue_id == "33")
                                {

                                    SqlString = "SELECT  edid,safe_level_name,subject,writer,publisher,pubdate,statusname,edid FROM eip_doc_info_view where statusname like '已审核'   order by edid desc";
                                }
                                else
                                {
                                    // Other users see '已审核' documents that either have safe_level
                                    // 112 with the user in the comma-wrapped readerlist, or have
                                    // safe_level 111. For example, ue_id 12 matches readerlist
                                    // ",5,12,".
                                    SqlString = "SELECT  edid,safe_level_name,subject,writer,publisher,pubdate,statusname,edid FROM eip_doc_info_view where statusname like '已审核'  and ((safe_level=112 and readerlist like '%," + ue_id.ToString() + ",%') or safe_level  =111)  order by edid desc";
                                }

                                //添加
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "add"))
                                {
                                    rightButton = rightButton + "<a href='javascript:add_click(\"km_info_add.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                                }
                                //修改		
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "edit"))
                                {
                                    rightButton = rightButton + "<a href='vbscript:edit_click(\"km_info_add.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                //删除
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "del"))
                                {
                                    rightButton = rightButton + "<a href='vbscript:del_click(\"km_info_delete.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }
                                //已审核
                                if (galnoro.ShowRightButton(ue_id, app_no, modName, "check"))
                                {
                                    rightButton = rightButton + "<a href='vbscript:check_click(\"km_info_check.aspx?app_no=" + LinkParam(app_no) + "&mod_no=" + LinkParam(mod_no) + "&mod_name=" + modName.ToString() + "\")' ><img src=\"images/btn_check.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                                }

                                // As in the other modes, the header from page_search becomes the
                                // grid's toolbar argument.
                                rightButton = grid.page_search(strlink, searchField, Condition, "100%", rightButton);

                                modTools = modTools + grid.datagrid_show("知识共享", SqlString, pageSize, strlink, rightButton, listField, "100%", Condition);
                                modTitle = "知识共享";
                                break;

                            }




                    }

                    // Dropping the reference has no other effect in this method.
                    galnoro = null;

                    System.Text.StringBuilder tools = new System.Text.StringBuilder();
                    System.Text.StringBuilder tools2 = new System.Text.StringBuilder();

                    // The text passes through a StringBuilder unchanged before it is assigned to
                    // the literal.
                    tools2.Append(modTools.ToString());
                    Literal1.Text = tools2.ToString();
                }
            }
        }

        /// <summary>
        /// Null becomes "". After UrlEncode, each ' becomes %27, and then every % becomes %25, so
        /// the result is encoded twice. For example, "a b'" becomes "a+b%27" and then "a+b%2527".
        /// </summary>
        private static string LinkParam(string value)
        {
            return HttpUtility.UrlEncode(value ?? "").Replace("'", "%27").Replace("%", "%25");
        }

        /// <summary>
        /// Returns seven fixed keys. Missing or empty request values are stored as "", so later
        /// lookups never find a missing key.
        /// </summary>
        private Hashtable getRequestParameter()
        {
            Hashtable Condition = new Hashtable();
            if (Request["search_con"] != null && !Request["search_con"].Equals(""))
                Condition.Add("search_con", Request["search_con"].ToString());
            else
                Condition.Add("search_con", "");
            if (Request["search"] != null && !Request["search"].Equals(""))
                Condition.Add("search", Request["search"].ToString());
            else
                Condition.Add("search", "");
            if (Request["s_condition"] != null && !Request["s_condition"].Equals(""))
                Condition.Add("s_condition", Request["s_condition"].ToString());
            else
                Condition.Add("s_condition", "");
            if (Request["orders"] != null && !Request["orders"].Equals(""))
                Condition.Add("orders", Request["orders"].ToString());
            else
                Condition.Add("orders", "");
            if (Request["curpage"] != null && !Request["curpage"].Equals(""))
                Condition.Add("curpage", Request["curpage"].ToString());
            else
                Condition.Add("curpage", "");
            if (Request["s_field"] != null && !Request["s_field"].Equals(""))
                Condition.Add("s_field", Request["s_field"].ToString());
            else
                Condition.Add("s_field", "");
            if (Request["issubmit"] != null && !Request["issubmit"].Equals(""))
                Condition.Add("issubmit", Request["issubmit"].ToString());
            else
                Condition.Add("issubmit", "");

            return Condition;
        }




        // 检索功能返回条件语句
        private ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName)
        {

            // One table per display label. The names list must have at least as many entries, or
            // indexing throws. linkType and linkUrl are always empty.
            string[] strListShowField = searchShowField.Split('|');
            string[] strListField = searchFieldName.Split('|');
            ArrayList topArrayList = new ArrayList();
            // Labels and names are paired by index. For example, the first label 标题 pairs with
            // subject.
            for (int i = 0; i < strListShowField.Length; i++)
            {
                Hashtable topHashtable = new Hashtable();
                topHashtable.Add("showFieldName", strListShowField[i].ToString());
                topHashtable.Add("showFieldValue", strListField[i].ToString());
                topHashtable.Add("DateTime", "");
                topHashtable.Add("linkType", "");
                topHashtable.Add("linkUrl", "");
                topArrayList.Add(topHashtable);
            }
            return topArrayList;
        }


        // 检索功能返回条件语句
        private ArrayList getSearchField(string searchFieldName, string searchShowField)
        {

            // Same pairing as getSearchFieldDate, but without the linkType and linkUrl keys.
            string[] strListShowField = searchShowField.Split('|');
            string[] strListField = searchFieldName.Split('|');
            ArrayList topArrayList = new ArrayList();
            for (int i = 0; i < strListShowField.Length; i++)
            {
                Hashtable topHashtable = new Hashtable();
                topHashtable.Add("showFieldName", strListShowField[i].ToString());
                topHashtable.Add("showFieldValue", strListField[i].ToString());
                topHashtable.Add("DateTime", "");
                topArrayList.Add(topHashtable);
            }
            return topArrayList;
        }


        //显示列表功能返回条件语句
        private ArrayList getListField(string FieldName, string showField, string modName)
        {

            // Builds eight positional column descriptors with widths of 8, 8, 40, 9, 9, 10, 8 and
            // 6 percent. Indexes past 7 create a table that is never added.
            string[] strListShowField = showField.Split('|');
            string[] strListField = FieldName.Split('|');
            ArrayList topArrayList = new ArrayList();
            // Any exception, such as too few field names, is written to the response. The columns
            // built so far are still returned.
            try
            {
                for (int i = 0; i < strListShowField.Length; i++)
                {
                    Hashtable topHashtable = new Hashtable();
                    switch (i.ToString())
                    {
                        //编号
                        case "0":
                            {
                                topHashtable.Add("tableWidth", "8%");
                                topHashtable.Add("showFieldName", strListShowField[i].ToString());
                                topHashtable.Add("showFieldValue", strListField[i].ToString());
                                topHashtable.Add("linkType", "");
                                topHashtable.Add("linkUrl", "");
                                topHashtable.Add("order", "t");

                                topArrayList.Add(topHashtable);
                                break;
                            }

                        //保密等级
                        case "1":
                            {
                                topHashtable.Add("tableWidth", "8%");
                                topHashtable.Add("showFieldName", strListShowField[i].ToString());
                                topHashtable.Add("showFieldValue", strListField[i].ToString());
                                topHashtable.Add("linkType", "");
                                topHashtable.Add("linkUrl", "");
                                topHashtable.Add("order", "t");
                                topArrayList.Add(topHashtable);
                                break;
                            }

                        //标题
                        case "2":
                            {

                                // The title column links to km_info_detail.aspx. It takes its
                                // record key from the last field name: with eight labels,
                                // strListField[7] is "edid", so the URL ends in
                                // flag=detail|edid*edid.
                                topHashtable.Add("tableWidth", "40%");
                                topHashtable.Add("showFieldName", strListShowField[i].ToString());
                                topHashtable.Add("showFieldValue", strListField[i].ToString());

                                topHashtable.Add("linkType", "href2");
                                // mod_no and app_no are URL-encoded with apostrophes turned into
                                // %27, but modName is inserted as given. The separators are
                                // written as &amp; for use in HTML.
                                topHashtable.Add("linkUrl", "km_info_detail.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no).Replace("'", "%27") + "&amp;app_no=" + HttpUtility.UrlEncode(app_no).Replace("'", "%27") + "&amp;modname=" + modName + "&amp;flag=detail|" + strListField[strListShowField.Length - 1].ToString() + "*" + strListField[strListShowField.Length - 1].ToString() + "");
                                topHashtable.Add("order", "t");
                                topArrayList.Add(topHashtable);
                                break;
                            }

                        // 作者
                        case "3":
                            {
                                topHashtable.Add("tableWidth", "9%");
                                topHashtable.Add("showFieldName", strListShowField[i].ToString());
                                topHashtable.Add("showFieldValue", strListField[i].ToString());
                                topHashtable.Add("linkType", "");
                                topHashtable.Add("linkUrl", "");
                                topHashtable.Add("order", "t");


                                topArrayList.Add(topHashtable);
                                break;

                            }

                        //发布人
                        case "4":
                            {
                                topHashtable.Add("tableWidth", "9%");
                                topHashtable.Add("showFieldName", strListShowField[i].ToString());
                                topHashtable.Add("showFieldValue", strListField[i].ToString());
                                topHashtable.Add("linkType", "");
                                topHashtable.Add("linkUrl", "");
                                topHashtable.Add("order", "t");

                                topArrayList.Add(topHashtable);
                                break;
                            }


                        //发布日期
                        case "5":
                            {
                                topHashtable.Add("tableWidth", "10%");
                                topHashtable.Add("showFieldName", strListShowField[i].ToString());
                                topHashtable.Add("showFieldValue", strListField[i].ToString());
                                topHashtable.Add("linkType", "");
                                topHashtable.Add("linkUrl", "");
                                topHashtable.Add("order", "t");


                                topArrayList.Add(topHashtable);
                                break;
                            }

                        //状态
                        case "6":
                            {
                                topHashtable.Add("tableWidth", "8%");
                                topHashtable.Add("showFieldName", strListShowField[i].ToString());
                                topHashtable.Add("showFieldValue", strListField[i].ToString());
                                topHashtable.Add("linkType", "");
                                topHashtable.Add("linkUrl", "");
                                topHashtable.Add("order", "t");
                                topArrayList.Add(topHashtable);
                                break;
                            }

                        // 编号
                        case "7":
                            {

                                // The last position ignores its label and becomes the "选择"
                                // checkbox column, with order set to "f" rather than "t".
                                topHashtable.Add("tableWidth", "6%");
                                topHashtable.Add("showFieldName", "选择");
                                topHashtable.Add("showFieldValue", strListField[i].ToString());
                                topHashtable.Add("linkType", "checkbox");
                                topHashtable.Add("linkUrl", "");
                                topHashtable.Add("order", "f");
                                topArrayList.Add(topHashtable);
                                break;
                            }
                    }
                }


            }
            catch (Exception ee)
            {
                // Only the message is written, and the list built so far is still returned below.
                Response.Write(ee.Message);
            }

            return topArrayList;
        }

    }
}
