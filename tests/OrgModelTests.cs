/*
 * Exercises parts of the organisation model that no page calls. Roles, groups, branch companies
 * and applications are added, found, updated and deleted through the library, and the results are
 * checked with direct queries through Portal. Some members stop at the licence check and must
 * throw with the Refused text, while others must run without that check. Missing ids or codes and
 * bad clauses are reported through OrgnizeException with a numeric ErrorState.
 */
using System;
using System.Data.SqlClient;
using priroren.Orgnize;
using priroren.Orgnize.EipUnited;
using Xunit;

namespace Eip.Tests
{
    // 组织模型类库中页面不调用的部分：角色、群组、分公司、应用（经 SQL Server 替身）
    public class OrgModelTests
    {
        /// <summary>
        /// Members stopped by the licence check put this text into their exception message.
        /// </summary>
        const string Refused = "系统未注册";
        /// <summary>
        /// Appends eight hex characters from a new GUID to the prefix. With a two-character prefix,
        /// Substring(2) leaves only the random part, which the partial-match lookups use.
        /// </summary>
        static string Key(string p) { return p + Guid.NewGuid().ToString("N").Substring(0, 8); }

        [Fact]
        public void Role_AddFindUpdateDelete()
        {
            string name = Key("角色");
            EipRole role = new EipRole { RoleName = name, AppNo = 1 };
            role.Add(null);
            EipRoles found = EipRole.FindByKey(RoleKeyField.RoleName, name, FindType.CompleteMatch);
            Assert.Equal(1, found.Count);
            Assert.Equal(1, found[0].AppNo);
            EipRole r = found[0];
            r.RoleName = name + "改"; r.AppNo = 2;
            // A newly added role has no departments, and reading Departments does not hit the
            // licence check.
            Assert.Equal(0, r.Departments.Count);
            r.Update();
            // app_no is read straight from the table to confirm that Update wrote AppNo. Equal
            // compares the int 2 against the boxed column value.
            Assert.Equal(2, Portal.Scalar("select app_no from eip_united_role where role_name = @n", "@n", name + "改"));
            Assert.Equal(name + "改", EipRole.FindByClause("role_no = " + r.RoleID)[0].RoleName);
            // A partial match on the random suffix, which survives the rename, finds exactly this
            // role.
            Assert.Equal(1, EipRole.FindByKey(RoleKeyField.RoleName, name.Substring(2), FindType.InCompleteMatch).Count);
            // Application 2 now lists the role, because its AppNo was changed to 2.
            Assert.Contains(r.RoleID, Ids(new EipApplication { ApplicationID = 2 }.Roles));
            r.Delete();
            Assert.Equal(0, Portal.Count("select count(*) from eip_united_role where role_no = @id", "@id", r.RoleID));
        }

        /// <summary>
        /// Copies the role ids out of a collection so that Assert.Contains can test membership.
        /// </summary>
        static int[] Ids(EipRoles rs) { int[] a = new int[rs.Count]; for (int i = 0; i < a.Length; i++) a[i] = rs[i].RoleID; return a; }

        [Fact]
        public void Role_MembersEndAtTheLicenceCheck()
        {
            // For seed role 1, Users, AddUser and RemoveDepartment each throw with the licence
            // message, while Departments on a fresh lookup returns an empty collection.
            EipRole admin = EipRole.FindByKey(RoleKeyField.RoleID, 1, FindType.CompleteMatch)[0];
            Assert.Contains(Refused, Assert.Throws<OrgnizeException>(() => admin.Users).Message);
            Assert.Contains(Refused, Assert.Throws<OrgnizeException>(() => admin.AddUser(new EipUser())).Message);
            Assert.Contains(Refused, Assert.Throws<OrgnizeException>(() => admin.RemoveDepartment(new EipDepartment())).Message);
            Assert.Equal(0, EipRole.FindByKey(RoleKeyField.RoleID, 1, FindType.CompleteMatch)[0].Departments.Count);
        }

        [Fact]
        public void Role_FindsByUserAndWithItsApplication()
        {
            Assert.Contains(1, Ids(EipRole.FindByKey(RoleKeyField.UserID, 33, FindType.CompleteMatch)));
            using (SqlConnection conn = new SqlConnection(Configuration.ConnectionString))
            {
                conn.Open();
                // The overloads that take a connection use an open one and order their results.
                // Role 2's Application is loaded so that its name can be read. With role_no <= 2
                // sorted DESC, role 2 comes first.
                EipRoles rs = EipRole.FindRDByClause(conn, "role_no = 2", null, RoleKeyField.RoleName, OrderType.ASC);
                Assert.Equal("通知公告", rs[0].Application.ApplicationName);
                Assert.Equal("普通员工", EipRole.FindByClause(conn, "role_no <= 2", null, RoleKeyField.RoleID, OrderType.DESC)[0].RoleName);
            }
        }

        [Fact]
        public void User_CountsByKeyWithoutTheLicenceCheck()
        {
            // HasFindTotal returns a count without the licence check, and the login name is
            // matched with its domain prefix.
            Assert.Equal(1, EipUser.HasFindTotal(UserKeyField.LoginName, "DOMAIN\\super", FindType.CompleteMatch));
            // The status count must agree with a direct count over the employee view.
            Assert.Equal(Portal.Count("select count(*) from eip_united_employee_view where employee_status = 1"), EipUser.HasFindTotal(UserKeyField.Status, 1, FindType.CompleteMatch));
            Assert.Equal(1, EipUser.HasFindTotal(UserKeyField.Order, 2, FindType.CompleteMatch));
        }

        [Fact]
        public void UnreachableDatabase_IsReportedWithoutTheConnectionString()
        {
            string saved = Configuration.ConnectionString;
            // Port 1 on the loopback address with a two-second timeout makes each lookup fail
            // quickly. The password marker lets the test check that the error text does not echo
            // the connection string.
            Configuration.ConnectionString = "server=127.0.0.1,1;database=eip;uid=eip;pwd=secret-pwd;Connect Timeout=2";
            try
            {
                // A user lookup, a department lookup and a product type lookup must each throw
                // OrgnizeException, and none of their messages may contain the password.
                foreach (Action find in new Action[] { () => EipUser.FindByClause("1=1"), () => EipDepartment.FindByKey(DeptKeyField.DeptNo, FindType.CompleteMatch, 1, FindScope.LevelDept), () => EipProductType.FindByCode("1") })
                    Assert.DoesNotContain("secret-pwd", Assert.Throws<OrgnizeException>(find).Message);
            }
            finally
            {
                // Configuration.ConnectionString is static, so it is restored in finally even when
                // an assertion fails.
                Configuration.ConnectionString = saved;
            }
        }

        [Fact]
        public void Role_UpdateWithoutIdIsRefused()
        {
            EipRole role = new EipRole { RoleName = Key("角色"), AppNo = 1 };
            // A role with no RoleID set cannot be updated, and ErrorState -100026 is the state
            // this refusal carries.
            Assert.Equal(-100026, Assert.Throws<OrgnizeException>(() => role.Update()).ErrorState);
        }

        [Fact]
        public void Group_AddFindUpdate()
        {
            string name = Key("群组");
            EipGroup g = new EipGroup { GroupName = name, DepartmentNo = 4, GroupOrder = 7, AutoAttribute = true };
            g.Add();
            // Add fills in the new GroupID.
            Assert.True(g.GroupID > 0);
            EipGroup f = EipGroup.FindByKey(GroupKeyField.GroupName, name)[0];
            Assert.Equal(g.GroupID, f.GroupID);
            Assert.Equal(7, f.GroupOrder);
            f.GroupName = name + "改"; f.GroupOrder = 3;
            f.Update();
            Assert.Equal(3, Portal.Scalar("select group_order from eip_united_group where static_group_name = @n", "@n", name + "改"));
            Assert.Equal(name + "改", EipGroup.FindByClause("department_no = 4 and group_order = 3 and static_group_no = " + g.GroupID)[0].GroupName);
            // A group built from only the id, with AutoAttribute on, loads its own record through
            // Groups. Its Users collection is empty because none were added.
            EipGroup auto = new EipGroup { GroupID = g.GroupID, AutoAttribute = true };
            Assert.Equal(g.GroupID, auto.Groups[0].GroupID);
            Assert.Equal(0, auto.Users.Count);
            using (SqlConnection conn = new SqlConnection(Configuration.ConnectionString))
            {
                conn.Open();
                // Each EipGroup gets the open connection and is dropped at once. Forcing a
                // collection and running finalizers then checks that discarding these objects
                // leaves the shared connection open.
                for (int i = 0; i < 100; i++) new Action(() => new EipGroup { Connection = conn })();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.Equal(System.Data.ConnectionState.Open, conn.State);
            }
        }

        [Fact]
        public void Group_BadClauseIsReported()
        {
            Assert.Equal(-100021, Assert.Throws<OrgnizeException>(() => EipGroup.FindByClause("no_such_column = 1")).ErrorState);
        }

        [Fact]
        public void Company_AddFindUpdateDelete()
        {
            // Three unique codes are used: a is updated and deleted on its own, while b and c go
            // through DeleteBatch as a comma-separated list.
            string a = Key("C"), b = Key("C"), c = Key("C");
            foreach (string code in new[] { a, b, c }) new EipCompany { CompanyCode = code, CompanyName = "分公司" + code }.Add();
            EipCompany f = EipCompany.FindByKey(CompanyKeyField.CompanyCode, a, FindType.CompleteMatch)[0];
            Assert.Equal("分公司" + a, f.CompanyName);
            f.CompanyName = "改名" + a;
            f.Update();
            Assert.Equal("改名" + a, new EipCompany().FindByCompanyCode(a)[0].CompanyName);
            // a is "C" plus eight hex characters, so a.Substring(0, 5) keeps four of them. The
            // partial match on the new name prefix plus those characters must find only this
            // company.
            Assert.Equal(1, EipCompany.FindByKey(CompanyKeyField.CompanyName, "改名" + a.Substring(0, 5), FindType.InCompleteMatch).Count);
            f.Delete();
            new EipCompany().DeleteBatch(b + "," + c);
            Assert.Equal(0, Portal.Count("select count(*) from eip_united_company where company_code in (@a, @b, @c)", "@a", a, "@b", b, "@c", c));
        }

        [Fact]
        public void Company_ManagersEndAtTheLicenceCheck()
        {
            // ThrowsAny accepts any exception type, so only the licence text in the message is
            // checked.
            Assert.Contains(Refused, Assert.ThrowsAny<Exception>(() => EipCompany.FindManager("集团")).Message);
            Assert.Contains(Refused, Assert.ThrowsAny<Exception>(() => EipCompany.FindViceManager()).Message);
        }

        [Fact]
        public void Company_DeleteWithoutCodeIsRefused()
        {
            // Deleting a company with no code gives ErrorState -100025, the same state as deleting
            // an application with ID -1.
            Assert.Equal(-100025, Assert.Throws<OrgnizeException>(() => new EipCompany().Delete()).ErrorState);
        }

        [Fact]
        public void Application_AddFindUpdateDelete()
        {
            string name = Key("应用");
            EipApplication app = new EipApplication { ApplicationName = name, Assembly = "x.aspx", Order = 9, Provider = "p" };
            app.Add();
            // New applications get IDs above 5.
            Assert.True(app.ApplicationID > 5);
            // The module's Remark is set to the unique application name so that an exact match
            // finds only this module.
            new EipApplicationMod { ApplicationModName = "m", Remark = name, ApplicationID = app.ApplicationID }.Add();
            Assert.Equal(1, EipApplicationMod.FindByKey(AppModKeyField.Remark, FindType.CompleteMatch, name).Count);
            EipApplication f = EipApplication.FindByKey(AppKeyField.AppName, FindType.InCompleteMatch, name.Substring(2))[0];
            Assert.Equal("x.aspx", f.Assembly);
            // Setting Assembly to the empty string must persist as empty, as the reload below
            // shows.
            f.Order = 8; f.Assembly = "";
            f.Update();
            EipApplication g = new EipApplication().FindByAppID(app.ApplicationID.ToString())[0];
            Assert.Equal(8, g.Order);
            Assert.Equal("", g.Assembly);
            EipApplication second = new EipApplication { ApplicationName = Key("应用") };
            second.Add();
            g.Delete();
            // DeleteBatch with a single id works like Delete, and a clause over both ids then
            // finds nothing.
            new EipApplication().DeleteBatch(second.ApplicationID.ToString());
            Assert.Equal(0, EipApplication.FindByClause("app_no in (" + app.ApplicationID + "," + second.ApplicationID + ")").Count);
        }

        [Fact]
        public void Application_DeleteWithoutIdIsRefused()
        {
            Assert.Equal(-100025, Assert.Throws<OrgnizeException>(() => new EipApplication { ApplicationID = -1 }.Delete()).ErrorState);
        }
    }
}
