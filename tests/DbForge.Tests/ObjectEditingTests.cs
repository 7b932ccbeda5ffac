using System.Linq;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.Integration;
using Devart.Shell;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.OLE.Interop;
using Xunit;

namespace DbForge.Tests
{
	public class ObjectEditingTests : System.IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets its own host, and Dispose
		/// releases it after the test.
		/// </summary>
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		private ToolStripItem MenuItem(string node, string text)
		{
			TreeView tree = fixture.Host.ObjectExplorer.Tree;
			// First throws if no node has that text, and the first match in depth-first order
			// wins.
			ExplorerHierarchyNode found = All(tree.Nodes).OfType<ExplorerHierarchyNode>().First(n => n.Text == node);
			tree.SelectedNode = found;
			// SingleOrDefault gives null when the node's menu has no item with that text, which
			// the "Sales" check relies on; two items with the same text throw.
			return fixture.Host.ObjectExplorer.CreateContextMenu(found).Items.Cast<ToolStripItem>().SingleOrDefault(i => i.Text == text);
		}

		private static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
		}

		[Fact]
		public void TableNodeOpensTheTableInAnEditorDocument()
		{
			Assert.Null(MenuItem("Sales", "Edit Table"));
			MenuItem("dbo.Orders", "Edit Table").PerformClick();
			IDbObjectDocument document = ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().Single();
			Assert.Equal("Orders", document.DbObject.Name);
			Assert.Empty(fixture.Messages.Shown);
			Assert.Contains(fixture.Host.Frames, frame => frame.View is IDocumentWindow window && window.Document == document && frame.Page.Parent != null);
		}

		[Theory]
		[InlineData("dbo.CustomerOrders", "Edit View", "CustomerOrders")]
		[InlineData("Inventory", "Edit Database", "Inventory")]
		public void ViewAndDatabaseNodesOpenInEditorDocuments(string node, string command, string name)
		{
			MenuItem(node, command).PerformClick();
			Assert.Empty(fixture.Messages.Shown);
			Assert.Equal(name, ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().Single().DbObject.Name);
		}

		private static System.Collections.Generic.IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		[Fact]
		public void TableRenamedInItsEditorIsRenamedOnTheServerByUpdateDatabase()
		{
			MenuItem("dbo.Customers", "Edit Table").PerformClick();
			// The editor opened by the click is the last frame.
			All((Control)fixture.Host.Frames.Last().View).OfType<DevExpress.XtraEditors.TextEdit>().First(c => c.Name == "edName").EditValue = "Clients";
			uint id = PackageCommands.All.Single(c => c.Name == "UpdateDatabase").Id;
			string text;
			// The editor tells the document of a change after a short delay.
			for (System.DateTime end = System.DateTime.Now.AddSeconds(10); fixture.Host.QueryCommand(id, out text) != (OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED) && System.DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
			// The loop stops silently at the timeout, so this assertion is what fails the test if
			// the command never became enabled.
			Assert.Equal(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED, fixture.Host.QueryCommand(id, out text));
			// A renamed object asks whether to update the objects that refer to it: no, the table alone.
			fixture.Messages.Answer = message => message == DbEditorsSR.EditorRefactorQuestion ? 1 : (int?)null;
			SqlServerStandIn.Server server = SqlServerStandIn.Server.Get("(local)");
			System.Func<string[]> tables = () => server.ExecuteScript("SELECT name FROM sys.tables ORDER BY name", "Sales").Last().Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).ToArray();
			try
			{
				// Zero is S_OK from the command handler.
				Assert.Equal(0, fixture.Host.ExecCommand(id));
				Assert.Equal(new[] { DbEditorsSR.EditorRefactorQuestion }, fixture.Messages.Shown);
				// ORDER BY keeps the expected order fixed.
				Assert.Equal(new[] { "Clients", "Orders" }, tables());
			}
			finally
			{
				// The server is the other tests' too.
				if (tables().Contains("Clients"))
					server.ExecuteScript("EXEC sp_rename 'dbo.Clients', 'Customers'", "Sales");
			}
		}
	}
}

namespace DbForge.Tests
{
	using System.Linq;
	using System.Windows.Forms;

	public class ObjectExplorerMenuTests : System.IDisposable
	{
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		[Fact]
		public void NodeWithoutMenuHandlerIsSkipped()
		{
			TreeView tree = fixture.Host.ObjectExplorer.Tree;
			TreeNode keys = tree.Nodes.Cast<TreeNode>().SelectMany(All).First(n => n.Text == "Keys");
			tree.SelectedNode = keys;
			Assert.Empty(fixture.Messages.Shown);
			// "Keys" has no menu handler, so its menu is empty and no message is shown.
			Assert.Empty(fixture.Host.ObjectExplorer.CreateContextMenu((Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerHierarchyNode)keys).Items);
		}

		private static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNode node)
		{
			return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(All));
		}
	}
}
