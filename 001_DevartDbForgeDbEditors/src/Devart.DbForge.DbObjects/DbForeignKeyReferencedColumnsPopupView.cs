/*
 * Read-only list of a foreign key's referenced columns, with no headers, shown in a popup. A
 * caller assigns an IBindingList to DataSource, which binds the grid and lays out the Name and
 * SummaryInfo columns. A row click or the Enter key raises SelectItem, and the handler reads
 * SelectedViewModel to get the item in the focused row. RowsCount gives the number of rows in the
 * bound list.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Devart.DbForge.DbObjects
{
  public class DbForeignKeyReferencedColumnsPopupView : UserControl
  {
    private string nameGridColumnName;
    private string summaryGridColumnName;
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraGrid.GridControl gcColumns;
    private DevExpress.XtraGrid.Views.Grid.GridView gvColumns;
    
    public DbForeignKeyReferencedColumnsPopupView()
      : base()
    {
      InitializeComponent();

      DbForeignKeyReferencedColumnViewModel constraintColumn = new DbForeignKeyReferencedColumnViewModel();
      NameGridColumnName = "Name";
      SummaryGridColumnName = "SummaryInfo";
      constraintColumn.TryDispose();
    }

    public IBindingList DataSource
    {
      get { return (IBindingList)gcColumns.DataSource; }
      set 
      {
        gcColumns.DataSource = value;
        
        UpdateGrid();
      }
    }

    public int RowsCount
    {
      get { return this.gvColumns.DataController.ListSourceRowCount; }
    }

    public DbForeignKeyReferencedColumnViewModel SelectedViewModel
    {
      // The focused row handle is mapped to its list index before indexing into the bound list.
      get { return (DbForeignKeyReferencedColumnViewModel)DataSource[gvColumns.GetDataSourceRowIndex(gvColumns.FocusedRowHandle)]; }
    }

    protected string NameGridColumnName
    {
      get { return nameGridColumnName; }
      private set { nameGridColumnName = value; }
    }

    protected string SummaryGridColumnName
    {
      get { return summaryGridColumnName; }
      private set { summaryGridColumnName = value; }
    }

    private void UpdateGrid()
    {
      // Nothing is laid out while no list is bound, for example after DataSource is set to null.
      if (gcColumns.DataSource == null)
      {
        return;
      }
      
      foreach (GridColumn column in this.gvColumns.Columns)
      {
        // All columns are hidden, and only Name (first) and SummaryInfo (second) are shown again.
        column.VisibleIndex = -1;
      }

      this.gvColumns.Columns[NameGridColumnName].VisibleIndex = 0;
      this.gvColumns.Columns[SummaryGridColumnName].VisibleIndex = 1;

      this.gvColumns.Columns[SummaryGridColumnName].Width = 0;
      // The summary column is fixed at its best-fit width by making MinWidth and MaxWidth the same
      // value.
      this.gvColumns.Columns[SummaryGridColumnName].MaxWidth = this.gvColumns.Columns[SummaryGridColumnName].MinWidth = this.gvColumns.Columns[SummaryGridColumnName].GetBestWidth();

      // Width and MinWidth are reset to zero before the best-fit width becomes the new minimum.
      this.gvColumns.Columns[NameGridColumnName].Width = this.gvColumns.Columns[NameGridColumnName].MinWidth = 0;
      this.gvColumns.Columns[NameGridColumnName].MinWidth = this.gvColumns.Columns[NameGridColumnName].GetBestWidth();

      this.gvColumns.Columns[SummaryGridColumnName].Width = this.gvColumns.Columns[SummaryGridColumnName].MinWidth = 0;
      // The summary minimum is recomputed the same way, while MaxWidth keeps the value set above.
      this.gvColumns.Columns[SummaryGridColumnName].MinWidth = this.gvColumns.Columns[SummaryGridColumnName].GetBestWidth();
    }

    private void OnSelectItem()
    {
      // The event is raised only when a handler is attached.
      if (SelectItem != null)
      {
        SelectItem(this, EventArgs.Empty);
      }
    }

    private void gvColumns_RowClick(object sender, RowClickEventArgs e)
    {
      OnSelectItem();
    }

    private void gvColumns_KeyDown(object sender, KeyEventArgs e)
    {
      // Only Enter counts as a selection; other keys are left to the grid.
      if (e.KeyCode == Keys.Enter)
      {
        OnSelectItem();
      }
    }

    public event EventHandler SelectItem;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.gcColumns = new DevExpress.XtraGrid.GridControl();
      this.gvColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
      ((System.ComponentModel.ISupportInitialize)(this.gcColumns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvColumns)).BeginInit();
      this.SuspendLayout();
      // 
      // gcColumns
      // 
      this.gcColumns.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gcColumns.Location = new System.Drawing.Point(0, 0);
      this.gcColumns.MainView = this.gvColumns;
      this.gcColumns.Name = "gcColumns";
      this.gcColumns.Size = new System.Drawing.Size(370, 218);
      this.gcColumns.TabIndex = 0;
      this.gcColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvColumns});
      // 
      // gvColumns
      // 
      this.gvColumns.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
      this.gvColumns.GridControl = this.gcColumns;
      this.gvColumns.Name = "gvColumns";
      this.gvColumns.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
      this.gvColumns.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
      this.gvColumns.OptionsBehavior.Editable = false;
      this.gvColumns.OptionsCustomization.AllowColumnMoving = false;
      this.gvColumns.OptionsCustomization.AllowColumnResizing = false;
      this.gvColumns.OptionsCustomization.AllowFilter = false;
      this.gvColumns.OptionsCustomization.AllowGroup = false;
      this.gvColumns.OptionsCustomization.AllowSort = false;
      this.gvColumns.OptionsFind.AllowFindPanel = false;
      this.gvColumns.OptionsNavigation.UseTabKey = false;
      this.gvColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gvColumns.OptionsView.ShowColumnHeaders = false;
      this.gvColumns.OptionsView.ShowGroupedColumns = true;
      this.gvColumns.OptionsView.ShowGroupPanel = false;
      this.gvColumns.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
      this.gvColumns.OptionsView.ShowIndicator = false;
      this.gvColumns.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
      this.gvColumns.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gvColumns_RowClick);
      this.gvColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvColumns_KeyDown);
      // 
      // DbForeignKeyReferencedColumnsPopupView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.gcColumns);
      this.Name = "DbForeignKeyReferencedColumnsPopupView";
      this.Size = new System.Drawing.Size(370, 218);
      ((System.ComponentModel.ISupportInitialize)(this.gcColumns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvColumns)).EndInit();
      this.ResumeLayout(false);

    }
  }
}
