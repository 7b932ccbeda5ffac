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
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				this.InitializeColumns();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected string GetNameFieldName()
		{
			return this.nameFieldName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected void SetNameFieldName(string c)
		{
			this.nameFieldName = c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected string GetDataTypeFieldName()
		{
			return this.dataTypeFieldName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected void SetDataTypeFieldName(string c)
		{
			this.dataTypeFieldName = c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected string GetNotNullFieldName()
		{
			return this.notNullFieldName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected void SetNotNullFieldName(string c)
		{
			this.notNullFieldName = c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		private StatisticsViewModel GetStatisticsViewModel()
		{
			return (StatisticsViewModel)base.ViewModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitializePropertyNames()
		{
			base.InitializePropertyNames();
			ColumnViewModel columnViewModel = new ColumnViewModel();
			try
			{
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
			columnCaptions.Add(this.GetNameFieldName(), DbEditorsSR.DbColumnsViewName);
			columnCaptions.Add(this.GetDataTypeFieldName(), DbEditorsSR.DbColumnsViewDataType);
			columnCaptions.Add(this.GetNotNullFieldName(), DbEditorsSR.DbColumnsViewNotNull);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitializeBinding()
		{
			base.InitializeBinding();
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
				gridColumn2.ColumnEdit = this.riColumn;
				gridColumn3.Caption = "Data Type";
				gridColumn3.FieldName = "DataTypeString";
				gridColumn3.Name = "gridColumnDataType";
				gridColumn3.Visible = true;
				gridColumn3.VisibleIndex = 1;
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
		protected override void OnColumnQueryPopup(object c, CancelEventArgs e)
		{
			base.OnColumnQueryPopup(c, e);
			ComboBoxEdit comboBoxEdit = (ComboBoxEdit)c;
			comboBoxEdit.Properties.Items.Clear();
			foreach (string item in this.GetStatisticsViewModel().GetMissingColumnNames())
			{
				comboBoxEdit.Properties.Items.Add(item);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitNewRow(object c, InitNewRowEventArgs e)
		{
			base.InitNewRow(c, e);
			this.GetStatisticsViewModel().InitializeColumnAt(this.gridView.GetDataSourceRowIndex(e.RowHandle));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void DeleteRowInternal(int c)
		{
			this.GetStatisticsViewModel().RemoveColumnAt(this.gridView.GetDataSourceRowIndex(c));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool c)
		{
			if (c && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(c);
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
