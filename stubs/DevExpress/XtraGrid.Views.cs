// Stand-in for DevExpress XtraGrid views (not available here): ColumnView/GridView keep the columns, the focused row and the active
// cell editor of a GridControl's DataGridView and raise the row and cell events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Views read the GridControl's data source as an IList and size its DataGridView to the list
    /// count, plus one row when a new item row is shown. They raise focus, cell and validation
    /// events as the focused cell moves or an editor posts its value. A row handle is the list
    /// index itself, and GridControl.NewItemRowHandle stands for the new item row. An item added
    /// there stays pending until UpdateCurrentRow passes ValidateRow and ends it with EndNew.
    /// </summary>
    public enum ScrollVisibility { Never, Auto }

    /// <summary>
    /// Carries only the new handle, unlike DevExpress, whose FocusedRowChangedEventArgs also gives
    /// PrevFocusedRowHandle, so handlers here cannot read the row that lost the focus.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        public FocusedRowObjectChangedEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);

    /// <summary>
    /// Gives only the new column, unlike DevExpress, whose FocusedColumnChangedEventArgs also
    /// carries PrevFocusedColumn.
    /// </summary>
    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn focusedColumn) { FocusedColumn = focusedColumn; }
        public GridColumn FocusedColumn { get; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class ValidateRowEventArgs : EventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; } = "";
    }
    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance) { Graphics = graphics; Bounds = bounds; Appearance = appearance; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }

    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, string displayText)
            : base(graphics, bounds, appearance) { RowHandle = rowHandle; Column = column; DisplayText = displayText; Cell = new Grid.ViewInfo.GridCellInfo(column, rowHandle, bounds); }
        public object Cell { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public string DisplayText { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowObjectCustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, int rowHandle, object info) : base(graphics, bounds, appearance) { RowHandle = rowHandle; Info = info; }
        public int RowHandle { get; }
        public object Info { get; }
    }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl gridControl;
        public GridControl GridControl { get => gridControl; set { if (gridControl == value) return; gridControl = value; if (value != null) { if (value.MainView != this) value.MainView = this; Attach(value); } } }
        protected abstract void Attach(GridControl control);
        public string Name { get; set; }
        public string ViewCaption { get; set; }
        public void BeginInit() { }
        public virtual void EndInit() { }
        public virtual void BeginUpdate() { }
        public virtual void EndUpdate() { }
        internal virtual void LayoutChanged() { }
        public void Invalidate() => gridControl?.Grid.Invalidate();
        public event KeyEventHandler KeyDown;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseMove;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler GotFocus;
        protected void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        protected void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        protected void RaiseMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        protected void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
        protected void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        protected void RaiseGotFocus(EventArgs e) => GotFocus?.Invoke(this, e);
    }

    // Counts and rows by list index, for the callers that go through DataControllerCore.
    public class DataController
    {
        readonly ColumnView view;
        internal DataController(ColumnView view) { this.view = view; }
        /// <summary>
        /// Both counts give the whole list count in this stub, which has no filtering, whereas in
        /// DevExpress VisibleListSourceRowCount leaves out rows that a filter hides.
        /// </summary>
        public int ListSourceRowCount => view.DataRowCount;
        public int VisibleListSourceRowCount => view.DataRowCount;
        public object GetRowByListSourceIndex(int index) => view.GetRow(index);
    }

    public abstract class ColumnView : BaseView
    {
        IList list;
        int focusedRowHandle = GridControl.InvalidRowHandle, updates, lastCount, pendingNew = -1;   // pendingNew: list index of the item added through the new item row until the row is committed
        GridColumn focusedColumn;
        bool syncing, showing;
        // True while the view itself moves the DataGridView's current cell or shows an editor, whose side effects must not move the focus.
        protected bool Busy => syncing || showing || ActiveEditor != null;
        readonly Dictionary<GridColumn, RepositoryItem> defaultEdits = new Dictionary<GridColumn, RepositoryItem>();
        protected DataGridView Grid => GridControl?.Grid;

        protected ColumnView() { Columns = new GridColumnCollection(this); DataControllerCore = new DataController(this); }
        public GridColumnCollection Columns { get; }
        public DataController DataControllerCore { get; }
        public DataController DataController => DataControllerCore;
        public object Images { get; set; }
        public IList DataSource => list;
        public List<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        public BaseEdit ActiveEditor { get; private set; }
        internal int DataRowCount => list?.Count ?? 0;
        // The new item row (handle NewItemRowHandle) is the last DataGridView row; once a value is typed there the list gets a new item.
        protected virtual bool HasNewItemRow => false;
        bool NewRowShown => pendingNew < 0 && HasNewItemRow && list is IBindingList b && b.AllowNew;
        internal int ToHandle(int gridRow) => gridRow == pendingNew || gridRow >= DataRowCount ? GridControl.NewItemRowHandle : gridRow;
        int ToGridRow(int rowHandle) => rowHandle != GridControl.NewItemRowHandle ? (IsDataRow(rowHandle) ? rowHandle : -1) : pendingNew >= 0 ? pendingNew : NewRowShown ? DataRowCount : -1;
        public int RowCount => DataRowCount;
        internal Type ColumnType(GridColumn column) => PropertyOf(list != null && list.Count > 0 ? list[0] : null, column.FieldName)?.PropertyType
            ?? (list != null ? ListBindingHelper.GetListItemProperties(list).Find(column.FieldName, true)?.PropertyType : null) ?? typeof(object);
        internal RepositoryItem DefaultEdit(GridColumn column)
        {
            if (!defaultEdits.TryGetValue(column, out RepositoryItem item))
                defaultEdits[column] = item = ColumnType(column) == typeof(bool) ? (RepositoryItem)new RepositoryItemCheckEdit() : new RepositoryItemTextEdit();
            return item;
        }

        // Data access
        internal void OnDataSourceChanged()
        {
            if (list is IBindingList old) old.ListChanged -= OnListChanged;
            object source = GridControl?.DataSource;
            if (source is DataTable table) source = table.DefaultView;
            if (source is IListSource listSource) source = listSource.GetList();
            list = source as IList ?? (source as IEnumerable)?.Cast<object>().ToList();
            if (list is IBindingList bindingList) bindingList.ListChanged += OnListChanged;
            if (Columns.Count == 0 && source != null) (this as DevExpress.XtraGrid.Views.Grid.GridView)?.PopulateColumns();
            defaultEdits.Clear();
            LayoutChanged();
            RefreshData();
        }
        void OnListChanged(object sender, ListChangedEventArgs e) { if (updates == 0) RefreshData(); }
        public void RefreshData()
        {
            DataGridView grid = Grid;
            if (grid == null) return;
            int count = DataRowCount, rows = count + (NewRowShown ? 1 : 0);
            syncing = true;
            try { if (grid.Columns.Count > 0 && grid.RowCount != rows) { if (rows == 0) grid.Rows.Clear(); else grid.RowCount = rows; } }
            finally { syncing = false; }
            grid.Invalidate();
            if (count != lastCount) { lastCount = count; RowCountChanged?.Invoke(this, EventArgs.Empty); }
            if (ToGridRow(focusedRowHandle) < 0 && (count > 0 || focusedRowHandle != GridControl.InvalidRowHandle)) FocusedRowHandle = count > 0 ? Math.Min(Math.Max(focusedRowHandle, 0), count - 1) : GridControl.InvalidRowHandle;
        }
        void RefreshRow(int rowHandle) { int row = ToGridRow(rowHandle); if (row >= 0 && row < (Grid?.RowCount ?? 0)) Grid.InvalidateRow(row); }
        public override void BeginUpdate() => updates++;
        public override void EndUpdate() { if (--updates <= 0) { updates = 0; LayoutChanged(); RefreshData(); } }
        public void BeginSelection() => BeginUpdate();
        public void EndSelection() => EndUpdate();

        static PropertyDescriptor PropertyOf(object row, string fieldName) => row == null || string.IsNullOrEmpty(fieldName) ? null : TypeDescriptor.GetProperties(row).Find(fieldName, true);
        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < DataRowCount;
        public bool IsValidRowHandle(int rowHandle) => IsDataRow(rowHandle);
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        public int GetDataSourceRowIndex(int rowHandle) => rowHandle == GridControl.NewItemRowHandle ? pendingNew : IsDataRow(rowHandle) ? rowHandle : -1;
        public int GetFocusedDataSourceRowIndex() => GetDataSourceRowIndex(FocusedRowHandle);
        /// <summary>
        /// This stub never sorts or groups rows, so a handle is the list index itself. In
        /// DevExpress, handles follow the view's sorting and grouping, so a handle and its data
        /// source index can differ there.
        /// </summary>
        public int GetRowHandle(int dataSourceIndex) => dataSourceIndex >= 0 && dataSourceIndex < DataRowCount ? dataSourceIndex : GridControl.InvalidRowHandle;
        public object GetRow(int rowHandle) { int index = GetDataSourceRowIndex(rowHandle); return index >= 0 ? list[index] : null; }
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        public object GetRowCellValue(int rowHandle, string fieldName) { object row = GetRow(rowHandle); return PropertyOf(row, fieldName)?.GetValue(row); }
        internal string GetRowCellDisplayText(int rowHandle, GridColumn column) => column.RealColumnEdit.GetDisplayText(GetRowCellValue(rowHandle, column));
        public object GetFocusedValue() => GetRowCellValue(FocusedRowHandle, FocusedColumn);
        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName }, value);
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            object row = GetRow(rowHandle);
            PropertyDescriptor property = PropertyOf(row, column?.FieldName);
            if (property == null || property.IsReadOnly) return;
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (value == null || value is DBNull) value = row is DataRowView ? DBNull.Value : null;
            else if (!type.IsInstanceOfType(value))
                try { value = type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type); } catch (Exception) { return; }
            if (Equals(property.GetValue(row), value)) return;
            property.SetValue(row, value);
            RefreshRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }
        public int LocateByValue(string fieldName, object value) { for (int i = 0; i < DataRowCount; i++) if (Equals(GetRowCellValue(i, fieldName), value)) return i; return GridControl.InvalidRowHandle; }
        public int LocateByValue(int startRowHandle, GridColumn column, object value) { for (int i = Math.Max(0, startRowHandle); i < DataRowCount; i++) if (Equals(GetRowCellValue(i, column), value)) return i; return GridControl.InvalidRowHandle; }

        public virtual void DeleteRow(int rowHandle)
        {
            int index = GetDataSourceRowIndex(rowHandle);
            if (index < 0 || list.IsFixedSize || list.IsReadOnly) return;
            HideEditor();
            if (index == pendingNew) { pendingNew = -1; if (list is ICancelAddNew cancel) cancel.CancelNew(index); }
            if (index < list.Count && (rowHandle != GridControl.NewItemRowHandle || !(list is ICancelAddNew))) list.RemoveAt(index);
            RefreshData();
        }
        // Adds an item to the list for the new item row and raises InitNewRow for it.
        public virtual void AddNewRow()
        {
            if (!(list is IBindingList bindingList) || !bindingList.AllowNew || !UpdateCurrentRow()) return;
            bindingList.AddNew();
            pendingNew = list.Count - 1;
            RefreshData();
            FocusedRowHandle = GridControl.NewItemRowHandle;
            OnNewRow(GridControl.NewItemRowHandle);
        }
        protected virtual void OnNewRow(int rowHandle) { }

        // Focus
        public int FocusedRowHandle
        {
            get => focusedRowHandle;
            set
            {
                if (value != GridControl.InvalidRowHandle && ToGridRow(value) < 0) value = DataRowCount > 0 ? Math.Max(0, Math.Min(value, DataRowCount - 1)) : GridControl.InvalidRowHandle;
                if (value == focusedRowHandle) return;
                CloseEditor();
                if (ActiveEditor != null) return;
                if (pendingNew >= 0 && value != GridControl.NewItemRowHandle && !UpdateCurrentRow()) return;
                if (value == GridControl.NewItemRowHandle && ToGridRow(value) < 0) value = DataRowCount - 1;
                focusedRowHandle = value;
                SyncCurrentCell();
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(value));
                FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(value, GetRow(value)));
            }
        }
        public GridColumn FocusedColumn
        {
            get => focusedColumn;
            set { if (value == focusedColumn) return; CloseEditor(); if (ActiveEditor != null) return; focusedColumn = value; SyncCurrentCell(); FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(value)); }
        }
        void SyncCurrentCell()
        {
            DataGridView grid = Grid;
            if (grid == null || syncing || grid.Columns.Count == 0) return;
            syncing = true;
            try
            {
                int column = Math.Max(0, VisibleColumns.IndexOf(focusedColumn));
                int row = ToGridRow(focusedRowHandle);
                if (row >= 0 && row < grid.RowCount && column < grid.ColumnCount) grid.CurrentCell = grid[column, row];
                else if (focusedRowHandle < 0) grid.CurrentCell = null;
            }
            catch (Exception) { }
            finally { syncing = false; }
        }
        public int TopRowIndex { get => Grid?.FirstDisplayedScrollingRowIndex ?? 0; set { if (Grid != null && value >= 0 && value < Grid.RowCount) Grid.FirstDisplayedScrollingRowIndex = value; } }
        public void MoveLast() => FocusedRowHandle = DataRowCount - 1;
        public void SelectRow(int rowHandle) { if (IsDataRow(rowHandle) && Grid != null && rowHandle < Grid.RowCount) Grid.Rows[rowHandle].Selected = true; }

        // Cell editing: an editor of the column's repository item laid over the cell.
        internal void ShowEditor()
        {
            DataGridView grid = Grid;
            GridColumn column = FocusedColumn ?? VisibleColumns.FirstOrDefault();
            int row = ToGridRow(FocusedRowHandle), rowHandle = FocusedRowHandle;
            if (grid == null || ActiveEditor != null || column == null || row < 0 || !CanEdit(column)) return;
            var cancel = new CancelEventArgs();
            ShowingEditor?.Invoke(this, cancel);
            if (cancel.Cancel) return;
            focusedColumn = column;
            RepositoryItem item = RowCellEdit(rowHandle, column);
            BaseEdit editor = item.CreateEditor();
            editor.SetProperties(item);
            editor.EditValue = GetRowCellValue(FocusedRowHandle, column);
            editor.IsModified = false;
            int columnIndex = VisibleColumns.IndexOf(column);
            grid.FirstDisplayedScrollingRowIndex = Math.Min(grid.FirstDisplayedScrollingRowIndex < 0 ? 0 : grid.FirstDisplayedScrollingRowIndex, row);
            editor.Bounds = grid.GetCellDisplayRectangle(columnIndex, row, false);
            // A value typed or picked in the new item row adds its item at once (InitNewRow), as the grid does when the row's editing begins.
            editor.EditValueChanged += (s, e) =>
            {
                if (ActiveEditor == editor && rowHandle == GridControl.NewItemRowHandle && pendingNew < 0 && list is IBindingList bindingList)
                {
                    bindingList.AddNew();
                    pendingNew = list.Count - 1;
                    RefreshData();
                    OnNewRow(GridControl.NewItemRowHandle);
                }
                CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, editor.EditValue));
            };
            editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { CloseEditor(); grid.Focus(); } else if (e.KeyCode == Keys.Escape) { HideEditor(); grid.Focus(); } };
            // The focus leaving the editor closes it once the focus has moved: Mono leaves the editor before the clicked control takes the focus,
            // and taking the focused editor away then lost it (the first text typed into a box clicked from a cell went nowhere).
            editor.Leave += (s, e) => { if (grid.IsHandleCreated) grid.BeginInvoke((Action)(() => { if (ActiveEditor == editor) CloseEditor(); })); };
            ActiveEditor = editor;
            showing = true;
            try { grid.Controls.Add(editor); editor.Focus(); } finally { showing = false; }
        }
        internal virtual RepositoryItem RowCellEdit(int rowHandle, GridColumn column) => column.RealColumnEdit;
        protected virtual bool CanEdit(GridColumn column) => column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly;
        public bool PostEditor()
        {
            BaseEdit editor = ActiveEditor;
            if (editor == null || !editor.IsModified) return true;
            if (!editor.DoValidate()) return false;
            editor.IsModified = false;
            // A value the row refuses shows its error on the editor, which stays open with it and takes the focus back (to its inner box), as the grid does.
            try { SetRowCellValue(FocusedRowHandle, FocusedColumn, editor.EditValue); }
            catch (Exception ex) { editor.IsModified = true; editor.ErrorText = ex.Message; editor.BeginInvoke((Action)(() => editor.Controls[0].Focus())); return false; }
            if (editor.ErrorText.Length > 0) editor.ErrorText = "";
            return true;
        }
        public void CloseEditor() { if (PostEditor()) HideEditor(); }
        internal void HideEditor()
        {
            BaseEdit editor = ActiveEditor;
            if (editor == null) return;
            ActiveEditor = null;
            editor.Parent?.Controls.Remove(editor);
            editor.Dispose();
            SyncCurrentCell();
        }
        bool validatingRow;
        // Posts the editor's value, which stays open, and ends the row's editing.
        public virtual bool UpdateCurrentRow()
        {
            if (!PostEditor()) return false;
            // A ValidateRow handler that posts the row again is inside this call already.
            if (GetRow(FocusedRowHandle) == null || validatingRow) return true;
            var e = new ValidateRowEventArgs(FocusedRowHandle, GetRow(FocusedRowHandle));
            validatingRow = true;
            try { ValidateRow?.Invoke(this, e); }
            finally { validatingRow = false; }
            if (!e.Valid) { if (!string.IsNullOrEmpty(e.ErrorText)) MessageBox.Show(GridControl, e.ErrorText); return false; }
            (e.Row as IEditableObject)?.EndEdit();
            if (pendingNew < 0) return true;
            int index = pendingNew;
            pendingNew = -1;
            (list as ICancelAddNew)?.EndNew(index);
            RefreshData();
            FocusedRowHandle = index;
            return true;
        }

        internal int GetBestWidth(GridColumn column)
        {
            Font font = Grid?.Font ?? Control.DefaultFont;
            int width = TextRenderer.MeasureText(column.HeaderText ?? "", font).Width + 16;
            for (int i = 0; i < Math.Min(DataRowCount, 500); i++) width = Math.Max(width, TextRenderer.MeasureText(GetRowCellDisplayText(i, column) ?? "", font).Width + 10);
            return column.MaxWidth > 0 ? Math.Min(width, column.MaxWidth) : Math.Max(width, column.MinWidth);
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event ValidateRowEventHandler ValidateRow;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler RowCountChanged;
    }
}
