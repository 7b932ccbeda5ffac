namespace Devart.DbForge.DbObjects.SqlServer
{
	partial class SqlDatabaseFilegroupsView
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.gcFilegroups = new DevExpress.XtraGrid.GridControl();
            this.gvFilegroups = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.riFileType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riFilegroup = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riFileSize = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riPhysicalFolderPath = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riAutogrowth = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barTools = new DevExpress.XtraBars.Bar();
            this.biAddRow = new DevExpress.XtraBars.BarButtonItem();
            this.biAddFilestream = new DevExpress.XtraBars.BarButtonItem();
            this.biAddMemoryOptimized = new DevExpress.XtraBars.BarButtonItem();
            this.biRemove = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.gcFilegroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFilegroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFileType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFilegroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFileSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPhysicalFolderPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riAutogrowth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // gcFilegroups
            // 
            this.gcFilegroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcFilegroups.Location = new System.Drawing.Point(0, 29);
            this.gcFilegroups.MainView = this.gvFilegroups;
            this.gcFilegroups.Margin = new System.Windows.Forms.Padding(0);
            this.gcFilegroups.Name = "gcFilegroups";
            this.gcFilegroups.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riFileType,
            this.riFilegroup,
            this.riFileSize,
            this.riPhysicalFolderPath,
            this.riAutogrowth});
            this.gcFilegroups.Size = new System.Drawing.Size(568, 299);
            this.gcFilegroups.TabIndex = 5;
            this.gcFilegroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvFilegroups});
            // 
            // gvFilegroups
            // 
            this.gvFilegroups.GridControl = this.gcFilegroups;
            this.gvFilegroups.Name = "gvFilegroups";
            this.gvFilegroups.OptionsCustomization.AllowFilter = false;
            this.gvFilegroups.OptionsCustomization.AllowGroup = false;
            this.gvFilegroups.OptionsCustomization.AllowSort = false;
            this.gvFilegroups.OptionsMenu.EnableColumnMenu = false;
            this.gvFilegroups.OptionsMenu.EnableFooterMenu = false;
            this.gvFilegroups.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvFilegroups.OptionsNavigation.UseTabKey = false;
            this.gvFilegroups.OptionsView.ShowGroupPanel = false;
            this.gvFilegroups.OptionsView.ShowIndicator = false;
            this.gvFilegroups.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gvFilegroups_CustomDrawGroupRow);
            this.gvFilegroups.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvFilegroups_ShowingEditor);
            this.gvFilegroups.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvFilegroups_FocusedRowChanged);
            this.gvFilegroups.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvFilegroups_CellValueChanging);
            // 
            // riFileType
            // 
            this.riFileType.AutoHeight = false;
            this.riFileType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riFileType.Name = "riFileType";
            this.riFileType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // riFilegroup
            // 
            this.riFilegroup.AutoHeight = false;
            this.riFilegroup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riFilegroup.Name = "riFilegroup";
            this.riFilegroup.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // riFileSize
            // 
            this.riFileSize.AutoHeight = false;
            this.riFileSize.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riFileSize.Mask.EditMask = "\\d+";
            this.riFileSize.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.riFileSize.MaxValue = new decimal(new int[] {
            2097152,
            0,
            0,
            0});
            this.riFileSize.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.riFileSize.Name = "riFileSize";
            // 
            // riPhysicalFolderPath
            // 
            this.riPhysicalFolderPath.AutoHeight = false;
            this.riPhysicalFolderPath.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riPhysicalFolderPath.Name = "riPhysicalFolderPath";
            // 
            // riAutogrowth
            // 
            this.riAutogrowth.AutoHeight = false;
            this.riAutogrowth.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riAutogrowth.Name = "riAutogrowth";
            this.riAutogrowth.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTools});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.biAddRow,
            this.biRemove,
            this.biAddFilestream,
            this.biAddMemoryOptimized});
            this.barManager1.MaxItemId = 6;
            // 
            // barTools
            // 
            this.barTools.BarName = "Tools";
            this.barTools.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 0;
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddRow),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddFilestream),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddMemoryOptimized),
            new DevExpress.XtraBars.LinkPersistInfo(this.biRemove)});
            this.barTools.OptionsBar.AllowQuickCustomization = false;
            this.barTools.OptionsBar.DisableClose = true;
            this.barTools.OptionsBar.DisableCustomization = true;
            this.barTools.OptionsBar.DrawDragBorder = false;
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = "Custom 1";
            // 
            // biAddRow
            // 
            this.biAddRow.Caption = "Add Filegrou&p";
            this.biAddRow.Hint = "Add new filegroup to the database";
            this.biAddRow.Id = 0;
            this.biAddRow.Name = "biAddRow";
            this.biAddRow.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.biAddRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddRow_ItemClick);
            // 
            // biAddFilestream
            // 
            this.biAddFilestream.Caption = "Add File&stream Filegroup";
            this.biAddFilestream.Hint = "Add new filestream filegroup to the database";
            this.biAddFilestream.Id = 4;
            this.biAddFilestream.Name = "biAddFilestream";
            this.biAddFilestream.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.biAddFilestream.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddFilestream_ItemClick);
            // 
            // biAddMemoryOptimized
            // 
            this.biAddMemoryOptimized.Caption = "Add Memory-&Optimized Filegroup";
            this.biAddMemoryOptimized.Hint = "Add new memory-optimized filegroup to the database";
            this.biAddMemoryOptimized.Id = 5;
            this.biAddMemoryOptimized.Name = "biAddMemoryOptimized";
            this.biAddMemoryOptimized.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.biAddMemoryOptimized.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddMemoryOptimized_ItemClick);
            // 
            // biRemove
            // 
            this.biRemove.Caption = "&Remove";
            this.biRemove.Hint = "Remove filegroup from the database";
            this.biRemove.Id = 1;
            this.biRemove.Name = "biRemove";
            this.biRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.biRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRemove_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(568, 29);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 328);
            this.barDockControlBottom.Size = new System.Drawing.Size(568, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 29);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 299);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(568, 29);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 299);
            // 
            // SqlDatabaseFilegroupsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcFilegroups);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "SqlDatabaseFilegroupsView";
            this.Size = new System.Drawing.Size(568, 328);
            ((System.ComponentModel.ISupportInitialize)(this.gcFilegroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFilegroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFileType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFilegroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFileSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPhysicalFolderPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riAutogrowth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraGrid.GridControl gcFilegroups;
		private DevExpress.XtraGrid.Views.Grid.GridView gvFilegroups;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riFileType;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riFilegroup;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riFileSize;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riPhysicalFolderPath;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riAutogrowth;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.Bar barTools;
		private DevExpress.XtraBars.BarButtonItem biAddRow;
		private DevExpress.XtraBars.BarButtonItem biRemove;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem biAddFilestream;
		private DevExpress.XtraBars.BarButtonItem biAddMemoryOptimized;
	}
}
