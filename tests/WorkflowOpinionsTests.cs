/*
 * Checks GetFlowProcIdea, the approval-opinion text of a flow, using the NewFlow and Task helpers
 * of WorkflowTests. Of the three tasks, only the finished one with a description appears, headed
 * by its bracketed step name, task time and department_actor label, and its description is
 * HTML-encoded.
 */
using System;
using priroren;
using Xunit;

namespace Eip.Tests
{
    // 审批意见单独成类（test.sh 每类一个进程）：GetFlowProcIdea 用到 System.Web 的 HtmlEncode，之后进程读不到 appSettings
    public class WorkflowOpinionsTests
    {
        [Fact]
        public void Opinions_ShowFinishedTasksWithADescription()
        {
            string k = WorkflowTests.NewFlow();
            WorkflowTests.W().SetFlowProcStepTask(WorkflowTests.Task(k, "1", "申请", false, "已完成", "请批<准>"));
            WorkflowTests.W().SetFlowProcStepTask(WorkflowTests.Task(k, "2", "审批", true, "未完成", "还在看"));
            WorkflowTests.W().SetFlowProcStepTask(WorkflowTests.Task(k, "3", "审批", true, "已完成"));
            string idea = WorkflowTests.W().GetFlowProcIdea("WP" + k);
            Assert.Contains("【申请】", idea);
            Assert.Contains("请批&lt;准&gt;", idea);
            Assert.Contains("【" + WorkflowTests.D(31) + "】", idea);
            Assert.Contains("【综合部_张三】", idea);
            Assert.DoesNotContain("还在看", idea);
            Assert.DoesNotContain("【审批】", idea);
        }
    }
}
