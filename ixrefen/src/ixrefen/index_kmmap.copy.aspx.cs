/*
 * Shows a paged, searchable list of approved knowledge documents in Literal1 on the first load,
 * after checking the session login flag and user id. Page_Load reads app_no, mod_no and a
 * quote-escaped treetypeid from the request. For mod_name km_all it builds a five-column header
 * with getListField, search fields with getSearchFieldDate, a parameter table with
 * getRequestParameter, and a SQL string chosen by user id and tree type. It appends add, edit and
 * delete links as RightManager allows, and DataGridPager_v21 wraps them in a search bar and
 * renders the grid.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Configuration;
using priroren;

namespace ixrefen
{
    public class index_kmmap : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the rendered grid HTML. It is cleared when mod_name names a module other than
        /// km_all.
        /// </summary>
        protected Literal Literal1;
    
        /// <summary>
        /// These must be set before getListField runs: its subject link embeds them unencoded,
        /// while the toolbar links pass them through encodeLinkParam.
        /// </summary>
        public string mod_no ="";
        public string app_no="";
       

        protected void Page_Load(object sender, System.EventArgs e)
        {
         

            string user_id="";
                    
            try
            {
                // A missing login entry makes this cast throw, and the catch writes only the
                // redirect script. A false flag or an empty ue_id gets the alert followed by the
                // redirect.
                if (! (Boolean)Session["login"])
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
   
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                if ((String)Session["ue_id"]=="")
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
   
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // user_id drives the "33" branch, the SQL access filters and every right check
                // below.
                user_id = (String)Session["ue_id"];
               
            }
            catch
            {
                
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                 return;
            }
            
            // On postback nothing is rebuilt.
            if (!this.Page.IsPostBack)
            {
           
                 Hashtable show_Field_List2;

                ArrayList show_Field_List;
                ArrayList return_Search_Field;
                //定义字符串变量
                string show_html="";
                string mod_Name="";
                string Sql="";
                string button="";
                string search_con="";



                // When both search_con and s_field are present, the s_field value wins because it
                // is read second. Each quote becomes ] and each percent sign becomes [, so 50%'x'
                // becomes 50[]x].
                if ((Request["search_con"]!=null)&&(!(Request["search_con"].Equals(""))))
                {
                    search_con=Request["search_con"].ToString().Replace("'","]");
                    search_con=search_con.Replace("%","[");
                }

                if ((Request["s_field"]!=null)&&(!(Request["s_field"].Equals(""))))
                {
                    search_con=Request["s_field"].ToString().Replace("'","]");
                    search_con=search_con.Replace("%","[");
                }

                
               //取得每页显示条数
                int PageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"]);

               //取得列表显示URL
               string URl3 = Request.Path + "?" + HttpUtility.UrlDecode(Request.QueryString.ToString());


                //取得APP No
                if ((Request["app_no"]!=null)&&(!(Request["app_no"].Equals(""))))
                {
                    app_no=Request["app_no"].ToString();
                }

                 //取得MOD No
                if ((Request["mod_no"]!=null)&&(!(Request["mod_no"].Equals(""))))
                {
                    mod_no=Request["mod_no"].ToString();
                }

                string type_id="";

               //取得类别编号
                if ((Request["treetypeid"]!=null)&&(!(Request["treetypeid"].Equals(""))))
                {
                    // Quotes are doubled once at read time, so "a'b" becomes "a''b", and type_id
                    // is inserted into every SQL string below without further change.
                    type_id=Request["treetypeid"].ToString().Replace("'","''");
                }

                //取得模块名称
                 if ((Request["mod_name"]!=null)&&(!(Request["mod_name"].Equals(""))))
                {
                    
                    RightManager rbj_r = new RightManager();
                    mod_Name =Request["mod_name"];

                    // Only km_all is handled. For any other name show_html stays empty and
                    // Literal1 is set to empty text.
                    switch (mod_Name.ToString())
                    {

                        case "km_all": //科目分类别



                            //获取查询条件
                            show_Field_List2 = getRequestParameter();

                            //定义要显示的字段
                            show_Field_List = getListField("safe_level_name|subject|pubdate|publisher|edid","保密等级|标题|发布日期|发布人|编号",mod_Name.ToString());

                            // Eight field names are paired by position with eight labels.
                            return_Search_Field = getSearchFieldDate("subject|typelistname|safe_level_name|pubdate|publisher|topic_words|writer|description","标题|类型|保密等级|发布日期|发布人|作者|关键字|摘要",mod_Name);

                            DataGridPager_v21 a = new DataGridPager_v21();



                            //创建相应查询sql
                            if (user_id=="33")
                            {
                                // For user id "33" there is no owner, reader or role condition.
                                // Only approved status and the optional tree type limit the rows.
                                if (type_id!="")
                                {
                                    // The commas around type_id make it match a whole entry of the
                                    // comma-delimited typelistname, so id 5 matches ',3,5,9,' but
                                    // not ',15,'.
                                    Sql="SELECT  safe_level_name,subject,pubdate,publisher,edid FROM eip_doc_info_view where  statusname like '已审核' and typelistname like '%,"+type_id.ToString()+",%'  order by edid desc";

                                  
                                }
                                else
                                {
                                    Sql="SELECT  safe_level_name,subject,pubdate,publisher,edid  FROM eip_doc_info_view where   statusname like '已审核'  order by edid desc ";

                  
                                }

                            }
                            else
                            {
                                if (type_id!="")
                                {
                           
                                    // The non-"33" queries select safe_level ahead of the five
                                    // columns listed in the header.
                                    Sql="SELECT  safe_level,safe_level_name,subject,pubdate,publisher,edid  FROM eip_doc_info_view  where statusname like '已审核' and typelistname like '%,"+type_id.ToString()+",%' ";
                                    Sql=Sql+" and ("; 
                                    // A row passes for its owner, or when safe_level is 112 and
                                    // readerlist holds the user id between commas.
                                    Sql=Sql+"\t   (ue_id ='"+user_id.ToString()+"') or ";
                                    Sql=Sql+"    (safe_level=112 and readerlist like '%,"+user_id.ToString()+",%') or ";
                                    // Otherwise safe_level 111 requires the EXISTS subquery to
                                    // find a role of the user granted on one of the document's
                                    // types.
                                    Sql=Sql+"             (safe_level  =111 and exists ";
                                    Sql=Sql+"                           (select bb.ue_id";
                                    Sql=Sql+"                               from eip_doc_kmtype_role_reader_right_view aa "; 
                                    // The subquery joins the role reader-right view to the user's
                                    // role relations. The id is unquoted here but quoted in the
                                    // owner check.
                                    Sql=Sql+"                                 inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id="+user_id.ToString()+" ";      
                                    // This line closes the subquery and the safe_level 111 group;
                                    // the next line closes the opening "and (".
                                    Sql=Sql+"                                             and eip_doc_info_view.typelistname like '%,'+aa.type_name+',%'  )  )";
                                    Sql=Sql+"     )  order by edid desc ";
                                 
                      
                                }
                                else
                                {

                                    // This is the same access filter as the tree-type branch
                                    // without the typelistname test, so the two must be edited
                                    // together.
                                    Sql="SELECT  safe_level,safe_level_name,subject,pubdate,publisher,edid  FROM eip_doc_info_view  where statusname like '已审核'  ";
                                    Sql=Sql+" and ("; 
                                    Sql=Sql+"\t      (ue_id ='"+user_id.ToString()+"') or ";
                                    Sql=Sql+" (safe_level=112 and readerlist like '%,"+user_id.ToString()+",%') or ";
                                    Sql=Sql+"             (safe_level  =111 and exists ";
                                    Sql=Sql+"                           (select bb.ue_id";
                                    Sql=Sql+"                               from eip_doc_kmtype_role_reader_right_view aa "; 
                                    Sql=Sql+"                                 inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id="+user_id.ToString()+" ";      
                                    Sql=Sql+"                                             and eip_doc_info_view.typelistname like '%,'+aa.type_name+',%'  )  )";
                                    Sql=Sql+"     )  order by edid desc ";
                                }
                            }     

                            // Buttons are appended in the order add, edit, delete, each only when
                            // ShowRightButton allows that action. mod_Name goes into the link as
                            // given, while app_no and mod_no are encoded.
                            if (rbj_r.ShowRightButton(user_id,app_no,mod_Name.ToString(),"add"))  
                            {
                                button=button+"<a href='javascript:add_click(\"km_info_add.aspx?app_no="+encodeLinkParam(app_no)+"&mod_no="+encodeLinkParam(mod_no)+"&mod_name="+mod_Name.ToString()+"\")'><img src=\"images/btn_add.jpg\"  border=0  align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rbj_r.ShowRightButton(user_id,app_no,mod_Name.ToString(),"edit"))
                            {
                                button=button+"<a href='vbscript:edit_click(\"km_info_add.aspx?app_no="+encodeLinkParam(app_no)+"&mod_no="+encodeLinkParam(mod_no)+"&mod_name="+mod_Name.ToString()+"\")'><img src=\"images/btn_edit.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                            if (rbj_r.ShowRightButton(user_id,app_no,mod_Name.ToString(),"del"))
                            {
                                button=button+"<a href='vbscript:del_click(\"km_info_delete.aspx?app_no="+encodeLinkParam(app_no)+"&mod_no="+encodeLinkParam(mod_no)+"&mod_name="+mod_Name.ToString()+"\")' ><img src=\"images/btn_del.jpg\"  border=0 align=\"absmiddle\"></a>&nbsp;";
                            }
                

                            // page_search takes the button markup and returns new markup that
                            // replaces it as the grid's toolbar.
                            button=a.page_search(URl3,return_Search_Field,show_Field_List2,"100%",button);

                            // The grid receives the SQL text, page size, decoded base URL,
                            // toolbar, header list and request parameter table.
                            show_html=show_html+a.datagrid_show("技术知识库",Sql,PageSize,URl3,button,show_Field_List,"100%",show_Field_List2);



                            break;

                    }


                    rbj_r=null;

                    System.Text.StringBuilder bf = new System.Text.StringBuilder();
                    System.Text.StringBuilder bf2 = new System.Text.StringBuilder();
                    bf2.Append(show_html.ToString());
                    // Set whenever mod_name is non-empty, so an unhandled module clears the
                    // literal.
                    Literal1.Text=bf2.ToString();
                   
                }
                     
            }
          
        }

       //编码脚本链接中的URL参数
       private string encodeLinkParam(string value)
        {
            // Uri.EscapeDataString throws on null, but both fields default to an empty string. The
            // two replacements turn every percent sign into %25, so "a b" becomes "a%20b" and then
            // "a%2520b".
            return Uri.EscapeDataString(value).Replace("'","%27").Replace("%","%25");
        }

       //取得查询条件包括查询字符、查询条件
       private Hashtable getRequestParameter()
        {
                // Each of the seven keys is always added, holding the request value or an empty
                // string. Request[name] also finds form, cookie and server-variable values.
                Hashtable a = new Hashtable();
               
                //查询条件
                if ((Request["search_con"]!=null)&&(!(Request["search_con"].Equals(""))))
                {
                    a.Add("search_con",Request["search_con"].ToString());
                }
                else
                {
                     a.Add("search_con","");
                }

                //查询内容
                if ((Request["search"]!=null)&&(!(Request["search"].Equals(""))))
                {
                    a.Add("search",Request["search"].ToString());
                }
                else
                {
                     a.Add("search","");
                }

                //查询关系符
                if ((Request["s_condition"]!=null)&&(!(Request["s_condition"].Equals(""))))
                {
                    a.Add("s_condition",Request["s_condition"].ToString());
                }
                else
                {
                     a.Add("s_condition","");
                }

                //排序字段
                if ((Request["orders"]!=null)&&(!(Request["orders"].Equals(""))))
                {
                    a.Add("orders",Request["orders"].ToString());
                }
                else
                {
                     a.Add("orders","");
                }

                //当前页
                if ((Request["curpage"]!=null)&&(!(Request["curpage"].Equals(""))))
                {
                    a.Add("curpage",Request["curpage"].ToString());
                }
                else
                {
                     a.Add("curpage","");
                }

                //查询内容字段
                if ((Request["s_field"]!=null)&&(!(Request["s_field"].Equals(""))))
                {
                    // The stored s_field keeps its original quotes and percent signs, unlike the
                    // copy Page_Load changed.
                    a.Add("s_field",Request["s_field"].ToString());
                }
                else
                {
                     a.Add("s_field","");
                }

                //是否提交
                 if ((Request["issubmit"]!=null)&&(!(Request["issubmit"].Equals(""))))
                {
                    a.Add("issubmit",Request["issubmit"].ToString());
                }
                else
                {
                     a.Add("issubmit","");
                }
                return a;
        }

        //查询内容
        private ArrayList getSearchFieldDate(string searchFieldName,string searchShowField, string modName)
        {
            // The loop length comes from the labels. A shorter field-name list makes t2[i] throw,
            // since nothing here catches it.
            string[] t1=searchShowField.Split('|');
            string[] t2=searchFieldName.Split('|');

            ArrayList a = new ArrayList();

           for(int i=0;i<t1.Length;i++)
            {
                Hashtable b = new Hashtable();
                b.Add("showFieldName", t1[i].ToString());
                b.Add("showFieldValue", t2[i].ToString());
                b.Add("DateTime","");
                b.Add("linkType","");
                b.Add("linkUrl","");
                a.Add(b);
            }
            return a;
        }

       //创建查询列表框
        private ArrayList getSearchField(string searchFieldName,string searchShowField)
        {

          
            // Pairs names with labels like getSearchFieldDate, but each table holds only
            // showFieldName, showFieldValue and DateTime.
            string[] t1=searchShowField.Split('|');
            string[] t2=searchFieldName.Split('|');

            ArrayList a = new ArrayList();

           for(int i=0;i<t1.Length;i++)
            {
                Hashtable b = new Hashtable();
                b.Add("showFieldName", t1[i].ToString());
                b.Add("showFieldValue", t2[i].ToString());
                b.Add("DateTime","");
                a.Add(b);
            }
            return a;
        }

        //建立显示字段列表
        private ArrayList getListField(string FieldName,string showField, string modName)
        {
           

            // Only positions 0 to 4 produce columns, with widths 13+47+12+12+6 = 90%. Any extra
            // labels are skipped.
            string[] t1=showField.Split('|');
            string[] t2=FieldName.Split('|');

            //定义字段数据栈
            ArrayList a = new ArrayList();
            

            try
            {
            for(int i=0;i<t1.Length;i++)
                {
                    Hashtable b = new Hashtable();
                    switch (i.ToString())
                    {
                        case "0":
                            b.Add("tableWidth","13%");
                            b.Add("showFieldName", t1[i].ToString());
                            b.Add("showFieldValue", t2[i].ToString());
                            b.Add("linkType","");
                            b.Add("linkUrl","");
                            b.Add("order","t");
                            a.Add(b);
                            break;
                        case "1":
                            b.Add("tableWidth","47%");
                            b.Add("showFieldName", t1[i].ToString());
                            b.Add("showFieldValue", t2[i].ToString());
                            // Only the second column links to the detail page, using link type
                            // href4. The other text columns have no link.
                            b.Add("linkType","href4");
                            // mod_no, app_no and modName are inserted without encoding. The flag
                            // uses the last field name twice, giving "flag=detail|edid*edid" for
                            // km_all.
                            b.Add("linkUrl","km_info_detail.aspx?mod_no="+mod_no.ToString()+"&amp;app_no="+app_no.ToString()+"&amp;modname="+modName+"&amp;flag=detail|"+t2[t1.Length-1].ToString()+"*"+t2[t1.Length-1].ToString());
                            b.Add("order","t");
                            a.Add(b);
                            break;
                        case "2":
                            b.Add("tableWidth","12%");
                            b.Add("showFieldName", t1[i].ToString());
                            b.Add("showFieldValue", t2[i].ToString());
                            b.Add("linkType","");
                            b.Add("linkUrl","");
                            b.Add("order","t");
                            a.Add(b);
                            break;
                        case "3":
                            b.Add("tableWidth","12%");
                            b.Add("showFieldName", t1[i].ToString());
                            b.Add("showFieldValue", t2[i].ToString());
                            b.Add("linkType","");
                            b.Add("linkUrl","");
                            b.Add("order","t");
                            a.Add(b);
                            break;
                        case "4":
                            b.Add("tableWidth","6%");
                            // The last column replaces its label with "选择" and renders a checkbox
                            // bound to the field at that position, with order "f".
                            b.Add("showFieldName","选择");
                            b.Add("showFieldValue", t2[i].ToString());
                            b.Add("linkType","checkbox");
                            b.Add("linkUrl","");
                            b.Add("order","f");
                            a.Add(b);
                            break;
                   }
                }

            }
            catch(Exception e)
            {
                // Any exception writes its message into the response, and the columns added before
                // it are still returned.
                Response.Write(e.Message);
            }
            //返回带数信息的栈
            return a;
        }

      

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load to Load before base.OnInit raises Init.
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
    }
}
