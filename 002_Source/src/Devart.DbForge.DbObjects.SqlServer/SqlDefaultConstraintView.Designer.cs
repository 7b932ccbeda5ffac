#region Using directives

using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.DbForge.DbObjects.SqlServer;
using DevExpress.XtraEditors;
using DbConstraints.ViewModels;

using Devart.DbForge.SqlServer;

#endregion

namespace Devart.DbForge.DbObjects.SqlServer {

  public class SqlDefaultConstraintView : DbConstraintView {
    protected override void InitializeBinding() {
      base.InitializeBinding();

      Devart.Shell.Common.BindingHelper.Bind(this.edName, "Text",
        viewModel.NameViewModel, "ObjectName", DataSourceUpdateMode.OnPropertyChanged);
      Devart.Shell.Common.BindingHelper.Bind(this.edName, "Enabled",
        viewModel.NameViewModel, "Enabled", DataSourceUpdateMode.OnPropertyChanged);

      Devart.Shell.Common.BindingHelper.Bind(this.edDescription, "Text",
        viewModel.GetCommentModel(), "Comment", DataSourceUpdateMode.OnPropertyChanged);
      Devart.Shell.Common.BindingHelper.Bind(this.edDescription, "Enabled",
        viewModel.GetCommentModel(), "Enabled", DataSourceUpdateMode.OnPropertyChanged);

      this.textEditor.Text = viewModel.Condition;
    }

    protected override void OnViewModelPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e) {
      base.OnViewModelPropertyChanged(e);

      if (e.PropertyName == "Condition") {
        this.textEditor.Text = viewModel.Condition;
      }
    }

    private void InitTextEditor() {
      if (Devart.Shell.ServiceManager.TextEditors == null)
        return;

      this.textEditor = (Devart.Shell.ICodeEditor)Devart.Shell.ServiceManager.TextEditors.CreateEditor(
        Devart.Shell.TextEditorType.Sql);

      Devart.DbForge.IDbLanguageService svc = Devart.DbForge.IocContainerExtensions.ResolveDbLanguage(
          Devart.Shell.ServiceManager.GetContainer(Devart.DbForge.Constants.SqlProviderId));
      this.textEditor.Source = svc.CreateSource();

      this.textEditor.SetProperty("AllowSplit", false);

      this.textEditor.TextChanged += new EventHandler<Devart.Shell.TextChangedEventArgs>(OnTextEditorTextChanged);

      Control control = (Control)this.textEditor;
      control.Dock = DockStyle.Fill;

      pnDefinition.Controls.Add(control);
    }

    private void OnTextEditorTextChanged(object sender, Shell.TextChangedEventArgs e) {
      viewModel.Condition = this.textEditor.Text;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    private void InitializeComponent() {
      this.pnDefinition = new System.Windows.Forms.Panel();
      this.lcMain = new DevExpress.XtraLayout.LayoutControl();
      this.edDescription = new Devart.Shell.Controls.MemoPopupEdit();
      this.edName = new DevExpress.XtraEditors.TextEdit();
      this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciName = new DevExpress.XtraLayout.LayoutControlItem();
      this.lciDescription = new DevExpress.XtraLayout.LayoutControlItem();
      this.lciDefinition = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
      this.lcMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDefinition)).BeginInit();
      this.SuspendLayout();
      // 
      // pnDefinition
      // 
      this.pnDefinition.Location = new System.Drawing.Point(0, 45);
      this.pnDefinition.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
      this.pnDefinition.Name = "pnDefinition";
      this.pnDefinition.Size = new System.Drawing.Size(383, 135);
      this.pnDefinition.TabIndex = 2;
      // 
      // lcMain
      // 
      this.lcMain.Controls.Add(this.pnDefinition);
      this.lcMain.Controls.Add(this.edDescription);
      this.lcMain.Controls.Add(this.edName);
      this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lcMain.Location = new System.Drawing.Point(0, 0);
      this.lcMain.Name = "lcMain";
      this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(482, 335, 758, 504);
      this.lcMain.Root = this.Root;
      this.lcMain.Size = new System.Drawing.Size(383, 180);
      this.lcMain.TabIndex = 0;
      // 
      // edDescription
      // 
      this.edDescription.Location = new System.Drawing.Point(257, 0);
      this.edDescription.MinimumSize = new System.Drawing.Size(100, 0);
      this.edDescription.Name = "edDescription";
      this.edDescription.Size = new System.Drawing.Size(126, 20);
      this.edDescription.StyleController = this.lcMain;
      this.edDescription.TabIndex = 4;
      // 
      // edName
      // 
      this.edName.Location = new System.Drawing.Point(35, 0);
      this.edName.MinimumSize = new System.Drawing.Size(100, 0);
      this.edName.Name = "edName";
      this.edName.Properties.NullValuePromptShowForEmptyValue = true;
      this.edName.Size = new System.Drawing.Size(153, 20);
      this.edName.StyleController = this.lcMain;
      this.edName.TabIndex = 3;
      // 
      // Root
      // 
      this.Root.CustomizationFormText = "Root";
      this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.Root.GroupBordersVisible = false;
      this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciName,
            this.lciDescription,
            this.lciDefinition});
      this.Root.Location = new System.Drawing.Point(0, 0);
      this.Root.Name = "Root";
      this.Root.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
      this.Root.OptionsItemText.TextToControlDistance = 4;
      this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.Root.Size = new System.Drawing.Size(383, 180);
      this.Root.Text = "Root";
      // 
      // lciName
      // 
      this.lciName.Control = this.edName;
      this.lciName.CustomizationFormText = "&Name:";
      this.lciName.Location = new System.Drawing.Point(0, 0);
      this.lciName.Name = "lciName";
      this.lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 0, 0);
      this.lciName.Size = new System.Drawing.Size(192, 20);
      this.lciName.Text = "&Name:";
      this.lciName.TextSize = new System.Drawing.Size(31, 13);
      // 
      // lciDescription
      // 
      this.lciDescription.Control = this.edDescription;
      this.lciDescription.CustomizationFormText = "&Description:";
      this.lciDescription.Location = new System.Drawing.Point(192, 0);
      this.lciDescription.Name = "lciDescription";
      this.lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 0, 0);
      this.lciDescription.Size = new System.Drawing.Size(191, 20);
      this.lciDescription.Text = "Descri&ption:";
      this.lciDescription.TextSize = new System.Drawing.Size(57, 13);
      // 
      // lciDefinition
      // 
      this.lciDefinition.Control = this.pnDefinition;
      this.lciDefinition.CustomizationFormText = "Definiti&on:";
      this.lciDefinition.Location = new System.Drawing.Point(0, 20);
      this.lciDefinition.Name = "lciDefinition";
      this.lciDefinition.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
      this.lciDefinition.Size = new System.Drawing.Size(383, 160);
      this.lciDefinition.Text = "Definiti&on:";
      this.lciDefinition.TextLocation = DevExpress.Utils.Locations.Top;
      this.lciDefinition.TextSize = new System.Drawing.Size(49, 13);
      // 
      // SqlDefaultConstraintView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lcMain);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "SqlDefaultConstraintView";
      this.Size = new System.Drawing.Size(383, 180);
      ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
      this.lcMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDefinition)).EndInit();
      this.ResumeLayout(false);

    }

    #region Initializing designer translations

    private void InitializeTranslations() {
      this.Root.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlDefaultConstraintView_Root_Text;
      this.lciName.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlDefaultConstraintView_lciName_Text;
      this.lciDescription.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlDefaultConstraintView_lciDescription_Text;
      this.lciDefinition.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlDefaultConstraintView_lciDefinition_Text;
    }
    #endregion

    #endregion

    private Shell.ICodeEditor textEditor;
    private IContainer components;
    private System.Windows.Forms.Panel pnDefinition;
    private DevExpress.XtraLayout.LayoutControl lcMain;
    private DevExpress.XtraLayout.LayoutControlGroup Root;
    private DevExpress.XtraEditors.TextEdit edName;
    private Shell.Controls.MemoPopupEdit edDescription;
    private DevExpress.XtraLayout.LayoutControlItem lciName;
    private DevExpress.XtraLayout.LayoutControlItem lciDescription;
    private DevExpress.XtraLayout.LayoutControlItem lciDefinition;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public SqlDefaultConstraintView()
    {
      InitializeComponent();
      InitializeTranslations();
      InitTextEditor();
      lcMain.UseLocalBindingContext = true;
      edName.Properties.NullValuePrompt = Devart.DbForge.DbEditorsSR.Unnamed;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new DefaultConstraintViewModel();
    }

    private DefaultConstraintViewModel viewModel
    {
      get { return (DefaultConstraintViewModel) base.ViewModel; }
    }
  }
}
