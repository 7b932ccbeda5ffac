/*
 * Sets up the object editor for database views. The General page becomes a view-specific page, a
 * query design page is added, and the view created and altered messages are set. TextEditor hands
 * out the General page's text editor. After changes are applied, every view column is marked as
 * existing. When the editor returns to an unmodified state, the text editor's modified flag is
 * cleared as well.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Devart.DbForge.DbObjects;
using Devart.Shell;
using Devart.Shell.Controls;
using System.Runtime.CompilerServices;
using Devart.DbForge.DbObjectModels;

namespace Devart.DbForge.DbObjects
{
  public class DbViewEditor : DbObjectEditor
  {
    protected List<ColumnInfo> queryColumns = new List<ColumnInfo>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DbViewEditor(IIocContainer container)
      : base(container)
    {
      // Expects the base constructor to have registered a "General" page already; here it is
      // retyped, not added.
      editorPages["General"].ImageId = 1019;
      editorPages["General"].EditorPageType = typeof(DbViewGeneralEditorPage);
      editorPages.Add("PageDesign", DbEditorsSR.DbViewQueryDesignEditorPageTitle, ContextName, string.Empty,
        1019, typeof(DbViewDesignEditorPage), string.Empty);
      this.objectCreated = DbStringsRes.ViewCreated;
      this.objectAltered = DbStringsRes.ViewAltered;
    }

    public override ITextEditor TextEditor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return GeneralPage.TextEditor;
      }
    }

    protected virtual bool ShowAndEditAliases
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return true; }
    }

    private DbView View
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return (DbView)localObject; }
    }

    private DbViewGeneralEditorPage GeneralPage
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return ((DbViewGeneralEditorPage)editorPages["General"].EditorPage); }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void AfterApplyChanges()
    {
      base.AfterApplyChanges();
      foreach (DbColumn column in View.Columns)
      {
        // Columns created in this session become existing ones, so later applies treat them as
        // already present.
        column.IsNotCreated = false;
        column.ObjectState = DbObjectState.Existing;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnChanged()
    {
      base.OnChanged();
      if (!Modified)
        if (GeneralPage != null) GeneralPage.TextEditor.Modified = false;
    }
  }
}
