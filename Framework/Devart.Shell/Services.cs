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

	public interface IDocumentService
	{
		IDocument FindDocument(string moniker);
	}
}
