/*
 * Converts objects to XML strings and back with an XmlSerializer built for the caller-given type,
 * through two static methods that share no state. Each method rethrows any failure as a plain
 * Exception whose message appends the inner message, so the original exception is not attached.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;


namespace priroren.Orgnize.Utility
{
	/// <summary>
	/// 完成序列化操作的类
	/// </summary>
	public class XmlAdapter
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public XmlAdapter()
		{
		}

		/// <summary>
		/// 将Object转化为Xml
		/// </summary>
		/// <param name="obj">需要序列化的对象。（此对象不能存在环形依赖）</param>
		/// <param name="type">待序列化的类型</param>
		/// <returns>返回此Object的序列化后生成的xml字符串</returns>
		public static string Object2Xml(object obj, Type type)
		{
			XmlSerializer xmlSer = null;
			try
			{
				// Fails here when the type cannot be mapped to XML, for example a public class
				// without a parameterless constructor.
				xmlSer = new XmlSerializer(type);
			}
			catch(Exception objEx)
			{
				throw new Exception("构造序列化对象实例失败,可能是Object Mapping有错."
					+ objEx.Message);
			}

			StringBuilder strbld = new StringBuilder();
			XmlTextWriter xmlwriter = new XmlTextWriter(new StringWriterWithEncoding(strbld, Encoding.UTF8));
			try
			{
				xmlSer.Serialize(xmlwriter, obj);
			}
			catch(Exception objEx)
			{
				throw new Exception("序列化对象失败." + objEx.Message);
			}
			// Closing flushes the writer, so the builder holds the whole document before it is
			// read.
			xmlwriter.Close();
			return strbld.ToString();
		}

		/// <summary>
		/// 将Xml流转化为Object
		/// </summary>
		/// <param name="xml">需要转化的Xml字符串。</param>
		/// <param name="type">待序列化的类型</param>
		/// <returns>返回序列化后生成的对象</returns>
		public static object Xml2Object(string xml, Type type)
		{
			XmlSerializer xmlSer = null;
			
			try
			{
				xmlSer = new XmlSerializer(type);
			}
			catch(Exception objEx)
			{
				throw new Exception("构造序列化对象实例失败,可能是Object Mapping有错." + objEx.Message);
			}
			TextReader xmlreader = new StringReader(xml);
			object objObject = null;
			try
			{
				objObject = xmlSer.Deserialize(xmlreader);
			}
			catch(Exception objEx)
			{
				// Malformed XML, or a root element that does not match the type, also ends up here
				// with the same message as a constructor failure.
				throw new Exception("构造序列化对象实例失败,可能是Object Mapping有错." + objEx.Message);
			}
			xmlreader.Close();
			return objObject;
	
		}
	}
}
