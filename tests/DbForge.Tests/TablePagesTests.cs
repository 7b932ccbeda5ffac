/*
 * End-to-end tests of the table editor's pages, run against a local server through the host's
 * Object Explorer. Each test class derives from TablePagesFixture. Its constructor creates the
 * Workshop database with the Gadgets and Makers tables and starts the host; its Dispose closes the
 * host and drops the database, so each test starts from the same rows. A test opens a table with
 * Open and drives the page's controls through reflection on their private fields. It pumps the
 * message loop so the editor's timers fire, reads the change script with ScriptChanges, applies it
 * with UpdateDatabase, and checks the server's catalog with Query.
 */
using System.Linq;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.Integration;
using Devart.Shell;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.OLE.Interop;
using Xunit;

namespace DbForge.Tests
{
	/// <summary>
	/// A table of its own database opened from Object Explorer in the table editor; each page's job is done through the page's
	/// views, the host's Update Database applies it, and the server's catalog shows it.
	/// </summary>
	public abstract class TablePagesFixture : System.IDisposable
	{
		/// <summary>
		/// The host under test; tests reach its Object Explorer, frames, commands, shown messages
		/// and recorded errors through it.
		/// </summary>
		protected readonly HostFixture fixture;

		/// <summary>
		/// Set by Open to the one table document, then used by Page, by the tab switches and by the
		/// Modified checks.
		/// </summary>
		protected DbObjectDocument document;

		protected TablePagesFixture()
		{
			// Gadgets gets four rows whose quantities are 5, 5, 7 and 9, which the rename,
			// fragmentation and statistics checks read back. Makers has no keys, so the
			// constraints page can add them. The database is created before the host is started.
			Server.ExecuteScript(@"CREATE DATABASE Workshop
GO
USE Workshop
GO
CREATE TABLE dbo.Gadgets (Id int NOT NULL CONSTRAINT PK_Gadgets PRIMARY KEY, Name nvarchar(50) NULL, Qty int NULL, Spec xml NULL, Shape geometry NULL)
GO
INSERT INTO dbo.Gadgets (Id, Name, Qty) VALUES (1, 'bolt', 5), (2, 'nut', 5), (3, 'gear', 7), (4, 'cog', 9)
GO
CREATE TABLE dbo.Makers (Id int NOT NULL, Name nvarchar(50) NOT NULL, Rating int NULL, GadgetId int NULL)
GO");
			fixture = new HostFixture();
		}

		/// <summary>
		/// Each access calls Get with (local); the setup script, the teardown and Query all go
		/// through it.
		/// </summary>
		protected static SqlServerStandIn.Server Server => SqlServerStandIn.Server.Get("(local)");

		public void Dispose()
		{
			// The host is closed before the database is dropped, the reverse of the order in the
			// constructor.
			fixture.Dispose();
			Server.ExecuteScript("DROP DATABASE Workshop");
		}

		protected object[][] Query(string sql)
		{
			// Only the last result set of the script is kept, with each row flattened to its
			// ItemArray; callers expecting one row apply Single to the result.
			return Server.ExecuteScript(sql, "Workshop").Last().Rows.Cast<System.Data.DataRow>().Select(r => r.ItemArray).ToArray();
		}

		/// <summary>
		/// Opens the table from its Object Explorer node ("Edit Table") and shows the page <paramref name="page"/>.
		/// </summary>
		protected T Open<T>(string table, string page) where T : Control
		{
			TreeView tree = fixture.Host.ObjectExplorer.Tree;
			// Searches every level of the tree, parents before children, for the node whose text
			// is dbo. plus the table name; First throws if no such node is in the tree.
			ExplorerHierarchyNode node = All(tree.Nodes).OfType<ExplorerHierarchyNode>().First(n => n.Text == "dbo." + table);
			// The node is selected before its context menu is built, as a right-click does.
			tree.SelectedNode = node;
			fixture.Host.ObjectExplorer.CreateContextMenu(node).Items.Cast<ToolStripItem>().Single(i => i.Text == "Edit Table").PerformClick();
			// Single expects exactly one table document to be open, so each test calls Open once,
			// before any other document is opened.
			document = ServiceManager.Documents.Documents.OfType<DbObjectDocument>().Single();
			return Page<T>(page);
		}

		protected T Page<T>(string page) where T : Control
		{
			// OpenView switches the document to the named page, and DoEvents lets the page build
			// its controls before the search below.
			document.OpenView(page);
			Application.DoEvents();
			// Returns the first control of type T anywhere under the document's window, searched
			// parents before children.
			return All(View).OfType<T>().First();
		}

		/// <summary>
		/// The window of the document.
		/// </summary>
		protected Control View => (Control)fixture.Host.Frames.Last().View;

		/// <summary>
		/// Lets the editor's timers tick (a page follows the focused item and tells the document of a change after a delay).
		/// </summary>
		protected static void Pump()
		{
			// Runs the message loop for about 600 ms in steps of 10 ms, so timers due within that
			// window fire on this thread.
			for (System.DateTime end = System.DateTime.Now.AddMilliseconds(600); System.DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
		}

		/// <summary>
		/// Adds a row to a grid the way its new item row does when a user types in it.
		/// </summary>
		protected static void AddRow(GridView grid, string field, object value)
		{
			// AddNewRow focuses the new row, so FocusedRowHandle below addresses it.
			// UpdateCurrentRow commits the row, and Pump lets the page react to it.
			grid.AddNewRow();
			grid.SetRowCellValue(grid.FocusedRowHandle, field, value);
			grid.UpdateCurrentRow();
			Pump();
		}

		/// <summary>
		/// The visible control of type <typeparamref name="T"/> inside <paramref name="parent"/>.
		/// </summary>
		protected static T Visible<T>(Control parent) where T : Control
		{
			// First throws when no visible control of that type exists, which fails the test
			// wherever a page did not show it.
			return All(parent).OfType<T>().First(c => c.Visible);
		}

		/// <summary>
		/// The visible view of the type named <paramref name="type"/> inside <paramref name="parent"/> (the pages' views are internal).
		/// </summary>
		protected static Control Shown(Control parent, string type)
		{
			// Matching on the runtime type's simple name reaches views whose types are not
			// accessible from here.
			return All(parent).First(c => c.Visible && c.GetType().Name == type);
		}

		/// <summary>
		/// Opens the cell editor of <paramref name="field"/> in the grid's new item row, as a click on that cell does.
		/// </summary>
		protected static void ShowNewRowEditor(GridView grid, string field)
		{
			// The new item row has its own fixed handle; focusing it and the column picks the cell
			// the editor opens on.
			grid.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
			grid.FocusedColumn = grid.Columns[field];
			// ShowEditor is not public on ColumnView, so it is called through reflection on that
			// declaring type.
			typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetMethod("ShowEditor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, null);
		}

		protected static GridView Grid(Control view, string field)
		{
			// The named field holds a control whose own gridView field is the grid returned.
			return Field<GridView>(Field<Control>(view, field), "gridView");
		}

		protected static void Set(object viewModel, string property, object value)
		{
			// Sets a public property by its name; GetProperty returns null for an unknown name,
			// and the call then throws.
			viewModel.GetType().GetProperty(property).SetValue(viewModel, value);
		}

		protected static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			// Yields each node before its children, recursing into every level.
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
		}

		protected static System.Collections.Generic.IEnumerable<Control> All(Control control)
		{
			// Yields each control before its children, recursing into every level of nesting.
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		protected static T Field<T>(object owner, string name)
		{
			// Walks from the runtime type up through its base types, because GetField with these
			// flags does not return private fields declared on a base class.
			for (System.Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				System.Reflection.FieldInfo field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			// Reached only when no type in the chain declares a field of that name.
			throw new System.MissingFieldException(owner.GetType().Name, name);
		}

		private uint Command(string name)
		{
			// Single requires exactly one package command with this name.
			uint id = PackageCommands.All.Single(c => c.Name == name).Id;
			string text;
			// The editor tells the document of a change after a short delay.
			for (System.DateTime end = System.DateTime.Now.AddSeconds(10); fixture.Host.QueryCommand(id, out text) != (OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED) && System.DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
			// After ten seconds the loop stops and the id is returned, whatever state the command
			// is in.
			return id;
		}

		/// <summary>
		/// dbForge → Script Changes to Clipboard: the script of the document's changes.
		/// </summary>
		protected string ScriptChanges()
		{
			// ExecCommand must return 0; the script is then read back from the clipboard.
			Assert.Equal(0, fixture.Host.ExecCommand(Command("ScriptChangesToClipboard")));
			return Clipboard.GetText();
		}

		/// <summary>
		/// dbForge → Update Database, which shows the <paramref name="messages"/>.
		/// </summary>
		protected void UpdateDatabase(params string[] messages)
		{
			Assert.Equal(0, fixture.Host.ExecCommand(Command("UpdateDatabase")));
			// The messages shown during the update must equal the given list in the same order,
			// and calling with no arguments means none may be shown.
			Assert.Equal(messages, fixture.Messages.Shown);
		}
	}

	public class TableGeneralPageTests : TablePagesFixture
	{
		[Fact]
		public void ColumnsAddedInTheGridWithIdentityAndDefaultAreAddedOnTheServer()
		{
			SqlTableGeneralEditorPage page = Open<SqlTableGeneralEditorPage>("Gadgets", "General");
			GridView grid = Field<GridView>(Field<object>(page, "columnsView"), "gvCollection");
			// Before any edit, the grid lists the five columns of Gadgets in table order.
			Assert.Equal(new[] { "Id", "Name", "Qty", "Spec", "Shape" }, Enumerable.Range(0, grid.DataControllerCore.VisibleListSourceRowCount).Select(i => grid.GetRowCellValue(i, "Name")));
			// New Column adds a row and focuses it, so the cell values below go into that row.
			Field<BarButtonItem>(Field<object>(page, "columnsView"), "biNewColumn").PerformClick();
			grid.SetRowCellValue(grid.FocusedRowHandle, "Name", "Serial");
			grid.SetRowCellValue(grid.FocusedRowHandle, "DataType", "int");
			grid.UpdateCurrentRow();
			Pump();
			// After Pump, the column pane's view model belongs to the focused row, Serial, and
			// Identity is set on it through reflection.
			System.ComponentModel.INotifyPropertyChanged column = Field<DbObjectView>(page, "columnView").ViewModel;
			column.GetType().GetProperty("Identity").SetValue(column, true);
			Field<BarButtonItem>(Field<object>(page, "columnsView"), "biNewColumn").PerformClick();
			grid.SetRowCellValue(grid.FocusedRowHandle, "Name", "Price");
			grid.SetRowCellValue(grid.FocusedRowHandle, "DataType", "int");
			grid.SetRowCellValue(grid.FocusedRowHandle, "DefaultValue", "((10))");
			grid.UpdateCurrentRow();
			// The default shows at once, before it is saved.
			Assert.Equal("((10))", grid.GetRowCellValue(6, "DefaultValue"));
			string script = ScriptChanges();
			// Serial is scripted as an identity column and Price with its default, each in its own
			// ALTER TABLE.
			Assert.Contains("ALTER TABLE [dbo].[Gadgets] ADD [Serial] int IDENTITY", script);
			Assert.Contains("ALTER TABLE [dbo].[Gadgets] ADD [Price] int NULL DEFAULT ((10));", script);
			UpdateDatabase();
			// The columns after the fifth are Serial, an identity column, and Price, which is not,
			// and the table's one default constraint holds ((10)).
			Assert.Equal(new object[] { "Serial", true, "Price", false, "((10))" }, Query("SELECT c.name, c.is_identity FROM sys.columns c WHERE c.object_id = OBJECT_ID('dbo.Gadgets') AND c.column_id > 5 ORDER BY c.column_id").SelectMany(r => r).Concat(Query("SELECT definition FROM sys.default_constraints WHERE parent_object_id = OBJECT_ID('dbo.Gadgets')").SelectMany(r => r)).ToArray());
		}
	
		[Fact]
		public void EmptyColumnNameIsRefusedInTheCellEditorThatStaysOpen()
		{
			SqlTableGeneralEditorPage page = Open<SqlTableGeneralEditorPage>("Gadgets", "General");
			GridView grid = Field<GridView>(Field<object>(page, "columnsView"), "gvCollection");
			// The user clears the name cell of Qty and leaves it.
			grid.FocusedRowHandle = 2;
			grid.FocusedColumn = grid.Columns["Name"];
			typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetMethod("ShowEditor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, null);
			// An empty name is put into the open editor; CloseEditor then runs the check on it.
			grid.ActiveEditor.EditValue = string.Empty;
			grid.CloseEditor();
			// The editor stays open with the empty-name error, and row 2 keeps its old name, Qty.
			Assert.Equal(DbErrorsRes.DbColumnEditorForm_EmptyName, grid.ActiveEditor.ErrorText);
			Assert.Equal("Qty", grid.GetRowCellValue(2, "Name"));
			// The row keeps the focus until the name is given.
			grid.FocusedRowHandle = 0;
			// The move to row 0 is refused while the editor holds the invalid value.
			Assert.Equal(2, grid.FocusedRowHandle);
			grid.ActiveEditor.EditValue = "Quantity";
			grid.CloseEditor();
			// A valid name closes the editor and is written to row 2.
			Assert.Null(grid.ActiveEditor);
			Assert.Equal("Quantity", grid.GetRowCellValue(2, "Name"));
		}

		[Fact]
		public void LengthTypedInTheColumnPaneChangesTheColumn()
		{
			SqlTableGeneralEditorPage page = Open<SqlTableGeneralEditorPage>("Gadgets", "General");
			GridView grid = Field<GridView>(Field<object>(page, "columnsView"), "gvCollection");
			// Row 1 is Name nvarchar(50); Pump lets the column pane follow the focused row.
			grid.FocusedRowHandle = 1;
			Pump();
			// Name nvarchar(50): the pane's only spin box that takes a value is its length, whose box shows 50.
			DevExpress.XtraEditors.SpinEdit length = All(Field<Control>(page, "columnView")).OfType<DevExpress.XtraEditors.SpinEdit>().Single(spin => spin.Enabled);
			// The text goes into the inner NumericUpDown, and OnLeave is then invoked to commit
			// it, as leaving the box does.
			length.Controls.OfType<NumericUpDown>().Single().Text = "150.00";
			typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(length, new object[] { System.EventArgs.Empty });
			// The new length of 150 shows both in the grid's type text and in the change script.
			Assert.Equal("nvarchar(150)", grid.GetRowCellValue(1, "DataType"));
			Assert.Contains("ALTER COLUMN [Name] nvarchar(150)", ScriptChanges());
			// A type of fractional seconds typed without a scale takes the server's default scale.
			grid.SetRowCellValue(1, "DataType", "datetime2");
			// Setting datetime2 with no scale yields datetime2(7) in the grid.
			Assert.Equal("datetime2(7)", grid.GetRowCellValue(1, "DataType"));
		}
	}

	public class TableColumnRenameTests : TablePagesFixture
	{
		[Fact]
		public void ColumnRenamedInTheGridIsRenamedWithItsDataAndTheViewThatNamesItIsRefactored()
		{
			// Builds the objects the rename must follow. These are views that read Gadgets through
			// aliases, a common table expression and derived tables; a check on Name; a view over
			// a view and one over an inline function; a common table expression named Gadgets over
			// Makers; and a trigger on Makers that updates Gadgets. Owner is added as a sysname
			// column.
			Server.ExecuteScript("CREATE VIEW dbo.GadgetQuantities AS SELECT g.Name, g.Qty, m.Name AS Maker FROM dbo.Gadgets g LEFT JOIN dbo.Makers m ON m.GadgetId = g.Id\r\nGO\r\nALTER TABLE dbo.Gadgets ADD CONSTRAINT CK_Gadgets_Name CHECK ([Name] <> N'')\r\nGO\r\n" +
				"CREATE VIEW dbo.GadgetStock AS WITH t AS (SELECT * FROM dbo.Gadgets) SELECT d.Qty, t.Qty AS Stock FROM (SELECT Id, Qty FROM dbo.Gadgets WHERE EXISTS (SELECT 1 FROM (SELECT Rating FROM dbo.Makers WHERE Name <> N'') r WHERE r.Rating < Qty)) d JOIN t ON t.Id = d.Id\r\nGO\r\nALTER TABLE dbo.Gadgets ADD Owner sysname NULL\r\nGO\r\n" +
				"CREATE VIEW dbo.GadgetQuantityList AS SELECT q.Qty FROM dbo.GadgetQuantities q WHERE q.Qty > 0\r\nGO\r\nCREATE FUNCTION dbo.Ratings (@n int) RETURNS TABLE AS RETURN SELECT GadgetId, Rating AS Qty FROM dbo.Makers WHERE Rating > @n\r\nGO\r\n" +
				"CREATE VIEW dbo.RatedGadgets AS SELECT g.Id FROM dbo.Gadgets g WHERE EXISTS (SELECT 1 FROM dbo.Ratings(0) f WHERE Qty = g.Id)\r\nGO\r\nCREATE VIEW dbo.GadgetShade AS WITH Gadgets AS (SELECT Id, Rating AS Qty FROM dbo.Makers) SELECT Qty FROM Gadgets\r\nGO\r\n" +
				"CREATE OR ALTER VIEW dbo.AQtyOver AS SELECT l.Qty FROM dbo.GadgetQuantityList l\r\nGO\r\nCREATE FUNCTION dbo.GadgetFn () RETURNS TABLE AS RETURN SELECT Id, Qty FROM dbo.Gadgets\r\nGO\r\nCREATE VIEW dbo.AFnReader AS SELECT f.Qty FROM dbo.GadgetFn() f\r\nGO\r\n" +
				"CREATE TRIGGER dbo.MakersAdded ON dbo.Makers AFTER INSERT AS UPDATE dbo.Gadgets SET Qty = Qty WHERE Id IN (SELECT GadgetId FROM inserted WHERE Name <> N'')", "Workshop");
			SqlTableGeneralEditorPage page = Open<SqlTableGeneralEditorPage>("Gadgets", "General");
			// A column typed in the T-SQL tab first leaves the server's columns as they are.
			TextBox code = CodeViewTests.Code(document);
			// Inserts Extra just before the primary key line of the T-SQL text.
			CodeViewTests.Type(code, code.Text.Replace("  CONSTRAINT [PK_Gadgets]", "  [Extra] int NULL,\r\n  CONSTRAINT [PK_Gadgets]"));
			// Its xml, geometry and sysname columns, read from the text as the server's own types, are left as they are.
			Assert.DoesNotContain("ALTER COLUMN", ScriptChanges());
			// Back on the General page, row 2, Qty, is renamed to Quantity.
			document.Window.ActiveView = document.Views["General"];
			Field<GridView>(Field<object>(page, "columnsView"), "gvCollection").SetRowCellValue(2, "Name", "Quantity");
			// A new column under the old name is added, empty.
			AddRow(Field<GridView>(Field<object>(page, "columnsView"), "gvCollection"), "Name", "Qty");
			// Yes, update the objects that refer to it; the preview lists the view once it has found it, and Apply writes the script.
			fixture.Messages.Answer = message => 0;
			// apply registers a handler for the refactor preview. The handler waits up to ten
			// seconds for the dependency search to finish, then presses Apply. It is set up once
			// before each update that asks the question.
			System.Action apply = () => fixture.OnDialog<ObjectRefactorPreviewForm>(form =>
			{
				for (System.DateTime end = System.DateTime.Now.AddSeconds(10); form.Phase != RefactorPhase.DependenciesReady && System.DateTime.Now < end; System.Threading.Thread.Sleep(10))
					Application.DoEvents();
				Field<DevExpress.XtraEditors.SimpleButton>(form, "btApply").PerformClick();
			});
			apply();
			UpdateDatabase(DbEditorsSR.EditorRefactorQuestion);
			// Quantity keeps the old values 5, 5, 7 and 9, while the new Qty is NULL in every row,
			// so each pair reads the value, a colon and nothing.
			Assert.Equal(new object[] { "5:", "5:", "7:", "9:" }, Query("SELECT Quantity, Qty FROM dbo.Gadgets ORDER BY Id").Select(r => r[0] + ":" + r[1]));
			// The view that named g.Qty now names g.Quantity, and nothing else in its text
			// changes.
			Assert.Equal("CREATE VIEW dbo.GadgetQuantities AS SELECT g.Name, g.Quantity, m.Name AS Maker FROM dbo.Gadgets g LEFT JOIN dbo.Makers m ON m.GadgetId = g.Id", Query("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.GadgetQuantities')").Single()[0]);
			// A derived table's, a common table expression's (through *) and an outer query's column, read through them or from a subquery whose table lacks it.
			Assert.Equal("CREATE VIEW dbo.GadgetStock AS WITH t AS (SELECT * FROM dbo.Gadgets) SELECT d.Quantity, t.Quantity AS Stock FROM (SELECT Id, Quantity FROM dbo.Gadgets WHERE EXISTS (SELECT 1 FROM (SELECT Rating FROM dbo.Makers WHERE Name <> N'') r WHERE r.Rating < Quantity)) d JOIN t ON t.Id = d.Id",
				Query("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.GadgetStock')").Single()[0]);
			// A view's or an inline function's column that the rename renames is renamed in the view that reads it, altered after it whatever the names;
			// a function's column and a common table expression's of the table's name are theirs.
			Assert.Equal(new object[] { "CREATE VIEW dbo.AFnReader AS SELECT f.Quantity FROM dbo.GadgetFn() f", "CREATE VIEW dbo.AQtyOver AS SELECT l.Quantity FROM dbo.GadgetQuantityList l", "CREATE VIEW dbo.GadgetQuantityList AS SELECT q.Quantity FROM dbo.GadgetQuantities q WHERE q.Quantity > 0", "CREATE VIEW dbo.GadgetShade AS WITH Gadgets AS (SELECT Id, Rating AS Qty FROM dbo.Makers) SELECT Qty FROM Gadgets",
				"CREATE VIEW dbo.RatedGadgets AS SELECT g.Id FROM dbo.Gadgets g WHERE EXISTS (SELECT 1 FROM dbo.Ratings(0) f WHERE Qty = g.Id)" },
				Query("SELECT m.definition FROM sys.sql_modules m JOIN sys.objects o ON o.object_id = m.object_id WHERE o.name IN ('AFnReader', 'AQtyOver', 'GadgetQuantityList', 'GadgetShade', 'RatedGadgets') ORDER BY o.name").Select(r => r[0]));
			// Two columns that swap names (through Tmp) keep their rows, a check follows its column and the view that names both is altered with both.
			GridView grid = Field<GridView>(Field<object>(page, "columnsView"), "gvCollection");
			// Row 2 becomes Tmp, row 1 (Name) becomes Quantity, then row 2 becomes Name, so the
			// two names swap without any moment in which two rows share a name.
			grid.SetRowCellValue(2, "Name", "Tmp");
			grid.SetRowCellValue(1, "Name", "Quantity");
			grid.SetRowCellValue(2, "Name", "Name");
			apply();
			// The refactor question is expected twice during this update.
			UpdateDatabase(DbEditorsSR.EditorRefactorQuestion, DbEditorsSR.EditorRefactorQuestion);
			// Quantity now holds the old names and Name holds the old quantities, row by row.
			Assert.Equal(new object[] { "bolt:5", "nut:5", "gear:7", "cog:9" }, Query("SELECT Quantity, Name FROM dbo.Gadgets ORDER BY Id").Select(r => r[0] + ":" + r[1]));
			Assert.Equal("CREATE VIEW dbo.GadgetQuantities AS SELECT g.Quantity, g.Name, m.Name AS Maker FROM dbo.Gadgets g LEFT JOIN dbo.Makers m ON m.GadgetId = g.Id", Query("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.GadgetQuantities')").Single()[0]);
			Assert.Equal("CREATE VIEW dbo.GadgetStock AS WITH t AS (SELECT * FROM dbo.Gadgets) SELECT d.Name, t.Name AS Stock FROM (SELECT Id, Name FROM dbo.Gadgets WHERE EXISTS (SELECT 1 FROM (SELECT Rating FROM dbo.Makers WHERE Name <> N'') r WHERE r.Rating < Name)) d JOIN t ON t.Id = d.Id",
				Query("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.GadgetStock')").Single()[0]);
			// The check written on Name follows its column to Quantity.
			Assert.Equal("([Quantity] <> N'')", Query("SELECT definition FROM sys.check_constraints WHERE name = 'CK_Gadgets_Name'").Single()[0]);
			// A trigger on another table: its inserted holds that table's rows.
			Assert.Equal("CREATE TRIGGER dbo.MakersAdded ON dbo.Makers AFTER INSERT AS UPDATE dbo.Gadgets SET Name = Name WHERE Id IN (SELECT GadgetId FROM inserted WHERE Name <> N'')", Query("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.MakersAdded')").Single()[0]);
		}

		[Fact]
		public void ColumnsRenamedInTheGridAreRenamedInTheirChecksButNotInALiteralOrAFunctionName()
		{
			// Year gets a check whose YEAR(GETDATE()) call shares the column's name, and Name gets
			// a check that compares it with the literal 'Name'.
			Server.ExecuteScript("ALTER TABLE dbo.Gadgets ADD [Year] int NULL\r\nGO\r\nALTER TABLE dbo.Gadgets ADD CONSTRAINT CK_Gadgets_Year CHECK (Year <= YEAR(GETDATE())), CONSTRAINT CK_Gadgets_Name CHECK (Name <> N'Name')", "Workshop");
			SqlTableGeneralEditorPage page = Open<SqlTableGeneralEditorPage>("Gadgets", "General");
			GridView grid = Field<GridView>(Field<object>(page, "columnsView"), "gvCollection");
			// Row 1 is Name and row 5 is Year, after Id, Name, Qty, Spec and Shape.
			grid.SetRowCellValue(1, "Name", "Label");
			grid.SetRowCellValue(5, "Name", "Yr");
			// No, the columns alone.
			fixture.Messages.Answer = message => 1;
			UpdateDatabase(DbEditorsSR.EditorRefactorQuestion);
			// Even with No, each check names its renamed column in brackets, while the literal and
			// the function call keep their text.
			Assert.Equal(new[] { "CK_Gadgets_Name:([Label] <> N'Name')", "CK_Gadgets_Year:([Yr] <= YEAR(GETDATE()))" }, Query("SELECT name, definition FROM sys.check_constraints WHERE parent_object_id = OBJECT_ID('dbo.Gadgets') ORDER BY name").Select(r => r[0] + ":" + r[1]));
		}
	}

	public class TableConstraintsPageTests : TablePagesFixture
	{
		[Fact]
		public void KeysCheckAndForeignKeyAddedOnTheConstraintsPageAreAddedOnTheServer()
		{
			SqlTableConstraintsEditorPage page = Open<SqlTableConstraintsEditorPage>("Makers", "Constraints");
			Control list = Field<Control>(page, "constraintsView"), detail = Field<Control>(page, "constraintView");
			// Each key is added with its toolbar button, and its first column is typed into the
			// visible columns grid of the detail view.
			System.Action<string, string> key = (item, column) =>
			{
				Field<BarButtonItem>(list, item).PerformClick();
				Pump();
				AddRow(Field<GridView>(Visible<DbConstraintColumnsView>(detail), "gridView"), "Name", column);
			};
			key("biAddPrimaryKey", "Id");
			key("biAddUniqueKey", "Name");
			Field<BarButtonItem>(list, "biAddCheckConstraint").PerformClick();
			Pump();
			((DbCheckConstraintViewModel)((DbMultiConstraintView)detail).ConstraintViewModel).Condition = "Rating >= 0";
			Field<BarButtonItem>(list, "biAddForeignKey").PerformClick();
			Pump();
			// The foreign key view is found by its type name among the visible detail controls.
			Control foreignKey = All(detail).First(c => c.Visible && c.GetType().Name == "ForeignKeyView");
			// The user opens the referenced schema list, then the table list, and picks from what they offer.
			foreach (string[] pick in new[] { new[] { "cbReferencedSchema", "dbo" }, new[] { "cbReferencedTable", "Gadgets" } })
			{
				DevExpress.XtraEditors.ComboBoxEdit combo = Field<DevExpress.XtraEditors.ComboBoxEdit>(foreignKey, pick[0]);
				// OnEnter is invoked before each pick, as entering the box does. The item is then
				// chosen from Items by its text, and Single fails if that text is absent or listed
				// twice.
				typeof(Control).GetMethod("OnEnter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(combo, new object[] { System.EventArgs.Empty });
				combo.SelectedItem = combo.Properties.Items.Cast<object>().Single(item => item.ToString() == pick[1]);
			}
			AddRow(Field<GridView>(Field<Control>(foreignKey, "ccColumns"), "gridView"), "Name", "GadgetId");
			// In the referenced columns' new row the user opens the cell's popup and picks Id, which shows valid.
			Control referenced = Field<Control>(foreignKey, "rcReferencedColumns"), popup = Field<Control>(referenced, "popupControl");
			GridView referencedGrid = Field<GridView>(referenced, "gridView"), popupGrid = Field<GridView>(popup, "gvColumns");
			ShowNewRowEditor(referencedGrid, "Name");
			referencedGrid.ActiveEditor.ShowPopup();
			// The popup's row for Id is focused, and OnSelectItem is invoked as choosing it does.
			popupGrid.FocusedRowHandle = popupGrid.LocateByValue("Name", "Id");
			popup.GetType().GetMethod("OnSelectItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(popup, null);
			// The picked column fills row 0 with its name and its type, int.
			Assert.Equal(new object[] { "Id", "int" }, new[] { referencedGrid.GetRowCellValue(0, "Name"), referencedGrid.GetRowCellValue(0, "DataType") });
			string script = ScriptChanges();
			Assert.Contains("ADD CONSTRAINT [PK_Makers_Id] PRIMARY KEY CLUSTERED ([Id])", script);
			Assert.Contains("CHECK (Rating >= 0)", script);
			UpdateDatabase();
			// Sorted by type, PK comes before UQ: the primary key is on Id and the unique key on
			// Name.
			Assert.Equal(new[] { "PK:Id", "UQ:Name" }, Query("SELECT k.type, c.name FROM sys.key_constraints k JOIN sys.index_columns ic ON ic.object_id = k.parent_object_id AND ic.index_id = k.unique_index_id JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id WHERE k.parent_object_id = OBJECT_ID('dbo.Makers') ORDER BY k.type").Select(r => r[0] + ":" + r[1]));
			Assert.Equal("(Rating >= 0)", Query("SELECT definition FROM sys.check_constraints WHERE parent_object_id = OBJECT_ID('dbo.Makers')").Single()[0]);
			// The single foreign key column references Gadgets.Id.
			Assert.Equal(new object[] { "Gadgets", "Id" }, Query("SELECT OBJECT_NAME(k.referenced_object_id), c.name FROM sys.foreign_keys k JOIN sys.foreign_key_columns kc ON kc.constraint_object_id = k.object_id JOIN sys.columns c ON c.object_id = kc.referenced_object_id AND c.column_id = kc.referenced_column_id WHERE k.parent_object_id = OBJECT_ID('dbo.Makers')").Single());
		}
	}

	public class TableIndexesPageTests : TablePagesFixture
	{
		/// <summary>
		/// Both are set at the start of each test: the list of indexes and the host of the detail
		/// views.
		/// </summary>
		private Control list, host;

		/// <summary>
		/// Clicks the toolbar item, finds the visible detail view by type name and types the column
		/// into its key grid. Relational indexes keep key columns in indexColumnsView, other kinds
		/// in columnsView. The view is returned so that further settings can be made.
		/// </summary>
		private Control Add(string item, string view, string column)
		{
			Field<BarButtonItem>(list, item).PerformClick();
			Pump();
			Control shown = Shown(host, view);
			AddRow(Grid(shown, view == "SqlRelationalIndexView" ? "indexColumnsView" : "columnsView"), "Name", column);
			return shown;
		}

		[Fact]
		public void IndexesOfEachKindAddedOnTheIndexesPageAreCreatedOnTheServer()
		{
			SqlTableIndexesEditorPage page = Open<SqlTableIndexesEditorPage>("Gadgets", "Indexes");
			list = Field<Control>(page, "indexesView");
			host = Field<Control>(page, "indexView");
			// The first index has Name as its key and Qty as an included column.
			AddRow(Grid(Add("biAddNonclusteredIndex", "SqlRelationalIndexView", "Name"), "includedColumnsView"), "Name", "Qty");
			// The second index has Qty as its key, with a filter set on its view model.
			Set(((DbObjectView)Add("biAddNonclusteredIndex", "SqlRelationalIndexView", "Qty")).ViewModel, "Filter", "(Qty > 0) AND (Qty < 100)");
			Add("biAddPrimaryXmlIndex", "SqlPrimaryXmlIndexView", "Spec");
			DbObjectViewModel spatial = ((DbObjectView)Add("biAddSpatialIndex", "SqlSpatialIndexView", "Shape")).ViewModel;
			// The spatial index gets an automatic grid and maximums of 100, which the script shows
			// as BOUNDING_BOX = (0, 0, 100, 100).
			Set(spatial, "TessellationScheme", "GEOMETRY_AUTO_GRID");
			Set(spatial, "XMax", 100d);
			Set(spatial, "YMax", 100d);
			Add("biAddNonclusteredColumnstoreIndex", "SqlColumnstoreIndexView", "Qty");
			string script = ScriptChanges();
			Assert.Contains("INCLUDE ([Qty])", script);
			Assert.Contains("BOUNDING_BOX = (0, 0, 100, 100)", script);
			UpdateDatabase();
			// Each line reads name|type|has filter|filter|column|included. Names run from
			// IX_Gadgets_1 to IX_Gadgets_5 in the order the indexes were added, and index_id above
			// 1 leaves out the clustered key.
			Assert.Equal(new[] { "IX_Gadgets_1|NONCLUSTERED|False||Name|False", "IX_Gadgets_1|NONCLUSTERED|False||Qty|True", "IX_Gadgets_2|NONCLUSTERED|True|((Qty > 0) AND (Qty < 100))|Qty|False", "IX_Gadgets_3|XML|False||Spec|False", "IX_Gadgets_4|SPATIAL|False||Shape|False", "IX_Gadgets_5|NONCLUSTERED COLUMNSTORE|False||Qty|False" }, Query("SELECT i.name, i.type_desc, i.has_filter, i.filter_definition, c.name, ic.is_included_column FROM sys.indexes i JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id WHERE i.object_id = OBJECT_ID('dbo.Gadgets') AND i.index_id > 1 ORDER BY i.name, ic.index_column_id").Select(r => string.Join("|", r)));
		}

		[Fact]
		public void IndexWhoseFilterNamesNoColumnIsRefusedAndNothingOfItIsKept()
		{
			SqlTableIndexesEditorPage page = Open<SqlTableIndexesEditorPage>("Gadgets", "Indexes");
			list = Field<Control>(page, "indexesView");
			host = Field<Control>(page, "indexView");
			// Qtyz is not a column of Gadgets, so the server refuses the filter.
			Set(((DbObjectView)Add("biAddNonclusteredIndex", "SqlRelationalIndexView", "Qty")).ViewModel, "Filter", "Qtyz > 0");
			UpdateDatabase("Invalid column name 'Qtyz'.");
			// Only the key's index remains, still holding the four rows, so the failed update left
			// no new index behind.
			Assert.Equal(new object[] { "PK_Gadgets", 4L }, Query("SELECT i.name, p.rows FROM sys.indexes i JOIN sys.partitions p ON p.object_id = i.object_id AND p.index_id = i.index_id WHERE i.object_id = OBJECT_ID('dbo.Gadgets')").Single());
		}

		[Fact]
		public void IndexWithoutColumnsIsRefused()
		{
			SqlTableIndexesEditorPage page = Open<SqlTableIndexesEditorPage>("Gadgets", "Indexes");
			Field<BarButtonItem>(Field<Control>(page, "indexesView"), "biAddNonclusteredIndex").PerformClick();
			Pump();
			// The update shows the empty-columns message naming IX_Gadgets_1 and creates no index.
			UpdateDatabase(string.Format(DbEditorsSR.DbIndex_EmptyColumns, "IX_Gadgets_1"));
			Assert.Equal("PK_Gadgets", Query("SELECT name FROM sys.indexes WHERE object_id = OBJECT_ID('dbo.Gadgets')").Single()[0]);
		}
	}

	public class TableIndexFragmentationTests : TablePagesFixture
	{
		[Fact]
		public void FragmentationOfAnIndexShowsItsTablesRowsAndChangesNothing()
		{
			SqlTableIndexesEditorPage page = Open<SqlTableIndexesEditorPage>("Gadgets", "Indexes");
			// With no index added, the detail view shows the table's only index, PK_Gadgets.
			Control view = Shown(Field<Control>(page, "indexView"), "SqlRelationalIndexView");
			Field<DevExpress.XtraLayout.TabbedControlGroup>(view, "tcgMain").SelectedTabPage = Field<DevExpress.XtraLayout.LayoutControlGroup>(view, "lcgFragmentation");
			Pump();
			DbObjectViewModel index = Field<DbObjectView>(view, "fragmentationView").ViewModel;
			Assert.Equal("PK_Gadgets", index.DbObject.Name);
			// The four rows fit on one leaf page, and the index is one level deep.
			Assert.Equal(new object[] { 4L, 1L, (byte)1 }, new[] { "LeafLevelRowsCount", "PagesCount", "Depth" }.Select(p => index.GetType().GetProperty(p).GetValue(index)));
			// Reading the fragmentation leaves the document unmodified.
			Assert.False(document.Modified);
		}
	}

	public class TableIndexNameTests : TablePagesFixture
	{
		[Fact]
		public void IndexNamedAsAnotherNewIndexIsRefusedWithTheServersError()
		{
			SqlTableIndexesEditorPage page = Open<SqlTableIndexesEditorPage>("Gadgets", "Indexes");
			Control view = null;
			// Two indexes are added, on Qty and then on Name; view is left as the second one's
			// view.
			foreach (string column in new[] { "Qty", "Name" })
			{
				Field<BarButtonItem>(Field<Control>(page, "indexesView"), "biAddNonclusteredIndex").PerformClick();
				Pump();
				view = Shown(Field<Control>(page, "indexView"), "SqlRelationalIndexView");
				AddRow(Grid(view, "indexColumnsView"), "Name", column);
			}
			// From the columns grid's new row the user clicks the Name box, which keeps the focus, and types the name.
			ShowNewRowEditor(Grid(view, "indexColumnsView"), "Name");
			TextBox name = Field<DevExpress.XtraEditors.TextEdit>(view, "edName").Controls.OfType<TextBox>().Single();
			name.Select();
			Pump();
			// The name box must hold the focus before its text is changed.
			Assert.True(name.Focused);
			name.Text = "IX_Gadgets_1";
			// The editor has no rule of its own against it: the server refuses the second index, and the save's transaction undoes the first.
			UpdateDatabase("The operation failed because an index or statistics with name 'IX_Gadgets_1' already exists on table 'Gadgets'.");
			// No index named IX_Gadgets_1 remains, not even the first one added.
			Assert.Empty(Query("SELECT 1 FROM sys.indexes WHERE name = 'IX_Gadgets_1'"));
		}
	}

	public class TableStatisticsPageTests : TablePagesFixture
	{
		[Fact]
		public void StatisticsAddedOnTheStatisticsPageAreCreatedAndShowTheHistogramOfTheRows()
		{
			Open<Control>("Gadgets", "Statistics");
			// The statistics page is found by its type name under the document's window.
			Control page = Shown(View, "StatisticsEditorPage");
			Field<BarButtonItem>(Field<Control>(page, "statisticsListView"), "biAdd").PerformClick();
			Pump();
			AddRow(Grid(Field<Control>(page, "statisticsView"), "columnsListView"), "Name", "Qty");
			// The new statistics take the default name ST_Gadgets1.
			Assert.Contains("CREATE STATISTICS [ST_Gadgets1] ON [dbo].[Gadgets] ([Qty])", ScriptChanges());
			UpdateDatabase();
			Assert.Equal("Qty", Query("SELECT COL_NAME(object_id, column_id) FROM sys.stats_columns WHERE object_id = OBJECT_ID('dbo.Gadgets') AND stats_id = (SELECT stats_id FROM sys.stats WHERE name = 'ST_Gadgets1')").Single()[0]);
			// The saved statistics, selected in the list, show their histogram on the details tab.
			Field<GridView>(Field<Control>(page, "statisticsListView"), "gvStatistics").FocusedRowHandle = 0;
			Control details = Field<Control>(page, "statisticsView");
			Field<DevExpress.XtraTab.XtraTabControl>(details, "tcMain").SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(details, "tpDetails");
			System.Data.DataTable histogram = ((System.ComponentModel.IListSource)Field<DevExpress.XtraGrid.GridControl>(details, "gcHistogramData").DataSource).GetList() is System.Data.DataView view ? view.Table : null;
			// Qty holds 5, 5, 7 and 9, giving three histogram steps: 5 with two equal rows, and 7
			// and 9 with one each.
			Assert.Equal(new[] { "5:2", "7:1", "9:1" }, histogram.Rows.Cast<System.Data.DataRow>().Select(r => r["RANGE_HI_KEY"] + ":" + r["EQ_ROWS"]));
		}

		[Fact]
		public void MovingFromFilteredToUnfilteredStatisticsChangesNothingAndAFilterTypedDoes()
		{
			Server.ExecuteScript("CREATE STATISTICS ST_Named ON dbo.Gadgets (Name) WHERE Name IS NOT NULL\nGO\nCREATE STATISTICS ST_Qty ON dbo.Gadgets (Qty)", "Workshop");
			Open<Control>("Gadgets", "Statistics");
			Control page = Shown(View, "StatisticsEditorPage");
			GridView statistics = Field<GridView>(Field<Control>(page, "statisticsListView"), "gvStatistics");
			// The details of the filtered statistics, then of those with no filter, which the filter box shows empty.
			foreach (string name in new[] { "ST_Named", "ST_Qty" })
			{
				// The row is found by its NameValue; Single fails if the name is listed zero times
				// or twice.
				statistics.FocusedRowHandle = Enumerable.Range(0, statistics.RowCount).Single(i => (string)statistics.GetRowCellValue(i, "NameValue") == name);
				Pump();
			}
			// Moving between the items alone leaves the document unmodified.
			Assert.False(document.Modified);
			Field<Control>(Field<Control>(page, "statisticsView"), "edFilterExpression").Text = "Qty > 1";
			Pump();
			Assert.True(document.Modified);
			// The typed filter is scripted on ST_Qty, the item still selected.
			Assert.Contains("CREATE STATISTICS [ST_Qty] ON [dbo].[Gadgets] ([Qty]) WHERE Qty > 1", ScriptChanges());
			// A sample its items lack, shown for one statistics, gives way to the next one's, the item still selected.
			Control sample = Field<Control>(Field<Control>(page, "statisticsView"), "cbSampleValue");
			sample.Text = "3";
			statistics.FocusedRowHandle = Enumerable.Range(0, statistics.RowCount).Single(i => (string)statistics.GetRowCellValue(i, "NameValue") == "ST_Named");
			Pump();
			// The value 3 gives way to DEFAULT once ST_Named is selected.
			Assert.Equal("DEFAULT", sample.Text);
		}
	}

	public class TableStoragePageTests : TablePagesFixture
	{
		[Fact]
		public void TableMovedToAnotherFilegroupOnTheStoragePageIsMovedOnTheServerWithTheKeysThatReferenceIt()
		{
			// Adds an Archive filegroup with one file, and Parts with one row, whose
			// FK_Parts_Gadgets references Gadgets.Id.
			Server.ExecuteScript("ALTER DATABASE Workshop ADD FILEGROUP Archive\nGO\nALTER DATABASE Workshop ADD FILE (NAME = Archive1, FILENAME = 'Archive1.ndf') TO FILEGROUP Archive\nGO\n" +
				"CREATE TABLE dbo.Parts (Id int NOT NULL, GadgetId int NULL CONSTRAINT FK_Parts_Gadgets REFERENCES dbo.Gadgets (Id) ON DELETE CASCADE)\nGO\nINSERT INTO dbo.Parts VALUES (1, 1)", "Workshop");
			Open<Control>("Gadgets", "PageStorage");
			DevExpress.XtraEditors.ComboBoxEdit dataSpace = Field<DevExpress.XtraEditors.ComboBoxEdit>(Shown(View, "SqlStorageOptionsView"), "cbRegularDataSpace");
			// The table starts out on PRIMARY.
			Assert.Equal("PRIMARY", dataSpace.EditValue.ToString());
			// The user opens the data space list and picks the other filegroup.
			typeof(Control).GetMethod("OnEnter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dataSpace, new object[] { System.EventArgs.Empty });
			// The item is picked by text containing Archive; Single needs exactly one such item.
			dataSpace.EditValue = dataSpace.Properties.Items.Cast<object>().Single(i => i.ToString().Contains("Archive"));
			Pump();
			// The key moves with its index, so that the foreign key that references it stays, and its rows with it.
			Assert.Contains("CREATE UNIQUE CLUSTERED INDEX [PK_Gadgets] ON [dbo].[Gadgets] ([Id]) WITH (DROP_EXISTING = ON) ON [Archive];", ScriptChanges());
			UpdateDatabase();
			// The table's one index, its primary key, now lives on Archive.
			Assert.Equal(new object[] { "Archive", true }, Query("SELECT d.name, i.is_primary_key FROM sys.indexes i JOIN sys.data_spaces d ON d.data_space_id = i.data_space_id WHERE i.object_id = OBJECT_ID('dbo.Gadgets')").Single());
			// The foreign key and the one Parts row are both still present.
			Assert.Equal(new object[] { "FK_Parts_Gadgets", 1 }, Query("SELECT f.name, (SELECT COUNT(*) FROM dbo.Parts) FROM sys.foreign_keys f").Single());
			// The T-SQL tab's text keeps the table where it is: statistics added there are all that changes.
			TextBox code = CodeViewTests.Code(document);
			CodeViewTests.Type(code, code.Text + "\r\nCREATE STATISTICS [ST_Qty] ON [dbo].[Gadgets] ([Qty]);");
			string script = ScriptChanges();
			Assert.Contains("CREATE STATISTICS [ST_Qty] ON [dbo].[Gadgets] ([Qty]);", script);
			// No index statement appears, so the table stays on Archive.
			Assert.DoesNotContain("INDEX", script);
		}
	}

	public class TableTriggersPageTests : TablePagesFixture
	{
		[Fact]
		public void TriggerAddedOnTheTriggersPageIsCreatedAndTheListedOneIsDisabledAndDeletedOnTheServer()
		{
			Server.ExecuteScript("CREATE TRIGGER dbo.Gadgets_Audit ON dbo.Gadgets AFTER INSERT AS SET NOCOUNT ON", "Workshop");
			Open<Control>("Gadgets", "Triggers");
			Control view = Shown(View, "SqlTableTriggersView");
			GridView grid = Field<GridView>(view, "gvTriggers");
			// The existing trigger is listed and enabled.
			Assert.Equal(new object[] { "Gadgets_Audit", true }, new[] { grid.GetRowCellValue(0, "NameValue"), grid.GetRowCellValue(0, "IsEnabledValue") });
			// Add opens the new trigger's document; the user types the trigger and updates the database.
			Field<BarButtonItem>(view, "biAdd").PerformClick();
			IDocument trigger = ServiceManager.Documents.Documents.Last();
			// The new document is named trigger1 in the dbo schema of Workshop, in both its
			// moniker and its frame caption.
			Assert.Equal("Trigger:(local).Workshop:[Workshop].[dbo].[trigger1]", trigger.Moniker);
			Assert.Equal("Trigger : [Workshop].[dbo].[trigger1]", fixture.Host.Frames.Last().Page.Text);
			Visible<TextBox>((Control)fixture.Host.Frames.Last().View).Text = "CREATE TRIGGER dbo.trigger1 ON dbo.Gadgets\r\nAFTER UPDATE\r\nAS\r\nBEGIN\r\n  SET NOCOUNT ON;\r\nEND";
			UpdateDatabase();
			// The update recorded no errors.
			Assert.Empty(fixture.Errors.Errors);
			Assert.Equal(new object[] { "Gadgets_Audit", "trigger1" }, Query("SELECT name FROM sys.triggers ORDER BY name").Select(r => r[0]));
			// The table's list follows.
			Assert.Equal(new object[] { "Gadgets_Audit", "trigger1" }, Enumerable.Range(0, grid.DataControllerCore.VisibleListSourceRowCount).Select(r => grid.GetRowCellValue(r, "NameValue")));
			grid.FocusedRowHandle = 0;
			Field<BarButtonItem>(view, "biDisable").PerformClick();
			// Disable takes effect on the server at once, with no Update Database.
			Assert.Equal(false, grid.GetRowCellValue(0, "IsEnabledValue"));
			Assert.Equal(true, Query("SELECT is_disabled FROM sys.triggers WHERE name = 'Gadgets_Audit'").Single()[0]);
			Field<BarButtonItem>(view, "biDelete").PerformClick();
			// Delete removes the trigger from both the server and the list, and neither step shows
			// a message.
			Assert.Equal("trigger1", grid.GetRowCellValue(0, "NameValue"));
			Assert.Equal(new object[] { "trigger1" }, Query("SELECT name FROM sys.triggers").Select(r => r[0]));
			Assert.Empty(fixture.Messages.Shown);
		}

		[Fact]
		public void TriggerAddedWithAnotherNameInItsTextIsCreatedUnderThatNameAndItsDocumentSavesLaterEdits()
		{
			Open<Control>("Gadgets", "Triggers");
			Field<BarButtonItem>(Shown(View, "SqlTableTriggersView"), "biAdd").PerformClick();
			TextBox text = Visible<TextBox>(View);
			text.Text = "CREATE TRIGGER dbo.Gadgets_Check ON dbo.Gadgets AFTER INSERT AS PRINT 'checked'";
			UpdateDatabase();
			// After the update, the caption follows the name given in the text.
			Assert.Equal("Trigger : [Workshop].[dbo].[Gadgets_Check]", fixture.Host.Frames.Last().Page.Text);
			text.Text = "CREATE TRIGGER dbo.Gadgets_Check ON dbo.Gadgets AFTER INSERT AS PRINT 'checked again'";
			UpdateDatabase();
			// A single trigger exists, named Gadgets_Check and holding the second text.
			Assert.Equal(new object[] { "Gadgets_Check", "CREATE TRIGGER dbo.Gadgets_Check ON dbo.Gadgets AFTER INSERT AS PRINT 'checked again'" }, Query("SELECT t.name, m.definition FROM sys.triggers t JOIN sys.sql_modules m ON m.object_id = t.object_id").Single());
		}
	}
}
