/*
 * Customizes the generic view editor for SQL views. The constructor retitles the General page as
 * the query-text page, sets help keywords on it and on the PageDesign page, and adds Indexes,
 * Statistics and Triggers pages that reuse the table editor's page types. GetEditorPageName sends
 * statistics objects to the added Statistics page. The synchronization overrides let the base fill
 * the options first and then overwrite keys, so the values set here take precedence.
 */
namespace SqlViewEditors;

using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using ViewGeneralEditor;
using Devart.Shell;
using System.Runtime.CompilerServices;

internal class SqlViewEditor : DbViewEditor
{
    private System.ComponentModel.IContainer components;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SqlViewEditor(IIocContainer container)
        : base(container)
    {
        // General and PageDesign already exist in the base editor, so these lines change their
        // type, title and help keywords rather than adding pages.
        editorPages["General"].EditorPageType = typeof(ViewGeneralEditorPage);
        editorPages["General"].Title = global::Devart.DbForge.DbEditorsSR.DbViewQueryTextEditorPageTitle;
        editorPages["General"].HelpKeyword = HelpKeywords.EditorHelpKeywords.ViewGeneralEditorPageName;
        editorPages["PageDesign"].HelpKeyword = HelpKeywords.EditorHelpKeywords.ViewQueryDesignEditorPageName;
        // The index, statistics and trigger pages use the same page types as the table editor but
        // view-specific help keywords.
        editorPages.Add("Indexes", global::Devart.DbForge.DbEditorsSR.ObjectEditorIndexesTitle, ContextName, string.Empty, 1018, typeof(SqlTableIndexesEditorPage), HelpKeywords.EditorHelpKeywords.ViewIndexesEditorPageName);
        editorPages.Add("Statistics", Devart.DbForge.SqlServer.DbObjectSqlSR.Statistics, ContextName, string.Empty, 2420, typeof(StatisticsEditors.StatisticsEditorPage), HelpKeywords.EditorHelpKeywords.ViewStatisticsEditorPageName);
        editorPages.Add("Triggers", Devart.Shell.GlossaryRes.Triggers, ContextName, string.Empty, 1029, typeof(TableTriggersEditor.TableTriggersEditorPage), HelpKeywords.EditorHelpKeywords.ViewTriggersEditorPageName);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
        // Owned components are disposed only on an explicit dispose and only when the field is
        // set, and the base disposal runs afterwards in every case.
        if (disposing && components is not null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string GetEditorPageName(IDbObject dbObject)
    {
        if (dbObject is SqlStatistics)
        {
            return "Statistics";
        }

        return base.GetEditorPageName(dbObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void TuneSynchronizationOptions(IOptionGroup parameters)
    {
        base.TuneSynchronizationOptions(parameters);
        parameters.SetValue("IgnoreInsteadOfTriggers", true);
        parameters.SetValue("IgnoreInsteadOfTriggers", true);
        parameters.SetValue("IgnoreFullTextSearch", true);
        // UseCreateOrAlter is turned off in both the full and the minimal option sets.
        parameters.SetValue("UseCreateOrAlter", false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void TuneMinimalSynchronizationOptions(IOptionGroup parameters)
    {
        base.TuneMinimalSynchronizationOptions(parameters);
        // The minimal set does not set IgnoreFullTextSearch, which leaves it at whatever the base
        // assigned.
        parameters.SetValue("IgnoreInsteadOfTriggers", true);
        parameters.SetValue("UseCreateOrAlter", false);
    }
}
