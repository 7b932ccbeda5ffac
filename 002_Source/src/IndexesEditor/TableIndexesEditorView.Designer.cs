using System;

namespace IndexesEditor
{
  partial class TableIndexesEditorView
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private DevExpress.XtraBars.BarButtonItem biAddClusteredIndex;
    private DevExpress.XtraBars.BarButtonItem biAddNonclusteredIndex;
    private DevExpress.XtraBars.BarButtonItem biAddHashIndex;

    private DevExpress.XtraBars.BarButtonItem biAddPrimaryXmlIndex;
    private DevExpress.XtraBars.BarButtonItem biAddSecondaryXmlIndex;
    private DevExpress.XtraBars.BarButtonItem biAddSpatialIndex;
    private DevExpress.XtraBars.BarButtonItem biAddClusteredColumnstoreIndex;
    private DevExpress.XtraBars.BarButtonItem biAddNonclusteredColumnstoreIndex;

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.biAddClusteredIndex = new DevExpress.XtraBars.BarButtonItem();
      this.biAddNonclusteredIndex = new DevExpress.XtraBars.BarButtonItem();
      this.biAddHashIndex = new DevExpress.XtraBars.BarButtonItem();
      this.biAddPrimaryXmlIndex = new DevExpress.XtraBars.BarButtonItem();
      this.biAddSecondaryXmlIndex = new DevExpress.XtraBars.BarButtonItem();
      this.biAddSpatialIndex = new DevExpress.XtraBars.BarButtonItem();
      this.biAddClusteredColumnstoreIndex = new DevExpress.XtraBars.BarButtonItem();
      this.biAddNonclusteredColumnstoreIndex = new DevExpress.XtraBars.BarButtonItem();

      ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
      this.SuspendLayout();

      #region popupMenu
      this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddClusteredIndex),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddNonclusteredIndex),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddHashIndex),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddPrimaryXmlIndex),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddSecondaryXmlIndex),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddSpatialIndex),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddClusteredColumnstoreIndex),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddNonclusteredColumnstoreIndex) });
      #endregion

      #region biAddClusteredIndex
      this.biAddClusteredIndex.Caption = "Add &Clustered Index";
      this.biAddClusteredIndex.Id = 0;
      this.biAddClusteredIndex.Name = "biAddClusteredIndex";
      this.biAddClusteredIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddClusteredIndex_ItemClick);
      #endregion

      #region biAddNonclusteredIndex
     this.biAddNonclusteredIndex.Caption = "Add &Nonclustered Index";
      this.biAddNonclusteredIndex.Id = 1;
      this.biAddNonclusteredIndex.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Insert);
      this.biAddNonclusteredIndex.Name = "biAddNonclusteredIndex";
      this.biAddNonclusteredIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddNonclusteredIndex_ItemClick);
      #endregion
           
      
      #region biAddHashIndex
      this.biAddHashIndex.Caption = "Add Nonclustered &Hash Index";
      this.biAddHashIndex.Id = 2;
      this.biAddHashIndex.Name = "biAddHashIndex";
      this.biAddHashIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddHashIndex_ItemClick);
      #endregion

      #region biAddPrimaryXmlIndex
      this.biAddPrimaryXmlIndex.Caption = "Add &Primary XML Index";
      this.biAddPrimaryXmlIndex.Id = 3;
      this.biAddPrimaryXmlIndex.Name = "biAddPrimaryXmlIndex";
      this.biAddPrimaryXmlIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddPrimaryXmlIndex_ItemClick);
      #endregion

      #region biAddSecondaryXmlIndex
      this.biAddSecondaryXmlIndex.Caption = "Add &Secondary XML Index";
      this.biAddSecondaryXmlIndex.Id = 4;
      this.biAddSecondaryXmlIndex.Name = "biAddSecondaryXmlIndex";
      this.biAddSecondaryXmlIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddSecondaryXmlIndex_ItemClick);
      #endregion
     
      #region biAddSpatialIndex
      this.biAddSpatialIndex.Caption = "Add S&patial Index";
      this.biAddSpatialIndex.Id = 5;
      this.biAddSpatialIndex.Name = "biAddSpatialIndex";
      this.biAddSpatialIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddSpatialIndex_ItemClick);
      #endregion

      #region biAddClusteredColumnstoreIndex
      this.biAddClusteredColumnstoreIndex.Caption = "Add Clustered Colu&mnstore Index";
      this.biAddClusteredColumnstoreIndex.Id = 6;
      this.biAddClusteredColumnstoreIndex.Name = "biAddClusteredColumnstoreIndex";
      this.biAddClusteredColumnstoreIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddClusteredColumnstoreIndex_ItemClick);
      #endregion

      #region biAddNonclusteredColumnstoreIndex
      this.biAddNonclusteredColumnstoreIndex.Caption = "Add Nonclustered Colum&nstore Index";
      this.biAddNonclusteredColumnstoreIndex.Id = 7;
      this.biAddNonclusteredColumnstoreIndex.Name = "biAddNonclusteredColumnstoreIndex";
      this.biAddNonclusteredColumnstoreIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddNonclusteredColumnstoreIndex_ItemClick);
      #endregion

      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "SqlTableIndexesView";
      ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
      this.ResumeLayout(false);
    }

    private void FillCaptions()
    {      
      this.biAddNonclusteredIndex.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableIndexesView_biAddNonclusteredIndex_Caption;
      this.biAddClusteredIndex.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableIndexesView_biAddClusteredIndex_Caption;
      this.biAddPrimaryXmlIndex.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableIndexesView_biAddPrimaryXmlIndex_Caption;
      this.biAddSecondaryXmlIndex.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableIndexesView_biAddSecondaryXmlIndex_Caption;
      this.biAddSpatialIndex.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableIndexesView_biAddSpatialIndex_Caption;
      this.biAddClusteredColumnstoreIndex.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableIndexesView_biAddClusteredColumnstoreIndex_Caption;
      this.biAddNonclusteredColumnstoreIndex.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableIndexesView_biAddNonclusteredColumnstoreIndex_Caption;
      this.biAddHashIndex.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableIndexesView_biAddHashIndex_Caption;
    }
  }
}
