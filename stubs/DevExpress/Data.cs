// Stand-in for DevExpress Data, Utils.Menu and Utils.Drawing (not available here): enums and the popup menu a grid shows.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Utils
{
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem : ToolStripMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption, System.EventHandler click) : base(caption, null, click) { }
        public string Caption { get => Text; set => Text = value; }
        public bool BeginGroup { get; set; }
    }
    public class DXPopupMenu : ContextMenuStrip
    {
        public new ToolStripItemCollection Items => base.Items;
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
}
