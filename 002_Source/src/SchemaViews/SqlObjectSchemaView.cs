/*
 * A WinForms user control that lets the user pick a schema for a database object from a single
 * combo box in a layout control. The constructor builds and localizes the controls, then sets up
 * the combo. Binding ties the combo's value and enabled state to the view model's Schema and
 * Enabled, and uses the view model's GetSchemaNames to fill the list. RemoveBinding detaches that
 * list source, and ValidateInput rejects an empty schema.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.Controls;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;
using Devart.DbForge.UI;
using Devart.DbForge.UI.Interfaces;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using SchemaObject;

namespace SchemaViews
{
  internal class SqlObjectSchemaView : DbObjectView
  {
    private IContainer components;
    private DatabaseComboBox cbSchema;
    private LayoutControl lcSchema;
    private LayoutControlGroup Root;
    private LayoutControlItem lciSchema;

    public SqlObjectSchemaView()
    {
      this.InitializeComponent();
      this.LocalizeComponent();
      this.lcSchema.AutoSize = true;
      this.lcSchema.UseLocalBindingContext = true;
      // The presenter is resolved from the SQL provider's container only when a global container
      // exists; otherwise it is left as the control sets it.
      if (ServiceManager.Container != null)
        this.cbSchema.Presenter = IocContainerExtentions.Resolve<IDatabaseComboBoxPresenter>(ServiceManager.GetContainer(Constants.SqlProviderId));
      // The default buttons are replaced with one drop-down button, and the text editor is hidden,
      // so a schema can only be picked from the list, not typed.
      this.cbSchema.Properties.Buttons.Clear();
      this.cbSchema.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
      this.cbSchema.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
    }

    private SchemaObjectViewModel GetViewModel()
    {
      // This cast succeeds only for the SchemaObjectViewModel that CreateViewModelInstance
      // creates.
      return (SchemaObjectViewModel) this.ViewModel;
    }

    public override void ValidateInput()
    {
      base.ValidateInput();
      // Passing cbSchema ties the validation error to the combo box.
      DbObjectView.ValidateInput(() =>
      {
        if (string.IsNullOrEmpty(this.cbSchema.Text))
          throw new MessageException(DbEditorsSR.OwnerNameCannotBeEmpty);
      }, this.cbSchema);
    }

    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new SchemaObjectViewModel();
    }

    protected override void InitializeBinding()
    {
      base.InitializeBinding();
      // OnPropertyChanged writes each selection to Schema at once instead of waiting for the combo
      // to lose focus.
      BindingHelper.Bind<DatabaseComboBox>(this.cbSchema, "EditValue", this.GetViewModel(), "Schema", DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind<DatabaseComboBox>(this.cbSchema, "Enabled", this.GetViewModel(), "Enabled", DataSourceUpdateMode.OnPropertyChanged);
      // The delegate holds the view model that is current at binding time, so the binding must be
      // redone if the view model changes.
      this.cbSchema.ObjectsGetter = new Func<bool, ICollection>(this.GetViewModel().GetSchemaNames);
    }

    protected override void RemoveBinding()
    {
      base.RemoveBinding();
      // Clearing the getter stops the combo from calling into the unbound view model.
      this.cbSchema.ObjectsGetter = null;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.cbSchema = new DatabaseComboBox();
      this.lcSchema = new LayoutControl();
      this.Root = new LayoutControlGroup();
      this.lciSchema = new LayoutControlItem();
      ((ISupportInitialize) this.cbSchema).BeginInit();
      ((ISupportInitialize) this.cbSchema.Properties).BeginInit();
      ((ISupportInitialize) this.lcSchema).BeginInit();
      this.lcSchema.SuspendLayout();
      ((ISupportInitialize) this.Root).BeginInit();
      ((ISupportInitialize) this.lciSchema).BeginInit();
      this.SuspendLayout();
      this.cbSchema.CanBeEmpty = false;
      this.cbSchema.ForceRefresh = true;
      this.cbSchema.Initialized = false;
      this.cbSchema.Location = new System.Drawing.Point(44, 0);
      this.cbSchema.Margin = new Padding(0, 4, 0, 0);
      this.cbSchema.Name = "cbSchema";
      this.cbSchema.ObjectsGetter = null;
      this.cbSchema.Properties.ActiveItem = "<Refresh...>";
      this.cbSchema.Properties.Initialized = false;
      this.cbSchema.Properties.Items.AddRange(new ImageComboBoxItem[4]{ new ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1), new ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1), new ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1), new ImageComboBoxItem("<Refresh...>", "<Refresh...>", -1) });
      this.cbSchema.Size = new System.Drawing.Size(147, 20);
      this.cbSchema.StyleController = this.lcSchema;
      this.cbSchema.TabIndex = 1;
      this.lcSchema.AllowCustomizationMenu = false;
      this.lcSchema.Controls.Add(this.cbSchema);
      this.lcSchema.Dock = DockStyle.Top;
      this.lcSchema.Location = new System.Drawing.Point(0, 0);
      this.lcSchema.Name = "lcSchema";
      this.lcSchema.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle?(new System.Drawing.Rectangle(161, 229, 772, 574));
      this.lcSchema.Root = this.Root;
      this.lcSchema.Size = new System.Drawing.Size(191, 60);
      this.lcSchema.TabIndex = 4;
      this.Root.CustomizationFormText = "Root";
      this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
      this.Root.GroupBordersVisible = false;
      this.Root.Items.AddRange(new BaseLayoutItem[1]{ this.lciSchema });
      this.Root.Location = new System.Drawing.Point(0, 0);
      this.Root.Name = "Root";
      this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.Root.Size = new System.Drawing.Size(191, 60);
      this.Root.Text = "Root";
      this.lciSchema.Control = this.cbSchema;
      this.lciSchema.CustomizationFormText = "&Schema:";
      this.lciSchema.Location = new System.Drawing.Point(0, 0);
      this.lciSchema.Name = "lciSchema";
      this.lciSchema.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lciSchema.Size = new System.Drawing.Size(191, 60);
      this.lciSchema.Text = "&Schema:";
      this.lciSchema.TextSize = new System.Drawing.Size(41, 13);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.Controls.Add(this.lcSchema);
      this.Name = "SqlObjectSchemaView";
      this.Size = new System.Drawing.Size(191, 91);
      ((ISupportInitialize) this.cbSchema.Properties).EndInit();
      ((ISupportInitialize) this.cbSchema).EndInit();
      ((ISupportInitialize) this.lcSchema).EndInit();
      this.lcSchema.ResumeLayout(false);
      ((ISupportInitialize) this.Root).EndInit();
      ((ISupportInitialize) this.lciSchema).EndInit();
      this.ResumeLayout(false);
    }

    private void LocalizeComponent()
    {
      // These localized texts overwrite the designer texts, so this must run after
      // InitializeComponent.
      this.Root.Text = SqlObjectEditorsRes.SqlObjectSchemaView_Root_Text;
      this.lciSchema.Text = SqlObjectEditorsRes.SqlObjectSchemaView_lciSchema_Text;
    }
  }
}
