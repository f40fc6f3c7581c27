/*
 * Shows experiment scores to a logged-in user. When a StuID is in the query string, that student's
 * marks go to DataGrid1 and a numbered list of experiment names goes to LblExpEnum. Without it,
 * the first request fills a grade, then class, then experiment cascade. Non-admins get only the
 * grade and class stored in their session, while admins choose from the database. Button1 shows
 * either the marks for every experiment of the chosen class or the marks for a single experiment.
 */
namespace Experiment {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;


	public class Scr_Dsp : System.Web.UI.Page
	{
		/// <summary>
		/// Created in Page_Load before any binding or event handler uses it.
		/// </summary>
		private DataOper dto;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DropDownList DropDownList_Grade;
		protected System.Web.UI.WebControls.DropDownList DropDownList_Class;
		protected System.Web.UI.WebControls.DropDownList DropDownList_Exp;
		protected System.Web.UI.WebControls.Label LblExpEnum;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

	

		private void Page_Load(object sender, System.EventArgs e)
		{
			string strStuID;
			string strExpEnum="";

			if(Session["isLogin"]==null||Session["isLogin"].ToString()!="true")
			{
				Response.Write("<script>alert('你还没有登录！');history.go(-1);</script>");
				// Ends the response, so no data is read or bound for a session that is not logged
				// in.
				Response.End();
			}

			dto= new DataOper();
			// A missing StuID key makes Trim throw; the catch turns that into null, which selects
			// the grade and class view.
			try
			{
				//试着获得学生学号
				strStuID=Request.QueryString["StuID"].Trim();
			}
			catch(Exception)
			{
				strStuID=null;
			}

			//学号不为空，从数据库中搜索学生信息
			if(strStuID!=null)
			{
				DataTable objDataTable=new DataTable();
				objDataTable=dto.GetStuMarkTableByStuID(strStuID);
				DataGrid1.DataSource=objDataTable;
				DataGrid1.DataBind();


				objDataTable=dto.GetExpNameTableByStuID(strStuID);
				for(int i=0;i<objDataTable.Rows.Count;i++)
				{
					// Uses the second column of each row; two rows give two lines, 实验1 and 实验2,
					// each ending in a <br> tag.
					strExpEnum+="实验"+(i+1).ToString()+"： "+objDataTable.Rows[i][1].ToString()+"<br>";
				}
				LblExpEnum.Text=strExpEnum;
			}
			else	//绑定年级和班级的
			{
				LblExpEnum.Text="";

				// The cascade is built only once; later postbacks keep the selections and rely on
				// the change handlers.
				if(!Page.IsPostBack)
					BindGrade();
			}
		}

		//=================绑定列表框==========================

		private void BindGrade()
		{
			if(!isAdmin())
			{
				// A non-admin gets one item, the grade stored in the session under SysGrade, which
				// Register writes when a student signs up.
				DropDownList_Grade.Items.Add(Session["SysGrade"].ToString());
			}
			else
			{
				DataTable objDataTable=new DataTable();
				objDataTable=dto.GradeTable();
				DropDownList_Grade.DataSource=objDataTable;
				DropDownList_Grade.DataTextField="Grade";
				DropDownList_Grade.DataValueField="Grade";
				DropDownList_Grade.DataBind();
			}
			BindClass();
		}
		private void BindClass()
		{
			if(!isAdmin())
			{
				// As with the grade, a non-admin sees only their own class from the session.
				DropDownList_Class.Items.Add(Session["SysClass"].ToString());
			}
			else
			{
				// After the grade rebind this is the first grade, or the one the user has just
				// picked.
				string gname=DropDownList_Grade.SelectedValue;
				DataTable objDataTable=new DataTable();
				objDataTable=dto.ClassTable(gname);
				DropDownList_Class.DataSource=objDataTable;
				DropDownList_Class.DataTextField="Class";
				DropDownList_Class.DataValueField="Class";
				DropDownList_Class.DataBind();
			}
			BindExp();
		}

		private void BindStuList()
		{
			// SelectedIndex is -1 when a list is empty; binding a null source then leaves the grid
			// empty.
			if(DropDownList_Grade.SelectedIndex<0 || DropDownList_Class.SelectedIndex<0)
			{
				DataGrid1.DataSource=null;
				DataGrid1.DataBind();
			}
			else
			{
				string gname=DropDownList_Grade.SelectedValue;
				string cname=DropDownList_Class.SelectedValue;
				DataTable objDataTable=new DataTable();
				objDataTable=dto.GetStudentTable(gname,cname);
				DataGrid1.DataSource=objDataTable;
				DataGrid1.DataBind();
			}
		}
		
		private void BindExp()
		{
			string gname=DropDownList_Grade.SelectedValue;
			string cname=DropDownList_Class.SelectedValue;
			DataTable objDataTable=new DataTable();
			objDataTable=dto.GetExpNameTableFromGradeAndClass(gname,cname);
			DropDownList_Exp.DataSource=objDataTable;
			DropDownList_Exp.DataTextField="ExpName";
			DropDownList_Exp.DataValueField="ExpName";
			DropDownList_Exp.DataBind();
			// The extra entry is added at index 0 only when the class has experiments;
			// Button1_Click compares against the same text to mean all experiments.
			if(DropDownList_Exp.Items.Count>0)
				DropDownList_Exp.Items.Insert(0,"查看所有实验成绩");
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
			this.DropDownList_Grade.SelectedIndexChanged += new EventHandler(this.DropDownList_Grade_SelectedIndexChanged);
			this.DropDownList_Class.SelectedIndexChanged += new EventHandler(this.DropDownList_Class_SelectedIndexChanged);
			this.Button1.Click += new EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// BindClass ends by calling BindExp, so a grade change refreshes both lower lists.
		/// </summary>
		private void DropDownList_Grade_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindClass();
		}

		private void DropDownList_Class_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindExp();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string strExpEnum="";
			DataTable objDataTable=new DataTable();
			string gname=DropDownList_Grade.SelectedValue;
			string cname=DropDownList_Class.SelectedValue;
			string ename=DropDownList_Exp.SelectedValue;

			// Both the experiment and the class must be non-empty; the inner else pairs with the
			// inner if, so an empty choice leaves the grid unchanged.
			if(ename.Length>0 && cname.Length>0)
				if(ename=="查看所有实验成绩")
				{
					objDataTable=dto.GetStuMarkTable(gname,cname);
					DataGrid1.DataSource=objDataTable;
					DataGrid1.DataBind();

					objDataTable=dto.GetExpNameTableFromGradeAndClass(gname,cname);
					for(int i=0;i<objDataTable.Rows.Count;i++)
					{
						strExpEnum+="实验"+(i+1).ToString()+"： "+objDataTable.Rows[i][1].ToString()+"<br>";
					}
					LblExpEnum.Text=strExpEnum;

				}
				else
				{
					// Uses the three-argument overload to limit the marks to the one selected
					// experiment.
					objDataTable=dto.GetStuMarkTable(gname,cname,ename);
					DataGrid1.DataSource=objDataTable;
					DataGrid1.DataBind();

				}
		}


		#region 检查是否是管理员
		private bool isAdmin()
		{
			if(Session["isAdmin"]!=null&&Session["isAdmin"].ToString()=="true")  
				return true;
			else
				return false;

		}
		#endregion
	}
}
