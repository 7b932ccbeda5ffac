/*
 * Shows a database's filegroups in a grid grouped by filegroup type, with a toolbar that adds row,
 * filestream or memory-optimized filegroups and removes the focused one. The grid is bound to the
 * view model's Filegroups list in InitializeBinding and to an empty list in RemoveBinding. After
 * either, and after the database object changes, UpdateGrid lays out the columns and
 * UpdateControlState recomputes the toolbar. The view model decides what may be added, removed or
 * edited, and the view converts the focused grid row to a data-source index for each of those
 * calls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Devart.DbForge.SqlServer;
using Devart.Shell;

using FileGroups;
using FileGroupViewModels;

namespace Devart.DbForge.DbObjects.SqlServer 
{
	public partial class SqlDatabaseFilegroupsView : DbObjectView
	{
        #region Constants Members
        /// <summary>
        /// Field names of the grid columns, set by MakeColumns. UpdateGrid, AddFilegroup and
        /// gvFilegroups_ShowingEditor look columns up by these strings, so they must be set before
        /// any of those run and must match the grid's column field names.
        /// </summary>
        private string FilaName { get; set; }
        private string FilaGroupType { get; set; }
        private string FilaDefault { get; set; }
        private string FilaReadOnly { get; set; }
        private string FilaFilesCount { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDatabaseFilegroupsView"/> class.
        /// </summary>
        public SqlDatabaseFilegroupsView()
        {
            // Runs first because the calls below set properties on the toolbar items and bar that
            // it creates.
            this.InitializeComponent();

            this.InitializeControlStrings();
            this.MakeColumns();
            this.LoadImages();
        }

        /// <summary>
        /// Hides the base property with a typed cast. This works because CreateViewModelInstance
        /// always supplies a FileGroupsViewModel.
        /// </summary>
        private new FileGroupsViewModel ViewModel
        {
            get { return (FileGroupsViewModel)base.ViewModel; }
        }

        /// <summary>
        /// Creates the view model instance.
        /// </summary>
        /// <returns>The instance of the view model to be associated with the view.</returns>
        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new FileGroupsViewModel();
        }

        /// <summary>
        /// Initializes the binding.
        /// </summary>
        protected override void InitializeBinding()
        {
            base.InitializeBinding();
            gcFilegroups.DataSource = ViewModel.Filegroups;
            // The layout is rebuilt after the data source is set, since the columns and the groups
            // come from the bound rows.
            this.UpdateGrid();
            this.UpdateControlState();
        }

        /// <summary>
        /// Removes the binding.
        /// </summary>
        protected override void RemoveBinding()
        {
            base.RemoveBinding();
            // An empty list of the same row type replaces the view model's list, so the grid shows
            // no rows and no longer refers to the old view model's data.
            gcFilegroups.DataSource = new List<FileGroupViewModel>();
            this.UpdateGrid();
            this.UpdateControlState();
        }

        /// <summary>
        /// A different database object can change the filegroups and which filegroup types are
        /// supported, so the layout and the toolbar state are refreshed.
        /// </summary>
        protected override void OnDbObjectChanged()
        {
            base.OnDbObjectChanged();
            this.UpdateGrid();
            this.UpdateControlState();
        }

        private void UpdateGrid()
        {
            // Each column is shrunk to 10 and then widened to its best width, with MinWidth tied
            // to Width so it can't be narrowed below its content. It is then hidden, so only the
            // four columns made visible below are shown.
            for (int i = 0; i < gvFilegroups.Columns.Count; i++)
            {
                GridColumn c = gvFilegroups.Columns[i];
                c.MinWidth = c.Width = 10;
                c.MinWidth = c.Width = c.GetBestWidth();
                c.VisibleIndex = -1;
            }
            gvFilegroups.Columns[this.FilaName].VisibleIndex = 0;
            gvFilegroups.Columns[this.FilaFilesCount].VisibleIndex = 1;
            gvFilegroups.Columns[this.FilaDefault].VisibleIndex = 2;
            gvFilegroups.Columns[this.FilaReadOnly].VisibleIndex = 3;

            // Grouping by the type column creates one group row per filegroup type, whose text
            // gvFilegroups_CustomDrawGroupRow replaces. Expanding all groups keeps every filegroup
            // visible.
            gvFilegroups.Columns[this.FilaGroupType].GroupIndex = 0;
            gvFilegroups.ExpandAllGroups();

            gvFilegroups.Columns[this.FilaName].Caption = SqlObjectEditorsRes.FilegroupGridPanel_colName_Caption;
            gvFilegroups.Columns[this.FilaFilesCount].Caption = SqlObjectEditorsRes.FilegroupGridPanel_colFilesCount_Caption;
            gvFilegroups.Columns[this.FilaDefault].Caption = SqlObjectEditorsRes.FilegroupGridPanel_colDefault_Caption;
            gvFilegroups.Columns[this.FilaReadOnly].Caption = SqlObjectEditorsRes.FilegroupGridPanel_colReadOnly_Caption;
        }

        private void UpdateControlState()
        {
            // Every button is disabled and the memory-optimized one hidden first, so with no
            // database object the toolbar does nothing.
            biRemove.Enabled = false;
            biAddRow.Enabled = biAddFilestream.Enabled = biAddMemoryOptimized.Enabled = false;
            biAddMemoryOptimized.Visibility = BarItemVisibility.Never;

            if (this.DbObject == null)
                return;

            this.biAddMemoryOptimized.Visibility = ViewModel.IsMemoryOptimizedSupported() ? BarItemVisibility.Always : BarItemVisibility.Never;
            biAddRow.Enabled = ViewModel.CanAddFilegroup(SqlDbFileGroupType.Rows);
            biAddFilestream.Enabled = ViewModel.CanAddFilegroup(SqlDbFileGroupType.FileStreamDataFilegroup);
            biAddMemoryOptimized.Enabled = ViewModel.CanAddFilegroup(SqlDbFileGroupType.MemoryOptimizedDataFilegroup);

            // A focused group row has no data index, so Remove also needs a data row. The visual
            // row handle is mapped to a list index because grouping reorders the rows.
            biRemove.Enabled = gvFilegroups.IsDataRow(gvFilegroups.FocusedRowHandle) && ViewModel.IsNonPrimaryFileGroup(gvFilegroups.GetDataSourceRowIndex(gvFilegroups.FocusedRowHandle));
        }

        private void AddFilegroup(SqlDbFileGroupType type)
        {
            // The toolbar is refreshed right after adding, because the limits CanAddFilegroup
            // checks may now be reached.
            ViewModel.AddFileGroup(type);
            this.UpdateControlState();

            // LocateByValue finds the first row of the added type, not necessarily the new one.
            // Expanding that row's parent group still opens the group the new filegroup went into,
            // which may have just been created collapsed.
            int rowId = gvFilegroups.LocateByValue(FilaGroupType, type);
            gvFilegroups.ExpandGroupRow(gvFilegroups.GetParentRowHandle(rowId));
        }

        private void MakeColumns()
        {
            using (FileGroupViewModel fg = new FileGroupViewModel())
            {
                this.FilaName = "Name";
                this.FilaGroupType = "GroupType";
                this.FilaDefault = "Default";
                this.FilaReadOnly = "ReadOnly";
                this.FilaFilesCount = "FilesCount";
            }
        }

        private void LoadImages()
        {
            // With no image service the buttons keep their captions and show no glyphs.
            if (ServiceManager.Images == null)
                return;

            this.barManager1.Images = ServiceManager.Images.ImageList;
            // All three add buttons share one image.
            biAddRow.ImageIndex = ServiceManager.Images.GetImageIndex(10003);
            biAddFilestream.ImageIndex = ServiceManager.Images.GetImageIndex(10003);
            biAddMemoryOptimized.ImageIndex = ServiceManager.Images.GetImageIndex(10003);
            biRemove.ImageIndex = ServiceManager.Images.GetImageIndex(8);
        }

        private void InitializeControlStrings()
        {
            // Replaces the captions and hints set in the designer with resource strings.
            barTools.Text = SqlObjectEditorsRes.SqlDatabaseFilegroupsView_toolBar_Text;
            biAddRow.Caption = SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biAddRow_Caption;
            biAddRow.Hint = SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biAddRow_Hint;
            biAddFilestream.Caption = SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biAddFilestream_Caption;
            biAddFilestream.Hint = SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biAddFilestream_Hint;
            biAddMemoryOptimized.Caption = SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biAddMemoryOptimized_Caption;
            biAddMemoryOptimized.Hint = SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biAddMemoryOptimized_Hint;
            biRemove.Caption = SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biRemove_Caption;
            biRemove.Hint = SqlObjectEditorsRes.SqlDatabaseFilegroupsView_biRemove_Hint;
        }

        private void biAddRow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.AddFilegroup(SqlDbFileGroupType.Rows);
        }

        private void biAddFilestream_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.AddFilegroup(SqlDbFileGroupType.FileStreamDataFilegroup);
        }

        private void biAddMemoryOptimized_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.AddFilegroup(SqlDbFileGroupType.MemoryOptimizedDataFilegroup);
        }

        private void biRemove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Closes any open cell editor before its row is removed from the list.
            this.gvFilegroups.CloseEditor();
            ViewModel.RemoveFileGroup(gvFilegroups.GetDataSourceRowIndex(gvFilegroups.FocusedRowHandle));
        }

        private void gvFilegroups_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            UpdateControlState();
        }

        private void gvFilegroups_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The row index is looked up once and passed to whichever permission check applies to
            // the focused column.
            int rowIndex = gvFilegroups.GetDataSourceRowIndex(gvFilegroups.FocusedRowHandle);

            if (gvFilegroups.FocusedColumn.FieldName == this.FilaName)
            {
                // A filegroup's name can be edited only where the view model allows the filegroup
                // to be removed. Using |= keeps any cancel set earlier.
                e.Cancel |= !ViewModel.CanRemoveFileGroup(rowIndex);
            }
            else if (gvFilegroups.FocusedColumn.FieldName == this.FilaReadOnly)
            {
                e.Cancel |= !ViewModel.CanEditFileGroup(rowIndex);
            }
            else if (gvFilegroups.FocusedColumn.FieldName == this.FilaDefault)
            {
                e.Cancel |= !ViewModel.CanMakeDefault(rowIndex);
            }
            else if (gvFilegroups.FocusedColumn.FieldName == this.FilaFilesCount)
            {
                // The files count is display-only and never opens an editor.
                e.Cancel = true;
            }
        }

        private void gvFilegroups_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // For check-box (bool) columns the new value is written and the editor closed at once,
            // so a toggle takes effect immediately instead of when focus leaves the cell.
            if (e.Column.ColumnType == typeof(bool))
            {
                gvFilegroups.SetRowCellValue(e.RowHandle, e.Column, e.Value);
                gvFilegroups.CloseEditor();
            }
        }
		
		private void gvFilegroups_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
		{
            // Only group rows carry GridGroupRowInfo, so data rows keep their default drawing.
            GridGroupRowInfo pInfo = e.Info as GridGroupRowInfo;
            if (pInfo == null)
                return;

            // The group value is the GroupType column value of the group. A type not listed below
            // keeps the grid's default group text.
            SqlDbFileGroupType groupType = (SqlDbFileGroupType)this.gvFilegroups.GetGroupRowValue(e.RowHandle);
            switch (groupType)
            {
                case SqlDbFileGroupType.Rows:
                    pInfo.GroupText = SqlObjectEditorsSR.SqlDatbaseFilegroupsViewFilegroupsGroupRowCaption;
                    break;

                case SqlDbFileGroupType.FileStreamDataFilegroup:
                    pInfo.GroupText = SqlObjectEditorsSR.SqlDatbaseFilegroupsViewFilestreamFilegroupsGroupRowCaption;
                    break;

                case SqlDbFileGroupType.MemoryOptimizedDataFilegroup:
                    pInfo.GroupText = SqlObjectEditorsSR.SqlDatbaseFilegroupsViewMemoryOptimizedFilegroupsGroupRowCaption;
                    break;
            }
		}
	}
}
