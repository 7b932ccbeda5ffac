// Stand-in for DevExpress XtraGrid GridView (not available here): options, appearances, hit info and the DataGridView wiring of a grid view.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Bottom }
    public enum DrawFocusRectStyle { None }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowViewCaption { get; set; }
        public bool UseParentAutoScaleFactor { get; set; }
        public NewItemRowPosition NewItemRowPosition { get => newItemRowPosition; set { newItemRowPosition = value; Changed?.Invoke(); } }
        NewItemRowPosition newItemRowPosition;
        internal Action Changed;
        public bool ShowDetailButtons { get; set; } = true;
        public DefaultBoolean ShowVerticalLines { get; set; }
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool RowAutoHeight { get; set; }
    }
    public class GridOptionsCustomization
    {
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }
    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
    }
    public class GridOptionsNavigation
    {
        public bool UseTabKey { get; set; } = true;
        public bool EnterMoveNextColumn { get; set; }
        public bool AutoFocusNewRow { get; set; }
    }
    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool MultiSelect { get; set; }
    }
    public class GridOptionsDetail { public bool EnableMasterViewMode { get; set; } = true; }
    public class GridOptionsHint { public bool ShowColumnHeaderHints { get; set; } = true; public bool ShowCellHints { get; set; } = true; }
    public class GridOptionsFind { public bool AllowFindPanel { get; set; } = true; public bool ShowFindButton { get; set; } = true; public string FindFilterColumns { get; set; } = "*"; }
    public class GridOptionsFilter { public bool AllowFilterEditor { get; set; } = true; public bool AllowFilter { get; set; } = true; }

    public class GridViewAppearances
    {
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; Appearance = appearance; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class InitNewRowEventArgs : EventArgs
    {
        public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public bool Handled { get; set; }
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem) { RowHandle = rowHandle; Column = column; RepositoryItem = repositoryItem; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    /// <summary>
    /// These arguments carry nothing in this stub, unlike DevExpress, whose
    /// PopupMenuShowingEventArgs give the menu, its kind and the hit info, and let a handler stop
    /// the menu from showing.
    /// </summary>
    public class PopupMenuShowingEventArgs : EventArgs { }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridView : ColumnView
    {
        public GridView() { OptionsView.Changed = RefreshData; }
        public GridView(GridControl gridControl) : this() { GridControl = gridControl; }
        protected override bool HasNewItemRow => OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom;
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public GridViewInfo ViewInfo => new GridViewInfo(this);
        protected override bool CanEdit(GridColumn column) => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && base.CanEdit(column);

        public void BestFitColumns() { foreach (GridColumn column in VisibleColumns) column.BestFit(); }
        public XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        /// <summary>
        /// The find panel never appears in this stub: IsFindPanelVisible is always false and
        /// ShowFindPanel does nothing. In DevExpress, ShowFindPanel opens a search panel above the
        /// rows.
        /// </summary>
        public bool IsFindPanelVisible => false;
        public void ShowFindPanel() { }
        // Tab leaves the grid for the next control instead of moving between cells.
        public void AllowNavigateOutside() { if (Grid != null) Grid.StandardTab = true; }
        public int CalcColumnBestWidth(GridColumn column) => GetBestWidth(column);
        // Adds a column for each field of the source (or of the grid's data source) that has none yet.
        public void PopulateColumns(object dataSource = null)
        {
            object source = dataSource ?? GridControl?.DataSource;
            if (source is System.Data.DataTable table) source = table.DefaultView;
            PropertyDescriptorCollection properties = source == null ? null : System.Windows.Forms.ListBindingHelper.GetListItemProperties(source);
            if (properties == null) return;
            BeginUpdate();
            foreach (PropertyDescriptor p in properties) if (Columns[p.Name] == null) Columns.AddVisible(p.Name);
            EndUpdate();
        }
        /// <summary>
        /// Grouping is not modelled here. ExpandAllGroups and ExpandGroupRow do nothing,
        /// GetParentRowHandle gives InvalidRowHandle, GetGroupRowValue gives null, and
        /// CustomDrawGroupRow is never raised. In DevExpress these members expand group rows and
        /// return the parent group row and its value.
        /// </summary>
        public void ExpandAllGroups() { }
        public void ExpandGroupRow(int rowHandle) { }
        public int GetParentRowHandle(int rowHandle) => GridControl.InvalidRowHandle;
        public object GetGroupRowValue(int rowHandle) => null;
        /// <summary>
        /// Only the row handle, the column and the two row flags are filled in this stub; column
        /// headers and group rows are not reported as DevExpress reports them. A click on a column
        /// header therefore gives that column with InRow false and RowHandle left at
        /// InvalidRowHandle.
        /// </summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo { HitPoint = point, RowHandle = GridControl.InvalidRowHandle };
            if (Grid == null) return info;
            DataGridView.HitTestInfo hit = Grid.HitTest(point.X, point.Y);
            info.InRow = hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader;
            info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
            if (hit.RowIndex >= 0) info.RowHandle = ToHandle(hit.RowIndex);
            if (hit.ColumnIndex >= 0) info.Column = Grid.Columns[hit.ColumnIndex].Tag as GridColumn;
            return info;
        }
        // The row's own editor of a cell, for its text and its editing.
        internal override RepositoryItem RowCellEdit(int rowHandle, GridColumn column)
        {
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column.RealColumnEdit);
            CustomRowCellEdit?.Invoke(this, e);
            return e.RepositoryItem ?? column.RealColumnEdit;
        }
        protected override void OnNewRow(int rowHandle) => InitNewRow?.Invoke(this, new InitNewRowEventArgs(rowHandle));

        // Rebuilds the DataGridView columns from the visible columns.
        internal override void LayoutChanged()
        {
            DataGridView grid = Grid;
            if (grid == null) return;
            List<GridColumn> visible = VisibleColumns;
            bool same = grid.Columns.Count == visible.Count && visible.Select((c, i) => grid.Columns[i].Tag == c && grid.Columns[i].HeaderText == c.HeaderText
                && (grid.Columns[i] is DataGridViewCheckBoxColumn) == (c.RealColumnEdit is BaseRepositoryItemCheckEdit)).All(b => b);
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            grid.MultiSelect = OptionsSelection.MultiSelect;
            grid.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            // In this stub users can neither drag columns nor sort by clicking a header, because
            // each column is also made NotSortable below, whatever AllowColumnMoving and AllowSort
            // say. In DevExpress both are allowed by default. OptionsView settings other than
            // ShowColumnHeaders and ShowIndicator, such as ShowGroupPanel, have no effect here.
            grid.AllowUserToOrderColumns = false;
            if (same) { for (int i = 0; i < visible.Count; i++) ApplyWidth(grid.Columns[i], visible[i]); return; }
            HideEditor();
            grid.Rows.Clear();
            grid.Columns.Clear();
            foreach (GridColumn column in visible)
            {
                DataGridViewColumn c = column.RealColumnEdit is BaseRepositoryItemCheckEdit ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                c.HeaderText = column.HeaderText;
                c.Name = column.Name ?? column.FieldName;
                c.Tag = column;
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                ApplyWidth(c, column);
                grid.Columns.Add(c);
            }
            RefreshData();
        }
        void ApplyWidth(DataGridViewColumn c, GridColumn column)
        {
            c.MinimumWidth = Math.Max(2, column.MinWidth);
            c.AutoSizeMode = OptionsView.ColumnAutoWidth && !column.OptionsColumn.FixedWidth ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None;
            if (c.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) c.FillWeight = Math.Max(1, column.Width); else c.Width = Math.Max(c.MinimumWidth, column.Width);
        }

        protected override void Attach(GridControl control)
        {
            DataGridView grid = control.Grid;
            grid.CellValueNeeded += (s, e) =>
            {
                GridColumn column = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                int rowHandle = ToHandle(e.RowIndex);
                if (column == null || GetRow(rowHandle) == null) return;
                object value = GetRowCellValue(rowHandle, column);
                e.Value = grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn ? (object)(value is bool b && b) : RowCellEdit(rowHandle, column).GetDisplayText(value);
            };
            grid.CellFormatting += (s, e) =>
            {
                GridColumn column = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                if (column == null) return;
                var appearance = new AppearanceObject { ForeColor = column.AppearanceCell.ForeColor, BackColor = column.AppearanceCell.BackColor, Font = null };
                RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(ToHandle(e.RowIndex), column, appearance));
                if (!appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = appearance.ForeColor;
                if (!appearance.BackColor.IsEmpty) e.CellStyle.BackColor = appearance.BackColor;
                if (appearance.Font != null) e.CellStyle.Font = appearance.Font;
                e.CellStyle.Alignment = column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight : column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
            };
            grid.CellPainting += (s, e) =>
            {
                if (CustomDrawCell == null || e.RowIndex < 0 || e.ColumnIndex < 0 || !(grid.Columns[e.ColumnIndex].Tag is GridColumn column)) return;
                var a = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, new AppearanceObject { ForeColor = e.CellStyle.ForeColor, BackColor = e.CellStyle.BackColor, Font = e.CellStyle.Font }, ToHandle(e.RowIndex), column, e.FormattedValue as string);
                CustomDrawCell(this, a);
                e.Handled = a.Handled;
            };
            grid.CurrentCellChanged += (s, e) =>
            {
                DataGridViewCell cell = grid.CurrentCell;
                if (Busy || cell == null || cell.RowIndex < 0) return;
                // Focusing the column may move the grid's current cell.
                FocusedColumn = grid.Columns[cell.ColumnIndex].Tag as GridColumn;
                FocusedRowHandle = ToHandle(cell.RowIndex);
            };
            grid.CellMouseClick += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                RowClick?.Invoke(this, new RowClickEventArgs(e, ToHandle(e.RowIndex)));
                if (e.ColumnIndex < 0 || e.Button != MouseButtons.Left) return;
                FocusedRowHandle = ToHandle(e.RowIndex);
                FocusedColumn = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                if (FocusedColumn?.RealColumnEdit is BaseRepositoryItemCheckEdit check) { ShowEditor(); if (ActiveEditor is XtraEditors.CheckEdit edit) { edit.Checked = !edit.Checked; CloseEditor(); } }
                else if (OptionsBehavior.EditorShowMode != EditorShowMode.Click || e.Clicks > 0) ShowEditor();
            };
            grid.KeyDown += (s, e) =>
            {
                RaiseKeyDown(e);
                if (e.Handled) return;
                if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter) { ShowEditor(); e.Handled = true; }
                else if (e.KeyCode == Keys.Delete && OptionsBehavior.AllowDeleteRows == DefaultBoolean.True) DeleteRow(FocusedRowHandle);
            };
            grid.MouseDown += (s, e) =>
            {
                RaiseMouseDown(e);
                if (e.Button != MouseButtons.Right || PopupMenuShowing == null) return;
                PopupMenuShowing(this, new PopupMenuShowingEventArgs());
            };
            grid.MouseMove += (s, e) => RaiseMouseMove(e);
            grid.Click += (s, e) => RaiseClick(e);
            grid.DoubleClick += (s, e) => RaiseDoubleClick(e);
            grid.GotFocus += (s, e) => RaiseGotFocus(e);
            OnDataSourceChanged();
        }

        public event RowCellStyleEventHandler RowCellStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event InitNewRowEventHandler InitNewRow;
        public event RowClickEventHandler RowClick;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{

    public class GridHitInfo
    {
        public Point HitPoint { get; set; }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public bool InRow { get; set; }
        public bool InRowCell { get; set; }
    }

    public class GridCellInfo
    {
        public GridCellInfo(GridColumn column, int rowHandle, Rectangle bounds) { Column = column; RowHandle = rowHandle; Bounds = bounds; }
        public object ViewInfo { get; set; }
        public GridColumn Column { get; }
        public int RowHandle { get; }
        public Rectangle Bounds { get; }
    }

    public class GridGroupRowInfo
    {
        public int RowHandle { get; set; }
        public string GroupText { get; set; }
        public Rectangle Bounds { get; set; }
    }

    public class GridViewRects
    {
        public int ColumnPanelWidth { get; set; }
        public int ColumnTotalWidth { get; set; }
        public Rectangle Rows { get; set; }
    }

    // Geometry of the grid as drawn now.
    public class GridViewInfo
    {
        public GridViewInfo(GridView view)
        {
            DataGridView grid = view.GridControl?.Grid;
            if (grid == null) return;
            int top = grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 0, left = grid.RowHeadersVisible ? grid.RowHeadersWidth : 0;
            ViewRects.ColumnPanelWidth = grid.DisplayRectangle.Width - left;
            ViewRects.ColumnTotalWidth = grid.Columns.Cast<DataGridViewColumn>().Sum(c => c.Width);
            ViewRects.Rows = new Rectangle(left, top, ViewRects.ColumnPanelWidth, grid.DisplayRectangle.Height - top);
            // RowsInfo holds plain DataGridView row indexes of the displayed rows in this stub. In
            // DevExpress it holds row info objects that carry each row's handle and bounds.
            for (int i = 0; i < grid.DisplayedRowCount(true); i++) RowsInfo.Add(grid.FirstDisplayedScrollingRowIndex + i);
        }
        public GridViewRects ViewRects { get; } = new GridViewRects();
        public List<int> RowsInfo { get; } = new List<int>();
    }
}
