// 替代品：Jet OLE DB 提供程序（System.Data.OleDb）的小型替代实现。
// Mono 的 System.Data.OleDb 抛出 NotImplementedException，Jet 只在 Windows 上有，
// 所以这里只写 DataOper 和各页面调用的成员，把工作交给 Mono.Data.Sqlite，
// 在连接字符串的 Data Source 所指的 SQLite 文件上执行。
// 像 Jet 一样：参数按位置绑定（不论写的是 ? 还是 @Name），select top N 取前 N 行，
// 列名不分大小写；读取器在执行时把结果读进内存，不会让文件保持锁定。
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType { Integer, VarChar, VarWChar }

	public class OleDbConnection
	{
		internal string DataSource;
		private ConnectionState state=ConnectionState.Closed;

		public OleDbConnection(string connectionString)
		{
			foreach(string part in connectionString.Split(';'))
			{
				string[] pair=part.Split(new char[]{'='},2);
				if(pair.Length==2 && pair[0].Trim().Equals("Data Source",StringComparison.OrdinalIgnoreCase))
					DataSource=pair[1].Trim();
			}
		}

		public ConnectionState State { get { return state; } }
		/// <summary>
		/// Open only sets the state flag in this stub, unlike OleDbConnection, which connects and
		/// throws if already open; commands here never look at this state.
		/// </summary>
		public void Open() { state=ConnectionState.Open; }
		public void Close() { state=ConnectionState.Closed; }
	}

	public class OleDbParameter
	{
		/// <summary>
		/// The type and size are ignored in this stub, and every value is bound untyped.
		/// </summary>
		public OleDbParameter(string name,OleDbType dbType,int size) { ParameterName=name; }
		public OleDbParameter(string name,OleDbType dbType,int size,string sourceColumn) : this(name,dbType,size) { }
		public string ParameterName { get; set; }
		public object Value { get; set; }
	}

	public class OleDbParameterCollection
	{
		internal readonly List<OleDbParameter> Items=new List<OleDbParameter>();

		/// <summary>
		/// An unknown name gives null in this stub, unlike OleDbParameterCollection, which throws
		/// IndexOutOfRangeException.
		/// </summary>
		public OleDbParameter this[string name] { get { return Items.Find(p => p.ParameterName==name); } }
		public OleDbParameter Add(OleDbParameter parameter) { Items.Add(parameter); return parameter; }
		public OleDbParameter Add(string name,OleDbType dbType,int size) { return Add(new OleDbParameter(name,dbType,size)); }
		public OleDbParameter AddWithValue(string name,object value)
		{
			OleDbParameter parameter=Add(name,OleDbType.VarWChar,0);
			parameter.Value=value;
			return parameter;
		}
		public void Clear() { Items.Clear(); }
	}

	public class OleDbCommand
	{
		//字符串常量原样保留，其余的 ? 和 @Name 都是按位置的参数
		private static readonly Regex Marker=new Regex(@"'[^']*'|\?|@\w+");
		private static readonly Regex Top=new Regex(@"^\s*select\s+top\s+(\d+)\s+",RegexOptions.IgnoreCase);
		private readonly OleDbParameterCollection parameters=new OleDbParameterCollection();

		public OleDbConnection Connection { get; set; }
		public string CommandText { get; set; }
		public OleDbParameterCollection Parameters { get { return parameters; } }

		public int ExecuteNonQuery()
		{
			return Run(command => command.ExecuteNonQuery());
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Fill(new DataTable()));
		}

		//把查询结果全部读进表里
		internal DataTable Fill(DataTable table)
		{
			return Run(command =>
			{
				using(SqliteDataReader reader=command.ExecuteReader())
				{
					for(int i=0;i<reader.FieldCount;i++)
						table.Columns.Add(reader.GetName(i),reader.GetFieldType(i));
					object[] values=new object[reader.FieldCount];
					while(reader.Read())
					{
						reader.GetValues(values);
						table.Rows.Add(values);
					}
				}
				return table;
			});
		}

		//每条语句各用一个 SQLite 连接，执行完就关闭
		private T Run<T>(Func<SqliteCommand,T> work)
		{
			using(SqliteConnection conn=new SqliteConnection("Data Source="+Connection.DataSource))
			using(SqliteCommand command=conn.CreateCommand())
			{
				conn.Open();
				string sql=Marker.Replace(CommandText,m => m.Value[0]=='\'' ? m.Value : "?");
				Match top=Top.Match(sql);
				if(top.Success)
					sql="select "+sql.Substring(top.Length)+" limit "+top.Groups[1].Value;
				command.CommandText=sql;
				foreach(OleDbParameter parameter in parameters.Items)
					command.Parameters.Add(new SqliteParameter { Value=parameter.Value ?? DBNull.Value });
				return work(command);
			}
		}
	}

	public class OleDbDataReader
	{
		private readonly DataTable table;
		private int row=-1;

		internal OleDbDataReader(DataTable table) { this.table=table; }
		public object this[string name] { get { return table.Rows[row][name]; } }
		public bool Read() { return ++row<table.Rows.Count; }
		/// <summary>
		/// Close does nothing in this stub, because the rows are already held in memory.
		/// </summary>
		public void Close() { }
	}

	public class OleDbDataAdapter
	{
		public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand=selectCommand; }
		public OleDbDataAdapter(string selectCommandText,OleDbConnection connection) : this(new OleDbCommand { CommandText=selectCommandText, Connection=connection }) { }
		public OleDbCommand SelectCommand { get; set; }

		public int Fill(DataSet dataSet) { return Fill(dataSet,"Table"); }
		public int Fill(DataSet dataSet,string srcTable)
		{
			DataTable table=SelectCommand.Fill(new DataTable(srcTable));
			dataSet.Tables.Add(table);
			return table.Rows.Count;
		}
	}
}
