/*
 * Registers a new student account. On the first request the grade list is filled from
 * DataOper.GradeTable, and the class list is then filled for whichever grade is selected. Every
 * request puts a fresh four-digit confirmation number in CodetoConfirm. The image button sends the
 * trimmed form values to AddStudent. On success it writes the login state (isLogin, isAdmin,
 * SysName, SysID, SysGrade, SysClass) into the session, which the other pages read, and sends a
 * script that moves to Client.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Experiment;

namespace Experiment
{
	/// <summary>
	/// Register 的摘要说明。
	/// </summary>
	public class Register : System.Web.UI.Page
	{
		/// <summary>
		/// One DataOper per page instance, shared by the binding methods and the click handler.
		/// </summary>
		private DataOper dto=new DataOper();
		protected System.Web.UI.WebControls.DropDownList DdlGrade;
		protected System.Web.UI.WebControls.DropDownList DdlClass;
		protected System.Web.UI.WebControls.DropDownList DdlSex;
		protected System.Web.UI.WebControls.TextBox TxtName;
		protected System.Web.UI.WebControls.TextBox TxtPwd;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.HtmlControls.HtmlForm RegForm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.TextBox TxtUID;
		protected System.Web.UI.WebControls.TextBox Text1;
		protected System.Web.UI.WebControls.TextBox CodetoConfirm;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox TxtCPwd;

	


	
		private void Page_Load(object sender, System.EventArgs e)
		{
			 // Only the first request binds the lists; on postbacks they are not rebound here, and
			 // a grade change is handled by DdlGrade_SelectedIndexChanged instead.
			 if(!Page.IsPostBack)
				 //没有回发，读取年级班级表
				BindGrade();  

			//随机确认数的生成
			System.Random random=new Random();
			// Next(9000) returns 0 to 8999, so the value always lies between 1000 and 9999; 0
			// gives 1000 and 8999 gives 9999.
			int intValue=random.Next(9000)+1000;
			CodetoConfirm.Text=intValue.ToString();

			// On every postback the user's typed entry is emptied, so it never carries over to the
			// next round.
			if(Page.IsPostBack)
				Text1.Text="";    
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
			this.DdlGrade.SelectedIndexChanged += new EventHandler(this.DdlGrade_SelectedIndexChanged);
			this.ImageButton1.Click += new ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bool flag=false;
			string ID=TxtUID.Text.Trim();
			string Name=TxtName.Text.Trim();
			string Pwd=TxtPwd.Text.Trim();
			string Grade=DdlGrade.SelectedValue;
			string Class=DdlClass.SelectedValue;
			string Sex=DdlSex.SelectedValue;

			//调用添加学生的访问数据方法
			flag=dto.AddStudent(ID,Name,Pwd,Sex,Grade,Class);

			// A false result is always reported as an already registered student ID.
			if(!flag)
				//不成功
				Response.Write("<script>alert('注册失败，该学号已经被注册了！');</script>");
			else
			{
				//登录状态写入会话
				Session["isLogin"]="true";
				// The flags are stored as the strings "true" and "false"; the other pages test for
				// the exact text "true".
				Session["isAdmin"]="false";
				Session["SysName"]=Name;
				Session["SysID"]=ID;
				Session["SysGrade"]=Grade;
				Session["SysClass"]=Class;
				// location.replace swaps the current history entry for Client.aspx instead of
				// adding a new one.
				Response.Write("<script>alert('注册成功！');location.replace('Client.aspx');</script>");
			}
		}
		
        //====================绑定年级和班级函数========================================
	
		private void BindGrade()
		{
			DataTable objDataTable=new DataTable();
			objDataTable=dto.GradeTable();
			DdlGrade.DataSource=objDataTable;
			DdlGrade.DataTextField="Grade";
			DdlGrade.DataValueField="Grade";
			DdlGrade.DataBind();
			// After DataBind this is the first grade's value, or an empty string when there are no
			// grades; the class list follows from it.
			string GradeName=DdlGrade.SelectedValue;
			BindClass(GradeName);
		}
	
		private void BindClass(string GradeName)
		{

			System.Data.DataTable objDataTable=new DataTable();
			objDataTable=dto.ClassTable(GradeName);
			DdlClass.DataSource=objDataTable;
			DdlClass.DataTextField="Class";
			DdlClass.DataValueField="Class";
			DdlClass.DataBind();
		}
		//====================还原密码框中的值=================================

		private void DdlGrade_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string pwd=TxtPwd.Text.Trim();
			string cpwd=TxtCPwd.Text.Trim();
			string gradename=DdlGrade.SelectedValue;
			BindClass(gradename);
			// The passwords are read before the rebind and written back as the HTML value
			// attribute, so the entered text shows again in the rendered boxes.
			TxtPwd.Attributes["value"]=pwd;
			TxtCPwd.Attributes["value"]=cpwd;
		}

	
	}
}
