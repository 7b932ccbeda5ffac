/*
 * A DevExpress layout editor for a SQL Server relational index, built as tabbed pages: General
 * (name, type, description, unique flag, key and included columns), Options, Storage,
 * Fragmentation and Usage Statistics. The constructor builds the controls, replaces their captions
 * with resource strings and sets the tab images. InitializeBinding ties the editors to the
 * SqlIndexViewModel and passes the same view model, or its storage submodel, to the child views;
 * RemoveBinding detaches those children. The usage grid is bound only while its tab is selected,
 * and the included-columns tab is shown or hidden again whenever IndexType changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Controls;
using IndexFragmentationViews;
using SqlIndexEditor;

namespace SqlServerIndexViews {
  internal class SqlRelationalIndexView : DbIndexView {
    private IContainer components;
    private LayoutControl lcMain;
    private TextEdit edName;
    private MemoPopupEdit edDescription;
    private ComboBoxEdit cbIndexType;
    private CheckEdit chkUnique;
    private SqlRelationalIndexOptionsView optionsView;
    private SqlStorageOptionsView storageView;
    private SqlRelationalIndexFragmentationView fragmentationView;
    private DevExpress.XtraGrid.GridControl gcUsageStatistics;
    private DevExpress.XtraGrid.Views.Grid.GridView gvUsageStatistics;
    private LayoutControlGroup lcgRoot;
    private TabbedControlGroup tcgMain;
    private LayoutControlGroup lcgGeneralPage;
    private LayoutControlGroup lcgNameAndType;
    private LayoutControlGroup lcgDescription;
    private LayoutControlItem lciName;
    private LayoutControlItem lciDescription;
    private LayoutControlItem lciIndexType;
    private LayoutControlItem lciUnique;
    private LayoutControlGroup lcgOptionsPage;
    private LayoutControlItem lciOptions;
    private LayoutControlGroup lcgStoragePage;
    private LayoutControlItem lciStorage;
    private LayoutControlGroup lcgFragmentation;
    private LayoutControlItem lciFragmentation;
    private LayoutControlGroup lcgUsageStatisticsPage;
    private LayoutControlItem lciUsageStatistics;
    private TabbedControlGroup tcgColumns;
    private LayoutControlGroup lcgIndexColumns;
    private LayoutControlGroup lcgIncludedColumns;
    private SqlRelationalIndexColumnsView indexColumnsView;
    private LayoutControlItem lciIndexColumns;
    /// <summary>
    /// Same control type as indexColumnsView; InitializeComponent sets IncludedIndexColumns = true
    /// on this one so it lists included columns instead of key columns.
    /// </summary>
    private SqlRelationalIndexColumnsView includedColumnsView;
    private LayoutControlItem lciIncludedColumns;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SqlRelationalIndexView() {
      InitializeComponent();
      // Runs after InitializeComponent because it overwrites the captions that the designer code
      // just set.
      LocalizeComponent();
      InitializeImages();
      
      // Gives the layout control its own BindingContext, so the editors' bindings track position
      // separately from the parent's.
      lcMain.UseLocalBindingContext = true;
    }

    private SqlIndexViewModel IndexModel {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        // A view model of another type makes this cast throw InvalidCastException; a null view
        // model yields null.
        return (SqlIndexViewModel) base.ViewModel;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override DbObjectViewModel CreateViewModelInstance() {
      return new SqlIndexViewModel();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void InitializeBinding() {
      base.InitializeBinding();
      // OnPropertyChanged writes every keystroke or selection back to the model at once rather
      // than when the editor is validated.
      BindingHelper.Bind(this.edName, "Text", IndexModel.NameViewModel, 
        "ObjectName", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind(this.edName, "Enabled", IndexModel.NameViewModel, 
        "Enabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind(this.cbIndexType, "EditValue", IndexModel, 
        "IndexType", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind(this.edDescription, "Text", IndexModel.CommentModel(), 
        "Comment", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind(this.edDescription, "Enabled", IndexModel.CommentModel(), 
        "Enabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind(this.chkUnique, "Checked", IndexModel, 
        "Unique", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind(this.chkUnique, "Enabled", IndexModel, 
        "UniqueEnabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      // The column, options and fragmentation views share this view's model instance; only the
      // storage view gets a separate submodel from StorageOptionsModel().
      this.indexColumnsView.ViewModel = base.ViewModel;
      this.includedColumnsView.ViewModel = base.ViewModel;
      this.optionsView.ViewModel = base.ViewModel;
      this.storageView.ViewModel = IndexModel.StorageOptionsModel();
      this.fragmentationView.ViewModel = base.ViewModel;
      // Clearing first keeps a repeated InitializeBinding from adding the type options twice.
      this.cbIndexType.Properties.Items.Clear();
      this.cbIndexType.Properties.Items.AddRange(SqlIndexViewModel.GetIndexTypeOptions());
      // Binds the grid now only if its tab is already selected; otherwise
      // tcgMain_SelectedPageChanged binds it when the tab is opened.
      if (this.tcgMain.SelectedTabPage == this.lcgUsageStatisticsPage) {
        BindingHelper.Bind(this.gcUsageStatistics, "DataSource", IndexModel, 
          "UsageStatisticsData", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      }
      // Sets the initial tab visibility for the current index type; later changes arrive through
      // OnViewModelPropertyChanged.
      UpdateIncludedColumnsVisibility();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void RemoveBinding() {
      base.RemoveBinding();
      // Nulling each child's ViewModel detaches it from the model that base.RemoveBinding just
      // unbound.
      this.indexColumnsView.ViewModel = null;
      this.includedColumnsView.ViewModel = null;
      this.optionsView.ViewModel = null;
      this.storageView.ViewModel = null;
      this.fragmentationView.ViewModel = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnViewModelPropertyChanged(PropertyChangedEventArgs e) {
      base.OnViewModelPropertyChanged(e);
      // Only an IndexType change can alter whether the index counts as a plain nonclustered one,
      // so other properties are ignored here.
      if (e.PropertyName == "IndexType") {
        UpdateIncludedColumnsVisibility();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeImages() {
      // Tab captions take their icons from the shared image list; each numeric id is passed to
      // GetImageIndex unchanged.
      this.lcMain.Images = ServiceManager.Images.ImageList;
      this.lcgGeneralPage.CaptionImageIndex = ServiceManager.Images.GetImageIndex(0x3FA);
      this.lcgOptionsPage.CaptionImageIndex = ServiceManager.Images.GetImageIndex(0x12);
      this.lcgStoragePage.CaptionImageIndex = ServiceManager.Images.GetImageIndex(0x3EE);
      this.lcgFragmentation.CaptionImageIndex = ServiceManager.Images.GetImageIndex(0x980);
      this.lcgUsageStatisticsPage.CaptionImageIndex = ServiceManager.Images.GetImageIndex(0x348);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateIncludedColumnsVisibility() {
      // For example, when IsPlainNonClusteredIndex() returns false the Included columns tab is
      // removed from view (Never), leaving only the key columns tab.
      this.lcgIncludedColumns.Visibility = IndexModel.IsPlainNonClusteredIndex()
        ? LayoutVisibility.Always
        : LayoutVisibility.Never;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void tcgMain_SelectedPageChanged(object sender, LayoutTabPageChangedEventArgs e) {
      // The partition list is enabled only while the Fragmentation tab is shown;
      // InitializeComponent starts it disabled.
      fragmentationView.SetPartitionListEnabled(e.Page == this.lcgFragmentation);
      if (e.Page == this.lcgUsageStatisticsPage) {
        BindingHelper.Bind(gcUsageStatistics, "DataSource", IndexModel, 
          "UsageStatisticsData", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      } else {
        // Leaving the tab drops the grid's binding, so it stops following UsageStatisticsData
        // until the tab is selected again.
        gcUsageStatistics.DataBindings.Clear();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing) {
      // Disposing the container happens only on explicit disposal, and the null check covers the
      // case where no container was created.
      if ((disposing) && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the control tree: lcMain fills the view and hosts every editor, tcgMain holds the
    /// five pages, and the General page nests tcgColumns with the two column views at the same spot
    /// above chkUnique. BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the setup so
    /// layout runs once at the end, and SelectedPageChanged is hooked to
    /// tcgMain_SelectedPageChanged here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent() {
      this.lcMain = new DevExpress.XtraLayout.LayoutControl();
      this.includedColumnsView = new Devart.DbForge.DbObjects.SqlServer.SqlRelationalIndexColumnsView();
      this.indexColumnsView = new Devart.DbForge.DbObjects.SqlServer.SqlRelationalIndexColumnsView();
      this.edName = new DevExpress.XtraEditors.TextEdit();
      this.edDescription = new Devart.Shell.Controls.MemoPopupEdit();
      this.cbIndexType = new DevExpress.XtraEditors.ComboBoxEdit();
      this.chkUnique = new DevExpress.XtraEditors.CheckEdit();
      this.optionsView = new Devart.DbForge.DbObjects.SqlServer.SqlRelationalIndexOptionsView();
      this.storageView = new Devart.DbForge.DbObjects.SqlServer.SqlStorageOptionsView();
      this.fragmentationView = new IndexFragmentationViews.SqlRelationalIndexFragmentationView();
      this.gcUsageStatistics = new DevExpress.XtraGrid.GridControl();
      this.gvUsageStatistics = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.lcgRoot = new DevExpress.XtraLayout.LayoutControlGroup();
      this.tcgMain = new DevExpress.XtraLayout.TabbedControlGroup();
      this.lcgGeneralPage = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lcgNameAndType = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciName = new DevExpress.XtraLayout.LayoutControlItem();
      this.lciIndexType = new DevExpress.XtraLayout.LayoutControlItem();
      this.lcgDescription = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciDescription = new DevExpress.XtraLayout.LayoutControlItem();
      this.lciUnique = new DevExpress.XtraLayout.LayoutControlItem();
      this.tcgColumns = new DevExpress.XtraLayout.TabbedControlGroup();
      this.lcgIncludedColumns = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciIncludedColumns = new DevExpress.XtraLayout.LayoutControlItem();
      this.lcgIndexColumns = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciIndexColumns = new DevExpress.XtraLayout.LayoutControlItem();
      this.lcgOptionsPage = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciOptions = new DevExpress.XtraLayout.LayoutControlItem();
      this.lcgStoragePage = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciStorage = new DevExpress.XtraLayout.LayoutControlItem();
      this.lcgFragmentation = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciFragmentation = new DevExpress.XtraLayout.LayoutControlItem();
      this.lcgUsageStatisticsPage = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciUsageStatistics = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
      this.lcMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbIndexType)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbIndexType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUnique)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUnique.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcUsageStatistics)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvUsageStatistics)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgRoot)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tcgMain)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgGeneralPage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgNameAndType)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgDescription)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciUnique)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tcgColumns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgIncludedColumns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciIncludedColumns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgIndexColumns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciIndexColumns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgOptionsPage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciOptions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgStoragePage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciStorage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgFragmentation)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciFragmentation)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgUsageStatisticsPage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciUsageStatistics)).BeginInit();
      this.SuspendLayout();
      // 
      // lcMain
      // 
      this.lcMain.AllowCustomizationMenu = false;
      this.lcMain.Controls.Add(this.includedColumnsView);
      this.lcMain.Controls.Add(this.indexColumnsView);
      this.lcMain.Controls.Add(this.edName);
      this.lcMain.Controls.Add(this.edDescription);
      this.lcMain.Controls.Add(this.cbIndexType);
      this.lcMain.Controls.Add(this.chkUnique);
      this.lcMain.Controls.Add(this.optionsView);
      this.lcMain.Controls.Add(this.storageView);
      this.lcMain.Controls.Add(this.fragmentationView);
      this.lcMain.Controls.Add(this.gcUsageStatistics);
      this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lcMain.Location = new System.Drawing.Point(0, 0);
      this.lcMain.Margin = new System.Windows.Forms.Padding(0);
      this.lcMain.Name = "lcMain";
      this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(668, 308, 846, 690);
      this.lcMain.OptionsView.UseParentAutoScaleFactor = true;
      this.lcMain.Root = this.lcgRoot;
      this.lcMain.Size = new System.Drawing.Size(600, 441);
      this.lcMain.TabIndex = 0;
      // 
      // includedColumnsView
      // 
      this.includedColumnsView.IncludedIndexColumns = true;
      this.includedColumnsView.Location = new System.Drawing.Point(10, 110);
      this.includedColumnsView.Margin = new System.Windows.Forms.Padding(0);
      this.includedColumnsView.Name = "includedColumnsView";
      this.includedColumnsView.Size = new System.Drawing.Size(572, 286);
      this.includedColumnsView.TabIndex = 7;
      // 
      // indexColumnsView
      // 
      this.indexColumnsView.Location = new System.Drawing.Point(10, 110);
      this.indexColumnsView.Margin = new System.Windows.Forms.Padding(0);
      this.indexColumnsView.Name = "indexColumnsView";
      this.indexColumnsView.Size = new System.Drawing.Size(572, 286);
      this.indexColumnsView.TabIndex = 6;
      // 
      // edName
      // 
      this.edName.Location = new System.Drawing.Point(72, 31);
      this.edName.MinimumSize = new System.Drawing.Size(100, 0);
      this.edName.Name = "edName";
      this.edName.Size = new System.Drawing.Size(222, 20);
      this.edName.StyleController = this.lcMain;
      this.edName.TabIndex = 0;
      // 
      // edDescription
      // 
      this.edDescription.Location = new System.Drawing.Point(363, 31);
      this.edDescription.MinimumSize = new System.Drawing.Size(100, 0);
      this.edDescription.Name = "edDescription";
      this.edDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.edDescription.Size = new System.Drawing.Size(224, 20);
      this.edDescription.StyleController = this.lcMain;
      this.edDescription.TabIndex = 1;
      // 
      // cbIndexType
      // 
      this.cbIndexType.Location = new System.Drawing.Point(72, 59);
      this.cbIndexType.Margin = new System.Windows.Forms.Padding(4, 4, 8, 0);
      this.cbIndexType.MinimumSize = new System.Drawing.Size(100, 0);
      this.cbIndexType.Name = "cbIndexType";
      this.cbIndexType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbIndexType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbIndexType.Size = new System.Drawing.Size(222, 20);
      this.cbIndexType.StyleController = this.lcMain;
      this.cbIndexType.TabIndex = 2;
      // 
      // chkUnique
      // 
      this.chkUnique.Location = new System.Drawing.Point(9, 409);
      this.chkUnique.Margin = new System.Windows.Forms.Padding(4, 4, 8, 0);
      this.chkUnique.Name = "chkUnique";
      this.chkUnique.Properties.AutoWidth = true;
      this.chkUnique.Properties.Caption = "&Unique";
      this.chkUnique.Size = new System.Drawing.Size(55, 19);
      this.chkUnique.StyleController = this.lcMain;
      this.chkUnique.TabIndex = 3;
      // 
      // optionsView
      // 
      this.optionsView.Location = new System.Drawing.Point(1, 23);
      this.optionsView.Name = "optionsView";
      this.optionsView.Padding = new System.Windows.Forms.Padding(8);
      this.optionsView.Size = new System.Drawing.Size(594, 413);
      this.optionsView.TabIndex = 0;
      // 
      // storageView
      // 
      this.storageView.Location = new System.Drawing.Point(9, 31);
      this.storageView.Margin = new System.Windows.Forms.Padding(0);
      this.storageView.Name = "storageView";
      this.storageView.Size = new System.Drawing.Size(578, 397);
      this.storageView.TabIndex = 0;
      // 
      // fragmentationView
      // 
      this.fragmentationView.SetPartitionListEnabled(false);
      this.fragmentationView.Location = new System.Drawing.Point(1, 23);
      this.fragmentationView.Margin = new System.Windows.Forms.Padding(0);
      this.fragmentationView.Name = "fragmentationView";
      this.fragmentationView.Padding = new System.Windows.Forms.Padding(8);
      this.fragmentationView.Size = new System.Drawing.Size(594, 413);
      this.fragmentationView.TabIndex = 0;
      // 
      // gcUsageStatistics
      // 
      this.gcUsageStatistics.Location = new System.Drawing.Point(9, 31);
      this.gcUsageStatistics.MainView = this.gvUsageStatistics;
      this.gcUsageStatistics.Margin = new System.Windows.Forms.Padding(0);
      this.gcUsageStatistics.Name = "gcUsageStatistics";
      this.gcUsageStatistics.Size = new System.Drawing.Size(578, 397);
      this.gcUsageStatistics.TabIndex = 0;
      this.gcUsageStatistics.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gvUsageStatistics});
      // 
      // gvUsageStatistics
      // 
      this.gvUsageStatistics.GridControl = this.gcUsageStatistics;
      this.gvUsageStatistics.Name = "gvUsageStatistics";
      this.gvUsageStatistics.OptionsBehavior.Editable = false;
      this.gvUsageStatistics.OptionsView.ShowColumnHeaders = false;
      this.gvUsageStatistics.OptionsView.ShowGroupPanel = false;
      this.gvUsageStatistics.OptionsView.ShowIndicator = false;
      this.gvUsageStatistics.OptionsView.ShowViewCaption = true;
      this.gvUsageStatistics.ViewCaption = "Index Operations";
      // 
      // lcgRoot
      // 
      this.lcgRoot.CustomizationFormText = "lcgRoot";
      this.lcgRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.lcgRoot.GroupBordersVisible = false;
      this.lcgRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.tcgMain});
      this.lcgRoot.Location = new System.Drawing.Point(0, 0);
      this.lcgRoot.Name = "lcgRoot";
      this.lcgRoot.OptionsItemText.TextToControlDistance = 4;
      this.lcgRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgRoot.Size = new System.Drawing.Size(600, 441);
      this.lcgRoot.Text = "lcgRoot";
      // 
      // tcgMain
      // 
      this.tcgMain.CustomizationFormText = "tcgMain";
      this.tcgMain.Location = new System.Drawing.Point(0, 0);
      this.tcgMain.Name = "tcgMain";
      this.tcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.tcgMain.SelectedTabPage = this.lcgGeneralPage;
      this.tcgMain.SelectedTabPageIndex = 0;
      this.tcgMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
      this.tcgMain.Size = new System.Drawing.Size(600, 441);
      this.tcgMain.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.tcgMain.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lcgGeneralPage,
                this.lcgOptionsPage,
                this.lcgStoragePage,
                this.lcgFragmentation,
                this.lcgUsageStatisticsPage});
      this.tcgMain.Text = "tcgMain";
      this.tcgMain.SelectedPageChanged += new DevExpress.XtraLayout.LayoutTabPageChangedEventHandler(this.tcgMain_SelectedPageChanged);
      // 
      // lcgGeneralPage
      // 
      this.lcgGeneralPage.CustomizationFormText = "General";
      this.lcgGeneralPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lcgNameAndType,
                this.lcgDescription,
                this.lciUnique,
                this.tcgColumns});
      this.lcgGeneralPage.Location = new System.Drawing.Point(0, 0);
      this.lcgGeneralPage.Name = "lcgGeneralPage";
      this.lcgGeneralPage.OptionsItemText.TextToControlDistance = 4;
      this.lcgGeneralPage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgGeneralPage.Size = new System.Drawing.Size(594, 413);
      this.lcgGeneralPage.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgGeneralPage.Text = "General";
      // 
      // lcgNameAndType
      // 
      this.lcgNameAndType.CustomizationFormText = "lcgNameAndType";
      this.lcgNameAndType.GroupBordersVisible = false;
      this.lcgNameAndType.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lciName,
                this.lciIndexType});
      this.lcgNameAndType.Location = new System.Drawing.Point(0, 0);
      this.lcgNameAndType.Name = "lcgNameAndType";
      this.lcgNameAndType.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
      this.lcgNameAndType.OptionsItemText.TextToControlDistance = 4;
      this.lcgNameAndType.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgNameAndType.Size = new System.Drawing.Size(297, 56);
      this.lcgNameAndType.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgNameAndType.Text = "lcgNameAndType";
      // 
      // lciName
      // 
      this.lciName.Control = this.edName;
      this.lciName.CustomizationFormText = "N&ame:";
      this.lciName.Location = new System.Drawing.Point(0, 0);
      this.lciName.Name = "lciName";
      this.lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 4, 8, 0);
      this.lciName.Size = new System.Drawing.Size(297, 28);
      this.lciName.Text = "N&ame:";
      this.lciName.TextSize = new System.Drawing.Size(59, 13);
      // 
      // lciIndexType
      // 
      this.lciIndexType.Control = this.cbIndexType;
      this.lciIndexType.CustomizationFormText = "Index T&ype:";
      this.lciIndexType.Location = new System.Drawing.Point(0, 28);
      this.lciIndexType.Name = "lciIndexType";
      this.lciIndexType.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 4, 8, 0);
      this.lciIndexType.Size = new System.Drawing.Size(297, 28);
      this.lciIndexType.Text = "Index T&ype:";
      this.lciIndexType.TextSize = new System.Drawing.Size(59, 13);
      // 
      // lcgDescription
      // 
      this.lcgDescription.CustomizationFormText = "lcgDescription";
      this.lcgDescription.GroupBordersVisible = false;
      this.lcgDescription.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lciDescription});
      this.lcgDescription.Location = new System.Drawing.Point(297, 0);
      this.lcgDescription.Name = "lcgDescription";
      this.lcgDescription.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
      this.lcgDescription.OptionsItemText.TextToControlDistance = 4;
      this.lcgDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgDescription.Size = new System.Drawing.Size(297, 56);
      this.lcgDescription.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgDescription.Text = "lcgDescription";
      // 
      // lciDescription
      // 
      this.lciDescription.Control = this.edDescription;
      this.lciDescription.CustomizationFormText = "Desc&ription:";
      this.lciDescription.Location = new System.Drawing.Point(0, 0);
      this.lciDescription.Name = "lciDescription";
      this.lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 8, 8, 0);
      this.lciDescription.Size = new System.Drawing.Size(297, 56);
      this.lciDescription.Text = "Desc&ription:";
      this.lciDescription.TextSize = new System.Drawing.Size(57, 13);
      // 
      // lciUnique
      // 
      this.lciUnique.Control = this.chkUnique;
      this.lciUnique.CustomizationFormText = "lciUnique";
      this.lciUnique.Location = new System.Drawing.Point(0, 378);
      this.lciUnique.Name = "lciUnique";
      this.lciUnique.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
      this.lciUnique.Size = new System.Drawing.Size(594, 35);
      this.lciUnique.Text = "lciUnique";
      this.lciUnique.TextSize = new System.Drawing.Size(0, 0);
      this.lciUnique.TextToControlDistance = 0;
      this.lciUnique.TextVisible = false;
      // 
      // tcgColumns
      // 
      this.tcgColumns.CustomizationFormText = "tcgColumns";
      this.tcgColumns.Location = new System.Drawing.Point(0, 56);
      this.tcgColumns.Name = "tcgColumns";
      this.tcgColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.tcgColumns.SelectedTabPage = this.lcgIndexColumns;
      this.tcgColumns.SelectedTabPageIndex = 0;
      this.tcgColumns.Size = new System.Drawing.Size(594, 322);
      this.tcgColumns.Spacing = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 0);
      this.tcgColumns.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lcgIndexColumns,
                this.lcgIncludedColumns});
      this.tcgColumns.Text = "tcgColumns";
      // 
      // lcgIncludedColumns
      // 
      this.lcgIncludedColumns.CustomizationFormText = "&Included columns";
      this.lcgIncludedColumns.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lciIncludedColumns});
      this.lcgIncludedColumns.Location = new System.Drawing.Point(0, 0);
      this.lcgIncludedColumns.Name = "lcgIncludedColumns";
      this.lcgIncludedColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgIncludedColumns.Size = new System.Drawing.Size(572, 286);
      this.lcgIncludedColumns.Text = "&Included columns";
      // 
      // lciIncludedColumns
      // 
      this.lciIncludedColumns.Control = this.includedColumnsView;
      this.lciIncludedColumns.CustomizationFormText = "lciIncludedColumns";
      this.lciIncludedColumns.Location = new System.Drawing.Point(0, 0);
      this.lciIncludedColumns.Name = "lciIncludedColumns";
      this.lciIncludedColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lciIncludedColumns.Size = new System.Drawing.Size(572, 286);
      this.lciIncludedColumns.Text = "lciIncludedColumns";
      this.lciIncludedColumns.TextSize = new System.Drawing.Size(0, 0);
      this.lciIncludedColumns.TextToControlDistance = 0;
      this.lciIncludedColumns.TextVisible = false;
      // 
      // lcgIndexColumns
      // 
      this.lcgIndexColumns.CustomizationFormText = "Index key &columns";
      this.lcgIndexColumns.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lciIndexColumns});
      this.lcgIndexColumns.Location = new System.Drawing.Point(0, 0);
      this.lcgIndexColumns.Name = "lcgIndexColumns";
      this.lcgIndexColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgIndexColumns.Size = new System.Drawing.Size(572, 286);
      this.lcgIndexColumns.Text = "Index &columns";
      // 
      // lciIndexColumns
      // 
      this.lciIndexColumns.Control = this.indexColumnsView;
      this.lciIndexColumns.CustomizationFormText = "lciIndexColumns";
      this.lciIndexColumns.Location = new System.Drawing.Point(0, 0);
      this.lciIndexColumns.Name = "lciIndexColumns";
      this.lciIndexColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lciIndexColumns.Size = new System.Drawing.Size(572, 286);
      this.lciIndexColumns.Text = "lciIndexColumns";
      this.lciIndexColumns.TextSize = new System.Drawing.Size(0, 0);
      this.lciIndexColumns.TextToControlDistance = 0;
      this.lciIndexColumns.TextVisible = false;
      // 
      // lcgOptionsPage
      // 
      this.lcgOptionsPage.CustomizationFormText = "Options";
      this.lcgOptionsPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lciOptions});
      this.lcgOptionsPage.Location = new System.Drawing.Point(0, 0);
      this.lcgOptionsPage.Name = "lcgOptionsPage";
      this.lcgOptionsPage.OptionsItemText.TextToControlDistance = 4;
      this.lcgOptionsPage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgOptionsPage.Size = new System.Drawing.Size(594, 413);
      this.lcgOptionsPage.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgOptionsPage.Text = "Options";
      // 
      // lciOptions
      // 
      this.lciOptions.Control = this.optionsView;
      this.lciOptions.CustomizationFormText = "lciOptions";
      this.lciOptions.Location = new System.Drawing.Point(0, 0);
      this.lciOptions.Name = "lciOptions";
      this.lciOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lciOptions.Size = new System.Drawing.Size(594, 413);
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
      this.lcgStoragePage.OptionsItemText.TextToControlDistance = 4;
      this.lcgStoragePage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgStoragePage.Size = new System.Drawing.Size(594, 413);
      this.lcgStoragePage.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgStoragePage.Text = "Storage";
      // 
      // lciStorage
      // 
      this.lciStorage.Control = this.storageView;
      this.lciStorage.CustomizationFormText = "lciStorage";
      this.lciStorage.Location = new System.Drawing.Point(0, 0);
      this.lciStorage.Name = "lciStorage";
      this.lciStorage.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
      this.lciStorage.Size = new System.Drawing.Size(594, 413);
      this.lciStorage.Text = "lciStorage";
      this.lciStorage.TextLocation = DevExpress.Utils.Locations.Default;
      this.lciStorage.TextSize = new System.Drawing.Size(0, 0);
      this.lciStorage.TextToControlDistance = 0;
      this.lciStorage.TextVisible = false;
      // 
      // lcgFragmentation
      // 
      this.lcgFragmentation.CustomizationFormText = "Fragmentation";
      this.lcgFragmentation.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lciFragmentation});
      this.lcgFragmentation.Location = new System.Drawing.Point(0, 0);
      this.lcgFragmentation.Name = "lcgFragmentation";
      this.lcgFragmentation.OptionsItemText.TextToControlDistance = 4;
      this.lcgFragmentation.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgFragmentation.Size = new System.Drawing.Size(594, 413);
      this.lcgFragmentation.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgFragmentation.Text = "Fragmentation";
      // 
      // lciFragmentation
      // 
      this.lciFragmentation.Control = this.fragmentationView;
      this.lciFragmentation.CustomizationFormText = "lciFragmentation";
      this.lciFragmentation.Location = new System.Drawing.Point(0, 0);
      this.lciFragmentation.Name = "lciFragmentation";
      this.lciFragmentation.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lciFragmentation.Size = new System.Drawing.Size(594, 413);
      this.lciFragmentation.Text = "lciFragmentation";
      this.lciFragmentation.TextSize = new System.Drawing.Size(0, 0);
      this.lciFragmentation.TextToControlDistance = 0;
      this.lciFragmentation.TextVisible = false;
      // 
      // lcgUsageStatisticsPage
      // 
      this.lcgUsageStatisticsPage.CustomizationFormText = "Usage Statistics";
      this.lcgUsageStatisticsPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.lciUsageStatistics});
      this.lcgUsageStatisticsPage.Location = new System.Drawing.Point(0, 0);
      this.lcgUsageStatisticsPage.Name = "lcgUsageStatisticsPage";
      this.lcgUsageStatisticsPage.OptionsItemText.TextToControlDistance = 4;
      this.lcgUsageStatisticsPage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgUsageStatisticsPage.Size = new System.Drawing.Size(594, 413);
      this.lcgUsageStatisticsPage.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lcgUsageStatisticsPage.Text = "Usage Statistics";
      // 
      // lciUsageStatistics
      // 
      this.lciUsageStatistics.Control = this.gcUsageStatistics;
      this.lciUsageStatistics.CustomizationFormText = "lciUsageStatistics";
      this.lciUsageStatistics.Location = new System.Drawing.Point(0, 0);
      this.lciUsageStatistics.Name = "lciUsageStatistics";
      this.lciUsageStatistics.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
      this.lciUsageStatistics.Size = new System.Drawing.Size(594, 413);
      this.lciUsageStatistics.Text = "lciUsageStatistics";
      this.lciUsageStatistics.TextSize = new System.Drawing.Size(0, 0);
      this.lciUsageStatistics.TextToControlDistance = 0;
      this.lciUsageStatistics.TextVisible = false;
      // 
      // SqlRelationalIndexView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lcMain);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "SqlRelationalIndexView";
      this.Size = new System.Drawing.Size(600, 441);
      ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
      this.lcMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbIndexType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbIndexType)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUnique.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUnique)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcUsageStatistics)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvUsageStatistics)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgRoot)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tcgMain)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgGeneralPage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgNameAndType)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgDescription)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciUnique)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tcgColumns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgIncludedColumns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciIncludedColumns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgIndexColumns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciIndexColumns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgOptionsPage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciOptions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgStoragePage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciStorage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgFragmentation)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciFragmentation)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcgUsageStatisticsPage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciUsageStatistics)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Replaces every design-time caption with its SqlObjectEditorsRes string, including names of
    /// borderless groups and items whose text is hidden.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LocalizeComponent() {
      this.chkUnique.Properties.Caption = SqlObjectEditorsRes.SqlRelationalIndexView_chkUnique_Properties_Caption;
      this.gvUsageStatistics.ViewCaption = SqlObjectEditorsRes.SqlRelationalIndexView_gvUsageStatistics_ViewCaption;
      this.lcgRoot.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgRoot_Text;
      this.tcgMain.Text = SqlObjectEditorsRes.SqlRelationalIndexView_tcgMain_Text;
      this.lcgGeneralPage.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgGeneralPage_Text;
      this.lcgNameAndType.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgNameAndType_Text;
      this.lciName.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciName_Text;
      this.lciIndexType.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciIndexType_Text;
      this.lcgDescription.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgDescription_Text;
      this.lciDescription.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciDescription_Text;
      this.lciUnique.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciUnique_Text;
      this.tcgColumns.Text = SqlObjectEditorsRes.SqlRelationalIndexView_tcgColumns_Text;
      this.lcgIndexColumns.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgIndexColumns_Text;
      this.lciIndexColumns.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciIndexColumns_Text;
      this.lcgIncludedColumns.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgIncludedColumns_Text;
      this.lciIncludedColumns.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciIncludedColumns_Text;
      this.lcgOptionsPage.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgOptionsPage_Text;
      this.lciOptions.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciOptions_Text;
      this.lcgStoragePage.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgStoragePage_Text;
      this.lciStorage.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciStorage_Text;
      this.lcgFragmentation.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgFragmentation_Text;
      this.lciFragmentation.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciFragmentation_Text;
      this.lcgUsageStatisticsPage.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lcgUsageStatisticsPage_Text;
      this.lciUsageStatistics.Text = SqlObjectEditorsRes.SqlRelationalIndexView_lciUsageStatistics_Text;
    }
  }
}
