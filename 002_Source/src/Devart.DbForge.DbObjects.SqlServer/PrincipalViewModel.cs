/*
 * Exposes the principal name of an IAuthorizable object for binding. Each real change is published
 * as a DbObjectSenderEvent. OnDataChanged receives these events, filtered to the same object, and
 * raises Principal again so other views of the object refresh. GetPrincipals reads the
 * "Principals" list stored in the server information.
 */
using System.Runtime.CompilerServices;

using DbObjectSenderEvents;
using Devart.Shell;

namespace Devart.DbForge.DbObjects.SqlServer
{
  // Summary:
  //     A view model class for editing the "Principal" property of mentioned DbObject
  //     object.
  public class SqlPrincipalViewModel : DbObjectViewModel
  {
    // Summary:
    //     Gets string representation of the mentioned DbObject object's "Principal" property
    //     or sets the assigned value to it.
    public string Principal
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return DbObject == null ? string.Empty : DbObjectGetAuth.PrincipalName ?? string.Empty; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // The value is compared with the getter's result, so an unchanged value publishes no event
        // and raises no notification.
        if (Principal == value)
          return;
        DbObjectGetAuth.PrincipalName = value;
        ServiceManager.Events.GetEvent<DbObjectSenderEvent>().Publish(this, DbObject);
        OnPropertyChanged("Principal");
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string[] GetPrincipals(bool force)
    {
      // When force is true, the stored "Principals" value is set to null before the read, so the
      // read does not reuse the previously stored array.
      if (force)
        ((IPropertyProvider)DbObject.ServerInformation).SetProperty("Principals", null);
      return (string[]) DbObject.ServerInformation.GetProperty("Principals");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);
      if (subscribe)
        ServiceManager.Events.GetEvent<DbObjectSenderEvent>().Subscribe(OnDataChanged, SameReferenceEventFilter);
      else
        ServiceManager.Events.GetEvent<DbObjectSenderEvent>().Unsubscribe(OnDataChanged);
    }

    /// <summary>
    /// This raises Principal for changes published by any view model for the same object, including
    /// this one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnDataChanged(IDbObject dbObject)
    {
      OnPropertyChanged("Principal");
    }

    private IAuthorizable DbObjectGetAuth
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return (IAuthorizable) DbObject; }
    }
  }
}
