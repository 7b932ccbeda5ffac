/*
 * Turns model objects into T-SQL text. GetCreateScript picks a builder by the object's kind
 * (table, view or other source object, index, statistics, constraint, database, schema).
 * GetAlterScript compares an edited object (source) with the server's copy (target): tables go
 * through NeedsRebuild to AlterTable or RebuildTable, databases go to AlterDatabase, and other
 * objects are compared by text or by Shape. Old and new items are paired through Find, Previous
 * and Was, which follow OldName and the option group that Option reads. Every builder returns a
 * string with batches split by GO lines, and the only shared state is the static name converter
 * and three read-only option maps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace Devart.DbForge.SqlServer
{
	using SqlStatistics = Devart.DbForge.DbObjects.SqlServer.SqlStatistics;

	/// <summary>
	/// T-SQL scripts of model objects: CREATE scripts, and the ALTER script that turns one state of an object into another.
	/// </summary>
	public static class SqlScriptGenerator
	{
		/// <summary>
		/// Every identifier in the output is quoted and qualified by this one converter, so the
		/// text comparisons below (Shape, the column-rename rewriting and the storage stripping in
		/// AlterTable) all compare strings it produced.
		/// </summary>
		private static readonly ISchemaObjectNameConverter names = SchemaObjectNameConverter.Default;

		/// <summary>
		/// AlterTable finds renamed columns by matching this quoted form exactly, so the same name
		/// must always quote to the same text.
		/// </summary>
		private static string Quote(string name) => names.QuoteName(name);

		/// <summary>
		/// A Unicode string literal with each single quote doubled, and null taken as empty: it's
		/// gives N'it''s', and null gives N''.
		/// </summary>
		private static string Literal(string text) => "N'" + (text ?? string.Empty).Replace("'", "''") + "'";

		/// <summary>
		/// A two-part name from the object's own schema and name; through OwnerObject it also names
		/// the table that an index, statistics or constraint sits on.
		/// </summary>
		private static string TableName(DbObject dbObject) => names.Build(dbObject.SchemaName, dbObject.Name);

		/// <summary>
		/// Each kind is tested in turn and the first match wins; a kind not listed yields an empty
		/// string rather than an error.
		/// </summary>
		public static string GetCreateScript(DbObject dbObject)
		{
			if (dbObject is SqlTable)
				return CreateTable((SqlTable)dbObject);
			// A view is passed to SourceAlter as a source object, so it must be tested before the
			// general DbSourceObject case. SourceAlter always returns text that begins with ALTER
			// VIEW, adding that head when it is missing, and only that leading keyword becomes
			// CREATE, so options and the check option are written the same way as in an alter.
			if (dbObject is SqlView)
				return Regex.Replace(SourceAlter((SqlView)dbObject), @"^ALTER\b", "CREATE");
			// Any other source object is scripted as its stored text, trimmed; a null text gives
			// an empty string.
			if (dbObject is DbSourceObject)
				return ((DbSourceObject)dbObject).Sql?.Trim() ?? string.Empty;
			if (dbObject is SqlIndex)
				return CreateIndex((SqlIndex)dbObject);
			if (dbObject is SqlStatistics)
				return CreateStatistics((SqlStatistics)dbObject);
			// A constraint is added to its owner table in a statement of its own, with the same
			// definition that CREATE TABLE writes inline.
			if (dbObject is IDbConstraint)
				return "ALTER TABLE " + TableName(dbObject.OwnerObject) + " ADD " + ConstraintDefinition(dbObject) + ";";
			if (dbObject is SqlDatabase)
				return CreateDatabase((SqlDatabase)dbObject);
			// AUTHORIZATION is written only when the schema has a principal name.
			if (dbObject is SqlSchema)
				return "CREATE SCHEMA " + Quote(dbObject.Name) + (((SqlSchema)dbObject).PrincipalName != null ? " AUTHORIZATION " + Quote(((SqlSchema)dbObject).PrincipalName) : string.Empty) + ";";
			return string.Empty;
		}

		/// <summary>
		/// The column as CREATE TABLE and ALTER TABLE … ADD write it.
		/// </summary>
		public static string ColumnDefinition(DbColumn column)
		{
			// FILESTREAM, SPARSE, identity, ROWGUIDCOL and the inline default are written only for
			// a SqlColumn; any other DbColumn gets only its type, collation and nullability.
			SqlColumn sqlColumn = column as SqlColumn;
			StringBuilder text = new StringBuilder(Quote(column.Name));
			// A computed column is only its expression and an optional PERSISTED, with no type or
			// nullability, so AlterTable's comparison of the text after the name sees only those.
			if (column.IsComputed)
				return text.Append(" AS ").Append(column.ComputeExpression).Append(column.IsPersisted ? " PERSISTED" : string.Empty).ToString();
			text.Append(' ').Append(column.DataType.GetTypeString());
			if (sqlColumn != null && sqlColumn.IsFileStream)
				text.Append(" FILESTREAM");
			if (sqlColumn != null && sqlColumn.IsSparse)
				text.Append(" SPARSE");
			if (!string.IsNullOrEmpty(column.Collation))
				text.Append(" COLLATE ").Append(column.Collation);
			// A missing seed or increment counts as 1, so a null seed with an increment of 5 gives
			// IDENTITY (1, 5). NOT FOR REPLICATION is written right after the parentheses, where
			// AlterTable's ALTER COLUMN regex expects it when it cuts the identity clause out.
			if (sqlColumn != null && sqlColumn.IsIdentity)
				text.AppendFormat(CultureInfo.InvariantCulture, " IDENTITY ({0}, {1})", sqlColumn.IdentitySeed ?? 1, sqlColumn.IdentityIncrement ?? 1).Append(sqlColumn.IsNotForReplication ? " NOT FOR REPLICATION" : string.Empty);
			if (sqlColumn != null && sqlColumn.IsRowGuidCol)
				text.Append(" ROWGUIDCOL");
			// Nullability is always spelled out, so a change from NULL to NOT NULL shows as a text
			// difference in AlterTable and becomes an ALTER COLUMN.
			text.Append(column.Nullable ? " NULL" : " NOT NULL");
			// A default that no default constraint holds (a new column's from the column dialog) is added with the column.
			return (sqlColumn != null && sqlColumn.GetDefaultConstraint() == null && !string.IsNullOrEmpty(column.DefaultValue) ? text.Append(" DEFAULT ").Append(column.DefaultValue) : text).ToString();
		}

		private static string Columns(DbIndex index)
		{
			// Key columns in the index's order, without the included ones, which CreateIndex
			// writes in its own INCLUDE list; DESC is added only when the index supports sort
			// order. For A ascending, B descending and C included this gives A, B DESC, each
			// quoted.
			return string.Join(", ", index.Columns.Cast<DbColumn>().Where(column => index.GetSortOrder(column) != DbIndex.SortOrderType.Included).Select(column => Quote(column.Name) + (index.IsSortOrderSupported && index.GetSortOrder(column) == DbIndex.SortOrderType.Descending ? " DESC" : string.Empty)));
		}

		private static string Storage(SqlStorageOptions storage)
		{
			// Nothing is written when there are no options, or when the default filegroup is used
			// with no partition scheme; && binds tighter than ||, so the partition test belongs to
			// the filegroup test.
			if (storage == null || storage.IsDefaultFilegroup && string.IsNullOrEmpty(storage.PartitionSchemeName))
				return string.Empty;
			// A partition scheme wins over a filegroup and is written with its partitioning
			// column, ON ps (col); otherwise a named filegroup gives ON fg. NeedsRebuild and
			// AlterTable compare these strings, so a change here changes what counts as a move.
			return !string.IsNullOrEmpty(storage.PartitionSchemeName) ? " ON " + Quote(storage.PartitionSchemeName) + " (" + Quote(storage.PartitionColumnName) + ")" : string.IsNullOrEmpty(storage.Filegroup) ? string.Empty : " ON " + Quote(storage.Filegroup);
		}

		public static string ConstraintDefinition(DbObject constraint)
		{
			DbColumnCollection columns = ((IDbConstraint)constraint).Columns;
			// A constraint not yet on the server whose name the system would pick is written
			// without a CONSTRAINT clause, so the server names it; every other constraint keeps
			// its own quoted name.
			string name = constraint.IsNotCreated && (constraint as IDbSystemNamedObject)?.IsSystemNamed == true ? string.Empty : "CONSTRAINT " + Quote(constraint.Name) + " ";
			// A default is DEFAULT expression FOR column, with the expression taken as stored in
			// Condition and the column taken from the first entry of the list; an empty list gives
			// the quoted empty name.
			if (constraint is SqlDefaultConstraint)
				return name + "DEFAULT " + ((SqlDefaultConstraint)constraint).Condition + " FOR " + Quote(columns.Count > 0 ? columns[0].Name : string.Empty);
			// One outer pair of parentheses is cut before the condition is wrapped again, so outer
			// parentheses are not stacked on each script: a stored (Qty > 0) is written CHECK (Qty
			// > 0). NOT FOR REPLICATION goes between CHECK and the condition.
			if (constraint is DbCheckConstraint)
				return name + "CHECK " + (((SqlCheckConstraint)constraint)?.IsNotForReplication == true ? "NOT FOR REPLICATION " : string.Empty) + "(" + TrimParentheses(((DbCheckConstraint)constraint).Condition) + ")";
			if (constraint is DbForeignKey)
			{
				DbForeignKey key = (DbForeignKey)constraint;
				// Referenced columns are quoted in the order ReferencedColumns gives; ON DELETE
				// and ON UPDATE are written only when the rule text differs from NO ACTION, the
				// server's default.
				return name + "FOREIGN KEY (" + string.Join(", ", columns.Cast<DbColumn>().Select(column => Quote(column.Name))) + ") REFERENCES " + names.Build(key.ReferencedTableSchema, key.ReferencedTableName) +
					" (" + string.Join(", ", key.ReferencedColumns.Select(Quote)) + ")" + (key.DeleteRule != "NO ACTION" ? " ON DELETE " + key.DeleteRule : string.Empty) + (key.UpdateRule != "NO ACTION" ? " ON UPDATE " + key.UpdateRule : string.Empty);
			}
			// Anything that is not a default, check or foreign key is taken to be a primary key or
			// unique constraint.
			DbUniqueKey unique = (DbUniqueKey)constraint;
			// The key's physical settings come from the owner table's index of the same name,
			// matched ignoring case; when the owner is not a SqlTable or no such index exists,
			// index stays null.
			SqlRelationalIndex index = (constraint.OwnerObject as SqlTable)?.Indexes.OfType<SqlRelationalIndex>().FirstOrDefault(relationalIndex => string.Equals(relationalIndex.Name, constraint.Name, StringComparison.OrdinalIgnoreCase));
			// Without that index a primary key is written clustered and a unique constraint
			// nonclustered, as the server creates them by default.
			bool clustered = index != null ? index.Clustered : unique.IsPrimary;
			// The storage clause comes only from the matched index, so a key without one is
			// written with no ON clause.
			return name + (unique.IsPrimary ? "PRIMARY KEY" : "UNIQUE") + (clustered ? " CLUSTERED" : " NONCLUSTERED") + " (" + Columns(unique) + ")" + (index != null ? Storage(index.StorageOptions) : string.Empty);
		}

		/// <summary>
		/// Cuts one pair of parentheses only when that pair encloses the whole expression; the
		/// CHECK, WHERE and filter clauses that call it add their own or need none.
		/// </summary>
		private static string TrimParentheses(string expression)
		{
			string text = (expression ?? string.Empty).Trim();
			int depth = 0;
			// The scan stops before the last character: if the depth falls back to zero earlier,
			// the first opening parenthesis closes before the end, so the outer pair does not wrap
			// everything. In (a > 0) AND (b > 0) the depth reaches zero at index 6 and the text is
			// returned unchanged.
			for (int i = 0; i < text.Length - 1; i++)
				if (text[i] == '(')
					depth++;
				else if (text[i] == ')' && --depth == 0)
					return text;
			// Reached when no early close was found. ((a > 0)) keeps the depth above zero until
			// the last character, so one pair is cut and (a > 0) is returned; a text without a
			// leading parenthesis, such as a > 0, comes back as it is.
			return text.StartsWith("(", StringComparison.Ordinal) && text.EndsWith(")", StringComparison.Ordinal) ? text.Substring(1, text.Length - 2) : text;
		}

		private static string CreateTable(SqlTable table)
		{
			// The body lists the columns first and the table-level constraints after them, each on
			// its own line indented by two spaces and separated by commas.
			StringBuilder script = new StringBuilder("CREATE TABLE ").Append(TableName(table)).Append(" (\r\n");
			List<string> lines = table.Columns.Cast<DbColumn>().Select(ColumnDefinition).ToList();
			// Default constraints are left out of the body and added later by ALTER TABLE. Foreign
			// keys are sorted after the other constraints, and OrderBy is stable, so each group
			// keeps the collection's order.
			lines.AddRange(table.Constraints.Cast<DbObject>().Where(item => !(item is SqlDefaultConstraint)).OrderBy(item => item is DbForeignKey ? 1 : 0).Select(ConstraintDefinition));
			script.Append(string.Join(",\r\n", lines.Select(line => "  " + line))).Append("\r\n)").Append(Storage(table.StorageOptions));
			// TEXTIMAGE_ON is written only for a named text filegroup that is not the default one.
			if (!table.StorageOptions.IsDefaultTextFilegroup && !string.IsNullOrEmpty(table.StorageOptions.TextFilegroup))
				script.Append(" TEXTIMAGE_ON ").Append(Quote(table.StorageOptions.TextFilegroup));
			// Durability true writes SCHEMA_ONLY and false writes SCHEMA_AND_DATA.
			if (table.IsMemoryOptimized)
				script.Append(" WITH (MEMORY_OPTIMIZED = ON, DURABILITY = ").Append(table.Durability ? "SCHEMA_ONLY" : "SCHEMA_AND_DATA").Append(")");
			// GO ends the CREATE TABLE so that each following statement runs in a batch of its own
			// against the created table.
			script.Append(";\r\nGO\r\n");
			// Each default constraint is added in a batch of its own once the table exists, with
			// the name ConstraintDefinition gives it.
			foreach (SqlDefaultConstraint constraint in table.Constraints.OfType<SqlDefaultConstraint>())
				script.Append("ALTER TABLE ").Append(TableName(table)).Append(" ADD ").Append(ConstraintDefinition(constraint)).Append(";\r\nGO\r\n");
			// Indexes that back a primary key or unique constraint are already created by the
			// constraint in the body, so only the others are created here.
			foreach (SqlIndex index in table.Indexes.OfType<SqlIndex>().Where(index => !(index is SqlRelationalIndex) || !((SqlRelationalIndex)index).IsPrimary && !((SqlRelationalIndex)index).IsUniqueConstraint))
				script.Append(CreateIndex(index)).Append("\r\nGO\r\n");
			// Statistics the server created on its own are skipped; only user statistics are
			// scripted.
			foreach (SqlStatistics statistics in table.Statistics.OfType<SqlStatistics>().Where(statistics => !statistics.IsAutoCreated))
				script.Append(CreateStatistics(statistics)).Append("\r\nGO\r\n");
			// Each trigger is its stored text in a batch of its own, as CREATE TRIGGER must start
			// a batch; a null text appends nothing but the GO.
			foreach (DbTrigger trigger in table.Triggers.OfType<DbTrigger>())
				script.Append(trigger.Sql?.Trim()).Append("\r\nGO\r\n");
			// Descriptions come last, once every column and index they name exists.
			script.Append(Comments(table));
			return script.ToString();
		}

		private static string Comment(string comment, string level1Type, DbObject table, string level2Type = null, string level2Name = null)
		{
			// An empty comment yields no statement, so callers append the result unconditionally.
			// A comment Key on column Id of table dbo.T gives EXEC sys.sp_addextendedproperty
			// N'MS_Description', N'Key', 'SCHEMA', N'dbo', 'TABLE', N'T', 'COLUMN', N'Id' and a GO
			// line.
			return string.IsNullOrEmpty(comment) ? string.Empty : "EXEC sys.sp_addextendedproperty N'MS_Description', " + Literal(comment) + ", 'SCHEMA', " + Literal(table.SchemaName) + ", '" + level1Type + "', " + Literal(table.Name) +
				(level2Type != null ? ", '" + level2Type + "', " + Literal(level2Name) : string.Empty) + "\r\nGO\r\n";
		}

		private static string Comments(SqlTable table)
		{
			// The table's own description first, then one for each column and index that has a
			// comment.
			StringBuilder script = new StringBuilder(Comment(table.Comment, "TABLE", table));
			foreach (DbColumn column in table.Columns)
				script.Append(Comment(column.Comment, "TABLE", table, "COLUMN", column.Name));
			foreach (SqlIndex index in table.Indexes.OfType<SqlIndex>())
				script.Append(Comment(index.Comment, "TABLE", table, "INDEX", index.Name));
			return script.ToString();
		}

		public static string CreateIndex(SqlIndex index)
		{
			// The owner is the table or view the index is on, named in the ON clause and in the
			// DISABLE statement.
			DbObject table = index.OwnerObject;
			StringBuilder script = new StringBuilder("CREATE ");
			// Options from the kind-specific branches and the common settings below are gathered
			// here and written as one WITH clause.
			List<string> options = new List<string>();
			if (index is SqlXmlIndex)
			{
				SqlXmlIndex xml = (SqlXmlIndex)index;
				// A primary XML index names only its column; a secondary one also names its
				// primary XML index and, after FOR, its type.
				script.Append(xml.IsPrimary ? "PRIMARY XML INDEX " : "XML INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table)).Append(" (").Append(Columns(index)).Append(")");
				if (!xml.IsPrimary)
					script.Append(" USING XML INDEX ").Append(Quote(xml.PrimaryIndex)).Append(" FOR ").Append(xml.SecondaryIndexType);
			}
			else if (index is SqlSpatialIndex)
			{
				SqlSpatialIndex spatial = (SqlSpatialIndex)index;
				script.Append("SPATIAL INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table)).Append(" (").Append(Columns(index)).Append(")");
				// The tessellation scheme, when given, follows USING; its name also decides below
				// whether a bounding box is written.
				if (!string.IsNullOrEmpty(spatial.GridTesselation))
					script.Append(" USING ").Append(spatial.GridTesselation);
				// Only a scheme whose name begins with GEOMETRY gets BOUNDING_BOX, built from
				// XMin, YMin, XMax and YMax in that order with invariant number formats.
				if (spatial.GridTesselation != null && spatial.GridTesselation.StartsWith("GEOMETRY", StringComparison.OrdinalIgnoreCase))
					options.Add(string.Format(CultureInfo.InvariantCulture, "BOUNDING_BOX = ({0}, {1}, {2}, {3})", spatial.XMin, spatial.YMin, spatial.XMax, spatial.YMax));
				// GRIDS is written only when exactly four densities are given, numbered from 1 by
				// position: MEDIUM, MEDIUM, LOW, HIGH gives GRIDS = (LEVEL_1 = MEDIUM, LEVEL_2 =
				// MEDIUM, LEVEL_3 = LOW, LEVEL_4 = HIGH).
				if (spatial.GridDensity.Count == 4)
					options.Add("GRIDS = (" + string.Join(", ", spatial.GridDensity.Select((text, number) => "LEVEL_" + (number + 1) + " = " + text)) + ")");
				// CELLS_PER_OBJECT is written for every spatial index.
				options.Add("CELLS_PER_OBJECT = " + spatial.CellsPerObject.ToString(CultureInfo.InvariantCulture));
			}
			else if (index is SqlColumnstoreIndex)
			{
				SqlColumnstoreIndex columnstore = (SqlColumnstoreIndex)index;
				// A clustered columnstore index covers the whole table, so only the nonclustered
				// form lists columns, all of them and without sort order.
				script.Append(columnstore.Clustered ? "CLUSTERED COLUMNSTORE INDEX " : "NONCLUSTERED COLUMNSTORE INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table));
				if (!columnstore.Clustered)
					script.Append(" (").Append(string.Join(", ", index.Columns.Cast<DbColumn>().Select(column => Quote(column.Name)))).Append(")");
				if (!string.IsNullOrEmpty(columnstore.Filter))
					script.Append(" WHERE ").Append(TrimParentheses(columnstore.Filter));
			}
			else
			{
				// Any index not of the three kinds above is treated as relational; a hash index is
				// one too and adds BUCKET_COUNT below.
				SqlRelationalIndex relational = (SqlRelationalIndex)index;
				script.Append(index.Unique ? "UNIQUE " : string.Empty).Append(relational.Clustered ? "CLUSTERED" : "NONCLUSTERED").Append(" INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table)).Append(" (").Append(Columns(index)).Append(")");
				// Columns whose sort order is Included are left out of the key by Columns and
				// listed in INCLUDE instead.
				List<DbColumn> included = index.Columns.Cast<DbColumn>().Where(column => index.GetSortOrder(column) == DbIndex.SortOrderType.Included).ToList();
				if (included.Count > 0)
					script.Append(" INCLUDE (").Append(string.Join(", ", included.Select(column => Quote(column.Name)))).Append(")");
				if (!string.IsNullOrEmpty(relational.Filter))
					script.Append(" WHERE ").Append(TrimParentheses(relational.Filter));
				if (index is SqlRelationalHashIndex)
					options.Add("BUCKET_COUNT = " + ((SqlRelationalHashIndex)index).BucketCount.ToString(CultureInfo.InvariantCulture));
			}
			// Each common option is written only when it departs from the server's default: a fill
			// factor or MAXDOP of 0, and lock settings that are not false, add nothing.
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
			// Every compression entry except NONE and those beginning with COLUMNSTORE adds a
			// DATA_COMPRESSION option; only the key of each entry is read.
			foreach (KeyValuePair<string, List<int>> compression in index.StorageOptions.DataCompressions.Where(pair => !string.Equals(pair.Key, "NONE", StringComparison.OrdinalIgnoreCase) && !pair.Key.StartsWith("COLUMNSTORE", StringComparison.OrdinalIgnoreCase)))
				options.Add("DATA_COMPRESSION = " + compression.Key);
			if (options.Count > 0)
				script.Append(" WITH (").Append(string.Join(", ", options)).Append(")");
			// Storage follows the WITH clause, then the statement ends.
			script.Append(Storage(index.StorageOptions)).Append(";");
			// A disabled index is created and then disabled by ALTER INDEX in the same batch.
			if (index.IsDisabled)
				script.Append("\r\nALTER INDEX ").Append(Quote(index.Name)).Append(" ON ").Append(TableName(table)).Append(" DISABLE;");
			return script.ToString();
		}

		public static string CreateStatistics(SqlStatistics statistics)
		{
			// Columns are listed in collection order, without sort order.
			StringBuilder script = new StringBuilder("CREATE STATISTICS ").Append(Quote(statistics.Name)).Append(" ON ").Append(TableName(statistics.OwnerObject))
				.Append(" (").Append(string.Join(", ", statistics.Columns.Cast<DbColumn>().Select(column => Quote(column.Name)))).Append(")");
			if (!string.IsNullOrEmpty(statistics.FilterExpression))
				script.Append(" WHERE ").Append(TrimParentheses(statistics.FilterExpression));
			List<string> options = new List<string>();
			// SAMPLE uses the chosen unit: 50 with Percent gives SAMPLE 50 PERCENT, and any other
			// unit gives ROWS.
			if (statistics.SampleValue.HasValue)
				options.Add("SAMPLE " + statistics.SampleValue.Value.ToString(CultureInfo.InvariantCulture) + (statistics.SampleMeasurementUnit == SampleMeasurementUnit.Percent ? " PERCENT" : " ROWS"));
			if (statistics.IsNorecompute)
				options.Add("NORECOMPUTE");
			if (statistics.IsIncremental)
				options.Add("INCREMENTAL = ON");
			// WITH is written only when there is an option, and the options are comma-separated
			// without parentheses, as CREATE STATISTICS takes them.
			if (options.Count > 0)
				script.Append(" WITH ").Append(string.Join(", ", options));
			return script.Append(";").ToString();
		}

		private static string FileSpecification(SqlDbFile file)
		{
			// A file with no physical name gets one from GeneratePhysicalName, built from the
			// file's owner.
			StringBuilder text = new StringBuilder("(NAME = ").Append(Literal(file.Name)).Append(", FILENAME = ").Append(Literal(file.PhysicalName ?? file.GeneratePhysicalName(file.OwnerObject)));
			// A FILESTREAM container is written with NAME and FILENAME only, without size
			// settings.
			if (file.FileType != DbFileType.FileStream)
			{
				// Sizes are in kilobytes, a negative maximum means UNLIMITED and growth is a
				// percent when IsPercentGrowth: Size 8192, MaxSize -1 and a 10 percent growth give
				// SIZE = 8192KB, MAXSIZE = UNLIMITED, FILEGROWTH = 10%.
				text.AppendFormat(CultureInfo.InvariantCulture, ", SIZE = {0}KB", file.Size);
				text.Append(", MAXSIZE = ").Append(file.MaxSize < 0 ? "UNLIMITED" : file.MaxSize.ToString(CultureInfo.InvariantCulture) + "KB");
				text.Append(", FILEGROWTH = ").Append(file.Growth.ToString(CultureInfo.InvariantCulture)).Append(file.IsPercentGrowth ? "%" : "KB");
			}
			// AlterDatabase compares these whole strings to find a changed file.
			return text.Append(")").ToString();
		}

		private static string CreateDatabase(SqlDatabase database)
		{
			StringBuilder script = new StringBuilder("CREATE DATABASE ").Append(Quote(database.Name));
			// Every file that is not a log file belongs in the ON part, FILESTREAM and
			// memory-optimized containers included.
			List<SqlDbFile> data = database.DbFiles.Where(dbFile => dbFile.FileType != DbFileType.Log).ToList();
			if (data.Count > 0)
			{
				List<string> groups = new List<string>();
				// Files with no filegroup belong to PRIMARY; GroupBy keeps the order in which each
				// group first appears, so groups are written in file order.
				foreach (IGrouping<string, SqlDbFile> group in data.GroupBy(dbFile => dbFile.Filegroup ?? "PRIMARY"))
				{
					// The filegroup's settings are found by name, ignoring case; without a match
					// the header gets no CONTAINS or DEFAULT part.
					SqlDbFileGroup filegroup = database.Filegroups.FirstOrDefault(dbFileGroup => string.Equals(dbFileGroup.Name, group.Key, StringComparison.OrdinalIgnoreCase));
					// The primary group is the bare keyword PRIMARY; any other is FILEGROUP name,
					// with CONTAINS FILESTREAM or CONTAINS MEMORY_OPTIMIZED_DATA by its type and
					// DEFAULT when marked default.
					string head = string.Equals(group.Key, "PRIMARY", StringComparison.OrdinalIgnoreCase) ? "PRIMARY" : "FILEGROUP " + Quote(group.Key) +
						(filegroup?.GroupType == SqlDbFileGroupType.FileStreamDataFilegroup ? " CONTAINS FILESTREAM" : filegroup?.GroupType == SqlDbFileGroupType.MemoryOptimizedDataFilegroup ? " CONTAINS MEMORY_OPTIMIZED_DATA" : string.Empty) + (filegroup?.IsDefault == true ? " DEFAULT" : string.Empty);
					groups.Add(head + "\r\n  " + string.Join(",\r\n  ", group.Select(FileSpecification)));
				}
				script.Append("\r\nON ").Append(string.Join(",\r\n", groups));
			}
			// Log files follow LOG ON in the same specification format.
			List<SqlDbFile> logs = database.DbFiles.Where(dbFile => dbFile.FileType == DbFileType.Log).ToList();
			if (logs.Count > 0)
				script.Append("\r\nLOG ON\r\n  ").Append(string.Join(",\r\n  ", logs.Select(FileSpecification)));
			// COLLATE is written only when a collation name is set.
			if (!string.IsNullOrEmpty(database.CollationName))
				script.Append("\r\nCOLLATE ").Append(database.CollationName);
			return script.Append(";").ToString();
		}

		/// <summary>
		/// The script that turns <paramref name="target"/> (the server's state) into <paramref name="source"/>; a table change the server
		/// can't make in place rebuilds the table unless <paramref name="options"/> says "AllowTableRebuild" is false.
		/// </summary>
		public static string GetAlterScript(DbObject source, DbObject target, IOptionGroup options = null)
		{
			// A table goes through NeedsRebuild first: a change the server can't make in place
			// goes to RebuildTable, which throws when the options forbid a rebuild, and every
			// other change goes to AlterTable.
			if (source is SqlTable && target is SqlTable)
				return NeedsRebuild((SqlTable)source, (SqlTable)target, options) ? RebuildTable((SqlTable)source, (SqlTable)target, options) : AlterTable((SqlTable)source, (SqlTable)target, options);
			// Databases are compared setting by setting in AlterDatabase.
			if (source is SqlDatabase && target is SqlDatabase)
				return AlterDatabase((SqlDatabase)source, (SqlDatabase)target, options);
			StringBuilder script = new StringBuilder();
			// Any other object whose name changed is renamed first with sp_rename; databases are
			// skipped here, as only AlterDatabase renames them.
			if (source.Name != target.Name && !(source is DbDatabase))
				script.Append(Rename(target, source.Name));
			// With IgnoreWhiteSpace on, each whitespace run becomes one space before comparing, so
			// SELECT  1 on two lines and SELECT 1 on one count as equal; the scripted text itself
			// is not changed.
			Func<DbObject, string> text = item => Option(options, "IgnoreWhiteSpace", false) ? Regex.Replace(((DbSourceObject)item).Sql ?? string.Empty, @"\s+", " ").Trim() : ((DbSourceObject)item).Sql;
			if (source is DbSourceObject)
			{
				// A view whose text is the same still needs an ALTER when its options (encryption,
				// schema binding, view metadata or check option) differ, since SourceAlter writes
				// those from the flags.
				bool same = text(source) == text(target) && !(source is SqlView && ViewOptions((SqlView)source) != ViewOptions((SqlView)target));
				// When nothing changed only the rename, if any, is returned; otherwise a GO
				// separates the rename from the ALTER, which must start its own batch.
				string alter = same ? script.ToString() : script.Append(script.Length > 0 ? "GO\r\n" : string.Empty).Append(SourceAlter((DbSourceObject)source)).ToString();
				if (!(source is SqlView))
					return alter;
				alter += AlterViewIndexes((SqlView)source, (SqlView)target, !same);
				// The description is compared only when IncludeComments is on, which it is by
				// default.
				string comment = Option(options, "IncludeComments", true) ? SetComment(((SqlView)source).Comment, ((SqlView)target).Comment, source) : string.Empty;
				// A GO is put between the view's statements and the description only when both
				// exist.
				return comment.Length > 0 && alter.Length > 0 ? alter + "\r\nGO\r\n" + comment : alter + comment;
			}
			// These are compared by Shape, which leaves out their own and their table's names, so
			// a renamed but otherwise equal item gets only the sp_rename; any other difference
			// drops the server's item and creates the edited one.
			if (source is SqlIndex || source is SqlStatistics || source is IDbConstraint)
				return Shape(source) == Shape(target) ? script.ToString() : script.Append(GetDropScript(target)).Append("\r\n").Append(GetCreateScript(source)).ToString();
			// Any other kind gets only the rename.
			return script.ToString();
		}

		/// <summary>
		/// Whether the server can't turn <paramref name="target"/> into <paramref name="source"/> in place: a kept column changes its identity or
		/// its place, or the table moves to another filegroup or into memory.
		/// </summary>
		public static bool NeedsRebuild(SqlTable source, SqlTable target, IOptionGroup options = null)
		{
			// A kept column is one of the edited table that Was pairs with a server column; new
			// columns count neither for identity nor for order, since ALTER TABLE ADD puts them at
			// the end.
			List<DbColumn> kept = source.Columns.Cast<DbColumn>().Where(column => Was(target, column, options) != null).ToList();
			// A column's identity is compared as seed,increment, or empty when it has none, so
			// adding, removing or changing identity on a kept column forces a rebuild.
			Func<DbColumn, string> identity = column => column is SqlColumn && ((SqlColumn)column).IsIdentity ? ((SqlColumn)column).IdentitySeed + "," + ((SqlColumn)column).IdentityIncrement : string.Empty;
			// With ForceColumnOrder on (the default), the server columns behind the kept columns,
			// taken in the edited order, must keep their order in the server table. For server
			// columns A, B, C, the edited order B, A, C gives B, A, C against A, B, C and forces a
			// rebuild, while dropping B gives A, C against A, C and does not. A different storage
			// string or memory optimization also forces one.
			return kept.Any(column => identity(column) != identity(Was(target, column, options))) || Option(options, "ForceColumnOrder", true) && !kept.Select(column => Was(target, column, options)).SequenceEqual(target.Columns.Cast<DbObject>().Where(column => kept.Any(item => Was(target, item, options) == column)))
				|| Storage(source.StorageOptions) != Storage(target.StorageOptions) || source.IsMemoryOptimized != target.IsMemoryOptimized;
		}

		private static string SourceAlter(DbSourceObject source)
		{
			// A synonym or a sequence has no ALTER that takes its CREATE's text: it is dropped and created again.
			if (source is SqlSynonym || source is SqlSequence)
				return GetDropScript(source) + "\r\nGO\r\n" + source.Sql?.Trim();
			// A leading CREATE or CREATE OR ALTER, after any whitespace and in any case, becomes
			// ALTER, so the stored create text runs against the existing object; text that does
			// not begin that way is kept.
			string text = Regex.Replace(source.Sql ?? string.Empty, @"^\s*CREATE(\s+OR\s+ALTER)?\b", "ALTER", RegexOptions.IgnoreCase).Trim();
			if (!(source is SqlView))
				return text;
			SqlView view = (SqlView)source;
			// A new view's text typed as its query alone is given the view's head.
			if (!Regex.IsMatch(text, @"^ALTER\s+VIEW\b", RegexOptions.IgnoreCase))
				text = "ALTER VIEW " + TableName(view) + " AS\r\n" + text;
			// Only the WITH options are taken; the CHECK marker after the semicolon is dealt with
			// at the end of the text.
			string options = ViewOptions(view).Split(';')[0];
			// The WITH clause between the view's name, with its optional column list, and AS is
			// replaced, or inserted, by the one built from the flags. CREATE VIEW v WITH
			// SCHEMABINDING AS SELECT 1 AS a on a view that is only encrypted becomes ALTER VIEW v
			// WITH ENCRYPTION AS SELECT 1 AS a; with no options the clause is removed.
			text = Regex.Replace(text, @"^(ALTER\s+VIEW\s+\S+(?:\s*\([^)]*\))?)(?:\s+WITH\s+[\w\s,]+?)?(\s+AS\b)", "$1" + (options.Length > 0 ? " WITH " + options : string.Empty) + "$2", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			// A trailing WITH CHECK OPTION and semicolon are cut, so the check option comes from
			// the flag alone and the statement ends with exactly one semicolon.
			text = Regex.Replace(text, @"(\s+WITH\s+CHECK\s+OPTION)?\s*;?\s*$", string.Empty, RegexOptions.IgnoreCase);
			return text + (view.CheckOption ? "\r\nWITH CHECK OPTION" : string.Empty) + ";";
		}

		/// <summary>
		/// The indexes and statistics of a view: dropped when gone or changed, created when new or changed; all created again after
		/// ALTER VIEW (<paramref name="altered"/>), which drops them. The clustered index comes first and goes last.
		/// </summary>
		private static string AlterViewIndexes(SqlView source, SqlView target, bool altered)
		{
			StringBuilder script = new StringBuilder();
			// The view's indexes and its user statistics are compared as one list; statistics the
			// server created itself are left out.
			Func<SqlView, List<DbObject>> parts = view => view.Indexes.Cast<DbObject>().Concat(view.Statistics.OfType<SqlStatistics>().Where(statistics => !statistics.IsAutoCreated)).ToList();
			List<DbObject> old = parts(target), items = parts(source);
			// Pairs each edited item with the server's by old name or name, as Previous does.
			Func<DbObject, DbObject> was = Previous(old, items);
			// An item is unchanged when it has a predecessor with the same Shape, so a rename
			// alone counts as unchanged.
			Func<DbObject, bool> unchanged = index => was(index) != null && Shape(was(index)) == Shape(index);
			// Sort key: 0 for a clustered relational index and 1 for everything else.
			Func<DbObject, int> clusteredFirst = index => index is SqlRelationalIndex && ((SqlRelationalIndex)index).Clustered ? 0 : 1;
			// The view's other indexes go with its clustered index: where that is replaced or changed, they are all created again after it; its statistics stay.
			bool rebuilt = altered || old.Any(index => clusteredFirst(index) == 0) && source.Indexes.Cast<DbObject>().Any(index => clusteredFirst(index) == 0 && !unchanged(index));
			// Statistics are kept unless the view is altered, indexes unless rebuilt is set, and
			// either only when unchanged.
			Func<DbObject, bool> kept = index => !(index is SqlStatistics ? altered : rebuilt) && unchanged(index);
			// Drops are written only when the view is not altered. Each server item without a kept
			// successor is dropped, nonclustered ones first and the clustered index last, as
			// OrderByDescending puts key 1 before key 0.
			foreach (DbObject index in old.Where(index => !altered && !items.Any(item => was(item) == index && kept(item))).OrderByDescending(clusteredFirst))
				script.Append("\r\n").Append(GetDropScript(index));
			// Creates go clustered first, since a view's nonclustered indexes need its clustered
			// index to exist.
			foreach (DbObject index in items.Where(index => !kept(index)).OrderBy(clusteredFirst))
				script.Append("\r\n").Append(GetCreateScript(index));
			// After an ALTER VIEW the creates run in a new batch, so the result starts with a line
			// break and GO; otherwise the leading line break is cut. No items give an empty
			// string.
			return script.Length > 0 && altered ? "\r\nGO" + script : script.ToString().TrimStart();
		}

		private static string ViewOptions(SqlView view)
		{
			// An encrypted, schema-bound view with check option gives ENCRYPTION,
			// SCHEMABINDING;CHECK. GetAlterScript compares the whole string, and SourceAlter uses
			// only the part before the semicolon.
			return string.Join(", ", new[] { view.IsEncrypted ? "ENCRYPTION" : null, view.IsSchemaBound ? "SCHEMABINDING" : null, view.HasMetadata ? "VIEW_METADATA" : null }.Where(option => option != null)) + (view.CheckOption ? ";CHECK" : string.Empty);
		}

		private static string Rename(DbObject target, string newName)
		{
			// The object type passed to sp_rename: INDEX for indexes and statistics, COLUMN for
			// columns and OBJECT for anything else.
			string kind = target is SqlIndex || target is SqlStatistics ? "INDEX" : target is DbColumn ? "COLUMN" : "OBJECT";
			// Indexes, statistics and columns are named by schema, owner and own name, other
			// objects by schema and name. The new name goes in as a plain literal, unquoted, as
			// sp_rename takes it.
			string name = target is SqlIndex || target is SqlStatistics || target is DbColumn ? names.Build(target.SchemaName, target.OwnerObject.Name, target.Name) : names.Build(target.SchemaName, target.Name);
			return "EXEC sp_rename " + Literal(name) + ", " + Literal(newName) + ", '" + kind + "';\r\n";
		}

		public static string GetDropScript(DbObject target)
		{
			// A constraint is dropped through its table.
			if (target is IDbConstraint)
				return "ALTER TABLE " + TableName(target.OwnerObject) + " DROP CONSTRAINT " + Quote(target.Name) + ";";
			// Statistics are named by schema, table and their own name.
			if (target is SqlStatistics)
				return "DROP STATISTICS " + names.Build(target.SchemaName, target.OwnerObject.Name, target.Name) + ";";
			if (target is DbTrigger)
				return "DROP TRIGGER " + names.Build(target.SchemaName, target.Name) + ";";
			// Synonyms and sequences are dropped by their kind and two-part name.
			if (target is SqlSynonym || target is SqlSequence)
				return "DROP " + (target is SqlSynonym ? "SYNONYM " : "SEQUENCE ") + TableName(target) + ";";
			// Anything else is taken to be an index and dropped from its owner.
			return "DROP INDEX " + Quote(target.Name) + " ON " + TableName(target.OwnerObject) + ";";
		}

		/// <summary>
		/// The item of <paramref name="items"/> that <paramref name="item"/> was: the one of its old name, else of its name.
		/// </summary>
		private static DbObject Find(IEnumerable items, DbObject item)
		{
			// Names are matched ignoring case. An item with an OldName is matched only by it, so a
			// renamed item never pairs with a server item that merely has its new name; the first
			// match wins.
			return items.Cast<DbObject>().FirstOrDefault(other => string.Equals(other.Name, string.IsNullOrEmpty(item.OldName) ? item.Name : item.OldName, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// What each of <paramref name="newParts"/> was: the old part of its name unless a part before it is (a new index named as a saved one is created).
		/// </summary>
		private static Func<DbObject, DbObject> Previous(IEnumerable<DbObject> oldParts, IEnumerable<DbObject> newParts)
		{
			Dictionary<DbObject, DbObject> previous = new Dictionary<DbObject, DbObject>();
			foreach (DbObject item in newParts)
				previous[item] = Find(oldParts, item) is DbObject old && !previous.ContainsValue(old) ? old : null;
			// An object that is not in newParts also maps to null.
			return item => previous.TryGetValue(item, out DbObject old) ? old : null;
		}

		/// <summary>
		/// The column of <paramref name="target"/> that <paramref name="column"/> was: by its old name unless the options say "UseColumnOldName" is false.
		/// A new column under a renamed column's old name is new: the server's column of that name is the renamed one.
		/// </summary>
		private static DbColumn Was(SqlTable target, DbObject column, IOptionGroup options)
		{
			// With UseColumnOldName off, columns pair only by current name, ignoring case, so a
			// renamed column is seen as one dropped and one added.
			if (!Option(options, "UseColumnOldName", true))
				return (DbColumn)target.Columns.Cast<DbObject>().FirstOrDefault(other => string.Equals(other.Name, column.Name, StringComparison.OrdinalIgnoreCase));
			DbObject old = Find(target.Columns, column);
			// The server has A; the edit renames A to B (old name A) and adds a new column A. The
			// new A finds the server's A by name, but B names it as its old name, so the new A
			// gets null and is added, while B pairs with the server's A and is renamed.
			return old != null && string.IsNullOrEmpty(column.OldName) && (column.OwnerObject as DbTable)?.Columns.Cast<DbObject>().Any(other => other != column && string.Equals(other.OldName, old.Name, StringComparison.OrdinalIgnoreCase)) == true ? null : (DbColumn)old;
		}

		/// <summary>
		/// The definition of a constraint, index, statistics or trigger with its own and its table's names left out.
		/// </summary>
		private static string Shape(DbObject item)
		{
			// The definition as the builders above write it; a trigger or other source object
			// gives its stored text.
			string text = item is IDbConstraint ? ConstraintDefinition(item) : item is SqlIndex ? CreateIndex((SqlIndex)item) : item is SqlStatistics ? CreateStatistics((SqlStatistics)item) : ((DbSourceObject)item).Sql ?? string.Empty;
			// The table's qualified name becomes <table>, the quoted own name <name>, and
			// whitespace runs one space, so index IX1 and the same index named IX2 on the same
			// table give equal text.
			return Regex.Replace(text.Replace(TableName(item.OwnerObject), "<table>").Replace(Quote(item.Name), "<name>"), @"\s+", " ").Trim();
		}

		/// <summary>
		/// A pattern that finds <paramref name="name"/> as a whole identifier in a condition, bracketed or not.
		/// </summary>
		private static string NamePattern(string name)
		{
			// The lookarounds reject word characters, @, # and $ on either side, so Qty matches
			// Qty and [Qty] in ([Qty] > 0) but not MaxQty, @Qty or Qty2; either bracket may be
			// missing.
			return @"(?<![\w@#$])\[?" + Regex.Escape(name) + @"\]?(?![\w@#$])";
		}

		private static IEnumerable<DbColumn> ColumnsOf(DbObject item)
		{
			// A table-level check names its columns only in its condition.
			IEnumerable<DbColumn> named = item is DbCheckConstraint check && item.OwnerObject is DbTable table
				? table.Columns.Cast<DbColumn>().Where(column => Regex.IsMatch(check.Condition ?? string.Empty, NamePattern(column.Name), RegexOptions.IgnoreCase)) : new DbColumn[0];
			// The declared columns of a constraint, index or statistics come first and a check's
			// matched columns after; a column may appear twice, which does not matter as callers
			// only ask whether any of them changed.
			return (item is IDbConstraint ? ((IDbConstraint)item).Columns : item is DbIndex ? ((DbIndex)item).Columns : item is SqlStatistics ? ((SqlStatistics)item).Columns : (IEnumerable)new DbColumn[0]).Cast<DbColumn>().Concat(named);
		}

		private static string Create(DbObject item, string table)
		{
			// Source text such as a trigger's is wrapped in GO lines so it runs as a batch of its
			// own.
			return item is IDbConstraint ? "ALTER TABLE " + table + " ADD " + ConstraintDefinition(item) + ";" : item is SqlIndex ? CreateIndex((SqlIndex)item) : item is SqlStatistics ? CreateStatistics((SqlStatistics)item) : "GO\r\n" + ((DbSourceObject)item).Sql?.Trim() + "\r\nGO";
		}

		private static string SetComment(string comment, string oldComment, DbObject table, string level2Type = null, string level2Name = null)
		{
			// Null and empty count as the same, so nothing is written when both comments are
			// missing.
			if ((comment ?? string.Empty) == (oldComment ?? string.Empty))
				return string.Empty;
			// Only views and tables are told apart; any other owner is described as a table.
			string level1Type = table is SqlView ? "VIEW" : "TABLE";
			// A new description is added through Comment, which ends its statement with GO.
			if (string.IsNullOrEmpty(oldComment))
				return Comment(comment, level1Type, table, level2Type, level2Name);
			string arguments = "'SCHEMA', " + Literal(table.SchemaName) + ", '" + level1Type + "', " + Literal(table.Name) + (level2Type != null ? ", '" + level2Type + "', " + Literal(level2Name) : string.Empty);
			// A cleared description is dropped and a changed one updated; both end with a line
			// break only.
			return string.IsNullOrEmpty(comment) ? "EXEC sys.sp_dropextendedproperty N'MS_Description', " + arguments + "\r\n" : "EXEC sys.sp_updateextendedproperty N'MS_Description', " + Literal(comment) + ", " + arguments + "\r\n";
		}

		private static bool Option(IOptionGroup options, string name, bool defaultValue)
		{
			// A missing group, an unsupported name or a non-bool value falls back to the caller's
			// default: false for IgnoreWhiteSpace and IgnoreTableDMLTriggers, true for every other
			// option read in this class.
			return options != null && options.IsOptionSupported(name) && options.GetValue(name) is bool ? (bool)options.GetValue(name) : defaultValue;
		}

		/// <summary>
		/// Statements go in a fixed order: part drops, table rename, column drops, column renames,
		/// column adds and alters, part renames, key moves, part creates and descriptions. Parts
		/// that use a changing column are dropped before it changes, and parts are created after
		/// the columns they name exist under their new names.
		/// </summary>
		private static string AlterTable(SqlTable source, SqlTable target, IOptionGroup options)
		{
			StringBuilder script = new StringBuilder();
			// Every statement after the table rename uses the new name.
			string table = TableName(source);
			// The compared parts: every constraint, indexes except those backing a key (the key
			// constraint stands for them), user statistics, and triggers unless
			// IgnoreTableDMLTriggers is on.
			Func<SqlTable, IEnumerable<DbObject>> parts = owner => owner.Constraints.Cast<DbObject>()
				.Concat(owner.Indexes.OfType<SqlIndex>().Where(index => !(index is SqlRelationalIndex) || !((SqlRelationalIndex)index).IsPrimary && !((SqlRelationalIndex)index).IsUniqueConstraint))
				.Concat(owner.Statistics.OfType<SqlStatistics>().Where(statistics => !statistics.IsAutoCreated))
				.Concat(Option(options, "IgnoreTableDMLTriggers", false) ? new DbObject[0] : owner.Triggers.Cast<DbObject>());
			List<DbObject> oldParts = parts(target).ToList(), newParts = parts(source).ToList();
			// The column's definition without its quoted name, so a rename alone is no change:
			// [Qty] int NOT NULL gives " int NOT NULL".
			Func<DbColumn, string> definition = column => ColumnDefinition(column).Substring(Quote(column.Name).Length);
			// Names of server columns that are dropped or whose definition changes; any part that
			// uses one of them is dropped before and created after the column change.
			HashSet<string> changedColumns = new HashSet<string>(target.Columns.Cast<DbColumn>().Where(old => !(source.Columns.Cast<DbColumn>().FirstOrDefault(column => Was(target, column, options) == old) is DbColumn column)
				|| definition(column) != definition(old)).Select(old => old.Name), StringComparer.OrdinalIgnoreCase);
			Func<DbObject, DbObject> before = Previous(oldParts, newParts);
			// Pairs of old and new name for kept columns whose name changed; a swap of A and B
			// gives (A, B) and (B, A).
			List<Tuple<string, string>> renamed = source.Columns.Cast<DbColumn>().Where(column => Was(target, column, options) != null && Was(target, column, options).Name != column.Name).Select(column => Tuple.Create(Was(target, column, options).Name, column.Name)).ToList();
			// The renamed columns' names are replaced at once, so that two columns that swap names keep their own.
			Func<string, string> renamedIn = text => renamed.Count == 0 ? text : Regex.Replace(text, string.Join("|", renamed.Select(names => Regex.Escape(Quote(names.Item1)))), match => Quote(renamed.First(names => Quote(names.Item1) == match.Value).Item2));
			// A part is changed when it is new, when its Shape differs from its predecessor's once
			// renamed columns are put in, or when it uses a changed column; a part that differs
			// only by renamed columns is kept, as sp_rename carries the rename into the server's
			// part.
			Func<DbObject, bool> changed = item => before(item) == null || Shape(item) != renamedIn(Shape(before(item)))
				|| ColumnsOf(before(item)).Any(column => changedColumns.Contains(column.Name));
			// A key that only moves to another filegroup moves with its index (DROP_EXISTING), which keeps the foreign keys that reference it.
			Func<DbObject, string> unplaced = item => Regex.Replace(Shape(item), @" ON \[.*$", string.Empty);
			// A key counts as moved when it changed, its predecessor is also a key, the texts
			// match once the storage clause is cut, and none of its columns changes.
			Func<DbObject, bool> moved = item => item is DbUniqueKey && changed(item) && before(item) is DbUniqueKey && unplaced(item) == unplaced(before(item)) && !ColumnsOf(before(item)).Any(column => changedColumns.Contains(column.Name));
			// A server part survives only when an edited part pairs with it and is unchanged or
			// only moved; every other server part is dropped, the predecessor of a changed part
			// included.
			List<DbObject> dropped = oldParts.Where(old => !newParts.Any(item => before(item) == old && (!changed(item) || moved(item)))).ToList();
			// Foreign keys are dropped first so that the keys they reference can be dropped after
			// them; a trigger with a successor is not dropped here but altered further down.
			foreach (DbObject item in dropped.Where(old => !(old is DbTrigger) || !newParts.Any(item => before(item) == old)).OrderBy(item => item is DbForeignKey ? 0 : 1))
				script.Append(GetDropScript(item)).Append("\r\n");
			// The table is renamed after the drops, which name it by its old name, and before
			// every statement that uses the new one.
			if (source.Name != target.Name)
				script.Append(Rename(target, source.Name));
			// A column the server has not yet (added to the table for a column dialog's Create mode) is not dropped.
			foreach (DbColumn old in target.Columns.Cast<DbColumn>().Where(old => !old.IsNotCreated && !source.Columns.Cast<DbObject>().Any(column => Was(target, column, options) == old)))
				script.Append("ALTER TABLE ").Append(table).Append(" DROP COLUMN ").Append(Quote(old.Name)).Append(";\r\n");
			// A column is renamed once no other renamed column holds its new name, and columns whose renames go round pass through a free name.
			List<Tuple<string, string>> pending = renamed.ToList();
			// Each pass writes one sp_rename. For a swap, pending holds (A, B) and (B, A) and
			// neither can go, so A becomes A1 and the pair (A1, B); then (B, A) goes, as no
			// pending pair still starts with A, and finally (A1, B).
			while (pending.Count > 0)
			{
				// A pair may go when its new name is not the old name of another pending pair, so
				// it cannot collide with a column still to be renamed.
				Tuple<string, string> next = pending.FirstOrDefault(names => !pending.Any(other => other != names && string.Equals(other.Item1, names.Item2, StringComparison.OrdinalIgnoreCase)));
				if (next == null)
				{
					// No pair can go, so the renames form a cycle and the first pair's column
					// first takes a free name.
					string free = pending[0].Item1;
					// The first try is the old name itself, which is always a server column, so
					// numbering starts at 1 and grows until no column of either table has the
					// name.
					for (int i = 1; target.Columns.Cast<DbObject>().Concat(source.Columns.Cast<DbObject>()).Any(column => string.Equals(column.Name, free, StringComparison.OrdinalIgnoreCase)); i++)
						free = pending[0].Item1 + i;
					// The move to the free name is written now, and the pair stays pending under
					// the free name.
					next = Tuple.Create(pending[0].Item1, free);
					pending[0] = Tuple.Create(free, pending[0].Item2);
				}
				else
					pending.Remove(next);
				// Columns are renamed through the table's new name, since the table rename has
				// already run.
				script.Append("EXEC sp_rename " + Literal(names.Build(source.SchemaName, source.Name, next.Item1)) + ", " + Literal(next.Item2) + ", 'COLUMN';\r\n");
			}
			// A new column's new default is added with it, which fills the default into the table's rows.
			List<DbObject> inline = new List<DbObject>();
			foreach (DbColumn column in source.Columns)
			{
				// The server column this one was, or null for a new column.
				DbColumn old = Was(target, column, options);
				// Only a new column's default constraint is considered for adding with the column.
				SqlDefaultConstraint constraint = old == null ? (column as SqlColumn)?.GetDefaultConstraint() : null;
				// The default goes inline when it is new or its predecessor is dropped anyway; the
				// creates below then skip it.
				if (constraint != null && (before(constraint) == null || dropped.Contains(before(constraint))))
					inline.Add(constraint);
				// A new column Qty int NOT NULL with a new default DF_Qty of (0) gives ALTER TABLE
				// t ADD [Qty] int NOT NULL CONSTRAINT [DF_Qty] DEFAULT (0); the trailing FOR [Qty]
				// is cut, as an inline default names no column, and ColumnDefinition adds no
				// DEFAULT of its own because the column has a default constraint.
				if (old == null)
					script.Append("ALTER TABLE ").Append(table).Append(" ADD ").Append(ColumnDefinition(column))
						.Append(inline.Contains(constraint) ? " " + Regex.Replace(ConstraintDefinition(constraint), " FOR " + Regex.Escape(Quote(column.Name)) + "$", string.Empty) : string.Empty).Append(";\r\n");
				else
				{
					// A column that is or becomes computed is dropped and added again under its
					// new name; any other gets ALTER COLUMN without IDENTITY and ROWGUIDCOL, which
					// ALTER COLUMN does not take. Identity changes go to RebuildTable through
					// NeedsRebuild instead.
					if (definition(old) != definition(column))
						script.Append(column.IsComputed || old.IsComputed
							? "ALTER TABLE " + table + " DROP COLUMN " + Quote(column.Name) + ";\r\nALTER TABLE " + table + " ADD " + ColumnDefinition(column) + ";\r\n"
							: "ALTER TABLE " + table + " ALTER COLUMN " + Regex.Replace(ColumnDefinition(column), @" IDENTITY \([^)]*\)( NOT FOR REPLICATION)?| ROWGUIDCOL", string.Empty) + ";\r\n");
				}
			}
			// A surviving part under a new name is renamed, and so is a trigger, which is altered
			// rather than dropped: constraints and triggers as objects, indexes and statistics as
			// indexes through the table's new name.
			foreach (DbObject item in newParts.Where(item => before(item) != null && (!dropped.Contains(before(item)) || item is DbTrigger) && before(item).Name != item.Name))
				script.Append(item is IDbConstraint || item is DbTrigger ? Rename(before(item), item.Name) : "EXEC sp_rename " + Literal(names.Build(source.SchemaName, source.Name, before(item).Name)) + ", " + Literal(item.Name) + ", 'INDEX';\r\n");
			// A key moved to FG2 turns CONSTRAINT [PK_T] PRIMARY KEY CLUSTERED ([Id]) ON [FG2]
			// into CREATE UNIQUE CLUSTERED INDEX [PK_T] ON the table ([Id]) WITH (DROP_EXISTING =
			// ON) ON [FG2]; the storage clause after the column list stays in place.
			foreach (DbObject item in newParts.Where(moved))
				script.Append(Regex.Replace(ConstraintDefinition(item), @"^CONSTRAINT (.+) (?:PRIMARY KEY|UNIQUE) (\w+) (\(.*?\))", "CREATE UNIQUE $2 INDEX $1 ON " + table + " $3 WITH (DROP_EXISTING = ON)")).Append(";\r\n");
			// A check added again names a renamed column by its new name, as the server's own check does after sp_rename;
			// a string literal and a function's name are left as they are.
			Func<DbObject, string> create = item => !(item is DbCheckConstraint) || before(item) == null || renamed.Count == 0 ? Create(item, table)
				: Regex.Replace(Create(item, table), "(?<= CHECK .*)(?:N?'(?:[^']|'')*'|(?:" + string.Join("|", renamed.Select(names => NamePattern(names.Item1))) + @")(?!\]?\s*\())",
					match => match.Value.EndsWith("'") ? match.Value : Quote(renamed.First(names => string.Equals(names.Item1, match.Value.Trim('[', ']'), StringComparison.OrdinalIgnoreCase)).Item2), RegexOptions.IgnoreCase);
			// New parts and the successors of dropped ones are created after every column change,
			// foreign keys last so the keys they reference exist; inline defaults are skipped. A
			// check created again after Qty was renamed to Amount turns ([Qty] > 0) into ([Amount]
			// > 0), while 'Qty' in a literal or a call Qty( keeps its text.
			foreach (DbObject item in newParts.Where(item => (before(item) == null || dropped.Contains(before(item))) && !inline.Contains(item)).OrderBy(item => item is DbForeignKey ? 1 : 0))
				script.Append(item is DbTrigger && before(item) != null ? "GO\r\n" + SourceAlter((DbSourceObject)item) + "\r\nGO" : create(item)).Append("\r\n");
			// Descriptions are written only with IncludeComments on, comparing the table's, each
			// column's against its server column's and each index's against its predecessor's.
			if (Option(options, "IncludeComments", true))
			{
				script.Append(SetComment(source.Comment, target.Comment, source));
				foreach (DbColumn column in source.Columns)
					script.Append(SetComment(column.Comment, (Was(target, column, options))?.Comment, source, "COLUMN", column.Name));
				foreach (SqlIndex index in source.Indexes.OfType<SqlIndex>())
					script.Append(SetComment(index.Comment, (before(index) as SqlIndex)?.Comment, source, "INDEX", index.Name));
			}
			return script.ToString();
		}

		/// <summary>
		/// Rebuilds <paramref name="target"/> as <paramref name="source"/>: the old table is renamed and stripped of its constraints and triggers,
		/// the new one created, the rows of the kept columns copied over and the old table dropped.
		/// </summary>
		private static string RebuildTable(SqlTable source, SqlTable target, IOptionGroup options)
		{
			// With AllowTableRebuild off, the script is refused with an exception rather than
			// returned without the rebuild.
			if (!Option(options, "AllowTableRebuild", true))
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "The changes of table {0} need it to be rebuilt, which the options forbid.", TableName(target)));
			// The server's table is moved aside under tmp_ followed by its name, in its own
			// schema.
			string old = names.Build(target.SchemaName, "tmp_" + target.Name);
			// The rename frees the table's name for the CREATE TABLE below.
			StringBuilder script = new StringBuilder(Rename(target, "tmp_" + target.Name));
			// The old table's constraints are dropped, foreign keys first, which frees their names
			// for the new table's constraints.
			foreach (DbObject item in target.Constraints.Cast<DbObject>().OrderBy(item => item is DbForeignKey ? 0 : 1))
				script.Append("ALTER TABLE ").Append(old).Append(" DROP CONSTRAINT ").Append(Quote(item.Name)).Append(";\r\n");
			// The old table's triggers are dropped so the new table's triggers, which CreateTable
			// writes, can reuse their names.
			foreach (DbObject trigger in target.Triggers)
				script.Append(GetDropScript(trigger)).Append("\r\n");
			// GO ends the batch of renames and drops; CreateTable then writes the new table with
			// its indexes, statistics, triggers and descriptions.
			script.Append("GO\r\n").Append(CreateTable(source));
			// Computed columns are not copied, since the server computes them; new columns get
			// their defaults or nulls.
			List<DbColumn> kept = source.Columns.Cast<DbColumn>().Where(column => !column.IsComputed && Was(target, column, options) != null).ToList();
			// SET IDENTITY_INSERT is needed when a copied column is an identity, so the old values
			// are kept.
			bool identity = kept.Any(column => column is SqlColumn && ((SqlColumn)column).IsIdentity);
			// The new table's triggers are disabled while rows are copied and enabled after, so
			// they don't fire for rows that already exist.
			bool triggers = source.Triggers.OfType<DbTrigger>().Any();
			// Copied columns take their new names on the INSERT side and their old names on the
			// SELECT side: Total renamed from Amount gives INSERT INTO t ([Total]) SELECT [Amount]
			// FROM the tmp_ table. With no kept column no rows are copied.
			if (kept.Count > 0)
				script.Append(triggers ? "ALTER TABLE " + TableName(source) + " DISABLE TRIGGER ALL;\r\n" : string.Empty).Append(identity ? "SET IDENTITY_INSERT " + TableName(source) + " ON;\r\n" : string.Empty).Append("INSERT INTO ").Append(TableName(source)).Append(" (").Append(string.Join(", ", kept.Select(column => Quote(column.Name))))
					.Append(") SELECT ").Append(string.Join(", ", kept.Select(column => Quote(Was(target, column, options).Name)))).Append(" FROM ").Append(old).Append(";\r\n").Append(identity ? "SET IDENTITY_INSERT " + TableName(source) + " OFF;\r\n" : string.Empty)
					.Append(triggers ? "ALTER TABLE " + TableName(source) + " ENABLE TRIGGER ALL;\r\n" : string.Empty);
			// The old table is dropped last, after its rows are copied.
			return script.Append("DROP TABLE ").Append(old).Append(";\r\n").ToString();
		}

		/// <summary>
		/// The ON/OFF options of ALTER DATABASE … SET and the properties they set.
		/// </summary>
		private static readonly Dictionary<string, Func<SqlDatabase, bool>> databaseSwitches = new Dictionary<string, Func<SqlDatabase, bool>>
		{
			{ "AUTO_CLOSE", database => database.IsAutoClose }, { "AUTO_SHRINK", database => database.IsAutoShrink }, { "AUTO_CREATE_STATISTICS", database => database.IsAutoCreateStats },
			{ "AUTO_UPDATE_STATISTICS", database => database.IsAutoUpdateStats }, { "AUTO_UPDATE_STATISTICS_ASYNC", database => database.IsAutoUpdateStatsAsync }, { "CURSOR_CLOSE_ON_COMMIT", database => database.IsCursorCloseOnCommit },
			{ "ANSI_NULL_DEFAULT", database => database.IsAnsiNullDefault }, { "ANSI_NULLS", database => database.IsAnsiNulls }, { "ANSI_PADDING", database => database.IsAnsiPadding },
			{ "ANSI_WARNINGS", database => database.IsAnsiWarnings }, { "ARITHABORT", database => database.IsArithabort }, { "CONCAT_NULL_YIELDS_NULL", database => database.IsConcatNullYieldsNull },
			{ "NUMERIC_ROUNDABORT", database => database.IsNumericRoundabort }, { "QUOTED_IDENTIFIER", database => database.IsQuotedIdentifier }, { "RECURSIVE_TRIGGERS", database => database.IsRecursiveTriggers },
			{ "DATE_CORRELATION_OPTIMIZATION", database => database.IsDateCorrelation }, { "READ_COMMITTED_SNAPSHOT", database => database.IsReadCommitedSnapshot }, { "ALLOW_SNAPSHOT_ISOLATION", database => database.IsSnapshotIsolation },
			{ "TRUSTWORTHY", database => database.Trustworthy }, { "HONOR_BROKER_PRIORITY", database => database.IsHonorBrokerPriorityEnabled }, { "ENCRYPTION", database => database.IsEncrypted }
		};

		/// <summary>
		/// The settings of ALTER DATABASE SCOPED CONFIGURATION and their values (PRIMARY for secondary: as the primary).
		/// </summary>
		private static readonly Dictionary<string, Func<SqlScopedConfiguration, string>> scopedConfigurations = new Dictionary<string, Func<SqlScopedConfiguration, string>>
		{
			{ "SET LEGACY_CARDINALITY_ESTIMATION", configuration => configuration.LegacyCardinalityEstimation }, { "FOR SECONDARY SET LEGACY_CARDINALITY_ESTIMATION", configuration => configuration.LegacyCardinalityEstimationSecondary },
			{ "SET MAXDOP", configuration => configuration.Maxdop.ToString(CultureInfo.InvariantCulture) }, { "FOR SECONDARY SET MAXDOP", configuration => configuration.MaxdopSecondary?.ToString(CultureInfo.InvariantCulture) ?? "PRIMARY" },
			{ "SET PARAMETER_SNIFFING", configuration => configuration.ParameterSniffing }, { "FOR SECONDARY SET PARAMETER_SNIFFING", configuration => configuration.ParameterSniffingSecondary },
			{ "SET QUERY_OPTIMIZER_HOTFIXES", configuration => configuration.QueryOptimizerHotfixes }, { "FOR SECONDARY SET QUERY_OPTIMIZER_HOTFIXES", configuration => configuration.QueryOptimizerHotfixesSecondary }
		};

		/// <summary>
		/// The options of ALTER DATABASE … SET QUERY_STORE (…) and their values.
		/// </summary>
		private static readonly Dictionary<string, Func<SqlQueryStoreOptions, string>> queryStoreOptions = new Dictionary<string, Func<SqlQueryStoreOptions, string>>
		{
			{ "OPERATION_MODE", store => store.DesiredStateDesc }, { "DATA_FLUSH_INTERVAL_SECONDS", store => store.DataFlushInterval.ToString(CultureInfo.InvariantCulture) },
			{ "INTERVAL_LENGTH_MINUTES", store => store.IntervalLength.ToString(CultureInfo.InvariantCulture) }, { "MAX_STORAGE_SIZE_MB", store => store.MaxStorageSize.ToString(CultureInfo.InvariantCulture) },
			{ "QUERY_CAPTURE_MODE", store => store.QueryCaptureMode }, { "SIZE_BASED_CLEANUP_MODE", store => store.SizeBasedCleanupMode },
			{ "CLEANUP_POLICY", store => "(STALE_QUERY_THRESHOLD_DAYS = " + store.StaleQueryThreshold.ToString(CultureInfo.InvariantCulture) + ")" }, { "MAX_PLANS_PER_QUERY", store => store.MaxPlansPerQuery.ToString(CultureInfo.InvariantCulture) }
		};

		/// <summary>
		/// Statements go in this order: rename, filegroups added, files removed, files added or
		/// changed, default filegroup, filegroups removed, collation, SET options and the scoped
		/// configuration.
		/// </summary>
		private static string AlterDatabase(SqlDatabase source, SqlDatabase target, IOptionGroup options)
		{
			StringBuilder script = new StringBuilder();
			// Holds the quoted name in use; after MODIFY NAME the assignment inside Append
			// switches it to the new name for every later statement.
			string database = Quote(target.Name);
			if (source.Name != target.Name)
				script.Append("ALTER DATABASE ").Append(database).Append(" MODIFY NAME = ").Append(database = Quote(source.Name)).Append(";\r\n");
			// Files and filegroups are compared only when IncludeFilesAndFilegroups is on, which
			// it is by default.
			if (Option(options, "IncludeFilesAndFilegroups", true))
			{
				// A file or filegroup added in the editor is added whatever its name (the server refuses a name it has); the ones that were there are matched by name.
				foreach (SqlDbFileGroup group in source.Filegroups.Where(group => group.IsNotCreated || !target.Filegroups.Any(old => string.Equals(old.Name, group.Name, StringComparison.OrdinalIgnoreCase))))
					script.Append("ALTER DATABASE ").Append(database).Append(" ADD FILEGROUP ").Append(Quote(group.Name))
						.Append(group.GroupType == SqlDbFileGroupType.FileStreamDataFilegroup ? " CONTAINS FILESTREAM" : group.GroupType == SqlDbFileGroupType.MemoryOptimizedDataFilegroup ? " CONTAINS MEMORY_OPTIMIZED_DATA" : string.Empty).Append(";\r\n");
				// A server file is removed when no edited file already on the server has its name;
				// a file added in the editor never counts, so a server file whose name a new file
				// reuses is removed and the new one added.
				foreach (SqlDbFile old in target.DbFiles.Where(old => !source.DbFiles.Any(file => !file.IsNotCreated && string.Equals(file.Name, old.Name, StringComparison.OrdinalIgnoreCase))))
					script.Append("ALTER DATABASE ").Append(database).Append(" REMOVE FILE ").Append(Quote(old.Name)).Append(";\r\n");
				foreach (SqlDbFile file in source.DbFiles)
				{
					// A file added in the editor has no server counterpart even when a server file
					// has its name.
					SqlDbFile old = file.IsNotCreated ? null : target.DbFiles.FirstOrDefault(item => string.Equals(item.Name, file.Name, StringComparison.OrdinalIgnoreCase));
					// Logs get ADD LOG FILE and other files ADD FILE, with TO FILEGROUP when a
					// group is named; new filegroups are added above, before any file goes into
					// them.
					if (old == null)
						script.Append("ALTER DATABASE ").Append(database).Append(file.FileType == DbFileType.Log ? " ADD LOG FILE " : " ADD FILE ").Append(FileSpecification(file))
							.Append(file.FileType == DbFileType.Log || string.IsNullOrEmpty(file.Filegroup) ? string.Empty : " TO FILEGROUP " + Quote(file.Filegroup)).Append(";\r\n");
					else if (FileSpecification(file) != FileSpecification(old))
						script.Append("ALTER DATABASE ").Append(database).Append(" MODIFY FILE ").Append(Regex.Replace(FileSpecification(file), @", FILENAME = N'[^']*'", string.Empty)).Append(";\r\n");
				}
				// MODIFY FILEGROUP … DEFAULT is written only when the server's group of that name
				// is not the default already.
				foreach (SqlDbFileGroup group in source.Filegroups.Where(group => group.IsDefault && !target.Filegroups.Any(old => old.IsDefault && string.Equals(old.Name, group.Name, StringComparison.OrdinalIgnoreCase))))
					script.Append("ALTER DATABASE ").Append(database).Append(" MODIFY FILEGROUP ").Append(Quote(group.Name)).Append(" DEFAULT;\r\n");
				// Filegroups are removed last, after the files in them were removed above.
				foreach (SqlDbFileGroup old in target.Filegroups.Where(old => !source.Filegroups.Any(group => !group.IsNotCreated && string.Equals(old.Name, group.Name, StringComparison.OrdinalIgnoreCase))))
					script.Append("ALTER DATABASE ").Append(database).Append(" REMOVE FILEGROUP ").Append(Quote(old.Name)).Append(";\r\n");
			}
			// The collation is changed only when one is set and it differs, ignoring case.
			if (!string.IsNullOrEmpty(source.CollationName) && !string.Equals(source.CollationName, target.CollationName, StringComparison.OrdinalIgnoreCase))
				script.Append("ALTER DATABASE ").Append(database).Append(" COLLATE ").Append(source.CollationName).Append(";\r\n");
			Func<bool, string> onOff = value => value ? "ON" : "OFF";
			// Each changed option becomes one entry here and later one ALTER DATABASE … SET
			// statement of its own.
			List<string> set = new List<string>();
			// A change of containment comes first, alone: the contained database's options below need it.
			if (source.Containment != target.Containment)
				set.Add("CONTAINMENT = " + (source.Containment ? "PARTIAL" : "NONE"));
			// Underscores are removed and BULKLOGGED put back as BULK_LOGGED, so BULK_LOGGED stays
			// BULK_LOGGED and SIMPLE stays SIMPLE.
			if (!string.IsNullOrEmpty(source.Recovery) && !string.Equals(source.Recovery, target.Recovery, StringComparison.OrdinalIgnoreCase))
				set.Add("RECOVERY " + source.Recovery.Replace("_", string.Empty).Replace("BULKLOGGED", "BULK_LOGGED"));
			// A level of 0 or less is taken as unset and not written.
			if (source.CompatibilityLevel != target.CompatibilityLevel && source.CompatibilityLevel > 0)
				set.Add("COMPATIBILITY_LEVEL = " + source.CompatibilityLevel.ToString(CultureInfo.InvariantCulture));
			if (source.IsReadOnly != target.IsReadOnly)
				set.Add(source.IsReadOnly ? "READ_ONLY" : "READ_WRITE");
			if (source.UserAccess != target.UserAccess)
				set.Add(SqlDatabase.GetUserAccessKeyword(source.UserAccess));
			if (source.PageVerifyOption != target.PageVerifyOption)
				set.Add("PAGE_VERIFY " + SqlDatabase.GetPageVerificationKeyword(source.PageVerifyOption));
			if (source.IsParameterizationForced != target.IsParameterizationForced)
				set.Add("PARAMETERIZATION " + (source.IsParameterizationForced ? "FORCED" : "SIMPLE"));
			if (source.IsCursorDefault != target.IsCursorDefault)
				set.Add("CURSOR_DEFAULT " + (source.IsCursorDefault ? "LOCAL" : "GLOBAL"));
			if (source.IsBrokerEnabled != target.IsBrokerEnabled)
				set.Add(source.IsBrokerEnabled ? "ENABLE_BROKER" : "DISABLE_BROKER");
			// Each ON/OFF switch whose value differs is written with the edited value, such as
			// AUTO_CLOSE OFF.
			foreach (KeyValuePair<string, Func<SqlDatabase, bool>> option in databaseSwitches.Where(option => option.Value(source) != option.Value(target)))
				set.Add(option.Key + " " + onOff(option.Value(source)));
			List<string> filestream = new List<string>();
			// A cleared directory name is written as NULL, a set one as a literal.
			if ((source.DirectoryName ?? string.Empty) != (target.DirectoryName ?? string.Empty))
				filestream.Add("DIRECTORY_NAME = " + (string.IsNullOrEmpty(source.DirectoryName) ? "NULL" : Literal(source.DirectoryName)));
			if (source.NonTransactedAccess != target.NonTransactedAccess)
				filestream.Add("NON_TRANSACTED_ACCESS = " + SqlDatabase.GetNonTransactedAccessString(source.NonTransactedAccess));
			// Both FILESTREAM settings share one SET FILESTREAM (…) entry.
			if (filestream.Count > 0)
				set.Add("FILESTREAM (" + string.Join(", ", filestream) + ")");
			// Change tracking turned on takes its retention and cleanup; while on, the ones changed.
			List<string> tracking = new List<string>();
			// While tracking is off on the server, retention and cleanup are both listed, so
			// turning it on states them; while it is on, only changed ones are. A RetentionPeriod
			// of 2 gives CHANGE_RETENTION = 2 followed by the unit keyword.
			if (!target.IsChangeTracking || source.RetentionPeriod != target.RetentionPeriod || source.RetentionPeriodUnits != target.RetentionPeriodUnits)
				tracking.Add("CHANGE_RETENTION = " + source.RetentionPeriod.ToString(CultureInfo.InvariantCulture) + " " + SqlDatabase.GetRetentionPeriodUnitsKeyword(source.RetentionPeriodUnits));
			if (!target.IsChangeTracking || source.IsAutoCleanup != target.IsAutoCleanup)
				tracking.Add("AUTO_CLEANUP = " + onOff(source.IsAutoCleanup));
			// Turning tracking on writes ON with the list, turning it off writes OFF alone; on
			// both times writes the list only when it has entries, and off both times writes
			// nothing.
			if (source.IsChangeTracking != target.IsChangeTracking)
				set.Add(source.IsChangeTracking ? "CHANGE_TRACKING = ON (" + string.Join(", ", tracking) + ")" : "CHANGE_TRACKING = OFF");
			else if (source.IsChangeTracking && tracking.Count > 0)
				set.Add("CHANGE_TRACKING (" + string.Join(", ", tracking) + ")");
			// A contained database's options, the ones changed.
			if (source.Containment)
			{
				// Language names are quoted, and an empty language is not written even when it
				// differs.
				if (!string.Equals(source.DefaultLanguage, target.DefaultLanguage, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(source.DefaultLanguage))
					set.Add("DEFAULT_LANGUAGE = " + Quote(source.DefaultLanguage));
				if (!string.Equals(source.DefaultFulltextLanguage, target.DefaultFulltextLanguage, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(source.DefaultFulltextLanguage))
					set.Add("DEFAULT_FULLTEXT_LANGUAGE = " + Quote(source.DefaultFulltextLanguage));
				if (source.NestedTriggers != target.NestedTriggers)
					set.Add("NESTED_TRIGGERS = " + onOff(source.NestedTriggers));
				if (source.TransformNoiseWords != target.TransformNoiseWords)
					set.Add("TRANSFORM_NOISE_WORDS = " + onOff(source.TransformNoiseWords));
				if (source.TwoDigitYearCutoff != target.TwoDigitYearCutoff)
					set.Add("TWO_DIGIT_YEAR_CUTOFF = " + source.TwoDigitYearCutoff.ToString(CultureInfo.InvariantCulture));
			}
			// The Query Store turned on takes its operation mode and the options changed; turned off, nothing else.
			List<string> queryStore = queryStoreOptions.Where(option => option.Value(source.QueryStore) != option.Value(target.QueryStore) || option.Key == "OPERATION_MODE" && !target.IsQueryStoreOn)
				.Select(option => option.Key + " = " + option.Value(source.QueryStore)).ToList();
			// Turning the Query Store off writes only OFF. Turning it on writes = ON (…) and
			// always includes OPERATION_MODE; while it stays on, the changed options go in
			// QUERY_STORE (…).
			if (!source.IsQueryStoreOn && target.IsQueryStoreOn)
				set.Add("QUERY_STORE = OFF");
			else if (source.IsQueryStoreOn && queryStore.Count > 0)
				set.Add("QUERY_STORE" + (target.IsQueryStoreOn ? " (" : " = ON (") + string.Join(", ", queryStore) + ")");
			// Each entry is a statement of its own, in the order added, so a change of containment
			// runs before the options that need it.
			foreach (string option in set)
				script.Append("ALTER DATABASE ").Append(database).Append(" SET ").Append(option).Append(";\r\n");
			// The database scoped configuration is the current database's.
			List<string> scoped = scopedConfigurations.Where(option => option.Value(source.ScopedConfiguration) != option.Value(target.ScopedConfiguration)).Select(option => option.Key + " = " + option.Value(source.ScopedConfiguration)).ToList();
			// USE switches to the database, by its name after any rename, since SCOPED
			// CONFIGURATION applies to the current database; the script stays there afterwards. A
			// null MaxdopSecondary gives ALTER DATABASE SCOPED CONFIGURATION FOR SECONDARY SET
			// MAXDOP = PRIMARY.
			if (scoped.Count > 0)
				script.Append("USE ").Append(database).Append(";\r\n").Append(string.Concat(scoped.Select(option => "ALTER DATABASE SCOPED CONFIGURATION " + option + ";\r\n")));
			return script.ToString();
		}
	}
}
