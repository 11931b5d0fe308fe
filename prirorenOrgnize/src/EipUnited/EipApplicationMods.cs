/*
 * Keeps a growable list of EipApplicationMod items with count, add and clear. Reading an index
 * outside 0..Count-1 returns null instead of throwing.
 */
using System;

namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// Wraps an ArrayList of EipApplicationMod items.
	/// </summary>
	public class EipApplicationMods
	{
		private System.Collections.ArrayList m_Mods;

		public EipApplicationMods()
		{
			m_Mods = new System.Collections.ArrayList(2);
		}

		public int Count
		{
			get{ return m_Mods.Count; }
		}
		public EipApplicationMod this[int index]
		{
			get
			{
				if( index<0 || index>=m_Mods.Count )
					return null;

				return (EipApplicationMod)m_Mods[index];
			}
		}

		public int Add( EipApplicationMod mod )
		{
			// Returns the position at which the item was stored.
			return m_Mods.Add(mod);
		}

		public void Clear()
		{
			m_Mods.Clear();
		}
	}
}
