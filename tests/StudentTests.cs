/*
 * Covers the student pages on the shared site: class experiment lists, descriptions, the
 * experiment player, scores, the mark tables and the profile. Each test registers its own class
 * and student (c20, r2001 and so on) and lets an admin upload and choose the experiments it needs,
 * so rows from other tests do not show up.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Experiment.Tests
{
	/// <summary>学生的页面：实验列表、实验说明、做实验、成绩和个人信息。</summary>
	[Collection("site")]
	public class StudentTests
	{
		private readonly SiteFixture site;

		public StudentTests(SiteFixture site) { this.site=site; }

		//为 2024 年级的班级 cls 上传并定制这些实验
		private void Chosen(string cls,params string[] names)
		{
			Browser a=site.Admin();
			foreach(string name in names)
			{
				site.AddExp(a,name);
				site.Choose(a,cls,name);
			}
		}

		[Fact]
		public void ClientListsTheClassExperiments()
		{
			Browser b=site.Student("c20","r2001");
			Chosen("c20","光学","电学");
			// The apostrophe in it's is doubled for SQLite; on the page it must appear as &#39;,
			// so it cannot end the JavaScript string literal.
			site.Sql("insert into SelExperiment(Grade,Class,ExpName) values ('2024','c20','it''s');");
			b.Get("Client.aspx");
			Assert.Contains("BoxInnerAdd2('光学','Exp_Des.aspx?ExpName=光学','main');BoxInnerAdd2('电学','Exp_Des.aspx?ExpName=电学','main');BoxInnerAdd2('it&#39;s','Exp_Des.aspx?ExpName=it&#39;s','main');",b.Html);
		}

		[Fact]
		public void ClientListsAtMostFive()
		{
			site.Sql("insert into SelExperiment(Grade,Class,ExpName) values ('2024','c21','t1'),('2024','c21','t2'),('2024','c21','t3'),('2024','c21','t4'),('2024','c21','t5'),('2024','c21','t6');");
			Assert.Equal(5,Regex.Matches(site.Student("c21","r2101").Get("Client.aspx"),"BoxInnerAdd2\\('t").Count);
		}

		[Fact]
		public void MineListsTheClassExperimentsOnlyWhenSignedIn()
		{
			Browser b=site.Student("c22","r2201");
			Chosen("c22","热学");
			b.Get("Exp_Lst_Mine.aspx");
			Assert.Contains("热学",b.Cells());
			Assert.Contains("href=\"Experiment.aspx?ExpName=热学\"",b.Html);
			Assert.Contains("href=\"Exp_Des.aspx?ExpName=热学\"",b.Html);
			Assert.Contains("alert('你还没有登录！')",new Browser(site).Get("Exp_Lst_Mine.aspx"));
		}

		[Fact]
		public void DescriptionsShowTheExperimentAndItsPicture()
		{
			Browser b=site.Student("c23","r2301");
			site.AddExp(site.Admin(),"声学");
			foreach(string page in new[]{"Exp_Des.aspx","Description.aspx"})
			{
				b.Get(page+"?ExpName=声学");
				Assert.Equal(new[]{"声学","目的声学","说明声学","描述声学"},new[]{b.Text("Label1"),b.Text("Label2"),b.Text("Label3"),b.Text("Label4")});
				// Both pages must show the same four labels and the picture path with the double
				// slash stored by AddExp.
				Assert.Contains("src=\"pic//声学.jpg\"",b.Html);
			}
			Assert.Equal("JPG 声学",b.Get("pic//声学.jpg"));
			// Description.aspx answers anonymous visitors, while Exp_Des.aspx asks them to sign
			// in.
			Assert.Contains("目的声学",new Browser(site).Get("Description.aspx?ExpName=声学"));
			Assert.Contains("alert('你还没有登录！')",new Browser(site).Get("Exp_Des.aspx?ExpName=声学"));
		}

		[Fact]
		public void QuotesAndMarkersInANameStayLiteral()
		{
			// The name holds a quote, @a and ?, the characters the OleDb stub treats as parameter
			// markers outside quoted literals; %20 and %3F carry the space and ? in the query
			// string.
			site.Sql("insert into Experiment(ExpName,ExpAim) values ('it''s @a?','aim of it');");
			Assert.Contains("aim of it",new Browser(site).Get("Description.aspx?ExpName=it's%20@a%3F"));
		}

		[Fact]
		public void ExperimentEmbedsTheSwfAndClosesWithoutItsCookie()
		{
			Browser b=site.Student("c24","r2401");
			site.AddExp(site.Admin(),"lever");
			b.Get("Experiment.aspx?ExpName=lever");
			Assert.Contains("<title>lever</title>",b.Html);
			Assert.Contains("data=\"swf//lever.swf\"",b.Html);
			Assert.Equal("FWS lever",b.Get("swf//lever.swf"));
			Assert.Contains("<title></title>",b.Get("Experiment.aspx?ExpName=none"));
			b.Get("Experiment.aspx?ExpName=lever");
			// Visiting the experiment sets an ExpName cookie; posting Button1 must answer with
			// window.close and leave that cookie empty.
			Assert.Equal("lever",b.Cookies.GetCookies(new System.Uri(site.Url))["ExpName"].Value);
			b.Post("Experiment.aspx?ExpName=lever","Button1=x");
			Assert.Contains("<script>window.close();</script>",b.Html);
			Assert.Equal("",b.Cookies.GetCookies(new System.Uri(site.Url))["ExpName"].Value);
		}

		[Fact]
		public void ScoreStoresTheLastMarkAndSendsAdminsAway()
		{
			Browser b=site.Student("c25","r2501");
			b.Get("Score.aspx?Score=60&ExpName=力学");
			b.Get("Score.aspx?Score=75&ExpName=力学");
			Assert.Equal("力学|75",site.Sql("select ExpName,StuMark from StuMark where StuID='r2501'"));
			Browser a=site.Admin();
			// An admin sending a score is redirected to Exp_Lst.aspx and no row is stored under
			// admin.
			a.Get("Score.aspx?Score=1&ExpName=力学");
			Assert.Equal("Exp_Lst.aspx",a.Page);
			Assert.Equal("0",site.Sql("select count(*) from StuMark where StuID='admin'"));
		}

		[Fact]
		public void StudentSeesOwnMarksAndTheClassTable()
		{
			Browser b=site.Student("c26","r2601");
			Chosen("c26","m1","m2");
			b.Get("Score.aspx?Score=88&ExpName=m1");
			b.Get("Score.aspx?Score=77&ExpName=m2");
			site.Student("c26","r2602").Get("Score.aspx?Score=50&ExpName=m1");
			// With StuID the table holds only that student's row, even though r2602 also has a
			// mark.
			b.Get("Scr_Dsp.aspx?StuID=r2601");
			Assert.Equal(new[]{"学号","姓名","实验1","实验2","r2601","sr2601","88","77"},b.Cells());
			Assert.Equal("实验1： m1<br>实验2： m2<br>",b.Text("LblExpEnum"));
			b.Get("Scr_Dsp.aspx");
			// Without StuID the option lists show the student's own grade and class, the
			// all-experiments choice and the two chosen experiments.
			Assert.Equal(new[]{"2024","c26","查看所有实验成绩","m1","m2"},Regex.Matches(b.Html,"<option[^>]*>([^<]*)").Cast<Match>().Select(m => m.Groups[1].Value));
			b.Post("Scr_Dsp.aspx","DropDownList_Grade=2024&DropDownList_Class=c26&DropDownList_Exp=查看所有实验成绩&Button1=x");
			Assert.Equal(new[]{"学号","姓名","实验1","实验2","r2601","sr2601","88","77","r2602","sr2602","50",""},b.Cells());
		}

		[Fact]
		public void StudentSeesDetailsAndChangesPassword()
		{
			Browser b=site.Student("c27","r2701");
			b.Get("Stu_Inf.aspx");
			// ID and name are shown read-only, and the class list holds the student's class c27.
			Assert.Contains("value=\"r2701\" readonly=\"ReadOnly\" name=\"TxtUID\"",b.Html);
			Assert.Contains("value=\"sr2701\" readonly=\"ReadOnly\" name=\"TxtName\"",b.Html);
			Assert.Contains("<option value=\"c27\">c27</option>",b.Html);
			b.Post("Stu_Inf.aspx","TxtOldPwd=bad&TxtPwd=n1&TxtCPwd=n1&Text1=1&ImageButton1.x=1&ImageButton1.y=1");
			Assert.Equal("旧密码错误！",b.Text("Label1"));
			b.Post("Stu_Inf.aspx","TxtOldPwd=p1&TxtPwd=n1&TxtCPwd=n1&Text1=1&ImageButton1.x=1&ImageButton1.y=1");
			Assert.Equal("密码修改成功！",b.Text("Label1"));
			Assert.Equal("Client.aspx",site.SignIn("r2701","n1").Page);
			// Only the new password signs in afterwards; the old one gets the wrong-password
			// message.
			Assert.Equal("密码错误！",site.SignIn("r2701","p1").Text("Label1"));
		}
	}
}
