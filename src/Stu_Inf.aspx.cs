/*
 * Shows the logged-in student's own record and changes the password. Without a login it sends an
 * alert that goes back in history and ends the response. Otherwise every request sets a new
 * confirmation number, clears the entry box and the message, and fills three single-item lists
 * from the Student row whose StuID matches the session's SysID. ImageButton1 passes the ID with
 * the old and new passwords to ChangeStuPwd. A null result means success; any other result is
 * shown as the message.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace Experiment
{

	/// <summary>
	/// Add ..
	/// </summary>
	public class Stu_Inf : System.Web.UI.Page
	{
		//=======	声明使用的控件

		

		protected System.Web.UI.WebControls.TextBox TxtName;
		protected System.Web.UI.WebControls.TextBox TxtPwd;
		protected System.Web.UI.WebControls.TextBox TxtCPwd;
		protected System.Web.UI.WebControls.DropDownList DdlGrade;
		protected System.Web.UI.WebControls.DropDownList DdlClass;
		protected System.Web.UI.WebControls.TextBox TxtUID;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.DropDownList DdlSex;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.TextBox Text1;
		protected System.Web.UI.WebControls.TextBox CodetoConfirm;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TxtOldPwd;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	

		
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!isLogin())
			{
				Response.Write("<script>alert('你还没有登录！');history.go(-1);</script>");
				// Ending the response keeps the record lookup below from running without a session
				// ID.
				Response.End();
			}
			else
			{
				//随机确认数的生成
				System.Random random=new Random();
				// Next(9000) plus 1000 gives a value from 1000 to 9999, the same range as on the
				// registration page.
				int intValue=random.Next(9000)+1000;
				CodetoConfirm.Text=intValue.ToString();
				Text1.Text="";            
				Label1.Text="";

				// The lists are emptied on every request, including postbacks, so each one holds
				// only the stored value and does not grow.
				DdlSex.Items.Clear();
				DdlClass.Items.Clear();
				DdlGrade.Items.Clear();
				string ID;
				//从会话里获得学号
				ID=Session["SysID"].ToString();
				DataOper dto=new DataOper();
				// Each apostrophe in the ID is doubled, so a quote inside it stays part of the
				// quoted SQL text.
				string sql="Select * from Student where StuID='"+ID.Replace("'","''")+"'";
				OleDbDataReader objDataReader=dto.ExecuteReader(sql);	//读取该用户信息
				// Only the first matching row is read; when there is none, the fields stay empty.
				if(objDataReader.Read())
				{
					TxtUID.Text=objDataReader["StuID"].ToString();	//学号
					TxtName.Text=objDataReader["StuName"].ToString();	//学生姓名
					DdlGrade.Items.Add(objDataReader["StuGrade"].ToString());	//年级
					DdlClass.Items.Add(objDataReader["StuClass"].ToString());	//班级
					DdlSex.Items.Add(objDataReader["StuSex"].ToString());		//性别
					//密码为不显示
				}
				objDataReader.Close();
			}

			
		}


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
			this.ImageButton1.Click += new ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//修改密码
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataOper dto=new DataOper();
			// Page_Load refills TxtUID from the session before this handler runs, so the ID used
			// is the session's own.
			string ID=TxtUID.Text.Trim();
			string OldPwd=TxtOldPwd.Text.Trim();
			string Pwd=TxtPwd.Text.Trim();
			// The result is null on success; otherwise it holds the message to display.
			string msg=dto.ChangeStuPwd(ID,OldPwd,Pwd);

			if(msg==null)
				Label1.Text="密码修改成功！";
			else
				Label1.Text=msg;

		}
	}
}
