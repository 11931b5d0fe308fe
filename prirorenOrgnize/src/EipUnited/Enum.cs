/*
 * Defines enums for user kind, status and level, leader kind, search scope and match type, sort
 * order, and the field selectors for users, departments, groups, roles, areas, fee types,
 * companies, apps, app modules, product types and products. Several members are aliases of others,
 * so they share one number and compare as equal.
 */
using System;

namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// 用户类型
	/// </summary>
	public enum UserType{
		/// <summary>
		/// UserType starts at 1, and so does UserStatus, so a zero or default value matches no
		/// named member.
		/// </summary>
		HasEipAccount = 1, //持有EIP账号
		NoEipAccount,      //非EIP用户
		HasEipNoOA,   //持有EIP账号，但在MIS中无记录
	}

	/// <summary>
	/// 用户状态
	/// </summary>
	public enum UserStatus{
		Used = 1,
		Deleted,
		Invalid,
		NoStarted
	}

	/// <summary>
	/// 用户级别
	/// </summary>
	public enum UserLevel{
		/// <summary>
		/// Numbering starts at 0, so a default UserLevel is CompanyLeader, and NoLevel is 10.
		/// </summary>
		CompanyLeader,
		CIntegratedDeptDirector,
		CSecondLevelManager,
		CDeptDirector,
		CFuncEmployee,
		CProCenterEmployee,
		SCCompanyLeader,
		SCIntegratedDeptDirector,
		SCDeptDirector,
		SCEmployee,		
		NoLevel			    //无级别
	}

	/// <summary>
	/// 部门主管类型
	/// </summary>
	public enum LeaderBasicType{	
		Manager,						//主管
		ViceManager,					//副主管
		CommonEmployee	
	}

	/// <summary>
	/// 查找范围
	/// </summary>
	public enum FindScope
	{
		AllDept =1,             //本部门与所有下级部门
		LevelDept =2,           //仅本部门
		All = 3,                //整个公司
		/// <summary>
		/// Current, CurrentLevel, This and Enabled all equal LevelDept (2), and ThisAndSublevels
		/// equals AllDept (1), so a switch cannot list an alias and its target as separate cases.
		/// </summary>
		Current = LevelDept, CurrentLevel = LevelDept, This = LevelDept, Enabled = LevelDept, ThisAndSublevels = AllDept
	}
	public enum FindType
	{
		CompleteMatch = 1,      //完全匹配
		InCompleteMatch =2,     //不完全匹配
		Equal = CompleteMatch
	}



	/// <summary>
	/// 排序
	/// </summary>
	public enum OrderType
	{
		/// <summary>
		/// DESC is 0, so a default OrderType sorts descending; Ascending equals ASC (1).
		/// </summary>
		DESC,     // 降序
		ASC,	    // 自然
		Ascending = ASC
	}

	/// <summary>
	/// User表的字段
	/// </summary>
	public enum UserKeyField{
		ID = 0,             
		UserName,           
		UserAdId,           
		WorkNo,             
		Mobile,             
		Mail,               
		OutterMail,         
		Level,              
		Duty,               
		LoginName,
		Status,
		Type,
		DepartmentNo,       
		Order,
		MISLoginName,
		
		/// <summary>
		/// These continue the count after MISLoginName (14), taking 15, 16 and 17.
		/// </summary>
		UserID,
		GroupID,
		RoleID,
	}

	/// <summary>
	/// Department表的字段
	/// </summary>
	public enum DeptKeyField{
		DeptName = 0,
		TypeNo,
		AreaCode,
		DeptNo,        //Department表的主键
		ParentDeptNo,
		Order,
		UserID,        //DepartmentOfUser表
		/// <summary>
		/// DepartmentID is DeptNo (3) and DepartmentDisplayOrder is Order (5).
		/// </summary>
		DepartmentID = DeptNo, DepartmentDisplayOrder = Order
	}

	/// <summary>
	/// EipGroup类的字段
	/// </summary>
	public enum GroupKeyField{
		ID = 0,             //组ID
		GroupName,          //组名称
		DepartmentNo,
		UserID,
		Order
	}

	/// <summary>
	/// Role类的字段
	/// </summary> 
	public enum RoleKeyField{
		RoleID = 0,
		RoleName,
		UserID,
		ApplicationID,
	}

	/// <summary>
	/// 部门功能类型
	/// </summary>
	public enum DeptFuncType
	{
		Function,
		Produce,
		Unknow
	}

	public enum AreaKeyField{
		AreaName = 0,
		AreaCode,
		ParentAreaCode,
		AreaLevel,
		AreaID,
		/// <summary>
		/// AreaParent shares ParentAreaCode's value, 2.
		/// </summary>
		AreaParent = ParentAreaCode
	}

	public enum FeeTypeKeyField{
		FeeTypeName = 0,
		FeeTypeCode,
		ParentFeeTypeCode,
		FeeTypeLevel,
		FeeTypeID
	}

	public enum CompanyKeyField{
		CompanyCode = 0,
		CompanyName
	}

	public enum AppKeyField{
		AppId = 0,
		AppName,
		Assembly,
		Type,
		Order
	}


	public enum AppModKeyField{
		AppModId = 0,
		AppModName,
		Order,
		AppID,
		Remark,
		
		/// <summary>
		/// AppModKey follows Remark (4), so it is 5.
		/// </summary>
		AppModKey
	}

	public enum ProductTypeKeyField{
		ProductTypeName = 0,
		ProductTypeCode,
		ParentProductTypeCode,
		ProductTypeLevel,
		/// <summary>
		/// Code and PTCode equal 1 and Level equals 3; TypeBelongs counts on from the last alias,
		/// so it takes 4, not 5.
		/// </summary>
		Code = ProductTypeCode, PTCode = ProductTypeCode, Level = ProductTypeLevel, TypeBelongs		
	}

	public enum ProductKeyField{
		prid = 0,
		code,
		barcode,
		name,
		units,
		spec,
		ref_price,
		price,
		cost,
		package,
		productarea,
		companyid,
		company,
		ptid,
		remark,
		sign_date
	}
}
