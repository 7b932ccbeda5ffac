/*
 * Shows a SQL Server table column in a property grid, adding identity, collation and XML rows to
 * the generic column view. The constructor first builds the repository editors, then assigns the
 * row-name strings and the category name. Only after that does it register captions, editors and
 * images keyed by those names. Editability and visibility of rows are decided on each query from
 * the current view-model state. Each combo list is rebuilt from the view model whenever it pops
 * up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using ColumnViewModels;

namespace SqlColumnViewEditors
{
	internal class SqlColumnView : DbColumnView
	{
		public SqlColumnView()
			: base()
		{
			// Must run before InitializeRowEditors, because it creates the repository items that
			// method registers; otherwise null editors would be stored.
			InitializeComponent();
			// Must precede the caption, editor and image setup, because those use these names as
			// keys, which are null until assigned here.
			InitializeColumnDispNames();
			InitializeCategoryNames();
			InitializeRowCaptions();
			InitializeRowEditors();
			InitializeRowImages();
		}

		protected override DbObjectViewModel CreateViewModelInstance()
		{
			return new SqlColumnViewModel();
		}

		protected override List<String> GetRowsToDisplay()
		{
			return new List<String>
			{
				ColumnNameGridRowName,
				ColumnUniqueGridRowName,
                ColumnIsPrimaryGridRowName,
				ColumnDataTypeNameGridRowName,
                XmlSchemaCollection,
                XmlRestriction,
                ColumnLengthGridRowName,
				ColumnPrecisionGridRowName,
				ColumnScaleGridRowName,
                Identity,
                IdentitySeed,
                IdentityIncrement,
                NotForReplication,
				ColumnComputedGridRowName,
				ColumnPersistedGridRowName,
				ColumnComputeExpressionGridRowName,
				ColumnNotNullGridRowName,
                Collation,
                ColumnDefaultValueGridRowName,
				ColumnCommentGridRowName
			};
		}

		/// <summary>
		/// Starts from the base result and only narrows it with &amp;=, so a row the base disables
		/// stays disabled. Example: IdentitySeed on a non-identity column gives true from the base,
		/// then false from IsIdentityColumn, so the result is false.
		/// </summary>
		protected override bool IsRowEditable(string rowName)
		{
			bool res = base.IsRowEditable(rowName);

			if (rowName == Identity)
			{
				res &= QueryViewModel().CanBeIdentity();
			}

			// Seed, increment and not-for-replication only make sense once the column is an
			// identity column.
			if (rowName == IdentitySeed || rowName == IdentityIncrement || rowName == NotForReplication)
			{
				res &= QueryViewModel().IsIdentityColumn();
			}

            if (rowName == Collation)
            {
                res &= QueryViewModel().CanHaveCollation();
            }

		    // The restriction row becomes editable only after an XML schema collection has been
		    // chosen.
		    if (rowName == XmlRestriction)
		    {
                res &= QueryViewModel().HasXmlSchemaCollection();
		    }

			return res;
		}

        /// <summary>
        /// Only the two XML rows get an extra condition; every other row keeps the base visibility.
        /// </summary>
        protected override bool IsRowVisible(string rowName)
        {
            var result = base.IsRowVisible(rowName);

			if(rowName == XmlSchemaCollection || rowName == XmlRestriction)
            {
                result &= QueryViewModel().IsXmlType();
            }

            return result;
        }

		private void InitializeColumnDispNames()
		{
	        Identity = "Identity";
	        IdentitySeed = "IdentitySeed";
	        IdentityIncrement = "IdentityIncrement";
	        NotForReplication = "NotForReplication";
	        Collation = "Collation";
	        XmlSchemaCollection = "XmlSchemaCollection";
	        XmlRestriction = "XmlRestriction";
	    }

		private void InitializeCategoryNames()
		{
			// The prefix keeps the category key distinct from the Identity row key, which is the
			// same "Identity" text, so the two caption entries don't clash.
			IdentityCategory = CategoryRowPrefix + "Identity";
		}

		private void InitializeRowCaptions()
        {
            RowCaptions.Add(IdentityCategory, SqlObjectEditorsSR.SqlColumnViewCategoryIdentity);
            RowCaptions.Add(Identity, SqlObjectEditorsSR.SqlColumnViewIdentity);
            RowCaptions.Add(IdentitySeed, SqlObjectEditorsSR.SqlColumnViewIdentitySeed);
            RowCaptions.Add(IdentityIncrement, SqlObjectEditorsSR.SqlColumnViewIdentityIncrement);
            RowCaptions.Add(NotForReplication, SqlObjectEditorsSR.SqlObjectNotForReplication);
            RowCaptions.Add(Collation, SqlObjectEditorsSR.SqlColumnViewCollation);
            RowCaptions.Add(XmlSchemaCollection, SqlObjectEditorsSR.SqlColumnViewXmlSchemaCollection);
            RowCaptions.Add(XmlRestriction, SqlObjectEditorsSR.SqlColumnViewXmlRestriction);
            // Indexer assignment rather than Add, so the comment row's existing caption is
            // replaced instead of added as a second entry.
            RowCaptions[ColumnCommentGridRowName] = SqlObjectEditorsSR.SqlObjectDescription;

		}

        private void InitializeRowEditors()
        {
	        RowEditors.Add(IdentitySeed, riIdentitySeedSpin);
	        RowEditors.Add(IdentityIncrement, riIdentityIncrementSpin);
	        RowEditors.Add(Collation, riCollationCombo);
	        RowEditors.Add(ColumnDefaultValueGridRowName, riDefaultValueCombo);
	        RowEditors.Add(XmlSchemaCollection, riXmlSchemaCollectionCombo);
	        RowEditors.Add(XmlRestriction, riXmlRestrictionCombo);
        }

		private void InitializeRowImages()
        {
	        RowImages.Add(IdentityCategory, 2435);
        }

		/// <summary>
		/// Clearing before AddRange rebuilds the list on each popup, so it reflects the current
		/// view model and never accumulates duplicates.
		/// </summary>
		private void OnDefaultValueComboQueryPopUp(object sender, CancelEventArgs e)
		{
			ComboBoxEdit comboEdit = (ComboBoxEdit)sender;
			comboEdit.Properties.Items.Clear();
			comboEdit.Properties.Items.AddRange(QueryViewModel().GetDefaultNames().ToArray());
		}

        private void OnXmlRestrictionComboQueryPopUp(object sender, CancelEventArgs e)
        {
            ComboBoxEdit comboEdit = (ComboBoxEdit)sender;
            comboEdit.Properties.Items.Clear();
            // The options come from a static method, so this list does not depend on the current
            // column.
            comboEdit.Properties.Items.AddRange(SqlColumnViewModel.GetXmlRestrictionOptions());
        }


        private void OnCollationComboQueryPopUp(object sender, CancelEventArgs e)
        {
            ComboBoxEdit comboEdit = (ComboBoxEdit)sender;
            comboEdit.Properties.Items.Clear();
            comboEdit.Properties.Items.AddRange(QueryViewModel().GetCollationNames());
        }

        private void OnXmlSchemaCollectionComboQueryPopUp(object sender, CancelEventArgs e)
        {
            ComboBoxEdit comboEdit = (ComboBoxEdit)sender;
            comboEdit.Properties.Items.Clear();
            comboEdit.Properties.Items.AddRange(QueryViewModel().GetXmlSchemaCollectionNames());
        }

		/// <summary>
		/// The cast throws if ViewModel is not a SqlColumnViewModel; it relies on
		/// CreateViewModelInstance returning that type.
		/// </summary>
		private SqlColumnViewModel QueryViewModel()
		{
			return (SqlColumnViewModel)ViewModel;
		}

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
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riDefaultValueCombo;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCollationCombo;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riXmlSchemaCollectionCombo;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riXmlRestrictionCombo;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riIdentityIncrementSpin;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riIdentitySeedSpin;
		
		/// <summary>
		/// Each combo hooks its QueryPopUp to a handler that fills its items. The collation and
		/// both XML combos use DisableTextEditor, so values come only from their lists, while the
		/// default-value combo still accepts typed text. Both spin editors use MinValue 1 and an
		/// integer mask.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.riDefaultValueCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riCollationCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riXmlSchemaCollectionCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riXmlRestrictionCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riIdentityIncrementSpin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riIdentitySeedSpin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.riDefaultValueCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCollationCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riXmlSchemaCollectionCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riXmlRestrictionCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIdentityIncrementSpin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIdentitySeedSpin)).BeginInit();
            this.SuspendLayout();
            // 
            // riDefaultValueCombo
            // 
            this.riDefaultValueCombo.AutoHeight = false;
            this.riDefaultValueCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riDefaultValueCombo.Name = "riDefaultValueCombo";
            this.riDefaultValueCombo.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.OnDefaultValueComboQueryPopUp);
            // 
            // riCollationCombo
            // 
            this.riCollationCombo.AutoHeight = false;
            this.riCollationCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCollationCombo.DropDownRows = 30;
            this.riCollationCombo.Name = "riCollationCombo";
            this.riCollationCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.riCollationCombo.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.OnCollationComboQueryPopUp);
            // 
            // riXmlSchemaCollectionCombo
            // 
            this.riXmlSchemaCollectionCombo.AutoHeight = false;
            this.riXmlSchemaCollectionCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riXmlSchemaCollectionCombo.Name = "riXmlSchemaCollectionCombo";
            this.riXmlSchemaCollectionCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.riXmlSchemaCollectionCombo.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.OnXmlSchemaCollectionComboQueryPopUp);
            // 
            // riXmlRestrictionCombo
            // 
            this.riXmlRestrictionCombo.AutoHeight = false;
            this.riXmlRestrictionCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riXmlRestrictionCombo.Name = "riXmlRestrictionCombo";
            this.riXmlRestrictionCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.riXmlRestrictionCombo.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.OnXmlRestrictionComboQueryPopUp);
            // 
            // riIdentityIncrementSpin
            // 
            this.riIdentityIncrementSpin.AutoHeight = false;
            this.riIdentityIncrementSpin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
            this.riIdentityIncrementSpin.Mask.EditMask = "N00";
            this.riIdentityIncrementSpin.Mask.UseMaskAsDisplayFormat = true;
            this.riIdentityIncrementSpin.MaxValue = new decimal(new int[] {
            -1,
            2147483647,
            0,
            0});
            this.riIdentityIncrementSpin.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.riIdentityIncrementSpin.Name = "riIdentityIncrementSpin";
            // 
            // riIdentitySeedSpin
            // 
            this.riIdentitySeedSpin.AutoHeight = false;
            this.riIdentitySeedSpin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
            this.riIdentitySeedSpin.Mask.EditMask = "N00";
            this.riIdentitySeedSpin.Mask.UseMaskAsDisplayFormat = true;
            this.riIdentitySeedSpin.MaxValue = new decimal(new int[] {
            -1,
            2147483647,
            0,
            0});
            this.riIdentitySeedSpin.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.riIdentitySeedSpin.Name = "riIdentitySeedSpin";
            // 
            // SqlColumnView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SqlColumnView";
            ((System.ComponentModel.ISupportInitialize)(this.riDefaultValueCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCollationCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riXmlSchemaCollectionCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riXmlRestrictionCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIdentityIncrementSpin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIdentitySeedSpin)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region * Names Of Display Rows *********************************************************
        /// <summary>
        /// Each row-name property is assigned once in InitializeColumnDispNames; the private setter
        /// keeps subclasses from changing a key after captions and editors are registered under it.
        /// </summary>
        protected String Identity
        {
	        get;
	        private set;
        }

        protected String IdentitySeed
        {
	        get;
	        private set;
        }

        protected String IdentityIncrement
        {
	        get;
	        private set;
        }

        protected String NotForReplication
        {
	        get;
	        private set;
        }

        protected String Collation
        {
	        get;
	        private set;
        }

        protected String XmlSchemaCollection
        {
	        get;
	        private set;
        }

        protected String XmlRestriction
        {
	        get;
	        private set;
        }

        /// <summary>
        /// Holds the prefixed key used for both the category caption and its image.
        /// </summary>
        protected String IdentityCategory
        {
	        get;
	        private set;
        }
        #endregion
    }
}
