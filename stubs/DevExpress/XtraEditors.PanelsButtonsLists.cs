// Stand-in for DevExpress XtraEditors (not available here): container, label, button and list controls, each a WinForms control underneath.
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl { public AppearanceObject Appearance { get; } = new AppearanceObject(); }
    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; }
        /// <summary>
        /// This property only stores its value in this stub and never scrolls anything, unlike
        /// DevExpress, which scrolls the focused child into view when set.
        /// </summary>
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// The border style here only stores its value and leaves the panel's own border unchanged,
        /// unlike DevExpress, which draws the panel's border according to it.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        /// <summary>
        /// Appearance is never read in this stub, so its colors and font have no effect, unlike
        /// DevExpress, which paints the panel with them.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Setting ShowCaption to false changes nothing here, because the group box still draws its
        /// text, unlike DevExpress, which hides the caption bar.
        /// </summary>
        public bool ShowCaption { get; set; } = true;
    }

    public class LabelControl : Label
    {
        public new LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None; } }
        LabelAutoSizeMode autoSizeMode;
        // Vertical keeps its width (widened to a line of its text where its parent has the room before a control to its right) and takes the height its text wraps to
        // (a label lower than a line of its font draws no text).
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size line = base.GetPreferredSize(proposedSize);
            if (autoSizeMode != LabelAutoSizeMode.Vertical) return line;
            int width = Math.Max(Width, line.Width);
            if (Parent != null && Dock == DockStyle.None)
            {
                int room = Parent.ClientSize.Width - Left;
                foreach (Control c in Parent.Controls)
                    if (c != this && c.Left > Left + Font.Height && c.Top < Bottom && c.Bottom > Top) room = Math.Min(room, c.Left - Left);
                width = Math.Min(width, room);
            }
            if (width >= line.Width || Text.IndexOf(' ') < 0) return new Size(width, line.Height);
            return new Size(width, Math.Max(line.Height, TextRenderer.MeasureText(Text, Font, new Size(width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak).Height + Padding.Vertical));
        }
        bool lineVisible;
        public bool LineVisible { get => lineVisible; set { lineVisible = value; Invalidate(); } }
        public LineLocation LineLocation { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelControl() { AutoSize = true; }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!LineVisible) return;
            int x = Text.Length == 0 ? 0 : TextRenderer.MeasureText(Text, Font).Width + 4, y = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, x, y, Width, y);
        }
    }

    // A press raises MouseDown also when the focused control's validation keeps the focus (Mono's Button then raises none);
    // the button takes the mouse as for any press, so that the release lets it go without a click.
    public class BaseButton : Button
    {
        bool mouseDownRaised;
        protected override void OnMouseDown(MouseEventArgs e) { mouseDownRaised = true; base.OnMouseDown(e); }
        protected override void WndProc(ref Message m)
        {
            mouseDownRaised = false;
            base.WndProc(ref m);
            if (m.Msg == 0x201 && !mouseDownRaised && !IsDisposed) { Capture = true; OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, (short)m.LParam.ToInt32(), m.LParam.ToInt32() >> 16, 0)); }
        }
    }
    public class SimpleButton : BaseButton
    {
        public ImageLocation ImageLocation { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// The style controller is only stored in this stub, unlike DevExpress, which takes the
        /// button's look from it.
        /// </summary>
        public object StyleController { get; set; }
        /// <summary>
        /// The tooltip text is stored but never shown in this stub, unlike DevExpress, which shows
        /// it when the pointer rests on the button.
        /// </summary>
        public string ToolTip { get; set; }
        public bool AllowFocus { get => GetStyle(ControlStyles.Selectable); set => SetStyle(ControlStyles.Selectable, value); }
    }

    public enum LineLocation { Default, Center }
    public enum SplitFixedPanel { None }
    public enum SplitCollapsePanel { None, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    public class SplitMovingEventArgs : EventArgs { public bool Cancel { get; set; } }
    public delegate void SplitMovingEventHandler(object sender, SplitMovingEventArgs e);
    public class SplitGroupPanelCollapsedEventArgs : EventArgs
    {
        public SplitGroupPanelCollapsedEventArgs(bool collapsed) { Collapsed = collapsed; }
        public bool Collapsed { get; }
    }
    public delegate void SplitGroupPanelCollapsedEventHandler(object sender, SplitGroupPanelCollapsedEventArgs e);

    // A two-panel split container over WinForms SplitContainer; Horizontal puts the panels side by side.
    public class SplitContainerControl : SplitContainer
    {
        SplitPanelVisibility visibility;
        public int SplitterPosition { get => SplitterDistance; set { if (value > 0) try { SplitterDistance = value; } catch (Exception) { } } }
        public bool Horizontal { get => Orientation == Orientation.Vertical; set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        public new SplitFixedPanel FixedPanel { get => (SplitFixedPanel)base.FixedPanel; set => base.FixedPanel = (FixedPanel)value; }
        public SplitCollapsePanel CollapsePanel { get; set; }
        // Collapses the panel CollapsePanel names.
        public bool Collapsed { get => Panel1Collapsed || Panel2Collapsed; set { if (CollapsePanel == SplitCollapsePanel.Panel2) Panel2Collapsed = value; } }
        public SplitPanelVisibility PanelVisibility
        {
            get => visibility;
            set { visibility = value; Panel1Collapsed = value == SplitPanelVisibility.Panel2; Panel2Collapsed = value == SplitPanelVisibility.Panel1; SplitGroupPanelCollapsed?.Invoke(this, new SplitGroupPanelCollapsedEventArgs(value != SplitPanelVisibility.Both)); }
        }
        public new event SplitMovingEventHandler SplitterMoving;
        public event SplitGroupPanelCollapsedEventHandler SplitGroupPanelCollapsed;
        public SplitContainerControl() { base.SplitterMoving += (s, e) => { var a = new SplitMovingEventArgs(); SplitterMoving?.Invoke(this, a); e.Cancel |= a.Cancel; }; }
    }

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(DrawItemEventArgs e, object item) { Graphics = e.Graphics; Bounds = e.Bounds; Index = e.Index; State = e.State; Item = item; Appearance = new AppearanceObject { Font = e.Font, ForeColor = e.ForeColor, BackColor = e.BackColor }; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public int Index { get; }
        public DrawItemState State { get; }
        public object Item { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    // The items of a list box, with the BeginUpdate/EndUpdate pair of DevExpress's item collections.
    public class ListBoxItemCollection : ICollection
    {
        readonly ListBox owner;
        protected readonly ListBox.ObjectCollection inner;
        internal ListBoxItemCollection(ListBox owner, ListBox.ObjectCollection inner) { this.owner = owner; this.inner = inner; }
        public int Count => inner.Count;
        public object this[int index] { get => inner[index]; set => inner[index] = value; }
        public int Add(object item) => inner.Add(item);
        public void AddRange(object[] items) => inner.AddRange(items);
        public void Insert(int index, object item) => inner.Insert(index, item);
        public void Remove(object item) => inner.Remove(item);
        public void RemoveAt(int index) => inner.RemoveAt(index);
        public void Clear() => inner.Clear();
        public bool Contains(object item) => inner.Contains(item);
        public int IndexOf(object item) => inner.IndexOf(item);
        public void BeginUpdate() => owner.BeginUpdate();
        public void EndUpdate() => owner.EndUpdate();
        public IEnumerator GetEnumerator() => inner.GetEnumerator();
        public void CopyTo(Array array, int index) => ((ICollection)inner).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => inner;
    }

    // An item of a checked list box as DevExpress hands it out: its value, which the list shows.
    public class CheckedListBoxItem
    {
        readonly ListBox.ObjectCollection items;
        readonly int index;
        internal CheckedListBoxItem(ListBox.ObjectCollection items, int index) { this.items = items; this.index = index; }
        public object Value { get => items[index]; set => items[index] = value; }
    }

    public class CheckedListBoxItemCollection : ListBoxItemCollection
    {
        readonly CheckedListBox owner;
        internal CheckedListBoxItemCollection(CheckedListBox owner, ListBox.ObjectCollection inner) : base(owner, inner) { this.owner = owner; }
        public new CheckedListBoxItem this[int index] => new CheckedListBoxItem(inner, index);
        public int Add(object item, bool isChecked) { int index = Add(item); owner.SetItemChecked(index, isChecked); return index; }
    }

    // A list box; DrawItem handlers may change the appearance (colors, font) of each item or draw it themselves.
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        public ListBoxControl() { Items = new ListBoxItemCollection(this, base.Items); }
        public new ListBoxItemCollection Items { get; }
        ListBoxDrawItemEventHandler drawItem;
        public new event ListBoxDrawItemEventHandler DrawItem { add { drawItem += value; DrawMode = DrawMode.OwnerDrawFixed; } remove => drawItem -= value; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SortOrder SortOrder { get => Sorted ? SortOrder.Ascending : SortOrder.None; set => Sorted = value != SortOrder.None; }
        // The value of an item is an ImageListBoxItem's Value, else the item; setting it selects the item with that value.
        public new object SelectedValue
        {
            get => SelectedItem is ImageListBoxItem item ? item.Value : SelectedItem;
            set { SelectedIndex = -1; for (int i = 0; i < Items.Count; i++) if (Equals(Items[i] is ImageListBoxItem item ? item.Value : Items[i], value)) { SelectedIndex = i; break; } }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            object item = Items[e.Index];
            var a = new ListBoxDrawItemEventArgs(e, item);
            drawItem?.Invoke(this, a);
            if (a.Handled) return;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            e.Graphics.FillRectangle(new SolidBrush(selected ? SystemColors.Highlight : a.Appearance.BackColor.IsEmpty ? BackColor : a.Appearance.BackColor), e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(item), a.Appearance.Font ?? Font, e.Bounds, selected ? SystemColors.HighlightText : a.Appearance.ForeColor.IsEmpty ? ForeColor : a.Appearance.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }

    public class ImageListBoxItem
    {
        public ImageListBoxItem(string text, int imageIndex, object tag) { Text = text; Value = text; ImageIndex = imageIndex; Tag = tag; }
        public object Value { get; set; }
        public string Text { get; set; }
        public int ImageIndex { get; set; }
        public object Tag { get; set; }
        public override string ToString() => Text ?? Value?.ToString() ?? "";
    }

    // A list box whose ImageListBoxItems show an image of ImageList before their text.
    public class ImageListBoxControl : ListBoxControl
    {
        public ImageList ImageList { get; set; }
        public ImageListBoxControl() { DrawMode = DrawMode.OwnerDrawFixed; ItemHeight = 18; }
        /// <summary>
        /// This override replaces the base drawing, so DrawItem handlers and Appearance have no
        /// effect on an image list box in this stub, unlike DevExpress, which raises DrawItem for
        /// each item.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            e.DrawBackground();
            var item = Items[e.Index] as ImageListBoxItem;
            int x = e.Bounds.X + 2;
            if (item != null && ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count) { e.Graphics.DrawImage(ImageList.Images[item.ImageIndex], x, e.Bounds.Y + 1, 16, 16); x += 20; }
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter);
        }
    }

    // A checked list box; ItemChecking may cancel a check change.
    public class CheckedListBoxControl : CheckedListBox
    {
        public CheckedListBoxControl() { CheckOnClick = true; Items = new CheckedListBoxItemCollection(this, base.Items); }
        public new CheckedListBoxItemCollection Items { get; }
        public event ItemCheckingEventHandler ItemChecking;
        /// <summary>
        /// This event is never raised in this stub, unlike DevExpress, which raises it as each item
        /// is drawn.
        /// </summary>
        public new event ListBoxDrawItemEventHandler DrawItem;
        protected override void OnItemCheck(ItemCheckEventArgs e)
        {
            var a = new ItemCheckingEventArgs(e.Index, e.NewValue, e.CurrentValue);
            ItemChecking?.Invoke(this, a);
            e.NewValue = a.Cancel ? e.CurrentValue : a.NewValue;
            base.OnItemCheck(e);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// The super tip is only stored in this stub and never shown, unlike DevExpress, which
        /// displays it on hover.
        /// </summary>
        public object SuperTip { get; set; }
    }
}
