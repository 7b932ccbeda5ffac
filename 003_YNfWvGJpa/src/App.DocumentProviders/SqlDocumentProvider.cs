/*
 * Opens SQL editor documents in the Management Studio shell and binds them to a connection. New
 * scripts and opened files both go through ScriptFactory with OpenFileMode forced to
 * OpenAsNewFile, and the previous mode is restored in a finally block. The resulting document is
 * then found by the DTE active document's full name or by the given file name.
 * FindDocumentWithConnection sets the connection either on the document itself, when it supports
 * connections, or on a window-frame view wrapped around the open frame. Inserting text relies on
 * the freshly created script being the DTE active document.
 */
using System;
using System.IO;
using System.Reflection;
using Devart.DbForge;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace App.DocumentProviders
{
	internal class SqlDocumentProvider : IOpenDocumentProvider
	{
		private DTE2 GetDte()
		{
			return ServiceManager.GetService<IIntegratedServiceProvider>().GetService<DTE2>();
		}

		/// <summary>
		/// Opens a new script holding the text from GetAlterText(null, null).
		/// </summary>
		public void OpenSqlDocument(IDbObject dbObject, string connectionString, Guid providerGuid, string database)
		{
			OpenSqlDocument(dbObject.GetAlterText(null, null), connectionString, providerGuid, database);
		}

		public void OpenSqlDocument(string text, string connectionString, Guid providerGuid)
		{
			OpenSqlDocument(text, connectionString, providerGuid, null);
		}

		public void OpenSqlDocument(string text, string connectionString, Guid providerGuid, string database)
		{
			// The new script becomes the active document, which is why the text goes in through
			// ActiveDocument right after. Collapse-to-end leaves the caret after the inserted
			// text.
			CreateBlankScript(ScriptType.Default, connectionString, database);
			Document activeDocument = GetDte().ActiveDocument;
			if (activeDocument != null)
			{
				(activeDocument.Selection as TextSelection).Insert(text, (int)vsInsertFlags.vsInsertFlagsCollapseToEnd);
			}
		}

		/// <summary>
		/// Case-insensitive: an empty extension or .sql gives a SQL script, .xml gives XML, and
		/// anything else gives plain text. Example: ".SQL" lowercases to ".sql" and yields Default.
		/// </summary>
		private ScriptType GetScriptType(string extension)
		{
			switch (extension.ToLowerInvariant())
			{
			case "":
			case ".sql":
				return ScriptType.Default;
			case ".xml":
				return ScriptType.Xml;
			default:
				return ScriptType.PlainText;
			}
		}

		/// <summary>
		/// Returns whatever FindDocument found, or null, whether or not setting the connection
		/// succeeded. Documents without ISupportConnection get the connection through a view over
		/// their open window frame, if one exists. A MissingMethodException shows an upgrade
		/// message to the user.
		/// </summary>
		private IDocument FindDocumentWithConnection(string moniker, string connectionString, string database)
		{
			IDocument document = null;
			try
			{
				document = ServiceManager.Documents.FindDocument(moniker);
				if (document is ISupportConnection supportConnection)
				{
					supportConnection.SetConnection(connectionString, database);
				}
				else
				{
					IWindowFrameView windowFrameView = CreateWindowFrameView(moniker);
					if (windowFrameView != null)
					{
						windowFrameView.SetConnection(connectionString, database);
					}
				}
			}
			catch (MissingMethodException)
			{
				ServiceManager.Messages.ShowError(ServiceManager.MainWindow, "An error occurred while opening the document. In order to resolve this, please upgrade Microsoft Management Studio.\r\n              You can view details at https://connect.microsoft.com/SQLServer/feedback/details/2925257");
			}
			catch (TargetInvocationException)
			{
			}
			return document;
		}

		/// <summary>
		/// Returns null unless a window frame is open for the moniker; the view created around that
		/// frame is initialized before it is returned.
		/// </summary>
		private IWindowFrameView CreateWindowFrameView(string moniker)
		{
			IIntegratedServiceProvider service = ServiceManager.GetService<IIntegratedServiceProvider>();
			IWindowFrameView result = null;
			VsShellUtilities.IsDocumentOpen(service, moniker, Guid.Empty, out var _, out var _, out var windowFrame);
			if (windowFrame != null)
			{
				result = ServiceManager.GetService<IWindowFrameFactory>().CreateWindowFrameView(new Guid("1D282C42-65AE-4F23-AED5-1F8EF8C7F1C2"));
				result.Initialize(windowFrame);
			}
			return result;
		}

		private IDocument CreateBlankScript(ScriptType scriptType, string connectionString, string database)
		{
			// The global open mode is switched only for the creation call and restored in finally,
			// so later ScriptFactory users keep their mode even if creation throws.
			OpenFileModeEnum openFileMode = ScriptFactory.OpenFileMode;
			ScriptFactory.OpenFileMode = OpenFileModeEnum.OpenAsNewFile;
			try
			{
				ScriptFactory.CreateNewBlankScript(scriptType);
			}
			finally
			{
				ScriptFactory.OpenFileMode = openFileMode;
			}
			// The created script is taken to be the active document; its FullName is the moniker
			// used for lookup.
			string fullName = GetDte().ActiveDocument.FullName;
			// Only SQL scripts get a connection; XML and plain-text documents are just looked up.
			if (scriptType != ScriptType.Default)
			{
				return ServiceManager.Documents.FindDocument(fullName);
			}
			return FindDocumentWithConnection(fullName, connectionString, database);
		}

		public IDocument OpenBlankDocument(string extension, string connectionString, Guid providerGuid, string database)
		{
			return CreateBlankScript(GetScriptType(extension), connectionString, database);
		}

		/// <summary>
		/// Opens an existing file by linking it into the external-files project, so the file itself
		/// is opened rather than copied. The file path then serves as the moniker for finding the
		/// document.
		/// </summary>
		public IDocument OpenDocumentFromFile(string fileName, string connectionString, Guid providerGuid, string database)
		{
			OpenFileModeEnum openFileMode = ScriptFactory.OpenFileMode;
			ScriptFactory.OpenFileMode = OpenFileModeEnum.OpenAsNewFile;
			try
			{
				VsExternalFilesManager.GetExternalFilesProject(out var pProject);
				string extension = Path.GetExtension(fileName);
				string text = Path.GetFileNameWithoutExtension(fileName);
				// text is overwritten with an item name not yet used under the project root.
				pProject.GenerateUniqueItemName(Microsoft.VisualStudio.VSConstants.VSITEMID_ROOT, extension, text, out text);
				VSADDRESULT[] pResult = new VSADDRESULT[1];
				pProject.AddItem(Microsoft.VisualStudio.VSConstants.VSITEMID_ROOT, VSADDITEMOPERATION.VSADDITEMOP_LINKTOFILE, text, 1u, new string[1] { fileName }, IntPtr.Zero, pResult);
			}
			finally
			{
				ScriptFactory.OpenFileMode = openFileMode;
			}
			return FindDocumentWithConnection(fileName, connectionString, database);
		}
	}
}
