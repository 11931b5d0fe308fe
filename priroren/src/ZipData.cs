/*
 * Packs a byte array into an in-memory zip archive with one entry named "data" and returns the
 * archive's bytes.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace priroren
{
	/// <summary>
	/// 数据压缩（SharpZipLib）
	/// </summary>
	public class ZipData
	{
		/// <summary>
		/// 把数据压缩成只含一个条目的 zip 包
		/// </summary>
		public static byte[] Zip(byte[] data)
		{
			MemoryStream ms = new MemoryStream();
			using (ZipOutputStream zip = new ZipOutputStream(ms))
			{
				zip.PutNextEntry(new ZipEntry("data"));
				zip.Write(data, 0, data.Length);
				zip.CloseEntry();
			}
			// The bytes are read after the zip stream is disposed, so the archive is complete.
			return ms.ToArray();
		}
	}
}
