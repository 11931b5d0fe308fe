/*
 * Drives the portal pages over HTTP through the Portal helper and checks the returned HTML for
 * marker text. The tests cover sign-in and its failure, both sign-out pages, password change,
 * refused registration, per-user menus, the home page and the redirect for visitors without a
 * session. Each test opens its own Portal, either fresh or signed in, so no session is shared
 * between tests. The password and home-page tests also write or read the database through
 * Portal.Scalar, so they depend on seeded rows.
 */
using System.Collections.Generic;
using Xunit;

namespace Eip.Tests
{
    // 门户：登录、注销、改密码、注册、菜单、首页
    public class PortalTests
    {
        [Fact]
        public void SignIn_OpensTheFramesetAndAWrongPasswordStaysOnTheLoginPage()
        {
            Portal p = Portal.SignIn();
            Assert.Contains("mainFrame_right", p.Get("index.aspx"));
            // A fresh Portal that has not signed in posts a wrong password; the page must carry
            // the error text and the login_name field again, which shows the login form was
            // rendered once more.
            string page = new Portal().Post("login.aspx", new Dictionary<string, string> { { "login_name", "super" }, { "password", "wrong" } });
            Assert.Contains("用户名或密码错误", page);
            Assert.Contains("login_name", page);
            // A bare HttpClient, outside the Portal helper, checks that the login page declares
            // utf-8 as the charset of its Content-Type header.
            Assert.Equal("utf-8", new System.Net.Http.HttpClient().GetAsync(Portal.Url + "login.aspx").Result.Content.Headers.ContentType.CharSet);
        }

        [Fact]
        public void DealerSignsInWithTheDealerDepartment()
        {
            Assert.Contains("经销商", Portal.SignIn("dealer", "dealer").Get("index_showmenu.aspx"));
        }

        [Fact]
        public void SignOut_BothPagesEndTheSession()
        {
            foreach (string page in new[] { "login_close.aspx", "login_out.aspx" })
            {
                // Signs in again on each pass, so the second sign-out page is also tried on a live
                // session; afterwards the menu page must point back to login.aspx.
                Portal p = Portal.SignIn();
                p.Get(page);
                Assert.Contains("login.aspx", p.Get("index_showmenu.aspx"));
            }
        }

        [Fact]
        public void ModifyPwd_StoresTheNewPasswordHash()
        {
            string name = "pw" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            // Copies the password hash and department of the zhang login into the new row, which
            // is why the next sign-in uses the password zhang.
            Portal.Scalar("insert into eip_united_employee(login_name,employee_name,password,department_no) select @n,@n,password,department_no from eip_united_employee where login_name='zhang'", "@n", name);
            Portal p = Portal.SignIn(name, "zhang");
            Assert.Contains("两次输入的密码不相通", p.Post("modify_pwd.aspx", new Dictionary<string, string> { { "password1", "a1" }, { "password2", "a2" } }));
            Assert.Contains("密码修改成功", p.Post("modify_pwd.aspx", new Dictionary<string, string> { { "password1", "new1" }, { "password2", "new1" } }));
            // No Assert follows; this check rests on how Portal.SignIn treats a rejected login.
            Portal.SignIn(name, "new1");
        }

        [Fact]
        public void Register_IsRefusedByTheLicence()
        {
            Portal p = new Portal();
            Assert.Contains("硬件号码", p.Get("register.aspx"));
            Assert.Contains("注册失败", p.Post("register.aspx", new Dictionary<string, string> { { "Username", "a" }, { "pwd", "b" }, { "radiobutton", "50" } }));
        }

        [Fact]
        public void Menu_ListsTheModulesOfTheSignedInUser()
        {
            string super = Portal.SignIn().Get("index_showmenu.aspx");
            Assert.Contains("index_kmnote.aspx?mod_name=notice_pub", super);
            Assert.Contains("index_role.aspx?mod_name=", super);
            string zhang = Portal.SignIn("zhang", "zhang").Get("index_showmenu.aspx");
            Assert.DoesNotContain("index_role.aspx?mod_name=", zhang);
        }

        [Fact]
        public void Home_ListsTheNewestApprovedNoticeAndDocument()
        {
            string page = Portal.SignIn().Get("index_right.aspx");
            Assert.Contains((string)Portal.Scalar("select top 1 subject from eip_news_info where status='1' order by edid desc"), page);
            Assert.Contains((string)Portal.Scalar("select top 1 subject from eip_doc_info where status='1' order by edid desc"), page);
        }

        [Fact]
        public void PagesSendVisitorsWhoHaveNotSignedInToTheLoginPage()
        {
            Portal p = new Portal();
            Assert.Contains("parent.location.href='login.aspx'", p.Get("index.aspx"));
            Assert.Contains("login.aspx", p.Get("index_right.aspx"));
        }
    }
}
