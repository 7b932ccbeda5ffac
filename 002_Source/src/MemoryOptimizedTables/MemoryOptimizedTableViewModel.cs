/*
 * Exposes a memory-optimized table's durability as one of two option strings backed by a boolean
 * on the table, and exposes an enabled flag that is refreshed whenever a table event for the same
 * table arrives.
 */
using System;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.DbObjects;
using Devart.Shell;
using App.TableEvents;

namespace MemoryOptimizedTables
{
  internal class MemoryOptimizedTableViewModel : DbObjectViewModel
  {
    public MemoryOptimizedTableViewModel() : base() { }

    private SqlTable Table
    {
      get { return (SqlTable)DbObject; }
    }

    public string[] GetDurabilityOptions()
    {
      // The order and spelling here must match the strings that the Durability getter and setter
      // compare against.
      return new[] { "SCHEMA_AND_DATA", "SHCEMA_ONLY" };
    }

    public string Durability
    {
      get
      {
        // A false flag maps to the first option and a true flag maps to the second.
        if (!Table.Durability)
          return "SCHEMA_AND_DATA";
        return "SHCEMA_ONLY";
      }
      set
      {
        if (Durability == value)
          return;
        // Only the exact second option sets the flag, so any other string, including an unknown
        // one, stores false.
        Table.Durability = (value == "SHCEMA_ONLY");
        OnPropertyChanged("Durability");
      }
    }

    public bool Enabled
    {
      get { return Table.IsMemoryOptimized; }
    }

    /// <summary>
    /// The base subscriptions are handled first, and the table event is then added or removed to
    /// match the same flag.
    /// </summary>
    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);
      if (subscribe)
        ServiceManager.Events.GetEvent<SqlTableEvent>().Subscribe(OnTableIsMemoryOptimizedChanged, SameReferenceEventFilter);
      else
        ServiceManager.Events.GetEvent<SqlTableEvent>().Unsubscribe(OnTableIsMemoryOptimizedChanged);
    }

    private void OnTableIsMemoryOptimizedChanged(SqlTable table)
    {
      OnPropertyChanged("Enabled");
    }

  }
}
