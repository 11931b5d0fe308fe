/*
 * Builds one administrative list page, chosen by the mod_name request value. Page_Load first
 * checks that the session holds a login flag and a user id, and redirects to login.aspx if not. On
 * the first load it then picks a module and turns pipe-separated field lists into grid column
 * descriptors and search-field descriptors. It also picks a base SQL query and builds action
 * buttons according to RightManager permissions. A DataGridPager, or DataGridPager_v21 for
 * product_type, renders the search panel and then the paged grid, and the joined HTML goes into
 * Literal1.
 */
namespace belvaVia
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using priroren;

    /// <summary>
    /// Code-behind for the list page; the output this code produces is Literal1's text and the
    /// modTitle heading, both set in Page_Load.
    /// </summary>
    public class index_parameter : System.Web.UI.Page
    {
        /// <summary>
        /// Heading for the selected module. It stays empty when mod_name is missing or matches no
        /// case. In dealeraccount it is set before the grid call and then passed as the grid title,
        /// so there the assignment must come first.
        /// </summary>
        public string modTitle = "";
        /// <summary>
        /// Receives all the HTML that Page_Load builds: the search panel, then the grid. ASP.NET
        /// binds this protected field to the markup control with the same ID.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal1;


        /// <summary>
        /// Works in two phases. The first is a session gate that ends the response with a script
        /// redirect. The second runs only on the first request and is a switch on mod_name. Every
        /// module case follows the same order: request parameters, grid columns, search fields,
        /// search panel HTML, base SQL, buttons, then the grid HTML appended after the panel.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            string p_id = "";
            // The try covers the session casts. If Session["login"] is absent, unboxing null to
            // bool throws, and a value that is not a string in ue_id throws a cast error. Either
            // exception goes to the catch below.
            try
            {
                // A false login flag shows an alert, then sets the parent window's location, so
                // the enclosing page moves to login.aspx, not just this one.
                if ((bool)Session["login"] == false)
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    // Returning here stops Page_Load, so no module is built and Literal1 gets
                    // nothing from this method.
                    return;
                }

                else if ((string)Session["ue_id"] == "")
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                else
                {
                    // p_id is the user id given to every ShowRightButton call in the module cases.
                    p_id = (string)Session["ue_id"];
                }
            }
            catch
            {
                // Any exception in the checks above leads here. This path redirects without the
                // alert that the two explicit branches show.
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }

            // The whole module build runs only when the page is not a postback. On postback this
            // method sets neither Literal1 nor modTitle.
            if (this.Page.IsPostBack == false)
            {

                //产品搜索条件
                Hashtable requestParameter;
                // list receives the grid column descriptors and list1 the search-field
                // descriptors. Every module case assigns both before calling the pager.
                ArrayList list;
                ArrayList list1;

                string strShow = "";
                string modName = "";
                string sql = "";
                // Starts empty, so a user with no permissions gets only whichever export link a
                // case adds without checking rights.
                string btnArr = "";
                // PageSize is read from appSettings with int.Parse, outside any try. A missing key
                // or a non-numeric value throws here instead of falling back to a default.
                int pageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"]);

                // This local s_field is used only as the third argument of the export buttons'
                // script call. The pager gets the raw request s_field separately through
                // getRequestParameter.
                string s_field = "";
                //查询数据库源的表字段名

                if ((Request["search_con"] != null) && (!Request["search_con"].Equals("")))
                {
                    // search_con supplies the export argument only when no s_field is sent. Its
                    // single quotes become ] and, on the next line, % becomes [.
                    s_field = Request["search_con"].ToString().Replace("'", "]");
                    s_field = s_field.Replace("%", "[");
                }

                //获取搜索字段
                if ((Request["s_field"] != null) && (!Request["s_field"].Equals("")))
                {
                    // A non-empty s_field replaces whatever search_con produced. Only its quotes
                    // are swapped here; any % is left for scriptLinkArgument to turn into %25.
                    s_field = Request["s_field"].ToString().Replace("'", "]");
                }
                // Encoding happens once, after the source has been chosen, so the export argument
                // is escaped the same way whichever request value it came from.
                s_field = scriptLinkArgument(s_field);

                //获取客户端文件请求路径和参数
                string paramStr = "";
                // sUrl is the request path plus the raw query string. For example,
                // /index_parameter.aspx plus mod_name=dealer&curpage=2 gives
                // /index_parameter.aspx?mod_name=dealer&curpage=2, and with no query it ends in a
                // bare "?". Both pager calls receive it.
                string sUrl = Request.Path + "?" + Request.QueryString.ToString();

                // app_no, when present, is the second key for every ShowRightButton call, together
                // with the user id, module name and action. Without it, paramStr is passed as an
                // empty string.
                if ((Request["app_no"] != null) && (!Request["app_no"].Equals("")))
                {
                    paramStr = Request["app_no"].ToString();
                }

                // Nothing is rendered without mod_name. One RightManager instance serves every
                // permission check in the chosen case.
                if ((Request["mod_name"] != null) && (!Request["mod_name"].Equals("")))
                {
                    RightManager right = new RightManager();

                    modName = Request["mod_name"];
                    // Module names are exact, case-sensitive matches. An unknown name falls to
                    // default, so strShow stays empty and modTitle keeps its initial empty value.
                    switch (modName)
                    {

                        // Three column names give getListField widths of 94/2 = 47% for each of
                        // the first two columns and 6% for the ptid checkbox, 100% in all. Both
                        // search fields get the selectproducttype link type from
                        // getSearchFieldDate.
                        case "product_type":
                            //显示搜索面板
                            requestParameter = getRequestParameter();

                            //获取字段信息
                            list = getListField("type_name|parent_name|ptid", "类型名称|父类型|编号");

                            //搜索字段信息
                            list1 = getSearchFieldDate("type_name|parent_name", "类型名称|父类型", modName);
                            // Only this case uses DataGridPager_v21; the others use DataGridPager.
                            DataGridPager_v21 dp02 = new DataGridPager_v21();
                            // The search panel HTML is assigned first. The grid HTML is appended
                            // to strShow later, so the panel sits above the grid.
                            strShow = dp02.page_search_advanced_(sUrl, list1, requestParameter, "100%");

                            //基本表数据源
                            sql = "select type_name,parent_name,ptid from eip_product_type_view ";


                            // Buttons are added in a fixed order: add, edit, delete, then export.
                            // The add branch assigns instead of appending; because btnArr starts
                            // empty, the result is the same.
                            if (right.ShowRightButton(p_id, paramStr, modName, "add") == true)
                            {
                                // The add link uses a javascript: URL, while edit, delete and
                                // export use vbscript: URLs. Each passes the target page name as
                                // its first argument.
                                btnArr = "<a href='javascript:add_click(\"product_type_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "edit") == true)
                            {
                                btnArr += "<a href='vbscript:edit_click(\"product_type_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "del") == true)
                            {
                                btnArr += "<a href='vbscript:del_click(\"product_type_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // In this case the export button needs the check permission. In
                            // product, dealer, dealeraccount and employee_dealer it is appended
                            // without any check.
                            if (right.ShowRightButton(p_id, paramStr, modName, "check") == true)
                            {
                                btnArr = btnArr + "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + s_field + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }

                            //显示列表

                            strShow += dp02.datagrid_show("知识分类", sql, pageSize, sUrl, btnArr, list, "100%", requestParameter);
                            // The page heading adds 列表 to the grid title that was passed just
                            // above.
                            this.modTitle = "知识分类列表";

                            break;
                        // Columns come from getProductListField and its fixed per-position widths.
                        // The search list comes from getSearchFieldDate, where the product branch
                        // gives pdtname, company and product_type_name picker link types, and
                        // barcode, units and package none.
                        case "product":
                            //显示搜索面板
                            requestParameter = getRequestParameter();

                            //获取字段信息
                            list = getProductListField("barcode|pdtname|units|package|company|product_type_name|prid", "条形码|产品名称|单位|包装规格|厂家|产品类型|编号", modName.ToString());

                            //搜索字段信息
                            list1 = getSearchFieldDate("barcode|pdtname|units|package|company|product_type_name", "条形码|产品名称|单位|包装规格|厂家|产品类型", modName);
                            // dp is declared in this case and reused by the later cases. All
                            // sections of a C# switch share one scope, so those cases assign dp =
                            // new without declaring it again.
                            DataGridPager dp = new DataGridPager();
                            strShow = dp.page_search_advanced_(sUrl, list1, requestParameter, "100%");

                            //基本表数据源
                            sql = "select barcode,pdtname,units,package,company,product_type_name,prid from eip_product_info_newnew_view  ";
                            if (right.ShowRightButton(p_id, paramStr, modName, "add") == true)
                            {
                                btnArr = "<a href='javascript:add_click(\"product_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "edit") == true)
                            {
                                btnArr += "<a href='vbscript:edit_click(\"product_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "del") == true)
                            {
                                btnArr += "<a href='vbscript:del_click(\"product_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // Export is appended here with no permission check, so every user who
                            // reaches this module sees it.
                            btnArr = btnArr + "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + s_field + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";

                            //显示列表

                            strShow += dp.datagrid_show("产品信息", sql, pageSize, sUrl, btnArr, list, "100%", requestParameter);
                            this.modTitle = "产品信息";
                            break;

                        // Thirteen column names: the twelve display columns each get 94/12 = 7%
                        // (integer division), and the diid checkbox gets 6%, 90% in all. The
                        // search list leaves out totalmoney and diid, so the account balance is
                        // shown but cannot be searched.
                        case "dealer":
                            //显示搜索面板
                            requestParameter = getRequestParameter();

                            //获取字段信息
                            list = getListField("code|dealername|area_name|typeidname|dealer_typename|loginname|linkman|mobile|incepter|incept_address|linktel|totalmoney|diid", "经销商编号|经销商名称|地区|类型|类别|用户名|联系人|手机|收货人|收货地址|收货电话|帐户余额|编号");

                            //搜索字段信息
                            list1 = getSearchFieldDate("code|dealername|area_name|typeidname|dealer_typename|loginname|linkman|mobile|incepter|incept_address|linktel", "经销商编号|经销商名称|地区|类型|类别|用户名|联系人|手机|收货人|收货地址|收货电话", modName);
                            // A new pager is created per request inside the case. No pager state
                            // carries over between modules.
                            dp = new DataGridPager();
                            strShow = dp.page_search_advanced_(sUrl, list1, requestParameter, "100%");

                            //基本表数据源
                            sql = "select code,dealername,area_name,typeidname,dealer_typename,loginname,linkman,mobile,incepter,incept_address,linktel,totalmoney,diid from eip_dealer_info_new_view  ";
                            if (right.ShowRightButton(p_id, paramStr, modName, "add") == true)
                            {
                                btnArr = "<a href='javascript:add_click(\"dealer_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "edit") == true)
                            {
                                btnArr += "<a href='vbscript:edit_click(\"dealer_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "del") == true)
                            {
                                btnArr += "<a href='vbscript:del_click(\"dealer_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            btnArr = btnArr + "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + s_field + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";

                            //显示列表

                            strShow += dp.datagrid_show("客户信息", sql, pageSize, sUrl, btnArr, list, "100%", requestParameter);
                            this.modTitle = "客户信息";

                            break;
                        // getSalerOrderListField makes customer an 18% link column to
                        // sale_detail.aspx keyed by daid. The seven middle columns get 78/8 = 9%
                        // each, and the daid checkbox 4%, 85% in all. The eight search entries
                        // include two operater_date bounds, operater_date and operater_date1,
                        // which are both datetime pickers.
                        case "dealeraccount":
                            //显示搜索面板
                            requestParameter = getRequestParameter();

                            //获取字段信息
                            list = getSalerOrderListField("customer|source|billid|totalmoney|remark|operater|operater_date|status|daid", "经销商名称|来源|单据编号|金额|备注|操作员|操作日期|状态|编号", modName);

                            //搜索字段信息
                            list1 = getSearchFieldDate("customer|source|billid|area_name|operater_date|operater_date1|operater|status", "经销商名称|来源|单据编号|地区|开始日期|结束日期|操作员|状态", modName);
                            // Unlike the other modules, no SQL is set before the buttons. The
                            // query depends on the session department and the submit flags, and is
                            // chosen after the buttons.
                            dp = new DataGridPager();
                            strShow = dp.page_search_advanced_(sUrl, list1, requestParameter, "100%");

                            if (right.ShowRightButton(p_id, paramStr, modName, "add") == true)
                            {
                                btnArr = "<a href='javascript:add_click(\"dealeraccount_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "edit") == true)
                            {
                                btnArr += "<a href='vbscript:edit_click(\"dealeraccount_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "del") == true)
                            {
                                btnArr += "<a href='vbscript:del_click(\"dealeraccount_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // The check permission adds three buttons. Two call check_click with
                            // dealeraccount_check.aspx?flag=1 and
                            // dealeraccount_no_check.aspx?flag=1, and one calls checkall_click
                            // with dealeraccount_check.aspx?flag=2. The last two images use a
                            // fixed 63 by 18 size instead of absmiddle alignment.
                            if (right.ShowRightButton(p_id, paramStr, modName, "check") == true)
                            {
                                btnArr += "<a href='vbscript:check_click(\"dealeraccount_check.aspx?flag=1\")' ><img src=\"images/btn_active.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                                btnArr += "<a href='vbscript:checkall_click(\"dealeraccount_check.aspx?flag=2\")' ><img src=\"images/btn_all_active.jpg\" width=\"63\" height=\"18\" border=0></a>&nbsp;&nbsp;";
                                btnArr += "<a href='vbscript:check_click(\"dealeraccount_no_check.aspx?flag=1\")' ><img src=\"images/btn_noactive.jpg\" width=\"63\" height=\"18\" border=0></a>&nbsp;&nbsp;";
                            }

                            btnArr = btnArr + "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + s_field + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";

                            // A session department of 经销商 limits rows to the customer equal to
                            // Session["employee"]; any other department sees every customer. In
                            // both branches, a non-empty issubmit or issubmitlink selects the full
                            // history, and otherwise only the last seven days are shown.
                            if ((string)Session["department_name"] == "经销商")
                            {
                                //如果为查看某订单的从网页链接过来
                                if ((Request["issubmit"] != null && !Request["issubmit"].Equals("")) || (Request["issubmitlink"] != null && !Request["issubmitlink"].Equals("")))
                                {

                                    // The employee value has its single quotes doubled so it stays
                                    // inside one SQL string literal. Convert.ToString turns a
                                    // missing session value into an empty string instead of
                                    // throwing.
                                    sql = "SELECT customer,source,billid,totalmoney,remark,operater,operater_date,status,daid FROM eip_dealer_account_view_list  where customer='" + Convert.ToString(Session["employee"]).Replace("'", "''") + "' order by operater_date desc";
                                    this.modTitle = "经销商帐户操作";
                                }
                                else
                                {
                                    // Both date bounds are computed on the database clock. Style
                                    // 120 cast to varchar(10) keeps only the yyyy-mm-dd part, so
                                    // the range runs from six days before today through today:
                                    // seven calendar days counting today.
                                    sql = "SELECT customer,source,billid,totalmoney,remark,operater,operater_date,status,daid FROM eip_dealer_account_view_list where customer='" + Convert.ToString(Session["employee"]).Replace("'", "''") + "' and operater_date<= convert(varchar(10),getdate(),120) and operater_date >=convert(varchar(10),dateadd(day,-6,getdate()),120) order by operater_date desc";
                                    this.modTitle = "最近一周经销商帐户操作";
                                }
                            }
                            else
                            {
                                //如果为查看某订单的从网页链接过来
                                if ((Request["issubmit"] != null && !Request["issubmit"].Equals("")) || (Request["issubmitlink"] != null && !Request["issubmitlink"].Equals("")))
                                {

                                    // Non-dealer users asking for the full history get every row,
                                    // newest operater_date first, and the heading has no one-week
                                    // wording.
                                    sql = "SELECT customer,source,billid,totalmoney,remark,operater,operater_date,status,daid FROM eip_dealer_account_view_list  order by operater_date desc";
                                    this.modTitle = "经销商帐户操作";
                                }
                                else
                                {
                                    // Same seven-day window as the dealer branch, but without the
                                    // customer filter. The modTitle set here becomes the grid
                                    // title in the datagrid_show call that follows.
                                    sql = "SELECT customer,source,billid,totalmoney,remark,operater,operater_date,status,daid FROM eip_dealer_account_view_list where operater_date<= convert(varchar(10),getdate(),120) and operater_date >=convert(varchar(10),dateadd(day,-6,getdate()),120) order by operater_date desc";
                                    this.modTitle = "最近一周经销商帐户操作";
                                }
                            }



                            //显示列表

                            strShow += dp.datagrid_show(this.modTitle, sql, pageSize, sUrl, btnArr, list, "100%", requestParameter);

                            break;
                        // Four column names give an 18% customer link to sale_detail.aspx keyed by
                        // diid, two middle columns at 78/3 = 26% each, and a 4% checkbox, 74% in
                        // all. Search uses the plain getSearchField with page_search_advanced.
                        // Throughout the switch, modules built with getSearchFieldDate call
                        // page_search_advanced_ instead.
                        case "dealeraccounttotal":
                            //显示搜索面板
                            requestParameter = getRequestParameter();

                            //获取字段信息
                            list = getSalerOrderListField("customer|accountmoney|totalmoney|diid", "经销商名称|帐户可用金额|未激活金额|编号", modName);

                            //搜索字段信息
                            list1 = getSearchField("customer", "经销商名称");
                            dp = new DataGridPager();
                            // The base query keeps only customers whose accountmoney or totalmoney
                            // is non-zero, so customers with both amounts at zero never appear.
                            strShow = dp.page_search_advanced(sUrl, list1, requestParameter, "100%");

                            //基本表数据源
                            sql = "SELECT  customer,accountmoney,totalmoney,diid from eip_dealer_account_total_view where (accountmoney<>0 or totalmoney<>0)  ";

                            // This module has no add, edit or delete buttons. btnArr is still
                            // empty here, so the export link is the only button and needs no
                            // permission.
                            btnArr = btnArr + "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + s_field + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";

                            //显示列表

                            strShow += dp.datagrid_show("经销商帐户汇总", sql, pageSize, sUrl, btnArr, list, "100%", requestParameter);
                            this.modTitle = "经销商帐户汇总";

                            break;
                        // Four column names give 94/3 = 31% for each of the three display columns
                        // plus 6% for the deid checkbox, 99% in all. The employee_dealer branch of
                        // getSearchFieldDate gives customer, department and person pickers to its
                        // three search fields.
                        case "employee_dealer":
                            //显示搜索面板
                            requestParameter = getRequestParameter();

                            //获取字段信息
                            list = getListField("customer|dptname|employee|deid", "经销商|业务公司|业务员|编号");

                            //搜索字段信息
                            list1 = getSearchFieldDate("customer|dptname|employee", "经销商|业务公司|业务员", modName);
                            dp = new DataGridPager();
                            strShow = dp.page_search_advanced_(sUrl, list1, requestParameter, "100%");

                            //基本表数据源
                            sql = "SELECT  customer,dptname,employee,deid FROM dbo.eip_dealer_department_employee_view  ";
                            if (right.ShowRightButton(p_id, paramStr, modName, "add") == true)
                            {
                                btnArr = "<a href='javascript:add_click(\"dealer_dpt_emp_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "edit") == true)
                            {
                                btnArr += "<a href='vbscript:edit_click(\"dealer_dpt_emp_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "del") == true)
                            {
                                btnArr += "<a href='vbscript:del_click(\"dealer_dpt_emp_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            btnArr = btnArr + "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + s_field + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";

                            //显示列表

                            strShow += dp.datagrid_show("业务员经销商对应关系", sql, pageSize, sUrl, btnArr, list, "100%", requestParameter);
                            this.modTitle = "业务员经销商对应关系";

                            break;
                        // Eleven column names give 94/10 = 9% for each display column plus 6% for
                        // the fiid checkbox, 96% in all. sign_date is shown but is not in the
                        // search list. As in product_type, export depends on the check permission.
                        case "freight":
                            //显示搜索面板
                            requestParameter = getRequestParameter();

                            //获取字段信息
                            list = getListField("code|name|linkman|mobile|tel|fax|email|postaddress|postcode|sign_date|fiid", "编号|承运公司|联系人|手机|电话|传真|邮件|邮寄地址|邮政编码|登记日期|编号");

                            //搜索字段信息
                            list1 = getSearchField("code|name|linkman|mobile|tel|fax|email|postaddress|postcode", "编号|承运公司|联系人|手机|电话|传真|邮件|邮寄地址|邮政编码");
                            dp = new DataGridPager();
                            strShow = dp.page_search_advanced(sUrl, list1, requestParameter, "100%");

                            //基本表数据源
                            sql = "select code,name,linkman,mobile,tel,fax,email,postaddress,postcode,sign_date,fiid from eip_freight_info_view  ";
                            if (right.ShowRightButton(p_id, paramStr, modName, "add") == true)
                            {
                                btnArr = "<a href='javascript:add_click(\"freight_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "edit") == true)
                            {
                                btnArr += "<a href='vbscript:edit_click(\"freight_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "del") == true)
                            {
                                btnArr += "<a href='vbscript:del_click(\"freight_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "check") == true)
                            {
                                btnArr = btnArr + "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + s_field + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }

                            //显示列表

                            strShow += dp.datagrid_show("承运公司信息", sql, pageSize, sUrl, btnArr, list, "100%", requestParameter);
                            this.modTitle = "承运公司信息";
                            break;

                        // Four column names give three 31% columns and a 6% checkbox. This module
                        // adds no export button, so with no rights btnArr stays empty.
                        case "income_account":
                            //显示搜索面板
                            requestParameter = getRequestParameter();

                            //获取字段信息
                            list = getListField("accountname|accountbank|account|saiid", "帐户名称|开户行|帐号|编号");

                            //搜索字段信息
                            list1 = getSearchField("accountname|accountbank|account", "帐户名称|开户行|帐号");
                            dp = new DataGridPager();
                            strShow = dp.page_search_advanced(sUrl, list1, requestParameter, "100%");

                            //基本表数据源
                            sql = "select accountname,accountbank,account,saiid from eip_sale_income_accountinfo ";
                            if (right.ShowRightButton(p_id, paramStr, modName, "add") == true)
                            {
                                btnArr = "<a href='javascript:add_click(\"income_account_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "edit") == true)
                            {
                                btnArr += "<a href='vbscript:edit_click(\"income_account_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "del") == true)
                            {
                                btnArr += "<a href='vbscript:del_click(\"income_account_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }

                            //显示列表

                            strShow += dp.datagrid_show("银行收款帐号", sql, pageSize, sUrl, btnArr, list, "100%", requestParameter);
                            this.modTitle = "银行收款帐号";
                            break;

                        // Three column names give 47% + 47% + 6% = 100%. Like income_account, this
                        // module has add, edit and delete buttons but no export.
                        case "noticetype":
                            //显示搜索面板
                            requestParameter = getRequestParameter();

                            //获取字段信息
                            list = getListField("name|remark|itid", "公告类型|备注|编号");

                            //搜索字段信息
                            list1 = getSearchField("name|remark", "公告类型|备注");
                            dp = new DataGridPager();
                            strShow = dp.page_search_advanced(sUrl, list1, requestParameter, "100%");

                            //基本表数据源
                            sql = "SELECT  name, remark,itid FROM dbo.eip_notice_infotype_view ";
                            if (right.ShowRightButton(p_id, paramStr, modName, "add") == true)
                            {
                                btnArr = "<a href='javascript:add_click(\"noticetype_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "edit") == true)
                            {
                                btnArr += "<a href='vbscript:edit_click(\"noticetype_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (right.ShowRightButton(p_id, paramStr, modName, "del") == true)
                            {
                                btnArr += "<a href='vbscript:del_click(\"noticetype_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            //显示列表

                            strShow += dp.datagrid_show("公告通知类型", sql, pageSize, sUrl, btnArr, list, "100%", requestParameter);

                            this.modTitle = "公告通知类型列表";
                            break;

                        // Unknown modules build nothing. Literal1 is still assigned below, with an
                        // empty string.
                        default:
                            break;
                    }
                    right = null;
                    // The text is written only when mod_name was supplied. With mod_name empty,
                    // the whole switch and this assignment are skipped.
                    this.Literal1.Text = strShow.ToString();
                }
            }
        }


        /// <summary>
        /// 将字符串转换为可放入链接脚本字符串参数中的形式
        /// </summary>
        private static string scriptLinkArgument(string value)
        {
            // Double quotes are doubled first so the value stays one VBScript string literal, and
            // "%" becomes "%25" so the href does not percent-decode it. HTML attribute encoding
            // runs last, because it turns quotes into entities and the doubling would no longer
            // find them. For a"b%c: a""b%25c, then a&quot;&quot;b%25c.
            string s = value.Replace("\"", "\"\"").Replace("%", "%25");
            return HttpUtility.HtmlAttributeEncode(s);
        }

        /// <summary>
        /// 获取网页请求参数
        /// </summary>
        /// <returns>返回已添加的请求网页参数的HashTable结合</returns>
        private Hashtable getRequestParameter()
        {
            // Always returns the same eight keys, storing an empty string for any value that is
            // absent or empty, so a reader can index every key without a missing-key check.
            // Request[name] searches the query string, form, cookies and server variables in that
            // order, so a query value wins over a form field of the same name.
            Hashtable requestParameter = new Hashtable();
            if ((Request["search_con"] != null) && (!Request["search_con"].Equals("")))
            {
                requestParameter.Add("search_con", Request["search_con"].ToString());
            }
            else
            {
                requestParameter.Add("search_con", "");
            }
            if ((Request["search"] != null) && (!Request["search"].Equals("")))
            {
                requestParameter.Add("search", Request["search"].ToString());
            }
            else
            {
                requestParameter.Add("search", "");
            }

            if ((Request["s_condition"] != null) && (!Request["s_condition"].Equals("")))
            {
                requestParameter.Add("s_condition", Request["s_condition"].ToString());
            }
            else
            {
                requestParameter.Add("s_condition", "");
            }
            if ((Request["orders"] != null) && (!Request["orders"].Equals("")))
            {
                requestParameter.Add("orders", Request["orders"].ToString());
            }
            else
            {
                requestParameter.Add("orders", "");
            }
            // curpage, orders and s_condition are stored as raw strings. Nothing here parses them
            // or checks their range.
            if ((Request["curpage"] != null) && (!Request["curpage"].Equals("")))
            {
                requestParameter.Add("curpage", Request["curpage"].ToString());
            }
            else
            {
                requestParameter.Add("curpage", "");
            }
            if ((Request["s_field"] != null) && (!Request["s_field"].Equals("")))
            {
                requestParameter.Add("s_field", Request["s_field"].ToString());
            }
            else
            {
                requestParameter.Add("s_field", "");
            }
            if ((Request["issubmit"] != null) && (!Request["issubmit"].Equals("")))
            {
                requestParameter.Add("issubmit", Request["issubmit"].ToString());
            }
            else
            {
                requestParameter.Add("issubmit", "");
            }
            if ((Request["issubmitlink"] != null) && (!Request["issubmitlink"].Equals("")))
            {
                requestParameter.Add("issubmitlink", Request["issubmitlink"].ToString());
            }
            else
            {
                requestParameter.Add("issubmitlink", "");
            }

            return requestParameter;
        }


        /// <summary>
        /// 获取搜索字段列表信息
        /// </summary>
        /// <param name="searchFieldName">查询数据表字段的名称</param>
        /// <param name="searchShowField">查询项目前面显示的文字名称</param>
        /// <param name="modName">模块名称</param>
        /// <returns></returns>
        private ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName)
        {

            // showField drives the loop, and Field is read at the same index. Both pipe lists
            // therefore need the same number of entries; a shorter field list throws
            // IndexOutOfRangeException, which nothing in this method catches. For example, "a|b"
            // with "A|B" yields two Hashtables; the first holds showFieldName A, showFieldValue a
            // and an empty DateTime.
            string[] showField = searchShowField.Split(new char[] { '|' });
            string[] Field = searchFieldName.Split(new char[] { '|' });
            ArrayList list = new ArrayList();
            for (int i = 0; i < showField.Length; i++)
            {
                Hashtable searchfield = new Hashtable();
                searchfield.Add("showFieldName", showField[i].ToString());
                searchfield.Add("showFieldValue", Field[i].ToString());
                searchfield.Add("DateTime", "");
                // linkType and linkUrl are chosen by module and by position i. Reordering the pipe
                // lists in Page_Load therefore changes which field gets which picker. In the
                // product_type and employee_dealer branches, and for modules without a branch,
                // unmatched positions get neither key, so a lookup returns null instead of "".
                switch (modName)
                {
                    case "dealeraccount":
                        switch (i)
                        {
                            // Positions follow the dealeraccount search list: customer, source,
                            // billid, area_name, operater_date, operater_date1, operater, status.
                            // billid at position 2 falls to the default and gets empty link
                            // values.
                            case 0:
                                searchfield.Add("linkType", "selectcustomer");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 1:
                                searchfield.Add("linkType", "select");
                                // For the select link type, linkUrl holds a query that returns a
                                // name column, not a URL.
                                searchfield.Add("linkUrl", "SELECT name FROM eip_info_parameter_view WHERE (parent_name = '帐户操作')");
                                break;
                            case 3:
                                searchfield.Add("linkType", "selectcustomerarea");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 4:
                                searchfield.Add("linkType", "datetime");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 5:
                                searchfield.Add("linkType", "datetime");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 6:
                                searchfield.Add("linkType", "selectperson");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 7:
                                searchfield.Add("linkType", "select");
                                // The status choices come from a literal two-row union that reads
                                // no table.
                                searchfield.Add("linkUrl", "SELECT '未激活' as name union all select '激活' as name ");
                                break;
                            default:
                                searchfield.Add("linkType", "");
                                searchfield.Add("linkUrl", "");
                                break;

                        }
                        break;
                    // Positions follow the dealer search list: 1 dealername, 2 area_name, 3
                    // typeidname, 4 dealer_typename and 6 linkman get pickers. Code at 0,
                    // loginname at 5 and the positions after 6 get empty link values.
                    case "dealer":
                        switch (i)
                        {
                            case 1:
                                searchfield.Add("linkType", "selectcustomer");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 2:
                                searchfield.Add("linkType", "selectcustomerarea");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 3:
                                searchfield.Add("linkType", "select");
                                searchfield.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='经销商类型'");
                                break;

                            case 4:
                                searchfield.Add("linkType", "select");
                                searchfield.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='客户类别'");
                                break;
                            case 6:
                                searchfield.Add("linkType", "selectperson");
                                searchfield.Add("linkUrl", "");
                                break;
                            default:
                                searchfield.Add("linkType", "");
                                searchfield.Add("linkUrl", "");
                                break;
                        }
                        break;
                    // Product positions 1, 4 and 5 are pdtname, company and product_type_name.
                    // Barcode, units and package fall to the default with empty link values.
                    case "product":
                        switch (i)
                        {
                            case 1:
                                searchfield.Add("linkType", "selectproduct");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 4:
                                searchfield.Add("linkType", "selectcustomertype");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 5:
                                searchfield.Add("linkType", "selectproducttype");
                                searchfield.Add("linkUrl", "");
                                break;

                            default:
                                searchfield.Add("linkType", "");
                                searchfield.Add("linkUrl", "");
                                break;
                        }
                        break;
                    // Both product_type search fields, type_name and parent_name, use the same
                    // product-type picker.
                    case "product_type":
                        switch (i)
                        {
                            case 0:
                                searchfield.Add("linkType", "selectproducttype");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 1:
                                searchfield.Add("linkType", "selectproducttype");
                                searchfield.Add("linkUrl", "");
                                break;

                            default:
                                break;
                        }
                        break;
                    // Every position in the employee_dealer search list (customer, dptname,
                    // employee) has its own case, so all three get a picker.
                    case "employee_dealer":
                        switch (i)
                        {
                            case 0:
                                searchfield.Add("linkType", "selectcustomer");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 1:
                                searchfield.Add("linkType", "selectdepartment");
                                searchfield.Add("linkUrl", "");
                                break;
                            case 2:
                                searchfield.Add("linkType", "selectperson");
                                searchfield.Add("linkUrl", "");
                                break;

                            default:
                                break;
                        }
                        break;
                    default:
                        break;

                }
                // Each descriptor is added whether or not a link type was set, so the result has
                // one entry per display label, in the same order.
                list.Add(searchfield);
            }
            return list;
        }


        /// <summary>
        /// 获取搜索字段列表信息
        /// </summary>
        /// <param name="searchFieldName">查询数据表字段的名称</param>
        /// <param name="searchShowField">查询项目前面显示的文字名称</param>
        /// <returns></returns>
        private ArrayList getSearchField(string searchFieldName, string searchShowField)
        {

            // Same descriptor shape and parallel-list rule as getSearchFieldDate, but without
            // linkType or linkUrl keys. It is used by the modules whose search panel goes through
            // page_search_advanced.
            string[] showField = searchShowField.Split(new char[] { '|' });
            string[] Field = searchFieldName.Split(new char[] { '|' });
            ArrayList list = new ArrayList();
            for (int i = 0; i < showField.Length; i++)
            {
                Hashtable searchfield = new Hashtable();
                searchfield.Add("showFieldName", showField[i].ToString());
                searchfield.Add("showFieldValue", Field[i].ToString());
                searchfield.Add("DateTime", "");
                list.Add(searchfield);
            }
            return list;
        }

        /// <summary>
        /// Builds grid column descriptors from parallel pipe lists. The last field name is treated
        /// as the row id and becomes a 6% checkbox column labelled 选择, whatever display label was
        /// given for it. The other columns share 94% by integer division, so any remainder goes
        /// unused. Errors, such as a field list shorter than the labels, are written into the
        /// response, and the columns built so far are returned.
        /// </summary>
        private ArrayList getListField(string FieldName, string showField)
        {
            string[] _showField = showField.Split(new char[] { '|' });

            string cField = FieldName;

            string[] _FieldName = cField.Split(new char[] { '|' });

            ArrayList results = new ArrayList();
            try
            {
                for (int j = 0; j < _showField.Length; j++)
                {
                    Hashtable result = new Hashtable();
                    // The division is reached only for columns that are not last, so a one-entry
                    // list produces just the checkbox and never divides by zero.
                    if (j != _showField.Length - 1)
                    {
                        int n = 94 / (_showField.Length - 1);
                        result.Add("tableWidth", n + "%");
                        result.Add("showFieldName", _showField[j].ToString());
                        result.Add("showFieldValue", _FieldName[j].ToString());
                        result.Add("linkType", "");
                        result.Add("linkUrl", "");
                        result.Add("order", "t");
                        results.Add(result);
                    }
                    else
                    {
                        // The checkbox column gets order f, while data columns get t, so the id
                        // column is the only one built with that flag.
                        result.Add("tableWidth", "6%");
                        result.Add("showFieldName", "选择");
                        result.Add("showFieldValue", _FieldName[j].ToString());
                        result.Add("linkType", "checkbox");
                        result.Add("linkUrl", "");
                        result.Add("order", "f");
                        results.Add(result);
                    }
                }
            }
            catch (Exception error)
            {
                Response.Write(error.Message);
            }
            return results;
        }

        /// <summary>
        /// Builds columns in three widths. The first is an 18% href2 link, the last is a 4%
        /// checkbox on the id, and the columns between share 78% by integer division. With two
        /// names there is no middle column; with one, only the checkbox is produced. Errors are
        /// written to the response, and the partial list is returned.
        /// </summary>
        private ArrayList getSalerOrderListField(string FieldName, string showField, string modName)
        {
            string[] _showField = showField.Split(new char[] { '|' });

            string cField = FieldName;

            string[] _FieldName = cField.Split(new char[] { '|' });

            ArrayList results = new ArrayList();
            try
            {
                for (int j = 0; j < _showField.Length; j++)
                {
                    Hashtable result = new Hashtable();
                    if (j != _showField.Length - 1)
                    {
                        // Only the first column carries a link. Every middle column gets empty
                        // link values.
                        if (j == 0)
                        {
                            result.Add("tableWidth", "18%");
                            result.Add("showFieldName", _showField[j].ToString());
                            result.Add("showFieldValue", _FieldName[j].ToString());
                            result.Add("linkType", "href2");
                            // The link goes to sale_detail.aspx with the last field name, the id
                            // column, after "|" and repeated around "*". "&amp;" is used because
                            // the URL ends up in HTML.
                            result.Add("linkUrl", "sale_detail.aspx?modname=dealer&amp;flag=detail|" + _FieldName[_showField.Length - 1].ToString() + "*" + _FieldName[_showField.Length - 1].ToString());
                            result.Add("order", "t");
                            results.Add(result);
                        }
                        else
                        {
                            // For dealeraccount's nine names this gives 78/8 = 9% per middle
                            // column. For dealeraccounttotal's four names it gives 78/3 = 26%.
                            int n = 78 / (_showField.Length - 1);
                            result.Add("tableWidth", n + "%");
                            result.Add("showFieldName", _showField[j].ToString());
                            result.Add("showFieldValue", _FieldName[j].ToString());
                            result.Add("linkType", "");
                            result.Add("linkUrl", "");
                            result.Add("order", "t");
                            results.Add(result);
                        }
                    }
                    else
                    {
                        // The checkbox is 4% here, against 6% in getListField, because the first
                        // column already takes a fixed 18%.
                        result.Add("tableWidth", "4%");
                        result.Add("showFieldName", "选择");
                        result.Add("showFieldValue", _FieldName[j].ToString());
                        result.Add("linkType", "checkbox");
                        result.Add("linkUrl", "");
                        result.Add("order", "f");
                        results.Add(result);
                    }
                }
            }
            catch (Exception error)
            {
                Response.Write(error.Message);
            }
            return results;
        }

        /// <summary>
        /// Widths are fixed by position: 1 at 10%, 2 at 4%, 4 at 14% with an href2 link, 5 at 18%,
        /// and the last at 4% as a checkbox. The other positions share 38/(N-1). For the seven
        /// product names, positions 0 and 3 get 38/6 = 6%, for a total of 6+10+4+6+14+18+4 = 62%.
        /// </summary>
        private ArrayList getProductListField(string FieldName, string showField, string modName)
        {
            string[] _showField = showField.Split(new char[] { '|' });

            string cField = FieldName;

            string[] _FieldName = cField.Split(new char[] { '|' });

            ArrayList results = new ArrayList();
            try
            {
                for (int j = 0; j < _showField.Length; j++)
                {
                    Hashtable result = new Hashtable();
                    if (j != _showField.Length - 1)
                    {
                        // Position 4 is tested before the other fixed positions. Its link uses the
                        // same pattern as in getSalerOrderListField, with the id column name after
                        // "|" and around "*", which for product is prid.
                        if (j == 4)
                        {
                            result.Add("tableWidth", "14%");
                            result.Add("showFieldName", _showField[j].ToString());
                            result.Add("showFieldValue", _FieldName[j].ToString());
                            result.Add("linkType", "href2");
                            result.Add("linkUrl", "sale_detail.aspx?modname=dealer&amp;flag=detail|" + _FieldName[_showField.Length - 1].ToString() + "*" + _FieldName[_showField.Length - 1].ToString());
                            result.Add("order", "t");
                            results.Add(result);
                        }
                        else
                        {
                            if (j == 1)
                            {
                                result.Add("tableWidth", "10%");
                                result.Add("showFieldName", _showField[j].ToString());
                                result.Add("showFieldValue", _FieldName[j].ToString());
                                result.Add("linkType", "");
                                result.Add("linkUrl", "");
                                result.Add("order", "t");
                                results.Add(result);
                            }
                            else
                            {
                                if (j == 2)
                                {
                                    result.Add("tableWidth", "4%");
                                    result.Add("showFieldName", _showField[j].ToString());
                                    result.Add("showFieldValue", _FieldName[j].ToString());
                                    result.Add("linkType", "");
                                    result.Add("linkUrl", "");
                                    result.Add("order", "t");
                                    results.Add(result);
                                }
                                else
                                {
                                    if (j == 5)
                                    {
                                        result.Add("tableWidth", "18%");
                                        result.Add("showFieldName", _showField[j].ToString());
                                        result.Add("showFieldValue", _FieldName[j].ToString());
                                        result.Add("linkType", "");
                                        result.Add("linkUrl", "");
                                        result.Add("order", "t");
                                        results.Add(result);
                                    }
                                    else
                                    {
                                        // This shared width is reached only by positions outside
                                        // 1, 2, 4, 5 and the last one. A list with fewer names
                                        // would give a different division.
                                        int n = 38 / (_showField.Length - 1);
                                        result.Add("tableWidth", n + "%");
                                        result.Add("showFieldName", _showField[j].ToString());
                                        result.Add("showFieldValue", _FieldName[j].ToString());
                                        result.Add("linkType", "");
                                        result.Add("linkUrl", "");
                                        result.Add("order", "t");
                                        results.Add(result);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The last name, the id column, always becomes the checkbox, even when its
                        // position matches one of the fixed-width cases above, because the
                        // last-position test comes first.
                        result.Add("tableWidth", "4%");
                        result.Add("showFieldName", "选择");
                        result.Add("showFieldValue", _FieldName[j].ToString());
                        result.Add("linkType", "checkbox");
                        result.Add("linkUrl", "");
                        result.Add("order", "f");
                        results.Add(result);
                    }
                }
            }
            catch (Exception error)
            {
                Response.Write(error.Message);
            }
            return results;
        }


        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches Page_Load to the Load event. It runs before base.OnInit,
        /// which raises the page's Init event.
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
