/*
 * An ASP.NET admin settings page that, on every load, requires session flags marking a logged-in
 * administrator; otherwise it writes a script that alerts and redirects to Login.aspx, then ends
 * the response. For a verified admin, two image buttons act on behalf of the name stored in
 * Session["SysName"]: one changes that account's password, the other adds a new admin. Both hand
 * the work to DataOper and show its returned message in a label.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace Experiment
{
	/// <summary>
	/// 系统设置 的页面代码
	/// </summary>
	public class Sys_Adm : System.Web.UI.Page
    {
        /// <summary>
        /// Created anew in Page_Load on each request; the click handlers run after Load, so they
        /// use that instance.
        /// </summary>
        private DataOper dto;
        protected System.Web.UI.WebControls.ImageButton ImageButton3;
        protected System.Web.UI.WebControls.ImageButton Imagebutton4;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator2;

        protected System.Web.UI.WebControls.TextBox TxtOldPwd;
        protected System.Web.UI.WebControls.TextBox TxtNewPwd;
        protected System.Web.UI.WebControls.TextBox TxtCPwd;
        protected System.Web.UI.WebControls.TextBox TxtAddUid;
        protected System.Web.UI.WebControls.TextBox TxtAddPwd;
        protected System.Web.UI.WebControls.TextBox TxtAddCPwd;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
            // Handlers, Page_Load included, are attached before base.OnInit runs.
            base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.TxtAddUid.TextChanged += new System.EventHandler(this.TxtAddUid_TextChanged);
			this.Imagebutton4.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton4_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            dto = new DataOper();

            if (!isLogin() || !isAdmin())
            {
                Response.Write("<script>alert('你不是管理员或者还没有登录！');location.replace('Login.aspx');</script>");
                // Ending the response here stops the page, so the button handlers never run for a
                // visitor who fails either check.
                Response.End();
            }
            else
                Label1.Text = Session["SysName"].ToString();
        
        }

        //判断是否登录
        private Boolean isLogin()
        {
            // A missing key counts as false; the stored value must turn into exactly "true"
            // through ToString.
            if (Session["isLogin"] != null && Session["isLogin"].ToString() == "true")
                return true;
            else
                return false;
        }
        //判断是否管理员
        private Boolean isAdmin()
        {
            if (Session["isAdmin"] != null && Session["isAdmin"].ToString() == "true")
                return true;
            else
                return false;
        }

        private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            String UId = Session["SysName"].ToString();
            String oldpwd = TxtOldPwd.Text.Trim();
            String newpwd = TxtNewPwd.Text.Trim();
            // Only an empty new password is refused here; otherwise the string ChangePwd returns
            // becomes the displayed message.
            if (newpwd.Length == 0)
                Label2.Text = "密码不能空！";
            else
               Label2.Text= dto.ChangePwd(UId, oldpwd, newpwd);
        }

        private void Imagebutton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            String sUserName = TxtAddUid.Text.Trim();
            String sPassWord = TxtAddPwd.Text.Trim();
            // Both inputs are trimmed first, so whitespace-only entries count as empty.
            if (sUserName.Length == 0 || sPassWord.Length == 0)
                Label3.Text = "帐号和密码不能空！";
            else
                Label3.Text = dto.AddAdmin(sUserName, sPassWord);
        }

        private void TxtAddUid_TextChanged(object sender, System.EventArgs e)
        {

        }

    }
}
