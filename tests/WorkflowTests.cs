/*
 * Runs the EipWorkFlow engine in-process against the seeded two-step model test_flow, then checks
 * its return strings and, through Col and Portal.Count, the rows it wrote. NewFlow creates a draft
 * process whose process id and bill number share one GUID-based key k. Task builds step-task
 * records tied to that key, so each test works on its own rows. Engine writes take comma-separated
 * records, and the tests treat an empty return as success before reading the result back.
 */
using System;
using priroren;
using Xunit;

namespace Eip.Tests
{
    // 工作流引擎：在种子模型 test_flow（申请 → 审批）上读模型、走流程、读日志与审批意见（每次调用用新的 EipWorkFlow）
    public class WorkflowTests
    {
        const string Key = "test_flow";
        internal static EipWorkFlow W() { return new EipWorkFlow(); }
        /// <summary>
        /// Read from the model again on every use, which costs one engine call per access.
        /// </summary>
        static string Wmid { get { return W().GetFlowModel(Key).wmid; } }
        /// <summary>
        /// Formats 9:min on a fixed day with the current culture's ToString, the form the engine's
        /// read-back times take in these assertions.
        /// </summary>
        internal static string D(int min) { return new DateTime(2024, 5, 1, 9, min, 0).ToString(); }

        // 新建草稿流程（WP+k，单据 B+k），返回 k
        internal static string NewFlow()
        {
            string k = Guid.NewGuid().ToString("N").Substring(0, 10);
            // The 17 comma-separated fields put the model's wmid first and the process id last.
            Assert.Equal("", W().CreateFlowProc(Wmid + ",测试单,34,张三,2024-05-01 09:30:00,,,测试流程,test_flow,5,综合部,1,集团公司,草稿,申请,B" + k + ",WP" + k));
            return k;
        }

        // 步骤任务 T+k+t 的 22 个字段：申请由张三、审批由系统管理员（boss）处理
        internal static string Task(string k, string t, string step, bool boss, string status, string desc = "", string submit = "未提交")
        {
            // Fields follow a fixed order, so a comma inside desc would add a field and shift the
            // rest. The task time's minute is 3 followed by t, so t "1" gives minute 31, which
            // D(31) reproduces. Tasks of step 申请 are single-person step 1; all others are
            // multi-person step 2.
            return string.Join(",", "T" + k + t, "WP" + k, Wmid, "B" + k, step, boss ? "33,系统管理员,super" : "34,张三,zhang",
                "2024-05-01 09:3" + t + ":00", "", "", boss ? "4,系统管理部" : "5,综合部", "1", "集团公司", status, desc, "", "", submit,
                step == "申请" ? "单人步骤" : "多人步骤", step == "申请" ? "1" : "2");
        }

        static object Col(string col, string table, string where, string v)
        {
            // Only v is bound as a parameter; col, table and where are spliced into the SQL text,
            // so callers pass fixed fragments.
            return Portal.Scalar("select " + col + " from " + table + " where " + where + "=@v", "@v", v);
        }

        [Fact]
        public void Model_ReadsStepsInOrderWithFirstNextAndStatus()
        {
            EipWorkFlow m = W().GetFlowModel(Key);
            Assert.Equal("测试流程", m.workflowname);
            Assert.Equal("申请,审批", m.stepname);
            Assert.Equal("普通员工,一级部门经理", m.operator_roles);
            Assert.Equal("修改|保存|删除|处理|打印,处理|反馈|打印", m.operator_rule);
            Assert.Equal("单人步骤,多人步骤", m.step_type);
            Assert.Equal("1,2", m.steporder);
            // wsid is compared with the step ids joined by PostgreSQL's string_agg in step order.
            Assert.Equal(Col("string_agg(wsid::text, ',' order by steporder)", "eip_workflow_step", "workflowname_key", Key), m.wsid);
            EipWorkFlow first = W().GetFlowModelFirstStepName(Key);
            Assert.Equal("申请|单人步骤|1", first.stepname + "|" + first.step_type + "|" + first.steporder);
            Assert.Equal("审批", W().GetFlowModelNextStepName(Key, "申请"));
            Assert.Equal("完成", W().GetFlowModelNextStepName(Key, "审批"));
            // For 审批 the status pairs the name of the preceding step with this step's own type and
            // order.
            Assert.Equal("申请,多人步骤,2", W().GetFlowModelCurStepStatus(Key, "审批"));
        }

        [Fact]
        public void StepRoles_ListTheRoleUsersAndTheDepartmentLeader()
        {
            Assert.Equal("一级部门经理", W().GetFlowModelRole(Key, "审批"));
            Assert.Equal("34|张三", W().GetFlowModelRoleUserList(Key, "申请", "5"));
            Assert.Equal("", W().GetFlowModelRoleUserList(Key, "申请", "4"));
            // Without a department filter the list covers every user of the step role, split on
            // commas.
            Assert.Contains("34|张三", W().GetFlowModelRoleUserList(Key, "申请").Split(','));
            Assert.DoesNotContain("33|系统管理员", W().GetFlowModelRoleUserList(Key, "申请").Split(','));
            // The leader lookup for department 4 on 审批 yields the administrator as id|name.
            Assert.Equal("33|系统管理员", W().GetFlowModelRoleUserLeader(Key, "审批", "4"));
            Assert.Equal("zhang,综合部,5", W().GetFlowModelCurStepUserLoginName("34"));
        }

        [Fact]
        public void StepButtons_FollowTheStepTheFlowStatusAndTheActorsTask()
        {
            Assert.Equal("处理|反馈|打印", W().GetFlowModelBtnRole(Key, "审批"));
            string k = NewFlow();
            Assert.Equal("", W().SetFlowProcStepTask(Task(k, "1", "申请", false, "未完成")));
            // An open task for actor 34 on the draft's first step shows the edit, save, delete,
            // submit and print buttons, with delete bound to the process id.
            string draft = W().GetFlowModelBtnShow(Key, "申请", "WP" + k, "B" + k, "34");
            foreach (string id in new[] { "btnClose", "btnModify", "btnSave", "btnDel", "btnSubmit", "btnPrint" }) Assert.Contains("id=\"" + id + "\"", draft);
            Assert.Contains("fn_del(WP" + k + ")", draft);
            Assert.DoesNotContain("btnTrack", draft);
            Assert.DoesNotContain("btnFeedBack", draft);
            Assert.Equal("", W().FlowProcFinish("WP" + k));
            string done = W().GetFlowModelBtnShow(Key, "完成", "WP" + k, "B" + k, "34");
            foreach (string id in new[] { "btnFeedBack", "btnPrint", "btnTrack" }) Assert.Contains("id=\"" + id + "\"", done);
            Assert.DoesNotContain("btnSubmit", done);
        }

        [Fact]
        public void Flow_IsCreatedUpdatedAndMovedOn()
        {
            string k = NewFlow(), wp = "WP" + k;
            Assert.Equal(wp + "|草稿|申请", W().GetFlowProc("B" + k));
            Assert.Equal(1, Portal.Count("select count(*) from eip_workflow_process where wpid=@v and reqer_id=34 and dptid=5 and company_name='集团公司' and workflow_name_key='test_flow' and reqer_date='2024-05-01 09:30' and finish_date is null and isdel=0", "@v", wp));
            // Uses the same field layout as CreateFlowProc; the seventh field becomes modify_date
            // and the second becomes process_name.
            Assert.Equal("", W().UpdateFlowProc(Wmid + ",改过的单,34,张三,2024-05-01 09:30:00,,2024-05-02 10:00:00,测试流程,test_flow,5,综合部,1,集团公司,草稿,申请,B" + k + "," + wp));
            Assert.Equal("改过的单|2024-05-02 10:00:00", Col("process_name || '|' || modify_date", "eip_workflow_process", "wpid", wp));
            Assert.Equal("", W().UpdateFlowProcStatus("待审批,审批," + wp));
            Assert.Equal(wp + "|待审批|审批", W().GetFlowProc("B" + k));
            Assert.Equal("", W().UpdateFlowProcStepStatus("已退回,申请," + wp));
            Assert.Equal(wp + "|已退回|申请", W().GetFlowProc("B" + k));
        }

        [Fact]
        public void StepTasks_AreSetReadAndUpdated()
        {
            string k = NewFlow(), t = "T" + k + "1";
            Assert.Equal("", W().SetFlowProcStepTask(Task(k, "1", "申请", false, "未完成")));
            Assert.Equal(t, W().getFlowProcTaskCurTaskID("B" + k, "34", "申请"));
            Assert.Equal("", W().getFlowProcTaskCurTaskID("B" + k, "33", "申请"));
            Assert.Equal("未提交", W().getFlowProcTaskStatus("B" + k, "34"));
            // The record holds task id, acceptance date, a second time, status, description,
            // approval and submit flag; the assertions read back all fields except the second
            // time.
            Assert.Equal("", W().UpdateFlowProcStepTaskStatus(t + ",2024-05-01 09:40:00,2024-05-01 09:41:00,已完成,可以,同意,已提交"));
            Assert.Equal("已提交", W().getFlowProcTaskStatus("B" + k, "34"));
            Assert.Equal("已完成|可以|同意|2024-05-01 09:40:00", Col("task_status || '|' || description || '|' || isapprove || '|' || acpt_date", "eip_workflow_process_task", "taskid", t));
            // FlowStepUpdate rewrites the task by id from a full Task record: step, actor,
            // company, order and type change, and the empty description is stored as NULL.
            Assert.Equal("", W().FlowStepUpdate(Task(k, "1", "审批", true, "未完成").Replace("集团公司", "分公司")));
            Assert.Equal("审批|33|super|分公司|2|多人步骤|未提交", Col("stepname || '|' || actorid || '|' || actor || '|' || companyname || '|' || steporder || '|' || is_single_step || '|' || issubmit", "eip_workflow_process_task", "taskid", t));
            Assert.Equal(DBNull.Value, Col("description", "eip_workflow_process_task", "taskid", t));
        }

        [Fact]
        public void MultiPersonStep_IsFinishedWhenNoTaskIsOpen()
        {
            string k = NewFlow();
            // With no tasks for the step, the check returns an empty string, not false.
            Assert.Equal("", W().GetFlowModelMulStepIsFinish("B" + k, "审批"));
            W().SetFlowProcStepTask(Task(k, "1", "审批", true, "已完成"));
            W().SetFlowProcStepTask(Task(k, "2", "审批", false, "未完成"));
            Assert.Equal("false", W().GetFlowModelMulStepIsFinish("B" + k, "审批"));
            // With the argument 3 each open task is listed as step:department_actor;, while with 2
            // nothing is listed here.
            Assert.Equal("审批:综合部_张三;", W().GetFlowModelMulStepFinishStatus("B" + k, "3"));
            Assert.Equal("", W().GetFlowModelMulStepFinishStatus("B" + k, "2"));
            W().UpdateFlowProcStepTaskStatus("T" + k + "2,,,已完成,,同意,已提交");
            Assert.Equal("true", W().GetFlowModelMulStepIsFinish("B" + k, "审批"));
            Assert.Equal("", W().GetFlowModelMulStepFinishStatus("B" + k, "3"));
        }

        [Fact]
        public void Flow_FinishesOrEnds()
        {
            string a = NewFlow(), b = NewFlow();
            Assert.Equal("", W().FlowProcFinish("WP" + a));
            Assert.Equal("", W().FlowProcEnd("WP" + b));
            Assert.Equal("WP" + a + "|已完成|申请", W().GetFlowProc("B" + a));
            Assert.Equal("WP" + b + "|已终止|申请", W().GetFlowProc("B" + b));
        }

        [Fact]
        public void TaskAndFlow_AreMarkedDeleted()
        {
            string k = NewFlow();
            W().SetFlowProcStepTask(Task(k, "1", "申请", false, "已完成", "好"));
            W().SetFlowProcStepTask(Task(k, "2", "审批", true, "未完成"));
            Assert.Equal("", W().DelFlowProcTask("T" + k + "1"));
            Assert.Equal(1, Col("isdel", "eip_workflow_process_task", "taskid", "T" + k + "1"));
            // Deletion only sets isdel; the deleted task drops out of the log, which now starts
            // with the administrator's task, and the approval view, whose only finished entry was
            // that task, is empty.
            Assert.StartsWith("33|", W().ReadFlowOperatorLogInfo("WP" + k));
            Assert.Equal("", W().ReadFlowApproval_views("WP" + k));
            Assert.Equal("", W().DelFlowProc("WP" + k));
            Assert.Equal(1, Col("isdel", "eip_workflow_process", "wpid", "WP" + k));
        }

        [Fact]
        public void OperatorLogAndApprovals_ListTheFlowsTasks()
        {
            string k = NewFlow();
            W().SetFlowProcStepTask(Task(k, "1", "申请", false, "已完成", "请批|急}"));
            W().SetFlowProcStepTask(Task(k, "2", "审批", true, "未完成"));
            W().UpdateFlowProcStepTaskStatus("T" + k + "2,2024-05-01 09:45:00,,未完成,,,未提交");
            // Tasks are joined by } and their fields by |: actor id, name, login, task time,
            // accept time, an empty field, department id and name, company id and name, then
            // status.
            Assert.Equal("34|张三|zhang|" + D(31) + "|||5|综合部|1|集团公司|已完成}33|系统管理员|super|" + D(32) + "|" + new DateTime(2024, 5, 1, 9, 45, 0) + "||4|系统管理部|1|集团公司|未完成",
                W().ReadFlowOperatorLogInfo("WP" + k));
            // In the approval view, a | or } inside a description becomes its full-width form ｜ or
            // ｝, so it cannot be read as a separator.
            Assert.Equal("34|张三|" + D(31) + "|请批｜急｝|已完成", W().ReadFlowApproval_views("WP" + k));
            Assert.Equal("", W().ReadFlowOperatorLogInfo("WP-none"));
        }

        [Fact]
        public void UnknownWorkflowKey_ReadsNoModel()
        {
            Assert.Null(W().GetFlowModel("no_such_flow"));
            // An unknown key gives a null model, but the first-step lookup still returns an
            // object, with an empty stepname.
            Assert.Equal("", W().GetFlowModelFirstStepName("no_such_flow").stepname);
            Assert.Equal("", W().GetFlowModelNextStepName("no_such_flow", "申请"));
            Assert.Equal("", W().GetFlowModelBtnRole("no_such_flow", "申请"));
        }
    }
}
