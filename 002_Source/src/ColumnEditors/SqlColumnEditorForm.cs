/*
 * Provides the SQL Server column editor dialog on top of the shared column editor form. It adds
 * identity (seed, increment, not-for-replication) and collation controls, binds them to column
 * properties, and supplies its own validator. It also replaces the default-value editor with a
 * combo box of database default objects and sets length, precision and scale ranges from the data
 * type. Collation names are queried once per connection and kept in a static cache that all
 * instances share. When edits are committed, CopyToChanges reconciles the default constraint and
 * the primary key index columns on the original table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.Common;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Controls;
using Devart.Shell.Common.Utils;

using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.Utils;
using Devart.DbForge.UI;

using ColumnDefaults;
using DbColumnValidation;
using HelpKeywords;

namespace ColumnEditors
{
    /// <summary>
    /// Adds the SQL Server specific controls and behaviour to the base column editor; most of its
    /// members are overrides that the base form calls.
    /// </summary>
    internal class SqlColumnEditorForm : DbColumnEditorForm
    {
        private System.ComponentModel.Container components;
        private CheckGroupControl gbIdentity;
        private CheckEdit chkNotForReplication;
        private SpinEdit spinSeed;
        private SpinEdit spinIncrement;
        private LabelControl lbSeed;
        private LabelControl lbIncrement;
        private ComboBoxEdit cbCollation;
        private LabelControl lbCollation;
        private System.Windows.Forms.TableLayoutPanel tlpCheckGroupLayoutControl;
        /// <summary>
        /// Returned from ColumnValidator, and also the source of the user data type names appended
        /// in GetColumnTypes.
        /// </summary>
        private SqlColumnValidator validator = new SqlColumnValidator();

        public SqlColumnEditorForm() : base()
        {
            InitializeComponent();
            LocalizeComponent();
            lbComment.Text = Devart.DbForge.DbEditorsSR.DescriptionLabel;
            HelpKeyword = EditorHelpKeywords.ColumnEditorName;

            // Each call pairs a column property name with the control, and for spins and combo the
            // label, that edits it, wrapped in a validation strategy suited to the control kind.
            RegisterPropertyEditor("IsIdentity", new CheckBoxValidationStrategy(gbIdentity.CheckEdit));
            RegisterPropertyEditor("IdentitySeed", new ValidationStrategy(spinSeed, lbSeed));
            RegisterPropertyEditor("IdentityIncrement", new ValidationStrategy(spinIncrement, lbIncrement));
            RegisterPropertyEditor("IsNotForReplication", new CheckBoxValidationStrategy(chkNotForReplication));
            RegisterPropertyEditor("Collation", new ComboBoxValidationStrategy(cbCollation, lbCollation));

            // Runs only when the shell's UI language is Russian; the case-insensitive compare also
            // matches "RU". Both spin editors then move 60 pixels to the right.
            if (String.Compare(ServiceManager.Shell.LocaleInfo.TwoLetterISOLanguageName, "ru", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                const int SHIFT = 60;
                spinSeed.Left += SHIFT;
                spinIncrement.Left += SHIFT;
            }
        }

        /// <summary>
        /// Releases the designer container's components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override DbColumnEditorValidator ColumnValidator
        {
            get { return validator; }
        }

        /// <summary>
        /// Returning true lets computed columns be edited here; UpdateControls then hides the
        /// fields that do not apply to them.
        /// </summary>
        protected override bool AllowEditComputedColumns
        {
            get { return true; }
        }

        protected override bool AllowEditingSystemObjects
        {
            get { return false; }
        }

        /// <summary>
        /// Keyed by connection object and static, so every editor on the same connection reuses one
        /// list; nothing in this class removes entries.
        /// </summary>
        private static Dictionary<IDataConnectionSupport, List<string>> Cache = new Dictionary<IDataConnectionSupport, List<string>>();
        
        /// <summary>
        /// On a cache miss this runs the collations query on the column's connection, collects the
        /// first field of each row, and stores the list. Later reads return the cached list without
        /// querying. Example: a query returning two names yields a three-item list whose first item
        /// is empty.
        /// </summary>
        private List<string> Collations
        {
            get
            {
                if (!Cache.ContainsKey(LocalDbObject.ConnectionSupport))
                {
                    List<string> collationsList = new List<string>();

                    // The leading empty entry lets the user pick no explicit collation.
                    collationsList.Add(string.Empty);
                    QueryHelper.ExecuteReader(LocalDbObject.ConnectionSupport,
                        SqlMetadataSql.GetCollations(),
                        delegate(IDataReader reader)
                        {
                            while (reader.Read())
                                collationsList.Add(reader.GetString(0));
                        });

                    Cache[LocalDbObject.ConnectionSupport] = collationsList;
                }

                return Cache[LocalDbObject.ConnectionSupport];
            }
        }

        /// <summary>
        /// Reloads the Default objects of the table's database, passing true as the third flag
        /// where PopulateDefaults passes false. The database found for the table's owner must be a
        /// SqlDatabase or the cast throws.
        /// </summary>
        internal static void RefreshDefaults(object sender, ActiveItemPressedEventArgs e, IDbTable table)
        {
            ((SqlDatabase)table.ConnectionSupport.FindDatabase(table.Owner, null))
                .Defaults.CreateChildren(null, null, true, table.ConnectionSupport.SchemaType, null);
        }

        /// <summary>
        /// Loads the database's Default objects, empties the combo box that raised the event, and
        /// lists only the defaults whose Owner equals the table's Owner. The sender must be a
        /// ComboBoxWithActiveItem.
        /// </summary>
        internal static void PopulateDefaults(object sender, CancelEventArgs e, IDbTable table)
        {
            SqlDatabase database =
                (SqlDatabase)table.ConnectionSupport.FindDatabase(table.Owner, null);
            database.Defaults.CreateChildren(null, null, false, table.ConnectionSupport.SchemaType, null);

            ComboBoxWithActiveItem combobox = (ComboBoxWithActiveItem)sender;
            combobox.Clear();

            foreach (Devart.DbForge.DbObjects.SqlServer.SqlDefault defaultObj in database.Defaults)
            {
                if (defaultObj.Owner == table.Owner)
                    combobox.Properties.Items.Add(new DbObjectNameHolder(defaultObj));
            }
        }

        /// <summary>
        /// Wired in CreateDefaultValueEditor; the column's owner object is taken to be the table.
        /// </summary>
        private void AddDefaultValueEditor_ActivePressed(object sender, ActiveItemPressedEventArgs e)
        {
            RefreshDefaults(sender, e, (IDbTable)LocalDbObject.OwnerObject);
        }

        private void AddDefaultValueEditor_Initialize(object sender, CancelEventArgs e)
        {
            PopulateDefaults(sender, e, (IDbTable)LocalDbObject.OwnerObject);
        }

        /// <summary>
        /// Fills the list only on the first popup, so the collations query runs at most once per
        /// connection across all editors.
        /// </summary>
        private void cbCollation_QueryPopUp(object sender, CancelEventArgs e)
        {
            if (cbCollation.Properties.Items.Count == 0)
                cbCollation.Properties.Items.AddRange(Collations);
        }

        /// <summary>
        /// Sets MinimumSize and MaximumSize to the same height, 565 with large system fonts and 449
        /// otherwise, so the form can be resized only horizontally.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            int minWindowHeight = WinUtils.SystemHasLargeFonts ? 565 : 449;

            MinimumSize = new Size(MinimumSize.Width, minWindowHeight);
            MaximumSize = new Size(SystemInformation.MaxWindowTrackSize.Width, minWindowHeight);
        }

        /// <summary>
        /// The empty override keeps the base form's numeric parsing from running for this editor.
        /// </summary>
        protected override void ParseNumeric(DbColumnType numeric, string type)
        {
        }

        /// <summary>
        /// Builds a combo box whose Initialize event fills it with defaults and whose active item
        /// reloads them.
        /// </summary>
        protected override void CreateDefaultValueEditor()
        {
            ComboBoxWithActiveItem defaultValueEditor = new ComboBoxWithActiveItem();
            defaultValueEditor.Properties.ActiveItem = DbStringsRes.RefreshDatabasesItem;
            defaultValueEditor.Initialize += new CancelEventHandler(AddDefaultValueEditor_Initialize);
            defaultValueEditor.ActiveItemPressed += new EventHandler<ActiveItemPressedEventArgs>(AddDefaultValueEditor_ActivePressed);
            // Cancels any change to a null value, so the previous selection stays.
            defaultValueEditor.EditValueChanging += new ChangingEventHandler(delegate(object sender,
                ChangingEventArgs e)
            {
                if (e.NewValue == null)
                    e.Cancel = true;
            });
            this.edDefaultValue = defaultValueEditor;
        }



        /// <summary>
        /// Stretches the computed-expression group down to the bottom of the default-value editor,
        /// with the inner editor 4 pixels shorter than the space below its top. Example: group Top
        /// 136 and default editor Bottom 309 give a height of 173; an inner Top of 20 gives 173 -
        /// 20 - 4 = 149. The null check skips this until the group exists.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (gbComputedExpression != null)
            {
                gbComputedExpression.Height = edDefaultValue.Bottom - gbComputedExpression.Top;
                edComputedExpression.Height = gbComputedExpression.Height - edComputedExpression.Top - 4;
            }
        }
        

      
        /// <summary>
        /// Starts from length 0–255, precision 0–100 and scale 0–100, and narrows these only for
        /// the types that set them. Any other name, including every type that only breaks, keeps
        /// those starting ranges. Example: "decimal" gives precision 1–38 and scale 0–38.
        /// </summary>
        protected override void SetMinMaxValue()
        {
            int Length_Min = 0;
            int Length_Max = 255;

            int Precision_Min = 0;
            int Precision_Max = 100;

            int Scale_Min = 0;
            int Scale_Max = 100;

            SqlColumn column = (SqlColumn)LocalDbObject;
            string use = (string)column.DataType;

            switch (use)
            {
                case "bigint":
                case "int":
                case "smallint":
                case "tinyint":
                case "bit":
                case "money":
                case "smallmoney":
                    break;
                case "decimal":
                case "numeric":
                    Precision_Min = 1;
                    // The chained assignment sets the precision maximum and the scale maximum to
                    // the same value.
                    Precision_Max = Scale_Max = 38;
                    break;
                case "float":
                case "real":
                    Precision_Min = 1;
                    Precision_Max = Scale_Max = 53;
                    break;
                case "time":
                case "datetime2":
                case "datetimeoffset":
                    Precision_Min = 0;
                    // Only precision changes for these time types; the scale range stays 0–100.
                    Precision_Max = 7;
                    break;
                case "date":
                case "datetime":
                case "smalldatetime":
                    break;
                case "char":
                case "varchar":
                    Length_Min = 1;
                    Length_Max = 8000;
                    break;
                case "text":
                    break;
                case "nchar":
                case "nvarchar":
                    Length_Min = 1;
                    Length_Max = 4000;
                    break;
                case "ntext":
                    break;
                case "binary":
                case "varbinary":
                    Length_Min = 1;
                    Length_Max = 4000;
                    break;
                case "image":
                    break;
                case "sql_variant":
                    break;
                case "uniqueidentifier":
                    break;
                case "timestamp":
                    break;
                case "varbinary(max)":
                case "nvarchar(max)":
                case "varchar(max)":
                    break;
                case "sysname":
                    break;
                case "xml":
                    break;
                case "udt":
                    break;
                case "geography":
                    break;
                case "geometry":
                    break;
                case "hierarchyid":
                    break;
                case "structured":
                    break;
                case "variant":
                    break;
            }

            udLength.Properties.MinValue = Length_Min;
            udLength.Properties.MaxValue = Length_Max;

            udPrecision.Properties.MinValue = Precision_Min;
            udPrecision.Properties.MaxValue = Precision_Max;

            udScale.Properties.MinValue = Scale_Min;
            udScale.Properties.MaxValue = Scale_Max;
        }

        /// <summary>
        /// Runs after the base update so that these visibility settings are the ones that stay. For
        /// a computed column it hides identity, collation and the default value with its label.
        /// </summary>
        protected override void UpdateControls()
        {
            base.UpdateControls();
            SqlColumn column = (SqlColumn)LocalDbObject;

            LabelControl defaultValueLabel = this.lbDefaultValue;
            DevExpress.XtraEditors.TextEdit defaultValue = this.edDefaultValue;
            DevExpress.XtraEditors.LabelControl collationLabel = this.lbCollation;

            cbCollation.Visible =
                gbIdentity.Visible = !column.IsComputed;

            collationLabel.Visible =
            defaultValue.Visible =
            defaultValueLabel.Visible = !column.IsComputed;
        }

        /// <summary>
        /// After the base copy, brings the original column's default constraint in line with the
        /// local copy. If both exist, only the condition is copied. If only the local one exists, a
        /// new unnamed constraint is created on the original table, added to it, and filled from
        /// the local one. If only the original exists, it is deleted. If neither exists, nothing
        /// changes.
        /// </summary>
        protected override void CopyToChanges()
        {
            base.CopyToChanges();
            DbTable parentOriginal = (OwnerDbObject as DbTable);

            SqlDefaultConstraint orginalDefault = ((SqlColumn)DbObject).GetDefaultConstraint();
          SqlDefaultConstraint localDefault = ((SqlColumn)LocalDbObject).GetDefaultConstraint();

            if (localDefault != null && orginalDefault != null)
            {
                orginalDefault.Condition = localDefault.Condition;
            }
            else if (localDefault != null && orginalDefault == null)
            {
                orginalDefault = (SqlDefaultConstraint)parentOriginal.CreateConstraint("DefaultConstraint");
                orginalDefault.Name = String.Empty;
                parentOriginal.Constraints.Add(orginalDefault);
                localDefault.CopyTo(orginalDefault);

            }
            else if (localDefault == null && orginalDefault != null)
            {
                parentOriginal.DeleteConstraint(orginalDefault);

            }

            // Without a primary key the index sync below is skipped; the constraint work above has
            // already been done.
            if (parentOriginal.PrimaryKey == null)
                return;

            //Sync OrginalTable's primary key columns with Local copy
            int pkIdx = parentOriginal.Indexes.IndexOf(parentOriginal.PrimaryKey.Name);
            // IndexOf returns -1 when no index carries the primary key's name, and the sync is
            // then skipped.
            if (pkIdx > -1)
            {
                SqlIndex pk = parentOriginal.Indexes[pkIdx] as SqlIndex;
                if (pk != null)
                {
                    // Clears the index's columns and re-adds them in the order the primary key
                    // lists them, so the index matches the key exactly.
                    pk.Columns.Clear();
                    foreach (Devart.DbForge.DbObjects.DbColumn pcol in parentOriginal.PrimaryKey.Columns)
                    {
                        pk.AddColumn(pcol);
                    }
                }
            }
        }

        /// <summary>
        /// Appends the validator's user data type names to the base type list, so user types appear
        /// among the choices.
        /// </summary>
        protected override List<string> GetColumnTypes()
        {
            List<string> types = base.GetColumnTypes();
            types.AddRange(validator.GetUserDataTypes().Keys);
            return types;
        }

        /// <summary>
        /// Places the identity controls in a three-column table: auto-sized label and spin columns,
        /// and a fill column holding the check box in the first row.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbIdentity = new CheckGroupControl();
            this.chkNotForReplication = new CheckEdit();
            this.spinSeed = new SpinEdit();
            this.spinIncrement = new SpinEdit();
            this.lbSeed = new LabelControl();
            this.lbIncrement = new LabelControl();
            this.cbCollation = new ComboBoxEdit();
            this.lbCollation = new LabelControl();
            this.tlpCheckGroupLayoutControl = new System.Windows.Forms.TableLayoutPanel();
            this.tlpCheckGroupLayoutControl.SuspendLayout();
            this.gbIdentity.SuspendLayout();
            this.SuspendLayout();

            this.gbIdentity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gbIdentity.Location = new Point(8, 136);
            this.gbIdentity.Name = "gbIdentity";
            this.gbIdentity.TabIndex = 35;
            this.gbIdentity.Text = "&Identity";
            this.gbIdentity.Size = new Size(332, 85);
            this.gbIdentity.Controls.Add(this.tlpCheckGroupLayoutControl);

            this.tlpCheckGroupLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCheckGroupLayoutControl.AutoSize = true;
            this.tlpCheckGroupLayoutControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpCheckGroupLayoutControl.Padding = new System.Windows.Forms.Padding(4);
            this.tlpCheckGroupLayoutControl.Margin = new System.Windows.Forms.Padding(0);
            this.tlpCheckGroupLayoutControl.Name = "tlpCheckGroupLayoutControl";
            this.tlpCheckGroupLayoutControl.ColumnCount = 3;
            this.tlpCheckGroupLayoutControl.RowCount = 2;
            this.tlpCheckGroupLayoutControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpCheckGroupLayoutControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpCheckGroupLayoutControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCheckGroupLayoutControl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCheckGroupLayoutControl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCheckGroupLayoutControl.Controls.Add(this.lbSeed, 0, 0);
            this.tlpCheckGroupLayoutControl.Controls.Add(this.spinSeed, 1, 0);
            this.tlpCheckGroupLayoutControl.Controls.Add(this.chkNotForReplication, 2, 0);
            this.tlpCheckGroupLayoutControl.Controls.Add(this.lbIncrement, 0, 1);
            this.tlpCheckGroupLayoutControl.Controls.Add(this.spinIncrement, 1, 1);

            this.lbSeed.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.lbSeed.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lbSeed.Margin = new System.Windows.Forms.Padding(4, 4, 0, 4);
            this.lbSeed.Name = "lbSeed";
            this.lbSeed.TabIndex = 0;
            this.lbSeed.Text = "&Seed:";

            this.spinSeed.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.spinSeed.Margin = new System.Windows.Forms.Padding(4);
            this.spinSeed.Name = "spinSeed";
            this.spinSeed.Properties.EditMask = "d";
            this.spinSeed.Properties.IsFloatValue = false;
            this.spinSeed.TabIndex = 1;
            this.spinSeed.Width = 70;

            this.lbIncrement.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.lbIncrement.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lbIncrement.Margin = new System.Windows.Forms.Padding(4, 4, 0, 4);
            this.lbIncrement.Name = "lbIncrement";
            this.lbIncrement.TabIndex = 2;
            this.lbIncrement.Text = "Incre&ment:";

            this.spinIncrement.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.spinIncrement.Margin = new System.Windows.Forms.Padding(4);
            this.spinIncrement.Name = "spinIncrement";
            this.spinIncrement.Properties.EditMask = "d";
            this.spinIncrement.Properties.IsFloatValue = false;
            this.spinIncrement.TabIndex = 3;
            this.spinIncrement.Width = 70;

            this.chkNotForReplication.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.chkNotForReplication.Margin = new System.Windows.Forms.Padding(4);
            this.chkNotForReplication.Name = "chkNotForReplication";
            this.chkNotForReplication.TabIndex = 4;
            this.chkNotForReplication.Text = "Not &for Replication";
            this.chkNotForReplication.Properties.AutoWidth = true;

            this.lbCollation.Location = new Point(8, 229);
            this.lbCollation.Name = "lbCollation";
            this.lbCollation.TabIndex = 36;
            this.lbCollation.Text = "C&ollation:";

            this.cbCollation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbCollation.Location = new Point(8, 245);
            this.cbCollation.Name = "cbCollation";
            this.cbCollation.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cbCollation.TabIndex = 37;
            this.cbCollation.Width = 332;
            this.cbCollation.QueryPopUp += new CancelEventHandler(this.cbCollation_QueryPopUp);

            this.edObjectName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.edObjectName.Size = new Size(203, 21);

            this.lbColumnType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbColumnType.Location = new Point(220, 8);

            this.cbColumnType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cbColumnType.Location = new Point(220, 24);
            this.cbColumnType.Size = new Size(119, 21);

            this.lbLength.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbLength.Location = new Point(220, 56);

            this.udLength.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.udLength.Location = new Point(220, 72);

            this.lbPrecision.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbPrecision.Location = new Point(220, 96);

            this.udPrecision.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.udPrecision.Location = new Point(220, 112);

            this.lbScale.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbScale.Location = new Point(284, 96);

            this.udScale.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.udScale.Location = new Point(284, 112);

            this.lbDefaultValue.Location = new Point(8, 273);

            this.edDefaultValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.edDefaultValue.Location = new Point(8, 289);
            this.edDefaultValue.Size = new Size(332, 20);

            this.lbComment.Location = new Point(8, 317);

            this.edComment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.edComment.Location = new Point(8, 333);
            this.edComment.Size = new Size(332, 20);

            this.ClientSize = new Size(348, 394);
            this.Name = "SqlColumnEditorForm";
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.gbIdentity, this.lbCollation, this.cbCollation });
            this.tlpCheckGroupLayoutControl.ResumeLayout(false);
            this.gbIdentity.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Called after InitializeComponent, so these resource strings replace the literal texts
        /// set there.
        /// </summary>
        private void LocalizeComponent()
        {
            lbSeed.Text = SqlObjectEditorsRes.SqlColumnEditorForm_lbSeed_Text;
            lbIncrement.Text = SqlObjectEditorsRes.SqlColumnEditorForm_lbIncrement_Text;
            gbIdentity.Text = SqlObjectEditorsRes.SqlColumnEditorForm_gbIdentity_Text;
            chkNotForReplication.Text = SqlObjectEditorsRes.SqlColumnEditorForm_chkNotForReplication_Text;
            lbCollation.Text = SqlObjectEditorsRes.SqlColumnEditorForm_lbCollation_Text;
        }
    }
}
