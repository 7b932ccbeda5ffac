using System;
using System.Collections.Generic;
using System.IO;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// The add-in's documents shown in the host's document well, found by moniker, created by the registered factories.
	/// </summary>
	public class Dev10DocumentService : IDocumentService, IDocumentWindowFactory
	{
		// Found by their monikers as they are now: a new object's document has its moniker once it has its object.
		private readonly List<IDocument> documents = new List<IDocument>();
		private readonly Dictionary<Guid, IDocumentFactory> documentFactories = new Dictionary<Guid, IDocumentFactory>();

		public event DocumentSavedHandler DocumentSaved;

		public IEnumerable<IDocument> Documents => documents;

		public void AddDocument(IDocument document)
		{
			// A document already in the list is not added twice, so CreateDocument can add what a
			// factory returns even if it is listed already.
			if (!documents.Contains(document))
				documents.Add(document);
		}

		public void RemoveDocument(IDocument document)
		{
			documents.Remove(document);
		}

		public IDocument FindDocument(string moniker)
		{
			// A null moniker finds nothing. Monikers compare ordinally ignoring case, so "A.sql"
			// and "a.sql" name the same document.
			return moniker == null ? null : documents.Find(document => string.Equals(document.Moniker, moniker, StringComparison.OrdinalIgnoreCase));
		}

		public bool IsFileDocument(string moniker)
		{
			// Invalid path characters are checked first, so the Path and File calls never see
			// them. A rooted path counts as a file even if it does not exist yet; a relative one
			// counts only if the file exists.
			return !string.IsNullOrEmpty(moniker) && moniker.IndexOfAny(Path.GetInvalidPathChars()) < 0 && (Path.IsPathRooted(moniker) || File.Exists(moniker));
		}

		public void RegisterDocumentFactory(Guid factoryId, IDocumentFactory factory)
		{
			documentFactories[factoryId] = factory;
		}

		public IDocument CreateDocument(string moniker, string view, Guid factoryId, bool createNew, IHierarchy hierarchy, INode item, IPropertyProvider docData)
		{
			List<IDocumentFactory> factories = new List<IDocumentFactory>();
			IDocumentFactory registered;
			// Guid.Empty tries every registered factory, and the first that returns a document
			// wins. An unregistered id tries none and returns null.
			if (factoryId == Guid.Empty)
				factories.AddRange(documentFactories.Values);
			else if (documentFactories.TryGetValue(factoryId, out registered))
				factories.Add(registered);
			foreach (IDocumentFactory factory in factories)
			{
				// The view is passed by reference, so a factory may change it for the next
				// factory. Without docData, each factory is given its own from CreateDocData.
				IDocument document = factory.CreateDocument(moniker, ref view, createNew, null, hierarchy, item, docData ?? factory.CreateDocData());
				if (document != null)
				{
					AddDocument(document);
					// Only an existing document that has no window gets one here. A new document
					// without a window is returned without being shown.
					if (document.Window == null && !createNew)
						ServiceManager.Windows.CreateDocumentWindow(document);
					document.Window?.Activate();
					return document;
				}
			}
			return null;
		}

		/// <summary>
		/// Shows <paramref name="document"/> in a window frame of the host's document well.
		/// </summary>
		public IDocumentWindow CreateDocumentWindow(IDocument document)
		{
			IVsUIShell uiShell = (IVsUIShell)ServiceManager.GetService<IIntegratedServiceProvider>().GetService<SVsUIShell>();
			FrameDocumentWindow window = new FrameDocumentWindow(document) { TopLevel = false, FormBorderStyle = System.Windows.Forms.FormBorderStyle.None, Visible = true };
			Guid empty = Guid.Empty, slot = Guid.NewGuid();
			// A new slot guid on each call means no two windows share a frame. A failing HRESULT
			// throws before Frame is used.
			Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(uiShell.CreateToolWindow((uint)__VSCREATETOOLWIN.CTW_fInitNew, 0, window, ref empty, ref slot, ref empty, null, window.Text, new int[1], out window.Frame));
			window.Frame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, VSFRAMEMODE.VSFM_MdiChild);
			window.Frame.SetProperty((int)__VSFPROPID.VSFPROPID_ViewHelper, window);
			// Closing the form takes the document out of the list, so FindDocument no longer finds
			// it.
			window.FormClosed += (sender, e) => RemoveDocument(document);
			if (document is Devart.Shell.Common.Document.Document shellDocument)
				shellDocument.Window = window;
			return window;
		}

		/// <summary>
		/// A document window inside a host window frame: shown, activated and closed through the frame; the active window
		/// while its frame's tab is the one shown.
		/// </summary>
		private class FrameDocumentWindow : Devart.Shell.Controls.DocumentWindow, IDocumentWindow, IVsWindowFrameNotify
		{
			public IVsWindowFrame Frame;

			public FrameDocumentWindow(IDocument document) : base(document)
			{
			}

			void IWindow.Activate()
			{
				Frame.Show();
				OnActivated(EventArgs.Empty);
			}

			void IWindow.ShowNoActivate()
			{
				Frame.ShowNoActivate();
			}

			bool IWindow.Close()
			{
				Close();
				// True only when the frame closes with S_OK; it is closed without saving.
				return Frame.CloseFrame((uint)__FRAMECLOSE.FRAMECLOSE_NoSave) == 0;
			}

			/// <summary>
			/// The frame's tab was shown (this window is activated) or another tab was (this window is no longer the active one).
			/// </summary>
			public int OnShow(int show)
			{
				if (show == (int)__FRAMESHOW.FRAMESHOW_TabActivated)
					OnActivated(EventArgs.Empty);
				else if (show == (int)__FRAMESHOW.FRAMESHOW_TabDeactivated && ServiceManager.Windows.ActiveWindow == this)
					ServiceManager.Windows.OnWindowActivated(null);
				else if (show == (int)__FRAMESHOW.FRAMESHOW_WinClosed && !IsDisposed)
					Close();
				return 0;
			}

			/// <summary>
			/// The frame's tab shows the window's caption: the document's name as it goes, with an asterisk while it is modified.
			/// </summary>
			protected override void OnTextChanged(EventArgs e)
			{
				base.OnTextChanged(e);
				// Frame is still null while the form is built, before CreateToolWindow sets it.
				Frame?.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, Text);
			}

			public int OnMove()
			{
				return 0;
			}

			public int OnSize()
			{
				return 0;
			}

			public int OnDockableChange(int dockable)
			{
				return 0;
			}
		}

		public bool SaveDocument(IDocument document, SaveOptions options)
		{
			ISavable savable = document as ISavable;
			if (savable == null)
				return false;
			savable.Save();
			// Raised only after Save returns, so a Save that throws raises no event.
			DocumentSaved?.Invoke(document, document.Moniker);
			return true;
		}

		public bool CloseDocument(IDocument document, SaveOptions options)
		{
			// CloseIfSaved refuses a modified document. A document without a window counts as
			// closed.
			if (options == SaveOptions.CloseIfSaved && (document as ISavable)?.Modified == true)
				return false;
			return document.Window == null || document.Window.Close();
		}
	}

	/// <summary>
	/// Views over the host's own window frames.
	/// </summary>
	public class WindowFrameFactory : IWindowFrameFactory
	{
		/// <summary>
		/// The view that sets the connection of a host SQL editor frame.
		/// </summary>
		public static readonly Guid SqlEditorFrameViewId = new Guid("1D282C42-65AE-4F23-AED5-1F8EF8C7F1C2");

		public IWindowFrameView CreateWindowFrameView(Guid viewId)
		{
			if (viewId != SqlEditorFrameViewId)
				throw new ArgumentException("Unknown window frame view: " + viewId, "viewId");
			return new SqlEditorFrameView();
		}

		private class SqlEditorFrameView : IWindowFrameView
		{
			private IVsWindowFrame frame;

			public void Initialize(IVsWindowFrame windowFrame)
			{
				frame = windowFrame;
			}

			public void SetConnection(string connectionString, string database)
			{
				object view;
				// A view that is null or not ISupportConnection is left as it is.
				frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out view);
				(view as ISupportConnection)?.SetConnection(connectionString, database);
			}
		}
	}
}
