// Stand-in for SQL Server (no server can run here): runs a T-SQL script (batches split at GO, parsed with ScriptDom)
// statement by statement: queries and DML are translated to SQLite, DDL is applied to the catalog (Definitions.cs).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    sealed partial class Executor
    {
        [ThreadStatic] internal static Executor Current;
        public readonly Server Server;
        public readonly Session Session;
        readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly ExecutionResult result = new ExecutionResult();
        public Database Target;

        public Executor(Server server, Session session, IEnumerable<DbParameter> parameters)
        {
            Server = server;
            Session = session;
            foreach (var parameter in parameters)
                variables[(parameter.ParameterName.StartsWith("@") ? "" : "@") + parameter.ParameterName] = parameter.Value;
        }

        Database Db => Server.Database(Session.Database);

        public ExecutionResult Run(string text)
        {
            var previous = Current;
            Current = this;
            if (previous == null) Session.RaisedErrors.Clear();
            try
            {
                var batches = Regex.Split(text ?? "", @"^[ \t]*GO(?:[ \t]+\d+)?[ \t]*(?:--[^\n]*)?\r?$\n?", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                foreach (var batch in batches)
                {
                    if (string.IsNullOrWhiteSpace(batch)) continue;
                    var script = (TSqlScript)new TSql160Parser(true).Parse(new StringReader(batch), out var errors);
                    if (errors.Count > 0)
                    {
                        var message = Regex.Replace(errors[0].Message, @"^Incorrect syntax near ([^'].*)\.$", "Incorrect syntax near '$1'.");
                        throw new SqlServerException(message, 102, errors[0].Line, 15);
                    }
                    Target = Db;
                    ExecuteStatements(script.Batches.SelectMany(b => b.Statements));
                }
            }
            catch (SqlServerException exception) when (previous == null && Session.RaisedErrors.Count > 0)
            {
                throw RaisedError(exception);
            }
            finally { Current = previous; }
            if (previous == null && Session.RaisedErrors.Count > 0) throw RaisedError(null);
            return result;
        }

        // RAISERROR does not stop the batch: its errors reach the client when the batch ends (or with the error that ends it).
        SqlServerException RaisedError(SqlServerException final)
        {
            var errors = Session.RaisedErrors.Concat(final == null ? new SqlServerException[0] : new[] { final }).ToList();
            Session.RaisedErrors.Clear();
            return new SqlServerException(string.Join("\n", errors.Select(e => e.Message)), errors[0].Number, errors[0].LineNumber, errors[0].Class);
        }

        void Execute(TSqlStatement statement)
        {
            Target = Db;
            tableDataSpace = null;
            try { Dispatch(statement); }
            catch (SqlServerException exception)
            {
                if (exception.LineNumber <= 1) exception.LineNumber = statement.StartLine;
                AbortTransaction();
                throw;
            }
            catch (SqliteException exception)
            {
                AbortTransaction();
                throw Translate(exception, statement);
            }
        }

        // SET XACT_ABORT ON: a statement's error rolls back the open transaction (a trigger's, once it leaves the trigger).
        void AbortTransaction()
        {
            if (Session.XactAbort && Session.TransactionCount > 0 && Session.TriggerDepth == 0) RollbackTransaction();
        }

        void RollbackTransaction()
        {
            Session.TransactionCount = 0;
            Session.TransactionDatabase.Transaction(false, "ROLLBACK");
        }

        void Dispatch(TSqlStatement statement)
        {
            switch (statement)
            {
                case SelectStatement select when select.QueryExpression is QuerySpecification query && query.SelectElements.OfType<SelectSetVariable>().Any():
                    foreach (var element in query.SelectElements.Cast<SelectSetVariable>())
                        variables[element.Variable.Name] = Evaluate(element.Expression, query.FromClause == null ? null : query);
                    break;
                case SelectStatement select:
                    if (select.Into != null) throw new SqlServerException("SELECT INTO is not supported by the stand-in SQL Server.");
                    var table = Query(select);
                    result.Tables.Add(table);
                    Session.RowCount = table.Rows.Count;
                    break;
                case InsertStatement insert: Insert(insert.InsertSpecification); break;
                case UpdateStatement update: Update(update.UpdateSpecification); break;
                case DeleteStatement delete: Delete(delete.DeleteSpecification); break;
                case TruncateTableStatement truncate:
                    var truncated = RequireTable(truncate.TableName);
                    Db.Execute($"DELETE FROM {SqliteName(truncated)}; UPDATE \"sys.columns$\" SET last_value = NULL WHERE object_id = @0", truncated);
                    break;
                case UseStatement use:
                    if (!Server.HasDatabase(use.DatabaseName.Value))
                        throw new SqlServerException($"Database '{use.DatabaseName.Value}' does not exist. Make sure that the name is entered correctly.", 911);
                    Session.Database = Server.DatabaseName(use.DatabaseName.Value);
                    break;
                case DeclareVariableStatement declare:
                    foreach (var declaration in declare.Declarations) variables[declaration.VariableName.Value] = declaration.Value == null ? null : Evaluate(declaration.Value);
                    break;
                case SetVariableStatement set when set.Expression != null: Assign(set.Variable.Name, set.AssignmentKind, set.Expression); break;
                case IfStatement condition:
                    if (Holds(condition.Predicate)) Execute(condition.ThenStatement);
                    else if (condition.ElseStatement != null) Execute(condition.ElseStatement);
                    break;
                case WhileStatement loop:
                    while (Holds(loop.Predicate))
                    {
                        try { Execute(loop.Statement); }
                        catch (FlowSignal signal) when (signal.Statement is BreakStatement) { break; }
                        catch (FlowSignal signal) when (signal.Statement is ContinueStatement) { }
                    }
                    break;
                // A RETURN value is dropped here, as is any status variable named on EXEC. In SQL
                // Server, a procedure's RETURN value is its status code, which EXEC @status = ...
                // reads. This stub only unwinds to the enclosing procedure or batch.
                case BreakStatement _: case ContinueStatement _: case ReturnStatement _: throw new FlowSignal(statement);
                case BeginEndBlockStatement block: foreach (var inner in block.StatementList.Statements) Execute(inner); break;
                case BeginTransactionStatement _:
                    if (Session.TransactionCount++ == 0)
                    {
                        Session.TransactionDatabase = Db;
                        Db.Transaction(true);
                    }
                    break;
                case CommitTransactionStatement _:
                    if (Session.TransactionCount == 0) throw new SqlServerException("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3902);
                    if (--Session.TransactionCount == 0) Session.TransactionDatabase.Transaction(false, "COMMIT");
                    break;
                case RollbackTransactionStatement _ when Session.TriggerDepth > 0:
                    Session.TransactionRolledBack = true;
                    throw new SqlServerException("The transaction ended in the trigger. The batch has been aborted.", 3609);
                case RollbackTransactionStatement _:
                    if (Session.TransactionCount == 0) throw new SqlServerException("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3903);
                    RollbackTransaction();
                    break;
                case PredicateSetStatement set when set.Options.HasFlag(SetOptions.NoCount): Session.NoCount = set.IsOn; break;
                case PredicateSetStatement set when set.Options.HasFlag(SetOptions.XactAbort): Session.XactAbort = set.IsOn; break;
                // SQL Server acts on these statements: PRINT sends an informational message, SET
                // ROWCOUNT and SET TEXTSIZE limit results, SAVE TRANSACTION sets a savepoint,
                // UPDATE STATISTICS refreshes statistics, and the other SET options change how the
                // session behaves. This stub accepts and ignores all of them, so no message,
                // limit, savepoint or option change results.
                case PrintStatement _: case PredicateSetStatement _: case SetTransactionIsolationLevelStatement _: case SaveTransactionStatement _: case UpdateStatisticsStatement _:
                case SetCommandStatement _: case SetRowCountStatement _: case SetErrorLevelStatement _: case SetTextSizeStatement _:
                    break;
                // SQL Server lets only one table per session have IDENTITY_INSERT ON, and it
                // raises an error when a second table is set ON. This stub keeps a set instead, so
                // several tables can be ON at once.
                case SetIdentityInsertStatement identityInsert:
                    var identityTable = RequireTable(identityInsert.Table);
                    if (identityInsert.IsOn) Session.IdentityInsert.Add(identityTable); else Session.IdentityInsert.Remove(identityTable);
                    break;
                case ExecuteStatement execute when execute.ExecuteSpecification.ExecutableEntity is ExecutableStringList strings:
                    RunNested(string.Concat(strings.Strings.Select(text => Evaluate(text)?.ToString())));
                    break;
                case ExecuteStatement execute: ExecuteProcedure(execute); break;
                case RaiseErrorStatement raise:
                    // A numeric first argument becomes its digits as the message text. SQL Server
                    // instead looks that number up in sys.messages. Messages of severity 10 or
                    // below are dropped here, while SQL Server returns them to the client as
                    // informational messages.
                    var severity = Convert.ToInt32(Evaluate(raise.SecondParameter));
                    var text = Evaluate(raise.FirstParameter)?.ToString() ?? "";
                    var arguments = raise.OptionalParameters.Select(p => Evaluate(p)).ToArray();
                    var index = 0;
                    // Flags, width and precision are matched but not applied: each placeholder
                    // becomes the next argument's invariant-culture text. SQL Server pads or
                    // truncates the argument by them, as printf does.
                    text = Regex.Replace(text, @"%[-+ 0#]*\d*(?:\.\d+)?[dislux]", m => index < arguments.Length ? Convert.ToString(arguments[index++], CultureInfo.InvariantCulture) : m.Value);
                    if (severity > 10) Session.RaisedErrors.Add(new SqlServerException(text, 50000, statement.StartLine, (byte)severity));
                    break;
                case ThrowStatement throwStatement when throwStatement.ErrorNumber != null:
                    throw new SqlServerException(Evaluate(throwStatement.Message)?.ToString(), Convert.ToInt32(Evaluate(throwStatement.ErrorNumber)), statement.StartLine);
                case DbccStatement dbcc: Dbcc(dbcc); break;
                default: Define(statement); break;
            }
        }

        // BREAK, CONTINUE and RETURN unwind to the enclosing loop, procedure or batch.
        sealed class FlowSignal : Exception
        {
            public FlowSignal(TSqlStatement statement) { Statement = statement; }
            public TSqlStatement Statement { get; }
        }

        void ExecuteStatements(IEnumerable<TSqlStatement> statements)
        {
            try { foreach (var statement in statements) Execute(statement); }
            catch (FlowSignal signal) when (signal.Statement is ReturnStatement) { }
        }

        bool Holds(BooleanExpression predicate)
        {
            var translator = new Translator(this, predicate);
            Target = Route(translator);
            return Convert.ToInt64(Scalar("SELECT CASE WHEN " + translator.Render(predicate) + " THEN 1 ELSE 0 END")) == 1;
        }

        void Assign(string variable, AssignmentKind kind, ScalarExpression expression)
        {
            var translator = new Translator(this, expression);
            Target = Route(translator);
            var value = "(" + translator.Render(expression) + ")";
            switch (kind)
            {
                case AssignmentKind.AddEquals: value = $"TSQL_STANDIN_ADD({variable}, {value})"; break;
                case AssignmentKind.SubtractEquals: value = $"{variable} - {value}"; break;
                case AssignmentKind.MultiplyEquals: value = $"{variable} * {value}"; break;
                case AssignmentKind.DivideEquals: value = $"{variable} / {value}"; break;
                case AssignmentKind.ModEquals: value = $"{variable} % {value}"; break;
                case AssignmentKind.BitwiseAndEquals: value = $"{variable} & {value}"; break;
                case AssignmentKind.BitwiseOrEquals: value = $"{variable} | {value}"; break;
                case AssignmentKind.BitwiseXorEquals: value = $"({variable} | {value}) - ({variable} & {value})"; break;
                case AssignmentKind.ConcatEquals: value = $"{variable} || {value}"; break;
            }
            variables[variable] = Scalar("SELECT " + value);
        }

        // Queries ------------------------------------------------------------------------------------------------------

        List<SqliteParameter> Parameters() => variables.Select(v => new SqliteParameter(v.Key, SqliteValue(v.Value))).ToList();

        static object SqliteValue(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case DateTime date: return date.ToString(Dates.Format, CultureInfo.InvariantCulture);
                case DateTimeOffset offset: return offset.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", CultureInfo.InvariantCulture);
                case TimeSpan time: return time.ToString("c", CultureInfo.InvariantCulture);
                case Guid guid: return guid.ToString();
                case bool flag: return flag ? 1 : 0;
                // Decimal values become double here, so digits beyond double precision are lost.
                // SQL Server keeps decimal values exact up to 38 digits.
                case decimal number: return (double)number;
                default: return value;
            }
        }

        Database Route(Translator translator)
        {
            var others = translator.Databases.Where(d => !string.Equals(d, Session.Database, StringComparison.OrdinalIgnoreCase)).ToList();
            if (others.Count == 0) return Db;
            if (others.Count == 1 && !translator.Databases.Contains(Session.Database)) return Server.Database(others[0]);
            throw new SqlServerException("Queries joining objects of several databases are not supported by the stand-in SQL Server.");
        }

        DataTable Query(TSqlFragment fragment)
        {
            var translator = new Translator(this, fragment);
            Target = Route(translator);
            var sql = translator.Render(fragment);
            if (Regex.IsMatch(sql, "partition", RegexOptions.IgnoreCase)) RefreshPartitions(Target);
            return Target.Query(sql, Parameters());
        }

        object Scalar(string sql)
        {
            var table = Target.Query(sql, Parameters());
            return table.Rows.Count == 0 || table.Rows[0].IsNull(0) ? null : table.Rows[0][0];
        }

        internal object Evaluate(ScalarExpression expression, QuerySpecification from = null)
        {
            var translator = new Translator(this, expression);
            Target = Route(translator);
            var sql = "SELECT " + translator.Render(expression);
            if (from != null)
            {
                var query = new Translator(this, from);
                sql += " " + string.Join(" ", new TSqlFragment[] { from.FromClause, from.WhereClause, from.OrderByClause }.Where(f => f != null).Select(query.Render));
            }
            return Scalar(sql);
        }

        // Row counts of sys.partitions (and sys.dm_db_partition_stats) come from the tables' data, filtered indexes counting their rows.
        void RefreshPartitions(Database database)
        {
            var previous = Target;
            Target = database;
            foreach (var row in database.Rows("SELECT o.object_id, s.name, o.name, i.index_id, i.filter_definition FROM \"sys.objects$\" o JOIN \"sys.schemas\" s ON s.schema_id = o.schema_id JOIN \"sys.indexes$\" i ON i.object_id = o.object_id WHERE o.type = 'U'"))
            {
                var filter = row[4] == null ? "" : " WHERE " + TranslateExpression((string)row[4], true);
                database.Execute($"UPDATE \"sys.partitions\" SET rows = (SELECT count(*) FROM {Names.Quote(row[1] + "." + row[2])}{filter}) WHERE object_id = @0 AND index_id = @1", row[0], row[3]);
            }
            Target = previous;
        }

        // sys.dm_db_index_physical_stats(database, object, index, partition, mode): an index's leaf rows (a heap's or clustered
        // index's whole rows, else its columns and the clustered key) sized as SQL Server stores them and laid in 8 KB pages.
        internal string IndexPhysicalStats(object[] arguments)
        {
            var names = new[] { "database_id", "object_id", "index_id", "partition_number", "alloc_unit_type_desc", "index_depth", "avg_fragmentation_in_percent", "page_count",
                "avg_page_space_used_in_percent", "record_count", "ghost_record_count", "version_ghost_record_count", "min_record_size_in_bytes", "max_record_size_in_bytes", "avg_record_size_in_bytes", "forwarded_record_count" };
            string Row(IEnumerable<object> values) => "SELECT " + string.Join(", ", values.Select((v, i) => Convert.ToString(v, CultureInfo.InvariantCulture) + " AS " + names[i]));
            var rows = new List<string> { Row(names.Select(n => "NULL")) + " WHERE 0" };
            // A NULL database argument means the current database here. In SQL Server, NULL asks
            // for every database.
            var database = arguments[0] == null ? Db : Server.DatabaseById(Convert.ToInt64(arguments[0]));
            foreach (var index in database?.Rows("SELECT p.object_id, p.index_id, p.partition_number, i.filter_definition FROM \"sys.partitions\" p JOIN \"sys.indexes$\" i ON i.object_id = p.object_id AND i.index_id = p.index_id " +
                "WHERE (@0 IS NULL OR p.object_id = @0) AND (@1 IS NULL OR p.index_id = @1) AND (@2 IS NULL OR p.partition_number = @2)", arguments[1], arguments[2], arguments[3]) ?? new List<object[]>())
            {
                var columns = database.Rows("SELECT c.name, t.name, c.max_length FROM \"sys.columns$\" c LEFT JOIN \"sys.types\" t ON t.user_type_id = c.system_type_id WHERE c.object_id = @0 " +
                    "AND (@1 <= 1 OR c.column_id IN (SELECT column_id FROM \"sys.index_columns\" WHERE object_id = @0 AND index_id IN (@1, 1)))", index[0], index[1]);
                var variable = columns.Where(c => c[1] == null || ((string)c[1]).StartsWith("var") || (string)c[1] == "nvarchar" || Convert.ToInt64(c[2]) == -1).ToList();
                var fixedBytes = columns.Except(variable).Sum(c => Convert.ToInt64(c[2]));
                var (schema, name) = ObjectName(database, Convert.ToInt64(index[0]));
                var filter = index[3] == null ? "" : " WHERE " + TranslateExpression((string)index[3], true);
                // A record: header, fixed-length data, column count and null bitmap, then the variable-length columns' offsets and data.
                var sizes = database.Rows($"SELECT 0{string.Concat(variable.Select(c => ", " + Names.Bracket((string)c[0])))} FROM {Names.Quote(schema + "." + name)}{filter}")
                    .Select(r => 4 + fixedBytes + 2 + (columns.Count + 7) / 8 + (variable.Count == 0 ? 0 : 2 + 2 * variable.Count
                        + variable.Select((c, i) => r[i + 1] is byte[] bytes ? bytes.Length : (r[i + 1]?.ToString().Length ?? 0) * ((string)c[1] == "nvarchar" ? 2 : 1)).Sum())).ToList();
                long pages = 0, free = 0, depth = sizes.Count == 0 ? 0 : 1;
                foreach (var size in sizes)
                {
                    if (size + 2 > free) { pages++; free = 8096; }
                    free -= size + 2;
                }
                // Each upper level holds a row (a key and a page pointer) per page of the level below.
                var fanout = Math.Max(2, 8096 / (sizes.DefaultIfEmpty().Max() + 8));
                for (var level = pages; level > 1 && Convert.ToInt64(index[1]) > 0; level = (level + fanout - 1) / fanout) depth++;
                // Fragmentation, ghost, version-ghost and forwarded record counts are always 0,
                // and only IN_ROW_DATA rows appear. The mode argument is ignored, so record counts
                // and sizes are filled even where SQL Server's LIMITED mode, which NULL selects,
                // returns NULL for them.
                rows.Add(Row(new[] { database.Id, index[0], index[1], index[2], "'IN_ROW_DATA'", depth, 0, pages, pages == 0 ? 0 : sizes.Sum(s => s + 2) * 100.0 / (pages * 8096),
                    sizes.Count, 0, 0, sizes.DefaultIfEmpty().Min(), sizes.DefaultIfEmpty().Max(), sizes.Count == 0 ? 0 : sizes.Average(), 0 }));
            }
            return string.Join(" UNION ALL ", rows);
        }

        // DML ----------------------------------------------------------------------------------------------------------

        // The table an INSERT/UPDATE/DELETE modifies; with a FROM clause the target may be an alias of one of its tables.
        long TargetTable(TableReference target, FromClause from, out Translator translator, out NamedTableReference table, TSqlFragment statement)
        {
            if (!(target is NamedTableReference named)) throw new SqlServerException("The stand-in SQL Server only modifies named tables.");
            translator = new Translator(this, statement);
            Target = Route(translator);
            var references = new List<NamedTableReference>();
            from?.Accept(new TableCollector(references));
            table = references.FirstOrDefault(r => named.SchemaObject.SchemaIdentifier == null && string.Equals(r.Alias?.Value, named.SchemaObject.BaseIdentifier.Value, StringComparison.OrdinalIgnoreCase)) ?? named;
            var id = FindObject(Target, table.SchemaObject) ?? throw new SqlServerException($"Invalid object name '{Render(table.SchemaObject)}'.", 208);
            if (from != null && table == named)
                table = references.FirstOrDefault(r => FindObject(Target, r.SchemaObject) == id) ?? throw new SqlServerException($"The object '{Render(named.SchemaObject)}' is not in the FROM clause.", 4104);
            return id;
        }

        sealed class TableCollector : TSqlFragmentVisitor
        {
            readonly List<NamedTableReference> tables;
            public TableCollector(List<NamedTableReference> tables) { this.tables = tables; }
            public override void Visit(NamedTableReference node) => tables.Add(node);
        }

        // Rows chosen by UPDATE/DELETE ... FROM ... WHERE, as a rowid subquery on the target's alias in the FROM clause.
        string SelectedRows(Translator translator, NamedTableReference table, FromClause from, WhereClause where) =>
            $"SELECT {Names.Bracket(table.Alias?.Value ?? table.SchemaObject.BaseIdentifier.Value)}.rowid {translator.Render(from)} {translator.Render(where)}";

        void Insert(InsertSpecification insert)
        {
            var tableId = TargetTable(insert.Target, null, out var translator, out var table, insert);
            var identity = (string)Target.Scalar("SELECT name FROM \"sys.columns$\" WHERE object_id = @0 AND is_identity = 1", tableId);
            var columns = insert.Columns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList();
            if (identity != null && columns.Contains(identity, StringComparer.OrdinalIgnoreCase) && !Session.IdentityInsert.Contains(tableId))
                throw new SqlServerException($"Cannot insert explicit value for identity column in table '{ObjectName(Target, tableId).Name}' when IDENTITY_INSERT is set to OFF.", 544);
            if (columns.Count == 0)
                columns = Target.Rows("SELECT name FROM \"sys.columns$\" WHERE object_id = @0 AND is_identity = 0 AND is_computed = 0 AND system_type_id <> 189 ORDER BY column_id", tableId).Select(r => (string)r[0]).ToList();
            string source;
            switch (insert.InsertSource)
            {
                case ValuesInsertSource values when values.IsDefaultValues: source = "DEFAULT VALUES"; columns.Clear(); break;
                case ValuesInsertSource values: source = translator.Render(values); break;
                case SelectInsertSource select: source = translator.Render(select.Select); break;
                default: throw new SqlServerException("INSERT ... EXECUTE is not supported by the stand-in SQL Server.");
            }
            var list = columns.Count == 0 ? "" : "(" + string.Join(", ", columns.Select(Names.Bracket)) + ")";
            if (insert.OutputIntoClause != null) throw new SqlServerException("OUTPUT ... INTO is not supported by the stand-in SQL Server.");
            var name = translator.TableName(table.SchemaObject);
            var lastRow = Target.Scalar($"SELECT coalesce(max(rowid), 0) FROM {name}");
            Modify($"INSERT INTO {name} {list} {source}", "INSERT", tableId, name, $"SELECT rowid FROM {name} WHERE rowid > {lastRow}", null);
            if (insert.OutputClause != null)
                result.Tables.Add(Target.Query($"SELECT {string.Join(", ", insert.OutputClause.SelectColumns.Select(translator.Render))} FROM {name} AS [INSERTED] WHERE rowid > {lastRow} ORDER BY rowid", Parameters()));
        }

        void Update(UpdateSpecification update)
        {
            var tableId = TargetTable(update.Target, update.FromClause, out var translator, out var table, update);
            var identity = (string)Target.Scalar("SELECT name FROM \"sys.columns$\" WHERE object_id = @0 AND is_identity = 1", tableId);
            var assignments = update.SetClauses.Cast<AssignmentSetClause>().ToList();
            if (assignments.Any(s => string.Equals(s.Column?.MultiPartIdentifier.Identifiers.Last().Value, identity, StringComparison.OrdinalIgnoreCase)))
                throw new SqlServerException($"Cannot update identity column '{identity}'.", 8102);
            // TOP ... PERCENT is not told apart here: the number is used as a row count. SQL
            // Server takes it as a percentage of the qualifying rows.
            var top = update.TopRowFilter == null ? "" : " LIMIT " + translator.Render(update.TopRowFilter.Expression);
            var name = translator.TableName(table.SchemaObject);
            if (update.FromClause == null)
            {
                var sets = assignments.Select(s => Names.Bracket(s.Column.MultiPartIdentifier.Identifiers.Last().Value) + " = " + translator.Render(s.NewValue));
                var aliased = name + " AS " + Names.Bracket(table.SchemaObject.BaseIdentifier.Value);
                Modify($"UPDATE {aliased} SET {string.Join(", ", sets)} {translator.Render(update.WhereClause)}{top}", "UPDATE", tableId, name,
                    $"SELECT rowid FROM {aliased} {translator.Render(update.WhereClause)}{top}", assignments.Select(a => a.Column.MultiPartIdentifier.Identifiers.Last().Value));
                return;
            }
            var alias = Names.Bracket(table.Alias?.Value ?? table.SchemaObject.BaseIdentifier.Value);
            var correlated = assignments.Select(s => Names.Bracket(s.Column.MultiPartIdentifier.Identifiers.Last().Value) +
                $" = (SELECT {translator.Render(s.NewValue)} {translator.Render(update.FromClause)} WHERE ({(update.WhereClause == null ? "1" : translator.Render(update.WhereClause.SearchCondition))}) AND {alias}.rowid = \"target$\".rowid LIMIT 1)");
            var rows = SelectedRows(translator, table, update.FromClause, update.WhereClause) + top;
            Modify($"UPDATE {name} AS \"target$\" SET {string.Join(", ", correlated)} WHERE rowid IN ({rows})", "UPDATE", tableId, name, rows, assignments.Select(a => a.Column.MultiPartIdentifier.Identifiers.Last().Value));
        }

        void Delete(DeleteSpecification delete)
        {
            var tableId = TargetTable(delete.Target, delete.FromClause, out var translator, out var table, delete);
            var top = delete.TopRowFilter == null ? "" : " LIMIT " + translator.Render(delete.TopRowFilter.Expression);
            var name = translator.TableName(table.SchemaObject);
            var aliased = name + " AS " + Names.Bracket(table.SchemaObject.BaseIdentifier.Value);
            var rows = delete.FromClause == null ? $"SELECT rowid FROM {aliased} {translator.Render(delete.WhereClause)}{top}" : SelectedRows(translator, table, delete.FromClause, delete.WhereClause) + top;
            Modify(delete.FromClause == null ? $"DELETE FROM {aliased} {translator.Render(delete.WhereClause)}{top}" : $"DELETE FROM {name} WHERE rowid IN ({rows})", "DELETE", tableId, name, rows, null);
        }

        // Runs a translated INSERT/UPDATE/DELETE; the enabled AFTER triggers of the table then run with "inserted" and
        // "deleted" as temporary tables ("rows" selects the rowids affected: after an INSERT, before an UPDATE/DELETE).
        void Modify(string sql, string verb, long tableId, string table, string rows, IEnumerable<string> updatedColumns)
        {
            // Only AFTER triggers are fetched. SQL Server runs an INSTEAD OF trigger in place of
            // the statement, which this stub never does, so the statement modifies the table
            // directly even when such a trigger exists.
            var triggers = Target.Rows("SELECT o.object_id, m.definition FROM \"sys.objects$\" o JOIN \"sys.trigger_events\" e ON e.object_id = o.object_id JOIN \"sys.sql_modules\" m ON m.object_id = o.object_id " +
                "WHERE o.parent_object_id = @0 AND o.type = 'TR' AND o.is_disabled = 0 AND o.is_instead_of_trigger = 0 AND e.type_desc = @1 ORDER BY o.object_id", tableId, verb)
                .Select(r => (Id: Convert.ToInt64(r[0]), Definition: (string)r[1])).ToList();
            // A trigger does not fire itself directly while its database's RECURSIVE_TRIGGERS is off (the default); the option is read only then.
            triggers.RemoveAll(t => Session.Trigger == (Target, t.Id) && !Convert.ToBoolean(Server.Master.Scalar("SELECT is_recursive_triggers_on FROM \"sys.databases\" WHERE database_id = @0", Target.Id)));
            var depth = Session.TriggerDepth + 1;
            if (triggers.Count > 0 && depth > 32) throw new SqlServerException("Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).", 217);
            string Temporary(string name) => Names.Quote(name + "$" + depth);
            if (triggers.Count > 0)
            {
                Target.Execute($"SAVEPOINT {Temporary("trigger")}; DROP TABLE IF EXISTS temp.{Temporary("rows")}; DROP TABLE IF EXISTS temp.{Temporary("deleted")}; DROP TABLE IF EXISTS temp.{Temporary("inserted")}");
                if (verb != "INSERT") Execute($"CREATE TEMP TABLE {Temporary("rows")} AS {rows}");
                Execute($"CREATE TEMP TABLE {Temporary("deleted")} AS SELECT * FROM {table} WHERE {(verb == "INSERT" ? "0" : $"rowid IN (SELECT rowid FROM temp.{Temporary("rows")})")}");
            }
            int count;
            try
            {
                try { count = Execute(sql); }
                catch (SqliteException exception)
                {
                    var violation = ConstraintViolation(exception, verb, tableId);
                    if (violation != null) throw violation;
                    throw;
                }
                Session.RowCount = count;
                if (triggers.Count > 0)
                {
                    Execute($"CREATE TEMP TABLE {Temporary("inserted")} AS SELECT * FROM {table} WHERE " +
                        (verb == "DELETE" ? "0" : verb == "INSERT" ? $"rowid IN ({rows})" : $"rowid IN (SELECT rowid FROM temp.{Temporary("rows")})"));
                    var previous = (Current, Session.TriggerDepth, Session.UpdatedColumns, Session.NoCount, Session.Trigger);
                    try
                    {
                        foreach (var (id, definition) in triggers)
                        {
                            var trigger = (TriggerStatementBody)((TSqlScript)new TSql160Parser(true).Parse(new StringReader(definition), out _)).Batches[0].Statements[0];
                            var inner = new Executor(Server, Session, new DbParameter[0]);
                            (Current, Session.TriggerDepth, Session.UpdatedColumns, Session.Trigger) = (inner, depth, updatedColumns?.ToList(), (Target, id));
                            Session.RowCount = count;
                            inner.ExecuteStatements(trigger.StatementList.Statements);
                            result.Tables.AddRange(inner.result.Tables);
                        }
                    }
                    finally { (Current, Session.TriggerDepth, Session.UpdatedColumns, Session.NoCount, Session.Trigger) = previous; }
                    Target.Execute($"RELEASE {Temporary("trigger")}");
                }
            }
            catch when (triggers.Count > 0)
            {
                Target.Execute($"ROLLBACK TO {Temporary("trigger")}; RELEASE {Temporary("trigger")}");
                if (Session.TriggerDepth == 0 && Session.TransactionCount > 0 && Session.TransactionRolledBack)
                    RollbackTransaction();
                throw;
            }
            finally
            {
                if (triggers.Count > 0) Target.Execute($"DROP TABLE IF EXISTS temp.{Temporary("rows")}; DROP TABLE IF EXISTS temp.{Temporary("deleted")}; DROP TABLE IF EXISTS temp.{Temporary("inserted")}");
                if (Session.TriggerDepth == 0) Session.TransactionRolledBack = false;
            }
            Session.RowCount = count;
            if (!Session.NoCount) result.RecordsAffected = Math.Max(0, result.RecordsAffected) + count;
        }

        int Execute(string sql)
        {
            using (var command = Target.Connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (var parameter in Parameters()) command.Parameters.Add(parameter);
                return command.ExecuteNonQuery();
            }
        }

        SqlServerException ConstraintViolation(SqliteException exception, string verb, long tableId)
        {
            var message = exception.Message;
            var (schema, table) = ObjectName(Target, tableId);
            var where = $"The conflict occurred in database \"{Target.Name}\", table \"{schema}.{table}\"";
            Match match;
            if ((match = Regex.Match(message, @"NOT NULL constraint failed: .*\.([^.\s]+)")).Success)
                return new SqlServerException($"Cannot insert the value NULL into column '{match.Groups[1].Value}', table '{Target.Name}.{schema}.{table}'; column does not allow nulls. {verb} fails.", 515);
            if ((match = Regex.Match(message, @"CHECK constraint failed: (.+)")).Success)
            {
                var name = (string)Target.Scalar("SELECT name FROM \"sys.objects$\" WHERE parent_object_id = @0 AND type = 'C' AND (name = @1 OR @2 LIKE '%' || name || '%') ORDER BY length(name) DESC", tableId, match.Groups[1].Value.Trim(), message) ?? match.Groups[1].Value.Trim();
                return new SqlServerException($"The {verb} statement conflicted with the CHECK constraint \"{name}\". {where}.", 547);
            }
            if ((match = Regex.Match(message, @"UNIQUE constraint failed: (.+)")).Success)
            {
                var columns = match.Groups[1].Value.Split(',').Select(c => c.Trim().Split('.').Last()).ToList();
                var index = Target.Rows("SELECT i.name, i.is_primary_key, i.is_unique_constraint, i.index_id FROM \"sys.indexes$\" i WHERE i.object_id = @0 AND i.is_unique = 1", tableId)
                    .FirstOrDefault(i => Target.Rows("SELECT c.name FROM \"sys.index_columns\" ic JOIN \"sys.columns$\" c ON c.object_id = ic.object_id AND c.column_id = ic.column_id WHERE ic.object_id = @0 AND ic.index_id = @1 AND ic.is_included_column = 0", tableId, i[3])
                        .Select(r => (string)r[0]).OrderBy(n => n).SequenceEqual(columns.OrderBy(n => n), StringComparer.OrdinalIgnoreCase));
                if (index != null && (Convert.ToBoolean(index[1]) || Convert.ToBoolean(index[2])))
                    return new SqlServerException($"Violation of {(Convert.ToBoolean(index[1]) ? "PRIMARY KEY" : "UNIQUE KEY")} constraint '{index[0]}'. Cannot insert duplicate key in object '{schema}.{table}'.", 2627, 1, 14);
                return new SqlServerException($"Cannot insert duplicate key row in object '{schema}.{table}' with unique index '{index?[0]}'.", 2601, 1, 14);
            }
            if (message.Contains("FOREIGN KEY constraint failed"))
            {
                var foreignKey = verb == "DELETE"
                    ? Target.Rows("SELECT name, parent_object_id FROM \"sys.objects$\" WHERE type = 'F' AND referenced_object_id = @0 AND is_disabled = 0", tableId).FirstOrDefault()
                    : Target.Rows("SELECT name, referenced_object_id FROM \"sys.objects$\" WHERE type = 'F' AND parent_object_id = @0 AND is_disabled = 0", tableId).FirstOrDefault();
                var other = foreignKey == null ? (schema, table) : ObjectName(Target, Convert.ToInt64(foreignKey[1]));
                return new SqlServerException($"The {verb} statement conflicted with the {(verb == "DELETE" ? "REFERENCE" : "FOREIGN KEY")} constraint \"{foreignKey?[0]}\". The conflict occurred in database \"{Target.Name}\", table \"{other.Item1}.{other.Item2}\".", 547);
            }
            return null;
        }

        SqlServerException Translate(SqliteException exception, TSqlStatement statement)
        {
            var message = exception.Message.Split('\n').Last().Trim();
            Match match;
            SqlServerException translated;
            if ((match = Regex.Match(message, @"no such table: (?:main\.)?(.+)")).Success)
                translated = new SqlServerException($"Invalid object name '{match.Groups[1].Value}'.", 208);
            else if ((match = Regex.Match(message, @"no such column: (?:.*\.)?(.+)")).Success)
                translated = new SqlServerException($"Invalid column name '{match.Groups[1].Value}'.", 207);
            else if ((match = Regex.Match(message, @"no such function: (.+)")).Success)
                translated = new SqlServerException($"'{match.Groups[1].Value}' is not a recognized built-in function name.", 195, 1, 15);
            else translated = new SqlServerException(message, 50000);
            // The line (in the batch) of the name the server could not bind (a multi-part name's parts and dots, whatever spaces stand between them), else of the statement.
            var tokens = statement.ScriptTokenStream.Skip(statement.FirstTokenIndex).Take(statement.LastTokenIndex - statement.FirstTokenIndex + 1).Where(t => t.TokenType != TSqlTokenType.WhiteSpace).ToList();
            var length = 2 * match.Groups[1].Value.Split('.').Length - 1;
            translated.LineNumber = tokens.Where((token, i) => match.Success && string.Equals(string.Concat(tokens.GetRange(i, Math.Min(length, tokens.Count - i)).Select(t => t.Text.Trim('[', ']', '"'))), match.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault()?.Line ?? statement.StartLine;
            return translated;
        }

        // Stored procedures ------------------------------------------------------------------------------------------

        void ExecuteProcedure(ExecuteStatement execute)
        {
            if (!(execute.ExecuteSpecification.ExecutableEntity is ExecutableProcedureReference procedure) || procedure.ProcedureReference.ProcedureReference == null)
                throw new SqlServerException("Only system stored procedures can be executed by the stand-in SQL Server.");
            var name = procedure.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value.ToLowerInvariant();
            var arguments = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var position = 0;
            string[] Signature(params string[] names) => names;
            var signature = name == "sp_rename" ? Signature("@objname", "@newname", "@objtype")
                : name == "sp_dropextendedproperty" ? Signature("@name", "@level0type", "@level0name", "@level1type", "@level1name", "@level2type", "@level2name")
                : name.EndsWith("extendedproperty") ? Signature("@name", "@value", "@level0type", "@level0name", "@level1type", "@level1name", "@level2type", "@level2name")
                : name == "sp_executesql" ? Signature("@stmt", "@params")
                : null;
            if (signature == null)
            {
                ExecuteUserProcedure(procedure);
                return;
            }
            foreach (var parameter in procedure.Parameters)
            {
                var value = Evaluate(parameter.ParameterValue);
                if (parameter.Variable != null) arguments[parameter.Variable.Name] = value;
                else if (position < signature.Length) arguments[signature[position++]] = value;
                else if (name == "sp_executesql" && arguments.TryGetValue("@params", out var declared))
                {
                    var declaredNames = Regex.Matches(declared?.ToString() ?? "", @"@\w+").Cast<Match>().Select(m => m.Value).ToList();
                    if (position - signature.Length < declaredNames.Count) arguments[declaredNames[position++ - signature.Length]] = value;
                }
            }
            object Argument(string key) => arguments.TryGetValue(key, out var value) ? value : null;
            switch (name)
            {
                case "sp_rename": Rename((string)Argument("@objname"), (string)Argument("@newname"), (string)Argument("@objtype")); break;
                case "sp_executesql":
                    // Values flow only into the nested batch. An OUTPUT parameter's new value is
                    // not copied back to the caller's variable, which SQL Server would do.
                    foreach (var argument in arguments.Where(a => a.Key != "@stmt" && a.Key != "@params")) variables[argument.Key] = argument.Value;
                    RunNested((string)Argument("@stmt"));
                    break;
                default:
                    ExtendedProperty(name, (string)Argument("@name"), Argument("@value"),
                        new[] { ((string)Argument("@level0type"), (string)Argument("@level0name")), ((string)Argument("@level1type"), (string)Argument("@level1name")), ((string)Argument("@level2type"), (string)Argument("@level2name")) });
                    break;
            }
        }

        void RunNested(string script)
        {
            var inner = new Executor(Server, Session, new DbParameter[0]);
            // The nested batch starts with a copy of every caller variable, so it can read them.
            // In SQL Server, dynamic SQL from EXEC or sp_executesql runs in its own scope and sees
            // only the parameters passed to it.
            foreach (var variable in variables) inner.variables[variable.Key] = variable.Value;
            Merge(inner.Run(script));
        }

        void Merge(ExecutionResult inner)
        {
            result.Tables.AddRange(inner.Tables);
            if (inner.RecordsAffected >= 0) result.RecordsAffected = Math.Max(0, result.RecordsAffected) + inner.RecordsAffected;
        }

        // User procedures run their stored body with the arguments bound to its parameters (OUTPUT parameters are not returned).
        void ExecuteUserProcedure(ExecutableProcedureReference procedure)
        {
            var reference = procedure.ProcedureReference.ProcedureReference.Name;
            var id = FindObject(Db, reference);
            var definition = id == null ? null : (string)Db.Scalar("SELECT m.definition FROM \"sys.sql_modules\" m JOIN \"sys.objects$\" o ON o.object_id = m.object_id WHERE o.object_id = @0 AND o.type = 'P'", id);
            if (definition == null) throw new SqlServerException($"Could not find stored procedure '{Render(reference)}'.", 2812);
            var body = (ProcedureStatementBody)((TSqlScript)new TSql160Parser(true).Parse(new StringReader(definition), out _)).Batches[0].Statements[0];
            var inner = new Executor(Server, Session, new DbParameter[0]);
            var position = 0;
            foreach (var argument in procedure.Parameters)
            {
                var name = argument.Variable?.Name ?? (position < body.Parameters.Count ? body.Parameters[position].VariableName.Value
                    : throw new SqlServerException($"Procedure or function {reference.BaseIdentifier.Value} has too many arguments specified.", 8144));
                position++;
                inner.variables[name] = Evaluate(argument.ParameterValue);
            }
            foreach (var parameter in body.Parameters.Where(p => !inner.variables.ContainsKey(p.VariableName.Value)))
                inner.variables[parameter.VariableName.Value] = parameter.Value != null ? Evaluate(parameter.Value)
                    : throw new SqlServerException($"Procedure or function '{reference.BaseIdentifier.Value}' expects parameter '{parameter.VariableName.Value}', which was not supplied.", 201);
            var previous = Current;
            var noCount = Session.NoCount;
            Current = inner;
            try { inner.ExecuteStatements(body.StatementList.Statements); }
            finally
            {
                Current = previous;
                Session.NoCount = noCount;
            }
            Merge(inner.result);
        }

        // A user function of the type ('IF' inline table-valued, 'FN' scalar) as its definition declares it; null when there is none.
        internal FunctionStatementBody UserFunction(string schema, string name, string type)
        {
            var definition = FindObject(Db, schema, name) is long id ? (string)Db.Scalar("SELECT m.definition FROM \"sys.sql_modules\" m JOIN \"sys.objects$\" o ON o.object_id = m.object_id WHERE o.object_id = @0 AND trim(o.type) = @1", id, type) : null;
            return definition == null ? null : (FunctionStatementBody)((TSqlScript)new TSql160Parser(true).Parse(new StringReader(definition), out _)).Batches[0].Statements[0];
        }

        // DBCC SHOW_STATISTICS ----------------------------------------------------------------------------------------

        void Dbcc(DbccStatement dbcc)
        {
            string Argument(int index) => index >= dbcc.Literals.Count ? "" : dbcc.Literals[index].Value is IdentifierLiteral identifier ? identifier.Value
                : dbcc.Literals[index].Value is ColumnReferenceExpression column ? ColumnName(column) : Evaluate(dbcc.Literals[index].Value)?.ToString() ?? "";
            if (dbcc.Command == DbccCommand.CheckIdent)
            {
                var identityParts = Names.Split(Argument(0));
                var identityTable = FindObject(Db, identityParts.Count > 1 ? identityParts[identityParts.Count - 2] : "dbo", identityParts.Last())
                    ?? throw new SqlServerException($"Cannot find a table or object with the name \"{Argument(0)}\". Check the system catalog.", 2501);
                var identity = (string)Db.Scalar("SELECT name FROM \"sys.columns$\" WHERE object_id = @0 AND is_identity = 1", identityTable)
                    ?? throw new SqlServerException($"'{Argument(0)}' does not contain an identity column.", 7997);
                var maximum = Db.Scalar($"SELECT max({Names.Bracket(identity)}) FROM {SqliteName(identityTable)}");
                if (string.Equals(Argument(1), "RESEED", StringComparison.OrdinalIgnoreCase))
                    Db.Execute("UPDATE \"sys.columns$\" SET last_value = @0 WHERE object_id = @1 AND is_identity = 1", dbcc.Literals.Count > 2 ? (object)Convert.ToInt64(Argument(2)) : maximum, identityTable);
                else if (!string.Equals(Argument(1), "NORESEED", StringComparison.OrdinalIgnoreCase))
                    Db.Execute("UPDATE \"sys.columns$\" SET last_value = @0 WHERE object_id = @1 AND is_identity = 1 AND (last_value IS NULL OR last_value < @0)", maximum, identityTable);
                // SQL Server reports the current identity and column values in an informational
                // message after DBCC CHECKIDENT. This stub returns no message.
                return;
            }
            if (dbcc.Command != DbccCommand.ShowStatistics) throw new SqlServerException($"DBCC {dbcc.Command} is not supported by the stand-in SQL Server.");
            var tableName = Argument(0);
            var statisticsName = Argument(1);
            var parts = Names.Split(tableName);
            var tableId = FindObject(Db, parts.Count > 1 ? parts[parts.Count - 2] : "dbo", parts.Last())
                ?? throw new SqlServerException($"Could not locate statistics '{statisticsName}' in the system catalogs.", 2767);
            var statistics = Db.Rows("SELECT stats_id, name, filter_definition FROM \"sys.stats\" WHERE object_id = @0 AND name = @1", tableId, statisticsName).FirstOrDefault()
                ?? throw new SqlServerException($"Could not locate statistics '{statisticsName}' in the system catalogs.", 2767);
            var columns = Db.Rows("SELECT c.name FROM \"sys.stats_columns\" sc JOIN \"sys.columns$\" c ON c.object_id = sc.object_id AND c.column_id = sc.column_id WHERE sc.object_id = @0 AND sc.stats_id = @1 ORDER BY sc.stats_column_id", tableId, statistics[0])
                .Select(r => (string)r[0]).ToList();
            var table = SqliteName(tableId);
            var filter = statistics[2] == null ? "" : " WHERE " + TranslateExpression((string)statistics[2], true);
            var rows = Convert.ToInt64(Db.Scalar($"SELECT count(*) FROM {table}{filter}"));
            var first = Names.Bracket(columns[0]);
            var values = Db.Rows($"SELECT {first}, count(*) FROM {table}{filter} {(filter == "" ? "WHERE" : "AND")} {first} IS NOT NULL GROUP BY {first} ORDER BY {first}");
            var nulls = Convert.ToInt64(Db.Scalar($"SELECT count(*) FROM {table}{filter} {(filter == "" ? "WHERE" : "AND")} {first} IS NULL"));
            var options = dbcc.Options.Select(o => o.OptionKind.ToString()).ToList();
            var all = options.Count == 0;

            var histogram = new DataTable();
            foreach (var (name, type) in new[] { ("RANGE_HI_KEY", values.FirstOrDefault()?[0]?.GetType() ?? typeof(string)), ("RANGE_ROWS", typeof(double)), ("EQ_ROWS", typeof(double)), ("DISTINCT_RANGE_ROWS", typeof(long)), ("AVG_RANGE_ROWS", typeof(double)) })
                histogram.Columns.Add(name, type).Caption = name;
            if (nulls > 0) histogram.Rows.Add(DBNull.Value, 0d, (double)nulls, 0L, 1d);
            // The steps split the sorted distinct values evenly by count. For example, 400
            // distinct values with no NULLs give 200 steps that end at every second value. SQL
            // Server picks step boundaries from the data's distribution, so RANGE_HI_KEY values
            // and their counts need not match.
            var steps = Math.Min(values.Count, nulls > 0 ? 199 : 200);
            var previous = -1;
            for (var step = 1; step <= steps; step++)
            {
                var index = (int)Math.Round((double)step * values.Count / steps) - 1;
                var between = values.Skip(previous + 1).Take(index - previous - 1).ToList();
                var rangeRows = between.Sum(v => Convert.ToDouble(v[1]));
                histogram.Rows.Add(values[index][0], rangeRows, Convert.ToDouble(values[index][1]), (long)between.Count, between.Count == 0 ? 1d : rangeRows / between.Count);
                previous = index;
            }

            if (all || options.Contains("StatHeader"))
            {
                var header = new DataTable();
                foreach (var (name, type) in new[] { ("Name", typeof(string)), ("Updated", typeof(string)), ("Rows", typeof(long)), ("Rows Sampled", typeof(long)), ("Steps", typeof(short)), ("Density", typeof(float)),
                    ("Average key length", typeof(float)), ("String Index", typeof(string)), ("Filter Expression", typeof(string)), ("Unfiltered Rows", typeof(long)), ("Persisted Sample Percent", typeof(float)) })
                    header.Columns.Add(name, type).Caption = name;
                var unfiltered = Convert.ToInt64(Db.Scalar($"SELECT count(*) FROM {table}"));
                // Updated shows the current time, Rows Sampled always equals Rows, Average key
                // length is 4 bytes per column, and String Index is always NO. SQL Server reports
                // the last statistics update, the rows actually sampled, measured key lengths, and
                // YES when string summary statistics exist.
                header.Rows.Add(statistics[1], DateTime.Now.ToString("MMM d yyyy h:mmtt", CultureInfo.InvariantCulture), rows, rows, (short)histogram.Rows.Count,
                    values.Count == 0 ? 0f : 1f / values.Count, columns.Count * 4f, "NO", statistics[2] ?? (object)DBNull.Value, unfiltered, 0f);
                result.Tables.Add(header);
            }
            if (all || options.Contains("DensityVector"))
            {
                var density = new DataTable();
                foreach (var (name, type) in new[] { ("All density", typeof(double)), ("Average Length", typeof(double)), ("Columns", typeof(string)) })
                    density.Columns.Add(name, type).Caption = name;
                for (var count = 1; count <= columns.Count; count++)
                {
                    var prefix = string.Join(", ", columns.Take(count).Select(Names.Bracket));
                    var distinct = Convert.ToInt64(Db.Scalar($"SELECT count(*) FROM (SELECT DISTINCT {prefix} FROM {table}{filter})"));
                    // Average Length is likewise a fixed 4 bytes per column rather than a measured
                    // length, unlike SQL Server.
                    density.Rows.Add(distinct == 0 ? 0 : 1.0 / distinct, 4.0 * count, string.Join(", ", columns.Take(count)));
                }
                result.Tables.Add(density);
            }
            if (all || options.Contains("Histogram")) result.Tables.Add(histogram);
        }
    }
}
