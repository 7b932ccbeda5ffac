/*
 * Supplies the spatial-index part of the index options property grid, built on
 * SqlIndexOptionsView. The constructor creates the repository editors, sets the property-name
 * strings that key each row, then registers category captions, row captions and row editors under
 * those keys. When binding starts, the two combo editors are filled from SpatialIndexViewModel.
 * GetRowsToDisplay chooses which rows appear. IsRowEditable locks the grid-level rows unless the
 * view model reports a grid scheme, and the bounding-box rows unless it reports a geometry scheme.
 */
using System.Collections.Generic;
using Devart.DbForge.SqlServer;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using SpatialIndexView;

namespace Devart.DbForge.DbObjects.SqlServer
{
	public class SqlSpatialIndexOptionsView : SqlIndexOptionsView
	{
		#region Field names

		/// <summary>
		/// Names of the view-model properties that the spatial rows bind to; they stay null until
		/// InitFieldNames runs and then serve as keys for captions, editors and editability checks.
		/// </summary>
		private string CellsPerObjectPropertyName;
		private string TessellationSchemePropertyName;
		private string BoundingBoxXMinPropertyName;
		private string BoundingBoxXMaxPropertyName;
		private string BoundingBoxYMinPropertyName;
		private string BoundingBoxYMaxPropertyName;
		private string GridsLevel1PropertyName;
		private string GridsLevel2PropertyName;
		private string GridsLevel3PropertyName;
		private string GridsLevel4PropertyName;
		/// <summary>
		/// Category rows take their key from CategoryRowPrefix; they get captions but are not in
		/// GetRowsToDisplay.
		/// </summary>
		private string BoundingBoxCategoryRowName;
		private string GeneralCategoryRowName;
		private string GridsCategoryRowName;

		#endregion

		#region Auto-generated fields

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set up in InitializeComponent to accept whole numbers from 1 to 8192 only.
		/// </summary>
		private RepositoryItemSpinEdit riCellsPerObject;
		/// <summary>
		/// One editor is shared by all four bounding-box rows; its range is plus or minus
		/// int.MaxValue, because the last decimal part for MinValue sets the sign bit.
		/// </summary>
		private RepositoryItemSpinEdit riCoord;
		/// <summary>
		/// Both combo editors have text editing disabled, so a value can only be picked from the
		/// list filled in InitializeBinding.
		/// </summary>
		private RepositoryItemComboBox riTessellationScheme;
		private RepositoryItemComboBox riLevel;

		#endregion

		#region Properties

		/// <summary>
		/// Hides the base property with a cast that holds for the SpatialIndexViewModel made in
		/// CreateViewModelInstance; any other view model type would make the cast throw.
		/// </summary>
		private new SpatialIndexViewModel ViewModel
		{
			get { return (SpatialIndexViewModel) base.ViewModel; }
		}

		#endregion

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SqlSpatialIndexOptionsView()
		{
			// Order matters: the editors must exist before InitRowEditors registers them, and the
			// names must be set before captions and editors use them as keys.
			InitializeComponent();
			InitFieldNames();
			InitCategoryNames();
			InitRowCaptions();
			InitRowEditors();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new SpatialIndexViewModel();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			// Clearing first keeps the list from filling twice if binding runs again.
			riTessellationScheme.Items.Clear();
			riTessellationScheme.Items.AddRange(ViewModel.AvailableBoundingBoxTessellation());
			riLevel.Items.Clear();
			riLevel.Items.AddRange(ViewModel.GetGridDensities());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override List<string> GetRowsToDisplay()
		{
			// Base option rows come first, then the spatial groups; category rows are not listed
			// here.
			return new List<string>()
			{
				//general
				AutoRecomputeStatisticsPropertyName, AllowPageLocksPropertyName, AllowRowLocksPropertyName,
				MaximumDegreeOfParallelismPropertyName,
				FillFactorPropertyName, PadIndexPropertyName, SortInTempDbPropertyName,
				//spatial general
				CellsPerObjectPropertyName, TessellationSchemePropertyName,
				//spatial bounding box
				BoundingBoxXMinPropertyName, BoundingBoxYMinPropertyName, BoundingBoxXMaxPropertyName, BoundingBoxYMaxPropertyName,
				//spatial grids
				GridsLevel1PropertyName, GridsLevel2PropertyName, GridsLevel3PropertyName, GridsLevel4PropertyName
			};
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override bool IsRowEditable(string rowName)
		{
			bool result = base.IsRowEditable(rowName);
			// Combining with &= can only narrow the base answer. For example, a Level2 row that
			// the base allows becomes read-only when IsGridScheme returns false, and a row the
			// base forbids never becomes editable.
			if (rowName == GridsLevel1PropertyName || rowName == GridsLevel2PropertyName || rowName == GridsLevel3PropertyName || rowName == GridsLevel4PropertyName)
				result &= ViewModel.IsGridScheme();
			if (rowName == BoundingBoxXMinPropertyName || rowName == BoundingBoxYMinPropertyName || rowName == BoundingBoxXMaxPropertyName || rowName == BoundingBoxYMaxPropertyName)
				result &= ViewModel.IsGeometryScheme();
			return result;
		}

		#region Private members

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitCategoryNames()
		{
			// Each category key is the base prefix followed by a fixed suffix, which keeps
			// category keys apart from property-name keys.
			GeneralCategoryRowName = CategoryRowPrefix + "SpatialGeneral";
			BoundingBoxCategoryRowName = CategoryRowPrefix + "SpatialBoundingBox";
			GridsCategoryRowName = CategoryRowPrefix + "SpatialGrids";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitFieldNames()
		{
			using (SpatialIndexViewModel vm = new SpatialIndexViewModel())
			{
				CellsPerObjectPropertyName = "CellsPerObject";
				TessellationSchemePropertyName = "TessellationScheme";
				BoundingBoxXMinPropertyName = "XMin";
				BoundingBoxXMaxPropertyName = "XMax";
				BoundingBoxYMinPropertyName = "YMin";
				BoundingBoxYMaxPropertyName = "YMax";
				GridsLevel1PropertyName = "Level1";
				GridsLevel2PropertyName = "Level2";
				GridsLevel3PropertyName = "Level3";
				GridsLevel4PropertyName = "Level4";
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitRowEditors()
		{
			// The same repository item is registered under several keys, so changing riCoord or
			// riLevel changes every row that uses it.
			base.RowEditors.Add(CellsPerObjectPropertyName, riCellsPerObject);
			base.RowEditors.Add(TessellationSchemePropertyName, riTessellationScheme);
			base.RowEditors.Add(BoundingBoxXMinPropertyName, riCoord);
			base.RowEditors.Add(BoundingBoxYMinPropertyName, riCoord);
			base.RowEditors.Add(BoundingBoxXMaxPropertyName, riCoord);
			base.RowEditors.Add(BoundingBoxYMaxPropertyName, riCoord);
			base.RowEditors.Add(GridsLevel1PropertyName, riLevel);
			base.RowEditors.Add(GridsLevel2PropertyName, riLevel);
			base.RowEditors.Add(GridsLevel3PropertyName, riLevel);
			base.RowEditors.Add(GridsLevel4PropertyName, riLevel);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitRowCaptions()
		{
			//categories
			base.RowCaptions.Add(GeneralCategoryRowName, MsSqlSR.IndexOption_CategorySpatialGeneral);
			// Captions come from the MsSqlSR resource strings, looked up by the same keys the grid
			// uses for its rows.
			base.RowCaptions.Add(BoundingBoxCategoryRowName, MsSqlSR.IndexOption_CategorySpatialBoundingBox);
			base.RowCaptions.Add(GridsCategoryRowName, MsSqlSR.IndexOption_CategorySpatialGrids);
			//spatial general
			base.RowCaptions.Add(TessellationSchemePropertyName, MsSqlSR.IndexOption_TessellationScheme);
			base.RowCaptions.Add(CellsPerObjectPropertyName, MsSqlSR.IndexOption_CellsPerObject);
			//spatial bounding box
			base.RowCaptions.Add(BoundingBoxXMinPropertyName, MsSqlSR.IndexOption_XMin);
			base.RowCaptions.Add(BoundingBoxYMinPropertyName, MsSqlSR.IndexOption_YMin);
			base.RowCaptions.Add(BoundingBoxXMaxPropertyName, MsSqlSR.IndexOption_XMax);
			base.RowCaptions.Add(BoundingBoxYMaxPropertyName, MsSqlSR.IndexOption_YMax);
			//spatial grids
			base.RowCaptions.Add(GridsLevel1PropertyName, MsSqlSR.IndexOption_Level1);
			base.RowCaptions.Add(GridsLevel2PropertyName, MsSqlSR.IndexOption_Level2);
			base.RowCaptions.Add(GridsLevel3PropertyName, MsSqlSR.IndexOption_Level3);
			base.RowCaptions.Add(GridsLevel4PropertyName, MsSqlSR.IndexOption_Level4);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.riCellsPerObject = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.riCoord = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.riTessellationScheme = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.riLevel = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			((System.ComponentModel.ISupportInitialize)(this.riCellsPerObject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCoord)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riTessellationScheme)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// riCellsPerObject
			// 
			this.riCellsPerObject.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riCellsPerObject.IsFloatValue = false;
			this.riCellsPerObject.Mask.EditMask = "N00";
			this.riCellsPerObject.MaxValue = new decimal(new int[] {
            8192,
            0,
            0,
            0});
			this.riCellsPerObject.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.riCellsPerObject.Name = "riCellsPerObject";
			// 
			// riCoord
			// 
			this.riCoord.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riCoord.MaxValue = new decimal(new int[] {
            int.MaxValue,
            0,
            0,
            0});
			this.riCoord.MinValue = new decimal(new int[] {
            int.MaxValue,
            0,
            0,
            -2147483648});
			this.riCoord.Name = "riCoord";
			// 
			// riTessellationScheme
			// 
			this.riTessellationScheme.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riTessellationScheme.Name = "riTessellationScheme";
			this.riTessellationScheme.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// riLevel
			// 
			this.riLevel.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riLevel.Name = "riLevel";
			this.riLevel.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// SqlSpatialIndexOptionsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SqlSpatialIndexOptionsView";
			this.Size = new System.Drawing.Size(379, 783);
			((System.ComponentModel.ISupportInitialize)(this.riCellsPerObject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCoord)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riTessellationScheme)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riLevel)).EndInit();
			this.ResumeLayout(false);

		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-held components when disposing is true, then lets the base view
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion
	}
}
