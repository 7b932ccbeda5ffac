/*
 * Shows one table column as bindable Name, DataTypeString and NotNull values, where picking a new
 * name swaps in the column of that name from the lookup collection and writes it into Columns.
 */
using System;
using Devart.DbForge;
using Devart.DbForge.DbObjects;

namespace ColumnEditors2
{
	internal class ColumnViewModel : DbObjectViewModel
	{
		private DbColumnCollection columnLookup;

		internal DbColumnCollection Columns { get; set; }

		internal DbColumnCollection GetColumnLookup()
		{
			return columnLookup;
		}

		internal void SetColumnLookup(DbColumnCollection columns)
		{
			columnLookup = columns;
		}

		[System.ComponentModel.Bindable(true)]
		public string Name
		{
			get
			{
				return DbObject != null ? DbObject.Name : string.Empty;
			}
			set
			{
				// Picking the current name again returns early, with no lookup and no change
				// notice.
				if (Name == value)
					return;
				// SetColumnLookup must have been called first, because the new name is resolved
				// through the lookup collection's indexer.
				DbColumn column = GetColumnLookup()[value];
				// With no current column the pick is appended; otherwise it replaces the entry at
				// the old name's position, so the order of Columns is kept.
				if (DbObject == null)
					Columns.Add(column);
				else
					Columns[Columns.IndexOf(Name)] = column;
				DbObject = column;
				OnPropertyChanged("Name");
			}
		}

		[System.ComponentModel.Bindable(true)]
		public string DataTypeString
		{
			get
			{
				return DbObject != null && Column.DataType.Name != null ? Column.DataType.GetTypeString() : string.Empty;
			}
		}

		[System.ComponentModel.Bindable(true)]
		public bool NotNull
		{
			get { return DbObject != null && !Column.Nullable; }
		}

		private DbColumn Column { get; set; }

		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			// Caches DbObject as a DbColumn for DataTypeString and NotNull; it is null when
			// DbObject is not a column.
			Column = DbObject as DbColumn;
		}
	}
}
