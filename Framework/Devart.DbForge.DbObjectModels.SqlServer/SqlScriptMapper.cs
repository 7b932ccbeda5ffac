/*
 * Parses a T-SQL script with ScriptDom into a single database model, then turns one table or
 * module model of it into an editable SQL Server object. Map walks the statements in script order.
 * Each CREATE TABLE becomes a table model with column models, and a later statement naming that
 * table joins the table's definitions. Views, procedures, functions, synonyms, sequences and
 * triggers of undeclared tables become their own models, and statements on unknown tables become
 * unresolved references. SqlModelTransformer.ToDbObjectFromModel then replays a model's stored
 * statements, in that order, onto a DbObject. A statement on a table therefore has to follow the
 * table's CREATE TABLE to be attached to it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.DeclarationRepository;
using Devart.DbForge.Repository;
using Devart.DbForge.ScriptSupport;
using Devart.Shell;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Devart.DbForge.DbObjectModels.SqlServer
{
	using SqlStatistics = Devart.DbForge.DbObjects.SqlServer.SqlStatistics;

	/// <summary>
	/// Reads the objects a T-SQL script declares (parsed with ScriptDom) into models: the database, its schemas, their tables (with
	/// columns and the statements that add keys, indexes, statistics, triggers and comments to them), views, procedures, functions and
	/// triggers of tables the script doesn't declare, synonyms, sequences and DDL triggers.
	/// </summary>
	public class SqlScriptMapper : IObjectMapper
	{
		/// <summary>
		/// Types whose single parameter is a fractional-second scale rather than a length; DataType
		/// passes it on as the scale.
		/// </summary>
		private static readonly string[] scaledTypes = { "time", "datetime2", "datetimeoffset" };
		/// <summary>
		/// Names that DataType treats as built-in when written without a schema, reading no
		/// parameters for them.
		/// </summary>
		private static readonly string[] systemTypes = { "geometry", "geography", "hierarchyid", "sysname" };

		/// <summary>
		/// Source given at construction; when it is null, Map uses the options' source connection
		/// instead.
		/// </summary>
		private readonly IDbObjectSourceConnection connection;

		public SqlScriptMapper(IDbObjectSourceConnection connection)
		{
			this.connection = connection;
		}

		/// <summary>
		/// Registers the script repository, its mapper ("ScriptMapper"), source ("ScriptSource") and transformer in the provider's container.
		/// </summary>
		public static void Register(IIocContainerBuilder builder)
		{
			builder.Register<ObjectRepository, IObjectRepository>();
			builder.Register<SqlScriptMapper, IObjectMapper>("ScriptMapper");
			builder.Register<ScriptSourceConnection, IDbObjectSourceConnection>("ScriptSource");
			builder.Register<SqlModelTransformer, IDbObjectTransformer>();
		}

		private static ScriptLocation Where(TSqlFragment fragment)
		{
			TSqlParserToken last = fragment.ScriptTokenStream[fragment.LastTokenIndex];
			return new ScriptLocation(new TextSpan(fragment.StartLine - 1, fragment.StartColumn - 1, last.Line - 1, last.Column - 1 + (last.Text ?? string.Empty).Length));
		}

		/// <summary>
		/// Reports a parse error as an IError with a zero-width span at the error's position.
		/// </summary>
		private class ParseErrorInfo : IError
		{
			public ErrorCategory Category => ErrorCategory.Error;

			public string Description { get; set; }

			public string Moniker { get; set; }

			public TextSpan Span { get; set; }

			public IErrorProvider ErrorProvider => null;
		}

		public IList<IDbObjectModel> Map(RepositoryOptions options)
		{
			IDbObjectSourceConnection source = connection ?? options.SourceConnection;
			IList<ParseError> errors;
			// The parser is created with quoted identifiers on, so double-quoted names parse as
			// identifiers rather than strings.
			TSqlScript script = (TSqlScript)new TSql160Parser(true).Parse(new StringReader(source.Text), out errors);
			// Each parse error goes to the error handler; with no handler, or when the handler
			// returns false, the first error is thrown and nothing is mapped.
			foreach (ParseError error in errors)
			{
				ScriptObjectBuilderException exception = new ScriptObjectBuilderException(new ParseErrorInfo { Description = error.Message, Moniker = source.Location?.Moniker, Span = new TextSpan(error.Line - 1, error.Column - 1, error.Line - 1, error.Column - 1) });
				if (options.ErrorHandler == null || !options.ErrorHandler.ProcessException(exception, ErrorCategory.Error))
					throw exception;
			}
			// A missing default owner leaves the name null; schema() then falls back to "dbo", and
			// the database model may be unnamed.
			string defaultSchema;
			source.DefaultOwners.TryGetValue(DbObjectType.Schema, out defaultSchema);
			string databaseName;
			source.DefaultOwners.TryGetValue(DbObjectType.Database, out databaseName);
			DbObjectModel database = new DbObjectModel(databaseName, DbObjectType.Database, null, null);
			// Finds a schema model by case-insensitive name, creating it on first use so that
			// later statements share it; an unqualified name goes to the default schema, or to
			// "dbo" when there is none.
			Func<SchemaObjectName, DbObjectModel> schema = name =>
			{
				string schemaName = name.SchemaIdentifier?.Value ?? defaultSchema ?? "dbo";
				DbObjectModel found = (DbObjectModel)database.Members.FirstOrDefault(member => string.Equals(member.Name, schemaName, StringComparison.OrdinalIgnoreCase));
				if (found == null)
					database.Members.Add(found = new DbObjectModel(schemaName, DbObjectType.Schema, database, null));
				return found;
			};
			// Finds only tables already added, so a statement before its CREATE TABLE gets null
			// here; other object kinds of the same name are ignored.
			Func<SchemaObjectName, DbObjectModel> table = name => schema(name).Members.OfType<DbObjectModel>().FirstOrDefault(member => member.ObjectType == DbObjectType.Table && string.Equals(member.Name, name.BaseIdentifier.Value, StringComparison.OrdinalIgnoreCase));
			// A null script yields no statements, so the result is an empty database model.
			foreach (TSqlStatement statement in script?.Batches.SelectMany(batch => batch.Statements) ?? new TSqlStatement[0])
			{
				// A USE of a different database is reported; when the handler accepts it, mapping
				// goes on with the same database model.
				if (statement is UseStatement && databaseName != null && !string.Equals(((UseStatement)statement).DatabaseName.Value, databaseName, StringComparison.OrdinalIgnoreCase))
				{
					BindServerModelsException exception = new BindServerModelsException(string.Format(CultureInfo.CurrentCulture, "The script uses database {0}; its objects belong to {1}.", ((UseStatement)statement).DatabaseName.Value, databaseName));
					if (options.ErrorHandler == null || !options.ErrorHandler.ProcessException(exception, ErrorCategory.Error))
						throw exception;
				}
				// The table a statement attaches to: the target of a table, index, statistics or
				// trigger statement, or the table of an extended property call (CommentTable).
				SchemaObjectName owner = statement is CreateTableStatement ? ((CreateTableStatement)statement).SchemaObjectName : statement is AlterTableStatement ? ((AlterTableStatement)statement).SchemaObjectName
					: statement is CreateIndexStatement ? ((CreateIndexStatement)statement).OnName : statement is CreateStatisticsStatement ? ((CreateStatisticsStatement)statement).OnName
					: statement is TriggerStatementBody ? ((TriggerStatementBody)statement).TriggerObject.Name : statement is ExecuteStatement ? CommentTable((ExecuteStatement)statement, defaultSchema) : null;
				// An object declared by its own statement; a trigger counts here only when it
				// names an object that is not a table declared so far.
				SchemaObjectName module = statement is ViewStatementBody ? ((ViewStatementBody)statement).SchemaObjectName : statement is ProcedureStatementBody ? ((ProcedureStatementBody)statement).ProcedureReference.Name
					: statement is FunctionStatementBody ? ((FunctionStatementBody)statement).Name : statement is CreateSynonymStatement ? ((CreateSynonymStatement)statement).Name : statement is SequenceStatement ? ((SequenceStatement)statement).Name
					: statement is TriggerStatementBody && owner != null && table(owner) == null ? ((TriggerStatementBody)statement).Name : null;
				if (statement is CreateTableStatement)
				{
					DbObjectModel created = new DbObjectModel(owner.BaseIdentifier.Value, DbObjectType.Table, schema(owner), Where(statement));
					created.Definitions.Add(statement);
					// A computed column has no data type, so its model gets a null type reference
					// from DataType.
					foreach (ColumnDefinition column in ((CreateTableStatement)statement).Definition.ColumnDefinitions)
						created.Members.Add(new ColumnModel(column.ColumnIdentifier.Value, created, DataType(column.DataType), Where(column)));
					schema(owner).Members.Add(created);
				}
				else if (module != null)
				{
					// Object kinds are passed as plain type names, in the same order as the tests
					// for module above.
					DbObjectModel declared = new DbObjectModel(module.BaseIdentifier.Value, statement is ViewStatementBody ? "View" : statement is ProcedureStatementBody ? "Procedure" : statement is FunctionStatementBody ? "Function"
						: statement is CreateSynonymStatement ? "Synonym" : statement is SequenceStatement ? "Sequence" : "Trigger", schema(module), Where(statement));
					declared.Definitions.Add(statement);
					schema(module).Members.Add(declared);
				}
				else if (statement is TriggerStatementBody && owner == null)
				{
					// A trigger ON DATABASE: a DDL trigger, named in the database.
					DbObjectModel declared = new DbObjectModel(((TriggerStatementBody)statement).Name.BaseIdentifier.Value, "DdlTrigger", database, Where(statement));
					declared.Definitions.Add(statement);
					database.Members.Add(declared);
				}
				else if (owner != null && table(owner) != null)
					table(owner).Definitions.Add(statement);
				else if (owner != null)
					database.UnresolvedReferences.Add(new DbObjectReference(owner.BaseIdentifier.Value, null, null, Where(owner)));
			}
			// Second pass, after every statement has been seen: visits each table in every schema.
			foreach (DbObjectModel created in database.Members.SelectMany(member => member.Members).OfType<DbObjectModel>().Where(member => member.ObjectType == DbObjectType.Table))
			{
				// A statement on a table the text doesn't declare (its CREATE TABLE renamed) is an error of the table's text.
				foreach (IDbObjectReference reference in database.UnresolvedReferences)
					created.UnresolvedReferences.Add(reference);
				// Column names used by keys, indexes and statistics that match no column of the
				// table (case-insensitive). For example, CREATE INDEX IX ON t (Nme), where t has
				// only Name, reports "Nme" where it is written.
				foreach (Identifier column in created.Definitions.OfType<TSqlFragment>().SelectMany(ColumnNames).Where(column => !created.Members.Any(member => string.Equals(member.Name, column.Value, StringComparison.OrdinalIgnoreCase))))
					created.UnresolvedReferences.Add(new DbObjectReference(column.Value, null, null, Where(column)));
			}
			// The whole script maps to a one-element list holding the database model.
			return new List<IDbObjectModel> { database };
		}

		/// <summary>
		/// The names of the table's own columns a statement uses: of its keys, checks' columns left aside, indexes and statistics.
		/// </summary>
		private static IEnumerable<Identifier> ColumnNames(TSqlFragment statement)
		{
			// Only CREATE TABLE and ALTER TABLE ... ADD carry table constraints; other statements
			// contribute only index or statistics columns.
			TableDefinition definition = statement is CreateTableStatement ? ((CreateTableStatement)statement).Definition : (statement as AlterTableAddTableElementStatement)?.Definition;
			IEnumerable<ConstraintDefinition> constraints = definition?.TableConstraints ?? Enumerable.Empty<ConstraintDefinition>();
			// Multi-part column references keep their last part, so t.Name counts as Name; foreign
			// key columns are already plain identifiers.
			return constraints.OfType<UniqueConstraintDefinition>().SelectMany(key => key.Columns.Select(column => column.Column))
				.Concat((statement as CreateIndexStatement)?.Columns.Select(column => column.Column) ?? Enumerable.Empty<ColumnReferenceExpression>())
				.Concat((statement as CreateIndexStatement)?.IncludeColumns ?? Enumerable.Empty<ColumnReferenceExpression>())
				.Concat((statement as CreateStatisticsStatement)?.Columns ?? Enumerable.Empty<ColumnReferenceExpression>())
				.Select(column => column.MultiPartIdentifier.Identifiers.Last())
				.Concat(constraints.OfType<ForeignKeyConstraintDefinition>().SelectMany(key => key.Columns));
		}

		/// <summary>
		/// The table a sp_addextendedproperty call comments on, null for another statement.
		/// </summary>
		private static SchemaObjectName CommentTable(ExecuteStatement statement, string defaultSchema)
		{
			// Arguments are taken in written order, so positions follow sp_addextendedproperty's:
			// name, value, level0type, level0name, level1type, level1name, and so on.
			List<string> values = CommentArguments(statement);
			// At least six arguments are needed, with level1type TABLE; a property on the schema
			// alone returns null.
			if (values == null || values.Count < 6 || !string.Equals(values[4], "TABLE", StringComparison.OrdinalIgnoreCase))
				return null;
			// The name borrows the whole EXEC statement's tokens, so Where locates an unresolved
			// table at that statement.
			SchemaObjectName name = new SchemaObjectName { ScriptTokenStream = statement.ScriptTokenStream, FirstTokenIndex = statement.FirstTokenIndex, LastTokenIndex = statement.LastTokenIndex };
			// A schema argument that is not a string literal is null here and falls to the default
			// schema, then to "dbo" in schema().
			name.Identifiers.Add(new Identifier { Value = values[3] ?? defaultSchema });
			name.Identifiers.Add(new Identifier { Value = values[5] });
			return name;
		}

		/// <summary>
		/// The string arguments of a sp_addextendedproperty call, null for another statement.
		/// </summary>
		public static List<string> CommentArguments(ExecuteStatement statement)
		{
			// Only a call of a named procedure passes; EXEC of a string or a procedure variable
			// gives a null name and so null.
			ExecutableProcedureReference procedure = statement.ExecuteSpecification.ExecutableEntity as ExecutableProcedureReference;
			string name = procedure?.ProcedureReference?.ProcedureReference?.Name?.BaseIdentifier?.Value;
			if (!string.Equals(name, "sp_addextendedproperty", StringComparison.OrdinalIgnoreCase))
				return null;
			// A parameter that is not a string literal (a number, a variable, NULL) gives a null
			// entry, keeping the positions of the rest.
			return procedure.Parameters.Select(parameter => (parameter.ParameterValue as StringLiteral)?.Value).ToList();
		}

		/// <summary>
		/// Returns a type reference whose Object is a DataTypeModel for built-in and system types,
		/// or a reference without one for a user-defined type; null for a computed column's missing
		/// type.
		/// </summary>
		internal static IDbObjectReference DataType(DataTypeReference type)
		{
			if (type == null)
				return null;
			string name = type.Name.BaseIdentifier.Value.ToLowerInvariant();
			// xml, the CLR system types (geometry, geography, hierarchyid) and sysname are the server's own types, as it reports them.
			bool system = type is XmlDataTypeReference || (type.Name.SchemaIdentifier == null && systemTypes.Contains(name));
			// Any other named type is user-defined: its schema, if written, becomes the
			// reference's parent, and AddColumn treats the absent model as a user type.
			if (!(type is SqlDataTypeReference) && !system)
				return new DbObjectReference(type.Name.BaseIdentifier.Value, type.Name.SchemaIdentifier == null ? null : new DbObjectReference(type.Name.SchemaIdentifier.Value, null, null, null), null, Where(type));
			// MAX becomes -1; system types keep no parameters.
			List<int> values = system ? new List<int>() : ((SqlDataTypeReference)type).Parameters.Select(literal => literal is MaxLiteral ? -1 : int.Parse(literal.Value, CultureInfo.InvariantCulture)).ToList();
			int? first = values.Count > 0 ? values[0] : (int?)null, second = values.Count > 1 ? values[1] : (int?)null;
			bool numeric = name == "decimal" || name == "numeric" || name == "float";
			// Parameters go in as length, precision and scale. For example, decimal(10,2) gives
			// (null, 10, 2), varchar(50) gives (50, null, null), datetime2(7) gives (null, null,
			// 7) and varchar(max) gives length -1.
			return new DbObjectReference(name, null, new DataTypeModel(name, numeric || scaledTypes.Contains(name) ? null : first, numeric ? first : null, scaledTypes.Contains(name) ? first : second, Where(type)), Where(type));
		}
	}

	/// <summary>
	/// Makes a SQL Server table of the model of a script (its columns, keys, checks, defaults, indexes, statistics, triggers and comments), or a
	/// view, procedure, function or trigger (its text; a view's options too).
	/// </summary>
	public class SqlModelTransformer : IDbObjectTransformer
	{
		/// <summary>
		/// Rebuilds a fragment's text from its original tokens, so comments, spacing and case stay
		/// as written; only the ends are trimmed.
		/// </summary>
		private static string Text(TSqlFragment fragment)
		{
			return fragment == null ? null : string.Concat(Enumerable.Range(fragment.FirstTokenIndex, fragment.LastTokenIndex - fragment.FirstTokenIndex + 1).Select(index => fragment.ScriptTokenStream[index].Text)).Trim();
		}

		/// <summary>
		/// A rule not written in the script maps to NO ACTION.
		/// </summary>
		private static string Rule(DeleteUpdateAction action)
		{
			return action == DeleteUpdateAction.Cascade ? "CASCADE" : action == DeleteUpdateAction.SetNull ? "SET NULL" : action == DeleteUpdateAction.SetDefault ? "SET DEFAULT" : "NO ACTION";
		}

		public void ToDbObjectFromModel(IIocContainer container, DbObject dbObject, IDbObjectModel model)
		{
			DbObjectModel objectModel = (DbObjectModel)model;
			dbObject.Name = model.Name;
			// A table or module model's parent is its schema model; without a parent, the object
			// keeps its current schema.
			dbObject.SchemaName = model.Parent?.Name ?? dbObject.SchemaName;
			// A view, procedure, function or trigger takes the full text of its first statement;
			// its model always holds the declaring statement.
			if (dbObject is DbSourceObject)
			{
				((DbSourceObject)dbObject).Sql = Text(objectModel.Definitions.OfType<TSqlStatement>().First());
				ViewStatementBody view = objectModel.Definitions.OfType<ViewStatementBody>().FirstOrDefault();
				SqlView sqlView = dbObject as SqlView;
				if (sqlView == null || view == null)
					return;
				sqlView.IsSchemaBound = view.ViewOptions.Any(option => option.OptionKind == ViewOptionKind.SchemaBinding);
				sqlView.IsEncrypted = view.ViewOptions.Any(option => option.OptionKind == ViewOptionKind.Encryption);
				sqlView.HasMetadata = view.ViewOptions.Any(option => option.OptionKind == ViewOptionKind.ViewMetadata);
				sqlView.CheckOption = view.WithCheckOption;
				return;
			}
			// Any other object is handled as a table and is rebuilt entirely from its statements.
			SqlTable table = (SqlTable)dbObject;
			// A column of the text that the table had from the server stays that column (a later rename renames it with its data).
			ILookup<string, DbColumn> existing = table.Columns.Cast<DbColumn>().Where(column => !column.IsNotCreated).ToLookup(column => column.Name, StringComparer.OrdinalIgnoreCase);
			// Every part is cleared first, so keys, indexes and comments that the text no longer
			// has disappear.
			foreach (DbObjectCollection collection in new[] { table.Constraints, table.Indexes, table.Statistics, table.Triggers, table.Columns })
				collection.Clear();
			table.Comment = null;
			// Columns are added by the CREATE TABLE before later statements look them up by name
			// through table.Columns.
			foreach (TSqlStatement statement in objectModel.Definitions.OfType<TSqlStatement>())
				if (statement is CreateTableStatement)
				{
					foreach (ColumnDefinition definition in ((CreateTableStatement)statement).Definition.ColumnDefinitions)
						AddColumn(table, definition, existing);
					AddConstraints(table, ((CreateTableStatement)statement).Definition.TableConstraints, null);
				}
				else if (statement is AlterTableAddTableElementStatement)
					AddConstraints(table, ((AlterTableAddTableElementStatement)statement).Definition.TableConstraints, null);
				else if (statement is CreateIndexStatement)
				{
					CreateIndexStatement create = (CreateIndexStatement)statement;
					// Only an explicit CLUSTERED makes a clustered index; no keyword counts as
					// nonclustered.
					SqlRelationalIndex index = (SqlRelationalIndex)table.CreateIndex(create.Clustered == true ? "ClusteredIndex" : "NonClusteredIndex");
					index.Name = create.Name.Value;
					index.Unique = create.Unique;
					index.Filter = create.FilterPredicate == null ? null : "(" + Text(create.FilterPredicate) + ")";
					foreach (ColumnWithSortOrder column in create.Columns)
						index.AddColumn(table.Columns[column.Column.MultiPartIdentifier.Identifiers.Last().Value], column.SortOrder == SortOrder.Descending ? DbIndex.SortOrderType.Descending : DbIndex.SortOrderType.Ascending);
					foreach (ColumnReferenceExpression column in create.IncludeColumns)
						index.AddColumn(table.Columns[column.MultiPartIdentifier.Identifiers.Last().Value], DbIndex.SortOrderType.Included);
					SetPlacement(index.StorageOptions, create.OnFileGroupOrPartitionScheme);
					// FILLFACTOR is parsed from its expression's text; 0 when the option is
					// absent.
					index.Fillfactor = create.IndexOptions.OfType<IndexExpressionOption>().Where(option => option.OptionKind == IndexOptionKind.FillFactor).Select(option => int.Parse(Text(option.Expression), CultureInfo.InvariantCulture)).FirstOrDefault();
					table.Indexes.Add(index);
				}
				else if (statement is CreateStatisticsStatement)
				{
					CreateStatisticsStatement create = (CreateStatisticsStatement)statement;
					SqlStatistics statistics = table.CreateStatistics();
					statistics.Name = create.Name.Value;
					statistics.FilterExpression = create.FilterPredicate == null ? null : "(" + Text(create.FilterPredicate) + ")";
					statistics.IsNorecompute = create.StatisticsOptions.Any(option => option.OptionKind == StatisticsOptionKind.NoRecompute);
					// FULLSCAN is a sample of 100 percent, as the Statistics page sets it.
					LiteralStatisticsOption sample = create.StatisticsOptions.OfType<LiteralStatisticsOption>().FirstOrDefault(option => option.OptionKind == StatisticsOptionKind.SamplePercent || option.OptionKind == StatisticsOptionKind.SampleRows);
					if (sample != null || create.StatisticsOptions.Any(option => option.OptionKind == StatisticsOptionKind.FullScan))
					{
						// SAMPLE 50 PERCENT gives 50 Percent, SAMPLE 1000 ROWS gives 1000 Rows,
						// and FULLSCAN gives 100 Percent.
						statistics.SampleValue = sample == null ? 100 : long.Parse(sample.Literal.Value, CultureInfo.InvariantCulture);
						statistics.SampleMeasurementUnit = sample?.OptionKind == StatisticsOptionKind.SampleRows ? SampleMeasurementUnit.Rows : SampleMeasurementUnit.Percent;
					}
					foreach (ColumnReferenceExpression column in create.Columns)
						statistics.Columns.Add(table.Columns[column.MultiPartIdentifier.Identifiers.Last().Value]);
					table.Statistics.Add(statistics);
				}
				else if (statement is TriggerStatementBody)
				{
					// Only triggers on this table reach here; triggers of undeclared tables became
					// models of their own in Map.
					SqlDmlTrigger trigger = table.CreateTrigger(((TriggerStatementBody)statement).Name.BaseIdentifier.Value);
					trigger.Sql = Text(statement);
					table.Triggers.Add(trigger);
				}
				else if (statement is ExecuteStatement)
				{
					// Below eight arguments the property belongs to the table itself; with eight,
					// a level2type of COLUMN targets that column, and any other level2 name is
					// looked up as an index.
					List<string> values = SqlScriptMapper.CommentArguments((ExecuteStatement)statement);
					if (values.Count < 8)
						table.Comment = values[1];
					else if (string.Equals(values[6], "COLUMN", StringComparison.OrdinalIgnoreCase) && table.Columns[values[7]] != null)
						table.Columns[values[7]].Comment = values[1];
					else if (table.Indexes[values[7]] is SqlIndex)
						((SqlIndex)table.Indexes[values[7]]).Comment = values[1];
				}
			// A table's data lies where its clustered index does (the Storage page moves that index); a heap's, where the table's ON clause puts it.
			CreateTableStatement createTable = objectModel.Definitions.OfType<CreateTableStatement>().FirstOrDefault();
			// Only a heap takes its placement from CREATE TABLE; a clustered index's placement was
			// already set from its own ON clause.
			if (createTable != null && table.GetClusteredIndex() == null)
				SetPlacement(table.StorageOptions, createTable.OnFileGroupOrPartitionScheme);
		}

		/// <summary>
		/// The filegroup or partition scheme that an ON clause names, as the Storage page sets it; none is the database's default filegroup.
		/// </summary>
		private static void SetPlacement(SqlStorageOptions storage, FileGroupOrPartitionScheme on)
		{
			// An ON clause with columns names a partition scheme. For example, ON ps(OrderDate)
			// gives scheme ps with column OrderDate, ON [PRIMARY] gives filegroup PRIMARY, and no
			// ON clause gives the default filegroup.
			bool scheme = on?.PartitionSchemeColumns.Count > 0;
			storage.Filegroup = on == null || scheme ? null : on.Name.Value;
			storage.PartitionSchemeName = scheme ? on.Name.Value : null;
			storage.PartitionColumnName = scheme ? on.PartitionSchemeColumns[0].Value : null;
			storage.IsDefaultFilegroup = on == null;
		}

		private static void AddColumn(SqlTable table, ColumnDefinition definition, ILookup<string, DbColumn> existing)
		{
			// A column also found on the server table keeps that column's OldName and is not
			// marked as new; any other column is marked not created.
			DbColumn old = existing[definition.ColumnIdentifier.Value].FirstOrDefault();
			// Columns start nullable; NULL or NOT NULL written on the column overrides this below.
			SqlColumn column = new SqlColumn(table.Container, definition.ColumnIdentifier.Value, table) { Nullable = true, IsNotCreated = old == null, OldName = old?.OldName };
			table.Columns.Add(column);
			if (definition.ComputedColumnExpression != null)
			{
				column.IsComputed = true;
				// One pair of outer parentheses is removed before wrapping, so both a+b and (a+b)
				// give "(a+b)".
				column.ComputeExpression = "(" + Text(definition.ComputedColumnExpression is ParenthesisExpression ? ((ParenthesisExpression)definition.ComputedColumnExpression).Expression : definition.ComputedColumnExpression) + ")";
				column.IsPersisted = definition.IsPersisted;
			}
			else
			{
				IDbObjectReference type = SqlScriptMapper.DataType(definition.DataType);
				// A user-defined type keeps its name and schema; a built-in type is filled from
				// its DataTypeModel.
				column.DataType = type.Object == null ? new SqlColumnType(type.Name) { UserDefinedName = type.Name, SchemaName = type.Parent?.Name } : new SqlColumnType();
				if (type.Object != null)
					column.DataType.InitializeFromModel((IDataTypeModel)type.Object);
			}
			column.Collation = definition.Collation?.Value;
			column.IsRowGuidCol = definition.IsRowGuidCol;
			column.IsSparse = definition.StorageOptions?.SparseOption == SparseColumnOption.Sparse;
			if (definition.IdentityOptions != null)
			{
				column.IsIdentity = true;
				// IDENTITY without arguments means seed 1 and increment 1.
				column.IdentitySeed = definition.IdentityOptions.IdentitySeed == null ? 1 : decimal.Parse(Text(definition.IdentityOptions.IdentitySeed), CultureInfo.InvariantCulture);
				column.IdentityIncrement = definition.IdentityOptions.IdentityIncrement == null ? 1 : decimal.Parse(Text(definition.IdentityOptions.IdentityIncrement), CultureInfo.InvariantCulture);
				column.IsNotForReplication = definition.IdentityOptions.IsIdentityNotForReplication;
			}
			// When NULL and NOT NULL are both written, the last one wins.
			foreach (NullableConstraintDefinition nullable in definition.Constraints.OfType<NullableConstraintDefinition>())
				column.Nullable = nullable.Nullable;
			// A column's DEFAULT is held apart from its other constraints, so it is added
			// separately and bound to this column.
			if (definition.DefaultConstraint != null)
				AddConstraints(table, new ConstraintDefinition[] { definition.DefaultConstraint }, column);
			AddConstraints(table, definition.Constraints.Where(constraint => !(constraint is NullableConstraintDefinition)), column);
		}

		/// <summary>
		/// column is set for column-level constraints; a key written on a column without a column
		/// list then uses that column.
		/// </summary>
		private static void AddConstraints(SqlTable table, IEnumerable<ConstraintDefinition> constraints, SqlColumn column)
		{
			foreach (ConstraintDefinition definition in constraints)
			{
				DbObject constraint;
				if (definition is UniqueConstraintDefinition)
				{
					UniqueConstraintDefinition unique = (UniqueConstraintDefinition)definition;
					SqlUniqueKey key = (SqlUniqueKey)table.CreateConstraint(unique.IsPrimaryKey ? "Primary" : "UniqueKey");
					foreach (ColumnWithSortOrder keyColumn in unique.Columns)
						key.AddColumn(table.Columns[keyColumn.Column.MultiPartIdentifier.Identifiers.Last().Value], keyColumn.SortOrder == SortOrder.Descending ? DbIndex.SortOrderType.Descending : DbIndex.SortOrderType.Ascending);
					if (unique.Columns.Count == 0 && column != null)
						key.AddColumn(column);
					constraint = key;
				}
				else if (definition is ForeignKeyConstraintDefinition)
				{
					ForeignKeyConstraintDefinition foreign = (ForeignKeyConstraintDefinition)definition;
					SqlForeignKey key = (SqlForeignKey)table.CreateConstraint("ForeignKey");
					foreach (Identifier keyColumn in foreign.Columns)
						key.Columns.Add(table.Columns[keyColumn.Value]);
					if (foreign.Columns.Count == 0 && column != null)
						key.Columns.Add(column);
					// A referenced table written without a schema is taken to be in this table's
					// schema.
					key.ReferencedTableSchema = foreign.ReferenceTableName.SchemaIdentifier?.Value ?? table.SchemaName;
					key.ReferencedTableName = foreign.ReferenceTableName.BaseIdentifier.Value;
					key.ReferencedColumns.AddRange(foreign.ReferencedTableColumns.Select(referenced => referenced.Value));
					key.DeleteRule = Rule(foreign.DeleteAction);
					key.UpdateRule = Rule(foreign.UpdateAction);
					constraint = key;
				}
				else if (definition is CheckConstraintDefinition)
				{
					SqlCheckConstraint check = (SqlCheckConstraint)table.CreateConstraint("CheckConstraint");
					check.Condition = "(" + Text(((CheckConstraintDefinition)definition).CheckCondition) + ")";
					check.IsNotForReplication = ((CheckConstraintDefinition)definition).NotForReplication;
					constraint = check;
				}
				else
				{
					// Any remaining definition is a default; a table-level one (ADD DEFAULT ...
					// FOR c) names its column instead.
					DefaultConstraintDefinition defaultDefinition = (DefaultConstraintDefinition)definition;
					SqlColumn target = column ?? (SqlColumn)table.Columns[defaultDefinition.Column.Value];
					SqlDefaultConstraint constraintOfDefault = (SqlDefaultConstraint)table.CreateConstraint("DefaultConstraint");
					// The expression text is stored unwrapped, both as the constraint's condition
					// and as the column's default value.
					constraintOfDefault.Condition = target.DefaultValue = Text(defaultDefinition.Expression);
					constraintOfDefault.Columns.Add(target);
					constraint = constraintOfDefault;
				}
				// Without a CONSTRAINT name, the key keeps whatever name CreateConstraint gave it.
				if (definition.ConstraintIdentifier != null)
					constraint.Name = definition.ConstraintIdentifier.Value;
				table.Constraints.Add(constraint);
				// Each primary or unique key gets its backing index. CLUSTERED or NONCLUSTERED
				// decides when written; otherwise only a primary key is clustered, so PRIMARY KEY
				// gives true and UNIQUE gives false.
				if (constraint is SqlUniqueKey)
				{
					SqlRelationalIndex index = table.CreateKeyIndex((SqlUniqueKey)constraint);
					index.Clustered = ((UniqueConstraintDefinition)definition).Clustered ?? ((SqlUniqueKey)constraint).IsPrimary;
					SetPlacement(index.StorageOptions, ((UniqueConstraintDefinition)definition).OnFileGroupOrPartitionScheme);
					table.Indexes.Add(index);
				}
			}
		}
	}
}
