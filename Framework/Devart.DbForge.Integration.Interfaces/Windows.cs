/*
 * Contracts through which the add-in puts its views into host tool windows and window frames,
 * gives those views a connection string and database, passes selected objects to the host's
 * property browser and routes host commands. Being interfaces only, they hold no state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace Devart.DbForge.Integration.Interfaces
{
	/// <summary>
	/// A view shown in a tool window created by <see cref="IToolWindowManager"/>.
	/// </summary>
	public interface IAddinView
	{
	}

	public interface ISsmsToolWindow
	{
		void Activate();

		IAddinView GetView();
	}

	public interface IToolWindowManager
	{
		void Initialize(EnvDTE.AddIn addin, EnvDTE80.DTE2 dte);

		ISsmsToolWindow Create(Type type, string guid, string title, Bitmap image);
	}

	/// <summary>
	/// Saves and restores which tool windows are shown.
	/// </summary>
	public interface ILayoutStorage
	{
		void SaveLayout();

		void RestoreLayout();
	}

	public interface IVsPropertyBrowserService
	{
		void UpdateSelectionContainer(IVsWindowFrame windowFrame, ICollection selectedObjects);
	}

	public interface IWindowFrameView
	{
		void Initialize(IVsWindowFrame windowFrame);

		void SetConnection(string connectionString, string database);
	}

	public interface IWindowFrameFactory
	{
		IWindowFrameView CreateWindowFrameView(Guid viewId);
	}

	public interface ISupportConnection
	{
		void SetConnection(string connectionString, string database);
	}

	public interface IVsCommandService
	{
		/// <summary>
		/// Takes the OLE command target's QueryStatus arguments plus two shell command targets, and
		/// returns an int status code as OLE does; Exec below follows the same pattern for running
		/// a command.
		/// </summary>
		int QueryStatus(ref Guid commandGroup, uint commandCount, Microsoft.VisualStudio.OLE.Interop.OLECMD[] commands, IntPtr commandText, Devart.Shell.ICommandTarget target, Devart.Shell.ICommandTarget secondTarget);

		int Exec(ref Guid commandGroup, uint commandId, uint options, IntPtr input, IntPtr output, Devart.Shell.ICommandTarget target, Devart.Shell.ICommandTarget secondTarget);
	}
}
