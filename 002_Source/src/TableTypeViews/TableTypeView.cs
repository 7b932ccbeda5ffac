/*
 * Shows a single Type combo box for a table type object, inside a layout control docked at the top
 * that sizes itself to its content. The constructor builds the controls and then swaps in
 * localized captions. The combo's value and enabled state are bound to the TableTypeViewModel made
 * by CreateViewModelInstance. Each time the drop-down is about to open, its items are refilled
 * from the view model.
 */
namespace TableTypeViews {
    using App.TableTypes;
    using Devart.DbForge.DbObjects;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class TableTypeView : DbObjectView {
        private IContainer components;
        private LayoutControl typeLayoutControl;
        private ComboBoxEdit typeComboBox;
        private LayoutControlGroup rootGroup;
        private LayoutControlItem typeItem;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableTypeView()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, which creates the layout items whose captions it
            // overwrites.
            this.ApplyResources();
            this.typeLayoutControl.AutoSize = true;
            this.typeLayoutControl.UseLocalBindingContext = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override DbObjectViewModel CreateViewModelInstance() {
            return new TableTypeViewModel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TableTypeViewModel GetTableTypeViewModel() {
            // The cast only succeeds while ViewModel is a TableTypeViewModel; any other type
            // throws InvalidCastException.
            return (TableTypeViewModel) this.ViewModel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeBinding() {
            base.InitializeBinding();
            // OnPropertyChanged writes each new selection to the view model's Type as soon as it
            // changes, not when the editor loses focus.
            Devart.Shell.Common.BindingHelper.Bind<ComboBoxEdit>(this.typeComboBox, "EditValue", this.GetTableTypeViewModel(), "Type", DataSourceUpdateMode.OnPropertyChanged);
            Devart.Shell.Common.BindingHelper.Bind<ComboBoxEdit>(this.typeComboBox, "Enabled", this.GetTableTypeViewModel(), "Enabled", DataSourceUpdateMode.OnPropertyChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTypeQueryPopUp(object sender, CancelEventArgs e)
        {
            // Clearing first stops repeated openings from stacking duplicate entries, so the list
            // always matches the current available types.
            this.typeComboBox.Properties.Items.Clear();
            this.typeComboBox.Properties.Items.AddRange(this.GetTableTypeViewModel().GetAvailableTypes());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.typeComboBox = new ComboBoxEdit();
            this.typeLayoutControl = new LayoutControl();
            this.rootGroup = new LayoutControlGroup();
            this.typeItem = new LayoutControlItem();
            ((ISupportInitialize) this.typeComboBox).BeginInit();
            ((ISupportInitialize) this.typeComboBox.Properties).BeginInit();
            ((ISupportInitialize) this.typeLayoutControl).BeginInit();
            this.typeLayoutControl.SuspendLayout();
            ((ISupportInitialize) this.rootGroup).BeginInit();
            ((ISupportInitialize) this.typeItem).BeginInit();
            base.SuspendLayout();
            this.typeComboBox.Location = new System.Drawing.Point(0x3d, 0);
            this.typeComboBox.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.typeComboBox.Name = "cbType";
            this.typeComboBox.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.typeComboBox.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.typeComboBox.Size = new System.Drawing.Size(80, 20);
            this.typeComboBox.StyleController = this.typeLayoutControl;
            this.typeComboBox.TabIndex = 1;
            this.typeComboBox.QueryPopUp += new CancelEventHandler(this.OnTypeQueryPopUp);
            this.typeLayoutControl.AllowCustomizationMenu = false;
            this.typeLayoutControl.Controls.Add(this.typeComboBox);
            this.typeLayoutControl.Dock = DockStyle.Top;
            this.typeLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.typeLayoutControl.Name = "lcType";
            this.typeLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle?(new Rectangle(0x2f, 0xa9, 0x3b8, 0x291));
            this.typeLayoutControl.Root = this.rootGroup;
            this.typeLayoutControl.Size = new System.Drawing.Size(0x8d, 0x2b);
            this.typeLayoutControl.TabIndex = 4;
            this.rootGroup.CustomizationFormText = "Root";
            this.rootGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.typeItem });
            this.rootGroup.Location = new System.Drawing.Point(0, 0);
            this.rootGroup.Name = "Root";
            this.rootGroup.OptionsItemText.TextToControlDistance = 4;
            this.rootGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.rootGroup.Size = new System.Drawing.Size(0x8d, 0x2b);
            this.rootGroup.Text = "Root";
            this.typeItem.Control = this.typeComboBox;
            this.typeItem.CustomizationFormText = "T&ype:";
            this.typeItem.Location = new System.Drawing.Point(0, 0);
            this.typeItem.Name = "lciType";
            this.typeItem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.typeItem.Size = new System.Drawing.Size(0x8d, 0x2b);
            this.typeItem.Text = "T&ype:";
            this.typeItem.TextSize = new System.Drawing.Size(0x39, 13);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.Controls.Add(this.typeLayoutControl);
            base.Name = "SqlTableTypeView";
            base.Size = new System.Drawing.Size(0x8d, 0x59);
            ((ISupportInitialize) this.typeComboBox.Properties).EndInit();
            ((ISupportInitialize) this.typeComboBox).EndInit();
            ((ISupportInitialize) this.typeLayoutControl).EndInit();
            this.typeLayoutControl.ResumeLayout(false);
            ((ISupportInitialize) this.rootGroup).EndInit();
            ((ISupportInitialize) this.typeItem).EndInit();
            base.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyResources() {
            this.rootGroup.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableTypeView_Root_Text;
            this.typeItem.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlTableTypeView_lciType_Text;
        }
    }
}
