/*
 * Shows a logged-in user the experiments for the grade and class held in the session. Login.aspx
 * fills those keys on a student login, and DataOper.GetExpTableByGradeAndClass turns them into the
 * table bound to DataGrid1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Experiment
{
	/// <summary>
	/// Exp_Lst_Mine 的摘要说明。
	/// </summary>
	public class Exp_Lst_Mine : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LblTitle;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!isLogin())
			{
				Response.Write("<script>alert('你还没有登录！');history.go(-1);</script>");
				Response.End();
				return;
			}
			// After an admin login, these keys still hold the empty string left by Login's reset,
			// so the lookup runs with "" for both.
			string grade=Session["SysGrade"].ToString();
			string class1=Session["SysClass"].ToString();
			DataOper dto=new DataOper();
			DataTable dt=new DataTable();
			dt=dto.GetExpTableByGradeAndClass(grade,class1);//填充数据集
			DataGrid1.DataSource=dt;
			DataGrid1.DataBind();
		}

		//是否已登录
		private bool isLogin()
		{
			if(Session["isLogin"]!=null  && Session["isLogin"].ToString()=="true")	
				return true;
			return false;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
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
