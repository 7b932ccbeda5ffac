using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Devart.DbForge.DbObjects;

namespace Devart.DbForge.DbObjects.SqlServer {
  partial class SqlHashIndexView {
    private void InitializeComponent() {
			this.lcMain = new DevExpress.XtraLayout.LayoutControl();
			this.spBucketCount = new DevExpress.XtraEditors.SpinEdit();
			this.cbIndexType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.edDescription = new Devart.Shell.Controls.MemoPopupEdit();
			this.edName = new DevExpress.XtraEditors.TextEdit();
			this.lcgRoot = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciName = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciDescription = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciIndexType = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciBucketCount = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgNameAndType = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lcgDescriptionAndBucketCount = new DevExpress.XtraLayout.LayoutControlGroup();
			this.indexColumnsView = new Devart.DbForge.DbObjects.SqlServer.SqlHashIndexColumnsView();
			this.lciColumns = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
			this.lcMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spBucketCount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spBucketCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIndexType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIndexType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgRoot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBucketCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgNameAndType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgDescriptionAndBucketCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciColumns)).BeginInit();
			this.SuspendLayout();
			// 
			// lcMain
			// 
			this.lcMain.AllowCustomizationMenu = false;
			this.lcMain.Controls.Add(this.indexColumnsView);
			this.lcMain.Controls.Add(this.spBucketCount);
			this.lcMain.Controls.Add(this.cbIndexType);
			this.lcMain.Controls.Add(this.edDescription);
			this.lcMain.Controls.Add(this.edName);
			this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lcMain.Location = new System.Drawing.Point(0, 0);
			this.lcMain.Margin = new System.Windows.Forms.Padding(0);
			this.lcMain.Name = "lcMain";
			this.lcMain.Root = this.lcgRoot;
			this.lcMain.Size = new System.Drawing.Size(479, 508);
			this.lcMain.TabIndex = 0;
			this.lcMain.Text = "layoutControl1";
			// 
			// spBucketCount
			// 
			this.spBucketCount.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.spBucketCount.Location = new System.Drawing.Point(320, 28);
			this.spBucketCount.Margin = new System.Windows.Forms.Padding(0);
			this.spBucketCount.Name = "spBucketCount";
			this.spBucketCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.spBucketCount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			this.spBucketCount.Properties.IsFloatValue = false;
			this.spBucketCount.Properties.Mask.EditMask = "N00";
			this.spBucketCount.Properties.MaxValue = new decimal(new int[] {
            1073741824,
            0,
            0,
            0});
			this.spBucketCount.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.spBucketCount.Size = new System.Drawing.Size(159, 20);
			this.spBucketCount.StyleController = this.lcMain;
			this.spBucketCount.TabIndex = 4;
			this.spBucketCount.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.spBucketCount_Spin);
			this.spBucketCount.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spBucketCount_EditValueChanging);
			this.spBucketCount.Validating += new System.ComponentModel.CancelEventHandler(this.spBucketCount_Validating);
			// 
			// cbIndexType
			// 
			this.cbIndexType.Enabled = false;
			this.cbIndexType.Location = new System.Drawing.Point(63, 28);
			this.cbIndexType.Margin = new System.Windows.Forms.Padding(4, 4, 8, 0);
			this.cbIndexType.MinimumSize = new System.Drawing.Size(100, 0);
			this.cbIndexType.Name = "cbIndexType";
			this.cbIndexType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbIndexType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbIndexType.Size = new System.Drawing.Size(172, 20);
			this.cbIndexType.StyleController = this.lcMain;
			this.cbIndexType.TabIndex = 3;
			// 
			// edDescription
			// 
			this.edDescription.Location = new System.Drawing.Point(320, 0);
			this.edDescription.MinimumSize = new System.Drawing.Size(100, 0);
			this.edDescription.Name = "edDescription";
			this.edDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDescription.Size = new System.Drawing.Size(159, 20);
			this.edDescription.StyleController = this.lcMain;
			this.edDescription.TabIndex = 2;
			// 
			// edName
			// 
			this.edName.Location = new System.Drawing.Point(63, 0);
			this.edName.MinimumSize = new System.Drawing.Size(100, 0);
			this.edName.Name = "edName";
			this.edName.Size = new System.Drawing.Size(172, 20);
			this.edName.StyleController = this.lcMain;
			this.edName.TabIndex = 1;
			// 
			// lcgRoot
			// 
			this.lcgRoot.CustomizationFormText = "lcgRoot";
			this.lcgRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.lcgRoot.GroupBordersVisible = false;
			this.lcgRoot.Items.AddRange(new BaseLayoutItem[] {
            this.lciColumns,
            this.lcgNameAndType,
            this.lcgDescriptionAndBucketCount});
			this.lcgRoot.Location = new System.Drawing.Point(0, 0);
			this.lcgRoot.Name = "lcgRoot";
			this.lcgRoot.OptionsItemText.TextToControlDistance = 4;
			this.lcgRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
			this.lcgRoot.Size = new System.Drawing.Size(479, 508);
			this.lcgRoot.Text = "lcgRoot";
			this.lcgRoot.TextVisible = false;
			// 
			// lciName
			// 
			this.lciName.Control = this.edName;
			this.lciName.CustomizationFormText = "N&ame:";
			this.lciName.Location = new System.Drawing.Point(0, 0);
			this.lciName.Name = "lciName";
			this.lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 0, 0);
			this.lciName.Size = new System.Drawing.Size(239, 20);
			this.lciName.Text = "N&ame:";
			this.lciName.TextSize = new System.Drawing.Size(59, 13);
			// 
			// lciDescription
			// 
			this.lciDescription.Control = this.edDescription;
			this.lciDescription.CustomizationFormText = "Desc&ription:";
			this.lciDescription.Location = new System.Drawing.Point(0, 0);
			this.lciDescription.Name = "lciDescription";
			this.lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 0, 0);
			this.lciDescription.Size = new System.Drawing.Size(240, 20);
			this.lciDescription.Text = "Desc&ription:";
			this.lciDescription.TextSize = new System.Drawing.Size(73, 13);
			// 
			// lciIndexType
			// 
			this.lciIndexType.Control = this.cbIndexType;
			this.lciIndexType.CustomizationFormText = "Index T&ype:";
			this.lciIndexType.Location = new System.Drawing.Point(0, 20);
			this.lciIndexType.Name = "lciIndexType";
			this.lciIndexType.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 8, 0);
			this.lciIndexType.Size = new System.Drawing.Size(239, 28);
			this.lciIndexType.Text = "Index T&ype:";
			this.lciIndexType.TextSize = new System.Drawing.Size(59, 13);
			// 
			// lciBucketCount
			// 
			this.lciBucketCount.Control = this.spBucketCount;
			this.lciBucketCount.CustomizationFormText = "&Bucket Count:";
			this.lciBucketCount.Location = new System.Drawing.Point(0, 20);
			this.lciBucketCount.Name = "lciBucketCount";
			this.lciBucketCount.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 8, 0);
			this.lciBucketCount.Size = new System.Drawing.Size(240, 28);
			this.lciBucketCount.Text = "&Bucket Count:";
			this.lciBucketCount.TextSize = new System.Drawing.Size(73, 13);
			// 
			// lcgNameAndType
			// 
			this.lcgNameAndType.CustomizationFormText = "lcgNameAndType";
			this.lcgNameAndType.GroupBordersVisible = false;
			this.lcgNameAndType.Items.AddRange(new BaseLayoutItem[] {
            this.lciName,
            this.lciIndexType});
			this.lcgNameAndType.Location = new System.Drawing.Point(0, 0);
			this.lcgNameAndType.Name = "lcgNameAndType";
			this.lcgNameAndType.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
			this.lcgNameAndType.Size = new System.Drawing.Size(239, 48);
			this.lcgNameAndType.Text = "lcgNameAndType";
			// 
			// lcgDescriptionAndBucketCount
			// 
			this.lcgDescriptionAndBucketCount.CustomizationFormText = "lcgDescriptionAndBucketCount";
			this.lcgDescriptionAndBucketCount.GroupBordersVisible = false;
			this.lcgDescriptionAndBucketCount.Items.AddRange(new BaseLayoutItem[] {
            this.lciDescription,
            this.lciBucketCount});
			this.lcgDescriptionAndBucketCount.Location = new System.Drawing.Point(239, 0);
			this.lcgDescriptionAndBucketCount.Name = "lcgDescriptionAndBucketCount";
			this.lcgDescriptionAndBucketCount.Size = new System.Drawing.Size(240, 48);
			this.lcgDescriptionAndBucketCount.Text = "lcgDescriptionAndBucketCount";
			// 
			// indexColumnsView
			// 
			this.indexColumnsView.Location = new System.Drawing.Point(0, 77);
			this.indexColumnsView.Margin = new System.Windows.Forms.Padding(0);
			this.indexColumnsView.Name = "indexColumnsView";
			this.indexColumnsView.Size = new System.Drawing.Size(479, 431);
			this.indexColumnsView.TabIndex = 5;
			// 
			// lciColumns
			// 
			this.lciColumns.Control = this.indexColumnsView;
			this.lciColumns.CustomizationFormText = "Index &columns:";
			this.lciColumns.Location = new System.Drawing.Point(0, 48);
			this.lciColumns.Name = "lciColumns";
			this.lciColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 12, 0);
			this.lciColumns.Size = new System.Drawing.Size(479, 460);
			this.lciColumns.Text = "Index &columns:";
			this.lciColumns.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciColumns.TextSize = new System.Drawing.Size(73, 13);
			// 
			// SqlHashIndexView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lcMain);
			this.Name = "SqlHashIndexView";
			this.Size = new System.Drawing.Size(479, 508);
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
			this.lcMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spBucketCount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spBucketCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIndexType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIndexType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgRoot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBucketCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgNameAndType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgDescriptionAndBucketCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciColumns)).EndInit();
			this.ResumeLayout(false);

    }

		private void InitializeLocalization() {
			this.lcMain.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlHashIndexView_lcMain_Text;
			this.lcgRoot.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlHashIndexView_lcgRoot_Text;
			this.lciName.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlHashIndexView_lciName_Text;
			this.lciDescription.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlHashIndexView_lciDescription_Text;
			this.lciIndexType.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlHashIndexView_lciIndexType_Text;
			this.lciBucketCount.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlHashIndexView_lciBucketCount_Text;
			this.lciColumns.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlHashIndexView_lciColumns_Text;
			this.lcgNameAndType.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlHashIndexView_lcgNameAndType_Text;
			this.lcgDescriptionAndBucketCount.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlHashIndexView_lcgDescriptionAndBucketCount_Text;
		}

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl lcMain;
		private DevExpress.XtraLayout.LayoutControlGroup lcgRoot;
		private DevExpress.XtraEditors.TextEdit edName;
		private DevExpress.XtraLayout.LayoutControlItem lciName;
		private Devart.Shell.Controls.MemoPopupEdit edDescription;
		private DevExpress.XtraLayout.LayoutControlItem lciDescription;
		private DevExpress.XtraEditors.ComboBoxEdit cbIndexType;
		private DevExpress.XtraLayout.LayoutControlItem lciIndexType;
		private DevExpress.XtraEditors.SpinEdit spBucketCount;
		private DevExpress.XtraLayout.LayoutControlItem lciBucketCount;
		private Devart.DbForge.DbObjects.SqlServer.SqlHashIndexColumnsView indexColumnsView;
		private DevExpress.XtraLayout.LayoutControlItem lciColumns;
		private DevExpress.XtraLayout.LayoutControlGroup lcgNameAndType;
		private DevExpress.XtraLayout.LayoutControlGroup lcgDescriptionAndBucketCount;
  }
}
