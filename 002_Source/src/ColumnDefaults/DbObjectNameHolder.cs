/*
 * Keeps two names read from a database object when it is built: the value of GetNameWithSchema,
 * which ToString returns for display, and FullName, which GetFullName returns. Later changes to
 * the object are not picked up.
 */
using Devart.DbForge.DbObjects;

namespace ColumnDefaults
{
  internal class DbObjectNameHolder
  {
    /// <summary>
    /// Holds the GetNameWithSchema result, not a bare database name.
    /// </summary>
    string databaseName;
    string fullName;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DbObjectNameHolder(DbObject obj)
    {
      databaseName = obj.GetNameWithSchema();
      fullName = obj.FullName;
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      return databaseName;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetFullName()
    {
      return this.fullName;
    }
  }
}
