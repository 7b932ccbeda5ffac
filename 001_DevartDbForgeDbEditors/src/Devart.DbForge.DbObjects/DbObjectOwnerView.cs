/*
 * Shows a single owner picker: a combo box placed in a DevExpress layout control docked at the top
 * of the view. The constructor builds the designer controls and applies localized texts. It then
 * changes the combo so it shows only a glyph button and hides the text editor. Binding connects
 * the combo's EditValue and Enabled to the owner view model and uses the model's GetDatabaseNames
 * as the source of list items; RemoveBinding clears that source again. Validation rejects an empty
 * combo text.
 */
namespace Devart.DbForge.DbObjects
{
    using Devart.DbForge.Controls;
    using Devart.DbForge.DbObjectModels;
    using Devart.Shell;
    using Devart.Shell.Common;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using DevExpress.XtraTreeList.Nodes;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Represents the view that is used to display the owner
    /// </summary>
    public class DbObjectOwnerView : DbObjectView
    {
        /// <summary>
        /// The owner picker; its list items come from ObjectsGetter, which is set only while
        /// binding is in place.
        /// </summary>
        private DatabaseComboBox cbOwner;
        private LayoutControl lcOwner;
        private LayoutControlItem lciOwner;
        private LayoutControlGroup Root;
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="DbObjectOwnerView"/> class
        /// </summary>
        public DbObjectOwnerView()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, because it writes to Root and lciOwner, which
            // are null until InitializeComponent creates them.
            this.InitializeResource();
            this.lcOwner.AutoSize = true;
            this.lcOwner.UseLocalBindingContext = true;
            // replace the standard buttons with a single glyph button
            this.cbOwner.Properties.Buttons.Clear();
            this.cbOwner.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph));
            // With the text editor hidden, the owner can only be chosen from the list, not typed.
            this.cbOwner.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
        }

        /// <summary>
        /// Gets the view model that's used for managing the owner view interaction
        /// </summary>
        public DbObjectOwnerViewModel OwnerViewModel
        {
            // The cast works only while CreateViewModelInstance, or an override of it, returns a
            // DbObjectOwnerViewModel; any other view model type throws InvalidCastException here.
            get { return (DbObjectOwnerViewModel)this.ViewModel; }
        }

        /// <summary>
        /// Validates the user input in the view and throws <see cref="Devart.Shell.MessageException"/> if an error is found
        /// </summary>
        public override void ValidateInput()
        {
            // Inherited checks run first, so their errors are reported before the owner check.
            base.ValidateInput();

            // The combo is passed together with the check as the control the error belongs to.
            DbObjectView.ValidateInput(() =>
                {
                    // Checks the displayed Text, not EditValue; both null and an empty string
                    // fail.
                    if (string.IsNullOrEmpty(cbOwner.Text))
                    {
                        throw new MessageException(Devart.DbForge.DbEditorsSR.OwnerNameCannotBeEmpty);
                    }
                }, this.cbOwner);
        }
               
        /// <summary>
        /// Creates the <see cref="DbObjectViewModel"/> instance. Override this method when a descendants of the <see cref="DbObjectOwnerView"/> should have their own <see cref="DbObjectViewModel"/> descendants
        /// </summary>
        /// <returns>Returns the <see cref="DbObjectViewModel"/> instance</returns>
        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new DbObjectOwnerViewModel();
        }

        /// <summary>
        /// Initializes the data binding
        /// </summary>
        protected override void InitializeBinding()
        {
            base.InitializeBinding();
            // OnPropertyChanged writes each selection to Owner at once, not when the control is
            // validated.
            cbOwner.Bind("EditValue", this.OwnerViewModel, "Owner", DataSourceUpdateMode.OnPropertyChanged);
            cbOwner.Bind("Enabled", this.OwnerViewModel, "Enabled", DataSourceUpdateMode.OnPropertyChanged);
            // Assigned after the bindings and cleared again in RemoveBinding, so an unbound view
            // keeps no delegate to the model.
            cbOwner.ObjectsGetter = this.OwnerViewModel.GetDatabaseNames;
        }

        /// <summary>
        /// Removes the data binding
        /// </summary>
        protected override void RemoveBinding()
        {
            base.RemoveBinding();
            // Drops the delegate that still points at the old view model's method.
            this.cbOwner.ObjectsGetter = null;           
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="Control"/> and optionally releases the managed resources
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources</param>
        protected override void Dispose(bool disposing)
        {
            // components can be null because InitializeComponent never assigns it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
               
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor
        /// </summary>
        private void InitializeComponent()
        {
            this.cbOwner = new Devart.DbForge.Controls.DatabaseComboBox();
            this.lcOwner = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciOwner = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcOwner)).BeginInit();
            this.lcOwner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOwner)).BeginInit();
            this.SuspendLayout();
            // 
            // cbOwner
            // 
            this.cbOwner.ForceRefresh = true;
            this.cbOwner.Initialized = false;
            this.cbOwner.Location = new System.Drawing.Point(40, 0);
            this.cbOwner.Margin = new System.Windows.Forms.Padding(0);
            this.cbOwner.Name = "cbOwner";
            this.cbOwner.ConnectionSupport = null;
            this.cbOwner.ObjectsGetter = null;
            this.cbOwner.Properties.ActiveItem = "<Refresh...>";
            this.cbOwner.Properties.Initialized = false;
            this.cbOwner.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] { new DevExpress.XtraEditors.Controls.ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1) });
            this.cbOwner.Size = new System.Drawing.Size(110, 20);
            this.cbOwner.StyleController = this.lcOwner;
            this.cbOwner.TabIndex = 1;
            // 
            // lcOwner
            // 
            this.lcOwner.AllowCustomizationMenu = false;
            this.lcOwner.Controls.Add(this.cbOwner);
            this.lcOwner.Dock = System.Windows.Forms.DockStyle.Top;
            this.lcOwner.Location = new System.Drawing.Point(0, 0);
            this.lcOwner.Margin = new System.Windows.Forms.Padding(0);
            this.lcOwner.Name = "lcOwner";
            this.lcOwner.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(505, 201, 795, 681);
            this.lcOwner.Root = this.Root;
            this.lcOwner.Size = new System.Drawing.Size(150, 20);
            this.lcOwner.TabIndex = 0;
            // 
            // Root
            // 
            this.Root.CustomizationFormText = "Root";
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.lciOwner });
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.OptionsItemText.TextToControlDistance = 4;
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(150, 20);
            this.Root.Text = "Root";
            // 
            // lciOwner
            // 
            this.lciOwner.Control = this.cbOwner;
            this.lciOwner.CustomizationFormText = "&Owner:";
            this.lciOwner.Location = new System.Drawing.Point(0, 0);
            this.lciOwner.Name = "lciOwner";
            this.lciOwner.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciOwner.Size = new System.Drawing.Size(150, 20);
            this.lciOwner.Text = "&Owner:";
            this.lciOwner.TextSize = new System.Drawing.Size(36, 13);
            // 
            // DbObjectOwnerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcOwner);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DbObjectOwnerView";
            this.Size = new System.Drawing.Size(150, 92);
            ((System.ComponentModel.ISupportInitialize)(this.cbOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcOwner)).EndInit();
            this.lcOwner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOwner)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Initializes resource strings
        /// </summary>
        private void InitializeResource()
        {
            // Replaces the designer texts "Root" and "&Owner:" with resource strings; the
            // ampersand in the designer text marks the access key.
            this.Root.Text = Devart.DbForge.DbEditorsRes.DbObjectOwnerView_Root_Text;
            this.lciOwner.Text = Devart.DbForge.DbEditorsRes.DbObjectOwnerView_lciOwner_Text;
        }
    }
}
