namespace UniqueKeyViews
{
    partial class SqlUniqueKeyView
    {
        private System.ComponentModel.IContainer components = null;

        private Devart.DbForge.DbObjects.SqlServer.SqlStorageOptionsView storageView;
        private DevExpress.XtraEditors.ComboBoxEdit cbIndexType;
        private Devart.DbForge.DbObjects.DbConstraintColumnsView columnsView;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
        private DevExpress.XtraEditors.TextEdit edName;
        private Devart.Shell.Controls.MemoPopupEdit edDescription;
        private DevExpress.XtraLayout.TabbedControlGroup tcgMain;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciName;
        private DevExpress.XtraLayout.LayoutControlItem lciIndexType;
        private DevExpress.XtraLayout.LayoutControlGroup lcgOptions;
        private DevExpress.XtraLayout.LayoutControlItem lciOptions;
        private DevExpress.XtraLayout.LayoutControlGroup lcgStorage;
        private DevExpress.XtraLayout.LayoutControlItem lciStorage;
        private DevExpress.XtraLayout.LayoutControlGroup lcgFragmentation;
        private DevExpress.XtraLayout.LayoutControlItem lciFragmentation;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDescription;
        private DevExpress.XtraLayout.LayoutControlItem lciConstraintColumns;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "fragmentationView")]
        private IndexFragmentationViews.SqlRelationalIndexFragmentationView fragmentationView;
        protected Devart.DbForge.DbObjects.SqlServer.SqlRelationalIndexOptionsView optionsView;
        private DevExpress.XtraLayout.LayoutControlGroup lcgNameAndType;
        private DevExpress.XtraLayout.LayoutControlItem lciDescription;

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
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "optionsView")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "cbIndexType")]
        private void InitializeComponent()
        {
            this.optionsView = new Devart.DbForge.DbObjects.SqlServer.SqlRelationalIndexOptionsView();
            this.cbIndexType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.fragmentationView = new IndexFragmentationViews.SqlRelationalIndexFragmentationView();
            this.storageView = new Devart.DbForge.DbObjects.SqlServer.SqlStorageOptionsView();
            this.columnsView = new Devart.DbForge.DbObjects.DbConstraintColumnsView();
            this.edDescription = new Devart.Shell.Controls.MemoPopupEdit();
            this.edName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tcgMain = new DevExpress.XtraLayout.TabbedControlGroup();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciConstraintColumns = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgNameAndType = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciIndexType = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgDescription = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgOptions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciOptions = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgStorage = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciStorage = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgFragmentation = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciFragmentation = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndexType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndexType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciConstraintColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgNameAndType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStorage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStorage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgFragmentation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFragmentation)).BeginInit();
            this.SuspendLayout();
            // 
            // optionsView
            // 
            this.optionsView.Location = new System.Drawing.Point(1, 28);
            this.optionsView.Name = "gcOptions";
            this.optionsView.Padding = new System.Windows.Forms.Padding(8);
            this.optionsView.Size = new System.Drawing.Size(1004, 408);
            this.optionsView.TabIndex = 0;
            // 
            // cbIndexType
            // 
            this.cbIndexType.Location = new System.Drawing.Point(72, 64);
            this.cbIndexType.Margin = new System.Windows.Forms.Padding(4, 4, 8, 0);
            this.cbIndexType.MinimumSize = new System.Drawing.Size(100, 0);
            this.cbIndexType.Name = "cbIndexType";
            this.cbIndexType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbIndexType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbIndexType.Size = new System.Drawing.Size(427, 20);
            this.cbIndexType.StyleController = this.lcMain;
            this.cbIndexType.TabIndex = 2;
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomizationMenu = false;
            this.lcMain.Controls.Add(this.optionsView);
            this.lcMain.Controls.Add(this.fragmentationView);
            this.lcMain.Controls.Add(this.storageView);
            this.lcMain.Controls.Add(this.columnsView);
            this.lcMain.Controls.Add(this.edDescription);
            this.lcMain.Controls.Add(this.cbIndexType);
            this.lcMain.Controls.Add(this.edName);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(447, 344, 846, 690);
            this.lcMain.OptionsView.UseParentAutoScaleFactor = true;
            this.lcMain.Root = this.layoutControlGroup;
            this.lcMain.Size = new System.Drawing.Size(1006, 441);
            this.lcMain.TabIndex = 0;
            // 
            // fragmentationView
            // 
            this.fragmentationView.SetPartitionListEnabled(false);
            this.fragmentationView.Location = new System.Drawing.Point(1, 28);
            this.fragmentationView.Margin = new System.Windows.Forms.Padding(0);
            this.fragmentationView.Name = "fragmentationView";
            this.fragmentationView.Padding = new System.Windows.Forms.Padding(8);
            this.fragmentationView.Size = new System.Drawing.Size(1004, 408);
            this.fragmentationView.TabIndex = 0;
            // 
            // storageView
            // 
            this.storageView.Location = new System.Drawing.Point(9, 36);
            this.storageView.Margin = new System.Windows.Forms.Padding(0);
            this.storageView.Name = "storageView";
            this.storageView.Size = new System.Drawing.Size(988, 392);
            this.storageView.TabIndex = 0;
            // 
            // columnsView
            // 
            this.columnsView.Location = new System.Drawing.Point(9, 113);
            this.columnsView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.columnsView.MinimumSize = new System.Drawing.Size(200, 100);
            this.columnsView.Name = "columnsView";
            this.columnsView.Size = new System.Drawing.Size(988, 315);
            this.columnsView.TabIndex = 3;
            // 
            // edDescription
            // 
            this.edDescription.Location = new System.Drawing.Point(568, 36);
            this.edDescription.MinimumSize = new System.Drawing.Size(100, 0);
            this.edDescription.Name = "edDescription";
            this.edDescription.Size = new System.Drawing.Size(429, 20);
            this.edDescription.StyleController = this.lcMain;
            this.edDescription.TabIndex = 2;
            // 
            // edName
            // 
            this.edName.Location = new System.Drawing.Point(72, 36);
            this.edName.MinimumSize = new System.Drawing.Size(100, 0);
            this.edName.Name = "edName";
            this.edName.Size = new System.Drawing.Size(427, 20);
            this.edName.StyleController = this.lcMain;
            this.edName.TabIndex = 1;
            // 
            // layoutControlGroup
            // 
            this.layoutControlGroup.CustomizationFormText = "Root";
            this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tcgMain});
            this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup.Name = "Root";
            this.layoutControlGroup.OptionsItemText.TextToControlDistance = 4;
            this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.layoutControlGroup.Size = new System.Drawing.Size(1006, 441);
            this.layoutControlGroup.Text = "Root";
            // 
            // tcgMain
            // 
            this.tcgMain.CustomizationFormText = "tcgMain";
            this.tcgMain.Location = new System.Drawing.Point(0, 0);
            this.tcgMain.Name = "tcgMain";
            this.tcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.tcgMain.SelectedTabPage = this.lcgMain;
            this.tcgMain.SelectedTabPageIndex = 0;
            this.tcgMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.tcgMain.Size = new System.Drawing.Size(1006, 441);
            this.tcgMain.Spacing = new DevExpress.XtraLayout.Utils.Padding(0);
            this.tcgMain.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgMain,
            this.lcgOptions,
            this.lcgStorage,
            this.lcgFragmentation});
            this.tcgMain.Text = "tcgMain";
            this.tcgMain.SelectedPageChanged += new DevExpress.XtraLayout.LayoutTabPageChangedEventHandler(this.tcMain_SelectedPageChanged);
            // 
            // lcgMain
            // 
            this.lcgMain.CustomizationFormText = "General";
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciConstraintColumns,
            this.lcgNameAndType,
            this.lcgDescription});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.OptionsItemText.TextToControlDistance = 4;
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgMain.Size = new System.Drawing.Size(1004, 408);
            this.lcgMain.Spacing = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgMain.Text = "General";
            // 
            // lciConstraintColumns
            // 
            this.lciConstraintColumns.Control = this.columnsView;
            this.lciConstraintColumns.CustomizationFormText = "Constraint &Columns:";
            this.lciConstraintColumns.Location = new System.Drawing.Point(0, 56);
            this.lciConstraintColumns.Name = "lciConstraintColumns";
            this.lciConstraintColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 12, 8);
            this.lciConstraintColumns.Size = new System.Drawing.Size(1004, 352);
            this.lciConstraintColumns.Text = "Constraint &Columns:";
            this.lciConstraintColumns.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciConstraintColumns.TextSize = new System.Drawing.Size(97, 13);
            // 
            // lcgNameAndType
            // 
            this.lcgNameAndType.CustomizationFormText = "lcgNameAndType";
            this.lcgNameAndType.GroupBordersVisible = false;
            this.lcgNameAndType.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciName,
            this.lciIndexType});
            this.lcgNameAndType.Location = new System.Drawing.Point(0, 0);
            this.lcgNameAndType.Name = "lcgNameAndType";
            this.lcgNameAndType.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgNameAndType.OptionsItemText.TextToControlDistance = 4;
            this.lcgNameAndType.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgNameAndType.Size = new System.Drawing.Size(502, 56);
            this.lcgNameAndType.Spacing = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgNameAndType.Text = "lcgNameAndType";
            // 
            // lciName
            // 
            this.lciName.Control = this.edName;
            this.lciName.CustomizationFormText = "N&ame:";
            this.lciName.Location = new System.Drawing.Point(0, 0);
            this.lciName.Name = "lciName";
            this.lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 4, 8, 0);
            this.lciName.Size = new System.Drawing.Size(502, 28);
            this.lciName.Text = "N&ame:";
            this.lciName.TextSize = new System.Drawing.Size(59, 13);
            // 
            // lciIndexType
            // 
            this.lciIndexType.Control = this.cbIndexType;
            this.lciIndexType.CustomizationFormText = "Index T&ype:";
            this.lciIndexType.Location = new System.Drawing.Point(0, 28);
            this.lciIndexType.Name = "lciIndexType";
            this.lciIndexType.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 4, 8, 0);
            this.lciIndexType.Size = new System.Drawing.Size(502, 28);
            this.lciIndexType.Text = "Index T&ype:";
            this.lciIndexType.TextSize = new System.Drawing.Size(59, 13);
            // 
            // lcgDescription
            // 
            this.lcgDescription.CustomizationFormText = "lcgDescription";
            this.lcgDescription.GroupBordersVisible = false;
            this.lcgDescription.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDescription});
            this.lcgDescription.Location = new System.Drawing.Point(502, 0);
            this.lcgDescription.Name = "lcgDescription";
            this.lcgDescription.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgDescription.OptionsItemText.TextToControlDistance = 4;
            this.lcgDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgDescription.Size = new System.Drawing.Size(502, 56);
            this.lcgDescription.Spacing = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgDescription.Text = "lcgDescription";
            // 
            // lciDescription
            // 
            this.lciDescription.Control = this.edDescription;
            this.lciDescription.CustomizationFormText = "Desc&ription:";
            this.lciDescription.Location = new System.Drawing.Point(0, 0);
            this.lciDescription.Name = "lciDescription";
            this.lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 8, 8, 0);
            this.lciDescription.Size = new System.Drawing.Size(502, 56);
            this.lciDescription.Text = "Desc&ription:";
            this.lciDescription.TextSize = new System.Drawing.Size(57, 13);
            // 
            // lcgOptions
            // 
            this.lcgOptions.CustomizationFormText = "Options";
            this.lcgOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciOptions});
            this.lcgOptions.Location = new System.Drawing.Point(0, 0);
            this.lcgOptions.Name = "lcgOptions";
            this.lcgOptions.OptionsItemText.TextToControlDistance = 4;
            this.lcgOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgOptions.Size = new System.Drawing.Size(1004, 408);
            this.lcgOptions.Spacing = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgOptions.Text = "Options";
            // 
            // lciOptions
            // 
            this.lciOptions.Control = this.optionsView;
            this.lciOptions.CustomizationFormText = "lciOptions";
            this.lciOptions.Location = new System.Drawing.Point(0, 0);
            this.lciOptions.Name = "lciOptions";
            this.lciOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lciOptions.Size = new System.Drawing.Size(1004, 408);
            this.lciOptions.Text = "lciOptions";
            this.lciOptions.TextSize = new System.Drawing.Size(0, 0);
            this.lciOptions.TextToControlDistance = 0;
            this.lciOptions.TextVisible = false;
            // 
            // lcgStorage
            // 
            this.lcgStorage.CustomizationFormText = "Storage";
            this.lcgStorage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciStorage});
            this.lcgStorage.Location = new System.Drawing.Point(0, 0);
            this.lcgStorage.Name = "lcgStorage";
            this.lcgStorage.OptionsItemText.TextToControlDistance = 4;
            this.lcgStorage.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgStorage.Size = new System.Drawing.Size(1004, 408);
            this.lcgStorage.Spacing = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgStorage.Text = "Storage";
            // 
            // lciStorage
            // 
            this.lciStorage.Control = this.storageView;
            this.lciStorage.CustomizationFormText = "lciStorage";
            this.lciStorage.Location = new System.Drawing.Point(0, 0);
            this.lciStorage.Name = "lciStorage";
            this.lciStorage.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
            this.lciStorage.Size = new System.Drawing.Size(1004, 408);
            this.lciStorage.Text = "lciStorage";
            this.lciStorage.TextLocation = DevExpress.Utils.Locations.Default;
            this.lciStorage.TextSize = new System.Drawing.Size(0, 0);
            this.lciStorage.TextToControlDistance = 0;
            this.lciStorage.TextVisible = false;
            // 
            // lcgFragmentation
            // 
            this.lcgFragmentation.CustomizationFormText = "Fragmentation";
            this.lcgFragmentation.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciFragmentation});
            this.lcgFragmentation.Location = new System.Drawing.Point(0, 0);
            this.lcgFragmentation.Name = "lcgFragmentation";
            this.lcgFragmentation.OptionsItemText.TextToControlDistance = 4;
            this.lcgFragmentation.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgFragmentation.Size = new System.Drawing.Size(1004, 408);
            this.lcgFragmentation.Spacing = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgFragmentation.Text = "Fragmentation";
            // 
            // lciFragmentation
            // 
            this.lciFragmentation.Control = this.fragmentationView;
            this.lciFragmentation.CustomizationFormText = "lciFragmentation";
            this.lciFragmentation.Location = new System.Drawing.Point(0, 0);
            this.lciFragmentation.Name = "lciFragmentation";
            this.lciFragmentation.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lciFragmentation.Size = new System.Drawing.Size(1004, 408);
            this.lciFragmentation.Text = "lciFragmentation";
            this.lciFragmentation.TextSize = new System.Drawing.Size(0, 0);
            this.lciFragmentation.TextToControlDistance = 0;
            this.lciFragmentation.TextVisible = false;
            // 
            // SqlUniqueKeyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcMain);
            this.Name = "SqlUniqueKeyView";
            this.Size = new System.Drawing.Size(1006, 441);
            ((System.ComponentModel.ISupportInitialize)(this.cbIndexType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndexType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciConstraintColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgNameAndType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIndexType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStorage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStorage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgFragmentation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFragmentation)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
