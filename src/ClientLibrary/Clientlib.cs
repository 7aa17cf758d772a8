using System;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Reflection;
using System.Windows.Forms;
using ObdaLin.Framework;

namespace ObdaLin.ClientLibrary
{
	/// <summary>
	/// 资料存取: every read and write of the controls goes to the database through here. The
	/// connection string is the appSetting "ConnectionString" of the host's App.config.
	/// </summary>
	public class Clientlib
	{
		#region 执行SQL
		private static OracleConnection Open()
		{
			OracleConnection cn = new OracleConnection(ConfigurationManager.AppSettings["ConnectionString"]);
			cn.Open();
			return cn;
		}

		//** 参数依序为 :p0, :p1 ...
		private static OracleCommand Command(OracleConnection cn, string sql, object[] values)
		{
			OracleCommand cmd = new OracleCommand(sql, cn);
			for (int i = 0; i < values.Length; i++)
			{
				cmd.Parameters.AddWithValue("p" + i, values[i]);
			}
			return cmd;
		}

		private static DataTable Query(string sql, params object[] values)
		{
			DataTable dt = new DataTable("Table");
			using (OracleConnection cn = Open())
			using (OracleDataAdapter da = new OracleDataAdapter(Command(cn, sql, values)))
			{
				// The schema gives the columns their types and text lengths (getColumnMaxLen).
				da.FillSchema(dt, SchemaType.Source);
				da.Fill(dt);
			}
			return dt;
		}

		private static object Scalar(string sql, params object[] values)
		{
			using (OracleConnection cn = Open())
			{
				return Command(cn, sql, values).ExecuteScalar();
			}
		}

		private static int Execute(string sql, params object[] values)
		{
			using (OracleConnection cn = Open())
			{
				return Command(cn, sql, values).ExecuteNonQuery();
			}
		}

		public static DataTable ExecuteQuery(string sql)
		{
			return Query(sql);
		}

		public static int ExecuteNonQuery(string sql)
		{
			return Execute(sql);
		}

		private static ExchTable Exch(DataTable dt, string tableName)
		{
			ExchTable et = new ExchTable();
			et.TableName = tableName;
			et.DataTable = dt;
			return et;
		}
		#endregion

		#region 表单配置与权限
		//** 表单控件配置 messys03h
		public static ExchTable GetDataFormControls(string form_no)
		{
			return Exch(Query("select * from messys03h where form_no=:p0", form_no), "messys03h");
		}

		//** Grid 栏位配置 messys03d1
		public static ExchTable GetDataFormGridControls(string form_no, string obj_no)
		{
			return Exch(Query("select * from messys03d1 where form_no=:p0 and obj_no=:p1 order by col_index", form_no, obj_no), "messys03d1");
		}

		public static bool SaveDataSYS03H(DataTable changes)
		{
			return SaveRows("messys03h", "form_no,obj_no", changes);
		}

		public static bool SaveDataSYS03D1(DataTable changes)
		{
			return SaveRows("messys03d1", "form_no,obj_no,map_name", changes);
		}

		/// <summary>
		/// Inserts the added rows and updates the changed ones, found by their original key
		/// values. Null changes leave nothing to save.
		/// </summary>
		private static bool SaveRows(string tableName, string keyList, DataTable changes)
		{
			if (changes == null)
			{
				return true;
			}
			string[] keys = keyList.Split(',');
			int n = changes.Columns.Count;
			using (OracleConnection cn = Open())
			{
				foreach (DataRow dr in changes.Rows)
				{
					string sql;
					object[] values;
					if (dr.RowState == DataRowState.Added)
					{
						string columns = "", names = "";
						values = new object[n];
						for (int i = 0; i < n; i++)
						{
							columns += (i > 0 ? "," : "") + changes.Columns[i].ColumnName;
							names += (i > 0 ? "," : "") + ":p" + i;
							values[i] = dr[i];
						}
						sql = "insert into " + tableName + "(" + columns + ") values (" + names + ")";
					}
					else if (dr.RowState == DataRowState.Modified)
					{
						string sets = "", where = "";
						values = new object[n + keys.Length];
						for (int i = 0; i < n; i++)
						{
							sets += (i > 0 ? "," : "") + changes.Columns[i].ColumnName + "=:p" + i;
							values[i] = dr[i];
						}
						for (int k = 0; k < keys.Length; k++)
						{
							where += (k > 0 ? " and " : "") + keys[k] + "=:p" + (n + k);
							values[n + k] = dr[keys[k], DataRowVersion.Original];
						}
						sql = "update " + tableName + " set " + sets + " where " + where;
					}
					else
					{
						continue;
					}
					Command(cn, sql, values).ExecuteNonQuery();
				}
			}
			return true;
		}

		//** 登入角色对表单的权限 messys06d1
		public static ExchTable GetDataRoleRigth(string form_no)
		{
			return Exch(Query("select * from messys06d1 where form_no=:p0 and role_no=:p1", form_no, ClientParam.LoginUser.RoleNo), "messys06d1");
		}
		#endregion

		#region 取数据
		//** 枚举值 messys17h
		public static DataTable GetEnmValue(string enmKey, string enmCode)
		{
			return Query("select enmcode,enmvalue from messys17h where enmkey=:p0 and enmcode=:p1", enmKey.ToLower(), enmCode);
		}

		/// <summary>
		/// The rows of SQLString whose key columns hold the values; a key's table prefix is
		/// dropped, since the query is read as a table.
		/// </summary>
		public static DataTable GetDataValue(string SQLString, string KeyList, string ValueList)
		{
			string[] keys = KeyList.Split(',');
			string where = "";
			for (int i = 0; i < keys.Length; i++)
			{
				where += (i > 0 ? " and " : "") + Column(keys[i]) + "=:p" + i;
			}
			return Query("select * from (" + SQLString + ") where " + where, ValueList.Split(','));
		}

		/// <summary>
		/// Whether another row of the table, one whose guid is not Guid, holds these key values.
		/// </summary>
		public static RecordExist IsRecordExist(string TableName, string KeyList, string ValueList, string Guid)
		{
			RecordExist re = new RecordExist();
			string[] keys = KeyList.Split(',');
			object[] values = new object[keys.Length + 1];
			string where = "";
			for (int i = 0; i < keys.Length; i++)
			{
				where += Column(keys[i]) + "=:p" + i + " and ";
			}
			ValueList.Split(',').CopyTo(values, 0);
			values[keys.Length] = Guid;
			try
			{
				object count = Scalar("select count(*) from " + TableName + " where " + where
					+ "nvl(guid,' ')<>nvl(:p" + keys.Length + ",' ')", values);
				re.IsRecordExist = Convert.ToInt32(count) > 0;
			}
			catch (Exception ex)
			{
				re.MsgString = ex.Message;
			}
			return re;
		}

		/// <summary>
		/// 确认: writes sure_yn, sure_user and sure_date to the row and returns them.
		/// </summary>
		public static string[] DoSure(string TableName, string guid)
		{
			DateTime now = DateTime.Now;
			now = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
			string user = ClientParam.LoginUser.UserNo;
			Execute("update " + TableName + " set sure_yn='Y',sure_user=:p0,sure_date=:p1 where guid=:p2", user, now, guid);
			return new string[] {"Y", user, now.ToString("yyyy/MM/dd HH:mm:ss")};
		}

		//** 资料表栏位说明 messys02h, 供查询用
		public static ExchTable GetDataTabColumns(string tableName)
		{
			return Exch(Query("select fld_name,fld_desp from messys02h where tab_name=:p0 order by seq_no", tableName.ToLower()), "messys02h");
		}

		//** 表单所属程序 messys01h
		public static ProgMenu GetProgMenuST(string formName)
		{
			ProgMenu pm = new ProgMenu();
			DataTable dt = Query("select prog_no,prog_ph from messys01h where form_name=:p0", formName);
			if (dt.Rows.Count > 0)
			{
				pm.prog_no = dt.Rows[0]["prog_no"].ToString();
				pm.prog_ph = dt.Rows[0]["prog_ph"].ToString();
			}
			return pm;
		}
		#endregion

		#region 函数跳转call(formname.dll--表单名字)
		/// <summary>
		/// Opens the program's form as an MDI child of mainForm: messys01h names the assembly
		/// (dll_name) and the form (form_name, its class name).
		/// </summary>
		public static void CallForm(Form mainForm, string ProgNo)
		{
			DataTable dt = Query("select dll_name,form_name from messys01h where prog_no=:p0", ProgNo);
			if (dt.Rows.Count == 0)
			{
				MessageBox.Show(ProgNo + " 无此程序!", "Call");
				return;
			}
			Assembly asm = Assembly.Load(dt.Rows[0]["dll_name"].ToString());
			foreach (Type type in asm.GetTypes())
			{
				if (type.Name == dt.Rows[0]["form_name"].ToString() && type.IsSubclassOf(typeof(Form)))
				{
					Form form = (Form)Activator.CreateInstance(type);
					form.MdiParent = mainForm;
					form.Show();
					return;
				}
			}
		}
		#endregion

		private static string Column(string key)
		{
			key = key.Trim();
			return key.Substring(key.LastIndexOf(".") + 1);
		}
	}
}
