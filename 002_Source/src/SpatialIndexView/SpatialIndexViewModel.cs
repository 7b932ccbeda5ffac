/*
 * Binds the spatial options of a SQL Server index to editor properties: tessellation scheme, cells
 * per object, bounding box and four grid density levels. Each setter skips unchanged values,
 * writes to the underlying SqlSpatialIndex, publishes DbIndexSenderEvent for the index and raises
 * a property change. OnIndexOptionsChanged refreshes all of these properties at once. Choosing a
 * scheme also sets cells per object to a default for that scheme. Grid levels read as MEDIUM until
 * a density is stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using App.IndexOptionEvents;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using SqlIndexViewModels;

namespace SpatialIndexView
{
  internal class SpatialIndexViewModel : SqlIndexViewModel
  {

    [Category("SpatialGeneral")]
    public string TessellationScheme
    {
      get
      {
        if (DbObject == null)
          return string.Empty;
        return SpatialIndex.GridTesselation;
      }
      set
      {
        if (TessellationScheme == value)
          return;
        SpatialIndex.GridTesselation = value;
        // Switches on the getter, which now returns the new scheme. Example: GEOGRAPHY_AUTO_GRID
        // sets 12 through the CellsPerObject setter, which publishes its own event before this
        // setter publishes. An unrecognised scheme leaves CellsPerObject unchanged.
        switch (TessellationScheme)
        {
          case "GEOMETRY_GRID":
          case "GEOGRAPHY_GRID":
            CellsPerObject = 16;
            break;
          case "GEOGRAPHY_AUTO_GRID":
            CellsPerObject = 12;
            break;
          case "GEOMETRY_AUTO_GRID":
            CellsPerObject = 8;
            break;
        }
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("TessellationScheme");
      }
    }

    [Category("SpatialGeneral")]
    public int CellsPerObject
    {
      get
      {
        if (DbObject == null)
          return 0;
        return SpatialIndex.CellsPerObject;
      }
      set
      {
        if (CellsPerObject == value)
          return;
        SpatialIndex.CellsPerObject = value;
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("TessellationScheme");
      }
    }

    /// <summary>
    /// The four bounding-box coordinates follow the same pattern. Each reads 0 when no object is
    /// bound, and each setter publishes the index event.
    /// </summary>
    [Category("SpatialBoundingBox")]
    public double XMin
    {
      get
      {
        if (DbObject == null)
          return 0;
        return SpatialIndex.XMin;
      }
      set
      {
        if (XMin == value)
          return;
        SpatialIndex.XMin = value;
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("XMin");
      }
    }

    [Category("SpatialBoundingBox")]
    public double YMin
    {
      get
      {
        if (DbObject == null)
          return 0;
        return SpatialIndex.YMin;
      }
      set
      {
        if (YMin == value)
          return;
        SpatialIndex.YMin = value;
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("YMin");
      }
    }

    [Category("SpatialBoundingBox")]
    public double XMax
    {
      get
      {
        if (DbObject == null)
          return 0;
        return SpatialIndex.XMax;
      }
      set
      {
        if (XMax == value)
          return;
        SpatialIndex.XMax = value;
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("XMax");
      }
    }

    [Category("SpatialBoundingBox")]
    public double YMax
    {
      get
      {
        if (DbObject == null)
          return 0;
        return SpatialIndex.YMax;
      }
      set
      {
        if (YMax == value)
          return;
        SpatialIndex.YMax = value;
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("YMax");
      }
    }

    /// <summary>
    /// True only for GEOMETRY_GRID and GEOMETRY_AUTO_GRID. Any other value gives false, including
    /// the empty string when no object is bound.
    /// </summary>
    public bool IsGeometryScheme()
    {
      return TessellationScheme == "GEOMETRY_GRID" || TessellationScheme == "GEOMETRY_AUTO_GRID";
    }

    /// <summary>
    /// Level1 to Level4 map to GridDensity slots 0 to 3 through the GridLevelsEx overloads.
    /// </summary>
    [Category("SpatialGrids")]
    public string Level1
    {
      get
      {
        if (DbObject == null)
          return string.Empty;
        return GridLevelsEx(0);
      }
      set
      {
        if (Level1 == value)
          return;
        GridLevelsEx(0, value);
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("Level1");
      }
    }

    [Category("SpatialGrids")]
    public string Level2
    {
      get
      {
        if (DbObject == null)
          return string.Empty;
        return GridLevelsEx(1);
      }
      set
      {
        if (Level2 == value)
          return;
        GridLevelsEx(1, value);
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("Level2");
      }
    }

    [Category("SpatialGrids")]
    public string Level3
    {
      get
      {
        if (DbObject == null)
          return string.Empty;
        return GridLevelsEx(2);
      }
      set
      {
        if (Level3 == value)
          return;
        GridLevelsEx(2, value);
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("Level3");
      }
    }

    [Category("SpatialGrids")]
    public string Level4
    {
      get
      {
        if (DbObject == null)
          return string.Empty;
        return GridLevelsEx(3);
      }
      set
      {
        if (Level4 == value)
          return;
        GridLevelsEx(3, value);
        ServiceManager.Events.GetEvent<DbIndexSenderEvent>().Publish(this, Index);
        OnPropertyChanged("Level4");
      }
    }

    /// <summary>
    /// True only for the two non-auto schemes, GEOMETRY_GRID and GEOGRAPHY_GRID.
    /// </summary>
    public bool IsGridScheme()
    {
      return TessellationScheme == "GEOMETRY_GRID" || TessellationScheme == "GEOGRAPHY_GRID";
    }

    /// <summary>
    /// The cast throws if the bound object is not a SqlSpatialIndex. The public getters check
    /// DbObject for null before they reach it.
    /// </summary>
    private SqlSpatialIndex SpatialIndex
    {
      get
      {
        return (SqlSpatialIndex)DbObject;
      }
    }

    /// <summary>
    /// Offers only table columns whose type is spatial, that are not computed and that are not
    /// already in the index. IndexOf returns -1 for a column that is absent from the index.
    /// </summary>
    public override List<string> GetAvailableColumns()
    {
      List<string> columnNames = new List<string>();
      foreach (DbColumn column in Table.Columns)
      {
        if (((SqlColumnType)column.DataType).IsSpatial && !column.IsComputed
          && Index.Columns.IndexOf(column) <= -1)
          columnNames.Add(column.Name);
      }
      return columnNames;
    }

    public string[] AvailableBoundingBoxTessellation()
    {
      List<string> tessellationSchemes = new List<string>();
      tessellationSchemes.Add("GEOMETRY_GRID");
      tessellationSchemes.Add("GEOGRAPHY_GRID");

      // The AUTO_GRID schemes are added only when the server version number is at least 11000000
      // and the server's IsSqlAzure property is false. Otherwise only the two plain grid schemes
      // are offered.
      if (DbObject.ServerInformation.ServerVersionNumber >= 11000000  &&
          !(bool)DbObject.ServerInformation.GetProperty("IsSqlAzure"))
      {
        tessellationSchemes.Add("GEOMETRY_AUTO_GRID");
        tessellationSchemes.Add("GEOGRAPHY_AUTO_GRID");
      }
      return tessellationSchemes.ToArray();
    }

    /// <summary>
    /// These are the fixed density choices for the Level1 to Level4 editors.
    /// </summary>
    public string[] GetGridDensities()
    {
      return new string[] { "LOW", "MEDIUM", "HIGH" };
    }

    protected override string GetIndexType()
    {
      return DbObjectSqlSR.Spatial;
    }

    /// <summary>
    /// When the index options change, every spatial property is raised again so that bound editors
    /// reread the values from the index.
    /// </summary>
    protected override void OnIndexOptionsChanged(IDbIndex index)
    {
      base.OnIndexOptionsChanged(index);
      OnPropertyChanged("TessellationScheme");
      OnPropertyChanged("CellsPerObject");
      OnPropertyChanged("XMin");
      OnPropertyChanged("YMin");
      OnPropertyChanged("XMax");
      OnPropertyChanged("YMax");

      OnPropertyChanged("Level1");
      OnPropertyChanged("Level2");
      OnPropertyChanged("Level3");
      OnPropertyChanged("Level4");
    }

    /// <summary>
    /// An empty density list reads as MEDIUM at every level. Otherwise levelIndex must fall within
    /// the list, or the indexer fails.
    /// </summary>
    private string GridLevelsEx(int levelIndex)
    {
      if (SpatialIndex.GridDensity.Count == 0)
        return "MEDIUM";
      return SpatialIndex.GridDensity[levelIndex];
    }

    /// <summary>
    /// On an empty list, all four slots are created at once, so later writes by index find a slot.
    /// Example: levelIndex 2 with HIGH stores MEDIUM, MEDIUM, HIGH, MEDIUM.
    /// </summary>
    private void GridLevelsEx(int levelIndex, string value)
    {
      if (SpatialIndex.GridDensity.Count == 0)
      {
        for (int index = 0; index < 4; index++)
          SpatialIndex.GridDensity.Add(index == levelIndex ? value : "MEDIUM");
      }
      else
      {
        SpatialIndex.GridDensity[levelIndex] = value;
      }
    }
  }
}
