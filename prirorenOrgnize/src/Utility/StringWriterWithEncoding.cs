/*
 * Writes into the caller's StringBuilder as StringWriter does, but its Encoding property returns
 * the encoding passed to the constructor.
 */
using System.IO;
using System.Text;

namespace priroren.Orgnize.Utility
{
	/// <summary>
	/// 可指定编码的 StringWriter（XML 声明中的编码随之而定）
	/// </summary>
	public class StringWriterWithEncoding : StringWriter
	{
		private Encoding m_Encoding;

		public StringWriterWithEncoding(StringBuilder sb, Encoding encoding) : base(sb)
		{
			m_Encoding = encoding;
		}

		public override Encoding Encoding
		{
			get { return m_Encoding; }
		}
	}
}
