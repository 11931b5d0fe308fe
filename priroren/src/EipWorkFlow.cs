/*
 * Reads and writes workflow models, process records and step tasks in SQL Server, and renders HTML
 * for a form's button bar and approval-opinion table. Each database method opens its own
 * connection with db_ini, runs one query or stored procedure through the shared mydb, myCmd and
 * myreader fields, then releases them with closeDB, so one instance must not run two calls at the
 * same time. Most model lookups create a fresh EipWorkFlow, call GetFlowModel on it, split its
 * comma-joined per-step lists and pick one step's entry by index. Write methods take all their
 * values as one comma-separated string whose positions map to stored procedure parameters. Nearly
 * every public method catches exceptions, logs them with Log.addErrLog, stores text in _errmsg and
 * returns "1"; the write methods return "" on success.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using System.Web;

namespace priroren
{
    /// <summary>
    /// 工作流引擎类
    /// </summary>
    public class EipWorkFlow
    {
        #region 字段说明
        /// <summary>
        /// 拼SQL串变量
        /// </summary>
        public string tmpSQL = "";


        #region private 变量
        /// <summary>
        /// 数据连接串
        /// </summary>
		public string ConnectionString = "";

        /// <summary>
        /// Connection, command and reader shared by every database method. db_ini creates the first
        /// two, each query assigns the reader, and closeDB disposes and nulls all three, so they
        /// are only valid between those two calls inside a single method.
        /// </summary>
        private SqlConnection mydb;
        private SqlCommand myCmd;
        private SqlDataReader myreader;
        #endregion

        /// <summary>
        /// 错误信息
        /// </summary>
        public string _errmsg = "";

        /// <summary>
        /// On the copy returned by GetFlowModel, wsid, stepname, operator_roles, operator_rule,
        /// step_type and steporder each hold one value per step, joined by commas in ascending
        /// steporder, so item n of every list belongs to the same step. On the instance
        /// GetFlowModel itself ran on, these same fields also end with a trailing comma.
        /// </summary>
        private string _wsid = "";
        private string _wmid = "";
        /// <summary>
        /// Single values rather than lists; GetFlowModel keeps the ones from the last row it reads.
        /// </summary>
        private string _workflowname = "";
        private string _workflowname_key = "";
        private string _system_name = "";//工作流所属系统
        private string _stepname = "";//步骤名称
        /// <summary>
        /// operator_roles is the per-step list that GetFlowModelRole, GetFlowModelRoleUserLeader
        /// and both GetFlowModelRoleUserList overloads pick from. operator_rule is the per-step
        /// list that GetFlowModelBtnRole and GetFlowModelBtnShow pick from, read there as
        /// '|'-separated button names.
        /// </summary>
        private string _operator_rolesid = "";//步骤角色
        private string _operator_roles = "";//步骤角色
        private string _operator_username = "";
        private string _operator_userid = "";
        private string _operator_ruleid = "";
        private string _operator_rule = "";//	步骤用户
        private string _steporder = "";//	步骤层次
        private string _is_allow_back = "";//	是否允许退回
        private string _is_allow_back_status = "";//	工作流状态-是否允许退回
        private string _back_stepname = "";//	退回至步骤
        private string _back_stepname_id = "";//	退回至步骤ID	
        private string _step_type = "";//	步骤类型
        private string _sign_num = "";
        private string _assigner_role = "";
        private string _assigner = "";
        private string _assignerid = "";
        private string _assigner_roleid = "";
        
        #endregion

        #region 属性

        /// <summary>
        /// Plain get/set wrappers over the fields above. Setting them touches no database state and
        /// does not reset the lists that GetFlowModel accumulates.
        /// </summary>
        public string wmid
        {
            get { return _wmid; }
            set { _wmid = value; }
        }

        public string workflowname
        {
            get { return _workflowname; }
            set { _workflowname = value; }
        }

        public string workflowname_key
        {
            get { return _workflowname_key; }
            set { _workflowname_key = value; }
        }

        public string system_name
        {
            get { return _system_name; }
            set { _system_name = value; }
        }

        public string stepname
        {
            get { return _stepname; }
            set { _stepname = value; }
        }

        public string operator_rolesid
        {
            get { return _operator_rolesid; }
            set { _operator_rolesid = value; }
        }

        public string operator_roles
        {
            get { return _operator_roles; }
            set { _operator_roles = value; }
        }

        public string operator_username
        {
            get { return _operator_username; }
            set { _operator_username = value; }
        }

        public string operator_userid
        {
            get { return _operator_userid; }
            set { _operator_userid = value; }
        }

        public string operator_ruleid
        {
            get { return _operator_ruleid; }
            set { _operator_ruleid = value; }
        }

        public string operator_rule
        {
            get { return _operator_rule; }
            set { _operator_rule = value; }
        }

        public string steporder
        {
            get { return _steporder; }
            set { _steporder = value; }
        }

        public string is_allow_back
        {
            get { return _is_allow_back; }
            set { _is_allow_back = value; }
        }

        public string back_stepname
        {
            get { return _back_stepname; }
            set { _back_stepname = value; }
        }

        public string is_allow_back_status
        {
            get { return _is_allow_back_status; }
            set { _is_allow_back_status = value; }
        }

        public string back_stepname_id
        {
            get { return _back_stepname_id; }
            set { _back_stepname_id = value; }
        }

        public string step_type
        {
            get { return _step_type; }
            set { _step_type = value; }
        }

        public string sign_num
        {
            get { return _sign_num; }
            set { _sign_num = value; }
        }

        public string assigner_role
        {
            get { return _assigner_role; }
            set { _assigner_role = value; }
        }

        public string assigner
        {
            get { return _assigner; }
            set { _assigner = value; }
        }

        public string assignerid
        {
            get { return _assignerid; }
            set { _assignerid = value; }
        }

        public string assigner_roleid
        {
            get { return _assigner_roleid; }
            set { _assigner_roleid = value; }
        }

        public string wsid
        {
            get { return _wsid; }
            set { _wsid = value; }
        }

        #endregion


        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public EipWorkFlow()
        {
           
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~EipWorkFlow()
        {
            // Releases whatever reader, command or connection the instance still holds when it is
            // collected. closeDB nulls each field after disposing it, so this does nothing extra
            // after a normal closeDB call.
            closeDB();
        }
        #endregion

        #region 基本数据库函数

        /// <summary>
        /// 数据库连接过程
        /// </summary>
        private void db_ini()
        {
            // Prepares a new open connection and a text command bound to it. Every database method
            // calls this first and closeDB when it is finished.
            try
            {
                mydb = new SqlConnection();

                // The public ConnectionString field is overwritten from the ConnectionString app
                // setting on every call, so a value a caller assigned beforehand is not used.
                ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];

                mydb.ConnectionString = ConnectionString;

                // If opening fails, the catch below only records _errmsg and no command is created
                // by this call. On a fresh instance myCmd then stays null, so the calling method's
                // next use of myCmd throws and is handled by that method's own catch.
                mydb.Open();

                myCmd = new SqlCommand();

                myCmd.Connection = mydb;

                // Text is the default command type. The write methods that call stored procedures
                // switch the type after db_ini returns.
                myCmd.CommandType = CommandType.Text;

            }
            catch (Exception ex)
            {
                // The error is stored, not rethrown. Callers see a failed connection only through
                // _errmsg or through the later failure of their own command.
                _errmsg = " EipWorkFlow 构造函数错误:" + ex.Message;
            }

        }

        /// <summary>
        /// 关闭数据库连接过程
        /// </summary>
        private void closeDB()
        {

            // Disposes in the reverse order of creation: reader, then command, then connection.
            // Each field is nulled, so calling this again, as the finalizer does, finds nothing
            // left to release.
            try
            {
                if (myreader != null)
                {
                    myreader.Dispose();
                    myreader = null;
                }

                if (myCmd != null)
                {
                    myCmd.Dispose();
                    myCmd = null;
                }
                if (mydb != null)
                {
                    // The connection is closed and then disposed. The next db_ini builds a new one
                    // instead of reusing this object.
                    mydb.Close();
                    mydb.Dispose();
                    mydb = null;
                }

            }
            catch (Exception ex)
            {
                _errmsg = " CloseDb函数错误:" + ex.Message;
            }

        }
        #endregion

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void close()
        { 
              
        }

        /// <summary>
        /// 读取流程模型，取流程类的所有属性
        /// </summary>
        /// <param name="_strWorkflowName_Key">工作流英文名称</param>
        /// <returns>返回流程模型信息类</returns>
        public EipWorkFlow  GetFlowModel(string _strWorkflowName_Key)
        {
            // 读取流程模型，返回以逗号分隔的步骤名称
            // 将字符串以相应的分隔符,分隔成字符串数组

            EipWorkFlow tmpEipWorkFlow = null;

            // Builds a trimmed copy of the model and leaves the raw accumulated lists on this
            // instance. It returns null when the key matches no step or when the query fails.
            try
            {
                db_ini();

                // workflowname_key is compared with like, so a % or _ inside the key acts as a
                // wildcard. Ordering by steporder keeps every list in step sequence, which lets
                // the other methods treat a list index as a step position.
                tmpSQL = "select workflowname,workflowname_key,wsid,wmid,stepname,operator_roles,operator_rule,steporder,step_type  from eip_workflow_step_view  where workflowname_key like @workflowname_key order by steporder asc";

                myCmd.CommandText = tmpSQL;
                // A null key is sent as an empty string, which matches only rows whose key is
                // empty.
                myCmd.Parameters.AddWithValue("@workflowname_key", _strWorkflowName_Key ?? "");

                myreader = myCmd.ExecuteReader();

                // Each row appends its value and a comma to the instance fields, which are not
                // reset first, so this method needs a fresh instance; running it twice on one
                // instance repeats every step. Example: steps A (order 1) and B (order 2) leave
                // _stepname as "A,B," and _steporder as "1,2,".
                while (myreader.Read())
                {
                    _wsid = _wsid + myreader["wsid"].ToString() + ",";

                    _stepname = _stepname + myreader["stepname"].ToString() + ",";
                    _operator_roles = _operator_roles + myreader["operator_roles"].ToString() + ",";
                    _operator_rule = _operator_rule + myreader["operator_rule"].ToString() + ",";

                    // These three are overwritten on each row, so the values of the last row are
                    // kept. They describe one workflow only while the key matches a single model.
                    _workflowname = myreader["workflowname"].ToString();
                    _workflowname_key = myreader["workflowname_key"].ToString();
                    _wmid = myreader["wmid"].ToString();
                    _step_type = _step_type + myreader["step_type"].ToString() + ",";
                    _steporder = _steporder + myreader["steporder"].ToString() + ",";
                }

                // The reader and connection are released before the copy is built, because nothing
                // else is read.
                closeDB();

                // _wsid gains a comma for every row read, so it is non-empty exactly when at least
                // one step was found.
                if (_wsid != "")
                {

                    tmpEipWorkFlow = new EipWorkFlow();
                    // Substring drops the final comma, so "A,B," becomes "A,B". Only the returned
                    // copy is trimmed. The helper methods read the untrimmed fields of the
                    // instance instead, which is why their split arrays end with an extra empty
                    // element.
                    tmpEipWorkFlow.wsid = _wsid.Substring(0, _wsid.Length - 1);
                    tmpEipWorkFlow.stepname = _stepname.Substring(0, _stepname.Length - 1);
                    tmpEipWorkFlow.operator_roles = _operator_roles.Substring(0, _operator_roles.Length - 1);
                    tmpEipWorkFlow.operator_rule = _operator_rule.Substring(0, _operator_rule.Length - 1);

                    tmpEipWorkFlow.workflowname = _workflowname;
                    tmpEipWorkFlow.workflowname_key = _workflowname_key;
                    tmpEipWorkFlow.wmid = _wmid;
                    tmpEipWorkFlow.step_type = _step_type.Substring(0, _step_type.Length - 1);
                    tmpEipWorkFlow.steporder = _steporder.Substring(0, _steporder.Length - 1);
                }

            }
            catch (Exception ex)
            {
                // On failure the connection is closed before logging, and the caller receives
                // null. The instance lists may already hold part of the rows.
                closeDB();

                Log.addErrLog("流程模型", "读取流程模型出错![" + ex.Source + "][" + ex.Message + "]" + "sql语句:" + tmpSQL.ToString() + "");
            }

            return tmpEipWorkFlow;
        }

        /// <summary>
        /// 读取流程模型，根据步骤取步骤工具权限
        /// </summary>
        /// <param name="_strWorkflowName_Key">工作流英文名称</param>
        /// <param name="_strStepname">步骤名称</param>
        /// <returns>返回流程模型信息类</returns>
        public string GetFlowModelBtnRole(string _strWorkflowName_Key, string _strStepname)
        {
            // 读取流程模型，返回以逗号分隔的步骤名称
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";

            // Returns the operator_rule entry of the named step, "" when the step is not in the
            // model, or "1" on an error.
            try
            {
                EipWorkFlow tmpEipWorkFlow = new EipWorkFlow();

                // The returned copy is ignored. The lookup reads the untrimmed lists left on the
                // temporary instance.
                tmpEipWorkFlow.GetFlowModel(_strWorkflowName_Key);

                // "A,B," splits to ["A","B",""], and operator_rule splits to the same length, so
                // index i in both arrays is the same step. The loop also visits the empty last
                // item, which only an empty step name can match.
                string[] tmpStepNames = tmpEipWorkFlow.stepname.ToString().Split(',');

                string[] tmpStepNames_Btn_Role = tmpEipWorkFlow.operator_rule.ToString().Split(',');

                for (int i = 0; i < tmpStepNames.Length; i++)
                {
                    // Exact, case-sensitive comparison with no trimming, and the first match wins
                    // if a name repeats. GetFlowModelBtnShow trims the stored name instead.
                    if (tmpStepNames[i].ToString() == _strStepname)
                    {
                        tmpStr = tmpStepNames_Btn_Role[i].ToString();
                        break;
                    }
                }

                tmpStepNames = null;
                tmpStepNames_Btn_Role = null;
                tmpEipWorkFlow = null;


            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "读取模型步骤权限出错![" + ex.Source + "][" + ex.Message + "]workflowname_key:[" + _strWorkflowName_Key + "]stepname:[" + _strStepname + "]");
                _errmsg = " GetFlowModelBtnRole函数错误:" + ex.Message;
                // On failure the result is "1" and the error text is kept in _errmsg.
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 读取进程任务，根据wpid,角色userid,步骤名称；取taskid
        /// </summary>
        /// <param name="_strBillID"></param>
        /// <param name="_strActorid"></param>
        /// <param name="_strStepname"></param>
        /// <returns></returns>
        public string getFlowProcTaskCurTaskID(string _strBillID, string _strActorid, String _strStepname)
        {
            // Returns the taskid of the first task matching bill, actor and step name, "" when
            // none matches, or "1" on an error.
            string tmpStr = "";

            try
            {
                db_ini();

                // The values travel as parameters, not as SQL text, and each null argument is sent
                // as an empty string.
                tmpSQL = " select taskid from eip_workflow_process_task WHERE " +
                         "billid =@billid AND " + "actorid =@actorid and stepname=@stepname ";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@billid", _strBillID ?? "");
                myCmd.Parameters.AddWithValue("@actorid", _strActorid ?? "");
                myCmd.Parameters.AddWithValue("@stepname", _strStepname ?? "");

                myreader = myCmd.ExecuteReader();

                // Only the first row is read. The query has no ORDER BY, so if several tasks
                // match, the database decides which one comes first.
                if (myreader.Read())
                {
                    tmpStr = myreader["taskid"].ToString();
                }

                closeDB();
            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "读进程任务出错![" + ex.Source + "][" + ex.Message + "]" + tmpSQL + "");
                _errmsg = " getFlowProcTaskCurTaskID函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 读取进程任务，根据wpid,角色userid；取任务状态
        /// tmpStr= "已提交" 已提交 未提交
        /// </summary>
        /// <param name="_strBillID"></param>
        /// <param name="_strActorid"></param>
        /// <returns></returns>
        public string getFlowProcTaskStatus(string _strBillID, string _strActorid)
        {
            // Gives "未提交" when the actor has any task on the bill whose issubmit is not 已提交, "已提交"
            // otherwise, and "1" on an error.
            string tmpStr = "";

            try
            {
                db_ini();

                // count(issubmit) skips NULL, and issubmit<>'已提交' is not true for NULL either.
                // Tasks with no issubmit value therefore do not count as unsubmitted.
                tmpSQL = " select count(issubmit) as totalamount from eip_workflow_process_task WHERE issubmit<>'已提交' and" +
                         " billid =@billid AND " + "actorid =@actorid";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@billid", _strBillID ?? "");
                myCmd.Parameters.AddWithValue("@actorid", _strActorid ?? "");

                myreader = myCmd.ExecuteReader();

                if (myreader.Read())
                {
                    // Example: three tasks, two 已提交 and one 未提交, give a count of 1 and the result
                    // 未提交. With no tasks at all the count is 0 and the result is 已提交, which
                    // GetFlowModelBtnShow treats as submitted, so it hides the editing buttons.
                    if (myreader["totalamount"].ToString() != "0")
                    {
                        tmpStr = "未提交";
                    }
                    else
                    {
                        tmpStr = "已提交";
                    }
                }

                closeDB();
            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "读进程任务状态出错![" + ex.Source + "][" + ex.Message + "]" + tmpSQL + "");
                _errmsg = " getFlowProcTaskStatus函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 读取流程模型，根据步骤取步骤工具条的显示权限
        /// </summary>
        /// <param name="_strWorkflowName_Key">工作流英文名称</param>
        /// <param name="_strStepname">步骤名称</param>
        /// <param name="_strFlowID">进程id</param>
        /// <param name="_strBillID">表单id</param>
        /// <param name="_strActorid">步骤执行者用户id</param>
        /// <returns>返回流程模型信息类</returns>
        public string GetFlowModelBtnShow(string _strWorkflowName_Key, string _strStepname, string _strFlowID, string _strBillID, string _strActorid)
        {
            // 读取流程模型，返回以逗号分隔的步骤名称
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";

            // Copy of the requested step name. It is replaced by the last real step's name when
            // the request is 完成.
            string tmpStepname = _strStepname;

            // Builds the HTML button bar for a form. The step's operator_rule entry lists button
            // names separated by '|', each known name adds one input element, and the flow and
            // task statuses decide whether the editing buttons appear. The result is the HTML, or
            // "1" on an error.
            try
            {
                EipWorkFlow tmpEipWorkFlow = new EipWorkFlow();

                // Again reads the untrimmed lists of the temporary instance, so both split arrays
                // end with an empty element.
                tmpEipWorkFlow.GetFlowModel(_strWorkflowName_Key);

                //20111108 结束：完成 和要后台逻辑区分开来
                string[] tmpStepNames = tmpEipWorkFlow.stepname.ToString().Split(',');

                string[] tmpStepNames_Btn = tmpEipWorkFlow.operator_rule.ToString().Split(',');


                // The bound Length - 1 skips that trailing empty element. Example: "A,B,C," splits
                // into four items and i runs from 0 to 2.
                for (int i = 0; i < tmpStepNames.Length - 1; i++)
                {
                    // 完成 is what GetFlowModelNextStepName returns after the last step. It has no
                    // model row of its own, so the buttons of the last real step are used.
                    if (_strStepname.ToString() != "完成")
                    {
                        // The stored name is trimmed before the exact comparison; the incoming
                        // name is not.
                        if (tmpStepNames[i].ToString().Trim() == _strStepname.ToString())
                        {
                            tmpStr = tmpStepNames_Btn[i].ToString();
                            break;
                        }
                    }
                    else
                    {
                        // Length - 2 is the last real step: for "A,B,C," the index is 2, which
                        // gives C. This branch has no break, so it reassigns the same values on
                        // every pass. With no steps at all the loop body never runs and tmpStr
                        // stays empty.
                        tmpStr = tmpStepNames_Btn[tmpStepNames.Length - 2].ToString();
                        tmpStepname = tmpStepNames[tmpStepNames.Length - 2].ToString();
                    }
                }


                // Both remain empty when no bill id is given or no process is found. An empty
                // status counts as neither finished, returned nor draft.
                string _strFlowStatus = "";  //read onle
                string _strCurFlowStep = "";  //read onle
                string _strtStepTaskStatus = "";

                // A null bill id also passes this test, and GetFlowProc and getFlowProcTaskStatus
                // send it as an empty string.
                if (_strBillID != "")
                {
                    // GetFlowProc answers "wpid|flowstatus|curflowstep", "" when no process
                    // matches, or "1" on an error. Both of those special values skip the parsing
                    // below.
                    string _strRead_Readonle = tmpEipWorkFlow.GetFlowProc(_strBillID);

                    if (_strRead_Readonle != "1" && _strRead_Readonle != "")
                    {
                        // Index 1 is the flow status and index 2 the current step. Index 0, the
                        // process id, is not used here.
                        String[] strs_Readonle = _strRead_Readonle.Split('|');

                        _strFlowStatus = strs_Readonle[1].ToString();
                        _strCurFlowStep = strs_Readonle[2].ToString();

                        strs_Readonle = null;
                    }
                    // The actor's task status on this bill: 已提交, 未提交, "" when the reader gets no
                    // row, or "1" on an error. Only 已提交 hides buttons below.
                    _strtStepTaskStatus = tmpEipWorkFlow.getFlowProcTaskStatus(_strBillID, _strActorid);


                }

                tmpEipWorkFlow = null;

                string tmpBtnText = "";

                // An empty rule splits into one empty name that matches no case. Then only Close,
                // and Track when the status is not 草稿, are rendered.
                string[] tmpStepNames_BtnShow = tmpStr.Split('|');

                // The Close button always comes first and closes the browser window through
                // self.close().
                tmpBtnText = "<input type=\"button\" name=\"btnClose\"  value=\"关闭\" id=\"btnClose\" class=\"button\" onclick=\"javascript:self.close();\" style=\"WIDTH: 50px;display:\" > ";

                for (int i = 0; i < tmpStepNames_BtnShow.Length; i++)
                {
                    // Names are matched exactly, with no trimming. An unknown name is skipped, and
                    // a name that appears twice renders its button twice.
                    switch (tmpStepNames_BtnShow[i].ToString())
                    {
                        // Modify, Save, Delete and Process share one rule. They are hidden when
                        // the process is 已完成 or 已退回, or when the actor's task status is 已提交; with
                        // any other flow status and 未提交 they are shown.
                        case "修改":

                            //投递去显示
                            if ((_strFlowStatus == "已完成" || _strFlowStatus == "已退回" || _strtStepTaskStatus == "已提交"))
                            { }
                            else
                            {
                                tmpBtnText = tmpBtnText + "   <input type=\"button\" name=\"btnModify\" value=\"修改\" id=\"btnModify\" class=\"button\" onclick=\"javascript:fn_modify();\" style=\"WIDTH:50px;display:\" > ";
                            }
                            break;

                        case "保存":
                            if (_strFlowStatus == "已完成" || _strFlowStatus == "已退回" || _strtStepTaskStatus == "已提交")
                            { }
                            else
                            {
                                tmpBtnText = tmpBtnText + "   <input type=\"button\" name=\"btnSave\" value=\"保存\" id=\"btnSave\" class=\"button\" onclick=\"javascript:fn_save();\" style=\"WIDTH:50px;display:\" > ";
                            }
                            break;

                        case "删除":
                            if (_strFlowStatus == "已完成" || _strFlowStatus == "已退回" || _strtStepTaskStatus == "已提交")
                            { }
                            else
                            {
                                // The flow id is written into the fn_del call without quotes,
                                // while the feedback and print calls quote the bill id. A null
                                // flow id throws at ToString, and the whole bar becomes "1".
                                tmpBtnText = tmpBtnText + "   <input type=\"button\" name=\"btnDel\" value=\"删除\" id=\"btnDel\" class=\"button\" onclick=\"javascript:fn_del(" + _strFlowID.ToString() + ");\" style=\"WIDTH:50px;display:\" > ";
                            }

                            break;

                        case "处理":

                            //投递去显示
                            if (_strFlowStatus == "已完成" || _strFlowStatus == "已退回" || _strtStepTaskStatus == "已提交")
                            { }
                            else
                            {
                                tmpBtnText = tmpBtnText + "<input type=\"button\" name=\"btnSubmit\" value=\"处理\" id=\"btnSubmit\" class=\"button\" onclick=\"javascript:fn_submit();\" style=\"WIDTH:50px;display:\"> ";
                            }

                            break;
                        // Feedback and Print are added whatever the statuses are. Both pass the
                        // bill id as a quoted string to the page's script functions.
                        case "反馈":
                        
                                //投递去显示
                            tmpBtnText = tmpBtnText + "<input type=\"button\" name=\"btnFeedBack\" value=\"反馈\" id=\"btnFeedBack\" class=\"button\" onclick=\"javascript:fn_feedback('" + _strBillID.ToString() + "');\" style=\"WIDTH:50px;display:\"> ";
                            
                            break;
                        case "打印":
                            //投递去显示
                            tmpBtnText = tmpBtnText + "<input type=\"button\" name=\"btnPrint\" value=\"打印\" id=\"btnPrint\" class=\"button\" onclick=\"javascript:fn_print('" + _strBillID.ToString() + "');\" style=\"WIDTH:50px;display:\"> ";

                            break;
                    }
                }

                //判断草稿后不显示跟踪
                if (_strFlowStatus == "草稿")
                {
                }
                else
                {

                    // Track is added for every flow status except 草稿, including the empty status
                    // when no bill or process was found. It passes the flow id as a quoted string.
                    tmpBtnText = tmpBtnText + "<input type=\"button\" name=\"btnTrack\" value=\"跟踪\" id=\"btnTrack\" class=\"button\" onclick=\"javascript:fn_track('" + _strFlowID.ToString() + "');\" style=\"WIDTH:50px;display:\"> ";

                }


                // The button HTML replaces the rule text as the return value.
                tmpStr = tmpBtnText;

                tmpStepNames = null;
                tmpStepNames_Btn = null;
                tmpStepNames_BtnShow = null;
            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "读取流程操作工具条出错![" + ex.Source + "][" + ex.Message + "]workflowname_key:[" + _strWorkflowName_Key + "]stepname:[" + _strStepname + "]flowid:[" + _strFlowID + "]billid:[" + _strBillID + "]");
                _errmsg = " GetFlowModelBtnShow函数错误:" + ex.Message;
                // Any exception, such as a null argument reaching ToString, makes the result "1"
                // instead of HTML, so callers must check for that value before writing it into a
                // page.
                tmpStr = "1";
            }


            return tmpStr;
        }

        /// <summary>
        /// 读取流程模型，根据步骤取步骤工具角色
        /// </summary>
        /// <param name="_strWorkflowName_Key">工作流英文名称</param>
        /// <param name="_strStepname">步骤名称</param>
        /// <returns>返回流程模型信息类</returns>
        public string GetFlowModelRole(string _strWorkflowName_Key, string _strStepname)
        {
            // 读取流程模型，返回以逗号分隔的步骤名称
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";
            // Same lookup as GetFlowModelBtnRole, but over operator_roles. Returns the step's role
            // entry, "" when the step is not in the model, or "1" on an error.
            try
            {
                EipWorkFlow tmpEipWorkFlow = new EipWorkFlow();

                tmpEipWorkFlow.GetFlowModel(_strWorkflowName_Key);

                string[] tmpStepNames = tmpEipWorkFlow.stepname.ToString().Split(',');

                string[] tmpStepNames_Btn_Role = tmpEipWorkFlow.operator_roles.ToString().Split(',');

                for (int i = 0; i < tmpStepNames.Length; i++)
                {
                    // Exact match with no trimming, and the first step with that name wins.
                    if (tmpStepNames[i].ToString() == _strStepname)
                    {
                        tmpStr = tmpStepNames_Btn_Role[i].ToString();
                        break;
                    }
                }

                tmpStepNames = null;
                tmpStepNames_Btn_Role = null;
                tmpEipWorkFlow = null;
            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "读取模型步骤工具权限出错![" + ex.Source + "][" + ex.Message + "]workflowname_key:[" + _strWorkflowName_Key + "]stepname:[" + _strStepname + "]");
                _errmsg = " GetFlowModelRole函数错误:" + ex.Message;
                tmpStr = "1";
            }
            return tmpStr;
        }

        /// <summary>
        /// 读取流程模型，根据取第一步骤步骤名称
        /// </summary>
        /// <param name="_strWorkflowName_Key">工作流英文名称</param>
        /// <returns>返回流程模型</returns>
        public EipWorkFlow GetFlowModelFirstStepName(string _strWorkflowName_Key)
        {
            // 读取流程模型，返回以逗号分隔的步骤名称
            // 将字符串以相应的分隔符,分隔成字符串数组

            string tmpStr = "";

            // Returns the temporary model instance itself, with stepname, step_type and steporder
            // cut down to the first step's values. Other lists, such as wsid and operator_roles,
            // keep every step and a trailing comma.
            EipWorkFlow tmpEipWorkFlow = null;

            try
            {
                tmpEipWorkFlow = new EipWorkFlow();

                tmpEipWorkFlow.GetFlowModel(_strWorkflowName_Key);

                string[] tmpStepNames = tmpEipWorkFlow.stepname.ToString().Split(',');
                // Split returns at least one element, so this test passes even for an empty list.
                // With no steps the first element is "", and the three fields become empty strings
                // rather than null.
                if (tmpStepNames.Length > 0)
                {
                    // Index 0 is the lowest steporder, because GetFlowModel reads its rows in
                    // ascending steporder.
                    tmpEipWorkFlow.stepname = tmpStepNames[0].ToString();
                }

                string[] tmpStepNames_Btn = tmpEipWorkFlow.step_type.ToString().Split(',');
                if (tmpStepNames_Btn.Length > 0)
                {
                    tmpEipWorkFlow.step_type = tmpStepNames_Btn[0].ToString();
                }

                string[] tmpSteporders = tmpEipWorkFlow.steporder.ToString().Split(',');
                if (tmpSteporders.Length > 0)
                {
                    tmpEipWorkFlow.steporder = tmpSteporders[0].ToString();
                }

                tmpStepNames = null;
                tmpStepNames_Btn = null;
                tmpSteporders = null;
            }
            catch (Exception ex)
            {
                // tmpStr is still empty at this point, so the step name in the log entry is blank.
                Log.addErrLog("流程模型", "读取流程模型第一步骤出错![" + ex.Source + "][" + ex.Message + "]workflowname_key:[" + _strWorkflowName_Key + "]stepname:[" + tmpStr + "]");
                _errmsg = " GetFlowModelFirstStepName函数错误:" + ex.Message;
                tmpStr = "1";
            }
            return tmpEipWorkFlow;
        }

        /// <summary>
        /// 读取流程模型，根据当前步骤名称取下一步骤名称
        /// </summary>
        /// <param name="_strWorkflowName_Key">工作流英文名称</param>
        /// <param name="_strStepname">步骤名称</param>
        /// <returns>返回流程模型的当前步骤的下一步骤名称</returns>
        public string GetFlowModelNextStepName(string _strWorkflowName_Key, string _strStepname)
        {
            // 读取流程模型，返回以逗号分隔的步骤名称
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";

            // Returns the step after the given one, 完成 after the last step, "" when the step is
            // not in the model, or "1" on an error.
            try
            {
                EipWorkFlow tmpEipWorkFlow = new EipWorkFlow();

                tmpEipWorkFlow.GetFlowModel(_strWorkflowName_Key);


                string[] tmpStepNames = tmpEipWorkFlow.stepname.ToString().Split(',');

                // The bound Length - 1 skips the empty element that the trailing comma leaves.
                for (int i = 0; i < tmpStepNames.Length - 1; i++)
                {
                    if (tmpStepNames[i].ToString() == _strStepname)
                    {
                        // Example with "A,B,C," (length 4): at A, i+1 = 1 < 3 gives B; at C, i+1 =
                        // 3 is not below 3, so the result is 完成. The 完成 branch has no break, but a
                        // later item can match only if the name repeats.
                        if (i + 1 < tmpStepNames.Length - 1)
                        { tmpStr = tmpStepNames[i + 1].ToString(); break; }

                        else
                        { tmpStr = "完成"; }
                    }
                }

                tmpStepNames = null;
                tmpEipWorkFlow = null;
            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "读取流程模型下一步骤出错![" + ex.Source + "][" + ex.Message + "]workflowname_key:[" + _strWorkflowName_Key + "]stepname:[" + _strStepname + "]");
                _errmsg = " GetFlowModelNextStepName函数错误:" + ex.Message;
                tmpStr = "1";
            }
            return tmpStr;
        }

        /// <summary>
        /// 读取流程模型，根据当前步骤的人员actorid取登录名、部门名称和部门编码
        /// </summary>
        /// <param name="_actorid"></param>
        /// <returns></returns>
        public string GetFlowModelCurStepUserLoginName(string _actorid)
        {
            // Returns "login_name,department_name,department_no" for the employee whose ue_id
            // equals the actor id, "" when none matches, or "1" on an error. A comma inside any of
            // these values would shift the positions when a caller splits the result.
            string tmpStr = "";

            try
            {
                db_ini();

                tmpSQL = "SELECT login_name,department_name,department_no FROM eip_united_employee_view where ue_id = @ue_id  ";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@ue_id", _actorid ?? "");

                myreader = myCmd.ExecuteReader();

                tmpStr = "";

                // Only the first matching employee is read.
                if (myreader.Read())
                {

                    tmpStr = myreader["login_name"].ToString() + "," + myreader["department_name"].ToString() + "," + myreader["department_no"].ToString();
                }

                closeDB();

            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "读取流程步骤人员用户名，出错![" + ex.Source + "][" + ex.Message + "]_actorid:[" + _actorid + "]");
                _errmsg = " GetFlowModelCurStepUserLoginName函数错误:" + ex.Message;
                tmpStr = "1";
            }


            return tmpStr;
        }

        /// <summary>
        /// 读取流程模型，多人步骤任务会签完成标志
        /// </summary>
        /// <param name="_strBillid"></param>
        /// <param name="_strStepname"></param>
        /// <returns></returns>
        public string GetFlowModelMulStepIsFinish(string _strBillid, string _strStepname)
        {
            // 读取流程模型，返回以逗号分隔的步骤角色
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";

            // Reports whether every task of the step on the bill is done. The result is "false" at
            // the first 未完成 task, "true" when rows exist and none is 未完成, "" when there are no
            // rows, and "1" on an error.
            try
            {
                db_ini();

                tmpSQL = "select task_status from eip_workflow_process_task where stepname =@stepname and billid=@billid  ";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@stepname", _strStepname ?? "");
                myCmd.Parameters.AddWithValue("@billid", _strBillid ?? "");

                myreader = myCmd.ExecuteReader();

                tmpStr = "";

                // Example: a first row with any other status sets "true", then a second row with
                // 未完成 sets "false" and stops the loop. A NULL status reads as "" and counts as
                // done.
                while (myreader.Read())
                {
                    if (myreader["task_status"].ToString() == "未完成")
                    {
                        tmpStr = "false";
                        break;
                    }

                    tmpStr = "true";
                }

                closeDB();
            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "多人步骤任务会签完成标志,出错![" + ex.Source + "][" + ex.Message + "]billid:[" + _strBillid + "]");
                _errmsg = " GetFlowModelMulStepIsFinish函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }


        /// <summary>
        /// 读取流程审批意见公共函数
        /// </summary>
        /// <param name="_strWpid"></param>
        /// <returns></returns>
        public string GetFlowProcIdea(string _strWpid)
        {
            // Unlike the other methods, this one has no try/catch, so a connection or query
            // failure reaches the caller as an exception instead of "1".
            db_ini();
            StringBuilder tmpAll = new StringBuilder();
            // Builds an HTML table of approval opinions for one process, one row per qualifying
            // task, starting with a bold heading.
            tmpAll.Append("<b>审批意见：</b><br><table id=\"TBn0xxx\" bordercolor=\"#1e51aa\" cellspacing=\"0\" cellpadding=\"0\" width=\"100%\" border=\"0\">");

            // Tasks still 未完成 and tasks without a description are left out. Rows are ordered
            // oldest first by actor_date.
            myCmd.CommandText = "SELECT stepname,actorname,actor_date,description,dptname FROM eip_workflow_process_task WHERE task_status<>'未完成'   and description is not null and (wpid = @wpid)  ORDER BY actor_date   ";
            myCmd.Parameters.AddWithValue("@wpid", _strWpid ?? "");

            myreader = myCmd.ExecuteReader();
            int i = 0;
            while (myreader.Read())
            {
                i++;
                tmpAll.Append("<tr >");
                // The first row uses the line11 and line1 classes, and later rows use td_title or
                // no class, so the first row is styled differently from the rest.
                if (i > 1)
                {
                    tmpAll.Append("<td height=\"22\" align=\"center\" class=\"td_title\"  width=\"15%\">");
                }
                else
                {
                    tmpAll.Append("<td height=\"22\" align=\"center\" class=\"line11\" width=\"15%\">");
                }
                // Every database value is HTML-encoded before it is inserted, so the opinion text
                // and names cannot add markup to the page.
                tmpAll.Append("【" + HttpUtility.HtmlEncode(myreader["stepname"].ToString()) + "】&nbsp;&nbsp;</td>");
                if (i > 1)
                {
                    tmpAll.Append("<td width=\"55%\" >&nbsp;&nbsp;");
                    tmpAll.Append(HttpUtility.HtmlEncode(myreader["description"].ToString()));
                    tmpAll.Append("&nbsp;</td>");
                }
                else
                {
                    tmpAll.Append("<td width=\"55%\" class=\"line1\">&nbsp;&nbsp;");
                    tmpAll.Append(HttpUtility.HtmlEncode(myreader["description"].ToString()));
                    tmpAll.Append("&nbsp;</td>");
                }
                if (i > 1)
                {
                    tmpAll.Append("<td width=\"30%\" >");
                    tmpAll.Append("【" + HttpUtility.HtmlEncode(myreader["actor_date"].ToString()) + "】&nbsp;&nbsp;");
                    // Department and actor name are joined with an underscore and encoded
                    // together.
                    tmpAll.Append("【" + HttpUtility.HtmlEncode(myreader["dptname"].ToString() + "_" + myreader["actorname"].ToString()) + "】&nbsp;</td>");
                }
                else
                {
                    tmpAll.Append("<td width=\"30%\" class=\"line1\">");
                    tmpAll.Append("【" + HttpUtility.HtmlEncode(myreader["actor_date"].ToString()) + "】&nbsp;&nbsp;");
                    tmpAll.Append("【" + HttpUtility.HtmlEncode(myreader["dptname"].ToString() + "_" + myreader["actorname"].ToString()) + "】&nbsp;</td>");
                }
                tmpAll.Append("</tr>");
            }
            tmpAll.Append("</table>");
            closeDB();
            // With no qualifying tasks, the result is just the heading and an empty table.
            return tmpAll.ToString();
        }


        /// <summary>
        /// 读取流程模型，根据表单ID，判断该步骤是多人审批时未完成的人员
        /// </summary>
        /// <param name="_strBillid"></param>
        /// <param name="_strStepOrder"></param>
        /// <returns></returns>
        public string GetFlowModelMulStepFinishStatus(string _strBillid, string _strStepOrder)
        {
            // 读取流程模型，返回以逗号分隔的步骤角色
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";

            // Lists who has not finished earlier multi-person steps of the bill. Each pending task
            // becomes "step:department_actor;" with the final semicolon kept; the result is ""
            // when nothing is pending and "1" on an error.
            try
            {
                db_ini();

                // steporder < @steporder limits the query to steps before the given order. Only
                // tasks marked 多人步骤 and still 未完成 are returned.
                tmpSQL = "select stepname,dptname,actorname from eip_workflow_process_task where steporder <@steporder and is_single_step='多人步骤'  and billid=@billid and task_status='未完成' ";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@steporder", _strStepOrder ?? "");
                myCmd.Parameters.AddWithValue("@billid", _strBillid ?? "");

                myreader = myCmd.ExecuteReader();

                tmpStr = "";

                while (myreader.Read())
                {
                    // Example: two pending tasks on step S1 in departments D1 and D2 give
                    // "S1:D1_X;S1:D2_Y;".
                    tmpStr = tmpStr + myreader["stepname"].ToString() + ":" + myreader["dptname"].ToString() + "_" + myreader["actorname"].ToString() + ";";
                }

                closeDB();

            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "多人步骤任务会签完成标志,出错![" + ex.Source + "][" + ex.Message + "]billid:[" + _strBillid + "]");
                _errmsg = " GetFlowModelMulStepFinishStatus函数错误:" + ex.Message;
                tmpStr = "1";
            }


            return tmpStr;
        }


        /// <summary>
        /// 读取流程模型，根据步骤名称；判断是否允许退回，是否为单人步骤
        /// </summary>
        /// <param name="_strWorkflowName_Key"></param>
        /// <param name="_strStepname"></param>
        /// <returns></returns>
        public string GetFlowModelCurStepStatus(string _strWorkflowName_Key, string _strStepname)
        {
            // 读取流程模型，返回以逗号分隔的步骤角色
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";

            // Returns "back_stepname,step_type,steporder" for the first step row matching the
            // workflow key and step name, "" when none matches, or "1" on an error.
            try
            {
                db_ini();

                // Both filters use like, so a % or _ in either argument acts as a wildcard. This
                // query reads the eip_workflow_step table directly, not the view GetFlowModel
                // uses.
                tmpSQL = "SELECT is_allow_back,back_stepname,step_type,steporder FROM eip_workflow_step where workflowname_key like @workflowname_key and stepname like @stepname ";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@workflowname_key", _strWorkflowName_Key ?? "");
                myCmd.Parameters.AddWithValue("@stepname", _strStepname ?? "");

                myreader = myCmd.ExecuteReader();

                tmpStr = "";

                if (myreader.Read())
                {

                    // Callers split this result on commas, so the three values must not contain a
                    // comma themselves.
                    tmpStr = myreader["back_stepname"].ToString() + "," + myreader["step_type"].ToString() + "," + myreader["steporder"].ToString();
                }

                closeDB();

            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "读取流程当前步骤是否可退回，是否为单人步骤出错![" + ex.Source + "][" + ex.Message + "]workflowname_key:[" + _strWorkflowName_Key + "]stepname:[" + _strStepname + "]");
                _errmsg = " GetFlowModelCurStepStatus函数错误:" + ex.Message;
                tmpStr = "1";
            }


            return tmpStr;
        }


        /// <summary>
        /// 读取流程模型，根据部门编码取步骤角色所属用户清单
        /// </summary>
        /// <param name="_strWorkflowName_Key">工作流英文名称</param>
        /// <param name="_strStepname">步骤名称</param>
        /// <param name="_strDepartmentNo">部门编码</param>
        /// <returns>返回流程模型信息类</returns>
        public string GetFlowModelRoleUserList(string _strWorkflowName_Key, string _strStepname, string _strDepartmentNo)
        {
            // 读取流程模型，返回以逗号分隔的步骤角色
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";
            // Works in two phases. First it takes the step's entry from operator_roles through the
            // model, then it lists employees of the given department whose employee_duty is one of
            // those roles.
            try
            {
                EipWorkFlow tmpEipWorkFlow = new EipWorkFlow();

                tmpEipWorkFlow.GetFlowModel(_strWorkflowName_Key);

                string[] tmpStepNames = tmpEipWorkFlow.stepname.ToString().Split(',');

                string[] tmpStepNames_Btn_Role = tmpEipWorkFlow.operator_roles.ToString().Split(',');

                for (int i = 0; i < tmpStepNames.Length; i++)
                {
                    // Exact match with no trimming. If the step is not found, the role string
                    // stays "".
                    if (tmpStepNames[i].ToString() == _strStepname)
                    {
                        tmpStr = tmpStepNames_Btn_Role[i].ToString();
                        break;
                    }
                }

                tmpStepNames = null;
                tmpStepNames_Btn_Role = null;
                tmpEipWorkFlow = null;

                // GetFlowModel already closed the temporary instance's connection, so this opens a
                // separate connection on the current instance for the employee query.
                db_ini();

                tmpSQL = "select ue_id,login_name,employee_name,department_name,department_no ,employee_duty from eip_united_employee_view  ";

                // Wrapping both sides in '|' makes like match whole entries only. Example: roles
                // "R1|R2" become '|R1|R2|', which contains '|R2|' for duty R2 but not '|R|' for
                // duty R. A NULL duty makes the pattern NULL and never matches, and an empty role
                // string matches only an empty duty.
                tmpSQL = tmpSQL + "where department_no=@department_no and '|' + @roles + '|' like '%|'+employee_duty+'|%'  ";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@department_no", _strDepartmentNo ?? "");
                myCmd.Parameters.AddWithValue("@roles", tmpStr ?? "");

                myreader = myCmd.ExecuteReader();

                tmpStr = "";

                while (myreader.Read())
                {
                    // Each employee becomes "ue_id|employee_name," and the final comma is removed
                    // below, so two matches read "1|X,2|Y": pairs are separated by commas, and
                    // fields inside a pair by '|'.
                    tmpStr = tmpStr + myreader["ue_id"].ToString() + "|" + myreader["employee_name"].ToString() + ",";
                }

                closeDB();

                // The trim runs only when something was found, because Substring with a length of
                // -1 on an empty string would throw.
                if (tmpStr != "") tmpStr = tmpStr.Substring(0, tmpStr.Length - 1);

            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "读取用户所在部门流程模型步骤角色用户清单出错![" + ex.Source + "][" + ex.Message + "]workflowname_key:[" + _strWorkflowName_Key + "]stepname:[" + _strStepname + "]DepartmentNo[" + _strDepartmentNo + "]");
                _errmsg = " GetFlowModelRoleUserList函数错误:" + ex.Message;
                tmpStr = "1";
            }
            return tmpStr;

        }


        /// <summary>
        /// 读取流程模型，
        /// 根据步骤取步骤角色所属用户清单
        /// </summary>
        /// <param name="_strWorkflowName_Key">工作流英文名称</param>
        /// <param name="_strStepname">步骤名称</param>
        /// <returns>返回流程模型信息类</returns>
        public string GetFlowModelRoleUserList(string _strWorkflowName_Key, string _strStepname)
        {
            // 读取流程模型，返回以逗号分隔的步骤角色
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";
            // Same as the overload above but without the department filter, so employees of every
            // department who hold one of the step's roles are listed in the same
            // "ue_id|employee_name" format.
            try
            {
                EipWorkFlow tmpEipWorkFlow = new EipWorkFlow();

                tmpEipWorkFlow.GetFlowModel(_strWorkflowName_Key);

                string[] tmpStepNames = tmpEipWorkFlow.stepname.ToString().Split(',');

                string[] tmpStepNames_Btn_Role = tmpEipWorkFlow.operator_roles.ToString().Split(',');

                for (int i = 0; i < tmpStepNames.Length; i++)
                {
                    if (tmpStepNames[i].ToString() == _strStepname)
                    {
                        tmpStr = tmpStepNames_Btn_Role[i].ToString();
                        break;
                    }
                }

                tmpStepNames = null;
                tmpStepNames_Btn_Role = null;
                tmpEipWorkFlow = null;

                db_ini();

                tmpSQL = "select ue_id,login_name,employee_name,department_name,department_no ,employee_duty from eip_united_employee_view  ";

                // Same whole-entry role match as the department overload, described there.
                tmpSQL = tmpSQL + "where  '|' + @roles + '|' like '%|'+employee_duty+'|%'  ";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@roles", tmpStr ?? "");

                myreader = myCmd.ExecuteReader();

                tmpStr = "";

                while (myreader.Read())
                {
                    tmpStr = tmpStr + myreader["ue_id"].ToString() + "|" + myreader["employee_name"].ToString() + ",";
                }

                closeDB();

                if (tmpStr != "") tmpStr = tmpStr.Substring(0, tmpStr.Length - 1);

            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "读取用户所有部门流程模型步骤角色用户清单出错![" + ex.Source + "][" + ex.Message + "]workflowname_key:[" + _strWorkflowName_Key + "]stepname:[" + _strStepname + "]");
                _errmsg = " GetFlowModelRoleUserList函数错误:" + ex.Message;
                tmpStr = "1";
            }
            return tmpStr;

        }
        /// <summary>
        /// 读取流程模型，根据部门编码取步骤角色所属用户
        /// </summary>
        /// <param name="_strWorkflowName_Key">工作流英文名称</param>
        /// <param name="_strStepname">步骤名称</param>
        /// <param name="_strDepartmentNo">部门编码</param>
        /// <returns>返回流程模型信息类</returns>
        public string GetFlowModelRoleUserLeader(string _strWorkflowName_Key, string _strStepname, string _strDepartmentNo)
        {
            // 读取流程模型，返回以逗号分隔的步骤角色
            // 将字符串以相应的分隔符,分隔成字符串数组
            string tmpStr = "";

            // Like the department overload of GetFlowModelRoleUserList, but returns at most one
            // "ue_id|employee_name" pair, or "" when no employee matches and "1" on an error.
            try
            {
                EipWorkFlow tmpEipWorkFlow = new EipWorkFlow();

                tmpEipWorkFlow.GetFlowModel(_strWorkflowName_Key);

                string[] tmpStepNames = tmpEipWorkFlow.stepname.ToString().Split(',');

                string[] tmpStepNames_Btn_Role = tmpEipWorkFlow.operator_roles.ToString().Split(',');

                for (int i = 0; i < tmpStepNames.Length; i++)
                {
                    if (tmpStepNames[i].ToString() == _strStepname)
                    {
                        tmpStr = tmpStepNames_Btn_Role[i].ToString();
                        break;
                    }
                }

                tmpStepNames = null;
                tmpStepNames_Btn_Role = null;
                tmpEipWorkFlow = null;

                db_ini();

                // top 1 with order by employee_no picks the matching employee that sorts first by
                // employee_no, so repeated calls return the same person while the data stays
                // unchanged.
                tmpSQL = "select  top 1 ue_id,login_name,employee_name,department_name,department_no ,employee_duty from eip_united_employee_view  ";

                tmpSQL = tmpSQL + "where  department_no=@department_no and  '|' + @roles + '|' like '%|'+employee_duty+'|%' order by employee_no  ";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@department_no", _strDepartmentNo ?? "");
                myCmd.Parameters.AddWithValue("@roles", tmpStr ?? "");

                myreader = myCmd.ExecuteReader();

                tmpStr = "";

                if (myreader.Read())
                {
                    // The comma added here is trimmed below, which leaves the single pair without
                    // a separator.
                    tmpStr = tmpStr + myreader["ue_id"].ToString() + "|" + myreader["employee_name"].ToString() + ",";
                }

                closeDB();

                if (tmpStr != "") tmpStr = tmpStr.Substring(0, tmpStr.Length - 1);

            }
            catch (Exception ex)
            {
                Log.addErrLog("流程模型", "读取流程模型步骤角色用户所在部门默认用户清单出错![" + ex.Source + "][" + ex.Message + "]workflowname_key:[" + _strWorkflowName_Key + "]stepname:[" + _strStepname + "]");
                _errmsg = " GetFlowModelRoleUserLeader函数错误:" + ex.Message;
                tmpStr = "1";
            }
            return tmpStr;

        }
        #region 工作流引擎数据库函数

        /// <summary>
		/// 创建流程进程
		/// </summary>
		/// <param name="_strSQL">sql语句</param>
		public string CreateFlowProc(string _strSQL)
        {
            // Inserts a process record through eip_workflow_processInsProc. Returns "" on success
            // and "1" on any error, including malformed input.
            string tmpStr = "";

            try
            {
                string _strWMID = "";
                string _strPROCESS_NAME = "";
                string _strREQER_ID = "";
                string _strREQER_NAME = "";
                string _strREQER_DATE = "";
                string _strFINISH_DATE = "";
                string _strMODIFY_DATE = "";
                string _strWORKFLOW_NAME = "";
                string _strWORKFLOW_NAME_KEY = "";
                string _strDPTID = "";
                string _strDPTNAME = "";
                string _strCOMPANYID = "";
                string _strCOMPANYNAME = "";
                string _strFLOWSTATUS = "";
                string _strCURFLOWSTEP = "";
                string _strBILLID = "";
                string _strWPIDKEY = "";
                

                // _strSQL is a comma-separated record of 17 values in fixed order: wmid, process
                // name, requester id, name and date, finish and modify dates, workflow name and
                // key, department id and name, company id and name, flow status, current step,
                // bill id and process id. A value containing a comma would shift every field after
                // it.
                string[] strs = _strSQL.Split(',');

                // Split returns at least one element, so this test passes for any string. Fewer
                // than 17 items makes an index throw, which the catch turns into "1".
                if (strs.Length > 0)
                {
                    _strWMID = strs[0].ToString();
                    _strPROCESS_NAME = strs[1].ToString();
                    _strREQER_ID = strs[2].ToString();
                    _strREQER_NAME = strs[3].ToString();
                    _strREQER_DATE = strs[4].ToString();
                    _strFINISH_DATE = strs[5].ToString();
                    _strMODIFY_DATE = strs[6].ToString();
                    _strWORKFLOW_NAME = strs[7].ToString();
                    _strWORKFLOW_NAME_KEY = strs[8].ToString();
                    _strDPTID = strs[9].ToString();
                    _strDPTNAME = strs[10].ToString();
                    _strCOMPANYID = strs[11].ToString();
                    _strCOMPANYNAME = strs[12].ToString();
                    _strFLOWSTATUS = strs[13].ToString();
                    _strCURFLOWSTEP = strs[14].ToString();
                    _strBILLID = strs[15].ToString();
                    _strWPIDKEY = strs[16].ToString();
                }

                strs = null;

                db_ini();

                myCmd.Parameters.Clear();

                // db_ini leaves the command as text, so the type is switched before the procedure
                // name is set.
                myCmd.CommandType = CommandType.StoredProcedure;

                myCmd.CommandText = "eip_workflow_processInsProc";

                // The process id is the last field of the input but is bound first. Parameter
                // names, not their order, decide what the procedure receives.
                myCmd.Parameters.Add("@wpid", SqlDbType.VarChar); myCmd.Parameters["@wpid"].Value = _strWPIDKEY;
                // int.Parse throws on an empty or non-numeric wmid, reqer_id, dptid or companyid,
                // so those four fields must be integers. The dates are passed as plain text.
                myCmd.Parameters.Add("@wmid", SqlDbType.Int); myCmd.Parameters["@wmid"].Value = int.Parse(_strWMID);
                myCmd.Parameters.Add("@process_name", SqlDbType.VarChar); myCmd.Parameters["@process_name"].Value = _strPROCESS_NAME;
                myCmd.Parameters.Add("@reqer_id", SqlDbType.Int); myCmd.Parameters["@reqer_id"].Value = int.Parse(_strREQER_ID);
                myCmd.Parameters.Add("@reqer_name", SqlDbType.VarChar); myCmd.Parameters["@reqer_name"].Value = _strREQER_NAME;
                myCmd.Parameters.Add("@reqer_date", SqlDbType.VarChar); myCmd.Parameters["@reqer_date"].Value = _strREQER_DATE;
                myCmd.Parameters.Add("@finish_date", SqlDbType.VarChar); myCmd.Parameters["@finish_date"].Value = _strFINISH_DATE;
                myCmd.Parameters.Add("@modify_date", SqlDbType.VarChar); myCmd.Parameters["@modify_date"].Value = _strMODIFY_DATE;
                myCmd.Parameters.Add("@workflow_name", SqlDbType.VarChar); myCmd.Parameters["@workflow_name"].Value = _strWORKFLOW_NAME;
                myCmd.Parameters.Add("@workflow_name_key", SqlDbType.VarChar); myCmd.Parameters["@workflow_name_key"].Value = _strWORKFLOW_NAME_KEY;
                myCmd.Parameters.Add("@dptid", SqlDbType.Int); myCmd.Parameters["@dptid"].Value = int.Parse(_strDPTID);
                myCmd.Parameters.Add("@dptname", SqlDbType.VarChar); myCmd.Parameters["@dptname"].Value = _strDPTNAME;
                myCmd.Parameters.Add("@companyid", SqlDbType.Int); myCmd.Parameters["@companyid"].Value = int.Parse(_strCOMPANYID);
                myCmd.Parameters.Add("@company_name", SqlDbType.VarChar); myCmd.Parameters["@company_name"].Value = _strCOMPANYNAME;
                myCmd.Parameters.Add("@flowstatus", SqlDbType.VarChar); myCmd.Parameters["@flowstatus"].Value = _strFLOWSTATUS;
                myCmd.Parameters.Add("@curflowstep", SqlDbType.VarChar); myCmd.Parameters["@curflowstep"].Value = _strCURFLOWSTEP;
                myCmd.Parameters.Add("@billid", SqlDbType.VarChar); myCmd.Parameters["@billid"].Value = _strBILLID;

                myCmd.ExecuteNonQuery();

                // Parameters are cleared before closeDB disposes the command.
                myCmd.Parameters.Clear();

                closeDB();


            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "创建流程进程出错![" + ex.Source + "][" + ex.Message + "]" + _strSQL + "");
                _errmsg = " CreateFlowProc函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;

        }

        /// <summary>
        /// 修改流程进程
        /// </summary>
        /// <param name="_strSQL"></param>
        /// <returns></returns>
        public string UpdateFlowProc(string _strSQL)
        {
            // Uses the same 17-field layout and parsing as CreateFlowProc, sent to
            // eip_workflow_processUpdProc. The same comma and integer rules apply, and the result
            // is "" on success or "1" on an error.
            string tmpStr = "";

            try
            {
                string _strWMID = "";
                string _strPROCESS_NAME = "";
                string _strREQER_ID = "";
                string _strREQER_NAME = "";
                string _strREQER_DATE = "";
                string _strFINISH_DATE = "";
                string _strMODIFY_DATE = "";
                string _strWORKFLOW_NAME = "";
                string _strWORKFLOW_NAME_KEY = "";
                string _strDPTID = "";
                string _strDPTNAME = "";
                string _strCOMPANYID = "";
                string _strCOMPANYNAME = "";
                string _strFLOWSTATUS = "";
                string _strCURFLOWSTEP = "";
                string _strBILLID = "";

                string _strWPIDKEY = "";
                

                // The process id at index 16 identifies the record to update; the other 16 values
                // are passed to the procedure alongside it.
                string[] strs = _strSQL.Split(',');
                if (strs.Length > 0)
                {
                    _strWMID = strs[0].ToString();
                    _strPROCESS_NAME = strs[1].ToString();
                    _strREQER_ID = strs[2].ToString();
                    _strREQER_NAME = strs[3].ToString();
                    _strREQER_DATE = strs[4].ToString();
                    _strFINISH_DATE = strs[5].ToString();
                    _strMODIFY_DATE = strs[6].ToString();
                    _strWORKFLOW_NAME = strs[7].ToString();
                    _strWORKFLOW_NAME_KEY = strs[8].ToString();
                    _strDPTID = strs[9].ToString();
                    _strDPTNAME = strs[10].ToString();
                    _strCOMPANYID = strs[11].ToString();
                    _strCOMPANYNAME = strs[12].ToString();
                    _strFLOWSTATUS = strs[13].ToString();
                    _strCURFLOWSTEP = strs[14].ToString();
                    _strBILLID = strs[15].ToString();
                    _strWPIDKEY = strs[16].ToString();
                }
                strs = null;

                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.StoredProcedure;

                myCmd.CommandText = "eip_workflow_processUpdProc";

                myCmd.Parameters.Add("@wpid", SqlDbType.VarChar); myCmd.Parameters["@wpid"].Value = _strWPIDKEY;
                myCmd.Parameters.Add("@wmid", SqlDbType.Int); myCmd.Parameters["@wmid"].Value = int.Parse(_strWMID);
                myCmd.Parameters.Add("@process_name", SqlDbType.VarChar); myCmd.Parameters["@process_name"].Value = _strPROCESS_NAME;
                myCmd.Parameters.Add("@reqer_id", SqlDbType.Int); myCmd.Parameters["@reqer_id"].Value = int.Parse(_strREQER_ID);
                myCmd.Parameters.Add("@reqer_name", SqlDbType.VarChar); myCmd.Parameters["@reqer_name"].Value = _strREQER_NAME;
                myCmd.Parameters.Add("@reqer_date", SqlDbType.VarChar); myCmd.Parameters["@reqer_date"].Value = _strREQER_DATE;
                myCmd.Parameters.Add("@finish_date", SqlDbType.VarChar); myCmd.Parameters["@finish_date"].Value = _strFINISH_DATE;
                myCmd.Parameters.Add("@modify_date", SqlDbType.VarChar); myCmd.Parameters["@modify_date"].Value = _strMODIFY_DATE;
                myCmd.Parameters.Add("@workflow_name", SqlDbType.VarChar); myCmd.Parameters["@workflow_name"].Value = _strWORKFLOW_NAME;
                myCmd.Parameters.Add("@workflow_name_key", SqlDbType.VarChar); myCmd.Parameters["@workflow_name_key"].Value = _strWORKFLOW_NAME_KEY;
                myCmd.Parameters.Add("@dptid", SqlDbType.Int); myCmd.Parameters["@dptid"].Value = int.Parse(_strDPTID);
                myCmd.Parameters.Add("@dptname", SqlDbType.VarChar); myCmd.Parameters["@dptname"].Value = _strDPTNAME;
                myCmd.Parameters.Add("@companyid", SqlDbType.Int); myCmd.Parameters["@companyid"].Value = int.Parse(_strCOMPANYID);
                myCmd.Parameters.Add("@company_name", SqlDbType.VarChar); myCmd.Parameters["@company_name"].Value = _strCOMPANYNAME;
                myCmd.Parameters.Add("@flowstatus", SqlDbType.VarChar); myCmd.Parameters["@flowstatus"].Value = _strFLOWSTATUS;
                myCmd.Parameters.Add("@curflowstep", SqlDbType.VarChar); myCmd.Parameters["@curflowstep"].Value = _strCURFLOWSTEP;
                myCmd.Parameters.Add("@billid", SqlDbType.VarChar); myCmd.Parameters["@billid"].Value = _strBILLID;

                myCmd.ExecuteNonQuery();

                myCmd.Parameters.Clear();

                closeDB();


            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "修改流程进程信息出错![" + ex.Source + "][" + ex.Message + "]" + _strSQL + "");
                _errmsg = " UpdateFlowProc函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 修改流程进程状态
        /// </summary>
        /// <param name="_strSQL"></param>
        /// <returns></returns>
        public string UpdateFlowProcStatus(string _strSQL)
        {
            // Takes "flowstatus,curflowstep,wpid" and passes the three values to
            // eip_workflow_processUpdStatusProc. The result is "" on success and "1" on an error,
            // including input with fewer than three fields.
            string tmpStr = "";

            try
            {
                string _strFlowStatus = "";
                string _strCurFlowStep = "";
                string _strWPID = "";

                // Example: "已完成,B,W1" sends status 已完成 and step B for process W1.
                string[] strs = _strSQL.Split(',');
                if (strs.Length > 0)
                {
                    _strFlowStatus = strs[0].ToString();
                    _strCurFlowStep = strs[1].ToString();
                    _strWPID = strs[2].ToString();

                }
                strs = null;


                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.StoredProcedure;

                myCmd.CommandText = "eip_workflow_processUpdStatusProc";

                myCmd.Parameters.Add("@wpid", SqlDbType.VarChar); myCmd.Parameters["@wpid"].Value = _strWPID;
                myCmd.Parameters.Add("@flowstatus", SqlDbType.VarChar); myCmd.Parameters["@flowstatus"].Value = _strFlowStatus;
                myCmd.Parameters.Add("@curflowstep", SqlDbType.VarChar); myCmd.Parameters["@curflowstep"].Value = _strCurFlowStep;

                myCmd.ExecuteNonQuery();

                myCmd.Parameters.Clear();

                closeDB();


            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "修改流程进程状态信息出错![" + ex.Source + "][" + ex.Message + "]" + _strSQL + "");
                _errmsg = " UpdateFlowProcStatus函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 删除流程进程
        /// </summary>
        /// <param name="_strFlowID"></param>
        /// <returns></returns>
        public string DelFlowProc(string _strFlowID)
        {
            // Marks the process as deleted by setting isdel=1 instead of removing the row.
            // GetFlowProc does not filter on isdel, so it still returns a marked process.
            string tmpStr = "";

            try
            {
                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = "update eip_workflow_process set isdel=1 where wpid=@wpid";
                // A null id throws at ToString and is reported as "1".
                myCmd.Parameters.AddWithValue("@wpid", _strFlowID.ToString());

                myCmd.ExecuteNonQuery();

                closeDB();

            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "删除流程进程信息出错![" + ex.Source + "][" + ex.Message + "]FlowID:" + _strFlowID + "");
                _errmsg = " DelFlowProc函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 读取流程进程
        /// </summary>
        /// <param name="_strBillId"></param>
        /// <returns>_wpid|_flowstatus|_curflowstep</returns>
        public string GetFlowProc(string _strBillId)
        {
            // Returns "wpid|flowstatus|curflowstep" for the bill, "" when there is none, or "1" on
            // an error. GetFlowModelBtnShow splits this result on '|'.
            string tmpStr = "";

            try
            {
                db_ini();

                tmpSQL = " select wpid,flowstatus,curflowstep from eip_workflow_process where billid=@billid";

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = tmpSQL;
                myCmd.Parameters.AddWithValue("@billid", _strBillId ?? "");

                myreader = myCmd.ExecuteReader();

                // Only the first process of the bill is read. The query has no ORDER BY, so if a
                // bill has several processes, the database decides which one comes first.
                if (myreader.Read())
                {
                    tmpStr = myreader["wpid"].ToString()
                                        + "|" + myreader["flowstatus"].ToString()
                                        + "|" + myreader["curflowstep"].ToString();
                }

                closeDB();

            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "读取流程进程当前步骤出错![" + ex.Source + "][" + ex.Message + "]" + tmpSQL + "");
                _errmsg = " GetFlowProc函数错误:" + ex.Message;
                tmpStr = "1";
            }


            return tmpStr;
        }

        /// <summary>
        /// 创建进程步骤任务
        /// </summary>
        /// <param name="_strSQL"></param>
        /// <returns></returns>
        public string SetFlowProcStepTask(string _strSQL)
        {
            // Inserts a task through eip_workflow_process_taskInsProc from a 22-field
            // comma-separated record. The fields in order are: taskid, wpid, wmid, billid,
            // stepname, actor id, actor name, actor, three dates, department id and name, company
            // id and name, task status, description, approval flag, parent task, submit flag,
            // single or multi step marker, and steporder.
            string tmpStr = "";

            try
            {

                string _strTASKID = "";
                string _strWPID = "";
                string _strWMID = "";
                string _strBILLID = "";
                string _strSTEPNAME = "";
                string _strACTORID = "";
                string _strACTORNAME = "";
                string _strACTOR = "";
                string _strACTOR_DATE = "";
                string _strACPT_DATE = "";
                string _strREAD_DATE = "";
                string _strDPTID = "";
                string _strDPTNAME = "";
                string _strCOMPANYID = "";
                string _strCOMPANYNAME = "";
                string _strTASK_STATUS = "";
                string _strDESCRIPTION = "";
                string _strISAPPROVE = "";
                string _strPARENT_TASKID = "";
                string _strISSUBMIT = "";
                string _strIS_SINGLE_STEP = "";
                string _strSTEPORDER = "";

                string[] strs = _strSQL.Split(',');

                if (strs.Length > 0)
                {
                    _strTASKID = strs[0].ToString();
                    _strWPID = strs[1].ToString();
                    _strWMID = strs[2].ToString();
                    _strBILLID = strs[3].ToString();
                    _strSTEPNAME = strs[4].ToString();
                    _strACTORID = strs[5].ToString();
                    _strACTORNAME = strs[6].ToString();
                    _strACTOR = strs[7].ToString();
                    _strACTOR_DATE = strs[8].ToString();
                    _strACPT_DATE = strs[9].ToString();
                    _strREAD_DATE = strs[10].ToString();
                    _strDPTID = strs[11].ToString();
                    _strDPTNAME = strs[12].ToString();
                    _strCOMPANYID = strs[13].ToString();
                    _strCOMPANYNAME = strs[14].ToString();
                    _strTASK_STATUS = strs[15].ToString();
                    // The description sits at index 16, so a comma typed into an opinion splits it
                    // and shifts every later field, including the integer steporder.
                    _strDESCRIPTION = strs[16].ToString();
                    _strISAPPROVE = strs[17].ToString();
                    _strPARENT_TASKID = strs[18].ToString();
                    _strISSUBMIT = strs[19].ToString();
                    _strIS_SINGLE_STEP = strs[20].ToString();
                    _strSTEPORDER = strs[21].ToString();

                }

                strs = null;

                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.StoredProcedure;

                myCmd.CommandText = "eip_workflow_process_taskInsProc";

                myCmd.Parameters.Add("@taskid", SqlDbType.VarChar); myCmd.Parameters["@taskid"].Value = _strTASKID;
                myCmd.Parameters.Add("@wpid", SqlDbType.VarChar); myCmd.Parameters["@wpid"].Value = _strWPID;
                myCmd.Parameters.Add("@wmid", SqlDbType.Int); myCmd.Parameters["@wmid"].Value = int.Parse(_strWMID);
                myCmd.Parameters.Add("@billid", SqlDbType.VarChar); myCmd.Parameters["@billid"].Value = _strBILLID;
                myCmd.Parameters.Add("@stepname", SqlDbType.VarChar); myCmd.Parameters["@stepname"].Value = _strSTEPNAME;
                // @actorid is typed Int but is given the string unparsed. The value is converted
                // when the command runs, so a non-numeric actor id fails at ExecuteNonQuery, still
                // inside the try.
                myCmd.Parameters.Add("@actorid", SqlDbType.Int); myCmd.Parameters["@actorid"].Value = _strACTORID;
                myCmd.Parameters.Add("@actorname", SqlDbType.VarChar); myCmd.Parameters["@actorname"].Value = _strACTORNAME;
                myCmd.Parameters.Add("@actor", SqlDbType.VarChar); myCmd.Parameters["@actor"].Value = _strACTOR;
                myCmd.Parameters.Add("@actor_date", SqlDbType.VarChar); myCmd.Parameters["@actor_date"].Value = _strACTOR_DATE;
                myCmd.Parameters.Add("@acpt_date", SqlDbType.VarChar); myCmd.Parameters["@acpt_date"].Value = _strACPT_DATE;
                myCmd.Parameters.Add("@read_date", SqlDbType.VarChar); myCmd.Parameters["@read_date"].Value = _strREAD_DATE;
                myCmd.Parameters.Add("@dptid", SqlDbType.Int); myCmd.Parameters["@dptid"].Value = int.Parse(_strDPTID);
                myCmd.Parameters.Add("@dptname", SqlDbType.VarChar); myCmd.Parameters["@dptname"].Value = _strDPTNAME;
                myCmd.Parameters.Add("@companyid", SqlDbType.Int); myCmd.Parameters["@companyid"].Value = int.Parse(_strCOMPANYID);
                myCmd.Parameters.Add("@companyname", SqlDbType.VarChar); myCmd.Parameters["@companyname"].Value = _strCOMPANYNAME;
                myCmd.Parameters.Add("@task_status", SqlDbType.VarChar); myCmd.Parameters["@task_status"].Value = _strTASK_STATUS;
                myCmd.Parameters.Add("@description", SqlDbType.VarChar); myCmd.Parameters["@description"].Value = _strDESCRIPTION;
                myCmd.Parameters.Add("@isapprove", SqlDbType.VarChar); myCmd.Parameters["@isapprove"].Value = _strISAPPROVE;
                myCmd.Parameters.Add("@parent_taskid", SqlDbType.VarChar); myCmd.Parameters["@parent_taskid"].Value = _strPARENT_TASKID;
                myCmd.Parameters.Add("@issubmit", SqlDbType.VarChar); myCmd.Parameters["@issubmit"].Value = _strISSUBMIT;
                myCmd.Parameters.Add("@is_single_step", SqlDbType.VarChar); myCmd.Parameters["@is_single_step"].Value = _strIS_SINGLE_STEP;
                // wmid, dptid, companyid and steporder are parsed here and must be integers, or
                // the method returns "1" before anything is written.
                myCmd.Parameters.Add("@steporder", SqlDbType.Int); myCmd.Parameters["@steporder"].Value = int.Parse(_strSTEPORDER);

                myCmd.ExecuteNonQuery();

                myCmd.Parameters.Clear();

                closeDB();
            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "创建进程步骤任务出错![" + ex.Source + "][" + ex.Message + "]" + _strSQL + "");
                _errmsg = " SetFlowProcStepTask函数错误:" + ex.Message;
                tmpStr = "1";
            }


            return tmpStr;

        }

        /// <summary>
        /// 修改进程步骤状态
        /// </summary>
        /// <param name="_strSQL"></param>
        /// <returns></returns>
        public string UpdateFlowProcStepStatus(string _strSQL)
        {
            // Takes the same "flowstatus,curflowstep,wpid" input as UpdateFlowProcStatus but sends
            // it to eip_workflow_process_StepUpdProc. The result is "" on success and "1" on an
            // error.
            string tmpStr = "";

            try
            {
                string _strFlowStatus = "";
                string _strCurFlowStep = "";
                string _strWPID = "";

                string[] strs = _strSQL.Split(',');
                if (strs.Length > 0)
                {
                    _strFlowStatus = strs[0].ToString();
                    _strCurFlowStep = strs[1].ToString();
                    _strWPID = strs[2].ToString();

                }
                strs = null;


                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.StoredProcedure;

                myCmd.CommandText = "eip_workflow_process_StepUpdProc";

                myCmd.Parameters.Add("@wpid", SqlDbType.VarChar); myCmd.Parameters["@wpid"].Value = _strWPID;
                myCmd.Parameters.Add("@curflowstep", SqlDbType.VarChar); myCmd.Parameters["@curflowstep"].Value = _strCurFlowStep;
                myCmd.Parameters.Add("@flowstatus", SqlDbType.VarChar); myCmd.Parameters["@flowstatus"].Value = _strFlowStatus;

                myCmd.ExecuteNonQuery();

                myCmd.Parameters.Clear();

                closeDB();


            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "修改进程步骤状态出错![" + ex.Source + "][" + ex.Message + "]" + _strSQL + "");
                _errmsg = " UpdateFlowProcStepStatus函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 修改进程任务步骤状态
        /// </summary>
        /// <param name="_strSQL"></param>
        /// <returns></returns>
        public string UpdateFlowProcStepTaskStatus(string _strSQL)
        {
            // Updates one task's progress from seven comma-separated fields: taskid, accept date,
            // read date, task status, description, approval flag and submit flag, through
            // eip_workflow_process_task_statusUpdProc. All values are sent as text, so nothing is
            // parsed here.
            string tmpStr = "";

            try
            {
                string _strTASKID = "";
                string _strACPT_DATE = "";
                string _strREAD_DATE = "";
                string _strTASK_STATUS = "";
                string _strDESCRIPTION = "";
                string _strISAPPROVE = "";
                string _strISSUBMIT = "";

                string[] strs = _strSQL.Split(',');

                if (strs.Length > 0)
                {
                    _strTASKID = strs[0].ToString();
                    _strACPT_DATE = strs[1].ToString();
                    _strREAD_DATE = strs[2].ToString();
                    _strTASK_STATUS = strs[3].ToString();
                    // The description is the fifth field, so a comma inside it moves the approval
                    // and submit flags to the wrong positions.
                    _strDESCRIPTION = strs[4].ToString();
                    _strISAPPROVE = strs[5].ToString();
                    _strISSUBMIT = strs[6].ToString();
                }
                strs = null;

                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.StoredProcedure;

                myCmd.CommandText = "eip_workflow_process_task_statusUpdProc";

                myCmd.Parameters.Add("@taskid", SqlDbType.VarChar); myCmd.Parameters["@taskid"].Value = _strTASKID;
                myCmd.Parameters.Add("@acpt_date", SqlDbType.VarChar); myCmd.Parameters["@acpt_date"].Value = _strACPT_DATE;
                myCmd.Parameters.Add("@read_date", SqlDbType.VarChar); myCmd.Parameters["@read_date"].Value = _strREAD_DATE;
                myCmd.Parameters.Add("@task_status", SqlDbType.VarChar); myCmd.Parameters["@task_status"].Value = _strTASK_STATUS;
                myCmd.Parameters.Add("@description", SqlDbType.VarChar); myCmd.Parameters["@description"].Value = _strDESCRIPTION;
                myCmd.Parameters.Add("@isapprove", SqlDbType.VarChar); myCmd.Parameters["@isapprove"].Value = _strISAPPROVE;
                myCmd.Parameters.Add("@issubmit", SqlDbType.VarChar); myCmd.Parameters["@issubmit"].Value = _strISSUBMIT;

                myCmd.ExecuteNonQuery();

                myCmd.Parameters.Clear();

                closeDB();


            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "修改进程任务步骤状态出错![" + ex.Source + "][" + ex.Message + "]" + _strSQL + "");
                _errmsg = " UpdateFlowProcStepTaskStatus函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 修改进程步骤任务
        /// </summary>
        /// <param name="_strSQL"></param>
        /// <returns></returns>
        public string FlowStepUpdate(string _strSQL)
        {
            // Uses the same 22-field record and parameter list as SetFlowProcStepTask, sent to
            // eip_workflow_process_taskUpdProc to rewrite an existing task. It follows the same
            // comma and integer rules.
            string tmpStr = "";

            try
            {

                string _strTASKID = "";
                string _strWPID = "";
                string _strWMID = "";
                string _strBILLID = "";
                string _strSTEPNAME = "";
                string _strACTORID = "";
                string _strACTORNAME = "";
                string _strACTOR = "";
                string _strACTOR_DATE = "";
                string _strACPT_DATE = "";
                string _strREAD_DATE = "";
                string _strDPTID = "";
                string _strDPTNAME = "";
                string _strCOMPANYID = "";
                string _strCOMPANYNAME = "";
                string _strTASK_STATUS = "";
                string _strDESCRIPTION = "";
                string _strISAPPROVE = "";
                string _strPARENT_TASKID = "";
                string _strISSUBMIT = "";
                string _strIS_SINGLE_STEP = "";
                string _strSTEPORDER = "";

                string[] strs = _strSQL.Split(',');

                if (strs.Length > 0)
                {
                    _strTASKID = strs[0].ToString();
                    _strWPID = strs[1].ToString();
                    _strWMID = strs[2].ToString();
                    _strBILLID = strs[3].ToString();
                    _strSTEPNAME = strs[4].ToString();
                    _strACTORID = strs[5].ToString();
                    _strACTORNAME = strs[6].ToString();
                    _strACTOR = strs[7].ToString();
                    _strACTOR_DATE = strs[8].ToString();
                    _strACPT_DATE = strs[9].ToString();
                    _strREAD_DATE = strs[10].ToString();
                    _strDPTID = strs[11].ToString();
                    _strDPTNAME = strs[12].ToString();
                    _strCOMPANYID = strs[13].ToString();
                    _strCOMPANYNAME = strs[14].ToString();
                    _strTASK_STATUS = strs[15].ToString();
                    _strDESCRIPTION = strs[16].ToString();
                    _strISAPPROVE = strs[17].ToString();
                    _strPARENT_TASKID = strs[18].ToString();
                    _strISSUBMIT = strs[19].ToString();
                    _strIS_SINGLE_STEP = strs[20].ToString();
                    _strSTEPORDER = strs[21].ToString();
                }
                strs = null;

                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.StoredProcedure;

                myCmd.CommandText = "eip_workflow_process_taskUpdProc";

                myCmd.Parameters.Add("@taskid", SqlDbType.VarChar); myCmd.Parameters["@taskid"].Value = _strTASKID;
                myCmd.Parameters.Add("@wpid", SqlDbType.VarChar); myCmd.Parameters["@wpid"].Value = _strWPID;
                myCmd.Parameters.Add("@wmid", SqlDbType.Int); myCmd.Parameters["@wmid"].Value = int.Parse(_strWMID);
                myCmd.Parameters.Add("@billid", SqlDbType.VarChar); myCmd.Parameters["@billid"].Value = _strBILLID;
                myCmd.Parameters.Add("@stepname", SqlDbType.VarChar); myCmd.Parameters["@stepname"].Value = _strSTEPNAME;
                // As in SetFlowProcStepTask, the actor id is converted only when the command
                // executes.
                myCmd.Parameters.Add("@actorid", SqlDbType.Int); myCmd.Parameters["@actorid"].Value = _strACTORID;
                myCmd.Parameters.Add("@actorname", SqlDbType.VarChar); myCmd.Parameters["@actorname"].Value = _strACTORNAME;
                myCmd.Parameters.Add("@actor", SqlDbType.VarChar); myCmd.Parameters["@actor"].Value = _strACTOR;
                myCmd.Parameters.Add("@actor_date", SqlDbType.VarChar); myCmd.Parameters["@actor_date"].Value = _strACTOR_DATE;
                myCmd.Parameters.Add("@acpt_date", SqlDbType.VarChar); myCmd.Parameters["@acpt_date"].Value = _strACPT_DATE;
                myCmd.Parameters.Add("@read_date", SqlDbType.VarChar); myCmd.Parameters["@read_date"].Value = _strREAD_DATE;
                myCmd.Parameters.Add("@dptid", SqlDbType.Int); myCmd.Parameters["@dptid"].Value = int.Parse(_strDPTID);
                myCmd.Parameters.Add("@dptname", SqlDbType.VarChar); myCmd.Parameters["@dptname"].Value = _strDPTNAME;
                myCmd.Parameters.Add("@companyid", SqlDbType.Int); myCmd.Parameters["@companyid"].Value = int.Parse(_strCOMPANYID);
                myCmd.Parameters.Add("@companyname", SqlDbType.VarChar); myCmd.Parameters["@companyname"].Value = _strCOMPANYNAME;
                myCmd.Parameters.Add("@task_status", SqlDbType.VarChar); myCmd.Parameters["@task_status"].Value = _strTASK_STATUS;
                myCmd.Parameters.Add("@description", SqlDbType.VarChar); myCmd.Parameters["@description"].Value = _strDESCRIPTION;
                myCmd.Parameters.Add("@isapprove", SqlDbType.VarChar); myCmd.Parameters["@isapprove"].Value = _strISAPPROVE;
                myCmd.Parameters.Add("@parent_taskid", SqlDbType.VarChar); myCmd.Parameters["@parent_taskid"].Value = _strPARENT_TASKID;
                myCmd.Parameters.Add("@issubmit", SqlDbType.VarChar); myCmd.Parameters["@issubmit"].Value = _strISSUBMIT;
                myCmd.Parameters.Add("@is_single_step", SqlDbType.VarChar); myCmd.Parameters["@is_single_step"].Value = _strIS_SINGLE_STEP;
                myCmd.Parameters.Add("@steporder", SqlDbType.Int); myCmd.Parameters["@steporder"].Value = int.Parse(_strSTEPORDER);

                myCmd.ExecuteNonQuery();

                myCmd.Parameters.Clear();

                closeDB();


            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "修改进程步骤任务出错![" + ex.Source + "][" + ex.Message + "]" + _strSQL + "");
                _errmsg = " FlowStepUpdate函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;

        }

        /// <summary>
        /// 流程进程完成时
        /// </summary>
        /// <param name="_strFlowID"></param>
        /// <returns></returns>
        public string FlowProcFinish(string _strFlowID)
        {
            // Sets the process status to 已完成 directly with SQL. GetFlowModelBtnShow then hides the
            // editing buttons for that process. The result is "" on success and "1" on an error or
            // a null id.
            string tmpStr = "";

            try
            {
                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.Text;

                //修改
                myCmd.CommandText = "update eip_workflow_process set flowstatus='已完成' where wpid=@wpid ";
                myCmd.Parameters.AddWithValue("@wpid", _strFlowID.ToString());

                myCmd.ExecuteNonQuery();

                closeDB();

            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "流程进程完成时出错![" + ex.Source + "][" + ex.Message + "]flowid：" + _strFlowID + "");
                _errmsg = " FlowProcFinish函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 流程进程终止时
        /// </summary>
        /// <param name="_strFlowID"></param>
        /// <returns></returns>
        public string FlowProcEnd(string _strFlowID)
        {
            // Sets the process status to 已终止. GetFlowModelBtnShow does not test for this status,
            // so its editing buttons there depend only on the task status.
            string tmpStr = "";

            try
            {
                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = "update eip_workflow_process set flowstatus='已终止' where wpid=@wpid ";
                myCmd.Parameters.AddWithValue("@wpid", _strFlowID.ToString());

                myCmd.ExecuteNonQuery();

                closeDB();
            }
            catch (Exception ex)
            {

                Log.addErrLog("工作流引擎", "流程进程终止时出错![" + ex.Source + "][" + ex.Message + "]flowid：" + _strFlowID + "");
                _errmsg = " FlowProcEnd函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        /// <summary>
        /// 删除进程步骤任务
        /// </summary>
        /// <param name="_strTaskID"></param>
        /// <returns></returns>
        public string DelFlowProcTask(string _strTaskID)
        {
            // Marks one task as deleted with isdel=1. None of the task-table queries in this class
            // filter on isdel.
            string tmpStr = "";

            try
            {
                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = "update eip_workflow_process_task set isdel=1 where taskid=@taskid ";
                myCmd.Parameters.AddWithValue("@taskid", _strTaskID.ToString());

                myCmd.ExecuteNonQuery();

                closeDB();

            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "删除流程进程步骤任务时出错![" + ex.Source + "][" + ex.Message + "]taskid:" + _strTaskID + "");
                _errmsg = " DelFlowProcTask函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }
        #endregion


        #region 推荐流程处理
        /// <summary>
        /// 获取流程审批任务，操作日志列表
        /// strs=strs.Substring(0,strs.Length-2);
        /// .actorid+"|"+.actorname+"|"+.actor+"|"+.actor_date+"|"+.acpt_date+"|"+.read_date+"|"+.dptid+"|"+.dptname+"|"+.companyid+"|"+.companyname+"|"+.task_status;	
        /// </summary>
        /// <param name="_strFlowID"></param>
        /// <returns></returns>
        public string ReadFlowOperatorLogInfo(string _strFlowID)
        {
            // Serializes the process's log rows as records separated by '}', each with 11 fields
            // separated by '|': actorid, actorname, actor, actor_date, acpt_date, read_date,
            // dptid, dptname, companyid, companyname and task_status.
            string tmpStr = "";
            string tmpStr_all = "";

            try
            {
                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = "select * from eip_workflow_process_task_log_view where wpid=@wpid ";
                myCmd.Parameters.AddWithValue("@wpid", _strFlowID.ToString());

                myreader = myCmd.ExecuteReader();

                // The fields are added unescaped, so splitting the result works only while no
                // value contains '|' or '}'.
                while (myreader.Read())
                {
                    tmpStr_all = tmpStr_all + myreader["actorid"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["actorname"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["actor"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["actor_date"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["acpt_date"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["read_date"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["dptid"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["dptname"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["companyid"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["companyname"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["task_status"].ToString() + "}";

                }

                closeDB();

                if (tmpStr_all != "")
                {
                    // The last record's trailing '}' is removed, so two rows give "r1}r2". With no
                    // rows the result stays "".
                    tmpStr = tmpStr_all.Substring(0, tmpStr_all.Length - 1);
                }

            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "读取流程操作日志时出错![" + ex.Source + "][" + ex.Message + "]flowid:" + _strFlowID + "");
                _errmsg = " ReadFlowOperatorLogInfo函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }


        /// <summary>
        /// 获取流程审批任务，审批意见列表
        /// strs=strs.Substring(0,strs.Length-2);
        /// .actorid+"|"+.actorname+"|"+.actor+"|"+.actor_date+"|"+.acpt_date+"|"+.read_date+"|"+.dptid+"|"+.dptname+"|"+.companyid+"|"+.companyname+"|"+.task_status;	
        /// </summary>
        /// <param name="_strFlowID"></param>
        /// <returns></returns>
        public string ReadFlowApproval_views(string _strFlowID)
        {
            // Works like ReadFlowOperatorLogInfo but reads the approval view, with five fields per
            // record: actorid, actorname, actor_date, description and task_status.
            string tmpStr = "";
            string tmpStr_all = "";

            try
            {
                db_ini();

                myCmd.Parameters.Clear();

                myCmd.CommandType = CommandType.Text;

                myCmd.CommandText = "select * from eip_workflow_process_task_approval_views where wpid=@wpid ";
                myCmd.Parameters.AddWithValue("@wpid", _strFlowID.ToString());

                myreader = myCmd.ExecuteReader();

                while (myreader.Read())
                {
                    tmpStr_all = tmpStr_all + myreader["actorid"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["actorname"].ToString();
                    tmpStr_all = tmpStr_all + "|" + myreader["actor_date"].ToString();
                    // Opinion text is free text, so any '|' or '}' in it is replaced by a
                    // full-width ｜ or ｝ to keep the separators unambiguous. Example: "ok|done}"
                    // becomes "ok｜done｝".
                    string _strDescription = myreader["description"].ToString().Replace("|", "｜");
                    _strDescription = _strDescription.Replace("}", "｝");
                    tmpStr_all = tmpStr_all + "|" + _strDescription;
                    tmpStr_all = tmpStr_all + "|" + myreader["task_status"].ToString() + "}";


                }

                closeDB();

                if (tmpStr_all != "")
                {
                    // Removes the final '}'. With no rows the result stays "", and on an error it
                    // is "1".
                    tmpStr = tmpStr_all.Substring(0, tmpStr_all.Length - 1);
                }

            }
            catch (Exception ex)
            {
                Log.addErrLog("工作流引擎", "读取流程审批意见时出错![" + ex.Source + "][" + ex.Message + "]flowid:" + _strFlowID + "");
                _errmsg = " ReadFlowApproval_views函数错误:" + ex.Message;
                tmpStr = "1";
            }

            return tmpStr;
        }

        #endregion
    }
}
