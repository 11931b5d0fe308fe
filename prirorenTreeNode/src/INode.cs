/*
 * Declares the tree node contract used to render and query hierarchy items, plus the NodeType
 * kinds.
 */
using System;

namespace priroren.Tree.Node
{
    /// <summary>
    /// 节点接口定义
    /// </summary>
    public interface INode
    {
	    string GetText();
	    string GetValue();
	    void SetExtraInfo(Object extrainfo);
	    string GetKey();
	    Nodes GetChildren();
	    int GetChildCount();
	    int CurrentLevel();
	    INode GetParent();
        NodeType GetNodeType();
        INode SearchSpecalNode(NodeType nodeType,string Key);
        void SetProvider(string Provider);
	    //确定该节点是否需要出现可选按钮
	    bool IsShowCheck(string LoginName);
    }
    /// <summary>
    /// Node, Key and Buffer are aliases sharing the values of Department (0), User (2) and Company
    /// (7), so a switch cannot tell them apart.
    /// </summary>
    public enum NodeType { Department,Group,User,Area,ProductType,Product,ALL,Company,Node = Department,Key = User,Buffer = Company}
}
