#region Import

using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace Devart.DbForge.DbObjects.SqlServer
{
	partial class SqlDatabaseGeneralEditorPage
	{
		#region Fields

		private System.ComponentModel.IContainer components;

		#endregion

		#region Methods

        #region Overriden methods

        /// <summary>
        /// Disposes unmanaged resources used by the page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

		#region Windows Panel Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.nameView = new SqlDatabaseNameView();
            this.descriptionView = new DescriptionViews.SqlObjectDescriptionView();
            this.principalView = new SqlPrincipalView();
            this.filesView = new SqlDatabaseFilesView();
            this.tlpHead = new System.Windows.Forms.TableLayoutPanel();
            this.scrMain.SuspendLayout();
            this.pnHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.SuspendLayout();
            this.tlpHead.SuspendLayout();
            this.SuspendLayout();
            // 
            // scrMain
            // 
            this.scrMain.Size = new System.Drawing.Size(600, 400);
            // 
            // pnHeader
            // 
            this.pnHeader.Controls.Add(this.tlpHead);
            this.pnHeader.Size = new System.Drawing.Size(600, 44);
            // 
            // scMain
            // 
            this.scMain.Location = new System.Drawing.Point(0, 44);
            this.scMain.Panel1.Controls.Add(this.filesView);
            this.scMain.Size = new System.Drawing.Size(600, 356);
            this.scMain.SplitterPosition = 300;
            // 
            // nameView
            // 
            this.nameView.AutoSize = true;
            this.nameView.Dock = DockStyle.Top;
            this.nameView.Location = new System.Drawing.Point(8, 8);
            this.nameView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.nameView.Name = "nameView";
            this.nameView.Size = new System.Drawing.Size(142, 20);
            this.nameView.TabIndex = 1;
            // 
            // descriptionView
            // 
            this.descriptionView.AutoSize = true;
            this.descriptionView.Dock = DockStyle.Top;
            this.descriptionView.Location = new System.Drawing.Point(308, 8);
            this.descriptionView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.descriptionView.Name = "descriptionView";
            this.descriptionView.Size = new System.Drawing.Size(284, 20);
            this.descriptionView.TabIndex = 3;
            // 
            // principalView
            // 
            this.principalView.AutoSize = true;
            this.principalView.Dock = DockStyle.Top;
            this.principalView.Location = new System.Drawing.Point(158, 8);
            this.principalView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.principalView.Name = "principalView";
            this.principalView.Size = new System.Drawing.Size(142, 20);
            this.principalView.TabIndex = 2;
            // 
            // filesView
            // 
            this.filesView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filesView.Location = new System.Drawing.Point(0, 0);
            this.filesView.Name = "filesView";
            this.filesView.Padding = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.filesView.Size = new System.Drawing.Size(300, 356);
            this.filesView.TabIndex = 0;
            // 
            // tlpHead
            // 
            this.tlpHead.AutoSize = true;
            this.tlpHead.ColumnCount = 3;
            this.tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpHead.Controls.Add(this.nameView, 0, 0);
            this.tlpHead.Controls.Add(this.principalView, 1, 0);
            this.tlpHead.Controls.Add(this.descriptionView, 2, 0);
            this.tlpHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpHead.Location = new System.Drawing.Point(0, 0);
            this.tlpHead.Name = "tlpHead";
            this.tlpHead.RowCount = 1;
            this.tlpHead.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpHead.Size = new System.Drawing.Size(600, 28);
            this.tlpHead.TabIndex = 1;
            // 
            // SqlDatabaseGeneralEditorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SqlDatabaseGeneralEditorPage";
            this.Size = new System.Drawing.Size(600, 400);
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

        #endregion

        #region Controls

        private SqlDatabaseNameView nameView;
        private SqlPrincipalView principalView;
        private DescriptionViews.SqlObjectDescriptionView descriptionView;
        private SqlDatabaseFilesView filesView;
        private TableLayoutPanel tlpHead;

        #endregion
	}
}
