using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Devart.Ole.UndoManager;
using Devart.Shell;
using EnvDTE80;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using OleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using TextSpan = Microsoft.VisualStudio.TextManager.Interop.TextSpan;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// Creates the text editors of the add-in from the host's editor with the language service of each editor type.
	/// </summary>
	public abstract class AddInTextEditorService : ITextEditorService
	{
		protected virtual Guid GetEditorLanguageService(TextEditorType editorType)
		{
			return Guid.Empty;
		}

		protected abstract ICodeEditor CreateCodeEditor(Guid languageServiceGuid);

		public ITextEditor CreateEditor(TextEditorType editorType)
		{
			return CreateCodeEditor(GetEditorLanguageService(editorType));
		}
	}

	/// <summary>
	/// Puts the host's code window into the control that hosts the editor, and edits the text of its buffer.
	/// </summary>
	public abstract class CoreEditorImplementation
	{
		protected readonly Control hostControl;
		protected readonly OleServiceProvider serviceProvider;
		private readonly IVsTextLines textLines;
		private readonly IVsCodeWindow codeWindow;

		protected CoreEditorImplementation(Control hostControl, DTE2 dte, Guid languageServiceGuid)
		{
			this.hostControl = hostControl;
			serviceProvider = (OleServiceProvider)dte;
			IVsEditorAdaptersFactoryService factory = ServiceManager.GetService<IIntegratedServiceProvider>().GetService<SComponentModel>() is IComponentModel model ? model.GetService<IVsEditorAdaptersFactoryService>() : null;
			textLines = (IVsTextLines)factory.CreateVsTextBufferAdapter(serviceProvider);
			textLines.InitializeContent(string.Empty, 0);
			textLines.SetLanguageServiceID(ref languageServiceGuid);
			codeWindow = factory.CreateVsCodeWindowAdapter(serviceProvider);
			codeWindow.SetBuffer(textLines);
			AssignEditorParent(codeWindow);
		}

		protected abstract void AssignEditorParent(IVsCodeWindow codeWindow);

		public string Text
		{
			get
			{
				int line, column;
				string text;
				textLines.GetLastLineIndex(out line, out column);
				textLines.GetLineText(0, 0, line, column, out text);
				return text;
			}
			set
			{
				int line, column;
				textLines.GetLastLineIndex(out line, out column);
				ReplaceText(Point.Empty, new Point(column, line), value);
			}
		}

		/// <summary>
		/// Whether the buffer is read-only to the user.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				uint flags;
				textLines.GetStateFlags(out flags);
				return (flags & (uint)BUFFERSTATEFLAGS.BSF_USER_READONLY) != 0;
			}
			set
			{
				uint flags;
				textLines.GetStateFlags(out flags);
				textLines.SetStateFlags(value ? flags | (uint)BUFFERSTATEFLAGS.BSF_USER_READONLY : flags & ~(uint)BUFFERSTATEFLAGS.BSF_USER_READONLY);
			}
		}

		public int LinesCount
		{
			get
			{
				int count;
				textLines.GetLineCount(out count);
				return count;
			}
		}

		public Point CaretPosition
		{
			get
			{
				int line = 0, column = 0;
				TextView?.GetCaretPos(out line, out column);
				return new Point(column, line);
			}
			set { TextView?.SetCaretPos(value.Y, value.X); }
		}

		public Rectangle Selection
		{
			get
			{
				TextSpan[] span = new TextSpan[1];
				TextView?.GetSelectionSpan(span);
				return Rectangle.FromLTRB(span[0].iStartIndex, span[0].iStartLine, span[0].iEndIndex, span[0].iEndLine);
			}
			set { TextView?.SetSelection(value.Top, value.Left, value.Bottom, value.Right); }
		}

		/// <summary>
		/// The code window's primary view; null until the window has one.
		/// </summary>
		private IVsTextView TextView
		{
			get
			{
				IVsTextView view;
				return codeWindow.GetPrimaryView(out view) == 0 ? view : null;
			}
		}

		public int GetLineLength(int line)
		{
			int length;
			return textLines.GetLengthOfLine(line, out length) == 0 ? length : 0;
		}

		/// <summary>
		/// Replaces the text from <paramref name="start"/> to <paramref name="end"/>, also when the buffer is read-only to the user.
		/// </summary>
		public void ReplaceText(Point start, Point end, string text)
		{
			text = text ?? string.Empty;
			bool readOnly = ReadOnly;
			ReadOnly = false;
			IntPtr buffer = Marshal.StringToCoTaskMemUni(text);
			try
			{
				textLines.ReplaceLines(start.Y, start.X, end.Y, end.X, buffer, text.Length, null);
			}
			finally
			{
				Marshal.FreeCoTaskMem(buffer);
				ReadOnly = readOnly;
			}
		}
	}

	/// <summary>
	/// A code editor of the add-in: a control hosting the host's code window.
	/// </summary>
	public abstract class CoreEditorBase : UserControl, ICodeEditor
	{
		private readonly CoreEditorImplementation implementation;

		protected CoreEditorBase(DTE2 dte, Guid languageServiceGuid)
		{
			Control hostControl = CreateHostControl();
			hostControl.Dock = DockStyle.Fill;
			Controls.Add(hostControl);
			implementation = CreateEditorImplementation(hostControl, dte, languageServiceGuid);
		}

		/// <summary>
		/// Raised when the text is set or replaced through the editor; typing in the host's code window is not followed.
		/// </summary>
		public new event EventHandler<TextChangedEventArgs> TextChanged;

		protected abstract Control CreateHostControl();

		protected abstract CoreEditorImplementation CreateEditorImplementation(Control hostControl, DTE2 dte, Guid languageServiceGuid);

		public override string Text
		{
			get { return implementation.Text; }
			set
			{
				implementation.Text = value;
				Modified = true;
				RaiseTextChanged();
			}
		}

		public bool Modified { get; set; }

		public bool ReadOnly
		{
			get { return implementation.ReadOnly; }
			set { implementation.ReadOnly = value; }
		}

		public ISource Source { get; set; }

		/// <summary>
		/// None: the host's buffer keeps its own undo stack, with the OLE interop's interface.
		/// </summary>
		public IOleUndoManager UndoManager => null;

		public IHelpContext HelpContext { get; } = new HelpContext { Keywords = { null } };

		public Rectangle Selection
		{
			get { return implementation.Selection; }
			set { implementation.Selection = value; }
		}

		public Point CaretPosition
		{
			get { return implementation.CaretPosition; }
			set { implementation.CaretPosition = value; }
		}

		public int LinesCount => implementation.LinesCount;

		public int GetLineLength(int line)
		{
			return implementation.GetLineLength(line);
		}

		public void InitializeText(string text)
		{
			implementation.Text = text;
			Modified = false;
			TextChanged?.Invoke(this, new TextChangedEventArgs());
		}

		public void ReplaceText(Point start, Point end, string text)
		{
			implementation.ReplaceText(start, end, text);
			Modified = true;
			RaiseTextChanged();
		}

		/// <summary>
		/// Ignored: the host's code window takes no properties.
		/// </summary>
		public void SetProperty(string name, object value)
		{
		}

		private void RaiseTextChanged()
		{
			OnTextChanged(EventArgs.Empty);
			TextChanged?.Invoke(this, new TextChangedEventArgs());
		}
	}
}
