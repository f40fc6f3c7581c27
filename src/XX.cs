using System;
using System.IO;
using System.Web;

namespace Experiment
{
	/// <summary>
	/// XX 路径工具。
	/// </summary>
	public class XX
	{
		//取得相对于网站根目录的文件的完整路径
		public string GetDbPath(string path)
		{
			return Path.Combine(HttpRuntime.AppDomainAppPath, path);
		}
	}
}
