using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using Devart.Shell;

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

	public interface ITextEditor
	{
		string Text { get; set; }

		bool Modified { get; set; }
	}

	public interface ICodeEditor : ITextEditor
	{
	}

	public interface ITextEditorService
	{
		ITextEditor CreateEditor(TextEditorType editorType);
	}

	public class TextChangedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// The members of a text editor beyond <see cref="ITextEditor.Text"/> and <see cref="ITextEditor.Modified"/>.
	/// An editor that implements <see cref="ITextEditorFeatures"/> (as <see cref="Controls.TextEditorControl"/> does)
	/// answers them itself; for the host's editors that do not, they keep their state here.
	/// </summary>
	public interface ITextEditorFeatures
	{
		bool ReadOnly { get; set; }

		ISource Source { get; set; }

		global::Devart.Ole.UndoManager.IOleUndoManager UndoManager { get; }

		IHelpContext HelpContext { get; }

		Rectangle Selection { get; set; }

		Point CaretPosition { get; set; }

		int LinesCount { get; }

		event EventHandler<TextChangedEventArgs> TextChanged;

		void RaiseTextChanged();

		int GetLineLength(int line);

		void InitializeText(string text);

		void ReplaceText(Point start, Point end, string text);

		void SetProperty(string name, object value);
	}
}

/// <summary>
/// The members of text editors beyond Text and Modified (see <see cref="Devart.Shell.ITextEditorFeatures"/>). Declared in the
/// global namespace because some editors name the editor types with their namespace instead of importing it.
/// </summary>
public static class TextEditorExtensions
{
	private class State
	{
		public bool ReadOnly;
		public ISource Source;
		public EventHandler<TextChangedEventArgs> TextChanged;
		public readonly HelpContext HelpContext = new HelpContext { Keywords = { null } };
	}

	private static readonly ConditionalWeakTable<ITextEditor, State> states = new ConditionalWeakTable<ITextEditor, State>();

	private static State StateOf(ITextEditor editor) => states.GetOrCreateValue(editor);

	extension(ITextEditor editor)
	{
		public bool ReadOnly
		{
			get => editor is ITextEditorFeatures features ? features.ReadOnly : StateOf(editor).ReadOnly;
			set { if (editor is ITextEditorFeatures features) features.ReadOnly = value; else StateOf(editor).ReadOnly = value; }
		}

		/// <summary>
		/// Raised when the text changes (subscribe with +=).
		/// </summary>
		public EventHandler<TextChangedEventArgs> TextChanged
		{
			get => StateOf(editor).TextChanged;
			set
			{
				if (editor is ITextEditorFeatures features)
				{
					features.TextChanged -= StateOf(editor).TextChanged;
					features.TextChanged += value;
				}
				StateOf(editor).TextChanged = value;
			}
		}

		public global::Devart.Ole.UndoManager.IOleUndoManager UndoManager => (editor as ITextEditorFeatures)?.UndoManager;

		public IHelpContext HelpContext => (editor as ITextEditorFeatures)?.HelpContext ?? StateOf(editor).HelpContext;

		public Point CaretPosition
		{
			get => (editor as ITextEditorFeatures)?.CaretPosition ?? Point.Empty;
			set { if (editor is ITextEditorFeatures features) features.CaretPosition = value; }
		}

		public Rectangle Selection
		{
			get => (editor as ITextEditorFeatures)?.Selection ?? Rectangle.Empty;
			set { if (editor is ITextEditorFeatures features) features.Selection = value; }
		}

		public int LinesCount => (editor as ITextEditorFeatures)?.LinesCount ?? (editor.Text ?? string.Empty).Split('\n').Length;

		public int GetLineLength(int line)
		{
			if (editor is ITextEditorFeatures features)
				return features.GetLineLength(line);
			string[] lines = (editor.Text ?? string.Empty).Replace("\r", string.Empty).Split('\n');
			return line >= 0 && line < lines.Length ? lines[line].Length : 0;
		}

		public void InitializeText(string text)
		{
			if (editor is ITextEditorFeatures features)
				features.InitializeText(text);
			else
			{
				editor.Text = text;
				editor.Modified = false;
			}
		}

		public void ReplaceText(Point start, Point end, string text)
		{
			if (editor is ITextEditorFeatures features)
				features.ReplaceText(start, end, text);
			else
				editor.Text = text;
		}

		public void SetProperty(string name, object value)
		{
			(editor as ITextEditorFeatures)?.SetProperty(name, value);
		}
	}

	extension(ICodeEditor editor)
	{
		public ISource Source
		{
			get => editor is ITextEditorFeatures features ? features.Source : StateOf(editor).Source;
			set { if (editor is ITextEditorFeatures features) features.Source = value; else StateOf(editor).Source = value; }
		}
	}
}
