/*
 * Fixed English texts of the shell's user interface, grouped into three static classes: glossary
 * words, messages and control captions. Each property is expression-bodied, so every read returns
 * the same literal. Texts holding {0} are composite format strings that callers fill with
 * string.Format before showing them.
 */
namespace Devart.Shell
{
	/// <summary>
	/// Words of the shell's glossary (buttons, states, object kinds).
	/// </summary>
	public static class GlossaryRes
	{
		public static string AbortButton => "Abort";
		/// <summary>
		/// A file dialog filter: the shown text and the wildcard pattern are separated by a
		/// vertical bar, as the Filter property of the Windows Forms file dialogs expects.
		/// </summary>
		public static string AnyFileFilter => "All files (*.*)|*.*";
		public static string CancelButton => "Cancel";
		public static string CheckConstraint => "Check constraint";
		public static string CloseButton => "Close";
		public static string CreateButton => "Create";
		public static string Data => "Data";
		public static string DdlTrigger => "DDL Trigger";
		public static string DefaultConstraint => "Default constraint";
		public static string Enabled => "Enabled";
		public static string Event => "Event";
		public static string ForeignKey => "Foreign key";
		public static string Name => "Name";
		public static string Never => "Never";
		public static string New => "New";
		public static string NoButton => "No";
		public static string None => "None";
		public static string Object => "Object";
		public static string OkButton => "OK";
		public static string PrimaryKey => "Primary key";
		public static string Ready => "Ready";
		public static string SaveButton => "Save";
		public static string Sql => "SQL";
		public static string TableMenu => "Table";
		public static string Triggers => "Triggers";
		public static string Type => "Type";
		public static string UniqueKey => "Unique key";
		public static string Warning => "Warning";
		public static string YesButton => "Yes";
		public static string YesToAllButton => "Yes to all";
	}

	/// <summary>
	/// Messages of the shell.
	/// </summary>
	public static class ShellSR
	{
		/// <summary>
		/// The {0} placeholder takes the file name when the text is formatted, as in the read-only
		/// message below.
		/// </summary>
		public static string AskFileOverwrite => "The file {0} already exists. Overwrite it?";
		public static string CannotSaveReadOnlyFile => "The file {0} is read-only and cannot be saved.";
		public static string RefreshCmdTooltip => "Refresh";
		public static string SaveAsCmdText => "Save {0} As...";
	}

	/// <summary>
	/// Captions of the user interface.
	/// </summary>
	public static class ControlsSR
	{
		public static string ComboBoxItemDefault => "<default>";
		public static string ComboBoxWithActiveItemRefresh => "<Refresh...>";
	}
}
