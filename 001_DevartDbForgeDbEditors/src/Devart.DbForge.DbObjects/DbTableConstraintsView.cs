/*
 * Shows a table's constraints in a DevExpress grid bound to the Items of a
 * DbTableConstraintsViewModel, with a context menu and shortcuts to add check, foreign, primary
 * and unique constraints and to delete the focused one. InitializeBinding points the grid at the
 * view model's items, and RemoveBinding swaps in the items of a freshly created view model; both
 * then rerun UpdateGrid. Row handles are turned into data source indexes before Items is indexed.
 * Focus changes are published through ServiceManager.Events so other parts of the editor follow
 * the selection. Menu item states are recomputed from the view model before each popup, shortcut
 * or matching key press.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Devart.Common;
using Devart.Data;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.DbForge;
using Devart.DbForge.DbEditors;
using Devart.DbForge.DbObjectModels;


namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// Grid-based editor page for a table's constraints; also implements IDbObjectSelectable so
	/// callers can ask it to focus or create a given constraint.
	/// </summary>
	public class DbTableConstraintsView : DbObjectView, IDbObjectSelectable
	{
		/// <summary>
		/// Field names of the constraint view model's properties, set in
		/// InitializeColumnProperties; UpdateGrid and AllowShowingEditor look grid columns up by
		/// these names.
		/// </summary>
		protected string ConstraintNameColumnName { get; private set; }
		protected string ConstraintColumnsColumnName { get; private set; }
		protected string ConstraintTypeColumnName { get; private set; }
		protected string ConstraintEnabledColumnName { get; private set; }
		

		/// <summary>
		/// Order matters: InitializeComponent creates the bar items before InitializeResource and
		/// InitializeImages touch them. The popup menu is attached to the grid as its context menu
		/// last.
		/// </summary>
		public DbTableConstraintsView()
		{
			InitializeComponent();
            InitializeResource();
            InitializeColumnProperties();
            InitializeImages();

            this.barManager.SetPopupContextMenu(this.gcConstraints, this.popupMenu);
		}

		/// <summary>
		/// Casts the base ViewModel; CreateViewModelInstance supplies a
		/// DbTableConstraintsViewModel, so the cast holds for models this view creates.
		/// </summary>
		protected DbTableConstraintsViewModel ConstraintsViewModel
		{
			get { return (DbTableConstraintsViewModel)ViewModel; }
		}


		/// <summary>
		/// An object not yet created is not searched for in the grid: a new constraint row of its
		/// type is added instead.
		/// </summary>
		public void Select(IDbObject dbObject)
		{
			if (dbObject.IsNotCreated)
			{
				// A unique key flagged IsPrimary gets its type string from GetPrimaryKeyObjectType
				// rather than "UniqueKey", so a primary key row is added.
				string constraintType = dbObject.ObjectType == "UniqueKey" &&
					((DbUniqueKey)dbObject).IsPrimary
					? ConstraintsViewModel.GetPrimaryKeyObjectType(dbObject) : dbObject.ObjectType;

				this.ProcessAddConstraint(constraintType);

				return;
			}


			// Existing objects are located by the shared helper on DbTableColumnsView, using this
			// grid and view model.
			DbTableColumnsView.SelectDbObject(dbObject, this.gvConstraints, this.ConstraintsViewModel);
		}

		/// <summary>
		/// Validates constraints in list order. The first MessageException focuses that
		/// constraint's row and the grid, then is rethrown to the caller, so constraints after it
		/// are not validated.
		/// </summary>
		public override void ValidateInput()
		{
			base.ValidateInput();

			for (int i = 0; i < ConstraintsViewModel.Items.Count; i++)
			{
				DbConstraintViewModel constraintViewModel =
					(DbConstraintViewModel)ConstraintsViewModel.Items[i];

				try
				{
					constraintViewModel.ValidateConstraint();
				}
				catch (MessageException)
				{
					// GetRowHandle converts the list index i into the grid's row handle before
					// focusing.
					this.gvConstraints.FocusedRowHandle = this.gvConstraints.GetRowHandle(i);
					this.gcConstraints.Focus();

					throw;
				}
			}
		}

		protected override void InitializeBinding()
		{
			base.InitializeBinding();

			this.gcConstraints.DataSource = ConstraintsViewModel.Items;
			this.UpdateGrid();
		}

		protected override void RemoveBinding()
		{
			base.RemoveBinding();

			// After unbinding, the grid is given the items of a new, separate view model instead
			// of being left on the old model's collection.
			this.gcConstraints.DataSource = ((DbObjectCollectionViewModel)CreateViewModel()).Items;
			this.UpdateGrid();
		}

		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();

            gvConstraints.BestFitColumns();
		}

		/// <summary>
		/// By default only the name column may open an editor; subclasses can widen this.
		/// </summary>
		protected virtual bool AllowShowingEditor(string columnName)
		{
			return string.Equals(columnName, this.ConstraintNameColumnName);
		}

		protected virtual bool AllowShowPopup()
		{
			return true;
		}


		/// <summary>
		/// Resets every column to hidden (VisibleIndex -1), zero width with its best width as
		/// minimum, and not user-hideable, then reveals name, columns and type at positions 0, 1
		/// and 2.
		/// </summary>
		protected virtual void UpdateGrid()
		{
			foreach (GridColumn column in this.gvConstraints.Columns)
			{
				column.VisibleIndex = -1;
				column.Width = 0;
				column.MinWidth = column.GetBestWidth();
				column.OptionsColumn.AllowShowHide = false;
			}

			this.gvConstraints.Columns[this.ConstraintNameColumnName].VisibleIndex = 0;
			this.gvConstraints.Columns[this.ConstraintColumnsColumnName].VisibleIndex = 1;
			this.gvConstraints.Columns[this.ConstraintTypeColumnName].VisibleIndex = 2;

			// Propertes.
			this.gvConstraints.Columns[this.ConstraintNameColumnName].ColumnEdit = this.riConstraintName;
			this.gvConstraints.Columns[this.ConstraintNameColumnName].OptionsColumn.AllowEdit = false;
			this.gvConstraints.Columns[this.ConstraintNameColumnName].Caption = DbEditorsSR.ConstraintsViewNameColumn;
			this.gvConstraints.Columns[this.ConstraintColumnsColumnName].Caption = DbEditorsSR.ConstraintsViewColumnsColumn;
			this.gvConstraints.Columns[this.ConstraintTypeColumnName].Caption = DbEditorsSR.ConstraintsViewConstraintTypeColumn;
		}

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new DbTableConstraintsViewModel();
		}

		/// <summary>
		/// For a data row, publishes both the constraint view model and its DbObject. Any other
		/// handle, such as when no row is focused, publishes selection lost with the table's own
		/// DbObject.
		/// </summary>
		protected void OnFocusedRowChanged(int rowHandle)
		{
			if (gvConstraints.IsDataRow(rowHandle))
			{
				int index = gvConstraints.GetDataSourceRowIndex(rowHandle);
                DbConstraintViewModel constraintViewModel = (DbConstraintViewModel)ConstraintsViewModel.Items[index];
                ServiceManager.Events.GetEvent<DbObjectEditorSelectedConstraintViewModelChanged>().Publish(constraintViewModel);

                ServiceManager.Events.GetEvent<DbObjectDocumentDbObjectSelected>()
                    .Publish(constraintViewModel.DbObject);
            }
            else
            {
                ServiceManager.Events.GetEvent<DbObjectEditorConstraintSelectionLost>()
                    .Publish(ViewModel.DbObject);
            }
		}

		/// <summary>
		/// Picks the row icon by constraint type string; any type not listed, including unexpected
		/// ones, falls to the default image.
		/// </summary>
		protected virtual int GetConstraintTypeImageIndex(string constraintType)
		{
			switch (constraintType)
			{
			case "CheckConstraint":
				return ServiceManager.Images.GetImageIndex(1017, SkinColors.All);
			case "ForeignKey":
				return ServiceManager.Images.GetImageIndex(1015, SkinColors.All);
			case "Primary":
				return ServiceManager.Images.GetImageIndex(1014, SkinColors.All);
			case "UniqueKey":
				return ServiceManager.Images.GetImageIndex(1016, SkinColors.All);
            default:
				return ServiceManager.Images.GetImageIndex(1018, SkinColors.All);
            }
		}

		/// <summary>
		/// Add items are enabled by AllowAddConstraint but shown only if IsConstraintSupported, so
		/// an unsupported type disappears while a merely disallowed one is greyed out. Delete is
		/// enabled only when a data row has focus.
		/// </summary>
		protected virtual void UpdatePopupMenuButtons()
		{
			biAddCheckConstraint.Enabled = ConstraintsViewModel.AllowAddConstraint("CheckConstraint");
			biAddForeignKey.Enabled = ConstraintsViewModel.AllowAddConstraint("ForeignKey");
			biAddPrimaryKey.Enabled = ConstraintsViewModel.AllowAddConstraint("Primary");
			biAddUniqueKey.Enabled = ConstraintsViewModel.AllowAddConstraint("UniqueKey");
			biDeleteConstraint.Enabled = this.gvConstraints.IsDataRow(this.gvConstraints.FocusedRowHandle);

			biAddCheckConstraint.Visibility = ConstraintsViewModel.IsConstraintSupported("CheckConstraint")
				? BarItemVisibility.Always
                : BarItemVisibility.Never;
			biAddForeignKey.Visibility = ConstraintsViewModel.IsConstraintSupported("ForeignKey")
				? BarItemVisibility.Always
                : BarItemVisibility.Never;
			biAddPrimaryKey.Visibility = ConstraintsViewModel.IsConstraintSupported("Primary")
				? BarItemVisibility.Always
                : BarItemVisibility.Never;
			biAddUniqueKey.Visibility = ConstraintsViewModel.IsConstraintSupported("UniqueKey")
				? BarItemVisibility.Always
				: BarItemVisibility.Never;
}

		/// <summary>
		/// After the view model adds the constraint, focus moves to the grid's last row; when focus
		/// changes this raises FocusedRowObjectChanged and so publishes the selection.
		/// </summary>
		protected void ProcessAddConstraint(string constraintType)
		{
			ConstraintsViewModel.AddConstraint(constraintType);
			this.gvConstraints.MoveLast();
		}

		private void InitializeColumnProperties()
		{
			DbConstraintViewModel constraintViewModel = new DbConstraintViewModel();

            ConstraintNameColumnName = "Name";
            ConstraintColumnsColumnName = "ColumnsString";
            ConstraintTypeColumnName = "Type";
            ConstraintEnabledColumnName = "Enabled";

            constraintViewModel.Dispose();
		}

        /// <summary>
        /// Without an image service the method returns early and the menu items and name cells keep
        /// no icons.
        /// </summary>
        private void InitializeImages()
        {
			if (ServiceManager.Images == null)
            {
	            return;
            }

			this.barManager.Images = ServiceManager.Images.ImageList;
			this.biAddCheckConstraint.ImageIndex = ServiceManager.Images.GetImageIndex(1017);
			this.biAddForeignKey.ImageIndex = ServiceManager.Images.GetImageIndex(1015);
			this.biAddPrimaryKey.ImageIndex = ServiceManager.Images.GetImageIndex(1014);
			this.biAddUniqueKey.ImageIndex = ServiceManager.Images.GetImageIndex(1016);
			this.biDeleteConstraint.ImageIndex = ServiceManager.Images.GetImageIndex(8);

			// The name editor needs this list so indexes returned from
			// riConstraintName_IconSelection resolve to images.
			this.riConstraintName.ImageList = ServiceManager.Images.ImageList;
		}

		private void gvConstraints_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
		{
			this.OnFocusedRowChanged(e.RowHandle);
		}

		private void gvConstraints_ShowingEditor(object sender, CancelEventArgs e)
		{
			// Uses |= so a cancel already requested by another handler is kept.
			e.Cancel |= !AllowShowingEditor(this.gvConstraints.FocusedColumn.FieldName);
		}

		private void gvConstraints_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
			// Boolean columns open their editor on the first mouse down, so a check box toggles
			// with one click; other columns need the cell focused first.
			this.gvConstraints.OptionsBehavior.EditorShowMode = e.FocusedColumn.ColumnType == typeof(bool)
				? EditorShowMode.MouseDown
				: EditorShowMode.MouseDownFocused;
		}

		private void gvConstraints_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			if (e.Column.ColumnType == typeof(bool))
			{
				// Commits a boolean edit as soon as it changes, so the bound item sees the toggle
				// without waiting for the editor to close.
				this.gvConstraints.SetRowCellValue(e.RowHandle, e.Column, e.Value);
			}
		}

		private void popupMenu_BeforePopup(object sender, CancelEventArgs e)
		{
			// Buttons are refreshed even when the popup is cancelled.
			e.Cancel = !AllowShowPopup();
			this.UpdatePopupMenuButtons();
		}

		private void biAddCheckConstraint_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.ProcessAddConstraint("CheckConstraint");
		}

		private void biAddForeignKey_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.ProcessAddConstraint("ForeignKey");
		}

		private void biAddPrimaryKey_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.ProcessAddConstraint("Primary");
		}

		private void biAddUniqueKey_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.ProcessAddConstraint("UniqueKey");
		}

		private void biDeleteConstraint_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Deletes by data source index of the focused row; UpdatePopupMenuButtons enables this
			// item only for data rows.
			ConstraintsViewModel.DeleteConstraint(this.gvConstraints.GetDataSourceRowIndex(this.gvConstraints.FocusedRowHandle));
		}

		private void barManager_ShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
		{
			this.UpdatePopupMenuButtons();
			// The shortcut runs only if popups are allowed, the item is enabled and visible after
			// refreshing, and the Win32 focus handle maps to this grid control.
			e.Cancel = !this.AllowShowPopup() || !e.Item.Enabled || e.Item.Visibility == BarItemVisibility.Never
				|| Control.FromHandle(UnsafeNativeMethods.GetFocus()) != this.gcConstraints;
		}

		private void riConstraintName_IconSelection(object sender, IconSelectionEventArgs e)
		{
			// Cells whose view info is not tagged with a data-row GridCellInfo keep the editor's
			// default icon.
			GridCellInfo dataCell = e.ViewInfo.Tag as GridCellInfo;
			if (dataCell == null || !this.gvConstraints.IsDataRow(dataCell.RowHandle))
            {
				return;
            }

			int constraintIndex = this.gvConstraints.GetDataSourceRowIndex(dataCell.RowHandle);
			IDbConstraint constraint = (IDbConstraint)((DbObjectViewModel)ConstraintsViewModel.Items[constraintIndex]).DbObject;

			// Example: a row whose constraint Type is "ForeignKey" gets the foreign key image
			// index.
			e.ImageIndex = this.GetConstraintTypeImageIndex(constraint.Type);
		}

		/// <summary>
		/// Wired to the grid's GotFocus event: when the grid regains focus the focused constraint's
		/// DbObject is published again so the document selection follows it.
		/// </summary>
		private void biDeleteConstraint_EditValueChanged(object sender, EventArgs e)
		{
			if (!gvConstraints.IsDataRow(gvConstraints.FocusedRowHandle))
			{
				return;
			}

			DbObjectViewModel constraintViewModel = (DbObjectViewModel)ConstraintsViewModel.Items[
				gvConstraints.GetDataSourceRowIndex(gvConstraints.FocusedRowHandle)];
			ServiceManager.Events.GetEvent<DbObjectDocumentDbObjectSelected>().Publish(constraintViewModel.DbObject);
		}

		private void gvConstraints_KeyDown(object sender, KeyEventArgs e)
		{
			// Finds the first bar item whose shortcut equals the full key data, modifiers
			// included.
			BarItem barItem = this.barManager.Items.Cast<BarItem>().FirstOrDefault(
				item => item.ItemShortcut != null && item.ItemShortcut.Key == e.KeyData);

			if (barItem == null)
            {
	            return;
            }

			// States are refreshed before the click so the item reflects the current row and view
			// model.
			UpdatePopupMenuButtons();
			barItem.PerformClick();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary> 
		protected override void Dispose(bool disposing)
		{
			// The component container is disposed only on an explicit Dispose, not from a
			// finalizer.
			if (disposing && (this.components != null))
            {
	            this.components.Dispose();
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
            this.gcConstraints = new DevExpress.XtraGrid.GridControl();
            this.gvConstraints = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.biAddPrimaryKey = new DevExpress.XtraBars.BarButtonItem();
            this.biAddUniqueKey = new DevExpress.XtraBars.BarButtonItem();
            this.biAddCheckConstraint = new DevExpress.XtraBars.BarButtonItem();
            this.biDeleteConstraint = new DevExpress.XtraBars.BarButtonItem();
            this.biAddForeignKey = new DevExpress.XtraBars.BarButtonItem();
            this.riConstraintName = new Devart.Shell.Controls.RepositoryItemImageTextEdit();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu();
            ((System.ComponentModel.ISupportInitialize)(this.gcConstraints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvConstraints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riConstraintName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // gcConstraints
            // 
            this.gcConstraints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcConstraints.Location = new System.Drawing.Point(0, 0);
            this.gcConstraints.MainView = this.gvConstraints;
            this.gcConstraints.Margin = new System.Windows.Forms.Padding(0);
            this.gcConstraints.MenuManager = this.barManager;
            this.gcConstraints.Name = "gcConstraints";
            this.gcConstraints.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riConstraintName});
            this.gcConstraints.Size = new System.Drawing.Size(453, 266);
            this.gcConstraints.TabIndex = 0;
            this.gcConstraints.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvConstraints});
            // 
            // gvConstraints
            // 
            this.gvConstraints.GridControl = this.gcConstraints;
            this.gvConstraints.Name = "gvConstraints";
            this.gvConstraints.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
            this.gvConstraints.OptionsCustomization.AllowFilter = false;
            this.gvConstraints.OptionsCustomization.AllowGroup = false;
            this.gvConstraints.OptionsCustomization.AllowSort = false;
            this.gvConstraints.OptionsDetail.EnableMasterViewMode = false;
            this.gvConstraints.OptionsFind.AllowFindPanel = false;
            this.gvConstraints.OptionsNavigation.UseTabKey = false;
            this.gvConstraints.OptionsView.ShowGroupPanel = false;
            this.gvConstraints.OptionsView.ShowIndicator = false;
            this.gvConstraints.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvConstraints_ShowingEditor);
            this.gvConstraints.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gvConstraints_FocusedRowObjectChanged);
            this.gvConstraints.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvConstraints_FocusedColumnChanged);
            this.gvConstraints.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvConstraints_CellValueChanging);
            this.gvConstraints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvConstraints_KeyDown);
            this.gvConstraints.GotFocus += new System.EventHandler(this.biDeleteConstraint_EditValueChanged);
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.biAddPrimaryKey,
            this.biAddUniqueKey,
            this.biAddCheckConstraint,
            this.biDeleteConstraint,
            this.biAddForeignKey});
            this.barManager.MaxItemId = 7;
            this.barManager.ShortcutItemClick += new DevExpress.XtraBars.ShortcutItemClickEventHandler(this.barManager_ShortcutItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(453, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 266);
            this.barDockControlBottom.Size = new System.Drawing.Size(453, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 266);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(453, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 266);
            // 
            // biAddPrimaryKey
            // 
            this.biAddPrimaryKey.Caption = "Add &Primary Key";
            this.biAddPrimaryKey.Id = 0;
            this.biAddPrimaryKey.Name = "biAddPrimaryKey";
            this.biAddPrimaryKey.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddPrimaryKey_ItemClick);
            // 
            // biAddUniqueKey
            // 
            this.biAddUniqueKey.Caption = "Add &Unique Key";
            this.biAddUniqueKey.Id = 1;
            this.biAddUniqueKey.Name = "biAddUniqueKey";
            this.biAddUniqueKey.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddUniqueKey_ItemClick);
            // 
            // biAddCheckConstraint
            // 
            this.biAddCheckConstraint.Caption = "Add &Check Constraint";
            this.biAddCheckConstraint.Id = 2;
            this.biAddCheckConstraint.Name = "biAddCheckConstraint";
            this.biAddCheckConstraint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddCheckConstraint_ItemClick);
            // 
            // biDeleteConstraint
            // 
            this.biDeleteConstraint.Caption = "&Delete constraint";
            this.biDeleteConstraint.Id = 5;
            this.biDeleteConstraint.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control));
            this.biDeleteConstraint.Name = "biDeleteConstraint";
            this.biDeleteConstraint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDeleteConstraint_ItemClick);
            // 
            // biAddForeignKey
            // 
            this.biAddForeignKey.Caption = "Add &Foreign Key";
            this.biAddForeignKey.Id = 6;
            this.biAddForeignKey.Name = "biAddForeignKey";
            this.biAddForeignKey.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddForeignKey_ItemClick);
            // 
            // riConstraintName
            // 
            this.riConstraintName.ImageList = null;
            this.riConstraintName.Name = "riConstraintName";
            this.riConstraintName.IconSelection += new Devart.Shell.Controls.IconSelectionEventHandler(this.riConstraintName_IconSelection);
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddCheckConstraint),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddForeignKey),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddPrimaryKey),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAddUniqueKey),
            new DevExpress.XtraBars.LinkPersistInfo(this.biDeleteConstraint, true)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            this.popupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu_BeforePopup);
            // 
            // DbTableConstraintsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcConstraints);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "DbTableConstraintsView";
            this.Size = new System.Drawing.Size(453, 266);
            ((System.ComponentModel.ISupportInitialize)(this.gcConstraints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvConstraints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riConstraintName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Replaces the designer captions with DbEditorsRes resource strings; must run after
        /// InitializeComponent has created the items.
        /// </summary>
        void InitializeResource()
        {
            this.biAddPrimaryKey.Caption = DbEditorsRes.DbTableConstraintsView_biAddPrimaryKey_Caption;
            this.biAddUniqueKey.Caption = DbEditorsRes.DbTableConstraintsView_biAddUniqueKey_Caption;
            this.biAddCheckConstraint.Caption = DbEditorsRes.DbTableConstraintsView_biAddCheckConstraint_Caption;
            this.biDeleteConstraint.Caption = DbEditorsRes.DbTableConstraintsView_biDeleteConstraint_Caption;
            this.biAddForeignKey.Caption = DbEditorsRes.DbTableConstraintsView_biAddForeignKey_Caption;
        }

        /// <summary>
        /// Controls are protected so derived views can reconfigure the grid, menu and editor.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected GridControl gcConstraints;
        protected GridView gvConstraints;
        protected BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        protected BarButtonItem biAddPrimaryKey;
        protected BarButtonItem biAddUniqueKey;
        protected BarButtonItem biAddCheckConstraint;
        protected BarButtonItem biDeleteConstraint;
        protected BarButtonItem biAddForeignKey;
        protected Devart.Shell.Controls.RepositoryItemImageTextEdit riConstraintName;
        protected PopupMenu popupMenu;
    }
}
