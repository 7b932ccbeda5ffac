/*
 * Renames a unique key constraint, gives its new name to the relational index that the table uses
 * for that constraint, and publishes a name-changed event for that index.
 */
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;

namespace App.Naming
{
  internal class UniqueKeyNameViewModel : DbObjectNameViewModel
  {
    private IDbTable Table
    {
      get
      {
        if (DbObject != null)
          return (IDbTable)DbObject.OwnerObject;
        return null;
      }
    }

    private SqlUniqueKey UniqueKey
    {
      get
      {
        return (SqlUniqueKey)DbObject;
      }
    }

    protected override void SetName(string value)
    {
      DbObject oObject = SqlTable.GetRelationalIndexByConstraint(Table, UniqueKey);
      base.SetName(value);
      // The index takes base.ObjectName rather than value, so it gets the name exactly as
      // base.SetName stored it.
      oObject.Name = base.ObjectName;
      ServiceManager.Events.GetEvent<DbObjectNameChangedEvent>().Publish(this, oObject);
    }
  }
}
