using System;
using System.Linq;
using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A window that shows a document: a tab for each visible view, the active view being the selected tab.
	/// </summary>
	public class DocumentWindow : Form, IDocumentWindow, ISelectedObjectsContainer
	{
		private readonly System.Windows.Forms.TabControl tabs = new System.Windows.Forms.TabControl { Dock = DockStyle.Fill };

		public DocumentWindow(IDocument document)
		{
			Document = document;
			Size = new System.Drawing.Size(800, 600);
			Controls.Add(tabs);
			foreach (IDocumentView view in document.Views.Where(v => v.Visible))
				OpenView(view);
			tabs.Selecting += (sender, e) =>
			{
				bool cancel = false;
				(Document as Common.Document.Document)?.OnActiveViewChanging((IDocumentView)e.TabPage?.Tag, ref cancel);
				e.Cancel = cancel;
			};
			tabs.Selected += (sender, e) => ShowActiveView();
			Activated += (sender, e) =>
			{
				ServiceManager.TryGetService<IWindowService>()?.OnWindowActivated(this);
				(Document as Common.Document.Document)?.OnActivate();
			};
			OnDocumentStateChanged();
		}

		public IDocument Document { get; }

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		public IHelpContext HelpContext { get; set; }

		/// <summary>
		/// The object the Properties window shows for this window.
		/// </summary>
		public object SelectedObject { get; set; }

		public IDocumentView ActiveView
		{
			get { return (IDocumentView)tabs.SelectedTab?.Tag; }
			set
			{
				OpenView(value);
				tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == value);
			}
		}

		/// <summary>
		/// Adds a tab for <paramref name="view"/> unless it has one.
		/// </summary>
		public void OpenView(IDocumentView view)
		{
			if (view == null || tabs.TabPages.Cast<TabPage>().Any(p => p.Tag == view))
				return;
			TabPage page = new TabPage(view.Caption ?? view.Name) { Tag = view };
			tabs.TabPages.Add(page);
			if (tabs.TabPages.Count == 1)
				ShowActiveView();
		}

		/// <summary>
		/// Shows the caption of the document, with an asterisk while it is modified.
		/// </summary>
		public void OnDocumentStateChanged()
		{
			string name = (Document as Common.Document.Document)?.Name ?? Document.Moniker;
			Text = (Document as ISavable)?.Modified == true ? name + "*" : name;
		}

		public void ShowNoActivate()
		{
			Show();
		}

		bool IWindow.Close()
		{
			Close();
			return IsDisposed || !Visible;
		}

		private void ShowActiveView()
		{
			TabPage page = tabs.SelectedTab;
			IDocumentView view = (IDocumentView)page?.Tag;
			if (view == null)
				return;
			// The view's control is shown in its tab before the document learns of the change: an editor whose text has errors
			// hides its page then and puts a notice over it, in the page's parent.
			if (view.Control is Control shown)
				shown.Visible = true;
			AddViewControl(page, view);
			(Document as Common.Document.Document)?.OnActiveViewChanged(view);
			// A control the document creates then.
			AddViewControl(page, view);
		}

		private static void AddViewControl(TabPage page, IDocumentView view)
		{
			if (view.Control is Control control && control.Parent != page)
			{
				control.Dock = DockStyle.Fill;
				page.Controls.Add(control);
			}
		}
	}

	/// <summary>
	/// Shows documents in <see cref="DocumentWindow"/>s.
	/// </summary>
	public class DocumentWindowFactory : IDocumentWindowFactory
	{
		public IDocumentWindow CreateDocumentWindow(IDocument document)
		{
			DocumentWindow window = new DocumentWindow(document);
			if (document is Common.Document.Document shellDocument)
				shellDocument.Window = window;
			return window;
		}
	}
}
