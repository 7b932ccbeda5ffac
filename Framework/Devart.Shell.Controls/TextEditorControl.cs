/*
 * Wraps a Windows Forms text box as a code editor that records every user edit as a whole-text
 * undo unit and copies the text into Source. Typing fires OnTextBoxTextChanged, which adds a
 * before/after unit, updates lastText, sets Modified and raises TextChanged. Undo, redo and
 * InitializeText go through SetTextSilently instead, which adds no unit and leaves Modified alone.
 * Line and column points are turned into character offsets through the text box's line index
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Devart.Ole.UndoManager;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A plain Windows Forms code editor: a multi-line text box with undo, read-only mode, selection by lines and columns.
	/// </summary>
	public class TextEditorControl : UserControl, ICodeEditor, IPropertyProvider
	{
		/// <summary>
		/// Holds the full text before and after one edit; undo and redo replace the whole text
		/// silently, so they add no new unit.
		/// </summary>
		private class TextChange : IOleUndoUnit
		{
			private readonly TextEditorControl editor;
			private readonly string before;
			private readonly string after;

			public TextChange(TextEditorControl editor, string before, string after)
			{
				this.editor = editor;
				this.before = before;
				this.after = after;
			}

			public string Description => "Edit";

			public void Undo()
			{
				editor.SetTextSilently(before);
			}

			public void Redo()
			{
				editor.SetTextSilently(after);
			}
		}

		private static readonly Font CodeFont = new Font(FontFamily.GenericMonospace, 9f);
		private readonly TextBox textBox = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsTab = true, AcceptsReturn = true, Font = CodeFont };
		private readonly UndoManager undoManager = new UndoManager();
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		private string lastText = string.Empty;
		/// <summary>
		/// True only while SetTextSilently assigns the text, so the change handler records nothing
		/// for that assignment.
		/// </summary>
		private bool silent;

		public new event EventHandler<TextChangedEventArgs> TextChanged;

		public TextEditorControl()
		{
			Controls.Add(textBox);
			textBox.TextChanged += OnTextBoxTextChanged;
		}

		public override string Text
		{
			get { return textBox.Text; }
			set { textBox.Text = value ?? string.Empty; }
		}

		public bool Modified { get; set; }

		public bool ReadOnly
		{
			get { return textBox.ReadOnly; }
			set { textBox.ReadOnly = value; }
		}

		public ISource Source { get; set; }

		public IOleUndoManager UndoManager => undoManager;

		public IHelpContext HelpContext { get; } = new HelpContext { Keywords = { null } };

		/// <summary>
		/// The caret: X is the column, Y the line (both from 0).
		/// </summary>
		public Point CaretPosition
		{
			get { return PositionOf(textBox.SelectionStart); }
			set { textBox.Select(OffsetOf(value), 0); }
		}

		/// <summary>
		/// An empty text box reports no lines but still counts as one.
		/// </summary>
		public int LinesCount => textBox.Lines.Length == 0 ? 1 : textBox.Lines.Length;

		/// <summary>
		/// The selection: X is the column, Y the line (both from 0).
		/// </summary>
		public Rectangle Selection
		{
			get
			{
				Point start = PositionOf(textBox.SelectionStart), end = PositionOf(textBox.SelectionStart + textBox.SelectionLength);
				return Rectangle.FromLTRB(start.X, start.Y, end.X, end.Y);
			}
			set
			{
				int start = OffsetOf(new Point(value.Left, value.Top));
				// Math.Max turns a rectangle whose end lies before its start into an empty
				// selection at the start.
				textBox.Select(start, Math.Max(0, OffsetOf(new Point(value.Right, value.Bottom)) - start));
			}
		}

		public int GetLineLength(int line)
		{
			string[] lines = textBox.Lines;
			// A line outside the text has length 0 rather than throwing.
			return line >= 0 && line < lines.Length ? lines[line].Length : 0;
		}

		/// <summary>
		/// Shows <paramref name="text"/> as the unmodified starting text: no undo step, not modified.
		/// </summary>
		public void InitializeText(string text)
		{
			SetTextSilently(text);
			Modified = false;
		}

		public void ReplaceText(Point start, Point end, string text)
		{
			int from = OffsetOf(start);
			textBox.Select(from, Math.Max(0, OffsetOf(end) - from));
			textBox.SelectedText = text ?? string.Empty;
		}

		public void SetProperty(string name, object value)
		{
			properties[name] = value;
		}

		public bool IsPropertySupported(string name)
		{
			return properties.ContainsKey(name);
		}

		public object GetProperty(string name)
		{
			object value;
			return properties.TryGetValue(name, out value) ? value : null;
		}

		private void SetTextSilently(string text)
		{
			silent = true;
			try
			{
				textBox.Text = text ?? string.Empty;
			}
			finally
			{
				silent = false;
			}
			// Read back after the assignment, so the next user edit's unit starts from exactly
			// what the box now holds.
			lastText = textBox.Text;
			if (Source != null)
				Source.Text = lastText;
			TextChanged?.Invoke(this, new TextChangedEventArgs());
		}

		private void OnTextBoxTextChanged(object sender, EventArgs e)
		{
			if (silent)
				return;
			// Built before lastText is overwritten, because lastText is the text before this edit.
			undoManager.Add(new TextChange(this, lastText, textBox.Text));
			lastText = textBox.Text;
			if (Source != null)
				Source.Text = lastText;
			Modified = true;
			// OnTextChanged raises the base Control event; the new TextChanged event below is
			// raised separately.
			OnTextChanged(e);
			TextChanged?.Invoke(this, new TextChangedEventArgs());
		}

		private Point PositionOf(int offset)
		{
			int line = textBox.GetLineFromCharIndex(offset);
			return new Point(offset - textBox.GetFirstCharIndexFromLine(line), line);
		}

		private int OffsetOf(Point position)
		{
			int lineStart = textBox.GetFirstCharIndexFromLine(position.Y);
			// A line past the end gives -1 from GetFirstCharIndexFromLine, so the offset falls to
			// the end of the text; otherwise the line start plus the column is capped at the text
			// length.
			return lineStart < 0 ? textBox.TextLength : Math.Min(textBox.TextLength, lineStart + position.X);
		}
	}

	/// <summary>
	/// Creates <see cref="TextEditorControl"/>s for every editor type.
	/// </summary>
	public class TextEditorService : ITextEditorService
	{
		public ITextEditor CreateEditor(TextEditorType editorType)
		{
			// The editor type is ignored; every request gets a new plain editor.
			return new TextEditorControl();
		}
	}
}
