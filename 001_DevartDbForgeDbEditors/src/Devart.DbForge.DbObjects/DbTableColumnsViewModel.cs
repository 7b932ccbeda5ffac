/*
 * Keeps a table's column collection and its bound list of column view models in step while columns
 * are added, inserted, removed, moved, cut, copied or pasted. Each change first passes an Allow
 * check, which needs a bound object and in-range indexes, and throws or returns false otherwise.
 * It then edits Table.Columns, publishes column added or removed events through the shared event
 * service, and mirrors the change in Items. Event subscriptions bring column changes published
 * elsewhere into Items. Copy and paste carry a column through the clipboard as XML under a fixed
 * format name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
  public class DbTableColumnsViewModel : DbObjectCollectionViewModel
  {
    /// <summary>
    /// Points the base collection logic at the table's columns.
    /// </summary>
    protected override IDbObjectCollection TargetCollection
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return Table.Columns; }
    }

    /// <summary>
    /// Casts the bound object, so a DbObject that is not an IDbTable throws InvalidCastException
    /// here.
    /// </summary>
    protected IDbTable Table
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return (IDbTable)DbObject; }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void InitializeViewModel(DbColumnViewModel columnViewModel)
    {
      // Prepares a new column for an editor without adding it to the table; AddColumn commits it
      // later. The view model is handed to AddDisposableComponent.
      var column = Table.CreateColumn();
      column.IsNotCreated = true;
      columnViewModel.DbObject = column;
      AddDisposableComponent(columnViewModel);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddColumn(DbColumnViewModel columnViewModel)
    {
      if (!AllowAddColumn())
      {
        throw new InvalidOperationException("Unable to add column");
      }

      // Commits a column prepared by InitializeViewModel. Items is not edited here; after the
      // added event, only a change notification for Items is raised.
      Table.Columns.Add(columnViewModel.DbObject);
      ServiceManager.Events.GetEvent<DbColumnAddedEvent>().Publish(this, (IDbColumn)columnViewModel.DbObject);
      OnPropertyChanged("Items");
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void InsertColumn(int index)
    {
      if (!AllowInsertColumn())
      {
        throw new InvalidOperationException("Unable to insert column");
      }

      // Creates a blank column at index and publishes the added event. It then puts a matching
      // view model at the same index in Items, so both lists keep the same order.
      var column = Table.CreateColumn();
      column.IsNotCreated = true;
      Table.Columns.InsertChild(index, column);
      ServiceManager.Events.GetEvent<DbColumnAddedEvent>().Publish(this, column);

      var viewModel = CreateViewModel(column);
      viewModel.DbObject = column;
      Items.Insert(index, viewModel);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void RemoveColumn(int index)
    {
      if (!AllowRemoveColumn(index))
      {
        throw new InvalidOperationException("Unable to delete column");
      }

      // Read before removal, because afterwards the index may hold the next column or be out of
      // range.
      IDbColumn column = Table.Columns[index];
      ViewModelHelper.RemoveColumnFromTable(column, Table);
      Items.RemoveAt(index);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MoveUp(int index)
    {
      // Example: MoveUp(0) targets -1, which fails IsValidIndex, so MoveColumn throws. Callers
      // check AllowMoveUp first.
      MoveColumn(index, index - 1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MoveDown(int index)
    {
      MoveColumn(index, index + 1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MoveColumn(int oldIndex, int newIndex)
    {
      if (!AllowMoveColumn(oldIndex, newIndex))
      {
        throw new InvalidOperationException("Unable to move column");
      }

      // Captured before Move so that the removed event can carry the column. The move is announced
      // as a removal followed by an addition at newIndex.
      var column = Table.Columns[oldIndex];
      Table.Columns.Move(oldIndex, newIndex);
      ServiceManager.Events.GetEvent<DbColumnRemovedEvent>().Publish(this, new KeyValuePair<IDbColumn, IDbTable>(column, Table));
      ServiceManager.Events.GetEvent<DbColumnAddedEvent>().Publish(this, Table.Columns[newIndex]);

      // Items is reordered by remove then insert. For Items [A,B,C], oldIndex 0 and newIndex 2
      // give [B,C,A].
      var item = Items[oldIndex];
      Items.RemoveAt(oldIndex);
      Items.Insert(newIndex, item);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool AllowAddColumn()
    {
      return DbObject != null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool AllowInsertColumn()
    {
      return DbObject != null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool AllowRemoveColumn(int index)
    {
      return DbObject != null && IsValidIndex(index);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool AllowMoveUp(int index)
    {
      return AllowMoveColumn(index, index - 1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool AllowMoveDown(int index)
    {
      return AllowMoveColumn(index, index + 1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual bool AllowMoveColumn(int oldIndex, int newIndex)
    {
      return DbObject != null && IsValidIndex(oldIndex) && IsValidIndex(newIndex);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsValidIndex(int index)
    {
      // The valid range is 0 to Count-1. With three columns, both -1 and 3 fail.
      return index > -1 && index < Table.Columns.Count;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool CutColumn(int index)
    {
      if (!AllowRemoveColumn(index))
        return false;

      // The copy runs before the removal, while the index still points at the column being cut.
      CopyColumnToClipboard(index);
      RemoveColumn(index);

      return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool CopyColumnToClipboard(int index)
    {
      if (!IsValidIndex(index))
        return false;

      // Clones the column against the current table, then clears the primary and unique flags so a
      // pasted copy brings no key settings. The clone is also marked as not created.
      DbColumn copy = (DbColumn)((DbObjectViewModel)Items[index]).DbObject.CloneTo(DbObject);
      copy.IsNotCreated = true;
      copy.IsPrimary = copy.IsUnique = false;

      var xmlData = new StringBuilder();
      // The column's XML is wrapped in a ClipboardData root and stored as a string under the
      // ClipboardData format.
      var xmlWriter = XmlWriter.Create(xmlData);
      xmlWriter.WriteStartDocument();
      xmlWriter.WriteStartElement("ClipboardData");
      copy.WriteXml(xmlWriter);
      xmlWriter.WriteEndElement();
      xmlWriter.Close();
      Clipboard.SetData("ClipboardData", xmlData.ToString());

      return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool PasteColumnFromClipboard(int index)
    {
      if (!AllowAddColumn())
        return false;

      IDataObject clipboardData = Clipboard.GetDataObject();
      if (clipboardData == null)
        return false;

      string xmlString = clipboardData.GetData("ClipboardData") as string;
      if (string.IsNullOrEmpty(xmlString))
        return false;

      // Copies the string's UTF-16 chars as raw bytes in memory order, two per char, so XmlReader
      // can read them from a stream. A 40-char string gives 80 bytes.
      var bytes = new byte[xmlString.Length * 2];
      Buffer.BlockCopy(xmlString.ToCharArray(), 0, bytes, 0, bytes.Length);
      var xmlReader = XmlReader.Create(new System.IO.MemoryStream(bytes));

      DbColumn column = (DbColumn)Table.CreateColumn();
      // The new column's own name is saved and restored after ReadXml, so a paste takes everything
      // from the clipboard except the name.
      var name = column.Name;
      column.ReadXml(xmlReader);
      column.Name = name;
      xmlReader.Close();

      var viewModel = CreateViewModel(column);
      viewModel.DbObject = column;
      // The same index places both the column and its view model, so callers pass a value from 0
      // to the column count.
      Table.Columns.InsertChild(index, column);
      ServiceManager.Events.GetEvent<DbColumnAddedEvent>().Publish(this, column);
      Items.Insert(index, viewModel);

      return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual string[] GetAvailableColumnDataTypes(int columnIndex)
    {
      if (DbObject == null)
        return new string[0];

      // Builds a temporary column and view model only to ask which data types are offered; this
      // column is never added to the table. Each name passes through CreateColumnTypeString, and
      // the results are sorted.
      var column = Table.CreateColumn();
      var viewModel = (DbColumnViewModel)CreateViewModel(column);
      viewModel.DbObject = column;
      var result = viewModel.GetAvailableColumnDataTypes().Select(a => CreateColumnTypeString(a)).ToList();
      result.Sort();
      return result.ToArray();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void ValidateColumns()
    {
      // An empty Items list is rejected with a message that names the table.
      if (Items.Count == 0)
        throw new MessageException(String.Format(DbErrorsRes.DbTable_EmptyColumns, DbObject.Name));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);
      if (subscribe)
      {
        // Added events use DefaultEventFilter and removed events use ColumnsEventFilter. Passing
        // false detaches both handlers.
        ServiceManager.Events.GetEvent<DbColumnAddedEvent>().Subscribe(OnColumnAdded, DefaultEventFilter);
        ServiceManager.Events.GetEvent<DbColumnRemovedEvent>().Subscribe(OnColumnRemoved, ColumnsEventFilter);
      }
      else
      {
        ServiceManager.Events.GetEvent<DbColumnAddedEvent>().Unsubscribe(OnColumnAdded);
        ServiceManager.Events.GetEvent<DbColumnRemovedEvent>().Unsubscribe(OnColumnRemoved);
      }
    }
    /// <summary>
    /// Create concrete list for specified viewModel.
    /// </summary>
    /// <returns>New items list.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override IBindingList CreateItemsList()
    {
      return new BindingList<DbColumnViewModel>();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override DbObjectViewModel CreateViewModelInstance(IDbObject item)
    {
      return new DbColumnViewModel();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected virtual string CreateColumnTypeString(string typeName)
    {
      return typeName;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void OnColumnAdded(IDbColumn column)
    {
      var viewModel = CreateViewModel(column);
      viewModel.DbObject = column;
      // Inserts the view model at the column's position in Table.Columns, so the column must
      // already be in the collection when the event arrives.
      Items.Insert(Table.Columns.IndexOf(column), viewModel);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void OnColumnRemoved(KeyValuePair<IDbColumn, IDbTable> args)
    {
      // Matches by object reference and stops at the first match. If no item matches, nothing
      // changes.
      for (int i = 0; i < Items.Count; i++)
      {
        var viewModel = (DbObjectViewModel)Items[i];
        if (viewModel.DbObject == args.Key)
        {
          Items.Remove(viewModel);
          return;
        }
      }
    }
  }
}
