using System;
using System.Globalization;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// A service that is told when it is created and when the shell closes.
	/// </summary>
	public interface IService
	{
		void Load();

		void Unload();
	}

	public interface IFeatureService
	{
		bool IsAvailable(string feature);
	}

	public enum MessageIcon
	{
		None,
		Information,
		Question,
		Warning,
		Error
	}

	/// <summary>
	/// Messages to the user; each returns what the user chose. A message text with arguments is a format string.
	/// </summary>
	public interface IMessageService
	{
		string DefaultCaption { get; }

		void ShowError(IWin32Window owner, string message);

		void ShowError(IWin32Window owner, string format, params object[] args);

		void ShowError(IWin32Window owner, Exception exception);

		void ShowWarning(IWin32Window owner, string format, params object[] args);

		void ShowInformation(IWin32Window owner, string format, params object[] args);

		bool AskQuestion(IWin32Window owner, string format, params object[] args);

		/// <summary>
		/// Shows <paramref name="text"/> with the given buttons; returns the index of the button pressed
		/// (<paramref name="cancelButton"/> when the user closes the message).
		/// </summary>
		int ShowMessage(IWin32Window owner, string text, string caption, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon);

		int ShowMessage(IWin32Window owner, string text, string caption, string helpKeyword, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon);

		int ShowMessage(IWin32Window owner, string text, string caption, string helpKeyword, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon, string checkText, ref bool isChecked);
	}

	public enum IdeType
	{
		SSMS,
		SSMS2014,
		UniversalShell
	}

	/// <summary>
	/// The program that hosts the shell.
	/// </summary>
	public interface IShell
	{
		IdeType IdeType { get; }

		object InitParameters { get; }

		IWin32Window MainWindow { get; }

		/// <summary>
		/// The language of the user interface.
		/// </summary>
		CultureInfo LocaleInfo { get; }
	}

	public delegate void DocumentSavedHandler(IDocument document, string fileName);

	/// <summary>
	/// The documents of the shell: found by moniker, created by the registered factories, saved and closed.
	/// </summary>
	public interface IDocumentService
	{
		/// <summary>
		/// Raised after a document was saved.
		/// </summary>
		event DocumentSavedHandler DocumentSaved;

		/// <summary>
		/// The documents open now.
		/// </summary>
		System.Collections.Generic.IEnumerable<IDocument> Documents { get; }

		IDocument FindDocument(string moniker);

		/// <summary>
		/// Whether <paramref name="moniker"/> names a file (a database object's moniker does not).
		/// </summary>
		bool IsFileDocument(string moniker);

		void RegisterDocumentFactory(Guid factoryId, IDocumentFactory factory);

		/// <summary>
		/// Creates a document with the factory <paramref name="factoryId"/> (with the first registered factory that takes the moniker when empty)
		/// and shows it; a new one (<paramref name="createNew"/>) is shown by the caller once it has what it shows.
		/// </summary>
		IDocument CreateDocument(string moniker, string view, Guid factoryId, bool createNew, IHierarchy hierarchy, INode item, IPropertyProvider docData);

		/// <summary>
		/// Saves <paramref name="document"/> and raises <see cref="DocumentSaved"/>; returns whether it was saved.
		/// </summary>
		bool SaveDocument(IDocument document, SaveOptions options);

		/// <summary>
		/// Closes the window of <paramref name="document"/>; with <see cref="SaveOptions.CloseIfSaved"/> only when it is not modified.
		/// </summary>
		bool CloseDocument(IDocument document, SaveOptions options);
	}
}
