/*
 * Starts the host form with the add-in loaded and checks what the add-in sets up: the startup log,
 * the package's command-target proxy, the URN builder, the explorer adapter, the shell settings,
 * the visual data source and the object explorer tree. Each test class builds a HostFixture in a
 * field, so every test opens a fresh host, and the class's Dispose closes it. HostFixture
 * registers a RecordedMessages with ServiceManager so that message boxes return a chosen button
 * instead of blocking. OnDialog has to be armed before the call that shows a modal form. The
 * assembly-wide attribute runs tests one at a time, so only one host and one set of ServiceManager
 * registrations exist at once.
 */
using System;
using System.Linq;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using SsmsHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DbForge.Tests
{
	/// <summary>
	/// The SSMS stand-in started with the add-in loaded, closed after each test.
	/// </summary>
	public class HostFixture : IDisposable
	{
		public HostFixture()
		{
			Host = new MainForm();
			Host.Show();
			// Application.DoEvents runs the window messages already queued by Show. Work the host
			// posts while showing has then run before a test reads the log or the tree.
			System.Windows.Forms.Application.DoEvents();
			// Registered after startup, so message requests resolved from ServiceManager from here
			// on reach the recorder rather than a dialog.
			ServiceManager.AddService<IMessageService>(Messages);
		}

		public MainForm Host { get; }

		/// <summary>
		/// The messages the program showed, answered with their cancel button instead of a dialog.
		/// </summary>
		public RecordedMessages Messages { get; } = new RecordedMessages();

		/// <summary>
		/// The errors the program listed.
		/// </summary>
		public ErrorListPane Errors => Host.Errors;

		/// <summary>
		/// Runs <paramref name="action"/> on the next modal form of type <typeparamref name="TForm"/> the program shows
		/// (a timer of the UI thread ticks inside the dialog's own message loop); the action closes it.
		/// </summary>
		public void OnDialog<TForm>(System.Action<TForm> action) where TForm : System.Windows.Forms.Form
		{
			// Call this before the code that shows the dialog, because that call does not return
			// until the form closes. Every 50 ms the tick scans the open forms for a visible modal
			// TForm.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
					if (form is TForm && form.Modal && form.Visible)
					{
						// The timer is disposed before the action runs, so the action runs once
						// even if it pumps messages itself or takes longer than one interval.
						timer.Dispose();
						action((TForm)form);
						// Only the first matching form is handed to the action; the scan stops
						// there.
						return;
					}
			};
			timer.Start();
		}

		/// <summary>
		/// Shows the host's tab of <paramref name="document"/>, as a user's click on it does.
		/// </summary>
		public void ShowTab(IDocument document)
		{
			// Single throws unless exactly one frame's view is the document's window. That frame's
			// page is then made the selected tab of the TabControl holding it.
			System.Windows.Forms.TabPage page = Host.Frames.Single(frame => frame.View == document.Window).Page;
			((System.Windows.Forms.TabControl)page.Parent).SelectedTab = page;
		}

		public void Dispose()
		{
			// A document left modified is closed unsaved: No to the host's question whether to save it.
			Messages.Answer = message => 1;
			// Close runs the host's closing handling, where questions about open documents reach
			// the recorder set just above. Dispose then frees the form.
			Host.Close();
			Host.Dispose();
		}
	}

	/// <summary>
	/// A message service that records each text and returns a button picked by Answer. Tests can
	/// then check what was shown and also steer which branch the program takes.
	/// </summary>
	public class RecordedMessages : MessageService
	{
		public System.Collections.Generic.List<string> Shown { get; } = new System.Collections.Generic.List<string>();

		/// <summary>
		/// The button pressed for a message; the cancel button when not set or null.
		/// </summary>
		public System.Func<string, int?> Answer { get; set; }

		public override int ShowMessage(System.Windows.Forms.IWin32Window owner, string text, string caption, string helpKeyword, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon, string checkText, ref bool isChecked)
		{
			Shown.Add(text);
			// A null Answer, or an Answer that returns null, both fall back to the caller's cancel
			// button. For example, Answer = t => t.StartsWith("Save") ? 0 : (int?)null picks
			// button 0 only for texts that start with Save.
			return Answer?.Invoke(text) ?? cancelButton;
		}
	}

	/// <summary>
	/// The error list, kept in memory.
	/// </summary>
	public class IntegrationStartTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance of the class for each test, so every test gets its own
		/// freshly started host, closed by Dispose below.
		/// </summary>
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		[Fact]
		public void PackageFinishesStartupAndInstallsCommandTargetProxy()
		{
			Assert.Contains("Startup finished.", fixture.Host.Log);
			// The package is asked for IOleCommandTarget through its IServiceProvider side, and
			// the answer's type is compared by its full name string.
			object commandTarget = ((System.IServiceProvider)fixture.Host.Package).GetService(typeof(IOleCommandTarget));
			Assert.Equal("App.CommandRouting.CommandTargetProxy", commandTarget.GetType().FullName);
		}

		[Fact]
		public void RegisteredServicesAreTheIntegrationsOwn()
		{
			IUrnStringBuilder urns = ServiceManager.GetService<IUrnStringBuilder>();
			// The apostrophe in the server name is doubled inside the quoted value, so O'Hara
			// becomes 'O''Hara'. The database name needs no change.
			Assert.Equal("Server[@Name='O''Hara']/Database[@Name='Sales']", urns.BuildDatabaseUrn("O'Hara", "Sales"));
			// Resolved from the container rather than through GetService, and the registered
			// explorer implementation is checked by class name.
			Assert.Equal("ObjectExplorerAdapter", ServiceManager.Container.Resolve<IExplorerService>().GetType().Name);
		}
	}
}

namespace DbForge.Tests
{
	public class IntegrationServicesTests : IDisposable
	{
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		[Fact]
		public void SettingsRolledBackComeBackUnchanged()
		{
			// Save stores the current value and Rollback restores it. Consolas is saved, Arial is
			// set afterwards, and Rollback brings back Consolas.
			Microsoft.SqlServer.Management.UserSettings.Settings<Microsoft.SqlServer.Management.UserSettings.SqlStudio>.Current.Values["Font"] = "Consolas";
			ISSMSSettingsProtector protector = ServiceManager.GetService<ISSMSSettingsProtector>();
			protector.Save();
			Microsoft.SqlServer.Management.UserSettings.Settings<Microsoft.SqlServer.Management.UserSettings.SqlStudio>.Current.Values["Font"] = "Arial";
			protector.Rollback();
			Assert.Equal("Consolas", Microsoft.SqlServer.Management.UserSettings.Settings<Microsoft.SqlServer.Management.UserSettings.SqlStudio>.Current.Values["Font"]);
		}

		[Fact]
		public void ShellDataSourceGivesBackWhatWasSetAndTellsOfTheChange()
		{
			IVisualDataSource dataSource = ServiceManager.GetService<IVisualDataSource>();
			VisualPropertyChangedEventArgs change = null;
			// Keeps the last change event, so the property name it carries can be checked after
			// SetValue.
			dataSource.PropertyChanged += (sender, e) => change = e;
			dataSource.SetValue("ToolWindowBackground", 0x00FF00);
			Assert.Equal(0x00FF00, dataSource.GetValue("ToolWindowBackground"));
			// IsCustomValue is expected true once SetValue has stored a value under the name.
			Assert.True(dataSource.IsCustomValue("ToolWindowBackground"));
			Assert.Equal("ToolWindowBackground", change.PropertyName);
		}
	}
}

namespace DbForge.Tests
{
	using System.Linq;
	using System.Windows.Forms;

	public class ObjectExplorerTests : IDisposable
	{
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		private static string[] Children(TreeNode node, string folder)
		{
			// Finds the single child whose text is folder (Single throws if it is missing or
			// repeated) and returns its children's texts in tree order.
			return node.Nodes.Cast<TreeNode>().Single(n => n.Text == folder).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		[Fact]
		public void ShowsTheSeededDatabasesTablesViewsAndColumns()
		{
			// The tree has exactly one root, the server node; its first child is the Databases
			// folder, reached through Nodes[0] below.
			TreeNode server = fixture.Host.ObjectExplorer.Tree.Nodes.Cast<TreeNode>().Single();
			Assert.Equal(new[] { "Inventory", "Sales" }, Children(server, "Databases"));
			TreeNode sales = server.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Sales");
			Assert.Equal(new[] { "dbo.Customers", "dbo.Orders" }, Children(sales, "Tables"));
			Assert.Equal(new[] { "dbo.CustomerOrders" }, Children(sales, "Views"));
			// Nodes[0].Nodes[0] relies on the tree's order: the Tables folder comes first under
			// Sales, and dbo.Customers comes first within it.
			TreeNode customers = sales.Nodes[0].Nodes[0];
			// Column nodes read as name (type, not null) or name (type, null), in the table's
			// column order.
			Assert.Equal(new[] { "CustomerId (int, not null)", "Name (nvarchar, not null)", "Email (nvarchar, null)" }, Children(customers, "Columns"));
			Assert.Equal(new[] { "PK_Customers", "UQ_Customers_Email" }, Children(customers, "Keys"));
		}
	}
}

namespace DbForge.Tests
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

	public class ObjectExplorerIntegrationTests : IDisposable
	{
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		private TreeNode Find(string text)
		{
			// Searches the whole tree and returns the first node with the text; First throws if
			// none matches.
			return All(fixture.Host.ObjectExplorer.Tree.Nodes).First(n => n.Text == text);
		}

		private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			// Each node is yielded before its descendants, so the search runs in preorder, depth
			// first.
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
		}

		[Fact]
		public void SelectingADatabaseMakesItTheCurrentConnection()
		{
			IExplorerService explorer = ServiceManager.Container.Resolve<IExplorerService>();
			Devart.DbForge.IDataConnection changed = null;
			explorer.CurrentConnectionChanged += (sender, connection) => changed = connection;
			// The next asserts expect the change event to have fired by the time the setter
			// returns, with no message pumping in between.
			fixture.Host.ObjectExplorer.Tree.SelectedNode = Find("Sales");
			Assert.Same(explorer.CurrentConnection, changed);
			Assert.Equal(Devart.DbForge.Constants.SqlProviderId, changed.ConnectionSupport.Provider);
			Assert.Contains("(local)", changed.ConnectionSupport.ConnectionString);
			Assert.Equal("Sales", explorer.GetSelectedNode().DatabaseName);
			Assert.True(explorer.GetSelectedNode().IsDatabaseNode);
			// A table node keeps the name of the database it sits under, but it is not a database
			// node.
			fixture.Host.ObjectExplorer.Tree.SelectedNode = Find("dbo.Orders");
			IDbExplorerNode table = explorer.GetSelectedNode();
			Assert.Equal("Sales", table.DatabaseName);
			Assert.False(table.IsDatabaseNode);
		}

		[Fact]
		public void NodeExtensionChangesTheIconAndRemovingItRestoresIt()
		{
			IObjectExplorerNodeExtensionManager extensions = ServiceManager.GetService<IObjectExplorerNodeExtensionManager>();
			ExplorerHierarchyNode orders = (ExplorerHierarchyNode)Find("dbo.Orders"), customers = (ExplorerHierarchyNode)Find("dbo.Customers");
			// One starting index serves both tables: after removal each icon is expected to return
			// to it.
			int originalImage = orders.ImageIndex;
			INodeExtension ordersExtension = CreateExtension(orders), customersExtension = CreateExtension(customers);
			extensions.AddExtension(ordersExtension);
			extensions.AddExtension(customersExtension);
			Assert.NotEqual(originalImage, orders.ImageIndex);
			Assert.NotEqual(originalImage, customers.ImageIndex);
			// Both removals are bracketed by BeginUpdate and EndUpdate, and the icons are checked
			// only after EndUpdate.
			extensions.BeginUpdate();
			extensions.RemoveExtension(ordersExtension);
			extensions.RemoveExtension(customersExtension);
			extensions.EndUpdate();
			Assert.Equal(originalImage, orders.ImageIndex);
			Assert.Equal(originalImage, customers.ImageIndex);
			// Once removed, the extension is no longer found by its URN.
			Assert.Null(extensions.FindExtension(ordersExtension.Urn));
		}

		private static INodeExtension CreateExtension(ExplorerHierarchyNode node)
		{
			INodeExtension extension = ServiceManager.GetService<INodeExtensionProvider>().CreateNodeExtension();
			extension.Urn = node.Item.Context.Context;
			// The connection string comes from the node's context seen as NodeInformation.
			extension.ConnectionString = ((NodeInformation)node.Item.Context).Connection.ConnectionString;
			extension.Image = new Bitmap(16, 16);
			// The queue holds URN contexts outermost first: the node's three ancestors, then the
			// node itself. In the tree shown above, these for dbo.Orders are the Databases folder,
			// Sales, the Tables folder and Orders.
			extension.Path = new Queue<string>(new[] { node.Parent.Parent.Parent, node.Parent.Parent, node.Parent, node }.Select(n => ((ExplorerHierarchyNode)n).Item.Context.Context));
			return extension;
		}
	}
}
