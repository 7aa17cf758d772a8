using System;
using System.Data;

namespace ObdaLin.Framework
{
	/// <summary>
	/// 资料检验与 SQL 组合
	/// </summary>
	public class ValidateUtil
	{
		/// <summary>
		/// 新行: each column holds its DefaultValue, or else "" for text, 0 for numbers and
		/// false for booleans; other types stay null.
		/// </summary>
		public static DataRow DataRowNewDefault(DataTable dt)
		{
			DataRow dr = dt.NewRow();
			foreach (DataColumn dc in dt.Columns)
			{
				if (dc.DefaultValue != DBNull.Value)
				{
					continue;
				}
				switch (Type.GetTypeCode(dc.DataType))
				{
					case TypeCode.String:
						dr[dc] = "";
						break;
					case TypeCode.Boolean:
						dr[dc] = false;
						break;
					case TypeCode.Byte:
					case TypeCode.Int16:
					case TypeCode.Int32:
					case TypeCode.Int64:
					case TypeCode.Decimal:
					case TypeCode.Double:
					case TypeCode.Single:
						dr[dc] = Convert.ChangeType(0, dc.DataType);
						break;
				}
			}
			return dr;
		}

		/// <summary>
		/// True when a row of the changes holds something other than the new-row defaults,
		/// that is when there is anything to save.
		/// </summary>
		public static bool DataRowCheckDefault(DataTable dt)
		{
			DataRow def = DataRowNewDefault(dt);
			foreach (DataRow dr in dt.Rows)
			{
				if (dr.RowState == DataRowState.Deleted)
				{
					continue;
				}
				foreach (DataColumn dc in dt.Columns)
				{
					if (!dr[dc].Equals(def[dc]))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 主键值清单: the row's values of the key columns, joined by commas; a key's table
		/// prefix ("t.code") is dropped to find its column.
		/// </summary>
		public static string DataRowListValue(DataRow dr, string KeyList)
		{
			string values = "";
			foreach (string key in KeyList.Split(','))
			{
				string column = key.Trim().Substring(key.Trim().LastIndexOf(".") + 1);
				values += (values.Length > 0 ? "," : "") + dr[column].ToString();
			}
			return values;
		}

		/// <summary>
		/// 主键比较条件: the keys compared in order with the values, as an ORDER BY on the keys
		/// sorts them; "a,b" with "1,2" and ">=" gives "a>'1' or (a='1' and (b>='2'))".
		/// </summary>
		public static string SQLAddWhere(string KeyList, string ValueList, string Operator)
		{
			string[] keys = KeyList.Split(',');
			string[] values = ValueList.Split(',');
			int last = keys.Length - 1;
			string where = keys[last].Trim() + Operator + SQLString(values[last]);
			for (int i = last - 1; i >= 0; i--)
			{
				string key = keys[i].Trim();
				where = key + Operator.Replace("=", "") + SQLString(values[i])
					+ " or (" + key + "=" + SQLString(values[i]) + " and (" + where + "))";
			}
			return where;
		}

		/// <summary>
		/// 倒序排序: "a,b" gives "a desc,b desc".
		/// </summary>
		public static string SQLOrderDesc(string KeyList)
		{
			string order = "";
			foreach (string key in KeyList.Split(','))
			{
				order += (order.Length > 0 ? "," : "") + key.Trim() + " desc";
			}
			return order;
		}

		/// <summary>
		/// Y, 1 and true (any case) are true; anything else, null included, is false.
		/// </summary>
		public static bool ToBoolean(object value)
		{
			string s = (value == null) ? "" : value.ToString().Trim().ToUpper();
			return s == "Y" || s == "1" || s == "TRUE";
		}

		private static string SQLString(string value)
		{
			return "'" + value.Replace("'", "''") + "'";
		}
	}
}
