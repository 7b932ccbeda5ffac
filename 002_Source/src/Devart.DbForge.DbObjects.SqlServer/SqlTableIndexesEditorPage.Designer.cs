using Devart.DbForge.SqlServer;
using DescriptionViews;
using IndexesEditor;
using IndexViews;
using SchemaViews;

namespace Devart.DbForge.DbObjects.SqlServer
{
	partial class SqlTableIndexesEditorPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public SqlTableIndexesEditorPage()
		{
			InitializeComponent();
			RetranslateUI();

			RegisterDbObjectViews(nameView, schemaView, descriptionView, indexesView);

			ShowIndexView(false);
		}

		/// <summary>
		/// Identifier of the editor.
		/// </summary>
		public override string Id
		{
			get
			{
				return "Indexes";
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            this.nameView = new Devart.DbForge.DbObjects.DbTableNameView();
            this.schemaView = new SchemaViews.SqlObjectSchemaView();
            this.descriptionView = new DescriptionViews.SqlObjectDescriptionView();
            this.indexView = new IndexViews.IndexViewHost();
            this.indexesView = new IndexesEditor.TableIndexesEditorView();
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
            this.scrMain.Size = new System.Drawing.Size(1058, 624);
            // 
            // pnHeader
            // 
            this.pnHeader.AutoSize = true;
            this.pnHeader.Controls.Add(this.tlpHeader);
            this.pnHeader.Size = new System.Drawing.Size(1058, 49);
            // 
            // scMain
            // 
            this.scMain.Location = new System.Drawing.Point(0, 49);
            this.scMain.Panel1.Controls.Add(this.indexesView);
            this.scMain.Panel2.Controls.Add(this.indexView);
            this.scMain.Size = new System.Drawing.Size(1058, 575);
            this.scMain.SplitterPosition = 529;
            // 
            // tlpHeader
            // 
            this.tlpHeader.AutoSize = true;
            this.tlpHeader.ColumnCount = 3;
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHeader.Controls.Add(this.lbSeparator, 0, 1);
            this.tlpHeader.Controls.Add(this.nameView, 0, 0);
            this.tlpHeader.Controls.Add(this.schemaView, 1, 0);
            this.tlpHeader.Controls.Add(this.descriptionView, 2, 0);
            this.tlpHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHeader.Location = new System.Drawing.Point(0, 0);
            this.tlpHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tlpHeader.Name = "tlpHeader";
            this.tlpHeader.RowCount = 2;
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHeader.Size = new System.Drawing.Size(1058, 49);
            this.tlpHeader.TabIndex = 0;
            // 
            // nameView
            // 
            this.nameView.AutoSize = true;
            this.nameView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameView.Location = new System.Drawing.Point(8, 8);
            this.nameView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.nameView.Name = "nameView";
            this.nameView.Size = new System.Drawing.Size(256, 20);
            this.nameView.TabIndex = 0;
            // 
            // schemaView
            // 
            this.schemaView.AutoSize = true;
            this.schemaView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schemaView.Location = new System.Drawing.Point(272, 8);
            this.schemaView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.schemaView.Name = "schemaView";
            this.schemaView.Size = new System.Drawing.Size(256, 20);
            this.schemaView.TabIndex = 1;
            // 
            // descriptionView
            // 
            this.descriptionView.AutoSize = true;
            this.descriptionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionView.Location = new System.Drawing.Point(536, 8);
            this.descriptionView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.descriptionView.Name = "descriptionView";
            this.descriptionView.Size = new System.Drawing.Size(514, 20);
            this.descriptionView.TabIndex = 2;
            // 
            // indexView
            // 
            this.indexView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indexView.SetViewModel(null);
            this.indexView.Location = new System.Drawing.Point(0, 0);
            this.indexView.Margin = new System.Windows.Forms.Padding(0);
            this.indexView.Name = "indexView";
            this.indexView.Padding = new System.Windows.Forms.Padding(0, 8, 8, 0);
            this.indexView.Size = new System.Drawing.Size(523, 575);
            this.indexView.TabIndex = 0;
            // 
            // indexesView
            // 
            this.indexesView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indexesView.Location = new System.Drawing.Point(0, 0);
            this.indexesView.Margin = new System.Windows.Forms.Padding(0);
            this.indexesView.Name = "indexesView";
            this.indexesView.Padding = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.indexesView.Size = new System.Drawing.Size(529, 575);
            this.indexesView.TabIndex = 0;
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
            this.lbSeparator.Size = new System.Drawing.Size(1042, 13);
            this.lbSeparator.TabIndex = 4;
            this.lbSeparator.Text = "Indexes";
            // 
            // SqlTableIndexesEditorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SqlTableIndexesEditorPage";
            this.Size = new System.Drawing.Size(1058, 624);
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

		#endregion

		private System.Windows.Forms.TableLayoutPanel tlpHeader;
		private DbTableNameView nameView;
		private SqlObjectSchemaView schemaView;
		private SqlObjectDescriptionView descriptionView;
		private IndexViewHost indexView;
		private TableIndexesEditorView indexesView;
		private DevExpress.XtraEditors.LabelControl lbSeparator;

	}
}
