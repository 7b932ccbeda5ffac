/*
 * Holds the help keywords of the object editors' dialogs and pages as string constants, each value
 * spelled exactly like its constant's name, so editing a value changes the keyword while the
 * constant name stays the same.
 */
namespace Devart.DbForge.Utils
{
	/// <summary>
	/// Help topics of the object editors' dialogs and pages.
	/// </summary>
	public static class DbHelpKeywords
	{
		public const string CreateNewIndexMessage = "CreateNewIndexMessage";
		/// <summary>
		/// These two keywords differ only in Editor versus Explorer, giving each place a rename is
		/// asked from its own topic.
		/// </summary>
		public const string DbRefactoringAskRenameDbEditorDialog = "DbRefactoringAskRenameDbEditorDialog";
		public const string DbRefactoringAskRenameDbExplorerDialog = "DbRefactoringAskRenameDbExplorerDialog";
		public const string DbRefactoringPreviewDialog = "DbRefactoringPreviewDialog";
		public const string DbRefactoringRenameDialog = "DbRefactoringRenameDialog";
		public const string DuplicateObjectForm = "DuplicateObjectForm";
		public const string NewObject = "NewObject";
		/// <summary>
		/// The constants are ordered alphabetically, not by area, so the SqlDatabase keywords sit
		/// among the generic ones.
		/// </summary>
		public const string SqlDatabaseFilegroupPage = "SqlDatabaseFilegroupPage";
		public const string SqlDatabaseFolderBrowserForm = "SqlDatabaseFolderBrowserForm";
		public const string SqlDatabaseGeneralPage = "SqlDatabaseGeneralPage";
		public const string SqlDatabaseOptionsPage = "SqlDatabaseOptionsPage";
		public const string SqlDbFileAutoGrowthOptionsEditorForm = "SqlDbFileAutoGrowthOptionsEditorForm";
		public const string VirtualRelationEditor = "VirtualRelationEditor";
	}
}
