using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Devart.DbForge;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
  /// <summary>
  /// ViewModel for DbConstraint object.
  /// </summary>
  public class DbConstraintViewModel : DbObjectViewModel
  {
    #region Fields

    private DbObjectNameViewModel _nameViewModel;
    private IBindingList _columns;

    #endregion

    #region Properties

    /// <summary>
    /// Name ViewModel for using in UI.
    /// </summary>
    [Browsable(false)]
    public DbObjectNameViewModel NameViewModel
    {
      get
      {
        // Created once on first access and disposed with this view model.
        if (_nameViewModel == null)
        {
          _nameViewModel = CreateNameViewModelInstance();
          AddDisposableComponent(_nameViewModel);

          // Ties the name view model's Name to this object's ObjectName change notification, so
          // bindings follow renames.
          TranslatePropertyChange("ObjectName", _nameViewModel, "Name");
        }
        return _nameViewModel ;
      }
    }

    /// <summary>
    /// Gets or sets the Name property.
    /// </summary>
    /// <value>The object name.</value>
    public string Name
    {
      get { return NameViewModel.ObjectName; }
      set { NameViewModel.ObjectName = value; }
    }

    /// <summary>
    /// Gets the Columns property.
    /// </summary>
    /// <value>
    /// The list of <see cref="DbConstraintColumnViewModel"/> objects.
    /// </value>
    /// <remarks>
    /// The property has <c>IBindingList</c> type for sorting and searching purpose.
    /// </remarks>
    public IBindingList Columns
    {
      get
      {
        if (_columns == null)
        {
          _columns = CreateColumnsList();
          // The handler is attached once, when the list is created. Every list change then raises
          // Columns and ColumnsString.
          _columns.ListChanged += OnColumnsListChanged;
        }
        return _columns;
      }
    }

    /// <summary>
    /// The flag indicating that Columns list can be changed.
    /// </summary>
    public virtual bool ColumnsEnabled
    {
      get { return DbObject != null; }
    }

    /// <summary>
    /// Gets the summary Columns info.
    /// </summary>
    public string ColumnsString
    {
      get
      {
        // Empty when nothing is bound or the constraint has no columns. Otherwise the names are
        // joined by EnumerationSeparator, e.g. Id and Code give "Id", separator, "Code".
        if (this.DbObject == null || Constraint.Columns.Count == 0)
        {
          return string.Empty;
        }
        return string.Join(EnumerationSeparator,
          Constraint.Columns.Cast<IDbObject>().Select(column => column.Name));
      }
    }

    /// <summary>
    /// Gets the constraint type.
    /// </summary>
    /// <value>
    /// The constraint type ("Primary Key", "Foreign Key", "Unique Key", "Check Constraint", etc.).
    /// </value>
    public string Type
    {
      get
      {
        if (this.DbObject == null)
        {
          return string.Empty;
        }
        switch (Constraint.Type)
        {
          // Primary and unique keys are both read as DbUniqueKey. A non-primary key reports Unique
          // Key; otherwise break falls through to the Primary Key return below. Unknown type
          // strings give an empty string.
          case "Primary":
          case "UniqueKey":
            if (!UniqueKey.IsPrimary)
            {
              return GlossaryRes.UniqueKey;
            }
            break;
          case "ForeignKey":
            return GlossaryRes.ForeignKey;
          case "DefaultConstraint":
            return GlossaryRes.DefaultConstraint;
          case "CheckConstraint":
            return GlossaryRes.CheckConstraint;
          default:
            return string.Empty;
        }
        return GlossaryRes.PrimaryKey;
      }
    }

    /// <summary>
    /// The flag indicating that object is enabled.
    /// </summary>
    public virtual bool Enabled
    {
      get
      {
        return true;
      }
      set
      {
        // Enabled is always true at this level, and setting it throws unless a subclass overrides
        // it.
        throw new InvalidOperationException();
      }
    }

    /// <summary>
    /// Casting of DbObject to IDbConstraint.
    /// </summary>
    protected IDbConstraint Constraint
    {
      get { return (IDbConstraint)DbObject; }
    }

    /// <summary>
    /// Casting of DbObject to DbUniqueKey.
    /// </summary>
    protected DbUniqueKey UniqueKey
    {
      get { return (DbUniqueKey)DbObject; }
    }

    /// <summary>
    /// Casting of DbObject to DbIndex.
    /// </summary>
    protected DbIndex Index
    {
      get { return (DbIndex)DbObject; }
    }

    /// <summary>
    /// Returns owner table of DbObject.
    /// </summary>
    protected IDbTable Table
    {
      get { return (IDbTable)DbObject.OwnerObject; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Retrieves list of available columns.
    /// </summary>
    /// <returns>The list of available columns.</returns>
    public virtual List<string> GetAvailableColumns()
    {
      List<string> result = new List<string>();
      foreach (DbColumn column in Table.Columns)
      {
        // Offers only non-computed table columns that are not already in the constraint.
        if ((!column.IsComputed)
          && (Constraint.Columns.IndexOf(column) <= -1))
        {
          result.Add(column.Name);
        }
      }
      return result;
    }

    /// <summary>
    /// Performs object validation.
    /// </summary>
    /// <exception cref="MessageException">If some errors were found.</exception>
    public virtual void ValidateConstraint()
    {
      // Check and default constraints may have no columns. Every other type with an empty column
      // list throws, naming the constraint.
      if (Constraint.Type != "CheckConstraint"
        && Constraint.Type != "DefaultConstraint"
        && Columns.Count == 0)
      {
        throw new MessageException(string.Format(DbEditorsSR.DbConstraint_EmptyColumns, DbObject.Name));
      }
    }

    /// <summary>
    /// Initializes the ViewModel for the Constraint.
    /// </summary>
    /// <param name="index">The index of column in constraint.</param>
    public virtual void InitializeViewModel(int index)
    {
      // The row at index must already exist. It receives the constraint and is disposed with this
      // view model.
      DbConstraintColumnViewModel viewModel = (DbConstraintColumnViewModel)Columns[index];

      viewModel.Constraint = Constraint;
      AddDisposableComponent(viewModel);
    }

    /// <summary>
    /// Removes constraint column.
    /// </summary>
    /// <param name="index">The index of constraint column.</param>
    public void RemoveColumn(int index)
    {
      DbConstraintColumnViewModel viewModel = (DbConstraintColumnViewModel)Columns[index];

      // The model is updated first. Removing the row then raises ListChanged.
      ViewModelHelper.RemoveColumnFromConstraint((IDbColumn)viewModel.DbObject, viewModel.Constraint);
      Columns.Remove(viewModel);
    }

    /// <summary>
    /// Move column place in table.
    /// </summary>
    /// <param name="oldIndex">Column index.</param>
    /// <param name="newIndex">New position for column in table.</param>
    public void MoveColumn(int oldIndex, int newIndex)
    {
      DbConstraintColumnViewModel oldColumnViewModel = (DbConstraintColumnViewModel)Columns[oldIndex];
      DbConstraintColumnViewModel newColumnViewModel = (DbConstraintColumnViewModel)Columns[newIndex];

      // The columns are swapped in the constraint, and both rows are swapped in the list, so the
      // list order stays equal to the constraint's column order.
      ViewModelHelper.SwapColumnsInConstraint(oldColumnViewModel.Column, newColumnViewModel.Column, Constraint);

      Columns[oldIndex] = newColumnViewModel;
      Columns[newIndex] = oldColumnViewModel;

    }

    /// <summary>
    /// Called when Database object changed.
    /// </summary>
    protected override void OnDbObjectChanged()
    {
      base.OnDbObjectChanged();
      // The name view model follows the bound object, and the rows are rebuilt for it.
      NameViewModel.DbObject = DbObject;

      UpdateColumns();
    }

    /// <summary>
    /// Called when Columns list changed.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected virtual void OnColumnsListChanged(ListChangedEventArgs e)
    {
      OnPropertyChanged("Columns");
      OnPropertyChanged("ColumnsString");
    }

    /// <summary>
    /// Subscribes or unsubscribes to necessary events.
    /// </summary>
    /// <param name="subscribe">If <c>true</c> subscribes, otherwise unsubscribes.</param>
    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);
      if (subscribe)
      {
        ServiceManager.Events.GetEvent<DbConstraintColumnAddedEvent>()
          .Subscribe(OnColumnAdded, 
                     FilterColumnEvents);
        
        ServiceManager.Events.GetEvent<DbConstraintColumnRemovedEvent>()
          .Subscribe(OnColumnRemoved,
                     FilterColumnEvents);

        // Moved and changed events skip FilterColumnEvents. Their handlers do nothing when the
        // columns are not in this list.
        ServiceManager.Events.GetEvent<DbConstraintColumnMovedEvent>()
          .Subscribe(OnColumnMoved, 
                     DefaultEventFilter);

        ServiceManager.Events.GetEvent<DbConstraintColumnChangedEvent>()
          .Subscribe(OnColumnChanged, 
                     DefaultEventFilter);

      }
      else
      {
        // Must mirror the four subscriptions above, or handlers stay attached after unsubscribe.
        ServiceManager.Events.GetEvent<DbConstraintColumnAddedEvent>().Unsubscribe(OnColumnAdded);
        ServiceManager.Events.GetEvent<DbConstraintColumnRemovedEvent>().Unsubscribe(OnColumnRemoved);
        ServiceManager.Events.GetEvent<DbConstraintColumnMovedEvent>().Unsubscribe(OnColumnMoved);
        ServiceManager.Events.GetEvent<DbConstraintColumnChangedEvent>().Unsubscribe(OnColumnChanged);
      }
    }

    /// <summary>
    /// Creates Columns list.
    /// </summary>
    /// <returns>New columns list.</returns>
    protected virtual IBindingList CreateColumnsList()
    {
      return new BindingList<DbConstraintColumnViewModel>();
    }

    /// <summary>
    /// Creates ColumnViewModel instance.
    /// </summary>
    /// <returns>New <see cref="DbConstraintColumnViewModel"/>.</returns>
    protected virtual DbConstraintColumnViewModel CreateColumnViewModelInstance()
    {
      return new DbConstraintColumnViewModel();
    }
    
    /// <summary>
    /// Updates the columns list of ViewModel.
    /// </summary>
    protected void UpdateColumns()
    {
      // Cleared even when nothing is bound, so no stale rows remain.
      Columns.Clear();

      if (DbObject == null)
      {
        return;
      }

      foreach (IDbColumn column in Constraint.Columns)
      {
        CreateColumnViewModelObject(column, Constraint);
      }
    }

    /// <summary>
    /// Creates Name ViewModel.
    /// </summary>
    /// <returns>NameViewModel.</returns>
    protected virtual DbObjectNameViewModel CreateNameViewModelInstance()
    {
      return new DbObjectNameViewModel();
    }

    #endregion Methods

    #region Event handlers

    private bool DbConstraintContainsColumn(KeyValuePair<IDbColumn, IDbConstraint> pair)
    {
      if (DbObject == null)
      {
        return (false);
      }

      return (pair.Value == DbObject);
    }

    private bool FilterColumnEvents(object sender, KeyValuePair<IDbColumn, IDbConstraint> e)
    {
      // Ignores events when nothing is bound, events raised by this object or by one of its own
      // rows (the list already reflects them), and events for other constraints.
      if (DbObject == null || this == sender || Columns.Contains(sender))
      {
        return false;
      }

      return DbConstraintContainsColumn(e);
    }

    private void OnColumnAdded(KeyValuePair<IDbColumn, IDbConstraint> pair)
    {
      CreateColumnViewModelObject(pair.Key, pair.Value);
    }

    private void OnColumnRemoved(KeyValuePair<IDbColumn, IDbConstraint> pair)
    {
      // Rows are matched by reference to the column object, not by name.
      var viewModel = Columns.Cast<DbConstraintColumnViewModel>().FirstOrDefault(currentViewModel => (object) currentViewModel.DbObject == (object) pair.Key);
      // find ColumnViewModel with removed column
      if (viewModel != null)
      {
        Columns.Remove(viewModel);
      }
    }

    private void OnColumnChanged(ColumnChangedEventArgs<IDbConstraint> args)
    {
      var columnViewModel = Columns.Cast<DbConstraintColumnViewModel>().FirstOrDefault(viewModel => (object)viewModel.DbObject == (object)args.OldColumn);
      // find ColumnViewModel with changed column
      if (columnViewModel != null)
      {
        columnViewModel.DbObject = args.NewColumn;
      }
    }

    private void OnColumnMoved(SwapColumnsEventArgs<IDbConstraint> args)
    {
      DbConstraintColumnViewModel sourcecolumnViewModel = Columns.Cast<DbConstraintColumnViewModel>().FirstOrDefault(columnViewModel => (object)columnViewModel.DbObject == (object)args.SourceColumn);
      DbConstraintColumnViewModel targetcolumnViewModel = Columns.Cast<DbConstraintColumnViewModel>().FirstOrDefault(columnViewModel => (object)columnViewModel.DbObject == (object)args.TargetColumn);

      // Both columns must be rows of this list. Otherwise the move belongs to another constraint
      // and is ignored.
      if (sourcecolumnViewModel == null || targetcolumnViewModel == null)
      {
          return;
      }

      int oldIndex = Columns.IndexOf(sourcecolumnViewModel);
      int newIndex = Columns.IndexOf(targetcolumnViewModel);

      Columns[oldIndex] = targetcolumnViewModel;
      Columns[newIndex] = sourcecolumnViewModel;
    }

    /// <summary>
    /// Creates a new ViewModel for the new column and subscribes to it
    /// </summary>
    /// <param name="column">The DbColumn to create a ViewModel for</param>
    /// <param name="constraint">DbConstraint containing the column</param>
    private void CreateColumnViewModelObject(IDbColumn column, IDbConstraint constraint)
    {
      DbConstraintColumnViewModel columnViewModel = CreateColumnViewModelInstance();
      // The row is registered for disposal before it joins the list, and gets its constraint
      // before it is added.
      AddDisposableComponent(columnViewModel);
      columnViewModel.DbObject = column;
      columnViewModel.Constraint = constraint;

      Columns.Add(columnViewModel);
    }

    private void OnColumnsListChanged(object sender, ListChangedEventArgs e)
    {
      OnColumnsListChanged(e);
    }

    #endregion Event handlers
  }

}
