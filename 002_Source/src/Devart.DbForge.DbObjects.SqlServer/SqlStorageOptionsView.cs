/*
 * Shows the SQL Server storage settings for a database object in a DevExpress layout with four
 * drop-downs: regular data space, partition column, filestream data space and text/image
 * filegroup. Each drop-down's value and Enabled state are bound to a StorageViewModel, which this
 * view creates itself. Item lists are loaded on demand. Entering a drop-down clears it and reloads
 * it from the view model with false. The glyph button, bound to Ctrl+R, reloads it with true. The
 * partition column drop-down has no glyph button, so it reloads only on entry.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Controls;
using Devart.DbForge.SqlServer;
using App.Storage;

namespace Devart.DbForge.DbObjects.SqlServer
{
    /// <summary>
    /// The view model and edited object come from the DbObjectView base class, and this class casts
    /// both to their SQL storage types.
    /// </summary>
    public class SqlStorageOptionsView : DbObjectView
    {
        private IContainer components;
        private ComboBoxEdit cbRegularDataSpace;
        private ComboBoxEdit cbPartitionColumn;
        private ComboBoxEdit cbFilestreamDataSpace;
        private ComboBoxEdit cbTextImageFilegroup;
        private LayoutControl lcMain;
        private LayoutControlGroup Root;
        private LayoutControlItem lciRegular;
        private LayoutControlItem lciPartitionColumn;
        private LayoutControlItem lciFilestreamDataSpace;
        private LayoutControlItem lciTextImageFilegroup;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqlStorageOptionsView()
        {
           // Must run first, because the next two calls set texts, images and tooltips on the
           // controls it creates and would hit null fields otherwise.
           InitializeComponent();
           SetLocalizableText();
           InitializeButtons();
            // Gives the layout control its own binding context instead of sharing the parent's.
            this.lcMain.UseLocalBindingContext = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private StorageViewModel GetStorageViewModel()
        {
            // The cast works only while the base view model is the one CreateViewModelInstance
            // supplies. Any other type throws InvalidCastException.
            return (StorageViewModel)base.ViewModel;
        }

        /// <summary>
        /// The same cast rule applies to the base DbObject, which must be a SqlStorageOptions.
        /// </summary>
        private SqlStorageOptions StorageOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (SqlStorageOptions)base.DbObject;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new StorageViewModel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeBinding()
        {
            // The base bindings are set up before the four storage bindings are added.
            base.InitializeBinding();
            // OnPropertyChanged pushes each selection to the view model as soon as EditValue
            // changes, rather than waiting for the editor to validate.
            BindingHelper.Bind(cbRegularDataSpace, "EditValue", GetStorageViewModel(), "RegularDataSpace", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(cbPartitionColumn, "EditValue", GetStorageViewModel(), "PartitionColumn", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(cbFilestreamDataSpace, "EditValue", GetStorageViewModel(), "FilestreamDataSpace", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(cbTextImageFilegroup, "EditValue", GetStorageViewModel(), "TextImageFilegroup", DataSourceUpdateMode.OnPropertyChanged);
            // The view model's flags decide which drop-downs can be edited, so enabling rules live
            // there rather than in this view.
            BindingHelper.Bind(cbRegularDataSpace, "Enabled", GetStorageViewModel(), "RegularDataSpaceEnabled", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(cbPartitionColumn, "Enabled", GetStorageViewModel(), "PartitionColumnEnabled", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(cbFilestreamDataSpace, "Enabled", GetStorageViewModel(), "FilestreamDataSpaceEnabled", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(cbTextImageFilegroup, "Enabled", GetStorageViewModel(), "TextImageFilegroupEnabled", DataSourceUpdateMode.OnPropertyChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private object CreateComboItem(string displayValue, string value)
        {
            // Pairs the shown text with the stored value, so the drop-down can show one string
            // while binding another.
            return new ImageComboBoxItem(displayValue, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeButtons()
        {
            // Only the three drop-downs that have a Glyph button get the refresh image. Calling
            // this for the partition column would find no glyph button to set.
            SetButtonImage(cbRegularDataSpace, DevartEmbeddedImages.Refresh16, null);
            SetButtonImage(cbFilestreamDataSpace, DevartEmbeddedImages.Refresh16, null);
            SetButtonImage(cbTextImageFilegroup, DevartEmbeddedImages.Refresh16, null);
            SetButtonToolTip(cbRegularDataSpace, ButtonPredefines.Glyph, ShellSR.RefreshCmdTooltip);
            SetButtonToolTip(cbFilestreamDataSpace, ButtonPredefines.Glyph, ShellSR.RefreshCmdTooltip);
            SetButtonToolTip(cbTextImageFilegroup, ButtonPredefines.Glyph, ShellSR.RefreshCmdTooltip);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbRegularDataSpace_Enter(object sender, EventArgs e)
        {
            // Clearing before AddRange stops entries from piling up each time the control gets
            // focus.
            this.cbRegularDataSpace.Properties.Items.Clear();
            this.cbRegularDataSpace.Properties.Items.AddRange(this.GetStorageViewModel().GetRegularDataSpaceItems(false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbPartitionColumn_Enter(object sender, EventArgs e)
        {
            // The partition column list is fetched without a flag, unlike the other three lists.
            this.cbPartitionColumn.Properties.Items.Clear();
            this.cbPartitionColumn.Properties.Items.AddRange(this.GetStorageViewModel().GetPartitionColumnItems());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbFilestreamDataSpace_Enter(object sender, EventArgs e)
        {
            this.cbFilestreamDataSpace.Properties.Items.Clear();
            this.cbFilestreamDataSpace.Properties.Items.AddRange(this.GetStorageViewModel().GetFilestreamDataSpaceItems(false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbTextImageFilegroup_Enter(object sender, EventArgs e)
        {
            this.cbTextImageFilegroup.Properties.Items.Clear();
            this.cbTextImageFilegroup.Properties.Items.AddRange(this.GetStorageViewModel().GetTextImageFilegroupItems(false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbRegularDataSpace_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The Combo button is ignored here so that opening the list does not trigger a reload.
            // Only the glyph button, or Ctrl+R, rebuilds the items with true.
            if (e.Button.Kind == ButtonPredefines.Glyph)
            {
                this.cbRegularDataSpace.Properties.Items.Clear();
                this.cbRegularDataSpace.Properties.Items.AddRange(this.GetStorageViewModel().GetRegularDataSpaceItems(true));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbFilestreamDataSpace_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Glyph)
            {
                this.cbFilestreamDataSpace.Properties.Items.Clear();
                this.cbFilestreamDataSpace.Properties.Items.AddRange(this.GetStorageViewModel().GetFilestreamDataSpaceItems(true));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbTextImageFilegroup_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Glyph)
            {
                this.cbTextImageFilegroup.Properties.Items.Clear();
                this.cbTextImageFilegroup.Properties.Items.AddRange(this.GetStorageViewModel().GetTextImageFilegroupItems(true));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check stops Dispose from
            // failing while still releasing any container that gets added.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.cbTextImageFilegroup = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbFilestreamDataSpace = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbPartitionColumn = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbRegularDataSpace = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciRegular = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPartitionColumn = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFilestreamDataSpace = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTextImageFilegroup = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbTextImageFilegroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTextImageFilegroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFilestreamDataSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFilestreamDataSpace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPartitionColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPartitionColumn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRegularDataSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRegularDataSpace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRegular)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPartitionColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilestreamDataSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTextImageFilegroup)).BeginInit();
            this.SuspendLayout();
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomizationMenu = false;
            this.lcMain.Controls.Add(this.cbTextImageFilegroup);
            this.lcMain.Controls.Add(this.cbFilestreamDataSpace);
            this.lcMain.Controls.Add(this.cbPartitionColumn);
            this.lcMain.Controls.Add(this.cbRegularDataSpace);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Margin = new System.Windows.Forms.Padding(0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-22, 382, 986, 541);
            this.lcMain.OptionsView.AutoSizeModeInLayoutControl = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lcMain.OptionsView.UseParentAutoScaleFactor = true;
            this.lcMain.Root = this.Root;
            this.lcMain.Size = new System.Drawing.Size(441, 180);
            this.lcMain.TabIndex = 1;
            // 
            // cbTextImageFilegroup
            // 
            this.cbTextImageFilegroup.Location = new System.Drawing.Point(112, 84);
            this.cbTextImageFilegroup.Margin = new System.Windows.Forms.Padding(4, 8, 0, 0);
            this.cbTextImageFilegroup.MinimumSize = new System.Drawing.Size(100, 20);
            this.cbTextImageFilegroup.Name = "cbTextImageFilegroup";
            this.cbTextImageFilegroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control 
            | System.Windows.Forms.Keys.R))), serializableAppearanceObject, "", null, null, true)});
            this.cbTextImageFilegroup.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbTextImageFilegroup.Size = new System.Drawing.Size(329, 20);
            this.cbTextImageFilegroup.StyleController = this.lcMain;
            this.cbTextImageFilegroup.TabIndex = 8;
            this.cbTextImageFilegroup.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbTextImageFilegroup_ButtonClick);
            this.cbTextImageFilegroup.Enter += new System.EventHandler(this.cbTextImageFilegroup_Enter);
            // 
            // cbFilestreamDataSpace
            // 
            this.cbFilestreamDataSpace.Location = new System.Drawing.Point(112, 56);
            this.cbFilestreamDataSpace.Margin = new System.Windows.Forms.Padding(4, 8, 0, 0);
            this.cbFilestreamDataSpace.MinimumSize = new System.Drawing.Size(100, 20);
            this.cbFilestreamDataSpace.Name = "cbFilestreamDataSpace";
            this.cbFilestreamDataSpace.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control 
            | System.Windows.Forms.Keys.R))), serializableAppearanceObject2, "", null, null, true)});
            this.cbFilestreamDataSpace.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbFilestreamDataSpace.Size = new System.Drawing.Size(329, 20);
            this.cbFilestreamDataSpace.StyleController = this.lcMain;
            this.cbFilestreamDataSpace.TabIndex = 6;
            this.cbFilestreamDataSpace.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbFilestreamDataSpace_ButtonClick);
            this.cbFilestreamDataSpace.Enter += new System.EventHandler(this.cbFilestreamDataSpace_Enter);
            // 
            // cbPartitionColumn
            // 
            this.cbPartitionColumn.Location = new System.Drawing.Point(112, 28);
            this.cbPartitionColumn.Margin = new System.Windows.Forms.Padding(4, 8, 0, 0);
            this.cbPartitionColumn.MinimumSize = new System.Drawing.Size(100, 20);
            this.cbPartitionColumn.Name = "cbPartitionColumn";
            this.cbPartitionColumn.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPartitionColumn.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbPartitionColumn.Size = new System.Drawing.Size(329, 20);
            this.cbPartitionColumn.StyleController = this.lcMain;
            this.cbPartitionColumn.TabIndex = 4;
            this.cbPartitionColumn.Enter += new System.EventHandler(this.cbPartitionColumn_Enter);
            // 
            // cbRegularDataSpace
            // 
            this.cbRegularDataSpace.Location = new System.Drawing.Point(112, 0);
            this.cbRegularDataSpace.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.cbRegularDataSpace.MinimumSize = new System.Drawing.Size(100, 20);
            this.cbRegularDataSpace.Name = "cbRegularDataSpace";
            this.cbRegularDataSpace.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control 
            | System.Windows.Forms.Keys.R))), serializableAppearanceObject3, "", null, null, true)});
            this.cbRegularDataSpace.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbRegularDataSpace.Size = new System.Drawing.Size(329, 20);
            this.cbRegularDataSpace.StyleController = this.lcMain;
            this.cbRegularDataSpace.TabIndex = 2;
            this.cbRegularDataSpace.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbRegularDataSpace_ButtonClick);
            this.cbRegularDataSpace.Enter += new System.EventHandler(this.cbRegularDataSpace_Enter);
            // 
            // Root
            // 
            this.Root.CustomizationFormText = "Root";
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciRegular,
            this.lciPartitionColumn,
            this.lciFilestreamDataSpace,
            this.lciTextImageFilegroup});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(441, 180);
            this.Root.Text = "Root";
            // 
            // lciRegular
            // 
            this.lciRegular.Control = this.cbRegularDataSpace;
            this.lciRegular.CustomizationFormText = "Reg&ular data space:";
            this.lciRegular.Location = new System.Drawing.Point(0, 0);
            this.lciRegular.Name = "lciRegular";
            this.lciRegular.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciRegular.Size = new System.Drawing.Size(441, 20);
            this.lciRegular.Text = "Reg&ular data space:";
            this.lciRegular.TextSize = new System.Drawing.Size(109, 13);
            // 
            // lciPartitionColumn
            // 
            this.lciPartitionColumn.Control = this.cbPartitionColumn;
            this.lciPartitionColumn.CustomizationFormText = "Partition &column: ";
            this.lciPartitionColumn.Location = new System.Drawing.Point(0, 20);
            this.lciPartitionColumn.Name = "lciPartitionColumn";
            this.lciPartitionColumn.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
            this.lciPartitionColumn.Size = new System.Drawing.Size(441, 28);
            this.lciPartitionColumn.Text = "Partition &column: ";
            this.lciPartitionColumn.TextSize = new System.Drawing.Size(109, 13);
            // 
            // lciFilestreamDataSpace
            // 
            this.lciFilestreamDataSpace.Control = this.cbFilestreamDataSpace;
            this.lciFilestreamDataSpace.CustomizationFormText = "Filestre&am data space:";
            this.lciFilestreamDataSpace.Location = new System.Drawing.Point(0, 48);
            this.lciFilestreamDataSpace.Name = "lciFilestreamDataSpace";
            this.lciFilestreamDataSpace.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
            this.lciFilestreamDataSpace.Size = new System.Drawing.Size(441, 28);
            this.lciFilestreamDataSpace.Text = "Filestre&am data space:";
            this.lciFilestreamDataSpace.TextSize = new System.Drawing.Size(109, 13);
            // 
            // lciTextImageFilegroup
            // 
            this.lciTextImageFilegroup.Control = this.cbTextImageFilegroup;
            this.lciTextImageFilegroup.CustomizationFormText = "Te&xt/Image filegroup:";
            this.lciTextImageFilegroup.Location = new System.Drawing.Point(0, 76);
            this.lciTextImageFilegroup.Name = "lciTextImageFilegroup";
            this.lciTextImageFilegroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
            this.lciTextImageFilegroup.Size = new System.Drawing.Size(441, 104);
            this.lciTextImageFilegroup.Text = "Te&xt/Image filegroup:";
            this.lciTextImageFilegroup.TextSize = new System.Drawing.Size(109, 13);
            // 
            // SqlStorageOptionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcMain);
            this.Name = "SqlStorageOptionsView";
            this.Size = new System.Drawing.Size(441, 180);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbTextImageFilegroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTextImageFilegroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFilestreamDataSpace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFilestreamDataSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPartitionColumn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPartitionColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRegularDataSpace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRegularDataSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRegular)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPartitionColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilestreamDataSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTextImageFilegroup)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Runs after InitializeComponent, so the resource strings replace the fixed labels the
        /// designer code set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLocalizableText()
        {
            this.Root.Text = SqlObjectEditorsRes.SqlStorageOptionsView_Root_Text;
            this.lciRegular.Text = SqlObjectEditorsRes.SqlStorageOptionsView_lciRegular_Text;
            this.lciPartitionColumn.Text = SqlObjectEditorsRes.SqlStorageOptionsView_lciPartitionColumn_Text;
            this.lciFilestreamDataSpace.Text = SqlObjectEditorsRes.SqlStorageOptionsView_lciFilestreamDataSpace_Text;
            this.lciTextImageFilegroup.Text = SqlObjectEditorsRes.SqlStorageOptionsView_lciTextImageFilegroup_Text;
        }
    }
}
