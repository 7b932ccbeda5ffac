/*
 * Manages a table's constraints and the indexes that back them, adding support for a hash primary
 * key on memory-optimized tables. Deleting a default constraint clears the column default and
 * announces the change; deleting a unique or primary key also removes its index, matched by name,
 * and announces that removal. New unique keys get a backing index built by the static helper,
 * which other code can also call.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;
using SqlCheckConstraints;
using DbConstraints.ViewModels;
using App.ConstraintIndexes;
using ForeignKeys.ViewModels;
using SqlColumnEvents;

namespace TableConstraints
{
    internal class TableConstraintsViewModel : DbTableConstraintsViewModel
    {
        #region Methods

        /// <summary>
        /// Builds a hash index for a hash primary key and a nonclustered index for anything else,
        /// copying the constraint's name, primary flag and columns, and marking it unique,
        /// constraint-backed and not yet created.
        /// </summary>
        public static IDbIndex CreateIndexFromUniqueKey(SqlUniqueKey uniqueConstraint, string objectTypeName, IDbTable table)
        {
            DbIndex dbIndex = (DbIndex)table.CreateIndex(objectTypeName == "HashPrimaryKey" ? "HashIndex" : "NonClusteredIndex");
            IRelationalIndex relationalIndex = (IRelationalIndex)dbIndex;
            dbIndex.Name = uniqueConstraint.Name;
            relationalIndex.IsPrimary = uniqueConstraint.IsPrimary;
            relationalIndex.IsUniqueConstraint = true;
            dbIndex.Unique = true;
            dbIndex.IsNotCreated = true;
            // A non-hash primary key is made clustered only when no relational or columnstore
            // index already on the table is clustered, because a table can hold at most one
            // clustered index.
            if (uniqueConstraint.IsPrimary && dbIndex.ObjectType != "HashIndex")
            {
                var isDbTableClusteredIndexChanged = table.Indexes.Cast<IDbIndex>().Any(index =>
                {
                    if (index is SqlRelationalIndex)
                    {
                        return ((SqlRelationalIndex) index).Clustered;
                    }
                    if (index is SqlColumnstoreIndex)
                    {
                        return ((SqlColumnstoreIndex) index).Clustered;
                    }
                    return false;
                });

                relationalIndex.Clustered = !isDbTableClusteredIndexChanged;
            }

            // copy columns
            foreach (DbColumn uniqueKeyColumn in uniqueConstraint.Columns)
                dbIndex.AddColumn(uniqueKeyColumn, default(DbIndex.SortOrderType));

            return dbIndex;
        }

        public override void DeleteConstraint(int constraintIndex)
        {
            // The constraint is read before the base deletion so the switch below still has it
            // after that call runs.
            IDbConstraint dbConstraint = Table.Constraints[constraintIndex];

            base.DeleteConstraint(constraintIndex);

            switch (dbConstraint.Type)
            {
                case "DefaultConstraint":
                    // A default constraint holds its column first; clearing the default and
                    // publishing the column event lets column views refresh.
                    var column = (SqlColumn) dbConstraint.Columns[0];
                    column.DefaultValue = string.Empty;
                    ServiceManager.Events.GetEvent<SqlColumnEvent>().Publish(column);
                    break;
                case "UniqueKey":
                case "Primary":
                    // Names are matched through the name converter, and a key with no matching
                    // index leaves the indexes unchanged.
                    var indexIndex = Table.Indexes.Cast<IDbIndex>().ToList().FindIndex(foundDbIndex => NameConverter.Compare(foundDbIndex.Name, dbConstraint.Name) == 0);
                    if (indexIndex < 0)
                        break;
                    var dbIndex = Table.Indexes[indexIndex];
                    Table.Indexes.RemoveAt(indexIndex);
                    ServiceManager.Events.GetEvent<DbIndexRemovedEvent>().Publish(dbIndex);
                    break;
            }
        }

        public override bool IsConstraintSupported(string constraintType)
        {
            // A hash primary key needs both server support for memory-optimized data and a table
            // that is memory-optimized.
            if (constraintType == "HashPrimaryKey")
                return DbObject.ServerInformation.IsPropertySupported("SupportsMemoryOptimizedData") && ((SqlTable)DbObject).IsMemoryOptimized;

            return base.IsConstraintSupported(constraintType);
        }

        public override bool AllowAddConstraint(string constraintType)
        {
            // A hash primary key may be added only while the table has no constraint of type
            // Primary.
            if (constraintType == "HashPrimaryKey")
                return Table.Constraints.Cast<IDbConstraint>().FirstOrDefault(constraint => constraint.Type == "Primary") == null;

            return base.AllowAddConstraint(constraintType);
        }

        public override string GetPrimaryKeyObjectType(IDbObject dbObject)
        {
            // A key is reported as a hash primary key when its backing index is a hash index;
            // otherwise the base decides.
            var dbIndex = (IDbObject) SqlTable.GetRelationalIndexByConstraint(Table, (DbUniqueKey)dbObject);
            if (dbIndex != null && dbIndex.ObjectType == "HashIndex")
                return "HashPrimaryKey";
            return base.GetPrimaryKeyObjectType(dbObject);
        }

        protected override bool IsPrimaryType(string objectType)
        {
            return base.IsPrimaryType(objectType) || objectType == "HashPrimaryKey";
        }

        protected override DbObjectViewModel CreateViewModelInstance(IDbObject dbObject)
        {
            // Any object type not listed throws, carrying the type name in the message.
            switch(dbObject.ObjectType)
            {
                case "CheckConstraint":
                    return new SqlCheckConstraintViewModel();
                case "DefaultConstraint":
                    return new DefaultConstraintViewModel();
                case "UniqueKey":
                    return new ConstraintViewModel();
                case "ForeignKey":
                    return new ForeignKeyViewModel();
                default:
                    throw new NotImplementedException(dbObject.ObjectType);
            }
        }

        protected override IDbIndex CreateRelatedIndex(IDbConstraint constraint, string constraintType)
        {
            // Only SQL unique keys get an index from the helper above; other constraints fall back
            // to the base.
            var uniqueConstraint = constraint as SqlUniqueKey;
            if (uniqueConstraint != null)
            {
                return CreateIndexFromUniqueKey(uniqueConstraint, constraintType, Table);
            }

            return base.CreateRelatedIndex(constraint, constraintType);
        }

        protected override IBindingList CreateItemsList()
        {
            return new BindingList<DbConstraintViewModel>();
        }
        #endregion
    }
}
