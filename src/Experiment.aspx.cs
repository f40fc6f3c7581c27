/*
 * Plays an experiment for a logged-in user. It records ExpName in a cookie, looks up the row, and
 * exposes the row's ExpPath and the name through public fields. Button1 blanks the cookie and
 * writes a script asking the browser to close the window.
 */
using System;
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
	/// Experiment 的摘要说明。
	/// </summary>
	public class Experiment : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Image Image1;
		/// <summary>
		/// These stay null when the name is missing or no row matches, since they are set only
		/// inside the read loop.
		/// </summary>
		public  string SwfPath;
		public  string ExpName;
		public  string PageTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!isLogin())
			{
				Response.Write("<script>alert('你还没有登录！');history.go(-1);</script>");
				Response.End();
				return;
			}
			ExpName=Request.QueryString["ExpName"];
			// The cookie is written before the empty check, so a missing name still replaces any
			// earlier value.
			Response.Cookies["ExpName"].Value=ExpName;//记下实验名，便于填实验报告时使用
			if(ExpName==null || ExpName.Length==0)
				return;
			DataOper dto=new DataOper();
			OleDbDataReader odr=dto.ExecuteReader("select * from Experiment where ExpName='"+ExpName.Replace("'","''")+"'");
			
			while(odr.Read())
			{
				PageTitle=ExpName;
				SwfPath=odr["ExpPath"].ToString();
			}
			
			odr.Close();
			dto.CloseDb();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		//是否已登录
		private bool isLogin()
		{
			if(Session["isLogin"]!=null  && Session["isLogin"].ToString()=="true")	
				return true;
			return false;
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{
			//离开页面的时候，消除写进去的cookie
			try
			{
				Response.Cookies["ExpName"].Value="";
			}
			catch(Exception)
			{
				// Any failure while blanking the cookie is ignored so that the close script is
				// still written.
				;
			}
			Response.Write("<script>window.close();</script>");
		}
	}
}
