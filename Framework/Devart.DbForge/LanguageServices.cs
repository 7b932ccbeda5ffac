using System.Drawing;
using Devart.DbForge.Options;
using Devart.Shell;
using Devart.Shell.LanguageService;

namespace Devart.DbForge
{
	/// <summary>
	/// The SQL language of a data provider: sources for the code editor and the formatter.
	/// </summary>
	public interface IDbLanguageService : ILanguageService
	{
		ICodeFormatter Formatter { get; }

		ICodeFormatter CreateFormatter();

		/// <summary>How the language quotes, compares and splits object names.</summary>
		ISchemaObjectNameConverter NameConverter { get; }

		/// <summary>Reads the objects a script declares into <paramref name="info"/>.</summary>
		void GetDatabaseObjects(System.IO.TextReader reader, DbObjectsInfo info);
	}

	/// <summary>
	/// What the parser assumes at a place of a script: the quoting rule and the current database.
	/// </summary>
	public interface IScriptState
	{
		bool AnsiQuotes { get; set; }

		string Database { get; set; }
	}

	public enum StartParseRule
	{
		Script,
		Trigger
	}

	/// <summary>
	/// A SQL text of the code editor with what its parsing needs.
	/// </summary>
	public interface IDbSource : ISource
	{
		IScriptState ScriptState { get; }

		IErrorProvider ErrorProvider { get; set; }

		object ContextObject { get; set; }

		StartParseRule StartParseRule { get; set; }

		IScriptState GetScriptState(Point position, TextAction action);
	}

	public static class IocContainerExtensions
	{
		/// <summary>
		/// The language service registered in <paramref name="container"/>, or the plain one (no parsing, no formatting).
		/// </summary>
		public static IDbLanguageService ResolveDbLanguage(this IIocContainer container)
		{
			return container.IsRegistered<IDbLanguageService>() ? container.Resolve<IDbLanguageService>() : new PlainDbLanguageService();
		}
	}

	/// <summary>
	/// The language service where no SQL parser or formatter is installed: a source is its text, formatting returns it unchanged.
	/// </summary>
	public class PlainDbLanguageService : IDbLanguageService
	{
		private class ScriptState : IScriptState
		{
			public bool AnsiQuotes { get; set; } = true;

			public string Database { get; set; }
		}

		private class DbSource : IDbSource
		{
			private string text = string.Empty;

			public string Text
			{
				get { return text; }
				set { text = value ?? string.Empty; IsDirty = true; }
			}

			public string Moniker { get; set; }

			public bool IsDirty { get; set; }

			/// <summary>
			/// There is no parser here: parsing only marks the text as seen.
			/// </summary>
			public void Parse()
			{
				IsDirty = false;
			}

			public IScriptState ScriptState { get; } = new ScriptState();

			public IErrorProvider ErrorProvider { get; set; }

			public object ContextObject { get; set; }

			public StartParseRule StartParseRule { get; set; }

			public IScriptState GetScriptState(Point position, TextAction action)
			{
				return ScriptState;
			}
		}

		private class PlainFormatter : ICodeFormatter
		{
			public string FormatText(string text)
			{
				return text;
			}

			public string FormatText(string text, object context, CodeFormatterSettings settings)
			{
				return text;
			}
		}

		public ICodeFormatter Formatter { get; } = new PlainFormatter();

		public ISchemaObjectNameConverter NameConverter => SchemaObjectNameConverter.Default;

		public ICodeFormatter CreateFormatter()
		{
			return new PlainFormatter();
		}

		/// <summary>
		/// No parser of its own: the provider's script repository reads the objects.
		/// </summary>
		public void GetDatabaseObjects(System.IO.TextReader reader, DbObjectsInfo info)
		{
			DeclarationRepository.ScriptObjectReader.Read(reader, info);
		}

		public ISource CreateSource()
		{
			return new DbSource();
		}
	}
}
