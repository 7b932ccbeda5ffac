using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;

namespace Devart.Shell
{
	/// <summary>
	/// A document of the shell: a moniker, views of it, and its modified state.
	/// </summary>
	public interface IDocument
	{
		string Moniker { get; }

		IDocumentWindow Window { get; }

		DocumentViewCollection Views { get; }

		void SetModified(bool modified);
	}

	/// <summary>
	/// One view of a document (General, Code, Data...), shown by a control.
	/// </summary>
	public interface IDocumentView
	{
		string Name { get; }

		string Caption { get; }

		object Control { get; }

		bool Visible { get; set; }
	}

	/// <summary>
	/// The views of a document by name (null when there is none of that name) and by index.
	/// </summary>
	public class DocumentViewCollection : IEnumerable<IDocumentView>
	{
		private readonly List<IDocumentView> views = new List<IDocumentView>();

		public IDocumentView this[string name] => views.Find(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));

		public IDocumentView this[int index] => views[index];

		public int Count => views.Count;

		public void Add(IDocumentView view)
		{
			views.Remove(this[view.Name]);
			views.Add(view);
		}

		public bool Remove(IDocumentView view)
		{
			return views.Remove(view);
		}

		public IEnumerator<IDocumentView> GetEnumerator()
		{
			return views.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return views.GetEnumerator();
		}
	}

	/// <summary>
	/// The window that shows a document; its active view is the one the user sees.
	/// </summary>
	public interface IDocumentWindow : IWindow
	{
		IDocument Document { get; }

		IDocumentView ActiveView { get; set; }

		/// <summary>
		/// Shows <paramref name="view"/> in the window (a tab of its own).
		/// </summary>
		void OpenView(IDocumentView view);

		/// <summary>
		/// The document's caption or modified state changed: the window shows it again.
		/// </summary>
		void OnDocumentStateChanged();
	}

	/// <summary>
	/// Event data that is one value.
	/// </summary>
	public class EventArgs<T> : EventArgs
	{
		public EventArgs(T value)
		{
			Value = value;
		}

		public T Value { get; }
	}

	/// <summary>
	/// A control that shows a document view: it tells the document when it changed and can keep its state in XML.
	/// </summary>
	public interface IDocumentViewControl
	{
		IDocument Document { get; set; }

		bool Modified { get; set; }

		bool HasDataToSerialize { get; }

		event EventHandler Changed;

		void LoadFromXml(XmlReader reader);

		void SaveToXml(XmlWriter writer, bool saveCopy = false);
	}

	/// <summary>
	/// Creates documents by moniker for the nodes of a hierarchy.
	/// </summary>
	public interface IDocumentFactory
	{
		IPropertyProvider CreateDocData();

		IDocument CreateDocument(string moniker, ref string view, bool createNew, Encoding encoding, IHierarchy hierarchy, INode item, IPropertyProvider docData);

		Type GetDocumentType(string moniker);

		bool IsDocumentViewSupported(string moniker, string view);
	}

	/// <summary>
	/// Marks a document factory with its id and the feature it belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DocumentFactoryAttribute : Attribute
	{
		public DocumentFactoryAttribute(string id)
		{
			Id = new Guid(id);
		}

		public Guid Id { get; }

		public string Feature { get; set; }
	}

	/// <summary>
	/// The file extension whose documents a factory opens.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class DocumentFactoryExtensionAttribute : Attribute
	{
		public string Extension { get; set; }
	}

	public enum SaveOptions
	{
		AutoSave,
		CloseIfSaved,
		PromptSave,
		NoSave
	}

	/// <summary>
	/// Updates or runs a command; sets <paramref name="status"/> to say whether it did.
	/// </summary>
	public delegate void CommandHandler(ICommand sender, ref CommandStatus status, object arg);

	/// <summary>
	/// What answers Cut, Copy and Paste.
	/// </summary>
	public interface IClipboardUser
	{
		bool CanCut { get; }

		bool CanCopy { get; }

		bool CanPaste { get; }

		void Cut();

		void Copy();

		void Paste();
	}

	/// <summary>
	/// What shows its state in the status bar while it is active.
	/// </summary>
	public interface IStatusBarUser
	{
		bool UseStatusBar { get; set; }

		void SetInfo();
	}

	/// <summary>
	/// Where Find and Replace search: the number of items and the text target.
	/// </summary>
	public interface ITextSearchProvider
	{
		int ItemCount { get; }

		ITextSearchProvider NextTarget { get; }

		ITextSearchProvider SearchTarget { get; }
	}

	/// <summary>
	/// A document that can be saved.
	/// </summary>
	public interface ISavable
	{
		bool Modified { get; }

		void Save();
	}

	/// <summary>
	/// Creates the windows that show documents; the host registers it.
	/// </summary>
	public interface IDocumentWindowFactory
	{
		IDocumentWindow CreateDocumentWindow(IDocument document);
	}

	public interface ITextEditSupport
	{
		ITextEditor Editor { get; }
	}

	/// <summary>
	/// The outline (collapsible regions) of a text.
	/// </summary>
	public interface IOutline
	{
	}

	public interface IOutlineSupport
	{
		IOutline Outline { get; }
	}

	public interface IHelpContextProvider
	{
		IHelpContext HelpContext { get; }
	}

	public interface IDialog
	{
		System.Windows.Forms.DialogResult ShowDialog();
	}

	/// <summary>
	/// Something that can be shown at a path (a page, an object, a place in its text).
	/// </summary>
	public interface INavigable
	{
		bool IsPathSupported(NavigationPath path);

		NavigationResult Navigate(NavigationPath path, EventHandler<NavigationResultEventArgs> navigationCompletedAsyncCallback);
	}

	public class NavigationPath
	{
		public NavigationPath(object pathValue)
		{
			PathValue = pathValue;
		}

		public object PathValue { get; }
	}

	public enum NavigationStatus
	{
		Okay,
		Succeeded,
		NotSupported,
		Error
	}

	public class NavigationResult
	{
		public NavigationResult(NavigationStatus status)
		{
			Status = status;
		}

		public NavigationStatus Status { get; }
	}

	public class NavigationResultEventArgs : EventArgs
	{
		public NavigationResultEventArgs(NavigationResult result)
		{
			Result = result;
		}

		public NavigationResult Result { get; }
	}

	/// <summary>
	/// A span of text from a start line and column to an end line and column.
	/// </summary>
	public class TextSpan
	{
		public static readonly TextSpan Empty = new TextSpan();

		public TextSpan()
		{
		}

		public TextSpan(int startLine, int startColumn, int endLine, int endColumn)
		{
			StartLine = startLine;
			StartColumn = startColumn;
			EndLine = endLine;
			EndColumn = endColumn;
		}

		public int StartLine { get; }

		public int StartColumn { get; }

		public int EndLine { get; }

		public int EndColumn { get; }

		public bool IsEmpty => StartLine == EndLine && StartColumn == EndColumn;

		public TextSpan Shift(int lines, int columns)
		{
			return new TextSpan(StartLine + lines, StartColumn + columns, EndLine + lines, EndColumn + columns);
		}

		/// <summary>
		/// The span as a selection rectangle: X is the column, Y the line.
		/// </summary>
		public Rectangle ToRect()
		{
			return Rectangle.FromLTRB(StartColumn, StartLine, EndColumn, EndLine);
		}
	}

}

namespace Devart.Shell.Documents
{
	/// <summary>
	/// A document of SQL text.
	/// </summary>
	public interface ISqlDocument : IDocument
	{
		void NavigateToError(IError error);
	}
}
