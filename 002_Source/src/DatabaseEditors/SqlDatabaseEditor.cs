/*
 * Configures the editor for a server database. The constructor repoints the existing General page
 * and adds Filegroups and Options pages. Two overrides force script settings used when changes are
 * synchronized. LoadToControls fills blank server defaults into the edited database before the
 * base class shows it.
 */
namespace DatabaseEditors
{
  using Devart.DbForge.DbObjects;
  using Devart.DbForge.DbObjects.SqlServer;
  using Devart.DbForge.SqlServer;
  using Devart.DbForge.Utils;
  using Devart.Shell;
  using System.Runtime.CompilerServices;

  internal class SqlDatabaseEditor : DbObjectEditor
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SqlDatabaseEditor(IIocContainer container)
      : base(container)
    {
      // Looks up the existing General entry by key and replaces its page type, title, image and
      // help keyword, rather than adding a second General page.
      this.editorPages["General"].EditorPageType = typeof (SqlDatabaseGeneralEditorPage);
      this.editorPages["General"].Title = SqlObjectEditorsSR.SqlDatabaseGeneralEditorPageTitle;
      this.editorPages["General"].ImageId = 1006;
      this.editorPages["General"].HelpKeyword = DbHelpKeywords.SqlDatabaseGeneralPage;
      this.editorPages.Add("PageFilegroups", SqlObjectEditorsRes.DatabaseEditorFilegroupsTitle, this.ContextName, string.Empty, 1310, typeof (SqlDatabaseFilegroupsEditorPage), DbHelpKeywords.SqlDatabaseFilegroupPage);
      this.editorPages.Add("PageOptions", MsSqlSR.DatabaseEditorOptionsPageTitle, this.ContextName, string.Empty, 18, typeof (SqlDatabaseOptionsEditorPage), DbHelpKeywords.SqlDatabaseOptionsPage);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void TuneMinimalSynchronizationOptions(IOptionGroup options)
    {
      // The base settings are applied first, so the values set next override any the base set for
      // the same keys. The minimal set differs from the full set only in turning IncludeSetNoExec
      // off.
      base.TuneMinimalSynchronizationOptions(options);
      options.SetValue("IncludeSetNoExec", false);
      options.SetValue("IncludeFilesAndFilegroups", true);
      options.SetValue("IncludeDatabaseNameInScript", true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void TuneSynchronizationOptions(IOptionGroup options)
    {
      base.TuneSynchronizationOptions(options);
      options.SetValue("IncludeFilesAndFilegroups", true);
      options.SetValue("IncludeDatabaseNameInScript", true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void LoadToControls(DbObject dbObject)
    {
      SqlDatabase sqlDatabase = (SqlDatabase) dbObject;
      // A null or empty language is filled with the server default. This writes into the edited
      // object itself, so the base call below loads the filled value.
      if (string.IsNullOrEmpty(sqlDatabase.DefaultLanguage))
        sqlDatabase.DefaultLanguage = (string) sqlDatabase.ConnectionSupport.ServerInformation.GetProperty("DefaultLanguage", new object[0]);
      if (string.IsNullOrEmpty(sqlDatabase.DefaultFulltextLanguage))
        sqlDatabase.DefaultFulltextLanguage = (string) sqlDatabase.ConnectionSupport.ServerInformation.GetProperty("DefaultFulltextLanguage", new object[0]);
      // Zero counts as unset. The server is asked only when it reports support for the property;
      // otherwise the cutoff stays 0.
      if (sqlDatabase.TwoDigitYearCutoff == 0 && ((IPropertyProvider) sqlDatabase.ConnectionSupport.ServerInformation).IsPropertySupported("SupportsTwoDigitYearCutoff"))
        sqlDatabase.TwoDigitYearCutoff = (int) sqlDatabase.ConnectionSupport.ServerInformation.GetProperty("TwoDigitYearCutoff", new object[0]);
      base.LoadToControls(dbObject);
    }
  }
}
