/*
 * Removes a fixed list of substrings from a string, one after another, and returns an empty string
 * for null or empty input.
 */
using System;
using System.Web;

namespace priroren.AuthenticationFilter
{
	public class mySQLFilter
	{
		public string StrFilter(string str) 
		{
			// 如果穿入的参数为空，直接返回空值
			if (str == null || str == "") 
			{
				return "";
			}
			else 
			{
				// "&apos;" goes before "&" and ";", which would otherwise leave "apos".
				str = str.Replace("&apos;", "");
				str = str.Replace("'", "");
				str = str.Replace(";", "");
				str = str.Replace("&", "");
				// "%20" goes before "%", so "a%20b" becomes "ab", not "a20b".
				str = str.Replace("%20", "");
				str = str.Replace("--", "");
				str = str.Replace("==", "");
				str = str.Replace("<", "");
				str = str.Replace(">", "");
				str = str.Replace("%", "");
				return str;
			}
		}
	}
}
