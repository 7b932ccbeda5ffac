using System.Linq;
using System.Text.RegularExpressions;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;
using Devart.Shell.Data;

namespace Devart.DbForge.Compare
{
	/// <summary>
	/// How the server gets from one state of an object to the other.
	/// </summary>
	public enum RebuildType
	{
		None,
		Create,
		Alter,
		Rebuild
	}

	/// <summary>
	/// The difference of an edited object from the server's: how it is made, and its script.
	/// </summary>
	public interface IDbDifference
	{
		RebuildType RebuildType { get; }

		string Script { get; }
	}

	/// <summary>
	/// Compares two states of an object.
	/// </summary>
	public interface ISchemaComparer
	{
		IDbDifference GetDifference(IDbObject source, IDbObject target, ISchemaComparisonOptions options, object context);
	}

	/// <summary>
	/// Scripts the change from the server's state of an object (<c>target</c>, null for a new object) to the edited one.
	/// </summary>
	public interface IComparisonService
	{
		/// <summary>
		/// The provider's container, where the comparer and the options are resolved.
		/// </summary>
		IIocContainer Container { get; }

		/// <summary>
		/// The CREATE script of <paramref name="source"/> when <paramref name="target"/> is null or not created, else the ALTER script;
		/// GO lines between batches when <paramref name="separateBatches"/>, a USE of the database when <paramref name="useDatabase"/>,
		/// extended properties when <paramref name="includeComments"/>.
		/// </summary>
		string GetAlterScript(IDbObject source, IDbObject target, ISchemaComparisonOptions options, bool separateBatches, bool useDatabase, bool includeComments);
	}

	/// <summary>
	/// The options the SQL Server comparison understands, with their defaults; editors add their own groups of options.
	/// </summary>
	public class SchemaComparisonOptions : SimpleOptionGroup, ISchemaComparisonOptions, IOptionGroupsContainer
	{
		public SchemaComparisonOptions()
		{
			// These options default to false.
			foreach (string name in new[] { "ExecuteAsSingleTransaction", "OpenedFromDocumentEditor", "IgnoreWhiteSpace", "IgnoreTableDMLTriggers", "IgnoreInsteadOfTriggers", "IgnoreFullTextSearch", "IgnoreMemoryOptimized", "UseCreateOrAlter", "IncludeSetNoExec", "IncludeDatabaseNameInScript" })
				AddOption(name, false);
			// These options default to true.
			foreach (string name in new[] { "RemoveControlChars", "IncludeFilesAndFilegroups", "IncludeComments", "AllowTableRebuild", "ForceColumnOrder" })
				AddOption(name, true);
		}

		public void RegisterOptionGroup(IOptionGroup group)
		{
			foreach (string name in group.OptionNames.ToList())
			{
				// The default is added first and then the group's current value, so the option
				// carries both.
				AddOption(name, group.GetDefaultValue(name));
				SetValue(name, group.GetValue(name));
			}
		}
	}

	/// <summary>
	/// Compares SQL Server objects through the program's T-SQL generator.
	/// </summary>
	public class SqlSchemaComparer : ISchemaComparer
	{
		private class Difference : IDbDifference
		{
			public RebuildType RebuildType { get; set; }

			public string Script { get; set; }
		}

		public IDbDifference GetDifference(IDbObject source, IDbObject target, ISchemaComparisonOptions options, object context)
		{
			// A new object, or one not yet created on the server, gets the CREATE script of the
			// whole source.
			if (target == null || target.IsNotCreated)
				return new Difference { RebuildType = RebuildType.Create, Script = SqlScriptGenerator.GetCreateScript((DbObject)source) };
			string script = SqlScriptGenerator.GetAlterScript((DbObject)source, (DbObject)target, options);
			// When there is no change the result is null rather than an empty Difference, and
			// GetAlterScript turns that into an empty string.
			if (script.Trim().Length == 0)
				return null;
			// Only a table can need a rebuild.
			bool rebuild = source is SqlTable && SqlScriptGenerator.NeedsRebuild((SqlTable)source, (SqlTable)target, options);
			return new Difference { RebuildType = rebuild ? RebuildType.Rebuild : RebuildType.Alter, Script = script };
		}
	}

	/// <summary>
	/// The comparison service of the SQL Server provider.
	/// </summary>
	public class SqlComparisonService : IComparisonService
	{
		public SqlComparisonService(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		/// <summary>
		/// Registers the comparison, its options, the script generation helper, the script executor and the snapshot formatter in the provider's container.
		/// </summary>
		public static void Register(IIocContainerBuilder builder)
		{
			builder.RegisterSingletone<SqlComparisonService, IComparisonService>();
			builder.Register<SqlSchemaComparer, ISchemaComparer>();
			builder.Register<SchemaComparisonOptions, ISchemaComparisonOptions>();
			builder.Register<ScriptGenerationHelper, IDbObjectScriptGenerationHelper>();
			builder.Register<Sql.DbScriptExecutor, ISqlExecutor>();
			Devart.DbForge.Snapshot.SnapshotFormatter.Register(builder);
		}

		/// <summary>
		/// An option reads true only when it is supported and its value is boxed true; missing
		/// options read false.
		/// </summary>
		private static bool Option(IOptionGroup options, string name) => options != null && options.IsOptionSupported(name) && Equals(options.GetValue(name), true);

		public string GetAlterScript(IDbObject source, IDbObject target, ISchemaComparisonOptions options, bool separateBatches, bool useDatabase, bool includeComments)
		{
			// Without options the defaults apply, so control characters are removed and comments
			// kept.
			options = options ?? new SchemaComparisonOptions();
			string script = Container.Resolve<ISchemaComparer>().GetDifference(source, target, options, null)?.Script ?? string.Empty;
			if (!includeComments)
				script = Regex.Replace(script, @"^EXEC sys\.sp_(add|update|drop)extendedproperty .*(\r?\n(GO\r?\n)?|$)", string.Empty, RegexOptions.Multiline);
			// Applies only to a null target, not to one that is not created. Without Multiline, ^
			// matches only the start of the script, so only the first CREATE changes.
			if (target == null && Option(options, "UseCreateOrAlter") && source is DbSourceObject)
				script = Regex.Replace(script, @"^\s*CREATE\b", "CREATE OR ALTER", RegexOptions.IgnoreCase);
			if (Option(options, "RemoveControlChars"))
				script = Regex.Replace(script, @"[\x00-\x08\x0B\x0C\x0E-\x1F]", string.Empty);
			if (!separateBatches)
				script = Regex.Replace(script, @"^\s*GO\s*(\r?\n|$)", string.Empty, RegexOptions.Multiline | RegexOptions.IgnoreCase);
			string end = separateBatches ? "\r\nGO\r\n" : ";\r\n";
			// One transaction on the server: with XACT_ABORT a refused statement rolls back what ran before it,
			// and the batches after it are compiled but not run.
			if (Option(options, "ExecuteAsSingleTransaction") && script.Length > 0)
			{
				if (separateBatches)
					script = Regex.Replace(script, @"^(\s*GO[ \t]*)(\r?\n|$)", "$1\r\nIF @@TRANCOUNT = 0 SET NOEXEC ON\r\nGO\r\n", RegexOptions.Multiline | RegexOptions.IgnoreCase);
				// A line break is added when the script lacks one, so COMMIT starts on its own
				// line.
				script = "SET XACT_ABORT ON" + end + "BEGIN TRANSACTION" + end + script + (script.EndsWith("\n") ? "" : "\r\n") + "COMMIT TRANSACTION" + end + (separateBatches ? "SET NOEXEC OFF" + end : "");
			}
			// USE is added last, outside the transaction. An empty script stays empty, and a
			// database itself gets no USE.
			if ((useDatabase || Option(options, "IncludeDatabaseNameInScript")) && script.Length > 0 && !(source is DbDatabase))
				script = "USE " + SchemaObjectNameConverter.Default.QuoteName(source.Owner) + end + script;
			return script;
		}
	}

	/// <summary>
	/// The options the editors save and script with.
	/// </summary>
	public class ScriptGenerationHelper : IDbObjectScriptGenerationHelper
	{
		public ISchemaComparisonOptions CreateMinimalSynchronizationOptions() => new SchemaComparisonOptions();

		/// <summary>
		/// Scripts shown to the user keep the whole object: comments, files and filegroups, the table's triggers.
		/// </summary>
		public void TuneSynchronizationOptions(IOptionGroup options)
		{
			options.SetValue("IncludeComments", true);
			options.SetValue("IncludeFilesAndFilegroups", true);
			options.SetValue("IgnoreTableDMLTriggers", false);
		}
	}
}
