/*
 * Builds one admin list page chosen by the mod_name request value, after checking the session
 * login flags. For each known module it gathers several pieces and passes them, with a fixed
 * SELECT, to a priroren grid pager. These are the add/edit/delete button HTML each allowed by
 * RightManager for the current user, column descriptors from getListField, search-box descriptors
 * from getSearchField or getSearchFieldDate, and a snapshot of the paging and search request
 * values from getRequestParameter. The pager's HTML is collected in a StringBuilder and written to
 * Literal1, and modTitle is set to the module's heading. All of this runs only on a first,
 * non-postback load, and Page_Load is attached to Load in OnInit through InitializeComponent.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Text;
using System.Web.UI.WebControls;

namespace belvaVia {
    /// <summary>
    /// Code-behind page whose whole output is the HTML placed in Literal1; the page holds no state
    /// across requests beyond what it reads from Session and the request.
    /// </summary>
    public class index_role : System.Web.UI.Page {
        /// <summary>
        /// Receives the concatenated search and grid HTML; it is assigned only when mod_name is
        /// present, so without mod_name it keeps whatever text the markup gave it.
        /// </summary>
        protected Literal Literal1;
        /// <summary>
        /// Heading text for the selected module; it stays empty when mod_name is missing or matches
        /// no case.
        /// </summary>
        public string modTitle = "";
        /// <summary>
        /// Checks the session first and returns early with a client-side redirect if it fails. On a
        /// first load it then picks a module by mod_name and fills Literal1 with that module's
        /// search box and grid.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
            // Stays empty unless the session check below succeeds; it is the user key passed to
            // every ShowRightButton call.
            string user_id = "";
            //下面是权限验证脚本，视情况而用
            try {
                // Unboxing a missing Session["login"] (null) to bool throws NullReferenceException
                // and a non-bool value throws InvalidCastException, so both skip this branch and
                // end in the catch below.
                if ((bool)Session["login"] == false) {//未登录
                    // Two separate script blocks are written, the alert first and then the
                    // navigation of the parent window, so the whole enclosing frame set goes to
                    // login.aspx and not just this page; the return stops any grid output from
                    // following the scripts.
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");//重新登陆
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                } else {
                    // Rejects a session whose ue_id is the empty string, with the same alert and
                    // redirect as a logged-out session.
                    if ((string)Session["ue_id"] == "") {
                        Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                        Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                        return;
                    }
                    // This value is what RightManager is asked about for each button below.
                    user_id = (string)Session["ue_id"];//从session中获取用户账号
                }
            } catch {
                // Any exception during the session check lands here; the user is redirected
                // without the alert, and nothing else is written.
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // The list is built only on the initial request; a postback to this page runs the
            // session check but rebuilds nothing.
            if (this.Page.IsPostBack == false) {
                // These start empty and are replaced inside whichever module case matches; an
                // unmatched module leaves sb empty.
                Hashtable myRequest = new Hashtable();
                ArrayList myList = new ArrayList();
                string SQLTxt = "", _mod_name = "", RightButton = "", mod_no = "", search_condition = "";
                StringBuilder sb = new StringBuilder();
                if (Request["mod_no"] != null && !Request["mod_no"].Equals("")) {
                    mod_no = Request["mod_no"].ToString();
                }
                if (Request["search_con"] != null && !Request["search_con"].Equals("")) {
                    search_condition = Request["search_con"].ToString().Replace("'", "]");
                    search_condition = search_condition.Replace("%", "[");
                }
                if (Request["s_field"] != null && !Request["s_field"].Equals("")) {
                    search_condition = Request["s_field"].ToString().Replace("'", "]");
                    search_condition = search_condition.Replace("%", "[");
                }
                // Rows per grid page from appSettings; a missing or non-numeric PageSize setting
                // makes int.Parse throw here, outside any try, so the page request fails. Two
                // modules override it further down.
                int PageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"]);
                string applicationId = "";
                // Current path plus the decoded query string. For example, path
                // /belvaVia/index_role.aspx with query mod_name=area&app_no=3 gives
                // /belvaVia/index_role.aspx?mod_name=area&app_no=3, and a value sent as a%20b
                // appears as a b. It is handed to both the search and grid calls.
                string referenceURL = Request.Path + "?" + System.Web.HttpUtility.UrlDecode(Request.QueryString.ToString());
                // Together with user_id, the module name and an action word, this forms the four
                // arguments of every rights check.
                if (Request["app_no"] != null && !Request["app_no"].Equals("")) {
                    applicationId = Request["app_no"].ToString();
                }
                // Without a mod_name value neither the switch nor the Literal1 assignment runs.
                if (Request["mod_name"] != null && !Request["mod_name"].Equals("")) {
                    // One RightManager instance serves all the rights checks of the chosen module.
                    priroren.RightManager myRight = new priroren.RightManager();
                    _mod_name = Request["mod_name"];
                    // Each case repeats one pattern: build the request snapshot, the column list
                    // and the search list, produce search HTML, build buttons and append the grid.
                    // An unmatched value runs no case, so Literal1.Text becomes the empty string.
                    switch (_mod_name.ToString()) {//系统基础设置模块
                        // Unlike the other modules, this case builds the buttons first and then
                        // lets page_search combine them with the search fields; that combined HTML
                        // is passed to datagrid_show as its button argument, and no separate
                        // search HTML is appended to sb.
                        case "app"://系统基础设置-应用子系统信息
                            // The add check assigns RightButton and the edit and delete checks
                            // append to it, so granted buttons keep the order add, edit, delete
                            // and any of them may be absent. The add link uses a javascript: URL
                            // while edit and delete use vbscript: URLs.
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"app_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "edit")) {
                                RightButton = RightButton + "<a href='vbscript:edit_click(\"app_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "del")) {
                                RightButton = RightButton + "<a href='vbscript:del_click(\"app_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // Every search, sort and paging value from the request is copied into
                            // one Hashtable that both pager calls receive.
                            myRequest = getRequestParameter();
                            // The key column app_no is listed last because getListField turns the
                            // final entry into the checkbox column. With four fields the three
                            // visible columns each get 94 / 3 = 31% and the checkbox gets 6%.
                            myList = getListField("app_name|app_path|app_order|app_no", "名称|路径|排序|编号");
                            // The search list repeats the visible columns but leaves out the key
                            // column; its labels must line up with the field names by position.
                            ArrayList myy = getSearchField("app_name|app_path|app_order", "名称|路径|排序");
                            priroren.DataGridPager_v21 myDG = new priroren.DataGridPager_v21();
                            // The SELECT's column order matches the field order given to
                            // getListField.
                            SQLTxt = "select app_name,app_path,app_order,app_no from eip_united_application ";
                            modTitle = "应用子系统信息";
                            // RightButton is replaced by page_search's result, so from here on it
                            // carries the search HTML as well as the buttons.
                            RightButton = myDG.page_search(referenceURL, myy, myRequest, "100%", RightButton);
                            // This module's grid title is the same text as modTitle, set just
                            // above.
                            sb.Append(myDG.datagrid_show(modTitle, SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            break;
                        // Modules that call getSearchFieldDate with their own name get extra
                        // picker settings on some search fields. Their search HTML is appended to
                        // sb before the grid, so it appears above it.
                        case "appmod"://系统基础设置-应用子系统模块信息
                            myRequest = getRequestParameter();
                            myList = getListField("mod_name|mod_key|mod_order|app_name|mod_no", "模块名称|关键字|排序|系统名称|编号");
                            // Position 2 in this list (app_name) is the one getSearchFieldDate
                            // turns into a select box filled from eip_united_application.
                            // Reordering these names would move the picker to another field.
                            ArrayList myy1 = getSearchFieldDate("mod_name|mod_key|app_name", "模块名称|关键字|系统名称", _mod_name);
                            priroren.DataGridPager_v21 myDG1 = new priroren.DataGridPager_v21();
                            // Appended before the buttons are built, so the search HTML does not
                            // depend on the rights checks.
                            sb.Append(myDG1.page_search_advanced_(referenceURL, myy1, myRequest, "100%"));
                            SQLTxt = "select mod_name,mod_key,mod_order,app_name,mod_no from eip_united_application_model_view  ";
                            // The add and edit buttons both open app_mod_add.aspx; delete goes to
                            // its own page.
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"app_mod_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "edit")) {
                                RightButton = RightButton + "<a href='vbscript:edit_click(\"app_mod_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "del")) {
                                RightButton = RightButton + "<a href='vbscript:del_click(\"app_mod_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // The grid title passed here differs from the modTitle assigned on the
                            // next line.
                            sb.Append(myDG1.datagrid_show("系统模块", SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            modTitle = "系统模块信息";
                            break;
                        // Same pattern as appmod; getSearchFieldDate gives position 2
                        // (parent_area_name) the selectcustomerarea picker type.
                        case "area"://系统基础设置-地区信息
                            myRequest = getRequestParameter();
                            myList = getListField("area_code|area_name|parent_area_name|area_id", "地区编号|地区名称|上级地区名称|编号");
                            // Three search fields, matched by position to the three labels.
                            ArrayList myy2 = getSearchFieldDate("area_code|area_name|parent_area_name", "地区编号|地区名称|上级地区名称", _mod_name);
                            priroren.DataGridPager_v21 myDG2 = new priroren.DataGridPager_v21();
                            sb.Append(myDG2.page_search_advanced_(referenceURL, myy2, myRequest, "100%"));
                            SQLTxt = "select area_code,area_name,parent_area_name,area_id from eip_united_area_view ";
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"area_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "edit")) {
                                RightButton = RightButton + "<a href='vbscript:edit_click(\"area_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "del")) {
                                RightButton = RightButton + "<a href='vbscript:del_click(\"area_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            sb.Append(myDG2.datagrid_show("地区", SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            modTitle = "地区信息";
                            myDG2 = null;
                            break;
                        // Uses plain getSearchField with page_search_advanced (no trailing
                        // underscore), so its search entries carry no linkType or linkUrl keys.
                        case "company"://系统基础设置-分公司信息
                            myRequest = getRequestParameter();
                            
                            myList = getListField("company_name|company_code|company_short_name|company_id", "分公司名称|分公司代号|短名称|编号");
                            // Search is on name, code and short name only; company_id is left out
                            // and appears only as the checkbox column.
                            ArrayList myy3 = getSearchField("company_name|company_code|company_short_name", "分公司名称|分公司代号|短名称");
                            priroren.DataGridPager_v21 myDG3 = new priroren.DataGridPager_v21();
                            sb.Append(myDG3.page_search_advanced(referenceURL, myy3, myRequest, "100%"));
                            SQLTxt = "select company_name,company_code,company_short_name,company_id from eip_united_company_view ";
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"company_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "edit")) {
                                RightButton = RightButton + "<a href='vbscript:edit_click(\"company_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "del")) {
                                RightButton = RightButton + "<a href='vbscript:del_click(\"company_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            sb.Append(myDG3.datagrid_show("分公司", SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            modTitle = "分公司信息";
                            break;
                        // Same plain-search pattern as company, with two search fields.
                        case "dptname"://系统基础设置-部门信息
                            myRequest = getRequestParameter();
                            // department_no comes last, so it becomes the checkbox column; the
                            // other three columns get 31% each.
                            myList = getListField("department_name|parent_department_name|department_order|department_no", "部门名称|上级部门|部门排序|编号");
                            ArrayList myy4 = getSearchField("department_name|parent_department_name", "部门名称|上级部门");
                            priroren.DataGridPager_v21 myDG4 = new priroren.DataGridPager_v21();
                            sb.Append(myDG4.page_search_advanced(referenceURL, myy4, myRequest, "100%"));
                            SQLTxt = "select department_name,parent_department_name,department_order,department_no from eip_united_department_view ";
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"department_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "edit")) {
                                RightButton = RightButton + "<a href='vbscript:edit_click(\"department_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "del")) {
                                RightButton = RightButton + "<a href='vbscript:del_click(\"department_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            sb.Append(myDG4.datagrid_show("部门信息", SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            modTitle = "部门信息";
                            break;
                        // The widest list: eleven fields, so each of the ten visible columns gets
                        // 94 / 10 = 9% (integer division) and the checkbox 6%, 96% in total.
                        case "employee"://系统基础设置-员工信息
                            myRequest = getRequestParameter();
                            myList = getListField("employee_no|login_name|employee_name|department_name|mail|employee_duty|mobile|birthday|employ_date|tel|ue_id", "员工编号|登陆名|姓名|部门|邮件地址|岗位|移动电话|生日|入职日期|电话|编号");
                            // Nine search fields, including employee_level and employee_type_no,
                            // which are not grid columns. getSearchFieldDate assigns pickers to
                            // positions 2 to 8, with positions 7 and 8 (birthday, employ_date) as
                            // datetime fields.
                            ArrayList myy5 = getSearchFieldDate("employee_no|login_name|employee_name|department_name|employee_duty|employee_level|employee_type_no|birthday|employ_date", "员工编号|登陆名|姓名|部门|岗位|级别|员工类型|生日|入职日期", _mod_name);
                            priroren.DataGridPager_v21 myDG5 = new priroren.DataGridPager_v21();
                            sb.Append(myDG5.page_search_advanced_(referenceURL, myy5, myRequest, "100%"));
                            SQLTxt = "select employee_no,login_name,employee_name,department_name,mail,employee_duty,mobile,birthday,employ_date,tel,ue_id from eip_united_employee_view ";
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"employee_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "edit")) {
                                RightButton = RightButton + "<a href='vbscript:edit_click(\"employee_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "del")) {
                                RightButton = RightButton + "<a href='vbscript:del_click(\"employee_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // This module replaces the configured page size with 13 rows before
                            // the grid call.
                            PageSize = 13;
                            sb.Append(myDG5.datagrid_show("员工信息", SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            modTitle = "员工信息";
                            break;
                        // Only add and edit rights are checked here, so this grid never shows a
                        // delete button.
                        case "folder_role"://系统基础设置-文件夹权限
                            myRequest = getRequestParameter();
                            myList = getListField("role_name|kmtype_right|role_no", "角色名称|文档类型权限|编号");
                            // Position 1 (kmtype_right) gets the selectproducttype picker type in
                            // getSearchFieldDate.
                            ArrayList myy6 = getSearchFieldDate("role_name|kmtype_right", "角色名称|文档类型名称", _mod_name);
                            priroren.DataGridPager_v21 myDG6 = new priroren.DataGridPager_v21();
                            sb.Append(myDG6.page_search_advanced_(referenceURL, myy6, myRequest, "100%"));
                            SQLTxt = "select role_name,kmtype_right,role_no from eip_doc_kmtype_role_reader_right_view order by rrrid ";
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"folder_role_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "edit")) {
                                RightButton = RightButton + "<a href='vbscript:edit_click(\"folder_role_add.aspx\")' ><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            // Like employee, this module fixes the page size at 13 rows.
                            PageSize = 13;
                            sb.Append(myDG6.datagrid_show("文件夹权限", SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            modTitle = "文件夹权限";
                            break;
                        // Plain search on two fields, with role_no as the checkbox column.
                        case "rightname"://系统基础设置-角色名称
                            myRequest = getRequestParameter();
                            myList = getListField("role_name|remark|role_no", "角色名称|备注|编号");
                            ArrayList myy7 = getSearchField("role_name|remark", "角色名称|备注");
                            priroren.DataGridPager_v21 myDG7 = new priroren.DataGridPager_v21();
                            sb.Append(myDG7.page_search_advanced(referenceURL, myy7, myRequest, "100%"));
                            SQLTxt = "select role_name,remark,role_no from eip_united_role ";
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"role_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "edit")) {
                                RightButton = RightButton + "<a href='vbscript:edit_click(\"role_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "del")) {
                                RightButton = RightButton + "<a href='vbscript:del_click(\"role_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            sb.Append(myDG7.datagrid_show("角色名称", SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            modTitle = "角色名称信息";
                            break;
                        // Only add and delete rights are checked, so no edit button is ever
                        // offered for this module.
                        case "employeeright"://系统基础设置-权限信息
                            myRequest = getRequestParameter();
                            myList = getListField("employee_name|login_name|role_name|employee_type_no|employee_duty|employee_level|department_name|role_rel_no", "姓名|登陆名|角色|人员类型|岗位|级别|部门|编号");
                            ArrayList myy8 = getSearchFieldDate("employee_name|login_name|role_name|employee_type_no|employee_duty|employee_level|department_name", "姓名|登陆名|角色|人员类型|岗位|级别|部门", _mod_name);
                            priroren.DataGridPager_v21 myDG8 = new priroren.DataGridPager_v21();
                            sb.Append(myDG8.page_search_advanced_(referenceURL, myy8, myRequest, "100%"));
                            SQLTxt = "select employee_name,login_name,role_name,employee_type_no,department_name,employee_duty,employee_level,role_rel_no from eip_united_employee_right_view ";
                            // The add button opens employee_right_add.aspx and the delete button
                            // employee_right_delete.aspx.
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"employee_right_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "del")) {
                                RightButton = RightButton + "<a href='vbscript:del_click(\"employee_right_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            sb.Append(myDG8.datagrid_show("权限名称", SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            modTitle = "人员权限信息";
                            break;
                        // Five search fields with pickers at positions 0 to 4 (department, two
                        // person pickers and two duty lists), set up in getSearchFieldDate.
                        case "manager_employee"://查看主管下属
                            myRequest = getRequestParameter();
                            myList = getListField("department_name|employee_name|employee_duty|child_employee|child_employee_duty|meid", "部门名称|主管|主管职务|下级|下级职务|编号");
                            ArrayList myy9 = getSearchFieldDate("department_name|employee_name|employee_duty|child_employee|child_employee_duty", "部门名称|主管|主管职务|下级|下级职务", _mod_name);
                            // This module and log use priroren.DataGridPager, not
                            // DataGridPager_v21 as the other modules do.
                            priroren.DataGridPager myDG9 = new priroren.DataGridPager();
                            sb.Append(myDG9.page_search_advanced_(referenceURL, myy9, myRequest, "100%"));
                            SQLTxt = "select department_name,employee_name,employee_duty,child_employee,child_employee_duty,meid from eip_united_manager_employees_view ";
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "add")) {
                                RightButton = "<a href='javascript:add_click(\"manager_employee_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "edit")) {
                                RightButton = RightButton + "<a href='vbscript:edit_click(\"manager_employee_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            if (myRight.ShowRightButton(user_id, applicationId, _mod_name, "del")) {
                                RightButton = RightButton + "<a href='vbscript:del_click(\"manager_employee_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                            }
                            sb.Append(myDG9.datagrid_show("主管下属", SQLTxt, PageSize, referenceURL, RightButton, myList, "100%", myRequest));
                            modTitle = "主管下属";
                            break;
                        // No rights check runs for the log module; a fixed button string is passed
                        // to the grid for every logged-in user.
                        case "log"://查看日志
                            myRequest = getRequestParameter();
                            myList = getListField("source|remark|createtime|log_no", "来源|错误描述|错误日期|编号");
                            ArrayList myy10 = getSearchField("source|remark|createtime", "来源|错误描述|错误日期");
                            priroren.DataGridPager myDG10 = new priroren.DataGridPager();
                            sb.Append(myDG10.page_search_advanced(referenceURL, myy10, myRequest, "100%"));
                            SQLTxt = "select source,remark,createtime,log_no from eip_operate_log_view ";
                            // The add and delete links here point to # and open in a new window.
                            sb.Append(myDG10.datagrid_show("日志", SQLTxt, PageSize, referenceURL, "<a href=# target=_blank>添加</a>&nbsp;<a href=# target=_blank>删除</a>&nbsp;", myList, "100%", myRequest));
                            modTitle = "日志信息";
                            break;
                    }
                    myRight = null;
                    // The HTML is assigned only after the switch, so search and grid text keep the
                    // order they were appended in.
                    Literal1.Text = sb.ToString();
                 }
             }
        }
        /// <summary>
        /// 输出从客户端接收的数据
        /// </summary>
        private Hashtable getRequestParameter() {
            // Always holds exactly these seven keys, each set to the request value or "" when the
            // value is absent or empty. The Request indexer looks the name up across the query
            // string, form, cookies and server variables.
            Hashtable myRequest = new Hashtable();
            // Every key is added once, so Hashtable.Add never meets a duplicate key here.
            if (Request["search_con"] != null && !Request["search_con"].Equals("")) {
                myRequest.Add("search_con", Request["search_con"].ToString());
            } else {
                myRequest.Add("search_con", "");
            }
            if (Request["search"] != null && !Request["search"].Equals("")) {
                myRequest.Add("search", Request["search"].ToString());
            } else {
                myRequest.Add("search", "");
            }
            if (Request["s_condition"] != null && !Request["s_condition"].Equals("")) {
                myRequest.Add("s_condition", Request["s_condition"].ToString());
            } else {
                myRequest.Add("s_condition", "");
            }
            if (Request["orders"] != null && !Request["orders"].Equals("")) {
                myRequest.Add("orders", Request["orders"].ToString());
            } else {
                myRequest.Add("orders", "");
            }
            if (Request["curpage"] != null && !Request["curpage"].Equals("")) {
                myRequest.Add("curpage", Request["curpage"].ToString());
            } else {
                myRequest.Add("curpage", "");
            }
            if (Request["s_field"] != null && !Request["s_field"].Equals("")) {
                myRequest.Add("s_field", Request["s_field"].ToString());
            } else {
                myRequest.Add("s_field", "");
            }
            if (Request["issubmit"] != null && !Request["issubmit"].Equals("")) {
                myRequest.Add("issubmit", Request["issubmit"].ToString());
            } else {
                myRequest.Add("issubmit", "");
            }
            // Every call builds a new Hashtable, so the caller owns the snapshot.
            return myRequest;
        }
        /// <summary>
        /// 输入日期检索使用的检索框和检索字段
        /// </summary>
        private ArrayList getSearchFieldDate(string searchFieldName, string searchShowField, string modName) {
            // Builds one Hashtable per search field. showFieldName is the label, showFieldValue is
            // the column name and DateTime is "". linkType and linkUrl are added only for the
            // modules named in the switch, chosen by the field's position in the list.
            string[] ShowFieldArray = searchShowField.Split('|');
            string[] FieldArray = searchFieldName.Split('|');
            ArrayList myList = new ArrayList();
            // The loop runs over the labels, so the name list must have at least as many entries;
            // a shorter name list throws IndexOutOfRangeException, which nothing here catches.
            for (int i = 0; i < ShowFieldArray.Length; i++) {
                Hashtable sf = new Hashtable();
                sf.Add("showFieldName", ShowFieldArray[i].ToString());
                sf.Add("showFieldValue", FieldArray[i].ToString());
                // DateTime is always added as an empty string; date handling is signalled through
                // linkType "datetime" instead.
                sf.Add("DateTime", "");
                string _mod_name = modName;
                // With a null modName, and for any module the switch does not name, the entries
                // get no linkType or linkUrl keys at all.
                if (_mod_name != null) {
                    switch (_mod_name) {
                        // For a select picker, linkUrl holds the SQL for its options, and each
                        // query exposes a single column called name, aliased where the source
                        // column differs.
                        case "appmod"://系统基础设置-应用子系统模块信息
                            if (i == 2) {
                                sf.Add("linkType", "select");
                                // Position 2 here is app_name in the appmod search list.
                                sf.Add("linkUrl", "SELECT app_name as name FROM eip_united_application");
                            } else {
                                sf.Add("linkType", "");
                                sf.Add("linkUrl", "");
                            }
                            break;
                        case "area"://系统基础设置-地区信息
                            if (i == 2) {
                                sf.Add("linkType", "selectcustomerarea");
                                sf.Add("linkUrl", "");
                            } else {
                                sf.Add("linkType", "");
                                sf.Add("linkUrl", "");
                            }
                            break;
                        // Positions follow the employee search list: 2 name, 3 department, 4 duty,
                        // 5 level, 6 type, 7 birthday, 8 hire date. Positions 0 and 1 fall to
                        // default and get empty picker settings.
                        case "employee"://系统基础设置-员工信息
                            switch (i) {
                                case 2:
                                    sf.Add("linkType", "selectperson");
                                    sf.Add("linkUrl", "");
                                    break;
                                case 3:
                                    sf.Add("linkType", "selectdepartment");
                                    sf.Add("linkUrl", "");
                                    break;
                                case 4:
                                    sf.Add("linkType", "select");
                                    sf.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='岗位'");
                                    break;
                                case 5:
                                    sf.Add("linkType", "select");
                                    sf.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='级别'");
                                    break;
                                case 6:
                                    sf.Add("linkType", "select");
                                    sf.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='员工类型'");
                                    break;
                                // Both date fields in the employee list use the datetime type with
                                // no linkUrl.
                                case 7:
                                    sf.Add("linkType", "datetime");
                                    sf.Add("linkUrl", "");
                                    break;
                                case 8:
                                    sf.Add("linkType", "datetime");
                                    sf.Add("linkUrl", "");
                                    break;
                                default:
                                    sf.Add("linkType", "");
                                    sf.Add("linkUrl", "");
                                    break;
                            }
                            break;
                        // Positions follow the employeeright list: 0 name, 2 role, 3 type, 4 duty,
                        // 5 level, 6 department. Login name at position 1 falls to default.
                        case "employeeright"://系统基础设置-权限信息
                            switch (i) {
                                case 0:
                                    sf.Add("linkType", "selectperson");
                                    sf.Add("linkUrl", "");
                                    break;
                                case 2:
                                    sf.Add("linkType", "select");
                                    sf.Add("linkUrl", "SELECT role_name as name FROM eip_united_role");
                                    break;
                                case 3:
                                    sf.Add("linkType", "select");
                                    sf.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='员工类型'");
                                    break;
                                case 4:
                                    sf.Add("linkType", "select");
                                    sf.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='岗位'");
                                    break;
                                case 5:
                                    sf.Add("linkType", "select");
                                    sf.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='级别'");
                                    break;
                                case 6:
                                    sf.Add("linkType", "selectdepartment");
                                    sf.Add("linkUrl", "");
                                    break;
                                default:
                                    sf.Add("linkType", "");
                                    sf.Add("linkUrl", "");
                                    break;
                            }
                            break;
                        // Positions 1 and 3 (supervisor and subordinate) both use the person
                        // picker, and positions 2 and 4 share the same duty query.
                        case "manager_employee"://主管下属
                            switch (i) {
                                case 0:
                                    sf.Add("linkType", "selectdepartment");
                                    sf.Add("linkUrl", "");
                                    break;
                                case 1:
                                    sf.Add("linkType", "selectperson");
                                    sf.Add("linkUrl", "");
                                    break;
                                case 2:
                                    sf.Add("linkType", "select");
                                    sf.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='岗位'");
                                    break;
                                case 3:
                                    sf.Add("linkType", "selectperson");
                                    sf.Add("linkUrl", "");
                                    break;
                                case 4:
                                    sf.Add("linkType", "select");
                                    sf.Add("linkUrl", "SELECT name FROM eip_info_parameter_view where parent_name='岗位'");
                                    break;
                                default:
                                    sf.Add("linkType", "");
                                    sf.Add("linkUrl", "");
                                    break;
                            }
                            break;
                        // Only position 1 (kmtype_right) gets a picker; role_name at position 0
                        // stays plain.
                        case "folder_role":
                            if (i == 1) {
                                sf.Add("linkType", "selectproducttype");
                                sf.Add("linkUrl", "");
                            } else {
                                sf.Add("linkType", "");
                                sf.Add("linkUrl", "");
                            }
                            break;
                        // Modules not named above (app, company, dptname, rightname, log) get no
                        // picker keys, though those callers use getSearchField anyway.
                        default:
                            break;
                    }
                }
                // The entry is added whether or not picker keys were set, so the list length
                // always equals the number of labels.
                myList.Add(sf);
            }
            return myList;
        }

        /// <summary>
        /// 输入非日期检索使用的检索框和检索字段
        /// </summary>
        private ArrayList getSearchField(string searchFieldName, string searchShowField) {
            // Produces entries with the same three keys as getSearchFieldDate but never adds
            // linkType or linkUrl.
            string[] ShowFieldArray = searchShowField.Split('|');
            string[] FieldArray = searchFieldName.Split('|');
            ArrayList myList = new ArrayList();
            // As in getSearchFieldDate, the label count drives the loop, and a shorter name list
            // throws IndexOutOfRangeException.
            for (int i = 0; i < ShowFieldArray.Length; i++) {
                Hashtable sf = new Hashtable();
                sf.Add("showFieldName", ShowFieldArray[i].ToString());
                sf.Add("showFieldValue", FieldArray[i].ToString());
                // Kept as "" so the entries have the same base keys as those from
                // getSearchFieldDate.
                sf.Add("DateTime", "");
                myList.Add(sf);
            }
            return myList;
        }

        /// <summary>
        /// 生成datalist文件头
        /// </summary>
        private ArrayList getListField(string FieldName, string showField) {
            // Turns pipe-separated field names and labels into grid column descriptors. Every
            // entry but the last becomes a sortable text column, and the last becomes a 6%
            // checkbox column bound to the final field name.
            string[] ShowFieldArray = showField.Split('|');
            string[] FileArray = FieldName.Split('|');
            ArrayList myList = new ArrayList();
            try {
                // For example, labels "a|b|c|d" give three columns of 31% marked order "t", then
                // one checkbox column marked order "f".
                for (int i = 0; i < ShowFieldArray.Length; i++) {
                    Hashtable sf = new Hashtable();
                    // A single-field list skips this branch, so the division below is never
                    // reached with a zero divisor; the result is only the checkbox column.
                    if (i != (ShowFieldArray.Length - 1)) {
                        // Integer division shares 94% among the visible columns and drops the
                        // remainder. For 5 fields, 94 / 4 = 23, so the row totals 23 × 4 + 6 =
                        // 98%.
                        int iCount = 94 / (ShowFieldArray.Length - 1);
                        sf.Add("tableWidth", iCount + "%");
                        sf.Add("showFieldName", ShowFieldArray[i].ToString());
                        sf.Add("showFieldValue", FileArray[i].ToString());
                        sf.Add("linkType", "");
                        sf.Add("linkUrl", "");
                        sf.Add("order", "t");
                        myList.Add(sf);
                    } else {
                        // The checkbox column's width is fixed, matching the 94% left to the other
                        // columns.
                        sf.Add("tableWidth", "6%");
                        // The label for the last field is ignored and replaced with this fixed
                        // header.
                        sf.Add("showFieldName", "选择");
                        sf.Add("showFieldValue", FileArray[i].ToString());
                        sf.Add("linkType", "checkbox");
                        sf.Add("linkUrl", "");
                        sf.Add("order", "f");
                        myList.Add(sf);
                    }
                }
            } catch (Exception err) {
                // A name list shorter than the label list throws inside the loop. The message is
                // written into the response and the entries built so far are still returned, so
                // the grid gets fewer columns.
                Response.Write(err.Message);
            }
            return myList;
        }
        /// <summary>
        /// Attaches Page_Load to the Load event during initialization, before Load is raised;
        /// Page_Load runs only because of this subscription.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// Its one job is the Load subscription; calling it a second time would attach Page_Load
        /// twice and run it twice per request.
        /// </summary>
        private void InitializeComponent() {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
