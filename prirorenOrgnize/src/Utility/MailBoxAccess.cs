/*
 * Declares a class with an empty constructor and two private enums of access-control-entry flag
 * and type values. No member of the class reads either enum.
 */
using priroren;

namespace priroren.Orgnize.Utility
{
	/// <summary>
	/// 邮箱访问权限管理
	/// 主要实现通过NTFS进行邮箱访问管理
	/// </summary>
	public class MailBoxAccess
	{
		public MailBoxAccess()
		{
		}

		#region NTFS权限管理基本方法及结构

		//ACE标志枚举
        private enum ADS_ACEFLAG_ENUM
		{
			ADS_ACEFLAG_INHERIT_ACE	=0x2,
			ADS_ACEFLAG_NO_PROPAGATE_INHERIT_ACE= 0x4,
			ADS_ACEFLAG_INHERIT_ONLY_ACE= 0x8,
			ADS_ACEFLAG_INHERITED_ACE	=0x10,
			/// <summary>
			/// 0x1f covers the four inheritance bits above (0x2|0x4|0x8|0x10 = 0x1e) plus bit 0x1.
			/// </summary>
			ADS_ACEFLAG_VALID_INHERIT_FLAGS	=0x1f,
			ADS_ACEFLAG_SUCCESSFUL_ACCESS	=0x40,
			ADS_ACEFLAG_FAILED_ACCESS	=0x80
		}
		//ACE类型枚举
        private enum ADS_ACETYPE_ENUM
		{
			/// <summary>
			/// These are distinct type codes, not combinable bits like the flag enum.
			/// </summary>
			ADS_ACETYPE_ACCESS_ALLOWED = 0x0,
			ADS_ACETYPE_ACCESS_DENIED= 0x1,
			ADS_ACETYPE_SYSTEM_AUDIT= 0x2,
			ADS_ACETYPE_ACCESS_ALLOWED_OBJECT= 0x5,
			ADS_ACETYPE_ACCESS_DENIED_OBJECT= 0x6,
			ADS_ACETYPE_SYSTEM_AUDIT_OBJECT= 0x7,
			ADS_ACETYPE_SYSTEM_ALARM_OBJECT= 0x8
		}
		#endregion


	}
}
