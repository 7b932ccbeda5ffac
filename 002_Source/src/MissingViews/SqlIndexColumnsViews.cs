using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using SpatialIndexView;
using SqlIndexColumns;

namespace Devart.DbForge.DbObjects.SqlServer
{
	/// <summary>
	/// Columns of a relational index: its key columns with their sort orders or, with
	/// <see cref="IncludedIndexColumns"/>, the INCLUDE flag of each column.
	/// </summary>
	internal class SqlRelationalIndexColumnsView : DbIndexColumnsView
	{
		private const string IncludedColumnName = "Included";

		/// <summary>
		/// Whether the grid edits the columns' INCLUDE flags instead of their sort orders.
		/// </summary>
		[DefaultValue(false)]
		public bool IncludedIndexColumns { get; set; }

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new SqlIndexEditor.SqlIndexViewModel();
		}

		protected override bool IsCellEditable(GridColumn column, int rowHandle)
		{
			return base.IsCellEditable(column, rowHandle) || IncludedIndexColumns && column.FieldName == IncludedColumnName && gridView.IsDataRow(rowHandle);
		}

		protected override void InitNewRow(object sender, InitNewRowEventArgs e)
		{
			base.InitNewRow(sender, e);
			if (IncludedIndexColumns)
				((SqlIndexColumnViewModel)gridView.DataControllerCore.GetRowByListSourceIndex(gridView.GetDataSourceRowIndex(e.RowHandle))).SetIncludedFlag(true);
		}

		protected override void UpdateGrid()
		{
			base.UpdateGrid();
			GridColumn included = gridView.Columns[IncludedColumnName];
			if (!IncludedIndexColumns || included == null)
				return;
			gridView.Columns[SortOrderColumnName].VisibleIndex = -1;
			included.VisibleIndex = 4;
		}
	}

	/// <summary>
	/// The spatial column of a spatial index (spatial indexes have no sort order).
	/// </summary>
	internal class SqlSpatialIndexColumnsView : DbIndexColumnsView
	{
		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new SpatialIndexViewModel();
		}

		protected override void UpdateGrid()
		{
			base.UpdateGrid();
			if (gridView.Columns[SortOrderColumnName] != null)
				gridView.Columns[SortOrderColumnName].VisibleIndex = -1;
		}
	}
}
