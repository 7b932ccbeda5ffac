/*
 * Collects context-menu entries for Object Explorer nodes and attaches them to each node's own
 * menu handler when that node is selected. Callers register top-level items, each tied to a
 * NodeType, and hang sub-items or separators under them before calling Start. Start resolves the
 * Object Explorer service, subscribes to the action context's CurrentContextChanged event and then
 * blocks any further top-level additions. On each context change the first selected node's handler
 * receives every item whose pattern matches that node's context string. Each handler is
 * remembered, so it is filled only once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Devart.DbForge;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using MenuItems;
namespace MenuHandling
{
	internal class ObjectExplorerMenuHandler : IObjectExplorerMenuHandler
	{
		/// <summary>
		/// Top-level items in registration order, scanned on every context change; the list is
		/// fixed once started is true.
		/// </summary>
		private List<ObjectExplorerMenuItem> menuItems = new List<ObjectExplorerMenuItem>();

		/// <summary>
		/// Handlers that already received items, checked with List.Contains so that returning to a
		/// node served by the same handler does not add duplicate children.
		/// </summary>
		private List<IMenuHandler> handledMenuHandlers = new List<IMenuHandler>();

		/// <summary>
		/// Set only after Start has wired up the event, so if a reflection step in Start throws,
		/// top-level additions stay allowed.
		/// </summary>
		private bool started;

		private IObjectExplorerService objectExplorerService;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDbExplorerMenuItem AddMenuItem(object command, NodeType nodeType)
		{
			if (started)
			{
				throw new ArgumentException("Cannot add item while add-in is started.");
			}
			// The command is cast to Devart.Shell.ICommand, so any other object type throws
			// InvalidCastException before anything is stored.
			ObjectExplorerMenuItem menuItem = new ObjectExplorerMenuItem((Devart.Shell.ICommand)command, nodeType);
			menuItems.Add(menuItem);
			return menuItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDbExplorerMenuItem AddSubMenuItem(IDbExplorerMenuItem parent, object subCommand)
		{
			// The parent must be an item created by this handler, or the cast throws; sub-items
			// carry no started check and can still be added after Start.
			return ((ObjectExplorerMenuItem)parent).AddCommandItem((Devart.Shell.ICommand)subCommand);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDbExplorerMenuItem AddMenuItem(string text, Image image, NodeType nodeType, EventHandler handler)
		{
			if (started)
			{
				throw new ArgumentException("Cannot add item while add-in is started.");
			}
			ObjectExplorerMenuItem menuItem = new ObjectExplorerMenuItem(text, image, nodeType, handler);
			menuItems.Add(menuItem);
			return menuItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDbExplorerMenuItem AddSubMenuItem(IDbExplorerMenuItem parent, string text, Image image, EventHandler handler)
		{
			return ((ObjectExplorerMenuItem)parent).AddItem(text, image, handler);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddSeparator(IDbExplorerMenuItem parent)
		{
			((ObjectExplorerMenuItem)parent).AddSeparator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveSubMenuItems(IDbExplorerMenuItem parent)
		{
			((ObjectExplorerMenuItem)parent).ClearItems();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			// The service is stored before the event is hooked because OnCurrentContextChanged
			// reads it.
			objectExplorerService = ServiceManager.GetService<Devart.DbForge.Integration.IIntegratedServiceProvider>().GetService<IObjectExplorerService>();
			// The context-service type is resolved by name with throwOnError true, so a missing
			// type throws instead of returning null.
			Type type = AddinUtils.GetAssembly("Microsoft.SqlServer.Management.SDK.SqlStudio", false).GetType("Microsoft.SqlServer.Management.IContextService", true);
			Devart.DbForge.ReflectionUtils.AddEventHandler(Devart.DbForge.ReflectionUtils.Get<object>(objectExplorerService.GetService(type), "ActionContext"), "CurrentContextChanged", new EventHandler(OnCurrentContextChanged));
			started = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCurrentContextChanged(object sender, EventArgs e)
		{
			// Only the first selected node is considered; with no selection the event is ignored.
			objectExplorerService.GetSelectedNodes(out int selectedCount, out INodeInformation[] arrNodes);
			if (selectedCount <= 0)
			{
				return;
			}
			INodeInformation nodeInformation = arrNodes[0];
			// Nodes that do not supply an IMenuHandler are skipped and not recorded.
			IMenuHandler menuHandler = nodeInformation.GetService(typeof(IMenuHandler)) as IMenuHandler;
			if (menuHandler != null && !handledMenuHandlers.Contains(menuHandler))
			{
				// AddChild is looked up by name on the handler's runtime type because it is
				// invoked through reflection.
				MethodInfo method = menuHandler.GetType().GetMethod("AddChild");
				for (int i = 0; i < menuItems.Count; i++)
				{
					// IsMatch looks for a match anywhere in the string unless the pattern is
					// anchored, so an unanchored pattern "Table" also matches a context containing
					// "TableType".
					Regex regex = new Regex(menuItems[i].GetPattern());
					if (regex.IsMatch(nodeInformation.Context))
					{
						method.Invoke(menuHandler, new object[2]
						{
							string.Empty,
							menuItems[i]
						});
					}
				}
				// The handler is recorded even when no pattern matched, so it will not be checked
				// again later.
				handledMenuHandlers.Add(menuHandler);
			}
		}
	}
}
