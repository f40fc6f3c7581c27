/*
 * Builds a page that requires a session flagged as logged in, otherwise alerting and redirecting
 * to Login.aspx. For logged-in users it reads up to five SelExperiment rows for the session's
 * grade and class. It turns each row into a BoxInnerAdd2 script call, collected in ResponseStr.
 */
#region 使用的命名空间
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion
namespace Experiment
{
	/// <summary>
	/// Client 的摘要说明。
	/// </summary>
	public class Client : System.Web.UI.Page
	{

		/// <summary>
		/// Concatenated script calls, one per row; stays empty when no rows match.
		/// </summary>
		public string ResponseStr;
		public string StuID;

		//当Client.aspx加载时此函数被调用
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!isLogin())
			{
				Response.Write("<script>alert('你还没有登录！');location.replace('Login.aspx');</script>");
				// Ends the response so no page output follows the redirect script.
				Response.End();
			}
			else
			{
				DataOper dp = new DataOper();
							
				StuID = Session["SysID"].ToString();	

				OleDbDataReader nodereader;

				string ExpName,ExpLink;
				string Grade = Session["SysGrade"].ToString();
				string Class = Session["SysClass"].ToString();

				// Doubling single quotes keeps session values inside the SQL string literals.
				nodereader = dp.ExecuteReader("select top 5 * from SelExperiment where Grade='" + Grade.Replace("'", "''") + "' and Class='"+ Class.Replace("'", "''") +"'");

				ResponseStr="";

				while(nodereader.Read())
				{
					// Names over 15 characters become their first 14 plus "..", so a 20-character
					// name shows 16; the link keeps the full name.
					ExpName = (nodereader["ExpName"].ToString().Length> 15)?nodereader["ExpName"].ToString().Substring(0,14) + "..":nodereader["ExpName"].ToString();
					ExpLink = "Exp_Des.aspx?ExpName=" + nodereader["ExpName"].ToString();
					
					// HTML-encoded first, then JavaScript-encoded, so each value fits in a
					// single-quoted script argument.
					ResponseStr = ResponseStr + "BoxInnerAdd2('" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(ExpName)) + "','" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(ExpLink)) + "','main');";
				}

				nodereader.Close();
				dp.CloseDb();
			}
		
		}

		private bool isLogin()
		{
			// Only the exact string "true" counts as logged in.
			if(Session["isLogin"] != null && Session["isLogin"].ToString() == "true")
			return true;
			else
			return false;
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
