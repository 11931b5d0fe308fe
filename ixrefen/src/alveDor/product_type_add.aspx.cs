/*
 * Adds or edits a product type. On the first load with an id, it reads that type's name, parent
 * code and remark, plus the parent's name, into the public string fields. On postback it takes
 * those values from the request and runs eip_product_typeInsProc, or eip_product_typeUpdProc when
 * flag is "update". A type's level is one more than its parent's, or "0" without a parent. On
 * success it reloads the opener at the product type list and closes itself; failures are written
 * to the response.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using priroren.Orgnize.Abstract;
using priroren.Orgnize.EipUnited;

namespace alveDor
{
	/// <summary>
	/// product_type_add 的摘要说明。
	/// </summary>
	public class product_type_add : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm frmArea;
		/// <summary>
		/// Values shared between the two Page_Load branches; an empty string stands for a value the
		/// request or lookup did not supply.
		/// </summary>
		public string name="",parent_name="",parent_code="",remark="";
		/// <summary>
		/// Stays "0" unless a parent code is given, in which case the postback branch overwrites
		/// it.
		/// </summary>
		public string level="0";
		public string flag="";
		public string ptid="";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if ((bool)Session["login"] == true)
				{

				}
				else
				{
					Response.Write ("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
			}
			catch{
				Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}
			//在此处放置用户代码以初始化页面
			if (this.Page.IsPostBack == true)
			{//提交
				if( Request["flag"] != null && !Request["flag"].Equals(""))    {
					flag = Request["flag"].ToString();
				}
				//产品类型名称
				if( Request["name"] != null && !Request["name"].Equals(""))    {
					name = Request["name"].ToString();
				}
				
				if( Request["parent_code"] != null && !Request["parent_code"].Equals(""))    {
					parent_code = Request["parent_code"].ToString();
				}
				//备注
				if( Request["remark"] != null && !Request["remark"].Equals(""))    {
					remark = Request["remark"].ToString();
				}
				if( Request["ptid"] != null && !Request["ptid"].Equals(""))    {
					ptid = Request["ptid"].ToString();
				}
				// When both ptid and id are sent, id wins because it is read last.
				if( Request["id"] != null && !Request["id"].Equals(""))    {
					ptid = Request["id"].ToString();
				}
				try
				{
					if(parent_code!=""){
						//获取该父类的级别，并设置该类型的级别
						priroren.Orgnize.EipUnited.EipProductType pt =new priroren.Orgnize.EipUnited.EipProductType();
						try
						{
							// Looks up the parent by code, so a parent at level 2 gives this type
							// level "3".
							level = (pt.FindByProductTypeCode(parent_code).ProductTypeLevel+1).ToString();
						}
						finally
						{
							pt.Dispose();
						}
						
					}
					priroren.larkADB odb=new priroren.larkADB();
					if(flag=="update"){
						// int.Parse throws FormatException for a non-numeric parent code; the
						// catch below writes its message and nothing is saved.
						if(parent_code!="")
							odb.tmpSQL="execute eip_product_typeUpdProc '"+ptid.Replace("'","''")+"', '"+name.Replace("'","''")+"',"+int.Parse(parent_code)+",'"+remark.Replace("'","''")+"','"+level+"'";
						else	
							odb.tmpSQL="execute eip_product_typeUpdProc '"+ptid.Replace("'","''")+"', '"+name.Replace("'","''")+"',null,'"+remark.Replace("'","''")+"','"+level+"'";
					}
					else{
						if(parent_code!="")
							odb.tmpSQL="execute eip_product_typeInsProc '"+name.Replace("'","''")+"',"+int.Parse(parent_code)+",'"+remark.Replace("'","''")+"','"+level+"'";
						else	
							odb.tmpSQL="execute eip_product_typeInsProc '"+name.Replace("'","''")+"',null,'"+remark.Replace("'","''")+"','"+level+"'";
					}
					long k=odb.Execute();
					odb.closeDB();
					// A non-empty _errmsg after closeDB is treated as failure and shown inside a
					// td-styled div.
					if(odb._errmsg != "")
					{
						Response.Write("<div class='td'>"+odb._errmsg.ToString()+"</div>");
					}
					else
					{
						Response.Write("<script language=javascript>");
						Response.Write("\t opener.location.reload(\"index_parameter.aspx?mod_name=product_type\");");
						Response.Write("self.close();");
						Response.Write("</script>");
					}
				}
				catch(System.Exception  em)
				{
					Response.Write(em.Message);
				}
			}
			else
			{//加载
				// A first load without an id leaves every field at its initial value.
				if (Request["id"] != null && !Request["id"].Equals(""))
				{
					ptid = Request["id"].ToString();
					try
					{
						priroren.Orgnize.EipUnited.EipProductType pt =new priroren.Orgnize.EipUnited.EipProductType();
						try
						{
							name = pt.FindByProductTypeCode(ptid).ProductTypeName;
							parent_code = pt.FindByProductTypeCode(ptid).ParentProductTypeCode;
							remark = pt.FindByProductTypeCode(ptid).Remark;
							// Top-level types have an empty parent code and so get no parent name.
							if(parent_code!="")
								parent_name = pt.FindByProductTypeCode(parent_code).ProductTypeName;
						}
						finally
						{
							pt.Dispose();
						}
					}
					catch(System.Exception  em)
					{
						Response.Write(em.Message);
					}
				}
			}
		}

		#region Web Form 设计器生成的代码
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
