/*
 * Editor panel for a memory-optimized table's durability setting, made of one combo box.
 * CreateViewModelInstance supplies the model, and TableViewModel casts the base ViewModel back to
 * that type. InitializeBinding binds the combo's value and enabled state with OnPropertyChanged,
 * so each selection is pushed to the model at once. The list of choices is rebuilt from the view
 * model every time the dropdown opens.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using Devart.Shell.Common;
using MemoryOptimizedTables;
namespace DurabilityViews
{
    internal class DurabilityView : DbObjectView
    {
        private IContainer components;
        private ComboBoxEdit cbDurability;
        private LayoutControl lcDurability;
        private LayoutControlGroup lcgRoot;
        private LayoutControlItem lciDurability;

        public DurabilityView()
        {
            InitializeComponent();
            LocalizeComponent();
            // Lets the layout control size itself to its content inside the top-docked area.
            lcDurability.AutoSize = true;
            lcDurability.UseLocalBindingContext = true;
        }

        private MemoryOptimizedTableViewModel TableViewModel
        {
            get
            {
                // The cast only succeeds because CreateViewModelInstance creates this type; any
                // other view model would throw InvalidCastException.
                return (MemoryOptimizedTableViewModel)base.ViewModel;
            }
        }

        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new MemoryOptimizedTableViewModel();
        }

        protected override void InitializeBinding()
        {
            base.InitializeBinding();
            BindingHelper.Bind(cbDurability, "EditValue", TableViewModel, "Durability", DataSourceUpdateMode.OnPropertyChanged);
            BindingHelper.Bind(cbDurability, "Enabled", TableViewModel, "Enabled", DataSourceUpdateMode.OnPropertyChanged);
        }

        private void cbDurability_QueryPopUp(object sender, CancelEventArgs e)
        {
            // Clearing first stops repeated openings from piling up duplicate entries.
            cbDurability.Properties.Items.Clear();
            cbDurability.Properties.Items.AddRange(TableViewModel.GetDurabilityOptions());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            cbDurability = new DevExpress.XtraEditors.ComboBoxEdit();
            lcDurability = new DevExpress.XtraLayout.LayoutControl();
            lcgRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            lciDurability = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)cbDurability).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbDurability.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcDurability).BeginInit();
            lcDurability.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)lcgRoot).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciDurability).BeginInit();
            SuspendLayout();
            cbDurability.Location = new System.Drawing.Point(53, 0);
            cbDurability.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            cbDurability.Name = "cbDurability";
            RepositoryItemButtonEdit repositoryitembuttonedit = cbDurability.Properties;
            EditorButton[] editorbuttonArray = new DevExpress.XtraEditors.Controls.EditorButton[1];
            editorbuttonArray[0] = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo);
            repositoryitembuttonedit.Buttons.AddRange(editorbuttonArray);
            cbDurability.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbDurability.Size = new System.Drawing.Size(235, 20);
            cbDurability.StyleController = lcDurability;
            cbDurability.TabIndex = 1;
            cbDurability.QueryPopUp += new System.ComponentModel.CancelEventHandler(cbDurability_QueryPopUp);
            lcDurability.AllowCustomizationMenu = false;
            lcDurability.Controls.Add(cbDurability);
            lcDurability.Dock = System.Windows.Forms.DockStyle.Top;
            lcDurability.Location = new System.Drawing.Point(0, 0);
            lcDurability.Name = "lcDurability";
            lcDurability.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(47, 169, 865, 661);
            lcDurability.Root = lcgRoot;
            lcDurability.Size = new System.Drawing.Size(288, 120);
            lcDurability.TabIndex = 4;
            lcgRoot.CustomizationFormText = "Root";
            lcgRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcgRoot.GroupBordersVisible = false;
            lcgRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lciDurability });
            lcgRoot.Location = new System.Drawing.Point(0, 0);
            lcgRoot.Name = "Root";
            lcgRoot.OptionsItemText.TextToControlDistance = 4;
            lcgRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lcgRoot.Size = new System.Drawing.Size(288, 120);
            lcgRoot.Text = "Root";
            lciDurability.Control = cbDurability;
            lciDurability.CustomizationFormText = "D&urability:";
            lciDurability.Location = new System.Drawing.Point(0, 0);
            lciDurability.Name = "lciDurability";
            lciDurability.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lciDurability.Size = new System.Drawing.Size(288, 120);
            lciDurability.Text = "D&urability:";
            lciDurability.TextSize = new System.Drawing.Size(49, 13);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.Controls.Add(lcDurability);
            base.Name = "SqlTableDurabilityView";
            base.Size = new System.Drawing.Size(288, 181);
            ((System.ComponentModel.ISupportInitialize)cbDurability.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbDurability).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcDurability).EndInit();
            lcDurability.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)lcgRoot).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciDurability).EndInit();
            base.ResumeLayout(false);
        }

        private void LocalizeComponent()
        {
            // Overrides the designer's literal group and label captions with resource strings.
            lcgRoot.Text = SqlObjectEditorsRes.SqlTableDurabilityView_Root_Text;
            lciDurability.Text = SqlObjectEditorsRes.SqlTableDurabilityView_lciDurability_Text;
        }
    }
}
