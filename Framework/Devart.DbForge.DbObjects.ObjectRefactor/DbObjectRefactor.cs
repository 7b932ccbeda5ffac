using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.Shell.Interfaces.TextEditor;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Devart.DbForge.DbObjects.ObjectRefactor
{
	/// <summary>
	/// Renaming with refactoring over the server's catalog: the modules whose text names the renamed object (a column
	/// only where the module also names its table) are read from sys.sql_modules, their identifiers found with the T-SQL
	/// tokenizer, and the script renames the object (sp_rename) and alters each module with the new name.
	/// </summary>
	public class DbObjectRefactor : IDbObjectRefactor
	{
		/// <summary>
		/// One occurrence to rename. The main item stands for the renamed object itself and has no
		/// Token; a dependency's Token and Address locate the name in its module's text.
		/// </summary>
		private class Item : IDbObjectRefactorItem
		{
			public TextAddress Address { get; set; }

			public ITextMarker TextMarker { get; set; }

			public IDbObject RenamingOriginalObject { get; set; }

			public IDbObject DependentObject { get; set; }

			public string DependentObjectText { get; set; }

			public string MatchTextLine { get; set; }

			public string OriginalText { get; set; }

			public string RenameWithText { get; set; }

			public string RenameWithNotValidatedText { get; set; }

			/// <summary>
			/// GenerateScript leaves out items set to false.
			/// </summary>
			public bool PerformRenaming { get; set; } = true;

			/// <summary>The identifier token this occurrence is (null for the main item).</summary>
			public TSqlParserToken Token { get; set; }

			/// <summary>The table, view or function whose column this occurrence names.</summary>
			public IDbObject Reads { get; set; }
		}

		/// <summary>
		/// The renamed object with every occurrence found in the modules of the searched databases.
		/// </summary>
		private class Entry : IDbObjectRefactorEntry
		{
			public IDbObjectRefactorItem MainItem { get; set; }

			public IList<IDbObjectRefactorItem> Dependencies { get; } = new List<IDbObjectRefactorItem>();

			public IList<IDbObjectRefactorItem> Siblings { get; } = new List<IDbObjectRefactorItem>();

			public GetScriptAction MainObjectScriptGetter { get; set; }
		}

		/// <summary>
		/// sys.objects type codes of the modules that are searched, each with the kind passed to
		/// CreateObjectByType; modules of any other type are skipped.
		/// </summary>
		private static readonly Dictionary<string, string> moduleTypes = new Dictionary<string, string>
		{
			{ "V", "View" }, { "P", "StoredProcedure" }, { "FN", "Function" }, { "IF", "Function" }, { "TF", "Function" }, { "TR", "Trigger" }
		};

		/// <summary>
		/// Captured when the refactor is created, so results are posted to that thread; without a
		/// context, the plain SynchronizationContext posts to the thread pool.
		/// </summary>
		private readonly SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
		/// <summary>
		/// Replaced by each run, so CancelAsync cancels only the latest one.
		/// </summary>
		private CancellationTokenSource cancellation;

		public event EventHandler<GetEntriesDoneEventArgs> GetEntriesDone;

		public event EventHandler<GenerateScriptDoneEventArgs> GenerateScriptDone;

		public void GetEntriesAsync(IDbObject dbObject, string newName, bool allDatabases)
		{
			Run(token => (IList<IDbObjectRefactorEntry>)new List<IDbObjectRefactorEntry> { FindEntry(dbObject, newName, allDatabases, token) },
				(entries, error, cancelled) => GetEntriesDone?.Invoke(this, new GetEntriesDoneEventArgs(entries, error, cancelled)));
		}

		/// <summary>
		/// Finds the dependents of each object renamed in an editor: the object itself and a table's columns, as the editors' helper finds them.
		/// </summary>
		public void GetEntriesAsync(IDbObject dbObject, IDbObject localDbObject, bool allDatabases)
		{
			IIocContainer container = ServiceManager.GetContainer(dbObject.ConnectionSupport.Provider);
			// Filled by the helper: each key is an object being renamed, and its value is the
			// object under its new name, whose Name is the new name.
			Dictionary<IDbObject, object> renamed = new Dictionary<IDbObject, object>();
			((DbObjectEditHelper)container.Resolve<IDbObjectEditHelper>()).GetRefactorRenamedObjects(dbObject, localDbObject, renamed, container.Resolve<ISchemaObjectNameConverter>());
			// One entry per renamed object, all found in one background run.
			Run(token => (IList<IDbObjectRefactorEntry>)renamed.Select(item => FindEntry(item.Key, ((IDbObject)item.Value).Name, allDatabases, token)).ToList(),
				(entries, error, cancelled) => GetEntriesDone?.Invoke(this, new GetEntriesDoneEventArgs(entries, error, cancelled)));
		}

		public void GenerateScriptAsync(IList<IDbObjectRefactorEntry> entries)
		{
			Run(token => GenerateScript(entries, token), (script, error, cancelled) => GenerateScriptDone?.Invoke(this, new GenerateScriptDoneEventArgs(script, error, cancelled)));
		}

		public void CancelAsync()
		{
			cancellation?.Cancel();
		}

		/// <summary>
		/// Runs <paramref name="work"/> in the background and reports its result, error or cancellation on the caller's thread.
		/// </summary>
		private void Run<T>(Func<CancellationToken, T> work, Action<T, Exception, bool> done)
		{
			cancellation = new CancellationTokenSource();
			CancellationToken token = cancellation.Token;
			// Result is read only on completion, since reading it on a faulted or canceled task
			// would throw. A ThrowIfCancellationRequested on this token ends the task as canceled
			// with no exception. A request that comes after the work ends still reports cancelled,
			// along with the result.
			Task.Run(() => work(token), token).ContinueWith(task => context.Post(state =>
				done(task.Status == TaskStatus.RanToCompletion ? task.Result : default(T), task.Exception?.GetBaseException(), task.IsCanceled || token.IsCancellationRequested), null));
		}

		private static IDbObjectRefactorEntry FindEntry(IDbObject dbObject, string newName, bool allDatabases, CancellationToken token)
		{
			ISchemaObjectNameConverter converter = ServiceManager.GetContainer(dbObject.ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>();
			// The name used in module texts, normalized and quoted where needed; sp_rename is
			// given the name as typed (RenameWithNotValidatedText).
			string renameWith = converter.Validate(converter.NormalizeObjectName(newName));
			Entry entry = new Entry
			{
				MainItem = new Item { RenamingOriginalObject = dbObject, DependentObject = dbObject, OriginalText = dbObject.Name, RenameWithText = renameWith, RenameWithNotValidatedText = newName }
			};
			// Null for a schema object; for a column or another part, the object whose part it is.
			IDbObject table = dbObject.OwnerObject is DbDatabase ? null : dbObject.OwnerObject;
			IEnumerable<string> databases = allDatabases ? dbObject.ConnectionSupport.GetDatabaseNames(false) : new[] { dbObject.Owner };
			foreach (string database in databases)
			{
				// Database names are quoted, as they are concatenated into three-part names.
				string sql = "SELECT s.name, o.name, o.type, m.definition FROM " + converter.QuoteName(database) + ".sys.sql_modules m JOIN " + converter.QuoteName(database) +
					".sys.objects o ON o.object_id = m.object_id JOIN " + converter.QuoteName(database) + ".sys.schemas s ON s.schema_id = o.schema_id";
				List<string[]> modules = new List<string[]>();
				QueryHelper.ExecuteReader(dbObject.ConnectionSupport, sql, reader =>
				{
					while (reader.Read())
						modules.Add(new[] { reader.GetString(0), reader.GetString(1), reader.GetString(2).Trim(), NamedAsInCatalog(reader.IsDBNull(3) ? string.Empty : reader.GetString(3), reader.GetString(0), reader.GetString(1), converter) });
				});
				// Each module's identifiers, read once for the table and for each view searched after it.
				Dictionary<string[], List<TSqlParserToken>> identifiers = modules.ToDictionary(module => module, module => Identifiers(module[3]).ToList());
				// The tables and views that have a column of the renamed column's name: an unqualified name is theirs where they are named.
				List<string[]> holders = new List<string[]>();
				if (dbObject.ObjectType == "Column")
					QueryHelper.ExecuteReader(dbObject.ConnectionSupport, "SELECT s.name, o.name FROM " + converter.QuoteName(database) + ".sys.columns c JOIN " + converter.QuoteName(database) +
						".sys.objects o ON o.object_id = c.object_id JOIN " + converter.QuoteName(database) + ".sys.schemas s ON s.schema_id = o.schema_id WHERE c.name = N'" + dbObject.Name.Replace("'", "''") + "'", reader =>
					{
						while (reader.Read())
							holders.Add(new[] { reader.GetString(0), reader.GetString(1) });
					});
				// The column's table, then each view or inline function that shows the column under its name: the modules that read the view name it too.
				List<IDbObject> tables = new List<IDbObject> { table };
				// tables grows inside the loop: a view or inline function that shows the column is
				// appended, and every module is searched again for it. Without a column, tables
				// holds only null and the modules are searched once.
				for (int read = 0; read < tables.Count; read++)
				foreach (string[] module in modules)
				{
					token.ThrowIfCancellationRequested();
					string type;
					// A schema object is not its own dependent: a module of its name is skipped,
					// matched by name alone, in any schema.
					if (!moduleTypes.TryGetValue(module[2], out type) || (converter.Compare(module[1], dbObject.Name) == 0 && table == null))
						continue;
					List<TSqlParserToken> names = identifiers[module];
					// A module that never names the table or view cannot reference its column, so
					// it is not parsed.
					if (tables[read] != null && !names.Any(name => converter.Compare(name.Text, tables[read].Name) == 0))
						continue;
					bool shows = false;
					// Lines for MatchTextLine; the Trim below also drops the '\r' of CRLF text.
					string[] lines = module[3].Split('\n');
					// A schema object's occurrences are all identifiers of its name, however
					// qualified; a column's are only those resolved to the table being read.
					List<TSqlParserToken> occurrences = (dbObject.ObjectType == "Column" ? ColumnReferences(module[3], tables[read], dbObject.Name, holders, converter, out shows) : names.Where(name => converter.Compare(name.Text, dbObject.Name) == 0)).ToList();
					// The dependent object is created only for a module with something to rename
					// or show.
					IDbObject dependent = occurrences.Count > 0 || shows ? dbObject.ConnectionSupport.CreateObjectByType(converter.Build(database, module[0], module[1]), true, false, false, null, type) : null;
					if (shows)
						tables.Add(dependent);
					foreach (TSqlParserToken name in occurrences)
					{
						entry.Dependencies.Add(new Item
						{
							RenamingOriginalObject = dbObject, DependentObject = dependent, DependentObjectText = module[3], MatchTextLine = lines[name.Line - 1].Trim(), OriginalText = name.Text,
							RenameWithText = renameWith, RenameWithNotValidatedText = newName, Token = name, Reads = tables[read],
							Address = new TextAddress(Rectangle.FromLTRB(name.Column - 1, name.Line - 1, name.Column - 1 + name.Text.Length, name.Line - 1))
						});
					}
				}
			}
			return entry;
		}

		/// <summary>
		/// The module's text naming the module as the catalog does: sp_rename leaves the old name in the text.
		/// </summary>
		internal static string NamedAsInCatalog(string text, string schema, string name, ISchemaObjectNameConverter converter)
		{
			IList<ParseError> errors;
			// Only the first statement of the first batch is looked at; text with no module header
			// there is returned unchanged.
			TSqlStatement statement = text == null ? null : (new TSql150Parser(true).Parse(new StringReader(text), out errors) as TSqlScript)?.Batches.FirstOrDefault()?.Statements.FirstOrDefault();
			SchemaObjectName header = (statement as ViewStatementBody)?.SchemaObjectName ?? (statement as ProcedureStatementBody)?.ProcedureReference.Name ?? (statement as FunctionStatementBody)?.Name ?? (statement as TriggerStatementBody)?.Name;
			// Unchanged when the header already has the module's name and, where it names a
			// schema, the module's schema.
			if (header == null || (converter.Compare(header.BaseIdentifier.Value, name) == 0 && (header.SchemaIdentifier == null || converter.Compare(header.SchemaIdentifier.Value, schema) == 0)))
				return text;
			// The whole header as written is replaced, so later offsets shift; tokens are read
			// from the result.
			return text.Remove(header.StartOffset, header.FragmentLength).Insert(header.StartOffset, converter.Build(schema, name));
		}

		/// <summary>
		/// The identifiers of a T-SQL text, plain or quoted.
		/// </summary>
		private static IEnumerable<TSqlParserToken> Identifiers(string text)
		{
			IList<ParseError> errors;
			// With quoted identifiers on, text in double quotes is read as an identifier, not a
			// string.
			return new TSql150Parser(true).GetTokenStream(new StringReader(text), out errors)
				.Where(token => token.TokenType == TSqlTokenType.Identifier || token.TokenType == TSqlTokenType.QuotedIdentifier);
		}

		/// <summary>
		/// The references of a module to a column of the table, resolved as the server resolves them: a qualifier names a source (a table, a view, a function,
		/// a derived table or a common table expression) of the nearest query that exposes it; an unqualified column is that of the nearest query
		/// with a source that has it (the <paramref name="holders"/> among tables and views). A derived table's or a common table expression's column
		/// is the table's where its select list names the column without another name. A trigger's inserted and deleted are its table.
		/// <paramref name="shows"/>: the module is a view or an inline function whose column of that name is the table's.
		/// </summary>
		private static IEnumerable<TSqlParserToken> ColumnReferences(string text, IDbObject table, string column, List<string[]> holders, ISchemaObjectNameConverter converter, out bool shows)
		{
			IList<ParseError> errors;
			TSqlFragment module = new TSql150Parser(true).Parse(new StringReader(text), out errors);
			ReferenceCollector found = new ReferenceCollector();
			module.Accept(found);
			// A name without a schema matches the table in any schema.
			Func<SchemaObjectName, bool> isTable = name => converter.Compare(name.BaseIdentifier.Value, table.Name) == 0
				&& (name.SchemaIdentifier == null || converter.Compare(name.SchemaIdentifier.Value, table.SchemaName) == 0);
			// Containment by character offsets, both ends included.
			Func<TSqlFragment, TSqlFragment, bool> contains = (outer, inner) => outer.StartOffset <= inner.StartOffset && inner.StartOffset + inner.FragmentLength <= outer.StartOffset + outer.FragmentLength;
			// The queries around a fragment, the innermost first; a source belongs to the innermost one.
			Func<TSqlFragment, IEnumerable<TSqlFragment>> around = fragment => found.Scopes.Where(query => contains(query, fragment)).OrderBy(query => query.FragmentLength);
			// Each source is keyed by the innermost query around it; a source outside any query is
			// keyed by null and never looked up.
			ILookup<TSqlFragment, TableReferenceWithAlias> sourcesOf = found.Sources.ToLookup(source => around(source).FirstOrDefault());
			Func<string, bool> isColumn = name => converter.Compare(name, column) == 0;
			// The sources of a query that a qualifier names (all of them where there is none).
			Func<TSqlFragment, string, IEnumerable<TableReferenceWithAlias>> sourcesNamed = (query, qualifier) => sourcesOf[query]
				.Where(source => qualifier == null || converter.Compare((source.Alias ?? (source as NamedTableReference)?.SchemaObject.BaseIdentifier)?.Value, qualifier) == 0);

			// Whether the column of the reference is the table's.
			bool Resolve(ColumnReferenceExpression reference)
			{
				IList<Identifier> parts = reference.MultiPartIdentifier.Identifiers;
				// The part before the column: for s.t.c or t.c the qualifier is t.
				string qualifier = parts.Count > 1 ? parts[parts.Count - 2].Value : null;
				foreach (TSqlFragment query in around(reference))
				{
					// With a qualifier, the nearest query with a source of that name decides, even
					// where no source has the column (false then). Without one, sources without
					// the column are passed over, so the reference falls to an outer query as a
					// correlated one.
					List<bool?> columns = sourcesNamed(query, qualifier).Select(Has).Where(has => qualifier != null || has != null).ToList();
					if (columns.Count > 0)
						return columns.Contains(true);
				}
				// A column for which no source was found is not counted.
				return false;
			}

			// Whether a source has the column (null where it has none), and whether that column is the table's.
			bool? Has(TableReferenceWithAlias source)
			{
				// A derived table, a VALUES list or a function with a column list has the columns it lists.
				IList<Identifier> columns = (source as TableReferenceWithAliasAndColumns)?.Columns ?? new List<Identifier>();
				// The name of a table, view or table-valued function; a derived table has none.
				SchemaObjectName name = (source as NamedTableReference)?.SchemaObject ?? (source as SchemaObjectFunctionTableReference)?.SchemaObject;
				if (name == null || columns.Count > 0)
					return Exposed((source as QueryDerivedTable)?.QueryExpression, columns);
				// A common table expression of that name before it, not its own (recursive) reference.
				CommonTableExpression common = name.SchemaIdentifier == null ? found.CommonTableExpressions.LastOrDefault(cte => converter.Compare(cte.ExpressionName.Value, name.BaseIdentifier.Value) == 0
					&& cte.StartOffset < source.StartOffset && !contains(cte, source)) : null;
				if (common != null)
					return Exposed(common.QueryExpression, common.Columns);
				// A trigger's inserted and deleted are its table.
				if (found.TriggerTable != null && name.SchemaIdentifier == null && new[] { "inserted", "deleted" }.Any(rows => converter.Compare(name.BaseIdentifier.Value, rows) == 0))
					name = found.TriggerTable;
				if (isTable(name))
					return true;
				// A table or view the catalog lists with a column of that name has it, but as
				// another table's (false). Any other source is taken to have no such column
				// (null).
				return holders.Any(holder => converter.Compare(holder[1], name.BaseIdentifier.Value) == 0
					&& (name.SchemaIdentifier == null || converter.Compare(holder[0], name.SchemaIdentifier.Value) == 0)) ? false : (bool?)null;
			}

			// Whether a derived table's or a common table expression's query has the column, by its column list or its (first) select list.
			bool? Exposed(QueryExpression expression, IList<Identifier> names)
			{
				// A listed name equal to the column counts as not the table's; positions in the
				// list are not followed.
				if (names.Count > 0)
					return names.Any(name => isColumn(name.Value)) ? false : (bool?)null;
				// Of a UNION, EXCEPT or INTERSECT, the first query's select list names the
				// columns.
				while (expression is BinaryQueryExpression || expression is QueryParenthesisExpression)
					expression = (expression as BinaryQueryExpression)?.FirstQueryExpression ?? ((QueryParenthesisExpression)expression).QueryExpression;
				foreach (SelectElement element in (expression as QuerySpecification)?.SelectElements ?? new List<SelectElement>())
				{
					SelectScalarExpression scalar = element as SelectScalarExpression;
					IList<Identifier> parts = (scalar?.Expression as ColumnReferenceExpression)?.MultiPartIdentifier?.Identifiers;
					SelectStarExpression star = element as SelectStarExpression;
					// Aliased to the column's name, the query's column of that name is an
					// expression's, not the table's.
					if (scalar?.ColumnName != null && isColumn(scalar.ColumnName.Value))
						return false;
					// An unaliased reference keeps its column's name, so it is resolved where it
					// stands.
					if (scalar?.ColumnName == null && parts != null && isColumn(parts[parts.Count - 1].Value))
						return Resolve((ColumnReferenceExpression)scalar.Expression);
					// A star shows the columns of its sources (only those named by its qualifier);
					// the first source that has the column decides.
					bool? starred = star == null ? null : sourcesNamed(expression, star.Qualifier?.Identifiers.Last().Value).Select(Has).FirstOrDefault(has => has != null);
					if (starred != null)
						return starred;
				}
				return null;
			}

			List<TSqlParserToken> references = new List<TSqlParserToken>();
			foreach (ColumnReferenceExpression reference in found.Columns)
			{
				IList<Identifier> parts = reference.MultiPartIdentifier?.Identifiers;
				// The last part is the column; its token, found by index in the stream, carries
				// the offset that AlterText replaces.
				if (parts != null && isColumn(parts[parts.Count - 1].Value) && Resolve(reference))
					references.Add(module.ScriptTokenStream[parts[parts.Count - 1].FirstTokenIndex]);
			}
			// A view's column list, where it has one, names what it shows; an inline function is
			// checked with no list.
			shows = found.View != null ? Exposed(found.View.SelectStatement.QueryExpression, found.View.Columns) == true
				: found.Function != null && Exposed(found.Function.SelectStatement.QueryExpression, new List<Identifier>()) == true;
			return references;
		}

		/// <summary>
		/// Collects the parts of a parsed module; the base visitor still walks into the children of
		/// each visited node.
		/// </summary>
		private class ReferenceCollector : TSqlFragmentVisitor
		{
			public readonly List<TSqlFragment> Scopes = new List<TSqlFragment>();

			public readonly List<TableReferenceWithAlias> Sources = new List<TableReferenceWithAlias>();

			public readonly List<CommonTableExpression> CommonTableExpressions = new List<CommonTableExpression>();

			public readonly List<ColumnReferenceExpression> Columns = new List<ColumnReferenceExpression>();

			public SchemaObjectName TriggerTable;

			public ViewStatementBody View;

			public SelectFunctionReturnType Function;

			/// <summary>
			/// Query specifications and data modification specifications are the scopes that
			/// sources belong to.
			/// </summary>
			public override void Visit(QuerySpecification node) => Scopes.Add(node);

			public override void Visit(DataModificationSpecification node) => Scopes.Add(node);

			public override void Visit(TableReferenceWithAlias node) => Sources.Add(node);

			public override void Visit(CommonTableExpression node) => CommonTableExpressions.Add(node);

			public override void Visit(ColumnReferenceExpression node) => Columns.Add(node);

			/// <summary>
			/// The trigger's table, so that inserted and deleted resolve to it.
			/// </summary>
			public override void Visit(TriggerStatementBody node) => TriggerTable = node.TriggerObject.Name;

			public override void Visit(ViewStatementBody node) => View = node;

			public override void Visit(SelectFunctionReturnType node) => Function = node;
		}

		private static string GenerateScript(IList<IDbObjectRefactorEntry> entries, CancellationToken token)
		{
			StringBuilder script = new StringBuilder();
			// The columns of a table share its script, which is written once.
			HashSet<GetScriptAction> written = new HashSet<GetScriptAction>();
			foreach (IDbObjectRefactorEntry entry in entries)
			{
				token.ThrowIfCancellationRequested();
				// A null getter renames the object with sp_rename. A getter already written
				// (another column of the same table) is skipped, since HashSet.Add returns false
				// for it.
				if (entry.MainItem.PerformRenaming && (entry.MainObjectScriptGetter == null || written.Add(entry.MainObjectScriptGetter)))
					AppendBatch(script, entry.MainObjectScriptGetter != null ? entry.MainObjectScriptGetter() : RenameScript(entry.MainItem));
			}
			// A module that names several renamed objects (a table's columns) is altered once, with all of them,
			// after the views and functions that it reads among those altered.
			List<IGrouping<string, Item>> modules = entries.SelectMany(entry => entry.Dependencies).OfType<Item>().Where(item => item.PerformRenaming).GroupBy(item => item.DependentObject.FullName).ToList();
			while (modules.Count > 0)
			{
				// The first module that reads no module still waiting, so a view is altered to
				// show the new name before the modules that read it.
				IGrouping<string, Item> module = modules.First(next => !next.Any(item => modules.Any(other => other != next && other.Key == item.Reads?.FullName)));
				modules.Remove(module);
				// The items of one module share its text.
				AppendBatch(script, AlterText(module.First().DependentObjectText, module.ToList()));
			}
			return script.ToString();
		}

		private static void AppendBatch(StringBuilder script, string batch)
		{
			// Each batch ends on its own line followed by GO, so the next ALTER starts a batch of
			// its own.
			script.Append(batch.TrimEnd()).AppendLine().AppendLine("GO");
		}

		/// <summary>
		/// sp_rename of the object: schema objects by their schema-qualified name, parts (columns, indexes) by their table's.
		/// </summary>
		private static string RenameScript(IDbObjectRefactorItem item)
		{
			IDbObject dbObject = item.RenamingOriginalObject;
			bool part = !(dbObject.OwnerObject == null || dbObject.OwnerObject is DbDatabase);
			// Unquoted names joined by dots, e.g. dbo.Person.Name for the column Name of
			// dbo.Person.
			string name = part ? dbObject.OwnerObject.SchemaName + "." + dbObject.OwnerObject.Name + "." + dbObject.Name : dbObject.SchemaName + "." + dbObject.Name;
			// sp_rename's third argument for columns and indexes; other objects go without it.
			string kind = dbObject.ObjectType == "Column" ? ", 'COLUMN'" : dbObject.ObjectType.EndsWith("Index", StringComparison.Ordinal) ? ", 'INDEX'" : string.Empty;
			// Quotes are doubled for the N'' literals: a new name a'b is written N'a''b'.
			return "EXEC sp_rename N'" + name.Replace("'", "''") + "', N'" + item.RenameWithNotValidatedText.Replace("'", "''") + "'" + kind;
		}

		/// <summary>
		/// The module's text as an ALTER, with the renamed occurrences replaced (from the last, so that offsets hold).
		/// </summary>
		private static string AlterText(string text, List<Item> items)
		{
			StringBuilder altered = new StringBuilder(text);
			// Replaced from the last offset back, so earlier offsets stay valid. With "Id" at 10
			// and at 40 renamed to "PersonId", replacing at 10 first would move the second to 46.
			foreach (Item item in items.OrderByDescending(item => item.Token.Offset))
				altered.Remove(item.Token.Offset, item.Token.Text.Length).Insert(item.Token.Offset, item.RenameWithText);
			IList<ParseError> errors;
			IList<TSqlParserToken> tokens = new TSql150Parser(true).GetTokenStream(new StringReader(altered.ToString()), out errors);
			// Comments and strings are other token types, so a CREATE inside them is not taken.
			TSqlParserToken create = tokens.FirstOrDefault(token => token.TokenType == TSqlTokenType.Create);
			// A CREATE OR ALTER header already alters the module.
			bool orAlter = create != null && tokens.Skip(tokens.IndexOf(create) + 1).FirstOrDefault(token => token.TokenType != TSqlTokenType.WhiteSpace
				&& token.TokenType != TSqlTokenType.SingleLineComment && token.TokenType != TSqlTokenType.MultilineComment)?.TokenType == TSqlTokenType.Or;
			// Text with no CREATE is returned as it is.
			return create == null || orAlter ? altered.ToString() : altered.Remove(create.Offset, create.Text.Length).Insert(create.Offset, "ALTER").ToString();
		}
	}
}
