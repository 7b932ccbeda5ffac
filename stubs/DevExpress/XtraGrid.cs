// Stand-in for DevExpress XtraGrid (not available here): GridControl hosts a WinForms DataGridView in virtual mode that shows the rows
// of its DataSource (IList, IBindingList, DataTable, IListSource); cells are edited by an editor made from the column's repository item,
// laid over the cell. Row handles are list indexes (no grouping or sorting).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = -999997, NewItemRowHandle = -999998, AutoFilterRowHandle = -999999;
        BaseView mainView;
        object dataSource;
        internal readonly DataGridView Grid = new EditorGrid
        {
            Dock = DockStyle.Fill, VirtualMode = true, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false, AutoGenerateColumns = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false, RowHeadersWidth = 24, BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None
        };
        public GridControl() { Controls.Add(Grid); }
        // Return in a cell's editor is the editor's, which its view closes on the key, not the grid's move to the next row (that left the editor open).
        class EditorGrid : DataGridView { protected override bool ProcessDialogKey(Keys keyData) => keyData == Keys.Enter && ContainsFocus && !Focused ? false : base.ProcessDialogKey(keyData); }
        public BaseView MainView { get => mainView; set { mainView = value; if (value != null) value.GridControl = this; } }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object MenuManager { get; set; }
        public bool UseDisabledStatePainter { get; set; } = true;
        public bool IsDesignMode => DesignMode;
        public GridControlNavigator EmbeddedNavigator { get; } = new GridControlNavigator();
        public object DataSource { get => dataSource; set { dataSource = value; (mainView as ColumnView)?.OnDataSourceChanged(); } }
        /// <summary>
        /// BeginInit records nothing, so a DataSource set between BeginInit and EndInit rebinds the
        /// view at once, and EndInit rebinds it again; DevExpress holds such updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() => (mainView as ColumnView)?.OnDataSourceChanged();
        public void ForceInitialize() => (mainView as ColumnView)?.OnDataSourceChanged();
    }

    public class GridControlNavigator { public string Name { get; set; } }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public new void AddRange(IEnumerable<RepositoryItem> items) => base.AddRange(items);
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowShowHide { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool FixedWidth { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
    }

    public class OptionsColumnFilter { public bool AllowFilter { get; set; } = true; }

    public class GridColumn
    {
        string caption;
        int visibleIndex = -1, width = 75;
        bool visible;
        internal ColumnView OwnerView;
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get => caption ?? FieldName; set { caption = value; OwnerView?.LayoutChanged(); } }
        public string ToolTip { get; set; }
        internal string HeaderText => OptionsColumn.ShowCaption ? Caption : "";
        public bool Visible { get => visible; set { if (visible == value) return; visible = value; if (value && visibleIndex < 0) visibleIndex = OwnerView?.VisibleColumns.Count ?? 0; if (!value) visibleIndex = -1; OwnerView?.LayoutChanged(); } }
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; visible = value >= 0; OwnerView?.LayoutChanged(); } }
        public int Width { get => width; set { width = value; OwnerView?.LayoutChanged(); } }
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public int GroupIndex { get; set; } = -1;
        public RepositoryItem ColumnEdit { get; set; }
        internal RepositoryItem RealColumnEdit => ColumnEdit ?? OwnerView?.DefaultEdit(this);
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public int ImageIndex { get; set; } = -1;
        public System.Drawing.StringAlignment ImageAlignment { get; set; }
        public Type ColumnType => OwnerView?.ColumnType(this) ?? typeof(object);
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public object Tag { get; set; }
        public ColumnView View => OwnerView;
        public int GetBestWidth() => OwnerView?.GetBestWidth(this) ?? Width;
        public void BestFit() => Width = GetBestWidth();
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly ColumnView view;
        internal GridColumnCollection(ColumnView view) { this.view = view; }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName);
        public void AddRange(IEnumerable<GridColumn> columns) { foreach (GridColumn c in columns) Add(c); }
        internal GridColumn AddVisible(string fieldName) { var c = new GridColumn { FieldName = fieldName, Visible = true }; Add(c); return c; }
        protected override void InsertItem(int index, GridColumn item) { item.OwnerView = view; base.InsertItem(index, item); view.LayoutChanged(); }
        protected override void RemoveItem(int index) { this[index].OwnerView = null; base.RemoveItem(index); view.LayoutChanged(); }
        protected override void ClearItems() { base.ClearItems(); view.LayoutChanged(); }
    }
}

namespace DevExpress.XtraGrid.Repository
{
    /// <summary>
    /// This is a plain combo box item here, with no popup grid view; in DevExpress the grid lookup
    /// is a lookup editor whose dropdown is a grid view.
    /// </summary>
    public class RepositoryItemGridLookUpEdit : XtraEditors.Repository.RepositoryItemComboBox { }
}

namespace DevExpress.XtraGrid.Scrolling
{
    public enum ScrollBarVisibility { Auto }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>
    /// Adds nothing to GridView: there are no bands or banded columns, unlike the DevExpress view,
    /// whose columns sit under band headers.
    /// </summary>
    public class BandedGridView : Grid.GridView { }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo { }
}
