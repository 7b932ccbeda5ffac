/*
 * Editor page that shows a table's triggers beneath a header row holding the name, schema and
 * description views, arranged in a three-column table with a separator caption spanning it.
 */
using System.Windows.Forms;

namespace TableTriggersEditor
{
    using Devart.Common;
    using Devart.DbForge;
    using Devart.DbForge.SqlServer;
    using Devart.DbForge.DbObjects;
    using Devart.DbForge.DbObjectModels.SqlServer;
    using DevExpress.XtraEditors;
    using SchemaViews;
    using DescriptionViews;
    using SqlTableTriggers;

    internal class TableTriggersEditorPage : MvvmEditorPage
    {
        private TableLayoutPanel tlpHeader;
        private DbTableNameView tableNameView;
        private SqlObjectSchemaView schemaView;
        private SqlObjectDescriptionView descriptionView;
        private LabelControl lbSeparator;
        private SqlTableTriggersView triggersView;

        public TableTriggersEditorPage()
        {
            this.InitializeComponent();
            this.InitializeControls();
            // This runs after InitializeComponent has created these views. The triggers view is
            // left out of registration and is instead fed in LoadToControlsInternal.
            this.RegisterDbObjectViews(new DbObjectView[] { tableNameView, schemaView, descriptionView });
        }

        protected override void LoadToControlsInternal(DbObject dbObject)
        {
            base.LoadToControlsInternal(dbObject);
            // The base call handles the registered header views first. The triggers view model
            // then receives the same object directly.
            triggersView.ViewModel.DbObject = dbObject;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override string Id
        {
            get { return "Triggers"; }
        }

        private void InitializeComponent()
        {
            this.triggersView = new SqlTableTriggersView();
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            this.tableNameView = new Devart.DbForge.DbObjects.DbTableNameView();
            this.schemaView = new SchemaViews.SqlObjectSchemaView();
            this.descriptionView = new DescriptionViews.SqlObjectDescriptionView();
            this.lbSeparator = new DevExpress.XtraEditors.LabelControl();
            this.scrMain.SuspendLayout();
            this.pnHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // scrMain
            // 
            this.scrMain.Size = new System.Drawing.Size(864, 344);
            // 
            // pnHeader
            // 
            this.pnHeader.AutoSize = true;
            this.pnHeader.Controls.Add(this.tlpHeader);
            this.pnHeader.Size = new System.Drawing.Size(864, 49);
            // 
            // scMain
            // 
            this.scMain.Location = new System.Drawing.Point(0, 49);
            this.scMain.Panel1.Controls.Add(this.triggersView);
            this.scMain.Size = new System.Drawing.Size(864, 295);
            this.scMain.SplitterPosition = 432;
            // 
            // triggersView
            // 
            this.triggersView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.triggersView.Location = new System.Drawing.Point(0, 0);
            this.triggersView.Margin = new System.Windows.Forms.Padding(0);
            this.triggersView.Name = "triggersView";
            this.triggersView.Padding = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.triggersView.Size = new System.Drawing.Size(432, 295);
            this.triggersView.TabIndex = 0;
            // 
            // tlpHeader
            // 
            this.tlpHeader.AutoSize = true;
            this.tlpHeader.ColumnCount = 3;
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHeader.Controls.Add(this.lbSeparator, 0, 1);
            this.tlpHeader.Controls.Add(this.tableNameView, 0, 0);
            this.tlpHeader.Controls.Add(this.schemaView, 1, 0);
            this.tlpHeader.Controls.Add(this.descriptionView, 2, 0);
            this.tlpHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHeader.Location = new System.Drawing.Point(0, 0);
            this.tlpHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tlpHeader.Name = "tlpHeader";
            this.tlpHeader.RowCount = 2;
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHeader.Size = new System.Drawing.Size(864, 49);
            this.tlpHeader.TabIndex = 1;
            // 
            // tableNameView
            // 
            this.tableNameView.AutoSize = true;
            this.tableNameView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableNameView.Location = new System.Drawing.Point(8, 8);
            this.tableNameView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.tableNameView.Name = "tableNameView";
            this.tableNameView.Size = new System.Drawing.Size(208, 20);
            this.tableNameView.TabIndex = 0;
           // 
            // schemaView
            // 
            this.schemaView.AutoSize = true;
            this.schemaView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schemaView.Location = new System.Drawing.Point(224, 8);
            this.schemaView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.schemaView.Name = "schemaView";
            this.schemaView.Size = new System.Drawing.Size(208, 20);
            this.schemaView.TabIndex = 1;
            // 
            // descriptionView
            // 
            this.descriptionView.AutoSize = true;
            this.descriptionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionView.Location = new System.Drawing.Point(440, 8);
            this.descriptionView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.descriptionView.Name = "descriptionView";
            this.descriptionView.Size = new System.Drawing.Size(416, 20);
            this.descriptionView.TabIndex = 2;
            // 
            // lbSeparator
            // 
            this.lbSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.tlpHeader.SetColumnSpan(this.lbSeparator, 3);
            this.lbSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSeparator.LineVisible = true;
            this.lbSeparator.Location = new System.Drawing.Point(8, 36);
            this.lbSeparator.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.lbSeparator.Name = "lbSeparator";
            this.lbSeparator.Size = new System.Drawing.Size(848, 13);
            this.lbSeparator.TabIndex = 4;
            this.lbSeparator.Text = "Triggers";
            // 
            // SqlTableTriggersEditorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SqlTableTriggersEditorPage";
            this.Size = new System.Drawing.Size(864, 344);
            this.scrMain.ResumeLayout(false);
            this.scrMain.PerformLayout();
            this.pnHeader.ResumeLayout(false);
            this.pnHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            this.tlpHeader.PerformLayout();
            this.ResumeLayout(false);

        }

        private void InitializeControls()
        {
            this.lbSeparator.Text = SqlObjectEditorsRes.SqlTableTriggersEditorPage_lbSeparator_Text;
        }
    }
}
