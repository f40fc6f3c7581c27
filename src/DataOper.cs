/*
 * Reads and writes the records of one Access database through the Jet OLE DB provider:
 * experiments, students, grades, classes, the experiments chosen for each grade and class, student
 * marks and administrator accounts. Each instance holds one connection and one reusable command
 * that most methods share. A typical call runs OpenDb, sets CommandText and parameters, executes,
 * and ends with CloseDb. Some methods call other methods of the class part way through; each of
 * those reopens and closes the connection and clears the command's parameters, so each step sets
 * its own parameters just before it executes.
 */
namespace Experiment
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	/// <summary>
	/// DataOper Data operating methods.
	/// </summary>
	public class DataOper : IDisposable
	{
		/// <summary>
		/// Shared by every method. OpenDb opens it only when it is not already open, so nested
		/// calls reuse one open connection until the first CloseDb.
		/// </summary>
		private OleDbConnection conn; //Database connection
        /// <summary>
        /// One command object reused by many methods, which overwrite its text and parameters on
        /// each call. Calls on one instance must therefore not overlap.
        /// </summary>
        private OleDbCommand command;

		/// <summary>
		///  Initializes the class.
		/// </summary>
		public DataOper()
		{
			// The data source is whatever path SiteUtil.GetDbPath returns for the relative
			// database file. The connection is only created here and is not opened.
			string conStr="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+ new SiteUtil().GetDbPath("DB/experiment.mdb");
			conn= new OleDbConnection(conStr);
            command = new OleDbCommand();
            // Binding the shared command here lets later methods set only CommandText and
            // parameters.
            command.Connection = conn;

		}

		#region Destructor and related method

		/// <summary>
		/// Finalizes the instance of the class.
		/// </summary>
		~DataOper()
		{
			Dispose();
		}

		/// <summary>
		/// Frees unmanaged code.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Opens the database.
		/// </summary>
		private void OpenDb()
		{
			// Clearing parameters here means a caller that opens the connection first must add its
			// parameters afterwards. Every method in the class does this.
			command.Parameters.Clear();
			if (conn.State != ConnectionState.Open)
			{
				conn.Open();
			}
		}

		/// <summary>
		/// Closes the database.
		/// </summary>
		public void CloseDb()
		{
			// Checking the state makes the close idempotent, so nested calls that each end with
			// CloseDb do not fail on a connection that is already closed.
			if (conn.State == ConnectionState.Open)
			{
				conn.Close();
			}
		}

		#endregion

		/// <summary>
		/// Replaces the parameters of a command with the given values, in order.
		/// </summary>
		private static void SetParams(OleDbCommand cmd, params object[] values)
		{
			// The OLE DB provider binds parameters by position, not by name. The order of the
			// values must therefore match the order of the placeholders in the SQL text.
			cmd.Parameters.Clear();
			// A null value is sent as an empty string, so a missing argument matches or stores ""
			// rather than a database NULL.
			foreach (object value in values)
				cmd.Parameters.AddWithValue("?", value ?? string.Empty);
		}

         //--------------------------------------------------
        //-------------------- Experiment Seclect ------------
        //--------------------------------------------------

        /// <summary>
        /// clear up experiment select have select
        /// </summary>
        public bool deleteExpSelect(string ExpName)
        {
            this.OpenDb();
            // The @ExpName placeholder is bound by position to the single parameter added below,
            // so the name in the SQL text has no effect on binding.
            string command_text = "DELETE FROM exp_select WHERE exp_name = @ExpName";
            this.command.CommandText = command_text;

            this.command.Parameters.Add("@ExpName", OleDbType.VarChar, 50);

            this.command.Parameters["@ExpName"].Value = ExpName;


            // The count of deleted rows decides the result: false when no row had this exp_name.
            int count = this.command.ExecuteNonQuery();

            CloseDb();
            if (count > 0)
                return true;
            else
                return false;
        }


		//-------------------------------
		//--------------EXP------------
		//-------------------------------

		/// <summary>
		/// Deletes an experiment by experiment name.
		/// </summary>
		public bool DelExp(string ExpName)
		{
			OpenDb();
			// Removes only the Experiment row. Rows in other tables that refer to the experiment
			// by name are left as they are.
			string comand_txt="DELETE FROM Experiment WHERE ExpName = @ExpName";
            command.CommandText = comand_txt;
			command.Parameters.Add("@ExpName", OleDbType.VarChar, 50);
			command.Parameters["@ExpName"].Value=ExpName;
			int count=command.ExecuteNonQuery();
			CloseDb();

			if(count>0)
				return true;
			else
				return false;
		}
        
        /// <summary>
        /// Deletes an experiment by experiment id.
        /// </summary>
        public bool DelExp(int ID)
        {
            OpenDb();
            string comand_txt = "DELETE FROM Experiment WHERE ID = @ExpID";
            command.CommandText = comand_txt;
            // Size 0 is given for an Integer parameter because fixed-length types take their size
            // from the type.
            command.Parameters.Add("@ExpID", OleDbType.Integer,0);
            command.Parameters["@ExpID"].Value = ID;
            int count = command.ExecuteNonQuery();
            CloseDb();

            if (count > 0)
                return true;
            else
                return false;
        }
		/// <summary>
		/// Add a new experiment.
		/// </summary>
        public bool AddExp(string ExpName,string ExpAim,string Author,string Comments,string ExpDes)
		{
			OpenDb();
			bool isExist = false;
			// A duplicate check runs first, so the insert only happens when no row has this name.
			// The check and the insert are separate statements.
			command.CommandText = "select ID from Experiment where ExpName=?";
			SetParams(command, ExpName);
			OleDbDataReader reader=command.ExecuteReader();
			if (reader.Read())
                isExist = true;
			reader.Close();
			if (isExist)
			{
				CloseDb();
					return false; // Already exist
			}
			// The parameters from the existence check must be removed before the seven insert
			// parameters are added, or the positional binding would shift.
			command.Parameters.Clear();
			string comd_txt="INSERT INTO Experiment(Author, Comments, Description, ExpAim, ExpName, ExpPath, Picture) VALUES (@Author,@Comments ,@Description,@ExpAim,@ExpName, @ExpPath,@Picture)";
            command.CommandText = comd_txt;
			command.Connection=conn;

            // These are added in the same order as the column list and the VALUES placeholders,
            // which is what positional binding relies on. The values assigned below by name can
            // come in any order.
            command.Parameters.Add(new OleDbParameter("@Author", OleDbType.VarWChar,15));
            command.Parameters.Add(new OleDbParameter("@Comments", OleDbType.VarWChar,255));
            command.Parameters.Add(new OleDbParameter("@Description", OleDbType.VarWChar,0));
            command.Parameters.Add(new OleDbParameter("@ExpAim", OleDbType.VarWChar,255));
            command.Parameters.Add(new OleDbParameter("@ExpName", OleDbType.VarWChar,50));
            command.Parameters.Add(new OleDbParameter("@ExpPath", OleDbType.VarWChar,50));
			command.Parameters.Add(new OleDbParameter("@Picture", OleDbType.VarWChar,50));
	
            command.Parameters["@ExpName"].Value=ExpName;
			command.Parameters["@Author"].Value=Author;
			command.Parameters["@Comments"].Value=Comments;
			// The file paths are derived from the name. For ExpName "Lens" they become
			// "swf//Lens.swf" here and "pic//Lens.jpg" for Picture.
			command.Parameters["@ExpPath"].Value="swf//"+ExpName+".swf";
			command.Parameters["@Description"].Value=ExpDes;
			command.Parameters["@Picture"].Value="pic//"+ExpName+".jpg";
            command.Parameters["@ExpAim"].Value = ExpAim;
			
			int count=command.ExecuteNonQuery();
			CloseDb();

			// Returns false either when the name already exists or when the insert affected no
			// row.
			if(count>0)
				return true;
			else
				return false;
		}


		/// <summary>
		/// Update an experiment.
		/// </summary>
        public bool UpdateExp(int ID,string ExpName,string ExpAim,string Author,string Comments,string ExpDes,string ExpPath,string ExpImg,bool OverWriteExpName)
		{
			OpenDb();

			// When OverWriteExpName is false, the update is refused if any row, including this
			// experiment's own row, already has ExpName. Keeping an unchanged name therefore needs
			// OverWriteExpName true.
			if(!OverWriteExpName)
			{//检查重名
				bool isExist=false;
				command.CommandText="select ID from Experiment where ExpName=?";
				SetParams(command, ExpName);
				OleDbDataReader reader=command.ExecuteReader();
				if(reader.Read())
					isExist=true;
				reader.Close();
                if (isExist)
                {
                    CloseDb();
                    return false; // Already exist
                }
			}

			// ID is an int, so appending it into the SQL text yields only digits. The six ?
			// placeholders bind by position to the parameters in the order they are added below.
			string comd_txt="UPDATE Experiment SET Picture = ?, ExpPath = ?, ExpName = ?, ExpAim = ?, Description = ?, Comments = ? WHERE ID ="+ID;
            command.CommandText = comd_txt;
			command.Connection=conn;
			command.Parameters.Clear();

            // The fourth argument is the source column name, which is used only when the command
            // runs through a data adapter. Here only the order of Add matters.
            command.Parameters.Add(new OleDbParameter("Picture", OleDbType.VarWChar,50,"Picture"));
            command.Parameters.Add(new OleDbParameter("ExpPath", OleDbType.VarWChar,50,"ExpPath"));
            command.Parameters.Add(new OleDbParameter("ExpName", OleDbType.VarWChar,50,"ExpName"));
            command.Parameters.Add(new OleDbParameter("ExpAim", OleDbType.VarWChar,255,"ExpAim"));
            command.Parameters.Add(new OleDbParameter("Description", OleDbType.VarWChar,0,"Description"));
            command.Parameters.Add(new OleDbParameter("Comments", OleDbType.VarWChar,255,"Comments"));
			
            command.Parameters["ExpName"].Value=ExpName;
			command.Parameters["Comments"].Value=Comments;
			command.Parameters["ExpPath"].Value=ExpPath;
			command.Parameters["Description"].Value=ExpDes;
			command.Parameters["Picture"].Value=ExpImg;
            command.Parameters["ExpAim"].Value = ExpAim;
			
			int count=command.ExecuteNonQuery();
			CloseDb();

			return count>0;

		}

		/// <summary>
		/// Displays all experiments.
		/// </summary>
		public DataSet DisplayAllExpInf()
		{
			OpenDb();
			
			// Fill runs on the connection that OpenDb has already opened and leaves it open, so
			// CloseDb afterwards closes it.
			OleDbDataAdapter myAdapter=new OleDbDataAdapter("select exp_name,author,creat_time from exp",conn);
			DataSet dataset=new DataSet();
			myAdapter.Fill(dataset);
			CloseDb();
			return dataset;
		}

		/// <summary>
		/// Displays all marks.
		/// </summary>
		public DataSet DisplayAllMark()
		{
			OpenDb();
			
			OleDbDataAdapter myAdapter=new OleDbDataAdapter("select * from temp",conn);
			DataSet dataset=new DataSet();
			myAdapter.Fill(dataset);
			CloseDb();
			return dataset;
		}

        /// <summary>
        /// Displays one experiment information.
        /// </summary>
        public DataSet DisplayOneExpInf(string ExpName)
        {
            OpenDb();

            OleDbDataAdapter myAdapter = new OleDbDataAdapter("select exp_name,author,creat_time from Experiment where exp_name=?", conn);
            // The adapter owns its SelectCommand, separate from the shared command, so the Clear
            // inside OpenDb does not affect these parameters.
            SetParams(myAdapter.SelectCommand, ExpName);
            DataSet dataset = new DataSet();
            myAdapter.Fill(dataset);
            CloseDb();
            return dataset;
        }

		//-------------------------------
		//--------------Student------------
		//-------------------------------

		/// <summary>
		/// Add student.
		/// </summary>
		public bool AddStudent(string StuID, string StuName, string StuPwd, string StuSex, string StuGrade, string StuClass) 
		{
			OpenDb();
			// An existing StuID makes the method return false without inserting, which keeps StuID
			// unique as far as this class is concerned.
			command.CommandText="Select ID From Student Where StuID=?";
			SetParams(command, StuID);
			OleDbDataReader reader=command.ExecuteReader();
			if(reader.Read())
			{
				reader.Close();
				CloseDb();
				return false;
			}
			reader.Close();
			command.Parameters.Clear();
            
			command.CommandText="INSERT INTO Student(StuClass, StuGrade, StuID, StuName, StuPwd, StuSex) VALUES (?, ?, ?, ?, ?, ?)";
			command.Connection=conn;

            // Parameters are added in the order of the INSERT column list: StuClass, StuGrade,
            // StuID, StuName, StuPwd, StuSex. The sizes given are 15, 15, 15, 10, 50 and 2.
            command.Parameters.Add(new OleDbParameter("StuClass", OleDbType.VarWChar, 15,"StuClass"));
            command.Parameters.Add(new OleDbParameter("StuGrade", OleDbType.VarWChar, 15,"StuGrade"));
            command.Parameters.Add(new OleDbParameter("StuID", OleDbType.VarWChar, 15,"StuID"));
            command.Parameters.Add(new OleDbParameter("StuName", OleDbType.VarWChar, 10,"StuName"));
            command.Parameters.Add(new OleDbParameter("StuPwd", OleDbType.VarWChar, 50,"StuPwd"));
            command.Parameters.Add(new OleDbParameter("StuSex", OleDbType.VarWChar, 2,"StuSex"));
			
			command.Parameters["StuClass"].Value=StuClass;
			command.Parameters["StuGrade"].Value=StuGrade;
			command.Parameters["StuID"].Value=StuID;
			command.Parameters["StuName"].Value=StuName;
			command.Parameters["StuPwd"].Value=StuPwd;
			command.Parameters["StuSex"].Value=StuSex;
			
			int count=command.ExecuteNonQuery();
			CloseDb();
			return count>0;

		}

		/// <summary>
		/// Deletes a student by studentid.
		/// </summary>
		public bool DelStudent(string StuID)
		{
			OpenDb();
			string comand_txt="DELETE FROM Student WHERE StuID = ?";
            command.CommandText = comand_txt;
			// The result is true only when at least one row with this StuID was deleted. Marks and
			// other rows tied to the student are not touched.
			SetParams(command, StuID);
			int count=command.ExecuteNonQuery();
			CloseDb();

			return count>0;
		}

		/// <summary>
		/// Displays all students.
		/// </summary>
		public DataSet DisplayAllStudent()
		{			
			OpenDb();
			
			OleDbDataAdapter myAdapter=new OleDbDataAdapter("select * from stu",conn);
			DataSet dataset=new DataSet();
			myAdapter.Fill(dataset);

			CloseDb();
			return dataset;
		}

		/// <summary>
		/// Displays all the experiment for the specified class.
		/// </summary>
		public DataSet DisplaySelectExp(string classname,string grade)
		{
			OpenDb();
			// The two @ placeholders bind by position: the class value first, then the grade
			// value, in the order the parameters are added below.
			OleDbDataAdapter myAdapter=new OleDbDataAdapter("select exp_name from exp_select where stu_class=@classname and stu_grade=@grade",conn);//与之前的Command方式用法一致
			DataSet dataset=new DataSet();
			myAdapter.SelectCommand.Parameters.Add("@classname",OleDbType.VarChar,50);
			myAdapter.SelectCommand.Parameters.Add("@grade",OleDbType.VarChar,50);
			myAdapter.SelectCommand.Parameters["@classname"].Value=classname;
			myAdapter.SelectCommand.Parameters["@grade"].Value=grade;
			myAdapter.Fill(dataset);
			CloseDb();
			return dataset;
		}

		//-------------------------------
		//--------------UserDo------------
		//-------------------------------

		/// <summary>
		/// Checks the administrator's rights.
		/// </summary>
		public string CheckAdmin(string uid,string pwd)
		{
			OpenDb();
			OleDbDataReader reader;
			
			// The first query only tests whether the account exists. Together with the second
			// query this lets the method return different message strings for an unknown UID and
			// for a wrong password.
			string comand_txt="select * from Administrator where UID=?";
			command.CommandText =comand_txt;
			SetParams(command, uid);
			reader=command.ExecuteReader();
			if(!reader.Read())
			{
				reader.Close();
				CloseDb();
				return "管理员名称不正确！";
			}
			reader.Close();

			// Both values are rebound by position, UID first and then PWD. A null return means the
			// UID and PWD pair matched a row.
			comand_txt="select * from Administrator where UID=? and PWD=?";
			command.CommandText =comand_txt;
			SetParams(command, uid, pwd);
			reader=command.ExecuteReader();
			bool hadNext=reader.Read();
			CloseDb();
			
			if(hadNext)
				return null;
			else
				return "管理员密码不正确！";
		}

		/// <summary>
		/// Checks the student's rights.
		/// </summary>
		public string CheckStu(string uid,string pwd)
		{
			OpenDb();
			OleDbDataReader reader;
			
			// The method follows the same two-step pattern as CheckAdmin: first a message for an
			// unknown StuID, then null on a match or a different message when the password
			// differs.
			string comand_txt="select * from Student where StuID=?";
			command.CommandText =comand_txt;
			SetParams(command, uid);
			reader=command.ExecuteReader();
			if(!reader.Read())
			{
 				reader.Close();
				CloseDb();
		 		return "该学号学没有注册！";
			}
			reader.Close();
			command.Parameters.Clear();

			// The named placeholders are bound by position to @uid and then @pwd. The parameter
			// names themselves are not matched against the SQL text.
			comand_txt="select * from Student where StuID=@uid and StuPwd=@pwd";
			command.Parameters.Add("@uid",OleDbType.VarChar,50);
			command.Parameters["@uid"].Value=uid;
			command.Parameters.Add("@pwd",OleDbType.VarChar,50);
			command.Parameters["@pwd"].Value=pwd;
			command.CommandText =comand_txt;
			reader=command.ExecuteReader();
			
			if(reader.Read())
			{
				reader.Close();
				CloseDb();
				return null;
			}
			else
			{
				reader.Close();
				CloseDb();
				return "密码错误！";
			}
		}

		/// <summary>
		/// Moves the experiment to experiment select.
		/// </summary>
		public bool moveToExpSelect(string ExpName,string Stuclass,string Stugrade)
		{	
			OpenDb();

			// Inserts one row without checking for an existing one. The three placeholders bind to
			// ExpName, class and grade in that order.
			string comand_txt="INSERT INTO exp_select(exp_name,stu_class,stu_grade) VALUES (@ExpName,@stuclass,@stugrade)";
			command.CommandText=comand_txt;
			command.Parameters.Add("@ExpName", OleDbType.VarChar, 50);
			command.Parameters.Add("@stuclass", OleDbType.VarChar, 50);
			command.Parameters.Add("@stugrade", OleDbType.VarChar, 50);

			command.Parameters["@ExpName"].Value=ExpName;
			command.Parameters["@stuclass"].Value=Stuclass;
			command.Parameters["@stugrade"].Value=Stugrade;
			
			int count=command.ExecuteNonQuery();
			CloseDb();

			if(count>0)
				return true;
			else
				return false;

		}

        /// <summary>
        /// Execute a query.
        /// </summary>
		public OleDbDataReader ExecuteReader(string _CommandText)
		{
			// The connection stays open and the reader is handed to the caller. The caller has to
			// close the reader and call CloseDb, because nothing else in this method does.
			OpenDb();
			// Parameters were cleared by OpenDb, so the text must not contain placeholders.
			command.CommandText=_CommandText;
			OleDbDataReader reader=command.ExecuteReader();
			return reader;
		}

		//-------------------------------
		//--------------Grade - Class ------------
		//-------------------------------

		/// <summary>
		/// Add grade.
		/// </summary>
		public bool AddGrade(string _Grade)
		{
			OpenDb();
			bool canAdd=true;
			// The duplicate check keeps one row per grade value. Adding an existing grade returns
			// false without running the insert.
			command.CommandText="select ID from Grade where Grade=?";
			SetParams(command, _Grade);
			OleDbDataReader reader=command.ExecuteReader();
			if(reader.Read())
				canAdd=false;
			reader.Close();
			if(!canAdd)
			{
				CloseDb();
				return false;
			}

			// SetParams is called again because the reader step used the same command. It clears
			// and rebinds the single value.
			command.CommandText="Insert into Grade (Grade) Values (?)";
			SetParams(command, _Grade);
			int count=command.ExecuteNonQuery();
			CloseDb();
			return count>0;
		}

		/// <summary>
		/// Add class.
		/// </summary>
		public bool AddClass(string _Grade,string _Class)
		{
			OpenDb();
			command.CommandText="select * from Class where Grade=? and Class=?";
			SetParams(command, _Grade, _Class);
			OleDbDataReader reader=command.ExecuteReader();
			// The loop body returns on the first row, so it acts as an existence test: any
			// matching grade and class pair leads to false.
			while(reader.Read())
			{
				reader.Close();
				CloseDb();
				return false;
			}
			reader.Close();

			command.CommandText="Insert into Class (Grade,Class) values (?,?)";
			SetParams(command, _Grade, _Class);
			int count=command.ExecuteNonQuery();
			CloseDb();
			return count>0;
		}

		/// <summary>
		/// Returns all grades.
		/// </summary>
		public DataTable GradeTable()
		{
			OpenDb();
			string select="select ID,Grade From Grade";
			DataSet ds=new DataSet();
			OleDbDataAdapter da=new OleDbDataAdapter(select,conn);
			// Naming the table "Grade" in the DataSet lets it be fetched back by that name. An
			// empty result still returns a table with the columns and no rows.
			da.Fill(ds,"Grade");
			CloseDb();
			return ds.Tables["Grade"];
		}
		/// <summary>
		/// Returns the classes of the grade.
		/// </summary>
		public DataTable ClassTable(string _Grade)
		{
			OpenDb();
			string select="select ID,Grade,Class From Class where Grade=?";
			DataSet ds=new DataSet();
			OleDbDataAdapter da=new OleDbDataAdapter(select,conn);
			SetParams(da.SelectCommand, _Grade);
			da.Fill(ds,"Class");
			CloseDb();
			return ds.Tables["Class"];
		}

		/// <summary>
		/// Deletes a class with its students, marks and selected experiments; deletes the whole grade if no class is given.
		/// </summary>
		public bool DelClass(string Grade,string Class)
		{
			OpenDb();
			// An empty Class string deletes the whole grade instead, through DelGrade, which
			// reopens and closes the connection itself. A null Class throws when .Length is read.
			if(Class.Length==0)
				return DelGrade(Grade);
			// The parameters are bound once and reused by all four statements, because each
			// statement takes Grade and then Class in that order. Only CommandText changes between
			// executions.
			SetParams(command, Grade, Class);
			// Marks must go before students, because the subquery finds the marks through the
			// Student rows that the next statement removes.
			command.CommandText="Delete from StuMark where StuID in (select StuID from Student where StuGrade=? and StuClass=?)";
			command.ExecuteNonQuery();
			command.CommandText="Delete from Student where StuGrade=? and StuClass=?";
			command.ExecuteNonQuery();
			command.CommandText="Delete from SelExperiment where Grade=? and Class=?";
			command.ExecuteNonQuery();
			command.CommandText="Delete from Class Where Grade=? and Class=?";
			// Only the number of deleted Class rows decides the result. The earlier deletes may
			// remove rows even when this returns false.
			int count=command.ExecuteNonQuery();
			CloseDb();
			return count>0;
		}

        /// <summary>
        /// Delete all the grade by grade.
        /// </summary>
		public bool DelGrade(string Grade)
		{
			OpenDb();
			// The single Grade parameter is shared by all five statements, each of which has
			// exactly one placeholder.
			SetParams(command, Grade);
			command.CommandText="Delete from Class where Grade=?";
			command.ExecuteNonQuery();
			// StuMark rows are deleted while the Student rows of the grade still exist, because
			// the subquery depends on them.
			command.CommandText="Delete from StuMark where StuID in (select StuID from Student where StuGrade=?)";
			command.ExecuteNonQuery();
			command.CommandText="Delete from Student where StuGrade=?";
			command.ExecuteNonQuery();
			command.CommandText="Delete from SelExperiment where Grade=?";
			command.ExecuteNonQuery();
			command.CommandText="Delete from Grade Where Grade=?";
			int count=command.ExecuteNonQuery();
			CloseDb();
			return count>0;
		}

		/// <summary>
		/// Gets the Name of the specified student.
		/// </summary>
		public string GetStuName(string StuID)
		{
			OpenDb();
			// Returns "" when no student has this StuID.
			string StuName="";
			command.CommandText="Select StuName From Student Where StuID=?";
			SetParams(command, StuID);
			OleDbDataReader reader=command.ExecuteReader();
			if(reader.Read())
				StuName=reader["StuName"].ToString();
			reader.Close();
			CloseDb();
			return StuName;
		}
		/// <summary>
		/// Returns a dataset of the experiment.
		/// </summary>
		public DataTable GetExpTable()
		{			
			OpenDb();
			string select="Select ID,ExpName,Comments,Picture,CreateTime From Experiment";
			DataSet ds=new DataSet();
			OleDbDataAdapter da=new OleDbDataAdapter(select,conn);
			da.Fill(ds,"Experiment");
			CloseDb();
			return ds.Tables["Experiment"];
		}
		/// <summary>
		/// Gets experiment name and table.
		/// </summary>
		public DataTable GetExpNameTable()
		{			
			OpenDb();
			string select="Select ID,ExpName From Experiment";
			DataSet ds=new DataSet();
			OleDbDataAdapter da=new OleDbDataAdapter(select,conn);
			da.Fill(ds,"Experiment");
			CloseDb();
			return ds.Tables["Experiment"];
		}
		/// <summary>
		/// Gets the names of the experiments selected for the grade and class.
		/// </summary>
		public DataTable GetExpNameTableFromGradeAndClass(string Grade,string Class)
		{			
			OpenDb();
			string select="Select ID,ExpName From SelExperiment Where Grade=? And Class=?";
			DataSet ds=new DataSet();
			OleDbDataAdapter da=new OleDbDataAdapter(select,conn);
			SetParams(da.SelectCommand, Grade, Class);
			da.Fill(ds,"SelExperiment");
			CloseDb();
			return ds.Tables["SelExperiment"];
		}
		/// <summary>
		/// Gets the detailed experiments selected for the grade and class.
		/// </summary>
		public DataTable GetExpTableByGradeAndClass(string Grade,string Class)
		{			
			OpenDb();
			// The subquery picks every Experiment row whose name is selected for this grade and
			// class. Experiments are linked to SelExperiment by name, not by ID.
			string select="Select * from Experiment where ExpName in (Select ExpName From SelExperiment Where Grade=? And Class=?)";
			DataSet ds=new DataSet();
			OleDbDataAdapter da=new OleDbDataAdapter(select,conn);
			SetParams(da.SelectCommand, Grade, Class);
			da.Fill(ds,"SelExperiment");
			CloseDb();
			return ds.Tables["SelExperiment"];
		}
		/// <summary>
		/// Get experiment name by studentid.
		/// </summary>
		public DataTable GetExpNameTableByStuID(string StuID)
		{			
			OpenDb();
			// Each lookup opens and closes the connection on its own and returns "" for an unknown
			// StuID. In that case the query below matches only rows with empty Grade and Class.
			string Grade=GetGradeByStuID(StuID);
			string Class=GetClassByStuID(StuID);
			string select="Select ID,ExpName From SelExperiment Where Grade=? And Class=?";
			DataSet ds=new DataSet();
			OleDbDataAdapter da=new OleDbDataAdapter(select,conn);
			SetParams(da.SelectCommand, Grade, Class);
			da.Fill(ds,"SelExperiment");
			CloseDb();
			return ds.Tables["SelExperiment"];
		}
		/// <summary>
		/// Add to experiment select ,return false if the experiment is already selected.
		/// </summary>
		public bool AddToSelExp(string Grade,string Class,string SelExpName)
		{			
			OpenDb();
			// The duplicate check on the grade, class and experiment name triple means a second
			// add of the same selection returns false.
			string select="Select ID From SelExperiment Where Grade=? and Class=? and ExpName=?";
			command.CommandText=select;
			SetParams(command, Grade, Class, SelExpName);
			bool found=false;
			OleDbDataReader reader=command.ExecuteReader();
			while(reader.Read())
				found=true;
			reader.Close();
			if(found)
			{
				CloseDb();
				return false;
			}
			string insert="Insert into SelExperiment (Grade,Class,ExpName) values (?,?,?)";
			command.CommandText=insert;
			SetParams(command, Grade, Class, SelExpName);
			int count=command.ExecuteNonQuery();
			CloseDb();
			return count>0;
		}

		/// <summary>
		/// Gets the comment by ExpName.
		/// </summary>
		public string GetCommentsByExpName(string ExpName)
		{
			OpenDb();
			string comand_txt="select comments from Experiment where ExpName=?";
			// Stays null when no experiment has this name. When several rows match, the last row
			// read wins.
			string comments=null;
			command.CommandText=comand_txt;
			SetParams(command, ExpName);
			OleDbDataReader reader=command.ExecuteReader();
			while(reader.Read())
				comments=reader["Comments"].ToString();
			CloseDb();
			return comments;
		}

		/// <summary>
		/// Delete all the rows in table by ExpName.
		/// </summary>
		public bool DelFromSelExp(string Grade,string Class,string ExpName)
		{	
			OpenDb();
			// The result is true when at least one matching selection row was deleted. A selection
			// that does not exist gives false.
			string comand_txt="Delete from SelExperiment where Grade=? and Class=? and ExpName=?";
			command.CommandText=comand_txt;
			SetParams(command, Grade, Class, ExpName);
			int count=command.ExecuteNonQuery();
			CloseDb();
			return count>0;
		}
		/// <summary>
		/// Change the password of administor.
		/// </summary>
		public string ChangePwd(string SysName,string OldPwd,string NewPwd)
		{
			OpenDb();
			bool isError=false;
			// The old password is checked by a combined UID and PWD match before any update. A
			// mismatch returns a message string and changes nothing.
			string comand_txt="select ID from Administrator where UID=? and PWD=?";
			command.CommandText=comand_txt;
			SetParams(command, SysName, OldPwd);
			OleDbDataReader reader=command.ExecuteReader();
			if(!reader.Read())
				isError=true;
			reader.Close();
			if(isError)
			{
				CloseDb();
				return "旧密码错误！";
			}

			comand_txt="Update Administrator Set PWD=? where UID=?";
			command.CommandText=comand_txt;
			SetParams(command, NewPwd, SysName);
			int count=command.ExecuteNonQuery();
			CloseDb();
			// Both outcomes return a message string, unlike ChangeStuPwd, which returns null on
			// success.
			if(count>0)
				return "修改密码成功！";
			else
				return "修改密码失败！";

		}
		/// <summary>
		/// Change the password of student.
		/// </summary>
		public string ChangeStuPwd(string StuID,string OldPwd,string NewPwd)
		{
			OpenDb();
			bool isError=false;
			// The same check-then-update flow as ChangePwd is used, keyed by StuID.
			command.CommandText="select ID from Student where StuID=? and StuPwd=?";
			SetParams(command, StuID, OldPwd);
			OleDbDataReader reader=command.ExecuteReader();
			if(!reader.Read())
				isError=true;
			reader.Close();
			if(isError)
			{
				CloseDb();
				return "旧密码错误！";
			}

			string comand_txt="Update Student Set StuPwd=? where StuID=?";
			command.CommandText=comand_txt;
			SetParams(command, NewPwd, StuID);
			// The parameter order is the new password first and then StuID, which follows the SET
			// placeholder and then the WHERE placeholder.
			int count=command.ExecuteNonQuery();
			CloseDb();
			if(count>0)
				return null;
			else
				return "密码修改失败！";

		}
		/// <summary>
		/// Add administor, when you want to add a new administor ,you can use this.
		/// </summary>
		public string AddAdmin(string SysName,string PWD)
		{
			OpenDb();
			bool isExist=false;
			// Refuses an existing UID and returns a message string that contains the UID.
			string comand_txt="select ID from Administrator where UID=?";
			command.CommandText=comand_txt;
			SetParams(command, SysName);
			OleDbDataReader reader=command.ExecuteReader();
			if(reader.Read())
				isExist=true;
			reader.Close();
			if(isExist)
			{
				CloseDb();
				return "已经存在管理员["+SysName+"]";
			}

			comand_txt="Insert into Administrator (UID,PWD) values (?,?)";
			command.CommandText=comand_txt;
			SetParams(command, SysName, PWD);
			int count=command.ExecuteNonQuery();
			CloseDb();
			// The success message includes both the account name and the password that were just
			// stored.
			if(count>0)
				return "添加管理员成功！你的帐号是："+SysName+"，密码是："+PWD;
			else
				return "添加管理员失败！";
		}

		/// <summary>
		/// Returns the grade of the student.
		/// </summary>
		public string GetGradeByStuID(string StuID)
		{
			OpenDb();
			string grade="";
			command.CommandText="select StuGrade From Student Where StuID=?";
			SetParams(command, StuID);
			OleDbDataReader reader=command.ExecuteReader();
			if(reader.Read())
				grade=reader["StuGrade"].ToString();
			reader.Close();
			CloseDb();
			return grade;
		}
		/// <summary>
		/// Returns the class of the student.
		/// </summary>
		public string GetClassByStuID(string StuID)
		{
			OpenDb();
			string _class="";
			command.CommandText="select StuClass From Student Where StuID=?";
			SetParams(command, StuID);
			OleDbDataReader reader=command.ExecuteReader();
			if(reader.Read())
				_class=reader["StuClass"].ToString();
			reader.Close();
			CloseDb();
			return _class;
		}
		/// <summary>
		/// Gets the student information by grade and class.
		/// </summary>
		public DataTable GetStudentTable(string Grade,string Class)
		{
			OpenDb();
			// The column order StuID, StuName, StuSex, STime matters: the mark-table builders read
			// these by index 0, 1 and 2. Only the shared command is used here, so OpenDb must run
			// before SetParams.
			command.CommandText="select StuID,StuName,StuSex,STime From Student where StuGrade=? and StuClass=?";
			SetParams(command, Grade, Class);
			// The adapter wraps the shared command itself, so this Fill uses the parameters just
			// set.
			OleDbDataAdapter da=new OleDbDataAdapter(command);
			DataSet ds=new DataSet();
			da.Fill(ds,"Student");
			CloseDb();
			return ds.Tables["Student"];
		}

		/// <summary>
		/// Returns the student score of the student.
		/// </summary>
		private string GetScore(string StuID,string ExpName)
		{
			OpenDb();
			string ret="";
			command.CommandText="select StuMark from StuMark where StuID=? and ExpName=?";
			SetParams(command, StuID, ExpName);
			OleDbDataReader reader=command.ExecuteReader();
			// When there are several rows for a student and experiment, the last one wins. When
			// there is none, "" is returned.
			while(reader.Read())
				ret=reader["StuMark"].ToString();
			reader.Close();
			CloseDb();
			return ret;
		}

		/// <summary>
		/// Gets the student tableby grade and class.
		/// </summary>
		public DataTable GetStuMarkTable(string Grade,string Class)
		{
			// The two table helpers and each GetScore call open and close the connection on their
			// own. Only the first helper reuses the connection opened here, and the rest reopen
			// it.
			OpenDb();
			int rowofStu,i,j,numofExp,numofStu;
			string sID,expName;

			DataTable expTable=new DataTable();
			DataTable stuTable=new DataTable();
			// Column 1 of this table is ExpName, which the loop below reads by index.
			expTable=GetExpNameTableFromGradeAndClass(Grade,Class);
			stuTable=GetStudentTable(Grade,Class);

			numofExp=expTable.Rows.Count;
			numofStu=stuTable.Rows.Count;

			DataTable newTable=new DataTable();
			DataRow newRow;
			// The result is a pivot: two fixed header columns, then one column per selected
			// experiment, numbered from 1. With two experiments the columns are the two headers,
			// prefix+"1" and prefix+"2".
			DataColumn dc =new DataColumn("学号",System.Type.GetType("System.String")); 
			newTable.Columns.Add(dc); 
			dc=new DataColumn("姓名",System.Type.GetType("System.String")); 
			newTable.Columns.Add(dc); 
			for(i=0;i<numofExp;++i)
			{
				dc =new DataColumn ("实验"+(i+1).ToString(),System.Type.GetType("System.String")); 
				newTable.Columns.Add(dc); 
			}

			for(rowofStu=0;rowofStu<numofStu;++rowofStu)
			{		
				sID=stuTable.Rows[rowofStu][0].ToString();
				newRow=newTable.NewRow();
				newRow["学号"]=sID;
				newRow["姓名"]=stuTable.Rows[rowofStu][1].ToString();
				for(j=0;j<numofExp;++j)
				{
					expName=expTable.Rows[j][1].ToString();
					// Each cell is an HTML font element whose title is the encoded experiment name
					// and whose text is the encoded score. This costs one query per student per
					// experiment, so 30 students and 5 experiments make 150 queries.
					newRow["实验"+(j+1).ToString()]="<font title=\""+HttpUtility.HtmlEncode(expName)+"\">"+HttpUtility.HtmlEncode(GetScore(sID,expName))+"</font>";
				}
                
                newTable.Rows.Add(newRow);
			}
			CloseDb();
			return newTable;
		}

        /// <summary>
        /// Gets the mark table of the student.
        /// </summary>
		public DataTable GetStuMarkTableByStuID(string StuID)
		{
			OpenDb();
			int i,j,numofExp;
			string expName;

			DataTable expTable=new DataTable();
			// Grade and class are looked up from the student. For an unknown StuID both are "", so
			// the experiment table is usually empty and only the two header columns are built.
			expTable=GetExpNameTableFromGradeAndClass(GetGradeByStuID(StuID),GetClassByStuID(StuID));
			numofExp=expTable.Rows.Count;

			
			DataTable newTable=new DataTable();
			DataRow newRow;
			DataColumn  dc =new DataColumn("学号",System.Type.GetType("System.String")); 
			newTable.Columns.Add(dc); 
			dc=new DataColumn("姓名",System.Type.GetType("System.String")); 
			newTable.Columns.Add(dc); 
			for(i=0;i<numofExp;++i)
			{
				dc =new DataColumn ("实验"+(i+1).ToString(),System.Type.GetType("System.String")); 
				newTable.Columns.Add(dc); 
			}

			// The table always gets exactly one row, for this student, whether or not the StuID
			// exists.
			newRow=newTable.NewRow();
			newRow["学号"]=StuID;
			newRow["姓名"]=GetStuName(StuID);
			for(j=0;j<numofExp;++j)
			{
				expName=expTable.Rows[j][1].ToString();
				newRow["实验"+(j+1).ToString()]="<font title=\""+HttpUtility.HtmlEncode(expName)+"\">"+HttpUtility.HtmlEncode(GetScore(StuID,expName))+"</font>";
			}
            
            newTable.Rows.Add(newRow);
            
			CloseDb();
			return newTable;
		}
		/// <summary>
		/// Gets the student mark table.
		/// </summary>
		public DataTable GetStuMarkTable(string Grade,string Class,string ExpName)
		{
			OpenDb();
			int nums,rowofStu;
			string sID;

			DataTable stuTable=new DataTable();
			stuTable=GetStudentTable(Grade,Class);
			nums=stuTable.Rows.Count;

			DataTable newTable=new DataTable();
			DataRow newRow;
			DataColumn dc =new DataColumn("学号",System.Type.GetType("System.String")); 
			newTable.Columns.Add(dc); 
			dc=new DataColumn("姓名",System.Type.GetType("System.String")); 
			newTable.Columns.Add(dc); 
			dc=new DataColumn("性别",System.Type.GetType("System.String")); 
			newTable.Columns.Add(dc); 
			// The fourth column is named by the experiment name itself. Its cells hold the raw
			// GetScore value without HTML wrapping, and the value is "" when no mark exists.
			dc =new DataColumn(ExpName,System.Type.GetType("System.String")); 
			newTable.Columns.Add(dc); 

			for(rowofStu=0;rowofStu<nums;++rowofStu)
			{
				newRow=newTable.NewRow();
                sID=stuTable.Rows[rowofStu][0].ToString();
				newRow["学号"]=sID;
				newRow["姓名"]=stuTable.Rows[rowofStu][1].ToString();
				newRow["性别"]=stuTable.Rows[rowofStu][2].ToString();
				newRow[ExpName]=GetScore(sID,ExpName);
                newTable.Rows.Add(newRow);
			}
			CloseDb();

			return newTable;
		}

		/// <summary>
		/// Add new student mark. 
		/// </summary>
		public bool AddStuMark(string StuID,string ExpName,string Score)
		{	
			OpenDb();
			bool ret=false;
			bool found=false;
			
			// This is an upsert: an existing StuID and ExpName pair gets its mark updated, and
			// otherwise a new row is inserted. This keeps the pair at one row as long as marks are
			// added only through this method.
			command.CommandText="select ID from StuMark where StuID=? and ExpName=?";
			SetParams(command, StuID, ExpName);
			OleDbDataReader reader=command.ExecuteReader();
			if(reader.Read())
				found=true;
			reader.Close();
			if(found)
			{
				command.CommandText="Update StuMark Set StuMark=? where StuID=? and ExpName=?";
				// The order is the score first, then StuID and ExpName, which follows the SET
				// placeholder and then the two WHERE placeholders.
				SetParams(command, Score, StuID, ExpName);
				ret=command.ExecuteNonQuery()>0;
			}
			else
			{
				command.CommandText="Insert into StuMark (StuID,ExpName,StuMark) values (?,?,?)";
				SetParams(command, StuID, ExpName, Score);
				ret=command.ExecuteNonQuery()>0;
			}
			CloseDb();
			return ret;
		}
	}
}
