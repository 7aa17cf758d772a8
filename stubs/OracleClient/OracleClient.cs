// STAND-IN: Oracle's ADO.NET client (System.Data.OracleClient) and its server are not to be had
// here. These few types keep the names and calls Clientlib uses and hand every statement on to
// MariaDB through MySqlConnector, with the session in sql_mode=ORACLE. Only what MariaDB lacks
// of Oracle's dialect is adapted: ":name" parameters become "@name", and "delete table where"
// gets its FROM.
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
	public sealed class OracleConnection : IDisposable
	{
		internal readonly MySqlConnection Inner;

		public OracleConnection(string connectionString)
		{
			Inner = new MySqlConnection(connectionString);
		}

		public void Open()
		{
			Inner.Open();
			using (MySqlCommand cmd = new MySqlCommand("SET SESSION sql_mode='ORACLE'", Inner))
			{
				cmd.ExecuteNonQuery();
			}
		}

		public void Close()
		{
			Inner.Close();
		}

		public void Dispose()
		{
			Inner.Dispose();
		}
	}

	public sealed class OracleCommand : IDisposable
	{
		internal readonly MySqlCommand Inner;
		private readonly OracleParameterCollection _Parameters;

		public OracleCommand(string cmdText, OracleConnection connection)
		{
			Inner = new MySqlCommand(Adapt(cmdText), connection.Inner);
			_Parameters = new OracleParameterCollection(Inner.Parameters);
		}

		public OracleParameterCollection Parameters
		{
			get { return _Parameters; }
		}

		public int ExecuteNonQuery()
		{
			return Inner.ExecuteNonQuery();
		}

		public object ExecuteScalar()
		{
			return Inner.ExecuteScalar();
		}

		public void Dispose()
		{
			Inner.Dispose();
		}

		private static readonly Regex DeleteWithoutFrom = new Regex(@"^\s*delete\s+(?!from\b)", RegexOptions.IgnoreCase);

		/// <summary>
		/// Rewrites ":name" outside string literals as "@name" and gives "delete t where" its FROM.
		/// </summary>
		internal static string Adapt(string sql)
		{
			StringBuilder sb = new StringBuilder(sql.Length);
			bool quoted = false;
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'')
				{
					quoted = !quoted;
				}
				else if (!quoted && c == ':' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_'))
				{
					c = '@';
				}
				sb.Append(c);
			}
			return DeleteWithoutFrom.Replace(sb.ToString(), "delete from ");
		}
	}

	public sealed class OracleParameterCollection
	{
		private readonly MySqlParameterCollection _Inner;

		internal OracleParameterCollection(MySqlParameterCollection inner)
		{
			_Inner = inner;
		}

		public void AddWithValue(string parameterName, object value)
		{
			_Inner.AddWithValue("@" + parameterName.TrimStart(':'), value ?? DBNull.Value);
		}
	}

	public sealed class OracleDataAdapter : IDisposable
	{
		private readonly MySqlDataAdapter _Inner;

		public OracleDataAdapter(OracleCommand selectCommand)
		{
			_Inner = new MySqlDataAdapter(selectCommand.Inner);
		}

		public DataTable FillSchema(DataTable dataTable, SchemaType schemaType)
		{
			return _Inner.FillSchema(dataTable, schemaType);
		}

		public int Fill(DataTable dataTable)
		{
			return _Inner.Fill(dataTable);
		}

		public void Dispose()
		{
			_Inner.Dispose();
		}
	}
}
