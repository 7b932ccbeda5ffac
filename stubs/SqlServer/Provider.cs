// Stand-in for SQL Server (no server can run here): the ADO.NET provider (factory, connection, command, parameters,
// connection string builder, data adapter, transaction, exception) in front of the in-process Server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace SqlServerStandIn
{
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();
        public override DbConnection CreateConnection() => new SqlServerConnection();
        public override DbCommand CreateCommand() => new SqlServerCommand();
        public override DbParameter CreateParameter() => new SqlServerParameter();
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new SqlServerConnectionStringBuilder();
        public override DbDataAdapter CreateDataAdapter() => new SqlServerDataAdapter();
        public override DbCommandBuilder CreateCommandBuilder() => new SqlServerCommandBuilder();
    }

    public sealed class SqlServerException : DbException
    {
        public SqlServerException(string message, int number = 50000, int lineNumber = 1, byte severity = 16)
            : base(message) { Number = number; LineNumber = lineNumber; Class = severity; HResult = unchecked((int)0x80131904); }
        public int Number { get; }
        public int LineNumber { get; internal set; }
        public byte Class { get; }
        public byte State => 1;
        public override int ErrorCode => Number;
    }

    public sealed class SqlServerConnectionStringBuilder : DbConnectionStringBuilder
    {
        static readonly Dictionary<string, string> Synonyms = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["server"] = "Data Source", ["address"] = "Data Source", ["addr"] = "Data Source", ["data source"] = "Data Source",
            ["database"] = "Initial Catalog", ["initial catalog"] = "Initial Catalog", ["uid"] = "User ID", ["user"] = "User ID",
            ["user id"] = "User ID", ["pwd"] = "Password", ["password"] = "Password", ["trusted_connection"] = "Integrated Security",
            ["integrated security"] = "Integrated Security",
        };
        public SqlServerConnectionStringBuilder() { }
        public SqlServerConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }
        public override object this[string keyword]
        {
            get => TryGetValue(keyword, out var value) ? value : "";
            set => base[Synonyms.TryGetValue(keyword, out var canonical) ? canonical : keyword] = value;
        }
        public override bool TryGetValue(string keyword, out object value) =>
            base.TryGetValue(Synonyms.TryGetValue(keyword, out var canonical) ? canonical : keyword, out value);
        public override bool ContainsKey(string keyword) => base.ContainsKey(Synonyms.TryGetValue(keyword, out var canonical) ? canonical : keyword);
        public override bool Remove(string keyword) => base.Remove(Synonyms.TryGetValue(keyword, out var canonical) ? canonical : keyword);
        public string DataSource { get => (string)this["Data Source"]; set => this["Data Source"] = value; }
        public string InitialCatalog { get => (string)this["Initial Catalog"]; set => this["Initial Catalog"] = value; }
        public string UserID { get => (string)this["User ID"]; set => this["User ID"] = value; }
        public string Password { get => (string)this["Password"]; set => this["Password"] = value; }
        public bool IntegratedSecurity
        {
            get => TryGetValue("Integrated Security", out var value) && new[] { "true", "yes", "sspi" }.Contains(value.ToString().ToLowerInvariant());
            set => this["Integrated Security"] = value;
        }
    }

    public sealed class SqlServerConnection : DbConnection
    {
        string connectionString = "";
        ConnectionState state = ConnectionState.Closed;
        internal Server Server;
        internal Session Session;

        public SqlServerConnection() { }
        public SqlServerConnection(string connectionString) { ConnectionString = connectionString; }
        public override string ConnectionString { get => connectionString; set => connectionString = value ?? ""; }
        SqlServerConnectionStringBuilder Builder => new SqlServerConnectionStringBuilder(connectionString);
        public override string Database => Session?.Database ?? (string.IsNullOrEmpty(Builder.InitialCatalog) ? "master" : Builder.InitialCatalog);
        public override string DataSource => Builder.DataSource;
        public override string ServerVersion => state == ConnectionState.Open ? Server.ProductVersion : throw new InvalidOperationException("Invalid operation. The connection is closed.");
        public override ConnectionState State => state;
        public override int ConnectionTimeout => 15;
        protected override DbProviderFactory DbProviderFactory => SqlServerFactory.Instance;

        public override void Open()
        {
            if (state == ConnectionState.Open) throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            var builder = Builder;
            Server = Server.Get(builder.DataSource);
            var database = string.IsNullOrEmpty(builder.InitialCatalog) ? "master" : builder.InitialCatalog;
            if (!Server.HasDatabase(database))
                throw new SqlServerException($"Cannot open database \"{database}\" requested by the login. The login failed.", 4060, 1, 11);
            Session = new Session(Server, Server.DatabaseName(database), string.IsNullOrEmpty(builder.UserID) ? "sa" : builder.UserID);
            state = ConnectionState.Open;
        }

        public override void Close()
        {
            if (Session?.TransactionCount > 0) Server.Execute(Session, "ROLLBACK TRANSACTION", new DbParameter[0]);
            state = ConnectionState.Closed;
            Session = null;
        }
        public override void ChangeDatabase(string databaseName)
        {
            if (state != ConnectionState.Open) throw new InvalidOperationException("Invalid operation. The connection is closed.");
            if (!Server.HasDatabase(databaseName))
                throw new SqlServerException($"Database '{databaseName}' does not exist. Make sure that the name is entered correctly.", 911);
            Session.Database = Server.DatabaseName(databaseName);
        }
        protected override DbCommand CreateDbCommand() => new SqlServerCommand { Connection = this };
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new SqlServerTransaction(this, isolationLevel);
        public override DataTable GetSchema() => GetSchema("MetaDataCollections");
    }

    public sealed class SqlServerTransaction : DbTransaction
    {
        readonly SqlServerConnection connection;
        internal SqlServerTransaction(SqlServerConnection connection, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            IsolationLevel = isolationLevel;
            Run("BEGIN TRANSACTION");
        }
        public override IsolationLevel IsolationLevel { get; }
        protected override DbConnection DbConnection => connection;
        void Run(string statement) => connection.Server.Execute(connection.Session, statement, new DbParameter[0]);
        public override void Commit() => Run("COMMIT TRANSACTION");
        public override void Rollback() => Run("ROLLBACK TRANSACTION");
    }

    public sealed class SqlServerCommand : DbCommand
    {
        readonly SqlServerParameterCollection parameters = new SqlServerParameterCollection();
        public SqlServerCommand() { }
        public SqlServerCommand(string commandText, SqlServerConnection connection = null) { CommandText = commandText; Connection = connection; }
        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new SqlServerConnection Connection { get; set; }
        protected override DbConnection DbConnection { get => Connection; set => Connection = (SqlServerConnection)value; }
        protected override DbParameterCollection DbParameterCollection => parameters;
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new SqlServerParameter();

        string ScriptText => CommandType == CommandType.StoredProcedure
            ? "EXEC " + CommandText + " " + string.Join(", ", parameters.Cast<DbParameter>().Select(p => (p.ParameterName.StartsWith("@") ? "" : "@") + p.ParameterName + " = " + (p.ParameterName.StartsWith("@") ? "" : "@") + p.ParameterName))
            : CommandText;

        ExecutionResult Run()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is closed.");
            return Connection.Server.Execute(Connection.Session, ScriptText, parameters.Cast<DbParameter>());
        }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) =>
            new SqlServerDataReader(Run(), behavior.HasFlag(CommandBehavior.CloseConnection) ? Connection : null);
        public override int ExecuteNonQuery() => Run().RecordsAffected;
        public override object ExecuteScalar()
        {
            var table = Run().Tables.FirstOrDefault();
            return table == null || table.Rows.Count == 0 || table.Columns.Count == 0 ? null : table.Rows[0][0];
        }
    }

    public sealed class SqlServerParameter : DbParameter
    {
        public SqlServerParameter() { }
        public SqlServerParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = "";
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() => DbType = DbType.String;
    }

    public sealed class SqlServerParameterCollection : DbParameterCollection
    {
        readonly List<DbParameter> items = new List<DbParameter>();
        public override int Count => items.Count;
        public override object SyncRoot => items;
        public override int Add(object value) { items.Add((DbParameter)value); return items.Count - 1; }
        public SqlServerParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new SqlServerParameter(parameterName, value);
            items.Add(parameter);
            return parameter;
        }
        public override void AddRange(Array values) { foreach (DbParameter value in values) items.Add(value); }
        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains((DbParameter)value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf((DbParameter)value);
        public override int IndexOf(string parameterName) =>
            items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), parameterName.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => items.Insert(index, (DbParameter)value);
        public override void Remove(object value) => items.Remove((DbParameter)value);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = value;
    }

    public sealed class SqlServerDataAdapter : DbDataAdapter
    {
        public SqlServerDataAdapter() { }
        public SqlServerDataAdapter(DbCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlServerDataAdapter(string selectCommandText, SqlServerConnection connection) { SelectCommand = new SqlServerCommand(selectCommandText, connection); }
    }

    public sealed class SqlServerCommandBuilder : DbCommandBuilder
    {
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) => "@p" + parameterOrdinal;
        protected override string GetParameterName(string parameterName) => "@" + parameterName;
        protected override string GetParameterPlaceholder(int parameterOrdinal) => "@p" + parameterOrdinal;
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
        public override string QuoteIdentifier(string unquotedIdentifier) => "[" + unquotedIdentifier.Replace("]", "]]") + "]";
    }

    public sealed class SqlServerDataReader : DbDataReader
    {
        readonly ExecutionResult result;
        readonly SqlServerConnection connectionToClose;
        int tableIndex, rowIndex = -1;
        bool closed;
        internal SqlServerDataReader(ExecutionResult result, SqlServerConnection connectionToClose)
        {
            this.result = result;
            this.connectionToClose = connectionToClose;
        }
        DataTable Table => tableIndex < result.Tables.Count ? result.Tables[tableIndex] : null;
        DataRow Row => Table.Rows[rowIndex];
        public override int Depth => 0;
        public override int FieldCount => Table?.Columns.Count ?? 0;
        public override bool HasRows => Table != null && Table.Rows.Count > 0;
        public override bool IsClosed => closed;
        public override int RecordsAffected => result.RecordsAffected;
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override void Close()
        {
            closed = true;
            connectionToClose?.Close();
        }
        public override bool NextResult() { tableIndex++; rowIndex = -1; return Table != null; }
        public override bool Read() => Table != null && ++rowIndex < Table.Rows.Count;
        public override DataTable GetSchemaTable() => Table == null ? null : new DataTableReader(Table).GetSchemaTable();
        public override string GetName(int ordinal) => Table.Columns[ordinal].Caption;
        public override int GetOrdinal(string name)
        {
            for (var i = 0; i < FieldCount; i++) if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }
        public override Type GetFieldType(int ordinal) => Table.Columns[ordinal].DataType;
        static readonly Dictionary<Type, string> SqlTypeNames = new Dictionary<Type, string>
        {
            [typeof(int)] = "int", [typeof(long)] = "bigint", [typeof(short)] = "smallint", [typeof(byte)] = "tinyint", [typeof(bool)] = "bit",
            [typeof(decimal)] = "decimal", [typeof(double)] = "float", [typeof(float)] = "real", [typeof(DateTime)] = "datetime",
            [typeof(DateTimeOffset)] = "datetimeoffset", [typeof(TimeSpan)] = "time", [typeof(Guid)] = "uniqueidentifier", [typeof(byte[])] = "varbinary", [typeof(string)] = "nvarchar",
        };
        public override string GetDataTypeName(int ordinal) => SqlTypeNames.TryGetValue(Table.Columns[ordinal].DataType, out var name) ? name : "sql_variant";
        public override object GetValue(int ordinal) => Row[ordinal];
        public override int GetValues(object[] values)
        {
            var count = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < count; i++) values[i] = Row[i];
            return count;
        }
        public override bool IsDBNull(int ordinal) => Row.IsNull(ordinal);
        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(Row[ordinal]);
        public override byte GetByte(int ordinal) => Convert.ToByte(Row[ordinal]);
        public override char GetChar(int ordinal) => Convert.ToChar(Row[ordinal]);
        public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(Row[ordinal]);
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(Row[ordinal]);
        public override double GetDouble(int ordinal) => Convert.ToDouble(Row[ordinal]);
        public override float GetFloat(int ordinal) => Convert.ToSingle(Row[ordinal]);
        public override Guid GetGuid(int ordinal) => Row[ordinal] is Guid guid ? guid : Guid.Parse(Row[ordinal].ToString());
        public override short GetInt16(int ordinal) => Convert.ToInt16(Row[ordinal]);
        public override int GetInt32(int ordinal) => Convert.ToInt32(Row[ordinal]);
        public override long GetInt64(int ordinal) => Convert.ToInt64(Row[ordinal]);
        public override string GetString(int ordinal) => Row[ordinal] is string text ? text : throw new InvalidCastException("Unable to cast object of type '" + Row[ordinal].GetType() + "' to type 'System.String'.");
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var bytes = (byte[])Row[ordinal];
            if (buffer == null) return bytes.Length;
            var count = (int)Math.Max(0, Math.Min(length, bytes.Length - dataOffset));
            Array.Copy(bytes, dataOffset, buffer, bufferOffset, count);
            return count;
        }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            var text = GetString(ordinal);
            if (buffer == null) return text.Length;
            var count = (int)Math.Max(0, Math.Min(length, text.Length - dataOffset));
            text.CopyTo((int)dataOffset, buffer, bufferOffset, count);
            return count;
        }
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
    }
}
