// Stand-in for DevExpress XtraTab, Skins and LookAndFeel (not available here): a tab control over WinForms TabControl.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Image is only stored and never drawn on the tab, unlike DevExpress, which shows it in the
    /// tab header.
    /// </summary>
    public class XtraTabPage : TabPage { public System.Drawing.Image Image { get; set; } }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage page) { Page = page; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage page) : base(page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly TabControl.TabPageCollection pages;
        internal XtraTabPageCollection(TabControl.TabPageCollection pages) { this.pages = pages; }
        public int Count => pages.Count;
        public XtraTabPage this[int index] => (XtraTabPage)pages[index];
        public void Add(XtraTabPage page) => pages.Add(page);
        public void AddRange(XtraTabPage[] items) => pages.AddRange(items);
        public void Remove(XtraTabPage page) => pages.Remove(page);
        public bool Contains(XtraTabPage page) => pages.Contains(page);
        public int IndexOf(XtraTabPage page) => pages.IndexOf(page);
        public IEnumerator<XtraTabPage> GetEnumerator() => pages.Cast<XtraTabPage>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        public XtraTabControl() { TabPages = new XtraTabPageCollection(base.TabPages); }
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout();
        public new XtraTabPageCollection TabPages { get; }
        public XtraTabPage SelectedTabPage { get => (XtraTabPage)SelectedTab; set => SelectedTab = value; }
        public int SelectedTabPageIndex { get => SelectedIndex; set => SelectedIndex = value; }
        /// <summary>
        /// The setter ignores its value, so tab headers stay visible; DevExpress hides them when
        /// this is set to False. The getter gives True only for the WinForms Normal appearance.
        /// </summary>
        public DefaultBoolean ShowTabHeader { get => Appearance == TabAppearance.Normal ? DefaultBoolean.True : DefaultBoolean.False; set { } }
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            var a = new TabPageChangingEventArgs(e.TabPage as XtraTabPage);
            SelectedPageChanging?.Invoke(this, a);
            e.Cancel |= a.Cancel;
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(SelectedTabPage));
        }
    }
}

namespace DevExpress.Skins
{
    public enum SkinElementKind { Default }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat }
}
