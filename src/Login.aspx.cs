/*
 * Logs in a student or an administrator. Every load, postbacks included, first wipes the session
 * keys and cookies and shows a fresh four-digit code. Because Load runs before the image click on
 * a postback, the click handler always starts from a cleared session. On success it fills the
 * session keys that other pages check and redirects; otherwise it shows DataOper's message in
 * Label1.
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
	/// Login 的摘要说明。
	/// </summary>
	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox Account;
		protected System.Web.UI.WebControls.TextBox Password;
		protected System.Web.UI.WebControls.TextBox CodetoConfirm;
		protected System.Web.UI.HtmlControls.HtmlForm myForm;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox Text1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			CodetoConfirm.Text=new Random().Next(9000)+1000+"";
			Label1.Text="";
			Text1.Text="";
			InitCookie();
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
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataOper dto=new DataOper();
			string info;
			string account=Account.Text.Trim();
			string pwd=Password.Text.Trim();
			if(RadioButtonList1.Items[0].Selected)//学生用户
			{
				info=dto.CheckStu(account,pwd);
				// A null result counts as success; any other value is shown as the message.
				if(info==null)//登录成功
				{
					Session["isLogin"]="true";
					Session["isAdmin"]="false";
					Session["SysID"]=account;
					Session["SysName"]=dto.GetStuName(account);
					// Grade and class are stored only for students, and Exp_Lst_Mine reads them.
					Session["SysGrade"]=dto.GetGradeByStuID(account);
					Session["SysClass"]=dto.GetClassByStuID(account);
					Response.Redirect("Client.aspx");
				}
				else
					Label1.Text=info;
			}
			else if(RadioButtonList1.Items[1].Selected)//管理员
			{
				info=dto.CheckAdmin(account,pwd);
				if(info==null)//登录成功
				{
					Session["isLogin"]="true";
					Session["isAdmin"]="true";
					// An admin gets no grade or class, so those keys keep the "" set by
					// InitCookie.
					Session["SysName"]=account;
					Session["SysID"]=account;
					Response.Redirect("Server.aspx");
				}
				else
					Label1.Text=info;
			}
		}
		//初始化登录状态和cookie
		//也可以避免别人恶意通过限制cookie而登录
		private void InitCookie()
		{
			// These are the same keys Logout.aspx blanks. Other pages compare isLogin and isAdmin
			// with "true", so "" reads as logged out.
			Session["isLogin"]="";
			Session["isAdmin"]="";
			Session["SysName"]="";
			Session["SysID"]="";
			Session["SysGrade"]="";
			Session["SysClass"]="";
			Response.Cookies["FirstLogin"].Value="";
			Response.Cookies["ExpName"].Value="";
		}
	}
}
