/*
 * Renders one level of a tree as HTML: for each child of the given node it emits a div holding
 * indentation images, a connector image, a type icon, a checkbox and a clickable label table.
 * FillPath carries the ancestors' indentation as '0'/'1' digits. Each expandable child gets its
 * own path (FillPath plus one digit) in its DrillDownTheItem handler, so a later call can render
 * the next level. Only direct children are rendered, without recursion. Icon paths and the click
 * behaviour come from the RequestConfig.
 */
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

using priroren.Tree.Request;

namespace priroren.Tree.Node.Utility
{
	/// <summary>
	/// Html创建器
	/// </summary>
	public class HtmlCreator
	{
	    public HtmlCreator()
	    {

	    }
	     private static string GetStandardHtml(string Text)
	     {
		string ReturnString= Regex.Replace(Regex.Replace(Text,"'","\\'"),
"\"","\\\"");
		return ReturnString;
	     }
	    /// <summary>
	    /// 创建树型结构的Html代码
	    /// </summary>
	    /// <param name="treeNode">根据该节点生成树型结构Html代码</param>
	    /// <param name="FillPath">树路径，如"001110"</param>
	    /// <param name="rf">请求参数</param>
	    /// <returns></returns>
	    public static string CreateTreeHtml(INode treeNode,string FillPath,RequestConfig rf,int nChecked)
	    {
		// The builder starts at 1024 characters and grows as needed; one child's markup is
		// appended per loop pass.
		StringBuilder sb=new StringBuilder(1024);

		Nodes children=treeNode.GetChildren();
		// A node with no children list yields an empty string, not an empty container.
		if(children==null)
		    return "";
		for(int i=0;i<children.Count;i++)
		{
			// The provider is set before any other call on the child, ahead of GetChildCount,
			// IsShowCheck and GetValue.
			children[i].SetProvider(rf.Provider);

		    string Id="";
		    string pId="";
		    string ParentPath=FillPath;
		    // Only Department and Group get element ids. Users and other types keep an empty pId,
		    // so their div gets id='' and no placeholder span is written.
		    switch(children[i].GetNodeType())
		    {
		    case NodeType.Department:
			Id="SpanDT_"+children[i].GetKey();
			pId="DivDT_"+children[i].GetKey();
			break;
		    case NodeType.Group:
			Id="SpanGP_"+children[i].GetKey();
			pId="DivGP_"+children[i].GetKey();
			break;
		    case NodeType.User:
			break;
		    default:
			break;
		    }
		    sb.Append("<div");
		    sb.Append(" id='");
		    sb.Append(pId);
		    sb.Append("'>");
		    // Each '0' draws a blank spacer and each '1' a vertical line; any other character
		    // throws. For example, "01" gives space.gif then v.gif.
		    foreach(char c in FillPath)
		    {
			if(c.Equals('0'))
			{
			    sb.Append("<img src='images/space.gif' align=absmiddle>");
			}
			else
			{
			    if(!c.Equals('1'))
				throw new Exception("在取得节点填充路径的信息时发生错误");
			    sb.Append("<img src='images/v.gif' align=absmiddle>");
			}
		    }
		    // The last child appends '0' because no sibling follows, so no line continues below
		    // it; others append '1'. With FillPath "01", the third of three children gets "010".
		    if(i==children.Count-1)
		    {
			ParentPath+="0";
		    }
		    else
		    {
			ParentPath+="1";
		    }
		    // The last child uses the vh/vph end connectors, the others c/cp. The clickable 'p'
		    // variant is used only when the child has children, and it passes ParentPath and the
		    // span Id to DrillDownTheItem.
		    switch(children[i].GetNodeType())
		    {
		    case NodeType.Department:
			Id="SpanDT_"+children[i].GetKey();
			if(i==children.Count-1)
			{
			    if(children[i].GetChildCount()>0)
			    {
				sb.Append("<img src='images/vph.gif' style='cursor:hand' align=absmiddle onclick=DrillDownTheItem('"+ParentPath+"',"+Id+",this)>");
			    }
			    else
			    {
				sb.Append("<img src='images/vh.gif' align=absmiddle>");
			    }	
			}
			else
			{
			    if(children[i].GetChildCount()>0)
			    {
				sb.Append("<img src='images/cp.gif' style='cursor:hand' align=absmiddle onclick=DrillDownTheItem('"+ParentPath+"',"+Id+",this)>");
			    }
			    else
			    {
                                sb.Append("<img src='images/c.gif' align=absmiddle>");
			    }
			}
			sb.Append("<img src='"+WebUtility.HtmlEncode(rf.DepartmentImg)+"' align=absmiddle>");
			break;
		    case NodeType.Group:

			Id="SpanGP_"+children[i].GetKey();
			if(i==children.Count-1)
			{
			    if(children[i].GetChildCount()>0)
			    {
				sb.Append("<img src='images/vph.gif' style='cursor:hand' align=absmiddle onclick=DrillDownTheItem('"+ParentPath+"',"+Id+",this)>");
			    }
			    else
			    {
				sb.Append("<img src='images/vh.gif' align=absmiddle>");
			    }	
			}
			else
			{
			    if(children[i].GetChildCount()>0)
			    {
				sb.Append("<img src='images/cp.gif' style='cursor:hand' align=absmiddle onclick=DrillDownTheItem('"+ParentPath+"',"+Id+",this)>");
			    }
			    else
			    {
				sb.Append("<img src='images/c.gif' align=absmiddle>");
			    }
			}
			sb.Append("<img src='"+WebUtility.HtmlEncode(rf.GroupImg)+"' align=absmiddle>");
			break;
		    // Users never get an expandable connector, whatever their child count.
		    case NodeType.User:
			if(i==children.Count-1)
			{
			    sb.Append("<img src='images/vh.gif' align=absmiddle>");
			}
			else
			{
			    sb.Append("<img src='images/c.gif' align=absmiddle>");
			}
			sb.Append("<img src='"+WebUtility.HtmlEncode(rf.UserImg)+"' align=absmiddle>");
			break;
		    default:
			break;
		    }

		// The checkbox is always written, but hidden when IsShowCheck("") is false. The node type
		// is passed as its int value, and nChecked == 1 pre-checks every box at this level.
		sb.Append("<input type=checkbox"+(children[i].IsShowCheck("")?"":" style='display:none'")+" value='"+WebUtility.HtmlEncode(children[i].GetValue())+"' onclick=CheckThis(this,"+((int)children[i].GetNodeType()).ToString()+") "+(nChecked==1?"checked":"")+">");
		   

		// The pieces join to SelItemFromLabel(this,N); with ClickThis(this) added only when
		// rf.ClickEvent is non-empty.
		string[] sSel={"<table class=treeNodeUnSel border=0 cellpadding=0 cellspacing=0 onclick='SelItemFromLabel(this,"
				  ,((int)children[i].GetNodeType()).ToString()
				  ,");"
				  ,rf.ClickEvent.Equals("")?"":"ClickThis(this)"
				  ,"'><tr><td nowrap>"};
	       
		sb.Append(String.Concat(sSel));

		sb.Append(WebUtility.HtmlEncode(children[i].GetText()));
		sb.Append("</td></tr></table>");
		sb.Append("</div>");
		// The hidden empty span carries the same Id handed to DrillDownTheItem, and it follows the
		// closing div.
		if(!Id.Equals(""))
		    sb.Append("<span id='"+Id+"' style='display:none'></span>");
	    }
	    return sb.ToString();
	}	
	/// <summary>
	/// Leaves every checkbox unchecked by passing nChecked as 0.
	/// </summary>
	public static string CreateTreeHtml(INode treeNode,string FillPath,RequestConfig rf){
		return CreateTreeHtml(treeNode,FillPath,rf,0);
	}
       }
}
