using System;
using System.Collections.Generic;
using System.Data;
using DbException = System.Data.Common.DbException;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Row = System.Collections.Generic.Dictionary<string, object>;

namespace Devart.DbForge.SqlServer
{
	using SqlStatistics = Devart.DbForge.DbObjects.SqlServer.SqlStatistics;

	/// <summary>
	/// Reads SQL Server objects into the model from the catalog views (sys.tables, sys.columns, sys.indexes, …).
	/// </summary>
	public class SqlMetadataLoader
	{
		/// <summary>
		/// The group that only finds the object (its identifier), reading nothing else.
		/// </summary>
		public const string IdentityGroup = "Id";

		private readonly SqlConnectionSupport connectionSupport;

		public SqlMetadataLoader(SqlConnectionSupport connectionSupport)
		{
			this.connectionSupport = connectionSupport;
		}

		/// <summary>
		/// Queries of optional catalog views that the server could not answer, with its message.
		/// </summary>
		public static readonly List<string> Failures = new List<string>();

		#region Reading rows

		private static string Literal(string text)
		{
			// Quotes are doubled and the text is prefixed with N to keep it Unicode. For example,
			// O'Neil becomes N'O''Neil'. Null becomes the bare keyword NULL.
			return text == null ? "NULL" : "N'" + text.Replace("'", "''") + "'";
		}

		/// <summary>
		/// The rows of <paramref name="sql"/> run in <paramref name="database"/>, columns by name.
		/// </summary>
		public List<Row> Rows(string database, string sql)
		{
			List<Row> rows = new List<Row>();
			// The connection is held locked for the whole read. All rows are copied out before the
			// finally releases it, even when the query or ChangeDatabase throws.
			IDbConnection connection = connectionSupport.LockIDbConnection();
			try
			{
				// An empty or null database keeps the connection's current database. The switch is
				// not undone afterwards, and the comparison avoids a second switch on repeated
				// calls.
				if (!string.IsNullOrEmpty(database) && !string.Equals(connection.Database, database, StringComparison.OrdinalIgnoreCase))
					connection.ChangeDatabase(database);
				using (IDbCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					using (IDataReader reader = command.ExecuteReader())
						while (reader.Read())
						{
							// Column names match case-insensitively. A later column with the same
							// name overwrites an earlier one, which is why joined name columns are
							// aliased in the queries.
							Row row = new Row(StringComparer.OrdinalIgnoreCase);
							for (int i = 0; i < reader.FieldCount; i++)
								row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
							rows.Add(row);
						}
				}
			}
			finally
			{
				connectionSupport.UnlockIDbConnection(connection);
			}
			return rows;
		}

		/// <summary>
		/// Rows of a view that not every server has: none when the server can't answer.
		/// </summary>
		private List<Row> OptionalRows(string database, string sql)
		{
			try
			{
				return Rows(database, sql);
			}
			catch (DbException exception)
			{
				// Failures is static and shared by every loader, so additions are locked. The list
				// only grows.
				lock (Failures)
					Failures.Add(sql + " -- " + exception.Message);
				return new List<Row>();
			}
		}

		private static object Value(Row row, string column)
		{
			object value;
			// A null row, as from FirstOrDefault on no rows, gives null, so every helper below
			// falls back to its default.
			return row != null && row.TryGetValue(column, out value) ? value : null;
		}

		private static string Text(Row row, string column) => Value(row, column) is object value ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;

		/// <summary>
		/// Null or missing gives defaultValue. A value outside the int range throws
		/// OverflowException.
		/// </summary>
		private static int Int(Row row, string column, int defaultValue = 0) => Value(row, column) is object value ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : defaultValue;

		/// <summary>
		/// Accepts a bit (bool) or any number, where nonzero is true. Null or missing is false.
		/// </summary>
		private static bool Bool(Row row, string column) => Value(row, column) is object value && (value is bool ? (bool)value : Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0);

		private static decimal? Decimal(Row row, string column) => Value(row, column) is object value ? Convert.ToDecimal(value, CultureInfo.InvariantCulture) : (decimal?)null;

		#endregion

		/// <summary>
		/// Reads <paramref name="dbObject"/> from the server; false when the server has no such object.
		/// </summary>
		public bool Load(DbObject dbObject, ICollection<string> groups)
		{
			// Only a group list holding exactly the identity group stops after finding the object.
			// A null list means a full read.
			bool identityOnly = groups != null && groups.Count == 1 && groups.Contains(IdentityGroup);
			// The cached name list is tried first. The list is refreshed from the server only when
			// the name is missing, so a database created after caching is still found.
			Func<bool, bool> databaseExists = refresh => connectionSupport.GetDatabaseNames(refresh).Contains(dbObject.Owner, StringComparer.OrdinalIgnoreCase);
			// Only objects that sit directly in a database need it to exist. Databases are checked
			// by LoadDatabase, and child parts defer to their owner below.
			bool inDatabase = !(dbObject is SqlDatabase) && (dbObject.IsSchemaObject || dbObject.OwnerObject == null);
			if (inDatabase && !databaseExists(false) && !databaseExists(true))
				return false;
			if (dbObject is SqlDatabase)
				return LoadDatabase((SqlDatabase)dbObject, identityOnly);
			if (dbObject is SqlTable)
				return LoadTable((SqlTable)dbObject, identityOnly);
			if (dbObject is SqlView)
				return LoadView((SqlView)dbObject, identityOnly);
			if (dbObject is SqlDmlTrigger)
				return LoadTrigger((SqlDmlTrigger)dbObject);
			if (dbObject is SqlProcedure || dbObject is SqlFunction)
				return LoadRoutine((DbSourceObject)dbObject);
			if (dbObject is SqlSynonym)
				return LoadSynonym((SqlSynonym)dbObject);
			if (dbObject is SqlSequence)
				return LoadSequence((SqlSequence)dbObject);
			if (dbObject is SqlDdlTrigger)
				return LoadDdlTrigger((SqlDdlTrigger)dbObject);
			if (dbObject is SqlSchema)
				return LoadSchema((SqlSchema)dbObject);
			if (dbObject is SqlPartitionScheme)
				return LoadPartitionScheme((SqlPartitionScheme)dbObject);
			if (dbObject is SqlPartitionFunction)
				return LoadPartitionFunction((SqlPartitionFunction)dbObject);
			// Parts of another object, such as columns, are read by describing their owner in
			// full.
			if (dbObject.OwnerObject != null && !dbObject.IsSchemaObject)
				return dbObject.OwnerObject.Describe(true);
			return false;
		}

		#region Schema objects

		private Row FindSchemaObject(DbObject dbObject, string view, string extraColumns = "", string extraJoins = "")
		{
			// extraColumns must start with ", " and extraJoins with a space. On a match, ObjectId
			// is set here, and later steps cast it to int.
			Row row = Rows(dbObject.Owner, "SELECT o.*" + extraColumns + " FROM " + view + " o JOIN sys.schemas s ON s.schema_id = o.schema_id" + extraJoins +
				" WHERE o.name = " + Literal(dbObject.Name) + " AND s.name = " + Literal(dbObject.SchemaName)).FirstOrDefault();
			if (row != null)
				dbObject.ObjectId = Int(row, "object_id");
			return row;
		}

		private Dictionary<int, string> Comments(string database, int classId, int majorId)
		{
			// The class is 0 for the database, 1 for an object or its column (minor_id 0 is the
			// object itself) and 7 for an index (minor_id is the index id). Grouping keeps the
			// first row per minor_id, so duplicates cannot make ToDictionary throw.
			return OptionalRows(database, "SELECT minor_id, value FROM sys.extended_properties WHERE class = " + classId + " AND major_id = " + majorId + " AND name = N'MS_Description'")
				.GroupBy(row => Int(row, "minor_id")).ToDictionary(group => group.Key, group => Text(group.First(), "value"));
		}

		private bool LoadTable(SqlTable table, bool identityOnly)
		{
			Row row = FindSchemaObject(table, "sys.tables");
			if (row == null)
				return false;
			table.IsMemoryOptimized = Bool(row, "is_memory_optimized");
			// Only SCHEMA_ONLY durability sets the flag.
			table.Durability = Text(row, "durability_desc") == "SCHEMA_ONLY";
			table.Type = Bool(row, "is_filetable") ? TableType.FileTable : TableType.Table;
			table.LockEscalation = Text(row, "lock_escalation_desc");
			table.IsSystem = Bool(row, "is_ms_shipped");
			if (identityOnly)
				return true;
			int id = (int)table.ObjectId;
			string database = table.Owner;
			// Cleared once here, because default constraints (in LoadColumns), keys, foreign keys
			// and checks are all appended in that order below.
			table.Constraints.Clear();
			Dictionary<int, string> comments = Comments(database, 1, id);
			string comment;
			table.Comment = comments.TryGetValue(0, out comment) ? comment : null;
			// Columns must be loaded before keys, foreign keys, checks, indexes, statistics and
			// triggers, because those find their columns by column_id in table.Columns.
			LoadColumns(table, table.Columns, database, id, comments);
			LoadKeys(table, database, id);
			LoadForeignKeys(table, database, id);
			LoadChecks(table, database, id);
			LoadIndexes(table, table.Indexes, database, id);
			LoadStatistics(table, table.Statistics, database, id);
			LoadTriggers(table, table.Triggers, database, id);
			string defaultFilegroup = DefaultFilegroup(database);
			table.StorageOptions = new SqlStorageOptions(table);
			// index_id 0 is a heap and 1 a clustered index, so at most one of them gives the
			// table's own data space.
			Row heap = Rows(database, "SELECT i.index_id, ds.name, ds.type FROM sys.indexes i JOIN sys.data_spaces ds ON ds.data_space_id = i.data_space_id WHERE i.object_id = " + id + " AND i.index_id IN (0, 1)").FirstOrDefault();
			// Indexes are already loaded here, so the storage options come from the clustered
			// index when there is one. Otherwise they come from the heap row (index_id 0) or the
			// clustered row (index_id 1).
			SqlIndex clustered = table.GetClusteredIndex();
			if (clustered != null)
				table.StorageOptions = (SqlStorageOptions)clustered.StorageOptions.CloneTo(table);
			else if (heap != null)
				SetDataSpace(table.StorageOptions, Text(heap, "name"), Text(heap, "type"), defaultFilegroup);
			// Reassigned in both branches, so the options belong to the table even when copied
			// from the index.
			table.StorageOptions.OwnerObject = table;
			string textFilegroup = DataSpaceName(database, Int(row, "lob_data_space_id"));
			table.StorageOptions.TextFilegroup = textFilegroup;
			// A table with no LOB data space counts as using the default filegroup.
			table.StorageOptions.IsDefaultTextFilegroup = textFilegroup == null || string.Equals(textFilegroup, defaultFilegroup, StringComparison.OrdinalIgnoreCase);
			string filestream = DataSpaceName(database, Int(row, "filestream_data_space_id"));
			table.StorageOptions.FilestreamOption = filestream;
			table.StorageOptions.IsDefaultFilestreamFilegroup = filestream == null;
			// Set only when the data space was a partition scheme, see SetDataSpace.
			table.Partitioned = !string.IsNullOrEmpty(table.StorageOptions.PartitionSchemeName);
			return true;
		}

		private string DataSpaceName(string database, int dataSpaceId)
		{
			// Id 0 means no data space, so no query is run.
			return dataSpaceId == 0 ? null : Text(Rows(database, "SELECT name FROM sys.data_spaces WHERE data_space_id = " + dataSpaceId).FirstOrDefault(), "name");
		}

		private string DefaultFilegroup(string database)
		{
			// "PRIMARY" is used when no filegroup is flagged as default.
			return Text(Rows(database, "SELECT name FROM sys.filegroups WHERE is_default = 1").FirstOrDefault(), "name") ?? "PRIMARY";
		}

		private static void SetDataSpace(SqlStorageOptions options, string name, string type, string defaultFilegroup)
		{
			// "PS" is a partition scheme, which never counts as the default filegroup. A null name
			// (no data space) is not default either.
			if (type == "PS")
			{
				options.PartitionSchemeName = name;
				options.IsDefaultFilegroup = false;
			}
			else
			{
				options.Filegroup = name;
				options.IsDefaultFilegroup = string.Equals(name, defaultFilegroup, StringComparison.OrdinalIgnoreCase);
			}
		}

		private static int Length(string typeName, int maxLength)
		{
			// -1 stands for MAX and is kept as is.
			if (maxLength < 0)
				return -1;
			// nchar and nvarchar store two bytes per character. For example, nvarchar(50) has
			// max_length 100 and gives Length 50.
			return typeName == "nchar" || typeName == "nvarchar" ? maxLength / 2 : maxLength;
		}

		private void LoadColumns(DbObject owner, DbColumnCollection columns, string database, int id, Dictionary<int, string> comments)
		{
			columns.Clear();
			List<Row> rows = Rows(database, "SELECT c.*, t.name AS type_name, t.is_user_defined, ts.name AS type_schema, bt.name AS base_type_name FROM sys.columns c " +
				"JOIN sys.types t ON t.user_type_id = c.user_type_id JOIN sys.schemas ts ON ts.schema_id = t.schema_id LEFT JOIN sys.types bt ON bt.user_type_id = t.system_type_id " +
				"WHERE c.object_id = " + id + " ORDER BY c.column_id");
			Dictionary<int, Row> identities = Rows(database, "SELECT column_id, seed_value, increment_value, is_not_for_replication FROM sys.identity_columns WHERE object_id = " + id).ToDictionary(row => Int(row, "column_id"));
			Dictionary<int, Row> computed = Rows(database, "SELECT column_id, definition, is_persisted FROM sys.computed_columns WHERE object_id = " + id).ToDictionary(row => Int(row, "column_id"));
			// XML schema collections are queried only when some column is typed by one. A server
			// that cannot answer gives no names.
			Dictionary<int, string> xmlCollections = rows.Any(row => Int(row, "xml_collection_id") > 0)
				? OptionalRows(database, "SELECT x.xml_collection_id, s.name AS schema_name, x.name FROM sys.xml_schema_collections x JOIN sys.schemas s ON s.schema_id = x.schema_id")
					.ToDictionary(row => Int(row, "xml_collection_id"), row => SchemaObjectNameConverter.Default.Build(Text(row, "schema_name"), Text(row, "name")))
				: new Dictionary<int, string>();
			foreach (Row row in rows)
			{
				int columnId = Int(row, "column_id");
				// ObjectId holds column_id, which is what Column() and the default lookups below
				// match on.
				SqlColumn column = new SqlColumn(owner.Container, Text(row, "name"), owner) { ObjectId = columnId, IsNotCreated = false, ObjectState = DbObjectState.Existing };
				bool userDefined = Bool(row, "is_user_defined");
				// For a user-defined type, the column type is built from its system base type, and
				// the user type's name and schema are kept beside it. The LEFT JOIN can leave the
				// base name null.
				string baseName = userDefined ? Text(row, "base_type_name") : Text(row, "type_name");
				SqlColumnType type = new SqlColumnType(baseName);
				if (userDefined)
				{
					type.UserDefinedName = Text(row, "type_name");
					type.SchemaName = Text(row, "type_schema");
				}
				if (type.PropertyHasEffect("Length"))
					type.Length = Length(baseName, Int(row, "max_length"));
				if (type.PropertyHasEffect("Precision"))
					type.Precision = Int(row, "precision");
				if (type.PropertyHasEffect("Scale"))
					type.Scale = Int(row, "scale");
				string xmlCollection;
				if (xmlCollections.TryGetValue(Int(row, "xml_collection_id"), out xmlCollection))
					type.XmlSchemaCollection = column.XmlSchemaCollection = xmlCollection;
				column.DataType = type;
				column.IsXmlDocument = Bool(row, "is_xml_document");
				column.Nullable = Bool(row, "is_nullable");
				column.Collation = Text(row, "collation_name");
				column.IsRowGuidCol = Bool(row, "is_rowguidcol");
				column.IsFileStream = Bool(row, "is_filestream");
				column.IsSparse = Bool(row, "is_sparse");
				Row identity;
				// The assignment inside the condition sets IsIdentity on every column, true or
				// false. IsComputed below works the same way.
				if (column.IsIdentity = identities.TryGetValue(columnId, out identity))
				{
					column.IdentitySeed = Decimal(identity, "seed_value");
					column.IdentityIncrement = Decimal(identity, "increment_value");
					column.IsNotForReplication = Bool(identity, "is_not_for_replication");
				}
				Row expression;
				if (column.IsComputed = computed.TryGetValue(columnId, out expression))
				{
					column.ComputeExpression = Text(expression, "definition");
					column.IsPersisted = Bool(expression, "is_persisted");
				}
				string comment;
				column.Comment = comments.TryGetValue(columnId, out comment) ? comment : null;
				columns.Add(column);
			}
			// Default constraints and bound defaults are read only for tables.
			if (!(owner is DbTable))
				return;
			DbTable table = (DbTable)owner;
			foreach (Row row in Rows(database, "SELECT d.name, d.object_id, d.parent_column_id, d.definition, d.is_system_named FROM sys.default_constraints d WHERE d.parent_object_id = " + id))
			{
				// A default whose column is not among the loaded columns is skipped.
				DbColumn column = columns.Cast<DbColumn>().FirstOrDefault(columnItem => (int)columnItem.ObjectId == Int(row, "parent_column_id"));
				if (column == null)
					continue;
				column.DefaultValue = Text(row, "definition");
				SqlDefaultConstraint constraint = new SqlDefaultConstraint(owner.Container, Text(row, "name"), table) { ObjectId = Int(row, "object_id"), Condition = column.DefaultValue, IsSystemNamed = Bool(row, "is_system_named"), IsNotCreated = false };
				constraint.Columns.Add(column);
				table.Constraints.Add(constraint);
			}
			// sys.columns gives a nonzero default_object_id for inline default constraints too.
			// The query below keeps only free-standing defaults (type 'D' with no parent object),
			// so only columns bound to such a default get DefaultName.
			List<int> bound = rows.Where(row => Int(row, "default_object_id") != 0).Select(row => Int(row, "default_object_id")).Distinct().ToList();
			if (bound.Count > 0)
				foreach (Row row in Rows(database, "SELECT o.object_id, o.name, s.name AS schema_name FROM sys.objects o JOIN sys.schemas s ON s.schema_id = o.schema_id WHERE o.type = 'D' AND o.parent_object_id = 0 AND o.object_id IN (" + string.Join(", ", bound) + ")"))
					foreach (Row columnRow in rows.Where(rowItem => Int(rowItem, "default_object_id") == Int(row, "object_id")))
					{
						SqlColumn column = (SqlColumn)columns[Text(columnRow, "name")];
						column.DefaultName = Text(row, "name");
						column.DefaultSchemaName = Text(row, "schema_name");
					}
		}

		private DbColumn Column(DbObject owner, int columnId)
		{
			DbColumnCollection columns = owner is DbTable ? ((DbTable)owner).Columns : ((DbView)owner).Columns;
			return columns.Cast<DbColumn>().FirstOrDefault(column => Equals(column.ObjectId, columnId));
		}

		private List<Row> IndexColumns(string database, int id)
		{
			// Within each index, key columns come before included ones, key columns in key_ordinal
			// order, and ties are broken by index_column_id. Included columns all have key_ordinal
			// 0.
			return Rows(database, "SELECT index_id, column_id, key_ordinal, partition_ordinal, is_descending_key, is_included_column, index_column_id FROM sys.index_columns WHERE object_id = " + id)
				.OrderBy(row => Int(row, "index_id")).ThenBy(row => Bool(row, "is_included_column") ? 1 : 0).ThenBy(row => Int(row, "key_ordinal")).ThenBy(row => Int(row, "index_column_id")).ToList();
		}

		private void LoadKeys(SqlTable table, string database, int id)
		{
			List<Row> indexColumns = IndexColumns(database, id);
			Dictionary<int, string> comments = null;
			// Ordering by type puts the primary key ("PK") before unique keys ("UQ").
			foreach (Row row in Rows(database, "SELECT k.name, k.object_id, k.type, k.unique_index_id, k.is_system_named FROM sys.key_constraints k WHERE k.parent_object_id = " + id + " ORDER BY k.type, k.name"))
			{
				bool primary = Text(row, "type").Trim() == "PK";
				SqlUniqueKey key = new SqlUniqueKey(table.Container, Text(row, "name"), primary, table) { ObjectId = Int(row, "object_id"), IsSystemNamed = Bool(row, "is_system_named"), IsNotCreated = false, IndexName = Text(row, "name") };
				foreach (Row column in indexColumns.Where(rowItem => Int(rowItem, "index_id") == Int(row, "unique_index_id") && !Bool(rowItem, "is_included_column")))
				{
					DbColumn keyColumn = Column(table, Int(column, "column_id"));
					key.AddColumn(keyColumn, Bool(column, "is_descending_key") ? DbIndex.SortOrderType.Descending : DbIndex.SortOrderType.Ascending);
					if (primary)
						keyColumn.IsPrimary = true;
				}
				// Only a single-column unique key marks its column unique.
				if (!primary && key.Columns.Count == 1)
					key.Columns[0].IsUnique = true;
				// Index comments are read lazily, at most once per table, and only when the table
				// has keys.
				comments = comments ?? Comments(database, 7, id);
				string comment;
				// A key's comment is looked up first on its backing index (class 7, minor_id =
				// unique_index_id), then on the constraint object itself. The second lookup costs
				// one extra query per key.
				key.Comment = comments.TryGetValue(Int(row, "unique_index_id"), out comment) ? comment : Comments(database, 1, (int)key.ObjectId).TryGetValue(0, out comment) ? comment : null;
				table.Constraints.Add(key);
			}
		}

		/// <summary>
		/// A null action reads as NO ACTION, and underscores become spaces. For example, SET_NULL
		/// becomes "SET NULL".
		/// </summary>
		private static string Rule(string action) => (action ?? "NO_ACTION").Replace('_', ' ');

		private void LoadForeignKeys(SqlTable table, string database, int id)
		{
			List<Row> columns = Rows(database, "SELECT fkc.constraint_object_id, fkc.constraint_column_id, fkc.parent_column_id, rc.name AS referenced_column FROM sys.foreign_key_columns fkc " +
				"JOIN sys.columns rc ON rc.object_id = fkc.referenced_object_id AND rc.column_id = fkc.referenced_column_id WHERE fkc.parent_object_id = " + id);
			foreach (Row row in Rows(database, "SELECT fk.*, ro.name AS referenced_name, rs.name AS referenced_schema, ki.name AS key_index_name FROM sys.foreign_keys fk " +
				"JOIN sys.objects ro ON ro.object_id = fk.referenced_object_id JOIN sys.schemas rs ON rs.schema_id = ro.schema_id " +
				"LEFT JOIN sys.indexes ki ON ki.object_id = fk.referenced_object_id AND ki.index_id = fk.key_index_id WHERE fk.parent_object_id = " + id + " ORDER BY fk.name"))
			{
				int keyId = Int(row, "object_id");
				SqlForeignKey key = new SqlForeignKey(table.Container, Text(row, "name"), table)
				{
					ObjectId = keyId, IsNotCreated = false, ReferencedTableDatabase = database, ReferencedTableSchema = Text(row, "referenced_schema"), ReferencedTableName = Text(row, "referenced_name"),
					ReferencedConstraint = Text(row, "key_index_name"), DeleteRule = Rule(Text(row, "delete_referential_action_desc")), UpdateRule = Rule(Text(row, "update_referential_action_desc")),
					Enabled = !Bool(row, "is_disabled"), IsNotForReplication = Bool(row, "is_not_for_replication"), IsNotTrusted = Bool(row, "is_not_trusted"), IsSystemNamed = Bool(row, "is_system_named")
				};
				// Ordered by constraint_column_id, so Columns and ReferencedColumns stay paired by
				// position.
				foreach (Row column in columns.Where(rowItem => Int(rowItem, "constraint_object_id") == keyId).OrderBy(rowItem => Int(rowItem, "constraint_column_id")))
				{
					key.Columns.Add(Column(table, Int(column, "parent_column_id")));
					key.ReferencedColumns.Add(Text(column, "referenced_column"));
				}
				string comment;
				key.Comment = Comments(database, 1, keyId).TryGetValue(0, out comment) ? comment : null;
				table.Constraints.Add(key);
			}
		}

		private void LoadChecks(SqlTable table, string database, int id)
		{
			foreach (Row row in Rows(database, "SELECT c.* FROM sys.check_constraints c WHERE c.parent_object_id = " + id + " ORDER BY c.name"))
			{
				SqlCheckConstraint check = new SqlCheckConstraint(table.Container, Text(row, "name"), table)
				{
					ObjectId = Int(row, "object_id"), IsNotCreated = false, Condition = Text(row, "definition"), Enabled = !Bool(row, "is_disabled"),
					IsNotForReplication = Bool(row, "is_not_for_replication"), IsNotTrusted = Bool(row, "is_not_trusted"), IsSystemNamed = Bool(row, "is_system_named")
				};
				// parent_column_id is 0 for a table-level check, which then gets no column.
				if (Int(row, "parent_column_id") > 0)
					check.Columns.Add(Column(table, Int(row, "parent_column_id")));
				string comment;
				check.Comment = Comments(database, 1, (int)check.ObjectId).TryGetValue(0, out comment) ? comment : null;
				table.Constraints.Add(check);
			}
		}

		private void LoadIndexes(DbObject owner, DbObjectCollection indexes, string database, int id)
		{
			indexes.Clear();
			// index_id 0 (the heap) and hypothetical indexes are left out. With no index rows, the
			// remaining queries are skipped.
			List<Row> rows = Rows(database, "SELECT i.*, ds.name AS data_space_name, ds.type AS data_space_type FROM sys.indexes i LEFT JOIN sys.data_spaces ds ON ds.data_space_id = i.data_space_id " +
				"WHERE i.object_id = " + id + " AND i.index_id > 0 AND i.is_hypothetical = 0 ORDER BY i.index_id");
			if (rows.Count == 0)
				return;
			List<Row> indexColumns = IndexColumns(database, id);
			// The statistics that belong to an index share its id, so stats_id is looked up by
			// index_id.
			Dictionary<int, bool> noRecompute = Rows(database, "SELECT stats_id, no_recompute FROM sys.stats WHERE object_id = " + id).ToDictionary(row => Int(row, "stats_id"), row => Bool(row, "no_recompute"));
			List<Row> partitions = Rows(database, "SELECT index_id, partition_number, data_compression_desc FROM sys.partitions WHERE object_id = " + id);
			Dictionary<int, string> comments = Comments(database, 7, id);
			string defaultFilegroup = DefaultFilegroup(database);
			// The query text picks the index type it serves: text containing "xml" waits for a
			// type 3 index, "spatial" for type 4, anything else for type 7 (hash). The index id is
			// appended to the text, so each query must end with "object_id = ". A query runs only
			// when such an index exists. Grouping by index_id keeps the first row per index, so
			// duplicate rows cannot make ToDictionary throw.
			Func<string, Dictionary<int, Row>> optional = sql => rows.Any(row => sql.Contains("xml") ? Int(row, "type") == 3 : sql.Contains("spatial") ? Int(row, "type") == 4 : Int(row, "type") == 7)
				? OptionalRows(database, sql + id).GroupBy(row => Int(row, "index_id")).ToDictionary(group => group.Key, group => group.First()) : new Dictionary<int, Row>();
			Dictionary<int, Row> hash = optional("SELECT index_id, bucket_count FROM sys.hash_indexes WHERE object_id = ");
			Dictionary<int, Row> xml = optional("SELECT xi.index_id, xi.using_xml_index_id, xi.secondary_type_desc, pi.name AS primary_name FROM sys.xml_indexes xi LEFT JOIN sys.indexes pi ON pi.object_id = xi.object_id AND pi.index_id = xi.using_xml_index_id WHERE xi.object_id = ");
			Dictionary<int, Row> spatial = optional("SELECT * FROM sys.spatial_index_tessellations WHERE object_id = ");
			Dictionary<int, Row> spatialSchemes = optional("SELECT index_id, tessellation_scheme FROM sys.spatial_indexes WHERE object_id = ");
			foreach (Row row in rows)
			{
				int indexId = Int(row, "index_id");
				string name = Text(row, "name");
				SqlIndex index;
				switch (Int(row, "type"))
				{
					// Type 3 is XML, 4 spatial, 5 and 6 clustered and nonclustered columnstore, 7
					// hash, and 1 and 2 relational clustered and nonclustered.
					case 3:
						Row xmlRow;
						xml.TryGetValue(indexId, out xmlRow);
						// A primary XML index has no using_xml_index_id. A missing XML row also
						// reads as primary.
						index = new SqlXmlIndex(owner.Container, name, owner) { IsPrimary = Value(xmlRow, "using_xml_index_id") == null, PrimaryIndex = Text(xmlRow, "primary_name"), SecondaryIndexType = Text(xmlRow, "secondary_type_desc") };
						break;
					case 4:
						Row tessellation;
						spatial.TryGetValue(indexId, out tessellation);
						// The scheme comes from the tessellation row, else from
						// sys.spatial_indexes. Cells per object defaults to 16.
						SqlSpatialIndex spatialIndex = new SqlSpatialIndex(owner.Container, name, owner) { GridTesselation = Text(tessellation, "tessellation_scheme") ?? Text(spatialSchemes.ContainsKey(indexId) ? spatialSchemes[indexId] : null, "tessellation_scheme"), CellsPerObject = Int(tessellation, "cells_per_object", 16) };
						spatialIndex.XMin = Convert.ToDouble(Value(tessellation, "bounding_box_xmin") ?? 0d, CultureInfo.InvariantCulture);
						spatialIndex.YMin = Convert.ToDouble(Value(tessellation, "bounding_box_ymin") ?? 0d, CultureInfo.InvariantCulture);
						spatialIndex.XMax = Convert.ToDouble(Value(tessellation, "bounding_box_xmax") ?? 0d, CultureInfo.InvariantCulture);
						spatialIndex.YMax = Convert.ToDouble(Value(tessellation, "bounding_box_ymax") ?? 0d, CultureInfo.InvariantCulture);
						// One density per level, 1 to 4, with "MEDIUM" where a level is null. None
						// are added without a tessellation row.
						for (int level = 1; level <= 4 && tessellation != null; level++)
							spatialIndex.GridDensity.Add(Text(tessellation, "level_" + level + "_grid_desc") ?? "MEDIUM");
						index = spatialIndex;
						break;
					case 5:
					case 6:
						index = new SqlColumnstoreIndex(owner.Container, name, owner) { Clustered = Int(row, "type") == 5, Filter = Bool(row, "has_filter") ? Text(row, "filter_definition") : null };
						break;
					default:
						SqlRelationalIndex relational = Int(row, "type") == 7 ? new SqlRelationalHashIndex(owner.Container, name, owner) { BucketCount = Int(hash.ContainsKey(indexId) ? hash[indexId] : null, "bucket_count") } : new SqlRelationalIndex(owner.Container, name, owner);
						relational.Clustered = Int(row, "type") == 1;
						relational.IsPrimary = Bool(row, "is_primary_key");
						relational.IsUniqueConstraint = Bool(row, "is_unique_constraint");
						relational.Filter = Bool(row, "has_filter") ? Text(row, "filter_definition") : null;
						index = relational;
						break;
				}
				index.ObjectId = indexId;
				index.IsNotCreated = false;
				index.ObjectState = DbObjectState.Existing;
				index.Unique = Bool(row, "is_unique");
				index.IgnoreDupKey = Bool(row, "ignore_dup_key");
				index.Fillfactor = Int(row, "fill_factor");
				index.PadIndex = Bool(row, "is_padded");
				index.IsDisabled = Bool(row, "is_disabled");
				index.AllowRowLocks = Bool(row, "allow_row_locks");
				index.AllowPageLocks = Bool(row, "allow_page_locks");
				bool norecompute;
				index.StatisticsNorecompute = noRecompute.TryGetValue(indexId, out norecompute) && norecompute;
				string comment;
				index.Comment = comments.TryGetValue(indexId, out comment) ? comment : null;
				// The data space comes from a LEFT JOIN. When none is found, Filegroup stays null
				// and is not flagged as default.
				SetDataSpace(index.StorageOptions, Text(row, "data_space_name"), Text(row, "data_space_type"), defaultFilegroup);
				// Partition numbers are grouped by compression. For example, partitions 1 and 2
				// with PAGE and 3 with none give {PAGE: [1, 2], NONE: [3]}.
				foreach (Row partition in partitions.Where(rowItem => Int(rowItem, "index_id") == indexId))
				{
					string compression = Text(partition, "data_compression_desc") ?? "NONE";
					List<int> numbers;
					if (!index.StorageOptions.DataCompressions.TryGetValue(compression, out numbers))
						index.StorageOptions.DataCompressions[compression] = numbers = new List<int>();
					numbers.Add(Int(partition, "partition_number"));
				}
				foreach (Row column in indexColumns.Where(rowItem => Int(rowItem, "index_id") == indexId))
				{
					DbColumn indexColumn = Column(owner, Int(column, "column_id"));
					// The partitioning column is recorded before the skip below, so it is known
					// even when it is not a key column.
					if (Int(column, "partition_ordinal") > 0)
						index.StorageOptions.PartitionColumnName = indexColumn.Name;
					// Relational indexes skip columns that are neither key nor included, such as a
					// partitioning column the server adds on its own. Columnstore, XML and spatial
					// indexes keep every listed column.
					if (Int(column, "key_ordinal") == 0 && !Bool(column, "is_included_column") && index is SqlRelationalIndex)
						continue;
					index.AddColumn(indexColumn, Bool(column, "is_included_column") ? DbIndex.SortOrderType.Included : Bool(column, "is_descending_key") ? DbIndex.SortOrderType.Descending : DbIndex.SortOrderType.Ascending);
				}
				// An empty string stands in for no partitioning column, so the flag is false then.
				if (index is SqlRelationalIndex)
					((SqlRelationalIndex)index).IsPartitionColumnRegular = index.Columns.IndexOf(index.StorageOptions.PartitionColumnName ?? string.Empty) >= 0;
				if (index is SqlColumnstoreIndex)
					((SqlColumnstoreIndex)index).IsPartitionColumnRegular = index.Columns.IndexOf(index.StorageOptions.PartitionColumnName ?? string.Empty) >= 0;
				indexes.Add(index);
			}
		}

		private void LoadStatistics(DbObject owner, DbObjectCollection statistics, string database, int id)
		{
			statistics.Clear();
			HashSet<int> indexIds = new HashSet<int>(Rows(database, "SELECT index_id FROM sys.indexes WHERE object_id = " + id).Select(row => Int(row, "index_id")));
			List<Row> columns = Rows(database, "SELECT stats_id, column_id, stats_column_id FROM sys.stats_columns WHERE object_id = " + id);
			// STATS_DATE is optional. Without it, LastUpdated is left unset.
			Dictionary<int, Row> dates = OptionalRows(database, "SELECT stats_id, STATS_DATE(object_id, stats_id) AS last_updated FROM sys.stats WHERE object_id = " + id).ToDictionary(row => Int(row, "stats_id"));
			foreach (Row row in Rows(database, "SELECT s.* FROM sys.stats s WHERE s.object_id = " + id + " ORDER BY s.stats_id"))
			{
				int statsId = Int(row, "stats_id");
				// Statistics that share an index id and were neither user- nor auto-created come
				// with that index, so they are not listed twice.
				if (indexIds.Contains(statsId) && !Bool(row, "user_created") && !Bool(row, "auto_created"))
					continue;
				SqlStatistics item = new SqlStatistics(owner.Container, Text(row, "name"), owner)
				{
					ObjectId = statsId, IsNotCreated = false, ObjectState = DbObjectState.Existing, FilterExpression = Bool(row, "has_filter") ? Text(row, "filter_definition") : null,
					IsNorecompute = Bool(row, "no_recompute"), IsIncremental = Bool(row, "is_incremental"), IsAutoCreated = Bool(row, "auto_created"), IsSystem = Bool(row, "auto_created")
				};
				Row date;
				if (dates.TryGetValue(statsId, out date) && Value(date, "last_updated") != null)
					item.LastUpdated = Convert.ToDateTime(Value(date, "last_updated"), CultureInfo.InvariantCulture);
				foreach (Row column in columns.Where(rowItem => Int(rowItem, "stats_id") == statsId).OrderBy(rowItem => Int(rowItem, "stats_column_id")))
					item.Columns.Add(Column(owner, Int(column, "column_id")));
				statistics.Add(item);
			}
		}

		/// <summary>
		/// Captures the event list after FOR, AFTER or INSTEAD OF. For example, "AFTER insert
		/// ,update" yields "INSERT, UPDATE".
		/// </summary>
		private static readonly Regex triggerEvents = new Regex(@"\b(?:FOR|AFTER|INSTEAD\s+OF)\s+((?:INSERT|UPDATE|DELETE)(?:\s*,\s*(?:INSERT|UPDATE|DELETE))*)", RegexOptions.IgnoreCase);

		private void FillTrigger(SqlDmlTrigger trigger, Row row, List<Row> events)
		{
			trigger.ObjectId = Int(row, "object_id");
			trigger.IsNotCreated = false;
			trigger.ObjectState = DbObjectState.Existing;
			trigger.Sql = Text(row, "definition");
			// The definition is null for an encrypted module or one with no sql_modules row. Both
			// count as encrypted.
			trigger.IsEncrypted = trigger.Sql == null;
			trigger.IsDisabled = Bool(row, "is_disabled");
			trigger.IsNotForReplication = Bool(row, "is_not_for_replication");
			// FOR triggers are reported as AFTER.
			trigger.Type = Bool(row, "is_instead_of_trigger") ? "INSTEAD OF" : "AFTER";
			List<string> names = events.Where(rowItem => Int(rowItem, "object_id") == (int)trigger.ObjectId).Select(rowItem => Text(rowItem, "type_desc")).ToList();
			Match match = trigger.Sql != null ? triggerEvents.Match(trigger.Sql) : Match.Empty;
			// Events from sys.trigger_events take precedence. The definition text is parsed only
			// when that view gave no rows.
			trigger.Event = names.Count > 0 ? string.Join(", ", names) : match.Success ? Regex.Replace(match.Groups[1].Value.ToUpperInvariant(), @"\s*,\s*", ", ") : null;
		}

		private void LoadTriggers(DbObject owner, DbObjectCollection triggers, string database, int id)
		{
			triggers.Clear();
			List<Row> rows = Rows(database, "SELECT tr.*, m.definition FROM sys.triggers tr LEFT JOIN sys.sql_modules m ON m.object_id = tr.object_id WHERE tr.parent_id = " + id + " ORDER BY tr.name");
			// Events are read only when the object has triggers.
			List<Row> events = rows.Count > 0 ? OptionalRows(database, "SELECT te.object_id, te.type_desc FROM sys.trigger_events te JOIN sys.triggers tr ON tr.object_id = te.object_id WHERE tr.parent_id = " + id) : new List<Row>();
			foreach (Row row in rows)
			{
				SqlDmlTrigger trigger = new SqlDmlTrigger(owner.Container, Text(row, "name"), owner);
				FillTrigger(trigger, row, events);
				triggers.Add(trigger);
			}
		}

		/// <summary>
		/// Captures the option list between WITH and AS. For example, "WITH SCHEMABINDING,
		/// VIEW_METADATA AS" gives "SCHEMABINDING, VIEW_METADATA".
		/// </summary>
		private static readonly Regex viewOptions = new Regex(@"\bWITH\b(?<options>(?:\s*,?\s*(?:SCHEMABINDING|ENCRYPTION|VIEW_METADATA))+)\s+AS\b", RegexOptions.IgnoreCase);

		private bool LoadView(SqlView view, bool identityOnly)
		{
			Row row = FindSchemaObject(view, "sys.views", ", m.definition, m.is_schema_bound", " LEFT JOIN sys.sql_modules m ON m.object_id = o.object_id");
			if (row == null)
				return false;
			view.Sql = DbObjects.ObjectRefactor.DbObjectRefactor.NamedAsInCatalog(Text(row, "definition"), view.SchemaName, view.Name, SchemaObjectNameConverter.Default);
			view.IsSchemaBound = Bool(row, "is_schema_bound");
			view.CheckOption = Bool(row, "with_check_option");
			Match options = view.Sql != null ? viewOptions.Match(view.Sql) : Match.Empty;
			// && binds tighter than ||, so a missing definition alone marks the view encrypted.
			view.IsEncrypted = view.Sql == null || options.Success && options.Groups["options"].Value.IndexOf("ENCRYPTION", StringComparison.OrdinalIgnoreCase) >= 0;
			view.HasMetadata = options.Success && options.Groups["options"].Value.IndexOf("VIEW_METADATA", StringComparison.OrdinalIgnoreCase) >= 0;
			if (identityOnly)
				return true;
			int id = (int)view.ObjectId;
			string database = view.Owner;
			Dictionary<int, string> comments = Comments(database, 1, id);
			string comment;
			view.Comment = comments.TryGetValue(0, out comment) ? comment : null;
			LoadColumns(view, view.Columns, database, id, comments);
			LoadIndexes(view, view.Indexes, database, id);
			LoadStatistics(view, view.Statistics, database, id);
			LoadTriggers(view, view.Triggers, database, id);
			return true;
		}

		private bool LoadTrigger(SqlDmlTrigger trigger)
		{
			Row row = Rows(trigger.Owner, "SELECT tr.*, m.definition, o.name AS table_name, s.name AS schema_name FROM sys.triggers tr JOIN sys.objects o ON o.object_id = tr.parent_id " +
				"JOIN sys.schemas s ON s.schema_id = o.schema_id LEFT JOIN sys.sql_modules m ON m.object_id = tr.object_id WHERE tr.name = " + Literal(trigger.Name) + " AND s.name = " + Literal(trigger.SchemaName)).FirstOrDefault();
			if (row == null)
				return false;
			trigger.TableName = Text(row, "table_name");
			FillTrigger(trigger, row, OptionalRows(trigger.Owner, "SELECT object_id, type_desc FROM sys.trigger_events WHERE object_id = " + Int(row, "object_id")));
			return true;
		}

		private bool LoadRoutine(DbSourceObject routine)
		{
			// P and PC are SQL and CLR procedures. FN, IF and TF are scalar, inline and
			// table-valued SQL functions. FS, FT and AF are CLR scalar, table-valued and aggregate
			// functions.
			string types = routine is SqlProcedure ? "'P', 'PC'" : "'FN', 'IF', 'TF', 'FS', 'FT', 'AF'";
			// sql_modules is joined only for the routine types, so definition is null for any
			// other kind of object.
			Row row = FindSchemaObject(routine, "sys.objects", ", m.definition", " LEFT JOIN sys.sql_modules m ON m.object_id = o.object_id AND o.type IN (" + types + ")");
			// The name may belong to another kind of object in the schema. Such a row is found,
			// but it fails this type check, so the method returns false. Single-letter type codes
			// come padded, for example "P ", hence Trim.
			if (row == null || !types.Contains("'" + Text(row, "type").Trim() + "'"))
				return false;
			routine.Sql = Text(row, "definition");
			SqlFunction function = routine as SqlFunction;
			if (function != null)
			{
				string type = Text(row, "type").Trim();
				function.Category = type == "FN" || type == "FS" ? FunctionCategory.Scalar : type == "AF" ? FunctionCategory.Aggregate : FunctionCategory.TableValued;
				function.IsClr = type == "FS" || type == "FT" || type == "AF";
			}
			return true;
		}

		private bool LoadSynonym(SqlSynonym synonym)
		{
			Row row = FindSchemaObject(synonym, "sys.synonyms");
			if (row == null)
				return false;
			synonym.Sql = "CREATE SYNONYM " + SchemaObjectNameConverter.Default.Build(synonym.SchemaName, synonym.Name) + " FOR " + Text(row, "base_object_name");
			return true;
		}

		private bool LoadSequence(SqlSequence sequence)
		{
			Row row = FindSchemaObject(sequence, "sys.sequences", ", t.name AS type_name", " JOIN sys.types t ON t.user_type_id = o.user_type_id");
			if (row == null)
				return false;
			string type = Text(row, "type_name");
			// Only the precision is written for decimal and numeric.
			if (type == "decimal" || type == "numeric")
				type += "(" + Int(row, "precision") + ")";
			sequence.Sql = "CREATE SEQUENCE " + SchemaObjectNameConverter.Default.Build(sequence.SchemaName, sequence.Name) + "\r\n\tAS " + type + "\r\n\tSTART WITH " + Text(row, "start_value") +
				"\r\n\tINCREMENT BY " + Text(row, "increment") + "\r\n\tMINVALUE " + Text(row, "minimum_value") + "\r\n\tMAXVALUE " + Text(row, "maximum_value") + (Bool(row, "is_cycling") ? "\r\n\tCYCLE" : "\r\n\tNO CYCLE") +
				(!Bool(row, "is_cached") ? "\r\n\tNO CACHE" : Value(row, "cache_size") != null ? "\r\n\tCACHE " + Text(row, "cache_size") : "\r\n\tCACHE");
			return true;
		}

		private bool LoadDdlTrigger(SqlDdlTrigger trigger)
		{
			// parent_class 0 selects database-level triggers.
			Row row = Rows(trigger.Owner, "SELECT tr.object_id, m.definition FROM sys.triggers tr LEFT JOIN sys.sql_modules m ON m.object_id = tr.object_id WHERE tr.parent_class = 0 AND tr.name = " + Literal(trigger.Name)).FirstOrDefault();
			if (row == null)
				return false;
			trigger.ObjectId = Int(row, "object_id");
			trigger.Sql = Text(row, "definition");
			return true;
		}

		#endregion

		#region Database-level objects

		private bool LoadSchema(SqlSchema schema)
		{
			Row row = Rows(schema.Owner, "SELECT s.schema_id, p.name AS principal_name FROM sys.schemas s LEFT JOIN sys.database_principals p ON p.principal_id = s.principal_id WHERE s.name = " + Literal(schema.Name)).FirstOrDefault();
			if (row == null)
				return false;
			schema.ObjectId = Int(row, "schema_id");
			schema.PrincipalName = Text(row, "principal_name");
			// The system flag comes from the fixed name list, not from the catalog.
			schema.IsSystem = SqlSchema.SystemSchemas.Contains(schema.Name, StringComparer.OrdinalIgnoreCase);
			return true;
		}

		private bool LoadPartitionScheme(SqlPartitionScheme scheme)
		{
			Row row = OptionalRows(scheme.Owner, "SELECT ps.data_space_id, pf.name AS function_name FROM sys.partition_schemes ps JOIN sys.partition_functions pf ON pf.function_id = ps.function_id WHERE ps.name = " + Literal(scheme.Name)).FirstOrDefault();
			if (row == null)
				return false;
			scheme.ObjectId = Int(row, "data_space_id");
			scheme.PartitionFunctionName = Text(row, "function_name");
			// Ordered by destination_id, so list position plus one is the partition number.
			List<Row> filegroups = Rows(scheme.Owner, "SELECT fg.name, fg.type FROM sys.destination_data_spaces dds JOIN sys.filegroups fg ON fg.data_space_id = dds.data_space_id WHERE dds.partition_scheme_id = " + scheme.ObjectId + " ORDER BY dds.destination_id");
			scheme.Filegroups = filegroups.Select(rowItem => Text(rowItem, "name")).ToList();
			scheme.IsFilestream = filegroups.Any(rowItem => Text(rowItem, "type") == "FD");
			return true;
		}

		private bool LoadPartitionFunction(SqlPartitionFunction function)
		{
			Row row = OptionalRows(function.Owner, "SELECT pf.function_id, pf.boundary_value_on_right, t.name AS type_name, pp.max_length, pp.precision, pp.scale FROM sys.partition_functions pf " +
				"LEFT JOIN sys.partition_parameters pp ON pp.function_id = pf.function_id LEFT JOIN sys.types t ON t.user_type_id = pp.user_type_id WHERE pf.name = " + Literal(function.Name)).FirstOrDefault();
			if (row == null)
				return false;
			function.ObjectId = Int(row, "function_id");
			function.RangeRight = Bool(row, "boundary_value_on_right");
			SqlColumnType type = new SqlColumnType(Text(row, "type_name"));
			if (type.PropertyHasEffect("Length"))
				type.Length = Length(type.Name, Int(row, "max_length"));
			if (type.PropertyHasEffect("Precision"))
				type.Precision = Int(row, "precision");
			if (type.PropertyHasEffect("Scale"))
				type.Scale = Int(row, "scale");
			function.InputType = type.GetTypeString();
			// Boundaries are kept in boundary_id order as invariant-culture text. For example, 1.5
			// gives "1.5", not "1,5".
			function.BoundaryValues = Rows(function.Owner, "SELECT value FROM sys.partition_range_values WHERE function_id = " + function.ObjectId + " ORDER BY boundary_id")
				.Select(value => Convert.ToString(Value(value, "value"), CultureInfo.InvariantCulture)).ToList();
			return true;
		}

		private bool LoadDatabase(SqlDatabase database, bool identityOnly)
		{
			// sys.databases is server-wide, so no database switch is needed.
			Row row = Rows(null, "SELECT d.*, p.name AS owner_name FROM sys.databases d LEFT JOIN sys.server_principals p ON p.sid = d.owner_sid WHERE d.name = " + Literal(database.Name)).FirstOrDefault();
			if (row == null)
				return false;
			database.ObjectId = Int(row, "database_id");
			// Database ids 1 to 4 are the system databases.
			database.IsSystem = Int(row, "database_id") <= 4;
			if (identityOnly)
				return true;
			database.DatabaseOwner = Text(row, "owner_name");
			database.CollationName = Text(row, "collation_name");
			database.CompatibilityLevel = Int(row, "compatibility_level");
			database.Recovery = Text(row, "recovery_model_desc");
			database.Containment = Int(row, "containment") != 0;
			database.IsReadOnly = Bool(row, "is_read_only");
			database.IsEncrypted = Bool(row, "is_encrypted");
			database.UserAccess = (RestrictAccess)Int(row, "user_access");
			database.IsAutoClose = Bool(row, "is_auto_close_on");
			database.IsAutoShrink = Bool(row, "is_auto_shrink_on");
			database.IsAutoCreateStats = Bool(row, "is_auto_create_stats_on");
			database.IsAutoUpdateStats = Bool(row, "is_auto_update_stats_on");
			database.IsAutoUpdateStatsAsync = Bool(row, "is_auto_update_stats_async_on");
			database.IsCursorCloseOnCommit = Bool(row, "is_cursor_close_on_commit_on");
			database.IsCursorDefault = Bool(row, "is_local_cursor_default");
			database.IsFulltextEnabled = Bool(row, "is_fulltext_enabled");
			database.PageVerifyOption = (PageVerification)Int(row, "page_verify_option");
			database.IsBrokerEnabled = Bool(row, "is_broker_enabled");
			database.IsHonorBrokerPriorityEnabled = Bool(row, "is_honor_broker_priority_on");
			// service_broker_guid may arrive as a Guid or as text. Null gives Guid.Empty.
			database.ServiceBrokerInstance = Value(row, "service_broker_guid") is object guid ? (guid is Guid ? (Guid)guid : new Guid(Convert.ToString(guid, CultureInfo.InvariantCulture))) : Guid.Empty;
			database.DefaultLanguage = Text(row, "default_language_name");
			database.DefaultFulltextLanguage = Text(row, "default_fulltext_language_name");
			database.TwoDigitYearCutoff = Int(row, "two_digit_year_cutoff", 2049);
			database.NestedTriggers = Bool(row, "is_nested_triggers_on");
			database.TransformNoiseWords = Bool(row, "is_transform_noise_words_on");
			// Only state 1 (ON) counts. Transition states count as off.
			database.IsSnapshotIsolation = Int(row, "snapshot_isolation_state") == 1;
			database.IsReadCommitedSnapshot = Bool(row, "is_read_committed_snapshot_on");
			database.IsAnsiNullDefault = Bool(row, "is_ansi_null_default_on");
			database.IsAnsiNulls = Bool(row, "is_ansi_nulls_on");
			database.IsAnsiPadding = Bool(row, "is_ansi_padding_on");
			database.IsAnsiWarnings = Bool(row, "is_ansi_warnings_on");
			database.IsArithabort = Bool(row, "is_arithabort_on");
			database.IsConcatNullYieldsNull = Bool(row, "is_concat_null_yields_null_on");
			database.IsNumericRoundabort = Bool(row, "is_numeric_roundabort_on");
			database.IsQuotedIdentifier = Bool(row, "is_quoted_identifier_on");
			database.IsRecursiveTriggers = Bool(row, "is_recursive_triggers_on");
			database.IsDateCorrelation = Bool(row, "is_date_correlation_on");
			database.IsParameterizationForced = Bool(row, "is_parameterization_forced");
			database.Trustworthy = Bool(row, "is_trustworthy_on");
			database.IsQueryStoreOn = Bool(row, "is_query_store_on");
			string name = database.Name;
			// DB_ID() is the current database, which Rows has switched to the loaded one.
			Row tracking = OptionalRows(name, "SELECT is_auto_cleanup_on, retention_period, retention_period_units FROM sys.change_tracking_databases WHERE database_id = DB_ID()").FirstOrDefault();
			database.IsChangeTracking = tracking != null;
			if (tracking != null)
			{
				database.IsAutoCleanup = Bool(tracking, "is_auto_cleanup_on");
				database.RetentionPeriod = Int(tracking, "retention_period");
				// Unit 1 is minutes and 2 hours. Anything else is days.
				database.RetentionPeriodUnits = Int(tracking, "retention_period_units") == 1 ? RetentionPeriodUnit.Minutes : Int(tracking, "retention_period_units") == 2 ? RetentionPeriodUnit.Hours : RetentionPeriodUnit.Days;
			}
			Row filestream = OptionalRows(name, "SELECT directory_name, non_transacted_access FROM sys.database_filestream_options WHERE database_id = DB_ID()").FirstOrDefault();
			// With no filestream row, DirectoryName is null and the access code is 0.
			database.DirectoryName = Text(filestream, "directory_name");
			database.NonTransactedAccess = (NonTransactedFileStreamAccess)Int(filestream, "non_transacted_access");
			database.Filegroups.Clear();
			foreach (Row group in Rows(name, "SELECT name, type, is_default, is_read_only FROM sys.filegroups ORDER BY data_space_id"))
			{
				// The type is two characters wide and is trimmed. "FD" is filestream and "FX"
				// memory-optimized; anything else holds rows.
				string type = Text(group, "type").Trim();
				database.Filegroups.Add(new SqlDbFileGroup(Text(group, "name"), database)
				{
					GroupType = type == "FD" ? SqlDbFileGroupType.FileStreamDataFilegroup : type == "FX" ? SqlDbFileGroupType.MemoryOptimizedDataFilegroup : SqlDbFileGroupType.Rows,
					IsDefault = Bool(group, "is_default"), IsReadOnly = Bool(group, "is_read_only"), IsNotCreated = false
				});
			}
			database.DbFiles.Clear();
			foreach (Row file in Rows(name, "SELECT f.*, fg.name AS filegroup_name FROM sys.database_files f LEFT JOIN sys.filegroups fg ON fg.data_space_id = f.data_space_id ORDER BY f.file_id"))
			{
				bool percent = Bool(file, "is_percent_growth");
				int maxSize = Int(file, "max_size");
				database.DbFiles.Add(new SqlDbFile(Text(file, "name"), database)
				{
					FileId = Int(file, "file_id"), PhysicalName = Text(file, "physical_name"), Filegroup = Text(file, "filegroup_name"), IsNotCreated = false,
					FileType = Int(file, "type") == 1 ? DbFileType.Log : Int(file, "type") == 2 ? DbFileType.FileStream : DbFileType.Data,
					Size = Int(file, "size") * 8L, IsPercentGrowth = percent, Growth = percent ? Int(file, "growth") : Int(file, "growth") * 8L,
					MaxSize = maxSize == -1 || maxSize == 268435456 ? -1 : maxSize * 8L
				});
			}
			string comment;
			// Class 0 with major id 0 is the database itself.
			database.Comment = Comments(name, 0, 0).TryGetValue(0, out comment) ? comment : null;
			Row store = connectionSupport.ServerInformation.IsPropertySupported("QueryStore") ? OptionalRows(name, "SELECT * FROM sys.database_query_store_options").FirstOrDefault() : null;
			if (store != null)
			{
				database.QueryStore.ActualStateDesc = Text(store, "actual_state_desc");
				database.QueryStore.DesiredStateDesc = Text(store, "desired_state_desc");
				// The fallbacks apply only when a column is missing or null.
				database.QueryStore.DataFlushInterval = Int(store, "flush_interval_seconds", 900);
				database.QueryStore.IntervalLength = Int(store, "interval_length_minutes", 60);
				database.QueryStore.MaxStorageSize = Int(store, "max_storage_size_mb", 100);
				database.QueryStore.QueryCaptureMode = Text(store, "query_capture_mode_desc");
				database.QueryStore.SizeBasedCleanupMode = Text(store, "size_based_cleanup_mode_desc");
				database.QueryStore.StaleQueryThreshold = Int(store, "stale_query_threshold_days", 30);
				database.QueryStore.MaxPlansPerQuery = Int(store, "max_plans_per_query", 200);
			}
			if (connectionSupport.ServerInformation.IsPropertySupported("ScopedConfiguration"))
				foreach (Row setting in OptionalRows(name, "SELECT name, value, value_for_secondary FROM sys.database_scoped_configurations"))
				{
					// A null value_for_secondary reads as "PRIMARY", meaning the secondary follows
					// the primary's setting.
					Func<object, string> onOff = value => value == null ? "PRIMARY" : Convert.ToInt32(value, CultureInfo.InvariantCulture) != 0 ? "ON" : "OFF";
					switch (Text(setting, "name").ToUpperInvariant())
					{
						case "MAXDOP":
							database.ScopedConfiguration.Maxdop = Int(setting, "value");
							// A null secondary MAXDOP is kept as null.
							database.ScopedConfiguration.MaxdopSecondary = Value(setting, "value_for_secondary") != null ? Int(setting, "value_for_secondary") : (int?)null;
							break;
						case "LEGACY_CARDINALITY_ESTIMATION":
							database.ScopedConfiguration.LegacyCardinalityEstimation = onOff(Value(setting, "value"));
							database.ScopedConfiguration.LegacyCardinalityEstimationSecondary = onOff(Value(setting, "value_for_secondary"));
							break;
						case "PARAMETER_SNIFFING":
							database.ScopedConfiguration.ParameterSniffing = onOff(Value(setting, "value"));
							database.ScopedConfiguration.ParameterSniffingSecondary = onOff(Value(setting, "value_for_secondary"));
							break;
						case "QUERY_OPTIMIZER_HOTFIXES":
							database.ScopedConfiguration.QueryOptimizerHotfixes = onOff(Value(setting, "value"));
							database.ScopedConfiguration.QueryOptimizerHotfixesSecondary = onOff(Value(setting, "value_for_secondary"));
							break;
					}
				}
			return true;
		}

		#endregion

		/// <summary>
		/// Fills a collection of <paramref name="owner"/>: a database's lists of objects are read by name only (each
		/// object is read when described); an object's own parts come with describing the object.
		/// </summary>
		public void LoadChildren(DbObject owner, DbObjectCollection collection)
		{
			SqlDatabase database = owner as SqlDatabase;
			if (database == null)
			{
				// For any owner other than a database, the owner is described in full, which fills
				// its collections.
				owner.Describe(true);
				return;
			}
			string sql;
			if (collection == database.Tables)
				sql = "SELECT o.name, s.name AS schema_name, o.object_id FROM sys.tables o JOIN sys.schemas s ON s.schema_id = o.schema_id ORDER BY s.name, o.name";
			else if (collection == database.Views)
				sql = "SELECT o.name, s.name AS schema_name, o.object_id FROM sys.views o JOIN sys.schemas s ON s.schema_id = o.schema_id ORDER BY s.name, o.name";
			else if (collection == database.Schemas)
				sql = "SELECT name, NULL AS schema_name, schema_id AS object_id FROM sys.schemas ORDER BY name";
			else if (collection == database.Defaults)
				sql = "SELECT o.name, s.name AS schema_name, o.object_id, m.definition FROM sys.objects o JOIN sys.schemas s ON s.schema_id = o.schema_id LEFT JOIN sys.sql_modules m ON m.object_id = o.object_id WHERE o.type = 'D' AND o.parent_object_id = 0 ORDER BY s.name, o.name";
			else if (collection == database.UserDataTypes)
				sql = "SELECT t.name, s.name AS schema_name, t.user_type_id AS object_id, bt.name AS base_type, t.max_length, t.precision, t.scale, t.is_nullable FROM sys.types t JOIN sys.schemas s ON s.schema_id = t.schema_id " +
					"JOIN sys.types bt ON bt.user_type_id = t.system_type_id WHERE t.is_user_defined = 1 AND t.is_table_type = 0 AND t.is_assembly_type = 0 ORDER BY s.name, t.name";
			else if (collection == database.XmlSchemaCollections)
				sql = "SELECT x.name, s.name AS schema_name, x.xml_collection_id AS object_id FROM sys.xml_schema_collections x JOIN sys.schemas s ON s.schema_id = x.schema_id WHERE x.xml_collection_id > 1 ORDER BY s.name, x.name";
			else if (collection == database.PartitionSchemas)
				sql = "SELECT name, NULL AS schema_name, data_space_id AS object_id FROM sys.partition_schemes ORDER BY name";
			else if (collection == database.PartitionFunctions)
				sql = "SELECT name, NULL AS schema_name, function_id AS object_id FROM sys.partition_functions ORDER BY name";
			else
				return;
			// Failures reading tables or views propagate. Other lists come back empty when the
			// server cannot answer.
			List<Row> rows = collection == database.Tables || collection == database.Views ? Rows(database.Name, sql) : OptionalRows(database.Name, sql);
			// Cleared only after the query succeeds, so a throwing query leaves the old items in
			// place.
			collection.Clear();
			foreach (Row row in rows)
			{
				// ItemType must have a constructor taking the container, the name and the owner,
				// or Activator throws.
				DbObject item = (DbObject)Activator.CreateInstance(collection.ItemType, owner.Container, Text(row, "name"), owner);
				item.SchemaName = Text(row, "schema_name");
				item.ObjectId = Int(row, "object_id");
				item.IsNotCreated = false;
				item.ObjectState = DbObjectState.Existing;
				if (item is SqlDefault)
					((SqlDefault)item).Sql = Text(row, "definition");
				SqlUserDataType type = item as SqlUserDataType;
				if (type != null)
				{
					type.BaseType = new SqlColumnType(Text(row, "base_type"));
					// Length is halved for nchar and nvarchar, as for columns.
					type.Length = Length(type.BaseType.Name, Int(row, "max_length"));
					type.Precision = Int(row, "precision");
					type.Scale = Int(row, "scale");
					type.Nullable = Bool(row, "is_nullable");
				}
				collection.Add(item);
			}
		}
	}
}
