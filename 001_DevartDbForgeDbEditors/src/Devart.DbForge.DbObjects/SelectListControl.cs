/*
 * A two-list picker in which the left list holds items that can be chosen and the right list holds
 * the chosen ones. Buttons, double-clicks and the arrow keys move the highlighted item between the
 * lists, and optional up/down buttons reorder the chosen list. Setting EditObject clears the
 * chosen list, has the subclass refill it through LoadSelection, rebuilds the left list through
 * RefreshAvaliable, then selects the first rows and recomputes button state. Adds, removes and
 * moves call the subclass's DoAdd, DoRemove or DoMove hooks and then raise Changed. While ReadOnly
 * is set, every edit path returns early.
 */
namespace Devart.DbForge.DbObjects
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using Devart.Shell;
	using Devart.Shell.Controls;

	public abstract class SelectListControl<TEditObject, TItemType> : ScalableControl
	{
		protected LabelControl lbSelection;
		protected LabelControl lbAvailable;
		public ListBoxControl lbxSelection;
		public ListBoxControl lbxAvailable;
		protected SimpleButton btRemove;
		protected SimpleButton btAdd;
		protected SimpleButton btUp;
		protected SimpleButton btDown;
		private TEditObject editObject;
		private bool fReadOnly;
		private bool fCanMoveSelectedItems;
		private System.ComponentModel.Container components;

		public SelectListControl()
		{
			this.InitializeComponent();
			this.InitializeResources();

			btAdd.Image = ServiceManager.Images.GetImage(53);
			btRemove.Image = ServiceManager.Images.GetImage(52);
			btUp.Image = ServiceManager.Images.GetImage(55);
			btDown.Image = ServiceManager.Images.GetImage(54);

			btAdd.ImageLocation = ImageLocation.MiddleCenter;
			btRemove.ImageLocation = ImageLocation.MiddleCenter;
			btUp.ImageLocation = ImageLocation.MiddleCenter;
			btDown.ImageLocation = ImageLocation.MiddleCenter;
		}

		#region Component Overrides

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Events

		/// <summary>
		/// Backing delegate for Changed, combined and removed by hand in the accessors; OnChanged
		/// invokes it only when at least one handler is attached.
		/// </summary>
		private EventHandler<ItemChangedEventArgs<TItemType>> onChanged;

		public event EventHandler<ItemChangedEventArgs<TItemType>> Changed
		{
			add { onChanged = (EventHandler<ItemChangedEventArgs<TItemType>>)
				System.Delegate.Combine(onChanged, value); }
			remove { onChanged = (EventHandler<ItemChangedEventArgs<TItemType>>)
				System.Delegate.Remove(onChanged, value); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Repaints the available list so colours from GetDrawItemForeColor are redrawn, and
		/// re-checks which buttons apply, after outside state has changed.
		/// </summary>
		public void UpdateAvailable()
		{
			UpdateButtonState();
			lbxAvailable.Invalidate();
		}

		#endregion

		#region Custom overridable methods

		/// <summary>
		/// The base only rejects moves while reordering is off. Overrides should call it and then
		/// reorder the subclass's data, because ButtonClick rebuilds the visible list from
		/// LoadSelection right after this call.
		/// </summary>
		protected virtual void DoMove(int oldIndex, int newIndex)
		{
			if (!CanMoveSelectedItems)
				throw new InvalidOperationException();
		}

		protected abstract void LoadSelection();

		protected abstract void DoAdd(TItemType item);

		protected abstract void DoRemove(TItemType item);

		protected virtual bool CanAdd(TItemType item) { return true; }

		protected virtual Color GetDrawItemForeColor(Color foreColor, int index, bool selected) { return foreColor; }

		protected virtual string GetDrawItemText(int index) { return lbxAvailable.Items[index].ToString(); }

		protected virtual bool AddButtonState { get { return (lbxAvailable.SelectedIndex != -1 && !ReadOnly); } }

		#endregion

		#region Custom visible properties

		[Browsable(false)]
		public virtual TEditObject EditObject
		{
			get { return editObject; }
			// Assigning null stores it, but LoadToControls then returns early, so the lists keep
			// their previous contents.
			set
			{
				editObject = value;
				LoadToControls();
			}
		}

		public string AvailableLabel
		{
			get { return lbAvailable.Text; }
			set { lbAvailable.Text = value; }
		}

		public bool ReadOnly
		{
			get { return fReadOnly; }
			set
			{
				// Clearing both selections leaves nothing to add, remove or move, so
				// UpdateButtonState disables every button.
				fReadOnly = value;
				if (value)
				{
					lbxSelection.SelectedIndex = -1;
					lbxAvailable.SelectedIndex = -1;
				}
				UpdateButtonState();
			}
		}

		public bool CanMoveSelectedItems
		{
			get { return fCanMoveSelectedItems; }
			set
			{
				// Layout is redone only on a real change, because showing the up/down buttons
				// narrows both lists.
				if (fCanMoveSelectedItems != value)
				{
					fCanMoveSelectedItems = value;
					UpdateButtonState();
					AdjustControls();
				}
			}
		}

		public System.Collections.ICollection SelectionItems
		{
			get { return lbxSelection.Items; }
		}

		public string SelectionLabel
		{
			get { return lbSelection.Text; }
			set { lbSelection.Text = value; }
		}

		#endregion

		#region Methods

		protected override void OnLoad(EventArgs e)
		{
			// Copies the chosen list's row height so rows in both lists line up.
			lbxAvailable.ItemHeight = lbxSelection.ItemHeight;
			base.OnLoad(e);
		}

		protected void LoadToControls()
		{
			if (editObject == null)
				return;
			lbxSelection.BeginUpdate();
			try
			{
				lbxSelection.Items.Clear();
				LoadSelection();
			}
			finally
			{
				lbxSelection.EndUpdate();
			}
			// Runs after LoadSelection, so an override can compare the left list against the
			// chosen items already loaded.
			RefreshAvaliable();
			if (lbxSelection.Items.Count > 0)
				lbxSelection.SelectedIndex = 0;
			if (lbxAvailable.Items.Count > 0)
				lbxAvailable.SelectedIndex = 0;
			UpdateButtonState();
		}

		/// <summary>
		/// The base only empties the list; unless an override refills it, the left list stays empty
		/// after every load.
		/// </summary>
		protected virtual void RefreshAvaliable()
		{
			lbxAvailable.Items.Clear();
		}

		private void UpdateButtonState()
		{
			btAdd.Enabled = AddButtonState;
			btRemove.Enabled = (lbxSelection.SelectedIndex != -1 && !ReadOnly);

			btUp.Visible = btDown.Visible = CanMoveSelectedItems;
			if (CanMoveSelectedItems)
			{
				// With fewer than two chosen rows there is nothing to reorder. For example, with 3
				// rows and index 2 selected, Up is enabled (2 > 0) and Down is disabled (2 < 2 is
				// false).
				if (lbxSelection.Items.Count < 2 || ReadOnly)
				{
					btUp.Enabled = btDown.Enabled = false;
				}
				else
				{
					btUp.Enabled = (lbxSelection.SelectedIndex > 0);
					btDown.Enabled = (lbxSelection.SelectedIndex != -1 && lbxSelection.SelectedIndex < lbxSelection.Items.Count - 1);
				}
			}
		}

		protected override void AdjustControls()
		{
			const int space = 6;

			if (this.Width < 250)
				this.Width = 250;
			int parentWidth = this.Width;
			if (this.Height < 100)
				this.Height = 100;
			int parentHeight = this.Height;

			int fSize = space;

			// bSize is one button column plus a gap on each side; with 24-pixel buttons it is 36.
			int bSize = btAdd.Width + space * 2;

			// Both lists share the width left after the button columns. At width 336 this gives
			// (336 - 36) / 2 = 150 each, or (336 - 66) / 2 = 135 when the up/down column is shown.
			this.lbxAvailable.Width = lbxSelection.Width = (parentWidth - 
				(CanMoveSelectedItems ? bSize + bSize - space : bSize)) / 2;

			btAdd.Left = btRemove.Left = lbxAvailable.Right + space;
			lbxSelection.Left = lbSelection.Left = btAdd.Right + space;
			if (CanMoveSelectedItems)
			{
				btUp.Left = btDown.Left = lbxSelection.Right + space;
			}

			lbxAvailable.Height = this.lbxSelection.Height = parentHeight - lbxSelection.Top;

			fSize = this.lbxSelection.Top + this.lbxSelection.Height / 2;

			// Add and Remove sit 6 pixels above and below the list's vertical middle. If Remove
			// would then spill past the list's bottom, the gap shrinks to 3 pixels.
			btAdd.Top = fSize - btAdd.Height - 6;
			btRemove.Top = fSize + 6;

			if (btRemove.Bottom > this.lbxSelection.Bottom)
			{
				btAdd.Top = fSize - btAdd.Height - space / 2;
				btRemove.Top = fSize + space / 2;
			}
		}

		/// <summary>
		/// Callers check first that a row is selected. Afterwards the previous row is selected, or
		/// the new first row if the removed one was first, or nothing if the list is now empty. For
		/// example, removing index 3 of 5 selects index 2.
		/// </summary>
		protected void RemoveItem(ListBoxControl listBox)
		{
			listBox.BeginUpdate();
			try
			{
				int i = listBox.SelectedIndex;
				listBox.Items.RemoveAt(i);
				i--;
				if (i < 0)
					i = 0;
				if (i < listBox.Items.Count)
					listBox.SelectedIndex = i;
			}
			finally
			{
				listBox.EndUpdate();
			}
		}

		private void InitializeResources()
		{
			lbAvailable.Text = DbEditorsRes.SelectListControl_lbAvailable_Text;
			lbSelection.Text = DbEditorsRes.SelectListControl_lbSelection_Text;
		}

		#endregion

		#region Event Handlers

		private void ButtonClick(object sender, System.EventArgs e)
		{
			int selectedIndex = lbxSelection.SelectedIndex;
			Control newFocus = null;
			// When the item reaches an end of the list, the clicked button becomes disabled, so
			// focus is handed to the opposite button instead.
			if (sender == btDown && selectedIndex == (lbxSelection.Items.Count - 2))
				newFocus = btUp;
			else if (sender == btUp && selectedIndex == 1)
				newFocus = btDown;
			int oldIndex = selectedIndex;
			selectedIndex = sender == btUp ? selectedIndex - 1 : selectedIndex + 1;
			DoMove(oldIndex, selectedIndex);
			lbxSelection.BeginUpdate();
			try
			{
				lbxSelection.Items.Clear();
				LoadSelection();
				lbxSelection.SelectedIndex = selectedIndex;
			}
			finally
			{
				lbxSelection.EndUpdate();
			}
			// Reports the item at its new position, with oldIndex giving where it was before the
			// move.
			OnChanged((TItemType)lbxSelection.SelectedItem, 
				sender == btUp ? ItemChangeType.MoveUp : ItemChangeType.MoveDown, oldIndex);
			UpdateButtonState();
			if (newFocus != null)
				newFocus.Focus();
			else
				((Control)sender).Focus();
		}

		/// <summary>
		/// Also runs on double-click and on the Right key, so it repeats the enabled and read-only
		/// checks itself. The item goes to the end of the chosen list, and Changed carries its new
		/// index.
		/// </summary>
		private void AddButtonClick(object sender, System.EventArgs e)
		{
			if (!btAdd.Enabled || lbxAvailable.SelectedIndex == -1 || ReadOnly) 
				return;
			TItemType selectedObject = (TItemType)lbxAvailable.Items[lbxAvailable.SelectedIndex];
			if (CanAdd(selectedObject))
			{
				DoAdd(selectedObject);
				lbxSelection.Items.Add(selectedObject);
				lbxSelection.SelectedItem = selectedObject;
				RemoveItem(lbxAvailable);
				OnChanged(selectedObject, ItemChangeType.Add, lbxSelection.SelectedIndex);
				((Control)sender).Focus();
			}
		}

		private void RemoveButtonClick(object sender, System.EventArgs e)
		{
			if (lbxSelection.SelectedIndex == -1 || ReadOnly) 
				return;
			// The item is added back to the left list only if it is absent, which prevents
			// duplicates. IndexOf is used because the left list is sorted and the added item may
			// not land at the end.
			bool availableContains = false;
			int oldIndex = lbxSelection.SelectedIndex;
			TItemType selectedObject = (TItemType)lbxSelection.Items[oldIndex];
			if (lbxAvailable.Items.Count >= 0)
				availableContains = lbxAvailable.Items.Contains(selectedObject);
			RemoveItem(lbxSelection);
			if (!availableContains)
				lbxAvailable.Items.Add(selectedObject);
			lbxAvailable.SelectedIndex = lbxAvailable.Items.IndexOf(selectedObject);
			DoRemove(selectedObject);
			OnChanged(selectedObject, ItemChangeType.Remove, oldIndex);
			((Control)sender).Focus();
		}

		private void SelectionListBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtonState();
		}

		private void AvailableListBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtonState();
		}

		private void SelectionListBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Left)
			{
				if (!ReadOnly) 
				{
					RemoveButtonClick(sender, null);
				}
				// Marked handled even when read-only, so the Left key never falls through to the
				// list box's own handling.
				e.Handled = true;
			}
		}

		private void AvailableListBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Right)
			{
				if (!ReadOnly) 
				{
					this.AddButtonClick(sender, null);
				}
				e.Handled = true;
			}
		}

		private void AvailableListBoxDrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
		{
			// Only the text colour is adjusted; a draw call with no row is ignored.
			if (e.Index == -1) return;
			bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
			e.Appearance.ForeColor = GetDrawItemForeColor(e.Appearance.ForeColor, e.Index, selected);
		}

		#endregion

		#region Private methods

		private void OnChanged(TItemType item, ItemChangeType change, int oldIndex)
		{
			if (onChanged != null)
				onChanged(this, new ItemChangedEventArgs<TItemType>(item, change, oldIndex));
		}

		#endregion

		#region Generated Code

		/// <summary>
		/// The available list is sorted ascending, so items returned to it land in sorted order.
		/// The chosen list is unsorted and keeps the order that LoadSelection gives it.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbSelection = new DevExpress.XtraEditors.LabelControl();
			this.lbAvailable = new DevExpress.XtraEditors.LabelControl();
			this.lbxSelection = new DevExpress.XtraEditors.ListBoxControl();
			this.lbxAvailable = new DevExpress.XtraEditors.ListBoxControl();
			this.btRemove = new DevExpress.XtraEditors.SimpleButton();
			this.btAdd = new DevExpress.XtraEditors.SimpleButton();
			this.btUp = new DevExpress.XtraEditors.SimpleButton();
			this.btDown = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// lbAvailable
			// 
			this.lbAvailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lbAvailable.Name = "lbAvailable";
			this.lbAvailable.Size = new System.Drawing.Size(84, 13);
			this.lbAvailable.TabIndex = 0;
			this.lbAvailable.Text = "&Available items:";
			// 
			// lbxAvailable
			// 
			this.lbxAvailable.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.lbxAvailable.Location = new System.Drawing.Point(0, 16);
			this.lbxAvailable.Name = "lbxAvailable";
			this.lbxAvailable.Size = new System.Drawing.Size(150, 199);
			this.lbxAvailable.TabIndex = 1;
			this.lbxAvailable.HorizontalScrollbar = true;
			this.lbxAvailable.DoubleClick += new System.EventHandler(this.AddButtonClick);
			this.lbxAvailable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AvailableListBoxKeyDown);
			this.lbxAvailable.SelectedIndexChanged += new System.EventHandler(this.AvailableListBoxSelectedIndexChanged);
			this.lbxAvailable.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.AvailableListBoxDrawItem);
			// 
			// btAdd
			// 
			this.btAdd.Enabled = false;
			this.btAdd.Location = new System.Drawing.Point(155, 80);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(24, 24);
			this.btAdd.TabIndex = 2;
			this.btAdd.Click += new System.EventHandler(this.AddButtonClick);
			this.btAdd.TabStop = true;
			// 
			// btRemove
			// 
			this.btRemove.Enabled = false;
			this.btRemove.Location = new System.Drawing.Point(155, 128);
			this.btRemove.Name = "btRemove";
			this.btRemove.Size = new System.Drawing.Size(24, 24);
			this.btRemove.TabIndex = 3;
			this.btRemove.Click += new System.EventHandler(this.RemoveButtonClick);
			this.btRemove.TabStop = true;
			// 
			// lbSelection
			// 
			this.lbSelection.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lbSelection.Location = new System.Drawing.Point(184, 0);
			this.lbSelection.Name = "lbSelection";
			this.lbSelection.Size = new System.Drawing.Size(85, 13);
			this.lbSelection.TabIndex = 4;
			this.lbSelection.Text = "&Selection items:";
			// 
			// lbxSelection
			// 
			this.lbxSelection.Location = new System.Drawing.Point(184, 16);
			this.lbxSelection.HorizontalScrollbar = true;
			this.lbxSelection.Name = "lbxSelection";
			this.lbxSelection.Size = new System.Drawing.Size(150, 199);
			this.lbxSelection.TabIndex = 5;
			this.lbxSelection.DoubleClick += new System.EventHandler(this.RemoveButtonClick);
			this.lbxSelection.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelectionListBoxKeyDown);
			this.lbxSelection.SelectedIndexChanged += new System.EventHandler(this.SelectionListBoxSelectedIndexChanged);
			// 
			// btUp
			// 
			this.btUp.Enabled = false;
			this.btUp.Location = new System.Drawing.Point(0, 16);
			this.btUp.Name = "btUp";
			this.btUp.Size = new System.Drawing.Size(24, 24);
			this.btUp.TabIndex = 6;
			this.btUp.Click += new System.EventHandler(this.ButtonClick);
			this.btUp.TabStop = true;
			// 
			// btDown
			// 
			this.btDown.Enabled = false;
			this.btDown.Location = new System.Drawing.Point(0, 46);
			this.btDown.Name = "btDown";
			this.btDown.Size = new System.Drawing.Size(24, 24);
			this.btDown.TabIndex = 7;
			this.btDown.Click += new System.EventHandler(this.ButtonClick);
			this.btDown.TabStop = true;

			// 
			// SelectListControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lbxSelection,
				this.lbxAvailable,
				this.btRemove,
				this.btAdd,
				this.btUp,
				this.btDown,
				this.lbSelection,
				this.lbAvailable});
			this.Name = "SelectListControl";
			this.Size = new System.Drawing.Size(336, 216);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
