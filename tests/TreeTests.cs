/*
 * Tests the tree component in two ways: through the Tree pages over HTTP, which return only the
 * licence message, and through node providers called in-process. Node reads the TreeType section
 * of the web project's web.config, loads the assembly that section names, creates the node type
 * and hands it its provider. Html then searches a node and renders it through HtmlCreator, as a
 * page request would.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using priroren.Tree.Node;
using priroren.Tree.Node.Utility;
using priroren.Tree.Request;
using Xunit;

namespace Eip.Tests
{
    // 树：两页只显示许可证提示；其后的提供者与 HtmlCreator 按 web.config 的 TreeType 节读库
    public class TreeTests
    {
        /// <summary>
        /// Resolved four folders above the base directory of the test binaries, so the web folder
        /// must keep that position relative to the build output.
        /// </summary>
        static readonly string Web = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web"));

        // 如 GetNodeFromRequest 建提供者并取节点；id 为 LoadTreeNode 的 ID（SpanDT_<key>），null 为根
        static string Html(string treeType, string id = null)
        {
            RequestConfig conf;
            // With no id the search starts at the root with NodeType.ALL and a null key; otherwise
            // the 7-character prefix selects the type and is cut off, so SpanDT_12 searches
            // Department key 12 and SpanGP_3 searches Group key 3.
            INode node = Node(treeType, out conf).SearchSpecalNode(id == null ? NodeType.ALL : id.StartsWith("SpanGP_") ? NodeType.Group : NodeType.Department, id == null ? null : id.Substring(7));
            return HtmlCreator.CreateTreeHtml(node, "", conf);
        }

        static INode Node(string treeType, out RequestConfig conf)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Web, "web.config"));
            // RequestConfiguration acts as the section handler and returns a Hashtable keyed by
            // TreeType number.
            Hashtable ht = (Hashtable)new RequestConfiguration().Create(null, null, doc.SelectSingleNode("/configuration/TreeType"));
            // An unknown treeType yields null here, and conf.Assembly below then throws
            // NullReferenceException.
            conf = (RequestConfig)ht[treeType];
            INode node = (INode)Assembly.LoadFrom(Path.Combine(Web, conf.Assembly)).CreateInstance(conf.Type);
            node.SetExtraInfo("");
            node.SetProvider(conf.Provider);
            return node;
        }

        // 节点文字如 HtmlCreator 所写（Mono 把汉字编为 &#NNNNN;）
        static string T(string text)
        {
            // Wrapping the encoded text in > and < matches only a whole node label, so T of a
            // short name does not match a longer label that contains it.
            return ">" + WebUtility.HtmlEncode(text) + "<";
        }

        [Fact]
        public void Pages_ShowTheLicenceMessage()
        {
            Portal p = new Portal();
            Assert.Contains("系统未注册", p.Get("Tree/Tree.aspx?TreeType=3"));
            Assert.Contains("系统未注册", p.Get("Tree/LoadTreeNode.aspx?TreeType=3&ID=SpanDT_1&path=0"));
        }

        [Fact]
        public void Products_TypesHoldSubTypesAndProducts()
        {
            string root = Html("3");
            Assert.Contains(T("电子产品"), root);
            Assert.Contains(T("办公用品"), root);
            Assert.Contains(T("手机"), Html("3", "SpanDT_1"));
            // Expanding product type 2 lists a product whose option value joins its fields with |,
            // HTML-encoded as the renderer writes it.
            Assert.Contains("value='" + WebUtility.HtmlEncode("1|手机A|6900000000011|盒|台|1000|1200|800") + "'", Html("3", "SpanDT_2"));
            foreach (string t in new[] { "4", "5" })
            {
                // Trees 4 and 5 read the same product types: node 4 must appear at the root with
                // an expand call and must hold the paper type.
                Assert.Contains(",SpanDT_4,this)>", Html(t));
                Assert.Contains(T("纸张"), Html(t, "SpanDT_4"));
            }
        }

        [Fact]
        public void KmTypeLists_RootsByBelongingOrLevel_ExpandToSubTypes()
        {
            string busi = Html("8"), tech = Html("11");
            Assert.Contains(",SpanDT_11,this)>", busi);
            Assert.DoesNotContain(T("公司类别"), busi);
            Assert.Contains(T("市场营销"), Html("8", "SpanDT_11"));
            Assert.Contains(T("规章制度"), Html("9", "SpanDT_31"));
            Assert.Contains(T("业务类别"), tech);
            Assert.DoesNotContain(T("电子产品"), tech);
            Assert.Contains(T("软件开发"), Html("11", "SpanDT_21"));
        }

        [Fact]
        public void Areas_TopAreasExpandToSubAreas()
        {
            string root = Html("6");
            Assert.Contains(T("华北"), root);
            Assert.Contains(",SpanDT_01,this)>", root);
            Assert.Contains("value='0101'", Html("6", "SpanDT_01"));
        }

        [Fact]
        public void FeeTypes_TopTypesExpandToSubTypes()
        {
            string root = Html("7"), sub = Html("7", "SpanDT_01");
            Assert.Contains(",SpanDT_02,this)>", root);
            Assert.Contains(T("住宿费"), sub);
            Assert.DoesNotContain(T("办公用品"), sub);
        }

        // 根节点：级别 -1，子节点数与 GetChildren 相同；找不到的编号给出空节点
        [Fact]
        public void RootAndUnknownCode_GiveTheRootLevelItsChildrenAndAnEmptyNode()
        {
            RequestConfig conf;
            foreach (string t in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "11" })
            {
                INode root = Node(t, out conf);
                Assert.Equal(-1, root.CurrentLevel());
                if (t != "1" && t != "2") Assert.Equal(root.GetChildren().Count, root.GetChildCount());
                foreach (NodeType type in new[] { NodeType.Node, NodeType.Department })
                    Assert.Null(root.SearchSpecalNode(type, "999999").GetKey());
            }
        }

        [Fact]
        public void DepartmentsAndPeople_StopAtTheLicenceCheck()
        {
            foreach (string t in new[] { "1", "2" })
                Assert.Contains("系统未注册", Assert.ThrowsAny<Exception>(() => Html(t)).Message);
        }
    }
}
