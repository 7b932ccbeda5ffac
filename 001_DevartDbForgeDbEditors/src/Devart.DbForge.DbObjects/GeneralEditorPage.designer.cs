using System.ComponentModel;
using System.Windows.Forms;
using Devart.DbForge.Controls;
namespace Devart.DbForge.DbObjects
{
    partial class GeneralEditorPage
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.cbOwner = new Devart.DbForge.Controls.DatabaseComboBox();
            this.edName = new DevExpress.XtraEditors.TextEdit();
            this.lbName = new DevExpress.XtraEditors.LabelControl();
            this.lbOwner = new DevExpress.XtraEditors.LabelControl();
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            this.pnHeader = new DevExpress.XtraEditors.PanelControl();
            this.pnMain = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
            this.tlpHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnHeader)).BeginInit();
            this.pnHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnMain)).BeginInit();
            this.SuspendLayout();
            // 
            // cbOwner
            // 
            this.cbOwner.ConnectionSupport = null;
            this.cbOwner.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbOwner.ForceRefresh = true;
            this.cbOwner.Initialized = false;
            this.cbOwner.Location = new System.Drawing.Point(141, 25);
            this.cbOwner.Margin = new System.Windows.Forms.Padding(8, 4, 0, 0);
            this.cbOwner.Name = "cbOwner";
            this.cbOwner.ObjectsGetter = null;
            this.cbOwner.Properties.ActiveItem = "<Refresh...>";
            this.cbOwner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOwner.Properties.Initialized = false;
            this.cbOwner.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1)});
            this.cbOwner.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbOwner.Size = new System.Drawing.Size(125, 20);
            this.cbOwner.TabIndex = 4;
            this.cbOwner.SelectedIndexChanged += new System.EventHandler(this.cbOwner_SelectedIndexChanged);
            // 
            // edName
            // 
            this.edName.Dock = System.Windows.Forms.DockStyle.Top;
            this.edName.EditValue = "";
            this.edName.Location = new System.Drawing.Point(8, 25);
            this.edName.Margin = new System.Windows.Forms.Padding(8, 4, 0, 0);
            this.edName.Name = "edName";
            this.edName.Size = new System.Drawing.Size(125, 20);
            this.edName.TabIndex = 2;
            this.edName.TextChanged += new System.EventHandler(this.edName_TextChanged);
            // 
            // lbName
            // 
            this.lbName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lbName.Location = new System.Drawing.Point(8, 8);
            this.lbName.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(31, 13);
            this.lbName.TabIndex = 1;
            this.lbName.Text = "&Name:";
            // 
            // lbOwner
            // 
            this.lbOwner.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lbOwner.Location = new System.Drawing.Point(141, 8);
            this.lbOwner.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.lbOwner.Name = "lbOwner";
            this.lbOwner.Size = new System.Drawing.Size(36, 13);
            this.lbOwner.TabIndex = 3;
            this.lbOwner.Text = "Owne&r:";
            // 
            // tlpHeader
            // 
            this.tlpHeader.AutoSize = true;
            this.tlpHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpHeader.ColumnCount = 3;
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHeader.Controls.Add(this.lbOwner, 1, 0);
            this.tlpHeader.Controls.Add(this.lbName, 0, 0);
            this.tlpHeader.Controls.Add(this.cbOwner, 1, 1);
            this.tlpHeader.Controls.Add(this.edName, 0, 1);
            this.tlpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpHeader.Location = new System.Drawing.Point(0, 0);
            this.tlpHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tlpHeader.Name = "tlpHeader";
            this.tlpHeader.RowCount = 2;
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHeader.Size = new System.Drawing.Size(399, 45);
            this.tlpHeader.TabIndex = 0;
            // 
            // pnHeader
            // 
            this.pnHeader.AutoSize = true;
            this.pnHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnHeader.Controls.Add(this.tlpHeader);
            this.pnHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnHeader.Location = new System.Drawing.Point(0, 0);
            this.pnHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnHeader.Name = "pnHeader";
            this.pnHeader.Size = new System.Drawing.Size(399, 45);
            this.pnHeader.TabIndex = 5;
            // 
            // pnMain
            // 
            this.pnMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMain.Location = new System.Drawing.Point(0, 45);
            this.pnMain.Margin = new System.Windows.Forms.Padding(0);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new System.Drawing.Size(399, 122);
            this.pnMain.TabIndex = 6;
            // 
            // GeneralEditorPage
            // 
            this.Controls.Add(this.pnMain);
            this.Controls.Add(this.pnHeader);
            this.Name = "GeneralEditorPage";
            this.Size = new System.Drawing.Size(399, 167);
            ((System.ComponentModel.ISupportInitialize)(this.cbOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
            this.tlpHeader.ResumeLayout(false);
            this.tlpHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnHeader)).EndInit();
            this.pnHeader.ResumeLayout(false);
            this.pnHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected DevExpress.XtraEditors.LabelControl lbName;
        protected DevExpress.XtraEditors.TextEdit edName;
        protected DevExpress.XtraEditors.LabelControl lbOwner;
        protected DatabaseComboBox cbOwner;
        protected TableLayoutPanel tlpHeader;
        protected DevExpress.XtraEditors.PanelControl pnHeader;
        protected DevExpress.XtraEditors.PanelControl pnMain;
    }
}
