/*
 * Admin page for assigning experiments to a grade and class. The grade list drives the class list,
 * and the chosen pair drives select_ListBox, which shows the experiments already assigned;
 * exp_ListBox shows all experiment names. The add and remove buttons pass the pair and the
 * selected name to DataOper, and they rebind the assigned list only on success.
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
	/// Exp_Sel 的摘要说明。
	/// </summary>
	public class Exp_Sel : System.Web.UI.Page
	{
		private DataOper dto;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.HtmlControls.HtmlInputFile File1;
		protected System.Web.UI.WebControls.DropDownList classDropDownList;
		protected System.Web.UI.WebControls.DropDownList gradeDropDownList;
		protected System.Web.UI.WebControls.ListBox exp_ListBox;
		protected System.Web.UI.WebControls.Button addButton;
		protected System.Web.UI.WebControls.Button delButton;
		protected System.Web.UI.WebControls.ListBox select_ListBox;
		protected System.Web.UI.HtmlControls.HtmlTable Table2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.HtmlControls.HtmlInputFile File2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			SiteUtil.CheckAdmin(this);
			// dto is recreated on each request because page fields do not survive between
			// requests. The event handlers, which run after Load, use it.
			dto=new DataOper();
			if(!Page.IsPostBack)
			{
				// The order matters: BindGrade also binds the classes, so BindSelList finds a
				// selected grade and class to query with.
				BindGrade();
				BindList();
				BindSelList();
			}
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
			this.gradeDropDownList.SelectedIndexChanged += new System.EventHandler(this.gradeDropDownList_SelectedIndexChanged);
			this.classDropDownList.SelectedIndexChanged += new System.EventHandler(this.classDropDownList_SelectedIndexChanged);
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			this.delButton.Click += new System.EventHandler(this.delButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void gradeDropDownList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(classDropDownList.SelectedValue.Length>0)
			{
			}
			// Classes are rebound for the new grade before the assigned list is refreshed, so the
			// list is queried with a class that belongs to that grade.
			BindClass();
			BindSelList();
		}

		private void classDropDownList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindSelList();
		}

		private void BindClass()
		{
			string grade=gradeDropDownList.SelectedValue;
			DataTable dt=new DataTable();
			dt=dto.ClassTable(grade);
			classDropDownList.DataSource=dt;
			// The same column is used for both text and value, so SelectedValue is the class name
			// itself.
			classDropDownList.DataTextField="Class";
			classDropDownList.DataValueField="Class";
			classDropDownList.DataBind();
		}
		private void BindGrade()
		{
			DataTable dt=new DataTable();
			dt=dto.GradeTable();
			gradeDropDownList.DataSource=dt;
			gradeDropDownList.DataTextField="Grade";
			gradeDropDownList.DataValueField="Grade";
			gradeDropDownList.DataBind();
			
			// Binding the classes here keeps the class list matched to the grade shown first after
			// the initial load.
			BindClass();
		}
		private void BindList()
		{
			DataTable dt=new DataTable();
			dt=dto.GetExpNameTable();
			exp_ListBox.DataSource=dt;
			exp_ListBox.DataValueField="ExpName";
			exp_ListBox.DataTextField="ExpName"; 
			exp_ListBox.DataBind();
		}
		private void BindSelList()
		{
			string grade=gradeDropDownList.SelectedValue;
			string class1=classDropDownList.SelectedValue;
			DataTable dt=new DataTable();
			dt=dto.GetExpNameTableFromGradeAndClass(grade,class1);
			select_ListBox.DataSource=dt;
			select_ListBox.DataTextField="ExpName"; 
			select_ListBox.DataValueField="ExpName";
			select_ListBox.DataBind();
		}

		private void addButton_Click(object sender, System.EventArgs e)
		{
			bool ok=false;
			string exp=exp_ListBox.SelectedValue;
			string grade=gradeDropDownList.SelectedValue;
			string class1=classDropDownList.SelectedValue;
			// With nothing selected, SelectedIndex is -1 and nothing is sent to DataOper.
			if(exp_ListBox.SelectedIndex<0)
				return;
			// A false result is reported as a likely duplicate assignment for that class.
			ok=dto.AddToSelExp(grade,class1,exp);
			if(ok)
			{
				Label3.Text="定制实验成功！";
				BindSelList();
			}
			else
				Label3.Text="定制实验失败，可能已经为该班级定制了此实验．";
		}

		private void delButton_Click(object sender, System.EventArgs e)
		{
			bool ok=false;
			string grade=gradeDropDownList.SelectedValue;
			string class1=classDropDownList.SelectedValue;
			string exp=select_ListBox.SelectedValue;
			// This is the same guard as the add button, applied to the assigned list.
			if(select_ListBox.SelectedIndex<0)
				return;
			ok=dto.DelFromSelExp(grade,class1,exp);
			if(ok)
			{
				Label3.Text="移除己定制的实验成功！";
				BindSelList();
			}
			else
				Label3.Text="移除已定制的实验失败！";
		}
	}
}
