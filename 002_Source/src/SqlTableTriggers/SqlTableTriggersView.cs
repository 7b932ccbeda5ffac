/*
 * A WinForms user control lists a table's triggers in a read-only DevExpress grid and offers a
 * context menu and shortcut keys to edit, add, enable, disable and delete them. The constructor
 * builds the controls, then swaps in localized captions, wires the menu and sizes the columns.
 * InitializeBinding ties the grid's DataSource to the view model's Items. Each row action turns
 * the focused grid row handle into a data-source index, reads that entry from Items and calls the
 * matching TriggerItemViewModel or TriggerCollectionViewModel method.
 */
namespace SqlTableTriggers
{
	/// <summary>
	/// Represents a display of the list of triggers in the table editor.
	/// </summary>
	internal class SqlTableTriggersView : Devart.DbForge.DbObjects.DbObjectView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraGrid.GridControl gcTriggers;
		private DevExpress.XtraGrid.Views.Grid.GridView gvTriggers;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnTrigger;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnType;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnEvent;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnEnabled;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheckEdit;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnEncrypted;
		protected DevExpress.XtraBars.PopupMenu contextMenu;
		protected DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem biEdit;
		private DevExpress.XtraBars.BarButtonItem biAdd;
		private DevExpress.XtraBars.BarButtonItem biEnable;
		private DevExpress.XtraBars.BarButtonItem biDisable;
		private DevExpress.XtraBars.BarButtonItem biDelete;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnNotForReplication;
		/// <summary>
		/// InitializeComponent must run first because the other three steps set properties on the
		/// controls it creates.
		/// </summary>
		public SqlTableTriggersView()
		{
			InitializeComponent();
			InitializeLocalization();
			InitializeMenu();
			InitializeColumns();
		}
		/// <summary>
		/// The cast throws InvalidCastException if ViewModel holds any type other than
		/// TriggerCollectionViewModel.
		/// </summary>
		private App.TriggerCollections.TriggerCollectionViewModel GetModel()
		{
			return (App.TriggerCollections.TriggerCollectionViewModel)
				ViewModel;
		}
		/// <summary>
		/// Creates a new instance of the <see cref="App.TriggerCollections.TriggerCollectionViewModel"/> class.
		/// </summary>
		protected override Devart.DbForge.DbObjects.DbObjectViewModel CreateViewModelInstance()
		{
			return new App.TriggerCollections.TriggerCollectionViewModel();
		}
		/// <summary>
		/// OnPropertyChanged makes the grid's DataSource follow each change the model reports for
		/// its Items property.
		/// </summary>
		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			Devart.Shell.Common.BindingHelper.Bind<DevExpress.XtraGrid.GridControl>(
				gcTriggers,
				"DataSource",
				GetModel(),
				"Items",
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
		}
		/// <summary>
		/// ForceInitialize runs before GetBestWidth so the grid has built its view and can measure
		/// the captions just assigned.
		/// </summary>
		private void InitializeColumns()
		{
			gridColumnName.Caption = Devart.Shell.GlossaryRes.Name;
			gridColumnType.Caption = Devart.Shell.GlossaryRes.Type;
			gridColumnEvent.Caption = Devart.Shell.GlossaryRes.Event;
			gridColumnNotForReplication.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsSR.
				SqlObjectNotForReplication;
			gridColumnEnabled.Caption = Devart.Shell.GlossaryRes.Enabled;
			gridColumnEncrypted.Caption = Devart.DbForge.SqlServer.MsSqlSR.Encrypted_Male;
			gcTriggers.ForceInitialize();
			
			// The chained assignment runs right to left: Width gets the best width, then MaxWidth
			// and MinWidth get the same value, so the user cannot resize this check-box column.
			gridColumnNotForReplication.MinWidth = 
				gridColumnNotForReplication.MaxWidth =
					gridColumnNotForReplication.Width = gridColumnNotForReplication.GetBestWidth();

			gridColumnEnabled.MinWidth = 
				gridColumnEnabled.MaxWidth =
					gridColumnEnabled.Width = gridColumnEnabled.GetBestWidth();

			gridColumnEncrypted.MinWidth = 
				gridColumnEncrypted.MaxWidth =
					gridColumnEncrypted.Width = gridColumnEncrypted.GetBestWidth();

			// BestFitColumns sizes the remaining columns, while the three check-box columns stay
			// held by their equal MinWidth and MaxWidth.
			gvTriggers.BestFitColumns();
		}
		/// <summary>
		/// At design time the method returns before it reads the shell image service.
		/// </summary>
		private void InitializeMenu()
		{
			if (System.ComponentModel.LicenseManager.UsageMode ==
				System.ComponentModel.LicenseUsageMode.Designtime)
				return;

			barManager.Images = Devart.Shell.ServiceManager.Images.ImageList;
			this.biAdd.ImageIndex = Devart.Shell.ServiceManager.
				Images.GetImageIndex(1029);
			this.biDelete.ImageIndex = Devart.Shell.ServiceManager.Images.
				GetImageIndex(8);

			// The items are linked in the order Edit, Add, Enable, Disable, Delete, and BeginGroup
			// puts a separator before Enable and before Delete.
			barManager.SetPopupContextMenu(gcTriggers, contextMenu);
			// 
			// popupMenu
			// 
			this.contextMenu.LinksPersistInfo.Add(
				new DevExpress.XtraBars.LinkPersistInfo(this.biEdit));
			this.contextMenu.LinksPersistInfo.Add(
				new DevExpress.XtraBars.LinkPersistInfo(this.biAdd));
			this.contextMenu.LinksPersistInfo.Add(
				new DevExpress.XtraBars.LinkPersistInfo(this.biEnable) { BeginGroup = true });
			this.contextMenu.LinksPersistInfo.Add(
				new DevExpress.XtraBars.LinkPersistInfo(this.biDisable));
			this.contextMenu.LinksPersistInfo.Add(
				new DevExpress.XtraBars.LinkPersistInfo(this.biDelete) { BeginGroup = true });
		}
		/// <summary>
		/// Add is always offered. The other four items need a focused data row, not a group or
		/// new-item row, and the trigger's own Can check. With no data row all four are disabled.
		/// </summary>
		private void contextMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
		{
			biAdd.Enabled = true;

			// GetDataSourceRowIndex maps the visual row handle to the position in Items, which is
			// the index the model expects.
			App.TriggerItems.TriggerItemViewModel trigger = 
				gvTriggers.IsDataRow(gvTriggers.FocusedRowHandle) 
					? (App.TriggerItems.TriggerItemViewModel)GetModel().Items[gvTriggers.GetDataSourceRowIndex(
						  gvTriggers.FocusedRowHandle)] : null;

			biEdit.Enabled = trigger != null && trigger.CanEdit();
			biEnable.Enabled = trigger != null && trigger.CanEnable();
			biDisable.Enabled = trigger != null && trigger.CanDisable();
			biDelete.Enabled = trigger != null && trigger.CanDelete();
		}
		private void biEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The method does nothing when the focused row is not a data row.
			if (!gvTriggers.IsDataRow(gvTriggers.FocusedRowHandle))
				return;
			((App.TriggerItems.TriggerItemViewModel)GetModel().Items[gvTriggers.GetDataSourceRowIndex(gvTriggers.FocusedRowHandle)])
				.Edit();
		}
		private void biEnable_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			((App.TriggerItems.TriggerItemViewModel)GetModel().Items[gvTriggers.GetDataSourceRowIndex(gvTriggers.FocusedRowHandle)])
				.Enable();
		}
		private void biDisable_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			((App.TriggerItems.TriggerItemViewModel)GetModel().Items[gvTriggers.GetDataSourceRowIndex(gvTriggers.FocusedRowHandle)])
				.Disable();
		}
		private void biDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (!gvTriggers.IsDataRow(gvTriggers.FocusedRowHandle))
				return;
			// The model receives the data-source index, not the TriggerItemViewModel itself.
			GetModel().DeleteTrigger(gvTriggers.GetDataSourceRowIndex(gvTriggers.FocusedRowHandle));
		}
		private void biAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		    GetModel().AddTrigger();
		}
		private void gcTriggers_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on a non-data row leaves trigger null, so nothing opens.
			App.TriggerItems.TriggerItemViewModel trigger = 
				gvTriggers.IsDataRow(gvTriggers.FocusedRowHandle) 
					? (App.TriggerItems.TriggerItemViewModel)GetModel().Items[gvTriggers.GetDataSourceRowIndex(
						  gvTriggers.FocusedRowHandle)] : null;

			if (trigger != null)
				trigger.Edit();
		}
		private void barManager_ShortcutItemClick(object sender, 
			DevExpress.XtraBars.ShortcutItemClickEventArgs e)
		{
			// The shortcut is cancelled when the item is disabled, when it is hidden, or when the
			// focused native window is not gcTriggers. FromHandle returns null for windows outside
			// .NET controls, so those windows cancel it as well. Because Enabled changes only in
			// contextMenu_BeforePopup, this test uses the state from the last popup.
			e.Cancel = !e.Item.Enabled || 
				e.Item.Visibility == DevExpress.XtraBars.BarItemVisibility.Never ||
					System.Windows.Forms.Control.FromHandle(
						Devart.Common.UnsafeNativeMethods.GetFocus()) != gcTriggers;
		}
		protected override void Dispose(bool disposing)
		{
			// The components container owns contextMenu and barManager, because
			// InitializeComponent passes it to their constructors.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Required designer method.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gcTriggers = new DevExpress.XtraGrid.GridControl();
			this.gvTriggers = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnTrigger = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnEvent = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
			this.riCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumnEncrypted = new DevExpress.XtraGrid.Columns.GridColumn();
			this.contextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.biEdit = new DevExpress.XtraBars.BarButtonItem();
			this.biAdd = new DevExpress.XtraBars.BarButtonItem();
			this.biEnable = new DevExpress.XtraBars.BarButtonItem();
			this.biDisable = new DevExpress.XtraBars.BarButtonItem();
			this.biDelete = new DevExpress.XtraBars.BarButtonItem();
			this.gridColumnNotForReplication = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gcTriggers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTriggers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.contextMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			this.SuspendLayout();
			// 
			// gcTriggers
			// 
			this.gcTriggers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcTriggers.Location = new System.Drawing.Point(0, 0);
			this.gcTriggers.MainView = this.gvTriggers;
			this.gcTriggers.Margin = new System.Windows.Forms.Padding(0);
			this.gcTriggers.Name = "gcTriggers";
			this.gcTriggers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCheckEdit});
			this.gcTriggers.Size = new System.Drawing.Size(553, 208);
			this.gcTriggers.TabIndex = 3;
			this.gcTriggers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTriggers});
			this.gcTriggers.DoubleClick += new System.EventHandler(this.gcTriggers_DoubleClick);
			// 
			// gvTriggers
			// 
			this.gvTriggers.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnTrigger,
            this.gridColumnName,
            this.gridColumnType,
            this.gridColumnEvent,
            this.gridColumnNotForReplication,
            this.gridColumnEnabled,
            this.gridColumnEncrypted});
			this.gvTriggers.GridControl = this.gcTriggers;
			this.gvTriggers.Name = "gvTriggers";
			this.gvTriggers.OptionsBehavior.Editable = false;
			this.gvTriggers.OptionsCustomization.AllowColumnMoving = false;
			this.gvTriggers.OptionsCustomization.AllowFilter = false;
			this.gvTriggers.OptionsCustomization.AllowGroup = false;
			this.gvTriggers.OptionsCustomization.AllowSort = false;
			this.gvTriggers.OptionsDetail.EnableMasterViewMode = false;
			this.gvTriggers.OptionsMenu.EnableColumnMenu = false;
			this.gvTriggers.OptionsMenu.EnableFooterMenu = false;
			this.gvTriggers.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvTriggers.OptionsNavigation.UseTabKey = false;
			this.gvTriggers.OptionsView.ShowGroupPanel = false;
			this.gvTriggers.OptionsView.ShowIndicator = false;
			// 
			// gridColumnTrigger
			// 
			this.gridColumnTrigger.Name = "gridColumnTrigger";
			// 
			// gridColumnName
			// 
			this.gridColumnName.FieldName = "NameValue";
			this.gridColumnName.Name = "gridColumnName";
			this.gridColumnName.Visible = true;
			this.gridColumnName.VisibleIndex = 0;
			// 
			// gridColumnType
			// 
			this.gridColumnType.FieldName = "TypeValue";
			this.gridColumnType.Name = "gridColumnType";
			this.gridColumnType.Visible = true;
			this.gridColumnType.VisibleIndex = 1;
			// 
			// gridColumnEvent
			// 
			this.gridColumnEvent.FieldName = "EventValue";
			this.gridColumnEvent.Name = "gridColumnEvent";
			this.gridColumnEvent.Visible = true;
			this.gridColumnEvent.VisibleIndex = 2;
			// 
			// gridColumnEnabled
			// 
			this.gridColumnEnabled.ColumnEdit = this.riCheckEdit;
			this.gridColumnEnabled.FieldName = "IsEnabledValue";
			this.gridColumnEnabled.Name = "gridColumnEnabled";
			this.gridColumnEnabled.Visible = true;
			this.gridColumnEnabled.VisibleIndex = 4;
			// 
			// riCheckEdit
			// 
			this.riCheckEdit.AutoHeight = false;
			this.riCheckEdit.Caption = "Check";
			this.riCheckEdit.Name = "riCheckEdit";
			// 
			// gridColumnEncrypted
			// 
			this.gridColumnEncrypted.ColumnEdit = this.riCheckEdit;
			this.gridColumnEncrypted.FieldName = "IsEncryptedValue";
			this.gridColumnEncrypted.Name = "gridColumnEncrypted";
			this.gridColumnEncrypted.Visible = true;
			this.gridColumnEncrypted.VisibleIndex = 5;
			// 
			// popupMenu
			// 
			this.contextMenu.Manager = this.barManager;
			this.contextMenu.Name = "popupMenu";
			this.contextMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.contextMenu_BeforePopup);
			// 
			// barManager
			// 
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.biEdit,
            this.biAdd,
            this.biEnable,
            this.biDisable,
            this.biDelete});
			this.barManager.MaxItemId = 7;
			this.barManager.ShortcutItemClick += new DevExpress.XtraBars.ShortcutItemClickEventHandler(this.barManager_ShortcutItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(553, 0);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 208);
			this.barDockControlBottom.Size = new System.Drawing.Size(553, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 208);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(553, 0);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 208);
			// 
			// biEdit
			// 
			this.biEdit.Caption = "&Edit Trigger";
			this.biEdit.Id = 4;
			this.biEdit.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Return);
			this.biEdit.Name = "biEdit";
			this.biEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biEdit_ItemClick);
			// 
			// biAdd
			// 
			this.biAdd.Caption = "&New Trigger";
			this.biAdd.Id = 2;
			this.biAdd.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Insert);
			this.biAdd.Name = "biAdd";
			this.biAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAdd_ItemClick);
			// 
			// biEnable
			// 
			this.biEnable.Caption = "En&able";
			this.biEnable.Id = 5;
			this.biEnable.Name = "biEnable";
			this.biEnable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biEnable_ItemClick);
			// 
			// biDisable
			// 
			this.biDisable.Caption = "D&isable";
			this.biDisable.Id = 6;
			this.biDisable.Name = "biDisable";
			this.biDisable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDisable_ItemClick);
			// 
			// biDelete
			// 
			this.biDelete.Caption = "&Delete";
			this.biDelete.Id = 3;
			this.biDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control);
			this.biDelete.Name = "biDelete";
			this.biDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDelete_ItemClick);
			// 
			// gridColumnNotForRepl
			// 
			this.gridColumnNotForReplication.ColumnEdit = this.riCheckEdit;
			this.gridColumnNotForReplication.FieldName = "IsNotForReplicationValue";
			this.gridColumnNotForReplication.Name = "gridColumnIsNotForReplication";
			this.gridColumnNotForReplication.Visible = true;
			this.gridColumnNotForReplication.VisibleIndex = 3;
			// 
			// SqlTableTriggersView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gcTriggers);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "SqlTableTriggersView";
			this.Size = new System.Drawing.Size(553, 208);
			((System.ComponentModel.ISupportInitialize)(this.gcTriggers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTriggers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.contextMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// These resource strings replace the designer captions, so this method has to run after
		/// InitializeComponent.
		/// </summary>
		private void InitializeLocalization()
		{
			this.biEdit.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.
				SqlTableTriggersView_biEdit_Caption;
			this.biAdd.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.
				SqlTableTriggersView_biAdd_Caption;
			this.biEnable.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.
				SqlTableTriggersView_biEnable_Caption;
			this.biDisable.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.
				SqlTableTriggersView_biDisable_Caption;
			this.biDelete.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.
				SqlTableTriggersView_biDelete_Caption;
			this.riCheckEdit.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.
				SqlTableTriggersView_riCheckEdit_Caption;
		}
	}
}
