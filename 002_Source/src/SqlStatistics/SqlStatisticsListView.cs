/*
 * Shows a table's statistics as an editable grid bound to the Items of a
 * StatisticsCollectionViewModel, with New and Delete commands on a context menu and on Insert and
 * Ctrl+Delete shortcuts. The constructor builds the controls, localized captions, menu images and
 * column widths, and InitializeBinding attaches the grid to Items. Moving row focus publishes the
 * focused statistics view model, or the owning database object when no data row is focused. The
 * view model's CanAddStatistics and CanRemoveStatisticsAt checks decide which commands are enabled
 * and which cells are editable; they are re-checked before the menu opens and on each key press in
 * the grid.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.Shell;
using StatisticsViews;
using ExternalModels;
using ExternalPayloadEvents;
using DbObjectPlainEvents;

namespace SqlStatistics
{
    internal partial class SqlStatisticsListView : Devart.DbForge.DbObjects.DbObjectView, IDbObjectSelectable
    {
        public SqlStatisticsListView()
        {
            // InitializeResources replaces the captions that InitializeComponent set, and
            // InitializeColumns measures widths afterwards, so the widths are based on the final
            // captions.
            InitializeComponent();
            InitializeResources();
            InitializeControls();
            InitializeColumns();
        }

        #region Internal Properties

        private StatisticsCollectionViewModel ViewModelInt
        {
            get { return (StatisticsCollectionViewModel)base.ViewModel; }
        }

        #endregion

        #region IDbObjectSelectable Members

        public void Select(IDbObject dbObject)
        {
            // For a statistics object that is not yet created, a new entry is added and the last
            // grid row is focused instead of searching the grid.
            if (dbObject.IsNotCreated)
            {
                ViewModelInt.AddStatistics();
                gvStatistics.MoveLast();
                return;
            }
            DbTableColumnsView.SelectDbObject(dbObject, gvStatistics, ViewModelInt);
        }

        #endregion

        public override void ValidateInput()
        {
            base.ValidateInput();
            // Items are checked in order. On the first MessageException, that row and the grid get
            // focus before the exception is rethrown, so the caller still sees the failure.
            for (int i = 0; i < ViewModelInt.Items.Count; i++)
            {
                StatisticsViewModel item = (StatisticsViewModel)ViewModelInt.Items[i];
                try
                {
                    item.ValidateColumns();
                }
                catch (MessageException)
                {
                    gvStatistics.FocusedRowHandle = gvStatistics.GetRowHandle(i);
                    gcStatistics.Focus();
                    throw;
                }
            }
        }

        #region Implementation

        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new StatisticsCollectionViewModel();
        }

        protected override void InitializeBinding()
        {
            base.InitializeBinding();
            gcStatistics.DataSource = ViewModelInt.Items;
        }

        private void InitializeControls()
        {
            // In the designer this step is skipped, so the ServiceManager images and the menu
            // wiring run only at runtime.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }
            ToolbarManager.Images = ServiceManager.Images.ImageList;
            biAdd.ImageIndex = ServiceManager.Images.GetImageIndex(2420);
            biDelete.ImageIndex = ServiceManager.Images.GetImageIndex(8);
            ToolbarManager.SetPopupContextMenu(gcStatistics, ContextMenu);
            ContextMenu.ItemLinks.Add(biAdd);
            ContextMenu.ItemLinks.Add(biDelete);
        }

        private void InitializeColumns()
        {
            // ForceInitialize makes the grid initialize now, so GetBestWidth can measure before
            // the control is shown.
            gcStatistics.ForceInitialize();
            // Setting MinWidth and MaxWidth equal to Width fixes these columns at their best
            // width. Last Updated gets twice its best width, so a best width of 60 gives a fixed
            // 120. BestFitColumns then sizes the columns that are not fixed.
            gridColumnNoIncremental.MinWidth = gridColumnNoIncremental.MaxWidth = gridColumnNoIncremental.Width = gridColumnNoIncremental.GetBestWidth();
            gridColumnNoRecompute.MinWidth = gridColumnNoRecompute.MaxWidth = gridColumnNoRecompute.Width = gridColumnNoRecompute.GetBestWidth();
            gridColumnLastUpdated.MinWidth = gridColumnLastUpdated.MaxWidth = gridColumnLastUpdated.Width = gridColumnLastUpdated.GetBestWidth() * 2;
            gvStatistics.BestFitColumns();
        }

        private void gvStatistics_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // A data row's handle is mapped to its data-source index to find the
            // StatisticsViewModel to publish. Any other handle publishes the table's DbObject
            // instead.
            if (gvStatistics.IsDataRow(e.FocusedRowHandle))
            {
                var statistics = ((StatisticsViewModel)ViewModelInt.Items[gvStatistics.GetDataSourceRowIndex(e.FocusedRowHandle)]);
                ServiceManager.Events.GetEvent<ExternalPayloadEvent>().Publish(statistics);
            }
            else
            {
                ServiceManager.Events.GetEvent<DbObjectEvent>().Publish(base.ViewModel.DbObject);
            }
        }

        private void biAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            ViewModelInt.AddStatistics();
            gvStatistics.MoveLast();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The index is computed before the handle is checked, but it is used only when the
            // handle is a data row.
            var rowIndex = gvStatistics.GetDataSourceRowIndex(gvStatistics.FocusedRowHandle);
            if (gvStatistics.IsDataRow(gvStatistics.FocusedRowHandle) && ViewModelInt.CanRemoveStatisticsAt(rowIndex))
            {
                ViewModelInt.RemoveStatisticsAt(rowIndex);
            }
        }

        private void popupMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            UpdateCtxMenuItems();
        }

        private void gvStatistics_KeyDown(object sender, KeyEventArgs e)
        {
            UpdateCtxMenuItems();
        }

        private void UpdateCtxMenuItems()
        {
            int rowIndex = gvStatistics.GetDataSourceRowIndex(gvStatistics.FocusedRowHandle);

            biAdd.Enabled = ViewModelInt.CanAddStatistics();
            biDelete.Enabled = gvStatistics.IsDataRow(gvStatistics.FocusedRowHandle)
                               && ViewModelInt.CanRemoveStatisticsAt(rowIndex);
        }

        private void gvStatistics_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Editing is allowed only on rows the view model would let you remove. For example, a
            // row that passes CanRemoveStatisticsAt but has IsIncrementalEnabled false can still
            // edit NORECOMPUTE but not INCREMENTAL.
            int rowIndex = gvStatistics.GetDataSourceRowIndex(gvStatistics.FocusedRowHandle);
            e.Cancel = !ViewModelInt.CanRemoveStatisticsAt(rowIndex);
            if (!e.Cancel && gvStatistics.FocusedColumn == gridColumnNoIncremental)
            {
                e.Cancel = !((StatisticsViewModel)ViewModelInt.Items[rowIndex]).IsIncrementalEnabled;
            }
        }

        private void ToolbarManager_ShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
        {
            // A shortcut goes ahead only if its item is enabled, is not hidden with Never, and
            // keyboard focus is on the grid control itself. Otherwise Insert or Ctrl+Delete
            // pressed elsewhere is cancelled.
            e.Cancel = !(e.Item.Enabled && e.Item.Visibility != BarItemVisibility.Never
                              && (Control.FromHandle(Devart.Common.UnsafeNativeMethods.GetFocus()) == gcStatistics));
        }

        private void gvStatistics_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // For bool cells the new value is written while it changes, so a checkbox toggle
            // reaches the row at once rather than when the editor closes.
            if (e.Column.ColumnType == typeof(bool))
            {
                gvStatistics.SetRowCellValue(e.RowHandle, e.Column, e.Value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
