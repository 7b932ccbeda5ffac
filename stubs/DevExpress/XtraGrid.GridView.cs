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
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridMenuType { Column, Group, Row, Footer, Summary, User }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowViewCaption { get; set; }
        public bool UseParentAutoScaleFactor { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowVerticalLines { get; set; } = true;
        public bool ShowHorizontalLines { get; set; } = true;
        public bool ShowGroupedColumns { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public ScrollVisibility ShowVerticalScrollBar { get; set; }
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
        public bool AllowDeleteRows { get; set; }
        public bool AllowAddRows { get; set; }
        public bool AutoSelectAllInEditor { get; set; } = true;
    }
    public class GridOptionsNavigation
    {
        public bool UseTabKey { get; set; } = true;
        public bool EnterMoveNextColumn { get; set; }
        public bool AutoFocusNewRow { get; set; }
        public bool AutoMoveRowFocus { get; set; } = true;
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
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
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

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridHitInfo hitInfo, Point point) { HitInfo = hitInfo; Point = point; MenuType = hitInfo.InColumn ? GridMenuType.Column : GridMenuType.Row; }
        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public GridMenuType MenuType { get; }
        public Utils.Menu.DXPopupMenu Menu { get; set; }
        public bool Allow { get; set; } = true;
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridView : ColumnView
    {
        public GridView() { }
        public GridView(GridControl gridControl) { GridControl = gridControl; }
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
        public int RowHeight { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public GridViewInfo ViewInfo => new GridViewInfo(this);
        protected override bool CanEdit(GridColumn column) => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && base.CanEdit(column);

        public void BestFitColumns() { foreach (GridColumn column in VisibleColumns) column.BestFit(); }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public object GetGroupRowValue(int rowHandle) => null;
        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo { HitPoint = point, RowHandle = GridControl.InvalidRowHandle };
            if (Grid == null) return info;
            DataGridView.HitTestInfo hit = Grid.HitTest(point.X, point.Y);
            info.InRow = hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader;
            info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
            info.InColumn = hit.Type == DataGridViewHitTestType.ColumnHeader;
            if (hit.RowIndex >= 0) info.RowHandle = hit.RowIndex;
            if (hit.ColumnIndex >= 0) info.Column = Grid.Columns[hit.ColumnIndex].Tag as GridColumn;
            info.HitTest = info.InRowCell ? GridHitTest.RowCell : info.InColumn ? GridHitTest.Column : info.InRow ? GridHitTest.Row : GridHitTest.None;
            return info;
        }
        protected override void OnNewRow(int rowHandle) => InitNewRow?.Invoke(this, new InitNewRowEventArgs(rowHandle));

        // Rebuilds the DataGridView columns from the visible columns.
        public override void LayoutChanged()
        {
            DataGridView grid = Grid;
            if (grid == null) return;
            List<GridColumn> visible = VisibleColumns;
            bool same = grid.Columns.Count == visible.Count && visible.Select((c, i) => grid.Columns[i].Tag == c && grid.Columns[i].HeaderText == c.Caption
                && (grid.Columns[i] is DataGridViewCheckBoxColumn) == (c.RealColumnEdit is BaseRepositoryItemCheckEdit)).All(b => b);
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            grid.MultiSelect = OptionsSelection.MultiSelect;
            grid.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            grid.AllowUserToOrderColumns = false;
            if (same) { for (int i = 0; i < visible.Count; i++) ApplyWidth(grid.Columns[i], visible[i]); return; }
            HideEditor();
            grid.Rows.Clear();
            grid.Columns.Clear();
            foreach (GridColumn column in visible)
            {
                DataGridViewColumn c = column.RealColumnEdit is BaseRepositoryItemCheckEdit ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                c.HeaderText = column.Caption;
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
                if (column == null || !IsDataRow(e.RowIndex)) return;
                object value = GetRowCellValue(e.RowIndex, column);
                e.Value = grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn ? (object)(value is bool b && b || Equals(value, (column.RealColumnEdit as BaseRepositoryItemCheckEdit)?.ValueChecked)) : DisplayText(e.RowIndex, column, value);
            };
            grid.CellFormatting += (s, e) =>
            {
                GridColumn column = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                if (column == null) return;
                var appearance = new AppearanceObject { ForeColor = column.AppearanceCell.ForeColor, BackColor = column.AppearanceCell.BackColor, Font = null };
                RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(e.RowIndex, column, appearance));
                if (!appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = appearance.ForeColor;
                if (!appearance.BackColor.IsEmpty) e.CellStyle.BackColor = appearance.BackColor;
                if (appearance.Font != null) e.CellStyle.Font = appearance.Font;
                e.CellStyle.Alignment = column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight : column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
            };
            grid.CellPainting += (s, e) =>
            {
                if (CustomDrawCell == null || e.RowIndex < 0 || e.ColumnIndex < 0 || !(grid.Columns[e.ColumnIndex].Tag is GridColumn column)) return;
                var a = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, new AppearanceObject { ForeColor = e.CellStyle.ForeColor, BackColor = e.CellStyle.BackColor, Font = e.CellStyle.Font }, e.RowIndex, column, GetRowCellValue(e.RowIndex, column), e.FormattedValue as string);
                CustomDrawCell(this, a);
                e.Handled = a.Handled;
            };
            grid.CurrentCellChanged += (s, e) =>
            {
                if (grid.CurrentCell == null || grid.CurrentCell.RowIndex < 0) return;
                FocusedColumn = grid.Columns[grid.CurrentCell.ColumnIndex].Tag as GridColumn;
                FocusedRowHandle = grid.CurrentCell.RowIndex;
            };
            grid.CellMouseClick += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                RowClick?.Invoke(this, new RowClickEventArgs(e, e.RowIndex));
                if (e.ColumnIndex < 0 || e.Button != MouseButtons.Left) return;
                FocusedRowHandle = e.RowIndex;
                FocusedColumn = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                if (FocusedColumn?.RealColumnEdit is BaseRepositoryItemCheckEdit check) { ShowEditor(); if (ActiveEditor is XtraEditors.CheckEdit edit) { edit.Checked = !edit.Checked; CloseEditor(); } }
                else if (OptionsBehavior.EditorShowMode != EditorShowMode.Click || e.Clicks > 0) ShowEditor();
            };
            grid.KeyDown += (s, e) =>
            {
                RaiseKeyDown(e);
                if (e.Handled) return;
                if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter) { ShowEditor(); e.Handled = true; }
                else if (e.KeyCode == Keys.Delete && OptionsBehavior.AllowDeleteRows) DeleteRow(FocusedRowHandle);
            };
            grid.MouseDown += (s, e) =>
            {
                RaiseMouseDown(e);
                if (e.Button != MouseButtons.Right || PopupMenuShowing == null) return;
                var a = new PopupMenuShowingEventArgs(CalcHitInfo(e.Location), e.Location);
                PopupMenuShowing(this, a);
                if (a.Allow && a.Menu != null) a.Menu.Show(grid, e.Location);
            };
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
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Row, RowCell, Column, RowIndicator, EmptyRow }

    public class GridHitInfo
    {
        public Point HitPoint { get; set; }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public bool InRow { get; set; }
        public bool InRowCell { get; set; }
        public bool InColumn { get; set; }
        public bool InColumnPanel => InColumn;
        public GridHitTest HitTest { get; set; }
        public bool IsValid => RowHandle != GridControl.InvalidRowHandle || Column != null;
    }

    public class GridCellInfo
    {
        public GridCellInfo(GridColumn column, int rowHandle, Rectangle bounds) { Column = column; RowHandle = rowHandle; Bounds = bounds; }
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
            for (int i = 0; i < grid.DisplayedRowCount(true); i++) RowsInfo.Add(grid.FirstDisplayedScrollingRowIndex + i);
        }
        public GridViewRects ViewRects { get; } = new GridViewRects();
        public List<int> RowsInfo { get; } = new List<int>();
    }
}
