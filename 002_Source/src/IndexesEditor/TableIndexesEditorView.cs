/*
 * Extends the base table-indexes view with SQL Server index kinds. It adds one popup-menu command
 * per kind, shows each command only when the view model reports support, picks an icon per index
 * object type and adds extra grid columns. The constructor has to run in order:
 * InitializeComponent creates the bar items and wires their ItemClick handlers, FillCaptions and
 * InitializeImages then configure those items, and finally the menu's link list is rebuilt. Each
 * click handler passes an object type string to ProcessAddIndex, and the overrides below adjust
 * the behaviour of the base view's hooks.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.DbForge;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Devart.DbForge.Data;
using Devart.DbForge.DbObjects;
using DevExpress.XtraGrid.Views.Base;
using Devart.DbForge.SqlServer;
using Devart.DbForge.DbObjectModels.SqlServer;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.DbForge.UI;
using DevExpress.XtraBars;
using TableIndexes;


namespace IndexesEditor
{
  internal partial class TableIndexesEditorView: DbTableIndexesView
  {
    public TableIndexesEditorView()
    {
      InitializeComponent();

      // This must follow InitializeComponent, because the bar items it sets are created there. It
      // replaces the designer's literal captions with resource strings.
      FillCaptions();

      // If the image service is absent, this returns early and the items keep no icon.
      InitializeImages();

      // This replaces the designer's link list so the grouping can be set. The true argument
      // starts a new group, so separators come before the clustered, XML, spatial, columnstore and
      // delete items.
      this.popupMenu.LinksPersistInfo = new LinksInfo();
      this.popupMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] { 
                new LinkPersistInfo(this.biAddClusteredIndex, true),
                new LinkPersistInfo(this.biAddNonclusteredIndex),
                new LinkPersistInfo(this.biAddHashIndex),
                new LinkPersistInfo(this.biAddPrimaryXmlIndex, true),
                new LinkPersistInfo(this.biAddSecondaryXmlIndex),
                new LinkPersistInfo(this.biAddSpatialIndex, true),
                new LinkPersistInfo(this.biAddClusteredColumnstoreIndex, true),
                new LinkPersistInfo(this.biAddNonclusteredColumnstoreIndex), 
                new LinkPersistInfo(this.biDeleteIndex, true)});
    }    
    /// <summary>
    /// The cast throws if ViewModel is not a TableIndexesViewModel. CreateViewModelInstance below
    /// is what supplies that type.
    /// </summary>
    private TableIndexesViewModel GetModel()
    {
      return (TableIndexesViewModel)ViewModel;
    }

    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new TableIndexesViewModel();
    }

    /// <summary>
    /// The clustered and nonclustered items are not touched here, so they keep whatever visibility
    /// the base sets. The hash item appears only for memory-optimized tables, and both XML items
    /// depend on the same single check.
    /// </summary>
    protected override void UpdatePopupMenuButtons()
    {
      base.UpdatePopupMenuButtons();

      biAddHashIndex.Visibility = GetModel().IsMemoryOptimizedTable()
                                          ? BarItemVisibility.Always
                                          : BarItemVisibility.Never;
      biAddPrimaryXmlIndex.Visibility = GetModel().IsXmlIndexSupported()
                                          ? BarItemVisibility.Always
                                          : BarItemVisibility.Never;
      biAddSecondaryXmlIndex.Visibility = GetModel().IsXmlIndexSupported()
                                          ? BarItemVisibility.Always
                                          : BarItemVisibility.Never;
      biAddSpatialIndex.Visibility = GetModel().IsSpatialSupported()
                                          ? BarItemVisibility.Always
                                          : BarItemVisibility.Never;
      biAddClusteredColumnstoreIndex.Visibility = GetModel().IsClusteredColumnstoreSupported()
                                          ? BarItemVisibility.Always
                                          : BarItemVisibility.Never;
      biAddNonclusteredColumnstoreIndex.Visibility = GetModel().IsColumnstoreSupported()
                                          ? BarItemVisibility.Always
                                          : BarItemVisibility.Never;
    }

    protected override int GetIndexIcon(IDbObject index)
    {
      // The unique check runs before the type switch, so a unique index of any kind, such as a
      // unique hash index, gets the unique icon rather than its type icon. The cast throws for
      // objects that are not DbIndex.
      if (((DbIndex)index).Unique)
        return ServiceManager.Images.GetImageIndex(DesignImages.unique_index_16X16_gif, SkinColors.All);
      switch (index.ObjectType)
      {
        case "ColumnstoreIndex":
          return ServiceManager.Images.GetImageIndex(DesignImages.columnstore_index, SkinColors.All);
        case "SpatialIndex":
          return ServiceManager.Images.GetImageIndex(DesignImages.spatial_index, SkinColors.All);
        case "XmlIndex":
          return ServiceManager.Images.GetImageIndex(DesignImages.xml_index, SkinColors.All);
        case "HashIndex":
          return ServiceManager.Images.GetImageIndex(DesignImages.hash_index, SkinColors.All);
        default:
          // Object types not listed above fall back to the base icon choice.
          return base.GetIndexIcon(index);
      }
    }

    protected override void InitializeColumnCaptions()
    {
      base.InitializeColumnCaptions();

      // These keys have to match the column names that UpdateColumnsVisibility and UpdateGrid look
      // up in gvIndexes.Columns, because both index the grid by the same strings.
      this.ColumnCaptions.Add("IndexType", SqlObjectEditorsSR.IndexesViewIndexType);
      this.ColumnCaptions.Add("IncludedColumnsString", SqlObjectEditorsSR.IndexesViewIncludedColumns);
      this.ColumnCaptions.Add("Disabled", SqlObjectEditorsSR.IndexesViewDisabled);
      this.ColumnCaptions.Add("Filtered", SqlObjectEditorsSR.IndexesViewFiltered);
      this.ColumnCaptions.Add("Partitioned", SqlObjectEditorsSR.IndexesViewPartitioned);
      this.ColumnCaptions.Add("AutoRecomputeStatistics", SqlObjectEditorsSR.IndexesViewAutoRecomputeStatistics);
      this.ColumnCaptions.Add("IgnoreDuplicateValues", SqlObjectEditorsSR.IndexesViewIgnoreDuplicateValues);
      this.ColumnCaptions.Add("FillFactor", SqlObjectEditorsSR.IndexesViewFillFactor);
    }
     protected override void UpdateColumnsVisibility()
    {
      base.UpdateColumnsVisibility();
      // Positions 0, 2 and 4 are not assigned here, so the columns the base orders can sit between
      // the added ones.
      this.gvIndexes.Columns["IndexType"].VisibleIndex = 1;
      this.gvIndexes.Columns["IncludedColumnsString"].VisibleIndex = 3;
      this.gvIndexes.Columns["Disabled"].VisibleIndex = 5;
      this.gvIndexes.Columns["Filtered"].VisibleIndex = 6;
      this.gvIndexes.Columns["Partitioned"].VisibleIndex = 7;
      this.gvIndexes.Columns["AutoRecomputeStatistics"].VisibleIndex = 8;
      this.gvIndexes.Columns["IgnoreDuplicateValues"].VisibleIndex = 9;
      this.gvIndexes.Columns["FillFactor"].VisibleIndex = 10; 
    }

    protected override void UpdateGrid()
    {
      base.UpdateGrid();

      // Setting MaxWidth equal to MinWidth pins these narrow flag and number columns to their
      // minimum width, so auto width cannot stretch them.
      this.gvIndexes.Columns["Disabled"].MaxWidth = this.gvIndexes.Columns["Disabled"].MinWidth;
      this.gvIndexes.Columns["Filtered"].MaxWidth = this.gvIndexes.Columns["Filtered"].MinWidth;
      this.gvIndexes.Columns["Partitioned"].MaxWidth = this.gvIndexes.Columns["Partitioned"].MinWidth;
      this.gvIndexes.Columns["FillFactor"].MaxWidth = this.gvIndexes.Columns["FillFactor"].MinWidth;
      this.gvIndexes.Columns["AutoRecomputeStatistics"].MaxWidth = this.gvIndexes.Columns["AutoRecomputeStatistics"].MinWidth;
      this.gvIndexes.Columns["IgnoreDuplicateValues"].MaxWidth = this.gvIndexes.Columns["IgnoreDuplicateValues"].MinWidth;

      // The included-columns text gets at least the width floor of the Partitioned column.
      this.gvIndexes.Columns["IncludedColumnsString"].MinWidth = this.gvIndexes.Columns["Partitioned"].MinWidth;

      // Auto width is switched off while explicit widths are set and switched back on afterwards.
      // In each chained assignment, MinWidth is set to the Partitioned column's MinWidth first,
      // and that value then becomes Width.
      this.gvIndexes.OptionsView.ColumnAutoWidth = false;
      this.gvIndexes.Columns["AutoRecomputeStatistics"].Width = this.gvIndexes.Columns["AutoRecomputeStatistics"].MinWidth = this.gvIndexes.Columns["Partitioned"].MinWidth;
      this.gvIndexes.Columns["IgnoreDuplicateValues"].Width = this.gvIndexes.Columns["IgnoreDuplicateValues"].MinWidth = this.gvIndexes.Columns["Partitioned"].MinWidth;
      this.gvIndexes.OptionsView.ColumnAutoWidth = true;
    }

    private void InitializeImages()
    {
      if (ServiceManager.Images == null)
        return;
      // Every item looks up its icon by image key; the nonclustered and hash items both use the
      // hash_index image.
      this.biAddClusteredIndex.ImageIndex = ServiceManager.Images.GetImageIndex(DbObjectEditorImages.biAddIndex);
      this.biAddNonclusteredIndex.ImageIndex = ServiceManager.Images.GetImageIndex(DesignImages.hash_index);
      this.biAddHashIndex.ImageIndex = ServiceManager.Images.GetImageIndex(DesignImages.hash_index);
      
      this.biAddPrimaryXmlIndex.ImageIndex = ServiceManager.Images.GetImageIndex(DesignImages.xml_index);
      this.biAddSecondaryXmlIndex.ImageIndex = ServiceManager.Images.GetImageIndex(DesignImages.xml_index);
      this.biAddSpatialIndex.ImageIndex = ServiceManager.Images.GetImageIndex(DesignImages.spatial_index);
      this.biAddClusteredColumnstoreIndex.ImageIndex = ServiceManager.Images.GetImageIndex(DesignImages.columnstore_index);
      this.biAddNonclusteredColumnstoreIndex.ImageIndex = ServiceManager.Images.GetImageIndex(DesignImages.columnstore_index);      
    }

    #region Event handling
    /// <summary>
    /// Each handler forwards a fixed object type string. Only the clustered item, below, passes the
    /// extra true argument.
    /// </summary>
    private void biAddNonclusteredIndex_ItemClick(object sender, ItemClickEventArgs e)
    { ProcessAddIndex("NonClusteredIndex"); }

    private void biAddClusteredIndex_ItemClick(object sender, ItemClickEventArgs e)
    { ProcessAddIndex("ClusteredIndex", true); }

    private void biAddHashIndex_ItemClick(object sender, ItemClickEventArgs e)
    { ProcessAddIndex("HashIndex"); }

    private void biAddPrimaryXmlIndex_ItemClick(object sender, ItemClickEventArgs e)
    { ProcessAddIndex("PrimaryXmlIndex"); }

    private void biAddSecondaryXmlIndex_ItemClick(object sender, ItemClickEventArgs e)
    { ProcessAddIndex("SecondaryXmlIndex"); }

    private void biAddSpatialIndex_ItemClick(object sender, ItemClickEventArgs e)
    { ProcessAddIndex("SpatialIndex"); }

    private void biAddClusteredColumnstoreIndex_ItemClick(object sender, ItemClickEventArgs e)
    { ProcessAddIndex("ClusteredColumnstoreIndex"); }

    private void biAddNonclusteredColumnstoreIndex_ItemClick(object sender, ItemClickEventArgs e)
    { ProcessAddIndex("NonClusteredColumnstoreIndex"); }

   


    #endregion
    /// <summary>
    /// Disposes the designer component container only on explicit disposal (disposing is true);
    /// base disposal runs in both cases.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
