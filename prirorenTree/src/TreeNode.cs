/*
 * Two ASP.NET pages render a tree as HTML: Tree writes the full initial page, and LoadTreeNode
 * returns one subtree as a script that hands its markup to the parent frame. Both first ask
 * larkLic.LicClass whether the system is registered, and if not they write only a notice with the
 * drive serial encoded by larkReg.enCodeClass. Otherwise each finds a RequestConfig in the
 * TreeType configuration section by the requested tree type, loads the configured assembly,
 * creates the configured INode type and asks it for the starting node, and HtmlCreator turns that
 * node into markup. The config is kept in the conf field, so conf is only usable after
 * GetNodeFromRequest has run.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Reflection;
using System.Configuration;

using priroren.Tree.Request;
using priroren.Tree.Node;
using priroren.Tree.Node.Utility;

namespace priroren.Tree
{
	public class Tree : System.Web.UI.Page
	{
		RequestConfig conf;
		public Tree()
		{
			conf=null;
		}
		/// <summary>
		/// Resolves the tree type to its config, loads its assembly, creates the node type by name,
		/// then asks it for the node matching nodeType and Key; a tree type missing from the
		/// section leaves conf null and the next line throws.
		/// </summary>
		private INode GetNodeFromRequest(RequestProperty rp,NodeType nodeType,string Key)
		{
			Hashtable ht = (Hashtable) ConfigurationManager.GetSection("TreeType");
			conf = (RequestConfig) ht[rp.RequestTreeType];
			Assembly assemble = Assembly.LoadFrom(conf.Assembly);
			INode pNode=(INode)assemble.CreateInstance(conf.Type);
			pNode.SetExtraInfo(rp.Conditions);
			pNode.SetProvider(conf.Provider);
			pNode = pNode.SearchSpecalNode(nodeType,Key);			
			// SearchSpecalNode returns a different node, so the request conditions are set again
			// on that returned node.
			pNode.SetExtraInfo(rp.Conditions);
			return pNode;
		}
        /// <summary>
        /// Builds the inline script of global variables that the client tree script reads; it needs
        /// the config already stored by GetNodeFromRequest.
        /// </summary>
        private string GetPreScript(RequestProperty rp,RequestConfig config)
		{
			StringBuilder ret=new StringBuilder();
			ret.Append("<script>\r\n");
			ret.Append("var gTreeType=");
			// The tree type is written without quotes, so it becomes a bare script token rather
			// than a string.
			ret.Append(rp.RequestTreeType);
			ret.Append(";\r\n");
			// bool.ToString gives "True" or "False", and lowercasing turns them into the script
			// literals true and false.
			ret.Append("var gIsDigData=" + config.IsDigData.ToString().ToLower()+";\r\n");
			ret.Append("var gIsAutoExpand=" + config.IsAutoExpand.ToString().ToLower()+";\r\n");
			ret.Append("var gIsSelLabel=" + config.IsSelLabel.ToString().ToLower()+";\r\n");
			ret.Append("var gIsAutoCheck=" + config.IsAutoCheck.ToString().ToLower()+";\r\n");
			ret.Append("var gExpandPaths=\"" + JsEncode(rp.ExpandPaths) + "\"\r\n");
			ret.Append("var gConditions=\"" + JsEncode(rp.Conditions) + "\"\r\n");
			// Only a non-empty ClickEvent emits ClickThis, which stores the clicked element in
			// gClickTable before running the configured script text.
			if(!config.ClickEvent.Equals(""))
			{
			ret.Append("function ClickThis(obj){\r\n");
			ret.Append("gClickTable = obj;\r\n");
			ret.Append( config.ClickEvent );
			ret.Append("}");
			}
			ret.Append("</script>\r\n");
			return ret.ToString();
        }
		private static string JsEncode(string s)
		{
			if (s == null) return "";
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_' || c == '-' || c == '.' || c == ',' || c == ' ')
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}
        protected void Page_Load(object sender, System.EventArgs e)
        {
            larkReg.enCodeClass EnCod = new larkReg.enCodeClass();
			larkLic.LicClass LicInfo =new larkLic.LicClass();
			bool bBeReg = false;
			//硬盘序列号
			object objDriveSerial =EnCod.DriveSerial();
			string strDriveSerial = EnCod.enCodeValue(ref objDriveSerial);
		
			//处理系统是注册状态
			EnCod=null;
			bBeReg=LicInfo.IsReg();
			LicInfo=null;
			EnCod=null;
			if (bBeReg==false)
			{
				Response.Write("		<div align=\"center\">系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!<br>");
				Response.Write("			你的系统硬件号码为:<font color=\"red\">"+strDriveSerial.ToString()+"</font>");
				Response.Write("	<td class=\"style3\"><div align=\"center\">联系人：王先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000");
			}
			else
			{

            RequestProperty rp=new RequestProperty(Request);
            Response.Write("<meta content=\"no-cache\" name=\"pragma\">");
            Response.Write("<meta content=\"private\" name=\"cache-control\">");
            Response.Write("<meta http-equiv=\"EXPIRES\" content=\"0\">");
            Response.Write("<LINK href=\"css/tree.css\" rel=stylesheet type=text/css>");
            Response.Write("<script src=\"js/tree.js\" type=\"text/javascript\" language = \"javascript\"></script>");
            Response.Write("<script src=\"js/UserDefine.js\" type=\"text/javascript\" language = \"javascript\"></script>");
            // This call must come before GetPreScript and the root markup, because it is what sets
            // conf.
            INode pNode = GetNodeFromRequest(rp, NodeType.ALL, null);
            Response.Write(GetPreScript(rp, conf));
            Response.Write("<body onselectstart=\"return false\" onload=InitTree()>");
            // The provider is set again on the node returned by the search before HtmlCreator
            // walks it.
            pNode.SetProvider(conf.Provider);
            // The select-all checkbox is hidden unless the node reports IsShowCheck for an empty
            // path.
            Response.Write("<div id=divROOT><img src='" + conf.RootImg + "' align=absmiddle><input id=inputSelAll " + (pNode.IsShowCheck("") ? "" : " style='display:none'") + " type=checkbox ><table class=treeNodeUnSel><tr><td nowrap style='font-size:12px'>" + conf.TreeTypeName + "</td></tr></table></div>");
            Response.Write("<span id=spanROOT>");
            Response.Write(HtmlCreator.CreateTreeHtml(pNode, "", conf));
            Response.Write("</span>");
            Response.Write("</body>");
			}
		}
		protected override void OnInit(EventArgs e)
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
	}

	public class LoadTreeNode : System.Web.UI.Page
	{
		RequestConfig conf;
		public LoadTreeNode()
		{
			conf=null;
		}
		private INode GetNodeFromRequest(RequestProperty rp,NodeType nodeType,string Key)
		{
			Hashtable ht = (Hashtable) ConfigurationManager.GetSection("TreeType");
			conf = (RequestConfig) ht[rp.RequestTreeType];
			Assembly assemble = Assembly.LoadFrom(conf.Assembly);
			INode pNode=(INode)assemble.CreateInstance(conf.Type);
			pNode.SetExtraInfo(rp.Conditions);
			pNode.SetProvider(conf.Provider);
			pNode = pNode.SearchSpecalNode(nodeType,Key);
			pNode.SetProvider(conf.Provider);
			return pNode;
		}
		private static string JsEncode(string s)
		{
			if (s == null) return "";
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_' || c == '-' || c == '.' || c == ',' || c == ' ')
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			larkReg.enCodeClass EnCod = new larkReg.enCodeClass();
			larkLic.LicClass LicInfo =new larkLic.LicClass();
			bool bBeReg = false;
			//硬盘序列号
			object objDriveSerial =EnCod.DriveSerial();
			string strDriveSerial = EnCod.enCodeValue(ref objDriveSerial);
		
			//处理系统是注册状态
			EnCod=null;
			bBeReg=LicInfo.IsReg();
			LicInfo=null;
			EnCod=null;
			if (bBeReg==false)
			{
				Response.Write("系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+strDriveSerial.ToString()+"</font><br>联系人：王先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!");

			}
			else
			{
			string nodeID=Request["ID"];
			string path=Request["path"];
			// The first seven characters of ID name the table and the rest is the key, so
			// "SpanGP_42" gives "SpanGP_" and "42". An ID shorter than seven characters makes
			// Substring throw, and a missing ID throws on null.
			string tableid = nodeID.Substring(0,7);
			string key = nodeID.Substring(7,nodeID.Length-7);
			// A missing or empty checked value counts as 0, and a non-numeric value makes
			// int.Parse throw.
			int bChecked = int.Parse((!(Request["checked"]==null||Request["checked"].Equals("")))?Request["checked"]:"0");
			RequestProperty rp=new RequestProperty(Request);
			// Only the prefix "SpanGP_" selects a group node; every other prefix searches for a
			// department.
			INode pNode = GetNodeFromRequest(rp,tableid=="SpanGP_"?NodeType.Group:NodeType.Department,key);
			DateTime d1=System.DateTime.Now;
			string resultHtml=HtmlCreator.CreateTreeHtml(pNode,path,conf,bChecked);
			// Backslashes in the markup are doubled before it is placed in a script string
			// literal. The parent frame's LoadFromFrame then gets the element named by the encoded
			// ID, and SendOk is called afterwards.
			Response.Write("<script>var NodeHTML = \""+resultHtml.Replace("\\","\\\\")+"\";parent.LoadFromFrame(parent[\""+JsEncode(nodeID)+"\"],NodeHTML);parent.SendOk();</script>");
			}
		}
		protected override void OnInit(EventArgs e)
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
	}
}
