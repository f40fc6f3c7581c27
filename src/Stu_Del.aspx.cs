/*
 * Deletes students whose IDs arrive in the Ids query value as a list ending in a dash, such as
 * 101-102-. Each ID is deleted with its own DataOper, which is closed afterwards. The script it
 * sends reloads the parent page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Experiment
{
	/// <summary>
	/// Stu_Del 的摘要说明。
	/// </summary>
	public class Stu_Del : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			SiteUtil.CheckAdmin(this);
			string ids=Request.QueryString["Ids"].Trim();
			// A value shorter than two characters cannot hold an ID plus its trailing dash.
			if(ids.Length<2)
				return;

			string[] array;
			array=ids.Split(new char[]{'-'});
			// 101-102- splits into 101, 102 and an empty last piece; stopping one short skips that
			// empty piece and deletes 101 and 102.
			for(int i=0;i<array.Length-1;i++)
				Delete(array[i]);
			Response.Write("<script>parent.location.reload();alert('删除成功!');</script>");
		}

		/// <summary>
		/// Opens a DataOper for a single ID, closes it after the delete, and returns DelStudent's
		/// result, which Page_Load ignores.
		/// </summary>
		private bool Delete(string id)
		{
			DataOper dto=new DataOper();
			bool flag=dto.DelStudent(id);
			dto.CloseDb();
			return flag;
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
