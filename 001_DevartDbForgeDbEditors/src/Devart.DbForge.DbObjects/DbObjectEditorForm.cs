/*
 * A dialog base that edits a database object through working copies and then writes them back to
 * the originals. Initialize checks the mode flags and builds the local copies: clones of the
 * object and its owner, or, in Create mode, the matching entry of the cloned owner's collection.
 * OnLoad fills the controls from the local object, and the name editor writes the normalized name
 * back into it. The update button runs ConfirmApplyChanges and BeforeApplyChanges, posts through
 * the provider's edit helper in Script mode, and then copies local changes into the originals,
 * while the script buttons only generate the change script. Subclasses supply both object
 * collections and override the virtual hooks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;


namespace Devart.DbForge.DbObjects
{
    /// <summary>
    /// Base form for editing DbObject
    /// </summary>
	public class DbObjectEditorForm : SizeableDialog, IDbObjectEditorForm
	{
        #region Class Members

        protected DevExpress.XtraEditors.LabelControl lbObjectName;
        protected DevExpress.XtraEditors.TextEdit edObjectName;
        /// <summary>
        /// Hosts the OK (update), Cancel and script-changes buttons; ButtonUpdateDatabase and
        /// ButtonCancel are read from this panel.
        /// </summary>
        protected Devart.DbForge.Controls.DatabaseActionButtonsPanel databaseActionButtons;

        /// <summary>
        /// -1 means the object is appended with AddNew; any other value is the position passed to
        /// Insert by both collection-adding methods.
        /// </summary>
        private int m_CollectionInsertIndex = -1;
        private EditorFormMode m_editorFormMode;
        private bool m_supportEmptyName;
        /// <summary>
        /// True from construction until OnLoad has filled the controls, so text set by
        /// LoadToControls is not treated as a manual name change.
        /// </summary>
        private bool m_loading = true;
        /// <summary>
        /// Set while OnButtonUpdateDatabaseClicked runs so a second click during the apply returns
        /// at once; cleared in its outer finally.
        /// </summary>
        private bool m_applying;
        private ISchemaObjectNameConverter m_nameConverter;
        /// <summary>
        /// m_dbObject and m_ownerDbObject are the objects passed to Initialize; the two local
        /// fields are the working copies the controls edit, and in ReadOnly mode they point at the
        /// originals themselves.
        /// </summary>
        private DbObject m_dbObject;
        private DbObject m_localDbObject;
        private DbObject m_ownerDbObject;
        private DbObject m_localOwnerDbObject;

        private BarManager m_barManager;
        /// <summary>
        /// Subscribers are invoked by ConfirmApplyChanges with the original and the local object
        /// before anything is applied.
        /// </summary>
        private EventHandler<ValidateChangesEventArgs> m_eventValidateChanges;

        #endregion

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Dialog shell constructor
        /// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public DbObjectEditorForm()
            : base()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
            InitializeUI();
	        // With DialogResult None, a click on update does not close the dialog by itself;
	        // OnButtonUpdateDatabaseClicked sets DialogResult only when the apply completes, so a
	        // failed apply leaves the form open.
	        ButtonUpdateDatabase.DialogResult = DialogResult.None;
            // DialogResult becomes Cancel as soon as the mouse button goes down on Cancel, before
            // the click completes.
            ButtonCancel.MouseDown += new MouseEventHandler(OnCancelButtonMouseDown);
            LayoutInfo = LayoutInfo.GripStyleShow;
            m_loading = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Unhooks the Validating handler attached in InitializeComponent.
                edObjectName.Validating -= OnObjectNameValidating;
            }

            base.Dispose(disposing);
		}

        #region Properties

        /// <summary>
        /// Set by the caller before the dialog is applied to control where a new sub-object lands
        /// in its collection.
        /// </summary>
        public int CollectionInsertIndex
        {
            get { return m_CollectionInsertIndex; }
            set { m_CollectionInsertIndex = value; }
        }
        #endregion Properties



        #region IDbObjectEditor Members

        /// <summary>
        /// Initializes editor form
        /// </summary>
        /// <param name="editorFormMode">Edit, Constructor or ConstructWizard</param>
        /// <param name="dbObject">DbObject to be edited</param>
        /// <param name="ownerDbObject">Table, View, MaterializedView or Cluster</param>
        public void Initialize(EditorFormMode editorFormMode, IDbObject dbObject,
            IDbObject ownerDbObject)
        {
            // InitializeInternal must run first because it stores the mode that
            // InitializeCommitButtons reads.
            InitializeInternal(editorFormMode, dbObject, ownerDbObject);
            InitializeCommitButtons();
            
        }

        /// <summary>
        /// The base form ignores all properties; derived editors override this to accept named
        /// settings.
        /// </summary>
        public virtual void SetProperty(string propertyName, object value)
        {
        }

        /// <summary>
        /// Custom accessors keep handlers in m_eventValidateChanges, which ConfirmApplyChanges
        /// raises.
        /// </summary>
        public event EventHandler<ValidateChangesEventArgs> ValidateChanges
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Reviewed.")]
            add { m_eventValidateChanges += value; }
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification="Reviewed.")]
            remove { m_eventValidateChanges -= value; }
        }

        #endregion



        #region Protected Properties

        protected  EditorFormMode EditorFormMode
        {
            get { return m_editorFormMode; }
        }

        protected SimpleButton ButtonUpdateDatabase
        {
            get { return databaseActionButtons.ButtonOk; }
        }

        protected SimpleButton ButtonCancel
        {
            get { return databaseActionButtons.ButtonCancel; }
        }

        protected bool ReadOnly
        {
            // ReadOnly is a flag bit, so it can be combined with the other mode flags.
            get { return (EditorFormMode & EditorFormMode.ReadOnly) == EditorFormMode.ReadOnly; }
        }

        protected internal DbObject DbObject
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification="Reviewed.")]
            get { return m_dbObject; }
        }

        protected internal DbObject LocalDbObject
        {
            get { return m_localDbObject; }
        }

        protected internal DbObject OwnerDbObject
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification="Reviewed.")]
            get { return m_ownerDbObject; }
        }

        protected internal DbObject LocalOwnerDbObject
        {
            get { return m_localOwnerDbObject; }
        }

        protected bool InnerChanging { get; set; }

        protected bool NameChangedManually { get; set; }

        protected ISchemaObjectNameConverter NameConverter
        {
            get
            {
                // Resolved on first use from the IoC container of DbObject's provider, so it is
                // usable only after Initialize has set DbObject.
                if (m_nameConverter == null)
                {
                    m_nameConverter =
                        ServiceManager.GetContainer(DbObject.ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>();
                }
                return m_nameConverter;
            }
        }

	    protected bool SupportEmptyName
	    {
	        get { return m_supportEmptyName; }
	        set { m_supportEmptyName = value; }
	    }

	    protected bool Loading
	    {
            get { return m_loading; }
	    }

        protected bool IsApplying
        {
            get { return m_applying; }
        }

        protected BarManager BarManager
        {
            get { return m_barManager; }
        }

        /// <summary>
        /// Derived editors return false to show system-named objects as an unnamed, read-only name
        /// in LoadToControls.
        /// </summary>
        protected virtual bool AllowEditingSystemObjects
        {
            get { return true; }
        }

        #endregion Protected Properties



        #region Public Methods

        public string GetOwnerLabelText()
        {
            // The label resource is chosen by the type of the local object's owner; other owner
            // types throw NotImplementedException.
            switch (LocalDbObject.OwnerObject.ObjectType)
            {
                case DbObjectType.Table:
                    return DbEditorsSR.DbObjectEditorForm_OwnerTableName;
                case DbObjectType.View:
                    return DbEditorsSR.DbObjectEditorForm_OwnerViewName;
                case DbObjectType.MaterializedView:
                    return DbEditorsSR.DbObjectEditorForm_OwnerMaterializedViewName;
                case DbObjectType.Cluster:
                    return DbEditorsSR.DbObjectEditorForm_OwnerClusterName;
                default:
                    throw new NotImplementedException(String.Format(CultureInfo.InvariantCulture, "Label text for '{0}'({1}) is not specified", LocalOwnerDbObject.Name, LocalOwnerDbObject.ObjectType));
            }
        }

        /// <summary>
        /// Initializes editor form
        /// </summary>
        /// <param name="editorFormMode">Edit, EditorForm or ConstructWizard</param>
        /// <param name="dbObject">DbObject to be edited</param>
        /// <param name="ownerDbObject">Table, View, MaterializedView or Cluster</param>
        protected virtual void InitializeInternal(EditorFormMode editorFormMode, IDbObject dbObject,
          IDbObject ownerDbObject)
        {
            //Check editor form modes
            int editModeCount = 0;
            // At most one of Edit, Create and ReadOnly may be set, so Edit|Create counts 2 and
            // throws, while Edit|Script counts 1 and passes.
            if ((editorFormMode & EditorFormMode.Edit) == EditorFormMode.Edit) editModeCount++;
            if ((editorFormMode & EditorFormMode.Create) == EditorFormMode.Create) editModeCount++;
            if ((editorFormMode & EditorFormMode.ReadOnly) == EditorFormMode.ReadOnly) editModeCount++;
            if (editModeCount > 1) throw new ArgumentException("editorFormMode");
            // Filling and Script are mutually exclusive.
            if (((editorFormMode & EditorFormMode.Filling) == EditorFormMode.Filling) &&
                ((editorFormMode & EditorFormMode.Script) == EditorFormMode.Script))
                throw new ArgumentException("editorFormMode");
            if (dbObject == null) throw new ArgumentException("dbObject");

            this.m_editorFormMode = editorFormMode;
            // The 'as' casts store null for IDbObject implementations that are not DbObject.
            this.m_dbObject = dbObject as DbObject;
            this.m_ownerDbObject = ownerDbObject as DbObject;

            // Nothing will be written back in ReadOnly mode, so no clones are made and the local
            // fields alias the originals.
            if ((editorFormMode & EditorFormMode.ReadOnly) == EditorFormMode.ReadOnly)
            {
                this.m_localDbObject = m_dbObject;
                this.m_localOwnerDbObject = m_ownerDbObject;
                return;
            }

            // Without an owner (in any mode, including Create), the object is cloned alone and
            // m_localOwnerDbObject stays null.
            if (ownerDbObject == null)
                this.m_localDbObject = (DbObject)dbObject.CloneTo(null);
            else if ((editorFormMode & EditorFormMode.Filling) == EditorFormMode.Filling)
            {
                this.m_localOwnerDbObject = (DbObject)ownerDbObject.CloneTo(null);
                this.m_localDbObject = (DbObject)dbObject.CloneTo(this.m_localOwnerDbObject);
            }
            else if ((editorFormMode & EditorFormMode.Edit) == EditorFormMode.Edit)
            {
                // In Edit with Script, the original collection is described before the owner is
                // cloned, so the clone is taken from the filled collection.
                if ((editorFormMode & EditorFormMode.Script) == EditorFormMode.Script)
                    this.DescribeCollection();

                this.m_localOwnerDbObject = (DbObject)ownerDbObject.CloneTo(null);
                this.m_localDbObject = (DbObject)dbObject.CloneTo(this.m_localOwnerDbObject);
            }
            else if ((editorFormMode & EditorFormMode.Create) == EditorFormMode.Create)
            {
                // In Create mode the object must already be in the owner's collection, and its
                // working copy is the entry at the same index in the cloned owner's collection.
                this.m_localOwnerDbObject = (DbObject)ownerDbObject.CloneTo(null);

                int localItemIndex = this.ObjectCollection.IndexOf(dbObject);
                if (localItemIndex == -1)
                {
                    // When the instance is not in the collection, a member with the same type and
                    // a name that NameConverter.Compare reports equal is used instead. The loop
                    // does not stop, so the last match wins, and m_dbObject is replaced by that
                    // member. For example, a match at index 3 gives localItemIndex 3.
                    for (int i = 0; i < this.ObjectCollection.Count; i++)
                    {
                        DbObject obj = this.ObjectCollection[i];
                        if (obj.ObjectType == dbObject.ObjectType && this.NameConverter.Compare(obj.Name, dbObject.Name) == 0)
                        {
                            localItemIndex = i;
                            m_dbObject = obj;
                        }
                    }
                }

                if (localItemIndex == -1)
                {
                    // Neither the instance nor a same-named object of that type is in the
                    // collection.
                    throw new NotExistedException(dbObject.FullName);
                }

                // This relies on the cloned collection keeping the original's order, so one index
                // addresses both an object and its copy.
                this.m_localDbObject = this.LocalObjectCollection[localItemIndex];
            }
        }

        /// <summary>
        /// Asks the original ObjectCollection to create its children for the object's schema type;
        /// called only for Edit with Script.
        /// </summary>
        protected virtual void DescribeCollection()
        {
            this.ObjectCollection.CreateChildren(null,
                null, false, m_dbObject.SchemaType, null);
        }
        #endregion

        #region Protected and Private Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Controls are filled before m_loading is cleared, so TextChanged raised here does not
            // set NameChangedManually.
            LoadToControls();
            if (ReadOnly)
            {
                ButtonUpdateDatabase.Enabled = false;
                // Only the form's top-level controls are visited; SetControlReadOnly descends into
                // tab pages itself.
                foreach (Control control in Controls)
                    SetControlReadOnly(control);
            }
            
            m_loading = false;
        }

        /// <summary>
        /// The base form throws NotSupportedException, so editors that use Create mode or edit
        /// objects with an owner must override both collection properties.
        /// </summary>
        protected virtual DbObjectCollection LocalObjectCollection
        {
            get
            {
                throw new NotSupportedException("Base level can not return object collection.");
            }
        }

        protected virtual DbObjectCollection ObjectCollection
        {
            get
            {
                throw new NotSupportedException("Base level can not return object collection.");
            }
        }

        /// <summary>
        /// Tab controls are walked page by page, and the action panel disables only OK and
        /// script-changes so Cancel still works. Every other control is disabled as a whole.
        /// </summary>
        protected virtual void SetControlReadOnly(Control control)
        {
            if (control is DevExpress.XtraTab.XtraTabControl)
            {
                foreach (DevExpress.XtraTab.XtraTabPage page in ((DevExpress.XtraTab.XtraTabControl)control).TabPages)
                {
                    foreach (Control ctrl in page.Controls)
                        SetControlReadOnly(ctrl);
                }
            }
            else if (control is Devart.DbForge.Controls.DatabaseActionButtonsPanel)
            {
                Devart.DbForge.Controls.DatabaseActionButtonsPanel actionButtons =
                    (Devart.DbForge.Controls.DatabaseActionButtonsPanel)control;
                actionButtons.ButtonOk.Enabled = actionButtons.ButtonScriptChanges.Enabled = false;
            }
            else
                control.Enabled = false;
        }

        protected virtual bool ConfirmApplyChanges()
        {
            // An empty local name is rejected with a warning unless SupportEmptyName is set.
            if (!SupportEmptyName && string.IsNullOrEmpty(LocalDbObject.Name))
            {
                ServiceManager.Messages.ShowWarning(this, DbErrorsRes.DbObjectEditor_EmptyName);
                return false;
            }
            if (m_eventValidateChanges != null)
            {

                ValidateChangesEventArgs eventArgs = new ValidateChangesEventArgs(this.DbObject,
                    this.LocalDbObject);
                m_eventValidateChanges(this, eventArgs);
                // A warning from a handler is shown even when the handler does not cancel; only
                // Cancel stops the apply.
                if (!string.IsNullOrEmpty(eventArgs.Warning))
                {
                    ServiceManager.Messages.ShowWarning(this, eventArgs.Warning);
                }
                if (eventArgs.Cancel)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Called from BeforeApplyChanges in Edit mode with an owner; it adds the local object to
        /// the cloned owner's collection unless it is already there, at CollectionInsertIndex or at
        /// the end.
        /// </summary>
        protected virtual void AddLocalSubObjectToLocalCollection()
        {
            DbObjectCollection localCollection = LocalObjectCollection;
            if (LocalObjectCollection.IndexOf(LocalDbObject) == -1)
            {
                if( CollectionInsertIndex == -1 )
                    localCollection.AddNew(LocalDbObject);
                else
                    localCollection.Insert(CollectionInsertIndex, LocalDbObject);
            }
        }

        /// <summary>
        /// Counterpart on the originals, called by CopyToChanges after the local values are copied
        /// into DbObject.
        /// </summary>
        protected virtual void AddSubObjectToCollection()
        {
            if( CollectionInsertIndex == -1 )
                ObjectCollection.AddNew(DbObject);
            else
                ObjectCollection.Insert(CollectionInsertIndex, DbObject);
        }

        protected virtual void BeforeApplyChanges()
        {
            // Filling mode is excluded, so only an owned object in plain Edit mode is placed into
            // the local collection before posting or scripting.
            if ((EditorFormMode & EditorFormMode.Edit) == EditorFormMode.Edit &&
                (EditorFormMode & EditorFormMode.Filling) != EditorFormMode.Filling &&
                OwnerDbObject != null)
                AddLocalSubObjectToLocalCollection();

            IDbSystemNamedObject iSystemNamed = LocalDbObject as IDbSystemNamedObject;
            // If the user renamed a system-named object (local name differs from the original
            // name), it stops being system-named so its new name is treated as explicit.
            if (iSystemNamed != null && iSystemNamed.IsSystemNamed && LocalDbObject.Name != DbObject.Name)
                iSystemNamed.IsSystemNamed = false;
        }

        protected virtual void AfterApplyChanges()
        {
        }

        protected virtual void CopyToChanges()
        {
            // Local values are copied into the original object; in Edit mode with an owner and
            // without Filling, the original is then added to the owner's collection.
            LocalDbObject.CopyTo(DbObject, false);
            if (OwnerDbObject != null &&
                (EditorFormMode & EditorFormMode.Edit) == EditorFormMode.Edit &&
                (EditorFormMode & EditorFormMode.Filling) != EditorFormMode.Filling)
                AddSubObjectToCollection();
        }

        protected virtual void LoadToControls()
        {
            IDbSystemNamedObject iSystemNamed = this.LocalDbObject as IDbSystemNamedObject;
            // A system-named object shown by an editor that disallows editing them gets the
            // Unnamed text and a read-only editor, so OnObjectNameValidating never writes that
            // text back.
            if( !this.AllowEditingSystemObjects && iSystemNamed != null && iSystemNamed.IsSystemNamed)
            {
                this.edObjectName.Text = DbEditorsSR.Unnamed;
                this.edObjectName.Properties.ReadOnly = true;
            }
            else
            this.edObjectName.Text = this.NameConverter.Validate(this.LocalDbObject.Name, ValidateOptions.CellEditing);
        }

        /// <summary>
        /// Runs only after Post succeeds, marking the working copy as existing in the database.
        /// </summary>
        protected virtual void AfterPost()
        {
            LocalDbObject.IsNotCreated = false;
        }
        
        protected virtual bool CanApply()
        {
            // Applying needs a writable form and a non-empty local name unless empty names are
            // allowed.
            return !ReadOnly && (SupportEmptyName || !string.IsNullOrEmpty(LocalDbObject.Name));
        }
        
        protected virtual void UpdateControls()
        {
            EnableButtons(CanApply());
        }

        protected virtual bool Post()
        {
            // The edit helper and minimal synchronization options come from the provider's
            // container; TuneOptions adjusts the options before the originals, the local copies
            // and the Create flag are posted.
            IIocContainer container = ServiceManager.GetContainer(DbObject.ConnectionSupport.Provider);
            DbObjectEditHelper dbObjectEditHelper = (DbObjectEditHelper)container.Resolve<IDbObjectEditHelper>();
            ISchemaComparisonOptions options = container.Resolve<IDbObjectScriptGenerationHelper>().CreateMinimalSynchronizationOptions();
            TuneOptions(options);
            return dbObjectEditHelper.Post((m_editorFormMode & EditorFormMode.Create) == EditorFormMode.Create,
                OwnerDbObject, this.DbObject,
                LocalOwnerDbObject, LocalDbObject, options);
        }

        protected virtual string GetScriptChanges()
        {
            // Uses the same setup as Post, but returns the script the post would run instead of
            // running it.
            IIocContainer container = ServiceManager.GetContainer(DbObject.ConnectionSupport.Provider);
            DbObjectEditHelper dbObjectEditHelper = (DbObjectEditHelper)container.Resolve<IDbObjectEditHelper>();
            ISchemaComparisonOptions options = container.Resolve<IDbObjectScriptGenerationHelper>().CreateMinimalSynchronizationOptions();
            TuneOptions(options);
            return dbObjectEditHelper.GetPostScript((m_editorFormMode & EditorFormMode.Create) == EditorFormMode.Create,
                OwnerDbObject, this.DbObject,
                LocalOwnerDbObject, LocalDbObject, options);
        }
        /// <summary>
        /// Shared by Post and GetScriptChanges, so both use the same options.
        /// </summary>
        protected virtual void TuneOptions(ISchemaComparisonOptions options)
        {
            options.SetValue("OpenedFromDocumentEditor", true);
        }

        protected virtual void OnObjectNameValidating()
        {
            // Only text the user typed reaches the local object; read-only editors and text set
            // while Loading or InnerChanging are ignored.
            if (this.edObjectName.Properties.ReadOnly)
                return;

            if (NameChangedManually)
            {
                // The typed text is normalized by the name converter before it becomes the local
                // name.
                LocalDbObject.Name = NameConverter.NormalizeObjectName(edObjectName.Text);
                return;
            }
        }

		#endregion

        protected virtual void PartialDescribeOwner()
        {
            // Re-describes only the "General" part of the original owner, called after a
            // Script-mode apply of an owned object.
            OwnerDbObject.PartialDescribe(true, new string[] { "General" });
        }

        private void InitializeCommitButtons()
        {
            // In Script mode the OK button is resized, relabelled and given an image; in other
            // modes the script-changes button is hidden.
            if ((m_editorFormMode & EditorFormMode.Script) == EditorFormMode.Script)
            {
                databaseActionButtons.ButtonOk.Size = new Size(115, 24);
                databaseActionButtons.ButtonOk.Text = CommonServicesSR.UpdateDatabaseCmdText;
                databaseActionButtons.ButtonOk.ImageList = ServiceManager.Images.ImageList;
                databaseActionButtons.ButtonOk.ImageIndex = ServiceManager.Images.GetImageIndex(1114);
            }
            else
                databaseActionButtons.ButtonScriptChanges.Visible = false;
        }

        #region InitializeComponent
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
		void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            edObjectName = new TextEdit();
            lbObjectName = new LabelControl();
            databaseActionButtons = new Devart.DbForge.Controls.DatabaseActionButtonsPanel();
            m_barManager = new BarManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
			this.SuspendLayout();
			// 
			// m_barManager
			// 
			this.m_barManager.Form = this;
			// 
			// lbObjectName
			// 
			this.lbObjectName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lbObjectName.Location = new System.Drawing.Point(8, 8);
			this.lbObjectName.Name = "lbObjectName";
			this.lbObjectName.Size = new System.Drawing.Size(68, 14);
			this.lbObjectName.TabIndex = 0;
			this.lbObjectName.Text = "&Name:";
			// 
			// edObjectName
			// 
			this.edObjectName.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.edObjectName.Location = new System.Drawing.Point(96, 8);
			this.edObjectName.Name = "edObjectName";
			this.edObjectName.Size = new System.Drawing.Size(240, 21);
			this.edObjectName.TabIndex = 1;
			this.edObjectName.Text = string.Empty;
			this.edObjectName.MenuManager = this.m_barManager;
			this.edObjectName.Validating += new CancelEventHandler(OnObjectNameValidating);
			this.edObjectName.TextChanged += new EventHandler(OnObjectNameTextChanged);
			// 
			// databaseActionControl
			// 
			this.databaseActionButtons.Dock = DockStyle.Bottom;
			this.databaseActionButtons.Name = "databaseActionControl";
			this.databaseActionButtons.TabIndex = 100;
            this.databaseActionButtons.ScriptChangesToQuery += new DevExpress.XtraBars.ItemClickEventHandler(OnScriptChangesToQueryClick);
            this.databaseActionButtons.ScriptChangesToClipboard += new DevExpress.XtraBars.ItemClickEventHandler(OnScriptChangesToClipboardClick);
            this.databaseActionButtons.ButtonOkClicked += new EventHandler(OnButtonUpdateDatabaseClicked);
			// 
			// DbObjectEditorForm
			// 
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(370, 271);
			this.Controls.AddRange(new Control[] {
														   this.lbObjectName,
														   this.edObjectName,
														   this.databaseActionButtons});
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimumSize = new System.Drawing.Size(340, 200);
			this.Name = "DbObjectEditorForm";
			this.Text = "Object Properties";
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
			this.ResumeLayout(false);
		}
        #endregion

        void InitializeUI()
        {
            // Replaces the designer's fixed captions with resource strings.
            this.Text = DbEditorsRes.DbObjectEditorForm_this_Text;
            this.lbObjectName.Text = DbEditorsRes.DbObjectEditorForm_lbObjectName_Text;
        }

        void OnCancelButtonMouseDown(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        void OnObjectNameTextChanged(object sender, EventArgs e)
        {
            // Only edits made after loading and outside programmatic changes count as manual.
            if (!Loading && !InnerChanging)
            {
                this.NameChangedManually = true;
            }
        }

        void OnObjectNameValidating(object sender, CancelEventArgs e)
        {
            this.OnObjectNameValidating();
        }

        void OnButtonUpdateDatabaseClicked(object sender, EventArgs e)
        {
            if (this.m_applying)
            {
                return;
            }
            m_applying = true;
            try
            {
                // Clearing ActiveControl moves focus off the name editor so its Validating runs
                // and the typed name reaches LocalDbObject before ConfirmApplyChanges checks it.
                ActiveControl = null;
                if (ConfirmApplyChanges())
                {
                    BeforeApplyChanges();
                    try
                    {
                        DialogResult dr = DialogResult.Cancel;
                        bool isScriptMode = (EditorFormMode & EditorFormMode.Script) == EditorFormMode.Script;
                        // Outside Script mode nothing is posted, and isPost starts true so the
                        // local changes are only copied into the originals.
                        bool isPost = !isScriptMode;
                        // In Script mode the changes are posted first; if Post returns false,
                        // DialogResult stays Cancel and the originals are left untouched.
                        if (isScriptMode && Post())
                        {
                            AfterPost();
                            isPost = true;
                        }
                        if (isPost)
                        {
                            CopyToChanges();
                            if (isScriptMode && OwnerDbObject != null)
                            {
                                PartialDescribeOwner();
                            }
                            dr = DialogResult.OK;
                        }
                        DialogResult = dr;
                        return;
                    }
                    catch (Exception ex)
                    {
                        // After an exception DialogResult is not set, so the dialog stays open;
                        // AfterApplyChanges still runs in the finally.
                        ServiceManager.HandleException(this, ex);
                        return;
                    }
                    finally
                    {
                        AfterApplyChanges();
                    }
                }
            }
            finally
            {
                m_applying = false;
            }
        }

		void OnScriptChangesToQueryClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            OpenScriptChangesInQuery();
		}

        private void OpenScriptChangesInQuery()
        {
            // Both buttons are disabled while the script is generated. An empty result keeps the
            // form open, whether from a cancelled validation, a mode without Script or an
            // exception. Any other result opens a new SQL document and closes the form.
            this.EnableButtons(false);
            string script = ApplyChangesAndOpenInQuery();
            this.EnableButtons(true);

            if (!string.IsNullOrEmpty(script))
            {
                DbForge.DocumentUtils.OpenNewSqlDocument(script, DbObject.ConnectionSupport);
                Close();
            }
        }

		void OnScriptChangesToClipboardClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            // Unlike the query path, the form stays open after the script is copied.
            this.EnableButtons(false);
            MiscUtils.SetDataToClipboard(ApplyChangesAndOpenInQuery(), DataFormats.Text);
            this.EnableButtons(true);
		}

        /// <summary>
        /// Runs the same validation and before/after hooks as the update button but only generates
        /// a script. It returns an empty string when validation cancels, outside Script mode, or on
        /// an exception, and never copies changes into the originals.
        /// </summary>
        private string ApplyChangesAndOpenInQuery()
        {
            string script = string.Empty;
            if (ConfirmApplyChanges())
            {
                BeforeApplyChanges();
                try
                {
                    if ((this.m_editorFormMode & EditorFormMode.Script) == EditorFormMode.Script)
                    {
                        script = GetScriptChanges();
                    }
                }
                catch (Exception ex)
                {
                    ServiceManager.HandleException(this, ex);
                }
                finally
                {
                    AfterApplyChanges();
                }
            }
            return script;
        }

	    private void EnableButtons(bool enable)
        {
            // OK and script-changes are always enabled or disabled together.
            this.databaseActionButtons.ButtonOk.Enabled = this.databaseActionButtons.ButtonScriptChanges.Enabled = enable;
        }

        /// <summary>
        /// Explicit interface implementation that routes to Form.ShowDialog.
        /// </summary>
        DialogResult IDbObjectEditorForm.ShowDialog()
        {
            return this.ShowDialog();
        }
    }
}
