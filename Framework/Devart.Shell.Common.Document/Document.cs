using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Devart.Shell.Documents;

namespace Devart.Shell.Common.Document
{
	/// <summary>
	/// A view of a document: its name, caption, the context of its commands and shortcuts, its image and the control that shows it.
	/// </summary>
	public class DocumentView : IDocumentView
	{
		public DocumentView(string name, string caption, string uiContext, string shortcutContext, int imageId, bool visible = true)
		{
			Name = name;
			Caption = caption;
			UIContext = uiContext;
			ShortcutContext = shortcutContext;
			ImageId = imageId;
			Visible = visible;
		}

		public string Name { get; }

		public string Caption { get; set; }

		public string UIContext { get; set; }

		public string ShortcutContext { get; set; }

		public int ImageId { get; set; }

		public object Control { get; set; }

		public bool Visible { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// The base of the shell's documents: views, modified state, loading, errors with markers, commands answered by
	/// handlers registered by name, named properties.
	/// </summary>
	public abstract class Document : IDocument, ISavable, IPropertyProvider, ICommandTarget, IErrorProvider, IDisposable
	{
		private class CommandHandlers
		{
			public CommandHandler Invoke;
			public CommandHandler Update;
		}

		private readonly Dictionary<string, CommandHandlers> commandHandlers = new Dictionary<string, CommandHandlers>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		private readonly List<IError> markers = new List<IError>();
		private IDocumentWindow window;
		private bool modified;
		private int loadingCount;
		protected readonly IIocContainer container;
		protected readonly IHierarchy hierarchy;
		protected string initialView;

		protected Document(IIocContainer container, IHierarchy hierarchy, INode item, string initialView)
		{
			this.container = container;
			this.hierarchy = hierarchy;
			Item = item;
			this.initialView = initialView;
		}

		public INode Item { get; }

		public string InitialView => initialView;

		public DocumentViewCollection Views { get; } = new DocumentViewCollection();

		public abstract string Moniker { get; }

		public string Name { get; set; }

		public int ImageId { get; set; }

		/// <summary>
		/// Whether the document shows something not yet in the database or on disk.
		/// </summary>
		public bool IsNew { get; set; }

		public virtual IDocumentWindow Window
		{
			get { return window; }
			set { window = value; }
		}

		public virtual bool Modified => modified;

		public virtual void SetModified(bool modified)
		{
			this.modified = modified;
			// The window's caption shows the modified mark.
			Window?.OnDocumentStateChanged();
		}

		public bool IsLoading => loadingCount > 0;

		public void BeginLoading()
		{
			loadingCount++;
		}

		public void EndLoading()
		{
			if (loadingCount > 0)
				loadingCount--;
		}

		public string ShortcutContext => (Window?.ActiveView as DocumentView)?.ShortcutContext;

		/// <summary>
		/// The errors shown as markers in the text of this document.
		/// </summary>
		public IList<IError> ErrorMarkers => markers;

		public void RegisterView(IDocumentView view)
		{
			Views.Add(view);
		}

		/// <summary>
		/// Creates the control of <paramref name="view"/> if it has none yet.
		/// </summary>
		protected internal virtual void CreateViewControl(IDocumentView view)
		{
		}

		/// <summary>
		/// Makes <paramref name="view"/> visible and opens it in the document's window.
		/// </summary>
		public void OpenView(IDocumentView view)
		{
			if (view == null)
				return;
			view.Visible = true;
			CreateViewControl(view);
			Window?.OpenView(view);
		}

		public virtual void OnActivate()
		{
			if (Window?.ActiveView != null)
				CreateViewControl(Window.ActiveView);
		}

		public virtual void OnActiveViewChanging(IDocumentView view, ref bool cancel)
		{
		}

		public virtual void OnActiveViewChanged(IDocumentView view)
		{
			CreateViewControl(view);
		}

		/// <summary>
		/// The name of the view that shows the logical view <paramref name="viewName"/> (Code, Design...).
		/// </summary>
		public virtual string MapLogicalView(string viewName)
		{
			return Views[viewName] != null ? viewName : string.Empty;
		}

		public virtual void OnClosing(ref SaveOptions saveOptions)
		{
		}

		public virtual bool CanUndo => false;

		public virtual bool CanRedo => false;

		public virtual void Undo()
		{
		}

		public virtual void Redo()
		{
		}

		public virtual void Save()
		{
			SetModified(false);
		}

		/// <summary>
		/// Writes a file through <paramref name="write"/> in <paramref name="encoding"/>.
		/// </summary>
		protected void SaveText(string fileName, Action<TextWriter> write, Encoding encoding)
		{
			using (StreamWriter writer = new StreamWriter(fileName, false, encoding ?? Encoding.UTF8))
				write(writer);
		}

		#region Errors

		/// <summary>
		/// Adds an error of this document to the error list and marks it in the text.
		/// </summary>
		public IError AddError(ErrorCategory category, string description, string moniker, TextSpan span)
		{
			IError error = new Error(this, category, description, moniker, span);
			ServiceManager.TryGetService<IErrorListService>()?.Add(error);
			CreateErrorMarker(error);
			return error;
		}

		IError IErrorProvider.AddError(ErrorCategory category, string description, string moniker, object value)
		{
			return AddError(category, description, moniker, (TextSpan)value);
		}

		public virtual void CreateErrorMarker(IError error)
		{
			CreateErrorMarker(error, null);
		}

		protected void CreateErrorMarker(IError error, ITextEditor editor)
		{
			if (!markers.Contains(error))
				markers.Add(error);
		}

		public virtual bool CanNavigate(IError error)
		{
			return error != null && Common.Utils.MiscUtils.CompareMonikers(Moniker, error.Moniker);
		}

		/// <summary>
		/// Shows the view with the text and puts the caret where the error is.
		/// </summary>
		public virtual void NavigateToError(IError error)
		{
			IDocumentView view = Views["Code"];
			if (view == null)
				return;
			if (Window != null)
			{
				Window.ActiveView = view;
				Window.Activate();
			}
			if (view.Control is ITextEditor editor && error.Span != null)
				editor.CaretPosition = new Point(Math.Max(0, error.Span.StartColumn - 1), Math.Max(0, error.Span.StartLine - 1));
		}

		public virtual void OnRemoveError(IError error)
		{
			markers.Remove(error);
		}

		#endregion

		#region Commands

		/// <summary>
		/// Answers the command <paramref name="commandName"/> of <paramref name="commandGroup"/> with <paramref name="invoke"/>
		/// and updates its state with <paramref name="update"/>.
		/// </summary>
		public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update)
		{
			commandHandlers[commandGroup + "." + commandName] = new CommandHandlers { Invoke = invoke, Update = update };
		}

		private CommandStatus Run(ICommand command, object instance, bool invoke)
		{
			CommandHandlers handlers;
			if (command == null || !commandHandlers.TryGetValue(command.Category + "." + command.Name, out handlers))
				return CommandStatus.Unsupported;
			CommandHandler handler = invoke ? handlers.Invoke : handlers.Update;
			if (handler == null)
				return invoke ? CommandStatus.Unsupported : CommandStatus.Supported;
			CommandStatus status = CommandStatus.Supported;
			handler(command, ref status, instance);
			return status;
		}

		public virtual CommandStatus UpdateCommand(ICommand command, object instance)
		{
			return Run(command, instance, false);
		}

		public virtual CommandStatus InvokeCommand(ICommand command, object instance)
		{
			return Run(command, instance, true);
		}

		#endregion

		#region Properties

		public virtual bool IsPropertySupported(string propertyName)
		{
			return properties.ContainsKey(propertyName);
		}

		public virtual object GetProperty(string propertyName)
		{
			object value;
			return properties.TryGetValue(propertyName, out value) ? value : null;
		}

		public virtual void SetProperty(string propertyName, object value)
		{
			properties[propertyName] = value;
		}

		#endregion

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
				return;
			ServiceManager.TryGetService<IErrorListService>()?.RemoveErrors(this);
			foreach (IDocumentView view in Views)
				(view.Control as IDisposable)?.Dispose();
		}
	}
}
