using System;
using System.Collections.Generic;
using System.ComponentModel;

using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.DbForge.DbObjects
{
  /// <summary>
  /// Represents base class for the <see cref="DbObject"/> view model.
  /// </summary>
  public class DbObjectViewModel : ViewModelBase, IDisposable
  {
    public const string EnumerationSeparator = ", ";

    private IDbObject fDbObject;
    private bool fDisposed;
    private IIocContainer fContainer;
    private IDbObjectViewModelHelper fViewModelHelper;
    /// <summary>
    /// Components registered through AddDisposableComponent; DisposeInternal disposes each one in
    /// the order added and then empties the list.
    /// </summary>
    private List<IDisposable> fDisposableComponents = new List<IDisposable>();

    #region Infrastructure

    /// <summary>
    /// Initialize instance of the <see cref="DbObjectViewModel"/> object.
    /// </summary>
    public DbObjectViewModel()
    {
      // SubscribeEvents is virtual and runs here before any derived constructor body, so overrides
      // must not rely on fields a derived constructor sets. Without the shell's event service
      // nothing is subscribed, and DisposeInternal skips unsubscribing the same way.
      if (ServiceManager.Events != null)
        SubscribeEvents(true);
    }

    ~DbObjectViewModel()
    {
      // Runs DisposeInternal only if Dispose has not already completed.
      if (fDisposed) return;
      Dispose();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets <see cref="IDbObject"/> to be displayed on dialog.
    /// </summary>
    public IDbObject DbObject
    {
      get { return fDbObject; }
      set
      {
        // Assigning the same reference does nothing, so the cached container is kept.
        if (fDbObject == value) return;
        fDbObject = value;
        // OnDbObjectChanged runs before the notification, so handlers that read Container already
        // get one for the new object's provider.
        OnDbObjectChanged();
        OnPropertyChanged("DbObject");
      }
    }

    protected IDbObjectViewModelHelper ViewModelHelper
    {
      get
      {
        // Resolved once and kept; unlike the container, it is not reset when DbObject changes. The
        // cast requires the container to register DbObjectViewModelHelper or a subclass; any other
        // implementation throws InvalidCastException.
        if (fViewModelHelper == null)
        {
          fViewModelHelper = Container.Resolve<IDbObjectViewModelHelper>();
          ((DbObjectViewModelHelper)fViewModelHelper).Sender = this;
        }
        return fViewModelHelper;
      }
    }

    protected ISchemaObjectNameConverter NameConverter
    {
      // Resolved on every access and not cached.
      get { return Container.Resolve<ISchemaObjectNameConverter>(); }
    }

    protected IDbObjectEditHelper EditHelper
    {
      get { return Container.Resolve<IDbObjectEditHelper>(); }
    }

    /// <summary>
    /// Gets instance of <see cref="IIocContainer"/> implementation according to provider used to connect to <see cref="DbServer"/>.
    /// </summary>
    protected IIocContainer Container
    {
      get
      {
        // Built lazily from the current DbObject's provider; OnDbObjectChanged clears it so the
        // next read uses the new object.
        if (fContainer == null)
          fContainer = GetContainer();
        return fContainer;
      }
    }

    /// <summary>
    /// Returns <b>True</b> if control is in design mode; false otherwise.
    /// </summary>
    protected bool IsInDesignMode
    {
      get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
    }

    #endregion
    /// <summary>
    /// Disposes current instance of <see cref="DbObjectViewModel"/> object.
    /// </summary>
    protected virtual void DisposeInternal()
    {
      // Unsubscribes before disposing components, so no event reaches a component that has already
      // been disposed.
      if (ServiceManager.Events != null)
        SubscribeEvents(false);
      foreach (IDisposable disposable in fDisposableComponents)
        disposable.Dispose();
      fDisposableComponents.Clear();
    }

    /// <summary>
    /// Performs some actions when <see cref="DbObject"/> is changed.
    /// </summary>
    protected virtual void OnDbObjectChanged()
    {
      // The container depends on the object's connection provider, so it is dropped here.
      // Overrides must call the base to keep this.
      fContainer = null;
    }

    /// <summary>
    /// Adds <see cref="IDisposable"/> component to be disposed when the control is disposed.
    /// </summary>
    /// <param name="component">Component to be added.</param>
    protected void AddDisposableComponent(IDisposable component)
    {
      // Null is ignored. Adding the same instance twice throws, so each component is disposed only
      // once.
      if (component == null) return;
      if (fDisposableComponents.Contains(component))
        throw new ArgumentException(string.Format("Component '{0}' is already added", component));
      fDisposableComponents.Add(component);
    }

    /// <summary>
    /// Gets instance of <see cref="IIocContainer"/> implementation according to provider used to connect to <see cref="DbServer"/>.
    /// </summary>
    protected virtual IIocContainer GetContainer()
    {
      // Throws when DbObject is null, so Container must not be read before DbObject is set.
      Guard.ArgumentNotNull(DbObject, "DbObject");
      return ServiceManager.GetContainer(DbObject.ConnectionSupport.Provider);
    }

    /// <summary>
    /// Indicates whether the <see cref="DbObject"/> passed is equal to <see cref="DbObject"/>.
    /// </summary>
    /// <param name="dbObject">Reference to the <see cref="DbObject"/>.</param>
    /// <returns><b>true</b> if the <see cref="DbObject"/> passed is equal to <see cref="DbObject"/>; otherwise, <b>false</b>.</returns>
    protected bool DefaultEventFilter(IDbObject dbObject)
    {
      if (DbObject == null) return false;
      // Matches the edited object or an object whose OwnerObject is the edited object. Only one
      // level is checked; a grandchild does not match.
      return ReferenceEquals(dbObject, DbObject) || ReferenceEquals(dbObject.OwnerObject, DbObject);
    }

    /// <summary>
    /// Indicates whether the <see cref="DbObject"/> passed is equal to <see cref="DbObject"/>.
    /// </summary>
    /// <param name="sender">Sender of current invocation.</param>
    /// <param name="dbObject">Reference to the <see cref="DbObject"/>.</param>
    /// <returns><b>true</b> if the <see cref="DbObject"/> passed is equal to <see cref="DbObject"/>; otherwise, <b>false</b>.</returns>
    protected bool DefaultEventFilter(object sender, IDbObject dbObject)
    {
      // Events raised by this view model itself are ignored, so its own changes are not handled
      // twice.
      if (DbObject == null || ReferenceEquals(sender, this)) return false;
      return ReferenceEquals(dbObject, DbObject) || ReferenceEquals(dbObject.OwnerObject, DbObject);
    }

    /// <summary>
    /// Indicates whether the column passed is equal to <see cref="DbObject"/>'s column.
    /// </summary>
    /// <param name="sender">Sender of current invocation.</param>
    /// <param name="args">Arguments of the columnchanged event.</param>
    /// <returns><b>true</b> if the column passed is equal to <see cref="DbObject"/>'s column; otherwise, <b>false</b>.</returns>
    protected bool DefaultEventFilter(object sender, ColumnChangedEventArgs<IDbConstraint> args)
    {
      // Column events are matched through the owner carried in the arguments, with the same sender
      // and owner rules as above.
      return DefaultEventFilter(sender, args.Owner);
    }

    /// <summary>
    /// Indicates whether the column passed is equal to <see cref="DbObject"/>'s column.
    /// </summary>
    /// <param name="sender">Sender of current invocation.</param>
    /// <param name="args">Arguments of the columnchanged event.</param>
    /// <returns><b>true</b> if the column passed is equal to <see cref="DbObject"/>'s column; otherwise, <b>false</b>.</returns>
    protected bool DefaultEventFilter(object sender, SwapColumnsEventArgs<IDbConstraint> args)
    {
      return DefaultEventFilter(sender, args.Owner);
    }

    /// <summary>
    /// Indicates whether the column passed is equal to <see cref="DbObject"/>'s column.
    /// </summary>
    /// <param name="sender">Sender of current invocation.</param>
    /// <param name="args">Arguments of the columnchanged event.</param>
    /// <returns><b>true</b> if the column passed is equal to <see cref="DbObject"/>'s column; otherwise, <b>false</b>.</returns>
    protected bool DefaultEventFilter(object sender, ColumnChangedEventArgs<IDbIndex> args)
    {
      return DefaultEventFilter(sender, args.Owner);
    }

    /// <summary>
    /// Indicates whether the column passed is equal to <see cref="DbObject"/>'s column.
    /// </summary>
    /// <param name="sender">Sender of current invocation.</param>
    /// <param name="args">Arguments of the columnchanged event.</param>
    /// <returns><b>true</b> if the column passed is equal to <see cref="DbObject"/>'s column; otherwise, <b>false</b>.</returns>
    protected bool DefaultEventFilter(object sender, SwapColumnsEventArgs<IDbIndex> args)
    {
      return DefaultEventFilter(sender, args.Owner);
    }

    /// <summary>
    /// Indicates whether the <see cref="DbObject"/> passed is equal to <see cref="DbObject"/>.
    /// </summary>
    /// <param name="dbObject">Reference to the <see cref="DbObject"/>.</param>
    /// <returns><b>true</b> if the <see cref="DbObject"/> passed is equal to <see cref="DbObject"/>; otherwise, <b>false</b>.</returns>
    protected bool SameReferenceEventFilter(IDbObject dbObject)
    {
      if (DbObject == null) return false;
      return ReferenceEquals(dbObject, DbObject);
    }

    /// <summary>
    ///  Indicates whether the <see cref="DbObject"/> passed is equal to <see cref="DbObject"/>.
    /// </summary>
    /// <param name="sender">Sender of current invocation.</param>
    /// <param name="dbObject">Reference to the <see cref="DbObject"/>.</param>
    /// <returns><b>true</b> if the <see cref="DbObject"/> passed is equal to <see cref="DbObject"/>; otherwise, <b>false</b>.</returns>
    protected bool SameReferenceEventFilter(object sender, IDbObject dbObject)
    {
      if (DbObject == null || this == sender) return false;
      return ReferenceEquals(dbObject, DbObject);
    }

    /// <summary>
    /// Indicates whether the owner of <see cref="DbObject"/> is equal to the <see cref="DbObject"/> passed.
    /// </summary>
    /// <param name="dbObject">Reference to the <see cref="DbObject"/>.</param>
    /// <returns><b>true</b> if the owner of <see cref="DbObject"/> is equal to the <see cref="DbObject"/> passed; otherwise, <b>false</b>.</returns>
    protected bool SameOwnerReferenceEventFilter(IDbObject dbObject)
    {
      // An edited object with no OwnerObject never matches.
      if (DbObject == null || DbObject.OwnerObject == null) return false;
      return ReferenceEquals(DbObject.OwnerObject, dbObject);
    }

    /// <summary>
    /// Indicates whether the colunm or the column's owner from the passed pair is equal to <see cref="DbObject"/>'s column.
    /// </summary>
    /// <param name="pair">Pair tho be checked.</param>
    /// <returns><b>true</b> if the colunm or the column's owner from the passed pair is equal to <see cref="DbObject"/>'s column; otherwise, <b>false</b>.</returns>
    protected bool ColumnsEventFilter(KeyValuePair<IDbColumn, IDbTable> pair)
    {
      if (DbObject == null) return false;
      // True when the column in the pair is the OwnerObject of the edited object, or when the
      // table in the pair is the edited object itself.
      return SameOwnerReferenceEventFilter(pair.Key) || SameReferenceEventFilter(pair.Value);
    }

    /// <summary>
    /// Indicates whether the colunm or the column's owner from the passed pair is equal to <see cref="DbObject"/>'s column.
    /// </summary>
    /// <param name="sender">Sender of current invocation.</param>
    /// <param name="pair">Pair tho be checked.</param>
    /// <returns><b>true</b> if the colunm or the column's owner from the passed pair is equal to <see cref="DbObject"/>'s column; otherwise, <b>false</b>.</returns>
    protected bool ColumnsEventFilter(object sender, KeyValuePair<IDbColumn, IDbTable> pair)
    {
      // Events sent by this instance are skipped before the pair is checked.
      if (sender == this) return false;
      return ColumnsEventFilter(pair);
    }

    /// <summary>
    /// Subscribes/unsubscribes some events.
    /// </summary>
    protected virtual void SubscribeEvents(bool subscribe)
    {
      // do noting...
    }

    #region IDisposable Members

    public void Dispose()
    {
      // Repeated calls do nothing. fDisposed is set only after DisposeInternal returns, so if it
      // throws, the next call runs it again.
      if (fDisposed) return;
      DisposeInternal();
      fDisposed = true;
    }

    #endregion
  }
}
