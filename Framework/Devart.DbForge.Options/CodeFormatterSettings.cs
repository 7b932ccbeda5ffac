using Devart.Shell;

namespace Devart.DbForge.Options
{
	/// <summary>
	/// The formatting profile the formatter applies, read from the options of a data provider's container.
	/// </summary>
	public class CodeFormatterSettings
	{
		public CodeFormatterSettings(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		/// <summary>
		/// Whether double quotes delimit identifiers (QUOTED_IDENTIFIER) in the text to format.
		/// </summary>
		public bool AnsiQuotes { get; set; } = true;
	}
}
