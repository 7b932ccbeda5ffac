/*
 * Edits one column entry of an index. The wrapped object is the chosen table column, and Index is
 * the index being edited. Setting Name looks up the column on the index's owning table. It then
 * adds the column to the index if the entry was empty, or swaps it for the previous column, and
 * re-points the entry. Index must be set before Name or SortOrder is changed, because both go
 * through it.
 */
using System.Linq;
using Devart.DbForge.DbEditors;
using System;
using Devart.DbForge.DbObjectModels;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbIndexColumnViewModel : DbObjectViewModel
    {
        public DbIndex Index { get; set; }

        public string Name
        {
            get
            {
                if (DbObject != null)
                    return DbObject.Name;
                return string.Empty;
            }
            set
            {
                if (Name == value) return;
                // The new name must exist among the owning table's columns.
                var col = TableColumns[value];
                if (DbObject == null)
                    ViewModelHelper.AddColumnToIndex(col, Index, DefaultSortOrder);
                else
                    ViewModelHelper.ChangeColumnInIndex(Column, col, Index);
                DbObject = col;
                OnPropertyChanged("Name");
                OnPropertyChanged("DataTypeString");
            }
        }

        public string DataTypeString
        {
            get
            {
                if (DbObject != null)
                    return Column.DataType.GetTypeString();
                return String.Empty;
            }
        }

        public bool NotNull
        {
            get { return DbObject != null && !Column.Nullable; }
        }

        /// <summary>
        /// Empty when no column is chosen, the index doesn't support ordering, or the order is
        /// None. The setter maps the keyword back to the first enum value whose keyword matches,
        /// and First throws if none does.
        /// </summary>
        public string SortOrder
        {
            get
            {
                if ((DbObject == null) || (!Index.IsSortOrderSupported))
                    return string.Empty;
                var actualSortOrde = Index.GetSortOrder(Column);
                if (actualSortOrde != DbIndex.SortOrderType.None)
                    return DbIndex.GetSortOrderKeyword(actualSortOrde);
                return string.Empty;
            }
            set
            {
                if (SortOrder == value)
                    return;
                Guard.ArgumentNotNullOrEmpty(value, "value");
                var type = Enum.GetValues(typeof(DbIndex.SortOrderType)).Cast<DbIndex.SortOrderType>().First((x) => DbIndex.GetSortOrderKeyword(x) == value);
                Index.ChangeSortOrder(Column, type);
                OnPropertyChanged("SortOrder");
            }
        }

        public DbColumn Column
        {
            get { return (DbColumn) DbObject; }
        }

        protected IDbTable OwnerTable
        {
            get { return Index == null ? null : (IDbTable) Index.OwnerObject; }
        }

        protected DbColumnCollection IndexColumns
        {
            get { return DbObject == null ? null : Index.Columns; }
        }

        protected DbColumnCollection TableColumns
        {
            get { return (DbColumnCollection) OwnerTable.Columns; }
        }

        /// <summary>
        /// Defaults to the enum's zero value when a column is first added.
        /// </summary>
        protected virtual DbIndex.SortOrderType DefaultSortOrder
        {
            get { return default(DbIndex.SortOrderType); }
        }

        /// <summary>
        /// Resolves services from the index's connection provider once an index is set.
        /// </summary>
        protected override IIocContainer GetContainer()
        {
            if (Index != null)
                return ServiceManager.GetContainer(Index.ConnectionSupport.Provider);
            return base.GetContainer();
        }
    }
}
