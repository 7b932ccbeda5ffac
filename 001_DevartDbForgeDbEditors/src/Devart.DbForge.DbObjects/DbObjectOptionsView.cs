/*
 * Shows a view model's properties in a property grid, keeping only the properties a subclass names
 * and laying their rows out by name. Binding makes the view model the grid's selected object, and
 * OnOptionsChanged then walks every category and its editor rows to apply captions, editors,
 * images, visibility and enabled state. The same pass runs again on unbinding and after every
 * view-model property change, so row state follows the data. The property list is trimmed before
 * the grid builds its rows, so a property missing from GetRowsToDisplay gets no row at all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using Devart.Shell;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.ViewInfo;
using DevExpress.XtraEditors;
using System.Data;
using DevExpress.XtraEditors.Repository;

namespace Devart.DbForge.DbObjects
{
	public class DbObjectOptionsView : DbObjectView
	{
		/// <summary>
		/// Editors, captions and image ids, keyed by row name; SetRowsAppearance renames editor
		/// rows to their field name, so for those rows the keys are property names.
		/// </summary>
		protected Dictionary<string, RepositoryItem> RowEditors { get; private set; }
		protected Dictionary<string, string> RowCaptions { get; private set; }
		protected Dictionary<string, int> RowImages { get; private set; }
		/// <summary>
		/// The name the grid gives a fresh CategoryRow, read in InitializeCategoryRowPrefix.
		/// </summary>
		protected string CategoryRowPrefix { get; private set; }

		public DbObjectOptionsView()
		{
			InitializeComponent();
			RowCaptions = new Dictionary<string, string>();
			RowEditors = new Dictionary<string, RepositoryItem>();
			RowImages = new Dictionary<string, int>();
			SubscribeGridEvents();
			InitializeCategoryRowPrefix();
			gcOptions.ImageList = Devart.Shell.ServiceManager.Images == null ? null : Devart.Shell.ServiceManager.Images.ImageList;
		}

		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			gcOptions.SelectedObject = ViewModel;
			// Must follow the SelectedObject assignment, because that assignment builds the rows
			// this pass names and configures.
			OnOptionsChanged();
			gcOptions.FocusedRow = gcOptions.GetFirstVisible();
		}

		protected override void RemoveBinding()
		{
			base.RemoveBinding();
			gcOptions.SelectedObject = null;
			OnOptionsChanged();
		}

		/// <summary>
		/// The position of a name in this list sets its row's order; the empty default leaves no
		/// property rows.
		/// </summary>
		protected virtual List<string> GetRowsToDisplay()
		{
			return new List<string>();
		}

		/// <summary>
		/// Hides every row while no object is bound.
		/// </summary>
		protected virtual bool IsRowVisible(string rowName)
		{
			return gcOptions.SelectedObject != null;
		}

		protected virtual bool IsRowEditable(string rowName)
		{
			return true;
		}

		protected override void OnViewModelPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnViewModelPropertyChanged(e);
			gcOptions.Refresh();
			OnOptionsChanged();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (gcOptions == null || gcOptions.SelectedObject == null)
				return;
			gcOptions.BestFit();
		}

		/// <summary>
		/// True for editors whose value changes without typing: a check box, or a combo box whose
		/// text box is hidden so a value can only be picked from the list.
		/// </summary>
		private bool ActiveEditorLooselyChanged()
		{
			if (gcOptions.ActiveEditor is ComboBoxEdit)
				return ((ComboBoxEdit)gcOptions.ActiveEditor).Properties.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			return gcOptions.ActiveEditor is CheckEdit;
		}

		private void SubscribeGridEvents()
		{
			gcOptions.CustomPropertyDescriptors += gcOptions_CustomPropertyDescriptors;
			gcOptions.CellValueChanging += gcOptions_CellValueChanging;
			gcOptions.CustomDrawRowValueCell += OnCustomDrawRowValueCell;
		}

		private void InitializeCategoryRowPrefix()
		{
			CategoryRow temporaryRow = new CategoryRow();
			gcOptions.Rows.Add(temporaryRow);
			CategoryRowPrefix = temporaryRow.Name;
			gcOptions.Rows.Remove(temporaryRow);
		}

		private void gcOptions_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
            // For such editors the new value is written to the cell at once, while the edit is
            // still open.
            if (ActiveEditorLooselyChanged())
                gcOptions.SetCellValue(e.Row, e.RecordIndex, e.Value);
		}

		/// <summary>
		/// Draws the value cell disabled when the row's Enabled flag, set from IsRowEditable, is
		/// off.
		/// </summary>
		private void OnCustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
		{
			PGridEditorRow row = e.Row as PGridEditorRow;
			if (row == null) return;

			RowValueInfo valueInfo = gcOptions.ViewInfo.GetRowValueInfo(e.Row, e.RecordIndex, e.CellIndex);
			valueInfo.Item.Enabled = row.Enabled;
		}

		private void OnOptionsChanged()
		{
			// A category is shown only if at least one child row is visible; a category whose two
			// rows are both hidden stays hidden.
			foreach (CategoryRow category in gcOptions.Rows)
			{
				category.Visible = false;
				SetRowsAppearance(category);

				foreach (PGridEditorRow row in category.ChildRows)
				{
					SetRowsAppearance(row);
					row.Visible = IsRowVisible(row.Properties.FieldName);
					row.Enabled = IsRowEditable(row.Properties.FieldName);
					category.Visible |= row.Visible;
				}
			}
			gcOptions.BestFit();
		}

		private void SetRowsAppearance(BaseRow row)
		{
			// Category rows keep the name the grid gave them; editor rows take their property name
			// so the lookups below match.
			if (!gcOptions.IsCategoryRow(row))
				row.Name = row.Properties.FieldName;

			if (RowCaptions.Keys.Contains(row.Name))
				row.Properties.Caption = RowCaptions[row.Name];

			// A mapped editor always replaces the current one; otherwise an editor is created only
			// when the row has none, so later passes keep the one created first.
			if (RowEditors.ContainsKey(row.Name))
				row.Properties.RowEdit = RowEditors[row.Name];
			else if (row.Properties.RowEdit == null)
				row.Properties.RowEdit = CreateRowEditor(row);

			if (RowImages.Keys.Contains(row.Name))
				row.Properties.ImageIndex = Devart.Shell.ServiceManager.Images.GetImageIndex(RowImages[row.Name]);
		}

		private RepositoryItem CreateRowEditor(BaseRow row)
		{
			if (gcOptions.IsCategoryRow(row))
				return null;

			string editorName = string.Format("autocreatedEditorFor_{0}", row.Name);

			// Only bool properties get a created editor, a caption-less check box aligned to the
			// near side; other types return null and keep the grid's default.
			if (row.Properties.RowType == typeof(bool))
			{
				RepositoryItemCheckEdit checkEditor = new RepositoryItemCheckEdit {Name = editorName, Caption = string.Empty};
				checkEditor.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
				return checkEditor;
			}
			return null;
		}

		#region vgrid events

		private void gcOptions_CustomPropertyDescriptors(object sender, CustomPropertyDescriptorsEventArgs e)
		{
			List<string> rowsToDisplay = GetRowsToDisplay();
			// With a list of B then A and properties A, B and C, C is dropped and the rows come
			// out as B, then A.
			PropertyDescriptor[] sortedProperties = e.Properties.Cast<PropertyDescriptor>().Where(descriptor => rowsToDisplay.Contains(descriptor.Name)).OrderBy(
				descriptor => rowsToDisplay.IndexOf(descriptor.Name)).ToArray();
			e.Properties = new PropertyDescriptorCollection(sortedProperties);
		}

		private void gcOptions_RowChanged(object sender, RowChangedEventArgs e)
		{
			// Refits widths after a row expands so the rows it reveals fit.
			if (e.ChangeType == RowChangeTypeEnum.Expanded && e.Row.Expanded)
				gcOptions.BestFit();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code

		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.gcOptions = new DevExpress.XtraVerticalGrid.PropertyGridControl();
			((System.ComponentModel.ISupportInitialize)(this.gcOptions)).BeginInit();
			this.SuspendLayout();
			this.gcOptions.Appearance.ModifiedRecordValue.Options.UseFont = true;
			this.gcOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcOptions.Location = new System.Drawing.Point(0, 0);
			this.gcOptions.Name = "gcOptions";
			this.gcOptions.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
			this.gcOptions.OptionsBehavior.ResizeHeaderPanel = false;
			this.gcOptions.OptionsBehavior.ResizeRowHeaders = false;
			this.gcOptions.OptionsBehavior.ResizeRowValues = false;
			this.gcOptions.OptionsBehavior.UseTabKey = false;
			this.gcOptions.OptionsView.FixRowHeaderPanelWidth = true;
			this.gcOptions.RecordWidth = 147;
			this.gcOptions.RowHeaderWidth = 53;
			this.gcOptions.Size = new System.Drawing.Size(380, 844);
			this.gcOptions.TabIndex = 0;
			this.gcOptions.RowChanged += new DevExpress.XtraVerticalGrid.Events.RowChangedEventHandler(this.gcOptions_RowChanged);
			// 
			// DbObjectOptionsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gcOptions);
			this.Name = "DbObjectOptionsView";
			this.Size = new System.Drawing.Size(380, 844);
			((System.ComponentModel.ISupportInitialize)(this.gcOptions)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		protected DevExpress.XtraVerticalGrid.PropertyGridControl gcOptions;

	}
}
