/*
 * Folder browser dialog built on the base form, differing only in that it assigns its own help
 * keyword.
 */
using Devart.Shell.Controls;
using Devart.Shell;
using Devart.DbForge.Utils;

namespace FolderBrowser
{
	internal class DatabaseFolderBrowserForm : FolderBrowserForm
	{
		public DatabaseFolderBrowserForm(IFileSystemBrowserProvider provider, string path)
			: base(provider, path)
		{
			HelpKeyword = DbHelpKeywords.SqlDatabaseFolderBrowserForm;
		}
	}
}
