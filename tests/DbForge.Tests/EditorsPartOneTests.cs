using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.Security;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Xunit;

namespace DbForge.Tests
{
	/// <summary>
	/// Part 001's jobs as the program joins them, over objects described from the stand-in server.
	/// </summary>
	public class EditorsPartOneTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance of the class for each test, so every test gets a host of its
		/// own, closed again by Dispose.
		/// </summary>
		private readonly HostFixture host = new HostFixture();

		public void Dispose()
		{
			host.Dispose();
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (DateTime end = DateTime.Now.AddSeconds(10); !condition() && DateTime.Now < end; Thread.Sleep(10))
				System.Windows.Forms.Application.DoEvents();
		}

		[Fact]
		public void AnIndexMadeUniqueKeepsADefaultNameInStepAndAGivenNameAsItIs()
		{
			SqlTable items = (SqlTable)RefactoringTests.Connect("editors-indexes").CreateObjectByType("dbo.Items", false, true, true, null, "Table");
			IDbObjectEditHelper helper = ServiceManager.GetContainer(items.ConnectionSupport.Provider).Resolve<IDbObjectEditHelper>();
			DbTableIndexesViewModel indexes = new DbTableIndexesViewModel { DbObject = items };
			indexes.CreateIndex("Index");
			indexes.CreateIndex("Index");
			// The two indexes just created are the list's last two items. The first gets a name
			// generated against the table's indexes and constraints; the second gets a name typed
			// as the user would.
			DbIndexViewModel generated = (DbIndexViewModel)indexes.Items[indexes.Items.Count - 2], given = (DbIndexViewModel)indexes.Items[indexes.Items.Count - 1];
			generated.DbObject.Name = helper.GenerateName(generated.DbObject, DbObjectViewModelHelper.GetIndexesAndConsrtaints(items));
			given.DbObject.Name = "IX_Mine";
			// A generated index name is the IDX_ prefix followed by the table's name: Items gives
			// IDX_Items.
			Assert.Equal("IDX_Items", generated.DbObject.Name);

			// Making the indexes unique changes only the prefix of a generated name (IDX_Items
			// becomes UK_Items); a name the user gave stays as it is.
			generated.Unique = true;
			given.Unique = true;

			Assert.Equal("UK_Items", generated.DbObject.Name);
			Assert.Equal("IX_Mine", given.DbObject.Name);
		}

		[Fact]
		public void ATableTakesOnePrimaryKeyFromItsConstraintsViewModel()
		{
			SqlTable codes = (SqlTable)RefactoringTests.Connect("editors-constraints").CreateObjectByType("dbo.Codes", false, true, true, null, "Table");
			DbTableConstraintsViewModel constraints = new DbTableConstraintsViewModel { DbObject = codes };
			constraints.AddConstraint("Primary");
			// "Primary" creates the table's primary key. It is both PrimaryKey and a member of
			// Constraints, and it is the item last added to the view model.
			Assert.Same(codes.PrimaryKey, ((DbObjectViewModel)constraints.Items[constraints.Items.Count - 1]).DbObject);
			Assert.Contains(codes.PrimaryKey, codes.Constraints.Cast<object>());

			// A second primary key is refused with a MessageException, and the first one stays.
			Assert.Throws<MessageException>(() => constraints.AddConstraint("Primary"));
			// The last item is the primary key, so deleting it clears PrimaryKey.
			constraints.DeleteConstraint(constraints.Items.Count - 1);
			Assert.Null(codes.PrimaryKey);
		}

		[Fact]
		public void ANameTypedInOneNameBoxIsShownByTheOthers()
		{
			SqlTable codes = (SqlTable)RefactoringTests.Connect("editors-names").CreateObjectByType("dbo.Codes", false, true, true, null, "Table");
			// Both view models edit the same table. A name set through one raises ObjectName on
			// the other, which then reads the table's new name.
			DbTableNameViewModel typed = new DbTableNameViewModel { DbObject = codes }, shown = new DbTableNameViewModel { DbObject = codes };
			List<string> changes = new List<string>();
			shown.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

			typed.ObjectName = "CodeList";

			Assert.Equal("CodeList", codes.Name);
			Assert.Contains("ObjectName", changes);
			Assert.Equal("CodeList", shown.ObjectName);
		}

		[Fact]
		public void CollectionViewerListsAndSelectsTheCollectionsObjects()
		{
			SqlTable table = (SqlTable)RefactoringTests.Connect("editors-viewer").CreateObjectByType("dbo.Items", false, true, true, null, "Table");
			using (DbObjectCollectionViewer viewer = new DbObjectCollectionViewer())
			{
				viewer.Collection = (DbObjectCollection)table.Columns;
				Assert.Same(table.Columns, viewer.Collection);
				// Setting Collection selects its first object, the column Id.
				Assert.Same(table.Columns["Id"], ((IDbObjectCollectionViewer)viewer).SelectedObject);
				viewer.Reload(table.Indexes);
				// Reload switches to another collection and selects its first object, or nothing
				// when that collection is empty.
				Assert.Equal(table.Indexes.Cast<object>().FirstOrDefault(), viewer.SelectedObject);
			}
		}
	}

	/// <summary>
	/// Rename with refactoring through the provider's <see cref="IDbObjectRefactor"/>, on a server of its own.
	/// </summary>
	public class RefactoringTests
	{
		/// <summary>
		/// Seed creates the database itself, so each server it runs on must not have a Depot yet.
		/// </summary>
		private const string Seed = @"CREATE DATABASE Depot
GO
USE Depot
GO
CREATE TABLE dbo.Items (Id int NOT NULL PRIMARY KEY, Code varchar(10) NULL)
GO
CREATE TABLE dbo.Codes (Code varchar(10) NOT NULL)
GO
CREATE VIEW dbo.ItemCodes AS SELECT i.Id, i.[Code] FROM dbo.Items i WHERE i.Code IS NOT NULL
GO
CREATE VIEW dbo.AllCodes AS SELECT Code FROM dbo.Codes";

		/// <summary>
		/// Every caller passes a server name of its own, so each server gets the seed once.
		/// </summary>
		internal static SqlConnectionSupport Connect(string server)
		{
			SqlServerStandIn.Server.Get(server).ExecuteScript(Seed);
			SqlServerProvider.Register();
			return new SqlConnectionSupport("Data Source=" + server + ";Initial Catalog=Depot;User ID=sa;Password=sa");
		}

		/// <summary>
		/// Hands start a callback and blocks for up to 30 seconds until that callback runs. It
		/// returns the value the callback was given, and the test fails if the time runs out.
		/// </summary>
		private static T Wait<T>(Action<Action<T>> start)
		{
			T result = default(T);
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				// The result is stored before Set, so it is in place once Wait returns, whatever
				// thread the callback runs on.
				start(value => { result = value; done.Set(); });
				Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
			}
			return result;
		}

		private static IList<IDbObjectRefactorEntry> FindEntries(IDbObjectRefactor refactor, IDbObject dbObject, string newName)
		{
			GetEntriesDoneEventArgs found = Wait<GetEntriesDoneEventArgs>(done =>
			{
				// The handler is attached before the call starts, so a completion raised before
				// the call returns is not missed.
				refactor.GetEntriesDone += (sender, e) => done(e);
				refactor.GetEntriesAsync(dbObject, newName, false);
			});
			Assert.Null(found.Error);
			return found.Entries;
		}

		private static string GenerateScript(IDbObjectRefactor refactor, IList<IDbObjectRefactorEntry> entries)
		{
			GenerateScriptDoneEventArgs generated = Wait<GenerateScriptDoneEventArgs>(done =>
			{
				refactor.GenerateScriptDone += (sender, e) => done(e);
				refactor.GenerateScriptAsync(entries);
			});
			Assert.Null(generated.Error);
			return generated.Script;
		}

		[Fact]
		public void RenamingAColumnRewritesTheModulesThatNameItAndItsTable()
		{
			SqlConnectionSupport connection = Connect("refactor-tests");
			IDbObjectRefactor refactor = ServiceManager.GetContainer(connection.Provider).Resolve<IDbObjectRefactor>();
			SqlTable items = (SqlTable)connection.CreateObjectByType("dbo.Items", false, true, true, null, "Table");
			IList<IDbObjectRefactorEntry> entries = FindEntries(refactor, items.Columns["Code"], "ItemCode");

			IDbObjectRefactorEntry entry = Assert.Single(entries);
			// Code occurs twice in ItemCodes, in the select list and in the WHERE. Each occurrence
			// is a dependency of the one entry.
			Assert.Equal(new[] { "ItemCodes", "ItemCodes" }, entry.Dependencies.Select(item => item.DependentObject.Name));
			// OriginalText keeps the brackets the view's text wrote, so the first occurrence reads
			// [Code].
			Assert.Equal("[Code]", entry.Dependencies[0].OriginalText);
			// These are offsets into the view's text: 44 is the '[' of i.[Code], and 76 is the 'C'
			// of i.Code after WHERE.
			Assert.Equal(new[] { 44, 76 }, entry.Dependencies.Select(item => item.Address.TextSpan.Left));

			QueryHelper.ExecuteScript(connection, GenerateScript(refactor, entries));
			string definition = (string)QueryHelper.ExecuteScalar(connection, "SELECT m.definition FROM sys.sql_modules m WHERE m.object_id = OBJECT_ID('dbo.ItemCodes')");
			// Both occurrences are rewritten as ItemCode without brackets.
			Assert.Equal("CREATE VIEW dbo.ItemCodes AS SELECT i.Id, i.ItemCode FROM dbo.Items i WHERE i.ItemCode IS NOT NULL", definition);
			Assert.Equal(1, Convert.ToInt32(QueryHelper.ExecuteScalar(connection, "SELECT COUNT(*) FROM sys.columns WHERE object_id = OBJECT_ID('dbo.Items') AND name = 'ItemCode'")));
		}

		[Fact]
		public void UncheckedOccurrencesAndTheRenameItselfAreLeftOut()
		{
			SqlConnectionSupport connection = Connect("refactor-unchecked");
			IDbObjectRefactor refactor = ServiceManager.GetContainer(connection.Provider).Resolve<IDbObjectRefactor>();
			SqlTable codes = (SqlTable)connection.CreateObjectByType("dbo.Codes", false, true, true, null, "Table");
			IList<IDbObjectRefactorEntry> entries = FindEntries(refactor, codes, "CodeList");
			IDbObjectRefactorEntry entry = Assert.Single(entries);
			Assert.Equal("AllCodes", Assert.Single(entry.Dependencies).DependentObject.Name);

			// With the rename and its only dependency both unticked, the script is empty.
			entry.MainItem.PerformRenaming = false;
			entry.Dependencies[0].PerformRenaming = false;
			Assert.Equal(string.Empty, GenerateScript(refactor, entries));
			entry.Dependencies[0].PerformRenaming = true;
			// With only the dependency ticked, the script holds just the ALTER VIEW, a GO line,
			// and a trailing newline.
			Assert.Equal("ALTER VIEW dbo.AllCodes AS SELECT Code FROM dbo.CodeList" + Environment.NewLine + "GO" + Environment.NewLine, GenerateScript(refactor, entries));
		}
	}
}
