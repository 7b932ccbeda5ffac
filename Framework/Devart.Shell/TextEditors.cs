using System;
using System.Drawing;
using Devart.Ole.UndoManager;

namespace Devart.Shell
{
	public enum TextEditorType
	{
		Sql,
		CodeEditor,
		TextEditorTypeSqlServer,
		TextEditorTypePLSQL
	}

	public enum TextAction
	{
		None,
		Typing
	}

	/// <summary>
	/// The text an editor shows, as its language sees it.
	/// </summary>
	public interface ISource
	{
		string Text { get; set; }

		/// <summary>
		/// The moniker of the document the text belongs to.
		/// </summary>
		string Moniker { get; set; }

		/// <summary>
		/// Whether the text changed since it was last parsed.
		/// </summary>
		bool IsDirty { get; set; }

		void Parse();
	}

	/// <summary>
	/// Formats SQL text.
	/// </summary>
	public interface ICodeFormatter
	{
		string FormatText(string text);

		string FormatText(string text, object context, Devart.DbForge.Options.CodeFormatterSettings settings);
	}

	/// <summary>
	/// A text editor. Positions are points whose X is the column and Y the line, both from 0.
	/// </summary>
	public interface ITextEditor
	{
		/// <summary>
		/// Raised when the text changes.
		/// </summary>
		event EventHandler<TextChangedEventArgs> TextChanged;

		string Text { get; set; }

		bool Modified { get; set; }

		bool ReadOnly { get; set; }

		IOleUndoManager UndoManager { get; }

		IHelpContext HelpContext { get; }

		Rectangle Selection { get; set; }

		Point CaretPosition { get; set; }

		int LinesCount { get; }

		int GetLineLength(int line);

		/// <summary>
		/// Shows <paramref name="text"/> as the unmodified starting text.
		/// </summary>
		void InitializeText(string text);

		void ReplaceText(Point start, Point end, string text);

		void SetProperty(string name, object value);
	}

	/// <summary>
	/// A text editor of code, with the source its language parses.
	/// </summary>
	public interface ICodeEditor : ITextEditor
	{
		ISource Source { get; set; }
	}

	public interface ITextEditorService
	{
		ITextEditor CreateEditor(TextEditorType editorType);
	}

	public class TextChangedEventArgs : EventArgs
	{
	}
}
