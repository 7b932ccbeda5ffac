/*
 * Edits a table's column list in a grid bound to a DbTableColumnsViewModel. The constructor fixes
 * the grid column keys as strings and registers captions, editors, images and width caps under
 * those keys. Menu commands, shortcuts, clipboard keys and drag-and-drop all follow one pattern:
 * convert the focused or hit row handle to a data source index, call the view model with that
 * index, then refocus the row handle at the column's new index. The data type combo is refilled
 * from the view model on binding, on object change and before each drop-down. Dragging passes from
 * mouse-down to mouse-move to drop, with a timer scrolling while the pointer is outside the rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Devart.DbForge.DbObjectModels;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.DbForge.DbObjects
{
    public partial class DbTableColumnsView : DbObjectCollectionView, IDbObjectSelectable
    {

        /// <summary>
        /// Order matters: InitializeComponent creates the bar and repository items that
        /// ApplyResources relabels, and InitializeColumns must set the key strings before the later
        /// calls use them as keys.
        /// </summary>
        public DbTableColumnsView()
        {
            InitializeComponent();
            ApplyResources();
            InitializeColumns();
            InitializeColumnCaptions();
            InitializeColumnEditors();
            InitializeImages();
            // Measures text with the grid control's Graphics, so it has to run after the grid
            // control exists.
            InitializeMaxColumnsWidth();
        }

        /// <summary>
        /// Выделить объект dbObject в представлении в гриде gridView для коллекции collectionViewModel
        /// </summary>
        public static void SelectDbObject(IDbObject dbObject, GridView gridView, DbObjectCollectionViewModel collectionViewModel)
        {
            // A column that is not yet created has no matching row, so focus is cleared rather
            // than searched for.
            if (dbObject.IsNotCreated)
            {
                gridView.FocusedRowHandle = GridControl.InvalidRowHandle;
                return;
            }
            // Matches by Name and stops at the first match; the list index i is turned into a row
            // handle with GetRowHandle because sorting or filtering can make grid order differ
            // from list order. With no match, focus and selection stay as they were.
            for (int i = 0; i < collectionViewModel.Items.Count; i++)
            {
                if (((DbObjectViewModel)collectionViewModel.Items[i]).DbObject.Name == dbObject.Name)
                {
                    // Groups the focus change and the row selection between BeginSelection and
                    // EndSelection.
                    gridView.BeginSelection();

                    int rowHandle = gridView.GetRowHandle(i);
                    gridView.FocusedRowHandle = rowHandle;
                    gridView.SelectRow(rowHandle);

                    gridView.EndSelection();
                    break;
                }
            }
        }

        public void Select(IDbObject dbObject)
        {
            SelectDbObject(dbObject, gvCollection, ViewModelDbTable);
        }

        /// <summary>
        /// Each of these properties looks the column up by its key string on every access, so they
        /// depend on InitializeColumns having run.
        /// </summary>
        protected GridColumn ColumnInstanceGridColumn
        {
            get { return gvCollection.Columns[ColumnInstanceGridColumnName]; }
        }

        protected GridColumn ColumnIsPrimaryGridColumn
        {
            get { return gvCollection.Columns[ColumnIsPrimaryGridColumnName]; }
        }

        protected GridColumn ColumnNameGridColumn
        {
            get { return gvCollection.Columns[ColumnNameGridColumnName]; }
        }

        protected GridColumn ColumnDataTypeGridColumn
        {
            get { return gvCollection.Columns[ColumnDataTypeGridColumnName]; }
        }

        protected GridColumn ColumnNotNullGridColumn
        {
            get { return gvCollection.Columns[ColumnNotNullGridColumnName]; }
        }

        protected GridColumn ColumnDefaultValueGridColumn
        {
            get { return gvCollection.Columns[ColumnDefaultValueGridColumnName]; }
        }

        protected GridColumn ColumnCommentGridColumn
        {
            get { return gvCollection.Columns[ColumnCommentGridColumnName]; }
        }

        protected string ColumnInstanceGridColumnName { get; private set; }
        protected string ColumnIsPrimaryGridColumnName { get; private set; }
        protected string ColumnNameGridColumnName { get; private set; }
        protected string ColumnDataTypeGridColumnName { get; private set; }
        protected string ColumnNotNullGridColumnName { get; private set; }
        protected string ColumnDefaultValueGridColumnName { get; private set; }
        protected string ColumnCommentGridColumnName { get; private set; }

        /// <summary>
        /// Hidden from designer serialization, so the value is never written into designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CommentColumnVisible
        {
            // Reads as false while the grid has no columns, which avoids looking up a column that
            // is not there yet.
            get { return gvCollection.Columns.Count > 0 && ColumnCommentGridColumn.Visible; }
            set
            {
                // Does nothing before the columns exist or when the value is already set, so
                // UpdateColumnsWidth runs only on a real change.
                if (gvCollection.Columns.Count == 0  || CommentColumnVisible == value)
                    return;

                ColumnCommentGridColumn.Visible = value;

                // Widths are recomputed so the remaining columns take up the space the comment
                // column gives or takes.
                UpdateColumnsWidth();
            }
        }

        protected DbTableColumnsViewModel ViewModelDbTable
        {
            // The cast holds because CreateViewModelInstance below creates a
            // DbTableColumnsViewModel.
            get { return (DbTableColumnsViewModel)ViewModel; }
        }

        public override void ValidateInput()
        {
            base.ValidateInput();

            // Column-level checks run after the base checks; the grid control is handed over
            // together with the validation callback.
            DbObjectView.ValidateInput(() => ViewModelDbTable.ValidateColumns(), gcCollection);
        }

        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new DbTableColumnsViewModel();
        }

        protected override void InitializeBinding()
        {
            base.InitializeBinding();

            // Fills the shared data type list for item index 0 once binding is in place.
            UpdateRepositoryItemTypeComboBox();
        }

        protected override void OnDbObjectChanged()
        {
            base.OnDbObjectChanged();

            // A different table object can offer different data types, so the shared list is
            // rebuilt.
            UpdateRepositoryItemTypeComboBox();
        }

        protected override System.Collections.Generic.List<string> GetColumnsToDisplay()
        {
            System.Collections.Generic.List<string> columnsCollection = base.GetColumnsToDisplay();
            // The instance key "DbObject" is not added, so only these six keys join the base list.
            columnsCollection.Add(ColumnIsPrimaryGridColumnName);
            columnsCollection.Add(ColumnNameGridColumnName);
            columnsCollection.Add(ColumnDataTypeGridColumnName);
            columnsCollection.Add(ColumnNotNullGridColumnName);
            columnsCollection.Add(ColumnDefaultValueGridColumnName);
            columnsCollection.Add(ColumnCommentGridColumnName);
            return columnsCollection;
        }

        private void InitializeColumns()
        {
            using (var instance = new DbColumnViewModel())
            {
                // These strings are the keys used by every Column*GridColumn property and by the
                // caption, editor, image and width tables.
                ColumnInstanceGridColumnName = "DbObject";
                ColumnIsPrimaryGridColumnName = "IsPrimary";
                ColumnNameGridColumnName = "Name";
                ColumnDataTypeGridColumnName = "DataType";
                ColumnNotNullGridColumnName = "NotNull";
                ColumnDefaultValueGridColumnName = "DefaultValue";
                ColumnCommentGridColumnName = "Comment";
            }
        }

        private void InitializeColumnCaptions()
        {
            // IsPrimary gets no caption; its header shows the primary key image instead, set in
            // UpdateGrid.
            ColumnCaptions.Add(ColumnNameGridColumnName, DbEditorsSR.ColumnViewName);
            ColumnCaptions.Add(ColumnDataTypeGridColumnName, DbEditorsSR.ColumnViewDataType);
            ColumnCaptions.Add(ColumnNotNullGridColumnName, DbEditorsSR.ColumnViewNotNull);
            ColumnCaptions.Add(ColumnDefaultValueGridColumnName, DbEditorsSR.ColumnViewDefault);
            ColumnCaptions.Add(ColumnCommentGridColumnName, DbEditorsSR.ColumnViewComment);
        }

        private void InitializeColumnEditors()
        {
            // Only data type and comment get custom editors: the riType combo and the riComment
            // memo popup.
            ColumnEditors.Add(ColumnDataTypeGridColumnName, riType);
            ColumnEditors.Add(ColumnCommentGridColumnName, riComment);
        }

        protected override void UpdateGrid()
        {
// ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (ServiceManager.Images != null)
            {
                // Image settings are applied before base.UpdateGrid runs.
                ColumnIsPrimaryGridColumn.ImageIndex = ServiceManager.Images.GetImageIndex(ImageName.PrimaryKey);
                ColumnIsPrimaryGridColumn.ImageAlignment = StringAlignment.Center;
                ColumnIsPrimaryGridColumn.OptionsColumn.ShowCaption = false;
            }

            base.UpdateGrid();
            // Limits find-panel search to the joined list "Name;DataType;DefaultValue;Comment", so
            // NotNull and IsPrimary values are not searched.
            gvCollection.OptionsFind.FindFilterColumns = string.Join(";",
                ColumnNameGridColumnName, ColumnDataTypeGridColumnName,
                ColumnDefaultValueGridColumnName, ColumnCommentGridColumnName);
        }

        protected override void UpdateNewItemRowPosition()
        {
            base.UpdateNewItemRowPosition();
            // Overrides the base setting: the new-item row appears at the bottom only when a table
            // object is loaded and the view model allows adding, otherwise it is hidden.
            gvCollection.OptionsView.NewItemRowPosition =
                (DbObject != null && ViewModelDbTable.AllowAddColumn())
                    ? NewItemRowPosition.Bottom
                    : NewItemRowPosition.None;
        }

        protected override bool IsCellEditable(string columnName, DbObjectViewModel itemViewModel)
        {
            // Each known column narrows the base result with its own flag from the item view
            // model; any other column keeps the base result unchanged.
            bool result = base.IsCellEditable(columnName, itemViewModel);
            var viewModel = (DbColumnViewModel)itemViewModel;
            if (columnName == ColumnNameGridColumnName)
            {
                result &= viewModel.IsNameEnabled;
            }
            else if (columnName == ColumnNotNullGridColumnName)
            {
                result &= viewModel.IsNotNullEnabled;
            }
            else if (columnName == ColumnIsPrimaryGridColumnName)
            {
                result &= viewModel.IsPrimaryEnabled;
            }
            else if (columnName == ColumnDataTypeGridColumnName)
            {
                result &= viewModel.IsDataTypeEnabled;
            }
            else if (columnName == ColumnDefaultValueGridColumnName)
            {
                result &= viewModel.IsDefaultValueEnabled;
            }
            else if (columnName == ColumnCommentGridColumnName)
            {
                result &= viewModel.IsCommentEnabled;
            }
            return result;
        }

        protected override void OnNewItemRowFocused()
        {
            base.OnNewItemRowFocused();
            // Tells other listeners that focus is on the new-item row, passing the whole table
            // view model rather than a column.
            ServiceManager.Events.GetEvent<DbObjectEditorColumnNewItemSelected>().Publish(ViewModel);
        }

        protected override void OnFocusedItemChanged(DbObjectViewModel itemViewModel)
        {
            base.OnFocusedItemChanged(itemViewModel);
            // The focused item is cast to DbColumnViewModel and published so other listeners
            // follow the selected column.
            ServiceManager.Events.GetEvent<DbObjectEditorSelectedColumnViewModelChanged>().Publish((DbColumnViewModel)itemViewModel);
        }

        protected override bool IsNewItemCellEditable(string columnName)
        {
            // In the new-item row only Name and DataType can be typed into; the base rule must
            // also allow it.
            return base.IsNewItemCellEditable(columnName) && (columnName == ColumnNameGridColumnName || columnName == ColumnDataTypeGridColumnName);
        }

        private void InitializeImages()
        {
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (ServiceManager.Images == null)
            {
                // Without the image service, neither header images nor menu icons are set.
                return;
            }
            // The registered header image uses the Bluish variant, while UpdateGrid sets the
            // column's ImageIndex from the plain variant.
            ColumnImages.Add(ColumnIsPrimaryGridColumnName, ServiceManager.Images.GetImageIndex(ImageName.PrimaryKey, SkinColors.Bluish));

            biNewColumn.ImageIndex = ServiceManager.Images.GetImageIndex(ImageName.Add);
            biInsertColumn.ImageIndex = ServiceManager.Images.GetImageIndex(ImageName.InsertBefore);
            biFindColumn.ImageIndex = ServiceManager.Images.GetImageIndex(ImageName.Find);
            biMoveUp.ImageIndex = ServiceManager.Images.GetImageIndex(ImageName.MoveUp);
            biMoveDown.ImageIndex = ServiceManager.Images.GetImageIndex(ImageName.MoveDown);
            biDelete.ImageIndex = ServiceManager.Images.GetImageIndex(ImageName.Trash);
        }
        private void UpdateRepositoryItemTypeComboBox(int dataTypeIndex = 0, ComboBoxItemCollection types = null)
        {
            // A negative index, such as one for a row with no data behind it, leaves the current
            // list as it is.
            if (dataTypeIndex < 0)
            {
                return;
            }
            // With no collection given, the shared riType list is rebuilt; a collection from an
            // open editor changes only that editor's list.
            ComboBoxItemCollection typesCollection = types ?? riType.Items;
            // Clear comes before AddRange, so the list holds only the types the view model returns
            // for this item index.
            typesCollection.Clear();
            typesCollection.AddRange(ViewModelDbTable.GetAvailableColumnDataTypes(dataTypeIndex).ToArray());
        }

        private void InitializeMaxColumnsWidth()
        {
            // The Graphics is disposed at the end of the using block, once all four widths are
            // measured.
            using (Graphics graphics = gcCollection.CreateGraphics())
            {
                // Each cap is the pixel width of a sample text in the focused-cell font, so the
                // cap follows the font.
                MaxColumnsWidth[ColumnNameGridColumnName] =
                    DevExpress.Utils.Text.TextUtils.GetStringSize(graphics, "AdventureWorks2014.Purchasing.Vendor.PurchasingWebServiceURL", gvCollection.Appearance.FocusedCell.Font).Width;
                MaxColumnsWidth[ColumnDataTypeGridColumnName] =
                    DevExpress.Utils.Text.TextUtils.GetStringSize(graphics, "XML(CONTENT Production.ProductDescriptionSchemaCollection)", gvCollection.Appearance.FocusedCell.Font).Width;
                MaxColumnsWidth[ColumnDefaultValueGridColumnName] =
                    DevExpress.Utils.Text.TextUtils.GetStringSize(graphics, "(GETDATE())", gvCollection.Appearance.FocusedCell.Font).Width;
                MaxColumnsWidth[ColumnCommentGridColumnName] =
                    DevExpress.Utils.Text.TextUtils.GetStringSize(graphics, "Primary key. Foreign key to ProductModel.ProductModelID. ", gvCollection.Appearance.FocusedCell.Font).Width;
            }
        }

        protected override void InitializeNewItem(DbObjectViewModel itemViewModel)
        {
            base.InitializeNewItem(itemViewModel);

            // The view model sets up the new column before it is added to the table.
            ViewModelDbTable.InitializeViewModel((DbColumnViewModel)itemViewModel);
        }

        protected override void PopulateNewItem(DbObjectViewModel itemViewModel)
        {
            base.PopulateNewItem(itemViewModel);

            // This is where the finished new item is added to the table's column list through the
            // view model.
            ViewModelDbTable.AddColumn((DbColumnViewModel)itemViewModel);
        }

        private void biNewColumn_ItemClick(object sender, ItemClickEventArgs e)
        {
            // PostEditor and UpdateCurrentRow commit the new row at once, so it is not left
            // pending in the editor.
            gvCollection.AddNewRow();
            gvCollection.PostEditor();
            gvCollection.UpdateCurrentRow();
        }

        private void biInsertColumn_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Commits pending edits first, so the index below comes from saved rows.
            gvCollection.UpdateCurrentRow();
            // Inserts before the focused data row; if focus is not on a data row, for example the
            // new-item row, the index equals the visible row count and the column goes at the end.
            // For a focused row at index 3, the new column takes index 3, the old one moves to 4,
            // and focus goes to the new one.
            int insertedIndex = gvCollection.IsDataRow(gvCollection.FocusedRowHandle)
                ? gvCollection.GetDataSourceRowIndex(gvCollection.FocusedRowHandle)
                : gvCollection.DataControllerCore.VisibleListSourceRowCount;
            ViewModelDbTable.InsertColumn(insertedIndex);
            gvCollection.FocusedRowHandle = gvCollection.GetRowHandle(insertedIndex);
        }

        private void biFindColumn_ItemClick(object sender, ItemClickEventArgs e)
        {
            gvCollection.ShowFindPanel();
        }

        private void biMoveUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The index is read before the move; afterwards the column sits one place higher, so
            // index 4 becomes 3 and focus follows it.
            int sourceRowIndex = gvCollection.GetDataSourceRowIndex(gvCollection.FocusedRowHandle);
            gvCollection.BeginSelection();
            // The finally block makes sure EndSelection runs even if MoveUp throws.
            try
            {
                ViewModelDbTable.MoveUp(sourceRowIndex);
            }
            finally
            {
                gvCollection.EndSelection();
            }
            gvCollection.FocusedRowHandle = gvCollection.GetRowHandle(sourceRowIndex - 1);
        }

        private void biMoveDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            int sourceRowIndex = gvCollection.GetDataSourceRowIndex(gvCollection.FocusedRowHandle);
            // Same pattern as moving up, without selection batching: index 2 becomes 3 and focus
            // follows.
            ViewModelDbTable.MoveDown(sourceRowIndex);
            gvCollection.FocusedRowHandle = gvCollection.GetRowHandle(sourceRowIndex + 1);
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Closes any open cell editor before the column is removed.
            gvCollection.CloseEditor();
            ViewModelDbTable.RemoveColumn(gvCollection.GetDataSourceRowIndex(gvCollection.FocusedRowHandle));
            // Called directly because the focused handle can stay the same while a different
            // column now fills that row.
            OnFocusedRowChanged(gvCollection.FocusedRowHandle);
        }

        protected override void UpdatePopupMenuButtons()
        {
            base.UpdatePopupMenuButtons();
            // For the new-item row this index can be negative; the view model's Allow methods
            // decide what that means.
            int currentIndex = gvCollection.GetDataSourceRowIndex(gvCollection.FocusedRowHandle);
            biNewColumn.Enabled = ViewModelDbTable.AllowAddColumn();
            biInsertColumn.Enabled = ViewModelDbTable.AllowInsertColumn();
            // Find is disabled while the find panel is already shown.
            biFindColumn.Enabled = !gvCollection.IsFindPanelVisible;
            biDelete.Enabled = ViewModelDbTable.AllowRemoveColumn(currentIndex);
            biMoveUp.Enabled = ViewModelDbTable.AllowMoveUp(currentIndex);
            biMoveDown.Enabled = ViewModelDbTable.AllowMoveDown(currentIndex);
        }

        /// <summary>
        /// Hit info of a left press on a movable row; null means no drag is pending.
        /// </summary>
        private GridHitInfo _gridDownClickInfo;
        protected override void OnGridViewMouseDown(object sender, MouseEventArgs e)
        {
            base.OnGridViewMouseDown(sender, e);
            GridView grid = sender as GridView;
            // Cleared on every press, so only the latest press can start a drag.
            _gridDownClickInfo = null;
            GridHitInfo hitInfo = grid.CalcHitInfo(new Point(e.X, e.Y));
            // A press with any modifier key held never starts a drag.
            if (ModifierKeys != Keys.None)
                return;
            int sourceIndex = grid.GetDataSourceRowIndex(hitInfo.RowHandle);
            // Rows that can move neither up nor down are not draggable.
            if(!ViewModelDbTable.AllowMoveUp(sourceIndex) && !ViewModelDbTable.AllowMoveDown(sourceIndex))
                return;
            if (e.Button == MouseButtons.Left && hitInfo.InRow && hitInfo.RowHandle != GridControl.InvalidRowHandle)
            {
                _gridDownClickInfo = hitInfo;
            }
        }

        protected override void OnGridViewMouseMove(object sender, MouseEventArgs e)
        {
            base.OnGridViewMouseMove(sender, e);
            GridView grid = sender as GridView;
            if (e.Button == MouseButtons.Left && _gridDownClickInfo != null)
            {
                Size dragSize = SystemInformation.DragSize;
                // A rectangle of the system drag size centred on the press point; for a 4x4 size
                // and a press at (100,50) it spans (98,48) to (102,52), and the drag starts only
                // once the pointer leaves it.
                Rectangle dragRect = new Rectangle(
                    new Point(_gridDownClickInfo.HitPoint.X - dragSize.Width / 2,
                        _gridDownClickInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

                if (!dragRect.Contains(new Point(e.X, e.Y)))
                {
                    // DoDragDrop returns only when the drag ends; the payload is the GridHitInfo
                    // itself, which the drag-over and drop handlers read back.
                    grid.GridControl.DoDragDrop(_gridDownClickInfo, DragDropEffects.All);
                    _gridDownClickInfo = null;
                }
            }
        }

        protected override void OnGridControlQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            base.OnGridControlQueryContinueDrag(sender, e);
            bool isContinueDrag = e.Action == DragAction.Continue;
            // The scroll timer runs only while the drag continues and stops on drop or cancel.
            _gridDragTimer.Enabled = isContinueDrag;
        }

        protected override void OnGridControlDragOver(object sender, DragEventArgs e)
        {
            base.OnGridControlDragOver(sender, e);
            if (e.Data.GetDataPresent(typeof(GridHitInfo)))
            {
                GridHitInfo srcHit = e.Data.GetData(typeof(GridHitInfo)) as GridHitInfo;
                if (srcHit == null)
                    return;
                var grid = sender as GridControl;
                GridHitInfo targetHit = (grid.MainView as GridView).CalcHitInfo(grid.PointToClient(new Point(e.X, e.Y)));
                // Move is offered only over a valid row other than the source row; anywhere else
                // the drop is refused.
                if(targetHit.InRow && targetHit.RowHandle != srcHit.RowHandle && targetHit.RowHandle != GridControl.InvalidRowHandle)
                    e.Effect = DragDropEffects.Move;
                else 
                    e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnGridControlDragDrop(object sender, DragEventArgs e)
        {
            base.OnGridControlDragDrop(sender, e);
            GridControl grid = sender as GridControl;
            GridView view = grid.MainView as GridView;

            GridHitInfo srcHit = e.Data.GetData(typeof(GridHitInfo)) as GridHitInfo;
            GridHitInfo targetHit = view.CalcHitInfo(grid.PointToClient(new Point(e.X, e.Y)));

            int srcGridIndex = srcHit.RowHandle;
            int targetGridIndex = targetHit.RowHandle;
            // Both row handles are turned into data source indices before the view model moves the
            // column.
            ViewModelDbTable.MoveColumn(gvCollection.GetDataSourceRowIndex(srcGridIndex), gvCollection.GetDataSourceRowIndex(targetGridIndex));
            // Focus goes to the target handle, where the moved column now lies.
            gvCollection.FocusedRowHandle = targetGridIndex;
        }

        private void _gridDragTimer_Tick(object sender, EventArgs e)
        {
            // The mouse position is read on each tick, so scrolling follows the pointer while it
            // stays outside the rows area.
            Point pt = gcCollection.PointToClient(Control.MousePosition);
            int offset = 0;
            int index = 0;
            int topBorder = gvCollection.ViewInfo.ViewRects.Rows.Top;
            int bottomBorder = gvCollection.ViewInfo.ViewRects.Rows.Bottom;
            if (pt.Y < topBorder)
            {
                index = -1;
                // C# integer division truncates toward zero: 65 px above the top gives -65/30 =
                // -2, plus -1 = -3 rows; within the first 30 px the step is -1.
                offset = (pt.Y - topBorder) / 30 + index;
            }
            else if (pt.Y > bottomBorder)
            {
                index = 1;
                // 20 px below the bottom gives 20/30 = 0 plus 1 = 1 row; 75 px gives 2 + 1 = 3.
                offset = (pt.Y - bottomBorder) / 30 + index;
            }
            else
                return;
            // The comparison binds to TopRowIndex + index, so the base is the count of row infos
            // when that sum is positive and 0 otherwise.
            int topRowIndex = gvCollection.TopRowIndex + index > 0 ? gvCollection.ViewInfo.RowsInfo.Count : 0;
            // The offset shrinks toward zero one row at a time until base plus offset is a valid
            // row handle; the first valid offset scrolls, and if none is valid nothing scrolls.
            while (Math.Abs(offset) > 0)
            {
                if (gvCollection.IsValidRowHandle(topRowIndex + offset))
                {
                    gvCollection.TopRowIndex += offset;
                    return;
                }
                offset -= index;
            }
        }
        
        protected override void OnGridViewKeyDown(object sender, KeyEventArgs e)
        {
            base.OnGridViewKeyDown(sender, e);
            int currentIndex = gvCollection.GetDataSourceRowIndex(gvCollection.FocusedRowHandle);
            bool editorIsNotActive = gvCollection.ActiveEditor == null;
            // True only while an editor is open in the new-item row.
            bool newItemInEdit = gvCollection.ActiveEditor != null && gvCollection.IsNewItemRow(gvCollection.FocusedRowHandle);
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // A plain Enter while typing in the new-item row commits the row instead of
                    // only leaving the cell.
                    if ((e.Modifiers == Keys.None) && newItemInEdit)
                    {
                        gvCollection.PostEditor();
                        gvCollection.UpdateCurrentRow();
                        e.Handled = true;
                        return;
                    }
                    break;
                case Keys.X:
                    // Clipboard keys act on columns only when no cell editor is open, so text
                    // editing keeps its normal cut, copy and paste.
                    if (editorIsNotActive && e.Modifiers == Keys.Control)
                    {
                        // Both flags are set only when the view model reports success; otherwise
                        // the key goes on to the grid.
                        e.Handled |= e.SuppressKeyPress |= ViewModelDbTable.CutColumn(currentIndex);
                        return;
                    }
                    break;
                case Keys.C:
                    if (editorIsNotActive && e.Modifiers == Keys.Control)
                    {
                        e.Handled |= e.SuppressKeyPress |= ViewModelDbTable.CopyColumnToClipboard(currentIndex);
                        return;
                    }
                    break;
                case Keys.V:
                    if (editorIsNotActive && e.Modifiers == Keys.Control)
                    {
                        e.Handled |= e.SuppressKeyPress |= PasteColumnFromClipboard(currentIndex);
                        return;
                    }
                    break;
                case Keys.Insert:
                    // Ctrl+Insert copies and Shift+Insert pastes, matching Ctrl+C and Ctrl+V.
                    if (editorIsNotActive && e.Modifiers == Keys.Control)
                    {
                        e.Handled |= e.SuppressKeyPress |= ViewModelDbTable.CopyColumnToClipboard(currentIndex);
                        return;
                    }
                    if (editorIsNotActive && e.Modifiers == Keys.Shift)
                    {
                        e.Handled |= e.SuppressKeyPress |= PasteColumnFromClipboard(currentIndex);
                        return;
                    }
                    break;
                default:
                    // Looks for a menu item whose shortcut equals the full key data, for example
                    // Control|Up for moving up, modifiers included.
                    BarItem itemToClick = barManager.Items.Cast<BarItem>().FirstOrDefault(barItem => barItem.ItemShortcut != null && barItem.ItemShortcut.Key == e.KeyData);
                    if (itemToClick != null)
                    {
                        // Enabled states are refreshed before the click so they match the current
                        // focus.
                        UpdatePopupMenuButtons();
                        itemToClick.PerformClick();
                    }
                    break;
            }
        }

        private bool PasteColumnFromClipboard(int currentIndex)
        {
            // Pastes after the focused data row (index 2 becomes 3); with no data row focused, the
            // paste goes after the last row.
            currentIndex = gvCollection.IsDataRow(gvCollection.FocusedRowHandle) ? currentIndex + 1 : gvCollection.DataControllerCore.ListSourceRowCount;
            bool result = ViewModelDbTable.PasteColumnFromClipboard(currentIndex);
            if (result)
            {
                // Focus moves to the pasted column only if the paste succeeded.
                gvCollection.FocusedRowHandle = gvCollection.GetRowHandle(currentIndex);
            }
            return result;
        }

        private void riType_QueryPopUp(object sender, CancelEventArgs e)
        {
            // The list is rebuilt for the focused row each time before the drop-down opens; sender
            // is the open ComboBoxEdit, so only that editor's items change.
            int controlIndex = gvCollection.GetFocusedDataSourceRowIndex();
            ComboBoxItemCollection collection = ((ComboBoxEdit)sender).Properties.Items;
            UpdateRepositoryItemTypeComboBox(controlIndex, collection);
        }
    }
}
