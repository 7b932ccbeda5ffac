/*
 * Implements a WinForms editor panel for a SQL Server columnstore index, built from a DevExpress
 * layout with General, Options and Storage tabs. The constructor builds the controls, replaces
 * their captions with resource strings and assigns tab images. A ColumnstoreIndexViewModel comes
 * from CreateViewModelInstance; InitializeBinding then binds the name, description and index type
 * editors to it and hands the whole model or its storage sub-model to the embedded child views.
 * RemoveBinding undoes the column visibility binding and detaches the columns and storage child
 * views.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell.Common;
using Devart.Shell.Controls;

using ColumnstoreIndexes;

namespace SqlServerIndexEditors {
    
    
    /// <summary>
    /// Represents the SQL Server columnstore index editor.
    /// </summary>
    internal class SqlColumnstoreIndexView : Devart.DbForge.DbObjects.DbIndexView {
        
        /// <summary>
        /// Container for designer components, released in Dispose when it is not null.
        /// </summary>
        private global::System.ComponentModel.IContainer components;
        
        private global::DevExpress.XtraLayout.LayoutControl lcMain;
        
        private global::DevExpress.XtraEditors.TextEdit edName;
        
        private global::DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        
        /// <summary>
        /// Child grid editing the index columns; it receives the same view model as this view, not
        /// a sub-model.
        /// </summary>
        private global::Devart.DbForge.DbObjects.DbIndexColumnsView columnsView;
        
        private global::DevExpress.XtraEditors.ComboBoxEdit cbIndexType;
        
        /// <summary>
        /// Child view editing index options; it also shares this view's whole view model.
        /// </summary>
        private global::Devart.DbForge.DbObjects.SqlServer.SqlIndexOptionsView optionsView;

        private global::DevExpress.XtraLayout.TabbedControlGroup tcgTabs;

        private global::DevExpress.XtraLayout.LayoutControlGroup lcgGeneralPage;

        private global::DevExpress.XtraLayout.LayoutControlGroup lcgOptionsPage;

        private global::DevExpress.XtraLayout.LayoutControlItem lciOptions;

        private global::DevExpress.XtraLayout.LayoutControlItem lciIndexType;

        private global::DevExpress.XtraLayout.LayoutControlItem lciName;

        private global::DevExpress.XtraLayout.LayoutControlItem lciColumns;

        private global::DevExpress.XtraLayout.LayoutControlItem lciDescription;

        private global::Devart.Shell.Controls.MemoPopupEdit edDescription;

        private global::DevExpress.XtraLayout.LayoutControlGroup lcgDescription;

        private global::DevExpress.XtraLayout.LayoutControlGroup lcgColumns;

        private global::DevExpress.XtraLayout.LayoutControlGroup lcgStoragePage;

        /// <summary>
        /// Child view for storage settings; unlike the other child views it is given the separate
        /// storage options model.
        /// </summary>
        private global::Devart.DbForge.DbObjects.SqlServer.SqlStorageOptionsView storageView;

        private global::DevExpress.XtraLayout.LayoutControlItem lciStorage;
        
        /// <summary>
        /// Initializes a new instance of the SqlColumnstoreIndexView class.
        /// </summary>
        public SqlColumnstoreIndexView() {
            // The order matters: ApplyResources and InitializeImages touch fields that only exist
            // after InitializeComponent has created them.
            this.InitializeComponent();
            this.ApplyResources();
            this.InitializeImages();
            // A local binding context keeps currency management for bindings inside the layout
            // control apart from the parent form's context.
            this.lcMain.UseLocalBindingContext = true;
        }

        /// <summary>
        /// Gets the columnstore index view model associated with the view.
        /// </summary>
        private ColumnstoreIndexViewModel IndexViewModel {
            get {
                // Casts the base view model; a view model of another type throws
                // InvalidCastException, so CreateViewModelInstance must keep returning
                // ColumnstoreIndexViewModel.
                return ((ColumnstoreIndexViewModel)(this.ViewModel));
            }
        }

        /// <summary>
        /// Creates a new view model for the database object editor.
        /// </summary>
        /// <returns>A view model for the database object editor.</returns>
        protected override Devart.DbForge.DbObjects.DbObjectViewModel CreateViewModelInstance() {
            // Factory hook through which the base class obtains the model that IndexViewModel
            // later casts.
            return new ColumnstoreIndexViewModel();
        }

        /// <summary>
        /// Initializes the UI bindings for the Database Object Editor View.
        /// </summary>
        protected override void InitializeBinding() {
            base.InitializeBinding();
            // OnPropertyChanged pushes each keystroke to the model at once rather than waiting for
            // the editor to lose focus.
            BindingHelper.Bind(this.edName, "EditValue", this.IndexViewModel.NameViewModel, "ObjectName", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(this.edName, "Enabled", this.IndexViewModel.NameViewModel, "Enabled", DataSourceUpdateMode.OnPropertyChanged);
            // The description editor binds to the model returned by CommentModel(), not to the
            // index view model itself.
            BindingHelper.Bind(this.edDescription, "EditValue", this.IndexViewModel.CommentModel(), "Comment", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(this.edDescription, "Enabled", this.IndexViewModel.CommentModel(), "Enabled", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(this.cbIndexType, "EditValue", this.IndexViewModel, "IndexType", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(this.cbIndexType, "Enabled", this.IndexViewModel, "IsIndexTypeEnabled", DataSourceUpdateMode.OnPropertyChanged);
            // ContentVisible hides only the columns grid while its layout item keeps its place, so
            // the model can switch the grid off for some index types.
            BindingHelper.Bind(this.lciColumns, "ContentVisible", this.IndexViewModel, "ColumnsVisible", DataSourceUpdateMode.OnPropertyChanged);
            this.columnsView.ViewModel = this.ViewModel;
            // The storage view works on its own options model taken from the index model, so
            // storage edits go through that sub-model.
            this.storageView.ViewModel = this.IndexViewModel.StorageOptionsModel();
            this.optionsView.ViewModel = this.ViewModel;
            // Clearing first keeps the list from gaining duplicates if InitializeBinding runs more
            // than once on the same view.
            this.cbIndexType.Properties.Items.Clear();
            // The selectable index types come from the view model, so the combo only offers values
            // the model reports as supported.
            this.cbIndexType.Properties.Items.AddRange(this.IndexViewModel.GetSupportedIndexTypes());
        }

        /// <summary>
        /// Removes the UI bindings from the control.
        /// </summary>
        protected override void RemoveBinding() {
            base.RemoveBinding();
            // Drops the ContentVisible binding so the columns item no longer follows a view model
            // that is being detached.
            this.lciColumns.DataBindings.Clear();
            // Detaching the child views here keeps them from editing the old model after binding
            // is removed.
            this.columnsView.ViewModel = null;
            this.storageView.ViewModel = null;
        }

        /// <summary>
        /// Sets up images for the container and its pages.
        /// </summary>
        private void InitializeImages() {
            // The page images below are indexes into this shared list, so the list must be set
            // before CaptionImageIndex is assigned.
            this.lcMain.Images = Devart.Shell.ServiceManager.Images.ImageList;
            this.lcgGeneralPage.CaptionImageIndex = Devart.Shell.ServiceManager.Images.GetImageIndex(2431);
            this.lcgOptionsPage.CaptionImageIndex = Devart.Shell.ServiceManager.Images.GetImageIndex(18);
            this.lcgStoragePage.CaptionImageIndex = Devart.Shell.ServiceManager.Images.GetImageIndex(1006);
        }

        protected override void Dispose(bool disposing) {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            // The base call disposes the controls this view contains, including lcMain and its
            // children.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds lcMain docked to fill the view, with root lcgMain holding one tabbed group:
        /// General (name, type, description, columns), Options and Storage. Every BeginInit and
        /// SuspendLayout at the top is paired with EndInit and ResumeLayout at the bottom, so new
        /// setup statements belong between them.
        /// </summary>
        private void InitializeComponent() {
            this.lcMain = new LayoutControl();
            this.optionsView = new SqlIndexOptionsView();
            this.storageView = new SqlStorageOptionsView();
            this.edDescription = new MemoPopupEdit();
            this.columnsView = new DbIndexColumnsView();
            this.cbIndexType = new ComboBoxEdit();
            this.edName = new TextEdit();
            this.lcgMain = new LayoutControlGroup();
            this.tcgTabs = new TabbedControlGroup();
            this.lcgGeneralPage = new LayoutControlGroup();
            this.lciName = new LayoutControlItem();
            this.lciIndexType = new LayoutControlItem();
            this.lcgDescription = new LayoutControlGroup();
            this.lciDescription = new LayoutControlItem();
            this.lcgColumns = new LayoutControlGroup();
            this.lciColumns = new LayoutControlItem();
            this.lcgOptionsPage = new LayoutControlGroup();
            this.lciOptions = new LayoutControlItem();
            this.lcgStoragePage = new LayoutControlGroup();
            this.lciStorage = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndexType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndexType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcgTabs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgGeneralPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOptionsPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStoragePage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStorage)).BeginInit();
            this.SuspendLayout();
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomizationMenu = false;
            this.lcMain.Controls.Add(this.optionsView);
            this.lcMain.Controls.Add(this.storageView);
            this.lcMain.Controls.Add(this.edDescription);
            this.lcMain.Controls.Add(this.columnsView);
            this.lcMain.Controls.Add(this.cbIndexType);
            this.lcMain.Controls.Add(this.edName);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Margin = new System.Windows.Forms.Padding(0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(554, 65, 805, 1002);
            this.lcMain.Root = this.lcgMain;
            this.lcMain.Size = new System.Drawing.Size(450, 387);
            this.lcMain.TabIndex = 0;
            this.lcMain.Text = "layoutControl1";
            // 
            // optionsView
            // 
            this.optionsView.Location = new System.Drawing.Point(9, 36);
            this.optionsView.Margin = new System.Windows.Forms.Padding(0);
            this.optionsView.Name = "optionsView";
            this.optionsView.Size = new System.Drawing.Size(432, 338);
            this.optionsView.TabIndex = 8;
            // 
            // storageView
            // 
            this.storageView.Location = new System.Drawing.Point(9, 36);
            this.storageView.Margin = new System.Windows.Forms.Padding(0);
            this.storageView.Name = "storageView";
            this.storageView.Size = new System.Drawing.Size(432, 338);
            this.storageView.TabIndex = 10;
            // 
            // edDescription
            // 
            this.edDescription.Location = new System.Drawing.Point(293, 36);
            this.edDescription.Name = "edDescription";
            this.edDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDescription.Properties.PopupFormSize = new System.Drawing.Size(300, 200);
            this.edDescription.Properties.ShowPopupCloseButton = false;
            this.edDescription.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.edDescription.Size = new System.Drawing.Size(148, 20);
            this.edDescription.StyleController = this.lcMain;
            this.edDescription.TabIndex = 9;
            // 
            // columnsView
            // 
            this.columnsView.Location = new System.Drawing.Point(9, 112);
            this.columnsView.Margin = new System.Windows.Forms.Padding(0);
            this.columnsView.Name = "columnsView";
            this.columnsView.Size = new System.Drawing.Size(432, 262);
            this.columnsView.TabIndex = 7;
            // 
            // cbIndexType
            // 
            this.cbIndexType.Location = new System.Drawing.Point(71, 64);
            this.cbIndexType.Name = "cbIndexType";
            this.cbIndexType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbIndexType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbIndexType.Size = new System.Drawing.Size(154, 20);
            this.cbIndexType.StyleController = this.lcMain;
            this.cbIndexType.TabIndex = 6;
            // 
            // edName
            // 
            this.edName.Location = new System.Drawing.Point(71, 36);
            this.edName.Name = "edName";
            this.edName.Size = new System.Drawing.Size(154, 20);
            this.edName.StyleController = this.lcMain;
            this.edName.TabIndex = 4;
            // 
            // lcgMain
            // 
            this.lcgMain.CustomizationFormText = "lcgMain";
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tcgTabs});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgMain.Size = new System.Drawing.Size(450, 387);
            this.lcgMain.Text = "lcgMain";
            this.lcgMain.TextVisible = false;
            // 
            // tcgTabs
            // 
            this.tcgTabs.CustomizationFormText = "tcgTabs";
            this.tcgTabs.Location = new System.Drawing.Point(0, 0);
            this.tcgTabs.Name = "tcgTabs";
            this.tcgTabs.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
            this.tcgTabs.SelectedTabPage = this.lcgGeneralPage;
            this.tcgTabs.SelectedTabPageIndex = 0;
            this.tcgTabs.Size = new System.Drawing.Size(450, 387);
            this.tcgTabs.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tcgTabs.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgGeneralPage,
            this.lcgOptionsPage,
            this.lcgStoragePage});
            this.tcgTabs.Text = "tcgTabs";
            // 
            // lcgGeneralPage
            // 
            this.lcgGeneralPage.CustomizationFormText = "General";
            this.lcgGeneralPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciName,
            this.lciIndexType,
            this.lcgDescription,
            this.lcgColumns});
            this.lcgGeneralPage.Location = new System.Drawing.Point(0, 0);
            this.lcgGeneralPage.Name = "lcgGeneralPage";
            this.lcgGeneralPage.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgGeneralPage.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
            this.lcgGeneralPage.Size = new System.Drawing.Size(432, 338);
            this.lcgGeneralPage.Text = "General";
            // 
            // lciName
            // 
            this.lciName.Control = this.edName;
            this.lciName.CustomizationFormText = "&Name:";
            this.lciName.Location = new System.Drawing.Point(0, 0);
            this.lciName.Name = "lciName";
            this.lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciName.Size = new System.Drawing.Size(216, 20);
            this.lciName.Text = "&Name:";
            this.lciName.TextSize = new System.Drawing.Size(59, 13);
            // 
            // lciIndexType
            // 
            this.lciIndexType.Control = this.cbIndexType;
            this.lciIndexType.CustomizationFormText = "Type:";
            this.lciIndexType.Location = new System.Drawing.Point(0, 20);
            this.lciIndexType.Name = "lciIndexType";
            this.lciIndexType.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
            this.lciIndexType.Size = new System.Drawing.Size(216, 28);
            this.lciIndexType.Text = "Index T&ype:";
            this.lciIndexType.TextSize = new System.Drawing.Size(59, 13);
            // 
            // lcgDescription
            // 
            this.lcgDescription.CustomizationFormText = "lcgDescription";
            this.lcgDescription.GroupBordersVisible = false;
            this.lcgDescription.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDescription});
            this.lcgDescription.Location = new System.Drawing.Point(216, 0);
            this.lcgDescription.Name = "lcgDescription";
            this.lcgDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgDescription.Size = new System.Drawing.Size(216, 48);
            this.lcgDescription.Text = "lcgDescription";
            this.lcgDescription.TextVisible = false;
            // 
            // lciDescription
            // 
            this.lciDescription.Control = this.edDescription;
            this.lciDescription.CustomizationFormText = "&Description:";
            this.lciDescription.Location = new System.Drawing.Point(0, 0);
            this.lciDescription.Name = "lciDescription";
            this.lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 0, 0, 0);
            this.lciDescription.Size = new System.Drawing.Size(216, 48);
            this.lciDescription.Text = "Descri&ption:";
            this.lciDescription.TextSize = new System.Drawing.Size(57, 13);
            // 
            // lcgColumns
            // 
            this.lcgColumns.CustomizationFormText = "lcgColumns";
            this.lcgColumns.GroupBordersVisible = false;
            this.lcgColumns.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciColumns});
            this.lcgColumns.Location = new System.Drawing.Point(0, 48);
            this.lcgColumns.Name = "lcgColumns";
            this.lcgColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgColumns.Size = new System.Drawing.Size(432, 290);
            this.lcgColumns.Text = "lcgColumns";
            this.lcgColumns.TextVisible = false;
            // 
            // lciColumns
            // 
            this.lciColumns.Control = this.columnsView;
            this.lciColumns.CustomizationFormText = "Index &columns:";
            this.lciColumns.Location = new System.Drawing.Point(0, 0);
            this.lciColumns.Name = "lciColumns";
            this.lciColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 12, 0);
            this.lciColumns.Size = new System.Drawing.Size(432, 290);
            this.lciColumns.Text = "Index &columns:";
            this.lciColumns.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciColumns.TextSize = new System.Drawing.Size(73, 13);
            // 
            // lcgOptionsPage
            // 
            this.lcgOptionsPage.CustomizationFormText = "Options";
            this.lcgOptionsPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciOptions});
            this.lcgOptionsPage.Location = new System.Drawing.Point(0, 0);
            this.lcgOptionsPage.Name = "lcgOptionsPage";
            this.lcgOptionsPage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgOptionsPage.Size = new System.Drawing.Size(432, 338);
            this.lcgOptionsPage.Text = "Options";
            // 
            // lciOptions
            // 
            this.lciOptions.Control = this.optionsView;
            this.lciOptions.CustomizationFormText = "lciOptions";
            this.lciOptions.Location = new System.Drawing.Point(0, 0);
            this.lciOptions.Name = "lciOptions";
            this.lciOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciOptions.Size = new System.Drawing.Size(432, 338);
            this.lciOptions.Text = "lciOptions";
            this.lciOptions.TextSize = new System.Drawing.Size(0, 0);
            this.lciOptions.TextToControlDistance = 0;
            this.lciOptions.TextVisible = false;
            // 
            // lcgStoragePage
            // 
            this.lcgStoragePage.CustomizationFormText = "Storage";
            this.lcgStoragePage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciStorage});
            this.lcgStoragePage.Location = new System.Drawing.Point(0, 0);
            this.lcgStoragePage.Name = "lcgStoragePage";
            this.lcgStoragePage.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
            this.lcgStoragePage.Size = new System.Drawing.Size(432, 338);
            this.lcgStoragePage.Text = "Storage";
            // 
            // lciStorage
            // 
            this.lciStorage.Control = this.storageView;
            this.lciStorage.CustomizationFormText = "lciStorage";
            this.lciStorage.Location = new System.Drawing.Point(0, 0);
            this.lciStorage.Name = "lciStorage";
            this.lciStorage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciStorage.Size = new System.Drawing.Size(432, 338);
            this.lciStorage.Text = "lciStorage";
            this.lciStorage.TextSize = new System.Drawing.Size(0, 0);
            this.lciStorage.TextToControlDistance = 0;
            this.lciStorage.TextVisible = false;
            // 
            // SqlColumnstoreIndexView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SqlColumnstoreIndexView";
            this.Size = new System.Drawing.Size(450, 387);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndexType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndexType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcgTabs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgGeneralPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOptionsPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStoragePage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStorage)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Overwrites the literal captions set in InitializeComponent with strings from
        /// SqlObjectEditorsRes, so it must run after InitializeComponent for the resource text to
        /// win.
        /// </summary>
        private void ApplyResources() {
            this.lcMain.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lcMain_Text;
            this.lcgMain.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lcgMain_Text;
            this.tcgTabs.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_tcgTabs_Text;
            this.lcgGeneralPage.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lcgGeneralPage_Text;
            this.lciName.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lciName_Text;
            this.lciIndexType.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lciIndexType_Text;
            this.lcgDescription.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lcgDescription_Text;
            this.lciDescription.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lciDescription_Text;
            this.lcgColumns.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lcgColumns_Text;
            this.lciColumns.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lciColumns_Text;
            this.lcgOptionsPage.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lcgOptionsPage_Text;
            this.lciOptions.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lciOptions_Text;
            this.lcgStoragePage.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lcgStoragePage_Text;
            this.lciStorage.Text = global::Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlColumnstoreIndexView_lciStorage_Text;
        }
    }
}
