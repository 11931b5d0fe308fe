/*
 * Renders a searchable, paged list page for one of several master-data modules, chosen by the
 * mod_name request value, after checking that the session holds a logged-in user. Page_Load picks
 * a case for the module and gathers its inputs: column descriptors from one of the getListField
 * variants, search-field descriptors from getSearchFieldDate or getSearchField, and a
 * request-parameter table from getRequestParameter. It hands these with a SQL select to a priroren
 * grid pager. The pager's search-form HTML and grid HTML are joined into Literal1, and toolbar
 * buttons appear only where the RightManager grants the matching right. All of this runs only on
 * the first request of the page, not on postbacks, and it sets modTitle as it goes.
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
namespace belvaVia
{
    /// <summary>
    /// Code-behind page whose OnInit attaches Page_Load by hand; the public modTitle field and the
    /// Literal1 control carry what that handler produces.
    /// </summary>
    public class index_parameter : System.Web.UI.Page
    {

        /// <summary>
        /// Handles the Load event. It checks the session, then, on a non-postback request, reads
        /// the search state from the request and fills Literal1 with the search form and grid for
        /// the module named by mod_name. With mod_name missing, Literal1 is never assigned; with an
        /// unknown mod_name it is set to an empty string.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set from the ue_id session value and passed to every ShowRightButton call, so which
            // buttons appear is decided per logged-in user.
            string username = "";
            // Any exception in this block counts as an expired session and goes to the catch
            // below, for example a missing login flag: casting a null Session value to bool throws
            // NullReferenceException.
            try {
                if (!(bool)Session["login"])
                {
                    // The alert and the redirect are written straight into the response as two
                    // separate script blocks. parent.location is used so that, when this page runs
                    // inside a frame, the enclosing page moves to the login screen rather than
                    // only the frame.
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // A true login flag is not enough on its own: an empty user id also forces a new
                // login, because username drives every rights check below.
                if ((string)Session["ue_id"] == "")
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                username = (string)Session["ue_id"];
            }
            catch{
                // Unlike the two explicit checks above, this path redirects without showing the
                // alert first.
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // The grid is built only on the first request; on a postback none of the work below
            // runs.
            if (!Page.IsPostBack)
            {
                Hashtable requestParameter;
                ArrayList colFieldName;
                ArrayList searchField;
                string strGrid = "";
                string modName = "";
                string strSql = "";
                string searchLink = "";
                // PageSize must be present in appSettings and hold an integer. Otherwise
                // Int32.Parse throws here, outside the try block, and the request fails.
                int pageSize = Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]);
                // ret carries the current search text into the export links. For example,
                // search_con a'b%c becomes a]b[c. When s_field is also supplied it replaces that
                // value entirely, so s_field wins.
                string ret = "";
                if (Request["search_con"] != null && !Request["search_con"].Equals(""))
                {
                    ret = Request["search_con"].ToString().Replace("'", "]");
                    ret = ret.Replace("%", "[");
                }
                if (Request["s_field"] != null && !Request["s_field"].Equals(""))
                {
                    // s_field gets only the quote-to-bracket mapping; percent signs in it are left
                    // as they are.
                    ret = Request["s_field"].ToString().Replace("'", "]");                   
                }
                // Double quotes are doubled and the result is HTML-attribute encoded, because ret
                // is placed between quotes inside the href of each export link. For example, a"b
                // first becomes a""b, and the encoder then turns each quote into an &quot; entity.
                ret = HttpUtility.HtmlAttributeEncode(ret.Replace("\"", "\"\""));
                string app_no = "";
                // Passed to both pager calls: this page's path plus the current query string,
                // unchanged.
                string url = Request.Path + "?" + Request.QueryString.ToString();
                // app_no stays empty when it is absent; it is only forwarded to ShowRightButton
                // together with the user and module name.
                if (Request["app_no"] != null && !Request["app_no"].Equals(""))
                {
                    app_no = Request["app_no"].ToString();
                }
                // Everything below depends on mod_name; without it the page renders no grid and
                // Literal1 is not assigned.
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    // One RightManager instance answers all button-right checks for the selected
                    // module. Each ShowRightButton call takes the user, app_no, the module name
                    // and a right name: add, edit, del or check.
                    priroren.RightManager lk = new priroren.RightManager();
                    modName = Request["mod_name"];

                    // Each case follows the same order: request parameters, grid column list,
                    // search field list, search-form HTML from the pager, the SQL select, the
                    // permitted buttons in searchLink, and finally the grid HTML appended after
                    // the form. The module name is also the module passed to the right checks and
                    // the module argument of the export link.
                    switch (modName.ToString())
                    {
                        // Uses DataGridPager_v21, unlike every other case. getListField with three
                        // entries gives two 47% columns (94 / 2) plus the 6% checkbox column bound
                        // to ptid.
                        case "product_type":
                            requestParameter = getRequestParameter();
                            colFieldName = getListField("type_name|parent_name|ptid", "类型名称|父类型|编号");
                            searchField = getSearchFieldDate("type_name|parent_name", "类型名称|父类型", modName);
                            priroren.DataGridPager_v21 grid2 = new priroren.DataGridPager_v21();
                            strGrid = grid2.page_search_advanced_(url, searchField, requestParameter, "100%");
                            // The select has no WHERE clause of its own; requestParameter goes to
                            // datagrid_show alongside it, together with the page size and url.
                            strSql = "select type_name,parent_name,ptid from eip_product_type_view ";

                            // The first button assigns searchLink instead of appending. Because
                            // searchLink starts empty, the result is the same when add is denied,
                            // and the toolbar order stays add, edit, delete, export.
                            if (lk.ShowRightButton(username, app_no, modName, "add"))
                            {
                                // Add uses a javascript: link, while edit, delete and export use
                                // vbscript: links; each client-side handler receives the target
                                // page name as its argument.
                                searchLink = "<a href='javascript:add_click(\"product_type_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // Edit opens the same page as add.
                            if (lk.ShowRightButton(username, app_no, modName, "edit"))
                            {
                                searchLink += "<a href='vbscript:edit_click(\"product_type_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "del"))
                            {
                                searchLink += "<a href='vbscript:del_click(\"product_type_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // In this module the export button needs the check right. Its link
                            // passes the module name and the encoded search text ret to the
                            // client-side export handler.
                            if (lk.ShowRightButton(username, app_no, modName, "check"))
                            {
                                searchLink += "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + ret + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // Appending puts the grid below the search form in Literal1. The
                            // caption passed here differs slightly from the modTitle value set
                            // next.
                            strGrid += grid2.datagrid_show("知识分类", strSql, pageSize, url, searchLink, colFieldName, "100%", requestParameter);
                            modTitle = "知识分类列表";
                            break;
                        // Columns come from getProductListField, which gives fixed widths to
                        // several positions and turns the company column into a link. Search
                        // descriptors carry per-position picker types from getSearchFieldDate.
                        case "product":
                            requestParameter = getRequestParameter();
                            colFieldName = getProductListField("barcode|pdtname|units|package|company|product_type_name|prid", "条形码|产品名称|单位|包装规格|厂家|产品类型|编号", modName.ToString());
                            searchField = getSearchFieldDate("barcode|pdtname|units|package|company|product_type_name", "条形码|产品名称|单位|包装规格|厂家|产品类型", modName);
                            // Plain DataGridPager; its page_search_advanced_ method gets the
                            // descriptor list from getSearchFieldDate, which includes linkType and
                            // linkUrl for the module's cases.
                            priroren.DataGridPager grid = new priroren.DataGridPager();
                            strGrid = grid.page_search_advanced_(url, searchField, requestParameter, "100%");
                            strSql = "select barcode,pdtname,units,package,company,product_type_name,prid from eip_product_info_newnew_view  ";
                            if (lk.ShowRightButton(username, app_no, modName, "add"))
                            {
                                searchLink = "<a href='javascript:add_click(\"product_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "edit"))
                            {
                                searchLink += "<a href='vbscript:edit_click(\"product_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "del"))
                            {
                                searchLink += "<a href='vbscript:del_click(\"product_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // For products the export button is added with no right check.
                            searchLink += "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + ret + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            strGrid += grid.datagrid_show("产品信息", strSql, pageSize, url, searchLink, colFieldName, "100%", requestParameter);
                            modTitle = "产品信息";
                            break;
                        // Twelve visible columns plus diid. getListField gives each visible column
                        // 94 / 12 = 7% by integer division and the checkbox 6%, 90% in all. The
                        // search list leaves out totalmoney and diid.
                        case "dealer":
                            requestParameter = getRequestParameter();
                            colFieldName = getListField("code|dealername|area_name|typeidname|dealer_typename|loginname|linkman|mobile|incepter|incept_address|linktel|totalmoney|diid", "经销商编号|经销商名称|地区|类型|类别|用户名|联系人|手机|收货人|收货地址|收货电话|帐户余额|编号");
                            searchField = getSearchFieldDate("code|dealername|area_name|typeidname|dealer_typename|loginname|linkman|mobile|incepter|incept_address|linktel", "经销商编号|经销商名称|地区|类型|类别|用户名|联系人|手机|收货人|收货地址|收货电话", modName);
                            priroren.DataGridPager grid1 = new priroren.DataGridPager();
                            strGrid = grid1.page_search_advanced_(url, searchField, requestParameter, "100%");
                            strSql = "select code,dealername,area_name,typeidname,dealer_typename,loginname,linkman,mobile,incepter,incept_address,linktel,totalmoney,diid from eip_dealer_info_new_view  ";
                            if (lk.ShowRightButton(username, app_no, modName, "add"))
                            {
                                searchLink = "<a href='javascript:add_click(\"dealer_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "edit"))
                            {
                                searchLink += "<a href='vbscript:edit_click(\"dealer_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "del"))
                            {
                                searchLink += "<a href='vbscript:del_click(\"dealer_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // Export is offered for dealers regardless of rights.
                            searchLink += "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + ret + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            strGrid += grid1.datagrid_show("客户信息", strSql, pageSize, url, searchLink, colFieldName, "100%", requestParameter);
                            modTitle = "客户信息";
                            break;
                        // Account movement list. getSalerOrderListField turns the customer column
                        // into an href2 link keyed by daid. The eight search entries include
                        // area_name and operater_date1, which are not grid columns.
                        case "dealeraccount":
                            requestParameter = getRequestParameter();
                            colFieldName = getSalerOrderListField("customer|source|billid|totalmoney|remark|operater|operater_date|status|daid", "经销商名称|来源|单据编号|金额|备注|操作员|操作日期|状态|编号", modName);
                            searchField = getSearchFieldDate("customer|source|billid|area_name|operater_date|operater_date1|operater|status", "经销商名称|来源|单据编号|地区|开始日期|结束日期|操作员|状态", modName);
                            priroren.DataGridPager grid3 = new priroren.DataGridPager();
                            strGrid = grid3.page_search_advanced_(url, searchField, requestParameter, "100%");
                                // The buttons come first here and the SQL is chosen afterwards,
                                // because the query depends on the session department and on
                                // whether a search was submitted.
                                if (lk.ShowRightButton(username, app_no, modName, "add"))
                                {
                                    searchLink = "<a href='javascript:add_click(\"dealeraccount_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                                }
                                if (lk.ShowRightButton(username, app_no, modName, "edit"))
                                {
                                    searchLink += "<a href='vbscript:edit_click(\"dealeraccount_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                                }
                                if (lk.ShowRightButton(username, app_no, modName, "del"))
                                {
                                    searchLink += "<a href='vbscript:del_click(\"dealeraccount_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                                }
                                // The check right adds three batch buttons. Two go to
                                // dealeraccount_check.aspx with flag 1 and flag 2, and one goes to
                                // dealeraccount_no_check.aspx with flag 1. The first and third use
                                // check_click; the second uses checkall_click.
                                if (lk.ShowRightButton(username, app_no, modName, "check"))
                                {
                                    searchLink += "<a href='vbscript:check_click(\"dealeraccount_check.aspx?flag=1\")' ><img src=\"images/btn_active.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                                    searchLink += "<a href='vbscript:checkall_click(\"dealeraccount_check.aspx?flag=2\")' ><img src=\"images/btn_all_active.jpg\" width=\"63\" height=\"18\" border=0></a>&nbsp;&nbsp;";
                                    searchLink += "<a href='vbscript:check_click(\"dealeraccount_no_check.aspx?flag=1\")' ><img src=\"images/btn_noactive.jpg\" width=\"63\" height=\"18\" border=0></a>&nbsp;&nbsp;";
                                }
                                searchLink += "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + ret + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                                // When the session department equals this fixed value, only rows
                                // whose customer equals the session employee value are listed. A
                                // missing employee value becomes an empty string, and single
                                // quotes are doubled before it goes into the N'' literal.
                                if ((string)Session["department_name"] == "经销商")
                                {
                                    // Either issubmit or issubmitlink marks a submitted search,
                                    // and then the full history is listed, newest first; with
                                    // neither, only the recent window in the else branch is
                                    // listed.
                                    if ((Request["issubmit"] != null && !Request["issubmit"].Equals(""))||(Request["issubmitlink"] != null && !Request["issubmitlink"].Equals("")))
                                    {
                                        strSql = "SELECT customer,source,billid,totalmoney,remark,operater,operater_date,status,daid FROM eip_dealer_account_view_list  where customer=N'" + ((string)Session["employee"] ?? "").Replace("'", "''") + "' order by operater_date desc";
                                        modTitle = "经销商帐户操作";
                                    }
                                    else
                                    {
                                        // The window uses SQL Server convert style 120 cut to 10
                                        // characters, which is the yyyy-mm-dd date part. It keeps
                                        // operater_date between the date six days before today and
                                        // today's date: seven calendar dates, bounds included.
                                        strSql = "SELECT customer,source,billid,totalmoney,remark,operater,operater_date,status,daid FROM eip_dealer_account_view_list where customer=N'" + ((string)Session["employee"] ?? "").Replace("'", "''") + "' and operater_date<= convert(varchar(10),getdate(),120) and operater_date >=convert(varchar(10),dateadd(day,-6,getdate()),120) order by operater_date desc";
                                        modTitle = "最近一周经销商帐户操作";
                                    }
                                }
                                else
                                {
                                    // All other departments see every customer, and the same rule
                                    // (submitted search or recent week) picks between the two
                                    // queries.
                                    if ((Request["issubmit"] != null && !Request["issubmit"].Equals("")) || (Request["issubmitlink"] != null && !Request["issubmitlink"].Equals("")))
                                    {
                                        strSql = "SELECT customer,source,billid,totalmoney,remark,operater,operater_date,status,daid FROM eip_dealer_account_view_list  order by operater_date desc";
                                        modTitle = "经销商帐户操作";
                                    }
                                    else
                                    {
                                        strSql = "SELECT customer,source,billid,totalmoney,remark,operater,operater_date,status,daid FROM eip_dealer_account_view_list where operater_date<= convert(varchar(10),getdate(),120) and operater_date >=convert(varchar(10),dateadd(day,-6,getdate()),120) order by operater_date desc";
                                        modTitle = "最近一周经销商帐户操作";
                                    }
                                }
                            // modTitle was set in the branches above, so for this module the grid
                            // caption and modTitle match.
                            strGrid += grid3.datagrid_show(modTitle , strSql, pageSize, url, searchLink, colFieldName, "100%", requestParameter);
                            break;
                        // Balance summary with no add, edit or delete buttons.
                        // getSalerOrderListField with four entries gives customer 18% as a link
                        // keyed by diid, two columns of 78 / 3 = 26%, and a 4% checkbox, 74% in
                        // all.
                        case "dealeraccounttotal":
                            requestParameter = getRequestParameter();
                            colFieldName = getSalerOrderListField("customer|accountmoney|totalmoney|diid", "经销商名称|帐户可用金额|未激活金额|编号", modName);
                            searchField = getSearchField("customer", "经销商名称");
                            priroren.DataGridPager grid8 = new priroren.DataGridPager();
                            // getSearchField descriptors have no linkType or linkUrl, and they go
                            // to page_search_advanced, the name without the trailing underscore.
                            strGrid = grid8.page_search_advanced(url, searchField, requestParameter, "100%");
                            // Only customers with a nonzero accountmoney or nonzero totalmoney are
                            // listed.
                            strSql = "SELECT  customer,accountmoney,totalmoney,diid from eip_dealer_account_total_view where (accountmoney<>0 or totalmoney<>0)  ";
                            // Nothing precedes this append, so searchLink holds only the export
                            // button.
                            searchLink += "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + ret + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            strGrid += grid8.datagrid_show("经销商帐户汇总", strSql, pageSize, url, searchLink, colFieldName, "100%", requestParameter);
                            modTitle = "经销商帐户汇总";
                            break;
                        // Links customers to a department and an employee. getListField with four
                        // entries gives 94 / 3 = 31% to each of three columns, plus the 6%
                        // checkbox bound to deid.
                        case "employee_dealer":
                            requestParameter = getRequestParameter();
                            colFieldName = getListField("customer|dptname|employee|deid", "经销商|业务公司|业务员|编号");
                            // The three search positions map to customer, department and person
                            // pickers in getSearchFieldDate.
                            searchField = getSearchFieldDate("customer|dptname|employee", "经销商|业务公司|业务员", modName);
                            priroren.DataGridPager grid4 = new priroren.DataGridPager();
                            strGrid = grid4.page_search_advanced_(url, searchField, requestParameter, "100%");
                            strSql = "SELECT  customer,dptname,employee,deid FROM dbo.eip_dealer_department_employee_view  ";
                            if (lk.ShowRightButton(username, app_no, modName, "add"))
                            {
                                searchLink = "<a href='javascript:add_click(\"dealer_dpt_emp_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "edit"))
                            {
                                searchLink += "<a href='vbscript:edit_click(\"dealer_dpt_emp_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "del"))
                            {
                                searchLink += "<a href='vbscript:del_click(\"dealer_dpt_emp_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            searchLink += "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + ret + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            strGrid += grid4.datagrid_show("业务员经销商对应关系", strSql, pageSize, url, searchLink, colFieldName, "100%", requestParameter);
                            modTitle = "业务员经销商对应关系";
                            break;
                        // Ten visible entries plus fiid: each visible column gets 94 / 10 = 9% and
                        // the checkbox 6%. The search covers nine fields, leaving out sign_date
                        // and fiid, and uses the getSearchField and page_search_advanced pair.
                        case "freight":
                            requestParameter = getRequestParameter();
                            colFieldName = getListField("code|name|linkman|mobile|tel|fax|email|postaddress|postcode|sign_date|fiid", "编号|承运公司|联系人|手机|电话|传真|邮件|邮寄地址|邮政编码|登记日期|编号");
                            searchField = getSearchField("code|name|linkman|mobile|tel|fax|email|postaddress|postcode", "编号|承运公司|联系人|手机|电话|传真|邮件|邮寄地址|邮政编码");
                            priroren.DataGridPager grid5 = new priroren.DataGridPager();
                            strGrid = grid5.page_search_advanced(url, searchField, requestParameter, "100%");
                            strSql = "select code,name,linkman,mobile,tel,fax,email,postaddress,postcode,sign_date,fiid from eip_freight_info_view  ";
                            if (lk.ShowRightButton(username, app_no, modName, "add"))
                            {
                                searchLink = "<a href='javascript:add_click(\"freight_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "edit"))
                            {
                                searchLink += "<a href='vbscript:edit_click(\"freight_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "del"))
                            {
                                searchLink += "<a href='vbscript:del_click(\"freight_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // As with product_type, export here requires the check right.
                            if (lk.ShowRightButton(username, app_no, modName, "check"))
                            {
                                searchLink += "<a href='vbscript:export_click(\"exportExcel.aspx\",\"" + modName.ToString() + "\",\"" + ret + "\")' ><img src=\"images/btn_export.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            strGrid += grid5.datagrid_show("承运公司信息", strSql, pageSize, url, searchLink, colFieldName, "100%", requestParameter);
                            modTitle = "承运公司信息";
                            break;                        
                        // Bank account list: three columns of 94 / 3 = 31% each plus the checkbox
                        // on saiid. No export button is built for this module.
                        case "income_account":
                            requestParameter = getRequestParameter();
                            colFieldName = getListField("accountname|accountbank|account|saiid", "帐户名称|开户行|帐号|编号");
                            searchField = getSearchField("accountname|accountbank|account", "帐户名称|开户行|帐号");
                            priroren.DataGridPager grid6 = new priroren.DataGridPager();
                            strGrid = grid6.page_search_advanced(url, searchField, requestParameter, "100%");
                            strSql = "select accountname,accountbank,account,saiid from eip_sale_income_accountinfo ";
                            if (lk.ShowRightButton(username, app_no, modName, "add"))
                            {
                                searchLink = "<a href='javascript:add_click(\"income_account_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "edit"))
                            {
                                searchLink += "<a href='vbscript:edit_click(\"income_account_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "del"))
                            {
                                searchLink += "<a href='vbscript:del_click(\"income_account_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            strGrid += grid6.datagrid_show("银行收款帐号", strSql, pageSize, url, searchLink, colFieldName, "100%", requestParameter);
                            modTitle = "银行收款帐号";
                            break;                        
                        // Two columns of 94 / 2 = 47% plus the checkbox on itid; like
                        // income_account, this module has no export button.
                        case "noticetype":
                            requestParameter = getRequestParameter();
                            colFieldName = getListField("name|remark|itid", "公告类型|备注|编号");
                            searchField = getSearchField("name|remark", "公告类型|备注");
                            priroren.DataGridPager grid7 = new priroren.DataGridPager();
                            strGrid = grid7.page_search_advanced(url, searchField, requestParameter, "100%");
                            strSql = "SELECT  name, remark,itid FROM dbo.eip_notice_infotype_view ";
                            if (lk.ShowRightButton(username, app_no, modName, "add"))
                            {
                                searchLink = "<a href='javascript:add_click(\"noticetype_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "edit"))
                            {
                                searchLink += "<a href='vbscript:edit_click(\"noticetype_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (lk.ShowRightButton(username, app_no, modName, "del"))
                            {
                                searchLink += "<a href='vbscript:del_click(\"noticetype_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            strGrid += grid7.datagrid_show("公告通知类型", strSql, pageSize, url, searchLink, colFieldName, "100%", requestParameter);
                            modTitle = "公告通知类型列表";
                            break;
                    }
                    // lk is not used after the switch.
                    lk = null;
                    // For an unmatched mod_name strGrid is still empty, so Literal1 is cleared and
                    // modTitle stays empty.
                    Literal1.Text = strGrid.ToString();
                }
            }
        }
        /// <summary>
        /// 获取系统参数列表GRID字段
        /// </summary>
        /// <param name="FieldName">字段名称用|分割</param>
        /// <param name="showField">字段显示名称用|分割</param>
        private ArrayList getListField(string FieldName, string showField)
        {
            // Builds one column descriptor per entry of showField and takes the FieldName entry at
            // the same position. Each descriptor is a Hashtable with the keys tableWidth,
            // showFieldName, showFieldValue, linkType, linkUrl and order. The last entry always
            // becomes a 6% checkbox column with a fixed caption, whatever label was passed, bound
            // to the last field name, such as ptid.
            string[] showFieldArary = showField.Split('|');
            string[] fieldArray = FieldName.Split('|');
            ArrayList list = new ArrayList();
            try
            {
                for (int i = 0; i < showFieldArary.Length; i++)
                {
                    Hashtable fieldHash = new Hashtable();
                    // All columns but the last share 94% by integer division: three entries give
                    // 94 / 2 = 47% each, and four give 94 / 3 = 31%, leaving 1% over. A single
                    // entry goes straight to the else branch, so Length - 1 is never zero when
                    // dividing.
                    if (i != (showFieldArary.Length - 1))
                    {
                        int walength = 94 / (showFieldArary.Length - 1);
                        fieldHash.Add("tableWidth", walength + "%");
                        fieldHash.Add("showFieldName", showFieldArary[i].ToString());
                        fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                        fieldHash.Add("linkType", "");
                        fieldHash.Add("linkUrl", "");
                        fieldHash.Add("order", "t");
                        list.Add(fieldHash);
                    }
                    else
                    {
                        fieldHash.Add("tableWidth", "6%");
                        fieldHash.Add("showFieldName", "选择");
                        fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                        fieldHash.Add("linkType", "checkbox");
                        fieldHash.Add("linkUrl", "");
                        fieldHash.Add("order", "f");
                        list.Add(fieldHash);

                    }

                }
            }
            catch (Exception ex)
            {
                // If FieldName has fewer entries than showField, indexing fieldArray throws. The
                // message is then written into the page, and the columns added so far are
                // returned.
                Response.Write(ex.Message);
            }
            return list;
        }
        /// <summary>
        /// 获取系统参数列表GRID字段
        /// </summary>
        /// <param name="FieldName">字段名称用|分割</param>
        /// <param name="showField">字段显示名称用|分割</param>
        private ArrayList getSalerOrderListField(string FieldName, string showField, string modName)
        {
            // Same descriptor layout as getListField, with three differences: the first column is
            // 18% wide and rendered as an href2 link, the middle columns share 78%, and the
            // checkbox is 4%.
            string[] showFieldArary = showField.Split('|');
            string[] fieldArray = FieldName.Split('|');
            ArrayList list = new ArrayList();
            try
            {
                for (int i = 0; i < showFieldArary.Length; i++)
                {
                    Hashtable fieldHash = new Hashtable();
                    if (i != (showFieldArary.Length - 1))
                    {
                        if (i == 0)
                        {
                            fieldHash.Add("tableWidth", "18%");
                            fieldHash.Add("showFieldName", showFieldArary[i].ToString());
                            fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                            fieldHash.Add("linkType", "href2");
                            // The link URL is the detail page, a | separator, then the last field
                            // name twice joined by *. For dealeraccount this gives
                            // sale_detail.aspx?modname=dealer&amp;flag=detail|daid*daid.
                            fieldHash.Add("linkUrl", "sale_detail.aspx?modname=dealer&amp;flag=detail" + "|" + fieldArray[showFieldArary.Length - 1].ToString() + "*" + fieldArray[showFieldArary.Length - 1].ToString() );
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                        }
                        else
                        {
                            // Middle columns get 78 / (n - 1) by integer division. For
                            // dealeraccount (9 entries), 78 / 8 = 9%, so 18 + 7 × 9 + 4 = 85%; for
                            // dealeraccounttotal (4 entries), 78 / 3 = 26%, so 74%.
                            int walength = 78 / (showFieldArary.Length - 1);
                            fieldHash.Add("tableWidth", walength + "%");
                            fieldHash.Add("showFieldName", showFieldArary[i].ToString());
                            fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                            fieldHash.Add("linkType", "");
                            fieldHash.Add("linkUrl", "");
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                        }
                    }
                    else
                    {
                        fieldHash.Add("tableWidth", "4%");
                        fieldHash.Add("showFieldName", "选择");
                        fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                        fieldHash.Add("linkType", "checkbox");
                        fieldHash.Add("linkUrl", "");
                        fieldHash.Add("order", "f");
                        list.Add(fieldHash);

                    }

                }
            }
            catch (Exception ex)
            {
                // The link URL at i = 0 already reads the last position of fieldArray. So if
                // FieldName is shorter than showField, the very first column throws before it is
                // added, the message goes to the response, and an empty list is returned.
                Response.Write(ex.Message);
            }
            return list;
        }
        /// <summary>
        /// 获取系统参数列表GRID字段
        /// </summary>
        /// <param name="FieldName">字段名称用|分割</param>
        /// <param name="showField">字段显示名称用|分割</param>
        private ArrayList getProductListField(string FieldName, string showField, string modName)
        {
            // Widths are tied to positions in the product field list: index 1 gets 10%, index 2
            // gets 4%, index 4 gets 14% as an href2 link, index 5 gets 18%, the other data columns
            // get 38 / (n - 1), and the last entry is the 4% checkbox. Reordering the product
            // fields changes which column gets each width.
            string[] showFieldArary = showField.Split('|');
            string[] fieldArray = FieldName.Split('|');
            ArrayList list = new ArrayList();
            try
            {
                for (int i = 0; i < showFieldArary.Length; i++)
                {
                    Hashtable fieldHash = new Hashtable();
                    if (i != (showFieldArary.Length - 1))
                    {
                        // Position 4, the company column in the product list, becomes the link.
                        // Its URL ends with |prid*prid, built from the last field name the same
                        // way as in getSalerOrderListField.
                        if (i == 4)
                        {
                            fieldHash.Add("tableWidth", "14%");
                            fieldHash.Add("showFieldName", showFieldArary[i].ToString());
                            fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                            fieldHash.Add("linkType", "href2");
                            fieldHash.Add("linkUrl", "sale_detail.aspx?modname=dealer&amp;flag=detail" + "|" + fieldArray[showFieldArary.Length - 1].ToString() + "*" + fieldArray[showFieldArary.Length - 1].ToString());
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                        }
                        else if (i == 1)
                        {
                            fieldHash.Add("tableWidth", "10%");
                            fieldHash.Add("showFieldName", showFieldArary[i].ToString());
                            fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                            fieldHash.Add("linkType", "");
                            fieldHash.Add("linkUrl", "");
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                        }
                        else if (i == 2)
                        {
                            fieldHash.Add("tableWidth", "4%");
                            fieldHash.Add("showFieldName", showFieldArary[i].ToString());
                            fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                            fieldHash.Add("linkType", "");
                            fieldHash.Add("linkUrl", "");
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                        }
                        else if (i == 5)
                        {
                            fieldHash.Add("tableWidth", "18%");
                            fieldHash.Add("showFieldName", showFieldArary[i].ToString());
                            fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                            fieldHash.Add("linkType", "");
                            fieldHash.Add("linkUrl", "");
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                        }
                        else
                        {
                            // With the seven product entries, 38 / 6 = 6%, which goes to positions
                            // 0 and 3; the widths total 6 + 10 + 4 + 6 + 14 + 18 + 4 = 62%.
                            int walength = 38 / (showFieldArary.Length - 1);
                            fieldHash.Add("tableWidth", walength + "%");
                            fieldHash.Add("showFieldName", showFieldArary[i].ToString());
                            fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                            fieldHash.Add("linkType", "");
                            fieldHash.Add("linkUrl", "");
                            fieldHash.Add("order", "t");
                            list.Add(fieldHash);
                        }
                    }
                    else
                    {
                        fieldHash.Add("tableWidth", "4%");
                        fieldHash.Add("showFieldName", "选择");
                        fieldHash.Add("showFieldValue", fieldArray[i].ToString());
                        fieldHash.Add("linkType", "checkbox");
                        fieldHash.Add("linkUrl", "");
                        fieldHash.Add("order", "f");
                        list.Add(fieldHash);

                    }

                }
            }
            catch (Exception ex)
            {
                // A FieldName shorter than showField throws at the first missing position; the
                // message is written out and the columns added so far are returned.
                Response.Write(ex.Message);
            }
            return list;
        }
        /// <summary>
        /// 获取系统参数列表查询字段
        /// </summary>
        /// <param name="searchFieldName">查询字段名,用|分割</param>
        /// <param name="searchShowField">查询字段显示名称,用|分割</param>
        private ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName)
        {
            // Builds one search descriptor per label, pairs it by position with a field name, and
            // adds an input type (linkType) and an optional SQL source (linkUrl) chosen by module
            // name and position. Positions not listed for a module get empty linkType and linkUrl.
            // For a module missing from the switch both keys are left out. There is no catch, so a
            // shorter searchFieldName throws out to Page_Load.
            string[] searchShowFieldArary = searchShowField.Split('|');
            string[] searchShowFieldValueArary = searchFieldName.Split('|');
            ArrayList list = new ArrayList();
            for (int k = 0; k < searchShowFieldArary.Length; k++)
            {
                Hashtable searchFieldHashtable = new Hashtable();
                searchFieldHashtable.Add("showFieldName", searchShowFieldArary[k].ToString());
                searchFieldHashtable.Add("showFieldValue", searchShowFieldValueArary[k].ToString());
                // DateTime is added empty for every entry, the datetime-type ones included.
                searchFieldHashtable.Add("DateTime", "");
                // Positions follow the field lists passed by Page_Load, so adding or moving a
                // field there shifts which input type each field gets.
                switch (modName)
                {
                    case "dealeraccount":
                        switch (k)
                        {
                            // For dealeraccount: position 0 is a customer picker, 1 a drop-down
                            // filled by the SQL in linkUrl, and 2 (billid) plain text. Position 3
                            // is an area picker, 4 and 5 are date inputs for the two ends of the
                            // range, 6 is a person picker, and 7 is a drop-down of two fixed
                            // values produced by a UNION query.
                            case 0:
                                searchFieldHashtable.Add("linkType", "selectcustomer");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 1:
                                searchFieldHashtable.Add("linkType", "select");
                                // For select entries linkUrl holds a SQL statement rather than a
                                // URL; each such statement returns a single name column.
                                searchFieldHashtable.Add("linkUrl", "SELECT name FROM eip_info_parameter_view WHERE (parent_name = '帐户操作')");
                                break;
                            case 3:
                                searchFieldHashtable.Add("linkType", "selectcustomerarea");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 4:
                                searchFieldHashtable.Add("linkType", "datetime");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 5:
                                searchFieldHashtable.Add("linkType", "datetime");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 6:
                                searchFieldHashtable.Add("linkType", "selectperson");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 7:
                                searchFieldHashtable.Add("linkType", "select");
                                searchFieldHashtable.Add("linkUrl", "SELECT '未激活' as name union all select '激活' as name ");
                                break;
                            default:
                                searchFieldHashtable.Add("linkType", "");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                        }
                        break;
                    case "dealer":
                           // For dealer: position 1 (dealername) uses the customer picker, 2 the
                           // area picker, and 3 and 4 drop-downs of parameter rows under two
                           // parent names. Position 6 (linkman) uses the person picker; positions
                           // 0, 5 and 7 to 10 stay plain text.
                           switch (k)
                        {
                            case 1:
                                searchFieldHashtable.Add("linkType", "selectcustomer");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 2:
                                searchFieldHashtable.Add("linkType", "selectcustomerarea");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 3:
                                searchFieldHashtable.Add("linkType", "select");
                                searchFieldHashtable.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='经销商类型'");
                                break;
                            case 4:
                                searchFieldHashtable.Add("linkType", "select");
                                searchFieldHashtable.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='客户类别'");
                                break;
                            case 6:
                                searchFieldHashtable.Add("linkType", "selectperson");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            default:
                                searchFieldHashtable.Add("linkType", "");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                        }
                        break;
                    case "product":
                        // For product: pdtname gets the product picker, company gets
                        // selectcustomertype, and product_type_name gets the product type picker;
                        // positions 0, 2 and 3 are plain.
                        switch (k)
                        {
                            case 1:
                                searchFieldHashtable.Add("linkType", "selectproduct");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 4:
                                searchFieldHashtable.Add("linkType", "selectcustomertype");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 5:
                                searchFieldHashtable.Add("linkType", "selectproducttype");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            default:
                                searchFieldHashtable.Add("linkType", "");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                        }
                        break;
                    case "product_type":
                        // Both the type name and the parent name positions use the product type
                        // picker.
                        switch (k)
                        {
                            case 0:
                                searchFieldHashtable.Add("linkType", "selectproducttype");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 1:
                                searchFieldHashtable.Add("linkType", "selectproducttype");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;

                            default:
                                searchFieldHashtable.Add("linkType", "");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                        }
                        break;
                    case "employee_dealer":
                        // Customer, department and person pickers for the three positions, in that
                        // order.
                        switch (k)
                        {
                            case 0:
                                searchFieldHashtable.Add("linkType", "selectcustomer");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 1:
                                searchFieldHashtable.Add("linkType", "selectdepartment");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            case 2:
                                searchFieldHashtable.Add("linkType", "selectperson");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                            default:
                                searchFieldHashtable.Add("linkType", "");
                                searchFieldHashtable.Add("linkUrl", "");
                                break;
                        }
                        break;
                    default:
                        break;
                }
                list.Add(searchFieldHashtable);
            }
            return list;
        }
        /// <summary>
        /// 获取系统参数列表查询字段
        /// </summary>
        /// <param name="searchFieldName">查询字段名,用|分割</param>
        /// <param name="searchShowField">查询字段显示名称,用|分割</param>
        private ArrayList getSearchField(string searchFieldName, string searchShowField)
        {
            // Simpler variant for the modules whose search form comes from page_search_advanced.
            // Each descriptor has only showFieldName, showFieldValue and an empty DateTime, with
            // no linkType or linkUrl. searchFieldName needs at least as many entries as
            // searchShowField, or the indexing throws; there is no catch here.
            string[] searchShowFieldArary = searchShowField.Split('|');
            string[] searchShowFieldValueArary = searchFieldName.Split('|');
            ArrayList list = new ArrayList();
            for (int k = 0; k < searchShowFieldArary.Length; k++)
            {
                Hashtable searchFieldHashtable = new Hashtable();
                searchFieldHashtable.Add("showFieldName", searchShowFieldArary[k].ToString());
                searchFieldHashtable.Add("showFieldValue", searchShowFieldValueArary[k].ToString());
                searchFieldHashtable.Add("DateTime", "");
                list.Add(searchFieldHashtable);
            }
            return list;
        }
        /// <summary>
        /// 获取请求页面参数
        /// </summary>
        private Hashtable getRequestParameter()
        {
            // Collects a fixed set of eight keys: search_con, search, s_condition, orders,
            // curpage, s_field, issubmit and issubmitlink. Every key is always present, and a
            // missing or empty request value is stored as an empty string, so readers of the table
            // never get null. Request[name] looks in the query string, form, cookies and server
            // variables, in that order.
            Hashtable requestParameter = new Hashtable();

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
            // curpage is kept as the raw string; no number parsing happens here.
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
            if (Request["issubmitlink"] != null && !Request["issubmitlink"].Equals(""))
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
        /// Attaches Page_Load to the Load event before the base Init processing runs; in the code
        /// shown, nothing else connects Page_Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// Only attaches Page_Load; called once, from OnInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
        }
        /// <summary>
        /// Title of the selected module, set inside the switch in Page_Load. It stays empty on
        /// postbacks, when mod_name is missing, and for an unknown module.
        /// </summary>
        public string modTitle = "";
        /// <summary>
        /// Receives the combined search-form and grid HTML as its Text.
        /// </summary>
        protected System.Web.UI.WebControls.Literal Literal1;
    }
}
