/*
 * Exercises the system-settings pages as a user signed in through Portal.SignIn, posting forms and
 * following links over HTTP, then checks the outcome directly with Portal.Count and Portal.Scalar.
 * Names and codes come from Unique, so each run works on fresh rows, and roles, employees and
 * applications are sometimes inserted by SQL instead of through pages. Department, employee and
 * most list pages must answer with the licence refusal and write nothing; roles, rights, managers,
 * products, product types, modules, applications and areas are driven through add, edit and
 * delete.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Eip.Tests
{
    // 系统设置：部门、员工、角色与权限、产品、产品类别、模块、应用、地区（以 super 经 HTTP 操作）
    public class SetupTests
    {
        const string Refused = "系统未注册";
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test runs on its own
        /// signed-in session.
        /// </summary>
        readonly Portal p = Portal.SignIn();

        /// <summary>
        /// Yields t followed by the first eight hex digits of a GUID, for example t3f9a0c12, so
        /// repeated runs do not meet each other's rows.
        /// </summary>
        static string Unique() { return "t" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        static int Id(string sql, string name) { return Convert.ToInt32(Portal.Scalar(sql, "@n", name)); }

        static int NewRole(string name)
        {
            // The role is inserted by SQL and then read back by name, which works only because
            // Unique makes that name distinct.
            Portal.Scalar("insert into eip_united_role (role_name) values (@n)", "@n", name);
            return Id("select role_no from eip_united_role where role_name=@n", name);
        }

        static Dictionary<string, string> F(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            // Reads alternating key/value pairs, so F("a","1","b","2") gives a=1 and b=2; a
            // repeated key keeps its last value, and an odd count throws IndexOutOfRangeException
            // on the final key.
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        [Fact]
        public void Lists_ShowTheLicenceMessage()
        {
            // Every user-administration module of application 4, and below every parameter module
            // of application 5, must show the refusal instead of a list.
            foreach (string m in "app appmod area company dptname employee folder_role rightname employeeright log manager_employee".Split(' '))
                Assert.Contains(Refused, p.Get("index_role.aspx?app_no=4&mod_name=" + m));
            foreach (string m in "product_type product dealer dealeraccount dealeraccounttotal employee_dealer freight income_account noticetype".Split(' '))
                Assert.Contains(Refused, p.Get("index_parameter.aspx?app_no=5&mod_name=" + m));
            Assert.Contains(Refused, p.Get("app_mod_role_add.aspx?mod_no=9"));
        }

        [Fact]
        public void DepartmentsAndEmployees_StopAtTheLicenceCheck()
        {
            string name = Unique();
            Assert.Contains(Refused, p.Post("department_add.aspx", F("dpt_name", name, "order", "9", "dpt_parent_id", "3")));
            Assert.Contains(Refused, p.Get("department_add.aspx?id=4&flag=update"));
            Assert.Contains(Refused, p.Get("department_delete.aspx?id=5"));
            Assert.Contains(Refused, p.Post("employee_add.aspx", F("login_name", name, "employee_no", name, "employee_name", name, "password", "x", "dpt_id", "4")));
            Assert.Contains(Refused, p.Get("employee_add.aspx?id=34&flag=update"));
            Assert.Contains(Refused, p.Get("employee_delete.aspx?id=34"));
            // The unique name must not have reached either table, and employees 33 and 34 must
            // both still exist after the refused delete of 34.
            Assert.Equal(0, Portal.Count("select count(*) from eip_united_department where department_name=@n", "@n", name));
            Assert.Equal(0, Portal.Count("select count(*) from eip_united_employee where login_name=@n", "@n", name));
            Assert.Equal(2, Portal.Count("select count(*) from eip_united_employee_view where ue_id in (33,34)"));
        }

        [Fact]
        public void Roles_AreGrantedRevokedAndDeleted()
        {
            string name = Unique();
            int role = NewRole(name);
            Assert.Contains(name, p.Get("Tree/SelectRole.aspx"));
            // Grants the new role to employee 34; userlist_id carries id|name and approles_no
            // carries the role number.
            p.Post("employee_right_add.aspx", F("userlist", "张三", "userlist_id", "34|张三", "approles_name", name, "approles_no", role.ToString()));
            string rel = "select role_rel_no from eip_united_role_relation where ue_id=34 and role_no=@n";
            int relNo = Id(rel, role.ToString());
            // Deleting a role that is still granted must answer with a script alert and leave the
            // role row in place.
            string held = p.Get("role_delete.aspx?id=" + role);
            Assert.Contains("alert(", held);
            Assert.DoesNotContain("{<script", held);
            Assert.Equal(1, Portal.Count("select count(*) from eip_united_role where role_no=@n", "@n", role));
            p.Get("employee_right_delete.aspx?id=" + relNo);
            // Once the grant is revoked, the relation query finds no row, and the role can then be
            // deleted.
            Assert.Null(Portal.Scalar(rel, "@n", role.ToString()));
            p.Get("role_delete.aspx?id=" + role);
            Assert.Equal(0, Portal.Count("select count(*) from eip_united_role where role_no=@n", "@n", role));
        }

        [Fact]
        public void FolderRights_ReplaceARolesKmTypeRights()
        {
            int role = NewRole(Unique());
            string count = "select count(*) from eip_doc_kmtype_role_reader_right where role_no=@n";
            // The form lists rights as pairs separated by |, here 12,1 and 13,2, so two
            // reader-right rows are expected.
            p.Post("folder_role_add.aspx?id=" + role, F("app_right_no", "12,1|13,2"));
            Assert.Equal(2, Portal.Count(count, "@n", role));
            string picker = p.Get("Tree/SelectKmTypeRight.aspx?app_right_no=" + role);
            // Only the text before the list2 marker is searched; without the marker IndexOf
            // returns -1 and Substring throws ArgumentOutOfRangeException.
            Assert.Contains("value='13,2'", picker.Substring(0, picker.IndexOf("list2")));
            // Posting an empty list replaces the role's rights with nothing, which removes both
            // rows.
            p.Post("folder_role_add.aspx?id=" + role, F("app_right_no", ""));
            Assert.Equal(0, Portal.Count(count, "@n", role));
        }

        [Fact]
        public void RightPickers_ListModuleRights()
        {
            string picker = p.Get("Tree/SelectAppModRight.aspx?app_right_no=2");
            // The notice-adding right must appear in the picker's first list and as an unselected
            // option of the right tree.
            Assert.Contains("通知公告-通知公告-添加", picker.Substring(0, picker.IndexOf("list2")));
            Assert.Contains("value='SpanDT_1' class='treeNodeUnSel'>通知公告-通知公告-添加</option>", p.Get("Tree/RightTree.aspx"));
        }

        [Fact]
        public void Managers_GetAndLoseSubordinates()
        {
            int[] ids = new int[3];
            for (int i = 0; i < 3; i++)
            {
                string name = Unique();
                // Three throwaway employees in department 4 are inserted by SQL; ids[0] becomes
                // the manager of the other two.
                Portal.Scalar("insert into eip_united_employee (login_name, employee_name, department_no) values (@n, @n, 4)", "@n", name);
                ids[i] = Id("select ue_id from eip_united_employee where login_name=@n", name);
            }
            // employeelistid separates subordinate ids with ;, and one manager row is written per
            // subordinate, two here.
            p.Post("manager_employee_add.aspx", F("employeeid", ids[0].ToString(), "employeelistid", ids[1] + ";" + ids[2]));
            Assert.Equal(2, Portal.Count("select count(*) from eip_united_manager_employees where ue_id=@n", "@n", ids[0]));
            int meid = Id("select min(meid) from eip_united_manager_employees where ue_id=@n", ids[0].ToString());
            int last = Id("select max(meid) from eip_united_manager_employees where ue_id=@n", ids[0].ToString());
            // Opening the first row for editing shows all of the manager's subordinates as a
            // ;-joined list.
            Assert.Contains(ids[1] + ";" + ids[2], p.Get("manager_employee_add.aspx?id=" + meid));
            // Saving the edit with only ids[2] closes the window and leaves ids[2] as the
            // subordinate read for ids[0].
            Assert.Contains("self.close()", p.Post("manager_employee_add.aspx?id=" + meid, F("employeeid", ids[0].ToString(), "employeelistid", ids[2].ToString())));
            Assert.Equal(ids[2], Id("select child_ue_id from eip_united_manager_employees where ue_id=@n", ids[0].ToString()));
            Assert.DoesNotContain("self.close()", p.Post("manager_employee_add.aspx", F("employeeid", "", "employeelistid", ids[1].ToString())));
            last = Id("select max(meid) from eip_united_manager_employees where ue_id=@n", ids[0].ToString());
            // The highest meid is read again after the edit; the delete page takes a
            // comma-separated id list and must leave ids[0] with no rows.
            p.Get("manager_employee_delete.aspx?id=" + meid + "," + last);
            Assert.Equal(0, Portal.Count("select count(*) from eip_united_manager_employees where ue_id=@n", "@n", ids[0]));
        }

        [Fact]
        public void Products_AreAddedEditedAndDeleted()
        {
            string code = Unique();
            // One form serves both the insert and the update below; ptid 2 selects an existing
            // product type.
            var fields = F("code", code, "name", "产品" + code, "ptid", "2", "price", "9.5", "sign_date", "2024-03-05");
            p.Post("product_add.aspx", fields);
            int prid = Id("select prid from eip_product_info where code=@n", code);
            fields["name"] = "改名";
            p.Post("product_add.aspx?flag=update&id=" + prid, fields);
            Assert.Equal("改名", Portal.Scalar("select name from eip_product_info where prid=@n", "@n", prid));
            p.Get("product_delete.aspx?id=" + prid);
            Assert.Equal(0, Portal.Count("select count(*) from eip_product_info where code=@n", "@n", code));
        }

        [Fact]
        public void Products_RefuseANonNumericIdOrAMissingType()
        {
            // A list with one non-numeric entry is rejected with that entry named, and product 1,
            // the valid entry, is not deleted either.
            Assert.Contains("Invalid number: 1x", p.Get("product_delete.aspx?id=1,1x"));
            Assert.Equal(1, Portal.Count("select count(*) from eip_product_info where prid=1"));
            string code = Unique();
            // Without ptid, price and sign_date the insert must fail, with no closing script and
            // no row.
            Assert.DoesNotContain("self.close()", p.Post("product_add.aspx", F("code", code, "name", code)));
            Assert.Equal(0, Portal.Count("select count(*) from eip_product_info where code=@n", "@n", code));
        }

        [Fact]
        public void ProductTypes_AreAddedUnderAParentAndDeleted()
        {
            string name = Unique();
            p.Post("product_type_add.aspx", F("name", name, "parent_code", "1", "remark", "r"));
            // parent_code 1 must store the new type with pid 1 and level 1.
            int ptid = Id("select ptid from eip_product_type where name=@n and pid=1 and level=1", name);
            p.Get("product_type_delete.aspx?id=" + ptid);
            Assert.Equal(0, Portal.Count("select count(*) from eip_product_type where name=@n", "@n", name));
        }

        [Fact]
        public void Modules_AreAddedGivenRightsAndEdited()
        {
            string name = Unique();
            p.Post("app_mod_add.aspx", F("mod_name", name, "mod_key", "k", "app_name", "4", "mod_order", "5"));
            int mod = Id("select mod_no from eip_united_application_model where mod_name=@n", name);
            // id=1,3 attaches two rights to the module in one request.
            p.Get("app_mod_role_add.aspx?flag=add&mod_no=" + mod + "&id=1,3");
            string rights = "select count(*) from eip_united_application_model_right where mod_no=@n";
            Assert.Equal(2, Portal.Count(rights, "@n", mod));
            int amrid = Id("select min(amrid) from eip_united_application_model_right where mod_no=@n", mod.ToString());
            // The edit page links the lowest right to its delete page by module number and amrid.
            Assert.Contains("app_mod_role_del.aspx?mod_no=" + mod + "&id=" + amrid, p.Get("app_mod_add.aspx?id=" + mod));
            p.Get("app_mod_role_del.aspx?mod_no=" + mod + "&id=" + amrid);
            Assert.Equal(1, Portal.Count(rights, "@n", mod));
            p.Post("app_mod_add.aspx?flag=update&id=" + mod, F("mod_name", name + "x", "mod_key", "k", "app_name", "4", "mod_order", "6"));
            // The rename appends x, so a LIKE on the old name plus % still finds the single edited
            // row, now with order 6.
            Assert.Equal(1, Portal.Count("select count(*) from eip_united_application_model where mod_name like @n and mod_order=6", "@n", name + "%"));
        }

        [Fact]
        public void Applications_AreDeleted()
        {
            string name = Unique();
            Portal.Scalar("insert into eip_united_application (app_name) values (@n)", "@n", name);
            int app = Id("select app_no from eip_united_application where app_name=@n", name);
            p.Get("app_delete.aspx?id=" + app);
            Assert.Equal(0, Portal.Count("select count(*) from eip_united_application where app_name=@n", "@n", name));
        }

        [Fact]
        public void Areas_AreAddedAndRecodedWithTheirChildren()
        {
            string code = Unique(), child = Unique();
            p.Post("area_add.aspx", F("area_code", code, "area_name", "区" + code));
            p.Post("area_add.aspx", F("area_code", child, "area_name", "区" + child, "parent_area_code", code));
            // Portal.Count returns the child's area_level value here, not a row count: a child
            // under a top area gets level 1.
            Assert.Equal(1, Portal.Count("select area_level from eip_united_area where area_code=@n", "@n", child));
            // Recoding the parent to its code plus x must rename it and also carry the new code
            // into the child's parent_area_code.
            p.Post("area_add.aspx?flag=update&id=" + code, F("area_code", code + "x", "area_name", "新区"));
            Assert.Equal("新区", Portal.Scalar("select area_name from eip_united_area where area_code=@n", "@n", code + "x"));
            Assert.Equal(code + "x", Portal.Scalar("select parent_area_code from eip_united_area where area_code=@n", "@n", child));
        }
    }
}
