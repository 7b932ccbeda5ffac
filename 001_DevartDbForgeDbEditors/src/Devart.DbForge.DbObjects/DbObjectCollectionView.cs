using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Devart.Common;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
  /// <inheritdoc />
  /// <summary>Represents the base view for database object collection viewer documents.</summary>
  public class DbObjectCollectionView : DbObjectView
  {
    /// <inheritdoc />
    /// <summary>
    /// Use this constructor for visual inheritance in derived classes.
    /// Do not forget to override the <see cref="M:DbObjectView.CreateViewModelInstance" /> method.
    /// </summary>
    public DbObjectCollectionView()
    {
      InitializeComponent();
      InitializeImages();
      barManager.SetPopupContextMenu(gcCollection, popupMenu);
      gvCollection.AllowNavigateOutside();
      // All four dictionaries are keyed by column FieldName. They start empty and are read by
      // UpdateGrid and UpdateColumnsWidth.
      this.ColumnCaptions = new Dictionary<string, string>();
      this.ColumnEditors = new Dictionary<string, RepositoryItem>();
      this.ColumnImages = new Dictionary<string, int>();
      this.MaxColumnsWidth = new Dictionary<string, int>();
    }

    #region Properties

    /// <summary>Gets the collection view model.</summary>
    protected DbObjectCollectionViewModel CollectionViewModel
    {
      // This cast throws unless CreateViewModelInstance returns a DbObjectCollectionViewModel.
      // Overrides in derived classes must keep that type.
      get { return (DbObjectCollectionViewModel)this.ViewModel; }
    }

    /// <summary>
    /// Gets the dictionary which stores <see cref="T:DevExpress.XtraGrid.Columns.GridColumn" /> captions.
    /// </summary>
    protected Dictionary<string, string> ColumnCaptions { get; private set; }

    /// <summary>
    /// Gets the dictionary which stores <see cref="T:DevExpress.XtraGrid.Columns.GridColumn" /> in-place editors.
    /// </summary>
    protected Dictionary<string, RepositoryItem> ColumnEditors { get; private set; }

    /// <summary>
    /// Gets the dictionary which stores <see cref="T:DevExpress.XtraGrid.Columns.GridColumn" /> image indices.
    /// </summary>
    protected Dictionary<string, int> ColumnImages { get; private set; }

    /// <summary>
    /// Gets the dictionary which stores <see cref="T:DevExpress.XtraGrid.Columns.GridColumn" /> maximum width.
    /// </summary>
    protected Dictionary<string, int> MaxColumnsWidth { get; private set; }

    #endregion Properties

    #region Methods

    /// <inheritdoc />
    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new DbObjectCollectionViewModel();
    }

    /// <inheritdoc />
    protected override void InitializeBinding()
    {
      base.InitializeBinding();

      // The grid is bound before the updates run, because UpdateGrid works on the grid's columns.
      // UpdateGrid then sets the MinWidth values that UpdateColumnsWidth relies on.
      this.gcCollection.DataSource = this.CollectionViewModel.Items;

      this.UpdateGrid();
      this.UpdateNewItemRowPosition();
      this.UpdateColumnsWidth();
    }

    /// <inheritdoc />
    protected override void RemoveBinding()
    {
      base.RemoveBinding();

      // The data source is cleared first, so the three updates below run against an unbound grid.
      gcCollection.DataSource = null;

      this.UpdateGrid();
      this.UpdateNewItemRowPosition();
      this.UpdateColumnsWidth();
    }

    /// <inheritdoc cref="DbObjectView.RefreshBinding" />
    protected override void RefreshBinding(Control parent = null)
    {
      base.RefreshBinding(parent);

      this.UpdateGrid();
      this.UpdateNewItemRowPosition();
      this.UpdateColumnsWidth();
    }

    /// <summary>Gets the list of columns to display.</summary>
    /// <returns>The list of columns to display.</returns>
    /// <remarks>
    /// <para>Override this method in derived classes to
    /// specify which columns to display.</para>
    /// </remarks>
    protected virtual List<string> GetColumnsToDisplay()
    {
      // The empty default hides every column.
      return new List<string>();
    }

    /// <summary>Determines whether a cell is editable.</summary>
    /// <param name="columnName">The name of the column.</param>
    /// <param name="itemViewModel">The item view model.</param>
    /// <returns><see langword="true" /> if cell is editable; otherwise, <see langword="false" />.</returns>
    /// <remarks>Override this method in derived classes to control the cells states.</remarks>
    protected virtual bool IsCellEditable(string columnName, DbObjectViewModel itemViewModel)
    {
      return true;
    }

    /// <summary>Determines whether a new item cell is editable.</summary>
    /// <param name="columnName">The name of the column.</param>
    /// <returns><see langword="true" /> if new item cell is editable; otherwise, <see langword="false" />.</returns>
    /// <remarks>Override this method in derived classes to control the cells states.</remarks>
    protected virtual bool IsNewItemCellEditable(string columnName)
    {
      return true;
    }

    /// <summary>Prepares a new item view model.</summary>
    /// <param name="itemViewModel">The item view model.</param>
    protected virtual void InitializeNewItem(DbObjectViewModel itemViewModel)
    {
    }

    /// <summary>
    /// Populates the specified new item view model.
    /// </summary>
    /// <param name="itemViewModel">The item view model.</param>
    protected virtual void PopulateNewItem(DbObjectViewModel itemViewModel)
    {
    }

    /// <summary>
    /// Called when the focused item changes; publishes the selected database object.
    /// </summary>
    /// <param name="itemViewModel">The new focused item view model.</param>
    protected virtual void OnFocusedItemChanged(DbObjectViewModel itemViewModel)
    {
      // itemViewModel is dereferenced here, so it must not be null.
      ServiceManager.Events.GetEvent<DbObjectDocumentDbObjectSelected>()
                          .Publish(itemViewModel.DbObject);
    }

    /// <summary>
    /// Called when the new item row gets focus.
    /// </summary>
    protected virtual void OnNewItemRowFocused()
    {
    }

    /// <summary>Called when the focused row changes.</summary>
    /// <param name="rowHandle">The row handle of the new focused row.</param>
    protected void OnFocusedRowChanged(int rowHandle)
    {
      // Any handle that is not a data row, including the new item row, is treated as the new item
      // row.
      if (gvCollection.IsDataRow(rowHandle))
      {
        // Row handles are converted to data source indices before Items is indexed.
        this.OnFocusedItemChanged((DbObjectViewModel)this.CollectionViewModel.Items[gvCollection.GetDataSourceRowIndex(rowHandle)]);
      }
      else
      {
        this.OnNewItemRowFocused();
      }
    }

    /// <summary>Updates the popup menu buttons.</summary>
    protected virtual void UpdatePopupMenuButtons()
    {
    }

    /// <summary>Updates the new item row position.</summary>
    protected virtual void UpdateNewItemRowPosition()
    {
    }

    /// <summary>Updates the grid.</summary>
    protected virtual void UpdateGrid()
    {
      List<string> columns = this.GetColumnsToDisplay();

      foreach (GridColumn column in gvCollection.Columns)
      {
        // The position in GetColumnsToDisplay sets the display order. Fields absent from the list
        // get -1 from IndexOf and are hidden.
        column.VisibleIndex = columns.IndexOf(column.FieldName);
      }

      int bestFitMaxRowCount = gvCollection.BestFitMaxRowCount;
      try
      {
        // With BestFitMaxRowCount at 0, no data rows are measured, so MinWidth reflects the header
        // content only. The finally block restores the caller's value even if a column update
        // throws.
        gvCollection.BestFitMaxRowCount = 0;

        foreach (GridColumn column in gvCollection.VisibleColumns.Cast<GridColumn>().ToArray())
        {
          string fieldName = column.FieldName;

          if (this.ColumnCaptions.ContainsKey(fieldName))
          {
            column.Caption = this.ColumnCaptions[fieldName];
          }

          if (this.ColumnEditors.ContainsKey(fieldName))
          {
            column.ColumnEdit = this.ColumnEditors[fieldName];
          }

          if (this.ColumnImages.ContainsKey(fieldName))
          {
            column.ImageIndex = this.ColumnImages[fieldName];
          }

          column.OptionsColumn.AllowShowHide = false;
          // MinWidth must drop to 0 before Width is set, because a column cannot be narrower than
          // its MinWidth. Width 0 then lets GetBestWidth become the new floor.
          column.MinWidth = 0;
          column.Width = 0;
          column.MinWidth = column.GetBestWidth();

          // A bool column shown with the default editor or a check editor gets MaxWidth equal to
          // MinWidth. This fixed width excludes it from space sharing in UpdateColumnsWidth.
          if (column.ColumnType == typeof(bool))
          {
            if (column.ColumnEdit == null || column.ColumnEdit is RepositoryItemCheckEdit)
            {
              column.MaxWidth = column.MinWidth;
            }
          }
        }
      }
      finally
      {
        gvCollection.BestFitMaxRowCount = bestFitMaxRowCount;
      }
    }

    /// <summary>Updates the columns width.</summary>
    protected void UpdateColumnsWidth()
    {
      // Skip until the window handle exists, because the ViewInfo measurements used below need a
      // created control. With no visible columns there is nothing to size.
      if (!this.IsHandleCreated || gvCollection.VisibleColumns.Count == 0)
      {
        return;
      }

      gvCollection.BestFitColumns();

      foreach (GridColumn column in gvCollection.VisibleColumns.Cast<GridColumn>().ToArray())
      {
        // Each column gets its best width, capped by MaxColumnsWidth when its field has an entry.
        // For example, a best width of 180 with a cap of 120 gives 120. A field with no entry has
        // no cap.
        column.Width = Math.Min(column.GetBestWidth(),
          this.MaxColumnsWidth.ContainsKey(column.FieldName) ? this.MaxColumnsWidth[column.FieldName] : int.MaxValue);
      }

      // This is the panel width minus the total column width. It is negative when the columns
      // overflow. For example, a panel of 560 with columns totalling 400 gives 160.
      int freeSpace = gvCollection.ViewInfo.ViewRects.ColumnPanelWidth - gvCollection.ViewInfo.ViewRects.ColumnTotalWidth;
      // Columns where MinWidth equals MaxWidth are left out because their width is fixed. Checkbox
      // columns are fixed this way by UpdateGrid. The rest are ordered widest first.
      GridColumn[] preferredColumns =
        gvCollection.VisibleColumns.Cast<GridColumn>().Where(column => column.MinWidth != column.MaxWidth).OrderByDescending(column => column.Width).ToArray();
      foreach (GridColumn column in preferredColumns)
      {
        // Every preferred column receives an equal integer share of the measured free space. The
        // division truncates, so the split leaves a remainder.
        column.Width += freeSpace / preferredColumns.Length / preferredColumns.Count();
      }

      // Whatever gap remains after the loop is measured again from ViewInfo and added to the
      // widest column. preferredColumns is ordered widest first, so index 0 is that column.
      preferredColumns[0].Width += gvCollection.ViewInfo.ViewRects.ColumnPanelWidth - gvCollection.ViewInfo.ViewRects.ColumnTotalWidth;
    }

    /// <summary>Determines whether a cell is editable.</summary>
    /// <param name="columnName">The name of the column.</param>
    /// <param name="rowHandle">The row handle of the item.</param>
    /// <returns><see langword="true" /> if the cell is editable; otherwise, <see langword="false" />.</returns>
    protected bool IsCellEditable(string columnName, int rowHandle)
    {
      // cell of the new item row
      if (!gvCollection.IsDataRow(rowHandle))
      {
        return this.IsNewItemCellEditable(columnName);
      }

      // item cell
      return this.IsCellEditable(columnName, (DbObjectViewModel)this.CollectionViewModel.Items[gvCollection.GetDataSourceRowIndex(rowHandle)]);
    }

    /// <summary>Called when the KeyDown event of the grid view occurs.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:System.Windows.Forms.KeyEventArgs" /> instance containing the event data.</param>
    protected virtual void OnGridViewKeyDown(object sender, KeyEventArgs e)
    {
    }

    /// <summary>Called when the MouseDown event of the grid view occurs.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs" /> instance containing the event data.</param>
    protected virtual void OnGridViewMouseDown(object sender, MouseEventArgs e)
    {
    }

    /// <summary>Called when the MouseMove event of the grid view occurs.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs" /> instance containing the event data.</param>
    protected virtual void OnGridViewMouseMove(object sender, MouseEventArgs e)
    {
    }

    /// <summary>Called when the DragDrop event of the grid control occurs.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="T:System.Windows.Forms.DragEventArgs" /> that contains the event data.</param>
    protected virtual void OnGridControlDragDrop(object sender, DragEventArgs e)
    {
    }

    /// <summary>Called when the DragOver event of the grid control occurs.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="T:System.Windows.Forms.DragEventArgs" /> that contains the event data.</param>
    protected virtual void OnGridControlDragOver(object sender, DragEventArgs e)
    {
    }

    /// <summary>Called when the QueryContinueDrag event of the grid control occurs.</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A QueryContinueDragEventArgs that contains the event data.</param>
    protected virtual void OnGridControlQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
    {
    }

    /// <summary>
    /// Determines whether showing the popup menu is allowed.
    /// </summary>
    /// <returns><see langword="true" /> if showing the popup menu is allowed; otherwise, <see langword="false" />.</returns>
    protected virtual bool AllowShowPopup()
    {
      return true;
    }

    private void InitializeImages()
    {
      // Without an image service, the grid and bar manager get no image list, and ColumnImages
      // indices show no image.
      if (ServiceManager.Images == null)
      {
        return;
      }
      gvCollection.Images = ServiceManager.Images.ImageList;
      barManager.Images = ServiceManager.Images.ImageList;
    }

    /// <summary>
    /// Handles the InitNewRow event of the gvCollection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs" /> instance containing the event data.</param>
    private void gvCollection_InitNewRow(object sender, InitNewRowEventArgs e)
    {
      // When InitNewRow fires, the new item already has a data source index, so the lookup finds
      // it in Items.
      this.InitializeNewItem((DbObjectViewModel)this.CollectionViewModel.Items[gvCollection.GetDataSourceRowIndex(e.RowHandle)]);
    }

    /// <summary>
    /// Handles the CellValueChanged event of the gvCollection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs" /> instance containing the event data.</param>
    private void gvCollection_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
      if (gvCollection.IsNewItemRow(e.RowHandle))
      {
        // An edit in the new item row is posted and the row is committed on every cell change. The
        // item therefore enters the collection without the user leaving the row.
        gvCollection.PostEditor();
        gvCollection.UpdateCurrentRow();
      }
    }

    /// <summary>
    /// Handles the ValidateRow event of the gvCollection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs" /> instance containing the event data.</param>
    private void gvCollection_ValidateRow(object sender, ValidateRowEventArgs e)
    {
      if (!gvCollection.IsNewItemRow(e.RowHandle))
      {
        return;
      }

      // Make sure data row is valid
      int rowIndex = gvCollection.GetDataSourceRowIndex(e.RowHandle);
      // A negative index means the new item row has no data source row yet, so there is nothing to
      // populate.
      if (rowIndex < 0)
      {
        return;
      }

      this.PopulateNewItem((DbObjectViewModel)this.CollectionViewModel.Items[rowIndex]);

      // The row is committed again so values set by PopulateNewItem reach the collection.
      gvCollection.UpdateCurrentRow();
    }

    /// <summary>
    /// Handles the ShowingEditor event of the gvCollection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:System.ComponentModel.CancelEventArgs" /> instance containing the event data.</param>
    private void gvCollection_ShowingEditor(object sender, CancelEventArgs e)
    {
      // The |= keeps a cancel already requested by another handler. This handler can block editing
      // but never re-enable it.
      e.Cancel |= !this.IsCellEditable(gvCollection.FocusedColumn.FieldName, gvCollection.FocusedRowHandle);
    }

    /// <summary>
    /// Handles the FocusedRowChanged event of the gvCollection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs" /> instance containing the event data.</param>
    private void gvCollection_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      this.OnFocusedRowChanged(e.FocusedRowHandle);
    }

    /// <summary>
    /// Handles the FocusedRowObjectChanged event of the gvCollection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventArgs" /> instance containing the event data.</param>
    private void gvCollection_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
    {
      // This is routed through the same path as a focused row change, so the focused row's handler
      // runs for this event too.
      this.OnFocusedRowChanged(e.RowHandle);
    }

    /// <summary>
    /// Handles the CustomDrawCell event of the gvCollection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs" /> instance containing the event data.</param>
    private void gvCollection_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
      if (this.IsCellEditable(e.Column.FieldName, e.RowHandle))
      {
        return;
      }

      // Preserve readonly checkbox appearance
      GridCellInfo cell = e.Cell as GridCellInfo;
      if (cell == null)
      {
        return;
      }

      // A read-only checkbox is drawn in the disabled state. Other read-only cells keep their
      // default drawing here.
      CheckEditViewInfo viewInfo = cell.ViewInfo as CheckEditViewInfo;
      if (viewInfo != null)
      {
        viewInfo.CheckInfo.State = ObjectState.Disabled;
        return;
      }
    }

    /// <summary>
    /// Handles the RowCellStyle event of the gvCollection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs" /> instance containing the event data.</param>
    private void gvCollection_RowCellStyle(object sender, RowCellStyleEventArgs e)
    {
      if (this.IsCellEditable(e.Column.FieldName, e.RowHandle))
      {
        return;
      }

      // Read-only cells are drawn in the skin's main text color.
      e.Appearance.ForeColor = ServiceManager.VisualStyle.GetColor(SkinColors.MainText);
    }

    /// <summary>
    /// While an in-place editor has focus, the focused window is the editor rather than
    /// gcCollection, so popup shortcuts are cancelled.
    /// </summary>
    private void barManager_ShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
    {
      // May be called before showing the popup menu so update the menu items
      this.UpdatePopupMenuButtons();

      // Prevent popup shortcuts from being processed if doesn't fit the criteria,
      // e.g. when popup isn't visible
      e.Cancel = !this.AllowShowPopup() || !e.Item.Enabled || e.Item.Visibility == BarItemVisibility.Never || gcCollection != Control.FromHandle(UnsafeNativeMethods.GetFocus());
    }

    private void gvCollection_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
    {
      // Bool cells activate their editor on mouse press. All other cells wait for mouse release.
      gvCollection.OptionsBehavior.EditorShowMode = e.FocusedColumn.ColumnType == typeof(bool)
        ? EditorShowMode.MouseDown : EditorShowMode.MouseUp;
    }

    private void gvCollection_CellValueChanging(object sender, CellValueChangedEventArgs e)
    {
      if (e.Column.ColumnType == typeof(bool))
      {
        // The checkbox value is written into the row as soon as it changes, rather than when the
        // editor closes.
        this.gvCollection.SetRowCellValue(e.RowHandle, e.Column, e.Value);
      }
    }

    private void gcCollection_SizeChanged(object sender, EventArgs e)
    {
      // Column widths are redistributed whenever the grid control is resized.
      this.UpdateColumnsWidth();
    }

    private void popupMenu_BeforePopup(object sender, CancelEventArgs e)
    {
      e.Cancel = !this.AllowShowPopup();

      this.UpdatePopupMenuButtons();
    }

    private void gvCollection_KeyDown(object sender, KeyEventArgs e)
    {
      this.OnGridViewKeyDown(sender, e);
    }

    private void gvCollection_MouseDown(object sender, MouseEventArgs e)
    {
      this.OnGridViewMouseDown(sender, e);
    }

    private void gvCollection_MouseMove(object sender, MouseEventArgs e)
    {
      this.OnGridViewMouseMove(sender, e);
    }

    private void gcCollection_DragDrop(object sender, DragEventArgs e)
    {
      this.OnGridControlDragDrop(sender, e);
    }

    private void gcCollection_DragOver(object sender, DragEventArgs e)
    {
      this.OnGridControlDragOver(sender, e);
    }

    private void gcCollection_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
    {
      this.OnGridControlQueryContinueDrag(sender, e);
    }

    private void gvCollection_GotFocus(object sender, EventArgs e)
    {
      // Only a data row republishes its object when the grid gains focus. The new item row
      // publishes nothing.
      if (!gvCollection.IsDataRow(gvCollection.FocusedRowHandle))
      {
        return;
      }
      DbObjectViewModel itemViewModel = (DbObjectViewModel)this.CollectionViewModel.Items[gvCollection.GetDataSourceRowIndex(gvCollection.FocusedRowHandle)];

      ServiceManager.Events.GetEvent<DbObjectDocumentDbObjectSelected>()
                          .Publish(itemViewModel.DbObject);
    }

    /// <summary>Releases unmanaged and - optionally - managed resources.</summary>
    /// <param name="disposing"><see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion Methods

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.gvCollection = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gcCollection = new DevExpress.XtraGrid.GridControl();
      this.barManager = new DevExpress.XtraBars.BarManager(this.components);
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.gvCollection)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcCollection)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
      this.SuspendLayout();
      // 
      // gvCollection
      // 
      this.gvCollection.GridControl = this.gcCollection;
      this.gvCollection.Name = "gvCollection";
      this.gvCollection.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
      this.gvCollection.OptionsCustomization.AllowFilter = false;
      this.gvCollection.OptionsCustomization.AllowGroup = false;
      this.gvCollection.OptionsCustomization.AllowSort = false;
      this.gvCollection.OptionsFilter.AllowFilterEditor = false;
      this.gvCollection.OptionsFind.ShowFindButton = false;
      this.gvCollection.OptionsMenu.EnableColumnMenu = false;
      this.gvCollection.OptionsMenu.EnableGroupPanelMenu = false;
      this.gvCollection.OptionsNavigation.UseTabKey = true;
      this.gvCollection.OptionsView.ColumnAutoWidth = false;
      this.gvCollection.OptionsView.ShowGroupPanel = false;
      this.gvCollection.OptionsView.ShowIndicator = false;
      this.gvCollection.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvCollection_CustomDrawCell);
      this.gvCollection.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gvCollection_RowCellStyle);
      this.gvCollection.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvCollection_ShowingEditor);
      this.gvCollection.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gvCollection_InitNewRow);
      this.gvCollection.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvCollection_FocusedRowChanged);
      this.gvCollection.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gvCollection_FocusedRowObjectChanged);
      this.gvCollection.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvCollection_FocusedColumnChanged);
      this.gvCollection.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvCollection_CellValueChanged);
      this.gvCollection.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvCollection_CellValueChanging);
      this.gvCollection.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gvCollection_ValidateRow);
      this.gvCollection.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvCollection_KeyDown);
      this.gvCollection.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvCollection_MouseDown);
      this.gvCollection.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gvCollection_MouseMove);
      this.gvCollection.GotFocus += new System.EventHandler(this.gvCollection_GotFocus);
      // 
      // gcCollection
      // 
      this.gcCollection.AllowDrop = true;
      this.gcCollection.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gcCollection.Location = new System.Drawing.Point(0, 0);
      this.gcCollection.MainView = this.gvCollection;
      this.gcCollection.MenuManager = this.barManager;
      this.gcCollection.Name = "gcCollection";
      this.gcCollection.Size = new System.Drawing.Size(560, 324);
      this.gcCollection.TabIndex = 0;
      this.gcCollection.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCollection});
      this.gcCollection.SizeChanged += new System.EventHandler(this.gcCollection_SizeChanged);
      this.gcCollection.DragDrop += new System.Windows.Forms.DragEventHandler(this.gcCollection_DragDrop);
      this.gcCollection.DragOver += new System.Windows.Forms.DragEventHandler(this.gcCollection_DragOver);
      this.gcCollection.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.gcCollection_QueryContinueDrag);
      // 
      // barManager
      // 
      this.barManager.DockControls.Add(this.barDockControlTop);
      this.barManager.DockControls.Add(this.barDockControlBottom);
      this.barManager.DockControls.Add(this.barDockControlLeft);
      this.barManager.DockControls.Add(this.barDockControlRight);
      this.barManager.Form = this;
      this.barManager.MaxItemId = 0;
      this.barManager.ShortcutItemClick += new DevExpress.XtraBars.ShortcutItemClickEventHandler(this.barManager_ShortcutItemClick);
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
      this.barDockControlTop.Size = new System.Drawing.Size(560, 0);
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.barDockControlBottom.Location = new System.Drawing.Point(0, 324);
      this.barDockControlBottom.Size = new System.Drawing.Size(560, 0);
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
      this.barDockControlLeft.Size = new System.Drawing.Size(0, 324);
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
      this.barDockControlRight.Location = new System.Drawing.Point(560, 0);
      this.barDockControlRight.Size = new System.Drawing.Size(0, 324);
      // 
      // popupMenu
      // 
      this.popupMenu.Manager = this.barManager;
      this.popupMenu.Name = "popupMenu";
      this.popupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu_BeforePopup);
      // 
      // DbObjectCollectionView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.gcCollection);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Name = "DbObjectCollectionView";
      this.Size = new System.Drawing.Size(560, 324);
      ((System.ComponentModel.ISupportInitialize)(this.gvCollection)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gcCollection)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private System.ComponentModel.IContainer components;
    protected DevExpress.XtraGrid.GridControl gcCollection;
    protected DevExpress.XtraGrid.Views.Grid.GridView gvCollection;
    protected DevExpress.XtraBars.BarManager barManager;
    protected DevExpress.XtraBars.PopupMenu popupMenu;
    protected DevExpress.XtraBars.BarDockControl barDockControlTop;
    protected DevExpress.XtraBars.BarDockControl barDockControlBottom;
    protected DevExpress.XtraBars.BarDockControl barDockControlLeft;
    protected DevExpress.XtraBars.BarDockControl barDockControlRight;
  }
}
