using System;
using System.Data.Common;
using System.Linq;

namespace Devart.Data.SqlServer
{
	/// <summary>
	/// The parts of a SQL Server connection string, under their usual names and synonyms.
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

		public string InitialCatalog => Get("Initial Catalog", "Database");

		public string UserID => Get("User ID", "UID", "User");

		public bool IntegratedSecurity => new[] { "true", "yes", "sspi" }.Contains(Get("Integrated Security", "Trusted_Connection").ToLowerInvariant());
	}
}
