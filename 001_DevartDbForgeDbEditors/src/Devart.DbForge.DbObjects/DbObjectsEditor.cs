using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Devart.DbForge;
using Devart.DbForge.Compare;
using Devart.DbForge.Data;
using Devart.DbForge.UI;
using Devart.DbForge.Utils;
using Devart.Shell;
using Devart.Shell.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;


namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// Contains methods and events for database objects editing.
	/// Is a base for all database objects editors.
	/// </summary>
    public class DbObjectEditor : IDbObjectEditor, IDocumentViewControl, IDisposable, INavigable
	{

		#region Constructors


		/// <summary>
		/// Constructs a new instance of the <see cref="DbObjectEditor"/> class.
		/// </summary>
		public DbObjectEditor(IIocContainer container)
		{
			Container = container;
			// All helpers are resolved once from the container passed in. Later code checks
			// comparisonService for null and then falls back to the object's own DDL text.
			nameConverter = container.Resolve<ISchemaObjectNameConverter>();
			objectEditHelper = container.Resolve<IDbObjectEditHelper>();
			comparisonService = container.Resolve<IComparisonService>();
			scriptGenerationHelper = container.Resolve<IDbObjectScriptGenerationHelper>();

			objectCreated = DbStringsRes.ObjectCreated;
			objectAltered = DbStringsRes.ObjectAltered;

			// Every editor has a General page. It is always described on reload and is the only
			// navigation target.
			editorPages.Add("General", new EditorPageInfo("General", DbEditorsSR.ObjectEditorGeneralTitle, ContextName, -1, typeof(GeneralEditorPage)));

			// This Windows Forms timer ticks on the UI thread. Each page change restarts it, so a
			// burst of edits raises OnDbObjectChanged once, 100 ms after the last one.
			modificationTimer = new Timer();
			modificationTimer.Tick += OnModificationTimerElapsed;
			modificationTimer.Interval = 100;

			// Virtual call from the constructor: overrides run before any derived constructor
			// body.
			SubscribeEvents(true);
		}

		#endregion


		#region Dispose

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="DbObjectEditor"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">Indicates whether or not release managed resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Stopping first keeps a pending tick from raising OnDbObjectChanged on a disposed
			// editor.
			modificationTimer.Stop();
			modificationTimer.Dispose();

			SubscribeEvents(false);

			// The error control exists only once a text error has been shown.
			if (disposing && textErrorControl != null)
			{
				textErrorControl.Dispose();
			}
		}

		/// <summary>
		/// Releases resources used by the <see cref="DbObjectEditor"/> object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		#endregion


		#region Private and protected fields

		#region Serialization

		/// <summary>
		/// Serializes an object to xml presentation.
		/// </summary>
		/// <param name="writer">An instance of <see cref="XmlWriter"/>.</param>
		/// <param name="saveCopy">This parameter is not used.</param>
		public void SaveToXml(System.Xml.XmlWriter writer, bool saveCopy = false)
		{
		}

		/// <summary>
		/// Restores an object from xml presentation.
		/// </summary>
		/// <param name="reader">An instance of <see cref="XmlReader"/>.</param>
		public void LoadFromXml(System.Xml.XmlReader reader)
		{
		}

		#endregion

		/// <summary>
		/// Indication that object editor has data that should be stored to xml.
		/// </summary>
		public bool HasDataToSerialize
		{
			// Nothing is persisted, which matches the empty SaveToXml and LoadFromXml.
			get { return false; }
		}

		/// <summary>
		/// Raises when <see cref="DbObjectEditor"/> changes.
		/// </summary>
		public event EventHandler Changed;

		private bool modified;

		/// <summary>
		/// Determines if the current <see cref="DbObjectEditor"/> has been modified.
		/// </summary>
		public bool Modified
		{
			get { return modified; }
			set
			{
				// Changed fires only on an actual transition, not on repeated assignment of the
				// same value.
				if (modified != value)
				{
					modified = value;
					OnChanged();
				}
			}
		}

		/// <summary>
		/// Raise the <see cref="Changed"/> event.
		/// </summary>
		protected virtual void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		private bool blockedByTextError;
		/// <summary>
		/// Determines if the current <see cref="DbObjectEditor"/> blocked by text error.
		/// </summary>
		public bool IsBlockedByTextError
		{
			get { return blockedByTextError; }
			set
			{
				// CheckActivePage runs on every assignment, even when the value is unchanged.
				blockedByTextError = value;
				CheckActivePage();
			}
		}

		private DbObjectErrorControl textErrorControl;

		/// <summary>
		/// Indicates whether any of the editor pages is being loaded.
		/// </summary>
		[Browsable(false)]
		public bool Loading
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
			{
				// Pages that were never created have no EditorPage and are skipped.
				foreach (EditorPageInfo pageInfo in editorPages.PageInfos)
				{
					EditorPage page = pageInfo.EditorPage as EditorPage;
					if (page != null)
						if (page.Loading)
							return true;
				}
				return false;
			}
		}

		private IIocContainer iocContainer;

		/// <summary>Converts object names.</summary>
		private ISchemaObjectNameConverter nameConverter;
		/// <summary>Helper for editing process.</summary>
		private IDbObjectEditHelper objectEditHelper;
		/// <summary>Helper for script generation.</summary>
		private IDbObjectScriptGenerationHelper scriptGenerationHelper;
		/// <summary>Compare service.</summary>
		private IComparisonService comparisonService;

		/// <summary>
		/// IOC container that contains all services that are needed for editor.
		/// </summary>
		protected IIocContainer Container
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return iocContainer; }
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { iocContainer = value; }
		}

		/// <summary>A local object that was not still saved to data base and is identical to the database object.</summary>
		protected DbObject localObject;

		/// <summary>
		/// Local <see cref="DbObject"/> was edited in the <see cref="DbObjectEditor"/>.
		/// </summary>
		public IDbObject LocalObject
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return localObject; }
		}

		/// <summary>
		/// Text editor associated with this object editor.
		/// </summary>
		public virtual ITextEditor TextEditor
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
		}

		/// <summary>
		/// Active editor page.
		/// </summary>    
		public virtual IEditorPage ActiveEditorPage
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return activeEditorPage; }
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
			{
				// The value must be a non-null EditorPage. The page is activated before listeners
				// are told about the change.
				if (value != activeEditorPage)
				{
					activeEditorPage = (EditorPage)value;
					activeEditorPage.Activate();
					OnActiveEditorPageChanged();
				}
			}
		}

		/// <summary>
		/// Table of all editor pages related to the object edited in this editor.
		/// </summary>
		public EditorPageInfoCollection EditorPages 
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return editorPages; }
		}

		/// <summary>
		/// Occurs when active <see cref="EditorPage"/> is changed.
		/// </summary>
		public event EventHandler ActiveEditorPageChanged;

		/// <summary>This object's editor pages.</summary>
		protected EditorPageInfoCollection editorPages = new EditorPageInfoCollection();

		/// <summary>Currently active editor page.</summary>
		protected EditorPage activeEditorPage;

		/// <summary>
		/// Window of the document.
		/// </summary>
		protected virtual IWindow Window
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
			{
				IDocument document = Document;
				return document == null ? null : document.Window;
			}
		}

		/// <summary>Output of object execution is accumulated in this variable.</summary>
		protected string outputBuffer = string.Empty;
		/// <summary>Indicates that general save process is proceeded now.</summary>
		protected bool saving;

		/// <summary>
		/// Database object document that is associated with an editor.
		/// </summary>
		protected IDbObjectDocument DbObjectDocument
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (IDbObjectDocument) Document; }
		}

		/// <summary>
		/// Methods converts object name to another object name.
		/// </summary>
		protected ISchemaObjectNameConverter NameConverter
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return nameConverter; }
		}
		/// <summary>Helper for editing process.</summary>
		protected IDbObjectEditHelper ObjectEditHelper
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return objectEditHelper; }
		}

		/// <summary>
		/// Compare service.
		/// </summary>
		protected IComparisonService ComparisonService
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return comparisonService; }
		} 
		
		/// <summary>Indicates whether DbObjects should be dropped before alter or not.</summary>
		protected bool shouldDropBeforeAlter;
		/// <summary>Message about object creation.</summary>
		protected string objectCreated;
		/// <summary>Message about object alteration.</summary>
		protected string objectAltered;
		/// <summary>
		/// Associated document.
		/// </summary>
		protected IDocument document;

		/// <summary>
		/// Associated document.
		/// </summary>
		public virtual IDocument Document
		{
			get { return document; }
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set 
			{
				// The XML page is registered only under the Autotest feature. The key check stops
				// repeated Document assignments from adding it twice.
				if (ServiceManager.Features.IsAvailable("Autotest"))
				{
					if (!editorPages.ContainsKey("DbObjectXml"))
						editorPages.Add("DbObjectXml", new EditorPageInfo("DbObjectXml", "Object XML", this.ContextName, 1011, typeof(DbObjectXmlPage)));
				}
				document = value; 
			}
		}

		/// <summary>
		/// An <see cref="Devart.Shell.Common.Hierarchy.HierarchyBase"/> object that the <see cref="DbObjectEditor"/> is related to.
		/// </summary>
		protected Devart.Shell.Common.Hierarchy.HierarchyBase hierarchy;

		/// <summary>
		/// Schema comparison options used for synchronization.
		/// </summary>
		private Devart.DbForge.ISchemaComparisonOptions comparisonOptions;
		private Devart.DbForge.ISchemaComparisonOptions minimalComparisonOptions;

		/// <summary>
		/// Count of statements that were executed without errors.
		/// </summary>
		protected int executedStatementsCounter;

		/// <summary>
		/// Schema comparison options that are used for comparison of database and local objects for applying changes to the database.
		/// </summary>
		public ISchemaComparisonOptions SynchronizationOptions
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
			{
				// Created on first use from the comparison service's container and tuned once.
				if (comparisonOptions == null)
				{
					CreateSynchronizationOptions();
				}
				return comparisonOptions;
			}
		}

		/// <summary>
		/// Schema comparison options that are used to get the minimal necessary set (i.e. CREATE or ALTER) of scripts
		/// for synchronizing database and local objects during comparing or to apply some changes to the database.
		/// </summary>
		public ISchemaComparisonOptions MinimalSynchronizationOptions
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
			{
				if (minimalComparisonOptions == null)
				{
					// Tuned only when first created;
					// TuneMinimalSynchronizationOptionsBeforeGenerateScript is the hook that runs
					// before every script.
					minimalComparisonOptions = scriptGenerationHelper.CreateMinimalSynchronizationOptions();
					TuneMinimalSynchronizationOptions(minimalComparisonOptions);
				}
				return minimalComparisonOptions;
			}
		}

		/// <summary>
		/// The name of editor's context. All editor's actions and panes will have the same context.
		/// </summary>
		protected virtual string ContextName 
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return string.Empty; }
		}

		#endregion

		/// <summary>
		/// Raised when <see cref="LocalObject"/> of the current editor was changed.
		/// </summary>
		public event EventHandler DbObjectChanged;

		/// <summary>
		/// Activates the specified page. If the page control is not already the active pane, 
		/// bring it to the front and make it active.
		/// </summary>
		/// <param name="pageName">The name of the page to activate.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActivatePage(string pageName)
		{
			// With no document there is no view to open, so the call is ignored.
			if (Document != null)
				DbObjectDocument.OpenView(pageName);
		}

		#region Public Methods

		/// <summary>
		/// Initializes the database object editor.
		/// </summary>
		/// <param name="dbObject">A database object to edit.</param>
		/// <param name="document">An object of any <see cref="IDbObjectDocument"/> type.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Initialize(IDbObject dbObject, IDbObjectDocument document)
		{
            // The first call only clones the object into the controls. Later calls reload it with
            // a fresh describe from the server. Document is set first so that its pages are
            // registered before loading.
            bool wasInitialized = localObject != null;
			 Document = document;
			// The document's hierarchy must be a HierarchyBase, or the cast throws.
			hierarchy = document == null ? null : (Devart.Shell.Common.Hierarchy.HierarchyBase)document.DbObjectHierarchy;

			if (wasInitialized)
			{
				this.Reload(dbObject, true);
			}
			else
			{
				LoadToControls(dbObject as DbObject);
			}
		}

		/// <summary>Marks start of controls loading and prevents responding on changes in the object while loading.</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void BeginLoading()
		{
			// Only pages that have already been created are notified.
			foreach (EditorPageInfo pageInfo in editorPages.PageInfos)
			{
				EditorPage editorPage = pageInfo.EditorPage as EditorPage;

				if (editorPage != null)
					editorPage.BeginLoading();
			}
		}

		/// <summary>Marks end of controls loading and allows responding on changes in the object while loading.</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EndLoading()
		{
			foreach (EditorPageInfo pageInfo in editorPages.PageInfos)
			{
				EditorPage editorPage = pageInfo.EditorPage as EditorPage;

				if (editorPage != null)
					editorPage.EndLoading();
			}
		}

		/// <summary>
		/// Confirms that changes can be applied.
		/// </summary>
		/// <returns><c>True</c> if changes can be applied.</returns>
		public virtual bool ConfirmApplyChanges()
		{
			return true;
		}

		/// <summary>
		/// Returns the database object of the associated document.
		/// </summary>
		public virtual DbObject GetDbObject()
		{
			return (DbObject)DbObjectDocument.DbObject;
		}

		/// <summary>
		/// Returns the editor pages.
		/// </summary>
		public IEnumerable<IEditorPageInfo> GetEditorPages()
		{
			return editorPages.PageInfos;
		}

		/// <summary>
		/// Returns the names of the editor pages.
		/// </summary>
		public IEnumerable<string> GetPageNames()
		{
			return editorPages.PageNames;
		}

		#region ApplyChanges

		/// <summary>
		/// Indicates that ApplyChanges executes a script that was generated elsewhere
		/// instead of building it from the differences between the database and local objects.
		/// </summary>
		protected virtual bool ExecuteRequiresAnotherScriptChanges 
		{
            [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return false; }
		}

		/// <summary>
		/// Returns the script of changes of the edited object.
		/// </summary>
		/// <param name="toUpdateDatabase">Determines whether the script will be used to update database or not.</param>
		/// <param name="withRefactoring">Determines whether dependent objects are refactored.</param>
		/// <returns>The script of changes.</returns>
		public string GetScriptChanges(bool toUpdateDatabase, bool withRefactoring)
		{
			return GetScriptChanges(toUpdateDatabase, null, withRefactoring);
		}

		/// <summary>
		/// All changes in the object will be saved in database.
		/// </summary>
		/// <returns>The result of applying changes.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ApplyChangesResult ApplyChanges()
		{
			bool refactorDependencies = false;

			IDbObjectEditHelper helper = Container.Resolve<IDbObjectEditHelper>();

			string ddlScript = null;
			// saving stays true for the whole call and is cleared in the outer finally, including
			// on the NoChanges return and on exceptions.
			saving = true;
			outputBuffer = string.Empty;
			executedStatementsCounter = 0;
			ApplyChangesResult result = ApplyChangesResult.Applied;

			try
			{
				// Moves pending edits from the active page's controls into the local object before
				// the script is built.
				if (activeEditorPage != null)
					activeEditorPage.SaveControlsState();

				// A page that rejects its data throws from here after being made the active page.
				BeforeApplyChanges();

				DbObject databaseObject = GetDbObject();
				if (databaseObject == null)
				{
					throw new MessageException(string.Format(DbErrorsRes.ObjectNotExists, localObject.Name));
				}

				// Captured before the save, so the message below reports a create or an alter
				// according to the state before saving.
				bool isNew = databaseObject.IsNotCreated;

				// When a subclass supplies its own script, ddlScript stays null, the empty check
				// is skipped, and ExecuteApplyChanges receives null.
				if (!ExecuteRequiresAnotherScriptChanges)
				{
					if (ServiceManager.Features.IsAvailable("DbObjectRefactoring"))
					{
						// The refactoring question is asked only when that feature is available,
						// and the answer decides whether GetScriptChanges refactors dependants.
						refactorDependencies = helper.AskRefactorDependentObjects(databaseObject, localObject);
					}

					ddlScript = GetScriptChanges(true, databaseObject, refactorDependencies);

					// An empty script means the database already matches. The editor is marked
					// unmodified, and nothing is executed or logged.
					if (ddlScript.Length == 0)
					{
						Modified = false;
						return ApplyChangesResult.NoChanges;
					}
				}

				// Kept so the name can be restored if saving throws.
				string name = localObject.Name;
				ServiceManager.Wait.Start();
				try
				{
					QueryHelper.OutputTextToSqlLog(OutputMessageType.Information, string.Format(DbStringsRes.DbObjectDocument_SavingObject, localObject.FullName), false, localObject.ServerInformation);

					// A false result still goes on to the message, AfterApplyChanges and the copy
					// into the database object; only the returned result differs.
					if (!ExecuteApplyChanges(ddlScript))
					{
						result = ApplyChangesResult.Failed;
					}

					if (isNew)
					{
						// The third argument is true only when SqlLog is not the active output
						// pane.
						ServiceManager.Output.OutputString("General", string.Format(objectCreated, localObject.FullName), ServiceManager.Output.ActivePane != "SqlLog");

					}
					else
					{
						ServiceManager.Output.OutputString("General", string.Format(objectAltered, databaseObject.FullName), ServiceManager.Output.ActivePane != "SqlLog");
					}

					AfterApplyChanges();

					if (comparisonService != null && helper.CheckNeedRebuild(databaseObject, LocalObject, MinimalSynchronizationOptions))
					{
						localObject.ObjectId = -1;
					}

					// The database object takes the saved local state and is marked Actual, so the
					// next comparison starts from what was just applied.
					localObject.CopyTo(databaseObject, true);
					databaseObject.ObjectState = DbObjectState.Actual;
					Modified = false;
				}
				catch (OperationCanceledException)
				{
					// Cancellation is rethrown without adding to the output buffer or restoring
					// the name.
					throw;
				}
				catch (Exception ex)
				{
					outputBuffer += string.Format(Devart.DbForge.DbErrorsRes.ErrorGeneral, ex.Message);
					// Restores the name captured before execution.
					localObject.Name = name;
					throw;
				}
				finally
				{
					ServiceManager.Wait.Stop();

					// Errors gathered in outputBuffer, here or by OnExecutionError, are logged
					// once with empty lines removed, before the finish message.
					if (outputBuffer != string.Empty)
					{
						QueryHelper.OutputTextToSqlLog(OutputMessageType.Error, Shell.Common.Utils.MiscUtils.RemoveEmptyLines(outputBuffer), false, localObject.ServerInformation);
					}

					QueryHelper.OutputTextToSqlLog(OutputMessageType.Finish, string.Format(DbStringsRes.DbObjectDocument_SavingObjectDone, localObject.FullName), false, localObject.ServerInformation);
				}
			}
			finally
			{
				saving = false;
			}

			return result;
		}

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetCurrentAlterText(bool toUpdateDatabase)
		{
			if (comparisonService != null)
			{
				// Minimal options give only the statements needed to update the database; the full
				// options are used otherwise.
				return comparisonService.GetAlterScript(LocalObject, GetDbObject(), toUpdateDatabase ? MinimalSynchronizationOptions : SynchronizationOptions, true, false, true);
			}
			else
			{
                return localObject.GetAlterText(GetDbObject());
			}
		}

		/// <summary>
		/// Returns the DDL query text for the <see cref="DbObjectEditor"/> object.
		/// </summary>
		/// <param name="toUpdateDatabase">Determines whether the DDL query text will be used for to update database or not.</param>
		/// <returns>The DDL query text for the <see cref="DbObjectEditor"/> object.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetCurrentDdlText(bool toUpdateDatabase)
		{
			if (comparisonService != null)
			{
				// A null target makes the comparison produce the full creation script for the
				// local object.
				return comparisonService.GetAlterScript(LocalObject, null, toUpdateDatabase ? MinimalSynchronizationOptions : SynchronizationOptions, true, false, true);
			}
			else
			{
				return GetDbObjectCurrentDdlText(toUpdateDatabase);
			}
		}

		#endregion ApplyChanges

		#endregion

		#region UpdateControls

		/// <summary>
		/// Reloads the editor.
		/// </summary>
		/// <param name="dbObject">A database object to edit.</param>
		/// <param name="reDescribe"><b>True</b> if the object should be described again, <b>false</b> in other case.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Reload(IDbObject dbObject, bool reDescribe)
		{
			DbObject obj = dbObject as DbObject;

			// An object not yet created has nothing on the server to describe. General is always
			// described; the active page is described only when EnsureActivePageValid accepts it.
			if (reDescribe && !obj.IsNotCreated)
			{
				obj.PartialDescribe(false, new string[]{"General"
                });

				if (EnsureActivePageValid(obj))
				{
					obj.PartialDescribe(false, new string[]{activeEditorPage.Id});
				}
			}
			else
				EnsureActivePageValid(obj);

			foreach (EditorPageInfo pageInfo in editorPages.PageInfos)
			{
				EditorPage page = (EditorPage)pageInfo.EditorPage;

				if (page != null)
				{
					// After a reload only General and an enabled active page stay current. Every
					// other page is marked NotLoaded and loads again when opened.
					if ((page == activeEditorPage && page.Enabled) || page.Id == "General")
						page.State = PageState.Actual;
					else
						page.State = PageState.NotLoaded;
				}
			}

			// Replaces localObject with a clone of the reloaded object.
			LoadToControls(dbObject as DbObject);
		}

		/// <summary>
		/// Adds a tab to the object editor.
		/// </summary>
		/// <remarks>
		/// You can call this method both before and after initialization of the tabs section of the editor.
		/// The specified tab must be registered in <see cref="EditorPages"/>.
		/// </remarks>
		/// <param name="editorPageName">The name of an editor page associated with a tab to be added.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void AddTab(string editorPageName)
		{
			// Unregistered names are ignored silently.
			if (!editorPages.ContainsKey(editorPageName))
				return;

            IDocumentView view = null;
            if (Document != null)
			{
				view = DbObjectDocument.Views[editorPageName];
			}
			// Before the document has a view for the tab, only the default visibility is recorded.
			if (view == null)
			{
				EditorPages[editorPageName].VisibleByDefault = true;
			}
			else
			{
				DbObjectDocument.ShowView(editorPageName);
			}
		}

		/// <summary>
		/// Removes the tab from the object editor.
		/// </summary>
		/// <remarks>
		/// You can call this method both before and after initialization of the tabs section of the editor.
		/// The specified tab must be registered in <see cref="EditorPages"/>.
		/// </remarks>
		/// <param name="editorPageName">The name of an editor page associated with a tab to be removed.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void RemoveTab(string editorPageName)
		{
			if (!editorPages.ContainsKey(editorPageName))
				return;

			// A loaded page becomes Invalid, so when it is shown again it only refreshes its
			// controls instead of reloading.
			if (EditorPages[editorPageName].State == PageState.Actual)
			{
				EditorPages[editorPageName].State = PageState.Invalid;
			}
            IDocumentView view = null;
			if(Document != null)
				view = DbObjectDocument.Views[editorPageName];
			if (view == null)
			{
				EditorPages[editorPageName].VisibleByDefault = false;
			}
			else
			{
				DbObjectDocument.HideView(editorPageName);
			}
		}

		#endregion


		#region LocalObject

		/// <summary>
		/// Creates the specified editor page if needed and loads it.
		/// </summary>
		/// <param name="dbObj">Database object to load the page from.</param>
		/// <param name="pageName">Name of the page to load.</param>
		/// <returns>The loaded editor page.</returns>
		/// <exception cref="ArgumentException"></exception>
		public IEditorPage LoadEditorPage(IDbObject dbObj, string pageName)
		{
			var obj = dbObj as DbObject;

			// Only registered page names are accepted.
			if (!editorPages.ContainsKey(pageName))
				throw new ArgumentException();

			CreateEditorPage(pageName);
			EditorPage page = (EditorPage)editorPages[pageName].EditorPage;
			// With no object passed, the document's database object is described. The page itself
			// is always loaded from localObject.
			DbObject databaseObject = obj ?? GetDbObject();
			// NotLoaded: describe and load. PartiallyLoaded: describe the missing groups and load.
			// Invalid: refresh the controls. Actual: nothing to do.
			if (page.State == PageState.NotLoaded)
			{
				if (!databaseObject.IsNotCreated)
					DescribePage(databaseObject, page.Id);

				// If loading throws, the page stays PartiallyLoaded, and the next call completes
				// it through the branch below.
				page.State = PageState.PartiallyLoaded;
				LoadToControlsPage(obj, page, true);
				page.State = PageState.Actual;
			}
			else if (page.State == PageState.PartiallyLoaded)
			{
				if (!databaseObject.IsNotCreated)
					foreach (string s in GetDescribeGroups(page.Id))
					{
						// The whole page is described once per missing group; with two groups
						// missing, DescribePage runs twice.
						if (!localObject.IsGroupDescribed(s))
							DescribePage(databaseObject, page.Id);
					}

				LoadToControlsPage(obj, page, true);
				page.State = PageState.Actual;
			}
			else if (page.State == PageState.Invalid)
			{
				page.UpdateControls();
			}

			return page;
		}

		/// <summary>
		/// Some database objects have not all group of properties by default. Other objects need additional properties every page, so it is possible to redeclare this method and get suitable group of properties.
		/// </summary>
		/// <param name="pageId">Id of an editor page.</param>
		/// <returns>Set of database objects group names.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual string[] GetDescribeGroups(string pageId)
		{
			//In most cases these strings are similar, otherwise it is possible to redeclare this method.
			switch (pageId)
			{
				// Page ids and group names differ only for these two pages.
				case "Constraints":
					return new string[]{"Constraint"
                    };
				case "Indexes":
					return new string[]{"Index"
                    };
				default:
					return new string[]{pageId
                    };
			}
		}

		/// <devdoc>
		/// <para>
		///    Loads data from the most actual object to the controls of the editing object.
		/// </para>
		/// </devdoc>
		/// <param name="dbObject">Database object reference.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void LoadToControls(DbObject dbObject)
		{
			// A new object starts as modified because it is not yet in the database.
			Modified = dbObject.IsNotCreated;

            // Computed before localObject is replaced, because it compares against the previous
            // local copy.
            bool focusOn = NeedsFocusOnLoad(dbObject, localObject, GetDbObject());

			// The editor works on a clone, so the given object stays unchanged until ApplyChanges
			// copies the local state back.
			localObject = (DbObject) dbObject.CloneTo(null);

			LoadEditorPages(dbObject);

            if (focusOn)
            {
				ActivatePage("General");
            }
		}

        private static bool NeedsFocusOnLoad(DbObject dbObject, DbObject previousObject, DbObject fromServerObject)
        {
			// True only on reload of a not-yet-created object whose full name equals the document
			// object's name but differs from the previous local copy.
			return previousObject != null
				&& dbObject.IsNotCreated
				&& fromServerObject.FullName.Equals(dbObject.FullName)
				&& !previousObject.FullName.Equals(dbObject.FullName);
		}

		private void LoadEditorPages(DbObject dbObject)
		{
			foreach (EditorPageInfo pageInfo in editorPages.PageInfos)
			{
				// With force false, pages still NotLoaded are left for LoadEditorPage to load when
				// first opened.
				LoadToControlsPage(dbObject, (EditorPage)pageInfo.EditorPage, false);
			}
		}

		/// <summary>
		/// Checks that the active editor page is valid and this page can be selected.
		/// </summary>
		/// <param name="newDbObject">New <see cref="DbObject"/> that was loaded to controls.</param>
		/// <returns></returns>
		protected virtual bool EnsureActivePageValid(DbObject newDbObject)
		{
			return activeEditorPage != null;
		}

		/// <summary>
		/// Actions that should be invoked when some data in the object is modified.
		/// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void OnDbObjectChanged()
		{
			Modified = true;

			if (DbObjectChanged != null)
				DbObjectChanged(this, EventArgs.Empty);
		}

		/// <summary>Suspends launching of <see cref="OnDbObjectChanged"/>.</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SuspendChanges()
		{
			// A pending tick is delivered first, so changes made before the suspension are still
			// reported.
			if (modificationTimer.Enabled)
				OnModificationTimerElapsed(this, EventArgs.Empty);

			// Calls nest: tracking resumes only after each SuspendChanges has a matching
			// ResumeChanges.
			suspensionCounter++;
		}

		/// <summary>Resumes launching of <see cref="OnDbObjectChanged"/></summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResumeChanges()
		{
			suspensionCounter--;
		}

		/// <summary>Activates the page of the specified sub-object and selects it there.</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SelectSubObject(IDbObject dbObject)
		{
			IEditorPage editorPage = ActivateEditorPage(dbObject);
			if (editorPage != null)
				Select(editorPage, dbObject);
		}

		private IEditorPage ActivateEditorPage(IDbObject obj)
		{
			// Only columns, constraints, foreign keys and indexes map to a page here; derived
			// editors override GetEditorPageName for other objects.
			string pageName = GetEditorPageName(obj);
			EditorPageInfo editorPageInfo = this.EditorPages[pageName];
			this.ActivatePage(editorPageInfo.Name);
			return editorPageInfo.EditorPage;
		}

		private void Select(IEditorPage editorPage, IDbObject obj)
		{
			var selectable = editorPage as IDbObjectSelectable;
			if (selectable != null)
				selectable.Select(obj);
		}

		protected virtual string GetEditorPageName(IDbObject dbObject)
		{
            string page = null;
			if (dbObject is IDbColumn)
			{
				page = "General"
                ;
			}
			else if (dbObject is IDbConstraint || dbObject is IDbForeignKey)
			{
				page = "Constraints"
                ;
			}
			else if (dbObject is IDbIndex)
			{
				page = "Indexes"
                ;
			}

			return page;
		}

		#endregion

		/// <summary>
		/// Actions that should be invoked before applying changes.
		/// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void BeforeApplyChanges()
		{
			foreach (EditorPageInfo pageInfo in editorPages.PageInfos)
			{
				EditorPage page = (EditorPage)pageInfo.EditorPage;
				try
				{
					if (page != null)
					{
						// Only Actual or Invalid pages take part; pages not loaded or partially
						// loaded are skipped.
						if (page.State == PageState.Actual || page.State == PageState.Invalid)
							page.BeforeApplyChanges();
					}
				}
                catch (ApplicationException)
				{
					// The page that rejected its data is made active before the exception
					// propagates.
					ActiveEditorPage = page;
					throw;
				}
			}
		}

		/// <summary>
		/// Actions that should be invoked after applying changes.
		/// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void AfterApplyChanges()
		{
			foreach (EditorPageInfo pageInfo in editorPages.PageInfos)
			{
				EditorPage page = (EditorPage)pageInfo.EditorPage;
				if (page != null)
					page.AfterApplyChanges();
			}
		}

		/// <summary>
		/// Indicates whether it is possible to apply when connection is closed or not.
		/// </summary>
		/// <returns>A flag value.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool CanChangeDatabase()
		{
			// For these object types the connection's database is not switched. For all others,
			// Owner names the database the script runs in.
			return localObject.ObjectType != "Database" && localObject.ObjectType != "User" && localObject.ObjectType != "DatabaseRole" && localObject.ObjectType != "Profile" && localObject.ObjectType != "Login";
		}

		/// <summary>Actually applies changes to the database.</summary>
		/// <param name="text">DDL text.</param>
		/// <returns><c>True</c> if the operation was successful, otherwise <c>false</c>.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool ExecuteApplyChanges(string text)
		{
			bool result = true;

			using (IDbScript script = localObject.ConnectionSupport.CreateScript(text))
			{
				try
				{
					localObject.ConnectionSupport.Open();
					// The connection is unlocked in finally only if it was obtained.
					script.Connection = localObject.ConnectionSupport.LockIDbConnection(null);
					if (CanChangeDatabase())
					{
						script.Connection.ChangeDatabase(localObject.Owner);
					}

					script.Error += OnScriptError;
					ExecuteApplyChangesScript(script);
				}
				catch (Exception ex)
				{
					result = false;

					// Once some statements have run, the error is reported through
					// OnExecutionError and false is returned; otherwise it is rethrown.
					if (CreatedWithError)
					{
						OnExecutionError(ex);
					}
					else
					{
						throw;
					}
				}
				finally
				{
					if (script != null && script.Connection != null)
					{
						localObject.ConnectionSupport.UnlockIDbConnection(script.Connection, false);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Actually applies changes to the database. Each query of the DDL script is executed separately.
		/// </summary>
		/// <param name="script">The <see cref="IDbScript"/> object that contains the DDL script.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void ExecuteApplyChangesScript(IDbScript script)
		{
			foreach (ISqlStatement statement in script.Statements)
			{
				IDataReader reader = null;
				try
				{
					reader = statement.Execute();
				}
				catch (Exception)
				{
					// A refused statement stops the save with the server's error (a script run as one transaction is rolled back).
					throw;
				}
				// Readers left open are closed before the next statement runs on the same
				// connection.
				if (reader != null && !reader.IsClosed)
					reader.Close();

				// Counts only statements that succeeded; CreatedWithError reads this count.
				executedStatementsCounter++;
			}
		}

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual Devart.Shell.IOptionGroup GetDescribeOptionsToRebuildObject()
		{
			return null;
		}

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual Devart.Shell.IOptionGroup GetDescribeOptionsForEditor()
		{
			return null;
		}

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetScriptChanges(bool toUpdateDatabase, DbObject dbObject, bool withRefactoring)
		{
			// A null target comes from the public overload. The active page's controls are saved
			// first, and the document's object is used.
			if (dbObject == null)
			{
				// Actualize controls of the active page.
				if (ActiveEditorPage != null)
					ActiveEditorPage.SaveControlsState();

				dbObject = GetDbObject();
				if (dbObject == null)
				{
					throw new MessageException(string.Format(DbErrorsRes.ObjectNotExists, localObject.Name));
				}
			}

			// Hook that subclasses use to adjust options before each script is generated.
			TuneMinimalSynchronizationOptionsBeforeGenerateScript();

			Devart.Shell.IOptionGroup editorDescribeOptionGroup = null;
			// For an object not yet in the database the whole creation text is returned, and
			// describing and refactoring are skipped.
			if (dbObject.IsNotCreated)
			{
				return GetCurrentDdlText(toUpdateDatabase);
			}

			// When a rebuild is needed, the local object is described again with the rebuild
			// options.
			if (comparisonService != null && objectEditHelper.CheckNeedRebuild(dbObject, LocalObject, MinimalSynchronizationOptions))
			{
				IDbObjectDescriber descr = this.Container.Resolve<IDbObjectDescriber>();
				editorDescribeOptionGroup = descr.Options = GetDescribeOptionsToRebuildObject();
				descr.ForceRefresh = false;
				descr.DescribeSingleObject(localObject);
			}
			else
			{
				editorDescribeOptionGroup = GetDescribeOptionsForEditor();
			}

			// Describes the database object with the same option group used for the local object
			// before the two are compared.
			dbObject.DescribeAs(localObject, editorDescribeOptionGroup);

			// Both conditions must hold; & evaluates both operands.
			if (ServiceManager.Features.IsAvailable("DbObjectRefactoring") & withRefactoring)
			{
				var dict = new Dictionary<IDbObject, GetScriptAction>();
				// The refactoring helper gets the edited object's own part of the script through
				// this callback.
				dict[dbObject] = () => GetCurrentAlterText(toUpdateDatabase);
				return objectEditHelper.GetRefactorScript(dbObject, localObject, null, false, toUpdateDatabase, false, dict);
			}

			return GetCurrentAlterText(toUpdateDatabase);
		}

		/// <summary>
		/// Returns a DDL query.
		/// </summary>
		/// <param name="toUpdateDatabase">A description of target for which the DDL query is got.</param>
		/// <returns>A DDL query as <see cref="string"/> value.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetDbObjectCurrentDdlText(bool toUpdateDatabase)
		{
			// ddlOptions is static and shared by all editors, so the flag is set right before each
			// use. UseCreateOrReplace is on only for objects already in the database.
			ddlOptions.SetValue("UseCreateOrReplace", !localObject.IsNotCreated);
			return localObject.GetDdlText(ddlOptions);
		}

        private static ObjectEditorDdlOptionGroup ddlOptions
            = new ObjectEditorDdlOptionGroup();

        #region Event Handlers

		protected bool DefaultEventFilter(IDbObject dbObject)
		{
			if (LocalObject == null || dbObject == null)
				return false;
			// Interface operands, so == compares references: this matches the local object or its
			// direct children.
			if (dbObject == LocalObject || dbObject.OwnerObject == LocalObject)
				return true;
			return false;
		}

		protected bool DefaultEventFilter(DbObjectViewModel viewModel)
		{
			return DefaultEventFilter(viewModel.DbObject);
		}

		#endregion Event Handlers

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void LoadToControlsPage(DbObject dbObject, IEditorPage page, bool force)
		{
			// Pages still NotLoaded are skipped unless forced. Pages are always loaded from
			// localObject, whatever dbObject is.
			if (page != null && (page.State != PageState.NotLoaded || force))
			{
				page.LoadToControls(localObject);
			}
		}

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnPageCreated(IEditorPage page)
		{
		}

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void SubscribeEvents(bool subscribe)
		{
		}

		protected bool SameReferenceEventFilter(IDbObject dbObject)
		{
			if (LocalObject == null)
				return false;
			if (object.ReferenceEquals(dbObject, LocalObject))
				return true;
			return false;
		}

		protected bool SameReferenceEventFilter(object sender, IDbObject dbObject)
		{
			return SameReferenceEventFilter(dbObject);
		}

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void OnExecutionError(Exception e)
		{
			// Each error ends its own line in the buffer.
			outputBuffer += string.Format(DbErrorsRes.ErrorGeneral + Environment.NewLine, e.Message);
			// Database errors get a create or an alter prefix, depending on whether the object
			// already exists.
			if (e is System.Data.Common.DbException)
			{
				ServiceManager.HandleException(this, new MessageException((localObject.IsNotCreated 
                    ? DbErrorsRes.CreateFaultWarning 
					: DbErrorsRes.AlterFaultWarning) + e.Message, e));
			}
			else
			{
				ServiceManager.HandleException(this, e);
			}
		}

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnActiveEditorPageChanged()
		{
			// Pages that use the status bar keep their own text; for other pages it is reset to
			// Ready, except while loading.
			if (!Loading && !(ActiveEditorPage is IStatusBarUser))
			{
				ServiceManager.StatusBar.Clear();
				ServiceManager.StatusBar.SetText(Devart.Shell.GlossaryRes.Ready);
			}

			if (ActiveEditorPageChanged != null)
				ActiveEditorPageChanged(this, EventArgs.Empty);

			// Moves the error overlay onto the newly active page.
			if (IsBlockedByTextError)
				CheckActivePage();
		}

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void TuneSynchronizationOptions(Devart.Shell.IOptionGroup options)
		{
			scriptGenerationHelper.TuneSynchronizationOptions(options);
		}

		protected virtual void TuneMinimalSynchronizationOptions(Devart.Shell.IOptionGroup options)
		{

		}
        
		protected virtual void TuneMinimalSynchronizationOptionsBeforeGenerateScript()
		{
		}

        #region Private Methods

        /// <summary>Timer used to track changes.</summary>
        private Timer modificationTimer;
        /// <summary>If greater than zero, tracking of changes is suspended.</summary>
        private int suspensionCounter;

		/// <summary>
		/// Shows the text error control over the active page or hides it.
		/// </summary>
		private void CheckActivePage()
		{
			if (activeEditorPage != null)
			{
				if (IsBlockedByTextError)
				{
					if (textErrorControl == null)
						textErrorControl = new DbObjectErrorControl();
					ActiveEditorPage.Visible = false;
					textErrorControl.Dock = DockStyle.Fill;
					// The overlay is added to the active page's parent and fills it, covering the
					// hidden page.
					activeEditorPage.Parent.Controls.Add(textErrorControl);
					textErrorControl.BringToFront();
				}
				else
				{
					if (textErrorControl != null)
					{
						ActiveEditorPage.Visible = true;
						activeEditorPage.Parent.Controls.Remove(textErrorControl);
					}
				}


			}
		}

		private void CreateSynchronizationOptions()
		{
			comparisonOptions = comparisonService.Container.Resolve<ISchemaComparisonOptions>();
			TuneSynchronizationOptions(comparisonOptions);
		}

		/// <summary>This event handler is subscribed to <see cref="EditorPage.DbObjectChanged"/> event.</summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Event arguments.</param>
		private void EditorPage_Modified(object sender, EventArgs e)
		{
			// Each change restarts the 100 ms window. While changes are suspended, the timer stays
			// stopped and the change is not reported.
			modificationTimer.Stop();

			if (suspensionCounter > 0)
				return;

			modificationTimer.Start();
		}

		/// <summary>Handles the tick of the modification timer.</summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event parameters</param>
		private void OnModificationTimerElapsed(object sender, EventArgs e)
		{
			// Stopping makes each start a single tick.
			modificationTimer.Stop();

			// Changes are suspended.
			if (suspensionCounter > 0)
				return;

			OnDbObjectChanged();
		}

        private void OnScriptError(object sender, Devart.DbForge.Data.ScriptErrorEventArgs e)
        {
            // Script errors are marked ignored only when ExecuteAsSingleTransaction is set; the
            // option is taken as false when missing.
            bool ignorePageChanges = DbForgeUtils.GetOptionValue<bool>(MinimalSynchronizationOptions, "ExecuteAsSingleTransaction", false);
            e.Ignore = ignorePageChanges;
        }

        #endregion

        #region Page creation

        private void CreateEditorPage(string pageName)
        {
            EditorPageInfo pageInfo = editorPages[pageName];
            if (pageInfo.EditorPage == null)
            {
                // Page types must derive from EditorPage and have a public parameterless
                // constructor.
                EditorPage editorPage = Activator.CreateInstance(pageInfo.EditorPageType) as EditorPage;
                
                editorPage.IocContainer = Container;
                editorPage.Editor = this;
                editorPage.HelpKeyword = pageInfo.HelpKeyword;
                // A tab marked Invalid before its page existed starts as PartiallyLoaded, so
                // LoadEditorPage loads it fully instead of only refreshing it.
                if (pageInfo.State == PageState.Invalid)
                {
                    editorPage.State = PageState.PartiallyLoaded;
                }
                pageInfo.EditorPage = editorPage;
                // Page edits feed the modification timer.
                editorPage.DbObjectChanged += EditorPage_Modified;
                OnPageCreated(editorPage);
            }
        }


        #endregion Page creation

		#region Describing

		private void DescribePage(DbObject obj, string pageId)
		{
			// Only the described group is copied into the local object, and only when describing
			// succeeded.
			if (obj.PartialDescribe(false, new string[]{pageId}))
				obj.PartialCopyTo(localObject, new string[]{pageId});
		}

		#endregion

		/// <summary>
		/// Indicates that an error during execution should be reported instead of thrown.
		/// </summary>
		protected virtual bool CreatedWithError
		{
			get
			{
				// With a comparison service, every execution error is thrown.
				if (comparisonService != null)
				{
					return false;
				}
				// Without drop-before-alter, one successful statement is enough. With it, the
				// first statement is the drop, so two are needed: a count of 1 with a drop means
				// the error is thrown.
				return ((!shouldDropBeforeAlter && executedStatementsCounter > 0) ||
						(shouldDropBeforeAlter && executedStatementsCounter > 1));
			}
		}

		/// <summary>
		/// Repository that is used to database connections.
		/// </summary>
		private Repository.IObjectRepository repository;

		/// <summary>
		/// Repository that is used to database connections.
		/// </summary>
		public Repository.IObjectRepository Repository
		{
			get { return repository; }
			set { repository = value; }
		}

		#region Describe

		[global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FullDescribeObject()
		{
			string name = LocalObject.Name;
			ServiceManager.Wait.Start();
			try
			{
				// Describes under the database name, then restores the local name even if
				// describing throws, so a pending rename is kept.
				LocalObject.Name = this.GetDbObject().Name;
				LocalObject.Describe(false, GetDescribeOptionsForEditor());
			}
			finally
			{
				LocalObject.Name = name;
				ServiceManager.Wait.Stop();
			}

		}

		#endregion

		#region INavigable Members

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsPathSupported(NavigationPath path)
        {
            // Only the General path is supported; a null path value is not.
            return path.PathValue == null ? false : path.PathValue.ToString() == "General";
        }

        [global::System.Runtime.CompilerServices.MethodImpl(
    global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NavigationResult Navigate(NavigationPath path, EventHandler<NavigationResultEventArgs> navigationCompletedAsyncCallback)
        {
            NavigationStatus status = NavigationStatus.NotSupported;
            // PathValue must be non-null here; callers check it with IsPathSupported first.
            if (path.PathValue.ToString() == "General")
            {
                ActivatePage("General");
                status = NavigationStatus.Succeeded;
            }
            return new NavigationResult(status);
        }

        #endregion

	}
}
