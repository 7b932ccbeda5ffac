namespace Devart.Shell.LanguageService
{
	/// <summary>
	/// A language of the code editor: it creates the sources (parsed texts) that editors show.
	/// </summary>
	public interface ILanguageService
	{
		/// <summary>
		/// Editors get the parsed text they show through this call.
		/// </summary>
		ISource CreateSource();
	}
}
