/*
 * Works like the Description page but first checks the session login flag. A visitor whose
 * Session["isLogin"] is not "true" gets an alert and is sent back one history step. For a
 * logged-in visitor, the ExpName query value is looked up through DataOper and the matching row
 * fills the labels and the image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;

namespace Experiment
{
	/// <summary>
	/// Exp_Des 的摘要说明。
	/// </summary>
	public class Exp_Des : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label LblTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			if(!isLogin())
			{
				Response.Write("<script>alert('你还没有登录！');history.go(-1);</script>");
				Response.End();
				return;
			}

			string ExpName=Request.QueryString["ExpName"];
			if(ExpName==null || ExpName.Length==0)
				return;
			DataOper dto=new DataOper();
			OleDbDataReader odr=dto.ExecuteReader("select * from Experiment where ExpName='"+ExpName.Replace("'","''")+"'");
			
			// The last matching row wins. With no match, the controls keep their markup values.
			while(odr.Read())
			{
				Label1.Text=ExpName;
				Label2.Text=odr["ExpAim"].ToString();
				Label3.Text=odr["Comments"].ToString();
				Label4.Text=odr["Description"].ToString();
				Image1.ImageUrl=odr["Picture"].ToString();
			}
			
			odr.Close();
			dto.CloseDb();
		}

		//是否已登录
		private bool isLogin()
		{
			// Login.aspx stores the flag as the string "true", so the check compares text. The ""
			// that Login's reset leaves here fails the check.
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
