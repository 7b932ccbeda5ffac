using System;
using Devart.DbForge.DbObjects.SqlServer;

namespace Devart.DbForge.SqlServer
{
	/// <summary>
	/// What a catalog query returns: names only or the objects' details.
	/// </summary>
	public enum MetaDataQueryType
	{
		Names,
		Full
	}

	/// <summary>
	/// The kind of object whose system objects a condition leaves out.
	/// </summary>
	public enum OwnerType
	{
		Table,
		View,
		Routine
	}

	/// <summary>
	/// Catalog queries of SQL Server (sys.* views) that the editors run. The object queries are format strings; their
	/// placeholders are described on each.
	/// </summary>
	public static class SqlMetadataSql
	{
		private static string Name(string text) => SchemaObjectNameConverter.Default.QuoteName(text);

		/// <summary>
		/// Runs <paramref name="sql"/> in <paramref name="database"/>.
		/// </summary>
		public static string SpecifyDatabase(string database, string sql)
		{
			return string.IsNullOrEmpty(database) ? sql : "USE " + Name(database) + ";\r\n" + sql;
		}

		public static string GetCollations()
		{
			return "SELECT name FROM sys.fn_helpcollations() ORDER BY name";
		}

		/// <summary>
		/// Languages of the server: columns name and alias.
		/// </summary>
		public static string GetDefaultLanguagesSql()
		{
			return "SELECT name, alias FROM sys.syslanguages ORDER BY name";
		}

		/// <summary>
		/// Names of the schemas of <paramref name="database"/> that have tables.
		/// </summary>
		public static string GetSchemasWithTables(ServerInformation serverInformation, SchemaType schemaType, string database)
		{
			return SpecifyDatabase(database, "SELECT DISTINCT s.name FROM sys.tables t JOIN sys.schemas s ON s.schema_id = t.schema_id ORDER BY s.name");
		}

		/// <summary>
		/// A condition on the alias o that leaves out the system's objects.
		/// </summary>
		public static string GetSystemObjectsCondition(OwnerType ownerType, ServerInformation serverInformation)
		{
			return "o.is_ms_shipped = 0";
		}

		private static string TypeCodes(string objectType)
		{
			switch (objectType)
			{
				case "Table": return "'U'";
				case "View": return "'V'";
				case "Procedure": return "'P', 'PC'";
				case "Trigger": return "'TR'";
				case "Synonym": return "'SN'";
				case "Sequence": return "'SO'";
				case "ScalarFunction": return "'FN', 'FS'";
				case "TableValuedFunction": return "'IF', 'TF', 'FT'";
				case "AggregateFunction": return "'AF'";
				default: return "'U', 'V', 'P', 'PC', 'TR', 'SN', 'SO', 'FN', 'FS', 'IF', 'TF', 'FT', 'AF', 'D', 'R'";
			}
		}

		/// <summary>
		/// Names of the objects of <paramref name="objectType"/> in the default schema that begin with <paramref name="prefix"/>.
		/// </summary>
		public static string GetSqlForDefNames(ServerInformation serverInformation, SchemaType schemaType, string objectType, string defaultSchema, string database, string prefix)
		{
			string like = (prefix ?? string.Empty).Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
			// A database's DDL triggers are in no schema, and not in sys.objects.
			if (objectType == "DdlTrigger")
				return SpecifyDatabase(database, "SELECT name FROM sys.triggers WHERE parent_class = 0 AND name LIKE N'" + like + "%' ORDER BY name");
			return SpecifyDatabase(database, "SELECT o.name FROM sys.objects o JOIN sys.schemas s ON s.schema_id = o.schema_id WHERE o.type IN (" + TypeCodes(objectType) + ")" +
				" AND s.name = N'" + (defaultSchema ?? "dbo").Replace("'", "''") + "' AND o.name LIKE N'" + like + "%' ORDER BY o.name");
		}

		/// <summary>
		/// Objects of the given type codes by name: {0} further condition, {3} default schema literal, {4} system objects
		/// condition, {5} name, {6} schema (the default one when empty); {1}, {2} unused.
		/// </summary>
		private static string SchemaObjects(string database, string types, string view = "sys.objects")
		{
			return SpecifyDatabase(database, "SELECT o.name, s.name AS schema_name, o.object_id FROM " + view + " o JOIN sys.schemas s ON s.schema_id = o.schema_id" +
				" WHERE o.type IN (" + types + ") AND o.name = N'{5}' AND s.name = COALESCE(NULLIF(N'{6}', N''), {3}) AND {4}{0}");
		}

		public static string GetTablesSqlText(ServerInformation serverInformation, SchemaType schemaType, string database, MetaDataQueryType queryType)
		{
			return SchemaObjects(database, "'U'");
		}

		public static string GetViewsSqlText(ServerInformation serverInformation, SchemaType schemaType, string database, MetaDataQueryType queryType)
		{
			return SchemaObjects(database, "'V'");
		}

		public static string GetSynonymSqlText(ServerInformation serverInformation, SchemaType schemaType, string database)
		{
			return SchemaObjects(database, "'SN'");
		}

		/// <summary>
		/// Procedures by name: {3} default schema literal, {4} name, {5} schema.
		/// </summary>
		public static string GetProceduresSqlText(ServerInformation serverInformation, SchemaType schemaType, string database)
		{
			return SpecifyDatabase(database, "SELECT o.name FROM sys.objects o JOIN sys.schemas s ON s.schema_id = o.schema_id WHERE o.type IN ('P', 'PC') AND o.name = N'{4}' AND s.name = COALESCE(NULLIF(N'{5}', N''), {3}){0}");
		}

		/// <summary>
		/// Functions by name: {3} default schema literal, {4} name, {5} schema, {6} system objects condition.
		/// </summary>
		public static string GetFunctionsSqlText(ServerInformation serverInformation, SchemaType schemaType, string database, MetaDataQueryType queryType)
		{
			return SpecifyDatabase(database, "SELECT o.name FROM sys.objects o JOIN sys.schemas s ON s.schema_id = o.schema_id WHERE o.type IN ('FN', 'FS', 'IF', 'TF', 'FT', 'AF') AND o.name = N'{4}' AND s.name = COALESCE(NULLIF(N'{5}', N''), {3}) AND {6}{0}");
		}

		/// <summary>
		/// Sequences by name: {2} name, {3} schema, {5} default schema literal, {6} system objects condition.
		/// </summary>
		public static string GetSequenceSqlText(ServerInformation serverInformation, SchemaType schemaType, string database)
		{
			return SpecifyDatabase(database, "SELECT o.name FROM sys.objects o JOIN sys.schemas s ON s.schema_id = o.schema_id WHERE o.type = 'SO' AND o.name = N'{2}' AND s.name = COALESCE(NULLIF(N'{3}', N''), {5}) AND {6}{0}");
		}

		/// <summary>
		/// Database triggers by name: {2} name.
		/// </summary>
		public static string GetDdlTriggerSqlText(ServerInformation serverInformation, SchemaType schemaType, string database, MetaDataQueryType queryType)
		{
			return SpecifyDatabase(database, "SELECT name FROM sys.triggers WHERE parent_class = 0 AND name = N'{2}'{0}");
		}
	}
}
