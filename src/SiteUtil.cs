/*
 * Joins a path onto the site's root folder, and ends a page's response with a Login.aspx redirect
 * script unless session isLogin and isAdmin both equal "true".
 */
using System;
using System.IO;
using System.Web;

namespace Experiment
{
	/// <summary>
	/// SiteUtil 路径和登录检查工具。
	/// </summary>
	public class SiteUtil
	{
		//取得相对于网站根目录的文件的完整路径
		public string GetDbPath(string path)
		{
			return Path.Combine(HttpRuntime.AppDomainAppPath, path);
		}

		//不是已登录的管理员时，提示后转到登录页并结束响应
		public static void CheckAdmin(System.Web.UI.Page page)
		{
			if(!"true".Equals(page.Session["isLogin"]) || !"true".Equals(page.Session["isAdmin"]))
			{
				page.Response.Write("<script>alert('你不是管理员或者还没有登录！');location.replace('Login.aspx');</script>");
				page.Response.End();
			}
		}
	}
}
