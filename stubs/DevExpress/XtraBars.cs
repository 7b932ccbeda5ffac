// Stand-in for DevExpress XtraBars (not available here): bar items, popup menus shown as a WinForms ContextMenuStrip, bars shown as
// a ToolStrip in their dock control, and a BarManager that opens context menus at the mouse and runs item shortcuts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum AnimationType { Default, System }
    public enum BarItemVisibility { Always, Never, OnlyInRuntime }
    public enum BarItemPaintStyle { Standard, CaptionGlyph }
    public enum BarDockStyle { None, Left, Top, Right, Bottom }
    [Flags] public enum BarCanDockStyle { None = 0, Top = 4 }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ShortcutItemClickEventArgs : CancelEventArgs
    {
        public ShortcutItemClickEventArgs(BarItem item, BarShortcut shortcut) { Item = item; Shortcut = shortcut; }
        public BarItem Item { get; }
        public BarShortcut Shortcut { get; }
    }
    public delegate void ShortcutItemClickEventHandler(object sender, ShortcutItemClickEventArgs e);

    public class BarItem : Component
    {
        string caption, hint;
        bool enabled = true;
        BarItemVisibility visibility;
        // A shown bar's buttons follow the item's texts and state set after the bar is built.
        internal event EventHandler Changed;
        void Set<T>(ref T field, T value) { field = value; Changed?.Invoke(this, EventArgs.Empty); }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public string Caption { get => caption; set => Set(ref caption, value); }
        public int Id { get; set; }
        public bool Enabled { get => enabled; set => Set(ref enabled, value); }
        public BarItemVisibility Visibility { get => visibility; set => Set(ref visibility, value); }
        public int ImageIndex { get; set; } = -1;
        public Image Glyph { get; set; }
        public string Hint { get => hint; set => Set(ref hint, value); }
        public BarShortcut ItemShortcut { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public object Tag { get; set; }
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();
        public event ItemClickEventHandler ItemClick;
        public void PerformClick()
        {
            if (!Enabled) return;
            var e = new ItemClickEventArgs(this);
            ItemClick?.Invoke(this, e);
            Manager?.OnItemClick(e);
        }
        internal bool Shown => Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;
        internal Image Image => Glyph ?? (ImageIndex >= 0 && Manager?.Images is ImageList list && ImageIndex < list.Images.Count ? list.Images[ImageIndex] : null);
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; manager?.Items.Add(this); }
        public bool Down { get; set; }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public bool Visible { get => Item.Shown; set => Item.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
    }

    // The designer's list of a menu's or bar's links.
    public class LinksInfo : List<LinkPersistInfo> { }
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }

    public class BarItemLinkCollection : List<BarItemLink>
    {
        public BarItemLink Add(BarItem item) { var link = new BarItemLink(item, false); Add(link); item.Links.Add(link); return link; }
    }

    // Links made from designer's LinksPersistInfo and added in code through ItemLinks.
    public abstract class BarLinksHolder : Component
    {
        public LinksInfo LinksPersistInfo { get; set; } = new LinksInfo();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        internal IEnumerable<BarItemLink> Links => LinksPersistInfo.Where(l => l.Item != null && !ItemLinks.Any(k => k.Item == l.Item)).Select(l => new BarItemLink(l.Item, l.BeginGroup)).Concat(ItemLinks);
        internal void Fill(ToolStripItemCollection items, bool menu)
        {
            items.Clear();
            foreach (BarItemLink link in Links.Where(l => l.Item.Shown))
            {
                if (link.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                BarItem item = link.Item;
                ToolStripItem strip = menu ? new ToolStripMenuItem(item.Caption, item.Image) : (ToolStripItem)new ToolStripButton(item.Caption, item.Image);
                if (!menu && item.PaintStyle != BarItemPaintStyle.CaptionGlyph && strip.Image != null) strip.DisplayStyle = ToolStripItemDisplayStyle.Image;
                strip.Enabled = item.Enabled;
                strip.ToolTipText = item.Hint;
                if (strip is ToolStripMenuItem m && item.ItemShortcut != null) m.ShortcutKeyDisplayString = new KeysConverter().ConvertToString(item.ItemShortcut.Key);
                strip.Click += (s, e) => item.PerformClick();
                items.Add(strip);
            }
        }
    }

    public class PopupMenu : BarLinksHolder, ISupportInitialize
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }
        public PopupMenu(BarManager manager) { Manager = manager; }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public void AddItems(BarItem[] items) { foreach (BarItem item in items) ItemLinks.Add(item); }
        public bool Visible => Strip?.Visible == true;
        internal ContextMenuStrip Strip { get; private set; }
        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public void BeginInit() { }
        public void EndInit() { }
        // Builds the menu (after BeforePopup, which may cancel) and shows it at a screen point.
        public void ShowPopup(Point screenPoint)
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            if (e.Cancel) return;
            Strip = Strip ?? new ContextMenuStrip();
            Fill(Strip.Items, true);
            if (Strip.Items.Count == 0) return;
            Popup?.Invoke(this, EventArgs.Empty);
            Strip.Show(screenPoint);
        }
        public void ShowPopup(BarManager manager, Point screenPoint) { Manager = manager ?? Manager; ShowPopup(screenPoint); }
    }

    public class OptionsBar
    {
        public bool UseWholeRow { get; set; }
        /// <summary>
        /// OptionsBar values are only stored in this stub, whose bars are grip-less ToolStrips,
        /// unlike DevExpress, where they decide whether a bar takes its whole row and control its
        /// drag border, close button, customization and quick customization button.
        /// </summary>
        public bool DrawDragBorder { get; set; } = true;
        public bool DisableCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool AllowQuickCustomization { get; set; } = true;
    }

    public class Bar : BarLinksHolder
    {
        public Bar() { }
        public Bar(BarManager manager, string name) { Manager = manager; BarName = name; }
        public BarManager Manager { get; set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// DockCol, DockRow and CanDockStyle are never read in this stub, unlike DevExpress, where
        /// they set a bar's position in its dock and the sides it may be docked to.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public bool Visible { get; set; } = true;
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        internal ToolStrip Strip { get; } = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Fill };
    }

    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }
    }

    public class BarManagerController : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarManager : Component, ISupportInitialize
    {
        Control form;
        public BarManager() { }
        public BarManager(IContainer container) { container?.Add(this); }
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        /// <summary>
        /// Item shortcuts are looked for only in the form's KeyDown here, which WinForms raises for
        /// a key pressed in a child control only while the form's KeyPreview is on, unlike
        /// DevExpress, which catches item shortcuts for the whole form.
        /// </summary>
        public Control Form { get => form; set { form = value; if (value != null) value.KeyDown += (s, e) => ProcessShortcut(e); } }
        public object Images { get; set; }
        public int MaxItemId { get; set; }
        public BarManagerController Controller { get; set; }
        /// <summary>
        /// These customization switches are only stored in this stub, which offers no customization
        /// window or toolbar menu, unlike DevExpress.
        /// </summary>
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public event ShortcutItemClickEventHandler ShortcutItemClick;
        public event ItemClickEventHandler ItemClick;
        internal void OnItemClick(ItemClickEventArgs e) => ItemClick?.Invoke(this, e);
        public void BeginInit() { }
        /// <summary>
        /// Bars are built and docked only here, so a bar or item added after EndInit shows only
        /// once EndInit runs again, unlike DevExpress, which shows it at once.
        /// </summary>
        public void EndInit()
        {
            foreach (BarItem item in Items) { item.Manager = item.Manager ?? this; item.Changed += (s, e) => { foreach (Bar bar in Bars.Where(b => b.Visible)) bar.Fill(bar.Strip.Items, false); }; }
            foreach (Bar bar in Bars.Where(b => b.Visible))
            {
                DockStyle side = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
                BarDockControl dock = DockControls.FirstOrDefault(d => d.Dock == side);
                bar.Fill(bar.Strip.Items, false);
                if (dock == null || bar.Strip.Parent == dock) continue;
                dock.Controls.Add(bar.Strip);
                if (side == DockStyle.Top || side == DockStyle.Bottom) dock.Height = bar.Strip.PreferredSize.Height; else dock.Width = bar.Strip.PreferredSize.Width;
            }
        }
        // A right click on the control (or a control inside it) opens the menu at the mouse; the item shortcuts work while it has focus.
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            menu.Manager = menu.Manager ?? this;
            foreach (Control child in control.Controls) SetPopupContextMenu(child, menu);
            control.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) menu.ShowPopup(control.PointToScreen(e.Location)); };
            control.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Apps || e.KeyData == (Keys.Shift | Keys.F10)) { menu.ShowPopup(control.PointToScreen(new Point(control.Width / 2, control.Height / 2))); e.Handled = true; }
                else if (ProcessShortcut(e, menu.Links.Select(l => l.Item))) e.Handled = true;
            };
        }
        bool ProcessShortcut(KeyEventArgs e, IEnumerable<BarItem> items = null)
        {
            BarItem item = (items ?? Items).FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == e.KeyData);
            if (item == null) return false;
            var a = new ShortcutItemClickEventArgs(item, item.ItemShortcut);
            ShortcutItemClick?.Invoke(this, a);
            if (!a.Cancel) item.PerformClick();
            return true;
        }
    }
}
