// Stand-in for DevExpress XtraLayout (not available here): LayoutControl keeps its controls where the designer put them, anchors those
// on the right and bottom edges (scrolling to them when too narrow), adds the items' caption labels, shows a tab strip per tabbed group
// and hides what is not visible.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    /// <summary>
    /// Lacks OnlyInRuntime, which DevExpress defines for items shown at run time but hidden in
    /// customization.
    /// </summary>
    public enum LayoutVisibility { Always, Never, OnlyInCustomization }
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren }
    public enum TextAlignModeItem { UseParentOptions, AutoSize }

    public class OptionsItemText
    {
        public TextAlignModeGroup TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
    }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        LayoutVisibility visibility;
        internal BaseLayoutItem ParentItem;
        public string Name { get; set; }
        public string Text { get; set; } = "";
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MaxSize { get; set; }
        public Utils.Padding Padding { get; set; }
        public Utils.Padding Spacing { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public Locations TextLocation { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public ControlBindingsCollection DataBindings => bindings ?? (bindings = new ControlBindingsCollection(new Control()));
        ControlBindingsCollection bindings;
        public int ImageIndex { get; set; } = -1;
        public LayoutControlGroup Parent => ParentItem as LayoutControlGroup;
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; Owner?.ApplyLayout(); } }
        public bool Visible => visibility != LayoutVisibility.Never && visibility != LayoutVisibility.OnlyInCustomization;
        public virtual LayoutControl Owner => ParentItem?.Owner;
        internal virtual IEnumerable<LayoutControlItem> AllItems => Enumerable.Empty<LayoutControlItem>();
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        bool contentVisible = true;
        internal Label CaptionLabel;
        public Control Control { get; set; }
        public bool ContentVisible { get => contentVisible; set { contentVisible = value; Owner?.ApplyLayout(); } }
        public TextAlignModeItem TextAlignMode { get; set; }
        internal override IEnumerable<LayoutControlItem> AllItems => new[] { this };
    }

    public class EmptySpaceItem : BaseLayoutItem { public bool AllowHotTrack { get; set; } = true; }

    public class LayoutItemCollection : Collection<BaseLayoutItem>
    {
        readonly LayoutControlGroup group;
        internal LayoutItemCollection(LayoutControlGroup group) { this.group = group; }
        public void AddRange(IEnumerable<BaseLayoutItem> items) { foreach (BaseLayoutItem item in items) Add(item); }
        protected override void InsertItem(int index, BaseLayoutItem item) { item.ParentItem = group; base.InsertItem(index, item); group.Owner?.ApplyLayout(); }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        internal LayoutControl RootOwner;
        public LayoutControlGroup() { Items = new LayoutItemCollection(this); }
        public LayoutItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public int CaptionImageIndex { get; set; } = -1;
        /// <summary>
        /// Expanded is only stored: a collapsed group still shows its items here, whereas
        /// DevExpress hides a collapsed group's contents behind its header.
        /// </summary>
        public bool Expanded { get; set; } = true;
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public override LayoutControl Owner => RootOwner ?? base.Owner;
        internal override IEnumerable<LayoutControlItem> AllItems => Items.SelectMany(i => i.AllItems);
    }

    public class LayoutTabPageChangedEventArgs : EventArgs
    {
        public LayoutTabPageChangedEventArgs(LayoutControlGroup page) { Page = page; }
        public LayoutControlGroup Page { get; }
    }
    public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);


    public class TabbedGroupPageCollection : Collection<LayoutControlGroup>
    {
        readonly TabbedControlGroup group;
        internal TabbedGroupPageCollection(TabbedControlGroup group) { this.group = group; }
        public void AddRange(IEnumerable<BaseLayoutItem> pages) { foreach (LayoutControlGroup page in pages) Add(page); }
        protected override void InsertItem(int index, LayoutControlGroup item) { item.ParentItem = group; base.InsertItem(index, item); group.Owner?.ApplyLayout(); }
    }

    // A group whose pages show one at a time, chosen on a strip of tab buttons.
    public class TabbedControlGroup : BaseLayoutItem
    {
        int selectedIndex;
        internal FlowLayoutPanel Strip;
        public TabbedControlGroup() { TabPages = new TabbedGroupPageCollection(this); }
        public TabbedGroupPageCollection TabPages { get; }
        public DefaultBoolean ShowTabHeader { get; set; }
        public int SelectedTabPageIndex
        {
            get => selectedIndex;
            set
            {
                if (value == selectedIndex || value < 0 || value >= TabPages.Count) return;
                selectedIndex = value;
                Owner?.ApplyLayout();
                SelectedPageChanged?.Invoke(this, new LayoutTabPageChangedEventArgs(SelectedTabPage));
            }
        }
        public LayoutControlGroup SelectedTabPage { get => selectedIndex < TabPages.Count ? TabPages[selectedIndex] : null; set => SelectedTabPageIndex = TabPages.IndexOf(value); }
        public event LayoutTabPageChangedEventHandler SelectedPageChanged;
        internal override IEnumerable<LayoutControlItem> AllItems => TabPages.SelectMany(p => p.AllItems);
    }

    public class OptionsCustomizationForm { public Rectangle? DesignTimeCustomizationFormPositionAndSize { get; set; } }
    public class LayoutOptionsView { public bool UseParentAutoScaleFactor { get; set; } public AutoSizeMode AutoSizeModeInLayoutControl { get; set; } }

    public class LayoutControl : ScrollableControl, ISupportInitialize, DevExpress.XtraEditors.IStyleController
    {
        LayoutControlGroup root;
        bool anchored;
        int initializing;
        public LayoutControl() { Root = new LayoutControlGroup { GroupBordersVisible = false }; }
        public LayoutControlGroup Root { get => root; set { root = value; if (value != null) value.RootOwner = this; ApplyLayout(); } }
        public bool UseLocalBindingContext { get; set; }
        public object Images { get; set; }
        public bool AllowCustomizationMenu { get; set; } = true;
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public LayoutOptionsView OptionsView { get; } = new LayoutOptionsView();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public void BeginInit() => initializing++;
        public void EndInit() { initializing = Math.Max(0, initializing - 1); ApplyLayout(); }
        public void BeginUpdate() => initializing++;
        public void EndUpdate() => EndInit();
        protected override void OnCreateControl() { base.OnCreateControl(); ApplyLayout(); }
        // As laid out in the designer: a view sized by its contents keeps room for all its items.
        public override Size GetPreferredSize(Size proposedSize) => Controls.Count == 0 ? Size : new Size(Controls.Cast<Control>().Max(c => c.Right) + 2, Controls.Cast<Control>().Max(c => c.Bottom) + 2);

        static IEnumerable<BaseLayoutItem> Walk(BaseLayoutItem item, bool visibleOnly)
        {
            if (visibleOnly && !item.Visible) yield break;
            yield return item;
            IEnumerable<BaseLayoutItem> children = item is LayoutControlGroup g ? g.Items : item is TabbedControlGroup t ? (visibleOnly ? new[] { t.SelectedTabPage }.Where(p => p != null) : t.TabPages.Cast<BaseLayoutItem>()) : Enumerable.Empty<BaseLayoutItem>();
            foreach (BaseLayoutItem child in children) foreach (BaseLayoutItem d in Walk(child, visibleOnly)) yield return d;
        }

        // Shows the controls of visible items only; places caption labels and tab strips.
        internal void ApplyLayout()
        {
            if (root == null || initializing > 0) return;
            var visible = new HashSet<BaseLayoutItem>(Walk(root, true));
            // A tab group whose selected page is hidden selects its first visible page, which lays the control out again.
            var hidden = visible.OfType<TabbedControlGroup>().FirstOrDefault(t => t.SelectedTabPage?.Visible == false && t.TabPages.Any(p => p.Visible));
            if (hidden != null) { hidden.SelectedTabPage = hidden.TabPages.First(p => p.Visible); return; }
            var all = Walk(root, false).ToList();
            if (!anchored && IsHandleCreated && Width > 0) AnchorItems(all);
            foreach (LayoutControlItem item in all.OfType<LayoutControlItem>())
            {
                Control control = item.Control;
                if (control == null) continue;
                bool shown = visible.Contains(item);
                control.Visible = shown && item.ContentVisible;
                bool caption = shown && item.TextVisible && !string.IsNullOrEmpty(item.Text);
                // DevExpress draws item captions itself, but here each caption is a Label added to
                // the layout control's Controls. Code that walks those controls meets these
                // labels, and GetPreferredSize counts them. A label is made the first time a
                // caption is shown and is then kept, hidden or shown, for later layouts.
                if (caption && item.CaptionLabel == null) { item.CaptionLabel = new Label { AutoSize = true, Text = item.Text }; Controls.Add(item.CaptionLabel); }
                if (item.CaptionLabel == null) continue;
                item.CaptionLabel.Visible = caption;
                item.CaptionLabel.Text = item.Text;
                int distance = item.TextToControlDistance, width = item.TextSize.Width > 0 ? item.TextSize.Width : item.CaptionLabel.PreferredWidth;
                // Only Top is handled apart. Any other TextLocation, Right and Bottom included,
                // puts the caption left of the control, vertically centred on at most its first 22
                // pixels. DevExpress puts it on the named side.
                item.CaptionLabel.Location = item.TextLocation == Locations.Top ? new Point(control.Left, control.Top - item.CaptionLabel.PreferredHeight - 2)
                    : new Point(control.Left - width - distance, control.Top + (Math.Min(control.Height, 22) - item.CaptionLabel.PreferredHeight) / 2);
                item.CaptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            }
            foreach (TabbedControlGroup tabs in all.OfType<TabbedControlGroup>()) PlaceStrip(tabs, visible.Contains(tabs));
        }

        void AnchorItems(List<BaseLayoutItem> all)
        {
            anchored = true;
            int least = 0;
            foreach (Control control in all.OfType<LayoutControlItem>().Select(i => i.Control).Where(c => c != null && c.Parent == this))
            {
                AnchorStyles anchor = AnchorStyles.Top | AnchorStyles.Left;
                if (control.Right >= ClientSize.Width - 12) { anchor |= AnchorStyles.Right; least = Math.Max(least, ClientSize.Width - control.Width + control.MinimumSize.Width); }
                if (control.Bottom >= ClientSize.Height - 12 && control.Height > 30) anchor |= AnchorStyles.Bottom;
                control.Anchor = anchor;
            }
            AutoScrollMinSize = new Size(least, 0);
            ScrollIfNarrow();
        }

        // Narrower than its stretched items at their least widths, it scrolls to them (the foreign key's referenced table was out of reach).
        void ScrollIfNarrow() { if (AutoScroll != (anchored && ClientSize.Width < AutoScrollMinSize.Width)) AutoScroll = !AutoScroll; }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); ScrollIfNarrow(); }

        void PlaceStrip(TabbedControlGroup tabs, bool shown)
        {
            // DevExpress draws tab headers within the layout control. Here each tabbed group gets
            // its own FlowLayoutPanel of button-style radio buttons, added to Controls once and
            // refilled on every layout. It is placed 28 pixels above the topmost control of the
            // group's pages and is at least 50 pixels wide.
            if (tabs.Strip == null) { tabs.Strip = new FlowLayoutPanel { Height = 24, WrapContents = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right }; Controls.Add(tabs.Strip); }
            tabs.Strip.Visible = shown && tabs.ShowTabHeader != DefaultBoolean.False;
            tabs.Strip.Controls.Clear();
            for (int i = 0; i < tabs.TabPages.Count; i++)
            {
                int index = i;
                var button = new RadioButton { Appearance = Appearance.Button, AutoSize = true, Text = tabs.TabPages[i].Text, Checked = i == tabs.SelectedTabPageIndex, Margin = new System.Windows.Forms.Padding(0) };
                button.Click += (s, e) => tabs.SelectedTabPageIndex = index;
                if (tabs.TabPages[i].Visible) tabs.Strip.Controls.Add(button);
            }
            Control[] controls = tabs.AllItems.Select(i => i.Control).Where(c => c != null && c.Parent == this).ToArray();
            if (controls.Length == 0) return;
            int left = controls.Min(c => c.Left), top = controls.Min(c => c.Top);
            tabs.Strip.Bounds = new Rectangle(Math.Max(0, left - 4), Math.Max(0, top - 28), Math.Max(50, controls.Max(c => c.Right) - left + 8), 26);
        }
    }
}
