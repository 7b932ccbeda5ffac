// Stand-in for SQL Server (no server can run here): translates a parsed T-SQL fragment to SQLite SQL by re-emitting its
// tokens, with replacements for the nodes SQLite does not understand (names, TOP, CONVERT, catalog functions, ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>
    /// Translates a parsed T-SQL fragment into SQLite text. The Translator constructor visits the
    /// fragment once and registers deferred renderers, keyed by each replaced node's first token.
    /// Render then re-emits the tokens, taking at each position the widest registered replacement
    /// that fits the range and is not already rendering, so nested replacements recurse through
    /// Render. Names supplies the quoting and name-splitting that these renderers share.
    /// </summary>
    static class Names
    {
        public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
        public static string Bracket(string name) => "[" + name.Replace("]", "]]") + "]";
        public static string Literal(object value) => value == null ? "NULL" : "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";

        // Splits 'db.[schema].name' into its parts, removing brackets and quotes.
        public static List<string> Split(string name)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            for (var i = 0; i < name.Length; i++)
            {
                var c = name[i];
                if (c == '[' || c == '"')
                {
                    var close = c == '[' ? ']' : '"';
                    for (i++; i < name.Length; i++)
                    {
                        if (name[i] == close && i + 1 < name.Length && name[i + 1] == close) { current.Append(close); i++; }
                        else if (name[i] == close) break;
                        else current.Append(name[i]);
                    }
                }
                else if (c == '.') { parts.Add(current.ToString()); current.Clear(); }
                else current.Append(c);
            }
            parts.Add(current.ToString().Trim());
            return parts;
        }
    }

    sealed class Translator : TSqlFragmentVisitor
    {
        readonly Executor executor;
        readonly Dictionary<int, List<(int Last, Func<string> Render)>> replacements = new Dictionary<int, List<(int, Func<string>)>>();
        readonly HashSet<Func<string>> active = new HashSet<Func<string>>();
        readonly HashSet<string> commonTableExpressions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public readonly HashSet<string> Databases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        IList<TSqlParserToken> tokens;
        public const string UnnamedColumn = "$unnamed";

        // Visits the fragment (collecting replacements and referenced databases); Render then emits the SQLite text.
        public Translator(Executor executor, TSqlFragment fragment, IDictionary<string, Func<string>> arguments = null)
        {
            this.executor = executor;
            this.arguments = arguments;
            tokens = fragment.ScriptTokenStream;
            fragment.Accept(this);
        }

        public string Render(TSqlFragment fragment) => fragment == null ? "" : Render(fragment.FirstTokenIndex, fragment.LastTokenIndex);

        string Render(int first, int last)
        {
            var text = new StringBuilder();
            for (var i = first; i <= last; i++)
            {
                if (replacements.TryGetValue(i, out var candidates))
                {
                    var replacement = candidates.Where(r => r.Last <= last && !active.Contains(r.Render)).OrderByDescending(r => r.Last).FirstOrDefault();
                    if (replacement.Render != null)
                    {
                        active.Add(replacement.Render);
                        text.Append(' ').Append(replacement.Render()).Append(' ');
                        active.Remove(replacement.Render);
                        i = replacement.Last;
                        continue;
                    }
                }
                var token = tokens[i];
                switch (token.TokenType)
                {
                    case TSqlTokenType.SingleLineComment: case TSqlTokenType.MultilineComment: text.Append(' '); break;
                    case TSqlTokenType.UnicodeStringLiteral: text.Append(token.Text.Substring(1)); break;
                    case TSqlTokenType.HexLiteral: text.Append("X'").Append(token.Text.Length % 2 == 1 ? "0" : "").Append(token.Text.Substring(2)).Append('\''); break;
                    default: text.Append(token.Text); break;
                }
            }
            return text.ToString();
        }

        void Replace(TSqlFragment fragment, Func<string> render) => Replace(fragment.FirstTokenIndex, fragment.LastTokenIndex, render);

        void Replace(int first, int last, Func<string> render)
        {
            if (!replacements.TryGetValue(first, out var list)) replacements[first] = list = new List<(int, Func<string>)>();
            list.Add((last, render));
        }

        // The SQLite name of a table, view or catalog view: "schema.name" in the database's SQLite connection.
        public string TableName(SchemaObjectName name)
        {
            var baseName = name.BaseIdentifier.Value;
            if (name.SchemaIdentifier == null && commonTableExpressions.Contains(baseName)) return Names.Bracket(baseName);
            if (name.SchemaIdentifier == null && executor.Session.TriggerDepth > 0 && (baseName.Equals("inserted", StringComparison.OrdinalIgnoreCase) || baseName.Equals("deleted", StringComparison.OrdinalIgnoreCase)))
                return "temp." + Names.Quote(baseName.ToLowerInvariant() + "$" + executor.Session.TriggerDepth);
            var schema = name.SchemaIdentifier?.Value ?? "dbo";
            return Names.Quote(schema + "." + baseName);
        }

        // A user function's parameters, in its inlined body, are its call's arguments.
        readonly IDictionary<string, Func<string>> arguments;
        public override void Visit(VariableReference node) { if (arguments != null && arguments.TryGetValue(node.Name, out var argument)) Replace(node, argument); }

        // A user function's call is its query (inline table-valued) or its RETURN expression (scalar), with the call's arguments.
        string Inline(FunctionStatementBody function, TSqlFragment body, IList<ScalarExpression> values)
        {
            if (values.Count != function.Parameters.Count)
                throw values.Count > function.Parameters.Count ? new SqlServerException($"Procedure or function {function.Name.BaseIdentifier.Value} has too many arguments specified.", 8144)
                    : new SqlServerException($"An insufficient number of arguments were supplied for the procedure or function {function.Name.BaseIdentifier.Value}.", 313);
            if (body == null) throw new SqlServerException($"Only a scalar function whose body is a RETURN is run by the stand-in SQL Server ('{function.Name.BaseIdentifier.Value}').");
            var parameters = function.Parameters.Select((p, i) => (p.VariableName.Value, (Func<string>)(() => "(" + Render(values[i]) + ")"))).ToDictionary(p => p.Item1, p => p.Item2, StringComparer.OrdinalIgnoreCase);
            return "(" + new Translator(executor, body, parameters).Render(body) + ")";
        }

        public override void Visit(CommonTableExpression node) => commonTableExpressions.Add(node.ExpressionName.Value);

        public override void Visit(NamedTableReference node)
        {
            var name = node.SchemaObject;
            if (name.DatabaseIdentifier != null) Databases.Add(name.DatabaseIdentifier.Value);
            else if (name.SchemaIdentifier != null && Catalog.ServerViews.Contains(name.SchemaIdentifier.Value + "." + name.BaseIdentifier.Value)) Databases.Add("master");
            Replace(node, () => TableName(name) + " AS " + Names.Bracket(node.Alias?.Value ?? name.BaseIdentifier.Value));
        }

        // A derived table's column list names its query's columns (SQLite has no such list): the query becomes a common
        // table expression of those columns, of the derived table's name.
        public override void Visit(QueryDerivedTable node) { if (node.Columns.Count > 0) Replace(node, () => DerivedTable(node, Render(node.QueryExpression))); }
        public override void Visit(InlineDerivedTable node) => Replace(node, () => DerivedTable(node, "VALUES " + string.Join(", ", node.RowValues.Select(Render))));

        string DerivedTable(TableReferenceWithAliasAndColumns node, string query)
        {
            var alias = Names.Bracket(node.Alias.Value);
            return $"(WITH {alias} ({string.Join(", ", node.Columns.Select(c => Names.Bracket(c.Value)))}) AS ({query}) SELECT * FROM {alias}) AS {alias}";
        }

        public override void Visit(ColumnReferenceExpression node)
        {
            var parts = node.MultiPartIdentifier?.Identifiers;
            if (parts != null && parts.Count >= 3) Replace(node, () => string.Join(".", parts.Skip(parts.Count - 2).Select(p => Names.Bracket(p.Value))));
        }

        // SELECT expr ... FOR XML PATH('') concatenates the values: group_concat over the query without the FOR clause.
        readonly HashSet<SelectElement> concatenated = new HashSet<SelectElement>();
        const string ConcatenatedColumn = "$concatenated";

        public override void Visit(QuerySpecification node)
        {
            if (node.ForClause is XmlForClause xml)
            {
                if (node.SelectElements.Count != 1 || !xml.Options.Any(o => o.OptionKind == XmlForClauseOptions.Path && (o.Value == null || o.Value.Value == "")))
                    throw new SqlServerException("FOR XML is supported by the stand-in SQL Server only as single-column FOR XML PATH('') concatenation.");
                concatenated.Add(node.SelectElements[0]);
                var forKeyword = node.ForClause.FirstTokenIndex;
                while (forKeyword > node.FirstTokenIndex && tokens[forKeyword].TokenType != TSqlTokenType.For) forKeyword--;
                Replace(forKeyword, node.LastTokenIndex, () => "");
                // Named columns become elements (<name>value</name>); without TYPE the text is XML-escaped.
                var element = node.SelectElements[0] is SelectScalarExpression { ColumnName: { } alias } ? alias.Value
                    : node.SelectElements[0] is SelectScalarExpression { Expression: ColumnReferenceExpression reference } ? reference.MultiPartIdentifier.Identifiers.Last().Value : null;
                if (element == "text()" || element == "*" || element == "") element = null;
                var value = $"\"{ConcatenatedColumn}\"";
                if (!xml.Options.Any(o => o.OptionKind == XmlForClauseOptions.Type)) value = $"replace(replace(replace({value}, '&', '&amp;'), '<', '&lt;'), '>', '&gt;')";
                if (element != null) value = $"'<{element}>' || {value} || '</{element}>'";
                Replace(node, () => $"SELECT group_concat({value}, '') FROM ({Render(node)})");
                if (node.SelectElements[0] is SelectScalarExpression { Expression: ColumnReferenceExpression column })
                    Replace(column, () => string.Join(".", column.MultiPartIdentifier.Identifiers.Select(i => Names.Bracket(i.Value))) + $" AS \"{ConcatenatedColumn}\"");
            }
            if (node.TopRowFilter != null)
            {
                var top = node.TopRowFilter;
                Replace(top, () => "");
                if (top.Percent && !(top.Expression is IntegerLiteral all && all.Value == "100") && !(top.Expression is ParenthesisExpression { Expression: IntegerLiteral hundred } && hundred.Value == "100"))
                    throw new SqlServerException("TOP ... PERCENT (other than 100 PERCENT) is not supported by the stand-in SQL Server.");
                // WITH TIES is not checked, so only the given number of rows is kept, while SQL
                // Server also returns the rows that tie with the last one on the ORDER BY.
                if (!top.Percent) Replace(node, () => Render(node) + " LIMIT " + Render(top.Expression));
            }
            else if (node.OffsetClause != null)
            {
                Replace(node.OffsetClause, () => "");
                Replace(node, () => Render(node) + " LIMIT " + (node.OffsetClause.FetchExpression == null ? "-1" : Render(node.OffsetClause.FetchExpression)) + " OFFSET " + Render(node.OffsetClause.OffsetExpression));
            }
            // SQL Server itself accepts a WHERE on a SELECT without FROM, as in SELECT 1 WHERE 1 =
            // 1; this stub rejects it.
            if (node.FromClause == null && node.WhereClause != null) throw new SqlServerException("A SELECT without FROM cannot have a WHERE clause in the stand-in.");
        }

        // ScriptDom's ExistsPredicate covers only the subquery's tokens, not the EXISTS keyword before them: the same
        // replacement is registered from the keyword (when rendering includes it) and from the subquery.
        public override void Visit(ExistsPredicate node)
        {
            Func<string> render = () => "EXISTS " + Render(node.Subquery);
            Replace(node, render);
            var keyword = node.FirstTokenIndex - 1;
            while (keyword >= 0 && tokens[keyword].TokenType == TSqlTokenType.WhiteSpace) keyword--;
            if (keyword >= 0 && tokens[keyword].TokenType == TSqlTokenType.Exists) Replace(keyword, node.LastTokenIndex, render);
        }

        public override void Visit(SelectScalarExpression node)
        {
            if (concatenated.Contains(node)) Replace(node, () => Render(node.Expression) + $" AS \"{ConcatenatedColumn}\"");
            else if (node.ColumnName != null) Replace(node, () => Render(node.Expression) + " AS " + Names.Bracket(node.ColumnName.Value));
            else if (!(node.Expression is ColumnReferenceExpression)) Replace(node, () => Render(node.Expression) + " AS " + Names.Bracket(UnnamedColumn));
        }

        public override void Visit(SqlDataTypeReference node) => Replace(node, () => SqliteCastType(node.SqlDataTypeOption));

        static string SqliteCastType(SqlDataTypeOption type)
        {
            switch (type)
            {
                case SqlDataTypeOption.Int: case SqlDataTypeOption.BigInt: case SqlDataTypeOption.SmallInt: case SqlDataTypeOption.TinyInt: case SqlDataTypeOption.Bit: return "INTEGER";
                case SqlDataTypeOption.Float: case SqlDataTypeOption.Real: return "REAL";
                case SqlDataTypeOption.Decimal: case SqlDataTypeOption.Numeric: case SqlDataTypeOption.Money: case SqlDataTypeOption.SmallMoney: return "NUMERIC";
                case SqlDataTypeOption.Binary: case SqlDataTypeOption.VarBinary: case SqlDataTypeOption.Image: return "BLOB";
                default: return "TEXT";
            }
        }

        /// <summary>
        /// The style argument of CONVERT is not rendered, so the date and number formats that a
        /// style selects in SQL Server are not applied here.
        /// </summary>
        public override void Visit(ConvertCall node) => Replace(node, () => $"CAST({Render(node.Parameter)} AS {Render(node.DataType)})");
        /// <summary>
        /// TRY_CONVERT and TRY_CAST become a plain CAST, while in SQL Server they return NULL
        /// instead of raising an error where the conversion fails.
        /// </summary>
        public override void Visit(TryConvertCall node) => Replace(node, () => $"CAST({Render(node.Parameter)} AS {Render(node.DataType)})");
        public override void Visit(TryCastCall node) => Replace(node, () => $"CAST({Render(node.Parameter)} AS {Render(node.DataType)})");
        public override void Visit(LeftFunctionCall node) => Replace(node, () => $"substr({Render(node.Parameters[0])}, 1, {Render(node.Parameters[1])})");
        public override void Visit(RightFunctionCall node) => Replace(node, () => $"substr({Render(node.Parameters[0])}, -({Render(node.Parameters[1])}))");

        /// <summary>
        /// USER and CURRENT_USER always give 'dbo', and SESSION_USER, like SYSTEM_USER, gives the
        /// login, whereas SQL Server gives the current database user's name for USER, CURRENT_USER
        /// and SESSION_USER.
        /// </summary>
        public override void Visit(ParameterlessCall node) => Replace(node, () =>
            node.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "TSQL_GETDATE()"
            : node.ParameterlessCallType == ParameterlessCallType.CurrentUser || node.ParameterlessCallType == ParameterlessCallType.User ? "'dbo'"
            : Names.Literal(executor.Session.Login));

        public override void Visit(GlobalVariableExpression node) => Replace(node, () =>
        {
            switch (node.Name.ToUpperInvariant())
            {
                case "@@VERSION": return Names.Literal(executor.Server.Version);
                case "@@SERVERNAME": return Names.Literal(executor.Server.Name);
                case "@@IDENTITY": return "TSQL_SCOPE_IDENTITY()";
                case "@@ROWCOUNT": return executor.Session.RowCount.ToString(CultureInfo.InvariantCulture);
                // @@SPID is 52 for every session, and @@LANGUAGE, @@DATEFIRST, @@LOCK_TIMEOUT,
                // @@TEXTSIZE and @@OPTIONS below are fixed values that the matching SET statements
                // do not change, unlike in SQL Server.
                case "@@SPID": return "52";
                case "@@LANGUAGE": return "'us_english'";
                case "@@MAX_PRECISION": return "38";
                case "@@MICROSOFTVERSION": return "218107809";
                case "@@SERVICENAME": return "'MSSQLSERVER'";
                case "@@LOCK_TIMEOUT": return "-1";
                case "@@TEXTSIZE": return "2147483647";
                case "@@DATEFIRST": return "7";
                case "@@OPTIONS": return "5496";
                // In SQL Server these report the nesting depth and the running module's id inside
                // procedures and triggers; here they are 0 even there.
                case "@@NESTLEVEL": case "@@PROCID": return "0";
                case "@@TRANCOUNT": return executor.Session.TransactionCount.ToString(CultureInfo.InvariantCulture);
                // Always 0 here, whereas SQL Server gives the previous statement's error number
                // and the outcome of the last FETCH.
                case "@@ERROR": case "@@FETCH_STATUS": return "0";
                default: throw new SqlServerException($"Must declare the scalar variable \"{node.Name}\".", 137);
            }
        });

        // T-SQL's + concatenates strings and adds numbers: known strings use ||, numeric literals keep +, and other
        // operands (columns, parameters) go through STANDIN_ADD, which decides on the values.
        public override void Visit(BinaryExpression node)
        {
            if (node.BinaryExpressionType != BinaryExpressionType.Add) return;
            if (IsString(node.FirstExpression) || IsString(node.SecondExpression))
                Replace(node, () => $"({Render(node.FirstExpression)} || {Render(node.SecondExpression)})");
            else if (!IsNumber(node.FirstExpression) && !IsNumber(node.SecondExpression))
                Replace(node, () => $"TSQL_STANDIN_ADD({Render(node.FirstExpression)}, {Render(node.SecondExpression)})");
        }

        static bool IsNumber(ScalarExpression expression) =>
            expression is IntegerLiteral || expression is NumericLiteral || expression is MoneyLiteral || expression is ParenthesisExpression parenthesis && IsNumber(parenthesis.Expression)
            || expression is UnaryExpression unary && IsNumber(unary.Expression);

        static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "OBJECT_NAME", "SCHEMA_NAME", "TYPE_NAME", "COL_NAME", "DB_NAME", "USER_NAME", "SUSER_SNAME", "SUSER_NAME", "QUOTENAME", "UPPER", "LOWER",
            "LTRIM", "RTRIM", "TRIM", "SUBSTRING", "REPLACE", "REPLICATE", "SPACE", "CONCAT", "STUFF", "REVERSE", "OBJECT_SCHEMA_NAME", "NEWID", "FORMAT", "PARSENAME", "OBJECT_DEFINITION",
        };

        public static bool IsString(ScalarExpression expression)
        {
            switch (expression)
            {
                case StringLiteral _: return true;
                case ParenthesisExpression parenthesis: return IsString(parenthesis.Expression);
                case BinaryExpression binary: return binary.BinaryExpressionType == BinaryExpressionType.Add && (IsString(binary.FirstExpression) || IsString(binary.SecondExpression));
                case FunctionCall call: return StringFunctions.Contains(call.FunctionName.Value);
                case LeftFunctionCall _: case RightFunctionCall _: return true;
                case CastCall cast: return SqliteCastType((cast.DataType as SqlDataTypeReference)?.SqlDataTypeOption ?? SqlDataTypeOption.NVarChar) == "TEXT";
                case ConvertCall convert: return SqliteCastType((convert.DataType as SqlDataTypeReference)?.SqlDataTypeOption ?? SqlDataTypeOption.NVarChar) == "TEXT";
                default: return false;
            }
        }

        // T-SQL functions implemented as SQLite functions (Functions.cs), registered as TSQL_<name>.
        static readonly HashSet<string> RegisteredFunctions = new HashSet<string>(typeof(Translator).Assembly.GetTypes()
            .Select(t => t.GetCustomAttributes(typeof(Mono.Data.Sqlite.SqliteFunctionAttribute), false).Cast<Mono.Data.Sqlite.SqliteFunctionAttribute>().FirstOrDefault()?.Name)
            .Where(n => n != null && n.StartsWith("TSQL_") && !n.StartsWith("TSQL_STANDIN_")).Select(n => n.Substring(5)), StringComparer.OrdinalIgnoreCase);

        // UPDATE(column) in a trigger: whether the statement that fired it set the column (INSERT sets all).
        public override void Visit(UpdateCall node) => Replace(node, () =>
            executor.Session.UpdatedColumns == null || executor.Session.UpdatedColumns.Contains(node.Identifier.Value, StringComparer.OrdinalIgnoreCase) ? "1" : "0");

        public override void Visit(LikePredicate node) => Replace(node, () =>
            $"TSQL_STANDIN_LIKE({Render(node.SecondExpression)}, {Render(node.FirstExpression)}{(node.EscapeExpression == null ? "" : ", " + Render(node.EscapeExpression))}) = {(node.NotDefined ? 0 : 1)}");

        public override void Visit(FunctionCall node)
        {
            var name = node.FunctionName.Value.ToUpperInvariant();
            if (node.CallTarget == null && RegisteredFunctions.Contains(name)) Replace(node.FunctionName, () => "TSQL_" + name);
            var arguments = node.Parameters;
            string Argument(int index) => index < arguments.Count ? Render(arguments[index]) : "NULL";
            // Catalog lookups read the "lookup$..." views, whose prefixed column names cannot capture the arguments' columns.
            string Lookup(string column, string table, string condition) => $"(SELECT {column} FROM \"lookup${table}\" WHERE {condition})";
            string ObjectProperty(string property)
            {
                switch (property.ToLowerInvariant())
                {
                    case "istable": case "isusertable": return "lookup_type = 'U'";
                    case "isview": return "lookup_type = 'V'";
                    case "isprocedure": return "lookup_type = 'P'";
                    case "istrigger": return "lookup_type = 'TR'";
                    case "isprimarykey": return "lookup_type = 'PK'";
                    case "isuniquecnst": return "lookup_type = 'UQ'";
                    case "ischeckcnst": return "lookup_type = 'C'";
                    case "isdefaultcnst": return "lookup_type = 'D'";
                    case "isforeignkey": return "lookup_type = 'F'";
                    case "isconstraint": return "lookup_type IN ('PK', 'UQ', 'C', 'D', 'F')";
                    case "ismsshipped": case "issystemtable": return "lookup_is_ms_shipped = 1";
                    case "execistriggerdisabled": case "cnstisdisabled": return "lookup_is_disabled = 1";
                    case "cnstisnottrusted": return "lookup_is_not_trusted = 1";
                    case "execisinserttrigger": return "EXISTS (SELECT 1 FROM \"sys.trigger_events\" e WHERE e.object_id = lookup_object_id AND e.type = 1)";
                    case "execisupdatetrigger": return "EXISTS (SELECT 1 FROM \"sys.trigger_events\" e WHERE e.object_id = lookup_object_id AND e.type = 2)";
                    case "execisdeletetrigger": return "EXISTS (SELECT 1 FROM \"sys.trigger_events\" e WHERE e.object_id = lookup_object_id AND e.type = 3)";
                    case "execisaftertrigger": return "lookup_type = 'TR' AND lookup_is_instead_of_trigger = 0";
                    case "execisinsteadoftrigger": return "lookup_type = 'TR' AND lookup_is_instead_of_trigger = 1";
                    case "ownerid": case "schemaid": return null;
                    case "tablehasprimarykey": return "EXISTS (SELECT 1 FROM \"sys.objects$\" k WHERE k.parent_object_id = lookup_object_id AND k.type = 'PK')";
                    case "tablehasidentity": return "EXISTS (SELECT 1 FROM \"sys.columns$\" c WHERE c.object_id = lookup_object_id AND c.is_identity = 1)";
                    case "tablehasclustindex": return "EXISTS (SELECT 1 FROM \"sys.indexes$\" i WHERE i.object_id = lookup_object_id AND i.index_id = 1)";
                    case "isindexed": case "tablehasindex": return "EXISTS (SELECT 1 FROM \"sys.indexes$\" i WHERE i.object_id = lookup_object_id AND i.index_id > 0)";
                    case "isschemabound": return "EXISTS (SELECT 1 FROM \"sys.sql_modules\" m WHERE m.object_id = lookup_object_id AND m.is_schema_bound = 1)";
                    default: return "NULL";
                }
            }
            string ColumnProperty(string property)
            {
                switch (property.ToLowerInvariant())
                {
                    case "allowsnull": return "lookup_is_nullable";
                    case "isidentity": return "lookup_is_identity";
                    case "iscomputed": return "lookup_is_computed";
                    case "precision": return "lookup_precision";
                    case "scale": return "lookup_scale";
                    case "columnid": return "lookup_column_id";
                    case "isrowguidcol": return "lookup_is_rowguidcol";
                    case "charmaxlen": return "CASE WHEN lookup_system_type_id IN (231, 239) AND lookup_max_length > 0 THEN lookup_max_length / 2 ELSE lookup_max_length END";
                    default: return "NULL";
                }
            }
            string LiteralArgument(int index) => index < arguments.Count && arguments[index] is StringLiteral literal ? literal.Value : null;
            const string ObjectByName = "(SELECT lookup_object_id FROM \"lookup$objects\" JOIN \"lookup$schemas\" ON lookup_schema_id = lookup_object_schema_id WHERE lookup_object_name = TSQL_PARSENAME({0}, 1) AND lookup_schema_name = coalesce(TSQL_PARSENAME({0}, 2), 'dbo') AND (TSQL_PARSENAME({0}, 3) IS NULL OR TSQL_PARSENAME({0}, 3) = TSQL_DB_NAME()){1})";

            switch (name)
            {
                case "VALUE" when node.CallTarget is ExpressionCallTarget { Expression: ScalarSubquery subquery }:
                    Replace(node, () => Render(subquery));
                    return;
                case "ISNULL": Replace(node, () => $"ifnull({Argument(0)}, {Argument(1)})"); break;
                case "COUNT_BIG": Replace(node, () => Render(node).Replace(node.FunctionName.Value, "count")); break;
                case "STRING_AGG": Replace(node, () => $"group_concat({Argument(0)}, {Argument(1)})"); break;
                // DATENAME is sent to the same function as DATEPART with the same arguments, while
                // in SQL Server DATENAME returns text, such as a month's name rather than its
                // number.
                case "DATEADD": case "DATEDIFF": case "DATEPART": case "DATENAME":
                    Replace(node, () => $"TSQL_{(name == "DATENAME" ? "DATEPART" : name)}({Names.Literal(Render(arguments[0]).Trim())}, {string.Join(", ", arguments.Skip(1).Select(Render))})");
                    break;
                case "OBJECT_ID":
                    Replace(node, () =>
                    {
                        // A literal name in another database is looked up there now (the query runs in one database).
                        var parts = arguments[0] is StringLiteral literal ? Names.Split(literal.Value) : null;
                        if (parts?.Count == 3 && parts[0] != "" && !string.Equals(parts[0], executor.Target.Name, StringComparison.OrdinalIgnoreCase))
                            return executor.Server.HasDatabase(parts[0]) && executor.FindObject(executor.Server.Database(parts[0]), parts[1] == "" ? "dbo" : parts[1], parts[2]) is long id
                                ? id.ToString(CultureInfo.InvariantCulture) : "NULL";
                        return string.Format(ObjectByName, Argument(0), arguments.Count > 1 ? $" AND lookup_type = trim({Argument(1)})" : "");
                    });
                    break;
                case "OBJECT_DEFINITION":
                    Replace(node, () => $"coalesce({Lookup("lookup_module_definition", "modules", $"lookup_module_object_id = {Argument(0)}")}, {Lookup("lookup_definition", "objects", $"lookup_object_id = {Argument(0)}")})");
                    break;
                case "OBJECT_NAME": Replace(node, () => Lookup("lookup_object_name", "objects", $"lookup_object_id = {Argument(0)}")); break;
                case "OBJECT_SCHEMA_NAME":
                    Replace(node, () => $"(SELECT lookup_schema_name FROM \"lookup$objects\" JOIN \"lookup$schemas\" ON lookup_schema_id = lookup_object_schema_id WHERE lookup_object_id = {Argument(0)})");
                    break;
                case "SCHEMA_NAME": Replace(node, () => arguments.Count == 0 ? "'dbo'" : Lookup("lookup_schema_name", "schemas", $"lookup_schema_id = {Argument(0)}")); break;
                case "SCHEMA_ID": Replace(node, () => arguments.Count == 0 ? "1" : Lookup("lookup_schema_id", "schemas", $"lookup_schema_name = {Argument(0)}")); break;
                // Statistics are computed from the data when they are shown (DBCC SHOW_STATISTICS), so they were updated now.
                case "STATS_DATE": Replace(node, () => Lookup("TSQL_GETDATE()", "stats", $"lookup_stats_object_id = {Argument(0)} AND lookup_stats_id = {Argument(1)}")); break;
                case "TYPE_NAME": Replace(node, () => Lookup("lookup_type_name", "types", $"lookup_user_type_id = {Argument(0)}")); break;
                case "TYPE_ID": Replace(node, () => Lookup("lookup_user_type_id", "types", $"lookup_type_name = TSQL_PARSENAME({Argument(0)}, 1)")); break;
                case "COL_NAME": Replace(node, () => Lookup("lookup_column_name", "columns", $"lookup_column_object_id = {Argument(0)} AND lookup_column_id = {Argument(1)}")); break;
                case "COL_LENGTH":
                    Replace(node, () => Lookup("lookup_max_length", "columns", $"lookup_column_object_id = {string.Format(ObjectByName, Argument(0), "")} AND lookup_column_name = {Argument(1)}"));
                    break;
                case "OBJECTPROPERTY": case "OBJECTPROPERTYEX":
                    Replace(node, () =>
                    {
                        var property = LiteralArgument(1) ?? throw new SqlServerException("OBJECTPROPERTY needs a literal property name in the stand-in.");
                        var condition = ObjectProperty(property);
                        var value = condition == null ? "lookup_object_schema_id" : $"CASE WHEN {condition} THEN 1 ELSE 0 END";
                        return Lookup(value, "objects", $"lookup_object_id = {Argument(0)}");
                    });
                    break;
                case "COLUMNPROPERTY":
                    Replace(node, () => Lookup(ColumnProperty(LiteralArgument(2) ?? ""), "columns", $"lookup_column_object_id = {Argument(0)} AND lookup_column_name = {Argument(1)}"));
                    break;
                // Any argument is ignored and both give 'dbo', where SQL Server's USER_NAME(id)
                // names the database user with that id.
                case "USER_NAME": case "CURRENT_USER": Replace(node, () => "'dbo'"); break;
                case "SUSER_SNAME": case "SUSER_NAME": case "ORIGINAL_LOGIN":
                    Replace(node, () => arguments.Count == 0 ? Names.Literal(executor.Session.Login)
                        : executor.Target.Name == "master" ? $"(SELECT name FROM \"sys.server_principals\" WHERE {(name == "SUSER_SNAME" ? "sid" : "principal_id")} = {Argument(0)})" : "NULL");
                    break;
                // Always 1 whatever the argument, where SQL Server looks up the given user or
                // login.
                case "USER_ID": case "SUSER_ID": Replace(node, () => "1"); break;
                case "HOST_NAME": Replace(node, () => Names.Literal(Environment.MachineName)); break;
                // A fixed name, where SQL Server gives the application name that the client set on
                // its connection.
                case "APP_NAME": Replace(node, () => "'SqlServerStandIn'"); break;
                // Permission and role checks always report 1 (granted or member), where SQL Server
                // evaluates the caller's actual permissions and memberships.
                case "HAS_PERMS_BY_NAME": case "IS_SRVROLEMEMBER": case "IS_MEMBER": case "IS_ROLEMEMBER": case "HAS_DBACCESS": Replace(node, () => "1"); break;
                case "IDENT_CURRENT":
                    Replace(node, () => Lookup("lookup_last_value", "columns", $"lookup_is_identity = 1 AND lookup_column_object_id = {string.Format(ObjectByName, Argument(0), "")}"));
                    break;
                case "IDENT_SEED": case "IDENT_INCR":
                    Replace(node, () => Lookup(name == "IDENT_SEED" ? "lookup_seed_value" : "lookup_increment_value", "columns", $"lookup_is_identity = 1 AND lookup_column_object_id = {string.Format(ObjectByName, Argument(0), "")}"));
                    break;
            }
            if (node.CallTarget is MultiPartIdentifierCallTarget schema && schema.MultiPartIdentifier.Count == 1 && executor.UserFunction(schema.MultiPartIdentifier[0].Value, node.FunctionName.Value, "FN") is FunctionStatementBody function)
            {
                var statements = function.StatementList.Statements.Count == 1 && function.StatementList.Statements[0] is BeginEndBlockStatement block ? block.StatementList.Statements : function.StatementList.Statements;
                Replace(node, () => Inline(function, statements.Count == 1 ? (statements[0] as ReturnStatement)?.Expression : null, node.Parameters));
                return;
            }
            if (node.CallTarget != null && !(name == "OBJECT_ID"))
                throw new SqlServerException($"Cannot find either column \"{Render(node.CallTarget).Trim().TrimEnd('.')}\" or the user-defined function or aggregate \"{Render(node).Trim()}\", or the name is ambiguous.", 4121);
        }

        public override void Visit(UnqualifiedJoin node)
        {
            if (node.UnqualifiedJoinType != UnqualifiedJoinType.CrossJoin)
                throw new SqlServerException("CROSS APPLY and OUTER APPLY are not supported by the stand-in SQL Server.");
        }

        public override void Visit(SchemaObjectFunctionTableReference node)
        {
            if (executor.UserFunction(node.SchemaObject.SchemaIdentifier?.Value ?? "dbo", node.SchemaObject.BaseIdentifier.Value, "IF") is FunctionStatementBody function)
            {
                Replace(node, () => Inline(function, ((SelectFunctionReturnType)function.ReturnType).SelectStatement, node.Parameters) + " AS " + Names.Bracket(node.Alias?.Value ?? node.SchemaObject.BaseIdentifier.Value));
                return;
            }
            if (!node.SchemaObject.BaseIdentifier.Value.Equals("dm_db_index_physical_stats", StringComparison.OrdinalIgnoreCase))
                throw new SqlServerException($"Table-valued function '{node.SchemaObject.BaseIdentifier.Value}' is not supported by the stand-in SQL Server.");
            var rows = executor.IndexPhysicalStats(node.Parameters.Select(p => executor.Evaluate(p)).ToArray());
            Replace(node, () => $"({rows}) AS {Names.Bracket(node.Alias?.Value ?? node.SchemaObject.BaseIdentifier.Value)}");
        }
    }
}
