/*
 * Represents one column slot in a constraint's column list. Its DbObject is the chosen table
 * column, or null while the slot is still empty. Setting Name looks the column up by name among
 * the owning table's columns. It then adds that column to the constraint, or replaces the previous
 * one, through ViewModelHelper, and only after that rebinds DbObject and raises the notification.
 * The read-only properties report the bound column's type text and not-null state, and return
 * empty or false when nothing is bound.
 */
using System;

using Devart.DbForge;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbConstraintColumnViewModel : DbObjectViewModel
    {
        #region fields
        /// <summary>
        /// Must be assigned before Name is set, because the owner table and its column lookup are
        /// both reached through it.
        /// </summary>
        private IDbConstraint constraint;
        #endregion

        public IDbConstraint Constraint
        {
            get { return this.constraint; }
            set { this.constraint = value; }
        }

        public string Name
        {
            get
            {
                if (this.DbObject != null)
                    return this.DbObject.Name;

                return string.Empty;

            }
            set
            {
                if (this.Name == value)
                    return;

                // The name is resolved against the owner table's columns, so Constraint must be
                // set and its OwnerObject must be a table.
                DbColumn column = this.TableColumns[value];

                // The replace branch passes this.Column, which still returns the old column
                // because DbObject is reassigned only afterwards. Moving that assignment above
                // this step would pass the new column as both the old and the new one.
                if (this.DbObject == null)
                    ViewModelHelper.AddColumnToConstraint(column, this.Constraint);
                else
                    ViewModelHelper.ChangeColumnInConstraint(this.Column, column, this.Constraint);

                this.DbObject = column;

                OnPropertyChanged("Name");
            }
        }


        public string DataTypeString
        {
            get
            {
                if (DbObject != null)
                    return this.Column.DataType.GetTypeString();

                return string.Empty;
            }
        }

        public bool NotNull
        {
            get
            {
                if (this.DbObject != null)
                    return !Column.Nullable;

                return false;
            }
        }

        public DbColumn Column
        {
            get
            {
                return (DbColumn)DbObject;
            }
        }

        protected IDbTable OwnerTable
        {
            get
            {
                // Null when no constraint is attached; otherwise the constraint's owner, cast to a
                // table.
                if (Constraint != null)
                    return (IDbTable)Constraint.OwnerObject;

                return null;
            }
        }

        protected DbIndex Index
        {
            get
            {
                return (DbIndex)Constraint;
            }
        }

        protected DbUniqueKey UniqueKey
        {
            get
            {
                return (DbUniqueKey)Constraint;
            }
        }

        protected DbColumnCollection Columns
        {
            get
            {
                return (DbColumnCollection)Constraint.Columns;
            }
        }

        protected DbColumnCollection TableColumns
        {
            get
            {
                return (DbColumnCollection)this.OwnerTable.Columns;
            }
        }

        protected DbIndex.SortOrderType DefaultSortOrder
        {
            get
            {
                return DbIndex.SortOrderType.Ascending;
            }
        }

        /// <summary>
        /// A bound column supplies its own container. An empty slot falls back to the container for
        /// the constraint's connection provider, so Constraint must already be set here.
        /// </summary>
        protected override IIocContainer GetContainer()
        {
            if (DbObject != null)
                return base.GetContainer();

            return ServiceManager.GetContainer(Constraint.ConnectionSupport.Provider);
        }
    }
}
