using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using DescriptionViews;
using SchemaViews;
using SqlStatistics;
using SqlStatisticsViews;

namespace StatisticsEditors
{
	partial class StatisticsEditorPage
	{
		private System.Windows.Forms.TableLayoutPanel tlpHead;
		private DbTableNameView nameView;
		private SqlObjectSchemaView schemaView;
		private SqlObjectDescriptionView descriptionView;
		private SqlStatisticsView statisticsView;
		private SqlStatisticsListView statisticsListView;
		private DevExpress.XtraEditors.LabelControl lbSeparator;

		public StatisticsEditorPage()
		{
            this.InitializeComponent();
            this.RetranslateUI();

			this.RegisterDbObjectViews(nameView, schemaView, descriptionView, statisticsListView);
		}

		public override string Id
		{
			get
			{
				return "Statistics";
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.statisticsListView = new SqlStatistics.SqlStatisticsListView();
            this.statisticsView = new SqlStatisticsViews.SqlStatisticsView();
            this.tlpHead = new System.Windows.Forms.TableLayoutPanel();
            this.descriptionView = new DescriptionViews.SqlObjectDescriptionView();
            this.schemaView = new SchemaViews.SqlObjectSchemaView();
            this.nameView = new Devart.DbForge.DbObjects.DbTableNameView();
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
            this.scrMain.Size = new System.Drawing.Size(1021, 585);
            // 
            // pnHeader
            // 
            this.pnHeader.AutoSize = true;
            this.pnHeader.Controls.Add(this.tlpHead);
            this.pnHeader.Size = new System.Drawing.Size(1021, 49);
            // 
            // scMain
            // 
            this.scMain.Location = new System.Drawing.Point(0, 49);
            this.scMain.Panel1.Controls.Add(this.statisticsListView);
            this.scMain.Panel2.Controls.Add(this.statisticsView);
            this.scMain.Size = new System.Drawing.Size(1021, 536);
            this.scMain.SplitterPosition = 511;
            // 
            // statisticsListView
            // 
            this.statisticsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statisticsListView.Location = new System.Drawing.Point(0, 0);
            this.statisticsListView.Margin = new System.Windows.Forms.Padding(0);
            this.statisticsListView.Name = "statisticsListView";
            this.statisticsListView.Padding = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.statisticsListView.Size = new System.Drawing.Size(511, 536);
            this.statisticsListView.TabIndex = 0;
            // 
            // statisticsView
            // 
            this.statisticsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statisticsView.Enabled = false;
            this.statisticsView.Location = new System.Drawing.Point(0, 0);
            this.statisticsView.Margin = new System.Windows.Forms.Padding(0);
            this.statisticsView.Name = "statisticsView";
            this.statisticsView.Padding = new System.Windows.Forms.Padding(0, 8, 8, 0);
            this.statisticsView.Size = new System.Drawing.Size(504, 536);
            this.statisticsView.TabIndex = 0;
            // 
            // tlpHead
            // 
            this.tlpHead.AutoSize = true;
            this.tlpHead.ColumnCount = 3;
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHead.Controls.Add(this.lbSeparator, 0, 1);
            this.tlpHead.Controls.Add(this.descriptionView, 2, 0);
            this.tlpHead.Controls.Add(this.schemaView, 1, 0);
            this.tlpHead.Controls.Add(this.nameView, 0, 0);
            this.tlpHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpHead.Location = new System.Drawing.Point(0, 0);
            this.tlpHead.Margin = new System.Windows.Forms.Padding(0);
            this.tlpHead.Name = "tlpHead";
            this.tlpHead.RowCount = 2;
            this.tlpHead.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHead.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHead.Size = new System.Drawing.Size(1021, 49);
            this.tlpHead.TabIndex = 1;
            // 
            // descriptionView
            // 
            this.descriptionView.AutoSize = true;
            this.descriptionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionView.Location = new System.Drawing.Point(518, 8);
            this.descriptionView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.descriptionView.Name = "descriptionView";
            this.descriptionView.Size = new System.Drawing.Size(495, 20);
            this.descriptionView.TabIndex = 4;
            // 
            // schemaView
            // 
            this.schemaView.AutoSize = true;
            this.schemaView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schemaView.Location = new System.Drawing.Point(263, 8);
            this.schemaView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.schemaView.Name = "schemaView";
            this.schemaView.Size = new System.Drawing.Size(247, 20);
            this.schemaView.TabIndex = 3;
            // 
            // nameView
            // 
            this.nameView.AutoSize = true;
            this.nameView.Dock = System.Windows.Forms.DockStyle.Top;
            this.nameView.Location = new System.Drawing.Point(8, 8);
            this.nameView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.nameView.Name = "nameView";
            this.nameView.Size = new System.Drawing.Size(247, 20);
            this.nameView.TabIndex = 0;
            // 
            // lbSeparator
            // 
            this.lbSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.tlpHead.SetColumnSpan(this.lbSeparator, 3);
            this.lbSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSeparator.LineVisible = true;
            this.lbSeparator.Location = new System.Drawing.Point(8, 36);
            this.lbSeparator.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.lbSeparator.Name = "lbSeparator";
            this.lbSeparator.Size = new System.Drawing.Size(1005, 13);
            this.lbSeparator.TabIndex = 5;
            this.lbSeparator.Text = "Statistics";
            // 
            // SqlTableStatisticsEditorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SqlTableStatisticsEditorPage";
            this.Size = new System.Drawing.Size(1021, 585);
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
