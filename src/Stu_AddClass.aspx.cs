/*
 * Adds a class to a grade, both taken from the query string, after SiteUtil.CheckAdmin has run. It
 * sends back an alert script that reports the result.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Experiment
{
	/// <summary>
	/// Add_class 的摘要说明。
	/// </summary>
	public class Stu_AddClass : System.Web.UI.Page
	{

	
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			String Grade;
			String Class;
			SiteUtil.CheckAdmin(this);
			DataOper dto=new DataOper();
			// Both Grade and Class keys are expected in the query string, since Trim is called on
			// what each lookup returns.
			Grade=Request.QueryString["Grade"].Trim();
			Class=Request.QueryString["Class"].Trim();

			// A blank grade or class ends the request quietly, without any alert.
			if(Grade.Length==0||Class.Length==0)
				return;

			//添加一个新班级
			if(!dto.AddClass(Grade,Class))
			{
				// A false result is always reported as the class already existing.
				Response.Write("<script>alert('添加班级失败！已经存在该班级.');</script>");
			}
			else	//添加成功
			{
				Response.Write("<script>alert('添加班级成功!');</script>");
			}
		}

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
