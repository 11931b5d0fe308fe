/*
 * Wraps an ArrayList as a typed, index-addressable list of INode children, as returned by
 * INode.GetChildren.
 */
using System;
using System.Collections;

namespace priroren.Tree.Node
{
	/// <summary>
	/// 节点工厂的摘要说明。
	/// </summary>
	public class Nodes
	{
		public System.Collections.ArrayList m_Nodes;
		public INode this[int index]
		{
			get
			{
				// An out-of-range index returns null rather than throwing, unlike RemoveAt below,
				// which goes straight to ArrayList.RemoveAt.
				if(!(index<0||index>=m_Nodes.Count))
					return (INode)m_Nodes[index];
				else
					return null;
			}
		}
		public  int Count
		{
			get
			{
				return m_Nodes.Count;
			}
		}
		public int Add(INode node)
		{
			return m_Nodes.Add((Object) node);
		}
		public void Remove(INode node)
		{
			m_Nodes.Remove((Object) node);
		}
		public void RemoveAt(int index)
		{
			m_Nodes.RemoveAt(index);
		}
		public Nodes(){
			m_Nodes=new ArrayList();
		}
	}
}
