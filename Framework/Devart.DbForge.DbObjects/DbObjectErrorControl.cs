using Devart.DbForge.DbEditors.Dialogs.Modeling;

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// Shown by an object editor over its active page while the object's text can't be parsed: the parser's message panel.
	/// </summary>
	internal class DbObjectErrorControl : ParserOutputPanel
	{
	}
}
