using System;
using System.Linq;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.Integration;
using Devart.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using Xunit;

namespace DbForge.Tests
{
	/// <summary>
	/// Saving a table edited in its document from the started program: the pages' view models change it, the document's
	/// commands script the changes and update the database, and the table reopened shows what the server holds.
	/// </summary>
	public class DocumentSavingTests : IDisposable
	{
		/// <summary>
		/// Static and internal, so every test of this class and CodeViewTests runs its scripts
		/// against the same server and the same Sales database.
		/// </summary>
		internal static readonly SqlServerStandIn.Server server = SqlServerStandIn.Server.Get("(local)");

		/// <summary>
		/// Not readonly, because EditedTableIsScriptedUpdatedAndReopenedWithItsNewState replaces
		/// the fixture to make the host read the server again.
		/// </summary>
		private HostFixture fixture;

		public DocumentSavingTests()
		{
			// Object Explorer reads the server when the host starts.
			server.ExecuteScript("CREATE TABLE dbo.Shipments (Id int NOT NULL CONSTRAINT PK_Shipments PRIMARY KEY, Code varchar(10) NOT NULL, Qty int NULL)\nGO\nCREATE INDEX IX_Shipments_Code ON dbo.Shipments (Code)", "Sales");
			fixture = new HostFixture();
		}

		public void Dispose()
		{
			// The host goes first, so its documents and connections are closed before the tables
			// are dropped. Intersect drops only the listed tables that exist: a test may rename
			// Shipments to Consignments or create Pallets, and a DROP of an absent table would
			// fail.
			fixture.Dispose();
			// The server is the other tests' too.
			foreach (string table in Tables().Intersect(new[] { "Shipments", "Consignments", "Pallets" }))
				server.ExecuteScript("DROP TABLE dbo." + table, "Sales");
		}

		/// <summary>
		/// Last() takes the final result set of the script. The names are sorted so the tests can
		/// compare them with ordered arrays.
		/// </summary>
		private static string[] Tables()
		{
			return server.ExecuteScript("SELECT name FROM sys.tables ORDER BY name", "Sales").Last().Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).ToArray();
		}

		/// <summary>
		/// Lazy depth-first walk that yields each node before its descendants, so the whole Object
		/// Explorer tree can be searched as one sequence.
		/// </summary>
		internal static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
		}

		/// <summary>
		/// The same walk over a control's children, used to find a view, text box or button at any
		/// depth.
		/// </summary>
		internal static System.Collections.Generic.IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		/// <summary>
		/// Finds the first tree node whose text equals node, such as "dbo.Shipments", selects it
		/// and clicks Edit Table in its context menu. Single() then requires exactly one open
		/// object document, so a test must not already have one open.
		/// </summary>
		internal static IDbObjectDocument Edit(HostFixture fixture, string node)
		{
			TreeView tree = fixture.Host.ObjectExplorer.Tree;
			Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerHierarchyNode found = All(tree.Nodes).OfType<Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerHierarchyNode>().First(n => n.Text == node);
			tree.SelectedNode = found;
			fixture.Host.ObjectExplorer.CreateContextMenu(found).Items.Cast<ToolStripItem>().Single(i => i.Text == "Edit Table").PerformClick();
			return ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().Single();
		}

		/// <summary>
		/// The view model of the first view of type <typeparamref name="TView"/> on the page <paramref name="page"/>, the page shown as a user's click on its tab shows it.
		/// </summary>
		internal static TViewModel ViewModel<TView, TViewModel>(IDbObjectDocument document, string page) where TView : DbObjectView where TViewModel : DbObjectViewModel
		{
			document.Window.ActiveView = document.Views[page];
			// Takes the first view of type TView on the page. The cast throws if that view's
			// ViewModel is of another type.
			return (TViewModel)All((Control)document.Views[page].Control).OfType<TView>().First().ViewModel;
		}

		internal static OLECMDF Command(HostFixture fixture, string name, out uint id)
		{
			// Single() throws if no command of PackageCommands.All has this name.
			id = PackageCommands.All.Single(c => c.Name == name).Id;
			string text;
			// The editor tells the document of a change after a short delay.
			for (DateTime end = DateTime.Now.AddSeconds(10); fixture.Host.QueryCommand(id, out text) != (OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED) && DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
			// The state is queried once more after the wait, so on a timeout the caller's
			// assertion shows the state the command actually reached.
			return fixture.Host.QueryCommand(id, out text);
		}

		internal static string[] Names(DbObjectCollectionViewModel collection)
		{
			// A column reads as name and type, for example "Qty bigint". Any other item reads as
			// its object's name, for example "PK_Shipments".
			return collection.Items.Cast<DbObjectViewModel>().Select(item => item is DbColumnViewModel column ? column.Name + " " + column.DataType : item.DbObject.Name).ToArray();
		}

		[Fact]
		public void EditedTableIsScriptedUpdatedAndReopenedWithItsNewState()
		{
			IDbObjectDocument document = Edit(fixture, "dbo.Shipments");
			DbTableColumnsViewModel columns = ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(document, "General");
			// Inserting at Items.Count appends after Id, Code and Qty, so the new column is
			// Items[3] and Qty is Items[2].
			columns.InsertColumn(columns.Items.Count);
			((DbColumnViewModel)columns.Items[3]).Name = "Price";
			((DbColumnViewModel)columns.Items[3]).DataType = "money";
			((DbColumnViewModel)columns.Items[2]).DataType = "bigint";
			DbTableIndexesViewModel indexes = ViewModel<DbTableIndexesView, DbTableIndexesViewModel>(document, "Indexes");
			// The index is looked up by name, since the order of the Indexes page's items is not
			// fixed here.
			indexes.DeleteIndex(Array.IndexOf(Names(indexes), "IX_Shipments_Code"));
			DbTableConstraintsViewModel constraints = ViewModel<DbTableConstraintsView, DbTableConstraintsViewModel>(document, "Constraints");
			// The new check constraint is appended, so it is the last item.
			constraints.AddConstraint("CheckConstraint");
			((DbCheckConstraintViewModel)constraints.Items[constraints.Items.Count - 1]).Condition = "([Qty]>=(0))";
			ViewModel<DbTableNameView, DbTableNameViewModel>(document, "General").ObjectName = "Consignments";
			uint script, update;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Command(fixture, "ScriptChanges", out script));
			// A renamed object asks whether to update the objects that refer to it: no, the table alone.
			fixture.Messages.Answer = message => message == DbEditorsSR.EditorRefactorQuestion ? 1 : (int?)null;
			Assert.Equal(0, fixture.Host.ExecCommand(script));
			// The script opens in a new query window, under a header of comments, as one transaction (the table's save options).
			Assert.Equal(new[] { "SET XACT_ABORT ON", "GO", "BEGIN TRANSACTION", "GO", "DROP INDEX [IX_Shipments_Code] ON [dbo].[Shipments];", "EXEC sp_rename N'[dbo].[Shipments]', N'Consignments', 'OBJECT';",
				"ALTER TABLE [dbo].[Consignments] ALTER COLUMN [Qty] bigint NULL;", "ALTER TABLE [dbo].[Consignments] ADD [Price] money NULL;",
				"ALTER TABLE [dbo].[Consignments] ADD CONSTRAINT [CK_Shipments_1] CHECK ([Qty]>=(0));", "COMMIT TRANSACTION", "GO", "SET NOEXEC OFF", "GO" },
				fixture.Host.ActiveQueryDocument.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Where(line => !line.StartsWith("--")));
			// The dbForge menu follows the shown tab: the query window has none of the document's commands until the document's tab is shown again.
			string text;
			// The script's query window is now the active tab, so ScriptChanges is supported but
			// not enabled.
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED, fixture.Host.QueryCommand(script, out text));
			// The document's tab is shown again, which turns its commands back on.
			fixture.ShowTab(document);
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Command(fixture, "UpdateDatabase", out update));
			Assert.Equal(0, fixture.Host.ExecCommand(update));
			Assert.False(((ISavable)document).Modified);
			// The refactoring question was asked twice: once by ScriptChanges and once by
			// UpdateDatabase.
			Assert.Equal(new[] { DbEditorsSR.EditorRefactorQuestion, DbEditorsSR.EditorRefactorQuestion }, fixture.Messages.Shown);
			// Shipments is gone and Consignments replaces it. Customers and Orders are the
			// database's other tables.
			Assert.Equal(new[] { "Consignments", "Customers", "Orders" }, Tables());
			Assert.True(ServiceManager.Documents.CloseDocument(document, SaveOptions.CloseIfSaved));
			Assert.Empty(ServiceManager.Documents.Documents);
			// Object Explorer shows the new name once the host reads the server again.
			fixture.Dispose();
			// A fresh host builds its Object Explorer from the server, so the renamed table
			// appears under its new name.
			fixture = new HostFixture();
			document = Edit(fixture, "dbo.Consignments");
			Assert.Equal(new[] { "Id int", "Code varchar(10)", "Qty bigint", "Price money" }, Names(ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(document, "General")));
			// The primary key keeps its old name PK_Shipments after the table rename, and
			// IX_Shipments_Code is gone.
			Assert.Equal(new[] { "PK_Shipments" }, Names(ViewModel<DbTableIndexesView, DbTableIndexesViewModel>(document, "Indexes")));
			Assert.Equal(new[] { "PK_Shipments", "CK_Shipments_1" }, Names(ViewModel<DbTableConstraintsView, DbTableConstraintsViewModel>(document, "Constraints")));
		}

		[Fact]
		public void NewTableFromItsEditorIsCreatedOnTheServer()
		{
			string connectionString = System.Configuration.ConfigurationManager.AppSettings["ServerConnectionString"];
			// The connection is looked up by SQL provider id, the host's connection string and
			// database name.
			IDataConnectionSupport connection = ServiceManager.GetService<IDataConnectionService>().FindConnection(Devart.DbForge.Constants.SqlProviderId, connectionString, "Sales").ConnectionSupport;
			// A new table object named Pallets that does not yet exist on the server. Its
			// connection, database and schema are set before its editor opens.
			DbObject table = (DbObject)ServiceManager.GetContainer(Devart.DbForge.Constants.SqlProviderId).Resolve<IDbObjectFactory>().CreateObject("Table", "Pallets", null);
			table.ConnectionSupport = connection;
			table.Owner = "Sales";
			table.SchemaName = "dbo";
			IDbObjectDocument document = (IDbObjectDocument)DocumentUtils.EditObject(connection.Hierarchy, table, false);
			DbTableColumnsViewModel columns = ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(document, "General");
			columns.InsertColumn(columns.Items.Count);
			((DbColumnViewModel)columns.Items[columns.Items.Count - 1]).Name = "Id";
			((DbColumnViewModel)columns.Items[columns.Items.Count - 1]).DataType = "int";
			uint update;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Command(fixture, "UpdateDatabase", out update));
			Assert.Equal(0, fixture.Host.ExecCommand(update));
			// Any exception traced while saving would appear in the host's log.
			Assert.DoesNotContain("Exception", fixture.Host.Log);
			Assert.False(((ISavable)document).Modified);
			// Reads the table back from the server to check that it has exactly the one column
			// that was added.
			Assert.Equal(new[] { "Id int" }, ((DbTable)connection.CreateObjectByType("Sales.dbo.Pallets", false, true, true, null, "Table")).Columns.Cast<DbColumn>().Select(column => column.Name + " " + column.DataType.GetTypeString()));
		}

		[Fact]
		public void ChangeUndoneHasNothingToSave()
		{
			IDbObjectDocument document = Edit(fixture, "dbo.Shipments");
			// Items[1] is Code, which was created as varchar(10), so the second assignment
			// restores its original type.
			DbColumnViewModel code = (DbColumnViewModel)ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(document, "General").Items[1];
			code.DataType = "varchar(20)";
			code.DataType = "varchar(10)";
			uint update;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Command(fixture, "UpdateDatabase", out update));
			Assert.Equal(0, fixture.Host.ExecCommand(update));
			// Nothing is run nor asked, and the document is saved as it is.
			Assert.DoesNotContain("Saving", fixture.Host.Log);
			Assert.Empty(fixture.Messages.Shown);
			Assert.False(((ISavable)document).Modified);
			string text;
			// Once the document is saved, UpdateDatabase is supported but no longer enabled.
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED, fixture.Host.QueryCommand(update, out text));
		}

		[Fact]
		public void ClosingTheHostAsksToSaveAModifiedDocumentCancelKeepsItOpenYesSavesIt()
		{
			IDbObjectDocument document = Edit(fixture, "dbo.Shipments");
			((DbColumnViewModel)ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(document, "General").Items[2]).DataType = "bigint";
			uint update;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Command(fixture, "UpdateDatabase", out update));
			// This first Close runs under the fixture's default answer. The host stays visible and
			// the document stays modified, so the close was cancelled.
			fixture.Host.Close();
			Assert.True(fixture.Host.Visible);
			Assert.True(((ISavable)document).Modified);
			// Answering 0 to every message lets the second Close save the document and end the
			// host.
			fixture.Messages.Answer = message => 0;
			fixture.Host.Close();
			Assert.False(fixture.Host.Visible);
			// Distinct allows for the save prompt being shown more than once across the two
			// closes.
			Assert.Equal(new[] { string.Format(SR.ObjectModification, ((Devart.Shell.Common.Document.Document)document).Name) }, fixture.Messages.Shown.Distinct());
			Assert.Equal("bigint", server.ExecuteScript("SELECT TYPE_NAME(system_type_id) FROM sys.columns WHERE object_id = OBJECT_ID('dbo.Shipments') AND name = 'Qty'", "Sales").Last().Rows[0][0]);
		}

		[Fact]
		public void CancelOnTheRefactoringQuestionLeavesTheDocumentModifiedWithNoError()
		{
			IDbObjectDocument document = Edit(fixture, "dbo.Shipments");
			((DbColumnViewModel)ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(document, "General").Items[1]).Name = "Label";
			// The refactoring question is answered Cancel: nothing else is shown nor traced.
			fixture.Messages.Answer = message => 2;
			uint update;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Command(fixture, "UpdateDatabase", out update));
			Assert.Equal(0, fixture.Host.ExecCommand(update));
			// Cancel shows only the question itself. No save is attempted, so the column keeps its
			// name Code.
			Assert.Equal(new[] { DbEditorsSR.EditorRefactorQuestion }, fixture.Messages.Shown);
			Assert.DoesNotContain("Exception", fixture.Host.Log);
			Assert.True(((ISavable)document).Modified);
			Assert.Equal("Code", server.ExecuteScript("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID('dbo.Shipments') AND column_id = 2", "Sales").Last().Rows[0][0]);
		}

		[Fact]
		public void BrokenCheckIsRefusedWithTheServersErrorAndTheDocumentStaysModified()
		{
			// Running the same broken condition directly gives the server's own error text, which
			// the document must show unchanged.
			string error = Assert.ThrowsAny<Exception>(() => server.ExecuteScript("ALTER TABLE dbo.Shipments ADD CONSTRAINT CK_Broken CHECK ([Missing] >)", "Sales")).Message;
			IDbObjectDocument document = Edit(fixture, "dbo.Shipments");
			DbTableConstraintsViewModel constraints = ViewModel<DbTableConstraintsView, DbTableConstraintsViewModel>(document, "Constraints");
			constraints.AddConstraint("CheckConstraint");
			((DbCheckConstraintViewModel)constraints.Items[constraints.Items.Count - 1]).Condition = "([Missing] >)";
			uint update;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Command(fixture, "UpdateDatabase", out update));
			Assert.Equal(0, fixture.Host.ExecCommand(update));
			Assert.Equal(new[] { error }, fixture.Messages.Shown);
			Assert.True(((ISavable)document).Modified);
			// No check constraint of the generated CK_Shipments form was left on the server.
			Assert.DoesNotContain(server.ExecuteScript("SELECT name FROM sys.check_constraints", "Sales").Last().Rows.Cast<System.Data.DataRow>(), row => ((string)row[0]).StartsWith("CK_Shipments"));
		}

		[Fact]
		public void UnknownTypeNameTypedInTheGridIsScriptedAsTypedAndRefusedByTheServer()
		{
			IDbObjectDocument document = Edit(fixture, "dbo.Shipments");
			((DbColumnViewModel)ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(document, "General").Items[2]).DataType = "Junk_v10";
			uint script, update;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Command(fixture, "ScriptChanges", out script));
			Assert.Equal(0, fixture.Host.ExecCommand(script));
			// The unknown name is scripted as a type in the dbo schema.
			Assert.Contains("ALTER TABLE [dbo].[Shipments] ALTER COLUMN [Qty] [dbo].[Junk_v10] NULL;", fixture.Host.ActiveQueryDocument.Text);
			fixture.ShowTab(document);
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, Command(fixture, "UpdateDatabase", out update));
			Assert.Equal(0, fixture.Host.ExecCommand(update));
			// Single() requires exactly one message, and it carries the server's error.
			Assert.Contains("Cannot find data type Junk_v10.", fixture.Messages.Shown.Single());
			Assert.True(((ISavable)document).Modified);
			Assert.Equal("int", server.ExecuteScript("SELECT TYPE_NAME(user_type_id) FROM sys.columns WHERE object_id = OBJECT_ID('dbo.Shipments') AND name = 'Qty'", "Sales").Last().Rows[0][0]);
		}
	}
}
