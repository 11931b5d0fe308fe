using System;
using System.Collections;

namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// EIP角色集合。
	/// </summary>
	public class EipRoles
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public EipRoles()
		{
			m_Roles = new ArrayList(2);
		}

		/// <summary>
		/// 角色数量。
		/// </summary>
		public int Count
		{
			get
			{
				return m_Roles.Count;
			}
		}

		/// <summary>
		/// 根据序号获取角色对象。
		/// </summary>
		public EipRole this[int index]
		{
			get
			{
				// Out-of-range positions return null instead of throwing, so callers must check
				// for null.
				if(index < 0 || index >= m_Roles.Count)
					return null;
				else
					return (EipRole)m_Roles[index];
			}
		}

		/// <summary>
		/// 增加角色。
		/// </summary>
		/// <param name="role">待增加的角色。</param>
		/// <returns>返回新增加角色的序号。</returns>
		public int Add(EipRole role)
		{
			// The returned value is the zero-based position of the new role, usable with the
			// indexer.
			return m_Roles.Add(role);
		}

		/// <summary>
		/// 删除角色。
		/// </summary>
		/// <param name="role">待删除的角色。</param>
		public void Remove(EipRole role)
		{
			// Removes only the first matching role; an absent role is ignored.
			m_Roles.Remove(role);
		}

		/// <summary>
		/// 删除角色。
		/// </summary>
		/// <param name="index">待删除角色的位置。</param>
		public void RemoveAt(int index)
		{
			// Unlike the indexer, an invalid position throws here.
			m_Roles.RemoveAt(index);
		}

		/// <summary>
		/// 清空角色集合。
		/// </summary>
		public void Clear()
		{
			m_Roles.Clear();
		}

		/// <summary>
		/// EIP角色集合。
		/// </summary>
		private ArrayList m_Roles;
	}
}
