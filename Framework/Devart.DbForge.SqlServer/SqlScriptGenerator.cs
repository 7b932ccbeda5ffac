using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;

namespace Devart.DbForge.SqlServer
{
	using SqlStatistics = Devart.DbForge.DbObjects.SqlServer.SqlStatistics;

	/// <summary>
	/// T-SQL scripts of model objects: CREATE scripts, and the ALTER script that turns one state of an object into another.
	/// </summary>
	public static class SqlScriptGenerator
	{
		private static readonly ISchemaObjectNameConverter names = SchemaObjectNameConverter.Default;

		private static string Quote(string name) => names.QuoteName(name);

		private static string Literal(string text) => "N'" + (text ?? string.Empty).Replace("'", "''") + "'";

		private static string TableName(DbObject dbObject) => names.Build(dbObject.SchemaName, dbObject.Name);

		public static string GetCreateScript(DbObject dbObject)
		{
			if (dbObject is SqlTable)
				return CreateTable((SqlTable)dbObject);
			if (dbObject is DbSourceObject)
				return ((DbSourceObject)dbObject).Sql?.Trim() ?? string.Empty;
			if (dbObject is SqlIndex)
				return CreateIndex((SqlIndex)dbObject);
			if (dbObject is SqlStatistics)
				return CreateStatistics((SqlStatistics)dbObject);
			if (dbObject is IDbConstraint)
				return "ALTER TABLE " + TableName(dbObject.OwnerObject) + " ADD " + ConstraintDefinition(dbObject) + ";";
			if (dbObject is SqlDatabase)
				return CreateDatabase((SqlDatabase)dbObject);
			if (dbObject is SqlSchema)
				return "CREATE SCHEMA " + Quote(dbObject.Name) + (((SqlSchema)dbObject).PrincipalName != null ? " AUTHORIZATION " + Quote(((SqlSchema)dbObject).PrincipalName) : string.Empty) + ";";
			return string.Empty;
		}

		/// <summary>
		/// The column as CREATE TABLE and ALTER TABLE … ADD write it.
		/// </summary>
		public static string ColumnDefinition(DbColumn column)
		{
			SqlColumn sqlColumn = column as SqlColumn;
			StringBuilder text = new StringBuilder(Quote(column.Name));
			if (column.IsComputed)
				return text.Append(" AS ").Append(column.ComputeExpression).Append(column.IsPersisted ? " PERSISTED" : string.Empty).ToString();
			text.Append(' ').Append(column.DataType.GetTypeString());
			if (sqlColumn != null && sqlColumn.IsFileStream)
				text.Append(" FILESTREAM");
			if (sqlColumn != null && sqlColumn.IsSparse)
				text.Append(" SPARSE");
			if (!string.IsNullOrEmpty(column.Collation))
				text.Append(" COLLATE ").Append(column.Collation);
			if (sqlColumn != null && sqlColumn.IsIdentity)
				text.AppendFormat(CultureInfo.InvariantCulture, " IDENTITY ({0}, {1})", sqlColumn.IdentitySeed ?? 1, sqlColumn.IdentityIncrement ?? 1).Append(sqlColumn.IsNotForReplication ? " NOT FOR REPLICATION" : string.Empty);
			if (sqlColumn != null && sqlColumn.IsRowGuidCol)
				text.Append(" ROWGUIDCOL");
			return text.Append(column.Nullable ? " NULL" : " NOT NULL").ToString();
		}

		private static string Columns(DbIndex index)
		{
			return string.Join(", ", index.Columns.Cast<DbColumn>().Where(column => index.GetSortOrder(column) != DbIndex.SortOrderType.Included).Select(column => Quote(column.Name) + (index.IsSortOrderSupported && index.GetSortOrder(column) == DbIndex.SortOrderType.Descending ? " DESC" : string.Empty)));
		}

		private static string Storage(SqlStorageOptions storage)
		{
			if (storage == null || storage.IsDefaultFilegroup && string.IsNullOrEmpty(storage.PartitionSchemeName))
				return string.Empty;
			return !string.IsNullOrEmpty(storage.PartitionSchemeName) ? " ON " + Quote(storage.PartitionSchemeName) + " (" + Quote(storage.PartitionColumnName) + ")" : string.IsNullOrEmpty(storage.Filegroup) ? string.Empty : " ON " + Quote(storage.Filegroup);
		}

		public static string ConstraintDefinition(DbObject constraint)
		{
			DbColumnCollection columns = ((IDbConstraint)constraint).Columns;
			string name = "CONSTRAINT " + Quote(constraint.Name) + " ";
			if (constraint is SqlDefaultConstraint)
				return name + "DEFAULT " + ((SqlDefaultConstraint)constraint).Condition + " FOR " + Quote(columns.Count > 0 ? columns[0].Name : string.Empty);
			if (constraint is DbCheckConstraint)
				return name + "CHECK " + (((SqlCheckConstraint)constraint)?.IsNotForReplication == true ? "NOT FOR REPLICATION " : string.Empty) + "(" + TrimParentheses(((DbCheckConstraint)constraint).Condition) + ")";
			if (constraint is DbForeignKey)
			{
				DbForeignKey key = (DbForeignKey)constraint;
				return name + "FOREIGN KEY (" + string.Join(", ", columns.Cast<DbColumn>().Select(column => Quote(column.Name))) + ") REFERENCES " + names.Build(key.ReferencedTableSchema, key.ReferencedTableName) +
					" (" + string.Join(", ", key.ReferencedColumns.Select(Quote)) + ")" + (key.DeleteRule != "NO ACTION" ? " ON DELETE " + key.DeleteRule : string.Empty) + (key.UpdateRule != "NO ACTION" ? " ON UPDATE " + key.UpdateRule : string.Empty);
			}
			DbUniqueKey unique = (DbUniqueKey)constraint;
			SqlRelationalIndex index = (constraint.OwnerObject as SqlTable)?.Indexes.OfType<SqlRelationalIndex>().FirstOrDefault(relationalIndex => string.Equals(relationalIndex.Name, constraint.Name, StringComparison.OrdinalIgnoreCase));
			bool clustered = index != null ? index.Clustered : unique.IsPrimary;
			return name + (unique.IsPrimary ? "PRIMARY KEY" : "UNIQUE") + (clustered ? " CLUSTERED" : " NONCLUSTERED") + " (" + Columns(unique) + ")" + (index != null ? Storage(index.StorageOptions) : string.Empty);
		}

		private static string TrimParentheses(string expression)
		{
			string text = (expression ?? string.Empty).Trim();
			return text.StartsWith("(", StringComparison.Ordinal) && text.EndsWith(")", StringComparison.Ordinal) ? text.Substring(1, text.Length - 2) : text;
		}

		private static string CreateTable(SqlTable table)
		{
			StringBuilder script = new StringBuilder("CREATE TABLE ").Append(TableName(table)).Append(" (\r\n");
			List<string> lines = table.Columns.Cast<DbColumn>().Select(ColumnDefinition).ToList();
			lines.AddRange(table.Constraints.Cast<DbObject>().Where(item => !(item is SqlDefaultConstraint)).OrderBy(item => item is DbForeignKey ? 1 : 0).Select(ConstraintDefinition));
			script.Append(string.Join(",\r\n", lines.Select(line => "  " + line))).Append("\r\n)").Append(Storage(table.StorageOptions));
			if (!table.StorageOptions.IsDefaultTextFilegroup && !string.IsNullOrEmpty(table.StorageOptions.TextFilegroup))
				script.Append(" TEXTIMAGE_ON ").Append(Quote(table.StorageOptions.TextFilegroup));
			if (table.IsMemoryOptimized)
				script.Append(" WITH (MEMORY_OPTIMIZED = ON, DURABILITY = ").Append(table.Durability ? "SCHEMA_AND_DATA" : "SCHEMA_ONLY").Append(")");
			script.Append(";\r\nGO\r\n");
			foreach (SqlDefaultConstraint constraint in table.Constraints.OfType<SqlDefaultConstraint>())
				script.Append("ALTER TABLE ").Append(TableName(table)).Append(" ADD ").Append(ConstraintDefinition(constraint)).Append(";\r\nGO\r\n");
			foreach (SqlIndex index in table.Indexes.OfType<SqlIndex>().Where(index => !(index is SqlRelationalIndex) || !((SqlRelationalIndex)index).IsPrimary && !((SqlRelationalIndex)index).IsUniqueConstraint))
				script.Append(CreateIndex(index)).Append("\r\nGO\r\n");
			foreach (SqlStatistics statistics in table.Statistics.OfType<SqlStatistics>().Where(statistics => !statistics.IsAutoCreated))
				script.Append(CreateStatistics(statistics)).Append("\r\nGO\r\n");
			foreach (DbTrigger trigger in table.Triggers.OfType<DbTrigger>())
				script.Append(trigger.Sql?.Trim()).Append("\r\nGO\r\n");
			script.Append(Comments(table));
			return script.ToString();
		}

		private static string Comment(string comment, string level1Type, DbObject table, string level2Type = null, string level2Name = null)
		{
			return string.IsNullOrEmpty(comment) ? string.Empty : "EXEC sys.sp_addextendedproperty N'MS_Description', " + Literal(comment) + ", 'SCHEMA', " + Literal(table.SchemaName) + ", '" + level1Type + "', " + Literal(table.Name) +
				(level2Type != null ? ", '" + level2Type + "', " + Literal(level2Name) : string.Empty) + "\r\nGO\r\n";
		}

		private static string Comments(SqlTable table)
		{
			StringBuilder script = new StringBuilder(Comment(table.Comment, "TABLE", table));
			foreach (DbColumn column in table.Columns)
				script.Append(Comment(column.Comment, "TABLE", table, "COLUMN", column.Name));
			foreach (SqlIndex index in table.Indexes.OfType<SqlIndex>())
				script.Append(Comment(index.Comment, "TABLE", table, "INDEX", index.Name));
			return script.ToString();
		}

		public static string CreateIndex(SqlIndex index)
		{
			DbObject table = index.OwnerObject;
			StringBuilder script = new StringBuilder("CREATE ");
			List<string> options = new List<string>();
			if (index is SqlXmlIndex)
			{
				SqlXmlIndex xml = (SqlXmlIndex)index;
				script.Append(xml.IsPrimary ? "PRIMARY XML INDEX " : "XML INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table)).Append(" (").Append(Columns(index)).Append(")");
				if (!xml.IsPrimary)
					script.Append(" USING XML INDEX ").Append(Quote(xml.PrimaryIndex)).Append(" FOR ").Append(xml.SecondaryIndexType);
			}
			else if (index is SqlSpatialIndex)
			{
				SqlSpatialIndex spatial = (SqlSpatialIndex)index;
				script.Append("SPATIAL INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table)).Append(" (").Append(Columns(index)).Append(")");
				if (!string.IsNullOrEmpty(spatial.GridTesselation))
					script.Append(" USING ").Append(spatial.GridTesselation);
				if (spatial.GridTesselation != null && spatial.GridTesselation.StartsWith("GEOMETRY", StringComparison.OrdinalIgnoreCase))
					options.Add(string.Format(CultureInfo.InvariantCulture, "BOUNDING_BOX = ({0}, {1}, {2}, {3})", spatial.XMin, spatial.YMin, spatial.XMax, spatial.YMax));
				if (spatial.GridDensity.Count == 4)
					options.Add("GRIDS = (" + string.Join(", ", spatial.GridDensity.Select((text, number) => "LEVEL_" + (number + 1) + " = " + text)) + ")");
				options.Add("CELLS_PER_OBJECT = " + spatial.CellsPerObject.ToString(CultureInfo.InvariantCulture));
			}
			else if (index is SqlColumnstoreIndex)
			{
				SqlColumnstoreIndex columnstore = (SqlColumnstoreIndex)index;
				script.Append(columnstore.Clustered ? "CLUSTERED COLUMNSTORE INDEX " : "NONCLUSTERED COLUMNSTORE INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table));
				if (!columnstore.Clustered)
					script.Append(" (").Append(string.Join(", ", index.Columns.Cast<DbColumn>().Select(column => Quote(column.Name)))).Append(")");
				if (!string.IsNullOrEmpty(columnstore.Filter))
					script.Append(" WHERE ").Append(TrimParentheses(columnstore.Filter));
			}
			else
			{
				SqlRelationalIndex relational = (SqlRelationalIndex)index;
				script.Append(index.Unique ? "UNIQUE " : string.Empty).Append(relational.Clustered ? "CLUSTERED" : "NONCLUSTERED").Append(" INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table)).Append(" (").Append(Columns(index)).Append(")");
				List<DbColumn> included = index.Columns.Cast<DbColumn>().Where(column => index.GetSortOrder(column) == DbIndex.SortOrderType.Included).ToList();
				if (included.Count > 0)
					script.Append(" INCLUDE (").Append(string.Join(", ", included.Select(column => Quote(column.Name)))).Append(")");
				if (!string.IsNullOrEmpty(relational.Filter))
					script.Append(" WHERE ").Append(TrimParentheses(relational.Filter));
				if (index is SqlRelationalHashIndex)
					options.Add("BUCKET_COUNT = " + ((SqlRelationalHashIndex)index).BucketCount.ToString(CultureInfo.InvariantCulture));
			}
			if (index.PadIndex)
				options.Add("PAD_INDEX = ON");
			if (index.Fillfactor > 0)
				options.Add("FILLFACTOR = " + index.Fillfactor.ToString(CultureInfo.InvariantCulture));
			if (index.IgnoreDupKey)
				options.Add("IGNORE_DUP_KEY = ON");
			if (index.StatisticsNorecompute)
				options.Add("STATISTICS_NORECOMPUTE = ON");
			if (index.AllowRowLocks == false)
				options.Add("ALLOW_ROW_LOCKS = OFF");
			if (index.AllowPageLocks == false)
				options.Add("ALLOW_PAGE_LOCKS = OFF");
			if (index.MaxDop > 0)
				options.Add("MAXDOP = " + index.MaxDop.ToString(CultureInfo.InvariantCulture));
			foreach (KeyValuePair<string, List<int>> compression in index.StorageOptions.DataCompressions.Where(pair => !string.Equals(pair.Key, "NONE", StringComparison.OrdinalIgnoreCase) && !pair.Key.StartsWith("COLUMNSTORE", StringComparison.OrdinalIgnoreCase)))
				options.Add("DATA_COMPRESSION = " + compression.Key);
			if (options.Count > 0)
				script.Append(" WITH (").Append(string.Join(", ", options)).Append(")");
			script.Append(Storage(index.StorageOptions)).Append(";");
			if (index.IsDisabled)
				script.Append("\r\nALTER INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table)).Append(" DISABLE;");
			return script.ToString();
		}

		public static string CreateStatistics(SqlStatistics statistics)
		{
			StringBuilder script = new StringBuilder("CREATE STATISTICS ").Append(Quote(statistics.Name)).Append(" ON ").Append(TableName(statistics.OwnerObject))
				.Append(" (").Append(string.Join(", ", statistics.Columns.Cast<DbColumn>().Select(column => Quote(column.Name)))).Append(")");
			if (!string.IsNullOrEmpty(statistics.FilterExpression))
				script.Append(" WHERE ").Append(TrimParentheses(statistics.FilterExpression));
			List<string> options = new List<string>();
			if (statistics.SampleValue.HasValue)
				options.Add("SAMPLE " + statistics.SampleValue.Value.ToString(CultureInfo.InvariantCulture) + (statistics.SampleMeasurementUnit == SampleMeasurementUnit.Percent ? " PERCENT" : " ROWS"));
			if (statistics.IsNorecompute)
				options.Add("NORECOMPUTE");
			if (statistics.IsIncremental)
				options.Add("INCREMENTAL = ON");
			if (options.Count > 0)
				script.Append(" WITH ").Append(string.Join(", ", options));
			return script.Append(";").ToString();
		}

		private static string FileSpecification(SqlDbFile file)
		{
			StringBuilder text = new StringBuilder("(NAME = ").Append(Literal(file.Name)).Append(", FILENAME = ").Append(Literal(file.PhysicalName ?? file.GeneratePhysicalName(file.OwnerObject)));
			if (file.FileType != DbFileType.FileStream)
			{
				text.AppendFormat(CultureInfo.InvariantCulture, ", SIZE = {0}KB", file.Size);
				text.Append(", MAXSIZE = ").Append(file.MaxSize < 0 ? "UNLIMITED" : file.MaxSize.ToString(CultureInfo.InvariantCulture) + "KB");
				text.Append(", FILEGROWTH = ").Append(file.Growth.ToString(CultureInfo.InvariantCulture)).Append(file.IsPercentGrowth ? "%" : "KB");
			}
			return text.Append(")").ToString();
		}

		private static string CreateDatabase(SqlDatabase database)
		{
			StringBuilder script = new StringBuilder("CREATE DATABASE ").Append(Quote(database.Name));
			List<SqlDbFile> data = database.DbFiles.Where(dbFile => dbFile.FileType != DbFileType.Log).ToList();
			if (data.Count > 0)
			{
				List<string> groups = new List<string>();
				foreach (IGrouping<string, SqlDbFile> group in data.GroupBy(dbFile => dbFile.Filegroup ?? "PRIMARY"))
				{
					SqlDbFileGroup filegroup = database.Filegroups.FirstOrDefault(dbFileGroup => string.Equals(dbFileGroup.Name, group.Key, StringComparison.OrdinalIgnoreCase));
					string head = string.Equals(group.Key, "PRIMARY", StringComparison.OrdinalIgnoreCase) ? "PRIMARY" : "FILEGROUP " + Quote(group.Key) +
						(filegroup?.GroupType == SqlDbFileGroupType.FileStreamDataFilegroup ? " CONTAINS FILESTREAM" : filegroup?.GroupType == SqlDbFileGroupType.MemoryOptimizedDataFilegroup ? " CONTAINS MEMORY_OPTIMIZED_DATA" : string.Empty) + (filegroup?.IsDefault == true ? " DEFAULT" : string.Empty);
					groups.Add(head + "\r\n  " + string.Join(",\r\n  ", group.Select(FileSpecification)));
				}
				script.Append("\r\nON ").Append(string.Join(",\r\n", groups));
			}
			List<SqlDbFile> logs = database.DbFiles.Where(dbFile => dbFile.FileType == DbFileType.Log).ToList();
			if (logs.Count > 0)
				script.Append("\r\nLOG ON\r\n  ").Append(string.Join(",\r\n  ", logs.Select(FileSpecification)));
			if (!string.IsNullOrEmpty(database.CollationName))
				script.Append("\r\nCOLLATE ").Append(database.CollationName);
			return script.Append(";").ToString();
		}

		/// <summary>
		/// The script that turns <paramref name="target"/> (the server's state) into <paramref name="source"/>.
		/// </summary>
		public static string GetAlterScript(DbObject source, DbObject target)
		{
			if (source is SqlTable && target is SqlTable)
				return AlterTable((SqlTable)source, (SqlTable)target);
			StringBuilder script = new StringBuilder();
			if (source.Name != target.Name && !(source is DbDatabase))
				script.Append(Rename(target, source.Name));
			if (source is DbSourceObject)
				return script.Append(Regex.Replace(((DbSourceObject)source).Sql ?? string.Empty, @"^\s*CREATE\b", "ALTER", RegexOptions.IgnoreCase)).ToString();
			if (source is SqlIndex || source is SqlStatistics || source is IDbConstraint)
				return script.Append(Drop(target)).Append("\r\n").Append(GetCreateScript(source)).ToString();
			return script.ToString();
		}

		private static string Rename(DbObject target, string newName)
		{
			string kind = target is SqlIndex || target is SqlStatistics ? "INDEX" : target is DbColumn ? "COLUMN" : "OBJECT";
			string name = target is SqlIndex || target is SqlStatistics || target is DbColumn ? names.Build(target.SchemaName, target.OwnerObject.Name, target.Name) : names.Build(target.SchemaName, target.Name);
			return "EXEC sp_rename " + Literal(name) + ", " + Literal(newName) + ", '" + kind + "';\r\n";
		}

		private static string Drop(DbObject target)
		{
			if (target is IDbConstraint)
				return "ALTER TABLE " + TableName(target.OwnerObject) + " DROP CONSTRAINT " + Quote(target.Name) + ";";
			if (target is SqlStatistics)
				return "DROP STATISTICS " + names.Build(target.SchemaName, target.OwnerObject.Name, target.Name) + ";";
			return "DROP INDEX " + Quote(target.Name) + " ON " + TableName(target.OwnerObject) + ";";
		}

		private static string AlterTable(SqlTable source, SqlTable target)
		{
			StringBuilder script = new StringBuilder();
			string table = TableName(source);
			if (source.Name != target.Name || source.SchemaName != target.SchemaName)
				script.Append(Rename(target, source.Name));
			Func<IEnumerable<DbObject>, DbObject, DbObject> find = (items, item) => items.FirstOrDefault(other => string.Equals(other.Name, item.OldName ?? item.Name, StringComparison.OrdinalIgnoreCase));
			List<DbObject> oldConstraints = target.Constraints.Cast<DbObject>().ToList();
			List<DbObject> newConstraints = source.Constraints.Cast<DbObject>().ToList();
			List<SqlIndex> oldIndexes = target.Indexes.OfType<SqlIndex>().Where(index => !(index is SqlRelationalIndex) || !((SqlRelationalIndex)index).IsPrimary && !((SqlRelationalIndex)index).IsUniqueConstraint).ToList();
			List<SqlIndex> newIndexes = source.Indexes.OfType<SqlIndex>().Where(index => !(index is SqlRelationalIndex) || !((SqlRelationalIndex)index).IsPrimary && !((SqlRelationalIndex)index).IsUniqueConstraint).ToList();
			Func<DbObject, string> text = item => item is IDbConstraint ? ConstraintDefinition(item) : item is SqlIndex ? CreateIndex((SqlIndex)item) : string.Empty;
			List<DbObject> dropped = oldConstraints.Where(item => !newConstraints.Any(item => find(new[] { item }, item) != null && text(item) == text(item)))
				.Concat(oldIndexes.Where(index => !newIndexes.Any(index => find(new[] { index }, index) != null && text(index) == text(index)))).ToList();
			foreach (DbObject item in dropped.OrderBy(item => item is DbForeignKey ? 0 : 1))
				script.Append(Drop(item)).Append("\r\n");
			foreach (DbColumn column in target.Columns.Cast<DbColumn>().Where(column => find(source.Columns.Cast<DbObject>(), column) == null && !source.Columns.Cast<DbColumn>().Any(column => string.Equals(column.OldName, column.Name, StringComparison.OrdinalIgnoreCase))))
				script.Append("ALTER TABLE ").Append(table).Append(" DROP COLUMN ").Append(Quote(column.Name)).Append(";\r\n");
			foreach (DbColumn column in source.Columns)
			{
				DbColumn old = (DbColumn)find(target.Columns.Cast<DbObject>(), column);
				if (old == null)
					script.Append("ALTER TABLE ").Append(table).Append(" ADD ").Append(ColumnDefinition(column)).Append(";\r\n");
				else
				{
					if (old.Name != column.Name)
						script.Append("EXEC sp_rename " + Literal(names.Build(target.SchemaName, target.Name, old.Name)) + ", " + Literal(column.Name) + ", 'COLUMN';\r\n");
					string before = ColumnDefinition(old).Substring(Quote(old.Name).Length), after = ColumnDefinition(column).Substring(Quote(column.Name).Length);
					if (before != after)
						script.Append(column.IsComputed || old.IsComputed
							? "ALTER TABLE " + table + " DROP COLUMN " + Quote(column.Name) + ";\r\nALTER TABLE " + table + " ADD " + ColumnDefinition(column) + ";\r\n"
							: "ALTER TABLE " + table + " ALTER COLUMN " + Regex.Replace(ColumnDefinition(column), @" IDENTITY \([^)]*\)( NOT FOR REPLICATION)?| ROWGUIDCOL", string.Empty) + ";\r\n");
				}
			}
			foreach (DbObject item in newConstraints.Concat(newIndexes).Where(item => !(find(oldConstraints.Concat(oldIndexes), item) is DbObject old) || dropped.Contains(old)).OrderBy(item => item is DbForeignKey ? 1 : 0))
				script.Append(item is SqlIndex ? CreateIndex((SqlIndex)item) : "ALTER TABLE " + table + " ADD " + ConstraintDefinition(item) + ";").Append("\r\n");
			if (source.Comment != target.Comment)
				script.Append(string.IsNullOrEmpty(target.Comment) ? Comment(source.Comment, "TABLE", source) : "EXEC sys.sp_updateextendedproperty N'MS_Description', " + Literal(source.Comment) + ", 'SCHEMA', " + Literal(source.SchemaName) + ", 'TABLE', " + Literal(source.Name) + "\r\n");
			return script.ToString();
		}
	}
}
