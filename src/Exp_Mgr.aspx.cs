/*
 * Admin form for creating or editing an experiment, driven by the Action query value. "AddNew"
 * stores a new row and saves the uploaded .swf and .jpg files. "Update" loads the row named by the
 * numeric ID on first view and later writes the edits back. Page_Load re-reads Action and ID on
 * every request, so the click handler, which runs after Load on a postback, can use them. Files
 * are written only after DataOper reports that the database change succeeded.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace Experiment
{
	/// <summary>
	/// Exp_Mgr 的摘要说明。
	/// </summary>
	public class Exp_Mgr : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox TxtExpName;
		protected System.Web.UI.WebControls.TextBox TxtExpAim;
		protected System.Web.UI.WebControls.TextBox TxtExpCmt;
		protected System.Web.UI.WebControls.TextBox TxtExpDes;
		protected System.Web.UI.HtmlControls.HtmlInputFile ExpFile;
		protected System.Web.UI.HtmlControls.HtmlInputFile ExpImg;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Label LblTitle;
		protected System.Web.UI.WebControls.Label LblOldName;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// These fields keep no value between requests. Page_Load refills them each time before any
		/// event handler reads them.
		/// </summary>
		private string Action;
		private string ExpID;
		private DataOper dto;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!isLogin()||!isAdmin())
			{
				Response.Write("<script>alert('你不是管理员或者还没有登录！');history.go(-1);</script>");
				Response.End();
				return;
			}
			dto=new DataOper();
			Action=Request.QueryString["Action"];
			ExpID=Request.QueryString["ID"];
			// The text boxes are filled only on the first view, so a postback keeps what the admin
			// typed instead of reloading the stored row.
			if(!Page.IsPostBack)
			{
				if(Action=="Update")//修改
				{
					if(ExpID!=null)
					{
						LblTitle.Text="编辑实验信息";
						OleDbDataReader odr=null;
						// Only an all-digit ID such as "42" is put into the SQL. Anything else
						// leaves odr null and the form empty.
						if(Regex.IsMatch(ExpID,@"^\d+$"))
							odr=dto.ExecuteReader("Select * from Experiment where ID="+ExpID);
						if(odr!=null)
						{	
							while(odr.Read())
							{
								TxtExpName.Text=odr["ExpName"].ToString();
								TxtExpAim.Text=odr["ExpAim"].ToString();
								TxtExpCmt.Text=odr["Comments"].ToString();
								TxtExpDes.Text=odr["Description"].ToString();
								// LblOldName carries the stored name across the postback. The
								// click handler uses it to find the old files and to notice a
								// rename.
								LblOldName.Text=odr["ExpName"].ToString();
							}
							odr.Close();
							dto.CloseDb();
						}
						RequiredFieldValidator2.Enabled=false;//为了不限制实验文件必须输入
					}
					else
						Response.Redirect("Exp_Mgr.aspx?Action=AddNew");
				}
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
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string ExpName,ExpAim,Author,Cmt,Des,ExpPath,ImagePath;
			if(Action=="AddNew")
			{
				ExpName=TxtExpName.Text.Trim();
				Cmt=TxtExpCmt.Text;
				Des=TxtExpDes.Text;
				ExpAim=TxtExpAim.Text;
				Author=Session["SysName"].ToString();
				// Files are named after the experiment: "Prism" maps to swf/Prism.swf and
				// pic/Prism.jpg under the site root.
				ExpPath=Server.MapPath("swf/"+ExpName+".swf");
				ImagePath=Server.MapPath("pic/"+ExpName+".jpg");
				if(dto.AddExp(ExpName,ExpAim,Author,Cmt,Des))
				{
					// Both uploads are saved only after AddExp succeeds, so a rejected name leaves
					// no files behind.
					ExpFile.PostedFile.SaveAs(ExpPath);
					ExpImg.PostedFile.SaveAs(ImagePath);
					Label1.Text="注册实验信息成功！";
				}
				else
					Label1.Text="注册实验信息失败！可能存在相同的实验名称．";
			}
			else if(Action=="Update")//修改
			{
				ExpName=TxtExpName.Text.Trim();
				Cmt=TxtExpCmt.Text;
				Des=TxtExpDes.Text;
				ExpAim=TxtExpAim.Text;
				Author=Session["SysName"].ToString();
				// Both paths start from the old name, and each switches to the new name only when
				// a fresh file of that kind was uploaded. For example, renaming "Lens" to "Prism"
				// with only a new image gives swf/Lens.swf and pic/Prism.jpg.
				string OldSwfPath="swf/"+LblOldName.Text.Trim()+".swf";
				string OldJpgPath="pic/"+LblOldName.Text.Trim()+".jpg";
				ExpPath=Server.MapPath(OldSwfPath);
				ImagePath=Server.MapPath(OldJpgPath);
				//修改实验文件
				if(ExpFile.PostedFile.ContentLength>0)
				{
					OldSwfPath="swf/"+ExpName+".swf";
					ExpPath=Server.MapPath(OldSwfPath);
				}
				//修改图片文件
				if(ExpImg.PostedFile.ContentLength>0)
				{
					OldJpgPath="pic/"+ExpName+".jpg";
					ImagePath=Server.MapPath(OldJpgPath);
				}
				// Tells UpdateExp whether the name was kept; "Lens" edited to "Lens" gives true.
				bool isExpSame=false;
				if(TxtExpName.Text.Trim()==LblOldName.Text.Trim())
					isExpSame=true;
				//修改数据库信息，成功后再保存文件
				if(dto.UpdateExp(Convert.ToInt32(ExpID),ExpName,ExpAim,Author,Cmt,Des,OldSwfPath,OldJpgPath,isExpSame))
				{
					// An empty file input (length 0) leaves the existing file on disk as it is.
					if(ExpFile.PostedFile.ContentLength>0)
						ExpFile.PostedFile.SaveAs(ExpPath);
					if(ExpImg.PostedFile.ContentLength>0)
						ExpImg.PostedFile.SaveAs(ImagePath);
					Label1.Text="修改实验信息成功！";
				}
				else
					Label1.Text="修改实验信息失败！可能存在相同的实验名称．";
			}		
		}
		//判断是否已登录
		private bool isLogin()
		{
			if(Session["isLogin"]!=null  && Session["isLogin"].ToString()=="true")	
				return true;
			return false;
		}
		//判断是否管理员
		private bool isAdmin()
		{
			if(Session["isAdmin"]!=null  && Session["isAdmin"].ToString()=="true")	
				return true;
			return false;
		}
		private bool ExpNameChanged()
		{
			if(LblOldName.Text==TxtExpName.Text.Trim())
				return false;
			return true;
		}
	}
}
