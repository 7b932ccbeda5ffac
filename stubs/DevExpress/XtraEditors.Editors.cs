// Stand-in for DevExpress XtraEditors (not available here): value editors, each a WinForms control (TextBox, ComboBox,
// NumericUpDown, CheckBox) inside a container that keeps EditValue and raises the change events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    // What an editor takes its style from (a layout control).
    public interface IStyleController { }
    public abstract class BaseEdit : Control, ISupportInitialize
    {
        RepositoryItem properties;
        object editValue;
        bool updating;
        protected Control Inner { get; private set; }

        protected BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.Changed += (s, e) => ApplyProperties();
            Inner = CreateInner();
            Inner.Dock = DockStyle.Fill;
            Controls.Add(Inner);
            Inner.TextChanged += (s, e) => { if (!updating) OnInnerTextChanged(); };
            Inner.KeyDown += (s, e) => OnKeyDown(e);
            Inner.Enter += (s, e) => OnEnter(e);
            Inner.Leave += (s, e) => OnLeave(e);
            Inner.GotFocus += (s, e) => OnGotFocus(e);
            Inner.LostFocus += (s, e) => OnLostFocus(e);
            Inner.MouseDown += (s, e) => OnMouseDown(e);
            Inner.Click += (s, e) => OnClick(e);
            Inner.SizeChanged += (s, e) => FitHeight();
            Size = new Size(100, 20);
            ApplyProperties();
        }

        // AutoHeight: as high as a one-line inner control, which takes its height from its font (a lower editor cut the foot of
        // its text, so that "_" showed as a space); not in a grid's cell nor in a layout control, which size their editors.
        int LineHeight => properties != null && properties.AutoHeight && Parent != null && !(Parent is DataGridView) && !(Parent is XtraLayout.LayoutControl) ? (Inner is TextBox box && !box.Multiline ? box.PreferredHeight : Inner is ComboBox ? Inner.Height : 0) : 0;
        void FitHeight() { if (LineHeight > Height) Height = LineHeight; }
        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); FitHeight(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); FitHeight(); }

        protected abstract RepositoryItem CreateRepositoryItem();
        protected abstract Control CreateInner();
        protected virtual void ApplyProperties() { }
        // The editor value shown by the inner control, and the one the user typed there.
        protected virtual void ShowValue(object value) => SetInnerText(Properties.GetDisplayText(value));
        protected virtual void OnInnerTextChanged() { if (SetValueCore(Inner.Text, true)) OnTextChanged(EventArgs.Empty); }
        protected void SetInnerText(string text) { updating = true; try { Inner.Text = text ?? ""; } finally { updating = false; } }

        // Raises EditValueChanging (which may cancel) and EditValueChanged; shows the value if it did not come from the inner control.
        protected bool SetValueCore(object value, bool fromInner)
        {
            if (Equals(value, editValue)) return false;
            var changing = new ChangingEventArgs(editValue, value);
            EditValueChanging?.Invoke(this, changing);
            if (!changing.Cancel) properties.RaiseEditValueChanging(this, changing);
            if (changing.Cancel) { ShowValue(editValue); return false; }
            editValue = changing.NewValue;
            if (!fromInner || !Equals(changing.NewValue, value)) ShowValue(editValue);
            IsModified = true;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this, EventArgs.Empty);
            return true;
        }

        internal void SetProperties(RepositoryItem item) { properties = item; item.Changed += (s, e) => ApplyProperties(); ApplyProperties(); }
        public RepositoryItem Properties => properties;
        [Bindable(true)]
        public virtual object EditValue { get => editValue; set { if (SetValueCore(value, false)) OnTextChanged(EventArgs.Empty); } }
        public override string Text { get => Inner?.Text ?? ""; set => EditValue = value; }
        public bool IsModified { get; set; }
        public bool ReadOnly { get => properties.ReadOnly; set => properties.ReadOnly = value; }
        public BorderStyles BorderStyle { get; set; }
        public object SuperTip { get; set; }
        public string ToolTip { get; set; }
        public object StyleController { get; set; }
        public object MenuManager { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        // An error text shows as a mark next to the editor.
        public string ErrorText { get => errorProvider?.GetError(this) ?? ""; set { errorProvider = errorProvider ?? new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink }; errorProvider.SetError(this, value); } }
        ErrorProvider errorProvider;
        internal bool DoValidate() { var e = new CancelEventArgs(); OnValidating(e); properties.RaiseValidating(this, e); return !e.Cancel; }
        public virtual void ShowPopup() { }
        public virtual void ClosePopup() { }
        public void BeginInit() { }
        public void EndInit() { }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public override bool Focused => Inner.Focused || base.Focused;
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (!Inner.Focused) Inner.Focus(); }
        // A value that passes its check drops the mark of one refused before.
        protected override void OnValidating(CancelEventArgs e) { base.OnValidating(e); if (!e.Cancel) properties.RaiseValidating(this, e); if (!e.Cancel && errorProvider != null) ErrorText = ""; }
    }

    public class TextEdit : BaseEdit
    {
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        protected override Control CreateInner() => new TextBox();
        protected override void ApplyProperties()
        {
            if (Inner is TextBox box)
            {
                box.ReadOnly = Properties.ReadOnly || (Properties as RepositoryItemButtonEdit)?.TextEditStyle == TextEditStyles.DisableTextEditor;
                box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            }
        }
        public int SelectionLength { get => (Inner as TextBoxBase)?.SelectionLength ?? 0; set { if (Inner is TextBoxBase t) t.SelectionLength = value; } }
    }

    public class MemoEdit : TextEdit
    {
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
        protected override Control CreateInner() => new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
        public bool UseOptimizedRendering { get; set; }
    }

    // A text editor with buttons on its side; a click raises ButtonClick.
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        public ButtonEdit() { Controls.Add(buttonPanel); buttonPanel.SendToBack(); Inner.BringToFront(); ApplyProperties(); }
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        protected virtual bool ShowsButton(EditorButton button) => button.Visible;
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (buttonPanel == null) return;
            Inner.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
            buttonPanel.Controls.Clear();
            foreach (EditorButton button in Properties.Buttons.Where(ShowsButton))
            {
                var b = new EditorButtonControl { Text = button.Caption ?? ButtonGlyph(button.Kind), Image = button.Image, Enabled = button.Enabled, Tag = button, Margin = Padding.Empty, Width = button.Width > 0 ? button.Width : 20, Height = 20, FlatStyle = FlatStyle.System, TabStop = false };
                b.Click += (s, e) => PerformClick(button);
                buttonPanel.Controls.Add(b);
            }
        }
        // An editor's button takes no focus, as the focus leaving the text box closed a grid's cell editor before its button's click.
        class EditorButtonControl : Button { public EditorButtonControl() { SetStyle(ControlStyles.Selectable, false); } }
        static string ButtonGlyph(ButtonPredefines kind) => kind == ButtonPredefines.Ellipsis ? "..." : kind == ButtonPredefines.Combo || kind == ButtonPredefines.Down ? "v" : kind == ButtonPredefines.Plus ? "+" : kind == ButtonPredefines.Minus ? "-" : kind == ButtonPredefines.Close || kind == ButtonPredefines.Delete ? "x" : "";
        public void PerformClick(EditorButton button) { var e = new ButtonPressedEventArgs(button); Properties.RaiseButtonClick(this, e); ButtonClick?.Invoke(this, e); }
        public event ButtonPressedEventHandler ButtonClick;
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            EditorButton button = Properties.Buttons.FirstOrDefault(b => b.Shortcut != null && b.Shortcut.Key == e.KeyData);
            if (button != null) { PerformClick(button); e.Handled = true; }
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();
        public event CancelEventHandler QueryPopUp { add => Properties.QueryPopUp += value; remove => Properties.QueryPopUp -= value; }
        public event CancelEventHandler QueryCloseUp { add => Properties.QueryCloseUp += value; remove => Properties.QueryCloseUp -= value; }
    }

    // A combo editor over a WinForms ComboBox; DisableTextEditor makes it a drop-down list.
    public class ComboBoxEdit : PopupBaseEdit
    {
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
        protected ComboBox Box => (ComboBox)Inner;
        protected virtual System.Collections.IList ItemList => Properties.Items;
        protected override Control CreateInner()
        {
            var box = new DropDownBox { QueryPopUp = () => Properties.RaiseQueryPopUp(this) };
            box.DropDown += (s, e) => { if (!box.Queried && !Properties.RaiseQueryPopUp(this)) BeginInvoke((Action)(() => box.DroppedDown = false)); };
            // An item picked in the open list is the value once the list has closed (QueryCloseUp), as a popup closes before its editor
            // takes the value; the list raises SelectedIndexChanged before it closes.
            box.DropDownClosed += (s, e) => { Properties.RaiseQueryCloseUp(this); if (pickedInList) OnSelectedIndexChanged(e); };
            box.SelectedIndexChanged += (s, e) => { if (!(pickedInList = box.DroppedDown)) OnSelectedIndexChanged(e); };
            box.KeyDown += (s, e) => Properties.RaiseKeyDown(this, e);
            return box;
        }
        // Mono sizes and shows a combo's list before it raises DropDown, and drops none while it has no items (Alt+Down does
        // nothing then): the items are asked for (QueryPopUp) when a click or Alt+Down is about to drop the list, as the editor
        // asks before its popup opens (a list its QueryPopUp fills stayed shut the first time, later sized for the items of the time before).
        class DropDownBox : ComboBox
        {
            internal Func<bool> QueryPopUp;
            internal bool Queried;
            protected override void OnMouseDown(MouseEventArgs e) => Drop(e.Button == MouseButtons.Left, () => base.OnMouseDown(e));
            protected override void OnKeyDown(KeyEventArgs e) => Drop(e.KeyCode == Keys.Down && e.Alt, () => base.OnKeyDown(e));
            // Escape on an open list closes the list only, before the form's Cancel button takes it.
            protected override bool ProcessDialogKey(Keys keyData)
            {
                if (keyData != Keys.Escape || !DroppedDown) return base.ProcessDialogKey(keyData);
                DroppedDown = false;
                return true;
            }
            void Drop(bool drops, Action drop)
            {
                if (drops && !DroppedDown && !(Queried = QueryPopUp())) return;
                try { drop(); } finally { Queried = false; }
            }
        }
        protected override bool ShowsButton(EditorButton button) => base.ShowsButton(button) && button.Kind != ButtonPredefines.Combo;
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (!(Inner is ComboBox box)) return;
            box.DropDownStyle = ((RepositoryItemButtonEdit)base.Properties).TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            // Without its text editor a combo still shows its value, as a drop-down list does.
            box.Visible = true;
            box.Enabled = !base.Properties.ReadOnly;
            var items = ItemList.Cast<object>().ToArray();
            if (!box.Items.Cast<object>().SequenceEqual(items)) { box.Items.Clear(); box.Items.AddRange(items); ShowValue(EditValue); }
        }
        bool pickedInList;
        void OnSelectedIndexChanged(EventArgs e)
        {
            pickedInList = false;
            if (showingMissing) return;
            if (Box.SelectedIndex >= 0 && Box.SelectedIndex < ItemList.Count && SetValueCore(ValueOf(Box.SelectedItem), true)) { OnTextChanged(e); }
            SelectedIndexChanged?.Invoke(this, e); SelectedValueChanged?.Invoke(this, e); Properties.RaiseSelectedValueChanged(this, e);
        }
        protected virtual object ValueOf(object item) => item;
        protected virtual object ItemOf(object value) => ItemList.Cast<object>().FirstOrDefault(i => Equals(i, value) || (i != null && value != null && Equals(i.ToString(), value.ToString())));
        protected override void ShowValue(object value)
        {
            object item = ItemOf(value);
            int index = item == null ? -1 : Box.Items.IndexOf(item);
            if (index >= 0 && Box.SelectedIndex != index) Box.SelectedIndex = index;
            // The item still selected shows its own text again, where the text of a value the items lack stood.
            else if (index >= 0) SetInnerText(Box.GetItemText(item));
            else { if (Box.DropDownStyle == ComboBoxStyle.DropDownList) ShowMissing(value); else SetInnerText(Properties.GetDisplayText(value)); }
        }
        bool showingMissing;
        // A drop-down list shows a value its items lack by the item of the same text, else as an entry of its own after them, until the items change.
        void ShowMissing(object value)
        {
            showingMissing = true;
            try
            {
                while (Box.Items.Count > ItemList.Count) Box.Items.RemoveAt(Box.Items.Count - 1);
                string text = value == null ? null : Properties.GetDisplayText(value);
                int shown = value == null ? -1 : ItemList.Cast<object>().Select(Properties.GetDisplayText).ToList().IndexOf(text);
                if (value != null && shown < 0) shown = Box.Items.Add(text);
                Box.SelectedIndex = shown;
            }
            finally { showingMissing = false; }
        }
        // A value the items do not have is still the editor's value and its text, as in DevExpress (a drop-down list shows it as an entry of its own).
        public override string Text { get => Inner is ComboBox box && box.DropDownStyle == ComboBoxStyle.DropDownList && box.SelectedIndex < 0 ? Properties.GetDisplayText(EditValue) : base.Text; set => base.Text = value; }
        public int SelectedIndex { get => Box.SelectedIndex < ItemList.Count ? Box.SelectedIndex : -1; set => EditValue = value >= 0 && value < ItemList.Count ? ValueOf(ItemList[value]) : null; }
        public object SelectedItem { get => SelectedIndex >= 0 ? ItemList[SelectedIndex] : null; set => EditValue = ValueOf(value); }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public override void ShowPopup() => Box.DroppedDown = true;
        public override void ClosePopup() => Box.DroppedDown = false;
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox { TextEditStyle = TextEditStyles.DisableTextEditor };
        protected override System.Collections.IList ItemList => Properties.Items;
        protected override object ValueOf(object item) => item is ImageComboBoxItem i ? i.Value : item;
        protected override object ItemOf(object value) => Properties.Items.GetItem(value);
    }

    public class PopupContainerEdit : PopupBaseEdit
    {
        ToolStripDropDown dropDown;
        public PopupContainerEdit() { Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo)); ButtonClick += (s, e) => { if (e.Button.Kind == ButtonPredefines.Combo) ShowPopup(); }; }
        public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupContainerEdit();
        public override void ShowPopup()
        {
            PopupContainerControl popup = Properties.PopupControl;
            if (popup == null || !Properties.RaiseQueryPopUp(this)) return;
            if (!Properties.PopupFormSize.IsEmpty) popup.Size = Properties.PopupFormSize;
            dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(popup) { Margin = Padding.Empty, AutoSize = false, Size = popup.Size });
            dropDown.Closing += (s, e) => e.Cancel = !Properties.RaiseQueryCloseUp(this);
            dropDown.Show(this, new Point(0, Height));
        }
        public override void ClosePopup() => dropDown?.Close();
    }

    public class PopupContainerControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

    }

    public class HyperLinkEdit : ButtonEdit
    {
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemHyperLinkEdit();
        protected override Control CreateInner() { var link = new LinkLabel(); link.LinkClicked += (s, e) => ShowBrowser(); return link; }
        void ShowBrowser() { var e = new OpenLinkEventArgs(EditValue); Properties.RaiseOpenLink(this, e); OpenLink?.Invoke(this, e); }
        public event OpenLinkEventHandler OpenLink;
    }

    // A number editor over NumericUpDown; MinValue = MaxValue = 0 means no bounds.
    public class SpinEdit : ButtonEdit
    {
        class UpDown : NumericUpDown
        {
            internal SpinEdit Owner;
            public override void UpButton() { if (!Owner.RaiseSpin(true)) base.UpButton(); }
            public override void DownButton() { if (!Owner.RaiseSpin(false)) base.DownButton(); }
        }
        public SpinEdit() { ((UpDown)Inner).Owner = this; base.EditValue = 0m; }
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();
        protected override bool ShowsButton(EditorButton button) => false;
        NumericUpDown UpDownBox => (NumericUpDown)Inner;
        protected override Control CreateInner()
        {
            var box = new UpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue };
            box.ValueChanged += (s, e) => { if (SetValueCore(box.Value, true)) { OnTextChanged(e); ValueChanged?.Invoke(this, e); } };
            return box;
        }
        // A typed number is the editor's value at once; the box keeps the text as typed (setting its value wrote the text again with the caret at its start).
        protected override void OnInnerTextChanged() { if (decimal.TryParse(Inner.Text, out decimal value) && value >= UpDownBox.Minimum && value <= UpDownBox.Maximum && SetValueCore(value, true)) { OnTextChanged(EventArgs.Empty); ValueChanged?.Invoke(this, EventArgs.Empty); } }
        // A number typed outside the range becomes its nearest limit when the box is left.
        protected override void OnLeave(EventArgs e)
        {
            if (decimal.TryParse(Inner.Text, out decimal value) && (value < UpDownBox.Minimum || value > UpDownBox.Maximum))
            {
                EditValue = Math.Max(UpDownBox.Minimum, Math.Min(UpDownBox.Maximum, value));
                SetInnerText(Properties.GetDisplayText(EditValue));
            }
            base.OnLeave(e);
        }
        protected override void ApplyProperties()
        {
            if (!(Inner is NumericUpDown box)) return;
            bool bounded = Properties.MinValue != 0 || Properties.MaxValue != 0;
            // Each of these rewrites the box's text from its value, set or not: a number being typed was undone when its editor
            // applied it at once and the dialog set the limits again.
            decimal minimum = bounded ? Properties.MinValue : decimal.MinValue, maximum = bounded ? Properties.MaxValue : decimal.MaxValue;
            // A whole-number mask ("d", "N00", "#####0" or the RegEx "\d+": no decimal places) shows whole numbers, as IsFloatValue = false does.
            int decimalPlaces = Properties.IsFloatValue && !Regex.IsMatch(Properties.Mask.EditMask ?? "", @"^([dD]|[nN]0+|#*0|\\d\+)$") ? 2 : 0;
            if (box.Minimum != minimum) box.Minimum = minimum;
            if (box.Maximum != maximum) box.Maximum = maximum;
            if (box.DecimalPlaces != decimalPlaces) box.DecimalPlaces = decimalPlaces;
            box.Increment = Properties.Increment;
            box.ReadOnly = Properties.ReadOnly;
        }
        protected override void ShowValue(object value)
        {
            decimal d = value == null || value is DBNull ? 0 : Convert.ToDecimal(value);
            UpDownBox.Value = Math.Max(UpDownBox.Minimum, Math.Min(UpDownBox.Maximum, d));
        }
        public override object EditValue { get => base.EditValue; set => base.EditValue = value == null || value is DBNull ? value : (object)Convert.ToDecimal(value); }
        public decimal Value { get => EditValue == null || EditValue is DBNull ? 0 : Convert.ToDecimal(EditValue); set => EditValue = value; }
        internal bool RaiseSpin(bool up) { var e = new SpinEventArgs(up); Properties.RaiseSpin(this, e); Spin?.Invoke(this, e); return e.Handled; }
        public event SpinEventHandler Spin;
        public event EventHandler ValueChanged;
    }

    // A check box with a bool EditValue; ones with a radio group index uncheck the others of their group. Like a WinForms CheckBox it
    // raises CheckedChanged whenever Checked changes, set from code (Checked, CheckState, EditValue) or by the user.
    public class CheckEdit : BaseEdit
    {
        bool wasChecked;
        public CheckEdit() { base.EditValue = false; EditValueChanged += (s, e) => OnValueChanged(); }
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        CheckBox Box => (CheckBox)Inner;
        // Its mnemonic acts only while it can be selected, as in Windows Forms; Mono's check box took it on a hidden document too.
        class CheckBoxControl : CheckBox { protected override bool ProcessMnemonic(char charCode) => CanSelect && base.ProcessMnemonic(charCode); }
        protected override Control CreateInner()
        {
            var box = new CheckBoxControl { AutoCheck = true };
            box.CheckedChanged += (s, e) => SetValueCore(box.Checked, true);
            return box;
        }
        void OnValueChanged()
        {
            if (Checked == wasChecked) return;
            wasChecked = Checked;
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (var other in Parent.Controls.OfType<CheckEdit>().Where(c => c != this && c.Properties.RadioGroupIndex == Properties.RadioGroupIndex)) other.Checked = false;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
        protected override void OnInnerTextChanged() { }
        protected override void ApplyProperties() { if (Inner is CheckBox box) { box.Text = Properties.Caption; box.AutoCheck = !Properties.ReadOnly; } }
        protected override void ShowValue(object value) => Box.Checked = value is bool b && b;
        public bool Checked { get => Box.Checked; set => EditValue = value; }
        public CheckState CheckState { get => Box.CheckState; set => Checked = value == CheckState.Checked; }
        // AutoWidth: as wide as the box and its caption (a caption wider than the designed size was cut).
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (base.Properties is RepositoryItemCheckEdit p && p.AutoWidth && Dock == DockStyle.None) width = Math.Max(width, TextRenderer.MeasureText(p.Caption ?? "", Font).Width + 24);
            base.SetBoundsCore(x, y, width, height, specified);
        }
        public override string Text { get => Properties.Caption; set => Properties.Caption = value; }
        public event EventHandler CheckedChanged;
    }
}
