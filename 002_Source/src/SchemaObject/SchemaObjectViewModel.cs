/*
 * Exposes a database object's schema name for editing and publishes DbObjectNotifyEvent when the
 * schema changes. It listens for that same event, filtered through SameReferenceEventFilter, and
 * raises a Schema property change. It also lists the schema names of the object's database.
 * Enabled holds only while the object is not yet created.
 */
using System;
using System.Collections;
using DbObjectEvents;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;

namespace SchemaObject
{
  internal class SchemaObjectViewModel : DbObjectViewModel
  {
    public string Schema
    {
      get
      {
        if (DbObject != null)
          return DbObject.SchemaName;
        return string.Empty;
      }
      set
      {
        // An unchanged value returns early, so neither the notify event nor the property change
        // fires.
        if (Schema == value)
          return;
        DbObject.SchemaName = value;
        ServiceManager.Events.GetEvent<DbObjectNotifyEvent>().Publish(this, DbObject);
        OnPropertyChanged("Schema");
      }
    }

    public virtual bool Enabled
    {
      get
      {
        if (DbObject != null)
          return DbObject.IsNotCreated;
        return false;
      }
    }

    public ICollection GetSchemaNames(bool refresh)
    {
      SqlDatabase database = (SqlDatabase)((DbObject)DbObject).Database;
      if (database == null)
        return new string[0];
      // Loads the schema children for the object's schema type, with refresh passed through,
      // before the names are copied out.
      database.Schemas.CreateChildren(null, null, refresh, DbObject.SchemaType, null);
      string[] strArray = new string[database.Schemas.Count];
      for (int index = 0; index < database.Schemas.Count; ++index)
        strArray[index] = database.Schemas[index].Name;
      return strArray;
    }

    protected override void SubscribeEvents(bool doSubscribe)
    {
      base.SubscribeEvents(doSubscribe);
      // The handler is added and removed together with the base subscriptions, so each subscribe
      // call must be paired with an unsubscribe call.
      if (doSubscribe)
        ServiceManager.Events.GetEvent<DbObjectNotifyEvent>().Subscribe(OnSchemaChanged, new Func<object, IDbObject, bool>(SameReferenceEventFilter));
      else
        ServiceManager.Events.GetEvent<DbObjectNotifyEvent>().Unsubscribe(OnSchemaChanged);
    }

    private void OnSchemaChanged(IDbObject dbObject)
    {
      OnPropertyChanged("Schema");
    }
  }
}
