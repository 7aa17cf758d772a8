using System;
using System.Data;
using System.Text.RegularExpressions;

namespace ObdaLin.Framework
{
	/// <summary>
	/// 交换表: the table a DataContainer works on, with its database table name, key list and
	/// current row.
	/// </summary>
	public class ExchTable
	{
		private DataTable _DataTable = null;
		private string _TableName = "";
		private string _KeyList = "";
		private int _Position = 0;
		private int _LoadCount = 0;
		private SQLSplit _SQLSplit = new SQLSplit();

		public ExchTable()
		{
		}

		public DataTable DataTable
		{
			get {return _DataTable;}
			set {_DataTable = value; _LoadCount = Count;}
		}

		//** 资料库表名
		public string TableName
		{
			get {return _TableName;}
			set {_TableName = value;}
		}

		//** 主键栏位, 以逗号分隔
		public string KeyList
		{
			get {return _KeyList;}
			set {_KeyList = value;}
		}

		//** 当前行
		public int Position
		{
			get {return _Position;}
			set {_Position = value;}
		}

		public SQLSplit SQLSplit
		{
			get {return _SQLSplit;}
			set {_SQLSplit = value;}
		}

		public int Count
		{
			get {return (_DataTable == null) ? 0 : _DataTable.Rows.Count;}
		}

		//** 当前行是资料的首行; 表中少了载入时的行 (如新增时暂存的) 时, 不在资料的首末
		public bool SqlBof
		{
			get {return _Position <= 0 && Count >= _LoadCount;}
		}

		//** 当前行是资料的末行
		public bool SqlEof
		{
			get {return _Position >= Count - 1 && Count >= _LoadCount;}
		}

		//** 当前行的栏位值; 没有当前行或没有该栏位时为 ""
		public object this[string columnName]
		{
			get
			{
				if (_Position < 0 || _Position >= Count || _DataTable.Columns.IndexOf(columnName) < 0)
				{
					return "";
				}
				return _DataTable.Rows[_Position][columnName];
			}
		}

		/// <summary>
		/// 栏位最大长度; 0 or less means no limit.
		/// </summary>
		public int getColumnMaxLen(string columnName)
		{
			if (_DataTable == null || _DataTable.Columns.IndexOf(columnName) < 0)
			{
				return 0;
			}
			return _DataTable.Columns[columnName].MaxLength;
		}

		/// <summary>
		/// 依栏位宣告建立空表, e.g. "doc_no varchar2(10), amt number(12,2), doc_date date":
		/// character types keep their length as MaxLength, numbers become decimal and dates
		/// DateTime.
		/// </summary>
		public void CreateDataSource(string DeclareString)
		{
			DataTable dt = new DataTable(_TableName);
			foreach (Match m in Regex.Matches(DeclareString, @"(\w+)\s+(\w+)\s*(?:\(\s*(\d+)\s*(?:,\s*\d+\s*)?\))?"))
			{
				string type = m.Groups[2].Value.ToLower();
				DataColumn dc;
				if (type == "date")
				{
					dc = new DataColumn(m.Groups[1].Value, typeof(DateTime));
				}
				else if (type == "number" || type == "int" || type == "integer" || type == "decimal")
				{
					dc = new DataColumn(m.Groups[1].Value, typeof(decimal));
				}
				else
				{
					dc = new DataColumn(m.Groups[1].Value, typeof(string));
					if (m.Groups[3].Success)
					{
						dc.MaxLength = Convert.ToInt32(m.Groups[3].Value);
					}
				}
				dt.Columns.Add(dc);
			}
			DataTable = dt;
			_Position = 0;
		}
	}
}
