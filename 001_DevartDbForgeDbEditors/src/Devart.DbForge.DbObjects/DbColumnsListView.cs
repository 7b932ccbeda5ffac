/*
 * Shows a bound list of rows in a DevExpress grid with a toolbar, a context menu and keyboard
 * shortcuts that remove the focused row or move it up or down. Subclasses customise it through
 * virtual hooks: which moves and deletions are allowed, which cells are editable, new-row setup,
 * combo popup handling and the column captions. The constructor builds the controls, localises
 * them and then lets the subclass fill ColumnCaptions. Binding and object changes toggle the
 * new-item row and reapply the captions. Focus and row-count events refresh the toolbar buttons,
 * and the context menu items are refreshed each time the menu opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Devart.Common;
using Devart.Shell;
using Devart.Shell.Controls;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Devart.Ole;

namespace Devart.DbForge.DbObjects
{
	public class DbColumnsListView : DbObjectView
	{
		#region Private columns properties

		/// <summary>
		/// Maps a grid column FieldName to the caption UpdateGrid gives that column; it is created
		/// in the constructor just before InitializeColumnCaptions runs.
		/// </summary>
		Dictionary<string, string> fColumnCaptions;

		#endregion

		#region Protected columns properties

		/// <summary>
		/// The setter is private, so subclasses add entries to the existing dictionary in
		/// InitializeColumnCaptions rather than replace it.
		/// </summary>
		protected Dictionary<string, string> ColumnCaptions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return fColumnCaptions; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set { fColumnCaptions = value; }
		}

		#endregion

		#region Protected methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void InitializePropertyNames() { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void InitializeColumnCaptions() { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual bool AllowMoveRow(int rowHandle, int newIndex)
		{
			// newIndex is a data-source index and must fall in 0..count-1. With 3 rows, moving
			// index 2 down targets 3 and is refused, and moving index 0 up targets -1 and is
			// refused.
			return gridView.IsDataRow(rowHandle) && newIndex >= 0 && gridView.DataControllerCore.ListSourceRowCount > 0
				&& newIndex < gridView.DataControllerCore.ListSourceRowCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual bool AllowDeleteRow(int rowHandle)
		{
			// Only real data rows can be deleted; the new-item row and invalid handles return
			// false.
			return gridView.IsDataRow(rowHandle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual bool IsCellEditable(GridColumn column, int rowHandle)
		{
			// Default lets every cell be edited. gridView_ShowingEditor uses this to block
			// editors, and gridViewRowCellStyle uses it to grey out the cell text.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void DeleteRowInternal(int rowHandle)
		{
			gridView.DeleteRow(rowHandle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void InitNewRow(object sender, InitNewRowEventArgs e)
		{ }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void PostEditor()
		{
			// Pushes the active editor's value into the cell, then commits the row to the data
			// source, so a combo choice takes effect immediately.
			gridView.PostEditor();
			gridView.UpdateCurrentRow();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void MoveRow(int rowHandle, int newIndex)
		{
			// Reordering works only when the data source is an IBindingList; otherwise the call
			// does nothing.
			IBindingList list = gridView.DataSource as IBindingList;
			if (list != null)
			{
				int oldIndex = gridView.GetDataSourceRowIndex(rowHandle);
				object rowObject = list[oldIndex];
				// Removing and then inserting at the adjacent index gives the swap. For [A,B,C],
				// moving B (1) to 2 gives [A,C] and then [A,C,B].
				list.RemoveAt(oldIndex);
				list.Insert(newIndex, rowObject);
				// Focus follows the moved row, so repeated move commands keep acting on the same
				// item.
				gridView.FocusedRowHandle = gridView.GetRowHandle(newIndex);
			}
		}

        /// <summary>
        /// Hook for the riColumn combo's QueryPopUp; setting e.Cancel in an override stops the
        /// dropdown from opening.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnColumnQueryPopup(object sender, CancelEventArgs e)
        {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void UpdateGrid()
		{
			// Only columns whose FieldName has an entry are renamed; all other columns keep their
			// current caption.
			foreach (GridColumn column in gridView.Columns)
			{
				if (ColumnCaptions.ContainsKey(column.FieldName))
				{
					column.Caption = ColumnCaptions[column.FieldName];
				}
			}
		}

		#endregion

		#region Protected methods overrides

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			// Shows the new-item row only while a data source is bound, then reapplies the
			// captions.
			UpdateNewItemRowVisibility(true);
			UpdateGrid();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void RemoveBinding()
		{
			base.RemoveBinding();
			// Hides the new-item row so no row can be added while nothing is bound.
			UpdateNewItemRowVisibility(false);
			UpdateGrid();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			UpdateGrid();
		}

		#endregion

		#region Protected events

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void UpdateNewItemRowVisibility(bool show)
		{
            gridView.OptionsView.NewItemRowPosition = show ? NewItemRowPosition.Bottom : NewItemRowPosition.None;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnRowCountChanged()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnbtRemoveClick(object sender, ItemClickEventArgs e)
		{
			OnDeleteRowClick();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnbtMoveUpClick(object sender, ItemClickEventArgs e)
		{
			OnMoveRowUpClick();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnbtMoveDownClick(object sender, ItemClickEventArgs e)
		{
			OnMoveRowDownClick();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void gridViewFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			OnGridSelectionChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void gridViewRowCountChanged(object sender, EventArgs e)
		{
            // A change in row count can change whether the focused row can still move or be
            // deleted, so the buttons are recomputed.
            OnGridSelectionChanged();
            OnRowCountChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnInitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
			InitNewRow(sender, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
		{
			OnGridSelectionChanged();
			// Button states are refreshed first so that e.Item.Enabled is current. The shortcut is
			// then cancelled if the item is disabled or if any control other than gridControl
			// holds Windows focus.
			e.Cancel = !e.Item.Enabled || Control.FromHandle(UnsafeNativeMethods.GetFocus()) != gridControl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void gridViewRowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
			// The designer paints cells with their default appearance.
			if (gridControl.IsDesignMode)
				return;

			// The new-item row and editable data cells keep their normal colour; every other cell
			// is drawn in the skin's disabled text colour.
			if (gridView.IsNewItemRow(e.RowHandle) || (gridView.IsDataRow(e.RowHandle) && IsCellEditable(e.Column, e.RowHandle)))
				return;
			e.Appearance.ForeColor = ServiceManager.VisualStyle.GetColor(SkinColors.TextDisabledColorID);
		}

		#endregion

		#region Win Forms boilerplate
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbColumnsListView()
		{
			// The virtual Initialize* hooks run here, before any derived constructor body.
			// InitializePropertyNames runs before ColumnCaptions exists, so it must not use that
			// dictionary.
			InitializeComponent();
			InitializeControlsLocalization();
			InitializePropertyNames();
			InitializeImageList();
			InitializeLocalization();
			ColumnCaptions = new Dictionary<string, string>();
			InitializeColumnCaptions();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.toolBar = new DevExpress.XtraBars.Bar();
			this.btRemove = new DevExpress.XtraBars.BarButtonItem();
			this.btMoveUp = new DevExpress.XtraBars.BarButtonItem();
			this.btMoveDown = new DevExpress.XtraBars.BarButtonItem();
			this.bma_SdBarAndDockingController = new Devart.Shell.Controls.StyledBarAndDockingController(this.components);
			this.Bm_Dock_Top = new DevExpress.XtraBars.BarDockControl();
			this.Bm_Dock_Bottom = new DevExpress.XtraBars.BarDockControl();
			this.Bm_Dock_Left = new DevExpress.XtraBars.BarDockControl();
			this.Bm_Dock_Right = new DevExpress.XtraBars.BarDockControl();
			this.miMoveUp = new DevExpress.XtraBars.BarButtonItem();
			this.miMoveDown = new DevExpress.XtraBars.BarButtonItem();
			this.miDelete = new DevExpress.XtraBars.BarButtonItem();
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.riColumn = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.pnColumns = new System.Windows.Forms.Panel();
			this.lbCaption = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bma_SdBarAndDockingController)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riColumn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
			this.pnColumns.SuspendLayout();
			this.SuspendLayout();
			// 
			// barManager
			// 
			this.barManager.AllowCustomization = false;
			this.barManager.AllowQuickCustomization = false;
			this.barManager.AllowShowToolbarsPopup = false;
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
			this.barManager.Controller = this.bma_SdBarAndDockingController;
			this.barManager.DockControls.Add(this.Bm_Dock_Top);
			this.barManager.DockControls.Add(this.Bm_Dock_Bottom);
			this.barManager.DockControls.Add(this.Bm_Dock_Left);
			this.barManager.DockControls.Add(this.Bm_Dock_Right);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.miMoveUp,
            this.miMoveDown,
            this.miDelete,
            this.btRemove,
            this.btMoveUp,
            this.btMoveDown});
			this.barManager.MaxItemId = 10;
			this.barManager.ShortcutItemClick += new DevExpress.XtraBars.ShortcutItemClickEventHandler(this.OnShortcutItemClick);
			// 
			// toolBar
			// 
			this.toolBar.BarName = "toolBar";
			this.toolBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
			this.toolBar.DockCol = 0;
			this.toolBar.DockRow = 0;
			this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.btMoveUp),
            new DevExpress.XtraBars.LinkPersistInfo(this.btMoveDown)});
			this.toolBar.OptionsBar.AllowQuickCustomization = false;
			this.toolBar.OptionsBar.DisableClose = true;
			this.toolBar.OptionsBar.DisableCustomization = true;
			this.toolBar.OptionsBar.DrawDragBorder = false;
			this.toolBar.OptionsBar.UseWholeRow = true;
			this.toolBar.Text = "toolBar";
			// 
			// btRemove
			// 
			this.btRemove.Caption = "Remove";
			this.btRemove.Enabled = false;
			this.btRemove.Hint = "Remove column";
			this.btRemove.Id = 1;
			this.btRemove.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete));
			this.btRemove.Name = "btRemove";
			this.btRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.btRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnbtRemoveClick);
			// 
			// btMoveUp
			// 
			this.btMoveUp.Caption = "Move up";
			this.btMoveUp.Enabled = false;
			this.btMoveUp.Hint = "Move column up";
			this.btMoveUp.Id = 2;
			this.btMoveUp.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up));
			this.btMoveUp.Name = "btMoveUp";
			this.btMoveUp.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.btMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnbtMoveUpClick);
			// 
			// btMoveDown
			// 
			this.btMoveDown.Caption = "Move down";
			this.btMoveDown.Enabled = false;
			this.btMoveDown.Hint = "Move column down";
			this.btMoveDown.Id = 3;
			this.btMoveDown.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down));
			this.btMoveDown.Name = "btMoveDown";
			this.btMoveDown.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.btMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnbtMoveDownClick);
			// 
			// bma_SdBarAndDockingController
			// 
			this.bma_SdBarAndDockingController.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
			this.bma_SdBarAndDockingController.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
			// 
			// Bm_Dock_Top
			// 
			this.Bm_Dock_Top.CausesValidation = false;
			this.Bm_Dock_Top.Dock = System.Windows.Forms.DockStyle.Top;
			this.Bm_Dock_Top.Location = new System.Drawing.Point(0, 0);
			this.Bm_Dock_Top.Size = new System.Drawing.Size(365, 26);
			// 
			// Bm_Dock_Bottom
			// 
			this.Bm_Dock_Bottom.CausesValidation = false;
			this.Bm_Dock_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Bm_Dock_Bottom.Location = new System.Drawing.Point(0, 211);
			this.Bm_Dock_Bottom.Size = new System.Drawing.Size(365, 0);
			// 
			// Bm_Dock_Left
			// 
			this.Bm_Dock_Left.CausesValidation = false;
			this.Bm_Dock_Left.Dock = System.Windows.Forms.DockStyle.Left;
			this.Bm_Dock_Left.Location = new System.Drawing.Point(0, 0);
			this.Bm_Dock_Left.Size = new System.Drawing.Size(0, 211);
			// 
			// Bm_Dock_Right
			// 
			this.Bm_Dock_Right.CausesValidation = false;
			this.Bm_Dock_Right.Dock = System.Windows.Forms.DockStyle.Right;
			this.Bm_Dock_Right.Location = new System.Drawing.Point(365, 0);
			this.Bm_Dock_Right.Size = new System.Drawing.Size(0, 211);
			// 
			// miMoveUp
			// 
			this.miMoveUp.Id = 7;
			this.miMoveUp.Name = "miMoveUp";
			// 
			// miMoveDown
			// 
			this.miMoveDown.Id = 8;
			this.miMoveDown.Name = "miMoveDown";
			// 
			// miDelete
			// 
			this.miDelete.Id = 9;
			this.miDelete.Name = "miDelete";
			// 
			// gridControl
			// 
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.Location = new System.Drawing.Point(0, 26);
			this.gridControl.MainView = this.gridView;
			this.gridControl.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.gridControl.Name = "gridControl";
			this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riColumn});
			this.gridControl.Size = new System.Drawing.Size(365, 185);
			this.gridControl.TabIndex = 1;
			this.gridControl.UseDisabledStatePainter=false;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			// 
			// gridView
			// 
			this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridView.GridControl = this.gridControl;
			this.gridView.Name = "gridView";
			this.gridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
			this.gridView.OptionsCustomization.AllowColumnMoving = false;
			this.gridView.OptionsCustomization.AllowFilter = false;
			this.gridView.OptionsCustomization.AllowGroup = false;
			this.gridView.OptionsCustomization.AllowSort = false;
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsMenu.EnableFooterMenu = false;
			this.gridView.OptionsNavigation.UseTabKey = false;
			this.gridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewRowCellStyle);
			this.gridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
			this.gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView_ShowingEditor);
			this.gridView.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.OnInitNewRow);
			this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewFocusedRowChanged);
			this.gridView.RowCountChanged += new System.EventHandler(this.gridViewRowCountChanged);
			// 
			// riColumn
			// 
			this.riColumn.AutoHeight = false;
			this.riColumn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riColumn.Name = "riColumn";
			this.riColumn.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.riColumn.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.riColumn_QueryPopUp);
			this.riColumn.EditValueChanged += new System.EventHandler(this.riColumn_EditValueChanged);
			// 
			// popupMenu
			// 
			this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.miMoveUp),
            new DevExpress.XtraBars.LinkPersistInfo(this.miMoveDown),
            new DevExpress.XtraBars.LinkPersistInfo(this.miDelete)});
			this.popupMenu.Manager = this.barManager;
			this.popupMenu.Name = "popupMenu";
			// 
			// pnColumns
			// 
			this.pnColumns.Controls.Add(this.gridControl);
			this.pnColumns.Controls.Add(this.Bm_Dock_Top);
			this.pnColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnColumns.Location = new System.Drawing.Point(0, 0);
			this.pnColumns.Name = "pnColumns";
			this.pnColumns.Size = new System.Drawing.Size(365, 211);
			this.pnColumns.TabIndex = 2;
			// 
			// lbCaption
			// 
			this.lbCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lbCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbCaption.Location = new System.Drawing.Point(0, 0);
			this.lbCaption.Name = "lbCaption";
			this.lbCaption.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
			this.lbCaption.Size = new System.Drawing.Size(0, 19);
			this.lbCaption.TabIndex = 1;
			// 
			// DbColumnsListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.lbCaption);
			this.Controls.Add(this.pnColumns);
			this.Controls.Add(this.Bm_Dock_Left);
			this.Controls.Add(this.Bm_Dock_Right);
			this.Controls.Add(this.Bm_Dock_Bottom);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "DbColumnsListView";
			this.Size = new System.Drawing.Size(365, 211);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bma_SdBarAndDockingController)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riColumn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
			this.pnColumns.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        private DevExpress.XtraBars.Bar toolBar;
        private StyledBarAndDockingController bma_SdBarAndDockingController;
        private DevExpress.XtraBars.BarDockControl Bm_Dock_Top;
        private DevExpress.XtraBars.BarDockControl Bm_Dock_Bottom;
        private DevExpress.XtraBars.BarDockControl Bm_Dock_Left;
        private DevExpress.XtraBars.BarDockControl Bm_Dock_Right;
		/// <summary>
		/// These controls are protected so subclasses can bind, configure and extend the grid, the
		/// caption label and the combo editor.
		/// </summary>
		protected System.Windows.Forms.Panel pnColumns;
		protected LabelControl lbCaption;
		protected GridControl gridControl;
		protected DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private DevExpress.XtraBars.BarButtonItem btRemove;
		private DevExpress.XtraBars.BarButtonItem btMoveUp;
		private DevExpress.XtraBars.BarButtonItem btMoveDown;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.PopupMenu popupMenu;
		private BarButtonItem miMoveUp;
		private BarButtonItem miMoveDown;
		private BarButtonItem miDelete;
		protected RepositoryItemComboBox riColumn;
		private System.ComponentModel.IContainer components;

		#endregion

		#region imageList

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeImageList()
		{
			// Without an image service the toolbar buttons keep their captions but get no glyphs.
			if (ServiceManager.Images == null)
				return;

			barManager.Images = ServiceManager.Images.ImageList;
			btRemove.ImageIndex = ServiceManager.Images.GetImageIndex(ImageIndices.Remove);
			btMoveUp.ImageIndex = ServiceManager.Images.GetImageIndex(ImageIndices.MoveUp);
			btMoveDown.ImageIndex = ServiceManager.Images.GetImageIndex(ImageIndices.MoveDown);
		}

		#endregion

		#region Controls Initialization and localization

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeControlsLocalization()
		{
			// Replaces the designer's literal captions and hints with resource strings.
			this.toolBar.Text = Devart.DbForge.DbEditorsRes.DbColumnsListView_toolBar_Text;
			this.btRemove.Caption = Devart.DbForge.DbEditorsRes.DbColumnsListView_btRemove_Caption;
			this.btRemove.Hint = Devart.DbForge.DbEditorsRes.DbColumnsListView_btRemove_Hint;
			this.btMoveUp.Caption = Devart.DbForge.DbEditorsRes.DbColumnsListView_btMoveUp_Caption;
			this.btMoveUp.Hint = Devart.DbForge.DbEditorsRes.DbColumnsListView_btMoveUp_Hint;
			this.btMoveDown.Caption = Devart.DbForge.DbEditorsRes.DbColumnsListView_btMoveDown_Caption;
			this.btMoveDown.Hint = Devart.DbForge.DbEditorsRes.DbColumnsListView_btMoveDown_Hint;
		}
		#endregion

		#region Popup Menu

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeLocalization()
		{
			// Without an image service the context menu is never attached, and its items get no
			// captions or click handlers.
			if (ServiceManager.Images == null)
				return;
			barManager.SetPopupContextMenu(gridControl, popupMenu);

			barManager.Images = ServiceManager.Images.ImageList;

			miMoveUp.Caption = CommonServicesSR.MoveUpColumnCmdText;
			miMoveUp.ImageIndex = ServiceManager.Images.GetImageIndex(ImageIndices.MoveUp);
			// The menu items reuse the toolbar shortcuts. The barManager's ShortcutItemClick
			// handler then decides whether a shortcut runs.
			miMoveUp.ItemShortcut = btMoveUp.ItemShortcut;

			miMoveDown.Caption = CommonServicesSR.MoveDownColumnCmdText;
			miMoveDown.ImageIndex = ServiceManager.Images.GetImageIndex(ImageIndices.MoveDown);
			miMoveDown.ItemShortcut = btMoveDown.ItemShortcut;

			miDelete.Caption = CommonServicesSR.DeleteColumnCmdText;
			miDelete.ImageIndex = ServiceManager.Images.GetImageIndex(ImageIndices.DeleteColumn);
			miDelete.ItemShortcut = btRemove.ItemShortcut;

			// The menu items route to the same handlers as the toolbar buttons, so both paths go
			// through the same Allow* checks.
			miMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnbtMoveUpClick);
			miMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnbtMoveDownClick);
			miDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnbtRemoveClick);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanMoveUp(int row)
		{
			// Move up targets the row's data-source index minus one. AllowMoveRow decides whether
			// that index is in range.
			return gridView.IsDataRow(row) && AllowMoveRow(row, gridView.GetDataSourceRowIndex(row) - 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanMoveDown(int row)
		{
			return gridView.IsDataRow(row) && AllowMoveRow(row, gridView.GetDataSourceRowIndex(row) + 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanDelete(int row)
		{
			// Checks IsDataRow itself, so an override of AllowDeleteRow that drops that test still
			// cannot allow deleting a non-data row.
			return gridView.IsDataRow(row) && AllowDeleteRow(row);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMoveRowUpClick()
		{
			// When the new-item row is focused, AllowMoveRow refuses the move because it is not a
			// data row.
			int curIndex = gridView.GetFocusedDataSourceRowIndex() - 1;
			if (AllowMoveRow(gridView.FocusedRowHandle, curIndex))
			{
				MoveRow(gridView.FocusedRowHandle, curIndex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMoveRowDownClick()
		{
			int curIndex = gridView.GetFocusedDataSourceRowIndex() + 1;
			if (AllowMoveRow(gridView.FocusedRowHandle, curIndex))
			{
				MoveRow(gridView.FocusedRowHandle, curIndex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DeleteRow(int rowHandle)
		{
			DeleteRowInternal(rowHandle);
			// If the deletion leaves focus on the new-item row and rows remain, focus moves to the
			// last data row. With 3 rows, deleting index 2 leaves 2 rows and focuses index 1.
			if (gridView.IsNewItemRow(gridView.FocusedRowHandle) && gridView.DataControllerCore.ListSourceRowCount > 0)
			{
				gridView.FocusedRowHandle = gridView.GetRowHandle(gridView.DataControllerCore.ListSourceRowCount - 1);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDeleteRowClick()
		{
			// Closes any open editor first, so the pending edit is closed before the row
			// disappears.
			gridView.CloseEditor();
			if (AllowDeleteRow(gridView.FocusedRowHandle))
			{
				DeleteRow(gridView.FocusedRowHandle);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnGridSelectionChanged()
		{
			// The Remove button uses AllowDeleteRow directly, while the move buttons also require
			// a data row through CanMoveUp and CanMoveDown.
			btMoveUp.Enabled = CanMoveUp(gridView.FocusedRowHandle);
			btMoveDown.Enabled = CanMoveDown(gridView.FocusedRowHandle);
			btRemove.Enabled = AllowDeleteRow(gridView.FocusedRowHandle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void gridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			// Prevents an in-place editor from opening on cells the subclass marks read-only.
			e.Cancel = !IsCellEditable(gridView.FocusedColumn, gridView.FocusedRowHandle);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void riColumn_EditValueChanged(object sender, EventArgs e)
		{
			PostEditor();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void riColumn_QueryPopUp(object sender, CancelEventArgs e)
		{
			OnColumnQueryPopup(sender, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			// Focus events do not update the menu items, so their enabled state is computed here
			// each time the menu opens.
			miMoveUp.Enabled = CanMoveUp(gridView.FocusedRowHandle);
			miMoveDown.Enabled = CanMoveDown(gridView.FocusedRowHandle);
			miDelete.Enabled = AllowDeleteRow(gridView.FocusedRowHandle);
		}
		#endregion
	}
}
