/*
 * Records a student's score for one experiment from the query string and renders nothing itself.
 * Admin sessions are sent straight to Exp_Lst.aspx. For other users, a row is saved through
 * AddStuMark only when a Score value is present, the session is logged in, and ExpName is given.
 * The student ID comes from the session, not from the request.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

using Experiment;

namespace Experiment
{
	/// <summary>
	/// Score 的摘要说明。
	/// </summary>
	public class Score : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string strScore=null;
			if(isAdmin())
				Response.Redirect("Exp_Lst.aspx");
			else
			{
				// If the Score key is missing, Trim on the null value throws; the empty catch
				// leaves strScore null, so nothing is saved.
				try
				{
					//请求成绩与试验名称
					strScore=Request.QueryString["Score"].Trim();
				}
				catch(Exception)
				{}
				if(strScore!=null && isLogin() && Request.QueryString["ExpName"]!=null)
				{
					string StuID;
					string ExpName;
					//从会话里获得学号
					StuID=Session["SysID"].ToString();
					//从地址栏获得实验名称键值对
					ExpName=Request.QueryString["ExpName"];
					DataOper dto=new DataOper();
					//添加学生成绩
					dto.AddStuMark(StuID,ExpName,strScore);
				}
			}
		}


		#region 检查当前用户是否是登录状态
		/// <summary>
		/// True only when the session value's text is exactly "true"; a missing key counts as not
		/// logged in.
		/// </summary>
		private bool isLogin()
		{
			//从会话里检查是否登录
			if(Session["isLogin"]!=null&&Session["isLogin"].ToString()=="true")  
				return true;
			else
				return false;

		}
		#endregion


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
