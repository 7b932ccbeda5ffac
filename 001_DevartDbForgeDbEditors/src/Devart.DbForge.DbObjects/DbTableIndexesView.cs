/*
 * Shows a table's indexes in a DevExpress grid bound to the Items of a DbTableIndexesViewModel,
 * with a context menu and a keyboard shortcut for deleting the focused index. The view-model hooks
 * (InitializeBinding, RemoveBinding, OnDbObjectChanged) rebind or refresh the grid, and UpdateGrid
 * reapplies column visibility, captions and widths each time. Grid events report the focused
 * index, or the loss of focus on any index, through ServiceManager events, and refresh whether the
 * delete item is enabled. Rows are mapped to Items through GetDataSourceRowIndex, so a row handle
 * is never used directly as a list index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Devart.Common;
using Devart.DbForge;
using Devart.DbForge.DbEditors;
using Devart.DbForge.DbObjectModels;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// Represents the Indexes view.
	/// </summary>
	public class DbTableIndexesView : DbObjectView, IDbObjectSelectable
	{
		/// <summary>
		/// The order matters: InitializePropertyNames must set the column field names before
		/// InitializeColumnCaptions uses them as dictionary keys, and InitializeComponent must
		/// create the controls that the other steps touch.
		/// </summary>
		public DbTableIndexesView() : base()
		{
			InitializeComponent();
			InitializeLocalization();
			InitializePropertyNames();
			InitializeImages();

			ColumnCaptions = new Dictionary<string, string>();
			InitializeColumnCaptions();

			barManager.SetPopupContextMenu(gcIndexes, popupMenu);
		}

		protected string NameGridColumnName { get; private set; }
		protected string ColumnsGridColumnName { get; private set; }
		protected string UniqueGridColumnName { get; private set; }

		protected Dictionary<string, string> ColumnCaptions { get; private set; }

		/// <summary>
		/// The cast holds because CreateViewModelInstance returns a DbTableIndexesViewModel, and
		/// subclasses that override it must return a compatible type.
		/// </summary>
		protected DbTableIndexesViewModel IndexesViewModel
		{
			get { return (DbTableIndexesViewModel)ViewModel; }
		}

		#region Methods

		/// <summary>
		/// Selects the specified object and brings it into view.
		/// </summary>
		/// <param name="dbObject">A <see cref="IDbObject"/> object object to select.</param>
		public void Select(IDbObject dbObject)
		{
			// A not-yet-created object is handled by adding a new index of its type, and an
			// existing one is located and focused among the grid rows.
			if (dbObject.IsNotCreated)
				ProcessAddIndex(IndexesViewModel.GetIndexType(dbObject));
			else
				DbTableColumnsView.SelectDbObject(dbObject, gvIndexes, IndexesViewModel);
		}

		public override void ValidateInput()
		{
			base.ValidateInput();

			// Indexes are checked in list order and checking stops at the first failure, so later
			// indexes are not checked in that pass.
			for (int i = 0; i < IndexesViewModel.Items.Count; ++i)
			{
				DbIndexViewModel indexViewModel = (DbIndexViewModel)IndexesViewModel.Items[i];
				try
				{
					indexViewModel.ValidateIndex();
				}
				catch (MessageException)
				{
					// GetRowHandle turns the Items position into a grid row handle, so the failing
					// index is focused before the exception is rethrown to the caller.
					gvIndexes.FocusedRowHandle = gvIndexes.GetRowHandle(i);
					gcIndexes.Focus();
					throw;
				}
			}
		}

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new DbTableIndexesViewModel();
		}

		protected override void InitializeBinding()
		{
			base.InitializeBinding();

			gcIndexes.DataSource = IndexesViewModel.Items;
			UpdateGrid();
		}

		protected override void RemoveBinding()
		{
			base.RemoveBinding();

			// Binding to the Items of a newly created view model keeps the grid from still showing
			// the rows of the unbound model.
			gcIndexes.DataSource = ((DbObjectCollectionViewModel)CreateViewModel()).Items;
			UpdateGrid();
		}

		/// <summary>
		/// Called when the <see cref="DbObjectView.ViewModel">ViewModel's</see> DbObject property changes.
		/// </summary>
		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();

			UpdateGrid();
		}

        protected void OnFocusedRowChanged(int rowHandle)
        {
            if (gvIndexes.IsDataRow(rowHandle))
            {
                // Only data rows reach the Items lookup; any other focused handle publishes that
                // the index selection was lost, carrying the table's DbObject.
                var viewModel = (DbIndexViewModel)IndexesViewModel.Items[gvIndexes.GetDataSourceRowIndex(rowHandle)];
                ServiceManager.Events.GetEvent<DbObjectEditorSelectedIndexViewModelChanged>().Publish(viewModel);
                ServiceManager.Events.GetEvent<DbObjectDocumentDbObjectSelected>().Publish(viewModel.DbObject);
            }
            else
                ServiceManager.Events.GetEvent<DbObjectEditorIndexSelectionLost>().Publish(ViewModel.DbObject);

            UpdatePopupMenuButtons();
        }

        protected virtual void InitializeColumnCaptions()
        {
            // Dictionary.Add throws on a duplicate key, so overrides of InitializePropertyNames
            // must give each column a distinct field name.
            ColumnCaptions.Add(NameGridColumnName, DbEditorsSR.IndexesViewName);
            ColumnCaptions.Add(ColumnsGridColumnName, DbEditorsSR.IndexesViewColumns);
            ColumnCaptions.Add(UniqueGridColumnName, DbEditorsSR.IndexesViewUnique);
        }

        protected virtual void UpdateColumnsVisibility()
        {
            foreach (GridColumn column in gvIndexes.Columns)
            {
                // Every column is hidden and barred from the column chooser first, so only the
                // columns placed below are shown, at positions 0, 1 and 2.
                column.VisibleIndex = -1;
                column.Width = 0;
                column.OptionsColumn.AllowShowHide = false;
            }

            gvIndexes.Columns[NameGridColumnName].VisibleIndex = 0;
            gvIndexes.Columns[ColumnsGridColumnName].VisibleIndex = 1;
            gvIndexes.Columns[UniqueGridColumnName].VisibleIndex = 2;
        }

        protected virtual void UpdateGrid()
        {
            UpdateColumnsVisibility();

            foreach (GridColumn column in gvIndexes.Columns)
            {
                if (column.Visible)
                {
                    if (ColumnCaptions.ContainsKey(column.FieldName))
                        column.Caption = ColumnCaptions[column.FieldName];

                    // The setting is restored to -1 in the finally block, so BestFitColumns below
                    // runs with it even when GetBestWidth throws.
                    gvIndexes.BestFitMaxRowCount = 0;     // Performance tweak
                    try
                    {
                        column.MinWidth = column.GetBestWidth();
                    }
                    finally
                    {
                        gvIndexes.BestFitMaxRowCount = -1;
                    }
                }
            }

            // Setting MaxWidth equal to MinWidth fixes the Unique column at its best-fit width.
            gvIndexes.Columns[UniqueGridColumnName].MaxWidth = gvIndexes.Columns[UniqueGridColumnName].MinWidth;

            // For example, a best-fit width of 40 for the Name column gives it a minimum width of
            // 120.
            gvIndexes.Columns[NameGridColumnName].MinWidth *= 3;
            gvIndexes.BestFitColumns();

            gvIndexes.Columns[NameGridColumnName].ColumnEdit = riIndexName;
            gvIndexes.Columns[NameGridColumnName].OptionsColumn.AllowEdit = false;
        }

        protected virtual void UpdatePopupMenuButtons()
        {
            int rowIndex = gvIndexes.GetDataSourceRowIndex(gvIndexes.FocusedRowHandle);

            // The && stops AllowDeleteIndex from being called when the focused row is not a data
            // row.
            this.biDeleteIndex.Enabled = gvIndexes.IsDataRow(gvIndexes.FocusedRowHandle) && IndexesViewModel.AllowDeleteIndex(rowIndex);
        }

        protected virtual int GetIndexIcon(IDbObject index)
        {
            return ServiceManager.Images.GetImageIndex(1018, SkinColors.All);
        }

        protected virtual void InitializePropertyNames()
        {
            using (var index = new DbIndexViewModel())
            {
                NameGridColumnName = "Name";
                ColumnsGridColumnName = "ColumnsString";
                UniqueGridColumnName = "Unique";
            }
        }

        #endregion

        #region Private

        private void InitializeImages()
        {
            if (ServiceManager.Images == null) return;
            barManager.Images = ServiceManager.Images.ImageList;
			this.biDeleteIndex.ImageIndex = ServiceManager.Images.GetImageIndex(8);

			this.riIndexName.ImageList = ServiceManager.Images.ImageList;
        }

        private void InitializeLocalization()
        {
            this.biDeleteIndex.Caption = DbEditorsRes.DbTableIndexesView_biDeleteIndex_Caption;
        }

        private void gvIndexes_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
        {
            OnFocusedRowChanged(e.RowHandle);
        }

        private void gvIndexes_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The |= keeps any cancel already set, and editors open only in the Name and Unique
            // columns; column options such as AllowEdit can still block them.
            e.Cancel |= (gvIndexes.FocusedColumn.FieldName != NameGridColumnName) && (gvIndexes.FocusedColumn.FieldName != UniqueGridColumnName);
        }

		private void gvIndexes_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			// For boolean columns the new value is written at once, so toggling a check box takes
			// effect without leaving the cell.
			if (e.Column.ColumnType == typeof(bool))
				gvIndexes.SetRowCellValue(e.RowHandle, e.Column, e.Value);
		}

		private void biDeleteIndex_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Deletion uses the focused row's data-source index; UpdatePopupMenuButtons disables
            // the item when that row may not be deleted.
            int rowIndex = gvIndexes.GetDataSourceRowIndex(gvIndexes.FocusedRowHandle);
            IndexesViewModel.DeleteIndex(rowIndex);
        }

        protected void ProcessAddIndex(string indexType, bool? unique = null)
        {
            IndexesViewModel.CreateIndex(indexType, unique);
            // MoveLast focuses the grid's last row once the view model has created the index.
            gvIndexes.MoveLast();
        }

        protected virtual bool AllowShowPopup()
        {
            return true;
        }

        private void popupMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
			e.Cancel = !AllowShowPopup();
            UpdatePopupMenuButtons();
        }

        private void barManager_ShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
        {
			// The button state is refreshed first, so the Enabled check below reflects the current
			// row.
			UpdatePopupMenuButtons();
            // The shortcut is cancelled when popups are disallowed, the item is disabled or
            // hidden, or the control with keyboard focus is not the indexes grid.
            e.Cancel = !AllowShowPopup() || !e.Item.Enabled || (e.Item.Visibility == BarItemVisibility.Never) ||
					   !Equals(Control.FromHandle(UnsafeNativeMethods.GetFocus()), gcIndexes);
        }

        private void riIndexName_IconSelection(object sender, IconSelectionEventArgs e)
        {
			// Cells without grid cell info and non-data rows keep the default icon.
			GridCellInfo cellInfo = e.ViewInfo.Tag as GridCellInfo;
			if (cellInfo == null || !gvIndexes.IsDataRow(cellInfo.RowHandle)) return;
			int dataSourceRowIndex = gvIndexes.GetDataSourceRowIndex(cellInfo.RowHandle);
			DbObjectViewModel viewModel = (DbObjectViewModel)IndexesViewModel.Items[dataSourceRowIndex];
			e.ImageIndex = GetIndexIcon(viewModel.DbObject); 
        }

		private void gvIndexes_GotFocus(object sender, EventArgs e)
		{
			// When the grid regains focus, the focused index is published as the document's
			// selected object again, because focus may have gone to another editor in the
			// meantime.
			if (!gvIndexes.IsDataRow(gvIndexes.FocusedRowHandle)) return;
			var viewModel = (DbObjectViewModel)IndexesViewModel.Items[gvIndexes.GetDataSourceRowIndex(gvIndexes.FocusedRowHandle)];
			ServiceManager.Events.GetEvent<DbObjectDocumentDbObjectSelected>().Publish(viewModel.DbObject);
		}
		#endregion

		#region Component

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.GridControl gcIndexes;
		protected DevExpress.XtraGrid.Views.Grid.GridView gvIndexes;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		protected DevExpress.XtraBars.PopupMenu popupMenu;
		protected DevExpress.XtraBars.BarManager barManager;
		protected DevExpress.XtraBars.BarButtonItem biDeleteIndex;
		private Devart.Shell.Controls.RepositoryItemImageTextEdit riIndexName;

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

		/// <summary>
		/// Required method for Designer support. Do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gcIndexes = new DevExpress.XtraGrid.GridControl();
			this.gvIndexes = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.barManager = new DevExpress.XtraBars.BarManager();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.biDeleteIndex = new DevExpress.XtraBars.BarButtonItem();
			this.riIndexName = new Devart.Shell.Controls.RepositoryItemImageTextEdit();
			this.popupMenu = new DevExpress.XtraBars.PopupMenu();
			((System.ComponentModel.ISupportInitialize)(this.gcIndexes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvIndexes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riIndexName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
			this.SuspendLayout();
			// 
			// gcIndexes
			// 
			this.gcIndexes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcIndexes.Location = new System.Drawing.Point(0, 0);
			this.gcIndexes.MainView = this.gvIndexes;
			this.gcIndexes.Margin = new System.Windows.Forms.Padding(0);
			this.gcIndexes.MenuManager = this.barManager;
			this.gcIndexes.Name = "gcIndexes";
			this.gcIndexes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riIndexName});
			this.gcIndexes.Size = new System.Drawing.Size(347, 217);
			this.gcIndexes.TabIndex = 0;
			this.gcIndexes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvIndexes});
			// 
			// gvIndexes
			// 
			this.gvIndexes.GridControl = this.gcIndexes;
			this.gvIndexes.Name = "gvIndexes";
			this.gvIndexes.OptionsCustomization.AllowFilter = false;
			this.gvIndexes.OptionsCustomization.AllowGroup = false;
			this.gvIndexes.OptionsCustomization.AllowSort = false;
			this.gvIndexes.OptionsDetail.EnableMasterViewMode = false;
			this.gvIndexes.OptionsMenu.EnableColumnMenu = false;
			this.gvIndexes.OptionsMenu.EnableFooterMenu = false;
			this.gvIndexes.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvIndexes.OptionsNavigation.UseTabKey = false;
			this.gvIndexes.OptionsView.ShowGroupPanel = false;
			this.gvIndexes.OptionsView.ShowIndicator = false;
			this.gvIndexes.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvIndexes_ShowingEditor);
			this.gvIndexes.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gvIndexes_FocusedRowObjectChanged);
			this.gvIndexes.GotFocus += new System.EventHandler(this.gvIndexes_GotFocus);
			this.gvIndexes.CellValueChanging += new CellValueChangedEventHandler(gvIndexes_CellValueChanging);
			// 
			// barManager
			// 
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.biDeleteIndex});
			this.barManager.MaxItemId = 1;
            this.barManager.ShortcutItemClick += new ShortcutItemClickEventHandler(barManager_ShortcutItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(347, 0);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 217);
			this.barDockControlBottom.Size = new System.Drawing.Size(347, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 217);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(347, 0);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 217);
			// 
			// biDeleteIndex
			// 
			this.biDeleteIndex.Caption = "&Delete Index";
			this.biDeleteIndex.Enabled = false;
			this.biDeleteIndex.Id = 10;
			this.biDeleteIndex.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control))));
			this.biDeleteIndex.Name = "biDeleteIndex";
			this.biDeleteIndex.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.biDeleteIndex.ItemClick += new ItemClickEventHandler(biDeleteIndex_ItemClick);
			// 
			// riIndexName
			// 
			this.riIndexName.ImageList = null;
			this.riIndexName.Name = "riIndexName";
			this.riIndexName.IconSelection += new IconSelectionEventHandler(riIndexName_IconSelection);
			// 
			// popupMenu
			// 
			this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biDeleteIndex)});
			this.popupMenu.Manager = this.barManager;
			this.popupMenu.Name = "popupMenu";
			this.popupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu_BeforePopup);
			// 
			// DbTableIndexesView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gcIndexes);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "DbTableIndexesView";
			this.Size = new System.Drawing.Size(347, 217);
			((System.ComponentModel.ISupportInitialize)(this.gcIndexes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvIndexes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riIndexName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
