/*
 * Runs a private copy of the site for the "site" test collection and gives tests a cookie-keeping
 * client for it. SiteFixture copies src to a new temporary folder, starts start.sh there on a free
 * loopback port, polls Index.aspx until it answers, seeds grade 2024 and kills the process on
 * Dispose; Sql goes straight to that copy's database through sqlite3. Browser posts a form by
 * first loading the page for its hidden fields and then laying the test's fields over them, and
 * the fixture helpers chain these steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Experiment.Tests
{
	/// <summary>
	/// 在空闲的回环端口上用 start.sh 启动网站的一个副本（数据库按结构新建），测试结束时停止它。
	/// 年级 2024 排在年级列表的第一位，学生都注册在 2024 的班级里。
	/// </summary>
	public class SiteFixture : IDisposable
	{
		public readonly string Root, Url;
		private readonly Process start;

		public SiteFixture()
		{
			string repo=AppDomain.CurrentDomain.BaseDirectory;
			while(!File.Exists(Path.Combine(repo,"start.sh")))
				repo=Path.GetDirectoryName(repo.TrimEnd('/'));
			Root=Path.Combine(Path.GetTempPath(),"experiment-"+Guid.NewGuid().ToString("N"));
			Run("cp","-r",Path.Combine(repo,"src"),Root);
			// Removing build output, uploaded files and the database file makes each run start
			// without data from earlier ones.
			Run("rm","-rf",Root+"/obj",Root+"/swf",Root+"/pic",Root+"/DB/experiment.mdb");
			// Binding port 0 lets the system pick a free port, which is released again so the site
			// can bind it.
			TcpListener listener=new TcpListener(IPAddress.Loopback,0);
			listener.Start();
			int port=((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Url="http://127.0.0.1:"+port+"/";
			// exec makes the started bash become start.sh itself, so Dispose kills that process;
			// the log is written next to Root rather than inside it, so the startup error below
			// can quote it and Dispose deletes it on its own.
			ProcessStartInfo info=new ProcessStartInfo("bash","-c 'exec bash \""+repo+"/start.sh\" "+port+" >\""+Root+".log\" 2>&1'") { UseShellExecute=false };
			info.EnvironmentVariables["SITE"]=Root;
			start=Process.Start(info);
			using(HttpClient http=new HttpClient())
				for(int i=0;;i++)
				{
					// Refused connections surface as AggregateException from Result and are
					// retried; polling every 500 ms gives up after about 300 seconds, or as soon
					// as start.sh exits.
					try
					{
						if(http.GetAsync(Url+"Index.aspx").Result.IsSuccessStatusCode)
							break;
					}
					catch(AggregateException) { }
					if(i>600 || start.HasExited)
						throw new InvalidOperationException("网站没有启动："+File.ReadAllText(Root+".log"));
					Thread.Sleep(500);
				}
			Sql("insert into Grade(Grade) values ('2024');");
		}

		public void Dispose()
		{
			Run("kill",start.Id.ToString());
			start.WaitForExit(30000);
			Directory.Delete(Root,true);
			File.Delete(Root+".log");
		}

		/// <summary>在这个副本的数据库上执行 SQL，返回 sqlite3 的输出。</summary>
		public string Sql(string sql)
		{
			return Run("sqlite3",Root+"/DB/experiment.mdb",sql);
		}

		private static string Run(string file,params string[] args)
		{
			ProcessStartInfo info=new ProcessStartInfo(file,string.Join(" ",args.Select(a => "\""+a+"\""))) { UseShellExecute=false, RedirectStandardOutput=true, StandardOutputEncoding=Encoding.UTF8 };
			using(Process p=Process.Start(info))
			{
				string output=p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output.Trim();
			}
		}

		public Browser SignIn(string account,string pwd,string role="学生")
		{
			Browser b=new Browser(this);
			// Image1.x and Image1.y simulate a click on the login image button; the client follows
			// the redirect, so Page is the landing page on success.
			b.Post("Login.aspx","Account="+account+"&Password="+pwd+"&RadioButtonList1="+role+"&Image1.x=1&Image1.y=1");
			return b;
		}

		public Browser Admin() { return SignIn("admin","admin","管理员"); }

		/// <summary>在 2024 年级的班级 cls 里注册一个学生，注册后即已登录。</summary>
		public Browser Student(string cls,string id,string pwd="p1")
		{
			Browser b=new Browser(this);
			Admin().Get("Stu_AddClass.aspx?Grade=2024&Class="+cls);
			// Form values are raw text that must not contain '&'; Post URL-encodes them.
			b.Post("Register.aspx","TxtUID="+id+"&TxtName=s"+id+"&TxtPwd="+pwd+"&TxtCPwd="+pwd+"&DdlSex=男&DdlGrade=2024&DdlClass="+cls+"&Text1=1&ImageButton1.x=1&ImageButton1.y=1");
			return b;
		}

		/// <summary>上传一个实验（.swf 和 .jpg），返回页面的提示。</summary>
		public string AddExp(Browser admin,string name)
		{
			admin.Upload("Exp_Mgr.aspx?Action=AddNew","TxtExpName="+name+"&TxtExpAim=目的"+name+"&TxtExpCmt=说明"+name+"&TxtExpDes=描述"+name,
				Encoding.UTF8.GetBytes("FWS "+name),Encoding.UTF8.GetBytes("JPG "+name));
			return admin.Text("Label1");
		}

		/// <summary>在定制实验页为 2024 年级的班级 cls 定制实验 exp，返回页面的提示。</summary>
		public string Choose(Browser admin,string cls,string exp,string button="addButton",string list="exp_ListBox")
		{
			// Loading the page first gives fresh hidden fields even when the admin is already on
			// Exp_Sel.aspx; the class postback then fills the lists before the button is sent.
			admin.Get("Exp_Sel.aspx");
			admin.Post("Exp_Sel.aspx","gradeDropDownList=2024&classDropDownList="+cls+"&__EVENTTARGET=classDropDownList");
			admin.Post("Exp_Sel.aspx","gradeDropDownList=2024&classDropDownList="+cls+"&"+list+"="+exp+"&"+button+"=x");
			return admin.Text("Label3");
		}
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<SiteFixture> { }

	/// <summary>
	/// 带 cookie 的浏览器：回发时带上它所回答的页面中的 __VIEWSTATE、__EVENTVALIDATION 等隐藏字段。
	/// </summary>
	public class Browser
	{
		private readonly string url;
		private readonly HttpClient http;
		public readonly CookieContainer Cookies=new CookieContainer();
		public string Html, Page;

		public Browser(SiteFixture site)
		{
			url=site.Url;
			http=new HttpClient(new HttpClientHandler { CookieContainer=Cookies });
		}

		public string Get(string page)
		{
			return Send(new HttpRequestMessage(HttpMethod.Get,url+page));
		}

		/// <summary>回发 form（形如 a=1&amp;b=2）；上一个页面不是 page 时先取得它。</summary>
		public string Post(string page,string form)
		{
			FormUrlEncodedContent content=new FormUrlEncodedContent(Fields(page,form));
			return Send(new HttpRequestMessage(HttpMethod.Post,url+page) { Content=content });
		}

		public string Upload(string page,string form,byte[] swf,byte[] jpg)
		{
			MultipartFormDataContent content=new MultipartFormDataContent();
			foreach(KeyValuePair<string,string> field in Fields(page,form+"&ImageButton1.x=1&ImageButton1.y=1"))
				content.Add(new StringContent(field.Value),"\""+field.Key+"\"");
			content.Add(new ByteArrayContent(swf ?? new byte[0]),"\"ExpFile\"",swf==null ? "\"\"" : "\"e.swf\"");
			content.Add(new ByteArrayContent(jpg ?? new byte[0]),"\"ExpImg\"",jpg==null ? "\"\"" : "\"e.jpg\"");
			return Send(new HttpRequestMessage(HttpMethod.Post,url+page) { Content=content });
		}

		private Dictionary<string,string> Fields(string page,string form)
		{
			// Page includes the query string, so a different query counts as a different page and
			// is fetched first.
			if(Page!=page)
				Get(page);
			Dictionary<string,string> fields=new Dictionary<string,string>();
			// The pattern expects the attribute order type, name, id, value; the test's own fields
			// are added after and override any hidden one of the same name, such as __EVENTTARGET.
			foreach(Match m in Regex.Matches(Html,"<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
				fields[m.Groups[1].Value]=WebUtility.HtmlDecode(m.Groups[2].Value);
			foreach(string pair in form.Split('&'))
				fields[pair.Substring(0,pair.IndexOf('='))]=pair.Substring(pair.IndexOf('=')+1);
			return fields;
		}

		private string Send(HttpRequestMessage request)
		{
			HttpResponseMessage response=http.SendAsync(request).Result;
			// RequestUri is the final address after redirects; dropping the leading '/' gives
			// names such as Server.aspx that tests compare with Page.
			Page=response.RequestMessage.RequestUri.PathAndQuery.Substring(1);
			Html=response.Content.ReadAsStringAsync().Result;
			return Html;
		}

		/// <summary>页面上 id 为 id 的 Label 的文字。</summary>
		public string Text(string id)
		{
			// The lazy match ends at the first </span>; inner markup such as the font tag in
			// Label5 is kept, only HTML-decoded.
			Match m=Regex.Match(Html,"<span id=\""+id+"\"[^>]*>(.*?)</span>",RegexOptions.Singleline);
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}

		/// <summary>页面上的表格中各单元格的文字。</summary>
		public List<string> Cells()
		{
			// Tags inside a cell are stripped and &nbsp; decodes to U+00A0, which is trimmed, so
			// an empty table cell reads as an empty string.
			return Regex.Matches(Html,"<td>(.*?)</td>").Cast<Match>().Select(m => WebUtility.HtmlDecode(Regex.Replace(m.Groups[1].Value,"<[^>]*>","")).Trim('\u00a0')).ToList();
		}
	}
}
