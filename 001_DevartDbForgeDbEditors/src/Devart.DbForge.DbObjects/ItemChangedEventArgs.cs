/*
 * Carries one changed item, the kind of change and an index as read-only values; the constructor
 * sets all three once and the three properties only return them.
 */
using System;

namespace Devart.DbForge.DbObjects
{
  public class ItemChangedEventArgs<TItemType> : EventArgs
  {
    #region Fields

    private ItemChangeType changeType;
    private TItemType item;
    private int index;

    #endregion

    #region Ctor

    /// <summary>
    /// The selectionChange argument is stored as Change, and index is not checked against any
    /// bounds.
    /// </summary>
    public ItemChangedEventArgs(TItemType item, ItemChangeType selectionChange, int index)
    {
      this.item = item;
      this.changeType = selectionChange;
      this.index = index;
    }

    #endregion

    #region Properties

    public ItemChangeType Change
    {
      get { return changeType; }
    }

    public TItemType Item
    {
      get { return item; }
    }

    public int Index
    {
      get { return index; }
    }

    #endregion
  }
}
