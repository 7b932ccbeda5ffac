/*
 * Exposes the comment of a bound database object for editing. Accessor delegates are chosen by the
 * object's runtime type. Setting DbObject calls OnDbObjectChanged, which rebuilds commentGet and
 * commentSet through InitializeComment, and Comment reads and writes only through them. A write
 * publishes DbObjectCommentChangedEvent with this view model as sender, so other instances bound
 * to the same object reference refresh.
 */
using System;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{  
  public class DbObjectCommentViewModel : DbObjectViewModel
  {
    protected CommentGet commentGet;
    protected CommentSet commentSet;

    public string Comment
    {
      // Returns an empty string when no object is bound or its comment is null; for unsupported
      // object types the delegate throws ArgumentException instead.
      get { return DbObject != null ? commentGet() ?? string.Empty : string.Empty; }
      set
      {
        // Skips the write and the event when the value equals the current comment as read by the
        // getter.
        if (Comment == value) return;
        commentSet(value);
        ServiceManager.Events.GetEvent<DbObjectCommentChangedEvent>().Publish(this, DbObject);
        OnPropertyChanged("Comment");
      }
    }

    public virtual bool Enabled
    {
      get { return true; }
    }

    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);
      if (subscribe)
        ServiceManager.Events.GetEvent<DbObjectCommentChangedEvent>().Subscribe(OnObjectCommentChanged,
                                                                                SameReferenceEventFilter);
      else
        ServiceManager.Events.GetEvent<DbObjectCommentChangedEvent>().Unsubscribe(OnObjectCommentChanged);
    }

    private void OnObjectCommentChanged(IDbObject dbObject)
    {
      OnPropertyChanged("Comment");
    }

    protected override void OnDbObjectChanged()
    {
      base.OnDbObjectChanged();
      InitializeComment();
    }

    /// <summary>
    /// Checks table, view, stored procedure and column in that order; the first match is captured
    /// in both closures.
    /// </summary>
    protected virtual void InitializeComment()
    {
      DbTable table = DbObject as DbTable;
      if (table != null)
      {
        commentGet = () => table.Comment;
        commentSet = comment => table.Comment = comment;
        return;
      }
      DbView view = DbObject as DbView;
      if (view != null)
      {
        commentGet = () => view.Comment;
        commentSet = comment => view.Comment = comment;
        return;
      }
      DbStoredProcedure storedProcedure = DbObject as DbStoredProcedure;
      if (storedProcedure != null)
      {
        commentGet = () => storedProcedure.Comment;
        commentSet = comment => storedProcedure.Comment = comment;
        return;
      }
      DbColumn column = DbObject as DbColumn;
      if (column != null)
      {
        commentGet = () => column.Comment;
        commentSet = comment => column.Comment = comment;
        return;
      }
      // Any other type gets delegates that throw ArgumentException naming the type, so the failure
      // surfaces on first read or write, not here.
      commentGet = () => { throw new ArgumentException(DbObject.GetType().ToString()); };
      commentSet = _ => { throw new ArgumentException(DbObject.GetType().ToString()); };
    }

    #region Nested types

    protected delegate string CommentGet();

    protected delegate void CommentSet(string comment);

    #endregion
  }
}
