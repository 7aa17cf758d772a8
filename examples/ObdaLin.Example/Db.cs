/*
 * Runs the example forms' own reads and writes against Oracle, opening a new connection from the
 * "ConnectionString" appSetting for each call. Query fills a DataTable, schema first, and Exec
 * returns the affected row count; both bind their values by position as :p0, :p1 and so on.
 * SaveRow turns a DataContainer's packed current row into an insert or an update keyed by guid,
 * then calls DataSave on the container.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using ObdaLin.Controls;

namespace ObdaLin.Example
{
	/// <summary>
	/// The forms' own reads and writes, through the same client API as Clientlib, with
	/// parameters :p0, :p1 ...
	/// </summary>
	public class Db
	{
		private static OracleCommand Command(OracleConnection cn, string sql, object[] values)
		{
			OracleCommand cmd = new OracleCommand(sql, cn);
			for (int i = 0; i < values.Length; i++)
			{
				// The name "p"+i matches the ":p"+i placeholder, so values[0] binds to :p0.
				cmd.Parameters.AddWithValue("p" + i, values[i]);
			}
			return cmd;
		}

		public static DataTable Query(string sql, params object[] values)
		{
			DataTable dt = new DataTable("Table");
			using (OracleConnection cn = new OracleConnection(ConfigurationManager.AppSettings["ConnectionString"]))
			{
				cn.Open();
				OracleDataAdapter da = new OracleDataAdapter(Command(cn, sql, values));
				// FillSchema runs before Fill so the columns get their source types and lengths.
				da.FillSchema(dt, SchemaType.Source);
				da.Fill(dt);
			}
			return dt;
		}

		public static int Exec(string sql, params object[] values)
		{
			using (OracleConnection cn = new OracleConnection(ConfigurationManager.AppSettings["ConnectionString"]))
			{
				cn.Open();
				return Command(cn, sql, values).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// SaveRow: writes the container's current row to its table, a new row with a new guid,
		/// then accepts it.
		/// </summary>
		public static void SaveRow(DataContainer dc)
		{
			if (dc.DataEditMode == ObdaLin.Framework.tagEditMode.Append)
			{
				// A new row gets its guid before the row is packed, and the same value is read
				// back below as the trailing parameter.
				dc["guid"] = Guid.NewGuid().ToString();
			}
			DataTable dt = dc.PackRow().DataTable;
			string columns = "", names = "", sets = "";
			// There is one more slot than there are columns; only the update's where clause uses
			// it. With 3 columns, :p0 to :p2 hold the column values and the guid goes in :p3.
			object[] values = new object[dt.Columns.Count + 1];
			for (int i = 0; i < dt.Columns.Count; i++)
			{
				columns += (i > 0 ? "," : "") + dt.Columns[i].ColumnName;
				names += (i > 0 ? "," : "") + ":p" + i;
				sets += (i > 0 ? "," : "") + dt.Columns[i].ColumnName + "=:p" + i;
				values[i] = dt.Rows[0][i];
			}
			values[dt.Columns.Count] = dc["guid"];
			if (dc.DataEditMode == ObdaLin.Framework.tagEditMode.Append)
			{
				Exec("insert into " + dc.TableName + "(" + columns + ") values (" + names + ")", values);
			}
			else
			{
				Exec("update " + dc.TableName + " set " + sets + " where guid=:p" + dt.Columns.Count, values);
			}
			// DataSave runs only after Exec returns; if the write throws, the container is not
			// accepted.
			dc.DataSave();
		}
	}
}
