// Stand-in for SQL Server Management Studio's Object Explorer (SSMS is not available here): a tree of the connected
// server's databases, tables, views and their parts, read with catalog queries through an ADO.NET provider, with the
// node information, menus and context events the add-in uses.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace Microsoft.SqlServer.Management
{
	/// <summary>
	/// Object Explorer's contexts: the selected node (<see cref="ActionContext"/>) and refreshed nodes.
	/// </summary>
	public interface IContextService
	{
		ActionContext ActionContext { get; }

		INavigationContextProvider ObjectExplorerContext { get; }
	}

	public class ActionContext
	{
		public event EventHandler CurrentContextChanged;

		internal void OnCurrentContextChanged(object sender)
		{
			CurrentContextChanged?.Invoke(sender, EventArgs.Empty);
		}
	}
}

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	using Microsoft.SqlServer.Management;

	/// <summary>
	/// How a node connects: the values SSMS keeps for an Object Explorer connection.
	/// </summary>
	public class NodeConnection
	{
		public string ServerName { get; set; }

		public string ConnectionString { get; set; }

		public bool UseIntegratedSecurity { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }
	}

	/// <summary>
	/// The menu of a node: items added by add-ins, shown when the node is right-clicked.
	/// </summary>
	public class MenuHandler : IMenuHandler
	{
		internal readonly List<object> Children = new List<object>();

		public void AddChild(string path, object item)
		{
			Children.Add(item);
		}
	}

	public class NodeInformation : INodeInformation
	{
		private readonly MenuHandler menuHandler;

		public NodeInformation(string context, string name, INodeInformation parent, NodeConnection connection)
		{
			Context = context;
			Name = name;
			Parent = parent;
			Connection = connection;
			// The folders of a table's parts but its Columns take no menu items of add-ins.
			menuHandler = context.EndsWith("Folder[@Name='Keys']") || context.EndsWith("Folder[@Name='Triggers']") || context.EndsWith("Folder[@Name='Indexes']") ? null : new MenuHandler();
		}

		public string Context { get; }

		public string Name { get; }

		public INodeInformation Parent { get; }

		public NodeConnection Connection { get; }

		public MenuHandler MenuHandler => menuHandler;

		public object GetService(Type serviceType)
		{
			return serviceType == typeof(IMenuHandler) ? menuHandler : null;
		}
	}

	public class NavigableItem : INavigableItem
	{
		public NavigableItem(INodeInformation context)
		{
			Context = context;
		}

		public INodeInformation Context { get; }

		/// <summary>
		/// A weak reference to the tree node that shows the item.
		/// </summary>
		public object Tag { get; set; }

		public IList<INavigableItem> Children { get; } = new List<INavigableItem>();
	}

	/// <summary>
	/// A tree node of Object Explorer holding its navigable item.
	/// </summary>
	public class ExplorerHierarchyNode : TreeNode, INodeWithDrag
	{
		private readonly NavigableItem containedItem;

		public ExplorerHierarchyNode(NavigableItem item, int imageIndex) : base(item.Context.Name, imageIndex, imageIndex)
		{
			containedItem = item;
			item.Tag = new WeakReference(this);
		}

		public NavigableItem Item => containedItem;

		public bool CanDrag => containedItem.Context.Parent != null;
	}

	public class ExplorerHierarchy : IExplorerHierarchy
	{
		public ExplorerHierarchy(TreeNode root)
		{
			Root = root;
		}

		public event EventHandler EndAsynchronousUpdate;

		public TreeNode Root { get; }

		internal void OnEndAsynchronousUpdate()
		{
			EndAsynchronousUpdate?.Invoke(this, EventArgs.Empty);
		}
	}

	internal class NavigationContext : INavigationContext
	{
		private readonly NavigationSource source;

		public NavigationContext(NavigableItem item)
		{
			source = new NavigationSource { NavigableItem = item };
		}

		public string Context => source.NavigableItem.Context.Context;

		private class NavigationSource
		{
			public INavigableItem NavigableItem { get; set; }
		}
	}

	public static class NotifyHandler
	{
		public static readonly EventHandler ItemChangedHandler = delegate { };
	}

	/// <summary>
	/// The Object Explorer tree: one hierarchy per connected server.
	/// </summary>
	public class ObjectExplorerTree : TreeView
	{
		private readonly Dictionary<string, IExplorerHierarchy> hierarchies = new Dictionary<string, IExplorerHierarchy>();

		public ObjectExplorerTree()
		{
			ImageList = new ImageList();
			// Nodes get one of four plain coloured squares by kind (server, folder, object, part)
			// in this stub, unlike SSMS, which shows a distinct icon for each node type.
			foreach (System.Drawing.Color color in new[] { System.Drawing.Color.SteelBlue, System.Drawing.Color.Goldenrod, System.Drawing.Color.SeaGreen, System.Drawing.Color.Gray })
			{
				System.Drawing.Bitmap image = new System.Drawing.Bitmap(16, 16);
				using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image))
					graphics.FillRectangle(new System.Drawing.SolidBrush(color), 2, 2, 12, 12);
				ImageList.Images.Add(image);
			}
		}

		internal Dictionary<string, IExplorerHierarchy> Hierarchies => hierarchies;
	}

	/// <summary>
	/// Object Explorer: connects to servers and lists what they hold.
	/// </summary>
	public class ObjectExplorerService : IObjectExplorerService, IContextService, INavigationContextProvider
	{
		private const int ServerImage = 0, FolderImage = 1, ObjectImage = 2, PartImage = 3;
		private readonly ObjectExplorerTree tree = new ObjectExplorerTree { Dock = DockStyle.Fill };
		private readonly ActionContext actionContext = new ActionContext();

		public ObjectExplorerService()
		{
			tree.AfterSelect += (sender, e) => actionContext.OnCurrentContextChanged(this);
			tree.NodeMouseClick += OnNodeMouseClick;
			tree.AfterExpand += (sender, e) => tree.BeginInvoke(new Action(() => ((ExplorerHierarchy)tree.Hierarchies.Values.FirstOrDefault(h => h.Root == RootOf(e.Node)))?.OnEndAsynchronousUpdate()));
		}

		private static TreeNode RootOf(TreeNode node)
		{
			while (node.Parent != null)
				node = node.Parent;
			return node;
		}

		public TreeView Tree => tree;

		public ActionContext ActionContext => actionContext;

		public INavigationContextProvider ObjectExplorerContext => this;

		public ContextEvent<NodesChangedEventArgs> ItemsRefreshed { get; } = new ContextEvent<NodesChangedEventArgs>();

		public object GetService(Type serviceType)
		{
			return serviceType.IsInstanceOfType(this) ? this : null;
		}

		public void GetSelectedNodes(out int count, out INodeInformation[] nodes)
		{
			ExplorerHierarchyNode node = tree.SelectedNode as ExplorerHierarchyNode;
			nodes = node == null ? new INodeInformation[0] : new INodeInformation[] { node.Item.Context };
			count = nodes.Length;
		}

		public INodeInformation FindNode(string urnPath)
		{
			return AllNodes(tree.Nodes).Select(n => n.Item.Context).FirstOrDefault(c => c.Context == urnPath);
		}

		private static IEnumerable<ExplorerHierarchyNode> AllNodes(TreeNodeCollection nodes)
		{
			foreach (ExplorerHierarchyNode node in nodes.OfType<ExplorerHierarchyNode>())
			{
				yield return node;
				foreach (ExplorerHierarchyNode child in AllNodes(node.Nodes))
					yield return child;
			}
		}

		private static string Quote(string value)
		{
			return value.Replace("'", "''");
		}

		private ExplorerHierarchyNode Add(TreeNodeCollection nodes, NavigableItem parentItem, string context, string name, INodeInformation parent, NodeConnection connection, int image)
		{
			NavigableItem item = new NavigableItem(new NodeInformation(context, name, parent, connection));
			parentItem?.Children.Add(item);
			ExplorerHierarchyNode node = new ExplorerHierarchyNode(item, image);
			nodes.Add(node);
			return node;
		}

		/// <summary>
		/// Connects to a server and shows its databases with their tables and views.
		/// </summary>
		public TreeNode Connect(DbProviderFactory factory, string connectionString)
		{
			DbConnectionStringBuilder builder = factory.CreateConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			object value;
			string serverName = builder.TryGetValue("Data Source", out value) ? Convert.ToString(value) : "(local)";
			bool integrated = builder.TryGetValue("Integrated Security", out value) && (string.Equals(Convert.ToString(value), "true", StringComparison.OrdinalIgnoreCase) || string.Equals(Convert.ToString(value), "SSPI", StringComparison.OrdinalIgnoreCase));
			NodeConnection connection = new NodeConnection
			{
				ServerName = serverName,
				ConnectionString = connectionString,
				UseIntegratedSecurity = integrated,
				UserName = builder.TryGetValue("User ID", out value) ? Convert.ToString(value) : null,
				Password = builder.TryGetValue("Password", out value) ? Convert.ToString(value) : null
			};
			string serverUrn = string.Format("Server[@Name='{0}']", Quote(serverName));
			ExplorerHierarchyNode server = Add(tree.Nodes, null, serverUrn, serverName, null, connection, ServerImage);
			ExplorerHierarchy hierarchy = new ExplorerHierarchy(server);
			tree.Hierarchies[serverUrn] = hierarchy;
			INodeInformation serverInfo = server.Item.Context;
			ExplorerHierarchyNode databases = Add(server.Nodes, server.Item, serverUrn + "/Folder[@Name='Databases']", "Databases", serverInfo, connection, FolderImage);
			// The whole tree (databases, their tables and views, and each object's columns, keys,
			// triggers and indexes) is read here in one pass while connecting, whereas SSMS fills
			// Object Explorer nodes only as they are expanded.
			using (DbConnection dbConnection = factory.CreateConnection())
			{
				dbConnection.ConnectionString = connectionString;
				dbConnection.Open();
				// The system databases are left out of the tree in this stub, unlike SSMS, which
				// lists master, model, msdb and tempdb under a System Databases folder inside
				// Databases.
				foreach (string database in Read(dbConnection, "SELECT name FROM sys.databases WHERE name NOT IN ('master', 'tempdb', 'model', 'msdb') ORDER BY name").Select(r => (string)r[0]).ToList())
				{
					string databaseUrn = string.Format("{0}/Database[@Name='{1}']", serverUrn, Quote(database));
					ExplorerHierarchyNode databaseNode = Add(databases.Nodes, databases.Item, databaseUrn, database, serverInfo, connection, ObjectImage);
					dbConnection.ChangeDatabase(database);
					AddObjects(dbConnection, databaseNode, "Tables", "Table", "sys.tables", connection);
					AddObjects(dbConnection, databaseNode, "Views", "View", "sys.views", connection);
				}
			}
			ItemsRefreshed.Raise(this, new NodesChangedEventArgs(AllNodes(server.Nodes).Select(n => (INavigationContext)new NavigationContext(n.Item)).ToList()));
			hierarchy.OnEndAsynchronousUpdate();
			return server;
		}

		private void AddObjects(DbConnection dbConnection, ExplorerHierarchyNode databaseNode, string folderName, string urnType, string catalogView, NodeConnection connection)
		{
			INodeInformation database = databaseNode.Item.Context;
			ExplorerHierarchyNode folder = Add(databaseNode.Nodes, databaseNode.Item, string.Format("{0}/Folder[@Name='{1}']", database.Context, folderName), folderName, database, connection, FolderImage);
			string query = string.Format("SELECT s.name, o.name, o.object_id FROM {0} o JOIN sys.schemas s ON s.schema_id = o.schema_id ORDER BY 1, 2", catalogView);
			foreach (object[] row in Read(dbConnection, query).ToList())
			{
				string schema = (string)row[0], name = (string)row[1];
				string urn = string.Format("{0}/{1}[@Name='{2}' and @Schema='{3}']", database.Context, urnType, Quote(name), Quote(schema));
				ExplorerHierarchyNode node = Add(folder.Nodes, folder.Item, urn, schema + "." + name, database, connection, ObjectImage);
				AddParts(dbConnection, node, Convert.ToInt32(row[2]), connection);
			}
		}

		private void AddParts(DbConnection dbConnection, ExplorerHierarchyNode objectNode, int objectId, NodeConnection connection)
		{
			INodeInformation owner = objectNode.Item.Context;
			// Column nodes show only the name, type name and nullability, for example "Id (int,
			// not null)", unlike SSMS, which also marks key columns (such as PK or FK) and shows
			// type lengths such as nvarchar(50).
			string[][] parts =
			{
				new[] { "Columns", "Column", "SELECT c.name + ' (' + TYPE_NAME(c.user_type_id) + CASE WHEN c.is_nullable = 1 THEN ', null)' ELSE ', not null)' END, c.name FROM sys.columns c WHERE c.object_id = {0} ORDER BY c.column_id" },
				new[] { "Keys", "Index", "SELECT name, name, 'Index' FROM sys.key_constraints WHERE parent_object_id = {0} UNION ALL SELECT name, name, 'ForeignKey' FROM sys.foreign_keys WHERE parent_object_id = {0} ORDER BY 1" },
				new[] { "Triggers", "Trigger", "SELECT name, name FROM sys.triggers WHERE parent_id = {0} ORDER BY name" },
				new[] { "Indexes", "Index", "SELECT name, name FROM sys.indexes WHERE object_id = {0} AND index_id > 0 ORDER BY name" }
			};
			foreach (string[] part in parts)
			{
				List<object[]> rows = Read(dbConnection, string.Format(part[2], objectId)).ToList();
				ExplorerHierarchyNode folder = Add(objectNode.Nodes, objectNode.Item, string.Format("{0}/Folder[@Name='{1}']", owner.Context, part[0]), part[0], owner, connection, FolderImage);
				foreach (object[] row in rows)
					Add(folder.Nodes, folder.Item, string.Format("{0}/{1}[@Name='{2}']", owner.Context, row.Length > 2 ? row[2] : part[1], Quote((string)row[1])), (string)row[0], owner, connection, PartImage);
			}
		}

		private static IEnumerable<object[]> Read(DbConnection connection, string query)
		{
			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = query;
				using (DbDataReader reader = command.ExecuteReader())
					while (reader.Read())
					{
						object[] values = new object[reader.FieldCount];
						reader.GetValues(values);
						yield return values;
					}
			}
		}

		/// <summary>
		/// Shows the node's menu: the items add-ins added to its menu handler.
		/// </summary>
		private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;
			tree.SelectedNode = e.Node;
			ContextMenuStrip menu = CreateContextMenu(e.Node as ExplorerHierarchyNode);
			if (menu.Items.Count > 0)
				menu.Show(tree, e.Location);
		}

		public ContextMenuStrip CreateContextMenu(ExplorerHierarchyNode node)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			if (node == null)
				return menu;
			foreach (object child in ((NodeInformation)node.Item.Context).MenuHandler?.Children ?? new List<object>())
			{
				(child as ToolsMenuItemBase)?.UpdateMenuCommandStatus(null);
				if (child is IWinformsMenuHandler handler)
					menu.Items.AddRange(handler.GetMenuItems());
			}
			return menu;
		}
	}
}
