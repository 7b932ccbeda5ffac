/*
 * Manages the index list of a SQL Server table. It creates an editor view model for each index
 * according to the index's object type and gives each index a display kind. A set of checks
 * reports, from server capability properties, which index kinds the table can have. Deleting an
 * index that backs a unique constraint also removes the constraint with the matching name and
 * publishes DbConstraintRemovedEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ColumnstoreIndexes;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using ObjectViewModels;
using SpatialIndexView;
using SqlHashIndexes;

namespace TableIndexes
{
  internal class TableIndexesViewModel : DbTableIndexesViewModel
  {
    public bool IsMemoryOptimizedTable()
    {
      // Short-circuiting ensures the cast to SqlTable runs only after the object is known to be a
      // Table and the server supports memory-optimized data.
      return DbObject != null && DbObject.ObjectType == "Table" &&
           DbObject.ServerInformation.IsPropertySupported("SupportsMemoryOptimizedData") &&
          ((SqlTable)DbObject).IsMemoryOptimized;
    }

    public bool IsSpatialSupported()
    {
      return DbObject != null && DbObject.ObjectType == "Table" &&
          DbObject.ServerInformation.IsPropertySupported("SupportsSpatial");
    }

    public bool IsXmlIndexSupported()
    {
      return DbObject != null && DbObject.ObjectType == "Table" &&
          DbObject.ServerInformation.IsPropertySupported("SupportsXmlIndex");
    }

    public bool IsClusteredColumnstoreSupported()
    {
      return DbObject != null && DbObject.ObjectType == "Table" &&
          DbObject.ServerInformation.IsPropertySupported("SupportsClusteredColumnstoreIndex");
    }

    public bool IsColumnstoreSupported()
    {
      return DbObject != null && DbObject.ObjectType == "Table" &&
          DbObject.ServerInformation.IsPropertySupported("SupportsColumnstoreIndex");
    }

    public override bool AllowDeleteIndex(int index)
    {
      if (!base.AllowDeleteIndex(index))
        return false;
      // System indexes cannot be deleted, even when the base rules allow it.
      return !((SqlIndex)Table.Indexes[index]).IsSystem;
    }

    public override void DeleteIndex(int index)
    {
      // The index is read before base.DeleteIndex removes it, so its unique-constraint flag can
      // still be checked.
      IDbObject oIndex = Table.Indexes[index];
      base.DeleteIndex(index);
      SqlRelationalIndex relationalIndex = oIndex as SqlRelationalIndex;
      if (relationalIndex == null || !relationalIndex.IsUniqueConstraint)
        return;
      List<IDbConstraint> constraints = Table.Constraints.Cast<IDbConstraint>().ToList();
      // Finds the constraint whose name matches the index name through NameConverter.Compare,
      // where zero means equal. When no constraint matches, nothing else is removed.
      int constraintIndex = constraints.FindIndex(constraint => NameConverter.Compare(constraint.Name, relationalIndex.Name, ValidateOptions.QuotedName | ValidateOptions.DecorateIfNeed) == 0);
      if (constraintIndex < 0)
        return;
      IDbConstraint oConstraint = Table.Constraints[constraintIndex];
      Table.Constraints.RemoveAt(constraintIndex);
      ServiceManager.Events.GetEvent<DbConstraintRemovedEvent>().Publish(this, oConstraint);
    }

    /// <summary>
    /// Example: a clustered relational Index gives ClusteredIndex. Kinds not listed here, such as
    /// HashIndex, fall back to the base class.
    /// </summary>
    public override string GetIndexType(IDbObject obj)
    {
      switch (obj.ObjectType)
      {
        case "Index":
          return ((SqlRelationalIndex)obj).Clustered ? "ClusteredIndex" : "NonClusteredIndex";
        case "XmlIndex":
          return ((SqlXmlIndex)obj).IsPrimary ? "PrimaryXmlIndex" : "SecondaryXmlIndex";
        case "SpatialIndex":
          return "SpatialIndex";
        case "ColumnstoreIndex":
          return ((SqlColumnstoreIndex)obj).Clustered ? "ClusteredColumnstoreIndex" : "NonClusteredColumnstoreIndex";
        default:
          return base.GetIndexType(obj);
      }
    }

    /// <summary>
    /// Any object type that is not listed here falls back to the base view model.
    /// </summary>
    protected override DbObjectViewModel CreateViewModelInstance(IDbObject obj)
    {
      switch (obj.ObjectType)
      {
        case "Index":
          return new SqlIndexEditor.SqlIndexViewModel();
        case "HashIndex":
          return new HashIndexProperties();
        case "XmlIndex":
          return new XmlIndexViewModel();
        case "SpatialIndex":
          return new SpatialIndexViewModel();
        case "ColumnstoreIndex":
          return new ColumnstoreIndexViewModel();
      }
      return base.CreateViewModelInstance(obj);
    }

    protected override IBindingList CreateItemsList()
    {
      return new BindingList<SqlIndexViewModels.SqlIndexViewModel>();
    }
  }
}
