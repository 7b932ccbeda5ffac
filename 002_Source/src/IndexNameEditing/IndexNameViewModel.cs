/*
 * Renames a SQL Server relational index and gives the unique key constraint tied to that index the
 * same name.
 */
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;
using System.Runtime.CompilerServices;

namespace IndexNameEditing
{
    internal class IndexNameViewModel : DbObjectNameViewModel
    {
        /// <summary>
        /// The owner of the index, cast to IDbTable, or null when no object is set.
        /// </summary>
        private IDbTable Table
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DbObject != null ? (IDbTable)DbObject.OwnerObject : null; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private SqlRelationalIndex GetIndex()
        {
            return (SqlRelationalIndex)DbObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetName(string value)
        {
            // The constraint is looked up before base.SetName runs. Afterwards it takes
            // ObjectName, and a DbObjectNameChangedEvent announces it; with no constraint, only
            // the index is renamed.
            SqlUniqueKey uniqueKey = SqlTable.GetConstraintByRelationalIndex(Table, GetIndex());

            base.SetName(value);

            if (uniqueKey == null)
                return;

            uniqueKey.Name = ObjectName;
            ServiceManager.Events.GetEvent<DbObjectNameChangedEvent>().Publish(this, uniqueKey);
        }
    }
}
