/*
 * Shows and edits the columns of a database index in a grid bound to the Columns list of a
 * DbIndexViewModel. Deleting, inserting and moving rows is passed on to that view model after grid
 * row handles are converted into data source indexes. Binding, captions and column layout are set
 * up through overrides of the base list view. UpdateGrid hides every grid column, then shows only
 * name, data type, not-null and, when the view model supports it, sort order. The name and sort
 * order cells use combo editors whose item lists are refilled from the view model each time they
 * drop down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Devart.Common;
using Devart.DbForge.DbEditors;

namespace Devart.DbForge.DbObjects
{
	public class DbIndexColumnsView : DbColumnsListView
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Field names of the grid columns, set in InitializePropertyNames and then used as keys
		/// for captions, layout and the editability check.
		/// </summary>
		private string _nameGridColumnName;
		private string _dataTypeGridColumnName;
		private string _notNullColumnName;
		private string _sortOrderColumnName;
		/// <summary>
		/// Drop-down editor for sort order cells, attached to the grid column only when the index
		/// supports sort order.
		/// </summary>
		protected DevExpress.XtraEditors.Repository.RepositoryItemComboBox riSortOrder;

		protected string NameGridColumnName
		{
			get { return _nameGridColumnName; }
			set { _nameGridColumnName = value; }
		}

		protected string DataTypeGridColumnName
		{
			get { return _dataTypeGridColumnName; }
			set { _dataTypeGridColumnName = value; }
		}

		protected string NotNullColumnName
		{
			get { return _notNullColumnName; }
			set { _notNullColumnName = value; }
		}

		protected string SortOrderColumnName
		{
			get { return _sortOrderColumnName; }
			set { _sortOrderColumnName = value; }
		}

		protected DbIndexViewModel IndexViewModel
		{
			get { return (DbIndexViewModel)ViewModel; }
		}

		public DbIndexColumnsView()
		{
			InitializeComponent();
		}

		#region Property Names Mapping

		protected override void InitializePropertyNames()
		{
			base.InitializePropertyNames();

			using (DbIndexColumnViewModel viewModel = new DbIndexColumnViewModel())
			{
				NameGridColumnName = "Name";
				DataTypeGridColumnName = "DataTypeString";
				NotNullColumnName = "NotNull";
				SortOrderColumnName = "SortOrder";
			}
		}

		#endregion

		#region Column Captions

		protected override void InitializeColumnCaptions()
		{
			base.InitializeColumnCaptions();
			ColumnCaptions.Add(NameGridColumnName, DbEditorsSR.DbColumnsViewName);
			ColumnCaptions.Add(DataTypeGridColumnName, DbEditorsSR.DbColumnsViewDataType);
			ColumnCaptions.Add(NotNullColumnName, DbEditorsSR.DbColumnsViewNotNull);
			ColumnCaptions.Add(SortOrderColumnName, DbEditorsSR.DbIndexColumnsViewSortOrder);
		}

		#endregion

		protected override bool IsCellEditable(GridColumn column, int rowHandle)
		{
			// The non-short-circuit & evaluates both sides. A cell is editable only if the base
			// allows it and it is either the name column, or the sort order column on a data row
			// rather than a new-item or group row.
			return base.IsCellEditable(column, rowHandle) & (
				column.FieldName == NameGridColumnName ||
                (column.FieldName == SortOrderColumnName && gridView.IsDataRow(rowHandle)));
		}

		protected override void DeleteRowInternal(int rowHandle)
		{
			// Row handles follow the grid's display order, so they are mapped to the position in
			// the bound Columns list before the view model removes the column.
			IndexViewModel.RemoveColumn(gridView.GetDataSourceRowIndex(rowHandle));
		}

		protected override void InitNewRow(object sender, InitNewRowEventArgs e)
		{
			base.InitNewRow(sender, e);
			int dataSourceRowIndex = gridView.GetDataSourceRowIndex(e.RowHandle);
			DbIndexColumnViewModel viewModel = (DbIndexColumnViewModel)gridView.DataControllerCore.GetRowByListSourceIndex(dataSourceRowIndex);
			// Lets the index view model fill in the row the grid has just added.
			IndexViewModel.InitializeColumnViewModel(viewModel);
		}

		protected override void MoveRow(int rowHandle, int newIndex)
		{
			IndexViewModel.MoveColumn(gridView.GetDataSourceRowIndex(rowHandle), newIndex);
			// Refocuses the moved row so the selection follows it to its new position.
			gridView.FocusedRowHandle = gridView.GetRowHandle(newIndex);
		}

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new DbIndexViewModel();
		}

		protected override void InitializeBinding()
		{
			gridControl.DataSource = new System.Windows.Forms.BindingSource(IndexViewModel.Columns, null);
			base.InitializeBinding();
		}

		protected override void RemoveBinding()
		{
			// Binds to the Columns of a newly created view model so the grid stops showing the old
			// index's columns.
			gridControl.DataSource = new System.Windows.Forms.BindingSource(((DbIndexViewModel)CreateViewModel()).Columns, null);
			base.RemoveBinding();
		}

		#region Visual Tweaks

		protected override void UpdateGrid()
		{
			base.UpdateGrid();
			// Setup column positions
			foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridView.Columns)
			{
				// Every column starts hidden, and only those given a VisibleIndex below are shown,
				// so other view model properties stay out of the grid.
				column.VisibleIndex = -1;
				column.MinWidth = column.GetBestWidth();
			}

			gridView.Columns[NameGridColumnName].VisibleIndex = 1;
			gridView.Columns[DataTypeGridColumnName].VisibleIndex = 2;
			gridView.Columns[NotNullColumnName].VisibleIndex = 3;
			// The sort order column stays hidden and keeps no combo editor when the index does not
			// support sort order.
			if (IndexViewModel.IsSortOrderSupported)
			{
				gridView.Columns[SortOrderColumnName].VisibleIndex = 4;
				gridView.Columns[SortOrderColumnName].ColumnEdit = riSortOrder;
				gridView.Columns[SortOrderColumnName].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			}

			// Adjust column widths
			gridView.Columns[NotNullColumnName].MaxWidth =
				gridView.Columns[NotNullColumnName].MinWidth;

			// Setup controls for editing
			gridView.Columns[NameGridColumnName].ColumnEdit = riColumn;
		}

		protected override void OnColumnQueryPopup(object sender, CancelEventArgs e)
		{
			base.OnColumnQueryPopup(sender, e);
			ComboBoxEdit edit = (ComboBoxEdit)sender;
			// The item list is rebuilt on each popup, so it reflects the columns available at that
			// moment.
			edit.Properties.Items.Clear();
			edit.Properties.Items.AddRange(IndexViewModel.GetAvailableColumns());
		}

		void riSortOrder_QueryPopUp(object sender, CancelEventArgs e)
		{
			ComboBoxEdit edit = (ComboBoxEdit)sender;
			edit.Properties.Items.Clear();
			edit.Properties.Items.AddRange(IndexViewModel.GetAvailableSortOrder());
		}

		void riSortOrder_EditValueChanged(object sender, EventArgs e)
		{
			// Calls PostEditor on each change in the sort order combo rather than waiting for the
			// cell to be left.
			PostEditor();
		}
		#endregion

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.riSortOrder = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			((System.ComponentModel.ISupportInitialize)(this.riSortOrder)).BeginInit();
			this.SuspendLayout();
			// 
			// riSortOrder
			// 
			this.riSortOrder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
			this.riSortOrder.Name = "riSortOrder";
			this.riSortOrder.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.riSortOrder.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.riSortOrder_QueryPopUp);
			this.riSortOrder.EditValueChanged += new System.EventHandler(this.riSortOrder_EditValueChanged);
			// 
			// DbIndexColumnsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DbIndexColumnsView";
			((System.ComponentModel.ISupportInitialize)(this.riSortOrder)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
