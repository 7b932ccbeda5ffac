/*
 * Exposes the Object Explorer service through the explorer-helper interfaces. The constructor
 * resolves the service and subscribes to the context service's CurrentContextChanged event through
 * reflection. Each time that event fires, CurrentConnectionChanged is raised with a connection
 * worked out again from the current selection. Selected nodes and nodes found by path are turned
 * into DbExplorerNode objects by NodeInfoHelper.BuildConnectionNode. GetConnection then maps such
 * a node to a registered data connection, or wraps the node itself when no registered connection
 * is found.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using NodeInformationHelpers;
using NodeConnections;
namespace ObjectExplorerIntegration
{
	internal class ObjectExplorerAdapter : IObjectExplorerHelper, IExplorerService
	{
		private IObjectExplorerService objectExplorerService;

		public event DataObjectCreatedEventHandler DataObjectCreated;

		public event ConnectionEventHandler CurrentConnectionChanged;

		public IDataConnection CurrentConnection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Worked out again on every read from the first selected node; the value is null
				// when nothing is selected.
				IDbExplorerNode selectedNode = GetSelectedNode();
				if (selectedNode == null)
				{
					return null;
				}
				return GetConnection(selectedNode);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				throw new NotSupportedException();
			}
		}

		public Devart.Shell.IHierarchyWindow HierarchyWindow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				throw new NotSupportedException();
			}
		}

		public Devart.Shell.IWindow Window
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObjectExplorerAdapter()
		{
			objectExplorerService = ServiceManager.GetService<Devart.DbForge.Integration.IIntegratedServiceProvider>().GetService<IObjectExplorerService>();
			Type contextServiceType = AddinUtils.GetAssembly("Microsoft.SqlServer.Management.SDK.SqlStudio", false).GetType("Microsoft.SqlServer.Management.IContextService", true);
			// The lambda ignores the event arguments and reads CurrentConnection at that moment,
			// so subscribers receive null when the selection has become empty.
			Devart.DbForge.ReflectionUtils.AddEventHandler(Devart.DbForge.ReflectionUtils.Get<object>(objectExplorerService.GetService(contextServiceType), "ActionContext"), "CurrentContextChanged", new EventHandler((sender, e) => OnCurrentConnectionChanged(CurrentConnection)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDbExplorerNode GetSelectedNode()
		{
			if (objectExplorerService == null)
			{
				return null;
			}
			DbExplorerNode result = null;
			// Only the first selected node is converted; any other selected nodes are ignored.
			objectExplorerService.GetSelectedNodes(out int selectedCount, out INodeInformation[] arrNodes);
			if (selectedCount >= 1)
			{
				result = NodeInfoHelper.BuildConnectionNode(arrNodes[0]);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDbExplorerNode FindNode(string path)
		{
			if (objectExplorerService == null)
			{
				return null;
			}
			// A path with no matching node yields null here instead of an exception.
			INodeInformation nodeInformation = objectExplorerService.FindNode(path);
			if (nodeInformation == null)
			{
				return null;
			}
			return NodeInfoHelper.BuildConnectionNode(nodeInformation);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TreeView GetObjectExplorerTree()
		{
			// The Tree property is read through reflection and cast directly, so a value that is
			// not a TreeView throws InvalidCastException.
			return (TreeView)Devart.DbForge.ReflectionUtils.Get<object>(objectExplorerService, "Tree");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IDataConnection GetConnection(IDbExplorerNode node)
		{
			// The lookup uses the SQL provider id and the node's connection string. If the
			// connection service is not registered, the null-conditional call skips
			// FindConnection, and the node cast is never evaluated. In that case, or when no
			// connection matches, the node is wrapped in a NodeDataConnection.
			return ServiceManager.TryGetService<IDataConnectionService>()?.FindConnection(Constants.SqlProviderId, ((IDbExplorerNodeConnectionProperties)node).ConnectionString, string.Empty) ?? new NodeDataConnection(node);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDataObjectCreated(Devart.Shell.IHierarchy hierarchy, Devart.Shell.INode node, IDataObject dataObject)
		{
			// The hierarchy is passed as the sender, and the node and data object travel together
			// in DataObjectCreatedArgs.
			DataObjectCreated?.Invoke(hierarchy, new DataObjectCreatedArgs(node, dataObject));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCurrentConnectionChanged(IDataConnection connection)
		{
			// The adapter itself is the sender, and the connection may be null.
			CurrentConnectionChanged?.Invoke(this, connection);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshNodes(IDataConnectionSupport connection, IEnumerable<string> paths)
		{
			throw new NotSupportedException();
		}
	}
}
