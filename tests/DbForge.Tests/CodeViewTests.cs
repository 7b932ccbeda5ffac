using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using Xunit;

namespace DbForge.Tests
{
	/// <summary>
	/// A table's document in its Code view from the started program: the text shows the table's DDL, the text edited is
	/// read back into the visual editor, and the document scripts the table to the clipboard and to a file.
	/// </summary>
	public class CodeViewTests : IDisposable
	{
		private readonly HostFixture fixture;

		/// <summary>
		/// xUnit makes a new instance for each test, so each test creates the table before its own
		/// host starts and Object Explorer can list it.
		/// </summary>
		public CodeViewTests()
		{
			DocumentSavingTests.server.ExecuteScript("CREATE TABLE dbo.Parcels (Id int NOT NULL CONSTRAINT PK_Parcels PRIMARY KEY, Label varchar(20) NULL)", "Sales");
			fixture = new HostFixture();
		}

		public void Dispose()
		{
			fixture.Dispose();
			// The table is dropped after each test so the next test's CREATE TABLE does not find
			// it already there.
			DocumentSavingTests.server.ExecuteScript("DROP TABLE dbo.Parcels", "Sales");
		}

		/// <summary>
		/// The document's Code view shown as a click on its tab shows it, and the text box the user types in.
		/// </summary>
		internal static TextBox Code(IDbObjectDocument document)
		{
			document.Window.ActiveView = document.Views["Code"];
			// Single throws unless the Code view holds exactly one text box.
			return DocumentSavingTests.All((Control)document.Views["Code"].Control).OfType<TextBox>().Single();
		}

		/// <summary>
		/// Types <paramref name="text"/> over the code and lets the document read it (it does so half a second after the last change; a loaded machine may take longer).
		/// </summary>
		internal static void Type(TextBox code, string text)
		{
			code.Text = text;
			// This always waits the full three seconds, six times the document's half-second
			// delay. DoEvents pumps the messages that the document's reading runs on, because this
			// thread blocks the message loop.
			for (DateTime end = DateTime.Now.AddSeconds(3); DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
		}

		private static string[] Columns(string table)
		{
			// Last takes the result of the script's final statement. The ORDER BY gives the
			// columns in table order.
			return DocumentSavingTests.server.ExecuteScript("SELECT c.name FROM sys.columns c JOIN sys.tables t ON t.object_id = c.object_id WHERE t.name = '" + table + "' ORDER BY c.column_id", "Sales").Last().Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).ToArray();
		}

		[Fact]
		public void CodeShowsTheTablesDdlAndItsEditIsReadBackAndSaved()
		{
			IDbObjectDocument document = DocumentSavingTests.Edit(fixture, "dbo.Parcels");
			TextBox code = Code(document);
			// The document's text adds the column's collation and the key's CLUSTERED, which the
			// CREATE TABLE left out. TrimEnd drops only the trailing line break.
			Assert.Equal("CREATE TABLE [dbo].[Parcels] (\r\n  [Id] int NOT NULL,\r\n  [Label] varchar(20) COLLATE SQL_Latin1_General_CP1_CI_AS NULL,\r\n  CONSTRAINT [PK_Parcels] PRIMARY KEY CLUSTERED ([Id])\r\n);\r\nGO", code.Text.TrimEnd());
			// A computed column that ends with a function call.
			Type(code, code.Text.Replace("  CONSTRAINT", "  [Weight] decimal(8, 2) NULL,\r\n  [Size] AS (abs([Id])),\r\n  CONSTRAINT"));
			// Back on the table's pages, the columns are the text's.
			Assert.Empty(fixture.Errors.Errors);
			DbTableColumnsViewModel columns = DocumentSavingTests.ViewModel<DbTableColumnsView, DbTableColumnsViewModel>(document, "General");
			// The computed column shows as Computed in place of a type.
			Assert.Equal(new[] { "Id int", "Label varchar(20)", "Weight decimal(8, 2)", "Size Computed" }, DocumentSavingTests.Names(columns));
			uint update;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, DocumentSavingTests.Command(fixture, "UpdateDatabase", out update));
			Assert.Equal(0, fixture.Host.ExecCommand(update));
			Assert.Empty(fixture.Messages.Shown);
			Assert.False(((ISavable)document).Modified);
			Assert.Equal(new[] { "Id", "Label", "Weight", "Size" }, Columns("Parcels"));
		}

		[Fact]
		public void BrokenCodeIsReportedHidesThePagesAndIsNotSaved()
		{
			IDbObjectDocument document = DocumentSavingTests.Edit(fixture, "dbo.Parcels");
			TextBox code = Code(document);
			Type(code, code.Text.Replace("[Id] int NOT NULL,", "[Id] int NOT NULL"));
			// ScriptDom's error where the text breaks, then the document's own.
			Assert.Equal(new[] { "Incorrect syntax near '[Label]'.", DbErrorsRes.ParseObjectErrorMessage }, fixture.Errors.Errors.Select(error => error.Description));
			// The points are column then line. The document's own error has no position, so it is
			// (0, 0).
			Assert.Equal(new[] { new Point(3, 3), Point.Empty }, fixture.Errors.Errors.Select(error => new Point(error.Span.StartColumn, error.Span.StartLine)));
			// Back on the table's pages, a notice covers them.
			document.Window.ActiveView = document.Views["General"];
			Control page = (Control)document.Views["General"].Control;
			// Controls[0] is the front of the parent's controls, so the notice sits over the page.
			Assert.Equal("DbObjectErrorControl", page.Parent.Controls[0].GetType().Name);
			uint update;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, DocumentSavingTests.Command(fixture, "UpdateDatabase", out update));
			Assert.Equal(0, fixture.Host.ExecCommand(update));
			Assert.Equal(new[] { string.Format(DbErrorsRes.DbObjectDocument_SaveWithErrors, ((Devart.Shell.Common.Document.Document)document).Name) }, fixture.Messages.Shown);
			Assert.True(((ISavable)document).Modified);
			Assert.Equal(new[] { "Id", "Label" }, Columns("Parcels"));
			// A table renamed in its CREATE TABLE and not in a later statement: that statement's name is listed at its line.
			Type(code, code.Text.Replace("NOT NULL\r\n", "NOT NULL,\r\n").Replace("[dbo].[Parcels]", "[dbo].[Boxes]") + "\r\nCREATE INDEX [IX_Label] ON [dbo].[Parcels] ([Label]);");
			Assert.Equal(new[] { string.Format(ProviderSR.ParseUnknownIdentifier, "Parcels") + ":8", DbErrorsRes.ParseObjectErrorMessage + ":0" }, fixture.Errors.Errors.Select(error => error.Description + ":" + error.Span.StartLine));
		}

		[Fact]
		public void ChangesAreScriptedToTheClipboardAndTheTableToAFile()
		{
			IDbObjectDocument document = DocumentSavingTests.Edit(fixture, "dbo.Parcels");
			TextBox code = Code(document);
			// FULLSCAN is scripted as the Statistics page's sample of 100 percent.
			Type(code, code.Text.Replace("  CONSTRAINT", "  [Weight] int NULL,\r\n  CONSTRAINT") + "CREATE STATISTICS [ST_Weight] ON [dbo].[Parcels] ([Weight]) WITH FULLSCAN;\r\nGO\r\nCREATE STATISTICS [ST_Label] ON [dbo].[Parcels] ([Label]) WITH SAMPLE 50 ROWS;\r\nGO\r\n");
			uint clipboard;
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, DocumentSavingTests.Command(fixture, "ScriptChangesToClipboard", out clipboard));
			Assert.Equal(0, fixture.Host.ExecCommand(clipboard));
			// Header comment lines and blank lines are dropped, and the text is split on both
			// line-break forms.
			Assert.Equal(new[] { "SET XACT_ABORT ON", "GO", "BEGIN TRANSACTION", "GO", "ALTER TABLE [dbo].[Parcels] ADD [Weight] int NULL;", "CREATE STATISTICS [ST_Weight] ON [dbo].[Parcels] ([Weight]) WITH SAMPLE 100 PERCENT;", "CREATE STATISTICS [ST_Label] ON [dbo].[Parcels] ([Label]) WITH SAMPLE 50 ROWS;", "COMMIT TRANSACTION", "GO", "SET NOEXEC OFF", "GO" }, Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Where(line => !line.StartsWith("--")));
			// From the table's pages, Save As writes the table's DDL to the file the user names in the file dialog.
			document.Window.ActiveView = document.Views["General"];
			// A new Guid in the name keeps runs from clashing over one file.
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Parcels" + Guid.NewGuid().ToString("N") + ".sql");
			// This is registered before SaveAs because the dialog is shown during that call, which
			// does not return until the dialog closes.
			fixture.OnDialog<Form>(dialog =>
			{
				// The file name box starts out with the table's full name. Single fails if no box
				// shows it.
				DocumentSavingTests.All(dialog).OfType<ComboBox>().Single(name => name.Text == "[Sales].[dbo].[Parcels]").Text = file;
				DocumentSavingTests.All(dialog).OfType<Button>().Single(button => button.Text == "Save").PerformClick();
			});
			ServiceManager.Commands.InvokeCommand(ServiceManager.Commands.FindCommand("SaveAs", "Standard"), (ICommandTarget)null);
			try
			{
				// The file is scripted from the table, not copied from the typed text, so FULLSCAN
				// comes back as a 100 percent sample.
				Assert.Equal(code.Text.Replace("FULLSCAN", "SAMPLE 100 PERCENT"), System.IO.File.ReadAllText(file));
			}
			finally
			{
				System.IO.File.Delete(file);
			}
		}
	}
}
