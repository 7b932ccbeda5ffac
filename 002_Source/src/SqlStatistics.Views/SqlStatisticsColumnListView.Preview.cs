/*
 * Shows a table's columns from a StatisticsViewModel in an editable DevExpress grid, built on
 * DbColumnsListView. The constructor lays out the control, then, outside the designer, adds grid
 * columns bound to the Name, DataTypeString and NotNull properties. The overridden hooks set those
 * field names, key localized captions by them, and bind the grid to the view model's Columns list
 * or detach it. Edits go through the view model: the name editor's popup lists names from
 * GetMissingColumnNames, and new or deleted rows are mapped from grid row handles to data-source
 * indexes before InitializeColumnAt or RemoveColumnAt is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ColumnEditors2;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.Shell;
using ExternalModels;

namespace SqlStatistics.Views
{
	internal class SqlStatisticsColumnListView : DbColumnsListView
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlStatisticsColumnListView()
		{
			this.InitializeComponent();
			// Columns are added only at run time; in the designer the control keeps just the
			// layout from InitializeComponent.
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				this.InitializeColumns();
			}
		}

		/// <summary>
		/// Accessors for the three field names that InitializePropertyNames sets and
		/// InitializeColumnCaptions uses as caption keys.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected string GetNameFieldName()
		{
			return this.nameFieldName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected void SetNameFieldName(string fieldName)
		{
			this.nameFieldName = fieldName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected string GetDataTypeFieldName()
		{
			return this.dataTypeFieldName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected void SetDataTypeFieldName(string fieldName)
		{
			this.dataTypeFieldName = fieldName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected string GetNotNullFieldName()
		{
			return this.notNullFieldName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected void SetNotNullFieldName(string fieldName)
		{
			this.notNullFieldName = fieldName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private StatisticsViewModel GetStatisticsViewModel()
		{
			// The cast throws InvalidCastException if the assigned ViewModel is any other type, so
			// this view needs a StatisticsViewModel.
			return (StatisticsViewModel)base.ViewModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitializePropertyNames()
		{
			base.InitializePropertyNames();
			ColumnViewModel columnViewModel = new ColumnViewModel();
			try
			{
				// These strings must match the FieldName values given in InitializeColumns and the
				// property names of the items in Columns, since captions and cells are matched by
				// them.
				this.SetNameFieldName("Name");
				this.SetDataTypeFieldName("DataTypeString");
				this.SetNotNullFieldName("NotNull");
			}
			finally
			{
				columnViewModel.Dispose();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitializeColumnCaptions()
		{
			base.InitializeColumnCaptions();
			var columnCaptions = base.ColumnCaptions;
			// Each caption is keyed by a field name from InitializePropertyNames and taken from
			// the localized DbEditorsSR strings.
			columnCaptions.Add(this.GetNameFieldName(), DbEditorsSR.DbColumnsViewName);
			columnCaptions.Add(this.GetDataTypeFieldName(), DbEditorsSR.DbColumnsViewDataType);
			columnCaptions.Add(this.GetNotNullFieldName(), DbEditorsSR.DbColumnsViewNotNull);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			// The grid reads rows directly from the view model's Columns collection; RemoveBinding
			// sets the source back to null to detach it.
			this.gridControl.DataSource = this.GetStatisticsViewModel().Columns;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void RemoveBinding()
		{
			base.RemoveBinding();
			this.gridControl.DataSource = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeColumns()
		{
			// Turns off master-detail mode so rows show no expand buttons for nested data.
			this.gridView.OptionsDetail.EnableMasterViewMode = false;
			GridColumn gridColumn = new GridColumn();
			GridColumn gridColumn2 = new GridColumn();
			GridColumn gridColumn3 = new GridColumn();
			GridColumn gridColumn4 = new GridColumn();
			this.gridView.Columns.AddRange(new GridColumn[]
			{
				gridColumn,
				gridColumn2,
				gridColumn3,
				gridColumn4
			});
			ColumnViewModel columnViewModel = new ColumnViewModel();
			try
			{
				gridColumn2.Caption = "Name";
				gridColumn2.FieldName = "Name";
				gridColumn2.Name = "gridColumnName";
				gridColumn2.Visible = true;
				gridColumn2.VisibleIndex = 0;
				// The Name cell is edited with riColumn, whose drop-down is filled in
				// OnColumnQueryPopup.
				gridColumn2.ColumnEdit = this.riColumn;
				gridColumn3.Caption = "Data Type";
				gridColumn3.FieldName = "DataTypeString";
				gridColumn3.Name = "gridColumnDataType";
				gridColumn3.Visible = true;
				gridColumn3.VisibleIndex = 1;
				// Data type and Not Null cannot be edited here and are drawn in the skin's
				// disabled-text color to show that.
				gridColumn3.OptionsColumn.ReadOnly = true;
				gridColumn3.AppearanceCell.ForeColor = ServiceManager.VisualStyle.GetColor(SkinColors.DisabledText);
				gridColumn4.Caption = "Not Null";
				gridColumn4.FieldName = "NotNull";
				gridColumn4.Name = "gridColumnNotNull";
				gridColumn4.Visible = true;
				gridColumn4.VisibleIndex = 2;
				gridColumn4.OptionsColumn.ReadOnly = true;
				gridColumn4.AppearanceCell.ForeColor = ServiceManager.VisualStyle.GetColor(SkinColors.DisabledText);
			}
			finally
			{
				columnViewModel.Dispose();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnColumnQueryPopup(object sender, CancelEventArgs e)
		{
			base.OnColumnQueryPopup(sender, e);
			ComboBoxEdit comboBoxEdit = (ComboBoxEdit)sender;
			// The list is cleared and refilled each time the popup opens, so it always reflects
			// the view model's current missing names. The cast assumes the sender is a
			// ComboBoxEdit.
			comboBoxEdit.Properties.Items.Clear();
			foreach (string item in this.GetStatisticsViewModel().GetMissingColumnNames())
			{
				comboBoxEdit.Properties.Items.Add(item);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitNewRow(object sender, InitNewRowEventArgs e)
		{
			base.InitNewRow(sender, e);
			// Row handles are not list positions when the grid is sorted or filtered, so the
			// handle is converted to the data-source index before the view model sets up that
			// item.
			this.GetStatisticsViewModel().InitializeColumnAt(this.gridView.GetDataSourceRowIndex(e.RowHandle));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void DeleteRowInternal(int rowHandle)
		{
			// The base method is not called; the row is removed only by the view model deleting
			// the item at the matching data-source index.
			this.GetStatisticsViewModel().RemoveColumnAt(this.gridView.GetDataSourceRowIndex(rowHandle));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// The shown InitializeComponent never assigns components, so it may be null here.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			((ISupportInitialize)this.riColumn).BeginInit();
			base.SuspendLayout();
			this.pnColumns.Size = new Size(345, 217);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Name = "SqlStatisticsColumnListView";
			base.Size = new Size(345, 217);
			((ISupportInitialize)this.riColumn).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private string nameFieldName;

		private string dataTypeFieldName;

		private string notNullFieldName;

		private IContainer components;
	}
}
