/*
 * Drives the dbForge view and database editors through a hosted Object Explorer, then checks what
 * their pages show and what Update Database writes by querying the server's catalog views. Each
 * test class derives from EditorPagesTest. Its constructor creates a uniquely named database, runs
 * the class's setup script in it and only then starts the host, and Dispose closes the host before
 * dropping the database. A test opens an object with Open, reaches a page's control with Page,
 * finds controls by name with Find, and runs menu commands with Run, which waits until the host
 * reports the command enabled. Results are read back through Row, which returns the single row of
 * the last result set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Devart.DbForge.Integration;
using Devart.DbForge.SqlServer;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.OLE.Interop;
using Xunit;

namespace DbForge.Tests
{
	/// <summary>
	/// A database of its own on the shared stand-in server, made before the host starts (Object Explorer reads the
	/// server once) and dropped after; the object opened from Object Explorer in the host.
	/// </summary>
	public abstract class EditorPagesTest : IDisposable
	{
		/// <summary>
		/// Eight hex digits of a fresh GUID keep each test's database name distinct, e.g.
		/// Pages3f2a9c1d; Open matches Object Explorer nodes by this name in single quotes.
		/// </summary>
		protected readonly string Database = "Pages" + Guid.NewGuid().ToString("N").Substring(0, 8);
		protected readonly SqlServerStandIn.Server Server = SqlServerStandIn.Server.Get("(local)");
		protected readonly HostFixture Fixture;

		protected EditorPagesTest(string script)
		{
			Server.ExecuteScript("CREATE DATABASE " + Database);
			// The setup script runs inside the new database; it may hold several batches separated
			// by GO lines, as the view tests' script does.
			Server.ExecuteScript(script, Database);
			Fixture = new HostFixture();
		}

		public void Dispose()
		{
			// Teardown runs in the reverse of the constructor's order: the host goes first, then
			// the database.
			Fixture.Dispose();
			Server.ExecuteScript("DROP DATABASE " + Database);
		}

		protected void Open(string node, string command)
		{
			TreeView tree = Fixture.Host.ObjectExplorer.Tree;
			// Matches a node by its text and by its context string containing the database name in
			// single quotes, so a same-named node under another test's database is not taken;
			// First throws if nothing matches.
			ExplorerHierarchyNode found = All(tree.Nodes).OfType<ExplorerHierarchyNode>().First(n => n.Text == node && n.Item.Context.Context.Contains("'" + Database + "'"));
			tree.SelectedNode = found;
			// The item is found by its caption in the menu built for that node; Single throws if
			// the caption is missing or appears twice.
			Fixture.Host.ObjectExplorer.CreateContextMenu(found).Items.Cast<ToolStripItem>().Single(i => i.Text == command).PerformClick();
		}

		private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			// Pre-order walk: each node, then its descendants recursively, so parents come before
			// children; only nodes already in the tree are visited.
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
		}

		protected static T Find<T>(Control parent, string name) where T : Control
		{
			// First throws when no descendant of type T has that name; the parent itself is not
			// searched, and the first match in pre-order wins.
			return All(parent).OfType<T>().First(c => c.Name == name);
		}

		protected static IEnumerable<Control> All(Control control)
		{
			// The same pre-order walk as for tree nodes, leaving out the starting control.
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		/// <summary>
		/// Opens the document's page <paramref name="page"/> and gives its control.
		/// </summary>
		protected Control Page(string page)
		{
			// Single requires exactly one open object document and throws on none or several.
			Devart.DbForge.IDbObjectDocument document = Devart.Shell.ServiceManager.Documents.Documents.OfType<Devart.DbForge.IDbObjectDocument>().Single();
			document.OpenView(page);
			// DoEvents lets the messages queued by OpenView be handled before the view's control
			// is read.
			Application.DoEvents();
			return (Control)((Devart.Shell.IDocument)document).Views[page].Control;
		}

		/// <summary>
		/// Runs the dbForge menu's command once the document enables it (the editor tells the document of a change after a short delay).
		/// </summary>
		protected void Run(string command)
		{
			// The command id is looked up by name in the package's command table; Single throws on
			// an unknown name.
			uint id = PackageCommands.All.Single(c => c.Name == command).Id;
			string text;
			// Polls every 10 ms, pumping messages, until the host reports exactly SUPPORTED
			// together with ENABLED or ten seconds pass. Any other flag mix keeps it waiting. On
			// timeout the command is still executed, and the assertion below reports the outcome.
			for (DateTime end = DateTime.Now.AddSeconds(10); Fixture.Host.QueryCommand(id, out text) != (OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED) && DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
			// ExecCommand must return 0, the S_OK result.
			Assert.Equal(0, Fixture.Host.ExecCommand(id));
		}

		/// <summary>
		/// The script of the document's changes, as Script Changes shows it in a new query window; then the document's tab is shown again.
		/// </summary>
		protected string ScriptChanges()
		{
			Run("ScriptChanges");
			// The script is the text of the query document that is active once Script Changes has
			// run.
			string script = Fixture.Host.ActiveQueryDocument.Text;
			// Single assumes the document list holds exactly one document when the tab is shown
			// again.
			Fixture.ShowTab(Devart.Shell.ServiceManager.Documents.Documents.Single());
			return script;
		}

		protected static void OpenCellEditor(DevExpress.XtraGrid.Views.Grid.GridView grid, int row, string field)
		{
			// Row and column are focused first, because ShowEditor opens the editor of the focused
			// cell; row may be NewItemRowHandle for the grid's new-item row.
			grid.FocusedRowHandle = row;
			grid.FocusedColumn = grid.Columns[field];
			// What a click on the cell does.
			typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetMethod("ShowEditor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, null);
		}

		protected DataRow Row(string sql, string database = null)
		{
			// Only the last result set is read. SingleOrDefault gives null for no row and throws
			// for more than one. The database defaults to the test's own; pass master for
			// sys.databases queries.
			return Server.ExecuteScript(sql, database ?? Database).Last().Rows.Cast<DataRow>().SingleOrDefault();
		}
	}

	/// <summary>
	/// Works on a table dbo.Items and a schema-bound view dbo.ItemNames over its Id and Name
	/// columns.
	/// </summary>
	public class ViewPagesTests : EditorPagesTest
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets its own database with this
		/// table and view.
		/// </summary>
		public ViewPagesTests() : base("CREATE TABLE dbo.Items (Id int NOT NULL, Name nvarchar(50) NULL)\nGO\nCREATE VIEW dbo.ItemNames WITH SCHEMABINDING AS SELECT Id, Name FROM dbo.Items")
		{
		}

		[Fact]
		public void GeneralPageShowsAndChangesTheViewTextAndOptions()
		{
			Open("dbo.ItemNames", "Edit View");
			Control page = Page("General");
			Assert.Equal("ItemNames", Find<Control>(page, "edName").Text);
			Assert.True(Find<DevExpress.XtraEditors.CheckEdit>(page, "chkSchemaBinding").Checked);
			Assert.False(Find<DevExpress.XtraEditors.CheckEdit>(page, "chkWithCheckOption").Checked);
			Control text = Find<Control>(page, "edQueryTextStub");
			Assert.Contains("SELECT Id, Name FROM dbo.Items", text.Text);
			// The query text is edited in place by replacing its FROM clause, so the rest of the
			// definition stays as read.
			text.Text = text.Text.Replace("FROM dbo.Items", "FROM dbo.Items WHERE Id > 10");
			Find<DevExpress.XtraEditors.CheckEdit>(page, "chkWithCheckOption").Checked = true;
			string script = ScriptChanges();
			Assert.Contains("WHERE Id > 10", script);
			Assert.Contains("WITH CHECK OPTION", script);
			Run("UpdateDatabase");
			// An empty list of shown messages is taken as an update without error.
			Assert.Empty(Fixture.Messages.Shown);
			// Columns 0 to 2 are with_check_option, definition and is_schema_bound; the bit values
			// are converted with Convert.ToBoolean.
			DataRow view = Row("SELECT v.with_check_option, m.definition, m.is_schema_bound FROM sys.views v JOIN sys.sql_modules m ON m.object_id = v.object_id WHERE v.name = 'ItemNames'");
			Assert.True(Convert.ToBoolean(view[0]));
			Assert.Contains("WHERE Id > 10", (string)view[1]);
			Assert.True(Convert.ToBoolean(view[2]));
		}

		[Fact]
		public void GeneralPageKeepsTheViewsEncryption()
		{
			// Encryption is set on the server before the editor opens, so the checkbox below must
			// reflect what was read from there.
			Server.ExecuteScript("ALTER VIEW dbo.ItemNames WITH ENCRYPTION, SCHEMABINDING AS SELECT Id, Name FROM dbo.Items", Database);
			Open("dbo.ItemNames", "Edit View");
			Control page = Page("General");
			Assert.True(Find<DevExpress.XtraEditors.CheckEdit>(page, "chkEncryption").Checked);
			Control text = Find<Control>(page, "edQueryTextStub");
			text.Text = text.Text.Replace("FROM dbo.Items", "FROM dbo.Items WHERE Id > 5");
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			// The \s+ in the pattern allows any spacing or line break between AS and SELECT.
			Assert.Matches(@"WITH ENCRYPTION, SCHEMABINDING AS\s+SELECT Id, Name FROM dbo.Items WHERE Id > 5", (string)Row("SELECT m.definition FROM sys.sql_modules m JOIN sys.views v ON v.object_id = m.object_id WHERE v.name = 'ItemNames'")[0]);
		}

		[Fact]
		public void GeneralPageSavesTheViewsCommentAndMarksTheDocumentModifiedAlsoAfterAnEditOnTheTSqlTab()
		{
			Open("dbo.ItemNames", "Edit View");
			Control page = Page("General");
			Devart.Shell.IDocument document = Devart.Shell.ServiceManager.Documents.Documents.Single();
			// Setting EditValue on the comment editor stands for a typed change.
			Find<Devart.Shell.Controls.MemoPopupEdit>(page, "edComment").EditValue = "Names only";
			// The editor tells the document of the change after a short delay.
			for (DateTime end = DateTime.Now.AddSeconds(10); !document.Window.Caption.EndsWith("*") && DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
			// An asterisk at the end of the caption marks the document as modified; the loop above
			// waits up to ten seconds for it.
			Assert.EndsWith("*", document.Window.Caption);
			// The text typed on the T-SQL tab is read back half a second after the last change; the comment not saved yet stays.
			document.Window.ActiveView = document.Views["Code"];
			// The T-SQL page is expected to hold exactly one TextBox, found by walking its
			// controls.
			TextBox text = All((Control)document.Views["Code"].Control).OfType<TextBox>().Single();
			text.Text = text.Text.Replace("FROM dbo.Items", "FROM dbo.Items WHERE Id > 1");
			// A fixed three-second pump, longer than the half-second read-back delay, with no
			// early exit.
			for (DateTime end = DateTime.Now.AddSeconds(3); DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			// No asterisk after the update means the document is no longer marked modified.
			Assert.DoesNotContain("*", document.Window.Caption);
			Assert.Contains("WHERE Id > 1", (string)Row("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.ItemNames')")[0]);
			// The MS_Description extended property on the view holds its comment; Row returns null
			// when the property is absent.
			const string comment = "SELECT p.value FROM sys.extended_properties p JOIN sys.views v ON v.object_id = p.major_id WHERE v.name = 'ItemNames' AND p.name = 'MS_Description'";
			// The ?[0] turns a missing row into null, so the assertion fails on the value instead
			// of throwing.
			Assert.Equal("Names only", Row(comment)?[0]);
			// An empty comment removes the property; the assertion below expects no row at all
			// rather than an empty string.
			Find<Devart.Shell.Controls.MemoPopupEdit>(page, "edComment").EditValue = "";
			Run("UpdateDatabase");
			Assert.Null(Row(comment));
			// Derived tables with column lists (a query's and a VALUES list's) are saved from the T-SQL tab, and the view selects its rows.
			text.Text = text.Text.Replace("FROM dbo.Items WHERE Id > 1", "FROM (SELECT Id, Name FROM dbo.Items) d (Id, Name) JOIN (VALUES (1, N'x'), (2, N'y')) v (ProbeId, Remark) ON v.ProbeId = d.Id");
			for (DateTime end = DateTime.Now.AddSeconds(3); DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			// Rows 2 and 3 are inserted after the view is saved. Only Id 2 matches a VALUES row (1
			// or 2), so the view yields exactly the single row (2, Two) that Row requires.
			Server.ExecuteScript("INSERT INTO dbo.Items (Id, Name) VALUES (2, N'Two'), (3, N'Three')", Database);
			Assert.Equal(new object[] { 2, "Two" }, Row("SELECT Id, Name FROM dbo.ItemNames").ItemArray);
		}

		[Fact]
		public void PagesShownWhileTheTextHasErrorsAreCoveredAndTheMendedTextIsSaved()
		{
			Open("dbo.ItemNames", "Edit View");
			// The General page is opened only so the document exists; its control is not used.
			Page("General");
			Devart.Shell.IDocument document = Devart.Shell.ServiceManager.Documents.Documents.Single();
			document.Window.ActiveView = document.Views["Code"];
			TextBox text = All((Control)document.Views["Code"].Control).OfType<TextBox>().Single();
			// The original definition is kept so a mended copy can be typed back later.
			string definition = text.Text;
			CodeViewTests.Type(text, "this is not a view");
			// Pages not shown before: the notice covers each.
			foreach (string page in new[] { "Indexes", "PageDesign" })
			{
				document.Window.ActiveView = document.Views[page];
				// The first child of the page control's parent is checked, by type name, to be the
				// error notice.
				Assert.Equal("DbObjectErrorControl", ((Control)document.Views[page].Control).Parent.Controls[0].GetType().Name);
			}
			document.Window.ActiveView = document.Views["Code"];
			// The mended text is the original with a WHERE clause added.
			CodeViewTests.Type(text, definition.Replace("FROM dbo.Items", "FROM dbo.Items WHERE Id > 2"));
			// A page covered before shows again, with the view's schema.
			document.Window.ActiveView = document.Views["Indexes"];
			Assert.True(((Control)document.Views["Indexes"].Control).Visible);
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			Assert.Contains("WHERE Id > 2", (string)Row("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.ItemNames')")[0]);
		}

		/// <summary>
		/// The indexes list's menu item "Add Clustered Index".
		/// </summary>
		private static void AddClusteredIndex(Control page)
		{
			// The indexes list is found by type name; Single requires exactly one on the page.
			Control list = All(page).Single(c => c.GetType().Name == "TableIndexesEditorView");
			((DevExpress.XtraBars.BarButtonItem)list.GetType().GetField("biAddClusteredIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(list)).PerformClick();
		}

		[Fact]
		public void IndexesPageAddsAUniqueClusteredIndex()
		{
			Open("dbo.ItemNames", "Edit View");
			Control page = Page("Indexes");
			// The new index gets the default name IX_ItemNames_1, which the script check below
			// expects.
			AddClusteredIndex(page);
			Find<DevExpress.XtraEditors.CheckEdit>(page, "chkUnique").Checked = true;
			// The key column typed in the columns grid's new row.
			DevExpress.XtraGrid.Views.Grid.GridView columns = (DevExpress.XtraGrid.Views.Grid.GridView)Find<DevExpress.XtraGrid.GridControl>(Find<Control>(page, "indexColumnsView"), "gridControl").MainView;
			// NewItemRowHandle targets the columns grid's empty new-item row, so the typed name
			// adds a key column.
			OpenCellEditor(columns, DevExpress.XtraGrid.GridControl.NewItemRowHandle, "Name");
			columns.ActiveEditor.EditValue = "Id";
			// CloseEditor posts the typed value to the row.
			columns.CloseEditor();
			Assert.Contains("CREATE UNIQUE CLUSTERED INDEX [IX_ItemNames_1] ON [dbo].[ItemNames] ([Id]", ScriptChanges());
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			DataRow index = Row("SELECT i.type_desc, i.is_unique, c.name FROM sys.indexes i JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id WHERE i.name = 'IX_ItemNames_1'");
			// The is_unique bit is converted to bool so the array compares as CLUSTERED, true, Id.
			Assert.Equal(new object[] { "CLUSTERED", true, "Id" }, new[] { index[0], Convert.ToBoolean(index[1]), index[2] });
			// Beside a nonclustered index, the clustered index given a second column: the server drops the other index with it, and it is created again.
			Server.ExecuteScript("CREATE INDEX IX_ItemNames_Name ON dbo.ItemNames (Name)", Database);
			// The index was created directly on the server, so the document is refreshed to list
			// it.
			Run("RefreshDbObject");
			DevExpress.XtraGrid.Views.Base.ColumnView indexes = (DevExpress.XtraGrid.Views.Base.ColumnView)Find<DevExpress.XtraGrid.GridControl>(Page("Indexes"), "gcIndexes").MainView;
			// Focuses the row named IX_ItemNames_1 among all index rows; Single throws if it is
			// missing.
			indexes.FocusedRowHandle = Enumerable.Range(0, indexes.RowCount).Single(i => (string)indexes.GetRowCellValue(i, "Name") == "IX_ItemNames_1");
			// The page and its columns grid are looked up again after the refresh rather than
			// reused.
			columns = (DevExpress.XtraGrid.Views.Grid.GridView)Find<DevExpress.XtraGrid.GridControl>(Find<Control>(Page("Indexes"), "indexColumnsView"), "gridControl").MainView;
			OpenCellEditor(columns, DevExpress.XtraGrid.GridControl.NewItemRowHandle, "Name");
			columns.ActiveEditor.EditValue = "Name";
			columns.CloseEditor();
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			// Each index is given as name:column count, ordered by name. IX_ItemNames_1 now has Id
			// and Name (2), and IX_ItemNames_Name keeps its single column (1).
			Assert.Equal(new object[] { "IX_ItemNames_1:2", "IX_ItemNames_Name:1" }, Server.ExecuteScript("SELECT i.name, COUNT(*) FROM sys.indexes i JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id WHERE i.object_id = OBJECT_ID('dbo.ItemNames') GROUP BY i.name ORDER BY i.name", Database).Last().Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));
		}

		[Fact]
		public void PagesShowTheViewsIndexStatisticsAndTrigger()
		{
			Server.ExecuteScript("CREATE UNIQUE CLUSTERED INDEX IX_ItemNames ON dbo.ItemNames (Id)\nGO\nCREATE STATISTICS ST_ItemNames ON dbo.ItemNames (Name)\nGO\n" +
				"CREATE TRIGGER dbo.TR_ItemNames ON dbo.ItemNames INSTEAD OF INSERT AS INSERT INTO dbo.Items (Id, Name) SELECT Id, Name FROM inserted", Database);
			Open("dbo.ItemNames", "Edit View");
			// Reads one field of every row of a page's grid as text; Convert.ToString turns a null
			// cell into an empty string.
			Func<string, string, string, string[]> names = (page, gridName, field) =>
			{
				DevExpress.XtraGrid.Views.Base.ColumnView grid = (DevExpress.XtraGrid.Views.Base.ColumnView)Find<DevExpress.XtraGrid.GridControl>(Page(page), gridName).MainView;
				return Enumerable.Range(0, grid.RowCount).Select(i => Convert.ToString(grid.GetRowCellValue(i, field))).ToArray();
			};
			Assert.Equal(new[] { "IX_ItemNames" }, names("Indexes", "gcIndexes", "Name"));
			Assert.Equal(new[] { "ST_ItemNames" }, names("Statistics", "gcStatistics", "NameValue"));
			Assert.Equal(new[] { "TR_ItemNames" }, names("Triggers", "gcTriggers", "NameValue"));
			// The view's trigger is disabled and enabled again on the server, and read back so.
			Control triggers = All(Page("Triggers")).First(c => c.GetType().Name == "SqlTableTriggersView");
			// Disable runs first, then Enable, so the trigger ends enabled.
			foreach (string button in new[] { "biDisable", "biEnable" })
			{
				((DevExpress.XtraBars.BarButtonItem)triggers.GetType().GetField(button, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(triggers)).PerformClick();
				Assert.Empty(Fixture.Messages.Shown);
				// Each click acts on the server at once, without Update Database: is_disabled is
				// true after biDisable and false after biEnable.
				Assert.Equal(button == "biDisable", Convert.ToBoolean(Row("SELECT is_disabled FROM sys.triggers WHERE name = 'TR_ItemNames'")[0]));
				Run("RefreshDbObject");
				// After a refresh, IsEnabledValue read as text is False and then True, the same as
				// bool.ToString of the expected flag.
				Assert.Equal(new[] { (button == "biEnable").ToString() }, names("Triggers", "gcTriggers", "IsEnabledValue"));
			}
			// A change of the view's text keeps its statistics: ALTER VIEW drops them, and they are created again after its index.
			Find<Control>(Page("General"), "edQueryTextStub").Text += " WHERE Id > 0";
			Run("UpdateDatabase");
			// The statistics' single column is read back; ?[0] gives null when ST_ItemNames no
			// longer exists.
			Assert.Equal("Name", Row("SELECT COL_NAME(object_id, column_id) FROM sys.stats_columns WHERE stats_id = (SELECT stats_id FROM sys.stats WHERE name = 'ST_ItemNames')")?[0]);
		}

		[Fact]
		public void GeneralPageRefusesToUnbindAnIndexedView()
		{
			Server.ExecuteScript("CREATE UNIQUE CLUSTERED INDEX IX_ItemNames ON dbo.ItemNames (Id)", Database);
			Open("dbo.ItemNames", "Edit View");
			// Unticks schema binding on a view that has a clustered index.
			Find<DevExpress.XtraEditors.CheckEdit>(Page("General"), "chkSchemaBinding").Checked = false;
			Run("UpdateDatabase");
			// Exactly one message is expected, the resource string for this case.
			Assert.Equal(new[] { Devart.DbForge.SqlServer.SqlObjectEditorsSR.SchemabindingRequiredForIndexedView }, Fixture.Messages.Shown);
			// The view stays schema-bound on the server.
			Assert.True(Convert.ToBoolean(Row("SELECT m.is_schema_bound FROM sys.sql_modules m JOIN sys.views v ON v.object_id = m.object_id WHERE v.name = 'ItemNames'")[0]));
		}

		[Fact]
		public void IndexesPageRefusesAnIndexWithoutColumns()
		{
			Open("dbo.ItemNames", "Edit View");
			// The new index is added with no key column.
			AddClusteredIndex(Page("Indexes"));
			Run("UpdateDatabase");
			// The message is DbIndex_EmptyColumns formatted with the default index name.
			Assert.Equal(new[] { string.Format(Devart.DbForge.DbEditorsSR.DbIndex_EmptyColumns, "IX_ItemNames_1") }, Fixture.Messages.Shown);
			Assert.Null(Row("SELECT name FROM sys.indexes WHERE name = 'IX_ItemNames_1'"));
		}
	}

	/// <summary>
	/// The setup script is a plain query, so the database holds only what a new database has.
	/// </summary>
	public class DatabasePagesTests : EditorPagesTest
	{
		public DatabasePagesTests() : base("SELECT 1")
		{
		}

		private static DevExpress.XtraGrid.Views.Grid.GridView Grid(Control page)
		{
			// Single requires exactly one grid on the page.
			return (DevExpress.XtraGrid.Views.Grid.GridView)All(page).OfType<DevExpress.XtraGrid.GridControl>().Single().MainView;
		}

		[Fact]
		public void GeneralPageShowsTheFilesAndAddsOneWithItsAutogrowth()
		{
			// The database node is found by its name, which also appears quoted in its context.
			Open(Database, "Edit Database");
			Control page = Page("General");
			Assert.Equal(Database, Find<Control>(page, "edName").Text);
			DevExpress.XtraGrid.Views.Grid.GridView files = Grid(page);
			// The files are expected in this order: the data file named after the database, then
			// the log file with _log appended.
			Assert.Equal(new[] { Database, Database + "_log" }, Enumerable.Range(0, files.RowCount).Select(i => (string)files.GetRowCellValue(i, "LogicalName")));
			// The Add File button is found by its resource caption.
			All(page).OfType<DevExpress.XtraEditors.SimpleButton>().Single(b => b.Text == Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlDatabaseFilesView_biAddFile_Caption).PerformClick();
			Assert.Equal(3, files.RowCount);
			// Index 2 is the added third row.
			files.SetRowCellValue(2, "LogicalName", "Extra");
			// The handler is registered before the dialog opens. It picks 16 MB growth and a 100
			// MB limit, then closes the dialog with OK.
			Fixture.OnDialog<Devart.Shell.Controls.SizeableDialog>(dialog =>
			{
				Find<DevExpress.XtraEditors.CheckEdit>(dialog, "rbInMbytes").Checked = true;
				Find<DevExpress.XtraEditors.SpinEdit>(dialog, "udGrowthInMbytes").Value = 16;
				Find<DevExpress.XtraEditors.CheckEdit>(dialog, "rbLimited").Checked = true;
				Find<DevExpress.XtraEditors.SpinEdit>(dialog, "udFileSizeInMbytes").Value = 100;
				dialog.DialogResult = DialogResult.OK;
			});
			// The first button of the Autogrowth cell's editor opens the dialog handled above.
			OpenCellEditor(files, 2, "AutogrowthString");
			DevExpress.XtraEditors.ButtonEdit autogrowth = (DevExpress.XtraEditors.ButtonEdit)files.ActiveEditor;
			autogrowth.PerformClick(autogrowth.Properties.Buttons[0]);
			Assert.Contains("ADD FILE (NAME = N'Extra'", ScriptChanges());
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			DataRow file = Row("SELECT growth, max_size, is_percent_growth FROM sys.database_files WHERE name = 'Extra'");
			// sys.database_files counts growth and max_size in 8 KB pages: 16 MB is 16*1024/8 =
			// 2048 pages and 100 MB is 12800. is_percent_growth is false because growth is in MB.
			Assert.Equal(new object[] { 16 * 1024 / 8, 100 * 1024 / 8, false }, new[] { Convert.ToInt32(file[0]), Convert.ToInt32(file[1]), (object)Convert.ToBoolean(file[2]) });
		}

		[Fact]
		public void FilegroupsPageAddsAFilegroup()
		{
			Open(Database, "Edit Database");
			Control page = Page("PageFilegroups");
			DevExpress.XtraGrid.Views.Grid.GridView filegroups = Grid(page);
			// The new database is expected to have only the PRIMARY filegroup.
			Assert.Equal(new[] { "PRIMARY" }, Enumerable.Range(0, filegroups.RowCount).Select(i => (string)filegroups.GetRowCellValue(i, "Name")));
			All(page).OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(b => b.Text == Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biAddRow_Caption).PerformClick();
			// Index 1 is the added row after PRIMARY.
			filegroups.SetRowCellValue(1, "Name", "Archive");
			Assert.Contains("ADD FILEGROUP [Archive]", ScriptChanges());
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			Assert.NotNull(Row("SELECT name FROM sys.filegroups WHERE name = 'Archive'"));
			// One added again under a saved one's name is added, for the server to refuse.
			All(page).OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(b => b.Text == Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biAddRow_Caption).PerformClick();
			// Index 2 is the third row, after PRIMARY and the saved Archive.
			filegroups.SetRowCellValue(2, "Name", "Archive");
			// The script still holds ADD FILEGROUP for the duplicate; no update is run here.
			Assert.Contains("ADD FILEGROUP [Archive]", ScriptChanges());
		}

		[Fact]
		public void OptionsPageShowsAndChangesTheRecoveryModel()
		{
			Open(Database, "Edit Database");
			DevExpress.XtraGrid.Views.Grid.GridView options = ((Devart.Shell.Controls.OptionsEditControl)Find<Control>(Page("PageOptions"), "gcOptions")).GridView;
			// The recovery row is found by its Id column; Single requires exactly one such row.
			int recovery = Enumerable.Range(0, options.RowCount).Single(i => (string)options.GetRowCellValue(i, "Id") == "RecoveryModel");
			Assert.Equal("FULL", options.GetRowCellValue(recovery, "Value"));
			// The row's own editor offers the recovery models.
			OpenCellEditor(options, recovery, "Value");
			DevExpress.XtraEditors.ComboBoxEdit models = (DevExpress.XtraEditors.ComboBoxEdit)options.ActiveEditor;
			// The models are listed as full, simple, bulk-logged, so index 1 below is simple.
			Assert.Equal(new[] { MsSqlSR.DatabaseOptionsPageFullRecoveryModel, MsSqlSR.DatabaseOptionsPageSimpleRecoveryModel, MsSqlSR.DatabaseOptionsPageBulkLoggedRecoveryModel }, models.Properties.Items.Cast<object>().Select(m => m.ToString()));
			models.SelectedItem = models.Properties.Items[1];
			// PostEditor writes the picked item to the cell without closing the editor.
			options.PostEditor();
			Assert.Contains("SET RECOVERY SIMPLE", ScriptChanges());
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			// Read through master, where sys.databases lists every database.
			Assert.Equal("SIMPLE", Row("SELECT recovery_model_desc FROM sys.databases WHERE name = '" + Database + "'", "master")[0]);
		}

		[Fact]
		public void OptionsPageSavesTheScopedConfigurationChangeTrackingContainmentAndQueryStore()
		{
			Open(Database, "Edit Database");
			// The grid is fetched anew on each call, so it is also read afresh after the refresh.
			Func<DevExpress.XtraGrid.Views.Grid.GridView> grid = () => ((Devart.Shell.Controls.OptionsEditControl)Find<Control>(Page("PageOptions"), "gcOptions")).GridView;
			// The row index is looked up by Id on each call.
			Func<string, int> row = id => Enumerable.Range(0, grid().RowCount).Single(i => (string)grid().GetRowCellValue(i, "Id") == id);
			// Each value typed or picked (by its text) in the row's own editor.
			Action<string, object> edit = (id, value) =>
			{
				DevExpress.XtraGrid.Views.Grid.GridView options = grid();
				OpenCellEditor(options, row(id), "Value");
				DevExpress.XtraEditors.ComboBoxEdit combo = options.ActiveEditor as DevExpress.XtraEditors.ComboBoxEdit;
				// For a combo, the item is matched by its text, so the value must be a string.
				// Other editors take the value as given, e.g. 5 for MaxDop.
				options.ActiveEditor.EditValue = combo == null ? value : combo.Properties.Items.Cast<object>().Single(item => item.ToString() == (string)value);
				options.CloseEditor();
			};
			edit("MaxDop", 5);
			edit("IsChangeTracking", true);
			edit("RetentionPeriod", 5);
			edit("RetentionPeriodUnits", "HOURS");
			edit("ContainmentType", MsSqlSR.DatabaseOptionsPagePartialContainmentType);
			edit("TwoDigitYearCutoff", 2030);
			edit("RequestedOperationMode", "READ_WRITE");
			edit("MaxStorageSize", 500);
			string script = ScriptChanges();
			Assert.Contains("SET CHANGE_TRACKING = ON (CHANGE_RETENTION = 5 HOURS, AUTO_CLEANUP = ON);", script);
			// The [\s\S]* lets any text, including line breaks, lie between the containment and
			// cutoff statements, which must come in that order.
			Assert.Matches(@"SET CONTAINMENT = PARTIAL;[\s\S]*SET TWO_DIGIT_YEAR_CUTOFF = 2030;", script);
			Assert.Contains("SET QUERY_STORE = ON (OPERATION_MODE = READ_WRITE, MAX_STORAGE_SIZE_MB = 500);", script);
			Assert.Contains("ALTER DATABASE SCOPED CONFIGURATION SET MAXDOP = 5;", script);
			Run("UpdateDatabase");
			Assert.Empty(Fixture.Messages.Shown);
			Run("RefreshDbObject");
			string[] ids = { "MaxDop", "IsChangeTracking", "RetentionPeriod", "RetentionPeriodUnits", "ContainmentType", "TwoDigitYearCutoff", "RequestedOperationMode", "MaxStorageSize" };
			// After the refresh the cells hold typed values: ints, a bool, the Hours enum for the
			// units, true for containment and a string for the operation mode.
			Assert.Equal(new object[] { 5, true, 5, Devart.DbForge.DbObjects.SqlServer.RetentionPeriodUnit.Hours, true, 2030, "READ_WRITE", 500 }, ids.Select(id => grid().GetRowCellValue(row(id), "Value")));
		}

		[Fact]
		public void GeneralPageRefusesAnEmptyName()
		{
			Open(Database, "Edit Database");
			// Clears the name on the General page.
			Find<Control>(Page("General"), "edName").Text = string.Empty;
			Run("UpdateDatabase");
			// Only the empty-name message is shown.
			Assert.Equal(new[] { Devart.DbForge.DbErrorsRes.DbObjectEditor_EmptyName }, Fixture.Messages.Shown);
			// The database still exists under its name, checked through master.
			Assert.NotNull(Row("SELECT name FROM sys.databases WHERE name = '" + Database + "'", "master"));
		}
	}
}
