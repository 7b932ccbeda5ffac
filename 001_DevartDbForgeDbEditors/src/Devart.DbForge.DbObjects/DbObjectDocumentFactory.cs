/*
 * Opens editor documents for database objects named by a moniker, and creates the document data
 * they share. For a moniker that is not a file, CreateDocument splits it into parts, reuses an
 * unpinned document of the same container type unless the open is modal, and looks up the
 * connection by name. When createNew is false, it loads the object through that connection and
 * attaches it to the document. File monikers, and cases with nothing to reuse, get a fresh
 * document from the subclass's InternalCreateDocument.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

using Devart.Shell;
using Devart.Shell.Interfaces;
using Devart.Shell.Debugger;
using Devart.DbForge.Utils;

namespace Devart.DbForge.DbObjects
{
	public abstract class DbObjectDocumentFactory : IDocumentFactory
	{
		#region IDocumentFactory Members

		public abstract Guid Provider { get; }

		public abstract Type EditorType { get; }

		protected abstract IDocument InternalCreateDocument(IHierarchy hierarchy, INode item, string view);

		#region IDocumentFactory implementation

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IPropertyProvider CreateDocData()
		{
			return new BaseDocData { Provider = Provider };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDocument CreateDocument(string moniker, ref string view, bool createNew, Encoding encoding,
			IHierarchy hierarchy, INode item, IPropertyProvider docData)
		{
			// Passes isModal as false, so this path may reuse an unpinned document.
			return CreateDocument(moniker, ref view, createNew, encoding, hierarchy, item, docData, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDocument CreateDocument(string moniker, ref string view, bool createNew, Encoding encoding,
			IHierarchy hierarchy, INode item, IPropertyProvider docData, bool isModal)
		{
			IDocument document = null;
			if (!ServiceManager.Documents.IsFileDocument(moniker))
			{
				ISchemaObjectNameConverter converter = ServiceManager.GetContainer(Provider).Resolve<ISchemaObjectNameConverter>();
				// The code reads ids[0] as the container type, ids[1] as the object type and
				// ids[2] as the connection name; a moniker that cannot be split yields null.
				string[] ids = DocumentUtils.SplitMoniker(moniker, converter.IdentQuoteBegin, converter.IdentQuoteEnd);
				if (ids == null)
					return null;

				string containerType = ids[0];
				// A modal open always gets its own document; any other open tries to take over an
				// unpinned one first.
				if (!isModal)
				{
					document = DocumentUtils.FindUnpinnedObjectDocument(containerType);
					if (document != null)
					{  // found
						// A reused document whose object is still running can only be taken over
						// while the debugger is debugging this moniker; otherwise the open fails
						// with a message.
						if (((IDbObjectDocument)document).IsRunning && !IsDebuggingObject(moniker))
						{
							throw new MessageException(DbErrorsRes.ErrorProcedureIsRunning);
						}
					}
				}

				IDataConnection materialCon = null;
				foreach (IDataConnection dc in ServiceManager.GetService<IDataConnectionService>())
				{
					// Connection names match without regard to case, and the first match wins; if
					// none matches, CreateDocument returns null.
					if (string.Compare(dc.Name, ids[2], true) == 0)
					{
						materialCon = dc;
						break;
					}
				}

				if (materialCon == null)
					return null;

				if (!createNew)
				{
					ServiceManager.Wait.Start();
					try
					{
						// The object is loaded before any new document is made, so a null object
						// returns null without leaving a new document behind.
						IDbObject obj = materialCon.ConnectionSupport.CreateObjectByType(ids[1], true, false, false, null, containerType);
						if (obj == null)
							return null;

						obj.ObjectState = DbObjectState.Created;
						if (document == null)
						{
							document = InternalCreateDocument(hierarchy, item, view);
						}
						((DbObjectDocument)document).DbObject = obj;
					}
					catch (OperationCanceledException)
					{
						// The object no longer exists (the new document warned of it): the refused document is let go.
						if (document != null && document.Window == null)
							((DbObjectDocument)document).Dispose();
						throw;
					}
					finally
					{
						ServiceManager.Wait.Stop();
					}
				}
			}

			// Reached for file monikers, for createNew opens with nothing to reuse, and after a
			// load that reused or built a document.
			if (document == null)
			{
				document = InternalCreateDocument(hierarchy, item, view);
			}
			return document;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Type GetDocumentType(string moniker)
		{
			return EditorType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDocumentViewSupported(string moniker, string view)
		{
			// Any view name counts as supported, as long as the moniker is not a file.
			if (!ServiceManager.Documents.IsFileDocument(moniker))
				return true;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsDebuggingObject(string moniker)
		{
			// The debugger is asked only when its service is already loaded.
			return ServiceManager.IsServiceLoaded<IDebuggerService>() && ServiceManager.Debugger.IsDocumentDebugging(moniker);
		}

		#endregion

		#endregion
	}
}
