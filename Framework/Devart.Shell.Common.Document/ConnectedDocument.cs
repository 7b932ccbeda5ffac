using System;
using Devart.DbForge;
using Devart.Shell.Controls;
using Devart.Shell.Debugger;

namespace Devart.Shell.Common.Document
{
	/// <summary>
	/// A document connected to a database: its text is shown by a code editor in the Code view, its changes mark it modified.
	/// </summary>
	public class ConnectedDocument : Document
	{
		private IDataConnectionSupport connectionSupport;
		private string text = string.Empty;
		private string moniker;
		private ISqlExecutor sqlExecutor;
		protected ICodeEditor codeEditor;
		protected bool textModifiedByUser;
		protected bool createErrorMarkers;
		protected bool firstTextViewOpen;
		protected bool showingDataAfterExecute;

		public ConnectedDocument(IIocContainer container, IHierarchy hierarchy, INode item, string initialView)
			: base(container, hierarchy, item, initialView)
		{
		}

		public override string Moniker => moniker;

		protected void SetMoniker(string moniker)
		{
			this.moniker = moniker;
		}

		public IDataConnectionSupport ConnectionSupport
		{
			get { return connectionSupport; }
			set { AssignConnectionSupport(value, false); }
		}

		protected virtual void AssignConnectionSupport(IDataConnectionSupport value, bool force)
		{
			connectionSupport = value;
		}

		public Guid Provider => connectionSupport?.Provider ?? Guid.Empty;

		public virtual string DatabaseName => connectionSupport?.Database;

		/// <summary>
		/// The text of the document: the code editor's once it exists.
		/// </summary>
		public string Text
		{
			get { return codeEditor != null ? codeEditor.Text : text; }
			set
			{
				text = value ?? string.Empty;
				if (codeEditor != null)
				{
					BeginLoading();
					try
					{
						codeEditor.Text = text;
					}
					finally
					{
						EndLoading();
					}
				}
			}
		}

		/// <summary>
		/// While set, changes of the text do not update the window.
		/// </summary>
		protected bool LockWindowUpdate { get; set; }

		public virtual bool Debuggable => false;

		public virtual bool CanLaunchDebug => Debuggable && ServiceManager.Features.IsAvailable("Debugger");

		public static bool IsDebugging => ServiceManager.IsServiceLoaded<IDebuggerService>() && ServiceManager.Debugger.IsDebugging();

		public static bool IsDocumentDebugging(string moniker)
		{
			return ServiceManager.IsServiceLoaded<IDebuggerService>() && ServiceManager.Debugger.IsDocumentDebugging(moniker);
		}

		public override bool CanUndo => codeEditor != null && codeEditor.UndoManager != null && codeEditor.UndoManager.GetLastUndoDescription(out string unused) == global::Devart.Ole.UndoManager.WinResult.S_OK;

		public override bool CanRedo => codeEditor != null && codeEditor.UndoManager != null && codeEditor.UndoManager.GetLastRedoDescription(out string unused) == global::Devart.Ole.UndoManager.WinResult.S_OK;

		public override void Undo()
		{
			codeEditor?.UndoManager?.UndoTo(null);
		}

		public override void Redo()
		{
			codeEditor?.UndoManager?.RedoTo(null);
		}

		/// <summary>
		/// Creates the code editor of the Code view: the host's SQL editor, or the shell's own.
		/// </summary>
		protected internal override void CreateViewControl(IDocumentView view)
		{
			base.CreateViewControl(view);
			if (view.Name != "Code" || view.Control != null)
				return;
			codeEditor = ServiceManager.TextEditors?.CreateEditor(TextEditorType.Sql) as ICodeEditor ?? new TextEditorControl();
			codeEditor.Source = container.ResolveDbLanguage().CreateSource();
			codeEditor.Source.Moniker = Moniker;
			codeEditor.InitializeText(text);
			codeEditor.TextChanged += (sender, e) =>
			{
				if (!IsLoading)
					OnUserTextChange();
			};
			((DocumentView)view).Control = codeEditor;
			if (codeEditor is System.Windows.Forms.Control control)
			{
				control.Enter += (sender, e) => OnCodeEditorEnter();
			}
		}

		/// <summary>
		/// The user changed the text.
		/// </summary>
		protected virtual void OnUserTextChange()
		{
			textModifiedByUser = true;
			// Setting the modified state shows it in the window.
			if (!LockWindowUpdate)
				SetModified(true);
		}

		/// <summary>
		/// The document's state changed (its text, name or moniker): its window shows it anew when <paramref name="notify"/>.
		/// A saved document tells of its new name this way, so this leaves the modified state as it is.
		/// </summary>
		protected virtual void OnDocumentChanged(bool notify)
		{
			if (notify)
				Window?.OnDocumentStateChanged();
		}

		/// <summary>
		/// Tells the code completion which databases and schemas the text may name (none without code completion).
		/// </summary>
		protected virtual void UpdateLegalScopes()
		{
		}

		protected virtual void OnCodeEditorEnter()
		{
		}

		protected virtual void OnDataViewEnter()
		{
		}

		/// <summary>
		/// Runs the document (shows its data from <paramref name="pageOffset"/>); a document that cannot run does nothing.
		/// </summary>
		public virtual void StartExecution(int pageOffset)
		{
		}

		public void StartExecution()
		{
			StartExecution(0);
		}

		public virtual bool CanExecute()
		{
			return false;
		}

		protected virtual bool CanShowData()
		{
			return false;
		}

		protected virtual void OnSqlExecutorCreated()
		{
		}

		/// <summary>
		/// The executor that runs the document's SQL on its connection, created on first use.
		/// </summary>
		protected ISqlExecutor SqlExecutor
		{
			get
			{
				if (sqlExecutor == null)
				{
					sqlExecutor = container.Resolve<ISqlExecutor>();
					sqlExecutor.ConnectionSupport = ConnectionSupport;
					OnSqlExecutorCreated();
				}
				return sqlExecutor;
			}
		}

		/// <summary>
		/// Sets up fetching a page of the data from <paramref name="pageOffset"/>.
		/// </summary>
		protected virtual void GetPaginalOptions(int pageOffset)
		{
		}
	}
}
