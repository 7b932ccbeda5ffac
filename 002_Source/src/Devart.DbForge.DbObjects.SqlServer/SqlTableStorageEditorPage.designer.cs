namespace Devart.DbForge.DbObjects.SqlServer
{
    partial class SqlTableStorageEditorPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Devart.DbForge.DbObjects.SqlServer.SqlStorageOptionsView storageView;
        private Devart.DbForge.DbObjects.DbTableNameView nameView;
        private global::SchemaViews.SqlObjectSchemaView schemaView;
        private System.Windows.Forms.TableLayoutPanel tlpHead;
        private global::DescriptionViews.SqlObjectDescriptionView descriptionView;
        private DevExpress.XtraEditors.LabelControl lbSeparator;
        private Devart.DbForge.DbObjects.SqlServer.SqlStorageCompressionView compressionView;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameView = new Devart.DbForge.DbObjects.DbTableNameView();
            this.tlpHead = new System.Windows.Forms.TableLayoutPanel();
            this.descriptionView = new global::DescriptionViews.SqlObjectDescriptionView();
            this.schemaView = new global::SchemaViews.SqlObjectSchemaView();
            this.storageView = new Devart.DbForge.DbObjects.SqlServer.SqlStorageOptionsView();
            this.compressionView = new Devart.DbForge.DbObjects.SqlServer.SqlStorageCompressionView();
            this.lbSeparator = new DevExpress.XtraEditors.LabelControl();
            this.scrMain.SuspendLayout();
            this.pnHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.SuspendLayout();
            this.tlpHead.SuspendLayout();
            this.SuspendLayout();
            // 
            // scrMain
            // 
            this.scrMain.Size = new System.Drawing.Size(500, 400);
            // 
            // pnHeader
            // 
            this.pnHeader.AutoSize = true;
            this.pnHeader.Controls.Add(this.tlpHead);
            this.pnHeader.Size = new System.Drawing.Size(500, 49);
            // 
            // scMain
            // 
            this.scMain.Location = new System.Drawing.Point(0, 49);
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.storageView);
            this.scMain.Panel2.Controls.Add(this.compressionView);
            this.scMain.Size = new System.Drawing.Size(500, 351);
            this.scMain.SplitterPosition = 250;
            // 
            // nameView
            // 
            this.nameView.AutoSize = true;
            this.nameView.Dock = System.Windows.Forms.DockStyle.Top;
            this.nameView.Location = new System.Drawing.Point(8, 8);
            this.nameView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.nameView.Name = "nameView";
            this.nameView.Size = new System.Drawing.Size(117, 20);
            this.nameView.TabIndex = 1;
            // 
            // tlpHead
            // 
            this.tlpHead.AutoSize = true;
            this.tlpHead.ColumnCount = 3;
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHead.Controls.Add(this.lbSeparator, 0, 1);
            this.tlpHead.Controls.Add(this.nameView, 0, 0);
            this.tlpHead.Controls.Add(this.descriptionView, 2, 0);
            this.tlpHead.Controls.Add(this.schemaView, 1, 0);
            this.tlpHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpHead.Location = new System.Drawing.Point(0, 0);
            this.tlpHead.Name = "tlpHead";
            this.tlpHead.RowCount = 2;
            this.tlpHead.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHead.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHead.Size = new System.Drawing.Size(500, 49);
            this.tlpHead.TabIndex = 0;
            // 
            // descriptionView
            // 
            this.descriptionView.AutoSize = true;
            this.descriptionView.Dock = System.Windows.Forms.DockStyle.Top;
            this.descriptionView.Location = new System.Drawing.Point(258, 8);
            this.descriptionView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.descriptionView.Name = "descriptionView";
            this.descriptionView.Size = new System.Drawing.Size(234, 20);
            this.descriptionView.TabIndex = 3;
            // 
            // schemaView
            // 
            this.schemaView.AutoSize = true;
            this.schemaView.Dock = System.Windows.Forms.DockStyle.Top;
            this.schemaView.Location = new System.Drawing.Point(133, 8);
            this.schemaView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.schemaView.Name = "schemaView";
            this.schemaView.Size = new System.Drawing.Size(117, 20);
            this.schemaView.TabIndex = 2;
            // 
            // storageView
            // 
            this.storageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.storageView.Location = new System.Drawing.Point(0, 0);
            this.storageView.Margin = new System.Windows.Forms.Padding(0);
            this.storageView.Name = "storageView";
            this.storageView.Padding = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.storageView.Size = new System.Drawing.Size(250, 351);
            this.storageView.TabIndex = 0;
            // 
            // compressionView
            // 
            this.compressionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compressionView.Location = new System.Drawing.Point(0, 0);
            this.compressionView.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.compressionView.Name = "compressionView";
            this.compressionView.Padding = new System.Windows.Forms.Padding(0, 8, 8, 0);
            this.compressionView.Size = new System.Drawing.Size(244, 351);
            this.compressionView.TabIndex = 0;
            // 
            // lbSeparator
            // 
            this.lbSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.tlpHead.SetColumnSpan(this.lbSeparator, 3);
            this.lbSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSeparator.LineVisible = true;
            this.lbSeparator.Location = new System.Drawing.Point(8, 36);
            this.lbSeparator.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.lbSeparator.Name = "lbSeparator";
            this.lbSeparator.Size = new System.Drawing.Size(484, 13);
            this.lbSeparator.TabIndex = 4;
            this.lbSeparator.Text = "Storage";
            // 
            // SqlTableStorageEditorPage
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SqlTableStorageEditorPage";
            this.Size = new System.Drawing.Size(500, 400);
            this.scrMain.ResumeLayout(false);
            this.scrMain.PerformLayout();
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
