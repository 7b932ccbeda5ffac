using System.Collections.Generic;

namespace Devart.Shell.Common
{
	/// <summary>
	/// Help topics of the shell, and the table that maps help keywords to pages of the web help.
	/// </summary>
	public static class CommonHelpKeywords
	{
		public const string CodeEditor = "CodeEditor";
		public const string TopicNotFound = "TopicNotFound";

		private static readonly Dictionary<string, string> webKeywords = new Dictionary<string, string>();

		public static void AddWebKeywordTable(IDictionary<string, string> table)
		{
			lock (webKeywords)
				foreach (KeyValuePair<string, string> pair in table)
					webKeywords[pair.Key] = pair.Value;
		}

		/// <summary>
		/// The web help page of <paramref name="keyword"/>, or the page for topics not found.
		/// </summary>
		public static string GetWebKeyword(string keyword)
		{
			lock (webKeywords)
			{
				string page;
				return keyword != null && webKeywords.TryGetValue(keyword, out page) ? page : TopicNotFound;
			}
		}
	}
}
