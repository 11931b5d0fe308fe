/*
 * Wraps HttpWebRequest for client-side HTTP calls. Both Send overloads turn the data into a query
 * string for GET or into a form-encoded body for POST, return the HttpWebResponse, and rethrow any
 * failure as HttpUtilityException. One overload carries cookies through a fresh CookieContainer
 * and the other a NetworkCredential. Login posts through the cookie overload with redirects
 * followed and returns the session cookies or null.
 */
using System;
using System.Data;
using System.Net;
using System.IO;
using System.Text;

namespace priroren.Orgnize.Utility
{
	/// <summary>
	/// HttpUtility 。客户端HTTP功能封装类
	/// </summary>
	public class HttpUtility
	{
		public HttpUtility(){}
		/// <summary>
		/// 登录
		/// </summary>
		/// <param name="LoginUrl">登录接口地址</param>
		/// <param name="PostData">登录数据</param>
		/// <returns></returns>
		public static CookieCollection Login(string LoginUrl,string PostData)
		{
			CookieCollection cookie=null;		
			
			// Redirects are followed here, so the status checked below is the final one, and no
			// cookies go out with the login request.
			HttpWebResponse response=Send(LoginUrl,"POST",PostData,null,true);
			StringBuilder ret=new StringBuilder();
			
			

			// 获得返回数据
			Stream stream=response.GetResponseStream();						
			// Reads the body in 1024-byte chunks until Read returns 0, decoding each chunk with
			// the platform default encoding.
			byte[] buffer=new byte[1024];
			while(true)
			{
				int flag=stream.Read(buffer, 0 ,buffer.Length);
				if(flag>0)
				{
					ret.Append(Encoding.Default.GetString(buffer,0,flag));					
				}
				else
				{
					break;
				}			
			}

			// 检测是否登入成功（服务器返回了cookie,返回状态重定向，重定向地址不为空）
			cookie=response.Cookies;
			// The cookies become null when the collection is empty, the final status is not 200,
			// or the response URI is empty; a null collection passes through unchanged.
			if(cookie!=null							// 返回cookie是否为空
				&& ( cookie.Count<1					// cookie中至少有一个值
					||response.StatusCode!=HttpStatusCode.OK					// 服务器返回重定向
					|| response.ResponseUri.AbsoluteUri.Equals("")))			// 有重定向
			{
				cookie=null;
			}

			response.Close();

			return cookie;
		}
		/// <summary>
		/// 发送信息
		/// </summary>
		/// <param name="Url">目标地址</param>
		/// <param name="Method">方法</param>
		/// <param name="PostData">发送数据</param>
		/// <returns></returns>
		public static HttpWebResponse Send(string Url,string Method,string PostData,CookieCollection cookie)
		{
			// Delegates with redirects turned off, so a 3xx reply is returned as it is instead of
			// being followed.
			return Send(Url,Method,PostData,cookie,false);

		}


		/// <summary>
		/// 发送信息
		/// </summary>
		/// <param name="Url">目标地址</param>
		/// <param name="Method">方法</param>
		/// <param name="PostData">发送数据</param>
		/// <param name="cookie">cookie集合</param>
		/// <param name="AutoDirect">是否自动重定向</param>
		/// <returns></returns>
		public static HttpWebResponse Send(string Url,string Method,string PostData,CookieCollection cookie,bool AutoDirect)
		{
			HttpWebResponse response=null;
			try
			{
				// 创建URL
				Uri uri=null;
				// For GET with non-empty data, the data becomes the query string: Url "page" with
				// "x=1" gives "page?x=1", and "page?k=2" gives "page?k=2&x=1".
				if(Method.ToLower().Equals("get")					// 使用get方法
					&& !PostData.Equals(""))						// 参数不为空
				{
					uri=new Uri(Url+(Url.IndexOf('?')>0?"&":"?")+PostData);
				}
				else
				{
					uri=new Uri(Url);
				}

				// 创建请求
				HttpWebRequest request=(HttpWebRequest)WebRequest.CreateDefault(uri);
				request.Method=Method;											// 设置Http方法
				request.AllowAutoRedirect=AutoDirect;							// 设置是否自动重定向				
				// A new container on each request lets Set-Cookie headers from the server be read
				// back after GetResponse; any passed-in cookies are added to it first.
				request.CookieContainer=new CookieContainer();
				if(cookie!=null)													// 设置cookie集合
					request.CookieContainer.Add(cookie);

				// check POST方法
				switch(Method.ToLower())
				{
					case "get":			// GET方法
						break;
					case "post":		// POST方法

						// 设置表单参数并写入请求内容
						byte[] data;
						Stream reqStream;						
						request.ContentType="application/x-www-form-urlencoded";
						// The body uses the platform default encoding, and ContentLength comes
						// from the byte count, not the string length.
						data=System.Text.Encoding.Default.GetBytes(PostData);
						request.ContentLength=data.Length;
						reqStream=request.GetRequestStream();
						reqStream.Write(data,0,data.Length);
						reqStream.Close();
						break;					

				}

				// 获得返回信息				
				response=(HttpWebResponse)request.GetResponse();				

				// 获得cookie
				CookieCollection myCookies=request.CookieContainer.GetCookies(uri);
				
				// An empty collection, a status other than 200, or an empty response URI turns the
				// cookies into null, so an unfollowed redirect yields no cookies.
				if(myCookies.Count<1					// cookie中至少有一个值
					||response.StatusCode!=HttpStatusCode.OK					// 服务器返回重定向
					|| response.ResponseUri.AbsoluteUri.Equals(""))			// 有重定向
				{
					myCookies=null;
				}

				// 设置返回的cookie
				response.Cookies=myCookies;
				
			}
			catch(Exception ex)
			{
				// Any failure, including the error statuses that GetResponse throws on, is
				// rethrown with the URL, method, data and inner message in its text.
				throw new HttpUtilityException(-990001,"通过HTTP发送信息失败.[Url="+Url+"]"+"[Method="+Method+"]"+"[PostData="+PostData+"]."+ex.Message,"Send(\""+Url+"\",\""+Method+"\",\""+PostData+"\",[cookie]");
			}
			return response;
		}

		/// <summary>
		/// 发送数据到指定URL，可验证
		/// </summary>
		/// <param name="Url">URL地址</param>
		/// <param name="Method">Method(GET,POST,...)</param>
		/// <param name="PostData">发送数据</param>
		/// <param name="AutoDirect">是否自动重定向</param>
		/// <param name="credential">要验证的证书.
		///		windows集成身份验证例子：
		///		NetworkCredential myNetworkCredential=new NetworkCredential();
		///		myNetworkCredential.Domain="Domain name";					//“域”名称
		///		myNetworkCredential.UserName="username";					//用户名
		///		myNetworkCredential.Password="password";					//密码
		///		网络凭据。发送信息后，自动附加上证书。
		///		证书中包含了请求中的用户标识信息。
		///		证书与信任域名相关联。当再次向同一域名发送信息时，自动附加该信息；
		///		当向另一个域名发送信息时，不会附加该信息。</param>
		/// <returns></returns>
		public static HttpWebResponse Send(string Url,string Method,string PostData,bool AutoDirect,NetworkCredential credential)
		{
			HttpWebResponse response=null;
			try
			{
				// 创建URL
				Uri uri=null;
				if(Method.ToLower().Equals("get")					// 使用get方法
					&& !PostData.Equals(""))						// 参数不为空
				{
					uri=new Uri(Url+(Url.IndexOf('?')>0?"&":"?")+PostData);
				}
				else
				{
					uri=new Uri(Url);
				}

				// 创建请求
				HttpWebRequest request=(HttpWebRequest)WebRequest.CreateDefault(uri);
				// This overload sets no CookieContainer and leaves response.Cookies as it is;
				// authentication rests on the credential passed in.
				request.Credentials=credential;
				request.Method=Method;											// 设置Http方法
				request.AllowAutoRedirect=AutoDirect;							// 设置是否自动重定向							
				

				// check POST方法
				switch(Method.ToLower())
				{
					case "get":			// GET方法
						break;
					case "post":		// POST方法

						// 设置表单参数并写入请求内容
						byte[] data;
						Stream reqStream;						
						request.ContentType="application/x-www-form-urlencoded";
						data=System.Text.Encoding.Default.GetBytes(PostData);
						request.ContentLength=data.Length;
						reqStream=request.GetRequestStream();
						reqStream.Write(data,0,data.Length);
						reqStream.Close();
						break;					

				}

				// 获得返回信息				
				response=(HttpWebResponse)request.GetResponse();				
				
				
			}
			catch(Exception ex)
			{
				throw new HttpUtilityException(-990001,"通过HTTP发送信息失败.[Url="+Url+"]"+"[Method="+Method+"]"+"[PostData="+PostData+"]."+ex.Message,"Send(\""+Url+"\",\""+Method+"\",\""+PostData+"\",[cookie]");
			}
			return response;
		}

	}
}
