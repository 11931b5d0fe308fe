/*
 * Strips a fixed set of characters and sequences from a string and returns "" for null or empty
 * input.
 */
using System;

namespace priroren.AuthenticationFilter
{
	public class mySQLFilter
	{
		public string StrFilter(string str)
		{
			if (str == null || str == "")
			{
				return "";
			}
			//字符过滤
			str = str.Replace(";","");
			str = str.Replace("&apos;","");
			str = str.Replace("'","");
			str = str.Replace("&","");
			str = str.Replace("%20","");
			// Each Replace makes a single pass, so "---" leaves "-".
			str = str.Replace("--","");
			str = str.Replace("==","");
			str = str.Replace("<","");
			str = str.Replace(">","");
			str = str.Replace("%","");
			return str;
		}
	}
}
