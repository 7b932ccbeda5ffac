// Stands in for dbForge's visual query builder, which is not to be had here: the "designer" edits the statement as text
// in a text editor, so that the view editor's Design page runs.
using System;
using System.Xml;
using Devart.DbForge;
using Devart.DbForge.DbEditors;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.DbForge.StandIns
{
	/// <summary>
	/// A query designer that shows the statement as text; the text the user types is the statement it gives back.
	/// </summary>
	public class TextQueryBuilder : TextEditorControl, IQueryBuilder, IDocumentViewControl, IClipboardUser, ICommandTarget
	{
		private bool loading;

		public TextQueryBuilder()
		{
			TextChanged += (sender, e) =>
			{
				if (!loading)
					Changed?.Invoke(this, EventArgs.Empty);
			};
		}

		public event EventHandler Changed;

		public IDataConnectionSupport ConnectionSupport { get; set; }

		public string Database { get; set; }

		public IErrorProvider ErrorProvider { get; set; }

		public IDocument Document { get; set; }

		public bool HasDataToSerialize => false;

		public string ShortcutContext => "TextEditor";

		public bool CanCut => !ReadOnly;

		public bool CanCopy => true;

		public bool CanPaste => !ReadOnly;

		public void AllowChangeStatementType(bool allow)
		{
		}

		public bool ParseText(string text)
		{
			loading = true;
			try
			{
				Text = text ?? string.Empty;
			}
			finally
			{
				loading = false;
			}
			return true;
		}

		public string GetStatementText(string database)
		{
			return Text;
		}

		public void StartDesign(bool refresh)
		{
			ReadOnly = false;
		}

		public void FinishDesign(bool apply)
		{
		}

		public void LoadFromXml(XmlReader reader)
		{
		}

		public void SaveToXml(XmlWriter writer, bool saveCopy = false)
		{
		}

		public void Cut()
		{
			Copy();
			ReplaceText(new System.Drawing.Point(Selection.Left, Selection.Top), new System.Drawing.Point(Selection.Right, Selection.Bottom), string.Empty);
		}

		public void Copy()
		{
		}

		public void Paste()
		{
		}

		public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update)
		{
		}

		public CommandStatus UpdateCommand(ICommand command, object instance)
		{
			return CommandStatus.Unsupported;
		}

		public CommandStatus InvokeCommand(ICommand command, object instance)
		{
			return CommandStatus.Unsupported;
		}
	}

	/// <summary>
	/// Creates the text query designers.
	/// </summary>
	public class TextQueryBuilderService : IQueryBuilderService
	{
		public IQueryBuilder CreateQueryBuilder()
		{
			return new TextQueryBuilder();
		}
	}
}
