using DevExpress.XtraBars;
using Devart.DbForge.SqlServer;

namespace SqlStatistics
{
    internal partial class SqlStatisticsListView
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gcStatistics;
        private DevExpress.XtraGrid.Views.Grid.GridView gvStatistics;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatistics;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnColumns;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNoRecompute;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNoIncremental;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLastUpdated;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheckEdit;
        protected new PopupMenu ContextMenu;
        protected BarManager ToolbarManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem biAdd;
        private BarButtonItem biDelete;

        private void InitializeComponent()
        {
            this.gcStatistics = new DevExpress.XtraGrid.GridControl();
            this.gvStatistics = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnStatistics = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnColumns = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNoRecompute = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnNoIncremental = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLastUpdated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ContextMenu = new DevExpress.XtraBars.PopupMenu();
            this.ToolbarManager = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.biAdd = new DevExpress.XtraBars.BarButtonItem();
            this.biDelete = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.gcStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarManager)).BeginInit();
            this.SuspendLayout();
            // 
            // gcStatistics
            // 
            this.gcStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcStatistics.Location = new System.Drawing.Point(0, 0);
            this.gcStatistics.MainView = this.gvStatistics;
            this.gcStatistics.Margin = new System.Windows.Forms.Padding(0);
            this.gcStatistics.Name = "gcStatistics";
            this.gcStatistics.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCheckEdit});
            this.gcStatistics.Size = new System.Drawing.Size(471, 253);
            this.gcStatistics.TabIndex = 1;
            this.gcStatistics.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvStatistics});
            // 
            // gvStatistics
            // 
            this.gvStatistics.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnStatistics,
            this.gridColumnName,
            this.gridColumnColumns,
            this.gridColumnNoRecompute,
            this.gridColumnNoIncremental,
            this.gridColumnLastUpdated});
            this.gvStatistics.GridControl = this.gcStatistics;
            this.gvStatistics.Name = "gvStatistics";
            this.gvStatistics.OptionsCustomization.AllowColumnMoving = false;
            this.gvStatistics.OptionsCustomization.AllowFilter = false;
            this.gvStatistics.OptionsCustomization.AllowGroup = false;
            this.gvStatistics.OptionsCustomization.AllowSort = false;
            this.gvStatistics.OptionsDetail.EnableMasterViewMode = false;
            this.gvStatistics.OptionsMenu.EnableColumnMenu = false;
            this.gvStatistics.OptionsMenu.EnableFooterMenu = false;
            this.gvStatistics.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvStatistics.OptionsNavigation.UseTabKey = false;
            this.gvStatistics.OptionsView.ShowGroupPanel = false;
            this.gvStatistics.OptionsView.ShowIndicator = false;
            this.gvStatistics.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvStatistics_ShowingEditor);
            this.gvStatistics.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvStatistics_FocusedRowChanged);
            this.gvStatistics.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvStatistics_CellValueChanging);
            this.gvStatistics.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvStatistics_KeyDown);
            // 
            // gridColumnStatistics
            // 
            this.gridColumnStatistics.Caption = "Statistics";
            this.gridColumnStatistics.Name = "gridColumnStatistics";
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.FieldName = "NameValue";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 0;
            // 
            // gridColumnColumns
            // 
            this.gridColumnColumns.Caption = "Columns";
            this.gridColumnColumns.FieldName = "ColumnsString";
            this.gridColumnColumns.Name = "gridColumnColumns";
            this.gridColumnColumns.Visible = true;
            this.gridColumnColumns.VisibleIndex = 1;
            // 
            // gridColumnNoRecompute
            // 
            this.gridColumnNoRecompute.Caption = "NORECOMPUTE";
            this.gridColumnNoRecompute.ColumnEdit = this.riCheckEdit;
            this.gridColumnNoRecompute.FieldName = "IsNoRecomputeValue";
            this.gridColumnNoRecompute.Name = "gridColumnNoRecompute";
            this.gridColumnNoRecompute.Visible = true;
            this.gridColumnNoRecompute.VisibleIndex = 2;
            // 
            // riCheckEdit
            // 
            this.riCheckEdit.AutoHeight = false;
            this.riCheckEdit.Caption = "Check";
            this.riCheckEdit.Name = "riCheckEdit";
            // 
            // gridColumnNoIncremental
            // 
            this.gridColumnNoIncremental.Caption = "INCREMENTAL";
            this.gridColumnNoIncremental.ColumnEdit = this.riCheckEdit;
            this.gridColumnNoIncremental.FieldName = "IsIncrementalValue";
            this.gridColumnNoIncremental.Name = "gridColumnNoIncremental";
            this.gridColumnNoIncremental.Visible = true;
            this.gridColumnNoIncremental.VisibleIndex = 3;
            // 
            // gridColumnLastUpdated
            // 
            this.gridColumnLastUpdated.Caption = "Last Updated";
            this.gridColumnLastUpdated.FieldName = "LastUpdatedValue";
            this.gridColumnLastUpdated.Name = "gridColumnLastUpdated";
            this.gridColumnLastUpdated.Visible = true;
            this.gridColumnLastUpdated.VisibleIndex = 4;
            // 
            // ContextMenu
            // 
            this.ContextMenu.Manager = this.ToolbarManager;
            this.ContextMenu.Name = "popupMenu";
            this.ContextMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu_BeforePopup);
            // 
            // ToolbarManager
            // 
            this.ToolbarManager.DockControls.Add(this.barDockControlTop);
            this.ToolbarManager.DockControls.Add(this.barDockControlBottom);
            this.ToolbarManager.DockControls.Add(this.barDockControlLeft);
            this.ToolbarManager.DockControls.Add(this.barDockControlRight);
            this.ToolbarManager.Form = this;
            this.ToolbarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.biAdd,
            this.biDelete});
            this.ToolbarManager.MaxItemId = 4;
            this.ToolbarManager.ShortcutItemClick += new DevExpress.XtraBars.ShortcutItemClickEventHandler(this.ToolbarManager_ShortcutItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(471, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 253);
            this.barDockControlBottom.Size = new System.Drawing.Size(471, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 253);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(471, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 253);
            // 
            // biAdd
            // 
            this.biAdd.Caption = "&New Statistics";
            this.biAdd.Id = 2;
            this.biAdd.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Insert));
            this.biAdd.Name = "biAdd";
            this.biAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAdd_ItemClick);
            // 
            // biDelete
            // 
            this.biDelete.Caption = "&Delete Statistics";
            this.biDelete.Id = 3;
            this.biDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
            this.biDelete.Name = "biDelete";
            this.biDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDelete_ItemClick);
            this.biDelete.Enabled = false;
            // 
            // SqlStatisticsListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcStatistics);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "SqlStatisticsListView";
            this.Size = new System.Drawing.Size(471, 253);
            ((System.ComponentModel.ISupportInitialize)(this.gcStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarManager)).EndInit();
            this.ResumeLayout(false);
        }

        private void InitializeResources()
        {
            this.gridColumnStatistics.Caption = SqlObjectEditorsRes.SqlStatisticsListView_gridColumnStatistics_Caption;
            this.gridColumnName.Caption = SqlObjectEditorsRes.SqlStatisticsListView_gridColumnName_Caption;
            this.gridColumnColumns.Caption = SqlObjectEditorsRes.SqlStatisticsListView_gridColumnColumns_Caption;
            this.gridColumnNoRecompute.Caption = SqlObjectEditorsRes.SqlStatisticsListView_gridColumnNoRecompute_Caption;
            this.riCheckEdit.Caption = SqlObjectEditorsRes.SqlStatisticsListView_riCheckEdit_Caption;
            this.gridColumnNoIncremental.Caption = SqlObjectEditorsRes.SqlStatisticsListView_gridColumnNoIncremental_Caption;
            this.gridColumnLastUpdated.Caption = SqlObjectEditorsRes.SqlStatisticsListView_gridColumnLastUpdated_Caption;
            this.biAdd.Caption = SqlObjectEditorsRes.SqlStatisticsListView_biAdd_Caption;
            this.biDelete.Caption = SqlObjectEditorsRes.SqlStatisticsListView_biDelete_Caption;
        }
    }
}
