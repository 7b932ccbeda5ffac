/*
 * Reads a seeded SQL Server database through the program's object model and checks what it
 * reports: columns, keys, constraints, indexes, statistics, triggers, views, files, scripts,
 * renames and copies. The class fixture runs Seed once for the test class and shares one
 * SqlConnectionSupport, so the tests read the same server state. Tests that change that state work
 * on Years or Temporary, or rename Orders and then rename it back. Objects come from
 * CreateObjectByType by name and type name, and unknown names or types give null.
 * NameConverterTests checks the name converter resolved from the SQL provider's container:
 * quoting, splitting, building and comparing names.
 */
using System;
using System.Linq;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Xunit;

namespace DbForge.Tests
{
	using SqlStatistics = Devart.DbForge.DbObjects.SqlServer.SqlStatistics;

	/// <summary>
	/// A stand-in SQL Server seeded with a database whose objects the tests read through the object model.
	/// </summary>
	public class StandInServerFixture
	{
		/// <summary>
		/// Batches are separated by GO, and the values here are what the tests read back.
		/// IDENTITY(10, 5) gives seed 10 and increment 5, FILLFACTOR = 80 gives 80, MAXSIZE = 100MB
		/// gives 100 * 1024, and the filegroups appear as PRIMARY then Archive.
		/// </summary>
		private const string Seed = @"
CREATE DATABASE Shop
ON PRIMARY (NAME = N'Shop', FILENAME = N'C:\Data\Shop.mdf', SIZE = 8MB, FILEGROWTH = 64MB),
FILEGROUP Archive (NAME = N'Shop_Archive', FILENAME = N'C:\Data\Shop_Archive.ndf', SIZE = 4MB, MAXSIZE = 100MB, FILEGROWTH = 10%)
LOG ON (NAME = N'Shop_log', FILENAME = N'C:\Data\Shop_log.ldf', SIZE = 8MB, FILEGROWTH = 64MB)
GO
USE Shop
GO
CREATE TABLE dbo.Customers (Id int NOT NULL CONSTRAINT PK_Customers PRIMARY KEY, Name nvarchar(100) NOT NULL)
GO
CREATE TABLE dbo.Orders (
  Id int IDENTITY(10, 5) NOT NULL,
  CustomerId int NOT NULL,
  Code varchar(20) COLLATE Latin1_General_CI_AS NOT NULL,
  Quantity int NOT NULL CONSTRAINT DF_Orders_Quantity DEFAULT (1),
  Price decimal(10, 2) NOT NULL,
  Total AS (Quantity * Price) PERSISTED,
  CONSTRAINT PK_Orders PRIMARY KEY CLUSTERED (Id),
  CONSTRAINT UK_Orders_Code UNIQUE (Code),
  CONSTRAINT CK_Orders_Quantity CHECK (Quantity > 0),
  CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES dbo.Customers (Id) ON DELETE CASCADE)
GO
CREATE NONCLUSTERED INDEX IX_Orders_Customer ON dbo.Orders (CustomerId DESC) INCLUDE (Price) WITH (FILLFACTOR = 80)
GO
CREATE STATISTICS ST_Orders_Price ON dbo.Orders (Price, Quantity) WITH NORECOMPUTE
GO
CREATE TRIGGER dbo.TR_Orders_Audit ON dbo.Orders AFTER INSERT, UPDATE AS SET NOCOUNT ON
GO
CREATE VIEW dbo.BigOrders WITH SCHEMABINDING AS SELECT Id, Code, Quantity FROM dbo.Orders WHERE Quantity > 10
GO
EXEC sys.sp_addextendedproperty N'MS_Description', N'Orders of the shop', 'SCHEMA', N'dbo', 'TABLE', N'Orders'
GO
CREATE TABLE dbo.Places (Id int NOT NULL PRIMARY KEY CLUSTERED, Doc xml NULL, Shape geometry NULL, Y int NOT NULL)
GO
CREATE PRIMARY XML INDEX PX_Places_Doc ON dbo.Places (Doc)
GO
CREATE XML INDEX SX_Places_Doc ON dbo.Places (Doc) USING XML INDEX PX_Places_Doc FOR PATH
GO
CREATE SPATIAL INDEX SI_Places_Shape ON dbo.Places (Shape) USING GEOMETRY_GRID WITH (BOUNDING_BOX = (0, 0, 100, 100))
GO
CREATE NONCLUSTERED COLUMNSTORE INDEX CS_Places ON dbo.Places (Id, Y)
GO
CREATE TABLE dbo.Years (Y int NOT NULL, Note varchar(10) NULL)
GO
CREATE TABLE dbo.Sessions (Id int NOT NULL PRIMARY KEY NONCLUSTERED, Data nvarchar(100) NULL) WITH (MEMORY_OPTIMIZED = ON, DURABILITY = SCHEMA_ONLY)
GO";

		public StandInServerFixture()
		{
			// The name passed to Get matches the Data Source of the connection string on the next
			// line, which is how that connection reaches the seeded server.
			SqlServerStandIn.Server.Get("model-tests").ExecuteScript(Seed);
			Connection = new SqlConnectionSupport("Data Source=model-tests;Initial Catalog=Shop;User ID=sa;Password=sa");
		}

		/// <summary>
		/// The connection to the seeded database; the stand-in is the program's SQL provider by the test run's App.config.
		/// </summary>
		public SqlConnectionSupport Connection { get; }
	}

	public class ObjectModelTests : IClassFixture<StandInServerFixture>
	{
		private readonly SqlConnectionSupport connection;

		/// <summary>
		/// xUnit passes the one fixture made for this class to every test instance.
		/// </summary>
		public ObjectModelTests(StandInServerFixture fixture)
		{
			connection = fixture.Connection;
		}

		/// <summary>
		/// Calls CreateObjectByType with type name Table and all three flags true on each access.
		/// </summary>
		private SqlTable Orders => (SqlTable)connection.CreateObjectByType("dbo.Orders", true, true, true, null, "Table");

		[Fact]
		public void TableColumnsAreRead()
		{
			SqlTable table = Orders;
			Assert.Equal("[Shop].[dbo].[Orders]", table.FullName);
			Assert.Equal("Orders of the shop", table.Comment);
			Assert.Equal(new[] { "Id", "CustomerId", "Code", "Quantity", "Price", "Total" }, table.Columns.Cast<DbColumn>().Select(column => column.Name));
			// Cast to SqlColumn for the identity members, which the checks after it read.
			SqlColumn id = (SqlColumn)table.Columns["Id"];
			Assert.True(id.IsIdentity);
			Assert.Equal(10m, id.IdentitySeed);
			Assert.Equal(5m, id.IdentityIncrement);
			Assert.False(id.Nullable);
			Assert.Equal("varchar(20)", table.Columns["Code"].DataType.GetTypeString());
			Assert.Equal("Latin1_General_CI_AS", table.Columns["Code"].Collation);
			Assert.Equal("decimal(10, 2)", table.Columns["Price"].DataType.GetTypeString());
			// The default reads back wrapped in parentheses: DEFAULT (1) gives (1).
			Assert.Equal("(1)", table.Columns["Quantity"].DefaultValue);
			Assert.True(table.Columns["Total"].IsComputed);
			Assert.True(table.Columns["Total"].IsPersisted);
		}

		[Fact]
		public void MemoryOptimizedTableIsRead()
		{
			SqlTable table = (SqlTable)connection.CreateObjectByType("dbo.Sessions", false, false, false, null, "Table");
			Assert.True(table.IsMemoryOptimized);
			// Durability is true for SCHEMA_ONLY, as the table editor's durability reads it.
			Assert.True(table.Durability);
			// The create script of the memory-optimized table keeps its durability clause.
			Assert.Contains("DURABILITY = SCHEMA_ONLY", SqlScriptGenerator.GetCreateScript(table));
			Assert.False(Orders.IsMemoryOptimized);
			Assert.False(Orders.Durability);
		}

		[Fact]
		public void KeysAreRead()
		{
			SqlTable table = Orders;
			Assert.Equal("PK_Orders", table.PrimaryKey.Name);
			Assert.Equal(new[] { "Id" }, table.PrimaryKey.Columns.Cast<DbColumn>().Select(column => column.Name));
			Assert.True(table.Columns["Id"].IsPrimary);
			// The primary key also shows up among the SqlUniqueKey constraints, so the filter
			// leaves only UK_Orders_Code.
			SqlUniqueKey unique = table.Constraints.OfType<SqlUniqueKey>().Single(uniqueKey => !uniqueKey.IsPrimary);
			Assert.Equal("UK_Orders_Code", unique.Name);
			Assert.True(table.Columns["Code"].IsUnique);
		}

		[Fact]
		public void ForeignKeyIsRead()
		{
			SqlForeignKey key = Orders.Constraints.OfType<SqlForeignKey>().Single();
			Assert.Equal("FK_Orders_Customers", key.Name);
			Assert.Equal("Customers", key.ReferencedTableName);
			Assert.Equal("dbo", key.ReferencedTableSchema);
			Assert.Equal(new[] { "Id" }, key.ReferencedColumns);
			Assert.Equal("CASCADE", key.DeleteRule);
			// The seed gives only ON DELETE CASCADE, so the update rule reads as NO ACTION.
			Assert.Equal("NO ACTION", key.UpdateRule);
			Assert.Equal("[Shop].[dbo].[Customers]", key.FullReferencedName);
		}

		[Fact]
		public void CheckAndDefaultConstraintsAreRead()
		{
			SqlTable table = Orders;
			// Default constraints are dropped from the check-constraint sequence, leaving only
			// CK_Orders_Quantity.
			SqlCheckConstraint check = table.Constraints.OfType<SqlCheckConstraint>().Single(checkConstraint => !(checkConstraint is SqlDefaultConstraint));
			Assert.Equal("CK_Orders_Quantity", check.Name);
			Assert.Contains("Quantity > 0", check.Condition);
			Assert.True(check.Enabled);
			SqlDefaultConstraint constraint = table.Constraints.OfType<SqlDefaultConstraint>().Single();
			Assert.Equal("DF_Orders_Quantity", constraint.Name);
			// The column's default constraint is the same object found among the table's
			// constraints.
			Assert.Same(constraint, ((SqlColumn)table.Columns["Quantity"]).GetDefaultConstraint());
		}

		[Fact]
		public void IndexesAreRead()
		{
			SqlTable table = Orders;
			SqlRelationalIndex primary = table.Indexes.OfType<SqlRelationalIndex>().Single(relationalIndex => relationalIndex.IsPrimary);
			Assert.True(primary.Clustered);
			// The clustered index is the primary key's index, as PRIMARY KEY CLUSTERED in the seed
			// declares.
			Assert.Same(primary, table.GetClusteredIndex());
			SqlRelationalIndex index = (SqlRelationalIndex)table.Indexes["IX_Orders_Customer"];
			Assert.False(index.Clustered);
			Assert.Equal(80, index.Fillfactor);
			// CustomerId DESC reads as Descending, and Price, from the INCLUDE list, reads as
			// Included.
			Assert.Equal(DbIndex.SortOrderType.Descending, index.GetSortOrder(table.Columns["CustomerId"]));
			Assert.Equal(DbIndex.SortOrderType.Included, index.GetSortOrder(table.Columns["Price"]));
			// Index columns are the table's own column objects, not copies.
			Assert.Same(table.Columns["CustomerId"], index.Columns[0]);
		}

		[Fact]
		public void XmlSpatialAndColumnstoreIndexesAreRead()
		{
			SqlTable table = (SqlTable)connection.CreateObjectByType("dbo.Places", false, true, true, null, "Table");
			SqlXmlIndex primary = (SqlXmlIndex)table.Indexes["PX_Places_Doc"];
			Assert.True(primary.IsPrimary);
			Assert.Same(table.Columns["Doc"], primary.Columns[0]);
			SqlXmlIndex secondary = (SqlXmlIndex)table.Indexes["SX_Places_Doc"];
			Assert.False(secondary.IsPrimary);
			// The secondary XML index names its primary by name, and FOR PATH reads as PATH.
			Assert.Equal("PX_Places_Doc", secondary.PrimaryIndex);
			Assert.Equal("PATH", secondary.SecondaryIndexType);
			SqlSpatialIndex spatial = (SqlSpatialIndex)table.Indexes["SI_Places_Shape"];
			Assert.Equal("GEOMETRY_GRID", spatial.GridTesselation);
			Assert.Same(table.Columns["Shape"], spatial.Columns[0]);
			SqlColumnstoreIndex columnstore = (SqlColumnstoreIndex)table.Indexes["CS_Places"];
			Assert.False(columnstore.Clustered);
			Assert.Equal(new[] { "Id", "Y" }, columnstore.Columns.Cast<DbColumn>().Select(column => column.Name));
		}

		[Fact]
		public void AlterScriptOfAChangedCopyRunsOnTheServer()
		{
			SqlTable years = (SqlTable)connection.CreateObjectByType("dbo.Years", false, true, true, null, "Table");
			// CloneTo(null) gives an editable copy; the alter script is built from the difference
			// between this copy and the original years.
			SqlTable copy = (SqlTable)years.CloneTo(null);
			// Note goes from varchar(10) in the seed to varchar(50).
			copy.Columns["Note"].DataType.Length = 50;
			copy.Columns.Add(new SqlColumn(copy.Container, "Added", copy) { DataType = new SqlColumnType("int") });
			SqlCheckConstraint check = (SqlCheckConstraint)copy.CreateConstraint("CheckConstraint");
			check.Condition = "([Y]>(1990))";
			copy.Constraints.Add(check);
			// The script runs on the server and Describe(true) then re-reads years, so the
			// expected columns come from the server rather than from the copy.
			QueryHelper.ExecuteScript(connection, copy.GetAlterText(years));
			years.Describe(true);
			Assert.Equal(new[] { "Y int", "Note varchar(50)", "Added int" }, years.Columns.Cast<DbColumn>().Select(column => column.Name + " " + column.DataType.GetTypeString()));
			// The check's name was never set here, so the name given by CreateConstraint must be
			// the one the script created.
			Assert.Equal(check.Name, years.Constraints.OfType<SqlCheckConstraint>().Single().Name);
		}

		[Fact]
		public void DroppedObjectAnswersNotExisted()
		{
			connection.ExecuteNonQuery("USE Shop; CREATE TABLE dbo.Temporary (Id int NULL)");
			SqlTable table = (SqlTable)connection.CreateObjectByType("dbo.Temporary", false, true, true, null, "Table");
			// Passes while the table exists; after the drop, both Describe and CheckObjectValid
			// are expected to throw NotExistedException.
			table.CheckObjectValid();
			connection.ExecuteNonQuery("USE Shop; DROP TABLE dbo.Temporary");
			Assert.Throws<NotExistedException>(() => table.Describe(true));
			Assert.Throws<NotExistedException>(() => table.CheckObjectValid());
		}

		[Fact]
		public void StatisticsAreRead()
		{
			SqlStatistics statistics = Orders.Statistics.Cast<SqlStatistics>().Single(statisticsItem => statisticsItem.Name == "ST_Orders_Price");
			Assert.True(statistics.IsNorecompute);
			Assert.Equal(new[] { "Price", "Quantity" }, statistics.Columns.Cast<DbColumn>().Select(column => column.Name));
		}

		[Fact]
		public void TriggerIsRead()
		{
			SqlDmlTrigger trigger = (SqlDmlTrigger)Orders.Triggers.Cast<DbObject>().Single();
			Assert.Equal("TR_Orders_Audit", trigger.Name);
			Assert.Equal("AFTER", trigger.Type);
			Assert.Equal("INSERT, UPDATE", trigger.Event);
			SqlDmlTrigger alone = (SqlDmlTrigger)connection.CreateObjectByType("[Shop].[dbo].[TR_Orders_Audit]", false, true, false, null, "Trigger");
			Assert.Equal("Orders", alone.TableName);
			Assert.Contains("SET NOCOUNT ON", alone.Sql);
		}

		[Fact]
		public void ViewIsRead()
		{
			SqlView view = (SqlView)connection.CreateObjectByType("Shop.dbo.BigOrders", false, true, true, null, "View");
			Assert.True(view.IsSchemaBound);
			Assert.Contains("Quantity > 10", view.Sql);
			Assert.Equal(new[] { "Id", "Code", "Quantity" }, view.Columns.Cast<DbColumn>().Select(column => column.Name));
		}

		[Fact]
		public void DatabaseIsRead()
		{
			SqlDatabase database = (SqlDatabase)connection.FindDatabase("Shop", null);
			Assert.Equal(new[] { "PRIMARY", "Archive" }, database.Filegroups.Select(filegroup => filegroup.Name));
			Assert.True(database.Filegroups[0].IsDefault);
			SqlDbFile archive = database.DbFiles.Single(file => file.Name == "Shop_Archive");
			Assert.Equal("Archive", archive.Filegroup);
			Assert.Equal(DbFileType.Data, archive.FileType);
			Assert.True(archive.IsPercentGrowth);
			// MAXSIZE = 100MB reads back as 100 * 1024 = 102400, a size counted in kilobytes.
			Assert.Equal(100 * 1024, archive.MaxSize);
			Assert.Equal(DbFileType.Log, database.DbFiles.Single(file => file.Name == "Shop_log").FileType);
			// Loads the database's tables before they are listed.
			database.Tables.CreateChildren(null, null, true, Devart.DbForge.SchemaType.Generic, null);
			// The filter leaves out Years and Sessions, so only the other three seeded tables are
			// checked, in their listed order.
			Assert.Equal(new[] { "Customers", "Orders", "Places" }, database.Tables.Cast<DbObject>().Select(item => item.Name).Where(name => name != "Years" && name != "Sessions"));
			Assert.Contains("Shop", connection.GetDatabaseNames(true));
		}

		[Fact]
		public void WrongNamesAndIdsAreAnsweredWithNull()
		{
			// An unknown type name, table, database or object id, and a null id, each give null
			// rather than an exception.
			Assert.Null(connection.CreateObjectByType("dbo.Orders", true, true, true, null, "NoSuchType"));
			Assert.Null(connection.CreateObjectByType("dbo.NoSuchTable", true, true, true, null, "Table"));
			Assert.Null(connection.CreateObjectByType("[NoSuchDatabase].[dbo].[Orders]", true, true, true, null, "Table"));
			Assert.Null(connection.CreateObjectByType("NoSuchDatabase", true, true, true, null, "Database"));
			Assert.Null(connection.DbObjectManager.GetObject("Table:[Shop].[dbo].[NoSuchTable]"));
			Assert.Null(connection.DbObjectManager.GetObject(null));
		}

		[Fact]
		public void ManagerFindsObjectsByIdAndTellsOfRenames()
		{
			SqlTable table = Orders;
			// The name differs in case from the seeded one, yet the id resolves to the same table
			// object.
			string id = connection.DbObjectManager.GetObjectId(typeof(SqlTable), "shop.DBO.orders", null);
			Assert.Same(table, connection.DbObjectManager.GetObject(id));
			object newId = null;
			connection.DbObjectManager.ObjectRenamed += (sender, objectRenamedEventArgs) => newId = objectRenamedEventArgs.NewId;
			// RenameObject takes the new name before the old one, and the event's NewId looks up
			// the same object.
			connection.DbObjectManager.RenameObject(table, "[Shop].[dbo].[Orders2]", table.FullName);
			Assert.Same(table, connection.DbObjectManager.GetObject((string)newId));
			// Renamed back, so the manager holds Orders under its seeded name again for the other
			// tests sharing the fixture.
			connection.DbObjectManager.RenameObject(table, table.FullName, "[Shop].[dbo].[Orders2]");
		}

		[Fact]
		public void CopiesFollowTheirOwnColumnsAndScriptTheChange()
		{
			SqlTable table = Orders;
			SqlTable copy = (SqlTable)table.CloneTo(null);
			SqlRelationalIndex index = (SqlRelationalIndex)copy.Indexes["IX_Orders_Customer"];
			// The copy's index points at the copy's columns, so renaming a column on the copy is
			// still seen by the index.
			Assert.Same(copy.Columns["CustomerId"], index.Columns[0]);
			Assert.NotSame(table.Columns["CustomerId"], index.Columns[0]);
			copy.Columns["CustomerId"].Name = "Customer";
			Assert.Equal(DbIndex.SortOrderType.Descending, index.GetSortOrder(copy.Columns["Customer"]));
			// Restored, so the alter script below holds only the added column, a single ALTER
			// TABLE ... ADD statement.
			copy.Columns["Customer"].Name = "CustomerId";
			copy.Columns.Add(new SqlColumn(copy.Container, "Shipped", copy) { DataType = new SqlColumnType("bit") });
			Assert.Equal("ALTER TABLE [dbo].[Orders] ADD [Shipped] bit NULL;", copy.GetAlterText(table).Trim());
			Assert.StartsWith("CREATE TABLE [dbo].[Orders] (", table.GetDdlText());
			// Duplicating into database Archive as OldOrders gives a not-created object whose
			// columns are also not created and are owned by it.
			DbObject duplicate = table.Duplicate("Archive", "OldOrders");
			Assert.True(duplicate.IsNotCreated);
			Assert.Equal("[Archive].[dbo].[OldOrders]", duplicate.FullName);
			Assert.True(((SqlTable)duplicate).Columns.Cast<DbColumn>().All(column => column.IsNotCreated && column.OwnerObject == duplicate));
		}

		[Fact]
		public void DatabaseCopiesOwnTheirFiles()
		{
			SqlDatabase database = (SqlDatabase)connection.FindDatabase("Shop", null);
			SqlDatabase copy = (SqlDatabase)database.CloneTo(null);
			// Files of the copy are new objects owned by the copy, and their names and order match
			// the original's.
			Assert.NotSame(database.DbFiles[0], copy.DbFiles[0]);
			Assert.Same(copy, copy.DbFiles[0].OwnerObject);
			Assert.Same(copy, copy.Filegroups[0].OwnerObject);
			Assert.Equal(database.DbFiles.Select(file => file.Name), copy.DbFiles.Select(file => file.Name));
		}

		[Fact]
		public void CatalogQueriesAnswerTheEditors()
		{
			// Runs a query and returns the string in column 0 of each row.
			Func<string, string[]> names = sql =>
			{
				System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
				QueryHelper.ExecuteReader(connection, sql, reader =>
				{
					while (reader.Read())
						values.Add(reader.GetString(0));
				});
				return values.ToArray();
			};
			ServerInformation server = connection.ServerInformation;
			Assert.Equal(new[] { "dbo" }, names(SqlMetadataSql.GetSchemasWithTables(server, Devart.DbForge.SchemaType.Generic, "Shop")));
			// Among the seeded tables only Orders matches the fragment Ord.
			Assert.Equal(new[] { "Orders" }, names(SqlMetadataSql.GetSqlForDefNames(server, Devart.DbForge.SchemaType.Generic, "Table", "dbo", "Shop", "Ord")));
			string tables = SqlMetadataSql.GetTablesSqlText(server, Devart.DbForge.SchemaType.Generic, "Shop", MetaDataQueryType.Names);
			string system = SqlMetadataSql.GetSystemObjectsCondition(OwnerType.Table, server);
			// GetTablesSqlText gives a format string, and the arguments fill its placeholders in
			// order, the sixth being the table name: Orders gives a value and Nothing gives null.
			Assert.NotNull(QueryHelper.ExecuteScalar(connection, string.Format(tables, string.Empty, "''", "Y", "N'dbo'", system, "Orders", string.Empty)));
			Assert.Null(QueryHelper.ExecuteScalar(connection, string.Format(tables, string.Empty, "''", "Y", "N'dbo'", system, "Nothing", string.Empty)));
			// Running the catalog queries leaves the connection's database at Shop.
			Assert.Equal("Shop", connection.Database);
		}

		[Fact]
		public void ServerInformationComesFromTheServer()
		{
			// The server's version number must be at least 9000000.
			Assert.True(connection.ServerInformation.ServerVersionNumber >= 9000000);
			Assert.Equal("dbo", connection.ServerInformation.GetProperty("DefaultSchema"));
			Assert.True(connection.ServerInformation.IsPropertySupported("SupportsSchemaName"));
			// A property name the server information does not know is reported unsupported rather
			// than throwing.
			Assert.False(connection.ServerInformation.IsPropertySupported("NoSuchFeature"));
		}
	}

	public class NameConverterTests
	{
		private readonly ISchemaObjectNameConverter converter;

		public NameConverterTests()
		{
			// Registers the SQL provider so its container can resolve the converter; this runs for
			// each test instance.
			SqlServerProvider.Register();
			converter = ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<ISchemaObjectNameConverter>();
		}

		[Fact]
		public void QuotesOnlyNamesThatNeedIt()
		{
			// Names with a space, a keyword or a leading digit get brackets, and QuoteAlways
			// brackets every name. QuoteName doubles a ] inside the name: a]b becomes [a]]b].
			Assert.Equal("Orders", converter.Validate("Orders"));
			Assert.Equal("[Order Details]", converter.Validate("Order Details"));
			Assert.Equal("[select]", converter.Validate("select"));
			Assert.Equal("[1st]", converter.Validate("1st"));
			Assert.Equal("[Orders]", converter.Validate("Orders", ValidateOptions.QuoteAlways));
			Assert.Equal("[a]]b]", converter.QuoteName("a]b"));
		}

		[Fact]
		public void SplitsAndBuildsMultipartNames()
		{
			// Brackets keep Order.Details whole as one part. In [a]]b] the doubled ] turns back
			// into one, and a double-quoted part is read like a bracketed one.
			Assert.Equal(new[] { "Shop", "dbo", "Order.Details" }, converter.Split("Shop.[dbo].[Order.Details]"));
			Assert.Equal(new[] { "a]b", "c" }, converter.Split("[a]]b].\"c\""));
			Assert.Equal("[Shop].[dbo].[Orders]", converter.Build("Shop", "dbo", "Orders"));
			Assert.Equal("[dbo].[Orders]", converter.Build(null, "dbo", "Orders"));
		}

		[Fact]
		public void ComparesAsTheServerDoes()
		{
			// Compare ignores brackets and letter case, as the expected 0 shows, while Orders and
			// Order differ. In the last check, DoubleStringQuote turns O'Brien into O''Brien, and
			// MakeUnicodeString adds the N prefix to the quoted text.
			Assert.Equal(0, converter.Compare("[Orders]", "orders"));
			Assert.NotEqual(0, converter.Compare("Orders", "Order"));
			Assert.Equal("Order Details", converter.NormalizeObjectName(" [Order Details] "));
			Assert.Equal("O'Brien", converter.ClearQuotes("\"O'Brien\""));
			Assert.Equal("N'O''Brien'", converter.MakeUnicodeString("'" + converter.DoubleStringQuote("O'Brien") + "'"));
		}
	}
}
