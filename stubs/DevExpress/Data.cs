// Stand-in for DevExpress Data and Utils (not available here): editor show mode, a menu type and drawing states.
using System.Windows.Forms;

// Namespaces the callers import without using a type from them get one small type each.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Utils
{
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
}

namespace DevExpress.Utils.Menu
{
    public class DXPopupMenu : ContextMenuStrip { }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Disabled = 4 }
}
