// Stand-in for DevExpress XtraVerticalGrid (not available here): PropertyGridControl lists the SelectedObject's properties by category,
// one row per property with a caption and an editor made from the row's repository item (check box for bool, combo for enums, text else).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.ViewInfo;

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort { NoSort, Categorized }
    public class VGridOptionsBehavior
    {
        public PropertySort PropertySort { get; set; } = PropertySort.Categorized;
        public bool ResizeHeaderPanel { get; set; } = true;
        public bool ResizeRowHeaders { get; set; } = true;
        public bool ResizeRowValues { get; set; } = true;
        public bool UseTabKey { get; set; } = true;
    }
    public class VGridOptionsView { public bool FixRowHeaderPanelWidth { get; set; } }
    public class VGridAppearances { public AppearanceObject ModifiedRecordValue { get; } = new AppearanceObject(); }

    public class PropertyGridControl : XtraScrollableControl, ISupportInitialize
    {
        object selectedObject;
        readonly TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };
        // The categories' bold font, made once for the grid rather than on each rebuild.
        Font categoryFont;
        readonly Dictionary<BaseRow, Control[]> shown = new Dictionary<BaseRow, Control[]>();
        public PropertyGridControl() { Rows = new RowCollection(this); table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize)); table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100)); Controls.Add(table); }
        public RowCollection Rows { get; }
        public object ImageList { get; set; }
        public BaseRow FocusedRow { get; set; }
        public int RecordWidth { get; set; }
        public int RowHeaderWidth { get; set; }
        public VGridOptionsBehavior OptionsBehavior { get; } = new VGridOptionsBehavior();
        public VGridOptionsView OptionsView { get; } = new VGridOptionsView();
        public VGridAppearances Appearance { get; } = new VGridAppearances();
        public BaseViewInfo ViewInfo => new BaseViewInfo(this);
        public BaseEdit ActiveEditor { get; private set; }
        public object SelectedObject { get => selectedObject; set { selectedObject = value; RetrieveFields(); } }
        public void BeginInit() { }
        public void EndInit() { }
        public bool IsCategoryRow(BaseRow row) => row is CategoryRow;
        public BaseRow GetFirstVisible() => Rows.SelectMany(r => new[] { r }.Concat(r.ChildRows)).FirstOrDefault(r => r.Visible);
        /// <summary>
        /// BestFit does nothing in this stub, whereas DevExpress resizes the row header panel so
        /// the row headers fit.
        /// </summary>
        public void BestFit() { }
        public event CustomPropertyDescriptorsEventHandler CustomPropertyDescriptors;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomDrawRowValueCellEventHandler CustomDrawRowValueCell;
        public event RowChangedEventHandler RowChanged;
        internal void OnRowChanged(BaseRow row, RowChangeTypeEnum type) { RowChanged?.Invoke(this, new RowChangedEventArgs(row, type)); Rebuild(); }

        // One category row per category, one editor row per property the CustomPropertyDescriptors handlers keep.
        void RetrieveFields()
        {
            Rows.Clear();
            if (selectedObject == null) { Rebuild(); return; }
            var e = new CustomPropertyDescriptorsEventArgs(TypeDescriptor.GetProperties(selectedObject).Cast<PropertyDescriptor>().Where(p => p.IsBrowsable).ToArray());
            CustomPropertyDescriptors?.Invoke(this, e);
            foreach (PropertyDescriptor property in e.Properties)
            {
                string category = property.Category ?? "Misc";
                CategoryRow row = Rows.OfType<CategoryRow>().FirstOrDefault(c => c.Properties.Caption == category);
                if (row == null) Rows.Add(row = new CategoryRow(category) { Name = CategoryRow.Prefix + category });
                row.ChildRows.Add(new PGridEditorRow(property));
            }
            Rebuild();
        }
        public void SetCellValue(BaseRow row, int recordIndex, object value)
        {
            PropertyDescriptor property = (row as PGridEditorRow)?.Descriptor;
            if (property == null || selectedObject == null || property.IsReadOnly) return;
            // A number (a spin editor's decimal) is converted as a number: its text "150.00" is no whole number.
            try { property.SetValue(selectedObject, value == null || property.PropertyType.IsInstanceOfType(value) ? value : value is decimal ? Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType) : property.Converter.ConvertFrom(value.ToString())); } catch (Exception) { return; }
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(row, recordIndex, 0, value));
        }
        object GetCellValue(BaseRow row, int recordIndex) => (row as PGridEditorRow)?.Descriptor?.GetValue(selectedObject);
        public override void Refresh() { Rebuild(); base.Refresh(); }

        void Rebuild()
        {
            if (table == null) return;
            table.SuspendLayout();
            table.Controls.Clear();
            shown.Clear();
            table.RowCount = 0;
            foreach (BaseRow category in Rows)
            {
                // Each top-level row is shown as a bold header across both columns, whatever its
                // type, and only its direct ChildRows get editors. DevExpress instead shows editor
                // rows at any level, with their values.
                if (!category.Visible) continue;
                table.Controls.Add(new Label { Text = category.Properties.Caption, Font = categoryFont ?? (categoryFont = new Font(Font, FontStyle.Bold)), AutoSize = true, Margin = new Padding(2, 6, 2, 2) }, 0, table.RowCount);
                table.SetColumnSpan(table.GetControlFromPosition(0, table.RowCount), 2);
                TrackShown(category, table.GetControlFromPosition(0, table.RowCount++));
                foreach (BaseRow row in category.ChildRows.Where(r => r.Visible))
                {
                    table.Controls.Add(new Label { Text = row.Properties.Caption, AutoSize = true, Margin = new Padding(12, 6, 4, 2) }, 0, table.RowCount);
                    table.Controls.Add(CreateEditor(row), 1, table.RowCount);
                    TrackShown(row, table.GetControlFromPosition(0, table.RowCount), table.GetControlFromPosition(1, table.RowCount++));
                }
            }
            table.ResumeLayout();
        }

        // A shown row's caption, and its editor when that is what changed, are drawn again in their place when the row's properties set them.
        void TrackShown(BaseRow row, params Control[] cells)
        {
            shown[row] = cells;
            row.Properties.Redraw = editorChanged =>
            {
                if (!shown.TryGetValue(row, out Control[] current)) return;
                current[0].Text = row.Properties.Caption;
                if (!editorChanged || current.Length < 2) return;
                TableLayoutPanelCellPosition cell = table.GetPositionFromControl(current[1]);
                table.Controls.Remove(current[1]);
                table.Controls.Add(current[1] = CreateEditor(row), cell.Column, cell.Row);
            };
        }

        BaseEdit CreateEditor(BaseRow row)
        {
            Type type = row.Properties.RowType;
            RepositoryItem item = row.Properties.RowEdit;
            if (item == null && type != null && type.IsEnum) { var combo = new RepositoryItemComboBox { TextEditStyle = XtraEditors.Controls.TextEditStyles.DisableTextEditor }; combo.Items.AddRange(Enum.GetValues(type)); item = combo; }
            item = item ?? (type == typeof(bool) ? new RepositoryItemCheckEdit() : (RepositoryItem)new RepositoryItemTextEdit());
            BaseEdit editor = item.CreateEditor();
            editor.SetProperties(item);
            editor.Dock = DockStyle.Fill;
            editor.Enabled = row.Enabled && !row.Properties.ReadOnly;
            editor.EditValue = GetCellValue(row, 0);
            editor.Enter += (s, e) => { ActiveEditor = editor; FocusedRow = row; };
            editor.Leave += (s, e) => { SetCellValue(row, 0, editor.EditValue); if (ActiveEditor == editor) ActiveEditor = null; };
            editor.EditValueChanged += (s, e) =>
            {
                ActiveEditor = editor;
                CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(row, 0, 0, editor.EditValue));
                if (!(editor is TextEdit) || editor is ComboBoxEdit) SetCellValue(row, 0, editor.EditValue);
            };
            // Here the event is raised once, when the editor is made, and only the editor's
            // Enabled is read back from it. DevExpress raises it while painting the cell and
            // honours Handled.
            if (CustomDrawRowValueCell != null)
            {
                var info = new RowValueInfo(editor);
                var draw = new CustomDrawRowValueCellEventArgs(row, 0, 0);
                ViewInfo.Pending = info;
                CustomDrawRowValueCell(this, draw);
                editor.Enabled = info.Item.Enabled;
            }
            return editor;
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        string caption;
        RepositoryItem rowEdit;
        internal Action<bool> Redraw;
        public string FieldName { get; set; }
        public string Caption { get => caption; set { if (caption == value) return; caption = value; Redraw?.Invoke(false); } }
        public RepositoryItem RowEdit { get => rowEdit; set { if (rowEdit == value) return; rowEdit = value; Redraw?.Invoke(true); } }
        public Type RowType { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool ReadOnly { get; set; }
        public object Value { get; set; }
    }

    public class RowCollection : Collection<BaseRow>
    {
        readonly PropertyGridControl grid;
        internal RowCollection(PropertyGridControl grid) { this.grid = grid; }
        protected override void InsertItem(int index, BaseRow item) { if (string.IsNullOrEmpty(item.Name) && item is CategoryRow) item.Name = CategoryRow.Prefix; item.Grid = grid; base.InsertItem(index, item); }
    }

    public abstract class BaseRow
    {
        bool visible = true, expanded = true;
        internal PropertyGridControl Grid;
        public string Name { get; set; }
        public RowProperties Properties { get; } = new RowProperties();
        /// <summary>
        /// ChildRows is a plain list, so rows added to it get no Grid. Changing their Visible or
        /// Expanded later leaves the table as it is until Refresh, unlike DevExpress, which updates
        /// the grid.
        /// </summary>
        public List<BaseRow> ChildRows { get; } = new List<BaseRow>();
        public bool Visible { get => visible; set { if (visible != value) { visible = value; Grid?.OnRowChanged(this, RowChangeTypeEnum.Visible); } } }
        /// <summary>
        /// Setting Expanded only triggers a rebuild, and Rebuild ignores it, so a collapsed
        /// category still shows its rows. DevExpress hides them.
        /// </summary>
        public bool Expanded { get => expanded; set { expanded = value; Grid?.OnRowChanged(this, RowChangeTypeEnum.Expanded); } }
        public bool Enabled { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class CategoryRow : BaseRow
    {
        internal const string Prefix = "category";
        public CategoryRow() { }
        public CategoryRow(string caption) { Properties.Caption = caption; }
    }

    public class EditorRow : BaseRow { }

    public class PGridEditorRow : EditorRow
    {
        internal PGridEditorRow(PropertyDescriptor descriptor)
        {
            Descriptor = descriptor;
            Name = "row" + descriptor.Name;
            Properties.FieldName = descriptor.Name;
            Properties.Caption = descriptor.DisplayName;
            Properties.RowType = descriptor.PropertyType;
            Properties.ReadOnly = descriptor.IsReadOnly;
        }
        internal PropertyDescriptor Descriptor { get; }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public enum RowChangeTypeEnum { Value, Visible, Expanded }
    public class RowChangedEventArgs : EventArgs
    {
        public RowChangedEventArgs(BaseRow row, RowChangeTypeEnum changeType) { Row = row; ChangeType = changeType; }
        public BaseRow Row { get; }
        public RowChangeTypeEnum ChangeType { get; }
    }
    public delegate void RowChangedEventHandler(object sender, RowChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, int recordIndex, int cellIndex, object value) { Row = row; RecordIndex = recordIndex; CellIndex = cellIndex; Value = value; }
        public BaseRow Row { get; }
        public int RecordIndex { get; }
        public int CellIndex { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CustomDrawRowValueCellEventArgs : EventArgs
    {
        public CustomDrawRowValueCellEventArgs(BaseRow row, int recordIndex, int cellIndex) { Row = row; RecordIndex = recordIndex; CellIndex = cellIndex; }
        public BaseRow Row { get; }
        public int RecordIndex { get; }
        public int CellIndex { get; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawRowValueCellEventHandler(object sender, CustomDrawRowValueCellEventArgs e);

    public class CustomPropertyDescriptorsEventArgs : EventArgs
    {
        public CustomPropertyDescriptorsEventArgs(PropertyDescriptor[] properties) { Properties = new PropertyDescriptorCollection(properties); }
        public PropertyDescriptorCollection Properties { get; set; }
    }
    public delegate void CustomPropertyDescriptorsEventHandler(object sender, CustomPropertyDescriptorsEventArgs e);
}

namespace DevExpress.XtraVerticalGrid.ViewInfo
{
    // The editor of a value cell, as CustomDrawRowValueCell handlers reach it.
    public class RowValueInfo
    {
        internal RowValueInfo(BaseEdit editor) { Item = editor; }
        public BaseEdit Item { get; }
    }
    public class BaseViewInfo
    {
        static RowValueInfo pending;
        internal BaseViewInfo(PropertyGridControl grid) { }
        internal RowValueInfo Pending { set => pending = value; }
        /// <summary>
        /// Ignores its arguments and returns the editor from the latest CustomDrawRowValueCell
        /// raise. Through the static field, that editor is shared by every grid. In DevExpress the
        /// row and cell passed in choose the info.
        /// </summary>
        public RowValueInfo GetRowValueInfo(BaseRow row, int recordIndex, int cellIndex) => pending;
    }
}
