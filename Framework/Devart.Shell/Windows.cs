using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// The help topics that fit where the user is.
	/// </summary>
	public interface IHelpContext
	{
		IList<HelpKeyword> Keywords { get; }
	}

	public class HelpContext : IHelpContext
	{
		public IList<HelpKeyword> Keywords { get; } = new List<HelpKeyword>();
	}

	public interface IWindow
	{
		string Caption { get; set; }

		bool Visible { get; set; }

		IHelpContext HelpContext { get; set; }

		void Activate();

		void ShowNoActivate();

		bool Close();
	}

	/// <summary>
	/// A tool window of the shell hosting a control.
	/// </summary>
	public interface IToolWindow : IWindow
	{
		Control HostedControl { get; }

		bool IsControlCreated { get; }
	}

	/// <summary>
	/// The windows of the shell: its tool windows, the active window, the modal mode.
	/// </summary>
	public interface IWindowService
	{
		/// <summary>
		/// Raised when a window of the shell becomes active.
		/// </summary>
		event Action<IWindow> WindowActivated;

		IWindow ActiveWindow { get; }

		/// <summary>
		/// The owner of modal dialogs.
		/// </summary>
		IWin32Window DialogOwner { get; }

		bool IsModal { get; }

		IToolWindow FindToolWindow(Guid id);

		void EnterModalMode(IntPtr owner);

		void LeaveModalMode();

		/// <summary>
		/// Creates the window that shows <paramref name="document"/>.
		/// </summary>
		IDocumentWindow CreateDocumentWindow(IDocument document);

		/// <summary>
		/// Makes <paramref name="window"/> the active window and raises <see cref="WindowActivated"/>.
		/// </summary>
		void OnWindowActivated(IWindow window);
	}

	/// <summary>
	/// Ids of the host's own tool windows.
	/// </summary>
	public static class ShellToolWindows
	{
		public static readonly Guid PropertyBrowser = new Guid("EEFA5220-E298-11D0-8F78-00A0C9110057");
	}

	/// <summary>
	/// A node of a hierarchy (a tree of the shell).
	/// </summary>
	public interface INode
	{
		int IconIndex { get; }
	}

	public interface IHierarchy
	{
		/// <summary>True while the tree reads its nodes anew.</summary>
		bool IsRefreshing { get; }

		/// <summary>
		/// Drops <paramref name="dbObject"/> on its server and takes it out of the tree; <paramref name="notify"/> tells the open editors.
		/// </summary>
		void DeleteObject(Devart.DbForge.IDbObject dbObject, bool notify);
	}

	public interface IHierarchyWindow : IWindow
	{
	}

	public delegate void BrowseObjectChangedEventHandler(ICollection selectedObjects, ICollection previousObjects);

	public interface IPropertyBrowserService
	{
		bool AllowShowDescription { get; set; }

		object SelectedObject { get; set; }

		ICollection SelectedObjects { get; set; }

		IWindow Window { get; }

		event BrowseObjectChangedEventHandler SelectionChanged;

		void ClearSelectedObject();

		void UpdateSelectedObject(bool force);
	}
}

namespace Devart.Shell
{
	/// <summary>
	/// Asks whether a component may be listed in the Properties window.
	/// </summary>
	public class SelectableListFilterEventArgs : EventArgs
	{
		public SelectableListFilterEventArgs(System.ComponentModel.Design.IDesignerHost designerHost, System.ComponentModel.IComponent component, string typeName)
		{
			DesignerHost = designerHost;
			Component = component;
			TypeName = typeName;
			Display = true;
		}

		public System.ComponentModel.Design.IDesignerHost DesignerHost { get; }

		public System.ComponentModel.IComponent Component { get; }

		public string TypeName { get; }

		public bool Display { get; set; }
	}
}
