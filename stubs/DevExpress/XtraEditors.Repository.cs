// Stand-in for DevExpress XtraEditors (not available here): repository items, the shared settings and events of each editor kind.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        internal event EventHandler Changed;
        protected void Set<T>(ref T field, T value) { field = value; Changed?.Invoke(this, EventArgs.Empty); }
        bool readOnly;
        public string Name { get; set; }
        public bool ReadOnly { get => readOnly; set => Set(ref readOnly, value); }
        public bool AutoHeight { get; set; } = true;
        public bool Initialized => true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public object NullText { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, unlike DevExpress, where settings changed
        /// between the two calls are applied together on EndInit. Here each setter that goes
        /// through Set raises Changed at once, even during initialization.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CancelEventHandler Validating;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        internal void RaiseEditValueChanged(object sender, EventArgs e) => EditValueChanged?.Invoke(sender, e);
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) => EditValueChanging?.Invoke(sender, e);
        internal void RaiseValidating(object sender, CancelEventArgs e) => Validating?.Invoke(sender, e);
        // Text shown for a value, in the editor's display and in grid cells.
        public virtual string GetDisplayText(object value)
        {
            // A null or DBNull value becomes an empty string here, and NullText is never read.
            // This differs from DevExpress, which shows NullText for an empty value.
            string text = value == null || value is DBNull ? "" : DisplayFormat.Format(value);
            if (CustomDisplayText == null) return text;
            var e = new CustomDisplayTextEventArgs(value, text);
            CustomDisplayText(this, e);
            return e.DisplayText;
        }
        public virtual BaseEdit CreateEditor() => new TextEdit();
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public string Format(object value) => FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && value is IFormattable f ? f.ToString(FormatString, null) : Convert.ToString(value);
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength;
        public int MaxLength { get => maxLength; set => Set(ref maxLength, value); }
        public MaskProperties Mask { get; } = new MaskProperties();
        public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public override BaseEdit CreateEditor() => new TextEdit();
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override BaseEdit CreateEditor() => new MemoEdit();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit() { Buttons.CollectionChanged += (s, e) => Set(ref textEditStyle, textEditStyle); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => textEditStyle; set => Set(ref textEditStyle, value); }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(sender, e);
        public override BaseEdit CreateEditor() => new ButtonEdit();
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public Size PopupFormSize { get; set; }
        public bool ShowPopupCloseButton { get; set; } = true;
        public event CancelEventHandler QueryPopUp;
        public event CancelEventHandler QueryCloseUp;
        public event EventHandler Popup;
        internal bool RaiseQueryPopUp(object sender) { var e = new CancelEventArgs(); QueryPopUp?.Invoke(sender, e); if (!e.Cancel) Popup?.Invoke(sender, EventArgs.Empty); return !e.Cancel; }
        internal bool RaiseQueryCloseUp(object sender) { var e = new CancelEventArgs(); QueryCloseUp?.Invoke(sender, e); return !e.Cancel; }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox() { Items.CollectionChanged += (s, e) => Set(ref dropDownRows, dropDownRows); }
        int dropDownRows = 7;
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public int DropDownRows { get => dropDownRows; set => Set(ref dropDownRows, value); }
        public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
        public event EventHandler SelectedValueChanged;
        public event KeyEventHandler KeyDown;
        internal void RaiseSelectedValueChanged(object sender, EventArgs e) => SelectedValueChanged?.Invoke(sender, e);
        internal void RaiseKeyDown(object sender, KeyEventArgs e) => KeyDown?.Invoke(sender, e);
        public override BaseEdit CreateEditor() => new ComboBoxEdit();
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox() { Items.CollectionChanged += (s, e) => DropDownRows = DropDownRows; }
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public override string GetDisplayText(object value) => base.GetDisplayText(Items.GetItem(value)?.Description ?? value);
        public override BaseEdit CreateEditor() => new ImageComboBoxEdit();
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
        public override BaseEdit CreateEditor() => new PopupContainerEdit();
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        decimal minValue, maxValue;
        bool isFloatValue = true;
        public decimal MinValue { get => minValue; set => Set(ref minValue, value); }
        public decimal MaxValue { get => maxValue; set => Set(ref maxValue, value); }
        public bool IsFloatValue { get => isFloatValue; set => Set(ref isFloatValue, value); }
        public decimal Increment { get; set; } = 1;
        public event SpinEventHandler Spin;
        internal void RaiseSpin(object sender, SpinEventArgs e) => Spin?.Invoke(sender, e);
        public override BaseEdit CreateEditor() => new SpinEdit();
    }

    public class BaseRepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        public string Caption { get => caption; set => Set(ref caption, value); }
        public override string GetDisplayText(object value) => "";
        public override BaseEdit CreateEditor() => new CheckEdit();
    }

    public class RepositoryItemCheckEdit : BaseRepositoryItemCheckEdit
    {
        public CheckStyles CheckStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public HorzAlignment GlyphAlignment { get; set; }
        public bool AutoWidth { get; set; }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public event OpenLinkEventHandler OpenLink;
        internal void RaiseOpenLink(object sender, OpenLinkEventArgs e) => OpenLink?.Invoke(sender, e);
        public override BaseEdit CreateEditor() => new HyperLinkEdit();
    }
}

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// This stub has only None and RegEx, unlike DevExpress, whose MaskType also has numeric,
    /// date-time and simple masks, among others.
    /// </summary>
    public enum MaskType { None, RegEx }
    public class MaskProperties
    {
        public string EditMask { get; set; } = "";
        public MaskType MaskType { get; set; }
        public bool ShowPlaceHolders { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}
