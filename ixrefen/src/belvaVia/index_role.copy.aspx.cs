/*
 * Builds an administration list screen for one of several record types, chosen by the mod_name
 * query value. Page_Load first checks the session for a login flag and a user id, and otherwise
 * sends the parent frame to login.aspx. On a first load it picks a branch by mod_name and asks
 * RightManager which add, edit and delete buttons the user may see. It builds column and
 * search-field descriptors with getListField and getSearchField or getSearchFieldDate, and packs
 * the paging and search query values with getRequestParameter. These and a fixed SELECT go to a
 * grid pager object, whose returned HTML is written into Literal1.
 */
namespace belvaVia
{
	/// <summary>
	/// index_role 的摘要说明。
	/// </summary>
	using System;
	using System.Collections;
	using System.Configuration;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
using priroren;
	
	/// <summary>
	/// Code-behind page class. All output is HTML text assembled in Page_Load and pushed into
	/// Literal1, not built from server controls.
	/// </summary>
	public class index_role : System.Web.UI.Page
	{
		/// <summary>
		/// Receives the whole generated search and grid HTML. It is left untouched when mod_name is
		/// missing, on postback, or when the login check redirects.
		/// </summary>
		protected System.Web.UI.WebControls.Literal Literal1;
		/// <summary>
		/// Heading text set by the chosen branch. It stays empty when mod_name is absent or matches
		/// no case.
		/// </summary>
		public string modTitle = "";

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Runs InitializeComponent before base.OnInit, so Page_Load is attached to the Load event
		/// before the page lifecycle reaches Load.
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
		/// Order matters: the session check must pass before any grid is built, because ueid from
		/// the session is what RightManager uses to decide the buttons.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			string ueid="";
			// Unboxing a missing Session["login"] (null) to bool throws. That exception is what
			// the catch below turns into a silent redirect.
			try
			{
				// A present but false login flag shows an alert and then redirects the parent
				// frame. Return stops the page from building anything.
				if (! (bool) Session["login"])
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				// Only an exactly empty id triggers this branch. A value that is not a string
				// makes the cast throw and ends in the catch instead.
				if((string)Session["ue_id"]=="")
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				ueid=(string)Session["ue_id"];
			}
			catch
			{
				// Any failure in the checks above lands here, for example an expired session with
				// no login entry. It redirects without the alert.
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}

			// The list is built only on the first request. On postback the session check still
			// runs, but Literal1 gets no new content here.
			if(!this.Page.IsPostBack)
			{
				Hashtable requestParameter;
				ArrayList listField;
				ArrayList searchField;
				string sqlStr="";
				string modName="";
				string str="";
				string buttonStr="";
				string searchCon="";
				string selfPage="";
				if(Request["mod_no"]!=null && !Request["mod_no"].Equals(""))
				{
					selfPage=Request["mod_no"].ToString();
				}
				// Quote characters become ']' and percent signs become '[', so "a'b%" becomes
				// "a]b[".
				if(Request["search_con"]!=null && !Request["search_con"].Equals(""))
				{
					searchCon=Request["search_con"].ToString().Replace("'","]");
					searchCon=searchCon.Replace("%","[");
				}
				// Because this runs after the search_con block, a non-empty s_field replaces
				// whatever search_con produced.
				if(Request["s_field"]!=null && !Request["s_field"].Equals(""))
				{
					searchCon=Request["s_field"].ToString().Replace("'","]");
					searchCon=searchCon.Replace("%","[");
				}
				// int.Parse throws if the PageSize app setting is missing or not a number. This
				// line is outside the try, so that error is not caught by this method.
				int gridPageSize=int.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]);
				string appNo="";
				// Current path plus the URL-decoded query string, for example
				// "/index_role.aspx?mod_name=app&app_no=1". It is passed to the grid helpers as
				// the page address for their links.
				string realPath=Request.Path+"?"+System.Web.HttpUtility.UrlDecode(Request.QueryString.ToString());
				if(Request["app_no"]!=null && !Request["app_no"].Equals(""))
				{
					appNo=Request["app_no"].ToString();
				}
				// Without mod_name nothing is rendered. With an unknown mod_name, str stays empty
				// and Literal1 is set to "".
				if(Request["mod_name"]!=null && !Request["mod_name"].Equals(""))
				{
					//权限管理
					priroren.RightManager myRightManager=new RightManager();

					modName=Request["mod_name"];
					// In each branch the add check uses '=' and the later checks use '+='. Any
					// subset of granted rights therefore yields only those buttons, in the order
					// add, edit, delete. If none are granted, buttonStr stays "".
					switch(modName.ToString())
					{
						// The "app" branch differs from the others. It uses page_search, and the
						// search HTML replaces buttonStr instead of being added to str.
						case "app":

							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"app_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"edit"))
							{
								buttonStr+="<a href='vbscript:edit_click(\"app_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"del"))
							{
								buttonStr+="<a href='vbscript:del_click(\"app_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}

requestParameter=getRequestParameter();
							// The last field, app_no, becomes the checkbox selection column,
							// because getListField treats the final entry that way.
							listField=getListField("app_name|app_path|app_order|app_no","名称|路径|排序|编号");
							searchField=getSearchField("app_name|app_path|app_order","名称|路径|排序");
							priroren.DataGridPager_v21 dg=new priroren.DataGridPager_v21();
							sqlStr="select app_name,app_path,app_order,app_no from eip_united_application ";
							this.modTitle="应用子系统信息";
							
							// The returned search markup replaces buttonStr, so search and buttons
							// reach the grid together as its toolbar argument, and str receives
							// only the grid.
							buttonStr=dg.page_search(realPath,searchField,requestParameter,"100%",buttonStr);

							str+=dg.datagrid_show(this.modTitle,sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							break;
						// Uses getSearchFieldDate with modName, so the app_name search field at
						// index 2 gets a select list fed by the SQL set there.
						case "appmod":
							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"app_mod_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"edit"))
							{
								buttonStr+="<a href='vbscript:edit_click(\"app_mod_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"del"))
							{
								buttonStr+="<a href='vbscript:del_click(\"app_mod_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}

							requestParameter=getRequestParameter();
							listField=getListField("mod_name|mod_key|mod_order|app_name|mod_no","模块名称|关键字|排序|系统名称|编号");
							searchField=getSearchFieldDate("mod_name|mod_key|app_name","模块名称|关键字|系统名称",modName);
							
							priroren.DataGridPager_v21 dg1=new priroren.DataGridPager_v21();
							// Plain assignment: the search HTML starts str, and the grid HTML is
							// added after it.
							str=dg1.page_search_advanced_(realPath,searchField,requestParameter,"100%");
							sqlStr="select mod_name,mod_key,mod_order,app_name,mod_no from eip_united_application_model_view  ";

							str+=dg1.datagrid_show("系统模块",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							// The grid received its own literal title above; modTitle is only the
							// page heading.
							this.modTitle="系统模块信息";
							break;
						case "area":
							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"area_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"edit"))
							{
								buttonStr+="<a href='vbscript:edit_click(\"area_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"del"))
							{
								buttonStr+="<a href='vbscript:del_click(\"area_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}

							requestParameter=getRequestParameter();
							// Search index 2 (parent_area_name) gets the "selectcustomerarea" link
							// type in getSearchFieldDate.
							listField=getListField("area_code|area_name|parent_area_name|area_id","地区编号|地区名称|上级地区名称|编号");
							searchField=getSearchFieldDate("area_code|area_name|parent_area_name","地区编号|地区名称|上级地区名称",modName);
						
							priroren.DataGridPager_v21 dg2=new priroren.DataGridPager_v21();
							str=dg2.page_search_advanced_(realPath,searchField,requestParameter,"100%");
							sqlStr="select area_code,area_name,parent_area_name,area_id from eip_united_area_view ";

							str+=dg2.datagrid_show("地区",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							this.modTitle="地区信息";
							dg2=null;
							break;
						case "company":
							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"company_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"edit"))
							{
								buttonStr+="<a href='vbscript:edit_click(\"company_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"del"))
							{
								buttonStr+="<a href='vbscript:del_click(\"company_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}

							requestParameter=getRequestParameter();
							listField=getListField("company_name|company_code|company_short_name|company_id","分公司名称|分公司代号|短名称|编号");
							searchField=getSearchField("company_name|company_code|company_short_name","分公司名称|分公司代号|短名称");
							priroren.DataGridPager_v21 dg3=new priroren.DataGridPager_v21();
							// Uses page_search_advanced (without the trailing underscore) with
							// getSearchField, so these search entries carry no linkType or linkUrl
							// keys.
							str=dg3.page_search_advanced(realPath,searchField,requestParameter,"100%");
							sqlStr="select company_name,company_code,company_short_name,company_id from eip_united_company_view ";

							str+=dg3.datagrid_show("分公司",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							this.modTitle="分公司信息";
							break;
						case "dptname":
							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"department_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"edit"))
							{
								buttonStr+="<a href='vbscript:edit_click(\"department_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"del"))
							{
								buttonStr+="<a href='vbscript:del_click(\"department_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}

							requestParameter=getRequestParameter();
							listField=getListField("department_name|parent_department_name|department_order|department_no","部门名称|上级部门|部门排序|编号");
							searchField=getSearchField("department_name|parent_department_name","部门名称|上级部门");
							priroren.DataGridPager_v21 dg4=new priroren.DataGridPager_v21();
							str=dg4.page_search_advanced(realPath,searchField,requestParameter,"100%");
							sqlStr="select department_name,parent_department_name,department_order,department_no from eip_united_department_view ";

							str+=dg4.datagrid_show("部门信息",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							this.modTitle="部门信息";
							break;
						// The employee search lists nine fields and the grid eleven. The last grid
						// field, ue_id, is the checkbox column.
						case "employee":
							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"employee_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"edit"))
							{
								buttonStr+="<a href='vbscript:edit_click(\"employee_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"del"))
							{
								buttonStr+="<a href='vbscript:del_click(\"employee_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							requestParameter=getRequestParameter();
							listField=getListField("employee_no|login_name|employee_name|department_name|mail|employee_duty|mobile|birthday|employ_date|tel|ue_id","员工编号|登陆名|姓名|部门|邮件地址|岗位|移动电话|生日|入职日期|电话|编号");
							// Positions matter: index 2 is the name picker, 3 the department
							// picker, 4 to 6 parameter select lists, and 7 and 8 (birthday,
							// employ_date) date pickers, as set by the "employee" case of
							// getSearchFieldDate.
							searchField=getSearchFieldDate("employee_no|login_name|employee_name|department_name|employee_duty|employee_level|employee_type_no|birthday|employ_date","员工编号|登陆名|姓名|部门|岗位|级别|员工类型|生日|入职日期",modName);
							priroren.DataGridPager_v21 dg5=new priroren.DataGridPager_v21();
							str+=dg5.page_search_advanced_(realPath,searchField,requestParameter,"100%");
							sqlStr="select employee_no,login_name,employee_name,department_name,mail,employee_duty,mobile,birthday,employ_date,tel,ue_id from eip_united_employee_view ";

							// Overrides the configured page size for this grid only; gridPageSize
							// is a local and affects nothing else.
							gridPageSize=13;
							str+=dg5.datagrid_show("员工信息",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							this.modTitle="员工信息";
							break;

						// Only add and edit rights are checked here; no delete button is built for
						// folder rights.
						case "folder_role":	//文件夹权限
							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"folder_role_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"edit"))
							{
								buttonStr+="<a href='vbscript:edit_click(\"folder_role_add.aspx\")' ><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}

							requestParameter=getRequestParameter();
							listField=getListField("role_name|kmtype_right|role_no","角色名称|文档类型权限|编号");
							searchField=getSearchFieldDate("role_name|kmtype_right","角色名称|文档类型名称",modName);
							priroren.DataGridPager_v21 dg9=new priroren.DataGridPager_v21();
							str+=dg9.page_search_advanced_(realPath,searchField,requestParameter,"100%");

							// The query already ends with its own ORDER BY. It is passed as is,
							// along with the orders value from requestParameter.
							sqlStr="select role_name,kmtype_right,role_no from eip_doc_kmtype_role_reader_right_view order by rrrid ";

							gridPageSize=13;
							str+=dg9.datagrid_show("文件夹权限",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							this.modTitle="文件夹权限";
							break;
						// Role list with plain search fields; role_no is the checkbox column.
						case "rightname":
							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"role_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"edit"))
							{
								buttonStr+="<a href='vbscript:edit_click(\"role_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"del"))
							{
								buttonStr+="<a href='vbscript:del_click(\"role_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}

							requestParameter=getRequestParameter();
							listField=getListField("role_name|remark|role_no","角色名称|备注|编号");
							searchField=getSearchField("role_name|remark","角色名称|备注");
							priroren.DataGridPager_v21 dg6=new priroren.DataGridPager_v21();
							str+=dg6.page_search_advanced(realPath,searchField,requestParameter,"100%");
							sqlStr="select role_name,remark,role_no from eip_united_role ";

							str+=dg6.datagrid_show("角色名称",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							this.modTitle="角色名称信息";
							break;
						// Only add and delete rights are checked; no edit button is built for this
						// list.
						case "employeeright":
							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"employee_right_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"del"))
							{
								buttonStr+="<a href='vbscript:del_click(\"employee_right_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							requestParameter=getRequestParameter();
							listField=getListField("employee_name|login_name|role_name|employee_type_no|employee_duty|employee_level|department_name|role_rel_no","姓名|登陆名|角色|人员类型|岗位|级别|部门|编号");
							// Seven search fields, mapped by position in the "employeeright" case
							// of getSearchFieldDate: 0 person picker, 2 role select, 3 to 5
							// parameter selects, 6 department picker.
							searchField=getSearchFieldDate("employee_name|login_name|role_name|employee_type_no|employee_duty|employee_level|department_name","姓名|登陆名|角色|人员类型|岗位|级别|部门",modName);
							priroren.DataGridPager_v21 dg7=new priroren.DataGridPager_v21();
							str+=dg7.page_search_advanced_(realPath,searchField,requestParameter,"100%");
							sqlStr="select employee_name,login_name,role_name,employee_type_no,department_name,employee_duty,employee_level,role_rel_no from eip_united_employee_right_view ";

							str+=dg7.datagrid_show("权限名称",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							this.modTitle="人员权限信息";
							break;
						// No RightManager checks here. The button bar is the fixed string below,
						// and the grid uses DataGridPager rather than DataGridPager_v21.
						case "log":
							requestParameter=getRequestParameter();
							listField=getListField("source|remark|createtime|log_no","来源|错误描述|错误日期|编号");
							searchField=getSearchField("source|remark|createtime","来源|错误描述|错误日期");
							priroren.DataGridPager dg8=new priroren.DataGridPager();
							str+=dg8.page_search_advanced(realPath,searchField,requestParameter,"100%");
							sqlStr="select source,remark,createtime,log_no from eip_operate_log_view ";
							
							buttonStr="<a href=# target=_blank>添加</a>&nbsp;<a href=# target=_blank>删除</a>&nbsp;";

							str+=dg8.datagrid_show("日志",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							this.modTitle="日志信息";
							break;
						// Uses DataGridPager with page_search_advanced_, combined with the typed
						// search descriptors from getSearchFieldDate.
						case "manager_employee":
							//权限管理
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"add"))
							{
								buttonStr="<a href='javascript:add_click(\"manager_employee_add.aspx\")'><img src=\"images/btn_add.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"edit"))
							{
								buttonStr+="<a href='vbscript:edit_click(\"manager_employee_add.aspx\")'><img src=\"images/btn_edit.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							if(myRightManager.ShowRightButton(ueid,appNo,modName,"del"))
							{
								buttonStr+="<a href='vbscript:del_click(\"manager_employee_delete.aspx\")' ><img src=\"images/btn_del.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
							}
							requestParameter=getRequestParameter();
							listField=getListField("department_name|employee_name|employee_duty|child_employee|child_employee_duty|meid","部门名称|主管|主管职务|下级|下级职务|编号");
							searchField=getSearchFieldDate("department_name|employee_name|employee_duty|child_employee|child_employee_duty","部门名称|主管|主管职务|下级|下级职务",modName);
							priroren.DataGridPager dg10=new priroren.DataGridPager();
							str+=dg10.page_search_advanced_(realPath,searchField,requestParameter,"100%");
							sqlStr="select department_name,employee_name,employee_duty,child_employee,child_employee_duty,meid from eip_united_manager_employees_view ";

							str+=dg10.datagrid_show("主管下属",sqlStr,gridPageSize,realPath,buttonStr,listField,"100%",requestParameter);
							this.modTitle="主管下属";
							break;
					}

					myRightManager=null;
					// Only the chosen branch's accumulated HTML reaches the page.
					this.Literal1.Text=str.ToString();
				}
			}
		}
		/// <summary>
		/// Always returns the same seven keys. A missing or empty query value is stored as "", so
		/// every key is present, for example curpage="" on a first visit without paging.
		/// </summary>
		private Hashtable getRequestParameter()
		{
			System.Collections.Hashtable htP=new System.Collections.Hashtable();
			if(Request["search_con"]!=null && !Request["search_con"].Equals(""))
			{htP.Add("search_con",Request["search_con"].ToString());}else{htP.Add("search_con","");}
			if(Request["search"]!=null && !Request["search"].Equals(""))
			{htP.Add("search",Request["search"].ToString());}else{htP.Add("search","");}
			if(Request["s_condition"]!=null && !Request["s_condition"].Equals(""))
			{htP.Add("s_condition",Request["s_condition"].ToString());}else{htP.Add("s_condition","");}
			if(Request["orders"]!=null && !Request["orders"].Equals(""))
			{htP.Add("orders",Request["orders"].ToString());}else{htP.Add("orders","");}
			if(Request["curpage"]!=null && !Request["curpage"].Equals(""))
			{htP.Add("curpage",Request["curpage"].ToString());}else{htP.Add("curpage","");}
			if(Request["s_field"]!=null && !Request["s_field"].Equals(""))
			{htP.Add("s_field",Request["s_field"].ToString());}else{htP.Add("s_field","");}
			if(Request["issubmit"]!=null && !Request["issubmit"].Equals(""))
			{htP.Add("issubmit",Request["issubmit"].ToString());}else{htP.Add("issubmit","");}
			return htP;
		}
		/// <summary>
		/// Pairs labels and field names by position into hashtables with showFieldName,
		/// showFieldValue and DateTime "". For known modules it also adds linkType and linkUrl,
		/// chosen by index. Both strings must have the same number of '|' segments. Extra labels
		/// make realFields[i] throw IndexOutOfRangeException, which is not caught here.
		/// </summary>
		private ArrayList getSearchFieldDate(string searchFieldName,string searchShowField,string modName)
		{
			string[] showFields = (searchShowField).Split('|');
			string[] realFields = (searchFieldName).Split('|');
			ArrayList arr = new ArrayList();

			
			// The loop length comes from the label list, so the labels decide how many search
			// fields are produced.
			for (int i = 0; i < showFields.Length; i++)
			{
				System.Collections.Hashtable ht = 
					new System.Collections.Hashtable();
				ht.Add("showFieldName",showFields[i].ToString());
				ht.Add("showFieldValue",realFields[i].ToString());
				ht.Add("DateTime","");
				//判断模块名称，根据不同模块增加查询功能
				switch(modName)
				{
					// Index 2 is app_name in the appmod search list. "select" pairs with a SQL
					// text in linkUrl whose column is named "name".
					case "appmod":
						switch(i)
						{
							case 2:
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT app_name as name FROM eip_united_application");
								break;
							default:
								ht.Add("linkType","");
								ht.Add("linkUrl","");
								break;
						}
						break;
					// Index 2 is parent_area_name in the area search list.
					case "area":	//地区信息
						switch(i)
						{
							case 2:	//选择上级地区
								ht.Add("linkType","selectcustomerarea");
								ht.Add("linkUrl","");
								break;
							default:
								ht.Add("linkType","");
								ht.Add("linkUrl","");
								break;
						}
						break;
					// Indices follow the employee search field string: 2 employee_name, 3
					// department_name, 4 employee_duty, 5 employee_level, 6 employee_type_no, 7
					// birthday, 8 employ_date.
					case "employee":
						switch(i)
						{
							case 2:
								ht.Add("linkType","selectperson");
								ht.Add("linkUrl","");
								break;
							case 3:	//部门
								ht.Add("linkType","selectdepartment");
								ht.Add("linkUrl","");								
								break;
							case 4:	//岗位
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT name FROM eip_info_parameter_view where parent_name='岗位'");								
								break;
							case 5:	//级别
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT name FROM eip_info_parameter_view where parent_name='级别'");								
								break;
							case 6:	//员工类型
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT name FROM eip_info_parameter_view where parent_name='员工类型'");								
								break;
							// Both date fields use linkType "datetime" with an empty linkUrl.
							case 7:
								ht.Add("linkType","datetime");
								ht.Add("linkUrl","");
								break;
							case 8:
								ht.Add("linkType","datetime");
								ht.Add("linkUrl","");
								break;
							default:
								ht.Add("linkType","");
								ht.Add("linkUrl","");
								break;
						}
						break;
					// Indices follow the employeeright search string: 0 employee_name, 2
					// role_name, 3 employee_type_no, 4 employee_duty, 5 employee_level, 6
					// department_name. Index 1 (login_name) falls to the default.
					case "employeeright":
						switch(i)
						{
							case 0:
								ht.Add("linkType","selectperson");
								ht.Add("linkUrl","");
								break;
							case 2:	//角色
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT role_name as name FROM eip_united_role");								
								break;
							case 3:
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT name FROM eip_info_parameter_view where parent_name='员工类型'");								
								break;
							case 4:	//岗位
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT name FROM eip_info_parameter_view where parent_name='岗位'");								
								break;
							case 5:	//级别
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT name FROM eip_info_parameter_view where parent_name='级别'");								
								break;
							case 6:	//部门
								ht.Add("linkType","selectdepartment");
								ht.Add("linkUrl","");								
								break;
							default:
								ht.Add("linkType","");
								ht.Add("linkUrl","");
								break;
						}
						break;
					// Indices: 0 department_name, 1 employee_name, 2 employee_duty, 3
					// child_employee, 4 child_employee_duty. Both duty fields draw on the same
					// parameter query.
					case "manager_employee":
						switch(i)
						{
							case 0:	//部门
								ht.Add("linkType","selectdepartment");
								ht.Add("linkUrl","");								
								break;
							case 1:
								ht.Add("linkType","selectperson");
								ht.Add("linkUrl","");
								break;
							case 2:
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT name FROM eip_info_parameter_view where parent_name='岗位'");								
								break;
							case 3:	//下级
								ht.Add("linkType","selectperson");
								ht.Add("linkUrl","");								
								break;
							case 4:
								ht.Add("linkType","select");
								ht.Add("linkUrl","SELECT name FROM eip_info_parameter_view where parent_name='岗位'");								
								break;
							default:
								ht.Add("linkType","");
								ht.Add("linkUrl","");
								break;
						}
						break;
					// Index 1 is kmtype_right, shown with the "selectproducttype" link type.
					case "folder_role":
						switch(i)
						{
							case 1:
								ht.Add("linkType","selectproducttype");
								ht.Add("linkUrl","");
								break;
							default:
								ht.Add("linkType","");
								ht.Add("linkUrl","");
								break;
						}
						break;
					// For a module not listed, the entries carry no linkType or linkUrl keys at
					// all, not empty ones.
					default:
						break;
				}

				arr.Add(ht);
			}
			return arr;
		}
		/// <summary>
		/// Like getSearchFieldDate but without link types: each entry has only showFieldName,
		/// showFieldValue and DateTime. Label count drives the loop, and fewer field names than
		/// labels throws.
		/// </summary>
		private ArrayList getSearchField(string searchFieldName,string searchShowField)
		{
			string[] showFields = (searchShowField).Split('|');
			string[] realFields = (searchFieldName).Split('|');
			ArrayList arr = new ArrayList();


			for (int i = 0; i < showFields.Length; i++)
			{
				System.Collections.Hashtable ht =
					new System.Collections.Hashtable();
				ht.Add("showFieldName",showFields[i].ToString());
				ht.Add("showFieldValue",realFields[i].ToString());
				ht.Add("DateTime","");
				arr.Add(ht);
			}
			return arr;
		}
		/// <summary>
		/// Builds grid column descriptors. Every column but the last shares 94 percent of the
		/// width, is titled by its label, and has order "t". The last field always becomes a 6%
		/// checkbox column titled with a fixed label, with order "f".
		/// </summary>
		private ArrayList getListField(string FieldName,string showField)
		{
			string[] showFields = (showField).Split('|');
			string[] realFields = (FieldName).Split('|');
			ArrayList arr = new ArrayList();
			try
			{
				// With a single label the loop takes only the else branch, so the width division
				// below never divides by zero.
				for (int i = 0; i < showFields.Length; i++)
				{
					System.Collections.Hashtable ht = new System.Collections.Hashtable();
				
					if(i!=(showFields.Length-1))
					{
						int r1=0;
						// Integer division drops the remainder. With 4 fields, 94/3 = 31, so three
						// 31% columns plus 6% gives 99%. With 11 fields, 94/10 = 9 per column.
						r1 = 94/(showFields.Length-1);
						ht.Add("tableWidth",r1+"%");
						ht.Add("showFieldName",showFields[i].ToString());
						ht.Add("showFieldValue",realFields[i].ToString());
						ht.Add("linkType","");
						ht.Add("linkUrl","");
						ht.Add("order","t");						
						arr.Add(ht);
					}
					else
					{
						ht.Add("tableWidth","6%");
						ht.Add("showFieldName","选择");
						// The checkbox column keeps the real field name as its value, for example
						// app_no or ue_id, while its visible label is fixed.
						ht.Add("showFieldValue",realFields[i].ToString());
						ht.Add("linkType","checkbox");
						ht.Add("linkUrl","");
						ht.Add("order","f");
						arr.Add(ht);
					}
				}
			}
			catch(System.Exception ew)
			{
				// Errors such as fewer field names than labels are written straight into the
				// response. The method then returns the columns built so far instead of throwing.
				Response.Write(ew.Message);
			}
			return arr;
		}
	}
}
