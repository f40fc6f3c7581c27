/*
 * Drives the administrator pages through Browser against the one running site that SiteFixture
 * shares across the "site" collection, checking both the page messages and the rows that sqlite3
 * reads back. The database outlives each test, so every test works on its own grade, class,
 * student ID or experiment name (2031, c8, r901, 单摆 and so on), and rows left by one test cannot
 * change the counts asserted by another. Some tests first send an anonymous Browser to a guarded
 * page to check it is refused.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Experiment.Tests
{
	/// <summary>管理员的页面：年级班级、实验、定制实验、学生、成绩和系统设置。</summary>
	[Collection("site")]
	public class AdminTests
	{
		private readonly SiteFixture site;

		public AdminTests(SiteFixture site) { this.site=site; }

		[Fact]
		public void GradeIsAddedOnceAndNeverEmpty()
		{
			Browser a=site.Admin();
			// The .x and .y fields are what a browser posts when an image button is clicked, so
			// this post counts as a click on Imagebutton5.
			a.Post("Stu_Gca.aspx","TextBox1=2031&Imagebutton5.x=1&Imagebutton5.y=1");
			Assert.Equal("添加年级成功！",a.Text("Label1"));
			a.Post("Stu_Gca.aspx","TextBox1=&Imagebutton5.x=1&Imagebutton5.y=1");
			Assert.Equal("年级名称不能为空！",a.Text("Label1"));
			// Repeating the same name after the empty attempt must be refused, and the count of
			// one below proves no second row was written.
			a.Post("Stu_Gca.aspx","TextBox1=2031&Imagebutton5.x=1&Imagebutton5.y=1");
			Assert.Equal("添加年级不成功！可能存在该年级.",a.Text("Label1"));
			Assert.Equal("1",site.Sql("select count(*) from Grade where Grade='2031'"));
		}

		[Fact]
		public void ClassLandsInTheChosenGradeThatIsNotFirst()
		{
			// Grade 2032 is inserted after 2024, so it is not the first entry of the grade list; a
			// class stored under the default first grade would fail the last assertion.
			site.Sql("insert into Grade(Grade) values ('2032');");
			Browser a=site.Admin();
			a.Post("Stu_Gca.aspx","DdlGrade=2032&TextBox2=32班&ImageButton3.x=1&ImageButton3.y=1");
			Assert.Equal("添加班级成功！",a.Text("Label2"));
			a.Post("Stu_Gca.aspx","DdlGrade=2032&TextBox2=32班&ImageButton3.x=1&ImageButton3.y=1");
			Assert.Equal("添加班级失败！已经存在该班级.",a.Text("Label2"));
			Assert.Equal("2032",site.Sql("select Grade from Class where Class='32班'"));
		}

		[Fact]
		public void StuAddClassAddsTheClassOnce()
		{
			// The anonymous request must get the login alert and leave no row before the admin
			// adds the same class.
			Assert.Contains("alert('你不是管理员或者还没有登录！')",new Browser(site).Get("Stu_AddClass.aspx?Grade=2024&Class=33班"));
			Assert.Equal("0",site.Sql("select count(*) from Class where Class='33班'"));
			Browser a=site.Admin();
			Assert.Contains("alert('添加班级成功!')",a.Get("Stu_AddClass.aspx?Grade=2024&Class=33班"));
			Assert.Contains("alert('添加班级失败！已经存在该班级.')",a.Get("Stu_AddClass.aspx?Grade=2024&Class=33班"));
			Assert.Equal("2024",site.Sql("select Grade from Class where Class='33班'"));
		}

		[Fact]
		public void ClassGoesWithItsStudentsMarksAndChoicesAndAnEmptyGradeGoesWhole()
		{
			site.Sql("insert into Grade(Grade) values ('2033'),('2034'); insert into Class(Grade,Class) values ('2033','1班'),('2033','2班');"
				+"insert into Student(StuID,StuGrade,StuClass) values ('r331','2033','1班'),('r332','2033','2班');"
				+"insert into StuMark(StuID,ExpName,StuMark) values ('r331','e','1'),('r332','e','2');"
				+"insert into SelExperiment(Grade,Class,ExpName) values ('2033','1班','e'),('2033','2班','e');");
			Browser a=site.Admin();
			// Posting the grade list as __EVENTTARGET replays its auto-postback, so the next post
			// carries view state in which the classes of 2033 are listed and DelClass=1班 can be
			// chosen.
			a.Post("Stu_Gca.aspx","DelGrade=2033&__EVENTTARGET=DelGrade");
			a.Post("Stu_Gca.aspx","DelGrade=2033&DelClass=1班&Imagebutton4.x=1&Imagebutton4.y=1");
			Assert.Equal("删除班级成功！",a.Text("Label3"));
			// The four queries print one row each, joined by newlines: only 2班 is left in Class,
			// and only r332 in Student and StuMark, and only 2班 in SelExperiment, so every row
			// tied to 1班 went with it.
			Assert.Equal("2班\nr332\nr332\n2班",site.Sql("select Class from Class where Grade='2033'; select StuID from Student where StuGrade='2033';"
				+"select StuID from StuMark where StuID like 'r33%'; select Class from SelExperiment where Grade='2033';"));
			// Grade 2034 has no classes, so selecting it shows the notice that the grade itself
			// will be deleted, and the next post without DelClass removes it while 2033 stays.
			a.Post("Stu_Gca.aspx","DelGrade=2034&__EVENTTARGET=DelGrade");
			Assert.Equal("如果班级为空将删除所选年级．",a.Text("Label3"));
			a.Post("Stu_Gca.aspx","DelGrade=2034&Imagebutton4.x=1&Imagebutton4.y=1");
			Assert.Equal("删除班级成功！",a.Text("Label3"));
			Assert.Equal("2033",site.Sql("select Grade from Grade where Grade in ('2033','2034')"));
		}

		[Fact]
		public void ExperimentIsUploadedOncePerNameAndListed()
		{
			Browser a=site.Admin();
			Assert.Equal("注册实验信息成功！",site.AddExp(a,"单摆"));
			// A second upload under the same name must be refused and must not overwrite the
			// files: the stored paths and the served contents below still come from the first
			// upload.
			a.Upload("Exp_Mgr.aspx?Action=AddNew","TxtExpName=单摆&TxtExpAim=a&TxtExpCmt=c&TxtExpDes=d",Encoding.UTF8.GetBytes("other"),Encoding.UTF8.GetBytes("other"));
			Assert.Equal("注册实验信息失败！可能存在相同的实验名称．",a.Text("Label1"));
			Assert.Equal("admin|说明单摆|swf//单摆.swf|pic//单摆.jpg",site.Sql("select Author,Comments,ExpPath,Picture from Experiment where ExpName='单摆'"));
			Assert.Equal("FWS 单摆",a.Get("swf/单摆.swf"));
			Assert.Equal("JPG 单摆",a.Get("pic/单摆.jpg"));
			string id=site.Sql("select ID from Experiment where ExpName='单摆'");
			a.Get("Exp_Lst.aspx");
			Assert.Contains("单摆",a.Cells());
			// The list page writes the ID into its edit and delete links; the ampersand appears
			// HTML-encoded as &amp; in the markup.
			Assert.Contains("href=\"Exp_Mgr.aspx?Action=Update&amp;ID="+id+"\">编辑</a>",a.Html);
			Assert.Contains("href=\"Exp_Del.aspx?ID="+id+"\">删除</a>",a.Html);
		}

		[Fact]
		public void ExperimentIsEditedAndRenamedButNotOntoAnother()
		{
			Browser a=site.Admin();
			site.AddExp(a,"斜面");
			site.AddExp(a,"杠杆");
			string page="Exp_Mgr.aspx?Action=Update&ID="+site.Sql("select ID from Experiment where ExpName='斜面'");
			a.Get(page);
			Assert.Equal("编辑实验信息",a.Text("LblTitle"));
			Assert.Contains("value=\"目的斜面\"",a.Html);
			// Renaming 斜面 onto the existing 杠杆 must fail and leave 杠杆's swf untouched.
			a.Upload(page,"TxtExpName=杠杆&TxtExpAim=a&TxtExpCmt=c&TxtExpDes=d",Encoding.UTF8.GetBytes("other"),null);
			Assert.StartsWith("修改实验信息失败！",a.Text("Label1"));
			Assert.Equal("FWS 杠杆",a.Get("swf/杠杆.swf"));
			// With no swf part sent and a new picture, the rename keeps the old ExpPath (here with
			// one slash) while Picture follows the new name.
			a.Upload(page,"TxtExpName=斜面二&TxtExpAim=新目的&TxtExpCmt=c&TxtExpDes=d",null,Encoding.UTF8.GetBytes("new"));
			Assert.Equal("修改实验信息成功！",a.Text("Label1"));
			Assert.Equal("新目的|swf/斜面.swf|pic/斜面二.jpg",site.Sql("select ExpAim,ExpPath,Picture from Experiment where ExpName='斜面二'"));
			Assert.Equal("new",a.Get("pic/斜面二.jpg"));
			Assert.Equal("FWS 斜面",a.Get("swf/斜面.swf"));
		}

		[Fact]
		public void ExperimentIsDeletedAndCanBeAddedAgain()
		{
			Browser a=site.Admin();
			site.AddExp(a,"滑轮");
			string id=site.Sql("select ID from Experiment where ExpName='滑轮'");
			// The anonymous delete must be refused with the row count staying one, before the
			// admin deletes it and the same name can be registered again.
			Assert.Contains("alert('你不是管理员或者还没有登录！')",new Browser(site).Get("Exp_Del.aspx?ID="+id));
			Assert.Equal("1",site.Sql("select count(*) from Experiment where ExpName='滑轮'"));
			a.Get("Exp_Del.aspx?ID="+id);
			Assert.Contains("alert('实验删除成功!');location.replace('Exp_Lst.aspx')",a.Html);
			Assert.Equal("0",site.Sql("select count(*) from Experiment where ExpName='滑轮'"));
			Assert.Equal("注册实验信息成功！",site.AddExp(a,"滑轮"));
		}

		[Fact]
		public void ExperimentIsChosenForAClassOnceAndRemoved()
		{
			Browser a=site.Admin();
			site.AddExp(a,"摆钟");
			a.Get("Stu_AddClass.aspx?Grade=2024&Class=c8");
			Assert.Equal("定制实验成功！",site.Choose(a,"c8","摆钟"));
			// Searching only after select_ListBox checks that the experiment appears in the chosen
			// list, not merely in the list of all experiments.
			Assert.Contains("<option value=\"摆钟\">摆钟</option>",a.Html.Substring(a.Html.IndexOf("select_ListBox")));
			Assert.Equal("定制实验失败，可能已经为该班级定制了此实验．",site.Choose(a,"c8","摆钟"));
			Assert.Equal("1",site.Sql("select count(*) from SelExperiment where Class='c8'"));
			Assert.Equal("移除己定制的实验成功！",site.Choose(a,"c8","摆钟","delButton","select_ListBox"));
			Assert.Equal("0",site.Sql("select count(*) from SelExperiment where Class='c8'"));
		}

		[Fact]
		public void StudentsOfAClassAreCountedAndDeletedByCheckbox()
		{
			site.Student("c9","r901");
			site.Student("c9","r902");
			Browser a=site.Admin();
			a.Post("Stu_Adm.aspx","DropDownList_Grade=2024&DropDownList_Class=c9&__EVENTTARGET=DropDownList_Class");
			Assert.Equal("该班有<font color=red> 2 </font>人注册．",a.Text("Label5"));
			// The checkbox name is taken from the table row whose span shows r902; posting it as
			// on ticks only that student's box.
			string box=Regex.Match(a.Html,"name=\"([^\"]+)\" /></td><td><span id=\"[^\"]+\">r902</span>").Groups[1].Value;
			a.Post("Stu_Adm.aspx","DropDownList_Grade=2024&DropDownList_Class=c9&Button1=x&"+box+"=on");
			Assert.Equal("该班有<font color=red> 1 </font>人注册．",a.Text("Label5"));
			Assert.Equal("r901",site.Sql("select StuID from Student where StuClass='c9'"));
		}

		[Fact]
		public void StuDelDeletesTheGivenStudents()
		{
			foreach(string id in new[]{"r1001","r1002","r1003"})
				site.Student("c10",id);
			Assert.Contains("alert('你不是管理员或者还没有登录！')",new Browser(site).Get("Stu_Del.aspx?Ids=r1003-"));
			// Ids are joined with '-' and end with one; the anonymous call targeted r1003, so
			// r1003 being the only one left also shows that call changed nothing.
			Assert.Contains("alert('删除成功!')",site.Admin().Get("Stu_Del.aspx?Ids=r1001-r1002-"));
			Assert.Equal("r1003",site.Sql("select StuID from Student where StuClass='c10'"));
		}

		[Fact]
		public void AdminSeesTheClassMarksForAllExperimentsAndForOne()
		{
			Browser a=site.Admin();
			site.AddExp(a,"浮力");
			site.AddExp(a,"压强");
			site.Student("c11","r1101").Get("Score.aspx?Score=80&ExpName=浮力");
			site.Student("c11","r1102").Get("Score.aspx?Score=70&ExpName=压强");
			site.Choose(a,"c11","浮力");
			site.Choose(a,"c11","压强");
			// The first post replays the class list's auto-postback so the experiment list is
			// filled before Button1 is pressed.
			a.Post("Scr_Dsp.aspx","DropDownList_Grade=2024&DropDownList_Class=c11&__EVENTTARGET=DropDownList_Class");
			a.Post("Scr_Dsp.aspx","DropDownList_Grade=2024&DropDownList_Class=c11&DropDownList_Exp=查看所有实验成绩&Button1=x");
			// Cells read row by row, header first; an empty string is a cell with no mark, such as
			// r1101 on 压强, the second experiment.
			Assert.Equal(new[]{"学号","姓名","实验1","实验2","r1101","sr1101","80","","r1102","sr1102","","70"},a.Cells());
			Assert.Equal("实验1： 浮力<br>实验2： 压强<br>",a.Text("LblExpEnum"));
			a.Post("Scr_Dsp.aspx","DropDownList_Grade=2024&DropDownList_Class=c11&DropDownList_Exp=压强&Button1=x");
			Assert.Equal(new[]{"学号","姓名","性别","压强","r1101","sr1101","男","","r1102","sr1102","男","70"},a.Cells());
		}

		[Fact]
		public void AdminIsAddedByNameAndThenSignsIn()
		{
			Browser a=site.Admin();
			a.Get("Sys_Adm.aspx");
			Assert.Equal("admin",a.Text("Label1"));
			a.Post("Sys_Adm.aspx","TxtAddUid=admin&TxtAddPwd=x&TxtAddCPwd=x&Imagebutton4.x=1&Imagebutton4.y=1");
			Assert.Equal("已经存在管理员[admin]",a.Text("Label3"));
			a.Post("Sys_Adm.aspx","TxtAddUid=adm12&TxtAddPwd=&TxtAddCPwd=&Imagebutton4.x=1&Imagebutton4.y=1");
			Assert.Equal("帐号和密码不能空！",a.Text("Label3"));
			a.Post("Sys_Adm.aspx","TxtAddUid=adm12&TxtAddPwd=t1&TxtAddCPwd=t1&Imagebutton4.x=1&Imagebutton4.y=1");
			Assert.Equal("添加管理员成功！你的帐号是：adm12，密码是：t1",a.Text("Label3"));
			Assert.Equal("Server.aspx",site.SignIn("adm12","t1","管理员").Page);
		}

		[Fact]
		public void AdminChangesOwnPassword()
		{
			// The administrator row is inserted directly so this test owns its password and never
			// changes the shared admin account.
			site.Sql("insert into Administrator(UID,PWD) values ('adm13','old');");
			Browser a=site.SignIn("adm13","old","管理员");
			a.Post("Sys_Adm.aspx","TxtOldPwd=bad&TxtNewPwd=n&TxtCPwd=n&ImageButton3.x=1&ImageButton3.y=1");
			Assert.Equal("旧密码错误！",a.Text("Label2"));
			a.Post("Sys_Adm.aspx","TxtOldPwd=old&TxtNewPwd=&TxtCPwd=&ImageButton3.x=1&ImageButton3.y=1");
			Assert.Equal("密码不能空！",a.Text("Label2"));
			a.Post("Sys_Adm.aspx","TxtOldPwd=old&TxtNewPwd=n&TxtCPwd=n&ImageButton3.x=1&ImageButton3.y=1");
			Assert.Equal("修改密码成功！",a.Text("Label2"));
			Assert.Equal("Server.aspx",site.SignIn("adm13","n","管理员").Page);
		}
	}
}
