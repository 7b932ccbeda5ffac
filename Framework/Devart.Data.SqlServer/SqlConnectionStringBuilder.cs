using System;
using System.Data.Common;

namespace Devart.Data.SqlServer
{
	/// <summary>
	/// A SQL Server connection string read by its parts, under their usual names and synonyms.
	/// </summary>
	public class SqlConnectionStringBuilder : DbConnectionStringBuilder
	{
		public SqlConnectionStringBuilder(string connectionString)
		{
			ConnectionString = connectionString ?? string.Empty;
		}

		private string Get(params string[] keys)
		{
			foreach (string key in keys)
			{
				object value;
				if (TryGetValue(key, out value))
					return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			}
			return string.Empty;
		}

		public string DataSource => Get("Data Source", "Server", "Address", "Addr");
	}
}
