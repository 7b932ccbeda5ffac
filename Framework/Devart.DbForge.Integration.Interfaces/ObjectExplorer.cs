using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.DbForge.Integration.Interfaces
{
	/// <summary>
	/// Connection data of an Object Explorer node: server, database and login.
	/// </summary>
	public interface IDbExplorerNode
	{
		string ServerName { get; }

		string InstanceName { get; }

		string DatabaseName { get; }

		string User { get; }

		string Password { get; }

		string ObjectName { get; }

		bool IsDatabaseNode { get; }
	}

	public interface IDbExplorerNodeConnectionProperties
	{
		string ConnectionString { get; }
	}

	public class DataObjectCreatedArgs : EventArgs
	{
		public DataObjectCreatedArgs(INode node, IDataObject dataObject)
		{
			Node = node;
			DataObject = dataObject;
		}

		public INode Node { get; }

		public IDataObject DataObject { get; }
	}

	public delegate void DataObjectCreatedEventHandler(object sender, DataObjectCreatedArgs e);

	public delegate void ConnectionEventHandler(object sender, IDataConnection connection);

	/// <summary>
	/// The host's database explorer: its selected node and the connection of that node.
	/// </summary>
	public interface IExplorerService
	{
		event DataObjectCreatedEventHandler DataObjectCreated;

		event ConnectionEventHandler CurrentConnectionChanged;

		IDataConnection CurrentConnection { get; set; }

		IHierarchyWindow HierarchyWindow { get; }

		IWindow Window { get; }

		IDbExplorerNode GetSelectedNode();

		IDbExplorerNode FindNode(string path);

		void RefreshNodes(IDataConnectionSupport connection, IEnumerable<string> paths);
	}

	public interface IObjectExplorerHelper
	{
		TreeView GetObjectExplorerTree();
	}

	/// <summary>
	/// Kinds of Object Explorer nodes a menu item is shown on.
	/// </summary>
	public enum NodeType
	{
		None,
		ServerNode,
		Database,
		Table,
		View,
		DbProgrammabilityFolder,
		DbTableValuedFunctions,
		StoredProcedure,
		DbTablesFolder,
		DbViewsFolder,
		Trigger,
		Column,
		ForeignKey,
		DbColumnsFolder
	}

	public interface IDbExplorerMenuItem
	{
		string Name { get; }
	}

	/// <summary>
	/// Adds the add-in's items to the context menus of Object Explorer nodes.
	/// </summary>
	public interface IObjectExplorerMenuHandler
	{
		IDbExplorerMenuItem AddMenuItem(object command, NodeType nodeType);

		IDbExplorerMenuItem AddMenuItem(string text, Image image, NodeType nodeType, EventHandler handler);

		IDbExplorerMenuItem AddSubMenuItem(IDbExplorerMenuItem parent, object subCommand);

		IDbExplorerMenuItem AddSubMenuItem(IDbExplorerMenuItem parent, string text, Image image, EventHandler handler);

		void AddSeparator(IDbExplorerMenuItem parent);

		void RemoveSubMenuItems(IDbExplorerMenuItem parent);

		/// <summary>
		/// Starts adding the items to the menus; no item can be added after.
		/// </summary>
		void Start();
	}

	public interface IObjectExplorerDragDropHandler
	{
	}

	/// <summary>
	/// A mark shown on the Object Explorer node found by <see cref="Path"/> (URNs from the server node down).
	/// </summary>
	public interface INodeExtension
	{
		string Urn { get; set; }

		string ConnectionString { get; set; }

		Image Image { get; set; }

		string Tooltip { get; set; }

		string Label { get; set; }

		Queue<string> Path { get; set; }
	}

	public interface INodeExtensionProvider
	{
		INodeExtension CreateNodeExtension();
	}

	public interface IObjectExplorerNodeExtensionManager
	{
		void AddExtension(INodeExtension nodeExtension);

		void RemoveExtension(INodeExtension nodeExtension);

		INodeExtension FindExtension(string id);

		void Clear();

		void BeginUpdate();

		void EndUpdate();
	}

	public interface IUrnStringBuilder
	{
		string BuildServerUrn(string serverName);

		string BuildDatabaseUrn(string serverName, string databaseName);

		string BuildTableUrn(string serverName, string databaseName, string tableName);
	}
}
