/*
 * Holds one column's description as plain public fields: name, type and type schema, size,
 * precision and scale, key, uniqueness, nullability and auto-increment flags, a provider type code
 * and a comment. Clone copies every field into a new instance.
 */
using System;
using System.Runtime.CompilerServices;

namespace Devart.DbForge.DbObjects
{
  public class ColumnInfo
  {
    public string Name;
    public string TypeName;
    public string TypeSchemaName;
    public int Size;
    public int Precision;
    public int Scale;
    public bool AutoIncrement;
    public bool IsKey;
    public bool IsUnique;
    public bool Nullable;
    public int ProviderType;
    public string Comment;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ColumnInfo Clone()
    {
      return new ColumnInfo
      {
        Name = Name,
        TypeName = TypeName,
        TypeSchemaName = TypeSchemaName,
        Size = Size,
        Precision = Precision,
        Scale = Scale,
        AutoIncrement = AutoIncrement,
        IsKey = IsKey,
        IsUnique = IsUnique,
        Nullable = Nullable,
        ProviderType = ProviderType,
        Comment = Comment
      };
    }

    /// <summary>
    /// Returns Name, so the column shows as its name wherever it is turned into text, and as null
    /// when Name is unset.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      return Name;
    }
  }
}
