/*
 * Exposes the owner of a bound database object, editable only before the object is created, and
 * lists database names from its connection. Setting Owner calls the OnOwnerChanged hook, publishes
 * DbObjectOwnerChangedEvent and raises the property change, in that order.
 */
using System;
using System.Collections;
using Devart.Shell;


namespace Devart.DbForge.DbObjects
{
  public class DbObjectOwnerViewModel : DbObjectViewModel
  {
    public string Owner
    {
      get { return DbObject != null ? DbObject.Owner : string.Empty; }
      set
      {
        if (DbObject.Owner == value) return;
        DbObject.Owner = value;
        OnOwnerChanged();
        ServiceManager.Events.GetEvent<DbObjectOwnerChangedEvent>().Publish(this, DbObject);
        OnPropertyChanged("Owner");
      }
    }

    public virtual bool Enabled
    {
      get { return DbObject != null && DbObject.IsNotCreated; }
    }

    public ICollection GetDatabaseNames(bool force)
    {
      if (DbObject != null)
        return Guard.ArgumentNotNull(DbObject.ConnectionSupport, "ConnectionSupport").GetDatabaseNames(force);
      // With no bound object there is no connection to ask, so an empty array is returned.
      return new string[0];
    }

    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);
      if (subscribe)
        ServiceManager.Events.GetEvent<DbObjectOwnerChangedEvent>().Subscribe(OnObjectOwnerChanged,
                                                                              SameReferenceEventFilter);
      else
        ServiceManager.Events.GetEvent<DbObjectOwnerChangedEvent>().Unsubscribe(OnObjectOwnerChanged);
    }


    /// <summary>
    /// Empty hook for subclasses, run after the new owner is stored and before the event goes out.
    /// </summary>
    protected virtual void OnOwnerChanged()
    {
    }

    private void OnObjectOwnerChanged(IDbObject dbObject)
    {
      OnPropertyChanged("Owner");
    }
  }
}
