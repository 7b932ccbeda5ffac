/*
 * Hosts a WinForms editor panel for a foreign key constraint, with one side for the key's own
 * name, rules and columns and the other for the referenced schema, table and columns. The
 * constructor builds the designer layout, swaps in localized captions and gives the refresh
 * buttons their image and tooltip. InitializeBinding ties every editor to a ForeignKeyViewModel or
 * its name and comment sub-models, with changes pushed as they happen, and hands that model to
 * both column grids. RemoveBinding detaches the grids again. The referenced schema and table
 * drop-downs are filled lazily when they gain focus, and the glyph button forces a fresh fetch.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Interfaces;
using Devart.Shell.Controls;
using Devart.Shell.Plugins;
using Devart.DbForge.DbEditors;
using Devart.DbForge.DbEditors.SqlServer;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjectModels.SqlServer;
using Devart.DbForge.DbObjects.SqlServer;
using ForeignKeys.ViewModels;

namespace ForeignKeyEditors2
{
    /// <summary>
    /// Foreign key view definition.
    /// </summary>
    internal class ForeignKeyView : DbConstraintView
    {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Both rule combos use DisableTextEditor, so their text can only be one of the items from
		/// GetRules that InitializeBinding loads.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit cbDeleteRule;
		private DevExpress.XtraEditors.ComboBoxEdit cbReferencedSchema;
		private DevExpress.XtraEditors.ComboBoxEdit cbReferencedTable;
		/// <summary>
		/// Gets the same ForeignKeyViewModel as ccColumns in InitializeBinding and is cleared in
		/// RemoveBinding.
		/// </summary>
		private Devart.DbForge.DbObjects.DbForeignKeyReferencedColumnsView rcReferencedColumns;
		private DevExpress.XtraEditors.TextEdit edName;
		private Devart.DbForge.DbObjects.DbConstraintColumnsView ccColumns;
		private DevExpress.XtraEditors.ComboBoxEdit cbUpdateRule;
		private Devart.Shell.Controls.MemoPopupEdit edDescription;
		private DevExpress.XtraEditors.CheckEdit chkNotForReplication;
		private DevExpress.XtraLayout.LayoutControl lcMain;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.LayoutControlItem lciColumns;
		private DevExpress.XtraLayout.LayoutControlItem lciName;
		private DevExpress.XtraLayout.LayoutControlItem lciDeleteRule;
		private DevExpress.XtraLayout.LayoutControlItem lciUpdateRule;
		private DevExpress.XtraLayout.LayoutControlItem lciNotForReplication;
		private DevExpress.XtraLayout.LayoutControlItem lciDescription;
		private DevExpress.XtraLayout.LayoutControlItem lciReferencedSchema;
		private DevExpress.XtraLayout.LayoutControlItem lciReferencedTable;
		private DevExpress.XtraLayout.LayoutControlItem lciReferencedColumns;
		private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
		private DevExpress.XtraLayout.LayoutControlGroup lcgReferenced;
		private DevExpress.XtraEditors.CheckEdit chkEnabled;
		private DevExpress.XtraLayout.LayoutControlItem lciEnabled;
		private DevExpress.XtraEditors.CheckEdit chkExistingData;
		private DevExpress.XtraLayout.LayoutControlItem lciExistingData;

        /// <summary>
        /// Initializes a new <see cref="ForeignKeyView"/> instance.
        /// </summary>
        public ForeignKeyView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must follow InitializeComponent, because the layout items and check boxes are null
			// until it runs, and the designer's fixed captions would otherwise replace the
			// localized ones.
			ApplyLocalizedResources();

            // The layout control gets its own BindingContext, so the bindings added in
            // InitializeBinding are kept within it rather than in the parent's context.
            this.lcMain.UseLocalBindingContext = true;
            // The designer gives both referenced combos a Glyph button with a Ctrl+R shortcut, and
            // this sets that button's refresh image; the ButtonClick handlers react only to that
            // kind.
            DbObjectView.SetButtonImage(this.cbReferencedSchema, Resource.ReferenceTableRefresh, null);
            DbObjectView.SetButtonImage(this.cbReferencedTable, Resource.ReferenceTableRefresh, null);
            DbObjectView.SetButtonToolTip(this.cbReferencedSchema, ButtonPredefines.Glyph, ShellSR.RefreshCmdTooltip);
            DbObjectView.SetButtonToolTip(this.cbReferencedTable, ButtonPredefines.Glyph, ShellSR.RefreshCmdTooltip);
        }

        /// <summary>
        /// The ForeignKeyModel property casts ViewModel to this type, so this override and that
        /// cast must stay in step.
        /// </summary>
        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new ForeignKeyViewModel();
        }

        private ForeignKeyViewModel ForeignKeyModel
        {
            // A direct cast: a ViewModel of another type throws InvalidCastException, while null
            // passes through as null.
            get { return (ForeignKeyViewModel)ViewModel; }
        }

        protected override void InitializeBinding()
        {
            // The base bindings are set up first, and the foreign-key-specific ones are then added
            // on top.
            base.InitializeBinding();

            // OnPropertyChanged writes each edit into the model as soon as the control's value
            // changes, not when the control is validated or loses focus.
            BindingHelper.Bind<ComboBoxEdit>(cbReferencedSchema, "Text", ForeignKeyModel, "ReferencedTableSchema",
                  DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.Bind<ComboBoxEdit>(cbReferencedTable, "Text", ForeignKeyModel, "ReferencedTableName",
                DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.Bind<ComboBoxEdit>(cbDeleteRule, "Text", ForeignKeyModel, "DeleteRule",
                DataSourceUpdateMode.OnPropertyChanged);

            // The model decides when a delete rule can be picked; the combo follows
            // DeleteRuleEnabled.
            BindingHelper.Bind<ComboBoxEdit>(cbDeleteRule, "Enabled", ForeignKeyModel, "DeleteRuleEnabled",
                DataSourceUpdateMode.OnPropertyChanged);

            // The list is cleared before it is filled, so running InitializeBinding again does not
            // duplicate the rule items.
            this.cbDeleteRule.Properties.Items.Clear();
            this.cbDeleteRule.Properties.Items.AddRange(ForeignKeyModel.GetRules());

            BindingHelper.Bind<ComboBoxEdit>(cbUpdateRule, "Text", ForeignKeyModel, "UpdateRule",
                DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.Bind<ComboBoxEdit>(cbUpdateRule, "Enabled", ForeignKeyModel, "UpdateRuleEnabled",
                DataSourceUpdateMode.OnPropertyChanged);

            this.cbUpdateRule.Properties.Items.Clear();
            this.cbUpdateRule.Properties.Items.AddRange(ForeignKeyModel.GetRules());

            BindingHelper.Bind<CheckEdit>(chkEnabled, "Checked", ForeignKeyModel, "Enabled",
                DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.Bind<CheckEdit>(chkNotForReplication, "Checked", ForeignKeyModel, "NotForReplication",
                DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.Bind<CheckEdit>(chkExistingData, "Checked", ForeignKeyModel, "CheckExistingData",
                DataSourceUpdateMode.OnPropertyChanged);

            // Whether the existing-data check can be toggled comes from IsCheckExistingDataEnabled
            // and not from the check box itself.
            BindingHelper.Bind<CheckEdit>(chkExistingData, "Enabled", ForeignKeyModel, "IsCheckExistingDataEnabled",
                DataSourceUpdateMode.OnPropertyChanged);

            // Name and description bind to sub-models, NameViewModel and the result of
            // GetCommentModel, rather than to the foreign key model directly.
            BindingHelper.Bind<TextEdit>(edName, "Text", ((ForeignKeyViewModel)ViewModel).NameViewModel, "ObjectName",
                DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.Bind<TextEdit>(edName, "Enabled", ((ForeignKeyViewModel)ViewModel).NameViewModel, "Enabled",
                DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.Bind<MemoPopupEdit>(edDescription, "Text", ((ForeignKeyViewModel)ViewModel).GetCommentModel(), "Comment",
                DataSourceUpdateMode.OnPropertyChanged);

            BindingHelper.Bind<MemoPopupEdit>(edDescription, "Enabled", ((ForeignKeyViewModel)ViewModel).GetCommentModel(), "Enabled",
                DataSourceUpdateMode.OnPropertyChanged);

            // Both column grids share the one foreign key model, so the local and referenced
            // column lists edit the same object.
            ccColumns.ViewModel = (ForeignKeyViewModel)ViewModel;
            rcReferencedColumns.ViewModel = (ForeignKeyViewModel)ViewModel;
        }

        protected override void RemoveBinding()
        {
            base.RemoveBinding();

            // Nulling the grids' model undoes the assignment made at the end of InitializeBinding,
            // after the base bindings are removed.
            ccColumns.ViewModel = null;
            rcReferencedColumns.ViewModel = null;
        }

        /// <summary>
        /// Rebuilds the schema list from the model. Focus entry passes refresh = false and the
        /// glyph button passes true, and the flag is handed through unchanged to
        /// GetAvailableSchemas.
        /// </summary>
        private void FillReferencedSchemas(bool refresh)
        {
            this.cbReferencedSchema.Properties.Items.Clear();
            this.cbReferencedSchema.Properties.Items.AddRange(ForeignKeyModel.GetAvailableSchemas(refresh));
        }

        /// <summary>
        /// Same pattern as FillReferencedSchemas, but for table names; the model call takes no
        /// schema argument here, so any dependence on the chosen schema lies in the model.
        /// </summary>
        private void FillReferencedTables(bool refresh)
        {
            this.cbReferencedTable.Properties.Items.Clear();
            this.cbReferencedTable.Properties.Items.AddRange(ForeignKeyModel.GetAvailableTableNames(refresh));
        }

        private void cbReferencedTable_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // ButtonClick also fires for the Combo drop-down button, and only the Glyph (refresh)
            // button triggers a refetch.
            if (e.Button.Kind == ButtonPredefines.Glyph)
                FillReferencedTables(true);
        }

        private void cbReferencedSchema_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Glyph)
                FillReferencedSchemas(true);
        }

        private void cbReferencedSchema_Enter(object sender, EventArgs e)
        {
            // Runs each time the combo gains focus, so the item list is rebuilt on every visit,
            // without forcing a refresh.
            FillReferencedSchemas(false);
        }

        private void cbReferencedTable_Enter(object sender, EventArgs e)
        {
            FillReferencedTables(false);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit Dispose call (disposing = true),
			// and the base class is disposed in every case.
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.cbUpdateRule = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.chkExistingData = new DevExpress.XtraEditors.CheckEdit();
            this.chkEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.rcReferencedColumns = new Devart.DbForge.DbObjects.DbForeignKeyReferencedColumnsView();
            this.cbReferencedTable = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbReferencedSchema = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ccColumns = new Devart.DbForge.DbObjects.DbConstraintColumnsView();
            this.edDescription = new Devart.Shell.Controls.MemoPopupEdit();
            this.edName = new DevExpress.XtraEditors.TextEdit();
            this.chkNotForReplication = new DevExpress.XtraEditors.CheckEdit();
            this.cbDeleteRule = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciNotForReplication = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDeleteRule = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUpdateRule = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciColumns = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgReferenced = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciReferencedSchema = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciReferencedTable = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciReferencedColumns = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEnabled = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciExistingData = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdateRule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdateRule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkExistingData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExistingData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferencedTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferencedTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferencedSchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferencedSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNotForReplication)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNotForReplication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDeleteRule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDeleteRule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNotForReplication)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDeleteRule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdateRule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgReferenced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReferencedSchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReferencedTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReferencedColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExistingData)).BeginInit();
            this.SuspendLayout();
            // 
            // cbUpdateRule
            // 
            this.cbUpdateRule.Location = new System.Drawing.Point(101, 56);
            this.cbUpdateRule.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.cbUpdateRule.MinimumSize = new System.Drawing.Size(120, 0);
            this.cbUpdateRule.Name = "cbUpdateRule";
            this.cbUpdateRule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbUpdateRule.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbUpdateRule.Size = new System.Drawing.Size(151, 20);
            this.cbUpdateRule.StyleController = this.lcMain;
            this.cbUpdateRule.TabIndex = 15;
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomizationMenu = false;
            this.lcMain.Controls.Add(this.chkExistingData);
            this.lcMain.Controls.Add(this.chkEnabled);
            this.lcMain.Controls.Add(this.rcReferencedColumns);
            this.lcMain.Controls.Add(this.cbUpdateRule);
            this.lcMain.Controls.Add(this.cbReferencedTable);
            this.lcMain.Controls.Add(this.cbReferencedSchema);
            this.lcMain.Controls.Add(this.ccColumns);
            this.lcMain.Controls.Add(this.edDescription);
            this.lcMain.Controls.Add(this.edName);
            this.lcMain.Controls.Add(this.chkNotForReplication);
            this.lcMain.Controls.Add(this.cbDeleteRule);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(718, 255, 1007, 710);
            this.lcMain.Root = this.Root;
            this.lcMain.Size = new System.Drawing.Size(513, 348);
            this.lcMain.TabIndex = 1;
            // 
            // chkExistingData
            // 
            this.chkExistingData.AutoSizeInLayoutControl = true;
            this.chkExistingData.Location = new System.Drawing.Point(187, 329);
            this.chkExistingData.Margin = new System.Windows.Forms.Padding(0);
            this.chkExistingData.Name = "chkExistingData";
            this.chkExistingData.Properties.AutoWidth = true;
            this.chkExistingData.Properties.Caption = "Check E&xisting Data";
            this.chkExistingData.Size = new System.Drawing.Size(117, 19);
            this.chkExistingData.StyleController = this.lcMain;
            this.chkExistingData.TabIndex = 6;
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSizeInLayoutControl = true;
            this.chkEnabled.Location = new System.Drawing.Point(0, 329);
            this.chkEnabled.Margin = new System.Windows.Forms.Padding(0);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Properties.AutoWidth = true;
            this.chkEnabled.Properties.Caption = "Enab&led";
            this.chkEnabled.Size = new System.Drawing.Size(60, 19);
            this.chkEnabled.StyleController = this.lcMain;
            this.chkEnabled.TabIndex = 2;
            // 
            // rcReferencedColumns
            // 
            this.rcReferencedColumns.Location = new System.Drawing.Point(260, 104);
            this.rcReferencedColumns.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.rcReferencedColumns.MinimumSize = new System.Drawing.Size(120, 40);
            this.rcReferencedColumns.Name = "rcReferencedColumns";
            this.rcReferencedColumns.Size = new System.Drawing.Size(253, 217);
            this.rcReferencedColumns.TabIndex = 12;
            // 
            // cbReferencedTable
            // 
            this.cbReferencedTable.Location = new System.Drawing.Point(393, 56);
            this.cbReferencedTable.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.cbReferencedTable.MinimumSize = new System.Drawing.Size(120, 0);
            this.cbReferencedTable.Name = "cbReferencedTable";
            this.cbReferencedTable.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control), serializableAppearanceObject1, "", null, null, true)});
            this.cbReferencedTable.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbReferencedTable.Size = new System.Drawing.Size(120, 20);
            this.cbReferencedTable.StyleController = this.lcMain;
            this.cbReferencedTable.TabIndex = 8;
            this.cbReferencedTable.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbReferencedTable_ButtonClick);
            this.cbReferencedTable.Enter += new System.EventHandler(this.cbReferencedTable_Enter);
            // 
            // cbReferencedSchema
            // 
            this.cbReferencedSchema.Location = new System.Drawing.Point(393, 28);
            this.cbReferencedSchema.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.cbReferencedSchema.MinimumSize = new System.Drawing.Size(120, 0);
            this.cbReferencedSchema.Name = "cbReferencedSchema";
            this.cbReferencedSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control), serializableAppearanceObject2, "", null, null, true)});
            this.cbReferencedSchema.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbReferencedSchema.Size = new System.Drawing.Size(120, 20);
            this.cbReferencedSchema.StyleController = this.lcMain;
            this.cbReferencedSchema.TabIndex = 4;
            this.cbReferencedSchema.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbReferencedSchema_ButtonClick);
            this.cbReferencedSchema.Enter += new System.EventHandler(this.cbReferencedSchema_Enter);
            // 
            // ccColumns
            // 
            this.ccColumns.Location = new System.Drawing.Point(0, 105);
            this.ccColumns.Margin = new System.Windows.Forms.Padding(0, 4, 4, 0);
            this.ccColumns.MinimumSize = new System.Drawing.Size(120, 40);
            this.ccColumns.Name = "ccColumns";
            this.ccColumns.Size = new System.Drawing.Size(252, 216);
            this.ccColumns.TabIndex = 10;
            // 
            // edDescription
            // 
            this.edDescription.Location = new System.Drawing.Point(393, 0);
            this.edDescription.MinimumSize = new System.Drawing.Size(120, 0);
            this.edDescription.Name = "edDescription";
            this.edDescription.Size = new System.Drawing.Size(120, 20);
            this.edDescription.StyleController = this.lcMain;
            this.edDescription.TabIndex = 2;
            // 
            // edName
            // 
            this.edName.Location = new System.Drawing.Point(101, 0);
            this.edName.MinimumSize = new System.Drawing.Size(120, 0);
            this.edName.Name = "edName";
            this.edName.Size = new System.Drawing.Size(151, 20);
            this.edName.StyleController = this.lcMain;
            this.edName.TabIndex = 1;
            // 
            // chkNotForReplication
            // 
            this.chkNotForReplication.AutoSizeInLayoutControl = true;
            this.chkNotForReplication.Location = new System.Drawing.Point(68, 329);
            this.chkNotForReplication.Margin = new System.Windows.Forms.Padding(8, 8, 4, 0);
            this.chkNotForReplication.Name = "chkNotForReplication";
            this.chkNotForReplication.Properties.AutoWidth = true;
            this.chkNotForReplication.Properties.Caption = "Not for Replicati&on";
            this.chkNotForReplication.Size = new System.Drawing.Size(111, 19);
            this.chkNotForReplication.StyleController = this.lcMain;
            this.chkNotForReplication.TabIndex = 16;
            // 
            // cbDeleteRule
            // 
            this.cbDeleteRule.Location = new System.Drawing.Point(101, 28);
            this.cbDeleteRule.Margin = new System.Windows.Forms.Padding(0, 4, 4, 0);
            this.cbDeleteRule.MinimumSize = new System.Drawing.Size(120, 0);
            this.cbDeleteRule.Name = "cbDeleteRule";
            this.cbDeleteRule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDeleteRule.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbDeleteRule.Size = new System.Drawing.Size(151, 20);
            this.cbDeleteRule.StyleController = this.lcMain;
            this.cbDeleteRule.TabIndex = 6;
            // 
            // Root
            // 
            this.Root.CustomizationFormText = "Root";
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciNotForReplication,
            this.lcgMain,
            this.lcgReferenced,
            this.lciEnabled,
            this.lciExistingData});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.OptionsItemText.TextToControlDistance = 4;
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(513, 348);
            this.Root.Text = "Root";
            // 
            // lciNotForReplication
            // 
            this.lciNotForReplication.Control = this.chkNotForReplication;
            this.lciNotForReplication.CustomizationFormText = "lciNotForReplication";
            this.lciNotForReplication.Location = new System.Drawing.Point(60, 321);
            this.lciNotForReplication.Name = "lciNotForReplication";
            this.lciNotForReplication.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 0, 8, 0);
            this.lciNotForReplication.Size = new System.Drawing.Size(119, 27);
            this.lciNotForReplication.Text = "lciNotForReplication";
            this.lciNotForReplication.TextSize = new System.Drawing.Size(0, 0);
            this.lciNotForReplication.TextToControlDistance = 0;
            this.lciNotForReplication.TextVisible = false;
            // 
            // lcgMain
            // 
            this.lcgMain.CustomizationFormText = "lcgMain";
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciName,
            this.lciDeleteRule,
            this.lciUpdateRule,
            this.lciColumns});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgMain.OptionsItemText.TextToControlDistance = 4;
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgMain.Size = new System.Drawing.Size(256, 321);
            this.lcgMain.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgMain.Text = "lcgMain";
            // 
            // lciName
            // 
            this.lciName.Control = this.edName;
            this.lciName.CustomizationFormText = "&Name:";
            this.lciName.Location = new System.Drawing.Point(0, 0);
            this.lciName.Name = "lciName";
            this.lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 0, 0);
            this.lciName.Size = new System.Drawing.Size(256, 20);
            this.lciName.Text = "&Name:";
            this.lciName.TextSize = new System.Drawing.Size(97, 13);
            // 
            // lciDeleteRule
            // 
            this.lciDeleteRule.Control = this.cbDeleteRule;
            this.lciDeleteRule.CustomizationFormText = "Delete &Rule:";
            this.lciDeleteRule.Location = new System.Drawing.Point(0, 20);
            this.lciDeleteRule.Name = "lciDeleteRule";
            this.lciDeleteRule.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 8, 0);
            this.lciDeleteRule.Size = new System.Drawing.Size(256, 28);
            this.lciDeleteRule.Text = "Delete &Rule:";
            this.lciDeleteRule.TextSize = new System.Drawing.Size(97, 13);
            // 
            // lciUpdateRule
            // 
            this.lciUpdateRule.Control = this.cbUpdateRule;
            this.lciUpdateRule.CustomizationFormText = "&Update Rule:";
            this.lciUpdateRule.Location = new System.Drawing.Point(0, 48);
            this.lciUpdateRule.Name = "lciUpdateRule";
            this.lciUpdateRule.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 8, 0);
            this.lciUpdateRule.Size = new System.Drawing.Size(256, 28);
            this.lciUpdateRule.Text = "&Update Rule:";
            this.lciUpdateRule.TextSize = new System.Drawing.Size(97, 13);
            // 
            // lciColumns
            // 
            this.lciColumns.Control = this.ccColumns;
            this.lciColumns.CustomizationFormText = "Constraint &Columns:";
            this.lciColumns.Location = new System.Drawing.Point(0, 76);
            this.lciColumns.Name = "lciColumns";
            this.lciColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 12, 0);
            this.lciColumns.Size = new System.Drawing.Size(256, 245);
            this.lciColumns.Text = "Constraint &Columns:";
            this.lciColumns.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciColumns.TextSize = new System.Drawing.Size(97, 13);
            // 
            // lcgReferenced
            // 
            this.lcgReferenced.CustomizationFormText = "lcgReferenced";
            this.lcgReferenced.GroupBordersVisible = false;
            this.lcgReferenced.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDescription,
            this.lciReferencedSchema,
            this.lciReferencedTable,
            this.lciReferencedColumns});
            this.lcgReferenced.Location = new System.Drawing.Point(256, 0);
            this.lcgReferenced.Name = "lcgReferenced";
            this.lcgReferenced.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgReferenced.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgReferenced.Size = new System.Drawing.Size(257, 321);
            this.lcgReferenced.Text = "lcgReferenced";
            // 
            // lciDescription
            // 
            this.lciDescription.Control = this.edDescription;
            this.lciDescription.CustomizationFormText = "Desc&ription:";
            this.lciDescription.Location = new System.Drawing.Point(0, 0);
            this.lciDescription.Name = "lciDescription";
            this.lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 0, 0);
            this.lciDescription.Size = new System.Drawing.Size(257, 20);
            this.lciDescription.Text = "Desc&ription:";
            this.lciDescription.TextSize = new System.Drawing.Size(130, 13);
            // 
            // lciReferencedSchema
            // 
            this.lciReferencedSchema.Control = this.cbReferencedSchema;
            this.lciReferencedSchema.CustomizationFormText = "Referenced Schem&a Name:";
            this.lciReferencedSchema.Location = new System.Drawing.Point(0, 20);
            this.lciReferencedSchema.Name = "lciReferencedSchema";
            this.lciReferencedSchema.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 8, 0);
            this.lciReferencedSchema.Size = new System.Drawing.Size(257, 28);
            this.lciReferencedSchema.Text = "Referenced Schem&a Name:";
            this.lciReferencedSchema.TextSize = new System.Drawing.Size(130, 13);
            // 
            // lciReferencedTable
            // 
            this.lciReferencedTable.Control = this.cbReferencedTable;
            this.lciReferencedTable.CustomizationFormText = "Referenced Tab&le Name:";
            this.lciReferencedTable.Location = new System.Drawing.Point(0, 48);
            this.lciReferencedTable.Name = "lciReferencedTable";
            this.lciReferencedTable.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 8, 0);
            this.lciReferencedTable.Size = new System.Drawing.Size(257, 28);
            this.lciReferencedTable.Text = "Referenced Tab&le Name:";
            this.lciReferencedTable.TextSize = new System.Drawing.Size(130, 13);
            // 
            // lciReferencedColumns
            // 
            this.lciReferencedColumns.Control = this.rcReferencedColumns;
            this.lciReferencedColumns.CustomizationFormText = "Referenced &Columns:";
            this.lciReferencedColumns.Location = new System.Drawing.Point(0, 76);
            this.lciReferencedColumns.Name = "lciReferencedColumns";
            this.lciReferencedColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 12, 0);
            this.lciReferencedColumns.Size = new System.Drawing.Size(257, 245);
            this.lciReferencedColumns.Text = "Referenced &Columns:";
            this.lciReferencedColumns.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciReferencedColumns.TextSize = new System.Drawing.Size(130, 13);
            // 
            // lciEnabled
            // 
            this.lciEnabled.Control = this.chkEnabled;
            this.lciEnabled.CustomizationFormText = "lciEnabled";
            this.lciEnabled.Location = new System.Drawing.Point(0, 321);
            this.lciEnabled.Name = "lciEnabled";
            this.lciEnabled.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
            this.lciEnabled.Size = new System.Drawing.Size(60, 27);
            this.lciEnabled.Text = "lciEnabled";
            this.lciEnabled.TextSize = new System.Drawing.Size(0, 0);
            this.lciEnabled.TextToControlDistance = 0;
            this.lciEnabled.TextVisible = false;
            // 
            // lciExistingData
            // 
            this.lciExistingData.Control = this.chkExistingData;
            this.lciExistingData.CustomizationFormText = "lciExistingData";
            this.lciExistingData.Location = new System.Drawing.Point(179, 321);
            this.lciExistingData.Name = "lciExistingData";
            this.lciExistingData.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 0, 8, 0);
            this.lciExistingData.Size = new System.Drawing.Size(334, 27);
            this.lciExistingData.Text = "lciExistingData";
            this.lciExistingData.TextSize = new System.Drawing.Size(0, 0);
            this.lciExistingData.TextToControlDistance = 0;
            this.lciExistingData.TextVisible = false;
            // 
            // ForeignKeyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.lcMain);
            this.Name = "SqlForeignKeyView";
            this.Size = new System.Drawing.Size(513, 348);
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdateRule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUpdateRule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkExistingData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExistingData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferencedTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferencedTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferencedSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferencedSchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNotForReplication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNotForReplication)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDeleteRule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDeleteRule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNotForReplication)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDeleteRule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdateRule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgReferenced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReferencedSchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReferencedTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReferencedColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExistingData)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Overwrites the designer's captions for the layout items, the groups and the three check
        /// boxes with strings from SqlObjectEditorsRes. A caption added in the designer keeps its
        /// hard-coded text unless it is also listed here.
        /// </summary>
        void ApplyLocalizedResources()
        {
            lciColumns.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciColumns_Text;
            lciName.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciName_Text;
            Root.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_Root_Text;
            lciDeleteRule.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciDeleteRule_Text;
            lciUpdateRule.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciUpdateRule_Text;
            lciDescription.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciDescription_Text;
            lciReferencedSchema.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciReferencedSchema_Text;
            lciReferencedTable.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciReferencedTable_Text;
            lciReferencedColumns.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciReferencedColumns_Text;
            lciNotForReplication.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciNotForReplication_Text;
            lcgMain.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lcgMain_Text;
            lcgReferenced.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lcgReferenced_Text;
            lciEnabled.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciEnabled_Text;
            lciExistingData.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_lciExistingData_Text;
            chkEnabled.Properties.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_chkEnabled_Properties_Caption;
            chkExistingData.Properties.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_chkExistingData_Properties_Caption;
            chkNotForReplication.Properties.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlForeignKeyView_chkNotForReplication_Properties_Caption;
        }
    }
}
