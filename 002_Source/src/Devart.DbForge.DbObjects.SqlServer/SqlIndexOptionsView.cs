/*
 * Builds a property-grid view of SQL Server index options. It names the option rows and four
 * category rows, gives each a localized caption, and attaches numeric spin editors to the MaxDop
 * and fill-factor rows. The constructor runs these steps in a fixed order, because each step uses
 * strings or editors made by an earlier one. MaxDop is the one row returned for display, and it is
 * editable only when the base view allows it and the index view model reports a supported server
 * version.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using SqlIndexViewModels;

namespace Devart.DbForge.DbObjects.SqlServer
{
	public class SqlIndexOptionsView : DbObjectOptionsView
	{
		/// <summary>
		/// These name fields are set once by InitializePropertyNames and then act as row keys.
		/// Their properties have private setters, so subclasses can read the keys but not replace
		/// them.
		/// </summary>
		private string autoRecomputeStatisticsPropertyName;

		private string ignoreDuplicateValuesPropertyName;

		private string allowPageLocksPropertyName;

		private string allowRowLocksPropertyName;

		private string allowOnlineDmlProcessingPropertyName;

		private string maximumDegreeOfParallelismPropertyName;

		private string fillFactorPropertyName;

		private string padIndexPropertyName;

		private string sortInTempDbPropertyName;

		/// <summary>
		/// Category row keys are built from the base CategoryRowPrefix, which keeps them apart from
		/// the plain property-row keys such as "FillFactor".
		/// </summary>
		private string generalCategoryGridRowName;

		private string locksCategoryGridRowName;

		private string storageCategoryGridRowName;

		private string operationCategoryGridRowName;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The spin editors are created in InitializeComponent and registered as row editors in
		/// InitializeRowEditors.
		/// </summary>
		private RepositoryItemSpinEdit riMaxDop;

		private RepositoryItemSpinEdit riFillFactor;

		protected string AutoRecomputeStatisticsPropertyName
		{
			get
			{
				return autoRecomputeStatisticsPropertyName;
			}
			private set
			{
				autoRecomputeStatisticsPropertyName = value;
			}
		}

		protected string IgnoreDuplicateValuesPropertyName
		{
			get
			{
				return ignoreDuplicateValuesPropertyName;
			}
			private set
			{
				ignoreDuplicateValuesPropertyName = value;
			}
		}

		protected string AllowPageLocksPropertyName
		{
			get
			{
				return allowPageLocksPropertyName;
			}
			private set
			{
				allowPageLocksPropertyName = value;
			}
		}

		protected string AllowRowLocksPropertyName
		{
			get
			{
				return allowRowLocksPropertyName;
			}
			private set
			{
				allowRowLocksPropertyName = value;
			}
		}

		protected string AllowOnlineDmlProcessingPropertyName
		{
			get
			{
				return allowOnlineDmlProcessingPropertyName;
			}
			private set
			{
				allowOnlineDmlProcessingPropertyName = value;
			}
		}

		protected string MaximumDegreeOfParallelismPropertyName
		{
			get
			{
				return maximumDegreeOfParallelismPropertyName;
			}
			private set
			{
				maximumDegreeOfParallelismPropertyName = value;
			}
		}

		protected string FillFactorPropertyName
		{
			get
			{
				return fillFactorPropertyName;
			}
			private set
			{
				fillFactorPropertyName = value;
			}
		}

		protected string PadIndexPropertyName
		{
			get
			{
				return padIndexPropertyName;
			}
			private set
			{
				padIndexPropertyName = value;
			}
		}

		protected string SortInTempDbPropertyName
		{
			get
			{
				return sortInTempDbPropertyName;
			}
			private set
			{
				sortInTempDbPropertyName = value;
			}
		}

		protected string GeneralCategoryGridRowName
		{
			get
			{
				return generalCategoryGridRowName;
			}
			private set
			{
				generalCategoryGridRowName = value;
			}
		}

		protected string LocksCategoryGridRowName
		{
			get
			{
				return locksCategoryGridRowName;
			}
			private set
			{
				locksCategoryGridRowName = value;
			}
		}

		protected string StorageCategoryGridRowName
		{
			get
			{
				return storageCategoryGridRowName;
			}
			private set
			{
				storageCategoryGridRowName = value;
			}
		}

		protected string OperationCategoryGridRowName
		{
			get
			{
				return operationCategoryGridRowName;
			}
			private set
			{
				operationCategoryGridRowName = value;
			}
		}

		/// <summary>
		/// InitializeComponent must run first, because it creates riMaxDop and riFillFactor;
		/// otherwise InitializeRowEditors would register null editors. Property and category names
		/// come before captions and editors, because both of those steps use the names as keys.
		/// </summary>
		public SqlIndexOptionsView()
		{
			InitializeComponent();
			InitializePropertyNames();
			InitializeCategoryRowNames();
			InitializeRowCaptions();
			InitializeRowEditors();
		}

		/// <summary>
		/// The cast holds for models made by CreateViewModelInstance below. A base ViewModel of any
		/// other type throws InvalidCastException here.
		/// </summary>
		private SqlIndexViewModel GetIndexViewModel()
		{
			return (SqlIndexViewModel)base.ViewModel;
		}

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new SqlIndexViewModel();
		}

		/// <summary>
		/// The list holds just the MaxDop row key, so that row is the one this view names for
		/// display.
		/// </summary>
		protected override List<string> GetRowsToDisplay()
		{
			return new List<string> { MaximumDegreeOfParallelismPropertyName };
		}

		/// <summary>
		/// The base rule applies to every row. For the MaxDop row the result is further ANDed with
		/// the server-version check, so a row the base marks read-only stays read-only even on a
		/// supported server.
		/// </summary>
		protected override bool IsRowEditable(string rowName)
		{
			bool c = base.IsRowEditable(rowName);
			if (rowName == MaximumDegreeOfParallelismPropertyName)
			{
				c &= GetIndexViewModel().IsServerVersionSupported();
			}
			return c;
		}

		/// <summary>
		/// The assigned strings are the row keys used by captions, editors and the MaxDop checks.
		/// Changing one here changes which row those lookups reach.
		/// </summary>
		private void InitializePropertyNames()
		{
			SqlIndexViewModel viewModel = new SqlIndexViewModel();
			try
			{
				AutoRecomputeStatisticsPropertyName = "AutoRecomputeStatistics";
				IgnoreDuplicateValuesPropertyName = "IgnoreDuplicateValues";
				AllowPageLocksPropertyName = "AllowPageLocks";
				AllowRowLocksPropertyName = "AllowRowLocks";
				AllowOnlineDmlProcessingPropertyName = "IsOnline";
				MaximumDegreeOfParallelismPropertyName = "MaxDop";
				FillFactorPropertyName = "FillFactor";
				PadIndexPropertyName = "PadIndex";
				SortInTempDbPropertyName = "SortInTempDb";
			}
			finally
			{
				viewModel.Dispose();
			}
		}

		/// <summary>
		/// For example, the General category key is CategoryRowPrefix followed by "General".
		/// </summary>
		private void InitializeCategoryRowNames()
		{
			GeneralCategoryGridRowName = base.CategoryRowPrefix + "General";
			LocksCategoryGridRowName = base.CategoryRowPrefix + "Locks";
			StorageCategoryGridRowName = base.CategoryRowPrefix + "Storage";
			OperationCategoryGridRowName = base.CategoryRowPrefix + "Operation";
		}

		/// <summary>
		/// Only MaxDop and fill factor get custom editors, because both take bounded whole numbers.
		/// </summary>
		private void InitializeRowEditors()
		{
			base.RowEditors.Add(MaximumDegreeOfParallelismPropertyName, riMaxDop);
			base.RowEditors.Add(FillFactorPropertyName, riFillFactor);
		}

		/// <summary>
		/// Category rows and option rows share one caption collection. This works because the
		/// category keys carry the prefix set in InitializeCategoryRowNames.
		/// </summary>
		private void InitializeRowCaptions()
		{
			base.RowCaptions.Add(GeneralCategoryGridRowName, MsSqlSR.IndexOption_CategoryGeneral);
			base.RowCaptions.Add(LocksCategoryGridRowName, MsSqlSR.IndexOption_CategoryLocks);
			base.RowCaptions.Add(StorageCategoryGridRowName, MsSqlSR.IndexOption_CategoryStorage);
			base.RowCaptions.Add(OperationCategoryGridRowName, MsSqlSR.IndexOption_CategoryOperation);
			base.RowCaptions.Add(AutoRecomputeStatisticsPropertyName, MsSqlSR.IndexOption_AutoRecomputeStatistics);
			base.RowCaptions.Add(IgnoreDuplicateValuesPropertyName, MsSqlSR.IndexOption_IgnoreDuplicateValues);
			base.RowCaptions.Add(AllowPageLocksPropertyName, MsSqlSR.IndexOption_AllowPageLocks);
			base.RowCaptions.Add(AllowRowLocksPropertyName, MsSqlSR.IndexOption_AllowRowLocks);
			base.RowCaptions.Add(AllowOnlineDmlProcessingPropertyName, MsSqlSR.IndexOption_IsOnline);
			base.RowCaptions.Add(MaximumDegreeOfParallelismPropertyName, MsSqlSR.IndexOption_MaxDop);
			base.RowCaptions.Add(FillFactorPropertyName, MsSqlSR.IndexOption_FillFactor);
			base.RowCaptions.Add(PadIndexPropertyName, MsSqlSR.IndexOption_PadIndex);
			base.RowCaptions.Add(SortInTempDbPropertyName, MsSqlSR.IndexOption_SortInTempDb);
		}

		/// <summary>
		/// The base Dispose runs after the component container has been released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// MaxDop takes whole numbers up to 64 through a regex mask and has a combo button. Fill
		/// factor takes whole numbers from 0 to 100 in steps of 1.
		/// </summary>
		private void InitializeComponent()
		{
			riMaxDop = new RepositoryItemSpinEdit();
			riFillFactor = new RepositoryItemSpinEdit();
			((System.ComponentModel.ISupportInitialize)riMaxDop).BeginInit();
			SuspendLayout();
			riMaxDop.Buttons.AddRange(new EditorButton[1]
			{
				new EditorButton(ButtonPredefines.Combo)
			});
			riMaxDop.IsFloatValue = false;
			riMaxDop.Mask.EditMask = "[0-9]|([1-5][0-9])|([1-6][0-4])";
			riMaxDop.Mask.MaskType = MaskType.RegEx;
			riMaxDop.MaxValue = new decimal(new int[4]
			{
				64,
				0,
				0,
				0
			});
			riMaxDop.Name = "riMaxDop";
			riFillFactor.MinValue = decimal.Zero;
			riFillFactor.IsFloatValue = false;
			riFillFactor.Increment = decimal.One;
			riFillFactor.MaxValue = new decimal(100);
			riFillFactor.Mask.MaskType = MaskType.RegEx;
			riFillFactor.EditMask = "[0-9]|([1-9][0-9])|100";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Name = "SqlIndexOptionsView";
			base.Size = new System.Drawing.Size(384, 783);
			((System.ComponentModel.ISupportInitialize)riMaxDop).EndInit();
			ResumeLayout(false);
		}
	}
}
