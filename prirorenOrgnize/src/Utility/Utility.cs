/*
 * Static helpers for byte, hex and SID conversion, padding and sort keys, converting ID numbers
 * between 15 and 18 characters, Base64 round trips, and small date and number checks. Most methods
 * stand alone. GuidByteToString reads its fields through ByteArrayToInt64, GetOrder pads through
 * FormatValue, GetStringFromBytes relies on GetDoubleHex, and Get18BID validates with IsNumber.
 */
using System;
using System.Text;

namespace priroren.Orgnize.Utility
{
	/// <summary>
	/// Utility 的摘要说明。
	/// </summary>
	public class Utility
	{
		public Utility()
		{
		}

		/// <summary>
		/// Folds len bytes from offset into one value. Big-endian shifts the running total left one
		/// byte per step, and little-endian places byte i at bit 8*i, masked to 0..63. For example,
		/// the bytes {0x01,0x02} give 258 big-endian and 513 little-endian.
		/// </summary>
		public static long ByteArrayToInt64(byte[] arr, int offset, int len, bool bBigEndian)
		{
			long val = 0;

			for( int i = 0; i < len; i ++ )
			{
				if( bBigEndian ) 
					val = ( val << 8 ) + arr[offset + i];
				else
					val += (long)arr[offset + i] << ((8 * i) & 0x3f);
			}

			return val;
		}

		/// <summary>
		/// Left-pads Val's text with copies of FElem until it reaches len, so FormatValue(7,"0",3)
		/// gives "007". Text that is already len or longer is returned unchanged.
		/// </summary>
		public static string FormatValue(object Val, String FElem, int len)
		{
			string sTemp = Val.ToString(); 
			if (len - sTemp.Length <= 0) 
				return sTemp; 
			StringBuilder Builder = new StringBuilder(len - sTemp.Length); 
			for (int i = 0; i < (len - sTemp.Length); i++) 
			{ 
				Builder.Append(FElem); 
			} 
			Builder.Append(sTemp); 
			return Builder.ToString();
		}

		/// <summary>
		/// 解密编码
		/// </summary>
		/// <param name="BeDecoding"></param>
		/// <returns></returns>
		public static string FromBase64(string BeDecoding)
		{
			return System.Text.Encoding.Default.GetString(Convert.FromBase64String(BeDecoding));
		}

		/// <summary>
		/// 获取15位身份证号是否18位的
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public static string Get15BID(string ID)
		{
			if(ID.Length!=18)
				throw new Exception("不是有效的18位身份证号码");

			// Keeps the first six characters and the nine starting at position 8, dropping
			// characters 6–7 and the final one, so 18 characters become 15.
			return ID.Substring(0,6)+ID.Substring(8,9);
		}

		/// <summary>
		/// 获取18位的身份证号
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public static string Get18BID (string ID)
		{			
			string rtnStr = "";
			if ((ID.Length != 15)|| !IsNumber(ID))
				return ID;

			int N = 0;
			string[] ValCodeArr = {"1","0","X" ,"9","8" ,"7" ,"6" ,"5" ,"4" ,"3" ,"2"}; 
			int[] Wi = {7 ,9 ,10 ,5 ,8 ,4 ,2 ,1 ,6 ,3 ,7 ,9 ,10 ,5 ,8 ,4 ,2 ,1}; 
			// Inserting "19" after the first six digits gives 17 digits. Their weighted sum modulo
			// 11 indexes ValCodeArr for the final character, so a remainder of 2 appends "X".
			rtnStr = ID.Substring(0,6) + "19" + ID.Substring(6,9);
			for (int i = 0; i < rtnStr.Length; i ++)
				N += (int.Parse(rtnStr.Substring(i,1)) * Wi[i]);
			N = N % 11;
			rtnStr = rtnStr + ValCodeArr[N];
			
			return rtnStr;
		}

		/// <summary>
		/// 十六进制串长度为奇数时前补0
		/// </summary>
		/// <param name="hexNumber"></param>
		/// <returns></returns>
		public static string GetDoubleHex(string hexNumber)
		{
			return (hexNumber.Length%2 != 0) ? "0"+hexNumber : hexNumber;
		}

		/// <summary>
		/// 获得登录名
		/// </summary>
		/// <param name="strDomainName"></param>
		/// <returns></returns>
		public static string GetLoginNameFromDN(string strDomainName)
		{
			string temp = strDomainName;
			string[] arr = temp.Split('\\'); 
			if(arr.Length > 1) 
				return arr[1];
			else 
				return strDomainName;
	        
		}

		/// <summary>
		/// 组合出排序序列
		/// </summary>
		/// <returns></returns>
		public static string GetOrder(string Orders, int type, string orderInDept)
		{
			return Orders + type + FormatValue(orderInDept,"0",2);
		}

		/// <summary>
		/// 根据byte获得字符串
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		public static string GetStringFromBytes(byte[] bytes)
		{
			StringBuilder strhexNumber = new StringBuilder(10);
			for(int i = 0; i < bytes.Length; i++)
			{
				int singleNumber = (int)bytes[i];
				// Each byte becomes two uppercase hex digits, so {0x0A,0xFF} yields "0AFF".
				strhexNumber.Append(GetDoubleHex(singleNumber.ToString("X")));
			}
			return strhexNumber.ToString();
		}

		public static string GuidByteToString(byte[] guid)
		{
			int revision = guid[0];
			int count = guid[1];
			// Reads the SID layout: byte 1 is the sub-authority count, bytes 2–7 are a big-endian
			// authority, and count little-endian 4-byte values follow from offset 8. The result is
			// text such as S-1-5-21-….
			long authority = ByteArrayToInt64(guid, 2, 6, true);

			string result = String.Format("S-{0}-{1}", revision, authority);
			int offset = 8;
			for( int i = 0; i < count; i ++ )
			{
				uint rid = (uint)ByteArrayToInt64(guid, offset, 4, false);
				offset += 4;
				result += "-" + rid;
			}

			return result;
		}

		/// <summary>
		/// 确定是否有效的日期
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static bool IsNullDataTime(DateTime dt)
		{
			DateTime d = new DateTime();
			if(d.Equals(dt))
				return true;
			else
				return false;
		}

		/// <summary>
		/// 确定字符串的数值型
		/// </summary>
		/// <param name="strNumber"></param>
		/// <returns></returns>
		public static bool IsNumber(string strNumber)
		{
			if (strNumber==null)
				return false;

			long number;
			return long.TryParse(strNumber, out number);
		}

		public static DateTime ParseDate(string dtString)
		{
			return DateTime.Parse(dtString);
		}

		/// <summary>
		/// 编码成base64
		/// </summary>
		/// <param name="BeEncoding"></param>
		/// <returns></returns>
		public static string ToBase64(string BeEncoding)
		{
			return Convert.ToBase64String(System.Text.Encoding.Default.GetBytes (BeEncoding));
		}
	}
}
