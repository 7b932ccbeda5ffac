using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Settings of <see cref="MemoPopupEdit"/>: the size of the memo that drops down.
	/// </summary>
	public class RepositoryItemMemoPopupEdit : RepositoryItemPopupContainerEdit
	{
		public RepositoryItemMemoPopupEdit()
		{
			Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
			PopupFormSize = new Size(300, 150);
		}

		public override BaseEdit CreateEditor()
		{
			return new MemoPopupEdit();
		}
	}

	/// <summary>
	/// A one-line text editor whose button drops down a memo for long text; the memo's text becomes the value when it closes.
	/// </summary>
	public class MemoPopupEdit : PopupContainerEdit
	{
		private bool editorEnabled = true;

		public MemoPopupEdit()
		{
			ButtonClick += (sender, e) => ShowPopup();
		}

		public new RepositoryItemMemoPopupEdit Properties => (RepositoryItemMemoPopupEdit)base.Properties;

		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemMemoPopupEdit();
		}

		/// <summary>
		/// Allows or forbids typing in the text box; the memo still opens.
		/// </summary>
		public void SetEditorEnabled(bool enabled)
		{
			editorEnabled = enabled;
			if (Inner is TextBox box)
				box.ReadOnly = !enabled || Properties.ReadOnly;
		}

		public override void ShowPopup()
		{
			using (Form popup = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, StartPosition = FormStartPosition.Manual, ShowInTaskbar = false, Size = Properties.PopupFormSize, Text = string.Empty })
			{
				TextBox memo = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = Convert.ToString(EditValue), ReadOnly = Properties.ReadOnly };
				popup.Controls.Add(memo);
				popup.Location = PointToScreen(new Point(0, Height));
				popup.ShowDialog(FindForm());
				if (!Properties.ReadOnly && memo.Text != Convert.ToString(EditValue))
					EditValue = memo.Text;
			}
		}
	}

	/// <summary>
	/// Settings of <see cref="ComboBoxWithActiveItem"/>: the item that, when chosen, reloads the list, and whether the list was loaded.
	/// </summary>
	public class RepositoryItemComboBoxWithActiveItem : RepositoryItemComboBox
	{
		public object ActiveItem { get; set; }

		public bool Initialized { get; set; }

		public override BaseEdit CreateEditor()
		{
			return new ComboBoxWithActiveItem();
		}
	}

	public class ActiveItemPressedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// A combo box whose items come from <see cref="ObjectsGetter"/> when it first drops down; its last item (the active
	/// item, e.g. "&lt;Refresh...&gt;") reloads them.
	/// </summary>
	public class ComboBoxWithActiveItem : ComboBoxEdit
	{
		private bool loading;

		public event CancelEventHandler Initialize;

		public event EventHandler<ActiveItemPressedEventArgs> ActiveItemPressed;

		public ComboBoxWithActiveItem()
		{
			Properties.QueryPopUp += (sender, e) =>
			{
				if (!Initialized)
					LoadItems(false);
			};
			EditValueChanging += OnEditValueChanging;
		}

		public new RepositoryItemComboBoxWithActiveItem Properties => (RepositoryItemComboBoxWithActiveItem)base.Properties;

		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemComboBoxWithActiveItem();
		}

		/// <summary>
		/// Gets the items: the argument says whether to read them anew rather than from a cache.
		/// </summary>
		[Browsable(false)]
		public Func<bool, ICollection> ObjectsGetter { get; set; }

		[Browsable(false)]
		public bool Initialized
		{
			get { return Properties.Initialized; }
			set { Properties.Initialized = value; }
		}

		/// <summary>
		/// Drops the items and the value; the items are read again when the list drops down.
		/// </summary>
		public void Clear()
		{
			loading = true;
			try
			{
				Properties.Items.Clear();
				EditValue = null;
				Initialized = false;
			}
			finally
			{
				loading = false;
			}
		}

		/// <summary>
		/// Shows <paramref name="value"/>, adding it to the items if they do not have it yet.
		/// </summary>
		public void SetValue(object value)
		{
			if (value != null && !Properties.Items.Contains(value))
				Properties.Items.Insert(0, value);
			EditValue = value;
		}

		/// <summary>
		/// Fills the items from <see cref="ObjectsGetter"/> with the active item last.
		/// </summary>
		public void LoadItems(bool force)
		{
			CancelEventArgs args = new CancelEventArgs();
			Initialize?.Invoke(this, args);
			if (args.Cancel)
				return;
			loading = true;
			try
			{
				object value = EditValue;
				Properties.Items.Clear();
				if (ObjectsGetter != null)
					foreach (object item in ObjectsGetter(force))
						Properties.Items.Add(item);
				if (value != null && !Properties.Items.Contains(value))
					Properties.Items.Insert(0, value);
				if (Properties.ActiveItem != null)
					Properties.Items.Add(Properties.ActiveItem);
				Initialized = true;
			}
			finally
			{
				loading = false;
			}
		}

		private void OnEditValueChanging(object sender, ChangingEventArgs e)
		{
			if (loading || Properties.ActiveItem == null || !Equals(e.NewValue, Properties.ActiveItem))
				return;
			e.Cancel = true;
			BeginInvoke((Action)(() =>
			{
				LoadItems(true);
				ActiveItemPressed?.Invoke(this, new ActiveItemPressedEventArgs());
			}));
		}
	}

	/// <summary>
	/// A group box whose caption is a check box that enables its contents.
	/// </summary>
	public class CheckGroupControl : GroupControl
	{
		public CheckGroupControl()
		{
			// In the caption, as the group's contents have the room below it.
			CheckEdit = new CheckEdit { Location = new Point(6, 0), Width = Width - 12, Height = 20, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			CheckEdit.CheckedChanged += (sender, e) =>
			{
				foreach (Control control in Controls)
					if (control != CheckEdit)
						control.Enabled = CheckEdit.Checked;
			};
			Controls.Add(CheckEdit);
		}

		public CheckEdit CheckEdit { get; }

		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				if (CheckEdit != null)
					CheckEdit.Text = value;
			}
		}
	}

	public class IconSelectionViewInfo
	{
		/// <summary>
		/// What the editor is drawn for (a grid cell's info when it edits a grid column).
		/// </summary>
		public object Tag { get; set; }
	}

	public class IconSelectionEventArgs : EventArgs
	{
		public IconSelectionEventArgs(IconSelectionViewInfo viewInfo, int imageIndex)
		{
			ViewInfo = viewInfo;
			ImageIndex = imageIndex;
		}

		public IconSelectionViewInfo ViewInfo { get; }

		public int ImageIndex { get; set; }
	}

	public delegate void IconSelectionEventHandler(object sender, IconSelectionEventArgs e);

	/// <summary>
	/// A text editor for grid cells that shows an icon before the text; <see cref="IconSelection"/> picks the icon of each cell.
	/// </summary>
	public class RepositoryItemImageTextEdit : RepositoryItemTextEdit
	{
		public ImageList ImageList { get; set; }

		public event IconSelectionEventHandler IconSelection;

		/// <summary>
		/// The index in <see cref="ImageList"/> of the icon of the cell <paramref name="tag"/> stands for (-1: none).
		/// </summary>
		public int GetImageIndex(object tag)
		{
			IconSelectionEventArgs args = new IconSelectionEventArgs(new IconSelectionViewInfo { Tag = tag }, -1);
			IconSelection?.Invoke(this, args);
			return args.ImageIndex;
		}
	}
}
