#pragma warning disable 1591

namespace SqlSpatialIndexEditors {
	partial class SqlSpatialIndexView {
		private System.ComponentModel.IContainer components = null;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private void InitializeComponent() {
			this.lcMain = new DevExpress.XtraLayout.LayoutControl();
			this.storageView = new Devart.DbForge.DbObjects.SqlServer.SqlStorageOptionsView();
			this.optionsView = new Devart.DbForge.DbObjects.SqlServer.SqlSpatialIndexOptionsView();
			this.edDescription = new Devart.Shell.Controls.MemoPopupEdit();
			this.columnsView = new Devart.DbForge.DbObjects.SqlServer.SqlSpatialIndexColumnsView();
			this.edIndexType = new DevExpress.XtraEditors.TextEdit();
			this.edName = new DevExpress.XtraEditors.TextEdit();
			this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
			this.tcgTabs = new DevExpress.XtraLayout.TabbedControlGroup();
			this.lcgGeneralPage = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciName = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciIndexType = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgDescription = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciDescription = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgColumns = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciColumns = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgOptionsPage = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciOptions = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgStoragePage = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciStorage = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
			this.lcMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIndexType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edIndexType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tcgTabs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgGeneralPage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgOptionsPage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciOptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgStoragePage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciStorage)).BeginInit();
			this.SuspendLayout();
			// 
			// lcMain
			// 
			this.lcMain.AllowCustomizationMenu = false;
			this.lcMain.Controls.Add(this.storageView);
			this.lcMain.Controls.Add(this.optionsView);
			this.lcMain.Controls.Add(this.edDescription);
			this.lcMain.Controls.Add(this.columnsView);
			this.lcMain.Controls.Add(this.edIndexType);
			this.lcMain.Controls.Add(this.edName);
			this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lcMain.Location = new System.Drawing.Point(0, 0);
			this.lcMain.Margin = new System.Windows.Forms.Padding(0);
			this.lcMain.Name = "lcMain";
			this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(554, 65, 805, 1002);
			this.lcMain.Root = this.lcgMain;
			this.lcMain.Size = new System.Drawing.Size(450, 387);
			this.lcMain.TabIndex = 0;
			this.lcMain.Text = "layoutControl1";
			// 
			// storageView
			// 
			this.storageView.Location = new System.Drawing.Point(9, 36);
			this.storageView.Margin = new System.Windows.Forms.Padding(0);
			this.storageView.Name = "storageView";
			this.storageView.Size = new System.Drawing.Size(432, 338);
			this.storageView.TabIndex = 10;
			// 
			// optionsView
			// 
			this.optionsView.Location = new System.Drawing.Point(9, 36);
			this.optionsView.Margin = new System.Windows.Forms.Padding(0);
			this.optionsView.Name = "optionsView";
			this.optionsView.Size = new System.Drawing.Size(432, 338);
			this.optionsView.TabIndex = 8;
			// 
			// edDescription
			// 
			this.edDescription.Location = new System.Drawing.Point(293, 36);
			this.edDescription.Name = "edDescription";
			this.edDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDescription.Properties.PopupFormSize = new System.Drawing.Size(300, 200);
			this.edDescription.Properties.ShowPopupCloseButton = false;
			this.edDescription.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this.edDescription.Size = new System.Drawing.Size(148, 20);
			this.edDescription.StyleController = this.lcMain;
			this.edDescription.TabIndex = 9;
			// 
			// columnsView
			// 
			this.columnsView.Location = new System.Drawing.Point(9, 112);
			this.columnsView.Margin = new System.Windows.Forms.Padding(0);
			this.columnsView.Name = "columnsView";
			this.columnsView.Size = new System.Drawing.Size(432, 262);
			this.columnsView.TabIndex = 7;
			// 
			// edIndexType
			// 
			this.edIndexType.Enabled = false;
			this.edIndexType.Location = new System.Drawing.Point(71, 64);
			this.edIndexType.Name = "edIndexType";
			this.edIndexType.Size = new System.Drawing.Size(154, 20);
			this.edIndexType.StyleController = this.lcMain;
			this.edIndexType.TabIndex = 6;
			// 
			// edName
			// 
			this.edName.Location = new System.Drawing.Point(71, 36);
			this.edName.Name = "edName";
			this.edName.Size = new System.Drawing.Size(154, 20);
			this.edName.StyleController = this.lcMain;
			this.edName.TabIndex = 4;
			// 
			// lcgMain
			// 
			this.lcgMain.CustomizationFormText = "lcgMain";
			this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.lcgMain.GroupBordersVisible = false;
			this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tcgTabs});
			this.lcgMain.Location = new System.Drawing.Point(0, 0);
			this.lcgMain.Name = "lcgMain";
			this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcgMain.Size = new System.Drawing.Size(450, 387);
			this.lcgMain.Text = "lcgMain";
			this.lcgMain.TextVisible = false;
			// 
			// tcgTabs
			// 
			this.tcgTabs.CustomizationFormText = "tcgTabs";
			this.tcgTabs.Location = new System.Drawing.Point(0, 0);
			this.tcgTabs.Name = "tcgTabs";
			this.tcgTabs.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
			this.tcgTabs.SelectedTabPage = this.lcgGeneralPage;
			this.tcgTabs.SelectedTabPageIndex = 0;
			this.tcgTabs.Size = new System.Drawing.Size(450, 387);
			this.tcgTabs.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.tcgTabs.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgGeneralPage,
            this.lcgOptionsPage,
            this.lcgStoragePage});
			this.tcgTabs.Text = "tcgTabs";
			// 
			// lcgGeneralPage
			// 
			this.lcgGeneralPage.CustomizationFormText = "General";
			this.lcgGeneralPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciName,
            this.lciIndexType,
            this.lcgDescription,
            this.lcgColumns});
			this.lcgGeneralPage.Location = new System.Drawing.Point(0, 0);
			this.lcgGeneralPage.Name = "lcgGeneralPage";
			this.lcgGeneralPage.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
			this.lcgGeneralPage.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
			this.lcgGeneralPage.Size = new System.Drawing.Size(432, 338);
			this.lcgGeneralPage.Text = "General";
			// 
			// lciName
			// 
			this.lciName.Control = this.edName;
			this.lciName.CustomizationFormText = "&Name:";
			this.lciName.Location = new System.Drawing.Point(0, 0);
			this.lciName.Name = "lciName";
			this.lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lciName.Size = new System.Drawing.Size(216, 20);
			this.lciName.Text = "&Name:";
			this.lciName.TextSize = new System.Drawing.Size(59, 13);
			// 
			// lciIndexType
			// 
			this.lciIndexType.Control = this.edIndexType;
			this.lciIndexType.CustomizationFormText = "Type:";
			this.lciIndexType.Location = new System.Drawing.Point(0, 20);
			this.lciIndexType.Name = "lciIndexType";
			this.lciIndexType.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
			this.lciIndexType.Size = new System.Drawing.Size(216, 28);
			this.lciIndexType.Text = "Index T&ype:";
			this.lciIndexType.TextSize = new System.Drawing.Size(59, 13);
			// 
			// lcgDescription
			// 
			this.lcgDescription.CustomizationFormText = "lcgDescription";
			this.lcgDescription.GroupBordersVisible = false;
			this.lcgDescription.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDescription});
			this.lcgDescription.Location = new System.Drawing.Point(216, 0);
			this.lcgDescription.Name = "lcgDescription";
			this.lcgDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcgDescription.Size = new System.Drawing.Size(216, 48);
			this.lcgDescription.Text = "lcgDescription";
			this.lcgDescription.TextVisible = false;
			// 
			// lciDescription
			// 
			this.lciDescription.Control = this.edDescription;
			this.lciDescription.CustomizationFormText = "&Description:";
			this.lciDescription.Location = new System.Drawing.Point(0, 0);
			this.lciDescription.Name = "lciDescription";
			this.lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 0, 0, 0);
			this.lciDescription.Size = new System.Drawing.Size(216, 48);
			this.lciDescription.Text = "Descri&ption:";
			this.lciDescription.TextSize = new System.Drawing.Size(57, 13);
			// 
			// lcgColumns
			// 
			this.lcgColumns.CustomizationFormText = "lcgColumns";
			this.lcgColumns.GroupBordersVisible = false;
			this.lcgColumns.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciColumns});
			this.lcgColumns.Location = new System.Drawing.Point(0, 48);
			this.lcgColumns.Name = "lcgColumns";
			this.lcgColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcgColumns.Size = new System.Drawing.Size(432, 290);
			this.lcgColumns.Text = "lcgColumns";
			this.lcgColumns.TextVisible = false;
			// 
			// lciColumns
			// 
			this.lciColumns.Control = this.columnsView;
			this.lciColumns.CustomizationFormText = "Index &columns:";
			this.lciColumns.Location = new System.Drawing.Point(0, 0);
			this.lciColumns.Name = "lciColumns";
			this.lciColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 12, 0);
			this.lciColumns.Size = new System.Drawing.Size(432, 290);
			this.lciColumns.Text = "Index &columns:";
			this.lciColumns.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciColumns.TextSize = new System.Drawing.Size(73, 13);
			// 
			// lcgOptionsPage
			// 
			this.lcgOptionsPage.CustomizationFormText = "Options";
			this.lcgOptionsPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciOptions});
			this.lcgOptionsPage.Location = new System.Drawing.Point(0, 0);
			this.lcgOptionsPage.Name = "lcgOptionsPage";
			this.lcgOptionsPage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcgOptionsPage.Size = new System.Drawing.Size(432, 338);
			this.lcgOptionsPage.Text = "Options";
			// 
			// lciOptions
			// 
			this.lciOptions.Control = this.optionsView;
			this.lciOptions.CustomizationFormText = "lciOptions";
			this.lciOptions.Location = new System.Drawing.Point(0, 0);
			this.lciOptions.Name = "lciOptions";
			this.lciOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lciOptions.Size = new System.Drawing.Size(432, 338);
			this.lciOptions.Text = "lciOptions";
			this.lciOptions.TextSize = new System.Drawing.Size(0, 0);
			this.lciOptions.TextToControlDistance = 0;
			this.lciOptions.TextVisible = false;
			// 
			// lcgStoragePage
			// 
			this.lcgStoragePage.CustomizationFormText = "Storage";
			this.lcgStoragePage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciStorage});
			this.lcgStoragePage.Location = new System.Drawing.Point(0, 0);
			this.lcgStoragePage.Name = "lcgStoragePage";
			this.lcgStoragePage.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
			this.lcgStoragePage.Size = new System.Drawing.Size(432, 338);
			this.lcgStoragePage.Text = "Storage";
			// 
			// lciStorage
			// 
			this.lciStorage.Control = this.storageView;
			this.lciStorage.CustomizationFormText = "lciStorage";
			this.lciStorage.Location = new System.Drawing.Point(0, 0);
			this.lciStorage.Name = "lciStorage";
			this.lciStorage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lciStorage.Size = new System.Drawing.Size(432, 338);
			this.lciStorage.Text = "lciStorage";
			this.lciStorage.TextSize = new System.Drawing.Size(0, 0);
			this.lciStorage.TextToControlDistance = 0;
			this.lciStorage.TextVisible = false;
			// 
			// SqlSpatialIndexView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lcMain);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "SqlSpatialIndexView";
			this.Size = new System.Drawing.Size(450, 387);
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
			this.lcMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIndexType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edIndexType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tcgTabs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgGeneralPage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgOptionsPage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciOptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgStoragePage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciStorage)).EndInit();
			this.ResumeLayout(false);

		}

		private DevExpress.XtraLayout.LayoutControl lcMain;
		private DevExpress.XtraEditors.TextEdit edName;
		private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
		private Devart.DbForge.DbObjects.SqlServer.SqlSpatialIndexColumnsView columnsView;
		private DevExpress.XtraEditors.TextEdit edIndexType;
		private Devart.DbForge.DbObjects.SqlServer.SqlSpatialIndexOptionsView optionsView;
		private DevExpress.XtraLayout.TabbedControlGroup tcgTabs;
		private DevExpress.XtraLayout.LayoutControlGroup lcgGeneralPage;
		private DevExpress.XtraLayout.LayoutControlGroup lcgOptionsPage;
		private DevExpress.XtraLayout.LayoutControlItem lciOptions;
		private DevExpress.XtraLayout.LayoutControlItem lciIndexType;
		private DevExpress.XtraLayout.LayoutControlItem lciName;
		private DevExpress.XtraLayout.LayoutControlItem lciColumns;
		private DevExpress.XtraLayout.LayoutControlItem lciDescription;
		private Devart.Shell.Controls.MemoPopupEdit edDescription;
		private DevExpress.XtraLayout.LayoutControlGroup lcgDescription;
		private DevExpress.XtraLayout.LayoutControlGroup lcgColumns;
		private DevExpress.XtraLayout.LayoutControlGroup lcgStoragePage;
		private Devart.DbForge.DbObjects.SqlServer.SqlStorageOptionsView storageView;
		private DevExpress.XtraLayout.LayoutControlItem lciStorage;
	}
}

#pragma warning restore 1591
