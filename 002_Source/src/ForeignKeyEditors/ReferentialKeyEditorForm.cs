/*
 * Extends the base foreign-key editor for SqlForeignKey objects by adding a not-for-replication
 * checkbox and a referenced-schema picker. Bit flags of EditorFormMode choose the help keyword and
 * whether system objects may be edited. When the server version number is 9000000 or higher, only
 * the column and foreign-key groups are described, and the rule lists offer SET NULL and SET
 * DEFAULT. LoadToControls fills the controls from FK. The checkbox handler and
 * SetConstraintDatabase write the user's choices back.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.Utils;
using Devart.DbForge.SqlServer;
using Devart.DbForge.DbObjects.SqlServer;
using DevExpress.XtraEditors;

namespace ForeignKeyEditors
{
  internal class ReferentialKeyEditorForm : DbForeignKeyEditorForm
  {
    protected override string HelpKeyword
    {
      get
      {
        // If bit 8 is set and the General page is showing, the virtual-relation keyword wins.
        // Otherwise the page index decides, so with bit 8 set on any other page, index 0 still
        // maps to General and the rest to Advanced.
        if (((int) EditorFormMode & 8) == 8 && tabControl.SelectedTabPage == tpGeneral)
          return HelpKeywords.EditorHelpKeywords.VirtualRelationManagerName;
        else if (tabControl.SelectedTabPageIndex == 0)
          return HelpKeywords.EditorHelpKeywords.ForeignKeyEditorGeneralPageName;
        else
          return HelpKeywords.EditorHelpKeywords.ForeignKeyEditorAdvancedPageName;
      }
    }

    protected override bool AllowEditingSystemObjects
    { 
      // Editing is allowed if bit 2 or bit 16 is set, or if the owner is not a "Table". For
      // example, a Table owner with mode 0 gives false.
      get { return ((int) EditorFormMode & 2) == 2 ||
        (OwnerDbObject.ObjectType != "Table" || ((int) EditorFormMode & 16) == 16); }
    }

    private SqlForeignKey FK
    {
      get
      {
        // This cast throws if LocalDbObject is not a SqlForeignKey.
        return (SqlForeignKey)LocalDbObject;
      }
    }

    protected override void DescribeCollection()
    {
      if (OwnerDbObject.ServerInformation.ServerVersionNumber >= 9000000)
      {
        List<string> fkGroups = new List<string>(new string[] { "Column", "ForeignKey", "ForeignKeyColumn" });
        // The second argument separates a full describe (false here) from the partial one in
        // PartialDescribeOwner (true).
        OwnerDbObject.Describe(fkGroups, false);
      }
      else
        base.DescribeCollection();
    }

    protected override void PartialDescribeOwner()
    {
      if (OwnerDbObject.ServerInformation.ServerVersionNumber >= 9000000)
      {
        List<string> fkGroups = new List<string>(new string[] { "Column", "ForeignKey", "ForeignKeyColumn" });
        OwnerDbObject.Describe(fkGroups, true);
      }
      else
        base.PartialDescribeOwner();
    }

    protected override void InitializeInternal(EditorFormMode editorFormMode, IDbObject originalDbObject, IDbObject editingDbObject)
    {
      base.InitializeInternal(editorFormMode, originalDbObject, editingDbObject);

      int serverVersionNumber = FK.ServerInformation.ServerVersionNumber;
      bool isSqlAzure = (bool)FK.ServerInformation.GetProperty("IsSqlAzure");

      // Clearing first keeps repeated initialization from adding duplicate rule entries.
      cbUpdateRule.Properties.Items.Clear();
      cbDeleteRule.Properties.Items.Clear();

      cbUpdateRule.Properties.Items.Add("CASCADE");
      cbUpdateRule.Properties.Items.Add("NO ACTION");

      cbDeleteRule.Properties.Items.Add("CASCADE");
      cbDeleteRule.Properties.Items.Add("NO ACTION");

      if (serverVersionNumber >= 9000000)
      {
        cbUpdateRule.Properties.Items.Add("SET NULL");
        cbUpdateRule.Properties.Items.Add("SET DEFAULT");

        cbDeleteRule.Properties.Items.Add("SET NULL");
        cbDeleteRule.Properties.Items.Add("SET DEFAULT");
      }
    }

    protected override void LoadToControls()
    {
      base.LoadToControls();

      chkIsNotForReplication.Checked = FK.IsNotForReplication;
      // Only the key's current schema is added here, so the saved value can be shown before the
      // ObjectsGetter query fills in the full list.
      cbRefDatabases.Properties.Items.Add(FK.ReferencedTableSchema);
      cbRefDatabases.SelectedItem = FK.ReferencedTableSchema;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void SetConstraintDatabase()
    {
      // This requires a selected item, because a null SelectedItem would throw at ToString.
      FK.ReferencedTableSchema = cbRefDatabases.SelectedItem.ToString();
    }

    #region InitializeComponent
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.chkIsNotForReplication = new DevExpress.XtraEditors.CheckEdit();
      this.tpAdvanced.SuspendLayout();
      this.SuspendLayout();
      // 
      // chkIsNotForReplication
      // 
      this.chkIsNotForReplication.Checked = true;
      this.chkIsNotForReplication.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkIsNotForReplication.Location = new System.Drawing.Point(8, 112);
      this.chkIsNotForReplication.Name = "chkIsNotForReplication";
      this.chkIsNotForReplication.Size = new System.Drawing.Size(180, 21);
      this.chkIsNotForReplication.TabIndex = 109;
      this.chkIsNotForReplication.CheckedChanged += new System.EventHandler(this.chkIsNotForReplication_CheckedChanged);
      // 
      // tpAdvanced
      // 
      this.tpAdvanced.Controls.Add(this.chkIsNotForReplication);
      // 
      // SqlForeignKeyEditorForm
      // 
      this.Name = "SqlForeignKeyEditorForm";
      this.chkIsNotForReplication.Text = SqlObjectEditorsRes.SqlForeignKeyEditorForm_chkIsNotForReplication_Text;
      this.lbRefDatabaseName.Text = SqlObjectEditorsRes.SqlForeignKeyEditorForm_lbRefDatabaseName_Text;
      this.tpAdvanced.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LoadResources()
    {
      this.chkIsNotForReplication.Text = SqlObjectEditorsRes.SqlForeignKeyEditorForm_chkIsNotForReplication_Text;
      this.lbRefDatabaseName.Text = SqlObjectEditorsRes.SqlForeignKeyEditorForm_lbRefDatabaseName_Text;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void chkIsNotForReplication_CheckedChanged(object sender, EventArgs e)
    {
      // The Loading guard stops LoadToControls from writing back into FK when it sets the
      // checkbox.
      if (!Loading)
        FK.IsNotForReplication = chkIsNotForReplication.Checked;
    }

    private CheckEdit chkIsNotForReplication;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ReferentialKeyEditorForm()
      : base()
    {
      InitializeComponent();
      LoadResources();
      // This runs when the list needs its items. It ignores showSystemObjects and returns the
      // first column of each row from the schemas-with-tables query for the key's database.
      cbRefDatabases.ObjectsGetter += delegate (bool showSystemObjects)
      {
        ICollection collection = null;
        List<string> databases = new List<string>();

        string sql = SqlMetadataSql.GetSchemasWithTables(FK.ConnectionSupport.ServerInformation, FK.SchemaType, FK.Database.Name);
        QueryHelper.ExecuteReader(FK.ConnectionSupport, sql, delegate (IDataReader reader)
        {
          while (reader.Read())
          {
            databases.Add(reader.GetString(0));
          }
        });

        collection = databases;

        return collection;
      };

    }
  }
}
