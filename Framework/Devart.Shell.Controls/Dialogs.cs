using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Devart.Shell.Common;

namespace Devart.Shell.Controls
{
	public enum LayoutInfo
	{
		None,
		GripStyleShow
	}

	/// <summary>
	/// A dialog the user can resize; F1 and the help button show the topic of <see cref="HelpKeyword"/>.
	/// </summary>
	public class SizeableDialog : Form
	{
		public SizeableDialog()
		{
			Font = VisualStyleConstants.FontUI;
			FormBorderStyle = FormBorderStyle.Sizable;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			// The form's key handlers see keystrokes before the focused control does.
			KeyPreview = true;
		}

		[DefaultValue(null)]
		protected virtual string HelpKeyword { get; set; }

		[DefaultValue(LayoutInfo.None)]
		public LayoutInfo LayoutInfo
		{
			get { return SizeGripStyle == SizeGripStyle.Show ? LayoutInfo.GripStyleShow : LayoutInfo.None; }
			// None maps to Auto, not Hide. The getter reads both Auto and Hide back as None.
			set { SizeGripStyle = value == LayoutInfo.GripStyleShow ? SizeGripStyle.Show : SizeGripStyle.Auto; }
		}

		/// <summary>
		/// Shows the help topic of the dialog.
		/// </summary>
		public void ShowHelp()
		{
			IHelpService help = ServiceManager.Help;
			// Without a help service or a keyword, the request is dropped silently.
			if (help == null || string.IsNullOrEmpty(HelpKeyword))
				return;
			HelpContext context = new HelpContext();
			context.Keywords.Add(new HelpKeyword(HelpKeyword));
			help.ShowHelp(context);
		}

		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			// Marked handled even when no topic is shown, so the request never goes on to the
			// default handling.
			hevent.Handled = true;
			ShowHelp();
		}
	}

	/// <summary>
	/// Lists the folders of a file system, which may be the server's rather than the local one.
	/// </summary>
	public interface IFileSystemBrowserProvider
	{
		IEnumerable<string> GetRootFolders();

		IEnumerable<string> GetFolders(string path);
	}

	/// <summary>
	/// A dialog that picks a folder from a <see cref="IFileSystemBrowserProvider"/>.
	/// </summary>
	public class FolderBrowserForm : SizeableDialog
	{
		private readonly IFileSystemBrowserProvider provider;
		private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };

		public FolderBrowserForm(IFileSystemBrowserProvider provider, string path)
		{
			this.provider = provider;
			Text = "Browse for Folder";
			Size = new Size(360, 420);
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			Button cancel = new Button { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel };
			Button ok = new Button { Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(tree);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			// Children are listed on first expand, not up front.
			tree.BeforeExpand += (sender, e) => Fill(e.Node);
			foreach (string root in provider.GetRootFolders())
				tree.Nodes.Add(CreateNode(root, root));
			// Set before Select, so the given path stays the result on Cancel or when nothing is
			// selected on OK.
			SelectedPath = path;
			Select(path);
		}

		/// <summary>
		/// The folder chosen (the one given until the user picks another).
		/// </summary>
		public string SelectedPath { get; private set; }

		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK && tree.SelectedNode != null)
				SelectedPath = (string)tree.SelectedNode.Tag;
			base.OnClosing(e);
		}

		private static TreeNode CreateNode(string text, string path)
		{
			TreeNode node = new TreeNode(text) { Tag = path };
			// This child has a null Tag and is a placeholder, so the node shows an expand glyph
			// before its folders are read.
			node.Nodes.Add(new TreeNode());
			return node;
		}

		private void Fill(TreeNode node)
		{
			// Only a single child with a null Tag is the placeholder; any other node was already
			// filled. A folder with no subfolders ends up with no children.
			if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
				return;
			node.Nodes.Clear();
			foreach (string folder in provider.GetFolders((string)node.Tag))
				node.Nodes.Add(CreateNode(Path.GetFileName(folder.TrimEnd('\\', '/')), folder));
		}

		private void Select(string path)
		{
			if (string.IsNullOrEmpty(path))
				return;
			TreeNodeCollection nodes = tree.Nodes;
			TreeNode found = null;
			while (true)
			{
				// A match must end at a separator: "C:\Data" matches "C:\Data\x" but not
				// "C:\Database". Roots such as "C:\" end with one already. If several nodes match,
				// the first wins.
				TreeNode next = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag is string p && path.StartsWith(p, StringComparison.OrdinalIgnoreCase)
					&& (path.Length == p.Length || p.EndsWith("\\") || p.EndsWith("/") || path[p.Length] == '\\' || path[p.Length] == '/'));
				if (next == null)
					break;
				found = next;
				// Filled before descending so the next level has real children to search.
				Fill(next);
				nodes = next.Nodes;
				if (string.Equals((string)next.Tag, path, StringComparison.OrdinalIgnoreCase))
					break;
			}
			// Selects the deepest folder that matched, or nothing if no root matched.
			tree.SelectedNode = found;
		}
	}

	/// <summary>
	/// A dialog that edits a list of strings, one a line.
	/// </summary>
	public class StringsEditorForm : SizeableDialog
	{
		private readonly IList<string> strings;
		private readonly TextBox memo = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

		public StringsEditorForm(IList<string> strings, bool multipleValues)
		{
			this.strings = strings;
			Text = multipleValues ? "Values" : "Value";
			Size = new Size(320, 280);
			memo.Text = string.Join(Environment.NewLine, strings);
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			Button cancel = new Button { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel };
			Button ok = new Button { Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(memo);
			Controls.Add(buttons);
			CancelButton = cancel;
			MultipleValues = multipleValues;
		}

		public bool MultipleValues { get; }

		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				// Lines are trimmed and blank ones dropped: "  a", "", " b " gives "a", "b", and a
				// single value keeps only "a". An empty memo empties the list.
				string[] lines = memo.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
				// The caller's list is changed in place, and only on OK.
				strings.Clear();
				foreach (string line in MultipleValues ? lines : lines.Take(1))
					strings.Add(line);
			}
			base.OnClosing(e);
		}
	}

	/// <summary>
	/// A user control that lays its controls out again when the screen's scale or its size changes.
	/// </summary>
	public class ScalableControl : XtraUserControl
	{
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			AdjustControls();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Skipped before the handle exists; OnLoad does the first layout.
			if (IsHandleCreated)
				AdjustControls();
		}

		/// <summary>
		/// Places the controls for the current size and scale.
		/// </summary>
		protected virtual void AdjustControls()
		{
		}
	}

	/// <summary>
	/// A panel drawn in the visual style's colors.
	/// </summary>
	public class XtraPanel : PanelControl
	{
		public XtraPanel()
		{
			BackColor = ServiceManager.VisualStyle.GetColor(SkinColors.Window);
		}
	}

	/// <summary>
	/// A caption with a description, shown while a long operation runs.
	/// </summary>
	public class WaitControl : UserControl
	{
		/// <summary>
		/// One font shared by every wait control.
		/// </summary>
		private static readonly Font CaptionFont = new Font(VisualStyleConstants.FontUI, FontStyle.Bold);
		private readonly Label caption = new Label { AutoSize = true, Font = CaptionFont, Dock = DockStyle.Top };
		private readonly Label description = new Label { AutoSize = true, Dock = DockStyle.Top };

		public WaitControl()
		{
			Padding = new Padding(12);
			Controls.Add(description);
			// Added after the description so it docks first and sits above it.
			Controls.Add(caption);
			BorderStyle = BorderStyle.FixedSingle;
			Caption = Devart.DbForge.CommonServicesSR.PleaseWait;
		}

		public string Caption
		{
			get { return caption.Text; }
			set { caption.Text = value; }
		}

		public string Description
		{
			get { return description.Text; }
			set { description.Text = value; }
		}

		/// <summary>
		/// Shows a wait control with <paramref name="caption"/> over the middle of <paramref name="parent"/>.
		/// </summary>
		public static WaitControl PlaceStandardWaitControl(Control parent, string caption)
		{
			// Any wait control already on the parent is removed first, so there is at most one.
			RemoveStandardWaitControl(parent);
			WaitControl wait = new WaitControl { Name = nameof(WaitControl), Caption = caption, AutoSize = true };
			parent.Controls.Add(wait);
			// Centered, but clamped at 0: a control 300 pixels wide in a parent 200 wide goes to x
			// = 0, not -50.
			wait.Location = new Point(Math.Max(0, (parent.ClientSize.Width - wait.Width) / 2), Math.Max(0, (parent.ClientSize.Height - wait.Height) / 2));
			wait.BringToFront();
			return wait;
		}

		public static void RemoveStandardWaitControl(Control parent)
		{
			// Copied first because removing from the collection while enumerating it would throw.
			foreach (WaitControl wait in parent.Controls.OfType<WaitControl>().ToArray())
			{
				parent.Controls.Remove(wait);
				wait.Dispose();
			}
		}
	}

	/// <summary>
	/// The shell's tab control: tab pages with images from <see cref="Images"/>.
	/// </summary>
	public class TabControl : DevExpress.XtraTab.XtraTabControl
	{
		public ImageList Images
		{
			get { return ImageList; }
			set { ImageList = value; }
		}
	}

	/// <summary>
	/// The shell's tree view.
	/// </summary>
	public class CustomTreeView : Crownwood.DotNetMagic.Controls.TreeControl
	{
	}

	/// <summary>
	/// A flat button without a background, showing only its image.
	/// </summary>
	public class TransparentButton : SimpleButton
	{
		public TransparentButton()
		{
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
			BackColor = Color.Transparent;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public bool Transparent { get; set; } = true;

		/// <summary>
		/// The glyph the button shows.
		/// </summary>
		public DevExpress.XtraEditors.Controls.ButtonPredefines Kind { get; set; }
	}

	/// <summary>
	/// A label that draws a line beside its text (a separator of a layout).
	/// </summary>
	public class LineControl : LabelControl
	{
		public object StyleController { get; set; }
	}

	/// <summary>
	/// The look of the toolbars and popup menus of a form.
	/// </summary>
	public class StyledBarAndDockingController : DevExpress.XtraBars.BarManagerController
	{
		public StyledBarAndDockingController(IContainer container)
		{
		}

		public class BarProperties
		{
			public DevExpress.XtraBars.AnimationType MenuAnimationType { get; set; }

			public Size DefaultGlyphSize { get; set; } = new Size(16, 16);

			public Size DefaultLargeGlyphSize { get; set; } = new Size(32, 32);
		}

		public BarProperties PropertiesBar { get; } = new BarProperties();
	}
}
