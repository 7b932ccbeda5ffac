/*
 * Dialog that lets the user pick a database in a location tree, an object type in a list and a
 * name, and then creates that object once the dialog closes with OK. The constructor that takes a
 * connection opens it, lets a subclass fill objectTypes through InitObjectTypes, then builds the
 * tree and the type list. objectTypes caches one default name per type key for the selected
 * database; null means not yet loaded, and selecting another tree node resets every entry to null.
 * Changing the tree or type selection restarts a 300 ms timer, and its tick loads the default name
 * through the subclass's GetSql and writes it into the name box. The Create button checks
 * uniqueness with GetSqlUnique and normalizes the name, and CreateNewObject runs later from
 * OnHandleDestroyed.
 */
namespace Devart.DbForge
{
    using System;
    using Devart.Shell;
    using Devart.Shell.Controls;
    using System.Collections.Generic;
    using Crownwood.DotNetMagic.Controls;
    using Devart.Shell.Common.ImageRepository;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraBars;
    using Devart.DbForge.Utils;
    using Devart.DbForge.Data;

    public class NewObjectForm : Devart.Shell.Controls.SizeableDialog {
        /// <summary>
        /// Maps each type key to its cached default name: null until loaded for the current
        /// database, and an empty string when the root node is selected.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, string> objectTypes;
        protected IDataConnectionSupport connectionSupport;
        protected IDbObjectFactory dbObjectFactory;
        /// <summary>
        /// Text of the selected tree node, or an empty string while FillLocationTree has matched no
        /// database.
        /// </summary>
        protected string selectedDatabase;
        /// <summary>
        /// Delays default-name loading so that quick changes of selection cause a single load.
        /// </summary>
        protected System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.TableLayoutPanel tlpLayout;
        private System.Windows.Forms.FlowLayoutPanel pnButtons;
        protected DevExpress.XtraEditors.LabelControl lbLocation;
        protected Devart.Shell.Controls.CustomTreeView tvLocation;
        protected DevExpress.XtraEditors.ImageListBoxControl lvObjectType;
        protected DevExpress.XtraEditors.LabelControl lbType;
        protected DevExpress.XtraEditors.LabelControl lbName;
        protected DevExpress.XtraEditors.TextEdit edName;
        protected DevExpress.XtraEditors.SimpleButton btCreate;
        protected DevExpress.XtraEditors.SimpleButton btCancel;
        protected Devart.Shell.Common.ImageRepository.ImageCollection imageList;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem miRefresh;
        private Devart.Shell.Controls.StyledBarAndDockingController styledBarAndDockingController;
        private DevExpress.XtraBars.BarManager barManager;
        /// <summary>
        /// Set by the connection constructor and cleared by the first UpdateDefaultName; while set,
        /// UpdateControlsState keeps the name box and Create disabled.
        /// </summary>
        private bool empty = false;
        /// <summary>
        /// Cleared once the name box holds text other than the cached default, after which default
        /// names are no longer filled in or loaded.
        /// </summary>
        private bool edit = true;
        
        /// <summary>
        /// Image index 0 of the root node refers to the first image later added to imageList, which
        /// the connection constructor adds before filling the tree.
        /// </summary>
        public NewObjectForm() : 
                base() {
            this.InitializeComponent();
            this.ApplySelfLocalizer();
            this.btCreate.Text = Devart.Shell.GlossaryRes.CreateButton;
            this.imageList = new Devart.Shell.Common.ImageRepository.ImageCollection(this.components);
            this.imageList.ImageSize = Devart.Shell.ServiceManager.Images.ImageSize;
            this.tvLocation.ImageList = this.imageList;
            this.lvObjectType.ImageList = this.imageList.Images;
            // 
            // Root
            // 
            this.tvLocation.Nodes.AddRange(new Crownwood.DotNetMagic.Controls.Node[] {
                    new Crownwood.DotNetMagic.Controls.Node(string.Empty)});
            this.tvLocation.Nodes[0].ImageIndex = 0;

            this.barManager.Images = Devart.Shell.ServiceManager.Images.ImageList;
            this.popupMenu.Manager = this.barManager;
            this.miRefresh.Manager = this.barManager;
            this.miRefresh.ImageIndex = Devart.Shell.ServiceManager.Images.GetImageIndex(43);
            this.popupMenu.ItemLinks.Add(this.miRefresh);

            // Interval in milliseconds between the last selection change and loading the default
            // name.
            this.timer.Interval = 300;
            this.timer.Tick += new EventHandler(this.Timer_Tick);
            this.HelpKeyword = DbHelpKeywords.NewObject;
        }

        /// <summary>
        /// After the parameterless constructor, opens the connection, fills types, tree and type
        /// list, and selects the requested type or, when it is null or empty, the first key.
        /// </summary>
        public NewObjectForm(IDataConnectionSupport connectionSupport, string type, string database) :
            this() {
            this.HelpKeyword = DbHelpKeywords.NewObject;
            this.empty = true;

            this.dbObjectFactory = ServiceManager.GetContainer(connectionSupport.Provider).Resolve<IDbObjectFactory>();

            ServiceManager.Wait.Start();
            try {
                if (connectionSupport != null) {
                    this.connectionSupport = connectionSupport;
                    
                    try {
                        // A failed Open is reported and construction goes on with the tree and
                        // type list.
                        connectionSupport.Open();
                    } catch (System.Exception ex) {
                        ServiceManager.HandleException(this, ex);
                    }
                    this.InitObjectTypes();
                    
                    // A null database falls back to the connection's current database, which
                    // FillLocationTree then tries to select.
                    if (database == null) {
                        database = connectionSupport.Database;
                    }
                    this.Text = this.Text + " - " + connectionSupport.DataConnection.Name;
                    this.ActiveControl = this.edName;

                    // Added before any other image so that it lands at index 0, the root node's
                    // image.
                    this.imageList.Add(ServiceManager.Images.GetImage(1002, Devart.Shell.SkinColors.Dark));

                    this.FillLocationTree(true, database);

                    // Each type appends its own image, so the list item's image index is Count - 1
                    // right after the Add; with an empty type the first key becomes the one to
                    // select.
                    foreach (string key in this.objectTypes.Keys) {
                        if (string.IsNullOrEmpty(type)) {
                            type = key;
                        }
                        this.imageList.Add(ServiceManager.Images.GetImage(DbForgeUtils.GetImageByType(key), Devart.Shell.SkinColors.Dark));
                        ImageListBoxItem listItem = new ImageListBoxItem(
                            DbForgeUtils.GetStringResourceByType(key, false),
                            this.imageList.Count - 1,
                            key);
                        this.lvObjectType.Items.Add(listItem);
                        listItem.Value = key;
                    }

                    if (this.tvLocation.SelectedNode.Text != this.selectedDatabase) {
                        this.FillObjectType();
                    }

                    // When this changes the selection, SelectedIndexChanged either fills the
                    // cached name or starts the timer.
                    this.lvObjectType.SelectedValue = type;
                }
            } finally {
                ServiceManager.Wait.Stop();
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if ((this.barManager != null)) {
                    this.barManager.Dispose();
                    this.barManager = null;
                }
                if ((this.components != null)) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected virtual void CreateNewObject() {
        }

        /// <summary>
        /// Creation waits until the window handle is gone, so it runs after the dialog has closed
        /// with OK; errors are shown without an owner form.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e) {
            base.OnHandleDestroyed(e);
            if (this.DialogResult == DialogResult.OK) {
                try {
                    this.CreateNewObject();
                } catch (Exception ex) {
                    ServiceManager.Messages.ShowError(null, ex);
                }
            }
        }

        /// <summary>
        /// Subclasses add one key per supported type to objectTypes here, with null values so names
        /// load on demand.
        /// </summary>
        protected virtual void InitObjectTypes() {
        }

        protected virtual string GetPrefixByObjectType(string objectType) {
            return DbObjectUIHelper.GetPrefixByObjectType(objectType);
        }

        /// <summary>
        /// Lets a subclass set up the root node, such as its text, before the database nodes are
        /// rebuilt.
        /// </summary>
        protected virtual void InitRootNode(Node root) { }

        /// <summary>
        /// Rebuilds the database nodes under the root: first with autoSize true, on Refresh with
        /// false, which is passed inverted to GetDatabaseNames. Example: names ["a","b"] and
        /// database "c" select "a" when autoSize is true, but leave the root selected on refresh.
        /// </summary>
        private void FillLocationTree(bool autoSize, string database) {
            ServiceManager.Wait.Start();
            this.tvLocation.BeginUpdate();

            try {
                Crownwood.DotNetMagic.Controls.Node root = this.tvLocation.Nodes[0];
                this.InitRootNode(root);
                root.Nodes.Clear();

                // Each call appends one more database image, so the index is taken right after
                // this Add.
                this.imageList.Add(ServiceManager.Images.GetImage(1006, Devart.Shell.SkinColors.Dark));
                int imageIndex = this.imageList.Count - 1;

                this.selectedDatabase = "";
                string[] names = this.connectionSupport.GetDatabaseNames(!autoSize);
                for (int i = 0; i < names.Length; i++) {
                    Node child = root.Nodes.Add(new Crownwood.DotNetMagic.Controls.Node(names[i]));
                    child.ImageIndex = imageIndex;
                    child.SelectedImageIndex = imageIndex;
                    if (child.Text == database) {
                        this.tvLocation.SelectedNode = child;
                        this.selectedDatabase = database;
                    }
                }
                // Only the first fill falls back to the first database when the requested one is
                // missing.
                if (autoSize && this.selectedDatabase == "" && root.FirstNode != null) {
                    this.selectedDatabase = root.FirstNode.Text;
                    this.tvLocation.SelectedNode = root.FirstNode;
                }

                if (this.tvLocation.SelectedNode == null) {
                    this.tvLocation.SelectedNode = root;
                }
            } finally {
                // Expanding and EndUpdate are in finally so the tree is left usable even if
                // listing databases throws.
                this.tvLocation.ExpandAll();
                this.tvLocation.EndUpdate();

                ServiceManager.Wait.Stop();
            }
        }
        
        /// <summary>
        /// Runs the subclass's query built for selectedDatabase and the type's prefix and caches
        /// the resulting default name for the type.
        /// </summary>
        protected virtual void LoadDefaultNames(string database, string objectType) {
            string prefix = this.GetPrefixByObjectType(objectType);
            string defaultName = DbObjectUIHelper.GetDefaultObjectName(this.GetSql(objectType, this.selectedDatabase, prefix), connectionSupport, database, prefix);
            this.objectTypes[objectType] = defaultName;
        }

        /// <summary>
        /// Loads the cached name of the selected type only when it is still null; with the root
        /// node selected it stores an empty string and runs no query.
        /// </summary>
        private void FillObjectType() {
            string key = ((ImageListBoxItem)this.lvObjectType.SelectedItem).Value.ToString();
            if (this.objectTypes[key] == null) {
                if (this.selectedDatabase != this.tvLocation.Nodes[0].Text) {
                    this.LoadDefaultNames(this.selectedDatabase, key);
                } else {
                    this.objectTypes[key] = string.Empty;
                }
            }
        }

        /// <summary>
        /// The name box is enabled only with a type selected, a database node (not the root)
        /// selected, the initial load done and no timer pending; Create also needs a non-empty
        /// name.
        /// </summary>
        protected virtual void UpdateControlsState() {
            this.lbName.Enabled = this.edName.Enabled = ((this.lvObjectType.SelectedItems.Count > 0) && (this.tvLocation.SelectedNode != null) && (this.tvLocation.SelectedNode.Parent != null) && !this.empty && !this.timer.Enabled);
            this.btCreate.Enabled = this.lbName.Enabled && !string.IsNullOrEmpty(this.edName.Text);
        }

        /// <summary>
        /// Runs the subclass's uniqueness query with the lower-cased name in the selected database;
        /// a non-null scalar means the object exists, so a warning is shown and false returned.
        /// With no query, the name counts as unique.
        /// </summary>
        private bool IsUnique() {
            ServiceManager.Wait.Start();
            
            try {                
                // Database unique
                string name = edName.Text.ToLower();
                ImageListBoxItem item = (ImageListBoxItem)lvObjectType.SelectedItem;
                string sql = GetSqlUnique(item.Value.ToString(), tvLocation.SelectedNode.Text, name);

                if (!string.IsNullOrEmpty(sql) && QueryHelper.ExecuteScalar(connectionSupport, sql, null) != null) {
                    ServiceManager.Messages.ShowWarning(this, DbErrorsRes.ObjectExists, item.Text, edName.Text);
                    return false;
                }

            } finally {
                ServiceManager.Wait.Stop();
            }
            return true;
        }

        /// <summary>
        /// Base returns null; subclasses give the query used for default names.
        /// </summary>
        protected virtual string GetSql(string objectType, string databaseName, string prefix) {
            return null;
        }

        /// <summary>
        /// Base returns null, so no uniqueness check is made unless a subclass supplies the query.
        /// </summary>
        protected virtual string GetSqlUnique(string objectType, string databaseName, string objectName) {
            return null;
        }

        protected virtual bool CanCreateNewObject() {
            return true;
        }

        /// <summary>
        /// Replaces the typed name with the provider's normalized form; the change raises
        /// TextChanged like any other edit.
        /// </summary>
        protected virtual void ValidateName() {
            ISchemaObjectNameConverter conv = ServiceManager.GetContainer(connectionSupport.Provider).Resolve<ISchemaObjectNameConverter>();
            edName.Text = conv.NormalizeObjectName(edName.Text);
        }

        protected IDbObject GetDatabase(string databaseName) {
            return this.connectionSupport.FindDatabase(databaseName, null);
        }

        #region Controls events
        /// <summary>
        /// Ignored once the user has edited the name. An uncached type disables the name box and
        /// restarts the timer (setting Enabled false then true starts the interval again); a cached
        /// one is filled at once.
        /// </summary>
        private void lvObjectType_SelectedIndexChanged(object sender, System.EventArgs e) {
            if ((this.edit && this.lvObjectType.SelectedItems.Count > 0)) {
                string objectType = ((ImageListBoxItem)this.lvObjectType.SelectedItem).Value.ToString();
                if ((this.objectTypes[objectType] == null)) {
                    this.UpdateControlsState();
                    if ((this.edit)) {
                        this.timer.Enabled = false;
                        this.timer.Enabled = true;
                    }
                    return;
                } else {
                    this.UpdateDefaultName();
                }
            }
        }

        /// <summary>
        /// Default names depend on the database, so every cached name is cleared before the timer
        /// reloads the selected type's name.
        /// </summary>
        private void tvLocation_AfterSelect(TreeControl sender, NodeEventArgs e) {
            string[] keys = new String[this.objectTypes.Count];
            this.objectTypes.Keys.CopyTo(keys, 0);
            for (int i = 0; (i < keys.Length); i++) {
                this.objectTypes[keys[i]] = null;
            }
            this.UpdateControlsState();
            this.selectedDatabase = this.tvLocation.SelectedNode.Text;

            if (this.edit) {
                this.timer.Enabled = false;
                this.timer.Enabled = true;
            }
        }

		/// <summary>
		/// Left double-click on a type acts like Create, but only while Create is enabled.
		/// </summary>
		private void lvObjectType_DoubleClick(object sender, EventArgs e) {
            MouseEventArgs me = e as MouseEventArgs;
            if (me != null && me.Button == MouseButtons.Left) {
                if (this.btCreate.Enabled) {
                    this.btCreate_Click(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Text that equals the cached default, as written by UpdateDefaultName, leaves edit set;
        /// anything else stops automatic naming.
        /// </summary>
        private void edName_TextChanged(object sender, System.EventArgs e) {
            ImageListBoxItem item = (ImageListBoxItem)lvObjectType.SelectedItem;
            if ((this.edName.Text != this.objectTypes[item.Value.ToString()])) {
                this.edit = false;
            }
            this.UpdateControlsState();
        }
        
        /// <summary>
        /// The dialog closes with OK only after the uniqueness check, normalization and
        /// CanCreateNewObject all pass; None keeps it open.
        /// </summary>
        private void btCreate_Click(object sender, System.EventArgs e) {
            if (IsUnique()) {
                ValidateName();
                this.DialogResult = this.CanCreateNewObject() ? DialogResult.OK : DialogResult.None;
            }
        }

        private void btHelp_Click(object sender, EventArgs e) {
            this.ShowHelp();
        }
        
        #endregion		
		
        /// <summary>
        /// Load errors are shown but the initial state is still cleared and the controls refreshed,
        /// so the name box can become enabled.
        /// </summary>
        private void UpdateDefaultName() {
            try {
                if ((this.edit && this.lvObjectType.SelectedItems.Count > 0)) {
                    this.FillObjectType();
                    ImageListBoxItem item = (ImageListBoxItem)lvObjectType.SelectedItem;
                    this.edName.Text = this.objectTypes[item.Value.ToString()];
                }
                
            } catch (System.Exception ex) {
                ServiceManager.Messages.ShowError(this, ex);
            }
            if ((this.empty)) {
                this.empty = false;
            }
            
            this.UpdateControlsState();            
        }

        /// <summary>
        /// Disabled first so each restart of the timer gives one tick.
        /// </summary>
        private void Timer_Tick(object sender, System.EventArgs e) {
            this.timer.Enabled = false;
            this.UpdateDefaultName();
        }

        /// <summary>
        /// Refresh keeps the current database selected if it still exists; otherwise the root is
        /// selected.
        /// </summary>
        private void miRefresh_ItemClick(object sender, ItemClickEventArgs e) {
            this.FillLocationTree(false, this.selectedDatabase);
        }

        /// <summary>
        /// Right-click selects the node under the pointer before showing the Refresh menu, which
        /// can trigger AfterSelect.
        /// </summary>
        private void tvLocation_MouseUp(object sender, MouseEventArgs e) {
            if ((e.Button == MouseButtons.Right)) {
                Node node = this.tvLocation.GetNodeAt(e.X, e.Y);
                if ((node != null)) {
                    this.tvLocation.SelectedNode = node;
                    this.popupMenu.ShowPopup(this.tvLocation.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
                }
            }
        }

        /// <summary>
        /// Ctrl+R and F5 refresh the tree like the menu item.
        /// </summary>
        private void tvLocation_KeyDown(object sender, KeyEventArgs e) {
            if (((e.Control && (e.KeyCode == Keys.R)) || (e.KeyCode == Keys.F5))) {
                this.FillLocationTree(false, this.selectedDatabase);
            }
        }

        /// <summary>
        /// Lays out a three-column, four-row table: tree and type list on top, name row below,
        /// buttons right-aligned at the bottom.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tlpLayout = new System.Windows.Forms.TableLayoutPanel();
            this.pnButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btCreate = new DevExpress.XtraEditors.SimpleButton();
            this.lbLocation = new DevExpress.XtraEditors.LabelControl();
            this.lbType = new DevExpress.XtraEditors.LabelControl();
            this.tvLocation = new Devart.Shell.Controls.CustomTreeView();
            this.lvObjectType = new DevExpress.XtraEditors.ImageListBoxControl();
            this.lbName = new DevExpress.XtraEditors.LabelControl();
            this.edName = new DevExpress.XtraEditors.TextEdit();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.miRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.styledBarAndDockingController = new Devart.Shell.Controls.StyledBarAndDockingController(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.tlpLayout.SuspendLayout();
            this.pnButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvObjectType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styledBarAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            this.tlpLayout.ColumnCount = 3;
            this.tlpLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpLayout.Controls.Add(this.lbLocation, 0, 0);
            this.tlpLayout.Controls.Add(this.lbType, 2, 0);
            this.tlpLayout.Controls.Add(this.tvLocation, 0, 1);
            this.tlpLayout.Controls.Add(this.lvObjectType, 2, 1);
            this.tlpLayout.Controls.Add(this.lbName, 0, 2);
            this.tlpLayout.Controls.Add(this.edName, 1, 2);
            this.tlpLayout.Controls.Add(this.pnButtons, 0, 3);
            this.tlpLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLayout.Location = new System.Drawing.Point(8, 8);
            this.tlpLayout.Name = "tlpLayout";
            this.tlpLayout.RowCount = 4;
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLayout.Size = new System.Drawing.Size(508, 385);
            this.tlpLayout.TabIndex = 0;
            this.lbLocation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.tlpLayout.SetColumnSpan(this.lbLocation, 2);
            this.lbLocation.Location = new System.Drawing.Point(0, 0);
            this.lbLocation.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.lbLocation.Name = "lbLocation";
            this.lbLocation.Size = new System.Drawing.Size(44, 13);
            this.lbLocation.TabIndex = 1;
            this.lbLocation.Text = "&Location:";
            this.lbType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lbType.Location = new System.Drawing.Point(273, 0);
            this.lbType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(28, 13);
            this.lbType.TabIndex = 3;
            this.lbType.Text = "&Type:";
            this.tvLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvLocation.AutoEdit = false;
            this.tvLocation.BorderStyle = Crownwood.DotNetMagic.Controls.TreeBorderStyle.FixedSingle;
            this.tlpLayout.SetColumnSpan(this.tvLocation, 2);
            this.tvLocation.FocusNode = null;
            this.tvLocation.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tvLocation.HotBackColor = System.Drawing.Color.Empty;
            this.tvLocation.HotForeColor = System.Drawing.Color.Empty;
            this.tvLocation.IgnoreEnsureDisplayedH = true;
            this.tvLocation.Location = new System.Drawing.Point(0, 21);
            this.tvLocation.Margin = new System.Windows.Forms.Padding(0, 0, 4, 8);
            this.tvLocation.Name = "tvLocation";
            this.tvLocation.SelectedNode = null;
            this.tvLocation.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this.tvLocation.Size = new System.Drawing.Size(269, 303);
            this.tvLocation.TabIndex = 2;
            this.tvLocation.AfterSelect += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.tvLocation_AfterSelect);
            this.tvLocation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvLocation_KeyDown);
            this.tvLocation.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvLocation_MouseUp);
            this.lvObjectType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvObjectType.Location = new System.Drawing.Point(277, 21);
            this.lvObjectType.Margin = new System.Windows.Forms.Padding(4, 0, 0, 8);
            this.lvObjectType.Name = "lvObjectType";
            this.lvObjectType.Size = new System.Drawing.Size(231, 303);
            this.lvObjectType.TabIndex = 4;
            this.lvObjectType.SelectedIndexChanged += new System.EventHandler(this.lvObjectType_SelectedIndexChanged);
            this.lvObjectType.DoubleClick += new System.EventHandler(this.lvObjectType_DoubleClick);
            this.lbName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lbName.Location = new System.Drawing.Point(0, 335);
            this.lbName.Margin = new System.Windows.Forms.Padding(0, 0, 8, 8);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(31, 13);
            this.lbName.TabIndex = 5;
            this.lbName.Text = "&Name:";
            this.edName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpLayout.SetColumnSpan(this.edName, 2);
            this.edName.EditValue = "";
            this.edName.Location = new System.Drawing.Point(39, 332);
            this.edName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.edName.Name = "edName";
            this.edName.Size = new System.Drawing.Size(469, 20);
            this.edName.TabIndex = 6;
            this.edName.TextChanged += new System.EventHandler(this.edName_TextChanged);
            this.pnButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnButtons.AutoSize = true;
            this.pnButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpLayout.SetColumnSpan(this.pnButtons, 3);
            this.pnButtons.Controls.Add(this.btCancel);
            this.pnButtons.Controls.Add(this.btCreate);
            this.pnButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnButtons.Location = new System.Drawing.Point(0, 360);
            this.pnButtons.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnButtons.Name = "pnButtons";
            this.pnButtons.Size = new System.Drawing.Size(508, 25);
            this.pnButtons.TabIndex = 7;
            this.pnButtons.WrapContents = false;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(433, 0);
            this.btCancel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 25);
            this.btCancel.TabIndex = 8;
            this.btCancel.Text = "Cancel";
            this.btCreate.Location = new System.Drawing.Point(350, 0);
            this.btCreate.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
            this.btCreate.Name = "btCreate";
            this.btCreate.Size = new System.Drawing.Size(75, 25);
            this.btCreate.TabIndex = 7;
            this.btCreate.Click += new System.EventHandler(this.btCreate_Click);
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            this.miRefresh.Caption = "&Refresh";
            this.miRefresh.Id = -1;
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miRefresh_ItemClick);
            this.styledBarAndDockingController.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.styledBarAndDockingController.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            this.styledBarAndDockingController.PropertiesBar.MenuAnimationType = DevExpress.XtraBars.AnimationType.System;
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Controller = this.styledBarAndDockingController;
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            this.AcceptButton = this.btCreate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(524, 401);
            this.Controls.Add(this.tlpLayout);
            this.Name = "NewObjectForm";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "New Object";
            this.tlpLayout.ResumeLayout(false);
            this.tlpLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvObjectType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
            this.pnButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styledBarAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces designer texts with resource strings; the connection constructor later appends
        /// the connection name to the title.
        /// </summary>
        private void ApplySelfLocalizer() {
            this.btCancel.Text = global::Devart.DbForge.DbEditorsRes.NewObjectForm_btCancel_Text;
            this.lbLocation.Text = global::Devart.DbForge.DbEditorsRes.NewObjectForm_lbLocation_Text;
            this.lbType.Text = global::Devart.DbForge.DbEditorsRes.NewObjectForm_lbType_Text;
            this.lbName.Text = global::Devart.DbForge.DbEditorsRes.NewObjectForm_lbName_Text;
            this.miRefresh.Caption = global::Devart.DbForge.DbEditorsRes.NewObjectForm_miRefresh_Caption;
            this.Text = global::Devart.DbForge.DbEditorsRes.NewObjectForm_this_Text;
        }
    }
}
