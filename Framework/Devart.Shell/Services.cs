using System;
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

	public interface IMessageService
	{
		void ShowError(IWin32Window owner, string message);
	}

	public enum IdeType
	{
		SSMS,
		SSMS2014
	}

	/// <summary>
	/// The program that hosts the shell.
	/// </summary>
	public interface IShell
	{
		IdeType IdeType { get; }

		object InitParameters { get; }

		IWin32Window MainWindow { get; }
	}

	public interface IDocument
	{
		string Moniker { get; }
	}

	public interface IDocumentService
	{
		IDocument FindDocument(string moniker);
	}
}
