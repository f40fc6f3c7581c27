/*
 * Binds the table returned by DataOper.GetExpTable to DataGrid1 on every request, postbacks
 * included. No login or admin check is made in this code.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace Experiment
{
	/// <summary>
	/// Exp_Lst 的摘要说明。
	/// </summary>
	public class Exp_Lst : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LblTitle;
		protected System.Web.UI.WebControls.TextBox TxtExpAim;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox TxtExpCmt;
		protected System.Web.UI.WebControls.TextBox TxtExpDes;
		protected System.Web.UI.HtmlControls.HtmlInputFile ExpFile;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.HtmlControls.HtmlInputFile ExpImg;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			DataOper dto=new DataOper();
			DataTable dt=dto.GetExpTable();//填充数据集
			DataGrid1.DataSource=dt;
			// DataBind copies the table into the grid at this point. Without it the grid would
			// render no rows.
			DataGrid1.DataBind();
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
