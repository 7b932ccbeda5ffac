/*
 * An abstract dialog for editing one table column, bound to a local working copy of the column and
 * its table. The constructor builds the controls and maps each validator property name to a
 * ValidationStrategy. When a strategy raises Apply, OnModifyObject passes the edit to the
 * subclass's ColumnValidator and, on success, reloads every control through LoadToControls and
 * UpdateControls; the refreshing flag stops that reload from re-entering itself. On commit,
 * ConfirmApplyChanges checks the name and a numeric default. CopyToChanges then moves the primary
 * key, uniqueness and renamed self-referencing foreign-key columns onto the owning table, and
 * AfterPost clears the rename tracking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Devart.DbForge;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.DbForge.DbObjects
{
    /// <summary>
    /// Subclasses must supply ColumnValidator and may override the virtual hooks for column types,
    /// default-value parsing, spin resets and the default-value editor.
    /// </summary>
    public abstract class DbColumnEditorForm : DbObjectEditorForm
    {
        #region Form components and fields
        private IContainer components;
        protected LabelControl lbColumnType;
        protected ComboBoxEdit cbColumnType;
        protected LabelControl lbLength;
        protected CheckEdit chkNullable;
        protected CheckEdit chkUnique;
        protected CheckEdit chkPrimary;
        protected CheckEdit chkComputed;
        protected LabelControl lbDefaultValue;
        protected TextEdit edDefaultValue;
        protected LabelControl lbPrecision;
        protected LabelControl lbScale;
        protected SpinEdit udPrecision;
        protected SpinEdit udScale;
        protected SpinEdit udLength;
        protected LabelControl lbComment;
        protected MemoPopupEdit edComment;
        protected GroupControl gbComputedExpression;
        protected CheckEdit chkPersisted;
        protected TextEdit edComputedExpression;
        protected TableLayoutPanel tlpCheckBoxesPanel;
        #endregion
        /// <summary>
        /// Set only while UpdateControls writes validator values into the editors, so any Apply
        /// raised during that write does not call LoadToControls again.
        /// </summary>
        private bool refreshing;
        /// <summary>
        /// Keyed by validator property name; registering the same name again replaces the entry,
        /// but the earlier strategy keeps its Apply subscription.
        /// </summary>
        protected Dictionary<string, ValidationStrategy> propertyEditors = new Dictionary<string, ValidationStrategy>();

        public DbColumnEditorForm()
        {
            // Runs before InitializeComponent so the virtual CreateDefaultValueEditor can supply
            // another editor type. Overrides run before the subclass constructor body, so they
            // cannot rely on subclass fields. edDefaultValue must exist before it is registered
            // below.
            PrepareDefaultValueEditor();
            InitializeComponent();
            // Replaces the English texts hardcoded in InitializeComponent with resource strings,
            // so it must come after it.
            ApplyResources();

            RegisterPropertyEditor("ValidatedName", new ValidationStrategy(edObjectName, new Control[] { lbObjectName }));
            RegisterPropertyEditor("DataTypeName", new ComboBoxValidationStrategy(cbColumnType, lbColumnType));
            RegisterPropertyEditor("Length", new ValidationStrategy(udLength, lbLength));
            RegisterPropertyEditor("Precision", new ValidationStrategy(udPrecision, lbPrecision));
            RegisterPropertyEditor("Scale", new SpinEditValidationStrategy(udScale, lbScale));
            RegisterPropertyEditor("Nullable", new CheckBoxValidationStrategy(chkNullable));
            RegisterPropertyEditor("IsPrimary", new CheckBoxValidationStrategy(chkPrimary));
            RegisterPropertyEditor("IsUnique", new CheckBoxValidationStrategy(chkUnique));
            RegisterPropertyEditor("Comment", new ValidationStrategy(edComment, lbComment));
            RegisterPropertyEditor("DefaultValue", new ValidationStrategy(edDefaultValue, lbDefaultValue));
            RegisterPropertyEditor("Computed", new CheckBoxValidationStrategy(chkComputed));
            RegisterPropertyEditor("IsPersisted", new CheckBoxValidationStrategy(chkPersisted));
            RegisterPropertyEditor("ComputeExpression", new ValidationStrategy(edComputedExpression));
        }

        #region Overrides
        protected override void OnLoad(EventArgs e)
        {
            // Keeps the three spin editors in initialization mode while the base form loads, and
            // ends it only after base.OnLoad returns.
            udLength.Properties.BeginInit();
            udScale.Properties.BeginInit();
            udPrecision.Properties.BeginInit();
            base.OnLoad(e);
            udLength.Properties.EndInit();
            udScale.Properties.EndInit();
            udPrecision.Properties.EndInit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Assumes the owner is a DbTable; any other owner type makes the cast throw.
        /// </summary>
        protected override DbObjectCollection ObjectCollection
        {
            get { return ((DbTable)OwnerDbObject).Columns; }
        }

        protected override DbObjectCollection LocalObjectCollection
        {
            get { return ((DbTable)LocalOwnerDbObject).Columns; }
        }

        /// <summary>
        /// False here, so the computed-column controls stay hidden unless a subclass returns true
        /// and the server also reports support (see UpdateControls).
        /// </summary>
        protected virtual bool AllowEditComputedColumns
        {
            get { return false; }
        }

        DbColumn FLocalCurrentDbField
        {
            get { return ((DbColumn)this.LocalDbObject); }
        }

        /// <summary>
        /// Every registered strategy reports its edits to OnModifyObject, which uses Property to
        /// tell the validator which value changed.
        /// </summary>
        protected void RegisterPropertyEditor(string property, ValidationStrategy validation)
        {
            propertyEditors[property] = validation;
            validation.Property = property;
            validation.Apply += OnModifyObject;
        }

        /// <summary>
        /// Called again after every accepted edit, so each step must be repeatable. GetColumnTypes
        /// clears the combo first, which keeps AddRange from piling up duplicate type names.
        /// </summary>
        protected override void LoadToControls()
        {
            base.LoadToControls();
            ColumnValidator.DbColumn = FLocalCurrentDbField;
            // Tests the Create bit of the mode flags, so a mode combining Create with other bits
            // still counts as a new column.
            ColumnValidator.IsNewColumn = ((this.EditorFormMode & EditorFormMode.Create) == EditorFormMode.Create);
            SetMinMaxValue();
            cbColumnType.Properties.Items.AddRange(GetColumnTypes());
            UpdateControls();
        }

        #region Supplementary Method
        /// <summary>
        /// Gets the sorted list of column type names.
        /// </summary>
        protected virtual List<string> GetColumnTypes()
        {
            // Clearing here is what lets LoadToControls run many times; an override that skips the
            // clear duplicates the list.
            cbColumnType.Properties.Items.Clear();
            List<string> columnTypeNames = new List<string>(FLocalCurrentDbField.DataType.GetNames());
            columnTypeNames.Sort();
            return columnTypeNames;
        }

        /// <summary>
        /// Handles only the comment editor and does not call the base method, so any other control
        /// passed here is left as it is.
        /// </summary>
        protected override void SetControlReadOnly(Control control)
        {
            if (control == edComment)
            {
                edComment.SetEditorEnabled(false);
            }
        }

        protected override bool ConfirmApplyChanges()
        {
            // Checks run in order and the first failure focuses the offending editor and blocks
            // the apply.
            if (string.IsNullOrEmpty(FLocalCurrentDbField.Name))
            {
                ServiceManager.Messages.ShowWarning(this, DbErrorsRes.ColumnNameEmpty);
                edObjectName.Focus();
                return false;
            }

            IDbTable table = (IDbTable)OwnerDbObject;
            // Duplicates are looked for only on create or when the name really changed; renaming
            // "Id" to "ID" compares equal ignoring case and skips the lookup, which would
            // otherwise find the column itself.
            if ((EditorFormMode & EditorFormMode.Create) == EditorFormMode.Create ||
                String.Compare(DbObject.Name, LocalDbObject.Name, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                // Searches the real owner's columns, not the local copy being edited.
                if (table.Columns.IndexOf(LocalDbObject.Name) != -1)
                {
                    ServiceManager.Messages.ShowWarning(this, DbErrorsRes.DbColumnEditorForm_ColumnExists, LocalDbObject.Name);
                    edObjectName.Focus();
                    return false;
                }
            }

            string defaultValue = edDefaultValue.Text;
            // An empty default or the word null in any case is accepted without parsing.
            if (!string.IsNullOrEmpty(defaultValue)
                && string.Compare(defaultValue, "null", true) != 0)
            {
                try
                {
                    // Only numeric types are parsed; any exception from ParseNumeric, of whatever
                    // kind, rejects the default.
                    if (FLocalCurrentDbField.DataType.IsNumeric)
                    {
                        ParseNumeric(FLocalCurrentDbField.DataType, defaultValue);
                    }
                }
                catch
                {
                    ServiceManager.Messages.ShowWarning(this, DbErrorsRes.DbColumnEditorForm_InvalidDefault, FLocalCurrentDbField.Name);
                    edDefaultValue.Focus();
                    return false;
                }
            }
            return true;
        }

        protected override void CopyToChanges()
        {
            base.CopyToChanges();
            DbTable localOwner = (DbTable)LocalOwnerDbObject;
            DbTable owner = (DbTable)OwnerDbObject;
            DbColumn column = (DbColumn)DbObject;

            // Three cases for the key. If both tables have one, the local definition is copied
            // onto the owner's.
            if (localOwner.PrimaryKey != null && owner.PrimaryKey != null)
            {
                localOwner.PrimaryKey.CopyTo(owner.PrimaryKey, false);
            }
            else if (localOwner.PrimaryKey != null && owner.PrimaryKey == null)
            {
                // The owner has no key yet, so one is created from this column first; the copy on
                // the next line relies on that call setting owner.PrimaryKey.
                ColumnValidator.CreatePrimaryKey(column);
                localOwner.PrimaryKey.CopyTo(owner.PrimaryKey, false);
            }
            else
            {
                // With no local key, any owner key is deleted. IsUnique is copied only in this
                // branch, not when a primary key exists.
                if (localOwner.PrimaryKey == null && owner.PrimaryKey != null)
                {
                    owner.DeletePrimaryKey();
                }
                column.IsUnique = FLocalCurrentDbField.IsUnique;
            }
            // Rename propagation runs only in Edit mode, when OldName is set and differs from Name
            // by an ordinal, case-sensitive comparison.
            if ((EditorFormMode & EditorFormMode.Edit) == EditorFormMode.Edit && !string.IsNullOrEmpty(column.OldName) && column.Name != column.OldName)
            {
                // Name comparisons below use the provider's converter, case-insensitively, rather
                // than plain string equality.
                ISchemaObjectNameConverter nameConverter = ServiceManager.GetContainer(((DbTable)LocalOwnerDbObject).ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>();
                for (int i = 0; i < owner.Constraints.Count; i++)
                {
                    DbForeignKey forign_key = owner.Constraints[i] as DbForeignKey;
                    // Picks foreign keys of this table that reference the same table by name,
                    // schema and database, that is, self-references.
                    if (forign_key != null
                        && nameConverter.Compare(forign_key.ReferencedTableName, owner.Name, ValidateOptions.CaseInsensitive) == 0
                        && nameConverter.Compare(forign_key.ReferencedTableSchema, owner.SchemaName, ValidateOptions.CaseInsensitive) == 0
                        && nameConverter.Compare(forign_key.ReferencedTableDatabase, owner.Owner, ValidateOptions.CaseInsensitive) == 0)
                    {
                        for (int j = 0; j < forign_key.ReferencedColumns.Count; j++)
                        {
                            // Example: renaming ParentId to ParentKey turns every
                            // referenced-column entry matching "parentid" in any case into
                            // "ParentKey".
                            if (nameConverter.Compare(column.OldName, forign_key.ReferencedColumns[j], ValidateOptions.CaseInsensitive) == 0)
                            {
                                forign_key.ReferencedColumns[j] = column.Name;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The parsed value is discarded; only a throw matters. "12" passes and "3000000000"
        /// overflows Int32 and throws. For non-integers, "1.5" passes under the invariant culture
        /// and "abc" throws FormatException.
        /// </summary>
        protected virtual void ParseNumeric(DbColumnType columnType, string defaultValue)
        {
            if (columnType.IsInteger)
                Convert.ToInt32(defaultValue);
            else
                Convert.ToDouble(defaultValue, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Marks the local key as existing and clears OldName, so a later apply does not repeat the
        /// foreign-key rename.
        /// </summary>
        protected override void AfterPost()
        {
            base.AfterPost();

            DbColumn column = FLocalCurrentDbField;
            DbUniqueKey primaryKey = ((DbTable)LocalOwnerDbObject).PrimaryKey;
            if (primaryKey != null)
            {
                primaryKey.IsNotCreated = false;
            }
            column.OldName = string.Empty;
        }

        protected override void UpdateControls()
        {
            refreshing = true;
            try
            {
                base.UpdateControls();
                foreach (KeyValuePair<string, ValidationStrategy> editor in propertyEditors)
                {
                    // A read-only form only sets ReadOnly; otherwise each editor is enabled only
                    // when the validator says its property has an effect.
                    if (ReadOnly)
                        editor.Value.ReadOnly = true;
                    else
                        editor.Value.Enabled = ColumnValidator.PropertyHasEffect(editor.Key);
                    editor.Value.EditValue = ColumnValidator.GetPropertyValue(editor.Key);
                }
                // The checkbox needs both the override and server support; the expression group
                // also needs the column to already be computed.
                chkComputed.Visible = gbComputedExpression.Visible = AllowEditComputedColumns && LocalDbObject.ServerInformation.IsPropertySupported("SupportsComputedColumns");
                gbComputedExpression.Visible &= FLocalCurrentDbField.IsComputed;
            }
            finally
            {
                refreshing = false;
            }
        }

        protected virtual void OnColumnTypeChanged(DbColumnType newColumnType)
        {
            // The base reaction only resets the spin values.
            SetMinMaxValue();
        }

        protected virtual string GetDefaultValue(DbColumnType columnType)
        {
            // Base implementation offers no default for any type.
            return string.Empty;
        }

        protected virtual void SetMinMaxValue()
        {
            // Skipped while the form is loading, so values loaded from the column are not
            // overwritten.
            if (!Loading)
            {
                if (FLocalCurrentDbField.DataType.IsString)
                {
                    // String types get length 20 and zeroed precision and scale; other types get
                    // length 0 with precision and scale left unchanged.
                    udLength.Value = 20;
                    udPrecision.Value = 0;
                    udScale.Value = 0;
                }
                else
                {
                    udLength.Value = 0;
                }
            }
        }

        protected virtual void CreateDefaultValueEditor()
        {
            // Override to supply a different TextEdit-derived editor; it is called from the
            // constructor before InitializeComponent.
            this.edDefaultValue = new TextEdit();
        }

        protected void PrepareDefaultValueEditor()
        {
            this.CreateDefaultValueEditor();

            // Placed directly under the default-value label, which InitializeComponent puts at (8,
            // 136).
            this.edDefaultValue.Location = new System.Drawing.Point(8, 152);
            this.edDefaultValue.Name = "edDefaultValue";
            this.edDefaultValue.Size = new System.Drawing.Size(224, 21);
            this.edDefaultValue.TabIndex = 46;
            this.edDefaultValue.Text = "";
            this.edDefaultValue.MenuManager = this.BarManager;

            this.Controls.Add(this.edDefaultValue);
        }

        /// <summary>
        /// Empty override, so this form adds nothing at this step; name edits reach the validator
        /// through the ValidatedName strategy.
        /// </summary>
        protected override void OnObjectNameValidating()
        {
        }
        #endregion

        #region Visual Components
        /// <summary>
        /// Lays out every control except edDefaultValue, which PrepareDefaultValueEditor already
        /// created; the label texts set here are overwritten by ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbColumnType = new DevExpress.XtraEditors.LabelControl();
            this.cbColumnType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbLength = new DevExpress.XtraEditors.LabelControl();
            this.lbPrecision = new DevExpress.XtraEditors.LabelControl();
            this.lbScale = new DevExpress.XtraEditors.LabelControl();
            this.chkNullable = new DevExpress.XtraEditors.CheckEdit();
            this.chkUnique = new DevExpress.XtraEditors.CheckEdit();
            this.lbDefaultValue = new DevExpress.XtraEditors.LabelControl();
            this.chkPrimary = new DevExpress.XtraEditors.CheckEdit();
            this.udPrecision = new DevExpress.XtraEditors.SpinEdit();
            this.udScale = new DevExpress.XtraEditors.SpinEdit();
            this.udLength = new DevExpress.XtraEditors.SpinEdit();
            this.lbComment = new DevExpress.XtraEditors.LabelControl();
            this.edComment = new Devart.Shell.Controls.MemoPopupEdit();
            this.chkComputed = new DevExpress.XtraEditors.CheckEdit();
            this.gbComputedExpression = new DevExpress.XtraEditors.GroupControl();
            this.edComputedExpression = new DevExpress.XtraEditors.MemoEdit();
            this.chkPersisted = new DevExpress.XtraEditors.CheckEdit();
            this.tlpCheckBoxesPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.udPrecision.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLength.Properties)).BeginInit();
            this.tlpCheckBoxesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // edObjectName
            // 
            this.lbObjectName.Location = new System.Drawing.Point(8, 8);
            this.lbObjectName.Size = new System.Drawing.Size(77, 14);
            this.edObjectName.Location = new System.Drawing.Point(8, 24);
            this.edObjectName.Size = new System.Drawing.Size(200, 21);
            // 
            // lbColumnType
            // 
            this.lbColumnType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbColumnType.Location = new System.Drawing.Point(240, 8);
            this.lbColumnType.Name = "lbColumnType";
            this.lbColumnType.Size = new System.Drawing.Size(57, 14);
            this.lbColumnType.TabIndex = 3;
            // 
            // cbColumnType
            // 
            this.cbColumnType.Location = new System.Drawing.Point(240, 24);
            this.cbColumnType.Name = "cbColumnType";
            this.cbColumnType.TabIndex = 4;
            this.cbColumnType.Properties.DropDownRows = 20;
            this.cbColumnType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.cbColumnType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbColumnType.Properties.ValidateOnEnterKey = true;
            // 
            // tlpCheckBoxesPanel
            // 
            this.tlpCheckBoxesPanel.AutoSize = true;
            this.tlpCheckBoxesPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpCheckBoxesPanel.ColumnCount = 2;
            this.tlpCheckBoxesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpCheckBoxesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCheckBoxesPanel.Controls.Add(this.chkNullable, 0, 0);
            this.tlpCheckBoxesPanel.Controls.Add(this.chkComputed, 1, 0);
            this.tlpCheckBoxesPanel.Controls.Add(this.chkUnique, 0, 1);
            this.tlpCheckBoxesPanel.Controls.Add(this.chkPrimary, 0, 2);
            this.tlpCheckBoxesPanel.Location = new System.Drawing.Point(8, 45);
            this.tlpCheckBoxesPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tlpCheckBoxesPanel.Name = "tlpCheckBoxesPanel";
            this.tlpCheckBoxesPanel.Padding = new System.Windows.Forms.Padding(4);
            this.tlpCheckBoxesPanel.RowCount = 3;
            this.tlpCheckBoxesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCheckBoxesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCheckBoxesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCheckBoxesPanel.TabIndex = 15;
            // 
            // chkNullable
            // 
            this.chkNullable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.chkNullable.Margin = new System.Windows.Forms.Padding(4);
            this.chkNullable.Name = "chkNullable";
            this.chkNullable.TabIndex = 0;
            this.chkNullable.Properties.AutoWidth = true;
            // 
            // chkUnique
            // 
            this.chkUnique.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.chkUnique.Margin = new System.Windows.Forms.Padding(4);
            this.chkUnique.Name = "chkUnique";
            this.chkUnique.TabIndex = 1;
            this.chkUnique.Properties.AutoWidth = true;
            // 
            // chkPrimary
            // 
            this.chkPrimary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.chkPrimary.Margin = new System.Windows.Forms.Padding(4);
            this.chkPrimary.Name = "chkPrimary";
            this.chkPrimary.TabIndex = 2;
            this.chkPrimary.Properties.AutoWidth = true;
            // 
            // chkComputed
            // 
            this.chkComputed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.chkComputed.Margin = new System.Windows.Forms.Padding(4);
            this.chkComputed.Name = "chkComputed";
            this.chkComputed.TabIndex = 3;
            this.chkComputed.Text = "Compu&ted";
            this.chkComputed.Visible = false;
            this.chkComputed.Properties.AutoWidth = true;
            // 
            // lbLength
            // 
            this.lbLength.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbLength.Location = new System.Drawing.Point(195, 56);
            this.lbLength.Name = "lbLength";
            this.lbLength.Size = new System.Drawing.Size(42, 14);
            this.lbLength.TabIndex = 16;
            // 
            // udLength
            // 
            this.udLength.EditValue = 0m;
            this.udLength.Location = new System.Drawing.Point(195, 72);
            this.udLength.Name = "udLength";
            this.udLength.Size = new System.Drawing.Size(56, 21);
            this.udLength.TabIndex = 17;
            this.udLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.udLength.Properties.EditMask = "d";
            this.udLength.Properties.IsFloatValue = false;
            this.udLength.Properties.MaxValue = 1000;
            this.udLength.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            // 
            // lbPrecision
            // 
            this.lbPrecision.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbPrecision.Location = new System.Drawing.Point(195, 96);
            this.lbPrecision.Name = "lbPrecision";
            this.lbPrecision.Size = new System.Drawing.Size(52, 14);
            this.lbPrecision.TabIndex = 20;
            // 
            // udPrecision
            // 
            this.udPrecision.EditValue = 0m;
            this.udPrecision.Location = new System.Drawing.Point(195, 112);
            this.udPrecision.Name = "udPrecision";
            this.udPrecision.Size = new System.Drawing.Size(56, 21);
            this.udPrecision.TabIndex = 21;
            this.udPrecision.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.udPrecision.Properties.EditMask = "d";
            this.udPrecision.Properties.IsFloatValue = false;
            this.udPrecision.Properties.MaxValue = 1000;
            this.udPrecision.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            // 
            // lbScale
            // 
            this.lbScale.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbScale.Location = new System.Drawing.Point(259, 96);
            this.lbScale.Name = "lbScale";
            this.lbScale.Size = new System.Drawing.Size(34, 14);
            this.lbScale.TabIndex = 22;
            // 
            // udScale
            // 
            this.udScale.EditValue = 0m;
            this.udScale.Location = new System.Drawing.Point(259, 112);
            this.udScale.Name = "udScale";
            this.udScale.Size = new System.Drawing.Size(56, 21);
            this.udScale.TabIndex = 23;
            this.udScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.udScale.Properties.EditMask = "d";
            this.udScale.Properties.IsFloatValue = false;
            this.udScale.Properties.MaxValue = 1000;
            this.udScale.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            // 
            // gbComputedExpression
            // 
            this.gbComputedExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbComputedExpression.Location = new System.Drawing.Point(8, 136);
            this.gbComputedExpression.Name = "gbComputedExpression";
            this.gbComputedExpression.Size = new System.Drawing.Size(332, 280);
            this.gbComputedExpression.TabIndex = 34;
            this.gbComputedExpression.Text = "Computed Expression:";
            this.gbComputedExpression.Visible = false;
            this.gbComputedExpression.Controls.AddRange(new Control[] {
            this.chkPersisted,
            this.edComputedExpression});
            //
            // chkPersisted
            //
            this.chkPersisted.Location = new System.Drawing.Point(8, 20);
            this.chkPersisted.Name = "chkPersisted";
            this.chkPersisted.Properties.AutoWidth = true;
            this.chkPersisted.TabIndex = 0;
            this.chkPersisted.Text = "&Store computed values in a table";
            // 
            // edComputedExpression
            // 
            this.edComputedExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edComputedExpression.Location = new System.Drawing.Point(8, 41);
            this.edComputedExpression.Name = "edComputedExpression";
            this.edComputedExpression.Size = new System.Drawing.Size(316, 225);
            this.edComputedExpression.TabIndex = 1;
            this.edComputedExpression.Text = "";
            this.edComputedExpression.MenuManager = this.BarManager;
            // 
            // lbDefaultValue
            // 
            this.lbDefaultValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbDefaultValue.Location = new System.Drawing.Point(8, 136);
            this.lbDefaultValue.Name = "lbDefaultValue";
            this.lbDefaultValue.Size = new System.Drawing.Size(74, 14);
            this.lbDefaultValue.TabIndex = 45;
            // 
            // lbComment
            // 
            this.lbComment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbComment.Location = new System.Drawing.Point(8, 185);
            this.lbComment.Name = "lbComment";
            this.lbComment.Size = new System.Drawing.Size(74, 14);
            this.lbComment.TabIndex = 57;
            // 
            // edComment
            // 
            this.edComment.Location = new System.Drawing.Point(8, 201);
            this.edComment.Name = "edComment";
            this.edComment.Size = new System.Drawing.Size(224, 21);
            this.edComment.TabIndex = 58;
            this.edComment.Text = "";
            // 
            // DbColumnEditorForm
            lbComment.Text = "&Comment:";
            lbObjectName.Text = "Column &name:";
            lbColumnType.Text = "&Data type:";
            lbLength.Text = "&Length:";
            lbPrecision.Text = "&Precision:";
            lbScale.Text = "S&cale:";
            chkNullable.Text = "&Allow nulls";
            chkUnique.Text = "&Unique";
            lbDefaultValue.Text = "D&efault value:";
            chkPrimary.Text = "P&rimary";
            this.Text = "Column Properties";
            this.ClientSize = new System.Drawing.Size(370, 281);
            this.MinimumSize = new System.Drawing.Size(380, 310);
            this.Controls.AddRange(new Control[] {
            this.lbColumnType,
            this.lbLength,
            this.lbPrecision,
            this.lbScale,
            this.lbDefaultValue,
            this.udLength,
            this.udScale,
            this.udPrecision,
            this.cbColumnType,
            this.lbComment,
            this.tlpCheckBoxesPanel,
            this.gbComputedExpression,
            this.edComment});
            this.Name = "DbColumnEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this.udPrecision.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLength.Properties)).EndInit();
            this.tlpCheckBoxesPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Loads the display texts from resources, including those for the computed-column
        /// controls.
        /// </summary>
        private void ApplyResources()
        {
            lbComment.Text = DbEditorsRes.DbColumnEditorForm_lbComment_Text;
            lbColumnType.Text = DbEditorsRes.DbColumnEditorForm_lbColumnType_Text;
            lbLength.Text = DbEditorsRes.DbColumnEditorForm_lbLength_Text;
            lbPrecision.Text = DbEditorsRes.DbColumnEditorForm_lbPrecision_Text;
            lbScale.Text = DbEditorsRes.DbColumnEditorForm_lbScale_Text;
            chkNullable.Text = DbEditorsRes.DbColumnEditorForm_chkNullable_Text;
            chkUnique.Text = DbEditorsRes.DbColumnEditorForm_chkUnique_Text;
            lbDefaultValue.Text = DbEditorsRes.DbColumnEditorForm_lbDefaultValue_Text;
            chkPrimary.Text = DbEditorsRes.DbColumnEditorForm_chkPrimary_Text;
            this.Text = DbEditorsRes.DbColumnEditorForm_this_Text;
            lbObjectName.Text = DbEditorsRes.DbColumnEditorForm_lbObjectName_Text;
            chkComputed.Text = DbEditorsRes.DbColumnEditorForm_chkComputed_Text;
            chkPersisted.Text = DbEditorsRes.DbColumnEditorForm_chkPersisted_Text;
            gbComputedExpression.Text = DbEditorsRes.DbColumnEditorForm_gbComputedExpression_Text;
        }

        /// <summary>
        /// Single source for property values, enabled state and modifications; UpdateControls and
        /// OnModifyObject both depend on it.
        /// </summary>
        protected abstract DbColumnEditorValidator ColumnValidator { get; }
        void OnModifyObject(object sender, CancelEventArgs e)
        {
            ValidationStrategy validation = (ValidationStrategy)sender;
            if (validation.Property == "ValidatedName")
            {
                // Name edits are dropped without cancelling when the name editor is read-only or
                // the name was not typed by the user.
                if (this.edObjectName.Properties.ReadOnly || !this.NameChangedManually)
                    return;
            }
            // A failed modification cancels the edit and shows the validator's message on that
            // editor.
            ValidationResult result = ColumnValidator.ModifyObject(validation.Property, validation.EditValue);
            if (!result.Successfull)
            {
                e.Cancel = true;
                validation.SetError(result.ErrorMessage);
            }
            else
            {
                // A success reloads the whole form, because one change can alter the values or
                // enabled state the validator reports for other properties.
                if (!refreshing)
                {
                    LoadToControls();
                }
            }
        }
    }
}
