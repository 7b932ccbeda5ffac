using System;
using System.Collections.Generic;
using System.Linq;
using Devart.DbForge.DbObjects.SqlServer;

namespace Devart.DbForge
{
	/// <summary>
	/// Reads the metadata of one database of a connection.
	/// </summary>
	public interface IDatabaseMetadataProvider
	{
		IDataConnectionSupport ConnectionSupport { get; set; }

		/// <summary>
		/// The database read.
		/// </summary>
		string SchemaName { get; set; }
	}

	/// <summary>
	/// Lists the schemas of a database.
	/// </summary>
	public interface ISchemaMetadataProvider
	{
		/// <summary>
		/// The schemas of the database with their owners; the system schemas too when <paramref name="includeSystem"/>.
		/// </summary>
		IDictionary<string, string> GetSchemas(bool includeSystem);
	}
}

namespace Devart.DbForge.SqlServer
{
	/// <summary>
	/// Reads a SQL Server database's schemas from its catalog.
	/// </summary>
	public class SqlDatabaseMetadataProvider : IDatabaseMetadataProvider, ISchemaMetadataProvider
	{
		public IDataConnectionSupport ConnectionSupport { get; set; }

		public string SchemaName { get; set; }

		public IDictionary<string, string> GetSchemas(bool includeSystem)
		{
			Dictionary<string, string> schemas = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			string sql = SqlMetadataSql.SpecifyDatabase(SchemaName, "SELECT s.name, p.name AS owner_name FROM sys.schemas s LEFT JOIN sys.database_principals p ON p.principal_id = s.principal_id ORDER BY s.name");
			QueryHelper.ExecuteReader(ConnectionSupport, sql, reader =>
			{
				while (reader.Read())
				{
					string name = reader.GetString(0);
					if (includeSystem || !SqlSchema.SystemSchemas.Contains(name, StringComparer.OrdinalIgnoreCase))
						schemas[name] = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
				}
			});
			return schemas;
		}
	}
}
