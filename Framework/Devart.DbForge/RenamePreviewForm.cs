using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Interfaces.TextEditor;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Devart.DbForge
{
	/// <summary>
	/// The preview of a rename: a tree of the changes (checked ones are made) beside the text of the selected object,
	/// in which the occurrences of the name are marked. Apply closes the preview with the checked changes.
	/// </summary>
	public class RenamePreviewForm : SizeableDialog
	{
		/// <summary>
		/// Marks an occurrence in the preview: it shows the text the occurrence gets, selected; deleting the marker
		/// clears the selection.
		/// </summary>
		private class SelectionMarker : ITextMarker
		{
			private readonly TextEditorControl editor;

			/// <summary>
			/// The span runs from its location to (Right, Bottom), so a span at (4, 2) of size (5,
			/// 0) ends at (9, 2). The selection then covers the new text on that one line, whatever
			/// its length.
			/// </summary>
			public SelectionMarker(TextEditorControl editor, Rectangle span, string text)
			{
				this.editor = editor;
				editor.ReplaceText(span.Location, new Point(span.Right, span.Bottom), text);
				editor.Selection = new Rectangle(span.Location, new Size(text.Length, 0));
			}

			public void Delete()
			{
				// Only the selection is cleared; the replaced text stays in the editor until the
				// caller restores the text it saved.
				editor.Selection = new Rectangle(editor.Selection.Location, Size.Empty);
			}
		}

		protected readonly IDbLanguageService languageService;
		protected LabelControl lbRename = new LabelControl { Dock = DockStyle.Top, Padding = new Padding(3) };
		protected TreeList tlChanges = new TreeList { Dock = DockStyle.Fill };
		/// <summary>
		/// Declared as Control but cast to TextEditorControl throughout, so anything assigned here
		/// must still be a TextEditorControl or the casts throw.
		/// </summary>
		protected Control previewEditor = new TextEditorControl { Dock = DockStyle.Fill, ReadOnly = true };
		protected SimpleButton btApply = new SimpleButton { Text = "&Apply", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
		protected SimpleButton btCancel = new SimpleButton { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
		protected TableLayoutPanel tlpLayout = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 34, ColumnCount = 1, RowCount = 2 };
		protected readonly List<IRefactorItem> toUpdateResultsList = new List<IRefactorItem>();
		protected IRefactorItem currentResult;
		private List<IRefactorItem> markedItems;
		private string markedText;

		public RenamePreviewForm(IDbLanguageService languageService, bool checkChanges)
		{
			this.languageService = languageService;
			Text = "Preview Changes - Rename";
			ClientSize = new Size(505, 575);
			tlChanges.CheckBoxes = checkChanges;
			SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			split.Panel1.Controls.Add(tlChanges);
			split.Panel2.Controls.Add(previewEditor);
			// The docked controls are laid out from the last added, so lbRename and tlpLayout take
			// their edges before split fills the rest. The buttons come first so they are on top.
			Controls.AddRange(new Control[] { btApply, btCancel, split, tlpLayout, lbRename });
			CancelButton = btCancel;
			tlChanges.AfterCheckNode += (sender, e) =>
			{
				// Children are set and notified before the node itself is notified.
				UpdateChildrenCheckState(e.Node);
				NodeCheckStateChanged(e.Node);
				// The preview marks the shown occurrences again when a tick changed.
				if (toUpdateResultsList.Count > 0 && markedText != null)
				{
					// markedText is only set together with markedItems, so markedItems is not null
					// here.
					markedItems.ForEach(item => item.TextMarker?.Delete());
					((TextEditorControl)previewEditor).Text = markedText;
					UpdateCurrentListMarkers(markedItems);
				}
				// Emptied after every tick, so the next tick marks again only if the list is
				// filled once more.
				toUpdateResultsList.Clear();
			};
			tlChanges.FocusedNodeChanged += (sender, e) =>
			{
				if (e.Node != null)
					AfterSelect(e.Node);
			};
			btApply.Click += (sender, e) => Apply();
		}

		/// <summary>A change was checked or unchecked.</summary>
		protected virtual void NodeCheckStateChanged(TreeListNode node)
		{
		}

		/// <summary>A node was checked or unchecked: its children follow.</summary>
		protected virtual void UpdateChildrenCheckState(TreeListNode node)
		{
			// Children take the node's state, indeterminate included, and the recursion goes as
			// deep as the tree.
			foreach (TreeListNode child in node.Nodes)
			{
				child.CheckState = node.CheckState;
				NodeCheckStateChanged(child);
				UpdateChildrenCheckState(child);
			}
		}

		/// <summary>The user applies the checked changes.</summary>
		protected virtual void Apply()
		{
			// Nothing here enables the button again, so a second click does nothing.
			btApply.Enabled = false;
		}

		/// <summary>A node was selected: the preview shows its text.</summary>
		protected virtual void AfterSelect(TreeListNode node)
		{
		}

		/// <summary>The text an occurrence gets: the new name, its own text when it is not renamed.</summary>
		protected virtual string GetTextForMarker(IRefactorItem item)
		{
			IDbObjectRefactorItem occurrence = item as IDbObjectRefactorItem;
			// An item that is not an IDbObjectRefactorItem gives null, and
			// UpdateCurrentListMarkers then gives it no marker.
			return occurrence == null || occurrence.PerformRenaming ? occurrence?.RenameWithText : occurrence.OriginalText;
		}

		/// <summary>Lays the buttons out at the bottom right.</summary>
		protected virtual void AdjustControls()
		{
			// 6 pixels from the right and bottom edges, with Apply 6 pixels left of Cancel. The
			// anchors keep them there when the form is resized.
			btCancel.Location = new Point(ClientSize.Width - btCancel.Width - 6, ClientSize.Height - btCancel.Height - 6);
			btApply.Location = new Point(btCancel.Left - btApply.Width - 6, btCancel.Top);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			AdjustControls();
		}

		protected TreeListNode CreateTreeListNode(string text, object tag, int imageIndex, TreeListNode parent)
		{
			TreeListNode node = tlChanges.AppendNode(text, parent);
			node.Text = text;
			node.Tag = tag;
			// The same image is used when selected, so the icon does not change on selection.
			node.ImageIndex = node.SelectedImageIndex = imageIndex;
			return node;
		}

		protected void SelectFirstItem()
		{
			// On an empty tree nothing is focused and AfterSelect is not called.
			if (tlChanges.Nodes.Count > 0)
				tlChanges.FocusedNode = tlChanges.Nodes[0];
		}

		/// <summary>Shows an occurrence: the preview selects its span.</summary>
		protected void NavigateToResult(IRefactorItem item)
		{
			currentResult = item;
			// Without an address the item is still current, but the selection stays as it was.
			if (item?.Address != null)
				((TextEditorControl)previewEditor).Selection = item.Address.TextSpan;
		}

		/// <summary>Marks the occurrences shown in the preview, last marked first so that the first stays selected and the spans before a replaced one stay in place.</summary>
		protected void UpdateCurrentListMarkers(List<IRefactorItem> items)
		{
			markedItems = items;
			// Taken before any replacement, so it is the unmarked text that a later tick restores.
			markedText = ((TextEditorControl)previewEditor).Text;
			for (int i = items.Count - 1; i >= 0; i--)
			{
				IRefactorItem item = items[i];
				// Items with no address or no text are skipped and keep whatever marker they had.
				if (item.Address != null && GetTextForMarker(item) != null)
					item.TextMarker = new SelectionMarker((TextEditorControl)previewEditor, item.Address.TextSpan, GetTextForMarker(item));
			}
		}
	}
}
