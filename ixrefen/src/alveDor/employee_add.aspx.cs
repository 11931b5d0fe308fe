/*
 * Serves a popup form that adds or edits an employee. On first load, an id query value loads the
 * stored employee into the public string fields. It also builds HTML rows for the employee's extra
 * department and duty assignments, and option lists for duty, level and employee type. On postback
 * it reads the submitted fields and numbered assignment rows, then rejects a login name or
 * employee number already in use. Otherwise it calls EipUser.Add, or EipUser.Update when flag is
 * "update", then reloads the opener and closes. Both branches first require the session login
 * flag.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using priroren;
using priroren.Orgnize;
using priroren.Orgnize.EipUnited;
using System.Data.SqlClient;
using System.Text;

namespace alveDor
{
    public class employee_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm frmArea;

        /// <summary>
        /// Form values: on postback they hold the submitted request values, and on first load they
        /// hold the stored employee's values.
        /// </summary>
        public string employee_no = "";
        public string ue_id = "";
        public string login_name = "";
        public string employee_name = "";
        public string mail = "";
        public string outter_mail = "";
        /// <summary>
        /// employee_duty, employee_level and employee_type_no carry the submitted value on
        /// postback, but on first load they are overwritten with option markup.
        /// </summary>
        public string employee_duty = "";
        public string employee_level = "";
        /// <summary>
        /// Defaults to "0" so the int.Parse at the save step succeeds when the form sends no order.
        /// </summary>
        public string employee_order ="0";

        public string mobile = "";
        public string employee_type_no = "";
        public string employee_status = "";
        public string employee_id_code = "";
        public string birthday = "";
        public string employ_date = "";
        public string dpt_id = "";
        public string dpt_name = "";
        public string tel = "";
        public string fax = "";
        public string address = "";
        public string native = "";
        /// <summary>
        /// On first load both get the stored password; on an update save, password is compared with
        /// password1 to decide whether it needs hashing.
        /// </summary>
        public string password = "";
        public string password1 = "";
        public string sign_date = "";
        public string flag = "";
        public string remark = "";
        /// <summary>
        /// Hold the stored duty, level and type names so the option lists built later can mark the
        /// matching option as selected.
        /// </summary>
        private string employee_duty_tmp = "";//缓存
        private string employee_level_tmp = "";//缓存
        private string employee_type_no_tmp = "";//缓存

        /// <summary>
        /// Comma-joined department numbers and duties of the assignment rows that the postback loop
        /// keeps.
        /// </summary>
        private string employee_departmentlist = "";
        private string employee_dutylist = "";  //附岗
        /// <summary>
        /// Number of assignment rows. On postback it bounds the loop over numbered fields; on first
        /// load it is set to the number of rows read.
        /// </summary>
        public string rowc = "1";
        /// <summary>
        /// HTML for the assignment rows, built on first load.
        /// </summary>
        public string ListDepartment_duty = "";//附岗列表
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A missing session entry makes the cast throw, so that case lands in the catch
                // and redirects without the alert.
                if (!((bool)Session["login"]))
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // Postback means the form was submitted, so the page reads, checks and saves;
            // otherwise the page is opening and fields are prefilled.
            if (this.Page.IsPostBack)
            {
                #region 获取传入的编辑参数
                // Each field is copied only when present and non-empty, so absent fields keep
                // their declared defaults.
                if ((Request["ue_id"] != null) && !(Request["ue_id"].Equals("")))
                {//员工id
                    ue_id = Request["ue_id"].ToString();
                }
                if ((Request["dpt_id"] != null) && !(Request["dpt_id"].Equals("")))
                {//dpt_id
                    dpt_id = Request["dpt_id"].ToString();
                }
                if ((Request["flag"] != null) && !(Request["flag"].Equals("")))
                {
                    flag = Request["flag"].ToString();
                }
                if ((Request["login_name"] != null) && !(Request["login_name"].Equals("")))
                {//login_name
                    login_name = Request["login_name"].ToString();
                }
                if ((Request["employee_name"] != null) && !(Request["employee_name"].Equals("")))
                {//employee_name
                    employee_name = Request["employee_name"].ToString();
                }
                if ((Request["employee_duty"] != null) && !(Request["employee_duty"].Equals("")))
                {//employee_duty
                    employee_duty = Request["employee_duty"].ToString();
                }
                if ((Request["employee_level"] != null) && !(Request["employee_level"].Equals("")))
                {//employee_level
                    employee_level = Request["employee_level"].ToString();
                }
                if ((Request["employee_order"] != null) && !(Request["employee_order"].Equals("")))
                {//employee_order
                    employee_order = Request["employee_order"].ToString();
                }

                if ((Request["mobile"] != null) && !(Request["mobile"].Equals("")))
                {//mobile
                    mobile = Request["mobile"].ToString();
                }
                if ((Request["employee_type_no"] != null) && !(Request["employee_type_no"].Equals("")))
                {//employee_type_no
                    employee_type_no = Request["employee_type_no"].ToString();
                }
                if ((Request["employee_status"] != null) && !(Request["employee_status"].Equals("")))
                {//employee_status
                    employee_status = Request["employee_status"].ToString();
                }
                if ((Request["mail"] != null) && !(Request["mail"].Equals("")))
                {//mail
                    mail = Request["mail"].ToString();
                }
                if ((Request["outter_mail"] != null) && !(Request["outter_mail"].Equals("")))
                {//outtermail
                    outter_mail = Request["outter_mail"].ToString();
                }
                if ((Request["employee_id_code"] != null) && !(Request["employee_id_code"].Equals("")))
                {//employee_id_code
                    employee_id_code = Request["employee_id_code"].ToString();
                }
                if ((Request["birthday"] != null) && !(Request["birthday"].Equals("")))
                {//birthday
                    // The date is parsed and re-formatted as year-month-day. A value that does not
                    // parse throws here, before the try block below, so the exception leaves this
                    // method.
                    birthday = DateTime.Parse(Request["birthday"].ToString()).ToString("yyyy-MM-dd");
                }
                if ((Request["employ_date"] != null) && !(Request["employ_date"].Equals("")))
                {//employ_date
                    employ_date = DateTime.Parse(Request["employ_date"].ToString()).ToString("yyyy-MM-dd");
                }
                if ((Request["tel"] != null) && !(Request["tel"].Equals("")))
                {//telephone
                    tel = Request["tel"].ToString();
                }
                if ((Request["address"] != null) && !(Request["address"].Equals("")))
                {//address
                    address = Request["address"].ToString();
                }
                if ((Request["fax"] != null) && !(Request["fax"].Equals("")))
                {//fax
                    fax = Request["fax"].ToString();
                }
                if ((Request["password"] != null) && !(Request["password"].Equals("")))
                {//password
                    password = Request["password"].ToString();
                }
                if ((Request["password1"] != null) && !(Request["password1"].Equals("")))
                {//password1
                    password1 = Request["password1"].ToString();
                }
                if ((Request["sign_date"] != null) && !(Request["sign_date"].Equals("")))
                {//sign_date
                    sign_date = DateTime.Parse(Request["sign_date"].ToString()).ToString("yyyy-MM-dd");
                }
                if ((Request["native"] != null) && !(Request["native"].Equals("")))
                {//native
                    native = Request["native"].ToString();
                }
                if ((Request["remark"] != null) && !(Request["remark"].Equals("")))
                {//remark
                    remark = Request["remark"].ToString();
                }
                if ((Request["employee_no"] != null) && !(Request["employee_no"].Equals("")))
                {//employee no
                    employee_no = Request["employee_no"].ToString();
                }
                if ((Request["rowc"] != null) && !(Request["rowc"].Equals("")))
                {//附岗行数
                    // Row count sent back by the form; it sets how many numbered dpt_id,
                    // employee_duty and DelMark fields the loop below inspects.
                    rowc = Request["rowc"].ToString();
                }

                string no = "";
                // Row 1 is always kept, and a later row i is kept only when its DelMark field
                // equals "ON". For example, with rowc 3, DelMark2 "ON" and DelMark3 absent, only
                // rows 1 and 2 are appended. A non-numeric rowc throws here, outside the try.
                for (int i = 1; i <= int.Parse(rowc); i++)
                {
                    // Reset on each pass so the previous row's DelMark value does not carry over
                    // to this row.
                    no = "";
                    if ((Request["DelMark" + i.ToString() + ""] != null) && !(Request["DelMark" + i.ToString() + ""].Equals("")))
                    {
                        no = Request["DelMark" + i.ToString() + ""].ToString();
                    }
                    if (i > 1)
                    {
                        if (no == "ON")
                        {
                            if ((Request["dpt_id" + i.ToString() + ""] != null) && !(Request["dpt_id" + i.ToString() + ""].Equals("")))
                            {
                                // Blank values are skipped separately for each list, so the two
                                // lists stay in step only when every kept row supplies both
                                // fields.
                                employee_departmentlist = employee_departmentlist + Request["dpt_id" + i.ToString() + ""].ToString() + ",";
                            }
                            if ((Request["employee_duty" + i.ToString() + ""] != null) && !(Request["employee_duty" + i.ToString() + ""].Equals("")))
                            {
                                employee_dutylist = employee_dutylist + Request["employee_duty" + i.ToString() + ""].ToString() + ",";
                            }
                        }
                    }
                    else
                    {
                        if ((Request["dpt_id" + i.ToString() + ""] != null) && !(Request["dpt_id" + i.ToString() + ""].Equals("")))
                        {
                            employee_departmentlist = employee_departmentlist + Request["dpt_id" + i.ToString() + ""].ToString() + ",";
                        }
                        if ((Request["employee_duty" + i.ToString() + ""] != null) && !(Request["employee_duty" + i.ToString() + ""].Equals("")))
                        {
                            employee_dutylist = employee_dutylist + Request["employee_duty" + i.ToString() + ""].ToString() + ",";
                        }
                    }
                }
                // Drops the trailing comma, so "5,7," becomes "5,7"; when no row is kept, both
                // lists stay empty.
                employee_departmentlist = employee_departmentlist.TrimEnd(','); employee_dutylist = employee_dutylist.TrimEnd(',');
                #endregion

                try
                {


                    string sql = "";
                    // In update mode the employee's own ue_id is excluded, so resaving without
                    // changing the login name or number is not counted as a duplicate.
                    if (flag == "update")
                        sql = "SELECT ue_id FROM eip_united_employee_view where (login_name like @login_name  or employee_no like @employee_no) and ue_id<>@ue_id ";
                    else
                        sql = "SELECT ue_id FROM eip_united_employee_view where (login_name like @login_name  or employee_no like @employee_no)  ";

                    SqlConnection sqlConnection = new SqlConnection();
                    // The connection string is read from the ConnectionString entry of
                    // appSettings.
                    string ConnectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];//读取连接字符串
                    sqlConnection.ConnectionString = ConnectionString;
                    sqlConnection.Open();
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    sqlCommand.CommandText = sql;
                    // "[" is bracketed first so the brackets added for "%" and "_" are not escaped
                    // again. Each wildcard then matches only itself, so LIKE compares literally:
                    // "a_b" becomes "a[_]b" and matches only "a_b".
                    sqlCommand.Parameters.AddWithValue("@login_name", login_name.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]"));
                    sqlCommand.Parameters.AddWithValue("@employee_no", employee_no.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]"));
                    sqlCommand.Parameters.AddWithValue("@ue_id", ue_id);

                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();


                    // Any row means the login name or employee number is already taken. The
                    // reader, command and connection are released, an alert is shown, the browser
                    // goes back, and nothing is saved.
                    if (sqlDataReader.Read())
                    {
                        sqlDataReader.Close();
                        sqlDataReader.Dispose();
                        sqlDataReader = null;
                        sqlCommand.Dispose();
                        sqlCommand = null;
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                        sqlConnection = null;

                        Response.Write("<script>alert('员工帐号和员工编号不能重复！请检查');history.back(-1);</script>");
                        return;
                    }

                    // No match was found, so the same objects are released before saving.
                    sqlDataReader.Close();
                    sqlDataReader.Dispose();
                    sqlDataReader = null;
                    sqlCommand.Dispose();
                    sqlCommand = null;
                    sqlConnection.Close();
                    sqlConnection.Dispose();
                    sqlConnection = null;


                    // The submitted values are copied onto EipUser; the Add or Update call below
                    // persists them.
                    EipUser eipUser = new EipUser();
                    eipUser.IDCode = employee_id_code;
                    eipUser.LoginName = login_name;
                    eipUser.Mail = mail;
                    eipUser.Mobile = mobile;
                    eipUser.Native = native;
                    eipUser.OutterMail = outter_mail;
                    eipUser.Telephone = tel;
                    eipUser.UserName = employee_name;
                    eipUser.EmployeeDate = employ_date;
                    eipUser.Address = address;
                    eipUser.Fax = fax;
                    eipUser.Birthday = birthday;
                    // This parse is inside the try, so a non-numeric order is reported as the
                    // exception message instead of escaping.
                    eipUser.Order = int.Parse(employee_order);
                    eipUser.Duty = employee_duty;
                    eipUser.Level = employee_level;
                    eipUser.UserID = employee_no;
                    eipUser.DepartmentNo = dpt_id;
                    eipUser.Remark = remark;
                    eipUser.EmployeeType = employee_type_no;
                    eipUser.Sign_Date = sign_date;
                    eipUser.employee_department = employee_departmentlist;
                    eipUser.employee_duty = employee_dutylist;
                    if (flag == "update")
                    {
                        // Update needs the numeric identity, so a non-numeric ue_id fails here and
                        // is reported by the catch.
                        eipUser.Identity = int.Parse(ue_id);
                        // First load puts the stored value in both password and password1. If both
                        // come back unchanged they match and the stored hash is kept as is; a
                        // newly typed password differs and is hashed. For example, stored H and
                        // submitted H keep H, while submitted "abc" becomes the MD5 hex of "abc".
                        if (password1.ToString() != password.ToString())
                        {
                            password = FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
                        }
                        eipUser.Password = password;
                        eipUser.Update();
                    }
                    else
                    {
                        // A new employee's submitted password is always hashed before Add.
                        password = FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
                        eipUser.Password = password;
                        eipUser.Add();
                    }
                    // On success the opener is reloaded and this popup closes itself.
                    Response.Write("<script language=javascript>");
                    Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=employee\");");
                    Response.Write("self.close();");
                    Response.Write("</script>");
                }
                catch (Exception ex)
                {
                    // Any failure in the check or save writes only the exception message, so the
                    // popup stays open.
                    Response.Write(ex.Message);
                }
            }
            else
            {
                #region 获取传入的编辑参数
                // Without an id, only the option lists below are built, so the form opens with its
                // default values.
                if ((Request["id"] != null) && !(Request["id"].Equals("")))
                {//员工id
                    ue_id = Request["id"].ToString();

                    try
                    {
                        EipUser eipUser = new EipUser();
                        // Each field is read through a separate FindByEmployeeID call with the
                        // same ue_id.
                        employee_id_code = eipUser.FindByEmployeeID(ue_id).IDCode;
                        login_name = eipUser.FindByEmployeeID(ue_id).LoginName;
                        mail = eipUser.FindByEmployeeID(ue_id).Mail;
                        mobile = eipUser.FindByEmployeeID(ue_id).Mobile;
                        native = eipUser.FindByEmployeeID(ue_id).Native;
                        outter_mail = eipUser.FindByEmployeeID(ue_id).OutterMail;
                        password = eipUser.FindByEmployeeID(ue_id).Password;
                        password1 = eipUser.FindByEmployeeID(ue_id).Password;
                        tel = eipUser.FindByEmployeeID(ue_id).Telephone;
                        employee_name = eipUser.FindByEmployeeID(ue_id).UserName;
                        employ_date = eipUser.FindByEmployeeID(ue_id).EmployeeDate;
                        address = eipUser.FindByEmployeeID(ue_id).Address;
                        fax = eipUser.FindByEmployeeID(ue_id).Fax;
                        birthday = eipUser.FindByEmployeeID(ue_id).Birthday;
                        employee_order = eipUser.FindByEmployeeID(ue_id).Order.ToString();
                        // Saved into the _tmp fields because employee_duty, employee_level and
                        // employee_type_no are replaced with option markup further down.
                        employee_duty_tmp = eipUser.FindByEmployeeID(ue_id).Duty;
                        employee_level_tmp = eipUser.FindByEmployeeID(ue_id).Level;
                        employee_type_no_tmp = eipUser.FindByEmployeeID(ue_id).EmployeeType;
                        sign_date = eipUser.FindByEmployeeID(ue_id).Sign_Date;
                        employee_no = eipUser.FindByEmployeeID(ue_id).UserID;
                        dpt_id = eipUser.FindByEmployeeID(ue_id).DepartmentNo;
                        dpt_name = eipUser.FindByEmployeeID(ue_id).DepartmentName;
                        remark = eipUser.FindByEmployeeID(ue_id).Remark;
                        eipUser.Dispose();

                        #region

                        /*     附岗列表    */
                        SqlConnection sqlConnection = new SqlConnection();
                        string ConnectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];//读取连接字符串
                        sqlConnection.ConnectionString = ConnectionString;
                        sqlConnection.Open();
                        string sql1 = "";

                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;

                        sqlCommand.CommandType = CommandType.Text;
                        // Reads the employee's department assignments, each with its department
                        // number, duty id (udid) and department name.
                        sql1 = "select a.department_no,a.udid,b.department_name"
                            + " from eip_united_dept_emp a inner join   eip_united_department b "
                            + " on a.department_no=b.department_no and a.ue_id=@ue_id";
                       
                        
                        
                        sqlCommand.CommandText = sql1;
                        sqlCommand.Parameters.AddWithValue("@ue_id", ue_id);
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        StringBuilder strString = new StringBuilder();
                        int i = 1;

                        // A second connection is opened because the first is busy with the open
                        // reader while duty options are queried inside the loop.
                        SqlConnection sqlConnection1 = new SqlConnection();
                        sqlConnection1.ConnectionString = ConnectionString;
                        sqlConnection1.Open();
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = CommandType.Text;
                        while (sqlDataReader.Read())
                        {
                            // Each assignment becomes table TB{i}. Its numbered fields
                            // dpt_name{i}, dpt_id{i} and employee_duty{i} are the names the
                            // postback loop reads back.
                            strString.Append("<table ID='TB" + i + "' width=\"100%\" border=\"0\" align=\"center\" cellpadding=\"4\" cellspacing=\"0\">  ");
                            strString.Append("<tr>");
                            strString.Append("	<td width=\"20%\" align=\"center\"><div align=\"right\">部&nbsp;&nbsp;&nbsp; 门<font color=\"red\">*</font></div></td>");
                            strString.Append("	<td width=\"31%\" align=\"center\"><div align=\"left\"> ");
                            // The department name is attribute-encoded before it goes into the
                            // value attribute.
                            strString.Append("		<input name=\"dpt_name" + i + "\" style=\"width:150px\" type=\"text\" id=\"dpt_name" + i + "\" onkeydown=\"onKeydown();\" value=\"" + HttpUtility.HtmlAttributeEncode(sqlDataReader["department_name"].ToString()) + "\" size=\"18\" maxlength=\"50\" isNull=\"false\" myType=\"string\" Description=\"部门名称\" readonly>");
                            strString.Append("		<a href=\"#\" onClick=\"selectDepartment(dpt_name" + i + ",dpt_id" + i + ",'');\"><IMG  src=\"images/btn_select.jpg\" border=\"0\" align=absmiddle></a> </div>");

                            strString.Append("		</div>");
                            strString.Append("	</td>");
                            strString.Append("	<td width=\"16%\" align=\"center\"><div align=\"right\">岗&nbsp;&nbsp;&nbsp; 位<font color=\"red\"><font color=\"red\">*</font></font></div></td> ");
                            strString.Append("	<td width=\"33%\" align=\"center\"><div align=\"left\">");
                            
                            
                                strString.Append("		<select id=\"employee_duty" + i + "\" name=\"employee_duty" + i + "\" onkeydown=\"onKeydown();\" isNull=\"false\"  myType=\"string\" Description=\"岗位\" style=\"WIDTH:150px\">");
                                // The duty option query runs again for every assignment row, and
                                // the option whose ipid equals the row's udid is marked selected.
                                sqlCommand1.CommandText = "select ipid,name from eip_info_parameter_view where parent_name='岗位' and ipid<>pid order by ipid";
                                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                                string strOption = "<option value=''>---请选择---</option>";
                                while (sqlDataReader1.Read())
                                {
                                    strOption = strOption + "<option value=" + sqlDataReader1["ipid"].ToString() + "";
                                    if (sqlDataReader["udid"].ToString() == sqlDataReader1["ipid"].ToString())
                                    {
                                        strOption = strOption + " selected ";
                                    }
                                    strOption = strOption + ">" + HttpUtility.HtmlEncode(sqlDataReader1["name"].ToString()) + "</option>";
                                }
                                sqlDataReader1.Close();
                                strString.Append(strOption);
                                strString.Append("		</select>    ");
                           

                            // The hidden dpt_id field carries the department number that the
                            // postback loop collects into employee_departmentlist.
                            strString.Append("<input name=\"dpt_id" + i + "\" type=\"text\" id=\"dpt_id" + i + "\" onkeydown=\"onKeydown();\" value=\"" + sqlDataReader["department_no"].ToString() + "\" size=\"24\" maxlength=\"10\" isNull=\"false\" myType=\"string\" Description=\"部门名称\" style=\"DISPLAY:none\">");
                            // Row 1 gets no delete checkbox or DelMark, which matches the postback
                            // loop always keeping row 1. Later rows get DelMark{i} = "ON", which
                            // the loop requires before it keeps the row.
                            if (i != 1)
                            {
                                strString.Append("	<input type='checkbox' style='width:16px' name='SetDel" + i + "'   class='checkbox" + i + "'     onclick='Hide(" + i + ")' onKeyDown='KeyDown()'>");
                                strString.Append("	<input type='hidden' name='DelMark" + i + "' value='ON'>");
                            }
                            strString.Append("</td> </tr>");
                            strString.Append("</table>  ");
                            i = i + 1;
                        }
                        // i ends one past the last row, so three rows leave i at 4 and rowc
                        // becomes "3", and no rows give "0".
                        i = i - 1;

                        // The second connection is closed first, then the first reader, command
                        // and connection.
                        sqlCommand1.Dispose();
                        sqlCommand1 = null;
                        sqlConnection1.Close();
                        sqlConnection1.Dispose();
                        sqlConnection1 = null;

                        sqlDataReader.Close();
                        sqlDataReader.Dispose();
                        sqlDataReader = null;
                        sqlCommand.Dispose();
                        sqlCommand = null;
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                        sqlConnection = null;

                        // The generated rows and their count are stored for the form; rowc is what
                        // the next postback uses as its loop bound.
                        ListDepartment_duty = strString.ToString();
                        rowc = i.ToString();


                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // A load failure writes the message, and the option lists below are still
                        // built.
                        Response.Write(ex.Message);
                    }
                }
                #endregion

                #region
                //取出默认部门岗位
                larkADB larkDB = new larkADB();
                DataSet ds = new DataSet();
                // Duty options use ipid as their value but pick the selected option by comparing
                // the stored duty name with each row's name.
                ds = larkDB.GetDataSet("select ipid,name from eip_info_parameter_view where parent_name='岗位' and ipid<>pid order by ipid", "duty");
                // Starts with an empty-valued prompt option; without an id the _tmp fields keep
                // their initial value, so normally nothing is marked selected.
                employee_duty = "<option value=''>---请选择---</option>";
                for(int row = 0; row < ds.Tables[0].Rows.Count; row++)
                {
                    //selected
                    employee_duty = employee_duty + "<option value=" + ds.Tables[0].Rows[row]["ipid"].ToString() + "";
                    if (employee_duty_tmp.ToString() == ds.Tables[0].Rows[row]["name"].ToString())
                    {
                        employee_duty = employee_duty + " selected ";
                    }
                    employee_duty = employee_duty + ">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[row]["name"].ToString()) + "</option>";
                }
                ds.Clear();
                ds.Dispose();
                larkDB.closeDB();
                larkDB.Dispose();
                //取出默认级别
                larkADB lklevel = new larkADB();
                DataSet dslevel = new DataSet();
                // Level options use the name as both the option value and the selection key.
                dslevel = lklevel.GetDataSet("select ipid,name from eip_info_parameter_view where parent_name='级别' and ipid<>pid order by ipid", "duty");
                employee_level = "<option value=''>---请选择---</option>";
                    for(int row = 0; row < dslevel.Tables[0].Rows.Count; row++)
                {
                    //selected
                    employee_level = employee_level + "<option value=" + dslevel.Tables[0].Rows[row]["name"].ToString() + "";
                    if (employee_level_tmp.ToString() == dslevel.Tables[0].Rows[row]["name"].ToString())
                    {
                        employee_level = employee_level + " selected ";
                    }
                    employee_level = employee_level + ">" + HttpUtility.HtmlEncode(dslevel.Tables[0].Rows[row]["name"].ToString()) + "</option>";
                }
                dslevel.Clear();
                dslevel.Dispose();
                lklevel.closeDB();
                lklevel.Dispose();
                //员工类型
                larkADB lkemptype = new larkADB();
                DataSet dsemptype = new DataSet();
                // Employee type options also use the name as both the value and the selection key.
                dsemptype = lkemptype.GetDataSet("select ipid,name from eip_info_parameter_view where parent_name='员工类型' and ipid<>pid order by ipid", "duty");
                employee_type_no = "<option value=>---请选择---</option>";
                    for(int row = 0; row < dsemptype.Tables[0].Rows.Count; row++)
                {
                    //selected
                    employee_type_no = employee_type_no + "<option value=" + dsemptype.Tables[0].Rows[row]["name"].ToString() + "";
                    if (employee_type_no_tmp.ToString() == dsemptype.Tables[0].Rows[row]["name"].ToString())
                    {
                        employee_type_no = employee_type_no + " selected ";
                    }
                    employee_type_no = employee_type_no + ">" + HttpUtility.HtmlEncode(dsemptype.Tables[0].Rows[row]["name"].ToString()) + "</option>";
                }
                dsemptype.Clear();
                dsemptype.Dispose();
                lkemptype.closeDB();
                lkemptype.Dispose();
                #endregion
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit raises the Init event; its body is empty
        /// here.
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

        }
        #endregion
    }
}
