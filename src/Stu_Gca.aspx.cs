/*
 * Admin page for grades and classes. It adds a grade from TextBox1, adds a class from TextBox2 to
 * the grade chosen in DdlGrade, and deletes the class chosen through DelGrade and DelClass. The
 * three message labels are cleared on each load, so only the latest action's message shows. After
 * every successful change both grade lists are rebound so they match the database. Changing
 * DelGrade reloads DelClass for that grade.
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
	/// Stu_Gca 
	/// </summary>
	public class Stu_Gca : System.Web.UI.Page
	{
		//======== 定义控件

		private DataOper dto;

		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton5;
		protected System.Web.UI.WebControls.DropDownList DdlGrade;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected System.Web.UI.WebControls.ImageButton Imagebutton4;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList DelGrade;
		protected System.Web.UI.WebControls.DropDownList DelClass;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		 private void Page_Load(object sender, System.EventArgs e)
		 {
			 SiteUtil.CheckAdmin(this);
			 dto=new DataOper();
			 // Clearing the labels at the start lets each handler set only its own message for
			 // this request.
			 Label1.Text="";
			 Label2.Text="";
			 Label3.Text="";
			 if(!Page.IsPostBack)
			 {
				 //从来没有绑定过年级班级
				 BindGrade();
				 BindDelGrade();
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
		 /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法
		 /// 的内容。
		 /// </summary>
		 private void InitializeComponent()
		 {    
			 this.Imagebutton5.Click += new ImageClickEventHandler(this.Imagebutton5_Click);
			 this.ImageButton3.Click += new ImageClickEventHandler(this.ImageButton3_Click);
			 this.DelGrade.SelectedIndexChanged += new EventHandler(this.DelGrade_SelectedIndexChanged);
			 this.Imagebutton4.Click += new ImageClickEventHandler(this.Imagebutton4_Click);
			 this.Load += new System.EventHandler(this.Page_Load);

		 }
		 #endregion

		 //添加年级
		 private void Imagebutton5_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		 {
			 string grade=TextBox1.Text;
			 // Only a null or empty name is rejected; the text is not trimmed first.
			 if(grade==null || grade.Length==0)
				 Label1.Text="年级名称不能为空！";
			 else
			 {

				 if(!dto.AddGrade(grade))
					 Label1.Text="添加年级不成功！可能存在该年级.";
				 else
				 {
					 // Both grade lists are rebound so the new grade appears in the add-class list
					 // and in the delete list.
					 BindGrade();
					 BindDelGrade();
					 Label1.Text="添加年级成功！";
				 }
			 }
		 }


		 //绑定获得年级列表
		 private void BindGrade()
		 {
			 DataTable objDataTable=new DataTable();
			 objDataTable=dto.GradeTable();
			 DdlGrade.DataSource=objDataTable;
			 DdlGrade.DataTextField="Grade";
			 DdlGrade.DataValueField="Grade";
			 DdlGrade.DataBind();
		 }

		 //绑定删除年级列表和所选年级的班级列表
		 private void BindDelGrade()
		 {
			 DataTable objDataTable=new DataTable();
			 objDataTable=dto.GradeTable();
			 DdlGrade.DataSource=objDataTable;
			 DelGrade.DataSource=objDataTable;
			 DelGrade.DataTextField="Grade";
			 DelGrade.DataValueField="Grade";
			 DelGrade.DataBind();
			 // Loads DelClass for the grade now selected in DelGrade, which is the first grade
			 // after the bind.
			 BindClass(DelGrade.SelectedValue);
		 }

		 //绑定获得班级列表
		 private void BindClass(string GradeName)
		 {
			 DataTable objDataTable=new DataTable();
			 objDataTable=dto.ClassTable(GradeName);
			 DelClass.DataSource=objDataTable;
			 DelClass.DataTextField="Class";
			 DelClass.DataValueField="Class";
			 DelClass.DataBind();
		 }

		 //添加班级
		 private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		 {
			 string classname=TextBox2.Text;		//班级名称
			 // The new class goes under the grade chosen in DdlGrade, which is separate from the
			 // delete section's DelGrade.
			 string gradename=DdlGrade.SelectedValue;	//年级名称
			 bool flag=false;
			 if(classname==null || classname.Length<1)
				Label2.Text="请输入班级名称！";
			 else
			 {
				 flag=dto.AddClass(gradename,classname);
				 if(!flag)
					Label2.Text="添加班级失败！已经存在该班级."; 
				 else
				 {
					 BindGrade();	
					 BindDelGrade();
					 Label2.Text="添加班级成功！";
				 }
			 }
		 }

		 //删除班级
		 private void Imagebutton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		 {
			 bool flag=false;
			 string gradename=DelGrade.SelectedValue;
			 string classname=DelClass.SelectedValue;
			 
			 // Grade and class come from the delete lists; on failure the label shows the two
			 // values joined together.
			 flag=dto.DelClass(gradename,classname);
			 if(!flag)
          		Label3.Text="删除班级失败！"+gradename+classname;
			 else
			 {
				BindGrade();	
				BindDelGrade();
				Label3.Text="删除班级成功！";
				BindDelGrade();
			 }
		 }

		 //删除班级绑定下拉菜单
		 private void DelGrade_SelectedIndexChanged(object sender, System.EventArgs e)
		 {
			 string gradename=DelGrade.SelectedValue;
			 BindClass(gradename);
			 // When the chosen grade has no classes, DelClass has no selection and its value is
			 // empty, so the label warns before Imagebutton4 passes that empty class on.
			 if(DelClass.SelectedValue.Length==0)
				Label3.Text="如果班级为空将删除所选年级．";

		 }

	
	}
}
