using System;
using System.Collections.Generic;
using System.Drawing;
using Devart.Shell.Interfaces.TextEditor;

namespace Devart.DbForge
{
	/// <summary>
	/// Where a name stands in a text: <see cref="TextSpan"/> holds the start (Left: column, Top: line, both from 0) and the end.
	/// </summary>
	public class TextAddress
	{
		public TextAddress(Rectangle textSpan)
		{
			TextSpan = textSpan;
		}

		public Rectangle TextSpan { get; }
	}

	/// <summary>
	/// One occurrence of a renamed name in a text, with the marker that shows it in a preview.
	/// </summary>
	public interface IRefactorItem
	{
		TextAddress Address { get; }

		ITextMarker TextMarker { get; set; }
	}

	/// <summary>
	/// An occurrence of a renamed object's name: in the object's own declaration (the main item) or in a dependent module.
	/// </summary>
	public interface IDbObjectRefactorItem : IRefactorItem
	{
		/// <summary>The object being renamed.</summary>
		IDbObject RenamingOriginalObject { get; }

		/// <summary>The object whose text holds this occurrence.</summary>
		IDbObject DependentObject { get; }

		string DependentObjectText { get; }

		/// <summary>The line of the text that holds the occurrence.</summary>
		string MatchTextLine { get; }

		string OriginalText { get; }

		/// <summary>The new name as it is written into the text (quoted when needed).</summary>
		string RenameWithText { get; }

		/// <summary>The new name as the user typed it.</summary>
		string RenameWithNotValidatedText { get; }

		bool PerformRenaming { get; set; }
	}

	/// <summary>
	/// The renaming of one object: its main item, the occurrences in dependent objects and in its own other declarations.
	/// </summary>
	public interface IDbObjectRefactorEntry
	{
		IDbObjectRefactorItem MainItem { get; }

		IList<IDbObjectRefactorItem> Dependencies { get; }

		IList<IDbObjectRefactorItem> Siblings { get; }

		/// <summary>Gives the script that changes the renamed object itself, instead of a plain rename, when set.</summary>
		GetScriptAction MainObjectScriptGetter { get; set; }
	}

	/// <summary>
	/// The end of the search for the occurrences of a renamed object's name.
	/// </summary>
	public class GetEntriesDoneEventArgs : EventArgs
	{
		public GetEntriesDoneEventArgs(IList<IDbObjectRefactorEntry> entries, Exception error, bool cancelled)
		{
			Entries = entries;
			Error = error;
			Cancelled = cancelled;
		}

		public IList<IDbObjectRefactorEntry> Entries { get; }

		public Exception Error { get; }

		public bool Cancelled { get; }
	}

	/// <summary>
	/// The end of the generation of a refactoring script.
	/// </summary>
	public class GenerateScriptDoneEventArgs : EventArgs
	{
		public GenerateScriptDoneEventArgs(string script, Exception error, bool cancelled)
		{
			Script = script;
			Error = error;
			Cancelled = cancelled;
		}

		public string Script { get; }

		public Exception Error { get; }

		public bool Cancelled { get; }
	}

	/// <summary>
	/// Renaming with refactoring: finds the modules (views, triggers, procedures, functions) whose text names an object and
	/// writes the script that renames the object and rewrites those names. Both steps run in the background and end with
	/// an event raised on the caller's thread.
	/// </summary>
	public interface IDbObjectRefactor
	{
		event EventHandler<GetEntriesDoneEventArgs> GetEntriesDone;

		event EventHandler<GenerateScriptDoneEventArgs> GenerateScriptDone;

		void GetEntriesAsync(IDbObject dbObject, string newName, bool allDatabases);

		void GetEntriesAsync(IDbObject dbObject, IDbObject localDbObject, bool allDatabases);

		void GenerateScriptAsync(IList<IDbObjectRefactorEntry> entries);

		void CancelAsync();
	}
}
