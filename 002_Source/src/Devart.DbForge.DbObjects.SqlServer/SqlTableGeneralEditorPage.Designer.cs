using DescriptionViews;
using DurabilityViews;
using SchemaViews;
using SqlColumnViewEditors;
using TableColumnsViews;
using TableTypeViews;

namespace Devart.DbForge.DbObjects.SqlServer
{
    partial class SqlTableGeneralEditorPage
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.tableNameView = new DbTableNameView();
            this.schemaView = new SqlObjectSchemaView();
            this.descriptionView = new SqlObjectDescriptionView();
            this.columnView = new SqlColumnView();
            this.columnsView = new TableColumnsEditView();
            this.tableTypeView = new TableTypeView();
            this.durabilityView = new DurabilityView();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lbSeparatorLeft = new DevExpress.XtraEditors.LabelControl();
            this.scrMain.SuspendLayout();
            this.pnHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // scrMain
            // 
            this.scrMain.Size = new System.Drawing.Size(766, 461);
            // 
            // pnHeader
            // 
            this.pnHeader.Controls.Add(this.tlpHeader);
            this.pnHeader.Size = new System.Drawing.Size(766, 45);
            // 
            // scMain
            // 
            this.scMain.Location = new System.Drawing.Point(0, 45);
            this.scMain.Panel1.Controls.Add(this.tlpMain);
            this.scMain.Panel2.Controls.Add(this.columnView);
            this.scMain.Panel2.Padding = new System.Windows.Forms.Padding(0, 18, 8, 0);
            this.scMain.Size = new System.Drawing.Size(766, 416);
            this.scMain.SplitterPosition = 385;
            // 
            // tlpHeader
            // 
            this.tlpHeader.AutoSize = true;
            this.tlpHeader.ColumnCount = 3;
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHeader.Controls.Add(this.tableNameView, 0, 0);
            this.tlpHeader.Controls.Add(this.schemaView, 1, 0);
            this.tlpHeader.Controls.Add(this.descriptionView, 2, 0);
            this.tlpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpHeader.Location = new System.Drawing.Point(0, 0);
            this.tlpHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tlpHeader.Name = "tlpHeader";
            this.tlpHeader.RowCount = 1;
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHeader.Size = new System.Drawing.Size(766, 28);
            this.tlpHeader.TabIndex = 0;
            // 
            // tableNameView
            // 
            this.tableNameView.AutoSize = true;
            this.tableNameView.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableNameView.Location = new System.Drawing.Point(8, 8);
            this.tableNameView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.tableNameView.Name = "tableNameView";
            this.tableNameView.Size = new System.Drawing.Size(183, 20);
            this.tableNameView.TabIndex = 0;
            // 
            // schemaView
            // 
            this.schemaView.AutoSize = true;
            this.schemaView.Dock = System.Windows.Forms.DockStyle.Top;
            this.schemaView.Location = new System.Drawing.Point(199, 8);
            this.schemaView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.schemaView.Name = "schemaView";
            this.schemaView.Size = new System.Drawing.Size(183, 20);
            this.schemaView.TabIndex = 1;
            // 
            // descriptionView
            // 
            this.descriptionView.AutoSize = true;
            this.descriptionView.Dock = System.Windows.Forms.DockStyle.Top;
            this.descriptionView.Location = new System.Drawing.Point(390, 8);
            this.descriptionView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.descriptionView.Name = "descriptionView";
            this.descriptionView.Size = new System.Drawing.Size(368, 20);
            this.descriptionView.TabIndex = 2;
            // 
            // columnView
            // 
            this.columnView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnView.Location = new System.Drawing.Point(0, 18);
            this.columnView.Margin = new System.Windows.Forms.Padding(0);
            this.columnView.Name = "columnView";
            this.columnView.Size = new System.Drawing.Size(367, 398);
            this.columnView.TabIndex = 0;
            // 
            // columnsView
            // 
            this.tlpMain.SetColumnSpan(this.columnsView, 2);
            this.columnsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsView.Location = new System.Drawing.Point(8, 57);
            this.columnsView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.columnsView.Name = "columnsView";
            this.columnsView.Size = new System.Drawing.Size(377, 359);
            this.columnsView.TabIndex = 2;
            // 
            // tableTypeView
            // 
            this.tableTypeView.AutoSize = true;
            this.tableTypeView.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableTypeView.Location = new System.Drawing.Point(8, 8);
            this.tableTypeView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.tableTypeView.Name = "tableTypeView";
            this.tableTypeView.Size = new System.Drawing.Size(184, 20);
            this.tableTypeView.TabIndex = 0;
            // 
            // durabilityView
            // 
            this.durabilityView.AutoSize = true;
            this.durabilityView.Dock = System.Windows.Forms.DockStyle.Top;
            this.durabilityView.Location = new System.Drawing.Point(200, 8);
            this.durabilityView.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.durabilityView.Name = "durabilityView";
            this.durabilityView.Size = new System.Drawing.Size(185, 20);
            this.durabilityView.TabIndex = 1;
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Controls.Add(this.tableTypeView, 0, 0);
            this.tlpMain.Controls.Add(this.columnsView, 0, 2);
            this.tlpMain.Controls.Add(this.durabilityView, 1, 0);
            this.tlpMain.Controls.Add(this.lbSeparatorLeft, 0, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(385, 416);
            this.tlpMain.TabIndex = 3;
            // 
            // lbSeparatorLeft
            // 
            this.lbSeparatorLeft.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.tlpMain.SetColumnSpan(this.lbSeparatorLeft, 2);
            this.lbSeparatorLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSeparatorLeft.LineVisible = true;
            this.lbSeparatorLeft.Location = new System.Drawing.Point(8, 36);
            this.lbSeparatorLeft.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.lbSeparatorLeft.Name = "lbSeparatorLeft";
            this.lbSeparatorLeft.Size = new System.Drawing.Size(377, 13);
            this.lbSeparatorLeft.TabIndex = 3;
            this.lbSeparatorLeft.Text = "Columns";
            // 
            // SqlTableGeneralEditorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SqlTableGeneralEditorPage";
            this.Size = new System.Drawing.Size(766, 461);
            this.scrMain.ResumeLayout(false);
            this.pnHeader.ResumeLayout(false);
            this.pnHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            this.tlpHeader.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpHeader;
        private DbTableNameView tableNameView;
        private SqlObjectSchemaView schemaView;
        private SqlObjectDescriptionView descriptionView;
        private TableTypeView tableTypeView;
        private DurabilityView durabilityView;
        private SqlColumnView columnView;
        private TableColumnsEditView columnsView;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private DevExpress.XtraEditors.LabelControl lbSeparatorLeft; 
    }
}
