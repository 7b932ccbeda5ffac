/*
 * Customizes the generic table editor for SQL tables. The constructor swaps in a table-specific
 * General page and adds Constraints, Indexes, Statistics, Triggers and PageStorage pages, whose
 * keys are the names that GetEditorPageName returns and GetDescribeGroups matches. The two nested
 * option groups supply the describe options used when the editor loads or rebuilds its object. The
 * synchronization overrides first let the base class fill an option group and then overwrite
 * selected keys, so the values set here replace the base defaults. The pre-script step also reads
 * the edited table's memory-optimized flag.
 */
namespace SqlTableEditors;

using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal class SqlTableEditor : DbTableEditor
{
    /// <summary>
    /// Option group used to describe an object when it is rebuilt; its only option,
    /// IncludeTriggers, defaults to true.
    /// </summary>
    private class RebuildObjectlDescribeOptionGroup : SimpleOptionGroup
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RebuildObjectlDescribeOptionGroup()
            : base()
        {
            AddOption("IncludeTriggers", true);
        }
    }

    /// <summary>
    /// Option group built from key/value pairs, where each pair is registered with a null default
    /// and then set to its value.
    /// </summary>
    private class EditorOptionGroup : SimpleOptionGroup
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditorOptionGroup(params KeyValuePair<string, object>[] options)
        {
            foreach (var option in options)
            {
                AddOptionValue(option.Key, option.Value);
            }
        }

        /// <summary>
        /// Registers the key with defaultValue (null unless given) and then sets its current value,
        /// so an option's default and current value can differ; for example, a key registered with
        /// null can hold true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddOptionValue(string key, object value, object defaultValue = null)
        {
            AddOption(key, defaultValue);
            SetValue(key, value);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SqlTableEditor(IIocContainer container)
        : base(container)
    {
        // The base editor already has a General page, so only its page type and help keyword are
        // replaced here.
        editorPages["General"].EditorPageType = typeof(SqlTableGeneralEditorPage);
        editorPages["General"].HelpKeyword = HelpKeywords.EditorHelpKeywords.TableGeneralEditorPageName;
        // The keys "Constraints" and "Indexes" are the names GetDescribeGroups switches on, and
        // "Statistics" is the name GetEditorPageName returns, so renaming a key here needs the
        // same change there.
        editorPages.Add("Constraints", global::Devart.DbForge.DbEditorsSR.ObjectEditorConstraintsTitle, ContextName, string.Empty, 1017, typeof(SqlTableConstraintsEditorPage), HelpKeywords.EditorHelpKeywords.TableConstraintsEditorPageName);
        editorPages.Add("Indexes", global::Devart.DbForge.DbEditorsSR.ObjectEditorIndexesTitle, ContextName, string.Empty, 1018, typeof(SqlTableIndexesEditorPage), HelpKeywords.EditorHelpKeywords.TableIndexesEditorPageName);
        editorPages.Add("Statistics", Devart.DbForge.SqlServer.DbObjectSqlSR.Statistics, ContextName, string.Empty, 2420, typeof(StatisticsEditors.StatisticsEditorPage), HelpKeywords.EditorHelpKeywords.TableStatisticsEditorPageName);
        editorPages.Add("Triggers", Devart.Shell.GlossaryRes.Triggers, ContextName, string.Empty, 1029, typeof(TableTriggersEditor.TableTriggersEditorPage), HelpKeywords.EditorHelpKeywords.TableTriggersEditorPageName);
        editorPages.Add("PageStorage", Devart.DbForge.SqlServer.DbObjectSqlSR.Storage, ContextName, string.Empty, 1006, typeof(SqlTableStorageEditorPage), HelpKeywords.EditorHelpKeywords.TableEditorStoragePageName);
    }

    private SqlTable LocalTable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return (SqlTable)localObject;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override IOptionGroup GetDescribeOptionsToRebuildObject()
    {
        return new RebuildObjectlDescribeOptionGroup();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override IOptionGroup GetDescribeOptionsForEditor()
    {
        // Starts with no options and then adds IgnoreFullTextSearch set to true, so the editor's
        // describe step is asked to skip full-text search data.
        var result = new EditorOptionGroup(new KeyValuePair<string, object>[0]);
        result.AddOptionValue("IgnoreFullTextSearch", true);
        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string GetEditorPageName(IDbObject dbObject)
    {
        // Statistics objects open on the Statistics page added in the constructor, and every other
        // object type gets the base choice.
        if (dbObject is SqlStatistics)
        {
            return "Statistics";
        }

        return base.GetEditorPageName(dbObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void AddReferencedUk(IDbTable table, DbIndex index)
    {
        base.AddReferencedUk(table, index);
        // Mirrors the referenced unique key as a relational index with the same name and columns,
        // each in ascending order, flagged both as unique and as a unique constraint. For example,
        // a key on (A, B) adds an index on A ASC, B ASC to table.Indexes.
        SqlRelationalIndex sqlRelationalIndex = new SqlRelationalIndex(base.Container, index.Name, (DbObject)table);
        for (int i = 0; i < index.Columns.Count; i++)
        {
            sqlRelationalIndex.AddColumn(index.Columns[i], DbIndex.SortOrderType.Ascending);
        }

        sqlRelationalIndex.Unique = true;
        sqlRelationalIndex.IsUniqueConstraint = true;
        table.Indexes.Add(sqlRelationalIndex);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void TuneSynchronizationOptions(IOptionGroup parameters)
    {
        // Base values are set first so that the keys below override them.
        base.TuneSynchronizationOptions(parameters);
        parameters.SetValue("IgnoreTableDMLTriggers", true);
        parameters.SetValue("IgnoreFullTextSearch", true);
        parameters.SetValue("ForceColumnOrder", true);
        parameters.SetValue("IgnoreMemoryOptimized", false);
        parameters.SetValue("IncludeFilesAndFilegroups", true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void TuneMinimalSynchronizationOptions(IOptionGroup options)
    {
        // Applies the same overrides as the full option set except ForceColumnOrder, which is left
        // at the base value.
        base.TuneMinimalSynchronizationOptions(options);
        options.SetValue("IgnoreTableDMLTriggers", true);
        options.SetValue("IgnoreFullTextSearch", true);
        options.SetValue("IgnoreMemoryOptimized", false);
        options.SetValue("IncludeFilesAndFilegroups", true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void TuneMinimalSynchronizationOptionsBeforeGenerateScript()
    {
        base.TuneMinimalSynchronizationOptionsBeforeGenerateScript();
        // Memory-optimized tables get ExecuteAsSingleTransaction false and all other tables get
        // true. The flag is recomputed from the current table every time this runs before a script
        // is generated.
        bool value = ((SqlTable)base.LocalObject).IsMemoryOptimized;
        base.MinimalSynchronizationOptions.SetValue("ExecuteAsSingleTransaction", !value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string[] GetDescribeGroups(string pageName)
    {
        switch (pageName)
        {
            case "Constraints":
                // Both pages share the IndexConstraint group, and any other page name falls
                // through to the base groups.
                return new string[4] { "IndexConstraint", "ForeignKey", "CheckConstraint", "DefaultConstraint" };
            case "Indexes":
                return new string[2] { "IndexConstraint", "SpatialIndex" };
        }

        return base.GetDescribeGroups(pageName);
    }
}
