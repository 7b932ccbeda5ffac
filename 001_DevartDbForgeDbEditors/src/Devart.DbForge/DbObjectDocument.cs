/*
 * Hosts one database object for editing. The object is shown in visual editor pages, a SQL Code
 * view and, for tables and procedures, a Data view. Initialize binds the object to its connection
 * and object manager, describes it, builds the visual editor and registers the views. After that,
 * two sync paths keep the editor and the text in step: visual edits regenerate the DDL text
 * (ShowDdlCode), and typed text is parsed back into an object after a short delay
 * (GetObjectFromModel, DescribeObjectForEdit). Saving either runs a script built from the parsed
 * text or applies the visual editor's changes, then updates the shared object manager so other
 * windows see the result. The document's own copy in _dbObject, the manager key _originalObjectId,
 * and flags such as IsReloading, firstTextViewOpen and _understandModifyTextEditor tie these steps
 * together and fix their order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Devart.DbForge.Compare;
using Devart.DbForge.DbObjects;
using Devart.DbForge.Repository;
using Devart.DbForge.Utils;
using Devart.Ole.UndoManager;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Common.Document;
using Devart.Shell.Common.Hierarchy;
using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;
using Devart.Shell.Debugger;

namespace Devart.DbForge
{
    /// <summary>
    /// Besides document editing, the class also supplies the split view layout, stores the pinned
    /// flag in project options, forwards navigation to the visual editor, and receives the
    /// repository's parse errors through ProcessException.
    /// </summary>
    public class DbObjectDocument : ConnectedDocument, IDbObjectDocument, IDocument, IConnectable, ISupportSplittedLayout,
        IPersistProjectOptions, INavigable, ILocation, Devart.DbForge.Repository.IErrorHandler, IProjectDocument
    {
        #region Fields

        /// <summary>
        /// Object manager of the current connection. The DbObject getter looks objects up here by
        /// _originalObjectId, and its Modified, Removed and Renamed events drive reloads;
        /// InitObjectForEdit detaches those handlers from the previous manager before replacing it.
        /// </summary>
        private DbObjectManager _objectManager;
        /// <summary>
        /// Manager key built from the object's type and full name. It is recomputed after creation,
        /// rename and save; a non-null value on entry to Initialize means the document is being
        /// reloaded rather than opened.
        /// </summary>
        private string _originalObjectId;
        private string _moniker;
        /// <summary>
        /// The document's own instance of the edited object. The DbObject property may return the
        /// manager's cached instance instead while the object exists in the database.
        /// </summary>
        private DbObject _dbObject;
        private IDocumentView _defaultView;
        /// <summary>
        /// _editor and _dbObjectEditor refer to the same visual editor seen through two types; the
        /// second is assigned only when the factory returns an editor, so code checks _editor
        /// before using _dbObjectEditor.
        /// </summary>
        private IDbObjectEditor _editor;
        private DbObjectEditor _dbObjectEditor;
        private HierarchyBase _dbObjectHierarchy;
        private bool _modifiedFlag;
        /// <summary>
        /// Set by LoadProjectOptions for documents restored with a project; while true, Initialize
        /// skips describing the object and building editor controls, and several view handlers
        /// return early.
        /// </summary>
        private bool _invalid;
        private bool _initialized;
        private bool _isPinned;
        private bool _isReloading;
        /// <summary>
        /// True only while DescribeObjectForEdit reloads the visual editor, so selection events
        /// raised during that reload do not move the code editor selection.
        /// </summary>
        private bool _refreshVisualEditor;
        private IProcedureExecutor _procedureExecutor;
        private ISqlCompleteWindowMultiHostHelper adapterMultiHelper;
        /// <summary>
        /// Marks the Data view as stale, so its query runs again the next time that view becomes
        /// active.
        /// </summary>
        private bool _needReExecute;
        protected bool saving;
        protected ICodeFormatter sqlFormatter;
        private Timer _userModifyTimer;
        private IObjectRepository _repository;
        private IDbObjectSourceConnection _sc;
        /// <summary>
        /// Set by ProcessException when the repository reports a parse problem and cleared at the
        /// start of PrepareScriptParse; while set, the parsed model is neither handed to the visual
        /// editor nor turned into an object.
        /// </summary>
        private bool _blockedByTextError;
        private IList<IDocumentView> _visibleViews;
        private IDocumentView _mainView;
        private bool _layoutIsActive;
        private ISchemaComparisonOptions _synchronizationOptions;
        private ISchemaComparisonOptions _minimalSynchronizationOptions;
        private ISchemaObjectNameConverter _nameConverter;
        private bool _showOutParams;
        private bool _canFormat;
        /// <summary>
        /// Snapshot of the visual editor's local object taken before an undo reload; CanRedo and
        /// Redo use it to restore the edited state.
        /// </summary>
        private IDbObject _globalObject;
        private bool _mainViewProminent;
        private int _mainViewSpace;
        protected bool allowDataViewForTable = true;
        /// <summary>
        /// True when the visual side holds changes that the Code view does not yet show; switching
        /// to Code regenerates the DDL only while this is set, and it is cleared once text and
        /// object agree.
        /// </summary>
        private bool _understandModifyTextEditor = true;

        #endregion

        #region Init

        public DbObjectDocument(IIocContainer container, IHierarchy hierarchy, INode item, string initialView)
            : base(container, hierarchy, item, initialView)
        {
            // A visual document opens on its "General" page unless a view was requested;
            // InitVisualEditor later switches this to "Code" when no visual editor exists.
            if (string.IsNullOrEmpty(initialView))
                this.initialView = "General";
            _nameConverter = container.Resolve<ISchemaObjectNameConverter>();
            sqlFormatter = container.ResolveDbLanguage().CreateFormatter();

            RegisterCommandHandlers("Print", "Standard", PrintHandler, PrintStatusHandler);
            RegisterCommandHandlers("StopExecution", "Document", StopExecutionHandler, StopExecutionStatusHandler);
            RegisterCommandHandlers("RefreshDbObject", "Document", RefreshDbObjectHandler, RefreshDbObjectStatusHandler);
            RegisterCommandHandlers("UpdateDatabase", "Document", UpdateDatabaseHandler, UpdateDatabaseStatusHandler);
            RegisterCommandHandlers("ScriptChanges", "Document", ScriptChangesHandler, ScriptChangesStatusHandler);
            // Copying to the clipboard reuses the Update Database status check, so it is enabled
            // only while the document is modified and nothing is running.
            RegisterCommandHandlers("ScriptChangesToClipboard", "Document", ScriptChangesToClipboardHandler, UpdateDatabaseStatusHandler);
            RegisterCommandHandlers("ScriptChangesToQuery", "Document", ScriptChangesToQueryHandler, ScriptToQueryStatusHandler);
            RegisterCommandHandlers("SaveAs", "Standard", SaveAsHandler, SaveAsStatusHandler);
            // No execute handler is given; the status handler alone fills the database list with
            // the object's owner.
            RegisterCommandHandlers("DatabaseSelector_V2", "Document", null, DatabaseSelectorHandler);

            if (ServiceManager.Features.IsAvailable("Debugger"))
            {
                RegisterCompileHandlers();
                RegisterCommandHandlers("Stop", "Debugger", StopExecutionHandler, StopDebuggingStatusHandler);
            }

            _visibleViews = new List<IDocumentView>(2);
            _showOutParams = (bool)ServiceManager.Options.GetValue("Document", "ShowOutputParams");

            // Both subscriptions are removed in Dispose; without that, the global services would
            // keep the closed document alive and keep calling into it.
            ServiceManager.Windows.WindowActivated += OnWindowActivated;
            ServiceManager.Events.
                GetEvent<DbObjectDocumentDbObjectSelected>().
                Subscribe(OnDbObjectDocumentDbObjectSelected, DefaultEventFilter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ServiceManager.Windows.WindowActivated -= OnWindowActivated;
                ServiceManager.Events.
                    GetEvent<DbObjectDocumentDbObjectSelected>().
                    Unsubscribe(OnDbObjectDocumentDbObjectSelected);
                if (_editor != null)
                    _editor.DbObjectChanged -= OnObjectChanged;

                _dbObject = null;
                // Handlers were attached to the manager in Initialize; they are detached here
                // through the current connection's manager.
                if (ConnectionSupport != null)
                {
                    ConnectionSupport.DbObjectManager.ObjectModified -= OnObjectModified;
                    ConnectionSupport.DbObjectManager.ObjectRemoved -= OnObjectRemoved;
                    ConnectionSupport.DbObjectManager.ObjectRenamed -= OnObjectRenamed;
                }
                // A running procedure is cancelled so its completion callbacks do not reach a
                // disposed document.
                if (_procedureExecutor != null && !_procedureExecutor.IsDone)
                    _procedureExecutor.Cancel();
                if (_userModifyTimer != null)
                {
                    _userModifyTimer.Tick -= OnUserModifyTimerTick;
                    _userModifyTimer.Stop();
                    _userModifyTimer = null;
                }
                if (adapterMultiHelper != null)
                {
                    adapterMultiHelper.Dispose();
                    adapterMultiHelper = null;
                }

                _visibleViews.Clear();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        public override string DatabaseName
        {
            get
            {
                // For database objects the owner is the database, so the object's owner overrides
                // the connection's default database.
                if (DbObject != null)
                    return DbObject.Owner;
                return base.DatabaseName;
            }
        }

        protected override void AssignConnectionSupport(IDataConnectionSupport value, bool force)
        {
            // The invalidation handler is moved from the old connection support to the new one, so
            // only one connection can replace the object manager at a time.
            if (ConnectionSupport != null)
                ConnectionSupport.DbObjectManagerInvalidated -= OnObjectManagerInvalidated;

            base.AssignConnectionSupport(value, force);

            if (ConnectionSupport != null)
                ConnectionSupport.DbObjectManagerInvalidated += OnObjectManagerInvalidated;
        }

        protected virtual void RegisterCompileHandlers()
        {
            RegisterCommandHandlers("CompileObject", "Debugger", CompileObjectHandler, CompileObjectStatusHandler);
            RegisterCommandHandlers("CompileObjectDebug", "Debugger", CompileObjectDebugHandler, CompileObjectStatusHandler);
        }

        /// <summary>
        /// Hierarchy that was used for loading the current object.
        /// </summary>
        public IHierarchy DbObjectHierarchy
        {
            get
            {
                return _dbObjectHierarchy;
            }
        }

        public override string Moniker
        {
            get
            {
                return _moniker;
            }
        }

        public bool Invalid
        {
            get { return _invalid; }
            set { _invalid = value; }
        }

        public override IDocumentWindow Window
        {
            set
            {
                // EnsureInitialized runs before the window is attached, so the views exist when
                // the window starts showing them; assigning the same window again does nothing.
                if (base.Window != value)
                {
                    EnsureInitialized();

                    base.Window = value;
                }
            }
        }

        /// <summary>
        /// Indicates that object definition was changed but not applied to the data base.
        /// </summary>
        public override bool Modified
        {
            get
            {
                return base.Modified || _modifiedFlag;
            }
        }

        /// <summary>
        /// The Data view never offers undo. On visual editor pages, undo is offered when the
        /// focused text editor has an undo step, or when an existing object is modified, because
        /// UndoHandlerInner can then reload it from the database.
        /// </summary>
        public override bool CanUndo
        {
            get
            {
                if (Window == null || Window.ActiveView == null)
                    return false;

                string viewName = Window.ActiveView.Name;

                if (viewName == "Data")
                    return false;

                if (IsEditorPageExits(viewName))
                {
                    // Undo is available if the text editor has something to undo
                    bool canUndoScintilla = false;

                    if (_dbObjectEditor.TextEditor != null
                        && ((Control)_dbObjectEditor.TextEditor).Focused)
                    {
                        string unused;
                        canUndoScintilla = _dbObjectEditor.TextEditor.UndoManager.GetLastUndoDescription(out unused) == WinResult.S_OK;
                    }

                    return canUndoScintilla ||
                           (Modified && _dbObject != null && !_dbObject.IsNotCreated);
                }

                return base.CanUndo;
            }
        }

        public override bool CanRedo
        {
            get
            {
                // A focused text editor on a visual page answers from its own undo stack;
                // otherwise a stored pre-undo snapshot enables redo.
                if ((Window != null && Window.ActiveView != null
                    && IsEditorPageExits(Window.ActiveView.Name)
                    && _dbObjectEditor.TextEditor != null && ((Control)_dbObjectEditor.TextEditor).Focused))
                {
                    string unused;
                    return _dbObjectEditor.TextEditor.UndoManager.GetLastRedoDescription(out unused) == WinResult.S_OK;
                }

                if (CurrentGlobalObject != null)
                    return true;

                return base.CanRedo;
            }
        }

        public bool IsRunning
        {
            get
            {
                // True while a procedure execution is still in progress or while the document is
                // being debugged.
                return (_procedureExecutor != null && !_procedureExecutor.IsDone)
                    || IsDebugging;
            }
        }

        protected IDbObjectEditor VisualEditor
        {
            get
            {
                return _editor;
            }
        }

        protected ISchemaObjectNameConverter NameConverter
        {
            get
            {
                return _nameConverter;
            }
        }

        private bool IsDebugging
        {
            get
            {
                return ConnectedDocument.IsDocumentDebugging(Moniker);
            }
        }

        protected virtual bool CanParseStandAloneCode { get { return true; } }

        protected virtual bool CanParseDbObjectCode { get { return false; } }

        protected virtual string TextViewDefaultUIContext { get { return null; } }

        internal IProcedureExecutor ProcedureExecutor
        {
            get
            {
                // Created on first use from the provider's container; the document registers
                // itself and subscribes to start and completion, which toggle
                // showingDataAfterExecute.
                if (_procedureExecutor == null)
                {
                    _procedureExecutor = ServiceManager.GetContainer(base.ConnectionSupport.Provider).Resolve<IProcedureExecutor>();
                    _procedureExecutor.Document = this;
                    _procedureExecutor.StartOperation += OnProcedureExecutorStartOperation;
                    _procedureExecutor.Done += OnProcedureExecutorDone;
                }

                return _procedureExecutor;
            }
        }

        private bool IsPinnedByDefault
        {
            get
            {
                // Source objects are pinned when either the general option or the source-object
                // option is set; other objects follow only the general option.
                bool pinned = (bool)ServiceManager.Options.GetValue("Document", "PinDocumentByDefault");
                if (_dbObject is DbSourceObject)
                {
                    return pinned || (bool)ServiceManager.Options.GetValue("Document", "PinDocumentDbSourceObject");
                }
                else
                {
                    return pinned;
                }
            }
        }

        private Timer UserModifyTimer
        {
            get
            {
                // The 500 ms interval debounces typing. OnUserTextChange restarts it on every
                // change, so with keystrokes 200 ms apart, parsing runs once, 500 ms after the
                // last key.
                if (_userModifyTimer == null)
                {
                    _userModifyTimer = new Timer();
                    _userModifyTimer.Interval = 500;
                    _userModifyTimer.Tick += OnUserModifyTimerTick;
                }
                return _userModifyTimer;
            }
        }

        protected virtual bool CanParseText { get { return true; } }

        protected IObjectRepository Repository
        {
            get
            {
                // Returns null when the document cannot parse text or no repository is registered.
                // Because ErrorHandler is this document, parse problems arrive in
                // ProcessException; PrepareScriptParse clears the field to force a fresh
                // repository per parse.
                if (CanParseText && _repository == null && container.IsRegistered<IObjectRepository>())
                {
                    RepositoryOptions options = new RepositoryOptions(this.SourceConnection);
                    options.ErrorHandler = this;
                    _repository = container.Resolve<IObjectRepository>(options);
                    _repository.Mapper = container.Resolve<Devart.DbForge.Repository.IObjectMapper>("ScriptMapper", this.SourceConnection);
                }
                return _repository;
            }
        }

        protected IDbObjectSourceConnection SourceConnection
        {
            get
            {
                if (_sc == null)
                {
                    // Built once from the Code view's source. The default database is the object's
                    // name when the object itself is a database, otherwise its owner; "dbo" is the
                    // default schema.
                    _sc = container.Resolve<IDbObjectSourceConnection>("ScriptSource", codeEditor.Source, this);
                    _sc.DefaultOwners.Add(DbObjectType.Database, DbObject.ObjectType == "Database" ? DbObject.Name : DbObject.Owner);
                    _sc.DefaultOwners.Add(DbObjectType.Schema, "dbo");
                }

                return _sc;
            }
        }

        protected ISchemaComparisonOptions SynchronizationOptions
        {
            get
            {
                // With a visual editor, its options are used; otherwise options are built lazily
                // from the comparison service and tuned by TuneSynchronizationOptions.
                if (_editor != null)
                {
                    return _dbObjectEditor.SynchronizationOptions;
                }
                else
                {
                    if (_synchronizationOptions == null)
                        CreateSynchronizationOptions();

                    return _synchronizationOptions;
                }
            }
        }

        protected ISchemaComparisonOptions MinimalSynchronizationOptions
        {
            get
            {
                if (_editor != null)
                {
                    return _dbObjectEditor.MinimalSynchronizationOptions;
                }
                else
                {
                    // Built once through the script generation helper; the transaction setting is
                    // then copied from the document options.
                    if (_minimalSynchronizationOptions == null)
                    {
                        IDbObjectScriptGenerationHelper helper = container.Resolve<IDbObjectScriptGenerationHelper>();
                        _minimalSynchronizationOptions = helper.CreateMinimalSynchronizationOptions();
                        TuneMinimalSynchronizationOptions(_minimalSynchronizationOptions);
                    }

                    return _minimalSynchronizationOptions;
                }
            }
        }

        protected virtual string TextViewCaption
        {
            get { return GlossaryRes.Sql; }
        }

        protected bool SaveAsText
        {
            get
            {
                // Text mode is used when there is no visual editor, or for a source object whose
                // active view is the code editor; Save and script generation then work from parsed
                // text instead of the editor's object.
                return _editor == null || (this._dbObject is DbSourceObject && _defaultView.Control == codeEditor);
            }
        }

        #endregion

        #region ToolWindow Methods

        private IDbObject CurrentGlobalObject
        {
            get
            {
                return _globalObject;
            }
            set
            {
                _globalObject = value;
            }
        }

        /// <summary>
        /// Runs on open and again on reload. It binds the object, refreshes name and icon,
        /// describes it, builds the visual editor, and then prepares the views for either text-only
        /// or visual editing. Manager events are subscribed at the end.
        /// </summary>
        public virtual void Initialize(IHierarchy dbObjectHierarchy, IDbObject dbObject)
        {
            // Invalid documents stay uninitialized, so EnsureInitialized can run Initialize again
            // once the flag is cleared.
            if (!Invalid)
                _initialized = true;

            // _originalObjectId is set by an earlier InitObjectForEdit, so a second call is
            // treated as a reload that reuses existing views.
            IsReloading = _originalObjectId != null;

            CurrentGlobalObject = null;

            try
            {
                firstTextViewOpen = true;

                // Returns before any state changes when the user cancels the reload prompt; the
                // finally block still resets IsReloading.
                if (ShowUpdateMessage())
                    return;

                // hierarchy for open document procedure
                _dbObjectHierarchy = (HierarchyBase)dbObjectHierarchy;

                // object initialize to editing
                InitObjectForEdit((dbObject as DbObject));

                UpdateDocumentProperties(dbObject as DbObject);

                OnReload();

                // setup DbObject editor property and icon
                InitEditorProperties();

                // Only objects that exist in the database are described; Debuggable forces a fresh
                // describe for procedures and triggers.
                if (!Invalid && !(dbObject as DbObject).IsNotCreated)
                    DescribeSingleObject(dbObject, Debuggable);

                OnVisualEditorInitializing(dbObject);

                InitVisualEditor();

                if (!IsReloading)
                    InitLayout();

                // layout preparation
                DocumentView codeView = CreateDocumentViewForTextEditor();
                DocumentView dataView = CreateDocumentViewForDataView();

                // if view only code and save as text
                if (dbObject is DbSourceObject || _editor == null)
                {
                    codeEditor.ReadOnly = !CanParseStandAloneCode;

                    textModifiedByUser = Modified;
                    PrepareDocumentViewsForStandAlone(codeView, dataView);
                }
                // if view only design
                else
                {
                    codeEditor.ReadOnly = !CanParseDbObjectCode;

                    // When the visual editor supplies its own code editor, the Code view's source
                    // stops reporting errors, leaving error reporting to that editor.
                    if (!Invalid && _dbObjectEditor != null && _dbObjectEditor.TextEditor is ICodeEditor)
                        ((IDbSource)codeEditor.Source).ErrorProvider = null;

                    PrepareDocumentViewsForDbObject(codeView, dataView);
                }

                // On reload the document-changed notification is raised explicitly, because
                // DescribeForChanges suppresses it while IsReloading is set.
                if (IsReloading && codeEditor != null)
                    OnDocumentChanged(true);

                // Loading the object and its DDL marks the document dirty, so the flag is cleared
                // once all views are filled.
                SetModified(false);

                // InitObjectForEdit removes these handlers from the previous manager first, so
                // repeated Initialize calls do not double the subscriptions.
                _objectManager.ObjectModified += OnObjectModified;
                _objectManager.ObjectRemoved += OnObjectRemoved;
                _objectManager.ObjectRenamed += OnObjectRenamed;
            }
            finally
            {
                IsReloading = false;
            }

            // Source objects and triggers get their own UI contexts on the Code view; other
            // objects keep the default context set when the view was created.
            if (dbObject is DbSourceObject)
                ((DocumentView)Views["Code"]).UIContext = "Code";
            else if (dbObject is DbTrigger)
                ((DocumentView)Views["Code"]).UIContext = "CodeObject";

            if (codeEditor != null)
                PrepareScriptScopeProvider();

            OnViewsCreated();

            // Only an editable Code view enables the delayed text-to-object parse in
            // OnUserTextChange.
            _canFormat = codeEditor != null && !codeEditor.ReadOnly;
        }

        public void SelectSubObject(IDbObject dbObject)
        {
            if (_dbObjectEditor != null)
                _dbObjectEditor.SelectSubObject(dbObject);
        }

        protected virtual void OnVisualEditorInitializing(IDbObject dbObject)
        {
        }

        protected virtual IOptionGroup GetDescriberOptions(IDbObject dbObject)
        {
            return null;
        }
        #endregion

        #region Browse object management

        protected override void OnCodeEditorEnter()
        {
            SetPropertiesObject();
        }

        protected override void OnDataViewEnter()
        {
            SetPropertiesObject();
        }

        /// <summary>
        /// Describer options come from the subclass, and force makes it skip cached details. The
        /// subclass hook runs again afterward, because describing can replace the object's
        /// contents.
        /// </summary>
        private void DescribeSingleObject(IDbObject value, bool force)
        {
            IDbObjectDescriber describer = container.Resolve<IDbObjectDescriber>();
            describer.Options = GetDescriberOptions(value);
            describer.ForceRefresh = force;
            describer.DescribeSingleObject(value);

            OnVisualEditorInitializing(value);
        }

        /// <summary>
        /// Sets Property object
        /// </summary>
        /// <param name="globalObject">The global object.
        /// If null will be used text editor`s LocalObject if any.</param>
        private void SetPropertiesObject(IDbObject globalObject = null)
        {
            // With no argument, the visual editor's local object is shown; the property window is
            // cleared when neither exists.
            IDbObject selectedObject = globalObject ?? _dbObjectEditor?.LocalObject;
            ((ISelectedObjectsContainer)this.Window).SelectedObject = selectedObject != null
                ? BrowseComponentBuilder.GetBrowseComponent(selectedObject.ObjectType, selectedObject, selectedObject.FullName)
                : null;
        }

        protected bool DefaultEventFilter(IDbObject dbObject)
        {
            // Lets selection events through only while a visual editor object exists: null clears
            // the selection, and otherwise the event must concern the object itself or one of its
            // direct children.
            IDbObject selectedObject = _dbObjectEditor?.LocalObject;
            if (selectedObject == null)
                return false;
            return (dbObject == null || dbObject == selectedObject || dbObject.OwnerObject == selectedObject);
        }

        private void OnWindowActivated(IWindow window)
        {
            // Activation events arrive for every window; only this document's window refreshes the
            // property window.
            if (window != Window)
                return;
            SetPropertiesObject();
        }

        #endregion

        #region Private Methods

        private bool ShowUpdateMessage()
        {
            // Asks only on reload with unsaved edits. Button 0 saves, 1 discards and 2 cancels;
            // while debugging there is no Cancel, and a failed save does not stop the reload.
            // Example: the user clicks Yes and the save fails outside debugging, so the method
            // returns true and the reload stops.
            if (IsReloading && Modified)
            {
                int result = 0;
                bool isDebugging = false;
                if (ServiceManager.IsServiceLoaded<IDebuggerService>())
                    isDebugging = ServiceManager.Debugger.IsDocumentDebugging(_moniker);
                if (isDebugging)
                {
                    result = ServiceManager.Messages.ShowMessage(
                        null, String.Format(SR.ObjectModification, Name), ServiceManager.Messages.DefaultCaption,
                        new string[] { GlossaryRes.YesButton, GlossaryRes.NoButton }, 0, 1, MessageIcon.Question);
                }
                else
                {
                    result = ServiceManager.Messages.ShowMessage(
                        null, String.Format(SR.ObjectModification, Name), ServiceManager.Messages.DefaultCaption,
                        new string[] { GlossaryRes.YesButton, GlossaryRes.NoButton, GlossaryRes.CancelButton }, 0, 2, MessageIcon.Question);
                }

                // break
                // if click Cancel or NoButton and no save
                if (result == 2 || (result == 0 && !ServiceManager.Documents.
                    SaveDocument(this, SaveOptions.AutoSave) && !isDebugging))
                {
                    return true;
                }
            }

            return false;
        }

        private void InitObjectForEdit(DbObject value)
        {
            // The connection support follows the object, so switching objects also switches
            // connection and manager; the id is computed after the new manager is in place.
            _dbObject = value;
            IDataConnectionSupport connectionSupport = value.ConnectionSupport;
            base.ConnectionSupport = connectionSupport;
            if (_objectManager != null)
            {
                _objectManager.ObjectModified -= OnObjectModified;
                _objectManager.ObjectRemoved -= OnObjectRemoved;
                _objectManager.ObjectRenamed -= OnObjectRenamed;
            }
            _objectManager = (DbObjectManager)connectionSupport.DbObjectManager;
            _originalObjectId = _objectManager.GetObjectId(value.GetType(), value.FullName, null);

        }

        private void InitEditorProperties()
        {
            // Icon and pinned state are set only on first load; on reload only the new-object flag
            // is refreshed.
            IsNew = _dbObject.IsNotCreated;
            if (!_isReloading)
            {
                IsPinned = IsPinnedByDefault;
                INodeFactory nodeFactory = _dbObject.ConnectionSupport.DbObjectNodeFactory;
                if (!_dbObject.IsNotCreated)
                {
                    // Existing objects take the icon of a real tree node; new objects take the
                    // generic icon for their type.
                    INode node = nodeFactory.CreateNode(_dbObject);
                    ImageId = node.IconIndex;
                }
                else
                    ImageId = nodeFactory.GetNodeImageIndex(_dbObject.ObjectType);
            }
        }

        private void InitVisualEditor()
        {
            // The editor is created once per document. With no editor, the document falls back to
            // text-only mode and opens on Code instead of General.
            if (_editor == null)
            {
                IDbObjectEditorFactory factory = ServiceManager.GetContainer(DbObject.ConnectionSupport.Provider).
                    Resolve<IDbObjectEditorFactory>();
                _editor = factory.CreateEditor(this._dbObject);
                if (_editor != null)
                {
                    _dbObjectEditor = (DbObjectEditor)_editor;
                }
                else
                {
                    // if no visual editor
                    // auto set view Code
                    if (InitialView == "General")
                        initialView = "Code";
                    return;
                }
            }
            else
            {
                // On reuse the change handler is detached here and attached again at the end, so
                // reloads never subscribe it twice.
                _editor.DbObjectChanged -= OnObjectChanged;
            }

            // A missing local object means the editor has never been initialized, so the requested
            // initial view must be created and opened now.
            bool isSetPartitialDescribe = !Invalid && _dbObjectEditor.LocalObject == null;
            if (!Invalid)
                _editor.Initialize(this._dbObject, this);

            // Editor pages are registered on first load only; reloads reuse the existing view
            // objects.
            if (!_isReloading)
            {
                foreach (IDocumentView pageView in RegisterEditorPages())
                    RegisterView(pageView);
            }

            if (!Invalid)
            {
                CreateViewControl(Views["General"]);
            }
            if (isSetPartitialDescribe && Window != null)
            {
                IDocumentView view = Views[InitialView];
                // An initial view name that matches no registered view is a hard error, not a
                // silent fallback.
                if (view == null)
                    throw new InvalidOperationException("InitialView cannot be found: " + InitialView);

                CreateViewControl(view);
                Window.OpenView(view);
                this.Window.ActiveView = view;
            }

            // Register CodeEditor snippets
            if (!Invalid)
            {
                ICodeEditor textCodeEditor = _dbObjectEditor.TextEditor as ICodeEditor;
                // The helper attaching completion windows to the editor's code control is created
                // only once per document.
                if (textCodeEditor != null && adapterMultiHelper == null)
                {
                    adapterMultiHelper = container.Resolve<ISqlCompleteWindowMultiHostHelper>(container, textCodeEditor, this);
                    adapterMultiHelper.CreateAdapterHelpers(null);
                }
            }

            _editor.DbObjectChanged += OnObjectChanged;
        }

        private DocumentView CreateDocumentViewForTextEditor()
        {
            // On reload the existing Code view is reused so open windows keep their tab; otherwise
            // a new view is created with image id 1600.
            DocumentView codeView = IsReloading ? (DocumentView)Views["Code"] : new DocumentView(
                            "Code", TextViewCaption, TextViewDefaultUIContext, string.Empty, 1600);
            CreateViewControl(codeView);
            // In split layout the Code view is visible next to the designer, so the full
            // definition and its DDL are loaded immediately instead of on first switch.
            if (!Invalid && IsLayoutActive && _editor != null && !(_dbObjectEditor.LocalObject is DbSourceObject))
                FullDescribeVisualObject();
            return codeView;
        }

        private DocumentView CreateDocumentViewForDataView()
        {
            DocumentView dataView = null;
            bool isProcedure = DbObject is IDbProcedure;
            // Only procedures, and tables when allowed, get a Data view; other objects return null
            // and no Data tab is added.
            if (isProcedure || (DbObject is IDbTable && allowDataViewForTable))           // data preview for table
            {
                if (IsReloading)
                {
                    dataView = (DocumentView)Views["Data"];
                }
                else
                {
                    dataView = new DocumentView(
                        "Data", GlossaryRes.Data, "Data", string.Empty, 1602);

                    // The expression groups as (not procedure and option set) or initial view is
                    // Data. Example: a procedure opened with initial view "Data" gets a visible
                    // view, while a table with the option off and initial view "General" does not.
                    dataView.Visible = !isProcedure && (bool)ServiceManager.Options.GetValue("Document", "ShowTableDataView") || initialView == "Data";
                    if (dataView.Visible)
                        _needReExecute = true;
                }
            }
            return dataView;
        }

        private void PrepareDocumentViewsForStandAlone(DocumentView codeView, DocumentView dataView)
        {
            // In text mode the Code view is filled with the object's creation DDL at once.
            AssignFirstDdl(_dbObject, false);

            if (IsReloading)
            {
                ShowDataAfterExecute(_dbObject);
            }
            else
            {
                RegisterView(codeView);
                if (dataView != null)
                    RegisterView(dataView);

                // Without a requested view, the first registered view, Code, becomes the main
                // view.
                if (!String.IsNullOrEmpty(InitialView))
                    _mainView = Views[InitialView];
                else
                    _mainView = Views[0];
            }
        }

        private void PrepareDocumentViewsForDbObject(DocumentView codeView, DocumentView dataView)
        {
            if (!IsReloading)
            {
                RegisterView(codeView);
                if (dataView != null)
                    RegisterView(dataView);
            }
            else
            {
                // On reload the DDL is rebuilt only if Code was the active view; otherwise,
                // outside split layout, the text is cleared and ShowDdlCode rebuilds it when Code
                // is next shown.
                if (_defaultView == codeView)
                    AssignFirstDdl(_dbObject, false);

                else if (!IsLayoutActive)
                    base.Text = String.Empty;

                ShowDataAfterExecute(_dbObject);
            }
        }

        private void PrepareScriptScopeProvider()
        {
            IDbSource source = (IDbSource)codeEditor.Source;

            IAnsiQuotesSettingProvider ansiQuotesSettingProvider = _dbObject as IAnsiQuotesSettingProvider;

            // Script state follows the object's quoting setting and database, so completion and
            // parsing read identifiers as the server does.
            if (ansiQuotesSettingProvider != null)
                source.ScriptState.AnsiQuotes = ansiQuotesSettingProvider.AnsiQuotes;

            source.ScriptState.Database = _dbObject.Owner;

            // Server-wide completion scope is added for editable code, source objects, and the
            // listed read-only kinds that contain query text.
            if (!codeEditor.ReadOnly || _dbObject is DbSourceObject ||
                (_dbObject != null && (_dbObject.ObjectType == "View" || _dbObject.ObjectType == "Trigger" ||
                _dbObject.ObjectType == "DdlTrigger" || _dbObject.ObjectType == "Event" || _dbObject.ObjectType == "MaterializedView")))
            {
                SqlCompleteUtils.AddServerScope(base.ConnectionSupport, DatabaseName, false, true);
            }

        }

        private IList<IDocumentView> RegisterEditorPages()
        {
            IList<IDocumentView> result = new List<IDocumentView>();
            foreach (IEditorPageInfo pageInfo in _dbObjectEditor.GetEditorPages())
            {
                // One view is made per editor page, carrying the page control and its default
                // visibility.
                DocumentView vi = new DocumentView(pageInfo.Name, pageInfo.Title, pageInfo.UIContext, pageInfo.ShortcutContext, pageInfo.ImageId, false);
                vi.Control = pageInfo.EditorPage;
                vi.Visible = pageInfo.VisibleByDefault;
                result.Add(vi);
            }
            return result;
        }

        protected internal override void CreateViewControl(IDocumentView view)
        {
            // Editor pages load their controls lazily; a page view without a control gets one from
            // the visual editor before the base class hosts it.
            if (view.Control == null && IsEditorPageExits(view.Name))
                ((DocumentView)view).Control = _dbObjectEditor.LoadEditorPage(null, view.Name);
            base.CreateViewControl(view);
            if (view.Name == "Code" && _dbObject != null)
            {
                IAnsiQuotesSettingProvider ansiQuotesSettingProvider = _dbObject as IAnsiQuotesSettingProvider;
                if (ansiQuotesSettingProvider != null)
                    ((IDbSource)codeEditor.Source).GetScriptState(Point.Empty, TextAction.None).AnsiQuotes = ansiQuotesSettingProvider.AnsiQuotes;
                codeEditor.HelpContext.Keywords[0] = new HelpKeyword(CommonHelpKeywords.CodeEditor, HelpKeywordUsage.TopLevel);

                // The split bar is hidden only on the Code tab.
                codeEditor.SetProperty("AllowSplit", false);  // Hide split bar for the Code tab page
            }
        }


        #region OnActivate

        public override void CreateErrorMarker(IError error)
        {
            // When an editor page is active, markers go into the visual editor's own text editor
            // if it has one, else into the Code view.
            if (_defaultView != null && IsEditorPageExits(_defaultView.Name))
            {
                ITextEditor parent = null;
                if (_dbObjectEditor != null)
                    parent = _dbObjectEditor.TextEditor;

                if (parent != null)
                    base.CreateErrorMarker(error, parent);
                else
                    base.CreateErrorMarker(error, codeEditor);
            }
            else
                base.CreateErrorMarker(error);
        }

        public override void NavigateToError(IError error)
        {
            ITextEditor parent = null;

            // Visual-editor navigation is used when there is no Code view or the error is not of
            // Error category, and then only if the designer is active, the Code view is missing,
            // or the Code view is read-only.
            if (!(codeEditor != null && error.Category == ErrorCategory.Error) && _editor != null)
            {
                // NOTE: if view Design or the text editor is readOnly
                if (codeEditor == null || IsEditorPageExits(_defaultView.Name) || codeEditor.ReadOnly)
                    parent = _dbObjectEditor.TextEditor;
            }

            // Errors are handled here only when they belong to this document; all others go to the
            // base navigation.
            if (parent != null && MiscUtils.CompareMonikers(Moniker, error.Moniker))
            {
                _dbObjectEditor.ActivatePage("General");
                if (ServiceManager.Windows.ActiveWindow != this.Window)
                    this.Window.Activate();

                (parent as Control).Focus();
                // The span is shifted back by one line and column, undoing the shift applied when
                // parse errors were added, and the caret goes to its end.
                Rectangle rect = error.Span.Shift(-1, -1).ToRect();
                parent.CaretPosition = new Point(rect.Right, rect.Bottom);
            }
            else
                base.NavigateToError(error);
        }

        #endregion

        public override void OnActivate()
        {
            EnsureInitialized();
            base.OnActivate();

            // Restores the visual editor's active page when the window regains focus.
            if (_editor != null && !Invalid && _dbObjectEditor.ActiveEditorPage != null)
            {
                ShowView(_dbObjectEditor.ActiveEditorPage.Id);
                _dbObjectEditor.ActiveEditorPage.Activate();
            }
        }

        public override void OnActiveViewChanging(IDocumentView view, ref bool cancel)
        {
            if (Invalid)
                return;

            EnsureInitialized();

            // The first switch to Code on an existing object loads the full definition once, so
            // the generated DDL is complete.
            if (!IsNew && _editor != null && view.Control == codeEditor && firstTextViewOpen)
            {
                _dbObjectEditor.FullDescribeObject();
                firstTextViewOpen = false;

                _understandModifyTextEditor = true;
            }

            // The active page saves its control values first, so the generated DDL includes edits
            // still held in controls; the text is rebuilt only if visual changes are pending and
            // the last text parse did not fail.
            if (view.Control == codeEditor && _editor != null)
            {
                // save changes on active page
                if (_dbObjectEditor.ActiveEditorPage != null)
                    _dbObjectEditor.ActiveEditorPage.SaveControlsState();

                // show changes on TE
                if (_understandModifyTextEditor && !_dbObjectEditor.IsBlockedByTextError)
                    ShowDdlCode();
            }

            // For lazy loading Editors which are hidden or shown via Ctrl-. command
            if (IsEditorPageExits(view.Name))
            {
                // A page load failure is reported and cancels the switch, leaving the previous
                // view active.
                CreateViewControl(view);
                try
                {
                    _dbObjectEditor.LoadEditorPage(null, view.Name);
                }
                catch (Exception ex)
                {
                    // cancel active view changing
                    ServiceManager.HandleException(this, ex);
                    cancel = true;
                }
            }
        }
        
        private bool DescribeObjectForEdit()
        {
            // Parses the current text; on failure, errors are already in the error list and the
            // visual editor is left unchanged.
            DbObject dbObject = GetObjectFromModel();
            if (dbObject == null)
                return false;

            // Parsed text cannot tell whether the object exists, so the flag is copied from the
            // document's object.
            dbObject.IsNotCreated = _dbObject.IsNotCreated;

            OnVisualEditorInitializing(dbObject);

            // Loading brackets keep the reload from marking the document dirty through
            // OnObjectChanged; afterward the text is the source of truth, so no DDL regeneration
            // is pending.
            base.BeginLoading();
            _refreshVisualEditor = true;

            try
            {
                _editor.Reload(dbObject, false);
            }
            finally
            {
                base.EndLoading();
                _refreshVisualEditor = false;

                _understandModifyTextEditor = false;
            }

            return true;
        }

        private void FullDescribeVisualObject()
        {
            // New objects have nothing in the database to describe, so only the DDL is shown.
            if (!IsNew)
                _dbObjectEditor.FullDescribeObject();

            firstTextViewOpen = false;
            ShowDdlCode();
        }

        private void ShowDdlCode()
        {
            // Takes the editor's current DDL, formatted unless the object is source code whose
            // layout must be kept.
            string ddl = _editor.GetCurrentDdlText(false);

            if (CanFormatObjectText(_dbObject))
                ddl = sqlFormatter.FormatText(ddl);

            base.BeginLoading();

            try
            {
                // for new DbSource object assign string before execute
                if (_dbObjectEditor.LocalObject is DbSourceObject && !codeEditor.ReadOnly && ddl != codeEditor.Text)
                {
                    if (!Modified)
                        codeEditor.InitializeText(ddl);
                    else
                    {
                        codeEditor.ReplaceText(new Point(0, 0),
                        new Point(codeEditor.GetLineLength(codeEditor.LinesCount - 1),
                        codeEditor.LinesCount - 1), ddl);
                    }

                    return;
                }

                // Assigning Text can mark the document modified. If it was clean before, it is
                // marked clean again and its name and moniker are refreshed, because only the
                // display changed.
                bool isNotModified = !Modified;
                base.Text = ddl;

                PrepareScriptParse();

                // set modified after base.Text
                if (Modified && isNotModified)
                {
                    SetModified(false);
                    DescribeForChanges(_dbObject, true);
                }
            }
            finally
            {
                base.EndLoading();

                _understandModifyTextEditor = false;
            }
        }

        /// <summary>
        /// Use it only to do own equal operation of SynchronizationOptions during save/script changing
        /// </summary>
        protected virtual void TuneSynchronizationOptions(IOptionGroup options)
        {
            // Starts from the helper's defaults and then turns off removal of control characters.
            container.Resolve<IDbObjectScriptGenerationHelper>().TuneSynchronizationOptions(options);
            options.SetValue("RemoveControlChars", false);
        }

        protected virtual void TuneMinimalSynchronizationOptions(IOptionGroup options)
        {
            options.SetValue("ExecuteAsSingleTransaction", ServiceManager.Options.GetValue("Document", "UseTransactions"));
        }

        private void CreateSynchronizationOptions()
        {
            IComparisonService comparison = container.Resolve<IComparisonService>();
            _synchronizationOptions = comparison.Container.Resolve<ISchemaComparisonOptions>();
            TuneSynchronizationOptions(_synchronizationOptions);
        }

        protected virtual IDbObjectModel GetModelFromRepository()
        {
            // Takes the first database root from the parsed script and returns the first member of
            // the edited object's type, or null if the script defines none.
            IList<IDbObjectModel> dbObjects = this.Repository.GetRootObjects(DbObjectType.Database)[0].Members.GetMembersOfType(DbObjectType.FromString(DbObject.ObjectType));
            return dbObjects.Count > 0 ? dbObjects[0] : null;
        }

        private void PrepareScriptParse()
        {
            // Dropping the repository makes the Repository property build a fresh one from the
            // current text.
            this._repository = null;
            _blockedByTextError = false;

            if (this.Repository == null || !CanParseText)
                return;

            // Filling parses the script; problems come back through ProcessException, which may
            // set _blockedByTextError before the check below.
            this.Repository.Fill(null);

            if (_editor != null && !_blockedByTextError)
                _dbObjectEditor.Repository = this.Repository;
        }
        
        /// <summary>
        /// Turns the Code view text into a new object. It uses the repository model when one
        /// exists, the language parser otherwise, or simply the raw text for source objects. The
        /// result is then checked against rules every edit must keep. Returns null after adding
        /// errors to the error list.
        /// </summary>
        private DbObject GetObjectFromModel()
        {
            DbObject dbObject = null;

            // Old errors are cleared first, so the list shows only problems in the current text.
            ServiceManager.ErrorList.RemoveErrors(this);
            string errorMessage = String.Empty;

            this._repository = null;
            try
            {
                PrepareScriptParse();
            }
            catch (ObjectAlreadyExistsException messageBoxEx)
            {
                errorMessage = messageBoxEx.Message;
            }

            if (string.IsNullOrEmpty(errorMessage))
            {
                if (CanParseText)
                {
                    if (this.Repository != null)
                    {
                        IDbObjectModel objectModel = null;
                        if (_editor != null)
                            _dbObjectEditor.IsBlockedByTextError = _blockedByTextError;

                        if (!_blockedByTextError)
                            objectModel = GetModelFromRepository();

                        // A blocked parse or a script without a matching object counts as an
                        // error; so does each reference that cannot be resolved, and each one gets
                        // its own entry in the error list.
                        bool hasErrors = objectModel == null;

                        if (!hasErrors)
                        {
                            foreach (IDbObjectReference unresolvedReference in objectModel.UnresolvedReferences)
                            {
                                hasErrors = true;
                                ScriptLocation location = unresolvedReference.Object != null
                                    ? unresolvedReference.Object.Location as ScriptLocation
                                    : GetScriptLocation(unresolvedReference);
                                // Locations are shifted by one line and column, the same shift
                                // ProcessException applies and NavigateToError reverses; a
                                // reference without a location gets an empty span.
                                TextSpan span = location?.Span == null ? TextSpan.Empty : location.Span.Shift(1, 1);
                                this.AddError(ErrorCategory.Error, String.Format(ProviderSR.ParseUnknownIdentifier, unresolvedReference.Name),
                                       this.Moniker, span);
                            }
                        }

                        if (hasErrors)
                        {
                            errorMessage = DbErrorsRes.ParseObjectErrorMessage;
                        }
                        else
                        {
                            // The model is applied to a clone of the editor's local object, or of
                            // the document object, so a failed transform leaves both untouched.
                            DbObject localDbObject = (DbObject)(_dbObjectEditor?.LocalObject ?? DbObject).CloneTo(null);
                            container.Resolve<IDbObjectTransformer>().ToDbObjectFromModel(container, localDbObject, objectModel);
                            dbObject = localDbObject;
                        }
                    }
                    else // parse using only SQLParser
                    {
                        IDbLanguageService lanService = container.ResolveDbLanguage();
                        DbObjectsInfo info = new DbObjectsInfo();
                        info.ConnectionSupport = base.ConnectionSupport;
                        info.ServerInformation = this._dbObject.ServerInformation;
                        // The parser needs the connection, server info, owner and quoting mode to
                        // resolve names as the database would.
                        info.Owner = _editor != null ? _dbObjectEditor.LocalObject.Owner : _dbObject.Owner;

                        IAnsiQuotesSettingProvider ansiQuotesSettingProvider = _dbObject as IAnsiQuotesSettingProvider;
                        if (ansiQuotesSettingProvider != null)
                            info.AnsiQuotes = ansiQuotesSettingProvider.AnsiQuotes;

                        using (System.IO.StringReader readerCode = new System.IO.StringReader(base.Text))
                            lanService.GetDatabaseObjects(readerCode, info);

                        // Empty or syntactically broken text asks the user to use the designer;
                        // text defining other object kinds reports that only this kind is allowed.
                        if (info.DbObjects.Count == 0 || info.HasSyntaxErrors)
                            errorMessage = DbErrorsRes.DbObjectDocument_SwitchToDesign;
                        else if (info.DbObjects.ContainsKey(_dbObject.ObjectType))
                        {
                            if (info.DbObjects[_dbObject.ObjectType].Count > 0)
                                dbObject = (DbObject)info.DbObjects[_dbObject.ObjectType][0];
                        }
                        else
                            errorMessage = string.Format(
                                CultureInfo.CurrentCulture, DbErrorsRes.DbObjectSource_OnlyTypeName, _dbObject.ObjectType.ToUpperInvariant());

                        // The visual editor is blocked while the text does not parse, so it cannot
                        // show stale data.
                        if (_editor != null)
                            this._dbObjectEditor.IsBlockedByTextError = !string.IsNullOrEmpty(errorMessage);
                    }
                }
                else if (_dbObject is DbSourceObject)
                {
                    // Source objects that cannot be parsed keep the raw text on a clone; during a
                    // save the cached details are reset first, so the describe below reads the
                    // database again.
                    DbSourceObject dbsObj = (DbSourceObject)_dbObject.CloneTo(null);
                    if (saving)
                        _dbObject.ResetDescribe();

                    if (!_dbObject.IsNotCreated)
                        DescribeSingleObject(dbsObj, !Debuggable);

                    dbsObj.SourceText = base.Text;
                    dbObject = dbsObj;
                }
                else
                    dbObject = null;
            }

            if (!string.IsNullOrEmpty(errorMessage))
                AddError(ErrorCategory.Error, errorMessage, this.Moniker, new TextSpan());

            if (dbObject != null)
            {
                // restore parameter values
                if (_dbObject.ObjectType == "Procedure" || _dbObject.ObjectType == "Function")
                    RestoreParameters((DbStoredProcedure)dbObject, (DbStoredProcedure)(_dbObject));

                if (!_dbObject.IsNotCreated)
                {
                    // An existing object may not move to another database, or to another schema
                    // when the server supports schemas; names are compared through the converter,
                    // and a mismatch discards the parsed object.
                    if (NameConverter.Compare(_dbObject.Owner, dbObject.Owner, ValidateOptions.CheckObjectExists) != 0)
                    {
                        AddError(ErrorCategory.Error, DbErrorsRes.DbObjectSource_NoChangeDatabase, this.Moniker, new TextSpan());
                        dbObject = null;
                    }
                    else if (base.ConnectionSupport.ServerInformation.IsPropertySupported("SupportsSchemaName"))
                    {
                        if (NameConverter.Compare(_dbObject.SchemaName, dbObject.SchemaName, ValidateOptions.CheckObjectExists) != 0)
                        {
                            AddError(ErrorCategory.Error, DbErrorsRes.DbObjectSource_NoChangeSchema, this.Moniker, new TextSpan());
                            dbObject = null;
                        }
                    }
                }

                if (dbObject != null && dbObject.ObjectType == "Table")
                {
                    // Counts constraints of type "Primary". Example: a table script with two such
                    // constraints gives a count of 2, so an error is added and null returned.
                    if (((DbTable)dbObject).Constraints.Cast<IDbConstraint>().Count(constraint => constraint.Type == "Primary") > 1)
                    {
                        AddError(ErrorCategory.Error, DbErrorsRes.DbObjectSource_OnlyOnePk,
                         this.Moniker, new TextSpan());

                        dbObject = null;
                    }
                }

            }

            return dbObject;
        }

        private ScriptLocation GetScriptLocation(IDbObjectReference doRef)
        {
            return doRef?.Location as ScriptLocation;
        }

        /// <summary>
        /// Copies each old value to the new parameter with the same name, as judged by the name
        /// converter. Parameters without a match keep their parsed values.
        /// </summary>
        private void RestoreParameters(DbStoredProcedure newProc, DbStoredProcedure oldProc)
        {
            foreach (DbParameter newParam in (CollectionBase)newProc.Parameters)
            {
                foreach (DbParameter oldParam in (CollectionBase)oldProc.Parameters)
                {
                    if (NameConverter.Compare(newParam.Name, oldParam.Name, ValidateOptions.CheckObjectExists) == 0)
                    {
                        newParam.Value = oldParam.Value;
                        break;
                    }
                }
            }
        }

        public override void OnActiveViewChanged(IDocumentView view)
        {
            base.OnActiveViewChanged(view);
            // The view is remembered even for invalid documents, so later save, print and undo
            // logic knows which view was last active.
            _defaultView = view;
            if (Invalid)
                return;

            if (view.Name == "Data" || view.Name == "Code")
            {
                this.BeginLoading();
                try
                {
                    if (view.Name == "Data")
                    {
                        // the control has to be created here
                        CreateViewControl(view);
                        // The Data view control is created on first activation, and its query runs
                        // again only when marked stale.
                        if (_needReExecute)
                            ShowDataAfterExecute(_dbObject);
                    }
                    else if (view.Name == "Code")
                    {
                        ICodeEditor viewCodeEditor = view.Control as ICodeEditor;
                        if (viewCodeEditor != null)
                        {
                            // Showing the Code view reparses its text so errors and completion
                            // reflect the current content.
                            viewCodeEditor.Source.Parse();
                        }
                    }
                }
                finally
                {
                    base.EndLoading();
                }
            }
            else
                if (view.Control is IEditorPage)
            {
                // Any other view holding an editor page becomes the visual editor's active page,
                // and that editor's text, if any, is reparsed.
                _dbObjectEditor.ActiveEditorPage = (IEditorPage)view.Control;
                ICodeEditor textCodeEditor = _dbObjectEditor.TextEditor as ICodeEditor;
                if (textCodeEditor != null)
                    textCodeEditor.Source.Parse();
            }
        }

        public override string MapLogicalView(string viewName)
        {
            // Design and Data map only when those views exist; Text and Code both map to Code, and
            // other names give an empty string.
            if (string.Equals(viewName, "Design", StringComparison.OrdinalIgnoreCase)
                && Views["Design"] != null)
            {
                return "Design";
            }

            if (string.Equals(viewName, "Data", StringComparison.OrdinalIgnoreCase)
                && Views["Data"] != null)
            {
                return "Data";
            }

            if (string.Equals(viewName, "Text", StringComparison.OrdinalIgnoreCase)
                || string.Equals(viewName, "Code", StringComparison.OrdinalIgnoreCase))
            {
                return "Code";
            }

            return string.Empty;
        }

        public override void Save()
        {
            if (!Modified)
                return;

            // Saving during a hierarchy refresh is refused with a message instead of risking
            // conflicting updates.
            if (ConnectionSupport.Hierarchy != null && ConnectionSupport.Hierarchy.IsRefreshing)
                throw new MessageException(SR.OperationsConflict);

            // Saving stops when the error list already holds errors or warnings for this document;
            // in text mode that check is skipped.
            if (TryApplyChangesWithError(true))
                return;

            saving = true;

            try
            {
                Exception exception = null;

                ApplyChangesResult applyResult = ApplyChangesResult.Applied;

                // The old full name is captured before applying, because applying can rename the
                // object and UpdateObjectOnChange must pass both names to the manager.
                DbObject currentObject = (DbObject)DbObject;
                string oldName = currentObject.FullName;
                string name = currentObject.Name;
                bool isNew = currentObject.IsNotCreated;

                bool saveAsText = SaveAsText;

                if (saveAsText)
                {
                    // save auto DDL text document
                    SaveAsDDL(name);
                }
                else
                {
                    DbObject localSchemeDbObject = (DbObject)_dbObjectEditor.LocalObject;
                    IDbObjectEditHelper editorHelper = container.Resolve<IDbObjectEditHelper>();

                    // A new object whose state is not Independent collides with an existing object
                    // of the same name.
                    if (isNew && localSchemeDbObject.GetObjectState() != DbObjectState.Independent)
                        throw new MessageException(String.Format(DbErrorsRes.NameAlreadyUsed, localSchemeDbObject.Name));

                    bool rebuildIsNeeded = CheckIsRebuildNeeded(currentObject, localSchemeDbObject, editorHelper);

                    try
                    {
                        applyResult = ApplyCurrentChanges(name);
                    }
                    catch (MessageException ex)
                    {
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        exception = ex;

                        if (isNew && localSchemeDbObject.GetObjectState() != DbObjectState.Independent)
                        {
                            applyResult = ApplyChangesResult.ApplyCanceled;
                        }
                        else
                        {
                            if (rebuildIsNeeded)
                            {
                                if (!isNew && localSchemeDbObject.GetObjectState() == DbObjectState.Independent)
                                {
                                    currentObject.IsNotCreated = isNew = localSchemeDbObject.IsNotCreated = true;
                                    currentObject.ObjectState = localSchemeDbObject.ObjectState = DbObjectState.Independent;
                                }

                                TryDropTemporaryTable(currentObject);
                            }

                            throw;
                        }
                    }

                    // Nothing to apply: the document is marked clean and refreshed without
                    // touching the manager.
                    if (applyResult == ApplyChangesResult.NoChanges)
                    {
                        SetModified(false);
                        DescribeForChanges(currentObject, true);
                        return;
                    }
                    // ConfirmApplyChanges declined, so the document stays modified.
                    if (applyResult == ApplyChangesResult.CheckOutFailed)
                        return;
                }

                if (isNew)
                    UpdateObjectOnCreate();

                // Existing objects that were applied, and new objects whose apply was canceled
                // after creation, go through the rename-and-modify path.
                if ((applyResult == ApplyChangesResult.ApplyCanceled || (!isNew && applyResult != ApplyChangesResult.NoChanges)))
                    UpdateObjectOnChange(oldName);

                DbObjectManager objectManager = (DbObjectManager)ConnectionSupport.DbObjectManager;

                string newObjectId = objectManager.GetObjectId(((DbObject)currentObject).GetType(), currentObject.FullName, null);
                IDbObject result = objectManager.GetObject(newObjectId);

                if (result != null && currentObject != result)
                    currentObject = (DbObject)result;

                IsNew = false;

                // A deferred failure surfaces only after the manager reflects the partially
                // applied state.
                if (exception != null)
                    throw exception;

                if (applyResult == ApplyChangesResult.Applied)
                    RefreshAfterSave(saveAsText);

                // Stored execution parameters are cleared after a save, because the procedure's
                // signature may have changed.
                if (_procedureExecutor != null && _procedureExecutor.Parameters != null)
                    _procedureExecutor.Parameters.Clear();
            }
            finally
            {
                saving = false;
                CurrentGlobalObject = null;
            }
        }

        private bool CheckIsRebuildNeeded(DbObject dbObject, DbObject currentObject, IDbObjectEditHelper editorHelper)
        {
            // The single & evaluates both operands, so CheckNeedRebuild runs even when no
            // comparison service is registered. A new object is compared against null, an existing
            // one against its original.
            bool rebuildIsNeeded =
                container.IsRegistered<IComparisonService>() &
                (dbObject.IsNotCreated ? // create object - new
                editorHelper.CheckNeedRebuild(null, currentObject, MinimalSynchronizationOptions) :
                editorHelper.CheckNeedRebuild(dbObject, currentObject, MinimalSynchronizationOptions));
            if (rebuildIsNeeded)
                editorHelper.AskCheckNeedRebuild();
            return rebuildIsNeeded;
        }

        protected virtual void TryDropTemporaryTable(IDbObject dbObject)
        {
        }

        protected DbObject GetCurrentParsedObject()
        {
            // Any invalid-operation failure or null result becomes one user-facing message about
            // invalid source text.
            DbObject result = null;
            bool invalidOperation = false;
            try
            {
                result = GetObjectFromModel();
            }
            catch (InvalidOperationException)
            {
                invalidOperation = true;
            }

            if (invalidOperation || result == null)
            {
                throw new MessageException(DbErrorsRes.DbObjectDocument_InvalidSourceText);
            }

            return result;
        }

        protected virtual string GetObjectSpecificFilter()
        {
            return null;
        }

        protected virtual ISqlExecutor CreateSqlExecutor()
        {
            // Output activation is turned off and errors are routed to this document.
            ISqlExecutor result = container.Resolve<ISqlExecutor>();
            result.ActivateOutput = false;
            result.ErrorProvider = this;
            return result;
        }

        private bool PathQuestBeforeSave(ref string fileName, string extention, ref Encoding encoding)
        {
            // Filters are all files, SQL files, and an optional object-specific filter;
            // FilterIndex 2 preselects the SQL filter.
            string codeSourceFilter = GlossaryRes.AnyFileFilter + "|" + DbStringsRes.SqlFileFilter + (string.IsNullOrEmpty(extention) ? string.Empty : ("|" + extention));

            FileDialogWithEncoding saveDialog = new FileDialogWithEncoding();
            saveDialog.AllowChangeEncoding = true;
            saveDialog.OverwritePrompt = false;
            // The built-in overwrite prompt is off; this handler refuses read-only files and asks
            // before overwriting an existing one, and cancelling keeps the dialog open.
            saveDialog.FileOk += (sender, e) =>
            {
                bool exists = File.Exists(saveDialog.FileName);
                if (exists && (File.GetAttributes(saveDialog.FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    ServiceManager.Messages.ShowWarning(null, ShellSR.CannotSaveReadOnlyFile, saveDialog.FileName);
                    e.Cancel = true;
                }
                else
                    e.Cancel = exists && !ServiceManager.Messages.AskQuestion(null, ShellSR.AskFileOverwrite, saveDialog.FileName);
            };
            saveDialog.Filter = codeSourceFilter;
            saveDialog.InitialDirectory = Path.GetDirectoryName(RegUtils.DefaultFileDirectory);
            saveDialog.AddExtension = true;
            saveDialog.FilterIndex = 2;
            saveDialog.FileName = fileName;
            saveDialog.DefaultExt = string.Empty;
            saveDialog.RestoreDirectory = true;
            saveDialog.Encoding = encoding;

            DialogResult result;

            // The dialog is owned by the window service's dialog owner when that service exists,
            // inside its modal mode so other windows stay blocked.
            IWindowService windowService = ServiceManager.TryGetService<IWindowService>();
            if (windowService != null)
                windowService.EnterModalMode(IntPtr.Zero);
            try
            {
                result = saveDialog.ShowDialog(windowService != null ? windowService.DialogOwner : ServiceManager.MainWindow);
            }
            finally
            {
                if (windowService != null)
                    windowService.LeaveModalMode();
            }

            if (result != DialogResult.OK)
                return false;

            fileName = saveDialog.FileName;
            encoding = saveDialog.Encoding;
            return true;
        }

        /// <summary>
        /// Text-mode save: parses the text, checks for a duplicate open document, and runs the save
        /// script through an SQL executor. The parsed object is then copied into the document's
        /// object and described again.
        /// </summary>
        private void SaveAsDDL(string nameUpdate)
        {
            ServiceManager.ErrorList.RemoveErrors(this);
            base.ConnectionSupport.Open();

            DbObject currentObject = GetCurrentParsedObject();

            CheckDocumentDuplication(currentObject);

            ISqlExecutor sqlExecutor = CreateSqlExecutor();

            if (ServiceManager.Shell.IdeType == IdeType.UniversalShell)
                sqlExecutor.Name = currentObject.FullName;
            else
                sqlExecutor.Name = currentObject.ObjectType
                    + " : " + currentObject.FullName;

            sqlExecutor.Moniker = Moniker;
            sqlExecutor.SourceLocation = GetDbObjectLocation(currentObject);
            sqlExecutor.ConnectionSupport = base.ConnectionSupport;

            DbForgeUtils.AddSqlToOutput(currentObject.ConnectionSupport, currentObject, string.Empty, false);

            IDbObjectEditHelper editorHelper = container.Resolve<IDbObjectEditHelper>();

            IComparisonService comparisonService = container.Resolve<IComparisonService>();

            bool rebuildIsNeeded = CheckIsRebuildNeeded(_dbObject, currentObject, editorHelper);

            ServiceManager.Wait.Start();

            try
            {
                // The executor asks for the script through this callback, which passes its options
                // on. CustomSaveSourceObjects becomes the ddlOnly flag, and the original object is
                // passed only when it exists in the database.
                sqlExecutor.SaveSourceObject(options => this.GetScriptChangesInternal(currentObject, editorHelper.CustomSaveSourceObjects, true,
                    ServiceManager.Features.IsAvailable("DbObjectRefactoring") ? editorHelper.AskRefactorDependentObjects(this._dbObject, currentObject) : false, options),
                    !_dbObject.IsNotCreated ? _dbObject : null, MinimalSynchronizationOptions);
            }
            finally
            {
                ServiceManager.Wait.Stop();
                QueryHelper.OutputTextToSqlLog(OutputMessageType.Message, String.Format(DbStringsRes.DbObjectDocument_SavingObjectDone,
                   currentObject.FullName), false, currentObject.ServerInformation);
            }

            if (currentObject is DbSourceObject)
                ((DbSourceObject)currentObject).OnSave();

            // objectId must != -1
            if (rebuildIsNeeded)
                _dbObject.ObjectId = -1L;

            currentObject.CopyTo(_dbObject, true);

            ResetPartitialDescribe(_dbObject, ApplyChangesResult.Applied, true);
        }

        private ApplyChangesResult ApplyCurrentChanges(string nameUpdate)
        {
            // Control values still in the page are saved first, so they are part of the applied
            // changes.
            if (_dbObjectEditor.ActiveEditorPage != null)
                _dbObjectEditor.ActiveEditorPage.SaveControlsState();

            // Applying may rename the object; renaming onto the moniker of another open document
            // is refused.
            CheckDocumentDuplication(_dbObjectEditor.LocalObject);

            if (_editor.ConfirmApplyChanges())
            {
                _needReExecute = true;

                IDocumentView dataView = Views["Data"];
                if (dataView != null && dataView.Control != null)
                {
                    // Pending grid edits would be lost when the structure changes: Save applies
                    // and clears them, Do not save discards them, and Cancel aborts the save.
                    IDataView data = (IDataView)dataView.Control;
                    if (data.IsModified)
                    {
                        String msg = String.Format("{0}:{1}{2}",
                            Moniker, Environment.NewLine, DataEditorSR.DataViewControl_SaveCachedChanges);

                        switch (ServiceManager.Messages.ShowMessage(null, msg, ServiceManager.Messages.DefaultCaption,
                            new string[] { GlossaryRes.YesButton, GlossaryRes.NoButton, GlossaryRes.CancelButton }, 2, 2, MessageIcon.Question))
                        {
                            // Save
                            case 0:
                                data.ApplyPendingChanges();
                                data.Clear(false);
                                break;
                            // Do not save
                            case 1:
                                data.Clear(true);
                                break;
                            // Cancel
                            case 2:
                                throw new OperationCanceledException();
                        }
                    }
                    else
                        data.Clear(false);
                }

                ApplyChangesResult result = _editor.ApplyChanges();

                // Cached details are reset so the next describe reflects the applied changes.
                ResetPartitialDescribe(_dbObject, result, false);

                return result;
            }
            return ApplyChangesResult.CheckOutFailed;
        }

        private void UpdateObjectOnCreate()
        {
            _dbObject.IsNotCreated = false;
            _dbObject.ObjectState = DbObjectState.Changed;
            if (_editor != null)
                _dbObjectEditor.LocalObject.IsNotCreated = false;

            // The placeholder stored under the pre-save id is replaced by the now-created object.
            IDbObject old = _objectManager.GetObject(_originalObjectId);
            if (old != null)
                _objectManager.RemoveObject(old);
            _objectManager.AddObject(_dbObject);

            DbTrigger trigger = _dbObject as DbTrigger;
            // For a new trigger, the owning table id is built from table owner, optional schema
            // and table name, and that table goes to ModifyObject. Example: empty schema, so
            // Build(owner, table) is used.
            if (trigger != null && !string.IsNullOrEmpty(trigger.TableName))
            {
                ISchemaObjectNameConverter converter = container.Resolve<ISchemaObjectNameConverter>();

                string currentSchemaName = converter.Validate(trigger.SchemaName, ValidateOptions.CheckObjectExists);
                string triggerOwner = converter.Validate(trigger.TableOwner, ValidateOptions.CheckObjectExists);
                string triggerName = converter.Validate(trigger.TableName, ValidateOptions.CheckObjectExists);

                string triggerId = string.IsNullOrEmpty(currentSchemaName) ? converter.Build(triggerOwner, triggerName) : converter.Build(triggerOwner, currentSchemaName, triggerName);
                DbTable triggerTable =
                    base.ConnectionSupport.CreateObjectByType(triggerId, true, false, false, null, new string[] { "Table" }) as DbTable;
                _objectManager.ModifyObject(triggerTable);
            }
        }

        private void UpdateObjectOnChange(string nameUpdate)
        {
            // A new object's name may have been edited in the designer, so the document's object
            // and its key follow the local object first.
            if (IsNew && VisualEditor != null)
            {
                _dbObject.Name = _dbObjectEditor.LocalObject.Name;
                _dbObject.Owner = _dbObjectEditor.LocalObject.Owner;
                _originalObjectId = _objectManager.GetObjectId(_dbObject.GetType(), _dbObject.FullName, null);
                _dbObjectEditor.LocalObject.SetGroupDescribed("ObjectGeneralInfo", true);
            }

            // nameUpdate is the name before saving; the manager is told of the rename before the
            // modify notification.
            if (nameUpdate != _dbObject.FullName)
                _objectManager.RenameObject(_dbObject, _dbObject.FullName, nameUpdate);

            // Loading brackets keep this document from reacting to its own ModifyObject event.
            BeginLoading();
            try
            {
                _objectManager.ModifyObject(_dbObject);
            }
            finally
            {
                EndLoading();
                DescribeForChanges(_dbObject, true);
            }
        }

        private void RefreshAfterSave(bool saveAsText)
        {
            _originalObjectId = _objectManager.GetObjectId(_dbObject.GetType(), _dbObject.FullName, null);

            // Reloads the visual editor from the saved object and clears its text undo stack.
            RefreshDbObject(_dbObject);

            createErrorMarkers = true;
            // The Code view is rebuilt only when text is the primary view or Code is visible,
            // avoiding DDL generation for hidden text.
            if (saveAsText || VisibleViews.Contains(Views["Code"]))
            {
                AssignFirstDdl(_dbObject, false);
            }

            ShowDataAfterExecute(_dbObject);

            SetModified(false);
            DescribeForChanges(_dbObject, true);

            OnReload();
        }

        private string GetScriptChanges(bool toUpdateDatabase)
        {
            IDbObject localDbObject;
            if (SaveAsText)
            {
                localDbObject = GetCurrentParsedObject();
                localDbObject.IsNotCreated = _dbObject.IsNotCreated;
            }
            else
                localDbObject = _dbObjectEditor.LocalObject;

            IDbObjectEditHelper editorHelper = container.Resolve<IDbObjectEditHelper>();

            ScriptHeaderExtensions headerOptions = ScriptHeaderExtensions.Signing;
            // A database separator header is added except when creating a new database, because
            // that database does not exist yet.
            if ((localDbObject.ObjectType != "Database") || (!localDbObject.IsNotCreated))
                headerOptions |= ScriptHeaderExtensions.AddDbSeparator;

            StringBuilder ddl = new StringBuilder(editorHelper.GenerateScriptHeader(localDbObject.ConnectionSupport, headerOptions));
            ddl.AppendLine();

            ddl.Append(GetScriptChanges((DbObject)DbObject, (DbObject)localDbObject,
                ServiceManager.Features.IsAvailable("DbObjectRefactoring") ? editorHelper.AskRefactorDependentObjects(_dbObject, localDbObject) : false, toUpdateDatabase));

            return ddl.ToString();
        }

        protected virtual string GetScriptChanges(DbObject dbObject, DbObject localDbObject, bool withRefactoring, bool toUpdateDatabase)
        {
            // In text mode the script comes from comparing the parsed object; otherwise the visual
            // editor builds it.
            if (SaveAsText)
            {
                return GetScriptChangesInternal(localDbObject, false, true, withRefactoring, null);
            }
            else
            {
                return _dbObjectEditor.GetScriptChanges(toUpdateDatabase, withRefactoring);
            }
        }

        /// <summary>
        /// It is used in "ScriptChanges" also
        /// </summary>
        protected string GetScriptChangesInternal(IDbObject localDbObject, bool ddlOnly, bool toUpdateDatabase, bool withRefactoring, ISchemaComparisonOptions options)
        {
            // With ddlOnly or a new object there is no original, so a creation script is produced
            // instead of an alter script.
            IDbObject originalDbObject = ddlOnly || _dbObject.IsNotCreated ? null : _dbObject;
            IComparisonService comparisonService = container.Resolve<IComparisonService>();
            if (ServiceManager.Features.IsAvailable("DbObjectRefactoring") && withRefactoring)
            {
                IDbObjectEditHelper editorHelper = container.Resolve<IDbObjectEditHelper>();
                Dictionary<IDbObject, GetScriptAction> objectsToRefactor = new Dictionary<IDbObject, GetScriptAction>();
                // With refactoring, the alter script is supplied as a callback so the helper can
                // combine it with scripts for dependent objects.
                objectsToRefactor[this._dbObject] = () => GetAlterText(localDbObject, originalDbObject, toUpdateDatabase, ref options);
                return editorHelper.GetRefactorScript(this._dbObject, localDbObject, null, false, false, false, objectsToRefactor);
            }

            return GetAlterText(localDbObject, originalDbObject, toUpdateDatabase, ref options);
        }

        private string GetAlterText(IDbObject localDbObject, IDbObject originalDbObject, bool toUpdateDatabase, ref ISchemaComparisonOptions options)
        {
            IComparisonService comparisonService = container.Resolve<IComparisonService>();
            if (comparisonService == null)
            {
                if (originalDbObject != null)
                    return localDbObject.GetAlterText(originalDbObject, null);
                else
                    return localDbObject.GetDdlText(null);
            }
            if (options == null)
            {
                // Options are chosen lazily and written back through ref, so a caller passing null
                // sees which set was used.
                options = toUpdateDatabase ? MinimalSynchronizationOptions : SynchronizationOptions;
            }
            return comparisonService.GetAlterScript(localDbObject, originalDbObject, options, true, false, true);
        }

        public override void Undo()
        {
            UndoHandlerInner(false);
        }

        public override void Redo()
        {
            // On a visual page, redo goes to a focused text editor first, and otherwise restores
            // the pre-undo snapshot before the base redo.
            if (Window != null && Window.ActiveView != null && IsEditorPageExits(Window.ActiveView.Name))
            {

                if (_dbObjectEditor.TextEditor != null && ((Control)_dbObjectEditor.TextEditor).Focused)
                {
                    _dbObjectEditor.TextEditor.UndoManager.RedoTo(null);
                    return;
                }
                else if (CurrentGlobalObject != null)
                {
                    RedoHandlerInner();
                }
            }

            base.Redo();

            // The snapshot is single-use; after redo nothing is left to redo.
            CurrentGlobalObject = null;
        }

        /// <summary>
        /// Reloads the visual editor from either the pre-undo snapshot or the object from the
        /// manager. It then replays the view-changing and view-changed handlers for the current
        /// view, so every view is refreshed as if newly shown.
        /// </summary>
        private void RedoHandlerInner()
        {
            bool isGlobalObject = CurrentGlobalObject != null;
            DbObject dbObject = (DbObject)(isGlobalObject ? CurrentGlobalObject : DbObject);

            if (_editor != null)
            {
                base.BeginLoading();

                IsReloading = true;

                // The whole object is refreshed when the editor has no local object yet or a
                // snapshot is being restored.
                bool updateAll = (_dbObjectEditor.LocalObject == null || isGlobalObject);

                try
                {
                    InitVisualEditor();

                    if (_dbObjectEditor.ActiveEditorPage == null)
                    {
                        // Design/General Tab
                        CreateViewControl(Views["General"]);
                        _dbObjectEditor.ActivatePage("General");
                    }

                    if (updateAll)
                        RefreshDbObject(dbObject);

                    if (!IsNew && !isGlobalObject && _defaultView != null && _defaultView.Control == codeEditor)
                        _dbObjectEditor.FullDescribeObject();

                    // Tables and views rerun their data query on the next showing; procedures do
                    // not run again automatically.
                    _needReExecute = !(dbObject is IDbProcedure);
                    _understandModifyTextEditor = true;

                    bool cancel = false;
                    OnActiveViewChanging(_defaultView, ref cancel);

                    OnActiveViewChanged(_defaultView);

                    ICodeEditor textCodeEditor = _dbObjectEditor.TextEditor as ICodeEditor;
                    if (textCodeEditor != null)
                    {
                        if (adapterMultiHelper == null)
                        {
                            adapterMultiHelper = container.Resolve<ISqlCompleteWindowMultiHostHelper>(container, textCodeEditor, this);
                            adapterMultiHelper.CreateAdapterHelpers(null);
                        }
                    }

                }
                finally
                {
                    IsReloading = false;
                    base.EndLoading();
                    if (updateAll && _dbObjectEditor.ActiveEditorPage != null)
                        _dbObjectEditor.ActiveEditorPage.Visible = true;
                }
            }

            // Active View is Text
            if (_editor == null || VisibleViews.Contains(Views["Code"]))
            {
                AssignFirstDdl(dbObject, !isGlobalObject);
            }

            // Restoring a snapshot leaves unsaved changes; reloading from the database leaves a
            // clean document.
            SetModified(isGlobalObject);

            OnReload();
        }

        public override void SetModified(bool modified)
        {
            // The local flag is kept alongside the base flag because Modified ORs the two.
            _modifiedFlag = modified;
            base.SetModified(modified);
        }

        public override void StartExecution(int pageOffset)
        {
            if (Invalid)
                return;

            DbStoredProcedure proc = _dbObject as DbStoredProcedure;

            // Objects other than procedures show data through a SELECT query, started only when
            // the executor is idle; failures are only traced.
            if (proc == null)
            {
                try
                {
                    if (SqlExecutor.IsDone)
                    {
                        SqlExecutor.Name = this.Name;
                        SqlExecutor.Moniker = this.Moniker;
                        SqlExecutor.Sql = GetSelectQueryText(_dbObject);
                        SqlExecutor.IsFragmentaryExecute = false;
                        GetPaginalOptions(pageOffset);
                        SqlExecutor.Start(false);
                    }
                }
                catch (Exception ex)
                {
                    Tracer.WriteException(ex);
                }
            }
            else if (!(proc).IsNotCreated)
            {
                if (Modified)
                {
                    // A modified procedure is offered a save first; Cancel aborts, while No runs
                    // the database version.
                    int saveResult = ServiceManager.Messages.
                      ShowMessage(null, SR.ExecuteSaveSuggestion, Application.SafeTopLevelCaptionFormat,
                      new string[] { GlossaryRes.SaveButton, GlossaryRes.NoButton, GlossaryRes.CancelButton }, 0, 2, MessageIcon.Information);

                    if (saveResult == 0)
                        ServiceManager.Documents.SaveDocument(this, SaveOptions.AutoSave);
                    else if (saveResult == 2)
                        throw new OperationCanceledException();
                }

                // do not execute again if execution started on save via F5
                // since ExecutorEnd occurs AFTER all document views have been refreshed
                if (!showingDataAfterExecute)
                {
                    ProcedureExecutor.Procedure = proc;
                    if (ProcedureExecutor.Prepare())
                    {
                        showingDataAfterExecute = true;
                        ProcedureExecutor.Start(false);
                    }
                }
            }
        }

        public override void OnClosing(ref SaveOptions saveOptions)
        {
            base.OnClosing(ref saveOptions);
            // Closing asks for confirmation only while a procedure execution runs and no cancel
            // has been requested; a refusal aborts the close.
            if (_procedureExecutor != null && !_procedureExecutor.IsDone && !_procedureExecutor.CancelRequested)
            {
                if (!ServiceManager.Messages.AskQuestion(null, SR.SqlDocument_CloseExecuting))
                {
                    throw new OperationCanceledException();
                }
            }
        }

        protected override bool CanShowData()
        {
            return !_dbObject.IsNotCreated;
        }

        public override bool CanExecute()
        {
            // Only saved stored procedures can execute, and only when nothing is running or being
            // debugged.
            return !IsNew && DbObject is DbStoredProcedure && !IsRunning && !ConnectedDocument.IsDebugging;
        }

        /// <summary>
        /// Validates the object.
        /// </summary>
        /// <returns>True if object is valid.
        /// False if object is invalid and document will be closed.</returns>
        public bool Validate()
        {
            // Validate returns false only when the object no longer exists and the user chooses to
            // close.
            try
            {
                _dbObject.CheckObjectValid();
            }
            catch (NotExistedException ex)
            {
                // Without a window there is nobody to offer a choice to, so opening is cancelled
                // with a warning.
                if (Window == null)
                {
                    ServiceManager.Messages.ShowWarning(null, string.Format(CultureInfo.CurrentCulture,
                        DbErrorsRes.ObjectNotExists, _dbObject.FullName));
                    throw new OperationCanceledException();
                }

                string caption = string.Format(CultureInfo.CurrentCulture, ProviderSR.ProjectCloseEditorOrNew, ex.Message);
                if (ServiceManager.Messages.ShowMessage(null, caption,
                    ServiceManager.Messages.DefaultCaption,
                    new string[] { GlossaryRes.CloseButton, GlossaryRes.New }, 0, 0, MessageIcon.Warning) == 0)
                {
                    // The close is queued rather than done inline, and false tells the caller the
                    // document is going away.
                    ServiceManager.AsyncOperations.Target.BeginInvoke(new MethodInvoker(CloseDocumentDeferred), null);
                    return false;
                }
                else
                {
                    ((DbObject)DbObject).IsNotCreated = true; // actually this flag could be already set via CheckObjectValid()
                }
            }

            return true;
        }

        protected override void OnSqlExecutorCreated()
        {
            base.OnSqlExecutorCreated();
            // Executor errors are not routed to this document, and the schema hook attaches the
            // edited table to result metadata.
            SqlExecutor.ErrorProvider = null;
            SqlExecutor.SchemaTableAcquired += SqlExecutorOnSchemaTableAcquired;
            if (DbObject != null)
                SqlExecutor.Database = this.DbObject.Owner;
        }

        protected virtual string GetSelectQueryText(DbObject dbObject)
        {
            return String.Format("SELECT * FROM {0}", dbObject.FullName);
        }

        protected virtual bool CanFormatObjectText(IDbObject dbObject)
        {
            return !(dbObject is DbSourceObject);
        }

        protected virtual void UpdateDocumentProperties(DbObject dbObject)
        {
            DescribeForChanges(dbObject, false);
        }

        protected virtual void OnReload()
        {

        }

        protected virtual bool IsNeedReload()
        {
            // No reload while saving; with unsaved edits the user decides whether outside changes
            // replace them.
            return !saving
                && (!Modified || ServiceManager.Messages.AskQuestion(null, SR.OutsideObjectModification, this.Name));
        }

        protected override void OnUserTextChange()
        {
            base.OnUserTextChange();
            // Typing restarts the debounce timer only when the visual editor exists and the text
            // is editable.
            if (_canFormat && _editor != null)
            {
                if (this.UserModifyTimer.Enabled)
                    this.UserModifyTimer.Stop();

                this.UserModifyTimer.Start();
            }
        }

        #endregion

        protected virtual void InitLayout()
        {
            // Layout for text fragment is invalid
            _layoutIsActive = _editor != null && (bool)ServiceManager.Options.GetValue("Document", "SplittedDbObjectDocumentViewLayout") && !Invalid && _dbObjectEditor.TextEditor == null;
        }

        protected virtual void Compile(bool debug, bool showMessage, bool wasModified)
        {
            throw new NotSupportedException();
        }

        protected virtual TextSpan GetDbObjectLocation(IDbObject dbObject)
        {
            return null;
        }

        protected virtual void PrepareObjectForEditor(IDbObject dbObject)
        {
        }

        #region Private Help Methods

        private void DescribeForChanges(DbObject dbObject, bool force)
        {
            // The window title is the full name alone in the universal shell, and otherwise
            // includes the object type.
            if (ServiceManager.Shell.IdeType == IdeType.UniversalShell)
                this.Name = dbObject.FullName;
            else
                this.Name = dbObject.ObjectType + " : " + dbObject.FullName;
            string oldMoniker = this._moniker;
            _moniker = DocumentUtils.GenerateObjectMoniker(dbObject);
            // Views are notified only when the moniker changed or a refresh is forced; the Code
            // view source takes the new moniker so its errors map to this document.
            if ((oldMoniker != _moniker) || force)
            {
                if (!LockWindowUpdate && Window != null)
                    this.Window.OnDocumentStateChanged();

                if (!_isReloading)
                    OnDocumentChanged(true);

                if ((codeEditor != null) && (codeEditor.Source != null))
                {
                    codeEditor.Source.Moniker = _moniker;
                }
            }

            UpdateLegalScopes();
        }

        private void CheckDocumentDuplication(IDbObject router)
        {
            // Raises a warning and cancels when another open document already uses the moniker
            // this object would get.
            string newMoniker = DocumentUtils.GenerateObjectMoniker(router);
            IDocument doc = ServiceManager.Documents.FindDocument(newMoniker);
            if (doc != null && doc != this)
            {
                ServiceManager.Messages.ShowWarning(null, ProviderSR.ObjectEditorOpenedYet, router.Name);
                throw new OperationCanceledException();
            }
        }

        private bool IsEditorPageExits(string name)
        {
            return _editor != null && _dbObjectEditor.GetPageNames().Contains(name);
        }

        /// <summary>
        /// Undo handler.
        /// </summary>
        /// <param name="rebuildAll">True to new describe all objects.</param>
        private void UndoHandlerInner(bool rebuildAll)
        {
            bool handleByTextEditor = false;

            this.LockWindowUpdate = true;
            try
            {
                // Without an active view there is no editor page to reload, so the base undo is
                // used.
                if (this.Window == null || this.Window.ActiveView == null)
                {
                    base.Undo();
                    return;
                }

                if (rebuildAll || IsEditorPageExits(this.Window.ActiveView.Name))
                {
                    if (!rebuildAll && _dbObjectEditor.TextEditor != null && ((Control)_dbObjectEditor.TextEditor).Focused)
                    {
                        IOleUndoManager undoManager = _dbObjectEditor.TextEditor.UndoManager;
                        string undoDescription;
                        handleByTextEditor = undoManager.GetLastUndoDescription(out undoDescription) == WinResult.S_OK;
                        if (handleByTextEditor)
                            undoManager.UndoTo(null);
                    }

                    if (!handleByTextEditor)
                    {
                        IDbObject oldCurrentObject = null;
                        this.CurrentGlobalObject = null;
                        if (!rebuildAll)
                            oldCurrentObject = _dbObjectEditor.LocalObject.CloneTo(null);

                        this.RedoHandlerInner();

                        this.CurrentGlobalObject = oldCurrentObject;
                    }
                }
                else
                {
                    base.Undo();
                }
            }
            catch (Exception ex)
            {
                // Failures are reported, not rethrown, so undo never leaves LockWindowUpdate set.
                ServiceManager.HandleException(this, ex);
            }
            finally
            {
                this.LockWindowUpdate = false;
                // Document-changed is raised unless the reload left the document modified; a
                // text-editor undo passes false.
                if (!_modifiedFlag)
                    this.OnDocumentChanged(!handleByTextEditor);
            }
        }

        private void ShowDataAfterExecute(DbObject dbObject)
        {
            if (Invalid)
                return;

            IDocumentView dataView = Views["Data"];
            // The query runs at once only when the Data view is visible, created and active for an
            // existing object. Otherwise the view is cleared and marked stale, and procedures are
            // never started from here.
            if (!dbObject.IsNotCreated && dataView != null &&
                dataView.Visible && dataView.Control != null && this.Window.ActiveView == dataView)
            {
                ((IDataView)dataView.Control).Clear(false);
                _needReExecute = false;

                // execute query;
                if (!(dbObject is DbStoredProcedure))
                {
                    StartExecution();
                }
            }
            else
            {
                _needReExecute = true;

                if (dataView != null && dataView.Control != null)
                    ((IDataView)dataView.Control).Clear(false);
            }
        }

        private void RefreshDbObject(IDbObject dbObject)
        {
            // Without a visual editor there is nothing to reload.
            if (_editor == null)
                return;

            _dbObjectEditor.BeginLoading();
            try
            {
                _editor.Reload(dbObject, true);
                if (_dbObjectEditor.TextEditor != null)
                    _dbObjectEditor.TextEditor.UndoManager.DiscardFrom(null);
            }
            finally
            {
                _dbObjectEditor.EndLoading();
            }
        }

        private void EnsureInitialized()
        {
            // Runs Initialize once for a set object. Invalid documents skip Validate, and a
            // document whose object vanished stays uninitialized when the user closes it.
            if (_dbObject != null && !_initialized)
            {
                if (Invalid || Validate())
                {
                    Initialize(_dbObject.ConnectionSupport.Hierarchy, _dbObject);
                }
            }
        }

        private void ResetPartitialDescribe(IDbObject dbObject, ApplyChangesResult cleanCacheType, bool forceFullDescribe)
        {
            // NoChanges keeps cached details. A forced or Code-visible refresh describes
            // everything; otherwise only the "General" group is marked for a new partial describe.
            if (cleanCacheType == ApplyChangesResult.NoChanges)
                return;

            if (forceFullDescribe || VisibleViews.Contains(Views["Code"]))
            {
                DescribeSingleObject(dbObject, true);
                return;
            }

            dbObject.PartialDescribe(true, new string[] { "General" });
        }

        private bool IsDocumentObject(IDbObject dbObject)
        {
            // Compares the manager key of the event object, built with its owner type, to this
            // document's key; null never matches.
            if (dbObject != null)
            {
                Type ownerType = null;
                if (dbObject.OwnerObject != null)
                    ownerType = dbObject.OwnerObject.GetType();

                return _objectManager.GetObjectId(dbObject.GetType(), dbObject.FullName, ownerType) == _originalObjectId;
            }
            return false;
        }

        private void AssignFirstDdl(IDbObject dbObject, bool describe)
        {
            if (Invalid)
                return;

            this.BeginLoading();
            try
            {
                // Writes the object's creation DDL into the Code view inside loading brackets, so
                // the text change is not taken as a user edit.
                if (describe && !(dbObject as DbObject).IsNotCreated)
                    DescribeSingleObject(dbObject, Debuggable);

                string script = GetScriptChangesInternal(dbObject, true, false, false, null);
                base.Text = CanFormatObjectText(dbObject) ? sqlFormatter.FormatText(script) : script;
            }
            finally
            {
                this.EndLoading();
            }
        }

        private void OnViewsCreated()
        {
            if (this.ViewsCreated != null)
                this.ViewsCreated(this, EventArgs.Empty);
        }

        private void OnViewChanged(IDocumentView view)
        {
            if (this.ViewChanged != null)
                this.ViewChanged(this, new EventArgs<IDocumentView>(view));
        }

        private void CloseDocumentDeferred()
        {
            ServiceManager.Documents.CloseDocument(this, SaveOptions.CloseIfSaved);
        }

        #endregion

        #region Event Handlers

        public event EventHandler ViewsCreated;

        public event EventHandler<EventArgs<IDocumentView>> ViewChanged;

        private void OnObjectManagerInvalidated(object sender, EventArgs e)
        {
            // When the connection replaces its manager, the document's object is added to the new
            // one; this only happens while the connection is open and the document has an object.
            if (_dbObject != null && _objectManager != ConnectionSupport.DbObjectManager && ConnectionSupport.IsOpen)
            {
                _objectManager = (DbObjectManager)ConnectionSupport.DbObjectManager;
                _objectManager.AddObject(_dbObject, false);
            }
        }

        private void OnObjectModified(object dbObject, DbObjectEventArgs e)
        {
            // Changes made by this document's own save happen inside loading brackets and are
            // ignored here.
            if (IsLoading || !IsDocumentObject(e.DbObject))
                return;
            // The editor's change events are suspended so reloading it does not mark the document
            // modified.
            if (_dbObjectEditor != null)
                _dbObjectEditor.SuspendChanges();
            if (IsNeedReload())
                UndoHandlerInner(true);
            if (_dbObjectEditor != null)
                _dbObjectEditor.ResumeChanges();
        }

        private void OnObjectRemoved(object dbObject, DbObjectEventArgs e)
        {
            if (IsDocumentObject(e.DbObject))
            {
                // When the object is deleted outside a save, the user either closes the document
                // or keeps editing it as a new, unsaved object rebuilt from the deleted one.
                if (!this.saving)
                {
                    if (ServiceManager.Messages.AskQuestion(null, SR.AskCloseOnDelete, this.Name))
                    {
                        ServiceManager.Documents.CloseDocument(this, SaveOptions.CloseIfSaved);
                    }
                    else
                    {
                        Invalid = false;
                        EnsureInitialized();
                        IsNew = true;

                        // To remove a link of _dbObject to the database object deleted 
                        this._dbObject = e.DbObject.CloneTo(this._dbObject) as DbObject;
                        _dbObject.IsNotCreated = true;
                        _dbObject.ObjectState = DbObjectState.Independent;

                        if (_editor != null)
                        {
                            _dbObjectEditor.LocalObject.IsNotCreated = true;
                            _dbObjectEditor.LocalObject.ObjectState = DbObjectState.Independent;
                            ((DbObject)_dbObjectEditor.LocalObject).CopyTo(_dbObject, true);
                        }

                        RedoHandlerInner();

                        // set modified for save document when close
                        SetModified(true);
                        this.Window.OnDocumentStateChanged();
                    }
                }
            }
        }

        private void OnObjectRenamed(object dbObject, DbObjectRenamedEventArgs e)
        {
            // Only renames of this document's key are followed; the name and moniker are rebuilt
            // from the renamed object.
            if (_originalObjectId == (string)e.OldId)
            {
                _originalObjectId = (string)e.NewId;
                UpdateDocumentProperties((DbObject)e.DbObject);
            }
        }

        private void OnProcedureExecutorStartOperation(object sender, CancelEventArgs e)
        {
            showingDataAfterExecute = true;

            // activate the window to allow user to monitor the execution
            if (Window != null)
                Window.Activate();
        }

        /// <summary>
        /// After execution, parameter values from the executed object are copied into the visual
        /// editor's parameters by name; names missing locally are skipped.
        /// </summary>
        private void OnProcedureExecutorDone(object sender, AsyncOperationEventArgs e)
        {
            showingDataAfterExecute = false;
            if (_editor == null)
                return;

            DbStoredProcedure executed = (DbStoredProcedure)DbObject;
            DbStoredProcedure local = (DbStoredProcedure)_dbObjectEditor.LocalObject;

            // copy param values only
            for (int i = 0; i < executed.Parameters.Count; i++)
            {
                DbParameter param = (DbParameter)executed.Parameters[i];

                int localIndex = local.Parameters.IndexOf(param.Name);
                if (localIndex != -1)
                {
                    ((DbParameter)local.Parameters[localIndex]).Value = param.Value;
                }
            }
        }

        private void PrintHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            // Printing from a visual page goes through the Code view, filled with DDL first if
            // empty.
            if (_defaultView != null && IsEditorPageExits(_defaultView.Name))
            {
                if (string.IsNullOrEmpty(base.Text))
                    AssignFirstDdl(_dbObject, false);

                ((ICommandTarget)codeEditor).InvokeCommand(sender, arg);
            }
        }

        private void PrintStatusHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            // On visual pages Print is shown when a Code view exists; elsewhere this handler does
            // not support the command.
            if (_defaultView != null && IsEditorPageExits(_defaultView.Name))
            {
                sender.Visible = Views["Code"] != null;
                sender.Enabled = sender.Visible;
                return;
            }
            status = CommandStatus.Unsupported;
        }

        private void StopExecutionHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            ProcedureExecutor.Cancel();
        }

        private void StopExecutionStatusHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            sender.Enabled = !IsDebugging && IsRunning;
        }

        private void StopDebuggingStatusHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            // Takes over the debugger Stop button only for plain runs, relabelling it as Stop
            // Execution.
            status = CommandStatus.Unsupported;

            if (!IsDebugging && IsRunning)
            {
                sender.Visible = sender.Enabled = true;
                sender.Text = CommonServicesSR.StopExecutionCmdText;
                sender.ToolTip = CommonServicesSR.StopExecutionCmdToolTip;
                status = CommandStatus.Done;
            }
        }

        private void SqlExecutorOnSchemaTableAcquired(object sender, SchemaTableAcquiredEventArgs e)
        {
            e.SchemaTable.ExtendedProperties["DbTable"] = _dbObject as IDbTable;
        }

        #region Command Handlers

        private void UpdateDatabaseStatusHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            sender.Enabled = this.Modified && !IsRunning;
        }

        private void UpdateDatabaseHandler(ICommand sender, ref CommandStatus status, object target)
        {
            if (TryApplyChangesWithError(true))
                return;

            ServiceManager.Documents.SaveDocument(this, SaveOptions.AutoSave);
        }

        private void ScriptChangesToClipboardHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            if (TryApplyChangesWithError(false))
                return;

            MiscUtils.SetDataToClipboard(GetScriptChanges(true), DataFormats.Text);
        }

        private bool TryApplyChangesWithError(bool isSaveOrUpdate)
        {
            // Text mode is never blocked here. Otherwise any error or warning this document owns
            // blocks the action and shows a save or script message.
            if (this.SaveAsText)
                return false;
            bool hasError = false;
            ServiceManager.ErrorList.ForEach(error =>
            {
                return hasError |= (error.ErrorProvider == this && (error.Category == ErrorCategory.Error || error.Category == ErrorCategory.Warning));
            });
            if (hasError)
                ServiceManager.Messages.ShowError(null, String.Format(CultureInfo.InvariantCulture, isSaveOrUpdate ? DbErrorsRes.DbObjectDocument_SaveWithErrors
                    : DbErrorsRes.DbObjectDocument_ScriptChangesWithErrors, this.Name));
            return hasError;
        }

        private void ScriptToQueryStatusHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            sender.Enabled = Modified;
        }

        private void ScriptChangesToQueryHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            if (TryApplyChangesWithError(false))
                return;

            DocumentUtils.OpenNewSqlDocument(this.GetScriptChanges(true), this.ConnectionSupport);
        }

        private void ScriptChangesStatusHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            sender.Enabled = this.Modified;
        }

        private void ScriptChangesHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            if (TryApplyChangesWithError(false))
                return;

            ScriptChangesToQueryHandler(sender, ref status, arg);
        }

        private void RefreshDbObjectStatusHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            sender.Enabled = !_dbObject.IsNotCreated && !IsRunning;
        }

        private void RefreshDbObjectHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            ServiceManager.Wait.Start();
            try
            {
                // A successful describe is published through the manager, which reloads this
                // document through OnObjectModified. An object missing from the database is
                // removed instead, which raises OnObjectRemoved.
                if (DbObject.Describe(true, null))
                {
                    PrepareObjectForEditor(_dbObject);
                    _objectManager.ModifyObject(DbObject);
                }
            }
            catch (NotExistedException)
            {
                _objectManager.RemoveObject(DbObject);
            }
            catch (Exception ex)
            {
                ServiceManager.HandleException(this, ex);
            }
            finally
            {
                ServiceManager.Wait.Stop();
            }
        }

        private void CompileObjectHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            Compile(false, true);
        }

        private void CompileObjectDebugHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            Compile(true, true);
        }

        private void CompileObjectStatusHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            // Compile needs a debuggable object, no running work and no debug session; a new
            // object also needs changes.
            bool enabled = !IsRunning && Debuggable
                && (!ServiceManager.IsServiceLoaded<IDebuggerService>() || !ServiceManager.Debugger.IsDebugging())
                && (IsNew ? Modified : true);

            sender.Enabled = enabled;
            sender.Visible = enabled;
            // Trailing dots are trimmed when nothing needs saving first. Example: "Compile..."
            // becomes "Compile".
            if (sender.Visible && !Modified)
                sender.Text = sender.Text.TrimEnd('.');
        }

        private void DatabaseSelectorHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            IListCommand listCommand = sender as IListCommand;
            listCommand.Clear();
            if (DbObject != null)
            {
                listCommand.AddItem(DbObject.Owner, -1);
                listCommand.SelectedIndex = 0;
                sender.Enabled = true;
            }
        }

        private void SaveAsStatusHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            string documentName = FileUtils.ValidateDocumentName(_dbObject.FullName);
            sender.Text = string.Format(CultureInfo.CurrentCulture, ShellSR.SaveAsCmdText, documentName);
            sender.Enabled = sender.Visible = true;
        }

        private void SaveAsHandler(ICommand sender, ref CommandStatus status, object arg)
        {
            if (TryApplyChangesWithError(true))
                return;

            string fileName = FileUtils.ValidateDocumentName(_dbObject.FullName);
            Encoding encoding = Encoding.UTF8;
            if (PathQuestBeforeSave(ref fileName, GetObjectSpecificFilter(), ref encoding))
            {
                string ddlText;
                // On a visual page the file gets freshly generated DDL, formatted when allowed;
                // otherwise it gets the Code view text.
                if (_editor != null && this.Window != null && IsEditorPageExits(this.Window.ActiveView.Name))
                {
                    ddlText = _editor.GetCurrentDdlText(false);
                    if (CanFormatObjectText(_dbObject))
                        ddlText = sqlFormatter.FormatText(ddlText);
                }
                else
                    ddlText = base.Text;

                SaveText(fileName, writer => writer.Write(ddlText), encoding);
            }
        }

        #endregion

        private void OnUserModifyTimerTick(object sender, EventArgs e)
        {
            // The timer is single-shot: stopped first, then the text is parsed into the visual
            // editor.
            _userModifyTimer.Stop();
            DescribeObjectForEdit();
        }

        private void OnObjectChanged(object sender, EventArgs e)
        {
            // A designer edit clears old errors, marks the document modified and updates the
            // property window; in split layout the visible Code view is regenerated at once.
            ServiceManager.ErrorList.RemoveErrors(this);
            SetModified(true);
            SetPropertiesObject();

            _understandModifyTextEditor = true;
            if (IsLayoutActive && VisibleViews.Contains(Views["Code"]))
                ShowDdlCode();
        }

        private void OnDbObjectDocumentDbObjectSelected(IDbObject globalObject)
        {
            if (this.Window == null)
                return;

            SetPropertiesObject(globalObject);

            // at this time code editor might not be initialized yet
            if (codeEditor == null || _refreshVisualEditor)
                return;

            // Selecting the whole object, or nothing, clears the text selection; a sub-object
            // selects its text span when the subclass can locate it.
            if ((globalObject == null) || (globalObject.OwnerObject == null))
            {
                codeEditor.Selection = Rectangle.Empty;
            }
            else
            {
                TextSpan code = GetDbObjectLocation(globalObject);
                if (code != null)
                    codeEditor.Selection = code.ToRect();
            }
        }
        #endregion

        #region IDbObjectDocument Members

        /// <summary>
        /// Check if DbObjectDocument support debug
        /// </summary>
        public override bool Debuggable
        {
            get
            {
                // _dbObject is checked for procedures and DbObject for triggers, so a cached
                // trigger instance also counts.
                return _dbObject is DbStoredProcedure || DbObject is DbTrigger;
            }
        }

        public override bool CanLaunchDebug
        {
            get
            {
                return base.CanLaunchDebug && (_dbObject is DbStoredProcedure && !IsRunning);
            }
        }

        /// <summary>
        /// Gets DbObject linked with this document
        /// </summary>
        public IDbObject DbObject
        {
            get
            {
                DbObject dbObject = null;
                // For objects that exist, the cached instance from the manager wins; new objects,
                // and objects missing from the cache, use the document's copy.
                if (_dbObject == null || !_dbObject.IsNotCreated)
                {
                    if (_objectManager != null)
                    {
                        dbObject = (DbObject)_objectManager.GetObject(_originalObjectId);
                    }
                }
                if (dbObject == null)
                    dbObject = _dbObject;

                // A pinned document expects the cache to hold its own instance; a different one is
                // only traced.
                if (IsPinned && (dbObject != null) && (dbObject != _dbObject))
                    Tracer.WriteErrorLine(String.Format(CultureInfo.CurrentCulture, "Invalid cache object, objectId: {0}", _originalObjectId));

                return dbObject;
            }
            set
            {
                // The object can be set once; later assignments are ignored, and the first one
                // builds the moniker and runs initialization.
                if (_dbObject == null)
                {
                    _dbObject = (DbObject)value;
                    _moniker = DocumentUtils.GenerateObjectMoniker(_dbObject);
                    if ((codeEditor != null) && (codeEditor.Source != null))
                    {
                        codeEditor.Source.Moniker = _moniker;
                    }

                    EnsureInitialized();
                    UpdateLegalScopes();
                }
            }
        }

        /// <summary>
        /// Indicates that the document is pinned. Doesn't makes sere for temporary object (new procedures, triggers).
        /// </summary>
        public bool IsPinned
        {
            get { return _isPinned; }
            set { _isPinned = value; }
        }

        /// <summary>
        /// Indicates that the current document is reloading.
        /// </summary>
        public bool IsReloading
        {
            get { return _isReloading; }
            private set
            {
                _isReloading = value;
            }
        }

        /// <summary>
        /// Do optimized compile
        /// </summary>
        public virtual void Compile(bool debug, bool showMessage)
        {
            // A modified object is saved first and stops on save errors. Without debugging the
            // save itself compiles, so an optional message is shown and the method returns;
            // otherwise old errors are cleared before compiling.
            bool wasModified = this.Modified;
            if (wasModified)
            {
                if (!this.SaveAsCompile())
                    return;
                if (!debug)
                {
                    if (showMessage)
                    {
                        IDbObjectCompiler compiler = container.Resolve<IDbObjectCompiler>();
                        ServiceManager.Messages.ShowInformation(null, compiler.GetCompileMessage(this._dbObject, CompilerMessageType.SaveAndCompile));
                    }
                    return;
                }
            }
            else
            {
                ServiceManager.ErrorList.RemoveErrors(this.Moniker);
            }
            Compile(debug, showMessage, wasModified);
            this.BeginLoading();
            try
            {
                // The manager is notified inside loading brackets so other views refresh while
                // this document ignores its own event.
                this.DbObject.ConnectionSupport.DbObjectManager.ModifyObject(this._dbObject);
            }
            finally
            {
                this.EndLoading();
            }
        }

        protected virtual bool SaveAsCompile()
        {
            ServiceManager.Documents.SaveDocument(this, SaveOptions.AutoSave);
            // A save succeeded when no errors with this moniker remain.
            return GetErrors(this.Moniker).Count == 0;
        }

        protected static IList<IError> GetErrors(string moniker)
        {
            List<IError> errors = new List<IError>();
            ServiceManager.ErrorList.ForEach(error =>
            {
                // The callback always returns false and collects matching errors without changing
                // the list.
                if (error.Moniker == moniker)
                    errors.Add(error);
                return false;
            });
            return errors;
        }

        /// <summary>
        /// Opens the document view with the specified name.
        /// </summary>
        /// <param name="viewName"></param>
        public void OpenView(string viewName)
        {
            IDocumentView view = this.Views[viewName];
            ((Document)this).OpenView(view);
            // A visual document does not jump to the opened view while split layout shows the main
            // view.
            if (Window != null && !CanSwapViews)
            {
                if (!IsLayoutActive || Window.ActiveView != MainView)
                    this.Window.ActiveView = view;

            }
        }

        /// <summary>
        /// Changes visibility of document view with the specified name to visible
        /// </summary>
        /// <param name="viewName"></param>
        public void ShowView(string viewName)
        {
            IDocumentView view = this.Views[viewName];
            view.Visible = true;
            OnViewChanged(view);
        }

        /// <summary>
        /// Changes visibility of document view with the specified name to invisible
        /// </summary>
        /// <param name="viewName"></param>
        public void HideView(string viewName)
        {
            IDocumentView view = this.Views[viewName];
            view.Visible = false;
            OnViewChanged(view);
        }

        /// <summary>
        /// Loads pinned status from the project options.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public bool LoadProjectOptions(XmlTextReader reader)
        {
            // Expects a single <Pinned> element holding true or false; marking the document
            // Invalid keeps initialization lazy until the user opens it.
            Invalid = true;
            reader.ReadStartElement();
            XmlHelper.CheckTag(reader, "Pinned", false);
            IsPinned = Convert.ToBoolean(reader.ReadString());
            XmlHelper.CheckTag(reader, "Pinned", true);
            return true;
        }

        /// <summary>
        /// Saves pinned status to the project options.
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public bool SaveProjectOptions(XmlTextWriter writer)
        {
            writer.WriteStartElement("Pinned");
            writer.WriteString(IsPinned.ToString());
            writer.WriteEndElement();
            return true;
        }

        public override object GetProperty(string propertyName)
        {
            // Exposes the running state, the procedure executor and the output-parameter setting
            // to shared UI by name.
            switch (propertyName)
            {
                case "IsRunningProcedure":
                    return IsRunning;
                case "ProcedureExecutor":
                    return this.ProcedureExecutor;
                case "ShowOutParams":
                    return _showOutParams;
                default:
                    return base.GetProperty(propertyName);
            }
        }

        public override bool IsPropertySupported(string propertyName)
        {
            switch (propertyName)
            {
                case "IsRunningProcedure":
                case "ProcedureExecutor":
                case "ShowOutParams":
                    return true;
                default:
                    return base.IsPropertySupported(propertyName);
            }
        }

        public override void SetProperty(string propertyName, object value)
        {
            if (propertyName == "ShowOutParams")
            {
                _showOutParams = (bool)value;
                return;
            }
            base.SetProperty(propertyName, value);
        }

        public virtual bool IsPathSupported(NavigationPath path)
        {
            return _editor != null && _dbObjectEditor.IsPathSupported(path);
        }

        public virtual NavigationResult Navigate(NavigationPath path, EventHandler<NavigationResultEventArgs> navigationCompletedAsyncCallback)
        {
            // Navigation assumes a visual editor exists; callers check IsPathSupported first.
            return ((INavigable)_editor).Navigate(path, navigationCompletedAsyncCallback);
        }
        #endregion

        #region IDbObjectViewsContainer Members

        /// <summary>
        /// Indicates that command from the view tab context menu are enabled for the document.
        /// </summary>
        public bool CanChangeViewVisibility
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates that command from the view tab context menu are enabled for the document.
        /// </summary>
        public bool CanHideAdditionalViews
        {
            get { return false; }
        }

        public bool CanSwapViews
        {
            // Views can be swapped only in text-only documents with more than one view.
            get { return this._editor == null && Views.Count > 1; }
        }

        public bool IsLayoutActive
        {
            get
            {
                return _layoutIsActive;
            }
            set
            {
                if (_layoutIsActive != value)
                {
                    _layoutIsActive = value;
                    // Turning split layout on regenerates the DDL when visual changes are pending
                    // and the editor is not loading.
                    if (_layoutIsActive && _editor != null && !_dbObjectEditor.Loading && _understandModifyTextEditor)
                        ShowDdlCode();
                }
            }
        }

        public bool IsMainViewButtonIsolated
        {
            get
            {
                return this._editor == null;
            }
        }

        public bool IsMainViewButtonVisible
        {
            get
            {
                return !IsLayoutActive;
            }
        }

        public bool IsMainViewProminent
        {
            get
            {
                return _mainViewProminent;
            }
            set
            {
                _mainViewProminent = value;
            }
        }

        public IDocumentView MainView
        {
            get
            {
                // With a visual editor the main view is always Code and cannot be replaced;
                // setting another view throws.
                if (this._editor == null)
                    return _mainView;
                else
                    return Views["Code"];
            }
            set
            {
                if (this._editor == null)
                    _mainView = value;
                else
                    if (MainView != value)
                    throw new InvalidOperationException();
            }
        }

        public int MainViewSpace
        {
            get
            {
                return _mainViewSpace;
            }
            set
            {
                _mainViewSpace = value;
            }
        }

        public Alignment ViewButtonsPosition
        {
            get
            {
                return Alignment.Right;
            }
        }
        public IList<IDocumentView> VisibleViews
        {
            get
            {
                return _visibleViews;
            }
        }
        #endregion

        #region IFileMenuHostWindow Members

        public ICollection<CommandInfo> GetCommands(ICommand parentCommand)
        {
            List<CommandInfo> result = new List<CommandInfo>();
            ICommand cmd;

            // Top-level entries are Refresh, Update Database and a Script Changes menu ordered 5,
            // 10 and 20; the menu holds the query and clipboard targets.
            if (parentCommand == null)
            {
                cmd = ServiceManager.Commands.FindCommand("RefreshDbObject", "Document");
                result.Add(new CommandInfo(cmd, 5, CommandBarControlType.Button));

                cmd = ServiceManager.Commands.FindCommand("UpdateDatabase", "Document");
                result.Add(new CommandInfo(cmd, 10, CommandBarControlType.Button));

                cmd = ServiceManager.Commands.FindCommand("ScriptChanges", "Document");
                result.Add(new CommandInfo(cmd, 20, CommandBarControlType.Menu));
            }
            else
            {
                if (parentCommand.Name == "ScriptChanges")
                {
                    cmd = ServiceManager.Commands.FindCommand("ScriptChangesToQuery", "Document");
                    result.Add(new CommandInfo(cmd, 10, CommandBarControlType.Button));
                    cmd = ServiceManager.Commands.FindCommand("ScriptChangesToClipboard", "Document");
                    result.Add(new CommandInfo(cmd, 20, CommandBarControlType.Button));
                }
            }

            return result;
        }

        public ICollection<CommandInfo> GetCommandsForDialogWindow(ICommand parentCommand)
        {
            List<CommandInfo> result = new List<CommandInfo>();
            ICommand cmd;

            if (parentCommand == null)
            {
                cmd = ServiceManager.Commands.FindCommand("ScriptChanges", "Document");
                result.Add(new CommandInfo(cmd, 20, CommandBarControlType.Menu));
            }
            else
            {
                if (parentCommand.Name == "ScriptChanges")
                {
                    cmd = ServiceManager.Commands.FindCommand("ScriptChangesToQuery", "Document");
                    result.Add(new CommandInfo(cmd, 10, CommandBarControlType.Button));
                    cmd = ServiceManager.Commands.FindCommand("ScriptChangesToClipboard", "Document");
                    result.Add(new CommandInfo(cmd, 20, CommandBarControlType.Button));
                }
            }

            return result;
        }

        #endregion

        #region ILocation Members

        public LocationType Type { get { return LocationType.Database; } }
        public Guid ProviderId { get { return base.Provider; } }

        #endregion

        #region IErrorHandler Members
        public bool ProcessException(Exception ex, ErrorCategory category)
        {
            // Any reported problem blocks the parse. Builder errors keep their own location,
            // shifted by one line and column; information, message exceptions and bind failures
            // get an empty span. Anything else is left to the caller.
            _blockedByTextError = true;
            var oboEx = ex as Devart.DbForge.ScriptSupport.ScriptObjectBuilderException;
            if (oboEx != null)
            {
                TextSpan spn = oboEx.Error.Span.Shift(1, 1);
                AddError(category, oboEx.Error.Description, oboEx.Error.Moniker, spn);
                return true;
            }
            else if (category == ErrorCategory.Information || ServiceManager.GetService<IErrorReportService>().IsMessageException(null, ex) || ex is BindServerModelsException)
            {
                AddError(category, ex.Message, this.Moniker, TextSpan.Empty);
                return true;
            }

            return false;
        }
        #endregion

    }
}
