/*
 * Lets the user edit the comment of SQL Server databases, check constraints, foreign keys, unique
 * keys and indexes. InitializeComment picks getter and setter delegates from the object's runtime
 * type and hands any other object to the base class. Enabled adds SQL Server rules on top of the
 * base rules. Table events for the object itself or for its owner table can flip Enabled, and
 * TableChanged then clears the comment and tells bindings.
 */
using System.Runtime.CompilerServices;

using App.TableEvents;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace App.Comments
{
  // Summary:
  //     A view model class, which provides a groundwork for data binding to the "Comment"
  //     property of the Devart.DbForge.DbObjects.SqlServer.SqlDatabase, Devart.DbForge.DbObjects.SqlServer.SqlCheckConstraint,
  //     Devart.DbForge.DbObjects.SqlServer.SqlForeignKey, Devart.DbForge.DbObjects.SqlServer.SqlUniqueKey
  //     and Devart.DbForge.DbObjects.SqlServer.SqlIndex objects.
  internal class SqlObjectCommentViewModel : DbObjectCommentViewModel
  {
    public override bool Enabled
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Enabled is false when there is no object, when the server does not support
        // "ExtendedProperty", or when the object or its owner is a memory-optimized table; only
        // then does base.Enabled matter. For example, an index on a memory-optimized table is
        // disabled even if base.Enabled is true. The casts to SqlTable rely on ObjectType "Table"
        // meaning a SqlTable.
        return !(DbObject == null || !((IPropertyProvider)DbObject.ServerInformation).IsPropertySupported("ExtendedProperty") || 
                 (DbObject.ObjectType == "Table" && ((SqlTable)DbObject).IsMemoryOptimized) || 
                 (DbObject.OwnerObject != null && DbObject.OwnerObject.ObjectType == "Table" && ((SqlTable)DbObject.OwnerObject).IsMemoryOptimized))
             && base.Enabled;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void InitializeComment()
    {
      // The first type that matches wins. Each lambda captures the typed local, so later reads and
      // writes go straight to that type's Comment property.
      SqlDatabase sqlDatabase = DbObject as SqlDatabase;
      if (sqlDatabase != null)
      {
        commentGet = () => sqlDatabase.Comment;
        commentSet = comment => sqlDatabase.Comment = comment;
      }
      else
      {
        SqlCheckConstraint sqlCheckConstraint = DbObject as SqlCheckConstraint;
        if (sqlCheckConstraint != null)
        {
          commentGet = () => sqlCheckConstraint.Comment;
          commentSet = comment => sqlCheckConstraint.Comment = comment;
        }
        else
        {
          SqlForeignKey sqlForeignKey = DbObject as SqlForeignKey;
          if (sqlForeignKey != null)
          {
            commentGet = () => sqlForeignKey.Comment;
            commentSet = comment => sqlForeignKey.Comment = comment;
          }
          else
          {
            SqlUniqueKey sqlUniqueKey = DbObject as SqlUniqueKey;
            if (sqlUniqueKey != null)
            {
              commentGet = () => sqlUniqueKey.Comment;
              commentSet = comment => sqlUniqueKey.Comment = comment;
            }
            else
            {
              // Any object that is none of these five types keeps the base class delegates.
              SqlIndex sqlIndex = DbObject as SqlIndex;
              if (sqlIndex != null)
              {
                commentGet = () => sqlIndex.Comment;
                commentSet = comment => sqlIndex.Comment = comment;
              }
              else
                base.InitializeComment();
            }
          }
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);
      // The filter also accepts events for the owner object, so an index or key refreshes when its
      // table changes.
      if (subscribe)
        ServiceManager.Events.GetEvent<SqlTableEvent>().Subscribe(TableChanged, x => SameReferenceEventFilter(x) || SameOwnerReferenceEventFilter(x));
      else
        ServiceManager.Events.GetEvent<SqlTableEvent>().Unsubscribe(TableChanged);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void TableChanged(SqlTable table)
    {
      // The comment is emptied only when editing is now off. Enabled is announced on every table
      // event, because the table may have switched its memory-optimized state.
      if (!Enabled)
        Comment = string.Empty;
      OnPropertyChanged("Enabled");
    }
  }
}
