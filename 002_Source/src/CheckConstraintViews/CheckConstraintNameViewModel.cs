/*
 * Adapts the shared object-name view model to SQL Server check constraints, whose name may be
 * assigned by the system. Reading hides such a name while the constraint is not yet created, and
 * writing marks the name as user-given.
 */
using System.Runtime.CompilerServices;

using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;

namespace CheckConstraintViews
{
    internal class CheckConstraintNameViewModel : DbObjectNameViewModel
    {
        private SqlCheckConstraint EditedObject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (SqlCheckConstraint)this.DbObject; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetName()
        {
            // An uncreated, system-named constraint shows an empty name rather than the base
            // value.
            if (this.DbObject.IsNotCreated && this.EditedObject.IsSystemNamed)
                return string.Empty;

            return base.GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetName(string value)
        {
            // This is cleared first, so any assigned name counts as user-chosen.
            this.EditedObject.IsSystemNamed = false;
            base.SetName(value);
        }
    }
}
