/*
 * Provides an editor view for a SQL Server statistics object, built as two tabs: General edits the
 * name, filter expression, sample size and unit, and the NORECOMPUTE and INCREMENTAL flags, while
 * Details shows read-only header, density and histogram grids. The constructor builds the
 * controls, applies localized text and tab images, then constrains the sample input.
 * InitializeBinding ties each control to a StatisticsViewModel property and gives the same view
 * model to the column list, which RemoveBinding detaches again. The three Details grids are bound
 * to view-model data only while the Details tab is selected and are unbound when another tab is
 * chosen.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MeasurementUnits;
using ExternalModels;
using SqlStatistics.Views;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
namespace SqlStatisticsViews
{
    internal class SqlStatisticsView : Devart.DbForge.DbObjects.DbObjectView
    {
        private IContainer components;
        private TableLayoutPanel tlpGeneral;
        private TableLayoutPanel tlpGeneralTop;
        private LabelControl lbName;
        private TextEdit edName;
        private LabelControl lbFilterExpression;
        private MemoPopupEdit edFilterExpression;
        private LabelControl lbStatisticsColumns;
        private TableLayoutPanel tlpGeneralOptions;
        private LabelControl lbSample;
        private TableLayoutPanel tlpSample;
        private ComboBoxEdit cbSampleUnit;
        private CheckEdit chkIncremental;
        private CheckEdit chkNoRecompute;
        private ComboBoxEdit cbSampleValue;
        private SqlStatisticsColumnListView columnsListView;
        private XtraTabPage tpDetails;
        private XtraTabPage tpMain;
        private XtraTabControl tcMain;
        private GridControl gcHeader;
        private GridView gvHeader;
        private GridControl gcDensity;
        private GridView gvDensity;
        private GridControl gcHistogramData;
        private GridView gvHistogramData;
        private TableLayoutPanel tlpHeaderAndDensity;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlStatisticsView()
        {
            // InitializeComponent has to run first, because every later step in the constructor
            // reads controls that it creates.
            this.InitializeComponent();
            this.ApplyRes();
            this.InitializeImages();
            // The regex mask accepts either one or more digits or the literal DEFAULT, so "20" or
            // "DEFAULT" pass while "-1" or "20.5" do not. Validating on Enter matters because
            // SampleValue is bound with OnValidation.
            this.cbSampleValue.Properties.ValidateOnEnterKey = true;
            this.cbSampleValue.Properties.Mask.EditMask = "\\d+|DEFAULT";
            this.cbSampleValue.Properties.Mask.MaskType = MaskType.RegEx;
            this.cbSampleValue.Properties.Mask.ShowPlaceHolders = false;
            // The unit combo hides its text editor, so these two options are the only values a
            // user can choose.
            this.cbSampleUnit.Properties.Items.AddRange(new object[2]
            {
        MeasurementUnitOption.PercentUnit,
        MeasurementUnitOption.RowsUnit
            });
        }

        /// <summary>
        /// Hides the base property with a typed cast. CreateViewModelInstance supplies a
        /// StatisticsViewModel, so the cast holds for view models created there.
        /// </summary>
        private new StatisticsViewModel ViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (StatisticsViewModel)base.ViewModel;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new StatisticsViewModel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeBinding()
        {
            base.InitializeBinding();
            BindingHelper.Bind<TextEdit>(this.edName, "Text", this.ViewModel, "NameValue", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind<MemoPopupEdit>(this.edFilterExpression, "Text", this.ViewModel, "FilterExpressionValue", DataSourceUpdateMode.OnPropertyChanged);
            // Unlike the other editors, the sample value reaches the view model only on
            // validation, so partly typed text is not pushed on every keystroke.
            BindingHelper.Bind<ComboBoxEdit>(this.cbSampleValue, "EditValue", this.ViewModel, "SampleValue", DataSourceUpdateMode.OnValidation);
            BindingHelper.Bind<ComboBoxEdit>(this.cbSampleUnit, "EditValue", this.ViewModel, "SampleMeasurementUnitValue", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind<CheckEdit>(this.chkNoRecompute, "Checked", this.ViewModel, "IsNoRecomputeValue", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind<CheckEdit>(this.chkIncremental, "Checked", this.ViewModel, "IsIncrementalValue", DataSourceUpdateMode.OnPropertyChanged);
            // The grids are bound here only if Details is already the selected tab. Otherwise
            // OnTabControlSelectedPageChanged binds them when that tab is opened.
            if (this.tcMain.SelectedTabPage == this.tpDetails)
            {
                BindingHelper.Bind<GridControl>(this.gcHeader, "DataSource", this.ViewModel, "HeaderData", DataSourceUpdateMode.OnPropertyChanged);
                BindingHelper.Bind<GridControl>(this.gcDensity, "DataSource", this.ViewModel, "DensityData", DataSourceUpdateMode.OnPropertyChanged);
                BindingHelper.Bind<GridControl>(this.gcHistogramData, "DataSource", this.ViewModel, "HistogramData", DataSourceUpdateMode.OnPropertyChanged);
            }
            // Disabling the whole General layout blocks every editor on it at once. INCREMENTAL
            // also has its own Enabled binding on top of this.
            BindingHelper.Bind<TableLayoutPanel>(this.tlpGeneral, "Enabled", this.ViewModel, "IsEditingEnabled", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind<CheckEdit>(this.chkIncremental, "Enabled", this.ViewModel, "IsIncrementalEnabled", DataSourceUpdateMode.OnPropertyChanged);
            // The column list works on the same view model instance as this view, so edits made in
            // either place land in one object.
            this.columnsListView.ViewModel = this.ViewModel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RemoveBinding()
        {
            base.RemoveBinding();
            // Clearing the reference keeps the column list from acting on a view model whose
            // bindings have been removed.
            this.columnsListView.ViewModel = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeImages()
        {
            // Without the image service the tab pages are left without icons.
            if (ServiceManager.Images == null)
                return;
            this.tpMain.Image = ServiceManager.Images.GetImage(2420);
            this.tpDetails.Image = ServiceManager.Images.GetImage(839);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTabControlSelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Entering Details binds the three grids, so their data is only connected while it can
            // be seen.
            if (e.Page == this.tpDetails)
            {
                BindingHelper.Bind<GridControl>(this.gcHeader, "DataSource", this.ViewModel, "HeaderData", DataSourceUpdateMode.OnPropertyChanged);
                BindingHelper.Bind<GridControl>(this.gcDensity, "DataSource", this.ViewModel, "DensityData", DataSourceUpdateMode.OnPropertyChanged);
                BindingHelper.Bind<GridControl>(this.gcHistogramData, "DataSource", this.ViewModel, "HistogramData", DataSourceUpdateMode.OnPropertyChanged);
            }
            else
            {
                // Leaving Details drops the grid bindings. Returning to the tab binds them again,
                // so switching tabs back and forth does not stack bindings.
                this.gcHeader.DataBindings.Clear();
                this.gcDensity.DataBindings.Clear();
                this.gcHistogramData.DataBindings.Clear();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true and it exists.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control. BeginInit and SuspendLayout calls bracket the setup
        /// and are matched by EndInit and ResumeLayout at the end. General is selected first, and
        /// the tab-change handler is attached here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.tlpGeneral = new TableLayoutPanel();
            this.lbStatisticsColumns = new LabelControl();
            this.tlpGeneralTop = new TableLayoutPanel();
            this.lbSample = new LabelControl();
            this.lbName = new LabelControl();
            this.edName = new TextEdit();
            this.lbFilterExpression = new LabelControl();
            this.edFilterExpression = new MemoPopupEdit();
            this.tlpSample = new TableLayoutPanel();
            this.cbSampleValue = new ComboBoxEdit();
            this.cbSampleUnit = new ComboBoxEdit();
            this.tlpGeneralOptions = new TableLayoutPanel();
            this.chkIncremental = new CheckEdit();
            this.chkNoRecompute = new CheckEdit();
            this.columnsListView = new SqlStatisticsColumnListView();
            this.tpDetails = new XtraTabPage();
            this.gcHistogramData = new GridControl();
            this.gvHistogramData = new GridView();
            this.tlpHeaderAndDensity = new TableLayoutPanel();
            this.gcHeader = new GridControl();
            this.gvHeader = new GridView();
            this.gcDensity = new GridControl();
            this.gvDensity = new GridView();
            this.tpMain = new XtraTabPage();
            this.tcMain = new XtraTabControl();
            this.tlpGeneral.SuspendLayout();
            this.tlpGeneralTop.SuspendLayout();
            ((ISupportInitialize)this.edName).BeginInit();
            ((ISupportInitialize)this.edName.Properties).BeginInit();
            ((ISupportInitialize)this.edFilterExpression).BeginInit();
            ((ISupportInitialize)((PopupContainerEdit)this.edFilterExpression).Properties).BeginInit();
            this.tlpSample.SuspendLayout();
            ((ISupportInitialize)this.cbSampleValue).BeginInit();
            ((ISupportInitialize)this.cbSampleValue.Properties).BeginInit();
            ((ISupportInitialize)this.cbSampleUnit).BeginInit();
            ((ISupportInitialize)this.cbSampleUnit.Properties).BeginInit();
            this.tlpGeneralOptions.SuspendLayout();
            ((ISupportInitialize)this.chkIncremental).BeginInit();
            ((ISupportInitialize)this.chkIncremental.Properties).BeginInit();
            ((ISupportInitialize)this.chkNoRecompute).BeginInit();
            ((ISupportInitialize)this.chkNoRecompute.Properties).BeginInit();
            this.tpDetails.SuspendLayout();
            ((ISupportInitialize)this.gcHistogramData).BeginInit();
            ((ISupportInitialize)this.gvHistogramData).BeginInit();
            this.tlpHeaderAndDensity.SuspendLayout();
            ((ISupportInitialize)this.gcHeader).BeginInit();
            ((ISupportInitialize)this.gvHeader).BeginInit();
            ((ISupportInitialize)this.gcDensity).BeginInit();
            ((ISupportInitialize)this.gvDensity).BeginInit();
            this.tpMain.SuspendLayout();
            ((ISupportInitialize)this.tcMain).BeginInit();
            this.tcMain.SuspendLayout();
            this.SuspendLayout();
            this.tlpGeneral.AutoSize = true;
            this.tlpGeneral.ColumnCount = 1;
            this.tlpGeneral.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tlpGeneral.Controls.Add(this.lbStatisticsColumns, 0, 1);
            this.tlpGeneral.Controls.Add(this.tlpGeneralTop, 0, 0);
            this.tlpGeneral.Controls.Add(this.tlpGeneralOptions, 0, 3);
            this.tlpGeneral.Controls.Add(this.columnsListView, 0, 2);
            this.tlpGeneral.Dock = DockStyle.Fill;
            this.tlpGeneral.Location = new Point(8, 8);
            this.tlpGeneral.Margin = new Padding(0);
            this.tlpGeneral.Name = "tlpGeneral";
            this.tlpGeneral.RowCount = 4;
            this.tlpGeneral.RowStyles.Add(new RowStyle());
            this.tlpGeneral.RowStyles.Add(new RowStyle());
            this.tlpGeneral.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tlpGeneral.RowStyles.Add(new RowStyle());
            this.tlpGeneral.Size = new Size(733, 464);
            this.tlpGeneral.TabIndex = 0;
            this.lbStatisticsColumns.Dock = DockStyle.Fill;
            this.lbStatisticsColumns.Location = new Point(0, 88);
            this.lbStatisticsColumns.Margin = new Padding(0, 12, 0, 0);
            this.lbStatisticsColumns.Name = "lbStatisticsColumns";
            this.lbStatisticsColumns.Size = new Size(90, 13);
            this.lbStatisticsColumns.TabIndex = 3;
            this.lbStatisticsColumns.Text = "Statistics &Columns:";
            this.tlpGeneralTop.AutoSize = true;
            this.tlpGeneralTop.ColumnCount = 2;
            this.tlpGeneralTop.ColumnStyles.Add(new ColumnStyle());
            this.tlpGeneralTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tlpGeneralTop.Controls.Add(this.lbSample, 0, 2);
            this.tlpGeneralTop.Controls.Add(this.lbName, 0, 0);
            this.tlpGeneralTop.Controls.Add(this.edName, 1, 0);
            this.tlpGeneralTop.Controls.Add(this.lbFilterExpression, 0, 1);
            this.tlpGeneralTop.Controls.Add(this.edFilterExpression, 1, 1);
            this.tlpGeneralTop.Controls.Add(this.tlpSample, 1, 2);
            this.tlpGeneralTop.Dock = DockStyle.Top;
            this.tlpGeneralTop.Location = new Point(0, 0);
            this.tlpGeneralTop.Margin = new Padding(0);
            this.tlpGeneralTop.Name = "tlpGeneralTop";
            this.tlpGeneralTop.RowCount = 3;
            this.tlpGeneralTop.RowStyles.Add(new RowStyle());
            this.tlpGeneralTop.RowStyles.Add(new RowStyle());
            this.tlpGeneralTop.RowStyles.Add(new RowStyle());
            this.tlpGeneralTop.Size = new Size(733, 76);
            this.tlpGeneralTop.TabIndex = 0;
            this.lbSample.Dock = DockStyle.Fill;
            this.lbSample.Location = new Point(0, 60);
            this.lbSample.Margin = new Padding(0, 12, 4, 0);
            this.lbSample.Name = "lbSample";
            this.lbSample.Size = new Size(42, 13);
            this.lbSample.TabIndex = 6;
            this.lbSample.Text = "&SAMPLE:";
            this.lbName.Dock = DockStyle.Fill;
            this.lbName.Location = new Point(0, 4);
            this.lbName.Margin = new Padding(0, 4, 4, 0);
            this.lbName.Name = "lbName";
            this.lbName.Size = new Size(77, 13);
            this.lbName.TabIndex = 2;
            this.lbName.Text = "Statistics &Name:";
            this.edName.Dock = DockStyle.Fill;
            this.edName.Location = new Point(91, 0);
            this.edName.Margin = new Padding(4, 0, 0, 0);
            this.edName.Name = "edName";
            this.edName.Size = new Size(642, 20);
            this.edName.TabIndex = 3;
            this.lbFilterExpression.Dock = DockStyle.Fill;
            this.lbFilterExpression.Location = new Point(0, 32);
            this.lbFilterExpression.Margin = new Padding(0, 12, 4, 0);
            this.lbFilterExpression.Name = "lbFilterExpression";
            this.lbFilterExpression.Size = new Size(83, 13);
            this.lbFilterExpression.TabIndex = 4;
            this.lbFilterExpression.Text = "Filter E&xpression:";
            this.edFilterExpression.Dock = DockStyle.Fill;
            this.edFilterExpression.EditValue = "";
            this.edFilterExpression.Location = new Point(91, 28);
            this.edFilterExpression.Margin = new Padding(4, 8, 0, 0);
            this.edFilterExpression.Name = "edFilterExpression";
            ((PopupContainerEdit)this.edFilterExpression).Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.edFilterExpression.Size = new Size(642, 20);
            this.edFilterExpression.TabIndex = 5;
            this.tlpSample.AutoSize = true;
            this.tlpSample.ColumnCount = 2;
            this.tlpSample.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tlpSample.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tlpSample.Controls.Add(this.cbSampleValue, 0, 0);
            this.tlpSample.Controls.Add(this.cbSampleUnit, 1, 0);
            this.tlpSample.Dock = DockStyle.Fill;
            this.tlpSample.Location = new Point(87, 48);
            this.tlpSample.Margin = new Padding(0);
            this.tlpSample.Name = "tlpSample";
            this.tlpSample.RowCount = 1;
            this.tlpSample.RowStyles.Add(new RowStyle());
            this.tlpSample.Size = new Size(646, 28);
            this.tlpSample.TabIndex = 7;
            this.cbSampleValue.Dock = DockStyle.Fill;
            this.cbSampleValue.EditValue = "";
            this.cbSampleValue.Location = new Point(4, 8);
            this.cbSampleValue.Margin = new Padding(4, 8, 2, 0);
            this.cbSampleValue.Name = "cbSampleValue";
            this.cbSampleValue.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.cbSampleValue.Properties.Items.AddRange(new object[3]
            {
        "DEFAULT",
        "20",
        "100"
            });
            this.cbSampleValue.Size = new Size(317, 20);
            this.cbSampleValue.TabIndex = 16;
            this.cbSampleUnit.Dock = DockStyle.Fill;
            this.cbSampleUnit.Location = new Point(325, 8);
            this.cbSampleUnit.Margin = new Padding(2, 8, 0, 0);
            this.cbSampleUnit.Name = "cbSampleUnit";
            this.cbSampleUnit.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.cbSampleUnit.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.cbSampleUnit.Size = new Size(321, 20);
            this.cbSampleUnit.TabIndex = 8;
            this.tlpGeneralOptions.AutoSize = true;
            this.tlpGeneralOptions.ColumnCount = 2;
            this.tlpGeneralOptions.ColumnStyles.Add(new ColumnStyle());
            this.tlpGeneralOptions.ColumnStyles.Add(new ColumnStyle());
            this.tlpGeneralOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tlpGeneralOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tlpGeneralOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tlpGeneralOptions.Controls.Add(this.chkIncremental, 0, 0);
            this.tlpGeneralOptions.Controls.Add(this.chkNoRecompute, 0, 0);
            this.tlpGeneralOptions.Dock = DockStyle.Fill;
            this.tlpGeneralOptions.Location = new Point(0, 437);
            this.tlpGeneralOptions.Margin = new Padding(0);
            this.tlpGeneralOptions.Name = "tlpGeneralOptions";
            this.tlpGeneralOptions.RowCount = 1;
            this.tlpGeneralOptions.RowStyles.Add(new RowStyle());
            this.tlpGeneralOptions.Size = new Size(733, 27);
            this.tlpGeneralOptions.TabIndex = 4;
            this.chkIncremental.Dock = DockStyle.Fill;
            this.chkIncremental.Location = new Point(106, 8);
            this.chkIncremental.Margin = new Padding(4, 8, 0, 0);
            this.chkIncremental.Name = "chkIncremental";
            this.chkIncremental.Properties.AutoWidth = true;
            this.chkIncremental.Properties.Caption = "&INCREMENTAL";
            this.chkIncremental.Size = new Size(92, 19);
            this.chkIncremental.TabIndex = 5;
            this.chkNoRecompute.Dock = DockStyle.Fill;
            this.chkNoRecompute.Location = new Point(0, 8);
            this.chkNoRecompute.Margin = new Padding(0, 8, 4, 0);
            this.chkNoRecompute.Name = "chkNoRecompute";
            this.chkNoRecompute.Properties.AutoWidth = true;
            this.chkNoRecompute.Properties.Caption = "N&ORECOMPUTE";
            this.chkNoRecompute.Size = new Size(98, 19);
            this.chkNoRecompute.TabIndex = 4;
            this.columnsListView.Dock = DockStyle.Fill;
            this.columnsListView.Location = new Point(0, 101);
            this.columnsListView.Margin = new Padding(0);
            this.columnsListView.Name = "columnsListView";
            this.columnsListView.Size = new Size(733, 336);
            this.columnsListView.TabIndex = 5;
            this.tpDetails.Controls.Add(this.gcHistogramData);
            this.tpDetails.Controls.Add(this.tlpHeaderAndDensity);
            this.tpDetails.Margin = new Padding(0);
            this.tpDetails.Name = "tpDetails";
            this.tpDetails.Padding = new Padding(8);
            this.tpDetails.Size = new Size(749, 480);
            this.tpDetails.Text = "Details";
            this.gcHistogramData.Dock = DockStyle.Fill;
            this.gcHistogramData.Location = new Point(8, 236);
            this.gcHistogramData.MainView = this.gvHistogramData;
            this.gcHistogramData.Margin = new Padding(0);
            this.gcHistogramData.Name = "gcHistogramData";
            this.gcHistogramData.Size = new Size(733, 236);
            this.gcHistogramData.TabIndex = 5;
            this.gcHistogramData.ViewCollection.AddRange(new BaseView[1] { this.gvHistogramData });
            this.gvHistogramData.GridControl = this.gcHistogramData;
            this.gvHistogramData.Name = "gvHistogramData";
            this.gvHistogramData.OptionsBehavior.Editable = false;
            this.gvHistogramData.OptionsCustomization.AllowColumnMoving = false;
            this.gvHistogramData.OptionsCustomization.AllowColumnResizing = false;
            this.gvHistogramData.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvHistogramData.OptionsMenu.EnableColumnMenu = false;
            this.gvHistogramData.OptionsView.ShowGroupPanel = false;
            this.gvHistogramData.OptionsView.ShowIndicator = false;
            this.gvHistogramData.OptionsView.ShowViewCaption = true;
            this.gvHistogramData.ViewCaption = "Histogram Data";
            this.tlpHeaderAndDensity.AutoSize = true;
            this.tlpHeaderAndDensity.ColumnCount = 2;
            this.tlpHeaderAndDensity.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tlpHeaderAndDensity.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tlpHeaderAndDensity.Controls.Add(this.gcHeader, 0, 0);
            this.tlpHeaderAndDensity.Controls.Add(this.gcDensity, 1, 0);
            this.tlpHeaderAndDensity.Dock = DockStyle.Top;
            this.tlpHeaderAndDensity.Location = new Point(8, 8);
            this.tlpHeaderAndDensity.Margin = new Padding(0);
            this.tlpHeaderAndDensity.Name = "tlpHeaderAndDensity";
            this.tlpHeaderAndDensity.Padding = new Padding(0, 0, 0, 8);
            this.tlpHeaderAndDensity.RowCount = 1;
            this.tlpHeaderAndDensity.RowStyles.Add(new RowStyle());
            this.tlpHeaderAndDensity.Size = new Size(733, 228);
            this.tlpHeaderAndDensity.TabIndex = 6;
            this.gcHeader.Dock = DockStyle.Top;
            this.gcHeader.Location = new Point(0, 0);
            this.gcHeader.MainView = this.gvHeader;
            this.gcHeader.Margin = new Padding(0, 0, 4, 0);
            this.gcHeader.Name = "gcHeader";
            this.gcHeader.Size = new Size(362, 220);
            this.gcHeader.TabIndex = 3;
            this.gcHeader.ViewCollection.AddRange(new BaseView[1] { this.gvHeader });
            this.gvHeader.GridControl = this.gcHeader;
            this.gvHeader.Name = "gvHeader";
            this.gvHeader.OptionsBehavior.Editable = false;
            this.gvHeader.OptionsView.ShowColumnHeaders = false;
            this.gvHeader.OptionsView.ShowGroupPanel = false;
            this.gvHeader.OptionsView.ShowIndicator = false;
            this.gvHeader.OptionsView.ShowViewCaption = true;
            this.gvHeader.ViewCaption = "Statistics Header";
            this.gcDensity.Dock = DockStyle.Top;
            this.gcDensity.Location = new Point(370, 0);
            this.gcDensity.MainView = this.gvDensity;
            this.gcDensity.Margin = new Padding(4, 0, 0, 0);
            this.gcDensity.Name = "gcDensity";
            this.gcDensity.Size = new Size(363, 220);
            this.gcDensity.TabIndex = 4;
            this.gcDensity.ViewCollection.AddRange(new BaseView[1] { this.gvDensity });
            this.gvDensity.GridControl = this.gcDensity;
            this.gvDensity.Name = "gvDensity";
            this.gvDensity.OptionsBehavior.Editable = false;
            this.gvDensity.OptionsView.ShowColumnHeaders = false;
            this.gvDensity.OptionsView.ShowGroupPanel = false;
            this.gvDensity.OptionsView.ShowIndicator = false;
            this.gvDensity.OptionsView.ShowViewCaption = true;
            this.gvDensity.ViewCaption = "Density Vector";
            this.tpMain.Controls.Add(this.tlpGeneral);
            this.tpMain.Margin = new Padding(0);
            this.tpMain.Name = "tpMain";
            this.tpMain.Padding = new Padding(8);
            this.tpMain.Size = new Size(749, 480);
            this.tpMain.Text = "General";
            this.tcMain.Dock = DockStyle.Fill;
            this.tcMain.Location = new Point(0, 0);
            this.tcMain.Margin = new Padding(0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedTabPage = this.tpMain;
            this.tcMain.Size = new Size(751, 513);
            this.tcMain.TabIndex = 1;
            this.tcMain.TabPages.AddRange(new XtraTabPage[2]
            {
        this.tpMain,
        this.tpDetails
            });
            this.tcMain.SelectedPageChanged += new TabPageChangedEventHandler(this.OnTabControlSelectedPageChanged);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tcMain);
            this.Margin = new Padding(0);
            this.Name = "SqlStatisticsView";
            this.Size = new Size(751, 513);
            this.tlpGeneral.ResumeLayout(false);
            this.tlpGeneral.PerformLayout();
            this.tlpGeneralTop.ResumeLayout(false);
            this.tlpGeneralTop.PerformLayout();
            ((ISupportInitialize)this.edName.Properties).EndInit();
            ((ISupportInitialize)this.edName).EndInit();
            ((ISupportInitialize)((PopupContainerEdit)this.edFilterExpression).Properties).EndInit();
            ((ISupportInitialize)this.edFilterExpression).EndInit();
            this.tlpSample.ResumeLayout(false);
            ((ISupportInitialize)this.cbSampleValue.Properties).EndInit();
            ((ISupportInitialize)this.cbSampleValue).EndInit();
            ((ISupportInitialize)this.cbSampleUnit.Properties).EndInit();
            ((ISupportInitialize)this.cbSampleUnit).EndInit();
            this.tlpGeneralOptions.ResumeLayout(false);
            ((ISupportInitialize)this.chkIncremental.Properties).EndInit();
            ((ISupportInitialize)this.chkIncremental).EndInit();
            ((ISupportInitialize)this.chkNoRecompute.Properties).EndInit();
            ((ISupportInitialize)this.chkNoRecompute).EndInit();
            this.tpDetails.ResumeLayout(false);
            this.tpDetails.PerformLayout();
            ((ISupportInitialize)this.gcHistogramData).EndInit();
            ((ISupportInitialize)this.gvHistogramData).EndInit();
            this.tlpHeaderAndDensity.ResumeLayout(false);
            ((ISupportInitialize)this.gcHeader).EndInit();
            ((ISupportInitialize)this.gvHeader).EndInit();
            ((ISupportInitialize)this.gcDensity).EndInit();
            ((ISupportInitialize)this.gvDensity).EndInit();
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            ((ISupportInitialize)this.tcMain).EndInit();
            this.tcMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the literal captions set in InitializeComponent with localized resource
        /// strings, so it must run after that method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyRes()
        {
            this.lbStatisticsColumns.Text = SqlObjectEditorsRes.SqlStatisticsView_lbStatisticsColumns_Text;
            this.lbSample.Text = SqlObjectEditorsRes.SqlStatisticsView_lbSample_Text;
            this.lbName.Text = SqlObjectEditorsRes.SqlStatisticsView_lbName_Text;
            this.lbFilterExpression.Text = SqlObjectEditorsRes.SqlStatisticsView_lbFilterExpression_Text;
            this.chkIncremental.Properties.Caption = SqlObjectEditorsRes.SqlStatisticsView_chkIncremental_Properties_Caption;
            this.chkNoRecompute.Properties.Caption = SqlObjectEditorsRes.SqlStatisticsView_chkNoRecompute_Properties_Caption;
            this.tpDetails.Text = SqlObjectEditorsRes.SqlStatisticsView_tpDetails_Text;
            this.tpMain.Text = SqlObjectEditorsRes.SqlStatisticsView_tpMain_Text;
            this.gvHeader.ViewCaption = SqlObjectEditorsRes.SqlStatisticsView_gvHeader_ViewCaption;
            this.gvDensity.ViewCaption = SqlObjectEditorsRes.SqlStatisticsView_gvDensity_ViewCaption;
            this.gvHistogramData.ViewCaption = SqlObjectEditorsRes.SqlStatisticsView_gvHistogramData_ViewCaption;
        }
    }
}
