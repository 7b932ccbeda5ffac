/*
 * Grid editor for the column list of a constraint, built on DbColumnsListView. The grid is bound
 * to the Columns list of a DbConstraintViewModel, which CreateViewModelInstance supplies. Row
 * deletion, new-row setup and row moves are passed on to that view model after each grid row
 * handle is converted to a list index. Only the Name column can be edited, through a combo box
 * whose items are reloaded from GetAvailableColumns each time it opens. Captions and layout rely
 * on the grid column names set in InitializePropertyNames.
 */
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.Drawing;

using Devart.DbForge;

namespace Devart.DbForge.DbObjects
{
  public class DbConstraintColumnsView : DbColumnsListView
  {
    private string nameGridColumnName;
    private string dataTypeGridColumnName;
    private string notNullColumnName;
    private System.ComponentModel.IContainer components;

    public DbConstraintColumnsView()
      : base()
    {
      InitializeComponent();
    }
    
    protected string NameGridColumnName
    {
      get { return nameGridColumnName; }
      set { nameGridColumnName = value; }
    }

    protected string DataTypeGridColumnName
    {
      get { return dataTypeGridColumnName; }
      set { dataTypeGridColumnName = value; }
    }

    protected string NotNullColumnName
    {
      get { return notNullColumnName; }
      set { notNullColumnName = value; }
    }

    protected DbConstraintViewModel ConstraintViewModel
    {
      get { return (DbConstraintViewModel)ViewModel; }
    }

    /// <summary>
    /// Sets the field names that InitializeColumnCaptions and UpdateGrid look up in the grid's
    /// Columns collection.
    /// </summary>
    protected override void InitializePropertyNames()
    {
      base.InitializePropertyNames();

      DbConstraintColumnViewModel constraintColumn = new DbConstraintColumnViewModel();
      NameGridColumnName = "Name";
      DataTypeGridColumnName = "DataTypeString";
      NotNullColumnName = "NotNull";
      constraintColumn.Dispose();
    }

    protected override void InitializeColumnCaptions()
    {
      base.InitializeColumnCaptions();

      ColumnCaptions.Add(NameGridColumnName, DbEditorsSR.DbColumnsViewName);
      ColumnCaptions.Add(DataTypeGridColumnName, DbEditorsSR.DbColumnsViewDataType);
      ColumnCaptions.Add(NotNullColumnName, DbEditorsSR.DbColumnsViewNotNull);
    }

    protected override bool IsCellEditable(GridColumn column, int rowHandle)
    {
      // A cell is editable only if the base allows it and it sits in the Name column, so data type
      // and NotNull stay read-only here.
      return base.IsCellEditable(column, rowHandle) && (column.FieldName == NameGridColumnName);
    }

    protected override void DeleteRowInternal(int rowHandle)
    {
      // The view model is indexed by position in its list, not by grid row handle, so the handle
      // is converted first.
      ConstraintViewModel.RemoveColumn(gridView.GetDataSourceRowIndex(rowHandle));
    }

    protected override void InitNewRow(object sender, InitNewRowEventArgs e)
    {
      base.InitNewRow(sender, e);

      ConstraintViewModel.InitializeViewModel(gridView.GetDataSourceRowIndex(e.RowHandle));
    }

    protected override void MoveRow(int rowHandle, int newIndex)
    {
      ConstraintViewModel.MoveColumn(gridView.GetDataSourceRowIndex(rowHandle), newIndex);
      // After the move, focus follows the row: GetRowHandle maps the new list index back to a
      // handle.
      gridView.FocusedRowHandle = gridView.GetRowHandle(newIndex);
    }

    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new DbConstraintViewModel();
    }

    protected override void InitializeBinding()
    {
      gridControl.DataSource = ConstraintViewModel.Columns;
      base.InitializeBinding();
    }

    protected override void RemoveBinding()
    {
      // Unbinding clears the grid's source before base cleanup, the reverse of InitializeBinding.
      gridControl.DataSource = null;
      base.RemoveBinding();
    }

    protected override void OnColumnQueryPopup(object sender, CancelEventArgs e)
    {
      base.OnColumnQueryPopup(sender, e);

      ComboBoxEdit editor = (ComboBoxEdit)sender;

      // The list is cleared before refilling, so repeated openings do not pile up duplicate
      // entries.
      editor.Properties.Items.Clear();
      editor.Properties.Items.AddRange(ConstraintViewModel.GetAvailableColumns());
    }

    protected override void UpdateGrid()
    {
      base.UpdateGrid();

      foreach (GridColumn column in this.gridView.Columns)
      {
        // Every column is first hidden (-1), and only three are shown again below, at positions 1,
        // 2 and 3. Each column's minimum width is its best-fit width, so it cannot shrink below
        // its content.
        column.VisibleIndex = -1;
        column.MinWidth = column.GetBestWidth();
      }

      this.gridView.Columns[NameGridColumnName].VisibleIndex = 1;
      this.gridView.Columns[DataTypeGridColumnName].VisibleIndex = 2;
      this.gridView.Columns[NotNullColumnName].VisibleIndex = 3;

      // Setting MaxWidth equal to MinWidth fixes the NotNull column at its best-fit width.
      this.gridView.Columns[NotNullColumnName].MaxWidth = this.gridView.Columns[NotNullColumnName].MinWidth;

      this.gridView.Columns[NameGridColumnName].ColumnEdit = riColumn;
    }

    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.riColumn)).BeginInit();
      this.SuspendLayout();
      // 
      // pnColumns
      // 
      this.pnColumns.Size = new System.Drawing.Size(365, 203);
      // 
      // DbConstraintColumnsView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = "DbConstraintColumnsView";
      this.Size = new System.Drawing.Size(365, 203);
      ((System.ComponentModel.ISupportInitialize)(this.riColumn)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    } 
  }
}
