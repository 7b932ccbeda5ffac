/*
 * Edits the referenced columns of a foreign key in a grid bound to the ReferencedColumns list of a
 * DbForeignKeyViewModel. Only the Name cell can be edited, through a popup that lists the columns
 * the view model reports as available; picking one copies that column into the focused row. Row
 * deletes, inserts and moves are passed to the view model by data-source index, not by grid row
 * handle. A referenced-table-changed event that passes SameReferenceEventFilter makes the view
 * model describe its columns again. Unbinding swaps in the lists of an empty view model.
 */
namespace Devart.DbForge.DbObjects
{
    using System;
    using System.Collections.Generic;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraEditors;
    using Devart.Shell;
    using DevExpress.XtraGrid.Repository;
    using DevExpress.XtraEditors.Repository;
    using System.ComponentModel;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.Utils;

    public class DbForeignKeyReferencedColumnsView: DbColumnsListView
    {
        /// <summary>
        /// Hosted inside pcContainer; its SelectItem event is what fills the focused row from the
        /// popup choice.
        /// </summary>
        protected DbForeignKeyReferencedColumnsPopupView popupControl;

        private System.ComponentModel.IContainer components;
        protected DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit riReferencedColumn;
        protected DevExpress.XtraEditors.PopupContainerControl pcContainer;

        /// <summary>
        /// Grid field names, set in InitializePropertyNames and then used as keys for captions and
        /// for column lookups in UpdateGrid.
        /// </summary>
        protected string NameGridColumnName { get; set; }
        protected string DataTypeGridColumnName { get; set; }
        protected string UniqueGridColumnName { get; set; }
        protected string PrimaryGridColumnName { get; set; }

        public DbForeignKeyReferencedColumnsView() 
            : base()
        {
            InitializeComponent();

            popupControl = new DbForeignKeyReferencedColumnsPopupView();
            popupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            // Hooked before the popup is added to pcContainer, so a pick is handled from the first
            // time the popup shows.
            popupControl.SelectItem += new EventHandler(SelectItem);
            this.pcContainer.Controls.Add(popupControl);

        }

        /// <summary>
        /// The cast assumes ViewModel is a DbForeignKeyViewModel, the type CreateViewModelInstance
        /// returns; any other type throws InvalidCastException.
        /// </summary>
        private DbForeignKeyViewModel ForeignKeyViewModel
        {
            get { return (DbForeignKeyViewModel)this.ViewModel; }
        }

        protected override void InitializePropertyNames()
        {
            base.InitializePropertyNames();
            DbForeignKeyReferencedColumnViewModel column = new DbForeignKeyReferencedColumnViewModel();
            NameGridColumnName = "Name";
            DataTypeGridColumnName = "DataType";
            UniqueGridColumnName = "Unique";
            PrimaryGridColumnName = "Primary";
            column.TryDispose();
        }

        protected override void InitializeColumnCaptions()
        {
            base.InitializeColumnCaptions();
            this.ColumnCaptions.Add(NameGridColumnName, DbEditorsSR.DbColumnsViewName);
            this.ColumnCaptions.Add(DataTypeGridColumnName, DbEditorsSR.DbColumnsViewDataType);
            this.ColumnCaptions.Add(UniqueGridColumnName, DbEditorsSR.DbForeignKeyReferencedColumnsViewUnique);
            this.ColumnCaptions.Add(PrimaryGridColumnName, DbEditorsSR.DbForeignKeyReferencedColumnsViewPrimary);
        }

        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new DbForeignKeyViewModel();
        }

        protected override void SubscribeEvents(bool subscribe)
        {
            // Subscribing and unsubscribing are kept symmetric, so a view that is unbound stops
            // reacting to referenced-table changes.
            base.SubscribeEvents(subscribe);
            if (subscribe)
                ServiceManager.Events.GetEvent<DbForeignKeyReferencedTableChangedEvent>().Subscribe(OnReferencedTableChanged, SameReferenceEventFilter);
            else
                ServiceManager.Events.GetEvent<DbForeignKeyReferencedTableChangedEvent>().Unsubscribe(OnReferencedTableChanged);
        }

        protected override bool IsCellEditable(GridColumn column, int rowHandle)
        {
            // A cell is editable only when the base allows it and it belongs to the Name column;
            // the other three columns follow from the chosen column.
            return base.IsCellEditable(column, rowHandle) && column.FieldName == NameGridColumnName;
        }

        protected virtual void OnReferencedTableChanged(DbForeignKey foreignKey)
        {
            ForeignKeyViewModel.TryDescribeColumns();
        }

        protected virtual void OnReferencedColumnQueryPopup(object sender, CancelEventArgs e)
        {
            this.popupControl.DataSource = ForeignKeyViewModel.GetAvailableReferencedColumns();
            // Using |= keeps a cancel already set by another handler, and an empty list (RowsCount
            // 0) also cancels, so an empty popup never opens.
            e.Cancel |= this.popupControl.RowsCount < 1;
        }


        protected override void UpdateGrid()
        {
            base.UpdateGrid();
            // With nothing bound, the grid has no generated columns for the lookups below.
            if (this.gridControl.DataSource == null)
                return;
            foreach (GridColumn column in gridView.Columns)
            {
                // Every column is hidden first, so only the four columns placed below are shown,
                // in the order Name, DataType, Unique, Primary.
                column.VisibleIndex = -1;
                column.Width = 0;
                column.MinWidth = column.GetBestWidth();
                column.OptionsColumn.AllowShowHide = false;
            }

            this.gridView.Columns[this.NameGridColumnName].VisibleIndex = 0;
            this.gridView.Columns[this.DataTypeGridColumnName].VisibleIndex = 1;
            this.gridView.Columns[this.UniqueGridColumnName].VisibleIndex = 2;
            this.gridView.Columns[this.PrimaryGridColumnName].VisibleIndex = 3;

            this.gridView.Columns[this.NameGridColumnName].ColumnEdit = riReferencedColumn;
            // Setting MaxWidth equal to the best-fit MinWidth fixes the width of the two flag
            // columns.
            this.gridView.Columns[this.UniqueGridColumnName].MaxWidth = this.gridView.Columns[this.UniqueGridColumnName].MinWidth;
            this.gridView.Columns[this.PrimaryGridColumnName].MaxWidth = this.gridView.Columns[this.PrimaryGridColumnName].MinWidth;

        }

        protected override void DeleteRowInternal(int rowHandle)
        {
            // GetDataSourceRowIndex turns the grid handle into a list position, because the two
            // can differ when the grid is sorted.
            this.ForeignKeyViewModel.RemoveReferencedColumn(gridView.GetDataSourceRowIndex(rowHandle));
        }

        protected override void InitNewRow(object sender, InitNewRowEventArgs e)
        {
            base.InitNewRow(sender, e);
            this.ForeignKeyViewModel.InitializeReferencedColumnViewModel(gridView.GetDataSourceRowIndex(e.RowHandle));
        }

        protected override void MoveRow(int rowHandle, int newIndex)
        {
            this.ForeignKeyViewModel.MoveReferencedColumn(gridView.GetDataSourceRowIndex(rowHandle), newIndex);
            // Focus moves to the handle at the new position, so the moved row stays selected.
            gridView.FocusedRowHandle = gridView.GetRowHandle(newIndex);
        }

        protected override void InitializeBinding()
        {
            // The grid is bound before TryDescribeColumns runs, and base binding comes last.
            this.gridControl.DataSource = this.ForeignKeyViewModel.ReferencedColumns;
            this.ForeignKeyViewModel.TryDescribeColumns();
            base.InitializeBinding();
        }

        protected override void RemoveBinding()
        {
            // A new empty model supplies empty lists, so the grid and the popup hold no rows from
            // the model being unbound.
            DbForeignKeyViewModel emptyModel = (DbForeignKeyViewModel)this.CreateViewModel();
            this.gridControl.DataSource = emptyModel.ReferencedColumns;
            this.popupControl.DataSource = emptyModel.GetAvailableReferencedColumns();
            base.RemoveBinding();
        }

        private void RiReferencedColumnQueryPopup(object sender, CancelEventArgs e)
        {
            OnReferencedColumnQueryPopup(sender, e);
        }

        private void SelectItem(object sender, EventArgs e)
        {
            // The cast relies on the Name cell's popup editor being active, since only that editor
            // opens this popup.
            PopupContainerEdit containerEdit = (PopupContainerEdit)gridView.ActiveEditor;
            containerEdit.ClosePopup();
            DbForeignKeyReferencedColumnViewModel source = popupControl.SelectedViewModel;
            // The pending edit is posted before the text is set; CopyTo then fills the whole row
            // item, so DataType, Unique and Primary match the chosen column.
            this.PostEditor();
            containerEdit.Text = source.Name;
            DbForeignKeyReferencedColumnViewModel destination = (DbForeignKeyReferencedColumnViewModel)((IBindingList)gridView.DataSource)[gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle)];
            source.CopyTo(destination);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the popup editor with a combo button, pcContainer as its popup, and
        /// RiReferencedColumnQueryPopup as its QueryPopUp handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.pcContainer = new DevExpress.XtraEditors.PopupContainerControl();
            this.riReferencedColumn = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            ((System.ComponentModel.ISupportInitialize)(this.riColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riReferencedColumn)).BeginInit();
            this.SuspendLayout();
            // 
            // pnColumns
            // 
            this.pnColumns.Size = new System.Drawing.Size(431, 249);
            // 
            // pcContainer
            // 
            this.pcContainer.Location = new System.Drawing.Point(0, 0);
            this.pcContainer.Name = "pcContainer";
            this.pcContainer.Size = new System.Drawing.Size(200, 100);
            this.pcContainer.TabIndex = 0;
            // 
            // riReferencedColumn
            // 
            this.riReferencedColumn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riReferencedColumn.Name = "riReferencedColumn";
            this.riReferencedColumn.PopupControl = this.pcContainer;
            this.riReferencedColumn.ShowPopupCloseButton = false;
            this.riReferencedColumn.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.RiReferencedColumnQueryPopup);
            // 
            // DbForeignKeyReferencedColumnsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DbForeignKeyReferencedColumnsView";
            this.Size = new System.Drawing.Size(431, 249);
            ((System.ComponentModel.ISupportInitialize)(this.riColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riReferencedColumn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
