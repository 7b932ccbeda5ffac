/*
 * Exposes and edits the name of a bound database object. ObjectName reads through the virtual
 * GetName and writes through SetName. SetName normalizes the value with the container's name
 * converter before storing it, then publishes DbObjectNameChangedEvent. Other view models bound to
 * the same object reference then raise their own ObjectName change notification.
 */
using System;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
  /// <summary>
  /// Represents base class for the <see cref="DbObject"/> with <b>ObjectName</b> eproperty.
  /// </summary>
  public class DbObjectNameViewModel : DbObjectViewModel
  {
    public DbObjectNameViewModel()
    {}

    /// <summary>
    /// Contains <see cref="DbObject"/>'s name.
    /// </summary>
    public string ObjectName
    {
      get { return DbObject != null ? GetName() : string.Empty; }
      set
      {
        // The raw value is compared with the stored name, so a value that only normalizes to the
        // current name still goes through SetName.
        if (ObjectName == value) return;
        SetName(value);
        OnPropertyChanged("ObjectName");
      }
    }

    /// <summary>
    /// Contains <see cref="DbObject"/>'s control visibility of the controls.
    /// </summary>
    public virtual bool Enabled
    {
      // Editable while the object is not yet created, or afterwards only if it allows renaming.
      get { return DbObject != null && (DbObject.IsNotCreated || ((DbObject) DbObject).CanRename); }
    }

    /// <summary>
    /// validates <see cref="ObjectName"/> property.
    /// </summary>
    public void ValidateName()
    {
      // Rejects null or empty names with a MessageException.
      if (string.IsNullOrEmpty(ObjectName))
        throw new MessageException(DbErrorsRes.DbObjectEditor_EmptyName);
    }

    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);
      if (subscribe)
        ServiceManager.Events.GetEvent<DbObjectNameChangedEvent>().Subscribe(OnObjectNameChanged,
                                                                             SameReferenceEventFilter);
      else
        ServiceManager.Events.GetEvent<DbObjectNameChangedEvent>().Unsubscribe(OnObjectNameChanged);
    }


    protected virtual string GetName()
    {
      return DbObject.Name;
    }

    protected virtual void SetName(string name)
    {
      string convertedName = NameConverter.NormalizeObjectName(name);
      DbObject.Name = convertedName;
      ServiceManager.Events.GetEvent<DbObjectNameChangedEvent>().Publish(this, DbObject);
    }

    private void OnObjectNameChanged(IDbObject dbObject)
    {
      OnPropertyChanged("ObjectName");
    }
  }
}
