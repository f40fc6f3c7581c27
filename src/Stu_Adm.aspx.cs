/*
 * Admin list of the students registered in a chosen grade and class, with paging and bulk
 * deletion. Page_Load checks admin rights, creates the DataOper, and on the first request binds
 * grades, then classes for the first grade, then the student grid. A grade change rebinds the
 * classes and then the grid; a class change or a grid page change rebinds only the grid. Button1
 * deletes every checked row's student ID and then rebinds the grid.
 */
namespace Experiment
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	/// <summary>
	/// Stu_Adm ??
	/// </summary>
	public class Stu_Adm : System.Web.UI.Page
	{
		//===================服务器控件声明================

		private DataOper dto;
		protected System.Web.UI.WebControls.Label LblTitle;
		protected System.Web.UI.WebControls.DropDownList DropDownList_Grade;
		protected System.Web.UI.WebControls.DropDownList DropDownList_Class;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The admin check runs before dto is created or any data is bound.
			SiteUtil.CheckAdmin(this);
			//绑定学生列表
			dto=new DataOper();
			if(!Page.IsPostBack)
			{
				BindGrade();
				BindStuList();
			}
		}

		/// <summary>
        /// 绑定年级和班级
        /// </summary>
		private void BindGrade()
		{
			DataTable objDataTable=new DataTable();
			objDataTable=dto.GradeTable();
			DropDownList_Grade.DataSource=objDataTable;
			DropDownList_Grade.DataTextField="Grade";
			DropDownList_Grade.DataValueField="Grade";
			DropDownList_Grade.DataBind();
			// Classes are loaded for the grade selected after the bind, which is the first one.
			BindClass();
		}
		private void BindClass()
		{
			string gname=DropDownList_Grade.SelectedValue;
			DataTable objDataTable=new DataTable();
			objDataTable=dto.ClassTable(gname);
			DropDownList_Class.DataSource=objDataTable;
			DropDownList_Class.DataTextField="Class";
			DropDownList_Class.DataValueField="Class";
			DropDownList_Class.DataBind();

		}

		private void BindStuList()
		{
            //绑定学生列表信息
			if(DropDownList_Grade.SelectedIndex<0||DropDownList_Class.SelectedIndex<0)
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
				// The count is every row in the table, not just the rows on the grid page shown.
				Label5.Text="该班有<font color=red> "+objDataTable.Rows.Count.ToString()+" </font>人注册．";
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
			this.DropDownList_Grade.SelectedIndexChanged += new EventHandler(this.DropDownList_Grade_SelectedIndexChanged);
			this.DropDownList_Class.SelectedIndexChanged += new EventHandler(this.DropDownList_Class_SelectedIndexChanged);
			this.Button1.Click += new EventHandler(this.Button1_Click);
			this.DataGrid1.PageIndexChanged += new DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before rebinding, or the grid renders the old page
			// again.
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			BindStuList();
		}

		private void DropDownList_Grade_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindClass();
			BindStuList();
		}

		private void DropDownList_Class_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindStuList();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string StuID=string.Empty;
			int count=0;
			Response.Write("<script>alert('"+DataGrid1.Items.Count.ToString()+"');</script>");
			for( ; count<DataGrid1.Items.Count;count++)
			{
				// Each grid row must hold a CheckBox1 in its first cell and a Label1 with the
				// student ID in its second; the casts assume these controls exist.
				CheckBox objCheckBox=(CheckBox)(DataGrid1.Items[count].Cells[0].FindControl("CheckBox1"));
				Response.Write("<script>alert('"+objCheckBox.ClientID+"');</script>");
				if(objCheckBox.Checked)
				{
					Label objLabel=(Label)(DataGrid1.Items[count].Cells[1].FindControl("Label1"));
					StuID=objLabel.Text.Trim();
					dto.DelStudent(StuID);

					objCheckBox.Checked=true;
				}
			}
			// Rebinding after the loop removes the deleted students from the grid and refreshes
			// the count.
			BindStuList();
		}
	}
}
