using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.Integration;
using Devart.Shell;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Xunit;

namespace DbForge.Tests
{
	/// <summary>
	/// A database of its own (Dialogs) seeded before the host starts, dropped after the test.
	/// </summary>
	public abstract class DialogsDatabaseTests : System.IDisposable
	{
		/// <summary>
		/// The rows the tests check: Parents (1, One) and (2, Two); Children (10 → 1, 'a') and (20
		/// → 2, NULL). Batches are split by GO lines.
		/// </summary>
		protected const string Seed = "CREATE TABLE dbo.Parents (ParentId int NOT NULL CONSTRAINT PK_Parents PRIMARY KEY, Title nvarchar(20) NOT NULL)\nGO\n" +
			"CREATE TABLE dbo.Children (ChildId int NOT NULL CONSTRAINT PK_Children PRIMARY KEY, ParentId int NULL CONSTRAINT FK_Children_Parents REFERENCES dbo.Parents (ParentId), Note varchar(10) NULL)\nGO\n" +
			"CREATE VIEW dbo.ParentTitles AS SELECT p.Title FROM dbo.Parents p\nGO\n" +
			"CREATE TRIGGER dbo.TR_Parents ON dbo.Parents AFTER INSERT AS SELECT 1\nGO\n" +
			"INSERT INTO dbo.Parents (ParentId, Title) VALUES (1, N'One'), (2, N'Two')\nGO\nINSERT INTO dbo.Children (ChildId, ParentId, Note) VALUES (10, 1, 'a'), (20, 2, NULL)\nGO\n";

		/// <summary>
		/// One server is shared by every derived class. Test parallelization is disabled for the
		/// assembly, so only one test at a time creates and drops Dialogs.
		/// </summary>
		protected static readonly SqlServerStandIn.Server Server = SqlServerStandIn.Server.Get("(local)");

		protected DialogsDatabaseTests()
		{
			// Seeded before the host is built, so Dialogs and its objects exist when the host
			// starts.
			Server.ExecuteScript("CREATE DATABASE Dialogs");
			Server.ExecuteScript(Seed, "Dialogs");
			Fixture = new HostFixture();
		}

		protected HostFixture Fixture { get; }

		private System.Exception dialogError;

		public void Dispose()
		{
			// The host is closed and the database dropped before dialogError is checked, so a
			// failed dialog action still leaves nothing behind.
			Fixture.Dispose();
			Server.ExecuteScript("DROP DATABASE Dialogs");
			Assert.Null(dialogError);
		}

		/// <summary>
		/// Acts on the next dialog <typeparamref name="TForm"/>; cancels it when the action leaves it open or fails.
		/// </summary>
		protected void OnDialog<TForm>(System.Action<TForm> action) where TForm : Form
		{
			Fixture.OnDialog<TForm>(form =>
			{
				try
				{
					action(form);
				}
				catch (System.Exception ex)
				{
					// An exception here would surface in the message loop, not in the test. It is
					// kept and reported by Dispose.
					dialogError = ex;
				}
				finally
				{
					// A dialog still open and undecided is cancelled, so its ShowDialog returns
					// and the test goes on.
					if (form.Visible && form.DialogResult == DialogResult.None)
						form.DialogResult = DialogResult.Cancel;
				}
			});
		}

		protected DataRow[] Query(string sql)
		{
			// Only the last result of the script is read.
			return Server.ExecuteScript(sql, "Dialogs").Last().Rows.Cast<DataRow>().ToArray();
		}

		/// <summary>
		/// Clicks the item <paramref name="text"/> of the context menu of the node at <paramref name="path"/> under the database Dialogs.
		/// </summary>
		protected void Click(string path, string text)
		{
			// The first node is the server, and its first child is the Databases folder.
			TreeNode node = Fixture.Host.ObjectExplorer.Tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Dialogs");
			// Each part of the path must match exactly one node's text; Single throws on a missing
			// or repeated name.
			foreach (string name in path.Split('/'))
				node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
			Fixture.Host.ObjectExplorer.Tree.SelectedNode = node;
			// PerformClick runs the command synchronously, so a dialog it opens blocks here until
			// an OnDialog action closes it. Register that action before calling Click.
			Fixture.Host.ObjectExplorer.CreateContextMenu((ExplorerHierarchyNode)node).Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
		}

		protected static IEnumerable<Control> All(Control control)
		{
			// Depth-first, parents before children; the control itself is not included.
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		/// <summary>
		/// The control of type <typeparamref name="T"/> named <paramref name="name"/> in <paramref name="form"/>.
		/// </summary>
		protected static T Named<T>(Control form, string name) where T : Control
		{
			return All(form).OfType<T>().Single(c => c.Name == name);
		}

		/// <summary>
		/// The OK / Update Database and Cancel buttons of a dbForge dialog.
		/// </summary>
		protected static Devart.DbForge.Controls.DatabaseActionButtonsPanel Buttons(Control form)
		{
			return All(form).OfType<Devart.DbForge.Controls.DatabaseActionButtonsPanel>().Single();
		}

		/// <summary>
		/// Lets the program's timers and workers run until <paramref name="done"/> (at most 10 seconds).
		/// </summary>
		protected static void WaitFor(System.Func<bool> done)
		{
			// Returns at the time limit without failing; the caller's asserts decide.
			for (System.DateTime end = System.DateTime.Now.AddSeconds(10); !done() && System.DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
		}

		/// <summary>
		/// Runs the host's dbForge → Update Database on the active document once the document knows of its change.
		/// </summary>
		protected void UpdateDatabase()
		{
			uint id = PackageCommands.All.Single(c => c.Name == "UpdateDatabase").Id;
			string text;
			// The command turns enabled only once the document has reported its change. Executing
			// it earlier would find nothing to save.
			WaitFor(() => Fixture.Host.QueryCommand(id, out text) == (Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED | Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED));
			Assert.Equal(0, Fixture.Host.ExecCommand(id));
		}
	}

	public class SourceObjectDocumentTests : DialogsDatabaseTests
	{
		[Fact]
		public void TriggerNodeOpensTheTriggerWhoseEditedTextUpdateDatabaseSaves()
		{
			Click("Tables/dbo.Parents/Triggers/TR_Parents", "Edit Trigger");
			IDbObjectDocument document = ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().Single();
			Assert.Equal("TR_Parents", document.DbObject.Name);
			ITextEditor editor = All((Control)Fixture.Host.Frames.Last().View).OfType<ITextEditor>().Single();
			Assert.Contains("SELECT 1", editor.Text);
			// The editor is what the General page shows: no other control of the page covers it.
			Control shown = (Control)((IDocument)document).Views["General"].Control;
			// Walks down from the page's control through the visible child at its centre, until
			// the editor is reached or no child is there.
			while (shown != editor && shown.GetChildAtPoint(new System.Drawing.Point(shown.Width / 2, shown.Height / 2), GetChildAtPointSkip.Invisible) is Control child)
				shown = child;
			Assert.Same(editor, shown);
			editor.Text = editor.Text.Replace("SELECT 1", "SELECT 2");
			UpdateDatabase();
			// No message means the save raised no error or question.
			Assert.Empty(Fixture.Messages.Shown);
			Assert.Contains("SELECT 2", (string)Query("SELECT m.definition FROM sys.sql_modules m JOIN sys.triggers t ON t.object_id = m.object_id WHERE t.name = 'TR_Parents'").Single()[0]);
		}

		[Fact]
		public void ViewNodeOpensTheViewWhoseEditedTextUpdateDatabaseSaves()
		{
			Click("Views/dbo.ParentTitles", "Edit View");
			// The view's document may hold more than one editor; the one with the view's text is
			// taken.
			ITextEditor editor = All((Control)Fixture.Host.Frames.Last().View).OfType<ITextEditor>().First(e => e.Text.Contains("p.Title"));
			editor.Text = editor.Text.Replace("p.Title", "p.ParentId, p.Title");
			UpdateDatabase();
			Assert.Empty(Fixture.Messages.Shown);
			Assert.Contains("p.ParentId, p.Title", (string)Query("SELECT m.definition FROM sys.sql_modules m JOIN sys.views v ON v.object_id = m.object_id WHERE v.name = 'ParentTitles'").Single()[0]);
		}
	}

	public class NewObjectDialogTests : DialogsDatabaseTests
	{
		[Fact]
		public void NewObjectOnTheTablesFolderOpensANewTableDocumentWithTheGivenName()
		{
			bool emptyRefused = false;
			OnDialog<Devart.DbForge.SqlServer.NewSqlServerObjectForm>(form =>
			{
				DevExpress.XtraEditors.TextEdit name = Named<DevExpress.XtraEditors.TextEdit>(form, "edName");
				DevExpress.XtraEditors.SimpleButton create = Named<DevExpress.XtraEditors.SimpleButton>(form, "btCreate");
				// The dialog proposes a free name once it has read the database's names.
				WaitFor(() => create.Enabled);
				Assert.StartsWith("Table", name.Text);
				name.Text = string.Empty;
				// An empty name disables Create.
				emptyRefused = !create.Enabled;
				name.Text = "Grandchildren";
				create.PerformClick();
			});
			Click("Tables", "New Object...");
			Assert.True(emptyRefused);
			Assert.Empty(Fixture.Messages.Shown);
			IDbObjectDocument document = ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().Single();
			// Owner reads as the database's name; the schema comes separately.
			Assert.Equal(new[] { "Table", "Dialogs", "dbo", "Grandchildren" }, new[] { document.DbObject.ObjectType, document.DbObject.Owner, ((Devart.DbForge.DbObjects.DbObject)document.DbObject).SchemaName, document.DbObject.Name });
			Assert.True(document.DbObject.IsNotCreated);
			// The tab reads "Type : [database].[schema].[name]".
			Assert.Equal("Table : [Dialogs].[dbo].[Grandchildren]", Fixture.Host.Frames.Last().Page.Text);
		}

		[Fact]
		public void NewObjectCreatesADdlTriggerThatUpdateDatabaseSavesAndTheDialogThenFindsExisting()
		{
			bool refused = false;
			// On the second call the name already exists, so Create leaves the dialog open;
			// refused records that. OnDialog then cancels it.
			System.Action<Devart.DbForge.SqlServer.NewSqlServerObjectForm, bool> create = (form, again) =>
			{
				DevExpress.XtraEditors.SimpleButton button = Named<DevExpress.XtraEditors.SimpleButton>(form, "btCreate");
				Named<DevExpress.XtraEditors.ImageListBoxControl>(form, "lvObjectType").SelectedValue = "DdlTrigger";
				// Waits for the name proposed for the newly chosen type before typing over it.
				WaitFor(() => button.Enabled && Named<DevExpress.XtraEditors.TextEdit>(form, "edName").Text.StartsWith("DdlTrigger"));
				Named<DevExpress.XtraEditors.TextEdit>(form, "edName").Text = "ddl_NoDrop";
				button.PerformClick();
				refused = again && form.DialogResult == DialogResult.None;
			};
			OnDialog<Devart.DbForge.SqlServer.NewSqlServerObjectForm>(form => create(form, false));
			Click("Tables", "New Object...");
			IDbObjectDocument document = ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().Single();
			Assert.Equal("DdlTrigger", document.DbObject.ObjectType);
			All((Control)Fixture.Host.Frames.Last().View).OfType<ITextEditor>().Single().Text = "CREATE TRIGGER ddl_NoDrop ON DATABASE FOR DROP_TABLE AS PRINT 'no'";
			UpdateDatabase();
			Assert.Empty(Fixture.Messages.Shown);
			// parent_class 0 marks a trigger on the database rather than on a table.
			Assert.Contains("PRINT 'no'", (string)Query("SELECT m.definition FROM sys.sql_modules m JOIN sys.triggers t ON t.object_id = m.object_id WHERE t.parent_class = 0 AND t.name = 'ddl_NoDrop'").Single()[0]);
			OnDialog<Devart.DbForge.SqlServer.NewSqlServerObjectForm>(form => create(form, true));
			Click("Tables", "New Object...");
			Assert.True(refused);
			// Exactly one message, and it names the existing trigger.
			Assert.Contains("ddl_NoDrop", Assert.Single(Fixture.Messages.Shown));
		}

		[Fact]
		public void NewObjectCreatesATableValuedFunctionThatUpdateDatabaseSaves()
		{
			OnDialog<Devart.DbForge.SqlServer.NewSqlServerObjectForm>(form =>
			{
				DevExpress.XtraEditors.SimpleButton button = Named<DevExpress.XtraEditors.SimpleButton>(form, "btCreate");
				Named<DevExpress.XtraEditors.ImageListBoxControl>(form, "lvObjectType").SelectedValue = "TableValuedFunction";
				WaitFor(() => button.Enabled && Named<DevExpress.XtraEditors.TextEdit>(form, "edName").Text.StartsWith("TableValuedFunction"));
				Named<DevExpress.XtraEditors.TextEdit>(form, "edName").Text = "tvf_Titles";
				button.PerformClick();
			});
			Click("Tables", "New Object...");
			All((Control)Fixture.Host.Frames.Last().View).OfType<ITextEditor>().Single().Text = "CREATE FUNCTION dbo.tvf_Titles (@n int) RETURNS TABLE AS RETURN SELECT Title FROM dbo.Parents WHERE ParentId > @n";
			UpdateDatabase();
			Assert.Empty(Fixture.Messages.Shown);
			// tvf_Titles(1) keeps ParentId above 1, so only "Two" comes back.
			Assert.Equal("Two", Assert.Single(Query("SELECT * FROM dbo.tvf_Titles(1)"))[0]);
		}
	}

	public class TableDocumentsTests : DialogsDatabaseTests
	{
		[Fact]
		public void TwoTablesOpenSideBySideAreEachSavedFromTheirShownTab()
		{
			Click("Tables/dbo.Parents", "Edit Table");
			Click("Tables/dbo.Children", "Edit Table");
			IDbObjectDocument[] documents = ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().ToArray();
			Assert.Equal(new[] { "Parents", "Children" }, documents.Select(document => document.DbObject.Name));
			((DbColumnViewModel)DocumentSavingTests.ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(documents[0], "General").Items[1]).DataType = "nvarchar(40)";
			((DbColumnViewModel)DocumentSavingTests.ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(documents[1], "General").Items[2]).DataType = "varchar(30)";
			// Children's tab is shown: Update Database saves Children; then Parents', shown by the user, saves Parents.
			UpdateDatabase();
			// max_length counts bytes: varchar(30) gives 30.
			Assert.Equal((short)30, Query("SELECT max_length FROM sys.columns WHERE object_id = OBJECT_ID('dbo.Children') AND name = 'Note'").Single()[0]);
			// Saving the shown tab leaves the other document modified.
			Assert.True(((ISavable)documents[0]).Modified);
			Fixture.ShowTab(documents[0]);
			UpdateDatabase();
			// nvarchar takes two bytes a character: nvarchar(40) gives 80.
			Assert.Equal((short)80, Query("SELECT max_length FROM sys.columns WHERE object_id = OBJECT_ID('dbo.Parents') AND name = 'Title'").Single()[0]);
			Assert.Empty(Fixture.Messages.Shown);
		}
	}

	public class DuplicateDialogTests : DialogsDatabaseTests
	{
		[Fact]
		public void DuplicateTableWithCopyDataCreatesTheCopyWithItsRowsAndTriggerOnTheServer()
		{
			// This trigger is created behind the program, after the host started.
			Server.ExecuteScript("CREATE TRIGGER dbo.TR_Children ON dbo.Children AFTER INSERT AS SELECT 1", "Dialogs");
			bool emptyRefused = false;
			OnDialog<Devart.DbForge.DbObjects.DuplicateObjectForm>(form =>
			{
				DevExpress.XtraEditors.TextEdit name = Named<DevExpress.XtraEditors.TextEdit>(form, "edName");
				Devart.DbForge.Controls.DatabaseActionButtonsPanel buttons = Buttons(form);
				Assert.Equal("Children_copy", name.Text);
				name.Text = string.Empty;
				emptyRefused = !buttons.ButtonOk.Enabled;
				name.Text = "ChildrenCopy";
				Named<DevExpress.XtraEditors.CheckEdit>(form, "chkCopyData").Checked = true;
				buttons.ButtonOk.PerformClick();
				// The rows are copied by a background worker, which closes the dialog.
				WaitFor(() => form.DialogResult != DialogResult.None);
			});
			// The copy's background worker writes the log; the host's Output pane is written on the UI thread.
			System.Threading.Thread uiThread = System.Threading.Thread.CurrentThread;
			bool writtenElsewhere = false;
			// The handler is attached before Click, so every write made while the dialog runs is
			// seen.
			All(Fixture.Host).OfType<TabPage>().Single(page => page.Text == "Output").Controls[0].TextChanged += (sender, e) => writtenElsewhere |= System.Threading.Thread.CurrentThread != uiThread;
			Click("Tables/dbo.Children", "Duplicate Table...");
			Assert.False(writtenElsewhere);
			Assert.True(emptyRefused);
			Assert.Empty(Fixture.Messages.Shown);
			// Rows flattened in ChildId order: (10, 1, 'a'), then (20, 2, NULL).
			Assert.Equal(new object[] { 10, 1, "a", 20, 2, System.DBNull.Value }, Query("SELECT ChildId, ParentId, Note FROM dbo.ChildrenCopy ORDER BY ChildId").SelectMany(r => r.ItemArray).ToArray());
			// Names holding the table's name take the copy's name: PK_Children becomes
			// PK_ChildrenCopy, and TR_Children becomes TR_ChildrenCopy.
			Assert.Equal(new[] { "FK_ChildrenCopy_Parents", "PK_ChildrenCopy", "TR_ChildrenCopy" }, Query("SELECT name FROM sys.objects WHERE parent_object_id = OBJECT_ID('dbo.ChildrenCopy') ORDER BY name").Select(r => (string)r[0]).ToArray());
		}

		[Fact]
		public void DuplicateTableGivesItsConstraintAndTriggerNamedOtherwiseNamesOfTheirOwn()
		{
			// The trigger names the table in lower case (dbo.children), and the copy's text must
			// still read dbo.Offspring.
			Server.ExecuteScript("ALTER TABLE dbo.Children ADD CONSTRAINT CK_ShortNote CHECK (LEN(Note) < 5)\nGO\nCREATE TRIGGER dbo.TR_Audit ON dbo.children AFTER UPDATE AS SELECT COUNT(*) AS ChildrenCount FROM inserted", "Dialogs");
			OnDialog<Devart.DbForge.DbObjects.DuplicateObjectForm>(form =>
			{
				Named<DevExpress.XtraEditors.TextEdit>(form, "edName").Text = "Offspring";
				Buttons(form).ButtonOk.PerformClick();
			});
			Click("Tables/dbo.Children", "Duplicate Table...");
			Assert.Empty(Fixture.Messages.Shown);
			// CK_ShortNote and TR_Audit hold no table name, so they get the copy's name appended:
			// CK_ShortNote_Offspring, TR_Audit_Offspring.
			Assert.Equal(new[] { "CK_ShortNote_Offspring", "FK_Offspring_Parents", "PK_Offspring", "TR_Audit_Offspring" }, Query("SELECT name FROM sys.objects WHERE parent_object_id = OBJECT_ID('dbo.Offspring') ORDER BY name").Select(r => (string)r[0]).ToArray());
			// The trigger's text names the copy and the trigger's new name; a word that only holds the table's name stays.
			Assert.Equal("CREATE TRIGGER dbo.TR_Audit_Offspring ON dbo.Offspring AFTER UPDATE AS SELECT COUNT(*) AS ChildrenCount FROM inserted", Query("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.TR_Audit_Offspring')").Single()[0]);
		}
	}

	public class RenameDialogTests : DialogsDatabaseTests
	{
		[Fact]
		public void RenamingATableAViewUsesPreviewsTheViewsTextWithTheNewName()
		{
			bool emptyRefused = false;
			string preview = null;
			OnDialog<ObjectRefactorRenameForm>(form =>
			{
				// The only editable text box holds the new name.
				DevExpress.XtraEditors.TextEdit name = All(form).OfType<DevExpress.XtraEditors.TextEdit>().Single(c => !c.ReadOnly);
				DevExpress.XtraEditors.SimpleButton ok = (DevExpress.XtraEditors.SimpleButton)form.AcceptButton;
				name.Text = string.Empty;
				// An empty name disables OK.
				emptyRefused = !ok.Enabled;
				name.Text = "Mothers";
				ok.PerformClick();
			});
			OnDialog<ObjectRefactorPreviewForm>(form =>
			{
				DevExpress.XtraTreeList.TreeList changes = All(form).OfType<DevExpress.XtraTreeList.TreeList>().Single();
				// The dependent objects are found in the background.
				WaitFor(() => changes.Nodes.Count > 0);
				// The children of the first node are the dependent objects.
				DevExpress.XtraTreeList.Nodes.TreeListNode view = changes.Nodes[0].Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => n.Text == "ParentTitles");
				// The view's own node shows the view's text, as its occurrence line does.
				changes.FocusedNode = view;
				preview = All(form).OfType<ITextEditor>().Single().Text;
				changes.FocusedNode = view.Nodes[0];
				Assert.Equal(preview, All(form).OfType<ITextEditor>().Single().Text);
				// The occurrence unticked by the user shows its own text again.
				view.Nodes[0].CheckState = CheckState.Unchecked;
				typeof(TreeView).GetMethod("OnAfterCheck", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(changes, new object[] { new TreeViewEventArgs(view.Nodes[0], TreeViewAction.ByMouse) });
				Assert.Contains("dbo.Parents", All(form).OfType<ITextEditor>().Single().Text);
				form.DialogResult = DialogResult.Cancel;
			});
			Click("Tables/dbo.Parents", "Rename...");
			// Cancel in the preview goes back to the Rename dialog with no error.
			Assert.Empty(Fixture.Messages.Shown);
			Assert.True(emptyRefused);
			Assert.Contains("dbo.Mothers", preview);
			Assert.DoesNotContain("dbo.Parents", preview);
			// Cancelling ran nothing: both tables keep their names.
			Assert.Equal(new[] { "Children", "Parents" }, Query("SELECT name FROM sys.tables ORDER BY name").Select(r => (string)r[0]).ToArray());
		}

		[Fact]
		public void ScriptOnlyRenameLeavesTheTableAndShowsTheScriptInASqlDocument()
		{
			IDocument script = RenameParents("Mothers", true);
			// Shown as a tab of the host's document well.
			Fixture.ShowTab(script);
			// Script only: the script is shown, and the table keeps its name.
			Assert.Contains("sp_rename", ((ITextEditor)script.Views["Code"].Control).Text);
			Assert.Equal(new[] { "Children", "Parents" }, Query("SELECT name FROM sys.tables ORDER BY name").Select(r => (string)r[0]).ToArray());
		}

		[Fact]
		public void RenameTheServerRefusesLeavesTheTableAndShowsItsScriptWithTheError()
		{
			IDocument script = RenameParents("Children", false);
			Assert.Contains("sp_rename", ((ITextEditor)script.Views["Code"].Control).Text);
			// The server's refusal is listed against the script's document.
			Assert.Contains(Fixture.Errors.Errors, error => error.Description.Contains("already an object named 'Children'") && error.ErrorProvider == script);
			Assert.Equal(new[] { "Children", "Parents" }, Query("SELECT name FROM sys.tables ORDER BY name").Select(r => (string)r[0]).ToArray());
		}

		[Fact]
		public void RenameWhoseViewTheServerRefusesListsTheErrorAtTheViewsLineOfTheShownScript()
		{
			// The view is dropped behind the program while the preview shows it: the script's ALTER VIEW, after sp_rename, is refused.
			IDocument script = RenameParents("Mothers", false, meanwhile: "DROP VIEW dbo.ParentTitles");
			TextBox text = All((Control)script.Views["Code"].Control).OfType<TextBox>().Single();
						// FindIndex counts from 0 and error lines from 1. If ALTER VIEW is the
						// fifth line, FindIndex gives 4 and line is 5.
						int line = System.Array.FindIndex(text.Text.Split('\n'), l => l.StartsWith("ALTER VIEW dbo.ParentTitles")) + 1;
			Assert.Equal(line, Fixture.Errors.Errors.Single(error => error.Description == "Invalid object name 'dbo.ParentTitles'.").Span.StartLine);
			// The caret follows line - 1 newlines, so it sits on the error's line.
			Assert.Equal(line - 1, text.Text.Take(text.SelectionStart).Count(c => c == '\n'));
			// Parents' node names no table now: its open is refused with a warning, and another table still opens.
			Click("Tables/dbo.Parents", "Edit Table");
			Click("Tables/dbo.Children", "Edit Table");
			// The only message is the warning for Parents; opening Children showed none.
			Assert.Equal(new[] { "The object [Dialogs].[dbo].[Parents] does not exist." }, Fixture.Messages.Shown);
			Assert.Equal("Children", ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().Single().DbObject.Name);
		}

		[Fact]
		public void ViewTextTheServerRefusesListsTheErrorAtTheLineOfTheText()
		{
			Click("Views/dbo.ParentTitles", "Edit View");
			IDocument document = ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().Cast<IDocument>().Single();
			document.Window.ActiveView = document.Views["Code"];
			TextBox text = All((Control)document.Views["Code"].Control).OfType<TextBox>().Single();
			// The comment above the view is not in the ALTER VIEW that saves it; the unknown column is on line 7.
			CodeViewTests.Type(text, "-- Titles\n\nCREATE VIEW dbo.ParentTitles\nAS\nSELECT\n  p.Title,\n  p.Pagez\nFROM dbo.Parents p");
			UpdateDatabase();
			IError error = Fixture.Errors.Errors.Single(e => e.Description == "Invalid column name 'Pagez'.");
			Assert.Equal(7, error.Span.StartLine);
			error.ErrorProvider.NavigateToError(error);
			Assert.Equal(6, text.Text.Take(text.SelectionStart).Count(c => c == '\n'));
		}

		[Fact]
		public void RenamingAViewAltersTheViewOnItAndALaterRenameAltersTheViewByItsNewName()
		{
			// ShortTitles reads from ParentTitles, so renaming the view must alter ShortTitles.
			Server.ExecuteScript("CREATE VIEW dbo.ShortTitles AS SELECT t.Title FROM dbo.ParentTitles t", "Dialogs");
			RenameParents("Titles", false, "Views/dbo.ParentTitles");
			Assert.Contains("FROM dbo.Titles t", (string)Query("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.ShortTitles')").Single()[0]);
			// The server keeps the renamed view's text under its old name; the program's view, as its editor reads it, and the next refactoring name it anew.
			IDataConnectionSupport connection = ServiceManager.GetService<IDataConnectionService>().FindConnection(Constants.SqlProviderId, System.Configuration.ConfigurationManager.AppSettings["ServerConnectionString"], "Dialogs").ConnectionSupport;
			// The text read for the view starts with its new, bracketed name.
			Assert.StartsWith("CREATE VIEW [dbo].[Titles] AS", ((Devart.DbForge.DbObjects.SqlServer.SqlView)connection.CreateObjectByType("dbo.Titles", true, true, false, null, "View")).Sql);
			RenameParents("Mothers", false);
			// Renaming Parents alters Titles under its new name without an error.
			Assert.Empty(Fixture.Errors.Errors);
			Assert.Empty(Fixture.Messages.Shown);
			Assert.Contains("FROM dbo.Mothers p", (string)Query("SELECT definition FROM sys.sql_modules WHERE object_id = OBJECT_ID('dbo.Titles')").Single()[0]);
			Assert.Equal(new[] { "Children", "Mothers" }, Query("SELECT name FROM sys.tables ORDER BY name").Select(r => (string)r[0]).ToArray());
		}

		/// <summary>
		/// Renames Parents (or the object at <paramref name="path"/>) through the Rename dialog and the preview's Apply (after the server ran
		/// <paramref name="meanwhile"/>), and gives the refactoring script's document.
		/// </summary>
		private IDocument RenameParents(string newName, bool scriptOnly, string path = "Tables/dbo.Parents", string meanwhile = null)
		{
			OnDialog<ObjectRefactorRenameForm>(form =>
			{
				All(form).OfType<DevExpress.XtraEditors.TextEdit>().Single(c => !c.ReadOnly).Text = newName;
				((DevExpress.XtraEditors.SimpleButton)form.AcceptButton).PerformClick();
			});
			OnDialog<ObjectRefactorPreviewForm>(form =>
			{
				// Apply is pressed only once the dependent objects are listed.
				WaitFor(() => All(form).OfType<DevExpress.XtraTreeList.TreeList>().Single().Nodes.Count > 0);
				Named<DevExpress.XtraEditors.CheckEdit>(form, "chkDoNotExecuteScript").Checked = scriptOnly;
				// Runs after the preview has listed the view, and before the script is made.
				if (meanwhile != null)
					Server.ExecuteScript(meanwhile, "Dialogs");
				All(form).OfType<DevExpress.XtraEditors.SimpleButton>().Single(b => b.Text == "&Apply").PerformClick();
				// The script is made and run in the background; the form closes when it is done.
				WaitFor(() => !form.Visible);
			});
			// Both dialogs are registered before the click that opens the first.
			Click(path, "Rename...");
			// The refactoring script's document is found by its fixed moniker.
			return ServiceManager.Documents.FindDocument(DocumentUtils.GenerateSqlMoniker("REFACTOR_SCRIPT", "Code"));
		}
	}

	public class ForeignKeyReferencedKeyTests : DialogsDatabaseTests
	{
		[Fact]
		public void UpdateDatabaseOffersTheReferencedKeyOfEachForeignKeyThatNeedsOne()
		{
			Server.ExecuteScript("ALTER TABLE dbo.Children ADD Title nvarchar(20) NULL", "Dialogs");
			Click("Tables/dbo.Children", "Edit Table");
			// VisualEditor is not public and is read by reflection.
			Devart.DbForge.DbObjects.DbObjectEditor editor = (Devart.DbForge.DbObjects.DbObjectEditor)typeof(DbObjectDocument).GetProperty("VisualEditor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ServiceManager.Documents.Documents.OfType<DbObjectDocument>().Single());
			Devart.DbForge.DbObjects.DbTable table = (Devart.DbForge.DbObjects.DbTable)editor.LocalObject;
			// The first new key refers to the primary key, the second to a column no key covers.
			foreach (string column in new[] { "ParentId", "Title" })
			{
				Devart.DbForge.DbObjects.DbForeignKey key = (Devart.DbForge.DbObjects.DbForeignKey)table.CreateConstraint("ForeignKey");
				key.Name = "FK_Children_Parents_" + column;
				key.AddColumn(table.Columns[column]);
				key.ReferencedTableSchema = "dbo";
				key.ReferencedTableName = "Parents";
				key.ReferencedColumns.Add(column);
				table.Constraints.Add(key);
			}
			// As a page does once the model changed.
			editor.OnDbObjectChanged();
			// Yes: create the key the second one needs.
			Fixture.Messages.Answer = message => 0;
			UpdateDatabase();
			// Only the key on Title asks: ParentId is covered by the primary key.
			Assert.Equal(new[] { string.Format(DbEditorsSR.AskCreateUk, "FK_Children_Parents_Title", "Dialogs.dbo", "Parents") }, Fixture.Messages.Shown);
			// The new unique key on Parents covers just Title.
			Assert.Equal(new object[] { "Title" }, Query("SELECT c.name FROM sys.key_constraints k JOIN sys.index_columns ic ON ic.object_id = k.parent_object_id AND ic.index_id = k.unique_index_id JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id WHERE k.parent_object_id = OBJECT_ID('dbo.Parents') AND k.type = 'UQ'").Select(r => r[0]).ToArray());
			Assert.Equal(new[] { "FK_Children_Parents", "FK_Children_Parents_ParentId", "FK_Children_Parents_Title" }, Query("SELECT name FROM sys.foreign_keys ORDER BY name").Select(r => (string)r[0]).ToArray());
		}
	}

	public class ColumnAndForeignKeyDialogTests : DialogsDatabaseTests
	{
		/// <summary>
		/// Empties the dialog's name box and leaves it, runs <paramref name="whileEmpty"/>, then gives the name back;
		/// returns the error the box showed.
		/// </summary>
		private static string WithEmptyName(Form form, System.Action whileEmpty)
		{
			DevExpress.XtraEditors.TextEdit name = Named<DevExpress.XtraEditors.TextEdit>(form, "edObjectName");
			string before = name.Text;
			// Leaving the box with an empty name sets its error.
			name.Text = string.Empty;
			Leave(name);
			string error = name.ErrorText;
			whileEmpty?.Invoke();
			// The name is given back and validated again, so the box does not keep the error.
			name.Text = before;
			Leave(name);
			return error;
		}

		/// <summary>
		/// Validates <paramref name="box"/> as the focus leaving it does.
		/// </summary>
		private static void Leave(Control box)
		{
			// Raises the same validation focus loss would, without moving focus.
			typeof(Control).GetMethod("OnValidating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { new System.ComponentModel.CancelEventArgs() });
		}

		[Fact]
		public void ColumnDialogSavesTheColumnsNewTypeAndLengthToTheServer()
		{
			string nameError = null;
			OnDialog<Devart.DbForge.DbObjects.DbColumnEditorForm>(form =>
			{
				Devart.DbForge.Controls.DatabaseActionButtonsPanel buttons = Buttons(form);
				// The column's name box refuses an empty name with its error and keeps the column's name.
				nameError = WithEmptyName(form, null);
				// Each box is applied as the focus leaves it, the last as the OK button takes it.
				DevExpress.XtraEditors.ComboBoxEdit type = Named<DevExpress.XtraEditors.ComboBoxEdit>(form, "cbColumnType");
				type.Focus();
				type.SelectedItem = "nvarchar";
				DevExpress.XtraEditors.SpinEdit length = Named<DevExpress.XtraEditors.SpinEdit>(form, "udLength");
				length.Focus();
				// nvarchar takes up to 4000 characters.
				length.Value = 400;
				buttons.ButtonOk.Focus();
				buttons.ButtonOk.PerformClick();
			});
			Click("Tables/dbo.Children/Columns/Note (varchar, null)", "Edit Column...");
			Assert.Equal(DbErrorsRes.DbColumnEditorForm_EmptyName, nameError);
			Assert.Empty(Fixture.Messages.Shown);
			// 400 nvarchar characters are 800 bytes.
			Assert.Equal(new object[] { "nvarchar", (short)800 }, Query("SELECT TYPE_NAME(system_type_id), max_length FROM sys.columns WHERE object_id = OBJECT_ID('dbo.Children') AND name = 'Note'").Single().ItemArray);
		}

		[Fact]
		public void CancelClosesTheColumnDialogWhoseNameIsRefusedSavingNothing()
		{
			bool canceled = false;
			OnDialog<Devart.DbForge.DbObjects.DbColumnEditorForm>(form =>
			{
				DevExpress.XtraEditors.TextEdit name = Named<DevExpress.XtraEditors.TextEdit>(form, "edObjectName");
				name.Focus();
				// A name the table has already: its check keeps the focus in the box.
				name.Text = "ChildId";
				// The mouse pressed on Cancel.
				DevExpress.XtraEditors.SimpleButton cancel = Buttons(form).ButtonCancel;
				// (5 << 16 | 5) packs the point x 5, y 5 into the low and high words of the
				// message's point.
				typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(cancel, new object[] { Message.Create(cancel.Handle, 0x201, (System.IntPtr)1, (System.IntPtr)(5 << 16 | 5)) });
				// Cancel closes the dialog even while the name check holds the focus.
				canceled = form.DialogResult == DialogResult.Cancel;
			});
			Click("Tables/dbo.Children/Columns/Note (varchar, null)", "Edit Column...");
			Assert.True(canceled);
			// The columns are as seeded: no rename was saved.
			Assert.Equal(new[] { "ChildId", "ParentId", "Note" }, Query("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID('dbo.Children') ORDER BY column_id").Select(r => (string)r[0]).ToArray());
		}

		[Fact]
		public void ColumnDialogRenamesAColumnWithItsDefaultAndCheckKeepingThemAndItsData()
		{
			Server.ExecuteScript("ALTER TABLE dbo.Children ADD CONSTRAINT DF_Children_Note DEFAULT ('n') FOR Note, CONSTRAINT CK_Children_Note CHECK (Note <> '')", "Dialogs");
			OnDialog<Devart.DbForge.DbObjects.DbColumnEditorForm>(form =>
			{
				DevExpress.XtraEditors.TextEdit name = Named<DevExpress.XtraEditors.TextEdit>(form, "edObjectName");
				name.Focus();
				name.Text = "Remark";
				Buttons(form).ButtonOk.Focus();
				Buttons(form).ButtonOk.PerformClick();
			});
			Click("Tables/dbo.Children/Columns/Note (varchar, null)", "Edit Column...");
			Assert.Empty(Fixture.Messages.Shown);
			// A cross join: Single holds only while Dialogs has this one default, this one check,
			// and one row with ChildId 10.
			Assert.Equal(new object[] { "a", "DF_Children_Note", "CK_Children_Note" }, Query("SELECT c.Remark, d.name, k.name FROM dbo.Children c, sys.default_constraints d, sys.check_constraints k WHERE c.ChildId = 10").Single().ItemArray);
		}

		[Fact]
		public void NewColumnOnAColumnsFolderPredictsItsTypeAndCreatesItWithItsDefaultOnTheServer()
		{
			string predicted = null;
			OnDialog<Devart.DbForge.DbObjects.DbColumnEditorForm>(form =>
			{
				Devart.DbForge.Controls.DatabaseActionButtonsPanel buttons = Buttons(form);
				DevExpress.XtraEditors.TextEdit name = Named<DevExpress.XtraEditors.TextEdit>(form, "edObjectName");
				name.Focus();
				name.Text = "DueDate";
				DevExpress.XtraEditors.ComboBoxEdit type = Named<DevExpress.XtraEditors.ComboBoxEdit>(form, "cbColumnType");
				type.Focus();
				// The name ending in "date" offers datetime; the user takes int.
				predicted = type.Text;
				type.SelectedItem = "int";
				DevExpress.XtraEditors.TextEdit defaultValue = Named<DevExpress.XtraEditors.TextEdit>(form, "edDefaultValue");
				defaultValue.Focus();
				defaultValue.Text = "14";
				buttons.ButtonOk.Focus();
				buttons.ButtonOk.PerformClick();
			});
			Click("Tables/dbo.Children/Columns", "New Column...");
			Assert.Empty(Fixture.Messages.Shown);
			// The name's ending picked datetime, and the user's choice replaced it.
			Assert.Equal("datetime", predicted);
			// column_id 4 is the column added after ChildId, ParentId and Note. The server stores
			// the default as "(14)".
			Assert.Equal(new object[] { "DueDate", "int", "(14)" }, Query("SELECT c.name, TYPE_NAME(c.system_type_id), d.definition FROM sys.columns c JOIN sys.default_constraints d ON d.parent_object_id = c.object_id AND d.parent_column_id = c.column_id WHERE c.object_id = OBJECT_ID('dbo.Children') AND c.column_id = 4").Single().ItemArray);
		}

		[Fact]
		public void ForeignKeyDialogSavesTheKeysNewDeleteRuleToTheServer()
		{
			OnDialog<Devart.DbForge.DbObjects.DbForeignKeyEditorForm>(form =>
			{
				Devart.DbForge.Controls.DatabaseActionButtonsPanel buttons = Buttons(form);
				WithEmptyName(form, () =>
				{
					// OK with an empty name is refused with a message, and the dialog stays open.
					buttons.ButtonOk.PerformClick();
					Assert.Equal(DialogResult.None, form.DialogResult);
				});
				form.cbDeleteRule.SelectedIndex = form.cbDeleteRule.Properties.Items.IndexOf("CASCADE");
				buttons.ButtonOk.PerformClick();
			});
			Click("Tables/dbo.Children/Keys/FK_Children_Parents", "Edit Foreign Key...");
			Assert.Equal(new[] { DbErrorsRes.DbObjectEditor_EmptyName }, Fixture.Messages.Shown);
			Assert.Equal("CASCADE", Query("SELECT delete_referential_action_desc FROM sys.foreign_keys WHERE name = 'FK_Children_Parents'").Single()[0]);
		}

		[Fact]
		public void ForeignKeyDialogShowsTheKeysColumnsTickedAndSavesAnAddedColumnPair()
		{
			// The unique key on (ParentId, Title) gives the two-column foreign key a key to refer
			// to.
			Server.ExecuteScript("ALTER TABLE dbo.Children ADD ParentTitle nvarchar(20) NULL\nGO\nALTER TABLE dbo.Parents ADD CONSTRAINT UQ_Parents_Id_Title UNIQUE (ParentId, Title)", "Dialogs");
			string[] ticked = null;
			object[] keyColumns = null;
			OnDialog<Devart.DbForge.DbObjects.DbForeignKeyEditorForm>(form =>
			{
				DevExpress.XtraEditors.CheckedListBoxControl columns = Named<DevExpress.XtraEditors.CheckedListBoxControl>(form, "lbxTableColumns");
				ticked = columns.CheckedItems.Cast<object>().Select(columns.GetItemText).ToArray();
				keyColumns = Named<DevExpress.XtraEditors.ListBoxControl>(form, "lbxTableConstraintColumns").Items.Cast<object>().ToArray();
				columns.SetItemChecked(columns.FindStringExact("ParentTitle"), true);
				DevExpress.XtraEditors.CheckedListBoxControl referenced = Named<DevExpress.XtraEditors.CheckedListBoxControl>(form, "lbxRefTableColumns");
				// FindString matches a prefix; Title is the first referenced column starting with
				// it.
				referenced.SetItemChecked(referenced.FindString("Title"), true);
				Buttons(form).ButtonOk.PerformClick();
			});
			Click("Tables/dbo.Children/Keys/FK_Children_Parents", "Edit Foreign Key...");
			Assert.Equal(new[] { "ParentId" }, ticked);
			Assert.Equal(new object[] { "ParentId" }, keyColumns);
			// Ordered by constraint_column_id, the pairs come in the key's own order.
			Assert.Equal(new[] { "ParentId>ParentId", "ParentTitle>Title" }, Query("SELECT p.name + '>' + r.name FROM sys.foreign_key_columns f JOIN sys.columns p ON p.object_id = f.parent_object_id AND p.column_id = f.parent_column_id " +
				"JOIN sys.columns r ON r.object_id = f.referenced_object_id AND r.column_id = f.referenced_column_id ORDER BY f.constraint_column_id").Select(r => (string)r[0]).ToArray());
		}

		[Fact]
		public void EditForeignKeyOnAKeyTheServerNoLongerHasOpensNoDialog()
		{
			Server.ExecuteScript("ALTER TABLE dbo.Children DROP CONSTRAINT FK_Children_Parents", "Dialogs");
			// A dialog the command opens is closed by this message, which its modal loop handles.
			bool opened = false;
			// Queued before the click, this runs at the next message pump: inside a dialog's loop
			// if one opens, otherwise at DoEvents below.
			Fixture.Host.BeginInvoke((System.Action)(() =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
				{
					opened = true;
					form.DialogResult = DialogResult.Cancel;
				}
			}));
			Click("Tables/dbo.Children/Keys/FK_Children_Parents", "Edit Foreign Key...");
			Application.DoEvents();
			Assert.False(opened);
		}
	}
}
