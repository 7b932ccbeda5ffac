using System;
using System.Linq;
using Devart.DbForge;
using Devart.DbForge.Compare;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Xunit;

namespace DbForge.Tests
{
	using SqlStatistics = Devart.DbForge.DbObjects.SqlServer.SqlStatistics;

	/// <summary>
	/// Saving edited objects: the comparison service scripts the change of a copy of a seeded object, the executor runs it on the
	/// stand-in server, and the object read back through the metadata loader has the new state.
	/// </summary>
	public class ScriptChangesTests
	{
		/// <summary>
		/// Static, so Depot is seeded once even though xUnit builds a new instance per test. Tests
		/// share the database, so each one either works on its own table or makes changes the other
		/// tests accept.
		/// </summary>
		private static readonly SqlConnectionSupport connection = Seed();

		private readonly IIocContainer container = ServiceManager.GetContainer(Constants.SqlProviderId);

		private static SqlConnectionSupport Seed()
		{
			SqlServerStandIn.Server.Get("script-tests").ExecuteScript(@"CREATE DATABASE Depot
GO
USE Depot
GO
CREATE TABLE dbo.Parts (Id int NOT NULL CONSTRAINT PK_Parts PRIMARY KEY, Name nvarchar(50) NOT NULL, Weight int NULL)
GO
CREATE INDEX IX_Parts_Name ON dbo.Parts (Name)
GO
CREATE TABLE dbo.Bins (Id int NOT NULL, Code varchar(10) NOT NULL)
GO
INSERT INTO dbo.Bins (Id, Code) VALUES (1, 'A1'), (2, 'B2')
GO
CREATE TABLE dbo.Racks (Id int NOT NULL, Size int NULL)
GO
CREATE VIEW dbo.HeavyParts AS SELECT Id, Name FROM dbo.Parts WHERE Weight > 10
GO
CREATE TABLE dbo.Crates (Id int IDENTITY(1, 1) NOT NULL CONSTRAINT PK_Crates PRIMARY KEY, Label nvarchar(20) NULL CONSTRAINT DF_Crates_Label DEFAULT ('x'), Qty int NOT NULL CONSTRAINT CK_Crates_Qty CHECK (Qty >= 0))
GO
CREATE INDEX IX_Crates_Qty ON dbo.Crates (Qty DESC) INCLUDE (Label)
GO
EXEC sys.sp_addextendedproperty N'MS_Description', N'Crates of parts', 'SCHEMA', N'dbo', 'TABLE', N'Crates'
GO");
			return new SqlConnectionSupport("Data Source=script-tests;Initial Catalog=Depot;User ID=sa;Password=sa");
		}

		private static SqlTable Read(string name) => (SqlTable)connection.CreateObjectByType("dbo." + name, false, true, true, null, "Table");

		private string Script(DbObject local, DbObject original)
		{
			// Trimmed so comparisons ignore leading and trailing line breaks.
			return container.Resolve<IComparisonService>().GetAlterScript(local, original, container.Resolve<IDbObjectScriptGenerationHelper>().CreateMinimalSynchronizationOptions(), true, false, true).Trim();
		}

		private void Save(DbObject local, DbObject original)
		{
			ISqlExecutor executor = container.Resolve<ISqlExecutor>();
			executor.ConnectionSupport = connection;
			// With no original the local object is passed, so a new object is created. The options
			// given are ignored in favour of the minimal options.
			executor.SaveSourceObject(options => Script(local, original), original ?? local, null);
		}

		[Fact]
		public void AddedColumnIsScriptedAndSaved()
		{
			SqlTable parts = Read("Parts"), local = (SqlTable)parts.CloneTo(null);
			local.Columns.Add(new SqlColumn(local.Container, "Price", local) { DataType = new SqlColumnType("decimal") { Precision = 8, Scale = 2 } });
			Assert.Equal("ALTER TABLE [dbo].[Parts] ADD [Price] decimal(8, 2) NULL;", Script(local, parts));
			Save(local, parts);
			Assert.Equal("decimal(8, 2)", Read("Parts").Columns["Price"].DataType.GetTypeString());
		}

		[Fact]
		public void NewNotNullColumnIsAddedWithItsDefaultToATableWithRowsAndAnOldColumnsDefaultOnItsOwn()
		{
			QueryHelper.ExecuteScript(connection, "USE Depot\nGO\nCREATE TABLE dbo.Tags (Id int NOT NULL, Note varchar(10) NULL)\nGO\nINSERT INTO dbo.Tags (Id) VALUES (1), (2)");
			SqlTable tags = Read("Tags"), local = (SqlTable)tags.CloneTo(null);
			local.Columns.Add(new SqlColumn(local.Container, "Flag", local) { DataType = new SqlColumnType("int"), Nullable = false });
			foreach (string column in new[] { "Flag", "Note" })
			{
				SqlDefaultConstraint constraint = (SqlDefaultConstraint)local.CreateConstraint("DefaultConstraint");
				constraint.Name = "DF_Tags_" + column;
				constraint.Condition = column == "Flag" ? "(0)" : "('n')";
				constraint.Columns.Add(local.Columns[column]);
				local.Constraints.Add(constraint);
			}
			// The new NOT NULL column carries its default inline in ADD, so the two existing rows
			// can be filled. The old column's default is added on its own with FOR.
			Assert.Equal("ALTER TABLE [dbo].[Tags] ADD [Flag] int NOT NULL CONSTRAINT [DF_Tags_Flag] DEFAULT (0);\r\nALTER TABLE [dbo].[Tags] ADD CONSTRAINT [DF_Tags_Note] DEFAULT ('n') FOR [Note];", Script(local, tags));
			Save(local, tags);
			Assert.Equal("DF_Tags_Flag", ((SqlColumn)Read("Tags").Columns["Flag"]).GetDefaultConstraint().Name);
			// Both rows are filled with Flag = 0 by the inline default, while Note stays NULL: a
			// default added to an existing column does not change rows that are already there.
			Assert.Equal(2L, Convert.ToInt64(QueryHelper.ExecuteScalar(connection, "SELECT COUNT(*) FROM Depot.dbo.Tags WHERE Flag = 0 AND Note IS NULL")));
		}

		[Fact]
		public void ChangedTypeAltersTheColumnAndRecreatesItsIndex()
		{
			SqlTable parts = Read("Parts"), local = (SqlTable)parts.CloneTo(null);
			local.Columns["Name"].DataType.Length = 80;
			// The index on Name is dropped before the column is altered and created again
			// afterwards. Whether a COLLATE clause is scripted is left open.
			Assert.Matches(@"^DROP INDEX \[IX_Parts_Name\] ON \[dbo\]\.\[Parts\];\r\nALTER TABLE \[dbo\]\.\[Parts\] ALTER COLUMN \[Name\] nvarchar\(80\)( COLLATE \w+)? NOT NULL;\r\nCREATE NONCLUSTERED INDEX \[IX_Parts_Name\] ON \[dbo\]\.\[Parts\] \(\[Name\]\);$", Script(local, parts));
			Save(local, parts);
			SqlTable saved = Read("Parts");
			Assert.Equal("nvarchar(80)", saved.Columns["Name"].DataType.GetTypeString());
			Assert.NotNull(saved.Indexes["IX_Parts_Name"]);
		}

		[Fact]
		public void DroppedIndexIsDropped()
		{
			connection.ExecuteNonQuery("USE Depot; CREATE INDEX IX_Racks_Size ON dbo.Racks (Size)");
			SqlTable racks = Read("Racks"), local = (SqlTable)racks.CloneTo(null);
			local.Indexes.Remove(local.Indexes["IX_Racks_Size"]);
			Assert.Equal("DROP INDEX [IX_Racks_Size] ON [dbo].[Racks];", Script(local, racks));
			Save(local, racks);
			// IX_Racks_Size was the only index on Racks.
			Assert.Empty(Read("Racks").Indexes.Cast<DbObject>());
		}

		[Fact]
		public void AddedCheckIsAdded()
		{
			SqlTable racks = Read("Racks"), local = (SqlTable)racks.CloneTo(null);
			SqlCheckConstraint check = (SqlCheckConstraint)local.CreateConstraint("CheckConstraint");
			check.Name = "CK_Racks_Size";
			check.Condition = "([Size]>(0))";
			local.Constraints.Add(check);
			Assert.Equal("ALTER TABLE [dbo].[Racks] ADD CONSTRAINT [CK_Racks_Size] CHECK ([Size]>(0));", Script(local, racks));
			Save(local, racks);
			Assert.Equal("CK_Racks_Size", Read("Racks").Constraints.OfType<SqlCheckConstraint>().Single().Name);
		}

		[Fact]
		public void ChangedTypeRecreatesATableLevelCheckThatNamesTheColumnAndLeavesTheOther()
		{
			connection.ExecuteNonQuery("USE Depot; CREATE TABLE dbo.Shelves (Id int NOT NULL, Pages smallint NULL, Price money NULL, CONSTRAINT CK_Shelves_Pages CHECK (Pages < 5000), CONSTRAINT CK_Shelves_Price CHECK (Price >= 0))");
			SqlTable shelves = Read("Shelves"), local = (SqlTable)shelves.CloneTo(null);
			local.Columns["Pages"].DataType = new SqlColumnType("int");
			// Only the check that names Pages is dropped and added back around the alter.
			// CK_Shelves_Price does not appear in the script.
			Assert.Equal("ALTER TABLE [dbo].[Shelves] DROP CONSTRAINT [CK_Shelves_Pages];\r\nALTER TABLE [dbo].[Shelves] ALTER COLUMN [Pages] int NULL;\r\nALTER TABLE [dbo].[Shelves] ADD CONSTRAINT [CK_Shelves_Pages] CHECK (Pages < 5000);", Script(local, shelves));
		}

		[Fact]
		public void RenamedAndRetypedColumnIsNamedByItsNewNameInTheChecksAddedAgain()
		{
			connection.ExecuteNonQuery("USE Depot; CREATE TABLE dbo.Volumes (Id int NOT NULL, Pages smallint NULL CONSTRAINT CK_Volumes_Pages CHECK (Pages > 0), [Year] int NULL, Title nvarchar(200) NULL, " +
				"CONSTRAINT CK_Volumes_Max CHECK ([Pages] < 5000), CONSTRAINT CK_Volumes_Year CHECK ([Year] <= YEAR(GETDATE())), CONSTRAINT CK_Volumes_Title CHECK (Title <> N'Title'))");
			SqlTable volumes = Read("Volumes"), local = (SqlTable)volumes.CloneTo(null);
			local.Columns["Pages"].Name = "PageCount";
			local.Columns["PageCount"].DataType = new SqlColumnType("bigint");
			// A function named as the column and a string holding its name stay as they are.
			local.Columns["Year"].Name = "PubYear";
			local.Columns["PubYear"].DataType = new SqlColumnType("smallint");
			local.Columns["Title"].Name = "Heading";
			local.Columns["Heading"].DataType = new SqlColumnType("nvarchar", 250);
			Save(local, volumes);
			SqlTable saved = Read("Volumes");
			Assert.Equal("PageCount bigint", saved.Columns[1].Name + " " + ((DbColumn)saved.Columns[1]).DataType.GetTypeString());
			// Sorted on both sides, so constraint order doesn't matter. The texts are as the
			// server stores them: bracketed new names inside outer parentheses.
			Assert.Equal(new[] { "([PageCount] < 5000)", "([PubYear] <= YEAR(GETDATE()))", "([Heading] <> N'Title')", "([PageCount] > 0)" }.OrderBy(text => text), saved.Constraints.OfType<DbCheckConstraint>().Select(check => check.Condition).OrderBy(text => text));
		}

		[Fact]
		public void BrokenCheckIsRefusedWithTheServersError()
		{
			SqlTable racks = Read("Racks"), local = (SqlTable)racks.CloneTo(null);
			SqlCheckConstraint check = (SqlCheckConstraint)local.CreateConstraint("CheckConstraint");
			check.Name = "CK_Racks_Broken";
			check.Condition = "([Missing] >)";
			local.Constraints.Add(check);
			Exception error = Assert.ThrowsAny<Exception>(() => Save(local, racks));
			Assert.False(string.IsNullOrEmpty(error.Message));
			// The refused save leaves nothing on the server.
			Assert.DoesNotContain(Read("Racks").Constraints.Cast<DbObject>(), constraint => constraint.Name == "CK_Racks_Broken");
		}

		[Fact]
		public void RenamedTableIsRenamedAfterItsDropsAndBeforeItsOtherChanges()
		{
			connection.ExecuteNonQuery("USE Depot; CREATE TABLE dbo.Stock (Id int NOT NULL CONSTRAINT PK_Stock PRIMARY KEY, Code varchar(10) NOT NULL, Qty int NULL); CREATE INDEX IX_Stock_Code ON dbo.Stock (Code)");
			SqlTable stock = Read("Stock"), local = (SqlTable)stock.CloneTo(null);
			local.Name = "Stocks";
			local.Indexes.Remove(local.Indexes["IX_Stock_Code"]);
			local.Columns["Qty"].DataType = new SqlColumnType("bigint");
			local.Columns.Add(new SqlColumn(local.Container, "Price", local) { DataType = new SqlColumnType("money") });
			SqlCheckConstraint check = (SqlCheckConstraint)local.CreateConstraint("CheckConstraint");
			check.Name = "CK_Stock_Qty";
			check.Condition = "([Qty]>=(0))";
			local.Constraints.Add(check);
			// Order matters: the dropped index goes first, under the old name, then the table is
			// renamed, and every later change names it Stocks.
			Assert.Equal("DROP INDEX [IX_Stock_Code] ON [dbo].[Stock];\r\nEXEC sp_rename N'[dbo].[Stock]', N'Stocks', 'OBJECT';\r\nALTER TABLE [dbo].[Stocks] ALTER COLUMN [Qty] bigint NULL;\r\n" +
				"ALTER TABLE [dbo].[Stocks] ADD [Price] money NULL;\r\nALTER TABLE [dbo].[Stocks] ADD CONSTRAINT [CK_Stock_Qty] CHECK ([Qty]>=(0));", Script(local, stock));
			Save(local, stock);
			SqlTable saved = Read("Stocks");
			Assert.Equal(new[] { "Id int", "Code varchar(10)", "Qty bigint", "Price money" }, saved.Columns.Cast<DbColumn>().Select(column => column.Name + " " + column.DataType.GetTypeString()));
			// The primary key keeps the name PK_Stock after the table is renamed.
			Assert.Equal(new[] { "PK_Stock" }, saved.Indexes.Cast<DbObject>().Select(index => index.Name));
			Assert.Equal(new[] { "PK_Stock", "CK_Stock_Qty" }, saved.Constraints.Cast<DbObject>().Select(constraint => constraint.Name));
		}

		[Fact]
		public void RenamedColumnKeyAndIndexAreRenamedInPlace()
		{
			connection.ExecuteNonQuery("USE Depot; CREATE TABLE dbo.Trays (Id int NOT NULL CONSTRAINT PK_Trays PRIMARY KEY, Width int NULL); CREATE INDEX IX_Trays_Width ON dbo.Trays (Width)");
			SqlTable trays = Read("Trays"), local = (SqlTable)trays.CloneTo(null);
			local.Columns["Width"].Rename("Breadth");
			local.Indexes["IX_Trays_Width"].Rename("IX_Trays_Breadth");
			local.Constraints["PK_Trays"].Rename("PK_Tray");
			local.Indexes["PK_Trays"].Rename("PK_Tray");
			// The key's constraint and its index are both renamed in the model, yet only one
			// sp_rename covers them. Objects are given with their schema and indexes with their
			// table.
			Assert.Equal("EXEC sp_rename N'[dbo].[Trays].[Width]', N'Breadth', 'COLUMN';\r\nEXEC sp_rename N'[dbo].[PK_Trays]', N'PK_Tray', 'OBJECT';\r\nEXEC sp_rename N'[dbo].[Trays].[IX_Trays_Width]', N'IX_Trays_Breadth', 'INDEX';", Script(local, trays));
			Save(local, trays);
			SqlTable saved = Read("Trays");
			Assert.Equal(new[] { "Id", "Breadth" }, saved.Columns.Cast<DbColumn>().Select(column => column.Name));
			Assert.Equal(new[] { "IX_Trays_Breadth", "PK_Tray" }, saved.Indexes.Cast<DbObject>().Select(index => index.Name).OrderBy(name => name));
		}

		[Fact]
		public void DroppedColumnNewDefaultStatisticsAndChangedTriggerAreApplied()
		{
			QueryHelper.ExecuteScript(connection, "USE Depot\nGO\nCREATE TABLE dbo.Lots (Id int NOT NULL, Note varchar(10) NULL, Kind int NULL)\nGO\nCREATE TRIGGER dbo.TR_Lots ON dbo.Lots AFTER INSERT AS SET NOCOUNT ON");
			SqlTable lots = Read("Lots"), local = (SqlTable)lots.CloneTo(null);
			local.Columns.Remove(local.Columns["Note"]);
			SqlDefaultConstraint kind = (SqlDefaultConstraint)local.CreateConstraint("DefaultConstraint");
			// System-named: the script adds DEFAULT without CONSTRAINT and a name, and the server
			// picks the name.
			kind.IsSystemNamed = true;
			kind.Condition = "((7))";
			kind.Columns.Add(local.Columns["Kind"]);
			local.Constraints.Add(kind);
			SqlStatistics statistics = local.CreateStatistics();
			statistics.Columns.Add(local.Columns["Kind"]);
			local.Statistics.Add(statistics);
			((DbTrigger)local.Triggers[0]).Sql = "CREATE TRIGGER dbo.TR_Lots ON dbo.Lots AFTER INSERT, UPDATE AS SET NOCOUNT ON";
			// The changed trigger is scripted as ALTER TRIGGER between GO lines, because a trigger
			// statement must stand alone in its batch.
			Assert.Equal("ALTER TABLE [dbo].[Lots] DROP COLUMN [Note];\r\nALTER TABLE [dbo].[Lots] ADD DEFAULT ((7)) FOR [Kind];\r\nCREATE STATISTICS [ST_Lots1] ON [dbo].[Lots] ([Kind]);\r\n" +
				"GO\r\nALTER TRIGGER dbo.TR_Lots ON dbo.Lots AFTER INSERT, UPDATE AS SET NOCOUNT ON\r\nGO", Script(local, lots));
			Save(local, lots);
			SqlTable saved = Read("Lots");
			Assert.Equal(new[] { "Id", "Kind" }, saved.Columns.Cast<DbColumn>().Select(column => column.Name));
			Assert.Equal("((7))", saved.Columns["Kind"].DefaultValue);
			Assert.Equal("ST_Lots1", saved.Statistics.Cast<DbObject>().Single().Name);
			Assert.Contains("UPDATE", ((DbTrigger)saved.Triggers[0]).Sql);
		}

		[Fact]
		public void DatabaseFilegroupFileAndOptionsAreAltered()
		{
			SqlDatabase depot = (SqlDatabase)connection.CreateObjectByType("Depot", false, true, true, null, "Database"), local = (SqlDatabase)depot.CloneTo(null);
			local.Filegroups.Add(new SqlDbFileGroup("Archive", local));
			// Sizes are in KB: Size 4096 scripts as 4096KB, MaxSize -1 as UNLIMITED, Growth 1024
			// as 1024KB.
			local.DbFiles.Add(new SqlDbFile("Depot_Archive", local) { Filegroup = "Archive", PhysicalName = @"C:\Data\Depot_Archive.ndf", Size = 4096, MaxSize = -1, Growth = 1024 });
			local.Recovery = "SIMPLE";
			// Flipped from whatever the server reports, so there is a change either way, and the
			// expected text is built from the flipped value.
			local.IsAutoShrink = !depot.IsAutoShrink;
			// The filegroup is added before the file that goes into it.
			Assert.Equal("ALTER DATABASE [Depot] ADD FILEGROUP [Archive];\r\nALTER DATABASE [Depot] ADD FILE (NAME = N'Depot_Archive', FILENAME = N'C:\\Data\\Depot_Archive.ndf', SIZE = 4096KB, MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB) TO FILEGROUP [Archive];\r\n" +
				"ALTER DATABASE [Depot] SET RECOVERY SIMPLE;\r\nALTER DATABASE [Depot] SET AUTO_SHRINK " + (local.IsAutoShrink ? "ON" : "OFF") + ";", Script(local, depot));
			Save(local, depot);
			SqlDatabase saved = (SqlDatabase)connection.CreateObjectByType("Depot", false, true, true, null, "Database");
			Assert.Equal("Archive", saved.DbFiles.Single(file => file.Name == "Depot_Archive").Filegroup);
			Assert.Equal("SIMPLE", saved.Recovery);
			Assert.Equal(local.IsAutoShrink, saved.IsAutoShrink);
		}

		[Fact]
		public void ChangedIndexOptionIsRecreatedAndForeignKeyAddedLast()
		{
			connection.ExecuteNonQuery("USE Depot; CREATE TABLE dbo.Slots (Id int NOT NULL, PartId int NULL); CREATE INDEX IX_Slots_Part ON dbo.Slots (PartId)");
			SqlTable slots = Read("Slots"), local = (SqlTable)slots.CloneTo(null);
			((SqlIndex)local.Indexes["IX_Slots_Part"]).Fillfactor = 70;
			SqlForeignKey key = (SqlForeignKey)local.CreateConstraint("ForeignKey");
			key.Name = "FK_Slots_Parts";
			key.Columns.Add(local.Columns["PartId"]);
			key.ReferencedTableSchema = "dbo";
			key.ReferencedTableName = "Parts";
			key.ReferencedColumns.Add("Id");
			key.DeleteRule = "CASCADE";
			key.UpdateRule = "NO ACTION";
			local.Constraints.Add(key);
			// The changed fill factor is applied by dropping and recreating the index. The foreign
			// key comes last, and its NO ACTION update rule is not scripted.
			Assert.Equal("DROP INDEX [IX_Slots_Part] ON [dbo].[Slots];\r\nCREATE NONCLUSTERED INDEX [IX_Slots_Part] ON [dbo].[Slots] ([PartId]) WITH (FILLFACTOR = 70);\r\n" +
				"ALTER TABLE [dbo].[Slots] ADD CONSTRAINT [FK_Slots_Parts] FOREIGN KEY ([PartId]) REFERENCES [dbo].[Parts] ([Id]) ON DELETE CASCADE;", Script(local, slots));
			Save(local, slots);
			SqlTable saved = Read("Slots");
			Assert.Equal(70, ((SqlIndex)saved.Indexes["IX_Slots_Part"]).Fillfactor);
			Assert.Equal("CASCADE", saved.Constraints.OfType<SqlForeignKey>().Single().DeleteRule);
		}

		[Fact]
		public void NewTableIsCreated()
		{
			// Marked not created, so it is scripted as CREATE TABLE against a null original. Owner
			// holds the database.
			SqlTable table = new SqlTable(container, "Pallets", null) { ConnectionSupport = connection, Owner = "Depot", SchemaName = "dbo", IsNotCreated = true };
			table.Columns.Add(new SqlColumn(container, "Id", table) { DataType = new SqlColumnType("int"), Nullable = false });
			Assert.StartsWith("CREATE TABLE [dbo].[Pallets] (\r\n  [Id] int NOT NULL\r\n)", Script(table, null));
			Save(table, null);
			Assert.Equal("int", Read("Pallets").Columns["Id"].DataType.GetTypeString());
		}

		[Fact]
		public void UnchangedObjectHasNothingToApply()
		{
			SqlTable parts = Read("Parts");
			Assert.Equal(string.Empty, Script((DbObject)parts.CloneTo(null), parts));
			// No difference is reported as null.
			Assert.Null(container.Resolve<ISchemaComparer>().GetDifference(parts.CloneTo(null), parts, null, null));
		}

		[Fact]
		public void IdentityChangeRebuildsTheTableWithItsRows()
		{
			// The rows copied into the new table don't fire its insert trigger.
			QueryHelper.ExecuteScript(connection, "USE Depot\nGO\nCREATE TABLE dbo.BinLog (Code varchar(10) NULL)\nGO\nCREATE TRIGGER dbo.TR_Bins ON dbo.Bins AFTER INSERT AS INSERT INTO dbo.BinLog (Code) SELECT Code FROM inserted");
			SqlTable bins = Read("Bins"), local = (SqlTable)bins.CloneTo(null);
			((SqlColumn)local.Columns["Id"]).IsIdentity = true;
			Assert.Equal(RebuildType.Rebuild, container.Resolve<ISchemaComparer>().GetDifference(local, bins, null, null).RebuildType);
			Save(local, bins);
			Assert.True(((SqlColumn)Read("Bins").Columns["Id"]).IsIdentity);
			Assert.Equal(2L, Convert.ToInt64(QueryHelper.ExecuteScalar(connection, "SELECT COUNT(*) FROM Depot.dbo.Bins")));
			// The two rows were copied into the rebuilt table, yet BinLog stays empty.
			Assert.Equal(0L, Convert.ToInt64(QueryHelper.ExecuteScalar(connection, "SELECT COUNT(*) FROM Depot.dbo.BinLog")));
		}

		[Fact]
		public void RebuildIsRefusedWhenTheOptionsForbidIt()
		{
			SqlTable bins = Read("Bins"), local = (SqlTable)bins.CloneTo(null);
			// A new first column and a moved column change the column order, which ALTER TABLE
			// cannot do, so a rebuild is needed and the options forbid it.
			local.Columns.Insert(0, new SqlColumn(local.Container, "First", local) { DataType = new SqlColumnType("int") });
			local.Columns.Move(2, 1);
			ISchemaComparisonOptions options = container.Resolve<IDbObjectScriptGenerationHelper>().CreateMinimalSynchronizationOptions();
			options.SetValue("AllowTableRebuild", false);
			Assert.Throws<InvalidOperationException>(() => container.Resolve<IComparisonService>().GetAlterScript(local, bins, options, true, false, true));
		}

		[Fact]
		public void ChangedViewIsAltered()
		{
			SqlView view = (SqlView)connection.CreateObjectByType("dbo.HeavyParts", false, true, true, null, "View"), local = (SqlView)view.CloneTo(null);
			// A text written CREATE OR ALTER is altered with ALTER.
			local.Sql = "CREATE OR ALTER VIEW dbo.HeavyParts AS SELECT Id, Name FROM dbo.Parts WHERE Weight > 20";
			local.IsSchemaBound = true;
			// GO lines are removed so that only the statement is compared.
			Assert.Equal("ALTER VIEW dbo.HeavyParts WITH SCHEMABINDING AS SELECT Id, Name FROM dbo.Parts WHERE Weight > 20;", Script(local, view).Replace("GO", string.Empty).Trim());
			Save(local, view);
			SqlView saved = (SqlView)connection.CreateObjectByType("dbo.HeavyParts", false, true, true, null, "View");
			Assert.Contains("Weight > 20", saved.Sql);
			Assert.True(saved.IsSchemaBound);
		}

		[Fact]
		public void ViewCodeCarriesItsOptionsAndANewViewTypedAsItsQueryIsCreatedAndThenAltered()
		{
			SqlView view = (SqlView)connection.CreateObjectByType("dbo.HeavyParts", false, true, true, null, "View"), local = (SqlView)view.CloneTo(null);
			local.CheckOption = local.HasMetadata = true;
			// VIEW_METADATA goes before AS, and the check option ends the text on a line of its
			// own.
			Assert.Contains("VIEW_METADATA AS", local.GetDdlText());
			Assert.EndsWith("\r\nWITH CHECK OPTION;", local.GetDdlText());
			SqlView created = new SqlView(container, "LightParts", null) { ConnectionSupport = connection, Owner = "Depot", SchemaName = "dbo", Sql = "SELECT Id FROM dbo.Parts WHERE Weight < 5" };
			Save(created, null);
			// Created, the view is read from the server to be compared with the document's copy, which keeps its edits.
			created.IsNotCreated = false;
			SqlView edited = (SqlView)created.CloneTo(null);
			edited.HasMetadata = true;
			created.DescribeAs(edited, null);
			// The ALTER text uses the bracketed name and puts the query on a new line.
			Assert.Equal("ALTER VIEW [dbo].[LightParts] WITH VIEW_METADATA AS\r\nSELECT Id FROM dbo.Parts WHERE Weight < 5;", Script(edited, created).Replace("GO", string.Empty).Trim());
		}

		[Fact]
		public void NewIndexNamedAsASavedOneIsCreatedAndRefusedWithTheServersError()
		{
			SqlTable parts = Read("Parts"), local = (SqlTable)parts.CloneTo(null);
			SqlRelationalIndex index = (SqlRelationalIndex)local.CreateIndex("NonClusteredIndex");
			index.Name = "IX_Parts_Name";
			index.AddColumn(local.Columns["Weight"]);
			local.Indexes.Add(index);
			// The script still creates the index even though that name is taken, and it is the
			// server that refuses it.
			Assert.Equal("CREATE NONCLUSTERED INDEX [IX_Parts_Name] ON [dbo].[Parts] ([Weight]);", Script(local, parts));
			Assert.Contains("IX_Parts_Name' already exists", Assert.ThrowsAny<Exception>(() => Save(local, parts)).Message);
		}

		private class ErrorHandler : Devart.DbForge.Repository.IErrorHandler
		{
			public Exception Error;

			/// <summary>
			/// Only the latest exception is kept; each call overwrites the one before.
			/// </summary>
			public bool ProcessException(Exception ex, ErrorCategory category)
			{
				Error = ex;
				return true;
			}
		}

		private IDbObjectModel Parse(string text, ErrorHandler handler = null)
		{
			IDbObjectSourceConnection source = container.Resolve<IDbObjectSourceConnection>("ScriptSource", text, new Location(LocationType.Database, "Crates", Constants.SqlProviderId));
			// Objects written without a database are placed in Depot.
			source.DefaultOwners.Add(DbObjectType.Database, "Depot");
			Devart.DbForge.Repository.IObjectRepository repository = container.Resolve<Devart.DbForge.Repository.IObjectRepository>(new Devart.DbForge.Repository.RepositoryOptions(source) { ErrorHandler = handler });
			repository.Mapper = container.Resolve<Devart.DbForge.Repository.IObjectMapper>("ScriptMapper", source);
			repository.Fill(null);
			return repository.GetRootObjects(DbObjectType.Database)[0];
		}

		[Fact]
		public void EditedCodeIsReadBackIntoTheObject()
		{
			SqlTable crates = Read("Crates");
			string ddl = crates.GetDdlText();
			Func<string, SqlTable> read = text =>
			{
				SqlTable local = (SqlTable)crates.CloneTo(null);
				// Database, then its first schema, then that schema's first table.
				container.Resolve<IDbObjectTransformer>().ToDbObjectFromModel(container, local, Parse(text).Members.GetMembersOfType(DbObjectType.Schema)[0].Members.GetMembersOfType(DbObjectType.Table)[0]);
				return local;
			};
			// Reading the server's own DDL back gives an object with nothing to apply.
			Assert.Equal(string.Empty, Script(read(ddl), crates));
			SqlTable edited = read(ddl.Replace("[Qty] int NOT NULL", "[Qty] int NOT NULL,\r\n  [Note] varchar(30) NULL").Replace("Crates of parts", "Boxes"));
			// The description already exists, so the edit is scripted with
			// sp_updateextendedproperty rather than sp_addextendedproperty.
			Assert.Equal("ALTER TABLE [dbo].[Crates] ADD [Note] varchar(30) NULL;\r\nEXEC sys.sp_updateextendedproperty N'MS_Description', N'Boxes', 'SCHEMA', N'dbo', 'TABLE', N'Crates'", Script(edited, crates));
		}

		[Fact]
		public void EditedViewCodeIsReadBackIntoTheView()
		{
			SqlView view = (SqlView)connection.CreateObjectByType("dbo.HeavyParts", false, true, true, null, "View"), local = (SqlView)view.CloneTo(null);
			IDbObjectModel model = Parse("CREATE VIEW dbo.HeavyParts WITH SCHEMABINDING AS SELECT Id FROM dbo.Parts").Members[0].Members.Single();
			container.Resolve<IDbObjectTransformer>().ToDbObjectFromModel(container, local, model);
			// The view keeps the text as typed, with CREATE. The alter script turns it into ALTER
			// and adds a closing semicolon.
			Assert.Equal("CREATE VIEW dbo.HeavyParts WITH SCHEMABINDING AS SELECT Id FROM dbo.Parts", local.Sql);
			Assert.True(local.IsSchemaBound);
			Assert.Equal("ALTER VIEW dbo.HeavyParts WITH SCHEMABINDING AS SELECT Id FROM dbo.Parts;", Script(local, view));
		}

		[Fact]
		public void EditedProcedureCodeIsReadBackIntoTheProcedure()
		{
			SqlProcedure procedure = new SqlProcedure(container, "CountParts", null) { ConnectionSupport = connection, Owner = "Depot", SchemaName = "dbo" };
			IDbObjectModel model = Parse("CREATE PROCEDURE dbo.CountParts AS SELECT COUNT(*) FROM dbo.Parts").Members[0].Members.Single();
			Assert.Equal("Procedure", (string)model.ObjectType);
			container.Resolve<IDbObjectTransformer>().ToDbObjectFromModel(container, procedure, model);
			Assert.Equal("CREATE PROCEDURE dbo.CountParts AS SELECT COUNT(*) FROM dbo.Parts", procedure.Sql);
		}

		[Fact]
		public void LanguageServiceReadsTheObjectsOfCode()
		{
			DbObjectsInfo info = new DbObjectsInfo { ConnectionSupport = connection, Owner = "Depot" };
			new PlainDbLanguageService().GetDatabaseObjects(new System.IO.StringReader(Read("Crates").GetDdlText()), info);
			Assert.False(info.HasSyntaxErrors);
			SqlTable table = (SqlTable)info.DbObjects["Table"].Single();
			Assert.Equal(new[] { "Id", "Label", "Qty" }, table.Columns.Cast<DbColumn>().Select(column => column.Name));
			DbObjectsInfo broken = new DbObjectsInfo { ConnectionSupport = connection, Owner = "Depot" };
			new PlainDbLanguageService().GetDatabaseObjects(new System.IO.StringReader("CREATE TABLE dbo.Crates (Id int"), broken);
			Assert.True(broken.HasSyntaxErrors);
		}

		[Fact]
		public void CodeErrorsAndUnknownNamesAreReported()
		{
			ErrorHandler handler = new ErrorHandler();
			Parse("CREATE TABLE dbo.Crates (\nId int NOT NULL,", handler);
			// The text breaks off on its second line, which reads as StartLine 1, so lines count
			// from zero.
			Assert.Equal(1, ((Devart.DbForge.ScriptSupport.ScriptObjectBuilderException)handler.Error).Error.Span.StartLine);
			IDbObjectModel table = Parse("CREATE TABLE dbo.Crates (Id int NOT NULL)\nGO\nCREATE INDEX IX_Crates_Qty ON dbo.Crates (Qty)").Members[0].Members[0];
			// The index names Qty, which this table text lacks, so Qty is left unresolved.
			Assert.Equal("Qty", table.UnresolvedReferences.Single().Name);
			// Without a handler, the parse error is thrown instead of being recorded.
			Assert.Throws<Devart.DbForge.ScriptSupport.ScriptObjectBuilderException>(() => Parse("CREATE TABLE"));
			// A comment on a table whose text doesn't parse: the parse error is listed, the comment's table is unknown.
			Parse("CREATE TABLE dbo.Crates (Id int NOTATYPE (((\nGO\nEXEC sys.sp_addextendedproperty N'MS_Description', N'Boxes', 'SCHEMA', N'dbo', 'TABLE', N'Crates'", handler);
			Assert.IsType<Devart.DbForge.ScriptSupport.ScriptObjectBuilderException>(handler.Error);
			// The text moves to a database other than the source's Depot, which fails to bind.
			Assert.Throws<Devart.DbForge.Repository.BindServerModelsException>(() => Parse("USE Sales\nGO\nCREATE TABLE dbo.Crates (Id int NOT NULL)"));
		}

		[Fact]
		public void ExecutorTellsTheColumnsOfRowSetsAndRunsFragmentsPastTheirErrors()
		{
			ISqlExecutor executor = container.Resolve<ISqlExecutor>();
			executor.ConnectionSupport = connection;
			executor.Database = "Depot";
			executor.Sql = "SELECT Id, Code FROM dbo.Bins\nGO\nSELECT Missing FROM dbo.Nothing\nGO\nSELECT Id FROM dbo.Racks";
			System.Collections.Generic.List<int> columns = new System.Collections.Generic.List<int>();
			executor.SchemaTableAcquired += (sender, e) => columns.Add(e.SchemaTable.Rows.Count);
			// In fragmentary mode the failing middle batch is passed over. The two SELECTs that
			// run report 2 and 1 columns.
			executor.IsFragmentaryExecute = true;
			executor.Start(true);
			Assert.Equal(new[] { 2, 1 }, columns);
			executor.IsFragmentaryExecute = false;
			// Without fragmentary mode the same text stops at its error and throws.
			Assert.ThrowsAny<Exception>(() => executor.SaveSourceObject(options => executor.Sql, null, null));
		}

		[Fact]
		public void SnapshotHoldsTheObjectAndItsParts()
		{
			IIocContainer comparison = container.Resolve<IComparisonService>().Container;
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(text))
				comparison.Resolve<Devart.DbForge.Snapshot.ISnapshotFormatter>().GetSerializer("Table").Serialize(writer, comparison.Resolve<Devart.DbForge.Snapshot.ISnapshotContext>(), Read("Crates"));
			System.Xml.Linq.XElement table = System.Xml.Linq.XElement.Parse(text.ToString());
			Assert.Equal("Crates", table.Attribute("Name").Value);
			Assert.Equal("nvarchar(20)", table.Elements("Column").Single(column => column.Attribute("Name").Value == "Label").Attribute("DataType").Value);
			Assert.Contains(table.Elements(), part => part.Attribute("Name").Value == "IX_Crates_Qty");
		}

		[Fact]
		public void ObjectMonikerSplitsIntoTypeNameAndConnection()
		{
			string moniker = DocumentUtils.GenerateObjectMoniker(Read("Parts"));
			// A colon inside brackets does not split the moniker, while "C:" is not a moniker and
			// gives null.
			string[] parts = DocumentUtils.SplitMoniker(moniker.Replace("[Parts]", "[Pa:rts]"), "[", "]");
			Assert.Equal("Table", parts[0]);
			Assert.Equal("[Depot].[dbo].[Pa:rts]", parts[1]);
			// The connection name comes from DataConnection when there is one, and from the
			// interface otherwise.
			Assert.Equal(connection.DataConnection?.Name ?? ((IDataConnection)connection).Name, parts[2]);
			Assert.Null(DocumentUtils.SplitMoniker("C:", "[", "]"));
		}
	}

	/// <summary>
	/// Scripting changes to a new query from the started program: the script of an edited table of the host's server opens in a query window.
	/// </summary>
	public class ScriptChangesToQueryTests : IDisposable
	{
		/// <summary>
		/// A new host for every test, disposed by xUnit after each one.
		/// </summary>
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		[Fact]
		public void ScriptOpensInANewQueryWindowOfTheConnection()
		{
			// The server comes from the test run's App.config, and its Sales database must exist.
			string server = System.Configuration.ConfigurationManager.AppSettings["ServerConnectionString"];
			IDataConnectionSupport connection = ServiceManager.GetService<IDataConnectionService>().FindConnection(Constants.SqlProviderId, server, "Sales").ConnectionSupport;
			SqlTable customers = (SqlTable)connection.CreateObjectByType("Sales.dbo.Customers", false, true, true, null, "Table"), local = (SqlTable)customers.CloneTo(null);
			local.Columns.Add(new SqlColumn(local.Container, "Phone", local) { DataType = new SqlColumnType("varchar", 20) });
			IIocContainer container = ServiceManager.GetContainer(Constants.SqlProviderId);
			string script = container.Resolve<IComparisonService>().GetAlterScript(local, customers, container.Resolve<IDbObjectScriptGenerationHelper>().CreateMinimalSynchronizationOptions(), true, false, true);
			DocumentUtils.OpenNewSqlDocument(script, connection);
			// The script becomes the text of the active query document, which uses the same
			// connection string.
			Assert.Equal("ALTER TABLE [dbo].[Customers] ADD [Phone] varchar(20) NULL;", fixture.Host.ActiveQueryDocument.Text.Trim());
			Assert.Equal(connection.ConnectionString, fixture.Host.ActiveQueryDocument.ConnectionString);
		}
	}

	/// <summary>
	/// Applying an editor's changes from the started program: the core editor of part 001 saves an edited table of the host's server.
	/// </summary>
	public class EditorApplyChangesTests : IDisposable
	{
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		private class ObjectDocument : IDbObjectDocument
		{
			public IDbObject DbObject { get; set; }

			public bool IsRunning => false;

			public bool IsPinned { get; set; }

			public IHierarchy DbObjectHierarchy => null;

			public string Moniker => DocumentUtils.GenerateObjectMoniker(DbObject);

			public IDocumentWindow Window => null;

			public DocumentViewCollection Views { get; } = new DocumentViewCollection();

			public void SetModified(bool modified)
			{
			}

			public void OpenView(string viewName)
			{
			}

			public void ShowView(string viewName)
			{
			}

			public void HideView(string viewName)
			{
			}
		}

		[Fact]
		public void UnchangedSaveHasNothingToApplyAndAnAddedColumnIsSaved()
		{
			string server = System.Configuration.ConfigurationManager.AppSettings["ServerConnectionString"];
			IDataConnectionSupport connection = ServiceManager.GetService<IDataConnectionService>().FindConnection(Constants.SqlProviderId, server, "Sales").ConnectionSupport;
			SqlTable orders = (SqlTable)connection.CreateObjectByType("Sales.dbo.Orders", false, true, true, null, "Table");
			using (DbObjectEditor editor = new DbObjectEditor(ServiceManager.GetContainer(Constants.SqlProviderId)))
			{
				editor.Initialize(orders, new ObjectDocument { DbObject = orders });
				// An untouched editor has nothing to apply. LocalObject is the copy the edits go
				// into.
				Assert.Equal(ApplyChangesResult.NoChanges, editor.ApplyChanges());
				SqlTable local = (SqlTable)editor.LocalObject;
				local.Columns.Add(new SqlColumn(local.Container, "Shipped", local) { DataType = new SqlColumnType("bit") });
				Assert.Equal(ApplyChangesResult.Applied, editor.ApplyChanges());
			}
			Assert.Equal("bit", ((SqlTable)connection.CreateObjectByType("Sales.dbo.Orders", false, true, true, null, "Table")).Columns["Shipped"].DataType.GetTypeString());
		}

		[Fact]
		public void BrokenCheckIsRefusedByTheEditorWithTheServersError()
		{
			string server = System.Configuration.ConfigurationManager.AppSettings["ServerConnectionString"];
			IDataConnectionSupport connection = ServiceManager.GetService<IDataConnectionService>().FindConnection(Constants.SqlProviderId, server, "Sales").ConnectionSupport;
			SqlTable customers = (SqlTable)connection.CreateObjectByType("Sales.dbo.Customers", false, true, true, null, "Table");
			using (DbObjectEditor editor = new DbObjectEditor(ServiceManager.GetContainer(Constants.SqlProviderId)))
			{
				editor.Initialize(customers, new ObjectDocument { DbObject = customers });
				((Devart.Shell.IOptionGroup)editor.MinimalSynchronizationOptions).SetValue("ExecuteAsSingleTransaction", true);
				SqlTable local = (SqlTable)editor.LocalObject;
				SqlCheckConstraint check = (SqlCheckConstraint)local.CreateConstraint("CheckConstraint");
				check.Condition = "([Nothing] >)";
				local.Constraints.Add(check);
				Exception error = Assert.ThrowsAny<Exception>(() => editor.ApplyChanges());
				// The server's own exception comes through unwrapped.
				Assert.Contains("SqlServerStandIn", error.GetType().FullName);
			}
			// The statement the server could not even parse left the save's transaction open: the script rolls it back on the reused connection.
			Assert.Equal(0, Convert.ToInt32(QueryHelper.ExecuteScalar(connection, "SELECT @@TRANCOUNT")));
			// No check constraint is left on Customers.
			Assert.Empty(((SqlTable)connection.CreateObjectByType("Sales.dbo.Customers", false, true, true, null, "Table")).Constraints.OfType<SqlCheckConstraint>());
		}
	}
}
