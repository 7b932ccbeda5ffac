// Stand-in for DevExpress Utils (not available here): enums, appearance and shortcut types the editors use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum Trimming { Default, EllipsisWord }
    public enum Locations { Default, Top }
    public enum FormatType { None, Numeric }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public Trimming Trimming { get; set; }
    }

    public class AppearanceOptions
    {
        /// <summary>
        /// UseFont and UseBackColor are only stored in this stub, unlike DevExpress, where they
        /// decide whether the appearance's font and back colour are applied.
        /// </summary>
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; } = Control.DefaultFont;
        public TextOptions TextOptions { get; } = new TextOptions();
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class SerializableAppearanceObject : AppearanceObject { }
    public class SuperToolTip { }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }
}

namespace DevExpress.Utils.Text
{
    public static class TextUtils
    {
        public static Size GetStringSize(Graphics graphics, string text, Font font) => Size.Ceiling(graphics.MeasureString(text, font));
    }
}
