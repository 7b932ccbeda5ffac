#region Import

using System.ComponentModel;
using System.Windows.Forms;

using Devart.Shell.Controls;

#endregion

namespace Devart.DbForge.DbObjects.SqlServer
{
	partial class SqlDatabaseOptionsEditorPage
	{
		#region Methods

		#region Windows Panel Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gcOptions = new OptionsEditControl();
            this.nameView = new SqlDatabaseNameView();
            this.principalView = new SqlPrincipalView();
            this.descriptionView = new DescriptionViews.SqlObjectDescriptionView();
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
            this.scrMain.Size = new System.Drawing.Size(531, 414);
            // 
            // pnHeader
            // 
            this.pnHeader.Controls.Add(this.tlpHead);
            this.pnHeader.Size = new System.Drawing.Size(531, 61);
            // 
            // scMain
            // 
            this.scMain.Location = new System.Drawing.Point(0, 61);
            this.scMain.Panel1.Controls.Add(this.gcOptions);
            this.scMain.Size = new System.Drawing.Size(531, 353);
            this.scMain.SplitterPosition = 266;
            // 
            // gcOptions
            // 
            this.gcOptions.DescriptionHeight = 78;
            this.gcOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcOptions.EnableDefaultButtons = false;
            this.gcOptions.HideSingleCategory = false;
            this.gcOptions.Location = new System.Drawing.Point(0, 0);
            this.gcOptions.Name = "gcOptions";
            this.gcOptions.OptionsId = null;
            this.gcOptions.Padding = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.gcOptions.VisibleButtons = default(Devart.Shell.Controls.OptionsEditControl.DefaultButtons);
            this.gcOptions.ShowDescription = true;
            this.gcOptions.Size = new System.Drawing.Size(266, 353);
            this.gcOptions.TabIndex = 1;
            this.gcOptions.VisibleButtons = default(Devart.Shell.Controls.OptionsEditControl.DefaultButtons);
            this.gcOptions.ValueChanged += this.gcOptions_ValueChanged;
            // 
            // nameView
            // 
            this.nameView.AutoSize = true;
            this.nameView.Dock = DockStyle.Top;
            this.nameView.Location = new System.Drawing.Point(8, 8);
            this.nameView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.nameView.Name = "nameView";
            this.nameView.Size = new System.Drawing.Size(124, 20);
            this.nameView.TabIndex = 1;
            // 
            // principalView
            // 
            this.principalView.AutoSize = true;
            this.principalView.Dock = DockStyle.Top;
            this.principalView.Location = new System.Drawing.Point(140, 8);
            this.principalView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.principalView.Name = "principalView";
            this.principalView.Size = new System.Drawing.Size(124, 20);
            this.principalView.TabIndex = 2;
            // 
            // descriptionView
            // 
            this.descriptionView.AutoSize = true;
            this.descriptionView.Dock = DockStyle.Top;
            this.descriptionView.Location = new System.Drawing.Point(272, 8);
            this.descriptionView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.descriptionView.Name = "descriptionView";
            this.descriptionView.Size = new System.Drawing.Size(251, 20);
            this.descriptionView.TabIndex = 3;
            // 
            // tlpHead
            // 
            this.tlpHead.AutoSize = true;
            this.tlpHead.ColumnCount = 3;
            this.tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpHead.Controls.Add(this.nameView, 0, 0);
            this.tlpHead.Controls.Add(this.descriptionView, 2, 0);
            this.tlpHead.Controls.Add(this.principalView, 1, 0);
            this.tlpHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpHead.Location = new System.Drawing.Point(0, 0);
            this.tlpHead.Name = "tlpHead";
            this.tlpHead.RowCount = 1;
            this.tlpHead.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpHead.Size = new System.Drawing.Size(531, 28);
            this.tlpHead.TabIndex = 0;
            // 
            // SqlDatabaseOptionsEditorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SqlDatabaseOptionsEditorPage";
            this.Size = new System.Drawing.Size(531, 414);
            this.scrMain.ResumeLayout(false);
            this.pnHeader.ResumeLayout(false);
            this.pnHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.tlpHead.ResumeLayout(false);
            this.tlpHead.PerformLayout();
            this.ResumeLayout(false);

		}

        private void InitializeControls()
        {
            
        }

		#endregion

		#endregion

        #region Controls

        private Devart.Shell.Controls.OptionsEditControl gcOptions;
        private TableLayoutPanel tlpHead;
        private SqlDatabaseNameView nameView;
        private SqlPrincipalView principalView;
        private DescriptionViews.SqlObjectDescriptionView descriptionView;

        #endregion
    }
}
