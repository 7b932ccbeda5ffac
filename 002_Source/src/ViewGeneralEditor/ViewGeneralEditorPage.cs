/*
 * General editor page for a view, with a header row of name, schema and description views above a
 * properties view placed in the second panel of the inherited split container. Construction builds
 * these controls and then registers all four with the base page.
 */
namespace ViewGeneralEditor
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Devart.Common;
    using Devart.Data.SqlServer;
    using Devart.DbForge.DbObjectModels.SqlServer;
    using Devart.DbForge.DbObjects;
    using Devart.DbForge.Utils;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;

    using SchemaViews;
    using DescriptionViews;
    using SqlViewProperties;

    using DbObjectView = Devart.DbForge.DbObjects.DbObjectView;

    internal class ViewGeneralEditorPage : DbViewGeneralEditorPage
    {
        #region Controls
        /// <summary>
        /// Dispose releases this only when disposing is true and the field is non-null.
        /// </summary>
        private IContainer containerComponent = null;
        private TableLayoutPanel tlpHead;
        private SqlObjectSchemaView schemaView;
        private SqlViewPropertiesView propertiesView;
        private SqlObjectDescriptionView descriptionView;
        private DbObjectNameView nameView;
        #endregion
        #region Constructor
        public ViewGeneralEditorPage()
        {
            this.InitializeComponent();
            // InitializeComponent must run first so that none of these fields are null when
            // registered.
            this.RegisterDbObjectViews(new DbObjectView[] { nameView, schemaView, descriptionView, propertiesView });
        }
        #endregion
        #region Protected methods Override
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (containerComponent != null))
            {
                containerComponent.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region InitializeComponent
        private void InitializeComponent()
        {
            this.tlpHead = new TableLayoutPanel();
            this.descriptionView = new DescriptionViews.SqlObjectDescriptionView();
            this.schemaView = new SchemaViews.SqlObjectSchemaView();
            this.nameView = new Devart.DbForge.DbObjects.DbObjectNameView();
            this.propertiesView = new SqlViewProperties.SqlViewPropertiesView();
            ((ISupportInitialize)(this.edQueryTextStub)).BeginInit();
            ((ISupportInitialize)(this.edQueryTextStub.Properties)).BeginInit();
            this.scrMain.SuspendLayout();
            this.pnHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.scMain)).BeginInit();
            this.scMain.SuspendLayout();
            this.tlpHead.SuspendLayout();
            this.SuspendLayout();
            // 
            // edQueryTextStub
            // 
            this.edQueryTextStub.Size = new System.Drawing.Size(329, 20);
            // 
            // scrMain
            // 
            this.scrMain.Size = new System.Drawing.Size(690, 433);
            // 
            // pnHeader
            // 
            this.pnHeader.Controls.Add(this.tlpHead);
            this.pnHeader.Size = new System.Drawing.Size(690, 64);
            // 
            // scMain
            // 
            this.scMain.Panel2.Controls.Add(this.propertiesView);
            this.scMain.Size = new System.Drawing.Size(690, 369);
            this.scMain.SplitterPosition = 345;
            // 
            // tlpHead
            // 
            this.tlpHead.AutoSize = true;
            this.tlpHead.ColumnCount = 3;
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHead.Controls.Add(this.descriptionView, 2, 0);
            this.tlpHead.Controls.Add(this.schemaView, 1, 0);
            this.tlpHead.Controls.Add(this.nameView, 0, 0);
            this.tlpHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpHead.Location = new System.Drawing.Point(0, 0);
            this.tlpHead.Margin = new System.Windows.Forms.Padding(0);
            this.tlpHead.Name = "tlpHead";
            this.tlpHead.RowCount = 1;
            this.tlpHead.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHead.Size = new System.Drawing.Size(690, 28);
            this.tlpHead.TabIndex = 2;
            // 
            // descriptionView
            // 
            this.descriptionView.AutoSize = true;
            this.descriptionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionView.Location = new System.Drawing.Point(352, 8);
            this.descriptionView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.descriptionView.Name = "descriptionView";
            this.descriptionView.Size = new System.Drawing.Size(330, 20);
            this.descriptionView.TabIndex = 4;
            // 
            // schemaView
            // 
            this.schemaView.AutoSize = true;
            this.schemaView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schemaView.Location = new System.Drawing.Point(180, 8);
            this.schemaView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.schemaView.Name = "schemaView";
            this.schemaView.Size = new System.Drawing.Size(164, 20);
            this.schemaView.TabIndex = 3;
            // 
            // nameView
            // 
            this.nameView.AutoSize = true;
            this.nameView.Dock = System.Windows.Forms.DockStyle.Top;
            this.nameView.Location = new System.Drawing.Point(8, 8);
            this.nameView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.nameView.Name = "nameView";
            this.nameView.Size = new System.Drawing.Size(164, 20);
            this.nameView.TabIndex = 0;
            // 
            // propertiesView
            // 
            this.propertiesView.AutoSize = true;
            this.propertiesView.Dock = DockStyle.Top;
            this.propertiesView.Location = new System.Drawing.Point(0, 0);
            this.propertiesView.Margin = new Padding(0);
            this.propertiesView.Name = "propertiesView";
            this.propertiesView.Padding = new System.Windows.Forms.Padding(0, 8, 8, 0);
            this.propertiesView.Size = new Size(340, 135);
            this.propertiesView.TabIndex = 0;
            // 
            // SqlViewGeneralEditorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SqlViewGeneralEditorPage";
            this.Size = new System.Drawing.Size(690, 433);
            ((System.ComponentModel.ISupportInitialize)(this.edQueryTextStub.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edQueryTextStub)).EndInit();
            this.scrMain.ResumeLayout(false);
            this.pnHeader.ResumeLayout(false);
            this.pnHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.tlpHead.ResumeLayout(false);
            this.tlpHead.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
