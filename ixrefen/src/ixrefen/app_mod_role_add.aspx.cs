/*
 * Lets a signed-in user attach rights to an application module. Page_Load first checks the
 * session; with flag=add it turns the comma-separated id list into one batched command that runs
 * eip_united_application_model_rightInsProc for each id against the shared mod_no, then sends the
 * browser back to app_mod_add.aspx. Any other request reads the module's name and renders a paged
 * list of eip_united_right through DataGridPager, using getRequestParameter for the paging and
 * search state and getListField for the column layout, including a checkbox column of right
 * numbers.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web; 
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using priroren ;
using System.Data.SqlClient;//Datagrid数据绑定
using System.Data.SqlTypes;
using System.Text;
using System.IO;
namespace ixrefen
{
	public class app_mod_role_add:System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.WebControls.Literal Literal1;
		/// <summary>
		/// Set by Page_Load, mod_no from the request and mod_name from the lookup; both stay empty
		/// when the request or the lookup gives nothing.
		/// </summary>
		public string mod_no="";
		public string mod_name="";
	 
		protected void Page_Load(object sender, System.EventArgs e)
		{
			/*验证是否登陆*/
			string ue_id="";
			try 
			{
				// A missing login entry throws on the unboxing cast and lands in the catch, which
				// redirects without the alert.
				if ((bool)Session["login"]==false)
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				// A null ue_id is not caught by this test, because null does not equal ""; only an
				// explicit empty value is rejected.
				if ((string)Session["ue_id"]=="")
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;							
				}
                ue_id=(string)Session["ue_id"];
			}
			catch
			{
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}

			/* variable ***********************************/
			string flag="";
			string id = "";
			if(Request["flag"]!=null&&!Request["flag"].Equals(""))
			{
				flag = Request["flag"].ToString() ;
			}
			if(Request["id"]!=null&&!Request["id"].Equals(""))
			{
				id = Request["id"].ToString() ;
			}
			if(Request["mod_no"]!=null&&!Request["mod_no"].Equals(""))
			{
				mod_no = Request["mod_no"].ToString() ;
			}
			if(flag=="add")
			{
				/* 1、添加应用角色 ******************************/

				SqlConnection cn = new System.Data.SqlClient.SqlConnection();
				string ConnectionString=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
				cn.ConnectionString=ConnectionString;
				cn.Open();
				string sql="";
				string add_uter_id="";
				// Example: id "5,9" gives cols ["5","9"]; an empty id still gives one empty
				// element, so one call runs with an empty value.
				string []cols=id.Split(',');
				SqlCommand cmd=new SqlCommand();
				cmd.Connection=cn;
				cmd.CommandType=CommandType.Text;
				try
				{
				for(int i=0;i<cols.Length;i++)
				{
					add_uter_id=cols[i].Split(',')[0].ToString();
					// Each exec line gets its own indexed parameter, so for "5,9" the text holds
					// @uter_id0 and @uter_id1 bound to "5" and "9", and both calls run in the
					// single ExecuteNonQuery below.
					sql=sql+ 
						"\n exec eip_united_application_model_rightInsProc @uter_id"+i.ToString()+",@mod_no\n";
					cmd.Parameters.AddWithValue("@uter_id"+i.ToString(),add_uter_id);
				}
				// Added once after the loop; every exec line refers to this same parameter.
				cmd.Parameters.AddWithValue("@mod_no",mod_no);
                cols=null;
				cmd.CommandText=sql;
				cmd.ExecuteNonQuery(); 
				}
				finally
				{
					cmd.Dispose();
					cn.Close();
					cn.Dispose();
				}
				cn=null;	

				Response.Write("<script language=javascript>");					
			    // Returns to the module editor with flag=update, URL-encoding mod_no so characters
			    // such as commas or ampersands in it stay inside the id value.
			    Response.Write("\t window.location=\"app_mod_add.aspx?flag=update&id="+HttpUtility.UrlEncode(mod_no.ToString())+"\";");	
				Response.Write("</script>");
			}
			else
			{
				/* 2、查询角色名称,显示需要增加的栏目 *********/

				SqlConnection cn = new System.Data.SqlClient.SqlConnection();
				string ConnectionString=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
				cn.ConnectionString=ConnectionString;
				cn.Open();
				try
				{
				SqlCommand cmd=new SqlCommand();
				cmd.Connection=cn;
				cmd.CommandType=CommandType.Text;
				cmd.CommandText="select mod_name from eip_united_application_model where mod_no=@mod_no";
				cmd.Parameters.AddWithValue("@mod_no",mod_no);
				// Only the first row is read; with no match mod_name stays empty.
				SqlDataReader dr=cmd.ExecuteReader();
				if(dr.Read())
				{
					mod_name = dr["mod_name"].ToString() ;
				}
				dr.Close();
				dr=null;
				cmd.Dispose();
				cmd=null;	
				}
				finally
				{
					cn.Close();
					cn.Dispose();
				}
				cn=null;

				/*查询出显示数据**********************************/
				string strBody="";
				string sqlCondition="";
				string cmdCondition="";
				// int.Parse throws if the PageSize setting is missing or not a number.
				int pageSize=int.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]);
				Hashtable ht = getRequestParameter() ;

				ArrayList arField;
				arField = getListField("right_name|right_attribute|right_no","权限名称|关键字|编号");
				DataGridPager myDG = new DataGridPager() ;
				sqlCondition = "select right_name,right_attribute,right_no from eip_united_right " ;

				/* 功能按钮区 */		
				string url=Request.Path+"?"+Request.QueryString.ToString();

				string command="";	
				command = "<a href='javascript:add_click(\"app_mod_role_add.aspx\")'><img src=\"images/btn_select.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
				// datagrid_show returns markup that is appended to strBody and then placed in
				// Literal1.
				strBody = strBody+myDG.datagrid_show("权限列表",sqlCondition,pageSize,url,command,arField,"100%",ht);	

				StringBuilder strb=new StringBuilder();				
				Literal1.Text = strBody.ToString() ;				
			}			
		}
		 

		/*////////////////////////////////////////////////////////////////////
		 功		能：获取url传过来的参数值
		 参		数： 参数为特定值
		 返		回： Hashtable 
		 *///////////////////////////////////////////////////////////////////
		private Hashtable getRequestParameter()
		{
			// All seven keys are always present: a missing or empty request value is stored as "",
			// so a reader of the table never finds a key absent or null.
			Hashtable ht = new Hashtable() ;
			if(Request["search_con"]!=null&&!Request["search_con"].Equals(""))
			{
				ht.Add("search_con",Request["search_con"].ToString());
			}
			else
			{
				ht.Add("search_con","") ;
			}
			if(Request["search"]!=null&&!Request["search"].Equals(""))
			{
				ht.Add("search",Request["search"].ToString());
			}
			else
			{
				ht.Add("search","") ;
			}
			if(Request["s_condition"]!=null&&!Request["s_condition"].Equals(""))
			{
				ht.Add("s_condition",Request["s_condition"].ToString());
			}
			else
			{
				ht.Add("s_condition","");
			}
			if(Request["orders"]!=null&&!Request["orders"].Equals(""))
			{
				ht.Add("orders",Request["orders"].ToString()) ;
			}
			else
			{
				ht.Add("orders","") ;
			}
			if(Request["curpage"]!=null&&!Request["curpage"].Equals(""))
			{
				ht.Add("curpage",Request["curpage"].ToString()) ;
			}
			else
			{
				ht.Add("curpage","");
			}
			if(Request["s_field"]!=null&&!Request["s_field"].Equals(""))
			{
				ht.Add("s_field",Request["s_field"].ToString()) ;
			}
			else
			{
				ht.Add("s_field","");
			}	
			if(Request["issubmit"]!=null&&!Request["issubmit"].Equals(""))
			{
				ht.Add("issubmit",Request["issubmit"].ToString()) ;
			}
			else
			{
				ht.Add("issubmit","");
			}	
			return ht ;
		}					 
 
		/*////////////////////////////////////////////////////////////////////
		 名称：getListField
		 功	能：查询选择出需要显示的字段,以之在datagrid中显示
		 参	数： FieldName
		 返	回： ArrayList  每个栏位的ht包括：
						["tableWidth"]
						["showFieldName"]
						["showFieldValue"]
						["linkType"]
						["linkUrl"]
		 *///////////////////////////////////////////////////////////////////
		private ArrayList getListField(string FieldName,string showField)
		{ 
			// field_name needs at least three '|'-separated entries and show_field at least two;
			// fewer makes an index throw IndexOutOfRangeException.
			string []show_field=showField.Split('|') ;
			string []field_name=FieldName.Split('|') ;
			ArrayList arReturn = new ArrayList() ;
			Hashtable ht = new Hashtable() ;
			int i=0;
			ht.Add("tableWidth","180");
			ht.Add("showFieldName",show_field[i].ToString());
			ht.Add("showFieldValue",field_name[i].ToString());
			ht.Add("linkType","");    
			ht.Add("linkUrl","");  
			ht.Add("order","t");//支持点击表头进行排序
			arReturn.Add(ht) ;	
			ht = new Hashtable() ; i++;
			ht.Add("tableWidth","180");
			ht.Add("showFieldName",show_field[i].ToString());
			ht.Add("showFieldValue",field_name[i].ToString());
			ht.Add("linkType","");
			ht.Add("linkUrl","");
			ht.Add("order","t");//支持点击表头进行排序
			arReturn.Add(ht) ;
			ht = new Hashtable() ; i++;
			// The third column is a narrow checkbox column with a fixed header that carries
			// field_name[2], here right_no, and cannot be sorted.
			ht.Add("tableWidth","40");
			ht.Add("showFieldName","选择");
			ht.Add("showFieldValue",field_name[i].ToString());
			ht.Add("linkType","checkbox");
			ht.Add("linkUrl","");
			ht.Add("order","f");//不支持点击表头进行排序
			arReturn.Add(ht) ;
			return arReturn ;	
		}

		#region Web 窗体设计器生成的代码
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
