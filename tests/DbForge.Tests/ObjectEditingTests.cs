using System.Linq;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.Shell;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Xunit;

namespace DbForge.Tests
{
	public class ObjectEditingTests : System.IDisposable
	{
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		private ToolStripItem MenuItem(string node, string text)
		{
			TreeView tree = fixture.Host.ObjectExplorer.Tree;
			ExplorerHierarchyNode found = All(tree.Nodes).OfType<ExplorerHierarchyNode>().First(n => n.Text == node);
			tree.SelectedNode = found;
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
			TreeNode columns = tree.Nodes.Cast<TreeNode>().SelectMany(All).First(n => n.Text == "Columns");
			tree.SelectedNode = columns;
			Assert.Empty(fixture.Messages.Shown);
			Assert.Empty(fixture.Host.ObjectExplorer.CreateContextMenu((Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerHierarchyNode)columns).Items);
		}

		private static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNode node)
		{
			return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(All));
		}
	}
}
