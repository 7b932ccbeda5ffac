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
    public enum ScrollVisibility { Never, Always, Auto }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        public FocusedRowObjectChangedEventArgs(int focusedRowHandle, object row) { FocusedRowHandle = focusedRowHandle; Row = row; }
        public int FocusedRowHandle { get; }
        public object Row { get; }
    }
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) { PrevFocusedColumn = prevFocusedColumn; FocusedColumn = focusedColumn; }
        public GridColumn PrevFocusedColumn { get; }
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

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; } = "";
    }
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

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
        public RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
            : base(graphics, bounds, appearance) { RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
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

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
        public object Value { get; internal set; }
        public int ListSourceRowIndex { get; internal set; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl gridControl;
        public GridControl GridControl { get => gridControl; set { if (gridControl == value) return; gridControl = value; if (value != null) { if (value.MainView != this) value.MainView = this; Attach(value); } } }
        protected abstract void Attach(GridControl control);
        public string Name { get; set; }
        public string ViewCaption { get; set; }
        public bool IsFocusedView => gridControl != null && gridControl.ContainsFocus;
        public void BeginInit() { }
        public virtual void EndInit() { }
        public virtual void BeginUpdate() { }
        public virtual void EndUpdate() { }
        public virtual void LayoutChanged() { }
        public void Invalidate() => gridControl?.Grid.Invalidate();
        public event KeyEventHandler KeyDown;
        public event MouseEventHandler MouseDown;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler GotFocus;
        protected void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        protected void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        protected void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
        protected void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        protected void RaiseGotFocus(EventArgs e) => GotFocus?.Invoke(this, e);
    }

    // Counts and rows by list index, for the callers that go through DataControllerCore.
    public class DataController
    {
        readonly ColumnView view;
        internal DataController(ColumnView view) { this.view = view; }
        public int ListSourceRowCount => view.DataRowCount;
        public int VisibleListSourceRowCount => view.DataRowCount;
        public object GetRowByListSourceIndex(int index) => view.GetRow(index);
        public int GetListSourceRowIndex(int rowHandle) => view.GetDataSourceRowIndex(rowHandle);
    }

    public abstract class ColumnView : BaseView
    {
        IList list;
        int focusedRowHandle = GridControl.InvalidRowHandle, updates;
        GridColumn focusedColumn;
        bool syncing;
        readonly Dictionary<GridColumn, RepositoryItem> defaultEdits = new Dictionary<GridColumn, RepositoryItem>();
        protected DataGridView Grid => GridControl?.Grid;

        protected ColumnView() { Columns = new GridColumnCollection(this); DataControllerCore = new DataController(this); }
        public GridColumnCollection Columns { get; }
        public DataController DataControllerCore { get; }
        public IList DataSource => list;
        public List<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        public GridColumn GetVisibleColumn(int index) { var v = VisibleColumns; return index >= 0 && index < v.Count ? v[index] : null; }
        public BaseEdit ActiveEditor { get; private set; }
        public bool IsEditing => ActiveEditor != null;
        public object EditingValue { get => ActiveEditor?.EditValue; set { if (ActiveEditor != null) ActiveEditor.EditValue = value; } }
        public int DataRowCount => list?.Count ?? 0;
        public int RowCount => DataRowCount;
        internal RepositoryItem DefaultEdit(GridColumn column)
        {
            if (!defaultEdits.TryGetValue(column, out RepositoryItem item))
                defaultEdits[column] = item = PropertyOf(list != null && list.Count > 0 ? list[0] : null, column.FieldName)?.PropertyType == typeof(bool) ? (RepositoryItem)new RepositoryItemCheckEdit() : new RepositoryItemTextEdit();
            return item;
        }

        // Data access
        internal void OnDataSourceChanged()
        {
            if (list is IBindingList old) old.ListChanged -= OnListChanged;
            object source = GridControl?.DataSource;
            if (source is DataSet set) source = set.Tables.Count > 0 ? set.Tables[string.IsNullOrEmpty(GridControl.DataMember) ? set.Tables[0].TableName : GridControl.DataMember] : null;
            if (source is DataTable table) source = table.DefaultView;
            if (source is IListSource listSource) source = listSource.GetList();
            list = source as IList ?? (source as IEnumerable)?.Cast<object>().ToList();
            if (list is IBindingList bindingList) bindingList.ListChanged += OnListChanged;
            defaultEdits.Clear();
            LayoutChanged();
            RefreshData();
        }
        void OnListChanged(object sender, ListChangedEventArgs e) { if (updates == 0) RefreshData(); }
        public void RefreshData()
        {
            DataGridView grid = Grid;
            if (grid == null) return;
            int count = DataRowCount;
            syncing = true;
            try { if (grid.Columns.Count > 0 && grid.RowCount != count) { if (count == 0) grid.Rows.Clear(); else grid.RowCount = count; } }
            finally { syncing = false; }
            grid.Invalidate();
            if (focusedRowHandle >= count || (focusedRowHandle < 0 && count > 0)) FocusedRowHandle = count > 0 ? Math.Min(Math.Max(focusedRowHandle, 0), count - 1) : GridControl.InvalidRowHandle;
        }
        public void RefreshRow(int rowHandle) { if (IsDataRow(rowHandle) && rowHandle < (Grid?.RowCount ?? 0)) Grid.InvalidateRow(rowHandle); }
        public void RefreshRowCell(int rowHandle, GridColumn column) => RefreshRow(rowHandle);
        public override void BeginUpdate() => updates++;
        public override void EndUpdate() { if (--updates <= 0) { updates = 0; LayoutChanged(); RefreshData(); } }
        public void BeginDataUpdate() => BeginUpdate();
        public void EndDataUpdate() => EndUpdate();
        public void BeginSort() => BeginUpdate();
        public void EndSort() => EndUpdate();

        static PropertyDescriptor PropertyOf(object row, string fieldName) => row == null || string.IsNullOrEmpty(fieldName) ? null : TypeDescriptor.GetProperties(row).Find(fieldName, true);
        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < DataRowCount;
        public bool IsValidRowHandle(int rowHandle) => IsDataRow(rowHandle);
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        public bool IsGroupRow(int rowHandle) => false;
        public int GetDataSourceRowIndex(int rowHandle) => IsDataRow(rowHandle) ? rowHandle : -1;
        public int GetFocusedDataSourceRowIndex() => GetDataSourceRowIndex(FocusedRowHandle);
        public int GetRowHandle(int dataSourceIndex) => dataSourceIndex >= 0 && dataSourceIndex < DataRowCount ? dataSourceIndex : GridControl.InvalidRowHandle;
        public object GetRow(int rowHandle) => IsDataRow(rowHandle) ? list[rowHandle] : null;
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);
        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        public object GetRowCellValue(int rowHandle, string fieldName) { object row = GetRow(rowHandle); return PropertyOf(row, fieldName)?.GetValue(row); }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) => DisplayText(rowHandle, column, GetRowCellValue(rowHandle, column));
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
        public object GetFocusedValue() => GetRowCellValue(FocusedRowHandle, FocusedColumn);
        public object FocusedValue => GetFocusedValue();
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(FocusedRowHandle, column, value);
        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(FocusedRowHandle, Columns[fieldName], value);
        public void SetFocusedValue(object value) => SetRowCellValue(FocusedRowHandle, FocusedColumn, value);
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

        public virtual void DeleteRow(int rowHandle) { if (IsDataRow(rowHandle) && !list.IsFixedSize && !list.IsReadOnly) { HideEditor(); list.RemoveAt(rowHandle); RefreshData(); } }
        public void DeleteSelectedRows() => DeleteRow(FocusedRowHandle);
        public virtual void AddNewRow()
        {
            if (list is IBindingList bindingList && bindingList.AllowNew) bindingList.AddNew();
            else return;
            RefreshData();
            FocusedRowHandle = DataRowCount - 1;
            OnNewRow(FocusedRowHandle);
        }
        protected virtual void OnNewRow(int rowHandle) { }

        // Focus
        public int FocusedRowHandle
        {
            get => focusedRowHandle;
            set
            {
                if (value != GridControl.InvalidRowHandle && !IsDataRow(value)) value = DataRowCount > 0 ? Math.Max(0, Math.Min(value, DataRowCount - 1)) : GridControl.InvalidRowHandle;
                if (value == focusedRowHandle) return;
                CloseEditor();
                int previous = focusedRowHandle;
                focusedRowHandle = value;
                SyncCurrentCell();
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, value));
                FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(value, GetRow(value)));
            }
        }
        public GridColumn FocusedColumn
        {
            get => focusedColumn;
            set { if (value == focusedColumn) return; CloseEditor(); var previous = focusedColumn; focusedColumn = value; SyncCurrentCell(); FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(previous, value)); }
        }
        void SyncCurrentCell()
        {
            DataGridView grid = Grid;
            if (grid == null || syncing || grid.Columns.Count == 0) return;
            syncing = true;
            try
            {
                int column = Math.Max(0, VisibleColumns.IndexOf(focusedColumn));
                if (IsDataRow(focusedRowHandle) && focusedRowHandle < grid.RowCount && column < grid.ColumnCount) grid.CurrentCell = grid[column, focusedRowHandle];
                else if (focusedRowHandle < 0) grid.CurrentCell = null;
            }
            catch (Exception) { }
            finally { syncing = false; }
        }
        public int TopRowIndex { get => Grid?.FirstDisplayedScrollingRowIndex ?? 0; set { if (Grid != null && value >= 0 && value < Grid.RowCount) Grid.FirstDisplayedScrollingRowIndex = value; } }
        public void MoveFirst() => FocusedRowHandle = 0;
        public void MoveLast() => FocusedRowHandle = DataRowCount - 1;
        public void MoveNext() => FocusedRowHandle = FocusedRowHandle + 1;
        public void MovePrev() => FocusedRowHandle = Math.Max(0, FocusedRowHandle - 1);
        public void MoveBy(int delta) => FocusedRowHandle = FocusedRowHandle + delta;
        public void SelectRow(int rowHandle) { if (IsDataRow(rowHandle) && Grid != null && rowHandle < Grid.RowCount) Grid.Rows[rowHandle].Selected = true; }
        public void UnselectRow(int rowHandle) { if (IsDataRow(rowHandle) && Grid != null && rowHandle < Grid.RowCount) Grid.Rows[rowHandle].Selected = false; }
        public void ClearSelection() => Grid?.ClearSelection();
        public int[] GetSelectedRows() => Grid == null ? new int[0] : Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();

        // Cell editing: an editor of the column's repository item laid over the cell.
        public void ShowEditor()
        {
            DataGridView grid = Grid;
            GridColumn column = FocusedColumn ?? VisibleColumns.FirstOrDefault();
            if (grid == null || ActiveEditor != null || column == null || !IsDataRow(FocusedRowHandle) || !CanEdit(column)) return;
            var cancel = new CancelEventArgs();
            ShowingEditor?.Invoke(this, cancel);
            if (cancel.Cancel) return;
            focusedColumn = column;
            RepositoryItem item = column.RealColumnEdit;
            BaseEdit editor = item.CreateEditor();
            editor.SetProperties(item);
            editor.EditValue = GetRowCellValue(FocusedRowHandle, column);
            editor.IsModified = false;
            int columnIndex = VisibleColumns.IndexOf(column);
            grid.FirstDisplayedScrollingRowIndex = Math.Min(grid.FirstDisplayedScrollingRowIndex < 0 ? 0 : grid.FirstDisplayedScrollingRowIndex, FocusedRowHandle);
            editor.Bounds = grid.GetCellDisplayRectangle(columnIndex, FocusedRowHandle, false);
            int row = FocusedRowHandle;
            editor.EditValueChanged += (s, e) => CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(row, column, editor.EditValue));
            editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { CloseEditor(); grid.Focus(); } else if (e.KeyCode == Keys.Escape) { HideEditor(); grid.Focus(); } };
            editor.Leave += (s, e) => CloseEditor();
            ActiveEditor = editor;
            grid.Controls.Add(editor);
            editor.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }
        protected virtual bool CanEdit(GridColumn column) => column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly;
        public bool PostEditor()
        {
            BaseEdit editor = ActiveEditor;
            if (editor == null || !editor.IsModified) return true;
            var e = new BaseContainerValidateEditorEventArgs(editor.EditValue);
            ValidatingEditor?.Invoke(this, e);
            if (!e.Valid) { InvalidValueException?.Invoke(this, e); return false; }
            editor.IsModified = false;
            SetRowCellValue(FocusedRowHandle, FocusedColumn, e.Value);
            return true;
        }
        public void CloseEditor() { if (PostEditor()) HideEditor(); }
        public void HideEditor()
        {
            BaseEdit editor = ActiveEditor;
            if (editor == null) return;
            ActiveEditor = null;
            editor.Parent?.Controls.Remove(editor);
            editor.Dispose();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }
        public bool ValidateEditor() => PostEditor();
        public virtual bool UpdateCurrentRow()
        {
            CloseEditor();
            if (!IsDataRow(FocusedRowHandle)) return true;
            var e = new ValidateRowEventArgs(FocusedRowHandle, GetFocusedRow());
            ValidateRow?.Invoke(this, e);
            if (!e.Valid) { InvalidRowException?.Invoke(this, e); return false; }
            (e.Row as IEditableObject)?.EndEdit();
            return true;
        }

        // Display
        internal string DisplayText(int rowHandle, GridColumn column, object value)
        {
            string text = column.RealColumnEdit.GetDisplayText(value);
            if (CustomColumnDisplayText == null) return text;
            var e = new CustomColumnDisplayTextEventArgs { Column = column, Value = value, ListSourceRowIndex = rowHandle, DisplayText = text };
            CustomColumnDisplayText(this, e);
            return e.DisplayText;
        }
        internal int GetBestWidth(GridColumn column)
        {
            Font font = Grid?.Font ?? Control.DefaultFont;
            int width = TextRenderer.MeasureText(column.Caption ?? "", font).Width + 16;
            for (int i = 0; i < Math.Min(DataRowCount, 500); i++) width = Math.Max(width, TextRenderer.MeasureText(GetRowCellDisplayText(i, column) ?? "", font).Width + 10);
            return column.MaxWidth > 0 ? Math.Min(width, column.MaxWidth) : Math.Max(width, column.MinWidth);
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event ValidateRowEventHandler ValidateRow;
        public event ValidateRowEventHandler InvalidRowException;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event BaseContainerValidateEditorEventHandler InvalidValueException;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
    }
}
