/*
 * Runs a WinForms dialog that edits one foreign key: the left group chooses constraint columns
 * from the owning table or view, the right group chooses a referenced database, a referenced
 * object and its columns, and the Advanced tab chooses update and delete rules. Every edit goes to
 * LocalConstraint and its local owner, and Post and GetScriptChanges build an ALTER TABLE script
 * by comparing LocalOwnerDbObject with OwnerDbObject. Each constraint list box mirrors, position
 * for position, key.Columns or key.ReferencedColumns, so every add, remove or move updates the
 * collection and the list together. The refTable field, the constraintIsIncomplete flag and the
 * inherited Loading and InnerChanging guards are shared by the handlers, and code that changes a
 * control itself raises InnerChanging so that handlers return early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Devart.DbForge.UI.Interfaces;

namespace Devart.DbForge.DbObjects
{
  public class DbForeignKeyEditorForm : DbObjectEditorForm
  {
    #region fields...

    /// <summary>
    /// Designer container; it owns imageList and is disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    protected Devart.Shell.Controls.TabControl tabControl;
    protected XtraTabPage tpGeneral;
    protected Devart.DbForge.Controls.DatabaseComboBox cbRefDatabases;
    protected XtraTabPage tpAdvanced;
    protected Shell.Controls.ComboBoxWithActiveItem cbRefTables;
    protected System.Windows.Forms.ImageList imageList;
    /// <summary>
    /// Referenced table or view currently shown on the right; FillRefTableGroupsColumns sets it and
    /// ResetRefData clears it, and lbxRefTableColumns items follow its Columns order.
    /// </summary>
    private IDbTable refTable;
    protected UserControl pnGeneral;
    private DevExpress.XtraEditors.GroupControl gbTable;
    private DevExpress.XtraEditors.SimpleButton btTableColumnDown;
    private DevExpress.XtraEditors.SimpleButton btTableColumnUp;
    private DevExpress.XtraEditors.LabelControl lbTableConstraintColumns;
    private DevExpress.XtraEditors.TextEdit edTableName;
    private DevExpress.XtraEditors.LabelControl lbTableName;
    private DevExpress.XtraEditors.CheckedListBoxControl lbxTableColumns;
    private DevExpress.XtraEditors.ListBoxControl lbxTableConstraintColumns;
    private DevExpress.XtraEditors.SimpleButton btTableColumnRemove;
    protected DevExpress.XtraEditors.LabelControl lbRefDatabaseName;
    private DevExpress.XtraEditors.GroupControl gbRefTable;
    private DevExpress.XtraEditors.SimpleButton btRefTableColumnDown;
    private DevExpress.XtraEditors.SimpleButton btRefTableColumnUp;
    protected DevExpress.XtraEditors.ListBoxControl lbxRefTableConstraintColumns;
    private DevExpress.XtraEditors.LabelControl lbRefTableConstraintColumns;
    protected DevExpress.XtraEditors.CheckedListBoxControl lbxRefTableColumns;
    private DevExpress.XtraEditors.LabelControl lbRefTableName;
    private DevExpress.XtraEditors.CheckEdit chkShowColumnDetails;
    private DevExpress.XtraEditors.SimpleButton btRefTableColumnRemove;
    public DevExpress.XtraEditors.ComboBoxEdit cbDeleteRule;
    protected DevExpress.XtraEditors.ComboBoxEdit cbUpdateRule;
    public DevExpress.XtraEditors.LabelControl lbDeleteRule;
    protected DevExpress.XtraEditors.LabelControl lbUpdateRule;
    /// <summary>
    /// Set only by SetControlReadOnly for pnGeneral; once true, the checking handlers cancel
    /// changes, the remove handlers return early and UpdateControls keeps the move and remove
    /// buttons disabled. This class never clears it.
    /// </summary>
    private bool constraintIsIncomplete;

    #endregion

    #region constructor...

    public DbForeignKeyEditorForm()
    {
      InitializeComponent();
      // Runs after InitializeComponent because it replaces the literal texts assigned there with
      // resource strings.
      Localizer_Localize(); 
      // The first image added becomes index 0, which tpGeneral uses, and the second becomes index
      // 1, which tpAdvanced uses.
      imageList.Images.Add(Shell.ServiceManager.Images.GetImage(1015));
      imageList.Images.Add(Shell.ServiceManager.Images.GetImage(18));
      tabControl.Images = imageList;
      tabControl.BringToFront();
      // Set automatical refresh
      cbRefTables.ObjectsGetter = GetAllModelTables;
      cbRefTables.Properties.ActiveItem = Shell.ControlsSR.ComboBoxWithActiveItemRefresh;
      btTableColumnUp.Image = btRefTableColumnUp.Image = Shell.ServiceManager.Images.GetImage(55);
      btTableColumnDown.Image = btRefTableColumnDown.Image = Shell.ServiceManager.Images.GetImage(54);
      btTableColumnRemove.Image = btRefTableColumnRemove.Image = Shell.ServiceManager.Images.GetImage(8);
      // Both rule lists hold the same three items in this order; LoadToControls falls back to
      // index 1, "NO ACTION", when the stored rule is missing or not in the list.
      cbUpdateRule.Properties.Items.AddRange(new object[] { "CASCADE", "NO ACTION", "SET NULL" });
      cbDeleteRule.Properties.Items.AddRange(new object[] { "CASCADE", "NO ACTION", "SET NULL" });
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region properties...

    protected override DbObjectCollection ObjectCollection
    {
      // Cast of the original owner to IDbTable; the editor expects the owner to expose a
      // Constraints collection.
      get { return (DbObjectCollection)((IDbTable)OwnerDbObject).Constraints; }
    }

    protected override DbObjectCollection LocalObjectCollection
    {
      get { return (DbObjectCollection)((IDbTable)LocalOwnerDbObject).Constraints; }
    }

    protected override string HelpKeyword
    {
      get
      {
        // Virtual relations on the General tab get their own help keyword; every other case uses
        // the Tag of the selected page.
        if ((this.EditorFormMode & EditorFormMode.Virtual) == EditorFormMode.Virtual && tabControl.SelectedTabPage == tpGeneral)
        {
          return Utils.DbHelpKeywords.VirtualRelationEditor;
        }

        return (string)tabControl.SelectedTabPage.Tag;
      }
    }

    protected DbForeignKey LocalConstraint
    {
      get { return (DbForeignKey)LocalDbObject; }
    }

    #endregion

    #region methods...

    /// <summary>
    /// Changing the referenced database or table name clears the referenced columns, because they
    /// named columns of the previous target; "ReferencedColumn" replaces the whole list with one
    /// column, and unknown property names are ignored.
    /// </summary>
    public override void SetProperty(string propertyName, object value)
    {
      switch (propertyName)
      {
        case "ReferencedTableOwner":
          LocalConstraint.ReferencedTableDatabase = (string)value;
          LocalConstraint.ReferencedColumns.Clear();
          break;
        case "ReferencedTableName":
          LocalConstraint.ReferencedTableName = (string)value;
          LocalConstraint.ReferencedColumns.Clear();
          break;
        case "ReferencedColumn":
          DbForeignKey fk = LocalConstraint;
          fk.ReferencedColumns.Clear();
          fk.ReferencedColumns.Add((string)value);
          break;
      }
    }

    protected override void InitializeInternal(EditorFormMode editorFormMode, IDbObject dbObject, IDbObject ownerDbObject)
    {
      base.InitializeInternal(editorFormMode, dbObject, ownerDbObject);
      // Services are resolved from a container keyed by the connection's provider, so each
      // provider supplies its own database combo presenter.
      var container = Shell.ServiceManager.GetContainer(LocalOwnerDbObject.ConnectionSupport.Provider);
      cbRefDatabases.Presenter = container.Resolve<IDatabaseComboBoxPresenter>();

      DbForeignKey key = LocalConstraint;
      // The referenced group caption reads as a table when the owner is a DbTable and as a view
      // otherwise, replacing the caption set by Localizer_Localize.
      if (key.OwnerObject is DbTable)
        gbRefTable.Text = DbEditorsRes.DbForeignKeyEditorForm_gbRefTable_Text;
      else
        gbRefTable.Text = DbEditorsRes.DbForeignKeyEditorForm_gbRefView_Text;

      // The owner group caption comes from a resource chosen by the owner's object type.
      gbTable.Text = DbForgeUtils.GetStringResourceByType(key.OwnerObject.ObjectType);
    }

    protected override bool Post()
    {
      // The edit helper receives the compare script and the original owner; the result of applying
      // the change is whatever the helper returns.
      return Shell.ServiceManager.GetContainer(LocalOwnerDbObject.ConnectionSupport.Provider).Resolve<IDbObjectEditHelper>().Post(GetCompareScript(), OwnerDbObject);
    }

    protected override string GetScriptChanges()
    {
      return GetCompareScript();
    }

    protected override void SetControlReadOnly(Control control)
    {
      // Controls other than pnGeneral take the base read-only treatment; pnGeneral is instead
      // disabled child by child.
      if (control != pnGeneral)
        base.SetControlReadOnly(control);
      else
      {
        // Marks the constraint as not editable for the rest of the form's life; the handlers check
        // this flag instead of relying on disabled controls.
        constraintIsIncomplete = true;
        // Setting controls enabled=false instead of readonly=true.
        foreach (Control ctrl in pnGeneral.Controls)
          if (ctrl == gbTable || ctrl == gbRefTable)
          {
            // The four column list boxes and chkShowColumnDetails stay enabled, so column types
            // can still be toggled, while their check changes are cancelled by the
            // constraintIsIncomplete checks.
            foreach (Control childCtrl in ctrl.Controls)
              if (childCtrl != lbxTableColumns && childCtrl != lbxTableConstraintColumns &&
                  childCtrl != lbxRefTableColumns && childCtrl != lbxRefTableConstraintColumns)
                childCtrl.Enabled = false;
          }
          else if (ctrl != chkShowColumnDetails)
            ctrl.Enabled = false;
      }
    }

    protected virtual void AddConstraintColumn(IDataReader reader)
    {
    }

    protected override void LoadToControls()
    {
      base.LoadToControls();
      if ((this.EditorFormMode & EditorFormMode.Virtual) == EditorFormMode.Virtual)
      {
        // Virtual mode only changes the window caption; loading continues the same way.
        Text = DbEditorsSR.DbVirtualForeignKeyEditorForm_Text;
      }

      DbForeignKey key = LocalConstraint;
      IDbTable dbTable = (IDbTable)key.OwnerObject;

      edTableName.Text = NameConverter.Validate(LocalOwnerDbObject.Name);
      // Loads the owner's columns before they are listed, so that check states line up with
      // dbTable.Columns indices.
      dbTable.Columns.CreateChildren(null, null, false, dbTable.SchemaType, null);
      // Item i of lbxTableColumns is column i of the owner; lbxTableColumns_ItemChecking relies on
      // this to map e.Index back to a column.
      for (int i = 0; i < dbTable.Columns.Count; i++)
      {
        DbColumn column = (DbColumn)dbTable.Columns[i];
        bool isChecked = (key.Columns.IndexOf(column) != -1);
        lbxTableColumns.Items.Add(GetDescriptionColumn(column, chkShowColumnDetails.Checked),
                                  isChecked);
      }

      // Lists the constraint columns in key order; a column that is no longer in the table keeps
      // its place but gets the invalid suffix from GetDescriptionInvalidColumn.
      for (int i = 0; i < key.Columns.Count; i++)
      {
        IDbColumn column = key.Columns[i];
        bool isCorrectRef =
          dbTable.Columns.IndexOf(column) !=
          -1; // Check is column in base table if not write what constraint column invalid

        lbxTableConstraintColumns.Items.Add(GetDescriptionInvalidColumn(column.Name,
                                                                        isCorrectRef));
      }

      cbRefDatabases.ConnectionSupport = LocalDbObject.ConnectionSupport;
      cbRefDatabases.SetValue(LocalConstraint.ReferencedTableDatabase);

      // With no referenced table name, the right group stays empty until the user picks a table.
      if (!String.IsNullOrEmpty(key.ReferencedTableName))
      {
        cbRefTables.SetValue(key.ReferencedTableName);
        DbForeignKey oldLocalConstr = (DbForeignKey)DbObject;
        // True when no referenced columns are stored and either a new key already names a database
        // and table or the referenced database or table differs from DbObject's. For example, an
        // existing key whose table was renamed and whose columns were cleared yields true, so
        // FillRefTableGroupsColumns(false) fills columns from the primary or unique key.
        bool isConstraintIncomplete = (((this.EditorFormMode & EditorFormMode.Create) == EditorFormMode.Create &&
                                       !String.IsNullOrEmpty(key.ReferencedTableDatabase) &&
                                       !String.IsNullOrEmpty(key.ReferencedTableName)) ||
                                      (String.Compare(oldLocalConstr.ReferencedTableDatabase, key.ReferencedTableDatabase) !=
                                       0 ||
                                       String.Compare(oldLocalConstr.ReferencedTableName, key.ReferencedTableName) != 0)) &&
                                      key.ReferencedColumns.Count == 0;
        // This local value is unrelated to the constraintIsIncomplete field; false here loads the
        // stored referenced columns and true picks the target's unique columns.
        FillRefTableGroupsColumns(!isConstraintIncomplete);
      }
      if (LocalConstraint.DeleteRule != null)
        cbDeleteRule.SelectedIndex = cbDeleteRule.Properties.Items.IndexOf(LocalConstraint.DeleteRule);
      if (LocalConstraint.UpdateRule != null)
        cbUpdateRule.SelectedIndex = cbUpdateRule.Properties.Items.IndexOf(LocalConstraint.UpdateRule);
      // An unmatched or missing delete rule leaves index -1, so the combo is set to "NO ACTION"
      // and the constraint is updated to match it.
      if (cbDeleteRule.SelectedIndex == -1)
      {
        cbDeleteRule.SelectedIndex = 1;
        LocalConstraint.DeleteRule = cbDeleteRule.Text;
      }
      // Same fallback for the update rule, keeping the combo and LocalConstraint.UpdateRule equal.
      if (cbUpdateRule.SelectedIndex == -1)
      {
        cbUpdateRule.SelectedIndex = 1;
        LocalConstraint.UpdateRule = cbUpdateRule.Text;
      }

      UpdateControls();
    }

    /// <summary>
    /// Clears everything tied to the previous referenced table, including the constraint's
    /// referenced columns, before another table is loaded.
    /// </summary>
    protected void ResetRefData()
    {
      refTable = null;
      lbxRefTableColumns.Items.Clear();
      lbxRefTableConstraintColumns.Items.Clear();
      LocalConstraint.ReferencedColumns.Clear();
      UpdateControls();
    }

    protected override bool CanApply()
    {
      DbForeignKey key = LocalConstraint;
      // Needs at least one constraint column, an equal count of referenced columns, a selected
      // table and database, and a non-empty referenced list; for example, two local columns
      // against one referenced column cannot be applied.
      return
        base.CanApply() && key.Columns.Count > 0 && key.Columns.Count == key.ReferencedColumns.Count &&
          cbRefTables.SelectedItem != null && lbxRefTableConstraintColumns.Items.Count > 0 
          && cbRefDatabases.SelectedItem != null;
    }

    protected override void UpdateControls()
    {
      base.UpdateControls();

      // Moving needs two or more items; with three items and index 2 selected, Up is enabled and
      // Down is not, and with nothing selected (-1) both are off.
      if (lbxTableConstraintColumns.Items.Count < 2)
        btTableColumnUp.Enabled = btTableColumnDown.Enabled = false;
      else
      {
        btTableColumnUp.Enabled = lbxTableConstraintColumns.SelectedIndex > 0 && !constraintIsIncomplete;
        btTableColumnDown.Enabled = lbxTableConstraintColumns.SelectedIndex != -1 &&
                                    lbxTableConstraintColumns.SelectedIndex < lbxTableConstraintColumns.Items.Count - 1 && !constraintIsIncomplete;
      }
      // Remove only needs a non-empty list; the remove handler itself returns when nothing is
      // selected.
      btTableColumnRemove.Enabled = lbxTableConstraintColumns.Items.Count > 0 && !constraintIsIncomplete;

      // The referenced side gates the move buttons on the count of lbxRefTableColumns and then
      // applies the same selection rules to the referenced constraint list.
      if (lbxRefTableColumns.Items.Count < 2)
        btRefTableColumnUp.Enabled = btRefTableColumnDown.Enabled = false;
      else
      {
        btRefTableColumnUp.Enabled = lbxRefTableConstraintColumns.SelectedIndex > 0 && !constraintIsIncomplete;
        btRefTableColumnDown.Enabled = lbxRefTableConstraintColumns.SelectedIndex != -1 &&
                                       lbxRefTableConstraintColumns.SelectedIndex < lbxRefTableConstraintColumns.Items.Count - 1 && !constraintIsIncomplete;
      }
      btRefTableColumnRemove.Enabled = lbxRefTableConstraintColumns.Items.Count > 0 && !constraintIsIncomplete;
    }

    protected override bool ConfirmApplyChanges()
    {
      if (!base.ConfirmApplyChanges())
        return false;

      IDbTable dbTable = (IDbTable)OwnerDbObject;

      // A name clash is checked on create, or when the name changed by a case-insensitive
      // comparison, against the original owner's constraints, so renaming only the case of the
      // name is not treated as a clash.
      if (((EditorFormMode & EditorFormMode.Create) == EditorFormMode.Create || string.Compare(this.DbObject.Name, this.LocalDbObject.Name, StringComparison.InvariantCultureIgnoreCase) != 0) && dbTable.Constraints.IndexOf(LocalDbObject.Name) != -1)
      {
        // Warns, returns focus to the name box and blocks applying.
        Shell.ServiceManager.Messages.ShowWarning(this, Devart.DbForge.DbErrorsRes.ConstraintAlreadyExists, LocalDbObject.Name);
        edObjectName.Focus();
        return false;
      }
      return true;
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // Forces one layout pass once the form is shown at its final size, so ResizeGroups runs even
      // without a user resize.
      OnResize(EventArgs.Empty);
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      ResizeGroups();
    }

    protected virtual void SetConstraintDatabase()
    {
      // Stores the display string of the selected database; derived forms can override how the
      // database is recorded.
      LocalConstraint.ReferencedTableDatabase = cbRefDatabases.SelectedItem.ToString();
    }

    #endregion

    #region private methods...
    private string GetCompareScript()
    {
      Shell.IIocContainer container = Shell.ServiceManager.GetContainer(LocalOwnerDbObject.ConnectionSupport.Provider);
      DbObjectEditHelper helper = (DbObjectEditHelper)container.Resolve<IDbObjectEditHelper>();
      // Minimal synchronization options are created and then adjusted by TuneOptions before the
      // script is built.
      var options = container.Resolve<IDbObjectScriptGenerationHelper>().CreateMinimalSynchronizationOptions();
      TuneOptions(options); 

      // The script is the difference between the local owner, which holds the edited constraint,
      // and the original owner.
      return helper.GetAlterTableScript((IDbTable)LocalOwnerDbObject, OwnerDbObject, options);
    }

    private void ResizeGroups()
    {
      // Guards resizes that arrive before InitializeComponent has created the groups.
      if (gbTable != null)
      {
        // Splits pnGeneral into two halves; at width 504 each group is 236 wide, the name box and
        // database combo are 204 wide, the right group starts at 260 and the database label and
        // combo at 276.
        gbTable.Width = gbRefTable.Width = pnGeneral.Width / 2 - 16;
        edObjectName.Width = cbRefDatabases.Width = pnGeneral.Width / 2 - 48;
        gbRefTable.Left = pnGeneral.Width / 2 + 8;
        lbRefDatabaseName.Left = cbRefDatabases.Left = pnGeneral.Width / 2 + 24;
      }
    }

    /// <summary>
    /// Creates a name for the constraint
    /// </summary>
    private void SetName()
    {
      // Only a new key whose name the user has not typed gets a generated name; edits and manual
      // names are left alone.
      if ((EditorFormMode & EditorFormMode.Create) == EditorFormMode.Create && !NameChangedManually)
      {
        DbForeignKey key = LocalConstraint;
        key.Name = key.GenerateDefaultName();
        // Raised around the text update so handlers that check InnerChanging treat the change as
        // internal; the finally block restores it even if the update throws.
        InnerChanging = true;
        try
        {
          edObjectName.Text = NameConverter.Validate(key.Name);
        }
        finally
        {
          InnerChanging = false;
        }
      }
    }

    /// <summary>
    /// Returns the column description
    /// </summary>
    /// <returns>Returns the column description</returns>
    private static string GetDescriptionColumn(DbColumn column, bool showType)
    {
      // Builds the display text as the name, then the type in angle brackets when showType is set,
      // then the primary-key abbreviation in parentheses, or the unique abbreviation only for a
      // column that is not primary.
      StringBuilder description = new StringBuilder(column.Name);

      if (showType)
      {
        description.Append(" <").Append(column.DataType.GetTypeString(column.ServerInformation)).Append(">");
      }
      if (column.IsPrimary)
      {
        description.Append(" (" + Devart.DbForge.DbStringsRes.PrimaryKeyAbbr + ")");
      }
      else
      {
        if (column.IsUnique)
        {
          description.Append(" (" + Devart.DbForge.DbStringsRes.UniqueKeyAbbr + ")");
        }
      }

      return description.ToString();
    }

    private static string GetDescriptionInvalidColumn(string columnName, bool isCorrectRef)
    {
      // Valid names appear unchanged; others get the invalid-column resource text in parentheses,
      // and lbxTableColumns_DrawItem and lbxRefTableColumns_DrawItem gray such entries.
      if (isCorrectRef)
        return columnName;
      else
        return columnName + " (" + Devart.DbForge.DbStringsRes.DbForeignKeyInvalidColumn + ")";
    }

    /// <summary>
    /// Supplies the names for cbRefTables; the All argument is not read.
    /// </summary>
    private ICollection GetAllModelTables(bool All)
    {
      ICollection<string> namesCollection = new List<string>();
      DbForeignKey key = LocalConstraint;
      DbObjectCollection tables = null;
      // Generic schema connections always load the connection's database and filter by owner;
      // other connections load the referenced database and filter by schema.
      string database = (key.ConnectionSupport.SchemaType == SchemaType.Generic) ? key.ConnectionSupport.Database : key.ReferencedTableDatabase;
      DbDatabase requestedDatabase = (DbDatabase)key.ConnectionSupport.CreateObjectByType(NameConverter.Validate(database), true, true, true, null, "Database");
      // The list offers tables when the foreign key belongs to a table and views otherwise.
      if (key.OwnerObject is DbTable)
        tables = requestedDatabase.Tables;
      else
        tables = requestedDatabase.Views;

      // Children are loaded only once per collection; later calls reuse the filled collection.
      if (!tables.Filled)
        tables.CreateChildren(null, null, false, requestedDatabase.SchemaType, null);
      if (key.ConnectionSupport.SchemaType == SchemaType.Generic)
      {
        foreach (IDbObject child in tables)
          if (NameConverter.Compare(child.Owner, key.ReferencedTableDatabase) == 0)
            namesCollection.Add(child.Name);
      }
      else
      {
        foreach (IDbObject child in tables)
        {
          // Objects with no schema or with the referenced schema qualify, and duplicate names are
          // added once.
          if (String.IsNullOrEmpty(child.SchemaName) || child.SchemaName == LocalConstraint.ReferencedTableSchema)
          {
            if (!namesCollection.Contains(child.Name))
              namesCollection.Add(child.Name);
          }
        }
      }
      // The owner's own name is always offered, so a key can reference its own table.
      if (!namesCollection.Contains(LocalOwnerDbObject.Name))
        namesCollection.Add(LocalOwnerDbObject.Name);
      return (ICollection)namesCollection;
    }

    #endregion

    #region event handlers...

    private void cbRefTables_EditValueChanged(object sender, EventArgs e)
    {
      // Ignores changes made while loading or by code that raised InnerChanging, and raises
      // InnerChanging itself so nested handlers stay quiet.
      if (Loading || InnerChanging) return;
      InnerChanging = true;
      try
      {
        ReferencedTableChanged();
      }
      finally
      {
        InnerChanging = false;
      }
    }

    private bool RequestRefTable(bool describeFields)
    {
      // True when the server does not support unique indexes as foreign key targets; the return
      // value tells GetUniqueColumns to search unique constraints instead of unique indexes.
      bool refIndepentIndex = !refTable.ServerInformation.IsPropertySupported("SupportsUniqueIndexesForFK");

      //Supports only primary key, unique constraint or unique index as target for a foreign key 
      if (refIndepentIndex)
        refTable.Describe(new string[] { "Column", "Constraint", "ConstraintColumns" }, describeFields);
      else
        refTable.Describe(new string[] { "Column", "Constraint", "ConstraintColumns", "Index", "IndexColumn", "IndexConstraint" }, describeFields);

      return refIndepentIndex;
    }

    private void FillRefTableGroupsColumns(bool add)
    {
      DbForeignKey key = LocalConstraint;
      // An ordinal match with the owner's name marks a self-reference; then no describe is
      // requested and unique constraints are searched.
      bool isLocalRef = (String.CompareOrdinal(key.ReferencedTableName, LocalOwnerDbObject.Name) == 0);
      bool refIndepentIndex = isLocalRef;
      // The target is created with the owner's object type; if that does not yield an IDbTable,
      // the method returns and both referenced lists stay empty.
      refTable = key.ConnectionSupport.CreateObjectByType(key.FullReferencedName, true, false, false, null, LocalOwnerDbObject.ObjectType) as IDbTable;
      if (refTable == null)
        return;
      if (!isLocalRef)
        refIndepentIndex = RequestRefTable(false);

      DbColumnCollection uniqueColumns = null;

      // Auto-selection only happens when add is false; with add true the stored referenced columns
      // are shown as they are.
      if (!add && refTable != null)
        uniqueColumns = GetUniqueColumns(refIndepentIndex);

      for (int i = 0; i < refTable.Columns.Count; i++)
      {
        DbColumn column = (DbColumn)refTable.Columns[i];
        bool isChecked;

        // Item i of lbxRefTableColumns is column i of refTable, which
        // lbxRefTableColumns_ItemChecking and chkShowColumnDetails_CheckedChanged rely on.
        if (add)
          isChecked = key.ReferencedColumns.IndexOf(column.Name) != -1;
        else
          // adding unique columns of referenced table to list of columns to reference.
          isChecked = uniqueColumns != null && uniqueColumns.IndexOf(column.Name) != -1;

        lbxRefTableColumns.Items.Add(GetDescriptionColumn(column, chkShowColumnDetails.Checked), isChecked);
      }
      // Stored referenced columns are listed in key order, with names missing from refTable marked
      // invalid.
      if (add)
        for (int i = 0; i < key.ReferencedColumns.Count; i++)
        {
          string refColumnName = key.ReferencedColumns[i];
          // Check is column in reference table if not write what constraint column invalid
          bool isCorrectRef = refTable.Columns.IndexOf(refColumnName) != -1;

          lbxRefTableConstraintColumns.Items.Add(GetDescriptionInvalidColumn(refColumnName, isCorrectRef));
        }
      else if (uniqueColumns != null)
        for (int i = 0; i < uniqueColumns.Count; i++)
        {
          DbColumn column = uniqueColumns[i];
          key.ReferencedColumns.Add(column.Name);
          lbxRefTableConstraintColumns.Items.Add(column.Name);
        }
    }

    /// <summary>
    /// Search order is the primary key (only for a DbTable), then the first unique-key constraint
    /// or, when unique indexes are supported, the first unique DbIndex; otherwise null, and nothing
    /// is auto-selected.
    /// </summary>
    private DbColumnCollection GetUniqueColumns(bool refIndepentIndex)
    {
      IDbTable table = refTable;

      DbTable dbTable = table as DbTable;
      if (dbTable != null && dbTable.PrimaryKey != null)
      {
        return dbTable.PrimaryKey.Columns;
      }
      if (refIndepentIndex)
      {
        foreach (object constraint in table.Constraints)
        {
          IDbConstraint dbConstraint = constraint as IDbConstraint;
          if (dbConstraint != null && dbConstraint.Type == "UniqueKey")
            return (DbColumnCollection)dbConstraint.Columns;
        }
      }
      else
      {
        for (int i = 0; i < table.Indexes.Count; i++)
          if (table.Indexes[i] is DbIndex && ((DbIndex)table.Indexes[i]).Unique)
            return ((DbIndex)table.Indexes[i]).Columns;
      }

      return null;
    }

    private void cbRefDatabases_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Ignores changes during loading or internal updates.
      if (Loading || InnerChanging) return;
      ReferencedDatabaseChanged();
    }

    private void ReferencedDatabaseChanged()
    {
      // Clears the table choice before recording the new database.
      cbRefTables.Clear();
      SetConstraintDatabase();
    }

    private void ReferencedTableChanged()
    {
      // Clears old referenced data before LocalConstraint.ReferencedTableName is set, which must
      // happen before FillRefTableGroupsColumns because that method reads the key's referenced
      // name.
      ResetRefData();
      if (cbRefTables.SelectedItem == null)
        return;

      LocalConstraint.ReferencedTableName = cbRefTables.Text;
      FillRefTableGroupsColumns(false);
      UpdateControls();
      // Regenerates the default name last, after the new target and columns are set.
      SetName();
    }

    private void lbxTableColumns_ItemChecking(object sender, DevExpress.XtraEditors.Controls.ItemCheckingEventArgs e)
    {
      if (Loading || InnerChanging) return;
      // Cancelling the event keeps the check box unchanged, so the list and the constraint cannot
      // drift apart.
      if (ReadOnly || constraintIsIncomplete)
      {
        e.Cancel = true;
        return;
      }

      DbForeignKey key = LocalConstraint;
      // e.Index maps straight into the owner's columns because LoadToControls added items in that
      // order.
      DbColumn newColumn = (DbColumn)((IDbTable)LocalOwnerDbObject).Columns[e.Index];

      if (e.NewValue == CheckState.Checked)
      {
        // A newly checked column is appended to the end of both the key and the constraint list.
        key.Columns.Add(newColumn);
        lbxTableConstraintColumns.Items.Add(newColumn.Name);
      }
      else
      {
        // Unchecking removes the column at its key position, which is also its index in the
        // constraint list because the two mirror each other.
        int ind = key.Columns.IndexOf(newColumn);
        key.Columns.RemoveAt(ind);
        lbxTableConstraintColumns.Items.RemoveAt(ind);
      }
      UpdateControls();
    }

    private void lbxRefTableColumns_ItemChecking(object sender, DevExpress.XtraEditors.Controls.ItemCheckingEventArgs e)
    {
      if (Loading || InnerChanging) return;
      if (ReadOnly || constraintIsIncomplete)
      {
        e.Cancel = true;
        return;
      }

      DbForeignKey key = LocalConstraint;
      // e.Index maps into refTable.Columns because FillRefTableGroupsColumns listed them in that
      // order.
      DbColumn column = (DbColumn)refTable.Columns[e.Index];
      if (e.NewValue == CheckState.Checked)
      {
        key.ReferencedColumns.Add(column.Name);
        lbxRefTableConstraintColumns.Items.Add(column.Name);
      }
      else
      {
        int ind = key.ReferencedColumns.IndexOf(column.Name);
        key.ReferencedColumns.RemoveAt(ind);
        lbxRefTableConstraintColumns.Items.RemoveAt(ind);
      }
      // Referenced column changes can alter the generated default name, so it is regenerated in
      // create mode.
      SetName();
      UpdateControls();
    }

    /// <summary>
    /// Handles both Up and Down; the designer wires btTableColumnDown to this method and sender
    /// tells the direction.
    /// </summary>
    private void btTableColumnUp_Click(object sender, EventArgs e)
    {
      DbForeignKey foreignKey = LocalConstraint;
      int ind = lbxTableConstraintColumns.SelectedIndex;
      System.Windows.Forms.Control focusedControl = null;

      // Moving to an end disables the pressed button, so focus moves to the opposite one; with
      // three items, Down at index 1 moves the item to 2 and focuses Up, and Up at index 1 moves
      // it to 0 and focuses Down.
      if (sender == btTableColumnDown && ind == lbxTableConstraintColumns.Items.Count - 2)
      {
        focusedControl = btTableColumnUp;
      }
      else if (sender == btTableColumnUp && ind == 1)
      {
        focusedControl = btTableColumnDown;
      }

      // Reorders the key first and then rebuilds the list from it, so the list always matches
      // key.Columns.
      foreignKey.Columns.Move(ind, (sender == btTableColumnUp) ? ind - 1 : ind + 1);

      // Suspends repainting while the list is rebuilt; the finally block ends the update even if
      // rebuilding fails.
      lbxTableConstraintColumns.BeginUpdate();
      lbxTableConstraintColumns.Items.BeginUpdate();
      try
      {
        lbxTableConstraintColumns.Items.Clear();
        for (int i = 0; i < foreignKey.Columns.Count; i++)
          lbxTableConstraintColumns.Items.Add(foreignKey.Columns[i].Name);
        lbxTableConstraintColumns.SelectedIndex = (sender == btTableColumnUp) ? ind - 1 : ind + 1;
      }
      finally
      {
        lbxTableConstraintColumns.Items.EndUpdate();
        lbxTableConstraintColumns.EndUpdate();
      }

      UpdateControls();

      if (focusedControl != null)
        focusedControl.Focus();
      else
        ((Control)sender).Focus();
    }

    private void btRefTableColumnUp_Click(object sender, EventArgs e)
    {
      DbForeignKey localC = LocalConstraint;
      int ind = lbxRefTableConstraintColumns.SelectedIndex;
      Control focusedControl = null;

      if (sender == btRefTableColumnDown && ind == lbxRefTableConstraintColumns.Items.Count - 2)
      {
        focusedControl = btRefTableColumnUp;
      }
      else if (sender == btRefTableColumnUp && ind == 1)
      {
        focusedControl = btRefTableColumnDown;
      }

      // Referenced columns are plain names, so the move is a remove followed by an insert at the
      // new position.
      String s = localC.ReferencedColumns[ind];
      localC.ReferencedColumns.RemoveAt(ind);
      int newpos = (sender == btRefTableColumnUp) ? ind - 1 : ind + 1;
      localC.ReferencedColumns.Insert(newpos, s);

      lbxRefTableConstraintColumns.BeginUpdate();
      lbxRefTableConstraintColumns.Items.BeginUpdate();
      try
      {
        lbxRefTableConstraintColumns.Items.Clear();
        for (int i = 0; i < localC.ReferencedColumns.Count; i++)
          lbxRefTableConstraintColumns.Items.Add(localC.ReferencedColumns[i]);
        lbxRefTableConstraintColumns.SelectedIndex = newpos;
      }
      finally
      {
        lbxRefTableConstraintColumns.Items.EndUpdate();
        lbxRefTableConstraintColumns.EndUpdate();
      }

      UpdateControls();

      if (focusedControl != null)
        focusedControl.Focus();
      else
        ((Control)sender).Focus();
    }

    private void btTableColumnRemove_Click(object sender, EventArgs e)
    {
      btTableColumnRemove_Click_1(sender, e);
    }

    private void btRefTableColumnRemove_Click(object sender, EventArgs e)
    {
      btRefTableColumnRemove_Click_1(sender, e);
    }

    /// <summary>
    /// Shared by both constraint lists, so button states follow any selection change.
    /// </summary>
    private void lbxTableConstraintColumns_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateControls();
    }

    private void Constraint_xUpdateRule_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Loading is skipped because LoadToControls sets the rules itself.
      if (LocalConstraint != null && !Loading)
      {
        LocalConstraint.UpdateRule = cbUpdateRule.Text;
      }
    }

    private void Constraint_xDeleteRule_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (LocalConstraint != null && !Loading)
      {
        LocalConstraint.DeleteRule = cbDeleteRule.Text;
      }
    }

    private void chkShowColumnDetails_CheckedChanged(object sender, EventArgs e)
    {
      bool showDetails = chkShowColumnDetails.Checked;
      IDbTable table = (IDbTable)LocalOwnerDbObject;

      // Rewrites item text in place; check states and order are untouched.
      lbxTableColumns.Items.BeginUpdate();
      try
      {
        for (int i = 0; i < table.Columns.Count; i++)
        {
          lbxTableColumns.Items[i].Value = GetDescriptionColumn((DbColumn)table.Columns[i], showDetails);
        }
      }
      finally
      {
        lbxTableColumns.Items.EndUpdate();
      }

      if (refTable != null)
      {
        lbxRefTableColumns.Items.BeginUpdate();
        try
        {
          // Bounded by both counts so a partly filled list is not indexed past its end.
          for (int i = 0; i < refTable.Columns.Count && i < lbxRefTableColumns.Items.Count; i++)
          {
            lbxRefTableColumns.Items[i].Value = GetDescriptionColumn((DbColumn)refTable.Columns[i], showDetails);
          }
        }
        finally
        {
          lbxRefTableColumns.Items.EndUpdate();
        }
      }
    }

    private void btTableColumnRemove_Click_1(object sender, EventArgs e)
    {
      int ind = lbxTableConstraintColumns.SelectedIndex;
      // Does nothing without a selection or when the constraint is locked.
      if (ind == -1 || constraintIsIncomplete)
        return;

      DbForeignKey constraint = LocalConstraint;
      DbColumn columnToDelete = constraint.Columns[ind];

      constraint.Columns.RemoveAt(ind);
      lbxTableConstraintColumns.Items.RemoveAt(ind);

      // Finds the removed column among the owner's columns to uncheck it in the available list.
      ind = ((IDbTable)LocalOwnerDbObject).Columns.IndexOf(columnToDelete);
      if (ind != -1)
      {
        // Raised so that lbxTableColumns_ItemChecking returns early instead of removing the column
        // a second time.
        InnerChanging = true;
        try
        {
          lbxTableColumns.SetItemChecked(ind, false);
        }
        finally
        {
          InnerChanging = false;
        }
      }
    }

    private void btRefTableColumnRemove_Click_1(object sender, EventArgs e)
    {
      int ind = lbxRefTableConstraintColumns.SelectedIndex;
      if (ind == -1 || constraintIsIncomplete)
        return;

      DbForeignKey constraint = LocalConstraint;
      String columnToDelete = constraint.ReferencedColumns[ind];

      constraint.ReferencedColumns.RemoveAt(ind);
      lbxRefTableConstraintColumns.Items.RemoveAt(ind);

      // refTable.Columns is searched by name because referenced columns are stored as names.
      ind = refTable.Columns.IndexOf(columnToDelete);
      if (ind != -1)
      {
        // Raised so that lbxRefTableColumns_ItemChecking returns early instead of removing the
        // name again.
        InnerChanging = true;
        try
        {
          lbxRefTableColumns.SetItemChecked(ind, false);
        }
        finally
        {
          InnerChanging = false;
        }
      }
      SetName();
    }

    private void lbxTableColumns_DrawItem(object sender, ListBoxDrawItemEventArgs e)
    {
      // Wired to lbxTableConstraintColumns, so e.Index indexes key.Columns; columns missing from
      // the owner are drawn gray.
      DbColumn column = LocalConstraint.Columns[e.Index];
      if (((IDbTable)LocalOwnerDbObject).Columns.IndexOf(column) == -1)
        e.Appearance.ForeColor = SystemColors.GrayText;
    }

    private void lbxRefTableColumns_DrawItem(object sender, ListBoxDrawItemEventArgs e)
    {
      // Wired to lbxRefTableConstraintColumns; names missing from refTable are drawn gray.
      string column = LocalConstraint.ReferencedColumns[e.Index];
      if (refTable.Columns.IndexOf(column) == -1)
        e.Appearance.ForeColor = SystemColors.GrayText;
    }

    #endregion

    private void tabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
    {
      // Switching tabs lays out the groups again, because pnGeneral may have been resized while
      // hidden.
      ResizeGroups();
    }

    private void lbxTableConstraintColumns_DoubleClick(object sender, EventArgs e)
    {
      // Double-click and the Delete key reuse the remove handlers with null arguments; those
      // handlers do not read their arguments.
      btTableColumnRemove_Click_1(null, null);
    }

    private void lbxRefTableConstraintColumns_DoubleClick(object sender, EventArgs e)
    {
      btRefTableColumnRemove_Click_1(null, null);
    }

    private void lbxTableConstraintColumns_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        btTableColumnRemove_Click_1(null, null);
      }
    }

    private void refConstraintColumns_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        btRefTableColumnRemove_Click_1(null, null);
      }
    }

    #region designer...

    /// <summary>
    /// Designer layout; the literal texts set here are replaced by Localizer_Localize, and both
    /// move buttons of each group share one click handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.tabControl = new Devart.Shell.Controls.TabControl();
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      this.tpGeneral = new DevExpress.XtraTab.XtraTabPage();
      this.tpAdvanced = new DevExpress.XtraTab.XtraTabPage();
      this.pnGeneral = new System.Windows.Forms.UserControl();
      this.gbTable = new DevExpress.XtraEditors.GroupControl();
      this.btTableColumnDown = new DevExpress.XtraEditors.SimpleButton();
      this.btTableColumnUp = new DevExpress.XtraEditors.SimpleButton();
      this.btTableColumnRemove = new DevExpress.XtraEditors.SimpleButton();
      this.lbxTableConstraintColumns = new DevExpress.XtraEditors.ListBoxControl();
      this.lbTableConstraintColumns = new DevExpress.XtraEditors.LabelControl();
      this.lbxTableColumns = new DevExpress.XtraEditors.CheckedListBoxControl();
      this.edTableName = new DevExpress.XtraEditors.TextEdit();
      this.lbTableName = new DevExpress.XtraEditors.LabelControl();
      this.lbRefDatabaseName = new DevExpress.XtraEditors.LabelControl();
      this.gbRefTable = new DevExpress.XtraEditors.GroupControl();
      this.cbRefTables = new Devart.Shell.Controls.ComboBoxWithActiveItem();
      this.btRefTableColumnDown = new DevExpress.XtraEditors.SimpleButton();
      this.btRefTableColumnUp = new DevExpress.XtraEditors.SimpleButton();
      this.btRefTableColumnRemove = new DevExpress.XtraEditors.SimpleButton();
      this.lbxRefTableConstraintColumns = new DevExpress.XtraEditors.ListBoxControl();
      this.lbRefTableConstraintColumns = new DevExpress.XtraEditors.LabelControl();
      this.lbxRefTableColumns = new DevExpress.XtraEditors.CheckedListBoxControl();
      this.lbRefTableName = new DevExpress.XtraEditors.LabelControl();
      this.cbRefDatabases = new Devart.DbForge.Controls.DatabaseComboBox();
      this.chkShowColumnDetails = new DevExpress.XtraEditors.CheckEdit();
      this.lbUpdateRule = new DevExpress.XtraEditors.LabelControl();
      this.lbDeleteRule = new DevExpress.XtraEditors.LabelControl();
      this.cbUpdateRule = new DevExpress.XtraEditors.ComboBoxEdit();
      this.cbDeleteRule = new DevExpress.XtraEditors.ComboBoxEdit();
      ((System.ComponentModel.ISupportInitialize)(this.cbRefDatabases.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbRefTables.Properties)).BeginInit();
      this.gbTable.SuspendLayout();
      this.gbRefTable.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.tpGeneral.SuspendLayout();
      this.tpAdvanced.SuspendLayout();
      this.pnGeneral.SuspendLayout();
      this.SuspendLayout();
      // 
      // lbObjectName
      // 
      this.lbObjectName.Location = new System.Drawing.Point(24, 8);
      this.lbObjectName.Size = new System.Drawing.Size(98, 13);
      // 
      // edObjectName
      // 
      this.edObjectName.Location = new System.Drawing.Point(24, 24);
      this.edObjectName.Size = new System.Drawing.Size(232, 20);
      // 
      // gbTable
      // 
      this.gbTable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.gbTable.Controls.Add(this.btTableColumnRemove);
      this.gbTable.Controls.Add(this.btTableColumnDown);
      this.gbTable.Controls.Add(this.btTableColumnUp);
      this.gbTable.Controls.Add(this.lbxTableConstraintColumns);
      this.gbTable.Controls.Add(this.lbTableConstraintColumns);
      this.gbTable.Controls.Add(this.lbxTableColumns);
      this.gbTable.Controls.Add(this.edTableName);
      this.gbTable.Controls.Add(this.lbTableName);
      this.gbTable.Location = new System.Drawing.Point(8, 55);
      this.gbTable.Name = "gbTable";
      this.gbTable.Size = new System.Drawing.Size(232, 280);
      this.gbTable.TabIndex = 4;
      this.gbTable.TabStop = false;
      // 
      // btTableColumnUp
      // 
      this.btTableColumnUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btTableColumnUp.Location = new System.Drawing.Point(194, 180);
      this.btTableColumnUp.Name = "btTableColumnUp";
      this.btTableColumnUp.Size = new System.Drawing.Size(24, 24);
      this.btTableColumnUp.TabIndex = 6;
      this.btTableColumnUp.Click += new System.EventHandler(this.btTableColumnUp_Click);
      // 
      // btTableColumnDown
      // 
      this.btTableColumnDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btTableColumnDown.Location = new System.Drawing.Point(194, 210);
      this.btTableColumnDown.Name = "btTableColumnDown";
      this.btTableColumnDown.Size = new System.Drawing.Size(24, 24);
      this.btTableColumnDown.TabIndex = 7;
      this.btTableColumnDown.Click += new System.EventHandler(this.btTableColumnUp_Click);
      // 
      // btTableColumnRemove
      // 
      this.btTableColumnRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btTableColumnRemove.Location = new System.Drawing.Point(194, 240);
      this.btTableColumnRemove.Name = "btTableColumnRemove";
      this.btTableColumnRemove.Size = new System.Drawing.Size(24, 24);
      this.btTableColumnRemove.TabIndex = 8;
      this.btTableColumnRemove.Click += new System.EventHandler(this.btTableColumnRemove_Click);
      // 
      // lbxTableConstraintColumns
      // 
      this.lbxTableConstraintColumns.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.lbxTableConstraintColumns.Location = new System.Drawing.Point(16, 180);
      this.lbxTableConstraintColumns.Name = "lbxTableConstraintColumns";
      this.lbxTableConstraintColumns.Size = new System.Drawing.Size(168, 84);
      this.lbxTableConstraintColumns.TabIndex = 5;
      this.lbxTableConstraintColumns.SelectionMode = System.Windows.Forms.SelectionMode.One;
      this.lbxTableConstraintColumns.SelectedIndexChanged += new System.EventHandler(this.lbxTableConstraintColumns_SelectedIndexChanged);
      this.lbxTableConstraintColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbxTableConstraintColumns_KeyDown);
      this.lbxTableConstraintColumns.DoubleClick += new System.EventHandler(this.lbxTableConstraintColumns_DoubleClick);
      this.lbxTableConstraintColumns.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.lbxTableColumns_DrawItem);
      // 
      // lbTableConstraintColumns
      // 
      this.lbTableConstraintColumns.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.lbTableConstraintColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lbTableConstraintColumns.Location = new System.Drawing.Point(16, 164);
      this.lbTableConstraintColumns.Name = "lbTableConstraintColumns";
      this.lbTableConstraintColumns.Size = new System.Drawing.Size(104, 13);
      this.lbTableConstraintColumns.TabIndex = 4;
      // 
      // lbxTableColumns
      // 
      this.lbxTableColumns.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.lbxTableColumns.CheckOnClick = true;
      this.lbxTableColumns.Location = new System.Drawing.Point(16, 62);
      this.lbxTableColumns.Name = "lbxTableColumns";
      this.lbxTableColumns.SelectionMode = System.Windows.Forms.SelectionMode.One;
      this.lbxTableColumns.Size = new System.Drawing.Size(204, 90);
      this.lbxTableColumns.SuperTip = new DevExpress.Utils.SuperToolTip();
      this.lbxTableColumns.TabIndex = 3;
      this.lbxTableColumns.ItemChecking += new DevExpress.XtraEditors.Controls.ItemCheckingEventHandler(this.lbxTableColumns_ItemChecking);
      // 
      // edTableName
      // 
      this.edTableName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.edTableName.Enabled = false;
      this.edTableName.Location = new System.Drawing.Point(16, 37);
      this.edTableName.Name = "edTableName";
      this.edTableName.Size = new System.Drawing.Size(204, 20);
      this.edTableName.TabIndex = 2;
      // 
      // lbTableName
      // 
      this.lbTableName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lbTableName.Location = new System.Drawing.Point(16, 22);
      this.lbTableName.Name = "lbTableName";
      this.lbTableName.Size = new System.Drawing.Size(38, 13);
      this.lbTableName.TabIndex = 1;
      // 
      // lbRefDatabaseName
      // 
      this.lbRefDatabaseName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lbRefDatabaseName.Location = new System.Drawing.Point(274, 8);
      this.lbRefDatabaseName.Name = "lbRefDatabaseName";
      this.lbRefDatabaseName.Size = new System.Drawing.Size(146, 13);
      this.lbRefDatabaseName.TabIndex = 2;
      // 
      // gbRefTable
      // 
      this.gbRefTable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.gbRefTable.Controls.Add(this.cbRefTables);
      this.gbRefTable.Controls.Add(this.btRefTableColumnRemove);
      this.gbRefTable.Controls.Add(this.btRefTableColumnDown);
      this.gbRefTable.Controls.Add(this.btRefTableColumnUp);
      this.gbRefTable.Controls.Add(this.lbxRefTableConstraintColumns);
      this.gbRefTable.Controls.Add(this.lbRefTableConstraintColumns);
      this.gbRefTable.Controls.Add(this.lbxRefTableColumns);
      this.gbRefTable.Controls.Add(this.lbRefTableName);
      this.gbRefTable.Location = new System.Drawing.Point(258, 55);
      this.gbRefTable.Name = "gbRefTable";
      this.gbRefTable.Size = new System.Drawing.Size(232, 280);
      this.gbRefTable.TabIndex = 5;
      this.gbRefTable.TabStop = false;
      // 
      // cbRefTables
      // 
      this.cbRefTables.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cbRefTables.Location = new System.Drawing.Point(16, 38);
      this.cbRefTables.Name = "cbRefTables";
      this.cbRefTables.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
      this.cbRefTables.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbRefTables.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbRefTables.Size = new System.Drawing.Size(204, 21);
      this.cbRefTables.TabIndex = 2;
      this.cbRefTables.EditValueChanged += new System.EventHandler(this.cbRefTables_EditValueChanged);
      // 
      // btRefTableColumnUp
      // 
      this.btRefTableColumnUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btRefTableColumnUp.Location = new System.Drawing.Point(194, 180);
      this.btRefTableColumnUp.Name = "btRefTableColumnUp";
      this.btRefTableColumnUp.Size = new System.Drawing.Size(24, 24);
      this.btRefTableColumnUp.TabIndex = 6;
      this.btRefTableColumnUp.Click += new System.EventHandler(this.btRefTableColumnUp_Click);
      // 
      // btRefTableColumnDown
      // 
      this.btRefTableColumnDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btRefTableColumnDown.Location = new System.Drawing.Point(194, 210);
      this.btRefTableColumnDown.Name = "btRefTableColumnDown";
      this.btRefTableColumnDown.Size = new System.Drawing.Size(24, 24);
      this.btRefTableColumnDown.TabIndex = 7;
      this.btRefTableColumnDown.Click += new System.EventHandler(this.btRefTableColumnUp_Click);
      // 
      // btRefTableColumnRemove
      // 
      this.btRefTableColumnRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btRefTableColumnRemove.Location = new System.Drawing.Point(194, 240);
      this.btRefTableColumnRemove.Name = "btRefTableColumnRemove";
      this.btRefTableColumnRemove.Size = new System.Drawing.Size(24, 24);
      this.btRefTableColumnRemove.TabIndex = 8;
      this.btRefTableColumnRemove.Click += new System.EventHandler(this.btRefTableColumnRemove_Click);
      // 
      // lbxRefTableConstraintColumns
      // 
      this.lbxRefTableConstraintColumns.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.lbxRefTableConstraintColumns.Location = new System.Drawing.Point(16, 180);
      this.lbxRefTableConstraintColumns.Name = "lbxRefTableConstraintColumns";
      this.lbxRefTableConstraintColumns.SelectionMode = System.Windows.Forms.SelectionMode.One;
      this.lbxRefTableConstraintColumns.Size = new System.Drawing.Size(168, 84);
      this.lbxRefTableConstraintColumns.TabIndex = 5;
      this.lbxRefTableConstraintColumns.SelectedIndexChanged += new System.EventHandler(this.lbxTableConstraintColumns_SelectedIndexChanged);
      this.lbxRefTableConstraintColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.refConstraintColumns_KeyDown);
      this.lbxRefTableConstraintColumns.DoubleClick += new System.EventHandler(this.lbxRefTableConstraintColumns_DoubleClick);
      this.lbxRefTableConstraintColumns.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.lbxRefTableColumns_DrawItem);
      // 
      // lbRefTableConstraintColumns
      // 
      this.lbRefTableConstraintColumns.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.lbRefTableConstraintColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lbRefTableConstraintColumns.Location = new System.Drawing.Point(16, 164);
      this.lbRefTableConstraintColumns.Name = "lbRefTableConstraintColumns";
      this.lbRefTableConstraintColumns.Size = new System.Drawing.Size(109, 13);
      this.lbRefTableConstraintColumns.TabIndex = 4;
      // 
      // lbxRefTableColumns
      // 
      this.lbxRefTableColumns.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.lbxRefTableColumns.CheckOnClick = true;
      this.lbxRefTableColumns.Location = new System.Drawing.Point(16, 62);
      this.lbxRefTableColumns.Name = "lbxRefTableColumns";
      this.lbxRefTableColumns.SelectionMode = System.Windows.Forms.SelectionMode.One;
      this.lbxRefTableColumns.Size = new System.Drawing.Size(204, 90);
      this.lbxRefTableColumns.TabIndex = 3;
      this.lbxRefTableColumns.ItemChecking += new DevExpress.XtraEditors.Controls.ItemCheckingEventHandler(this.lbxRefTableColumns_ItemChecking);
      // 
      // lbRefTableName
      // 
      this.lbRefTableName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lbRefTableName.Location = new System.Drawing.Point(16, 22);
      this.lbRefTableName.Name = "lbRefTableName";
      this.lbRefTableName.Size = new System.Drawing.Size(38, 13);
      this.lbRefTableName.TabIndex = 1;
      // 
      // cbRefDatabases
      // 
      this.cbRefDatabases.Location = new System.Drawing.Point(274, 24);
      this.cbRefDatabases.Name = "cbRefDatabases";
      this.cbRefDatabases.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
      this.cbRefDatabases.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbRefDatabases.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbRefDatabases.Size = new System.Drawing.Size(232, 21);
      this.cbRefDatabases.TabIndex = 3;
      this.cbRefDatabases.SelectedIndexChanged += new System.EventHandler(this.cbRefDatabases_SelectedIndexChanged);
      // 
      // chkShowColumnDetails
      // 
      this.chkShowColumnDetails.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.chkShowColumnDetails.Location = new System.Drawing.Point(24, 341);
      this.chkShowColumnDetails.Name = "chkShowColumnDetails";
      this.chkShowColumnDetails.Properties.AutoWidth = true;
      this.chkShowColumnDetails.TabIndex = 6;
      this.chkShowColumnDetails.CheckedChanged += new System.EventHandler(this.chkShowColumnDetails_CheckedChanged);
      // 
      // tabControl
      // 
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedTabPageIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(504, 408);
      this.tabControl.TabIndex = 0;
      this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.tpGeneral, this.tpAdvanced });
      this.tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControl_SelectedPageChanged);
      // 
      // imageList
      // 
      this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this.imageList.ImageSize = new System.Drawing.Size(16, 16);
      this.imageList.TransparentColor = System.Drawing.Color.Transparent;
      this.components.Add(this.imageList);
      // 
      // pnGeneral
      // 
      this.pnGeneral.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.cbRefDatabases,
        this.lbRefDatabaseName,
        this.gbRefTable,
        this.edObjectName,
        this.lbObjectName,
        this.gbTable,
        this.chkShowColumnDetails});
      this.pnGeneral.Size = new System.Drawing.Size(504, 368);
      this.pnGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
      // 
      // tpGeneral
      // 
      this.tpGeneral.AutoScroll = true;
      this.tpGeneral.Controls.AddRange(new System.Windows.Forms.Control[] { this.pnGeneral });
      this.tpGeneral.ImageIndex = 0;
      this.tpGeneral.Location = new System.Drawing.Point(0, 25);
      this.tpGeneral.Name = "tpGeneral";
      this.tpGeneral.Size = new System.Drawing.Size(352, 327);
      this.tpGeneral.TabIndex = 0;
      this.tpGeneral.Visible = false;
      // 
      // tpAdvanced
      // 
      this.tpAdvanced.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.cbUpdateRule,
        this.cbDeleteRule,
        this.lbDeleteRule,
        this.lbUpdateRule});
      this.tpAdvanced.ImageIndex = 1;
      this.tpAdvanced.Location = new System.Drawing.Point(0, 25);
      this.tpAdvanced.Name = "tpAdvanced";
      this.tpAdvanced.Size = new System.Drawing.Size(352, 287);
      this.tpAdvanced.TabIndex = 1;
      this.tpAdvanced.Visible = false;
      // 
      // lbUpdateRule
      // 
      this.lbUpdateRule.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lbUpdateRule.Location = new System.Drawing.Point(8, 64);
      this.lbUpdateRule.Name = "lbUpdateRule";
      this.lbUpdateRule.Size = new System.Drawing.Size(69, 14);
      this.lbUpdateRule.TabIndex = 112;
      // 
      // lbDeleteRule
      // 
      this.lbDeleteRule.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lbDeleteRule.Location = new System.Drawing.Point(8, 16);
      this.lbDeleteRule.Name = "lbDeleteRule";
      this.lbDeleteRule.Size = new System.Drawing.Size(66, 14);
      this.lbDeleteRule.TabIndex = 111;
      // 
      // cbUpdateRule
      // 
      this.cbUpdateRule.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbUpdateRule.Location = new System.Drawing.Point(8, 80);
      this.cbUpdateRule.Name = "cbUpdateRule";
      this.cbUpdateRule.Size = new System.Drawing.Size(136, 21);
      this.cbUpdateRule.TabIndex = 108;
      this.cbUpdateRule.SelectedIndexChanged += new System.EventHandler(this.Constraint_xUpdateRule_SelectedIndexChanged);
      // 
      // cbDeleteRule
      // 
      this.cbDeleteRule.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbDeleteRule.Location = new System.Drawing.Point(8, 32);
      this.cbDeleteRule.Name = "cbDeleteRule";
      this.cbDeleteRule.Size = new System.Drawing.Size(136, 21);
      this.cbDeleteRule.TabIndex = 107;
      this.cbDeleteRule.SelectedIndexChanged += new System.EventHandler(this.Constraint_xDeleteRule_SelectedIndexChanged);
      // 
      // texts
      // 
      this.chkShowColumnDetails.Text = "&Show column types";
      this.btTableColumnUp.ToolTip = "Move column up";
      this.btTableColumnDown.ToolTip = "Move column down";
      this.btRefTableColumnUp.ToolTip = "Move column up";
      this.btRefTableColumnDown.ToolTip = "Move column down";
      this.btTableColumnRemove.ToolTip = "Remove column from constraint";
      this.btRefTableColumnRemove.ToolTip = "Remove referenced column from constraint";
      this.lbObjectName.Text = "&Foreign key name:";
      this.gbTable.Text = "Table";
      this.lbTableConstraintColumns.Text = "Cons&traint columns:";
      this.lbTableName.Text = "Name:";
      this.lbRefDatabaseName.Text = "Referenced &database name:";
      this.gbRefTable.Text = "Referenced Table";
      this.lbRefTableConstraintColumns.Text = "&Referenced columns:";
      this.lbRefTableName.Text = "&Name:";
      this.tpGeneral.Text = "General";
      this.tpAdvanced.Text = "Advanced";
      this.lbUpdateRule.Text = "&Update rule:";
      this.lbDeleteRule.Text = "&Delete rule:";
      // 
      // DbForeignKeyEditorForm
      // 
      this.Text = "Foreign Key Properties";
      this.ClientSize = new System.Drawing.Size(504, 454);
      this.Controls.AddRange(new System.Windows.Forms.Control[] { this.tabControl });
      this.MinimumSize = new System.Drawing.Size(460, 440);
      this.Name = "DbForeignKeyEditorForm";
      ((System.ComponentModel.ISupportInitialize)(this.cbRefDatabases.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbRefTables.Properties)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tpGeneral.ResumeLayout(false);
      this.tpAdvanced.ResumeLayout(false);
      this.gbTable.ResumeLayout(false);
      this.gbRefTable.ResumeLayout(false);
      this.pnGeneral.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Assigns resource strings to every caption and tooltip; InitializeInternal later replaces
    /// both group captions depending on the owner type.
    /// </summary>
    private void Localizer_Localize()
    {
      chkShowColumnDetails.Text = DbEditorsRes.DbForeignKeyEditorForm_chkShowColumnDetails_Text;
      btTableColumnUp.ToolTip = DbEditorsRes.DbForeignKeyEditorForm_btTableColumnUp_ToolTip;
      btTableColumnDown.ToolTip = DbEditorsRes.DbForeignKeyEditorForm_btTableColumnDown_ToolTip;
      btRefTableColumnUp.ToolTip = DbEditorsRes.DbForeignKeyEditorForm_btRefTableColumnUp_ToolTip;
      btRefTableColumnDown.ToolTip = DbEditorsRes.DbForeignKeyEditorForm_btRefTableColumnDown_ToolTip;
      btTableColumnRemove.ToolTip = DbEditorsRes.DbForeignKeyEditorForm_btTableColumnRemove_ToolTip;
      btRefTableColumnRemove.ToolTip = DbEditorsRes.DbForeignKeyEditorForm_btRefTableColumnRemove_ToolTip;
      gbTable.Text = DbEditorsRes.DbForeignKeyEditorForm_gbTable_Text;
      lbTableConstraintColumns.Text = DbEditorsRes.DbForeignKeyEditorForm_lbTableConstraintColumns_Text;
      lbTableName.Text = DbEditorsRes.DbForeignKeyEditorForm_lbTableName_Text;
      lbRefDatabaseName.Text = DbEditorsRes.DbForeignKeyEditorForm_lbRefDatabaseName_Text;
      gbRefTable.Text = DbEditorsRes.DbForeignKeyEditorForm_gbRefTable_Text;
      lbRefTableConstraintColumns.Text = DbEditorsRes.DbForeignKeyEditorForm_lbRefTableConstraintColumns_Text;
      lbRefTableName.Text = DbEditorsRes.DbForeignKeyEditorForm_lbRefTableName_Text;
      tpGeneral.Text = DbEditorsRes.DbForeignKeyEditorForm_tpGeneral_Text;
      tpAdvanced.Text = DbEditorsRes.DbForeignKeyEditorForm_tpAdvanced_Text;
      lbUpdateRule.Text = DbEditorsRes.DbForeignKeyEditorForm_lbUpdateRule_Text;
      lbDeleteRule.Text = DbEditorsRes.DbForeignKeyEditorForm_lbDeleteRule_Text;
      Text = DbEditorsRes.DbForeignKeyEditorForm_this_Text;
      lbObjectName.Text = DbEditorsRes.DbForeignKeyEditorForm_lbObjectName_Text;
    }

    #endregion
  }
}
