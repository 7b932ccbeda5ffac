/*
 * Shows index fragmentation statistics as a grid of named rows, each with a caption and a
 * repository editor. The constructor first fixes the row-name strings, then uses them as keys for
 * captions and editors, so that order must be kept. The partition combo box is filled from the
 * SqlIndexViewModel only while the partition list is enabled. It is refilled when binding starts,
 * when the object changes, and when the list is switched on.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Devart.DbForge.SqlServer;
using Devart.DbForge.DbObjects;
using SqlIndexEditor;

namespace IndexFragmentationViews
{
	internal class SqlRelationalIndexFragmentationView : DbObjectOptionsView
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SqlRelationalIndexFragmentationView()
		{
			// Creates the repository items first, because defineRowEdits registers them as
			// editors. The row names must then be set before defineCaptions and defineRowEdits
			// run, since both use those strings as keys and would otherwise get null.
			InitializeComponent();
			defineRowNamesConsts();
			defineHeaders();
			defineCaptions();
			defineRowEdits();
		}

		#region Public methods


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool IsPartitionListEnabled()
		{
			return _showOnlyActParts;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetPartitionListEnabled(bool value)
		{
			// Setting the same value again does nothing, so the combo box is not refilled
			// needlessly.
			if (IsPartitionListEnabled() == value)
				return;

			_showOnlyActParts = value;

			// Turning the list off leaves any items already loaded in the combo box in place.
			if (_showOnlyActParts)
				fillPartitionId();
		}

		#endregion

		#region Protected methods

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected
			override DbObjectViewModel CreateViewModelInstance()
		{
			return new SqlIndexViewModel();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void InitializeBinding()
		{
			// Fills the partition items before the base binding runs, so the combo box already
			// holds its choices when binding starts.
			if (IsPartitionListEnabled())
				fillPartitionId();

			base.InitializeBinding();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnDbObjectChanged()
		{
			// Refills after the base handling, so the partition numbers come from the new object.
			base.OnDbObjectChanged();

			if (IsPartitionListEnabled())
				fillPartitionId();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override List<string> GetRowsToDisplay()
		{
			// Lists the 13 data rows in this order. Header rows come from defineHeaders and are
			// not part of this list.
			List<string> rows = new List<string>();

			rows.Add(PartitionIdRowName);
			rows.Add(SizeRowName);
			rows.Add(LeafLevelRowsCountRowName);
			rows.Add(AverageRowSizeRowName);
			rows.Add(DepthRowName);
			rows.Add(ForwardedRecordsCountRowName);
			rows.Add(GhostRowsCountRowName);
			rows.Add(MaxRowSizeRowName);
			rows.Add(MinRowSizeRowName);
			rows.Add(PagesCountRowName);
			rows.Add(VersionGhostRowsCountRowName);
			rows.Add(PageFullnessRowName);
			rows.Add(TotalFragmentationRowName);


			return rows;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// components is only disposed when it was assigned; InitializeComponent here never
			// assigns it.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Private methods

		private SqlIndexViewModel Model
		{
			// Throws InvalidCastException if ViewModel is not a SqlIndexViewModel.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (SqlIndexViewModel)ViewModel; }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void fillPartitionId()
		{
			// Clears the items first so repeated calls do not duplicate entries. If
			// GetPartitionNumbers returns null, the combo box is left empty.
			riPartitionIdCombobox.Items.Clear();

			if (Model.GetPartitionNumbers() != null)
				riPartitionIdCombobox.Items.AddRange(Model.GetPartitionNumbers());
			// Refreshes the grid so the new choices show at once.
			gcOptions.Refresh();
		}

		#region UI code

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void defineRowNamesConsts()
		{
			using (new SqlIndexViewModel())
			{
				// WARNING: added const should be added to GetRowsToDisplay method

				PageFullnessRowName = "PageFullness";
				TotalFragmentationRowName = "TotalFragmentation";
				AverageRowSizeRowName= "AverageRowSize";
				DepthRowName= "Depth";
				ForwardedRecordsCountRowName= "ForwardedRecordsCount";
				GhostRowsCountRowName = "GhostRowsCount";
				LeafLevelRowsCountRowName= "LeafLevelRowsCount";
				MaxRowSizeRowName= "MaxRowSize";
				MinRowSizeRowName= "MinRowSize";
				PagesCountRowName= "PagesCount";
				SizeRowName= "Size";

				// This row's key is "PartitionNumber", not a name built from the field name.
				PartitionIdRowName= "PartitionNumber";
				VersionGhostRowsCountRowName = "VersionGhostRowsCount";
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void defineHeaders()
		{
			// Both headers share CategoryRowPrefix. For example, the first becomes that prefix
			// followed by "General".
			HeaderGeneral= CategoryRowPrefix + "General";
			HeaderFragmentation= CategoryRowPrefix + "Fragmentation";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void defineCaptions()
		{
			// Each key must match a row name or header set above, or the caption will not match
			// any row.
			RowCaptions.Add(PartitionIdRowName, MsSqlSR.IndexFragmentationOption_PartitionId);
			RowCaptions.Add(HeaderGeneral, MsSqlSR.IndexFragmentationOption_CategoryGeneral);
			RowCaptions.Add(HeaderFragmentation, MsSqlSR.IndexFragmentationOption_CategoryFragmentation);
			RowCaptions.Add(PageFullnessRowName, MsSqlSR.IndexFragmentationOption_PageFullness);
			RowCaptions.Add(TotalFragmentationRowName, MsSqlSR.IndexFragmentationOption_TotalFragmentation);
			RowCaptions.Add(AverageRowSizeRowName, MsSqlSR.IndexFragmentationOption_AverageRowSize);
			RowCaptions.Add(DepthRowName, MsSqlSR.IndexFragmentationOption_Depth);
			RowCaptions.Add(ForwardedRecordsCountRowName, MsSqlSR.IndexFragmentationOption_ForwardedRecordsCount);
			RowCaptions.Add(GhostRowsCountRowName, MsSqlSR.IndexFragmentationOption_GhostRowsCount);
			RowCaptions.Add(LeafLevelRowsCountRowName, MsSqlSR.IndexFragmentationOption_LeafLevelRowsCount);
			RowCaptions.Add(MaxRowSizeRowName, MsSqlSR.IndexFragmentationOption_MaxRowSize);
			RowCaptions.Add(MinRowSizeRowName, MsSqlSR.IndexFragmentationOption_MinRowSize);
			RowCaptions.Add(PagesCountRowName, MsSqlSR.IndexFragmentationOption_PagesCount);
			RowCaptions.Add(SizeRowName, MsSqlSR.IndexFragmentationOption_Size);
			RowCaptions.Add(VersionGhostRowsCountRowName, MsSqlSR.IndexFragmentationOption_VersionGhostRowsCount);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void defineRowEdits()
		{
			// Both rows use the "P2" format, so a value of 0.1234 shows as 12.34 %.
			RowEditors.Add(PageFullnessRowName, riNumeric);
			RowEditors.Add(TotalFragmentationRowName, riNumeric);
			RowEditors.Add(AverageRowSizeRowName, riText);
			RowEditors.Add(DepthRowName, riText);
			RowEditors.Add(ForwardedRecordsCountRowName, riText);
			RowEditors.Add(GhostRowsCountRowName, riText);
			RowEditors.Add(LeafLevelRowsCountRowName, riText);
			RowEditors.Add(MaxRowSizeRowName, riText);
			RowEditors.Add(MinRowSizeRowName, riText);
			RowEditors.Add(PagesCountRowName, riText);

			// The partition row is the only editable editor. Its text box is disabled, so a value
			// can only be picked from the list.
			RowEditors.Add(PartitionIdRowName, riPartitionIdCombobox);
			// The "0.##" format keeps up to two decimals, so 12.5 shows as "12.5" and 3 shows as
			// "3".
			RowEditors.Add(SizeRowName, riMegabytes);
			RowEditors.Add(VersionGhostRowsCountRowName, riText);
		}

		#endregion

		#endregion

		#region Private fields

		/// <summary>
		/// Starts false, so the combo box stays empty until SetPartitionListEnabled(true) is
		/// called.
		/// </summary>
		private bool _showOnlyActParts= false;


		private string DepthRowName;
		private string PageFullnessRowName;
		private string TotalFragmentationRowName;
		private string AverageRowSizeRowName;
		private string ForwardedRecordsCountRowName;
		private string GhostRowsCountRowName;
		private string LeafLevelRowsCountRowName;
		private string MaxRowSizeRowName;
		private string MinRowSizeRowName;
		private string PagesCountRowName;
		private string SizeRowName;

		private string PartitionIdRowName;
		private string VersionGhostRowsCountRowName;

		private string HeaderGeneral;
		private string HeaderFragmentation;
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Each repository item is set up between BeginInit and EndInit, so its property changes
		/// are applied together.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.riNumeric = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.riText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.riPartitionIdCombobox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.riMegabytes = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			((System.ComponentModel.ISupportInitialize)(this.riNumeric)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riPartitionIdCombobox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riMegabytes)).BeginInit();
			this.SuspendLayout();
			// 
			// riMegabytes
			// 
			this.riMegabytes.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.riMegabytes.DisplayFormat.FormatString = "0.##";
			this.riMegabytes.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.riMegabytes.EditFormat.FormatString = "0.##";
			this.riMegabytes.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.riMegabytes.Name = "riMegabytes";
			this.riMegabytes.NullText = "(null)";
			this.riMegabytes.ReadOnly = true;
			// 
			// riNumeric
			// 
			this.riNumeric.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.riNumeric.DisplayFormat.FormatString = "P2";
			this.riNumeric.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.riNumeric.EditFormat.FormatString = "P2";
			this.riNumeric.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.riNumeric.Name = "riNumeric";
			this.riNumeric.NullText = "(null)";
			this.riNumeric.ReadOnly = true;
			// 
			// riText
			// 
			this.riText.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.riText.Name = "riText";
			this.riText.NullText = "(null)";
			this.riText.ReadOnly = true;
			// 
			// riPartitionIdCombobox
			// 
			this.riPartitionIdCombobox.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.riPartitionIdCombobox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riPartitionIdCombobox.Name = "riPartitionIdCombobox";
			this.riPartitionIdCombobox.ReadOnly = false;
			this.riPartitionIdCombobox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// SqlRelationalIndexFragmentationView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "SqlRelationalIndexFragmentationView";
			this.Size = new System.Drawing.Size(286, 506);
			((System.ComponentModel.ISupportInitialize)(this.riNumeric)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riPartitionIdCombobox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riMegabytes)).EndInit();
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;

		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riNumeric;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riText;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riPartitionIdCombobox;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riMegabytes;
		#endregion
	}
}
