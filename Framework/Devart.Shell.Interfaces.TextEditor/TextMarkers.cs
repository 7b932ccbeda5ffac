namespace Devart.Shell.Interfaces.TextEditor
{
	/// <summary>
	/// A mark over a span of an editor's text (a found name in a preview); deleting it clears the mark.
	/// </summary>
	public interface ITextMarker
	{
		void Delete();
	}
}
