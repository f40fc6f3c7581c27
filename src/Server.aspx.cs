/*
 * Guards an admin-only page. On each load, unless the session has both isLogin and isAdmin set to
 * "true", it writes an alert script that moves the browser to Login.aspx.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Experiment;

namespace Experiment
{
	/// <summary>
	/// Server 的摘要说明。
	/// </summary>
	public class Server : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!isLogin()||!isAdmin()) //检查是否登录，是否是管理员
			{
				//不是退出
				Response.Write("<script>alert('你不是管理员或者还没有登录！');location.replace('Login.aspx');</script>");
				// Stops the response so that nothing of the page renders for a user who fails the
				// check.
				Response.End();
			}
		}

		#region 检查当前用户是否是管理员
		private bool isAdmin()
		{
			//从会话里检查是否是管理员
			if(Session["isAdmin"]!=null&&Session["isAdmin"].ToString()=="true")  
				return true;
			else
				return false;

		}		
		#endregion


		#region 检查当前用户是否是登录状态
		private bool isLogin()
		{
			//从会话里检查是否登录
			if(Session["isLogin"]!=null&&Session["isLogin"].ToString()=="true")  
				return true;
			else
				return false;

		}
		#endregion


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
