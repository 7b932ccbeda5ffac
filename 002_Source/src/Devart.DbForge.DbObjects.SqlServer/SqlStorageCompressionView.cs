/*
 * Shows a grid of per-partition storage compression settings bound to the view model's Compression
 * list, with the grid's Enabled tied to CompressionEnabled. Only three columns are shown, in fixed
 * order: partition number, compression type and filegroup. Partition number and filegroup are
 * read-only, and compression type is picked from NONE, ROW or PAGE in a combo box that allows no
 * typed text. InitColumns rebuilds the layout after binding, after unbinding and on object change.
 * It finds columns by the names set in InitializePropertyNames, which the constructor runs first.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Devart.DbForge;
using Devart.DbForge.SqlServer;
using Devart.Shell.Common;

using App.Storage;
using PartitionStorage;

namespace Devart.DbForge.DbObjects.SqlServer
{
	public class SqlStorageCompressionView : DbObjectView
	{
		/// <summary>
		/// Field names of the grid columns; they must match property names of the row objects,
		/// because InitColumns indexes Columns by them.
		/// </summary>
		private string nameOfPartitionNumberPropName;
		private string nameOfFilegroupPropName;
		private string nameOfCompressionTypePropName;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.GridControl gcPartitionsCompression;
		private DevExpress.XtraGrid.Views.Grid.GridView gvPartitionsCompression;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCompressionType;

		// Methods

		public SqlStorageCompressionView()
		{
			this.InitializeComponent();
			this.InitializePropertyNames();

			// With text editing disabled on this editor, these are the only values a user can
			// choose.
			this.riCompressionType.Items.AddRange(new string[] { "NONE", "ROW", "PAGE" });
		}

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new StorageViewModel();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void gvPartitionsCompression_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			// Pushes each value into the row while the editor is still open, so a combo pick
			// reaches the bound row at once rather than when the editor closes.
			this.gvPartitionsCompression.SetRowCellValue(e.RowHandle, e.Column, e.Value);
		}

		private void gvPartitionsCompression_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Using |= keeps a cancel set earlier; partition number and filegroup cells never open
			// an editor.
			e.Cancel |= this.gvPartitionsCompression.FocusedColumn.FieldName == this.PartitionNumberPropName || this.gvPartitionsCompression.FocusedColumn.FieldName == this.FilegroupPropName;
		}

		private void InitializeComponent()
		{
			this.gcPartitionsCompression = new DevExpress.XtraGrid.GridControl();
			this.gvPartitionsCompression = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.riCompressionType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			((System.ComponentModel.ISupportInitialize)(this.gcPartitionsCompression)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPartitionsCompression)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCompressionType)).BeginInit();
			base.SuspendLayout();
			// 
			// gcPartitionsCompression
			// 
			this.gcPartitionsCompression.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcPartitionsCompression.Location = new System.Drawing.Point(0, 0);
			this.gcPartitionsCompression.MainView = this.gvPartitionsCompression;
			this.gcPartitionsCompression.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
			this.gcPartitionsCompression.Name = "gcPartitionsCompression";
			this.gcPartitionsCompression.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
			this.gcPartitionsCompression.RepositoryItems.AddRange(new RepositoryItem[] { this.riCompressionType });
			this.gcPartitionsCompression.Size = new System.Drawing.Size(498, 260);
			this.gcPartitionsCompression.TabIndex = 1;
			this.gcPartitionsCompression.ViewCollection.AddRange(new BaseView[] { this.gvPartitionsCompression });
			// 
			// gvPartitionsCompression
			// 
			this.gvPartitionsCompression.GridControl = this.gcPartitionsCompression;
			this.gvPartitionsCompression.Name = "gvPartitionsCompression";
			this.gvPartitionsCompression.OptionsCustomization.AllowFilter = false;
			this.gvPartitionsCompression.OptionsCustomization.AllowGroup = false;
			this.gvPartitionsCompression.OptionsCustomization.AllowQuickHideColumns = false;
			this.gvPartitionsCompression.OptionsCustomization.AllowSort = false;
			this.gvPartitionsCompression.OptionsMenu.EnableColumnMenu = false;
			this.gvPartitionsCompression.OptionsMenu.EnableFooterMenu = false;
			this.gvPartitionsCompression.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvPartitionsCompression.OptionsNavigation.UseTabKey = false;
			this.gvPartitionsCompression.OptionsView.ShowGroupPanel = false;
			this.gvPartitionsCompression.OptionsView.ShowIndicator = false;
			this.gvPartitionsCompression.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvPartitionsCompression_ShowingEditor);
			this.gvPartitionsCompression.CellValueChanging += new CellValueChangedEventHandler(this.gvPartitionsCompression_CellValueChanging);
			// 
			// riCompressionType
			// 
			this.riCompressionType.AutoHeight = false;
			this.riCompressionType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.riCompressionType.Name = "riCompressionType";
			this.riCompressionType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// SqlStorageCompressionView
			// 
			base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.gcPartitionsCompression);
			base.Name = "SqlStorageCompressionView";
			base.Size = new System.Drawing.Size(498, 260);
			((System.ComponentModel.ISupportInitialize)(this.gcPartitionsCompression)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPartitionsCompression)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCompressionType)).EndInit();
			base.ResumeLayout(false);
		}

		protected override void InitializeBinding()
		{
			base.InitializeBinding();
			this.gcPartitionsCompression.DataSource = this.ViewModel.Compression;
			BindingHelper.Bind(this.gcPartitionsCompression, "Enabled", this.ViewModel, "CompressionEnabled", DataSourceUpdateMode.OnPropertyChanged);
			this.InitColumns();
		}

		protected override void RemoveBinding()
		{
			base.RemoveBinding();
			// An empty list of the same row type replaces the data, so the grid still has that
			// type's columns for InitColumns to find by name.
			this.gcPartitionsCompression.DataSource = new List<PartitionStorageViewModel>();
			this.InitColumns();
		}

		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			this.InitColumns();
		}

		private void InitColumns()
		{
			foreach (GridColumn column in this.gvPartitionsCompression.Columns)
			{
				// Resetting width and minimum to 10 first lets the best-fit width shrink a column
				// that an earlier call made wider; for example, a column left at MinWidth 120
				// whose content now needs 60 ends at 60.
				column.Width = column.MinWidth = 10;
				column.MinWidth = column.Width = column.GetBestWidth();
				// Every column is hidden, then only the three named columns are shown again at
				// positions 0, 1 and 2.
				column.VisibleIndex = -1;
			}
			this.gvPartitionsCompression.Columns[this.PartitionNumberPropName].VisibleIndex = 0;
			this.gvPartitionsCompression.Columns[this.CompressionTypePropName].VisibleIndex = 1;
			this.gvPartitionsCompression.Columns[this.FilegroupPropName].VisibleIndex = 2;
			// Equal minimum and maximum fix these two columns at their best-fit width; no maximum
			// is set here for the filegroup column.
			this.gvPartitionsCompression.Columns[this.PartitionNumberPropName].MaxWidth = this.gvPartitionsCompression.Columns[this.PartitionNumberPropName].MinWidth;
			this.gvPartitionsCompression.Columns[this.CompressionTypePropName].MaxWidth = this.gvPartitionsCompression.Columns[this.CompressionTypePropName].MinWidth;
			this.gvPartitionsCompression.Columns[this.CompressionTypePropName].ColumnEdit = this.riCompressionType;
			this.gvPartitionsCompression.Columns[this.PartitionNumberPropName].Caption = SqlObjectEditorsSR.SqlStorageCompressionViewPartitionNumber;
			this.gvPartitionsCompression.Columns[this.CompressionTypePropName].Caption = SqlObjectEditorsSR.SqlStorageCompressionViewCompressionType;
			this.gvPartitionsCompression.Columns[this.FilegroupPropName].Caption = SqlObjectEditorsSR.SqlStorageCompressionViewFilegroup;
		}

		private void InitializePropertyNames()
		{
			PartitionStorageViewModel partitionInfo = new PartitionStorageViewModel();
			try
			{
				this.PartitionNumberPropName = "PartitionNumber";
				this.FilegroupPropName = "Filegroup";
				this.CompressionTypePropName = "CompressionType";
			}
			finally
			{
				ObjectExtensions.TryDispose(partitionInfo);
			}
		}

		private new StorageViewModel ViewModel
		{
			get
			{
				return (StorageViewModel)base.ViewModel;
			}
		}

		private string PartitionNumberPropName
		{
			get
			{
				return this.nameOfPartitionNumberPropName;
			}
			set
			{
				this.nameOfPartitionNumberPropName = value;
			}
		}
		private string FilegroupPropName
		{
			get
			{
				return this.nameOfFilegroupPropName;
			}
			set
			{
				this.nameOfFilegroupPropName = value;
			}
		}
		private string CompressionTypePropName
		{
			get
			{
				return this.nameOfCompressionTypePropName;
			}
			set
			{
				this.nameOfCompressionTypePropName = value;
			}
		}
	}
}
