using System;
using System.Web;
using System.Web.Security;

namespace priroren.Tree.Request
{
    /// <summary>
    /// 此文件为各业务树的配置文件的内部定义类
    /// 本文件及其相关类在系统启动时加载一次
    /// </summary>
    public class RequestConfig
    {
        /// <summary>
        /// 业务类型，这里定义了用户、角色、部门、工作组、集团、人力
        /// </summary>
        public string TreeType;
        /// <summary>
        /// 业务类型名称
        /// </summary>
        public string TreeTypeName;
        /// <summary>
        /// 业务类
        /// </summary>
        public string Type;
        /// <summary>
        /// 业务类所在工程名
        /// </summary>
        public string Assembly;
        /// <summary>
        /// 业务类中的方法
        /// </summary>
        public string Provider;
        /// <summary>
        /// 树节点是否为业务数据树
        /// </summary>
        public bool IsDigData;
        /// <summary>
        /// 以下为相关节点的图片
        /// </summary>
        public string RootImg;
        /// <summary>
        /// Group, department and user node images keep the constructor defaults unless the config
        /// entry sets them.
        /// </summary>
        public string GroupImg;
        public string DepartmentImg;
        public string UserImg;
        /// <summary>
        /// 是否自动扩展
        /// </summary>
        public bool IsAutoExpand;
        /// <summary>
        /// 单击事件
        /// </summary>
        public string ClickEvent;
        /// <summary>
        /// 是否选中标签（正常树显示时）
        /// </summary>
        public bool IsSelLabel;
        /// <summary>
        /// 是否自动选择其父元素（下拉框组织树显示时）
        /// </summary>
        public bool IsAutoCheck;
        /// <summary>
        /// 是否为下拉框组织树
        /// </summary>
        public bool IsDropDown;
        /// <summary>
        /// 构造函数，为各项设置缺省设置
        /// </summary>
        public RequestConfig()
        {
            Assembly = "";
            Type = "";
            TreeType = "";
            TreeTypeName = "";
            Provider = "";
            IsDigData = false;
            // Default images are relative paths. Each one is replaced only when the entry carries
            // the matching attribute.
            RootImg = "images/Open.GIF";
            GroupImg = "images/usergroup.GIF";
            DepartmentImg = "images/orgnization.GIF";
            UserImg = "images/user.GIF";
            IsAutoExpand = false;
            ClickEvent = "";
            IsSelLabel = false;
            IsAutoCheck = false;
            // IsDropDown is the only flag that defaults to true, so an entry must set
            // IsDropDown="false" to get a normal tree.
            IsDropDown = true;
        }

    }
}
