/*
 * Holds the tree type, expand paths and conditions for one tree request. The values are either
 * defaults or read from the current HttpRequest. Every field ends up a non-null string.
 */
using System;
using System.Web;
using System.Web.Security;

namespace priroren.Tree.Request
{
    /// <summary>
    /// 此文件为各业务的请求属性类
    /// </summary>
    public class RequestProperty
    {
        /// <summary>
        /// 业务类型
        /// </summary>
        public string RequestTreeType;
        /// <summary>
        /// 伸展节点类型，格式类似1/5/10/15
        /// PS.第5、10、15列默认伸展
        /// </summary>
        public string ExpandPaths;
        /// <summary>
        /// 条件，由具体业务类定义解析
        /// 建议为字符串
        /// PS.格式应该为aaa=bbb&amp;ccc=ddd或条件定义类
        /// </summary>
        public string Conditions;
        /// <summary>
        /// 构造函数，初始化为默认值
        /// </summary>
        public RequestProperty()
        {
            // The tree type "1" is the same fallback the HttpRequest constructor uses, so both
            // constructors agree when no type is given.
            RequestTreeType = "1";
            ExpandPaths = "";
            Conditions = "";
        }
        /// <summary>
        /// 构造函数，可以传进系统参数，初始化为传入值
        /// </summary>
        /// <param name="Request">系统参数</param>
        public RequestProperty(HttpRequest Request)
        {
            // The HttpRequest indexer looks through the query string, form, cookies and server
            // variables. An absent key and an empty value both fall back to "1".
            if (Request["TreeType"] != null && !Request["TreeType"].Equals(""))
            {
                RequestTreeType = Request["TreeType"];
            }
            else
            {
                RequestTreeType = "1";
            }
            if (Request["ExpandPaths"] != null && !Request["ExpandPaths"].Equals(""))
            {
                // The path string is stored as given, for example "1/5/10/15", with no parsing or
                // validation here.
                ExpandPaths = Request["ExpandPaths"];
            }
            else
            {
                ExpandPaths = "";
            }
            if (Request["Conditions"] != null && !Request["Conditions"].Equals(""))
            {
                // Conditions are kept as one raw string for the business class to parse.
                Conditions = Request["Conditions"];
            }
            else
            {
                Conditions = "";
            }
        }
    }
}
