/*
 * Edits a foreign key. The referenced database, referenced table and delete rule are read from and
 * written to the wrapped DbForeignKey, and each change raises a property notification. Changing
 * the database resets the table name. That reset clears the key's stored column names and the
 * bound list of column view models, and publishes an event, so dependent selections empty out in
 * cascade. TryDescribeColumns rebuilds the bound list from the stored names, and
 * GetAvailableReferencedColumns offers the referenced table's columns that are not yet chosen.
 * Removals and moves apply the same index to both the name list and the bound list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Devart.DbForge.DbEditors;
using Devart.DbForge.DbObjectModels;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.DbForge.DbObjects
{
    public class DbForeignKeyViewModel : DbConstraintViewModel
    {
        /// <summary>
        /// The getters return an empty string while no object is wrapped. The setter also resets
        /// ReferencedTableName, so a new database leaves no table or columns chosen.
        /// </summary>
        public string ReferencedTableDatabase
        {
            get
            {
                if (DbObject != null)
                    return ForeignKey.ReferencedTableDatabase;
                return String.Empty;
            }
            set
            {
                if (ReferencedTableDatabase == value)
                    return;
                ForeignKey.ReferencedTableDatabase = value;
                // Assigning through the property rather than the key runs the table setter's
                // clearing and event publication. If the table name was already empty, that setter
                // returns early and nothing further is cleared.
                ReferencedTableName = String.Empty;
                OnPropertyChanged("ReferencedTableDatabase");
            }
        }

        public string ReferencedTableName
        {
            get
            {
                if (DbObject != null)
                    return ForeignKey.ReferencedTableName;
                return String.Empty;
            }
            set
            {
                if (ReferencedTableName == value)
                    return;

                ForeignKey.ReferencedTableName = value;
                // Both the stored names and their view models are cleared. RemoveReferencedColumn
                // and MoveReferencedColumn rely on the two lists matching entry for entry.
                ForeignKey.ReferencedColumns.Clear();
                ReferencedColumns.Clear();
                OnPropertyChanged("ReferencedTableName");
                // The event carries the key itself and is published after the local property
                // notification.
                ServiceManager.Events.GetEvent<DbForeignKeyReferencedTableChangedEvent>().Publish(ForeignKey);
            }
        }

        public string DeleteRule
        {
            get
            {
                if (DbObject != null)
                    return ForeignKey.DeleteRule;
                return String.Empty;
            }
            set
            {
                if (DeleteRule == value)
                    return;

                ForeignKey.DeleteRule = value;
                OnPropertyChanged("DeleteRule");
            }
        }

        /// <summary>
        /// The base rule enables delete-rule editing whenever an object is wrapped.
        /// </summary>
        public virtual bool DeleteRuleEnabled
        {
            get { return DbObject != null; }
        }

        /// <summary>
        /// The list is built on first read and subscribed to ListChanged once. From then on, every
        /// edit to it raises a ReferencedColumns notification unless TryDescribeColumns is running.
        /// </summary>
        public IBindingList ReferencedColumns
        {
            get
            {
                if (referencedColumns == null)
                {
                    referencedColumns = CreateReferencedColumnsList();
                    referencedColumns.ListChanged += ListChanged;
                }
                return referencedColumns;
            }
        }

        private IBindingList referencedColumns;

        protected DbForeignKey ForeignKey
        {
            get { return (DbForeignKey)DbObject; }
        }

        /// <summary>
        /// By default the referenced table's owner is its database name.
        /// </summary>
        protected virtual string ReferencedTableOwner
        {
            get { return ReferencedTableDatabase; }
        }

        /// <summary>
        /// This is true only while TryDescribeColumns rebuilds the bound list. ListChanged reads it
        /// to stay silent during the rebuild.
        /// </summary>
        protected bool DescribingReferencedColumns { get; private set; }

        /// <summary>
        /// Both the database and the table name must be non-empty. Otherwise the column methods
        /// return early with nothing described.
        /// </summary>
        bool HasReferencedTableName()
        {
            return !string.IsNullOrEmpty(ReferencedTableDatabase) && !string.IsNullOrEmpty(ReferencedTableName);
        }

        /// <summary>
        /// Returns an empty list when no key is wrapped. The force flag is passed through to
        /// GetDatabaseNames.
        /// </summary>
        public List<string> GetAvailableDatabases(bool force)
        {
            if (DbObject == null)
                return new List<string>();
            return DbObject.ConnectionSupport.GetDatabaseNames(force).ToList();
        }

        public List<string> GetAvailableTableNames(bool force)
        {
            return GetAvailableTables(force).Select(table => table.Name).ToList();
        }

        /// <summary>
        /// After the base checks, a key with no referenced column names is rejected with a
        /// MessageException naming the constraint.
        /// </summary>
        public override void ValidateConstraint()
        {
            base.ValidateConstraint();
            if (ForeignKey.ReferencedColumns.Count == 0)
                throw new MessageException(string.Format(DbEditorsSR.DbForeignKey_EmptyReferencedColumns, DbObject.Name));
        }

        protected virtual List<IDbObject> GetAvailableTables(bool force)
        {
            var result = new List<IDbObject>();
            if (DbObject == null)
                return result;
            // For a server-wide schema, tables come from the connection's current database,
            // whatever referenced database is set. Otherwise they come from
            // ReferencedTableDatabase.
            var dbName = DbObject.ConnectionSupport.SchemaType == SchemaType.ServerWide ? DbObject.ConnectionSupport.Database : ReferencedTableDatabase;
            var database = (DbDatabase)DbObject.ConnectionSupport.CreateObjectByType(NameConverter.Validate(dbName, ValidateOptions.AllowQuotes | ValidateOptions.SelectQuotes), true, true, true, null, "Database");
            // Loads the database's tables, passing force through.
            database.Tables.CreateChildren(null, null, force, database.SchemaType, null);
            result.AddRange(database.Tables.Cast<IDbObject>());
            // The key's own table is appended when its IsNotCreated flag is set, so it can still
            // be offered as a target.
            if (DbObject.OwnerObject.IsNotCreated)
                result.Add(DbObject.OwnerObject);
            return result;
        }

        public IBindingList GetAvailableReferencedColumns()
        {
            var result = new BindingList<DbForeignKeyReferencedColumnViewModel>();
            if (!HasReferencedTableName())
                return result;
            IDbTable referencedTable = null;
            // When the referenced name and schema match the owning table, the in-memory Table is
            // used instead of a newly created object. Any other table is created and described
            // with its columns and constraints.
            if (NameConverter.Compare(ForeignKey.ReferencedTableName, Table.Name, ValidateOptions.AllowQuotes) == 0
                && NameConverter.Compare(ForeignKey.ReferencedTableSchema, Table.SchemaName, ValidateOptions.AllowQuotes) == 0)
                referencedTable = Table;
            else
            {
                referencedTable = DbObject.ConnectionSupport.CreateObjectByType(ForeignKey.FullReferencedName, true, true, true, null, DbObject.OwnerObject.ObjectType) as DbTable;
                referencedTable.Describe(new[] { "Column", "Constraint", "ConstraintColumns" }, false, null);
            }

            // A column is offered only if no name already in the key's list matches it. Chosen
            // columns therefore never appear twice.
            foreach (DbColumn column in referencedTable.Columns)
            {
                if (!ForeignKey.ReferencedColumns.ToList().Exists(specifiedReferencedColumn =>
                    NameConverter.Compare(specifiedReferencedColumn, column.Name, ValidateOptions.AllowQuotes) == 0))
                {
                    var viewModel = new DbForeignKeyReferencedColumnViewModel(column);
                    result.Add(viewModel);
                }
            }
            return result;
        }

        /// <summary>
        /// The rules offered for DeleteRule. Subclasses may supply a different list.
        /// </summary>
        public virtual List<string> GetRules()
        {
            return new List<string> {"NO ACTION", "CASCADE", "SET NULL"};
        }

        public void TryDescribeColumns()
        {
            if (!HasReferencedTableName())
                return;
            DescribingReferencedColumns = true;
            try
            {
                IDbTable referencedTable = null;
                // Here the self-reference test compares the referenced database with the table's
                // Owner, whereas GetAvailableReferencedColumns compares schemas.
                if ((NameConverter.Compare(ForeignKey.ReferencedTableName, Table.Name, ValidateOptions.AllowQuotes) == 0)
                    && (NameConverter.Compare(ForeignKey.ReferencedTableDatabase, Table.Owner, ValidateOptions.AllowQuotes) == 0))
                {
                    referencedTable = Table;
                }
                else
                {
                    referencedTable =
                        (IDbTable) DbObject.ConnectionSupport.CreateObjectByType(ForeignKey.FullReferencedName, true, true,
                                                                                 true, null, DbObject.OwnerObject.ObjectType);
                    // Throws before Describe if no table object could be created for the
                    // referenced name.
                    Guard.ArgumentNotNull(referencedTable, "referencedTable");
                    referencedTable.Describe(false, null);
                }
                // The flag is set during this rebuild, so the clear and each add raise no
                // ReferencedColumns notification.
                ReferencedColumns.Clear();
                foreach (string specifiedReferencedColumn in ForeignKey.ReferencedColumns)
                {
                    var potentialColumn = (DbColumn) referencedTable.Columns[specifiedReferencedColumn];
                    DbForeignKeyReferencedColumnViewModel viewModel;
                    // A stored name with no matching column still gets a view model holding just
                    // that name. This keeps one entry per stored name, so indexes stay aligned.
                    if (potentialColumn == null)
                        viewModel = new DbForeignKeyReferencedColumnViewModel(ForeignKey) {Name = specifiedReferencedColumn};
                    else
                        viewModel = new DbForeignKeyReferencedColumnViewModel(potentialColumn, ForeignKey);
                    ReferencedColumns.Add(viewModel);
                }
            }
            finally
            {
                // Runs even if creating or describing the table throws, so later list edits notify
                // again.
                DescribingReferencedColumns = false;
            }
        }

        /// <summary>
        /// Attaches the key to the view model at this index of the bound list.
        /// </summary>
        public void InitializeReferencedColumnViewModel(int index)
        {
            ((DbForeignKeyReferencedColumnViewModel) ReferencedColumns[index]).ForeignKey = ForeignKey;
        }

        /// <summary>
        /// The same index is removed from both lists, so it must be valid in each.
        /// </summary>
        public void RemoveReferencedColumn(int index)
        {
            ForeignKey.ReferencedColumns.RemoveAt(index);
            ReferencedColumns.RemoveAt(index);
        }

        /// <summary>
        /// newIndex applies after the removal. For names [A, B, C], moving 0 to 2 gives [B, C] and
        /// then [B, C, A]. The bound list is moved the same way.
        /// </summary>
        public void MoveReferencedColumn(int oldIndex, int newIndex)
        {
            string oldColumnName = ForeignKey.ReferencedColumns[oldIndex];
            ForeignKey.ReferencedColumns.RemoveAt(oldIndex);
            ForeignKey.ReferencedColumns.Insert(newIndex, oldColumnName);
            object oldColumnViewModel = ReferencedColumns[oldIndex];
            ReferencedColumns.RemoveAt(oldIndex);
            ReferencedColumns.Insert(newIndex, oldColumnViewModel); 
        }

        protected IBindingList CreateReferencedColumnsList()
        {
            return new BindingList<DbForeignKeyReferencedColumnViewModel>();
        }

        /// <summary>
        /// Forwards bound-list edits as a ReferencedColumns change, except during a rebuild.
        /// </summary>
        void ListChanged(object sender, ListChangedEventArgs e)
        {
            if (DescribingReferencedColumns)
                return;
            OnPropertyChanged("ReferencedColumns");
        }
    }
}
