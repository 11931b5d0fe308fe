/*
 * Builds the per-tree configuration table from a config section: each "add" child element becomes
 * a RequestConfig, stored in a Hashtable keyed by its TreeType. It implements
 * IConfigurationSectionHandler, so the .NET configuration system calls Create with the section's
 * XmlNode and caches the returned table. Required attributes are read directly, and optional ones
 * replace RequestConfig's constructor defaults only when present. Only an XmlException is turned
 * into a TreeException.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Xml;

namespace priroren.Tree.Request
{
    /// <summary>
    /// 此类是这多个配置文件的配置类
    /// </summary>
    public class RequestConfiguration : IConfigurationSectionHandler
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public RequestConfiguration()
        {
        }
        /// <summary>
        /// 此方法为具体加载配置文件方法，继承自IConfigurationSectionHandler接口
        /// </summary>
        /// <param name="parent">父配置对象</param>
        /// <param name="configContext">配置上下文，大多时候设置为null</param>
        /// <param name="section">具体需要加载的节点，即加载那个业务树对应的节点</param>
        /// <returns>返回类型为哈希表，索引为业务名，键值为业务类</returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            // The capacity of 5 is only a starting size, and the table grows if the section holds
            // more entries.
            Hashtable AllReqServiceTypes = new Hashtable(5);//创建哈希表，并初始化容量为5
            try
            {
                // Only direct child elements named add are read, so a section without them yields
                // an empty table rather than an error.
                XmlNodeList xnl = section.SelectNodes("add");//节点默认为add
                foreach (XmlNode xn in xnl)
                {
                    RequestConfig reqConfig = new RequestConfig();
                    // These five attributes are required: if one is missing, the name indexer
                    // returns null and .Value throws NullReferenceException, which the catch below
                    // does not handle.
                    reqConfig.TreeType = xn.Attributes["TreeType"].Value;
                    reqConfig.TreeTypeName = xn.Attributes["TreeTypeName"].Value;
                    reqConfig.Type = xn.Attributes["Type"].Value;//加载对应属性的配置文件
                    reqConfig.Assembly = xn.Attributes["Assembly"].Value;
                    reqConfig.Provider = xn.Attributes["Provider"].Value;
                    // Each optional attribute overrides the constructor default only when present;
                    // for example, an entry without IsDropDown keeps true. Boolean.Parse accepts
                    // only true or false and throws FormatException for any other text.
                    if (xn.Attributes["IsDigData"] != null)
                    {//以下加载的是非必备属性
                        reqConfig.IsDigData = Boolean.Parse(xn.Attributes["IsDigData"].Value.ToLower());
                    }
                    if (xn.Attributes["GroupImg"] != null)
                    {
                        reqConfig.GroupImg = xn.Attributes["GroupImg"].Value;
                    }
                    if (xn.Attributes["DepartmentImg"] != null)
                    {
                        reqConfig.DepartmentImg = xn.Attributes["DepartmentImg"].Value;
                    }
                    if (xn.Attributes["UserImg"] != null)
                    {
                        reqConfig.UserImg = xn.Attributes["UserImg"].Value;
                    }
                    if (xn.Attributes["RootImg"] != null)
                    {
                        reqConfig.RootImg = xn.Attributes["RootImg"].Value;
                    }
                    if (xn.Attributes["IsAutoExpand"] != null)
                    {
                        reqConfig.IsAutoExpand = Boolean.Parse(xn.Attributes["IsAutoExpand"].Value.ToLower());
                    }
                    if (xn.Attributes["IsAutoCheck"] != null)
                    {
                        reqConfig.IsAutoCheck = Boolean.Parse(xn.Attributes["IsAutoCheck"].Value.ToLower());
                    }
                    if (xn.Attributes["IsSelLabel"] != null)
                    {
                        reqConfig.IsSelLabel = Boolean.Parse(xn.Attributes["IsSelLabel"].Value.ToLower());
                    }
                    if (xn.Attributes["IsDropDown"] != null)
                    {
                        reqConfig.IsDropDown = Boolean.Parse(xn.Attributes["IsDropDown"].Value.ToLower());
                    }
                    if (xn.Attributes["ClickEvent"] != null)
                    {
                        reqConfig.ClickEvent = xn.Attributes["ClickEvent"].Value;
                    }
                    // Hashtable.Add throws ArgumentException when two add elements share the same
                    // TreeType, so each TreeType must be unique in the section.
                    AllReqServiceTypes.Add(reqConfig.TreeType, reqConfig);//加入到哈希表
                }
                return AllReqServiceTypes;//返回对象
            }
            catch (XmlException exp)
            {//抛出异常
                // The fixed text and the XML error message are joined with no separator, and
                // -70001 becomes the exception's HResult through the TreeException constructor.
                throw new TreeException(-70001, "加载业务的配置文件失败" + exp.Message);
            }
        }
    }
}
