// Stand-in for SQL Server Management Studio's Object Explorer API (SSMS assemblies are not available here):
// the interfaces and base classes the add-in uses, with the members it calls.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	public interface INodeContext
	{
		string Context { get; }
	}

	/// <summary>
	/// A node of Object Explorer: its URN (<see cref="INodeContext.Context"/>), name and logical parent.
	/// </summary>
	public interface INodeInformation : INodeContext, IServiceProvider
	{
		string Name { get; }

		INodeInformation Parent { get; }
	}

	public interface INavigableItem
	{
		INodeInformation Context { get; }

		object Tag { get; }
	}

	public interface INavigationContext
	{
		string Context { get; }
	}

	public class NodesChangedEventArgs : EventArgs
	{
		public NodesChangedEventArgs(IEnumerable<INavigationContext> changedNodes)
		{
			ChangedNodes = changedNodes;
		}

		public IEnumerable<INavigationContext> ChangedNodes { get; }
	}

	public class ContextEvent<T> where T : EventArgs
	{
		public event EventHandler<T> Event;

		public void Raise(object sender, T args)
		{
			Event?.Invoke(sender, args);
		}
	}

	public interface INavigationContextProvider
	{
		ContextEvent<NodesChangedEventArgs> ItemsRefreshed { get; }
	}

	public interface IExplorerHierarchy
	{
		event EventHandler EndAsynchronousUpdate;

		TreeNode Root { get; }
	}

	/// <summary>
	/// The menu of a node; items are added with its AddChild method.
	/// </summary>
	public interface IMenuHandler
	{
	}

	public interface INodeWithDrag
	{
		bool CanDrag { get; }
	}

	public interface IObjectExplorerService : IServiceProvider
	{
		void GetSelectedNodes(out int count, out INodeInformation[] nodes);

		INodeInformation FindNode(string urnPath);
	}

	public interface IWinformsMenuHandler
	{
		ToolStripItem[] GetMenuItems();
	}

	/// <summary>
	/// An item of a node's menu.
	/// </summary>
	public abstract class ToolsMenuItemBase : ICloneable
	{
		public virtual void UpdateMenuCommandStatus(MenuCommand command)
		{
		}

		protected abstract void Invoke();

		public abstract object Clone();
	}
}
