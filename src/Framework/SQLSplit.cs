using System;

namespace ObdaLin.Framework
{
	/// <summary>
	/// 查询语句: the select statement a table was read with.
	/// </summary>
	public class SQLSplit
	{
		private string _SQL_Select = "";
		public string SQL_Select
		{
			get {return _SQL_Select;}
			set {_SQL_Select = value;}
		}
	}
}
