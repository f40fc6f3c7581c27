/*
 * Checks registration, sign-in, sign-out and the student and admin home pages through the shared
 * site, each test using its own student IDs so earlier registrations do not collide.
 */
using Xunit;

namespace Experiment.Tests
{
	/// <summary>注册、登录、退出和两个主页。</summary>
	[Collection("site")]
	public class SignInTests
	{
		private readonly SiteFixture site;

		public SignInTests(SiteFixture site) { this.site=site; }

		[Fact]
		public void RegisteredStudentsLandSignedInOnClient()
		{
			foreach(string id in new[]{"r101","r102"})
			{
				Browser b=site.Student("c2",id);
				Assert.Contains("location.replace('Client.aspx')",b.Html);
				Assert.Contains("Scr_Dsp.aspx?StuID="+id,b.Get("Client.aspx"));
			}
			// sqlite3 prints columns joined by '|' and rows by newlines, so this is both students
			// with the fields Student filled in.
			Assert.Equal("r101|sr101|男|2024|c2\nr102|sr102|男|2024|c2",site.Sql("select StuID,StuName,StuSex,StuGrade,StuClass from Student where StuID like 'r10%' order by StuID"));
		}

		[Fact]
		public void SameStudentIdIsRefusedAndTheNextRegistrationStillWorks()
		{
			site.Student("c2","r201");
			// Registering r201 again with another password must be refused, leave that browser
			// signed out, and not block the next registration.
			Browser again=site.Student("c2","r201","other");
			Assert.Contains("注册失败，该学号已经被注册了！",again.Html);
			Assert.Contains("alert('你还没有登录！')",again.Get("Client.aspx"));
			Assert.Contains("Scr_Dsp.aspx?StuID=r202",site.Student("c2","r202").Get("Client.aspx"));
		}

		[Fact]
		public void GradeChangeRefillsClassesAndKeepsPasswords()
		{
			site.Sql("insert into Grade(Grade) values ('2030'); insert into Class(Grade,Class) values ('2030','30班');");
			Browser b=new Browser(site);
			// __EVENTTARGET=DdlGrade replays the grade list's auto-postback; the class list must
			// be refilled for 2030 and the typed passwords must come back in their value
			// attributes.
			b.Post("Register.aspx","DdlGrade=2030&TxtPwd=secret&TxtCPwd=secret&__EVENTTARGET=DdlGrade");
			Assert.Contains("<option value=\"30班\">30班</option>",b.Html);
			Assert.Contains("name=\"TxtPwd\" id=\"TxtPwd\" value=\"secret\"",b.Html);
			Assert.Contains("name=\"TxtCPwd\" id=\"TxtCPwd\" value=\"secret\"",b.Html);
		}

		[Fact]
		public void StudentAndAdminLandOnTheirHomes()
		{
			site.Student("c2","r301");
			Browser student=site.SignIn("r301","p1");
			Assert.Equal("Client.aspx",student.Page);
			Assert.Contains("Scr_Dsp.aspx?StuID=r301",student.Html);
			Browser admin=site.Admin();
			Assert.Equal("Server.aspx",admin.Page);
			Assert.Contains("Exp_Mgr.aspx?Action=AddNew",admin.Html);
		}

		[Fact]
		public void WrongSignInsShowTheirMessages()
		{
			site.Student("c2","r401");
			Assert.Equal("密码错误！",site.SignIn("r401","bad").Text("Label1"));
			Assert.Equal("该学号学没有注册！",site.SignIn("nobody","p1").Text("Label1"));
			Assert.Equal("管理员密码不正确！",site.SignIn("admin","bad","管理员").Text("Label1"));
			Assert.Equal("管理员名称不正确！",site.SignIn("nobody","bad","管理员").Text("Label1"));
			// After the four failed sign-ins the admin account must still reach Server.aspx.
			Assert.Equal("Server.aspx",site.Admin().Page);
		}

		[Fact]
		public void LogoutEndsOnIndexAndHomesSendToLogin()
		{
			Browser student=site.Student("c2","r501");
			student.Get("Logout.aspx");
			Assert.Equal("Index.aspx",student.Page);
			// After logout the student's home redirects to Login, and a signed-in student asking
			// for the admin home Server.aspx is sent there too.
			Assert.Contains("location.replace('Login.aspx')",student.Get("Client.aspx"));
			Assert.Contains("location.replace('Login.aspx')",site.Student("c2","r502").Get("Server.aspx"));
		}
	}
}
