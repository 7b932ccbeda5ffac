/*
 * A WinForms control that edits a primary XML index in a DevExpress layout with two tabs: General,
 * holding the name, a read-only index type, a description and the columns view, and Options,
 * holding the options view. The constructor builds the controls, then swaps their captions for
 * resource strings and sets the tab icons. The view creates its own XmlIndexViewModel. When the
 * base class binds, the editors are tied to the name, comment and index-type models, and that same
 * view model is given to both child views.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.Utils;
using ObjectViewModels;

namespace XmlIndexEditors
{
  /// <summary>
  /// Provides the view that is used to edit a primary XML index.
  /// </summary>
  internal class SqlPrimaryXmlIndexView : DbIndexView
  {
      private System.ComponentModel.IContainer components;
      private LayoutControl lcMain;
      private TextEdit edName;
      private LayoutControlGroup lcgMain;
      private SqlXmlIndexColumnsView columnsView;
      private TextEdit edIndexType;
      private TabbedControlGroup tcgTabs;
      private LayoutControlGroup lcgGeneralPage;
      private LayoutControlItem lciIndexType;
      private LayoutControlItem lciName;
      private LayoutControlItem lciColumns;
      private MemoPopupEdit edDescription;
      private LayoutControlItem lciDescription;
      private LayoutControlGroup lcgDescription;
      private LayoutControlGroup lcgColumns;
      private LayoutControlGroup lcgOptionsPage;
      private SqlXmlIndexOptionsView optionsView;
      private LayoutControlItem lciOptions;


    /// <summary>
    /// Initializes an instance of the <see cref="SqlPrimaryXmlIndexView" /> class.
    /// </summary>
    public SqlPrimaryXmlIndexView()
    {
      InitializeComponent();
      // This must follow InitializeComponent, because it writes captions into controls created
      // there, and its resource strings replace the designer's text.
      InitializeLocalization();
      InitializeImages();
      // Bindings on the child editors then use the layout control's own binding context instead of
      // the parent's.
      lcMain.UseLocalBindingContext = true;
    }

    /// <summary>
    /// The cast holds because CreateViewModelInstance supplies an XmlIndexViewModel; any other
    /// ViewModel type throws InvalidCastException.
    /// </summary>
    private XmlIndexViewModel GetXmlIndexViewModel()
    {
      return (XmlIndexViewModel) ViewModel;
    }

    /// <summary>
    /// When overridden in a derived class, creates the instance of the <see cref="T:Devart.DbForge.DbObjects.DbObjectViewModel" />
    /// derived type to use with the view.
    /// </summary>
    /// <returns>
    /// An instance of <see cref="T:Devart.DbForge.DbObjects.DbObjectViewModel" /> derived type.
    /// </returns>
    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new XmlIndexViewModel();
    }

    /// <summary>
    /// Binds the view to the View-Model data context. 
    /// The DbObjectView.ViewModel property should be set before calling this method.
    /// </summary>
    protected override void InitializeBinding()
    {
      // The base call runs first, before any editor is bound to the view model.
      base.InitializeBinding();
      // Name and description bind both value and Enabled with OnPropertyChanged, so edits reach
      // the model as they are typed and the model can lock the editors.
      BindingHelper.Bind<TextEdit>(edName, "EditValue", GetXmlIndexViewModel().NameViewModel, "ObjectName", DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind<TextEdit>(edName, "Enabled", GetXmlIndexViewModel().NameViewModel, "Enabled", DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind<MemoPopupEdit>(edDescription, "EditValue", GetXmlIndexViewModel().CommentModel(), "Comment", DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind<MemoPopupEdit>(edDescription, "Enabled", GetXmlIndexViewModel().CommentModel(), "Enabled", DataSourceUpdateMode.OnPropertyChanged);
      // Index type binds only EditValue, and the designer disables this editor, so it only
      // displays the model's value.
      BindingHelper.Bind<TextEdit>(edIndexType, "EditValue", GetXmlIndexViewModel(), "IndexType", DataSourceUpdateMode.OnPropertyChanged);
      // Both child views share this one view model instance and bind themselves when it is
      // assigned.
      columnsView.ViewModel = ViewModel;
      optionsView.ViewModel = ViewModel;
    }

    /// <summary>
    /// Removes the binding of the view to the View-Model data context.
    /// </summary>
    protected override void RemoveBinding()
    {
      base.RemoveBinding();
      // The columns view's view model is cleared here after the base unbinding.
      columnsView.ViewModel = null;
    }

    private void InitializeImages()
    {
      // The image list is assigned first so that the caption image indices below resolve against
      // the shell's shared list.
      lcMain.Images = ServiceManager.Images.ImageList;
      lcgGeneralPage.CaptionImageIndex = ServiceManager.Images.GetImageIndex(2434);
      lcgOptionsPage.CaptionImageIndex = ServiceManager.Images.GetImageIndex(18);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Every layout object is wrapped in BeginInit/EndInit and SuspendLayout/ResumeLayout, so
    /// layout is computed once, after all properties are set.
    /// </summary>
    private void InitializeComponent()
    {
      lcMain = new LayoutControl();
      optionsView = new SqlXmlIndexOptionsView();
      edDescription = new MemoPopupEdit();
      columnsView = new SqlXmlIndexColumnsView();
      edIndexType = new TextEdit();
      edName = new TextEdit();
      lcgMain = new LayoutControlGroup();
      tcgTabs = new TabbedControlGroup();
      lcgGeneralPage = new LayoutControlGroup();
      lciName = new LayoutControlItem();
      lciIndexType = new LayoutControlItem();
      lcgDescription = new LayoutControlGroup();
      lciDescription = new LayoutControlItem();
      lcgColumns = new LayoutControlGroup();
      lciColumns = new LayoutControlItem();
      lcgOptionsPage = new LayoutControlGroup();
      lciOptions = new LayoutControlItem();
      ((ISupportInitialize)lcMain).BeginInit();
      lcMain.SuspendLayout();
      ((ISupportInitialize)edDescription).BeginInit();
      ((ISupportInitialize)edDescription.Properties).BeginInit();
      ((ISupportInitialize)edIndexType).BeginInit();
      ((ISupportInitialize)edIndexType.Properties).BeginInit();
      ((ISupportInitialize)edName).BeginInit();
      ((ISupportInitialize)edName.Properties).BeginInit();
      ((ISupportInitialize)lcgMain).BeginInit();
      ((ISupportInitialize)tcgTabs).BeginInit();
      ((ISupportInitialize)lcgGeneralPage).BeginInit();
      ((ISupportInitialize)lciName).BeginInit();
      ((ISupportInitialize)lciIndexType).BeginInit();
      ((ISupportInitialize)lcgDescription).BeginInit();
      ((ISupportInitialize)lciDescription).BeginInit();
      ((ISupportInitialize)lcgColumns).BeginInit();
      ((ISupportInitialize)lciColumns).BeginInit();
      ((ISupportInitialize)lcgOptionsPage).BeginInit();
      ((ISupportInitialize)lciOptions).BeginInit();
      SuspendLayout();
      // 
      // lcMain
      // 
      lcMain.AllowCustomizationMenu = false;
      lcMain.Controls.Add(optionsView);
      lcMain.Controls.Add(edDescription);
      lcMain.Controls.Add(columnsView);
      lcMain.Controls.Add(edIndexType);
      lcMain.Controls.Add(edName);
      lcMain.Dock = DockStyle.Fill;
      lcMain.Location = new System.Drawing.Point(0, 0);
      lcMain.Margin = new Padding(0);
      lcMain.Name = "lcMain";
      lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(554, 65, 805, 1002);
      lcMain.Root = lcgMain;
      lcMain.Size = new System.Drawing.Size(450, 387);
      lcMain.TabIndex = 0;
      lcMain.Text = "layoutControl1";
      // 
      // optionsView
      // 
      optionsView.Location = new System.Drawing.Point(9, 36);
      optionsView.Margin = new Padding(0);
      optionsView.Name = "optionsView";
      optionsView.Size = new System.Drawing.Size(432, 338);
      optionsView.TabIndex = 8;
      // 
      // edDescription
      // 
      edDescription.Location = new System.Drawing.Point(293, 36);
      edDescription.Name = "edDescription";
      edDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
      edDescription.Properties.PopupFormSize = new System.Drawing.Size(300, 200);
      edDescription.Properties.ShowPopupCloseButton = false;
      edDescription.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      edDescription.Size = new System.Drawing.Size(148, 20);
      edDescription.StyleController = lcMain;
      edDescription.TabIndex = 9;
      // 
      // columnsView
      // 
      columnsView.Location = new System.Drawing.Point(9, 112);
      columnsView.Margin = new Padding(0);
      columnsView.Name = "columnsView";
      columnsView.Size = new System.Drawing.Size(432, 262);
      columnsView.TabIndex = 7;
      // 
      // edIndexType
      // 
      edIndexType.Enabled = false;
      edIndexType.Location = new System.Drawing.Point(71, 64);
      edIndexType.Name = "edIndexType";
      edIndexType.Size = new System.Drawing.Size(154, 20);
      edIndexType.StyleController = lcMain;
      edIndexType.TabIndex = 6;
      // 
      // edName
      // 
      edName.Location = new System.Drawing.Point(71, 36);
      edName.Name = "edName";
      edName.Size = new System.Drawing.Size(154, 20);
      edName.StyleController = lcMain;
      edName.TabIndex = 4;
      // 
      // lcgMain
      // 
      lcgMain.CustomizationFormText = "lcgMain";
      lcgMain.EnableIndentsWithoutBorders = DefaultBoolean.True;
      lcgMain.GroupBordersVisible = false;
      lcgMain.Items.AddRange(new BaseLayoutItem[] { tcgTabs });
      lcgMain.Location = new System.Drawing.Point(0, 0);
      lcgMain.Name = "lcgMain";
      lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      lcgMain.Size = new System.Drawing.Size(450, 387);
      lcgMain.Text = "lcgMain";
      lcgMain.TextVisible = false;
      // 
      // tcgTabs
      // 
      tcgTabs.CustomizationFormText = "tcgTabs";
      tcgTabs.Location = new System.Drawing.Point(0, 0);
      tcgTabs.Name = "tcgTabs";
      tcgTabs.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 8, 8);
      tcgTabs.SelectedTabPage = lcgGeneralPage;
      tcgTabs.SelectedTabPageIndex = 0;
      tcgTabs.Size = new System.Drawing.Size(450, 387);
      tcgTabs.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      tcgTabs.TabPages.AddRange(new BaseLayoutItem[] { lcgGeneralPage, lcgOptionsPage });
      tcgTabs.Text = "tcgTabs";
      // 
      // lcgGeneralPage
      // 
      lcgGeneralPage.CustomizationFormText = "General";
      lcgGeneralPage.Items.AddRange(new BaseLayoutItem[] { lciName, lciIndexType, lcgDescription, lcgColumns });
      lcgGeneralPage.Location = new System.Drawing.Point(0, 0);
      lcgGeneralPage.Name = "lcgGeneralPage";
      lcgGeneralPage.OptionsItemText.TextAlignMode = TextAlignModeGroup.AlignLocal;
      lcgGeneralPage.Size = new System.Drawing.Size(432, 338);
      lcgGeneralPage.Text = "General";
      // 
      // lciName
      // 
      lciName.Control = edName;
      lciName.CustomizationFormText = "&Name:";
      lciName.Location = new System.Drawing.Point(0, 0);
      lciName.Name = "lciName";
      lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      lciName.Size = new System.Drawing.Size(216, 20);
      lciName.Text = "&Name:";
      lciName.TextSize = new System.Drawing.Size(59, 13);
      // 
      // lciIndexType
      // 
      lciIndexType.Control = edIndexType;
      lciIndexType.CustomizationFormText = "Type:";
      lciIndexType.Location = new System.Drawing.Point(0, 20);
      lciIndexType.Name = "lciIndexType";
      lciIndexType.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
      lciIndexType.Size = new System.Drawing.Size(216, 28);
      lciIndexType.Text = "Index T&ype:";
      lciIndexType.TextSize = new System.Drawing.Size(59, 13);
      // 
      // lcgDescription
      // 
      lcgDescription.CustomizationFormText = "lcgDescription";
      lcgDescription.GroupBordersVisible = false;
      lcgDescription.Items.AddRange(new BaseLayoutItem[] { lciDescription });
      lcgDescription.Location = new System.Drawing.Point(216, 0);
      lcgDescription.Name = "lcgDescription";
      lcgDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      lcgDescription.Size = new System.Drawing.Size(216, 48);
      lcgDescription.Text = "lcgDescription";
      lcgDescription.TextVisible = false;
      // 
      // lciDescription
      // 
      lciDescription.Control = edDescription;
      lciDescription.CustomizationFormText = "&Description:";
      lciDescription.Location = new System.Drawing.Point(0, 0);
      lciDescription.Name = "lciDescription";
      lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 0, 0, 0);
      lciDescription.Size = new System.Drawing.Size(216, 48);
      lciDescription.Text = "Descri&ption:";
      lciDescription.TextSize = new System.Drawing.Size(57, 13);
      // 
      // lcgColumns
      // 
      lcgColumns.CustomizationFormText = "lcgColumns";
      lcgColumns.GroupBordersVisible = false;
      lcgColumns.Items.AddRange(new BaseLayoutItem[] { lciColumns });
      lcgColumns.Location = new System.Drawing.Point(0, 48);
      lcgColumns.Name = "lcgColumns";
      lcgColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      lcgColumns.Size = new System.Drawing.Size(432, 290);
      lcgColumns.Text = "lcgColumns";
      lcgColumns.TextVisible = false;
      // 
      // lciColumns
      // 
      lciColumns.Control = columnsView;
      lciColumns.CustomizationFormText = "Index &columns:";
      lciColumns.Location = new System.Drawing.Point(0, 0);
      lciColumns.Name = "lciColumns";
      lciColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 12, 0);
      lciColumns.Size = new System.Drawing.Size(432, 290);
      lciColumns.Text = "Index &columns:";
      lciColumns.TextLocation = DevExpress.Utils.Locations.Top;
      lciColumns.TextSize = new System.Drawing.Size(73, 13);
      // 
      // lcgOptionsPage
      // 
      lcgOptionsPage.CustomizationFormText = "Options";
      lcgOptionsPage.Items.AddRange(new BaseLayoutItem[] { lciOptions });
      lcgOptionsPage.Location = new System.Drawing.Point(0, 0);
      lcgOptionsPage.Name = "lcgOptionsPage";
      lcgOptionsPage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      lcgOptionsPage.Size = new System.Drawing.Size(432, 338);
      lcgOptionsPage.Text = "Options";
      // 
      // lciOptions
      // 
      lciOptions.Control = optionsView;
      lciOptions.CustomizationFormText = "lciOptions";
      lciOptions.Location = new System.Drawing.Point(0, 0);
      lciOptions.Name = "lciOptions";
      lciOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      lciOptions.Size = new System.Drawing.Size(432, 338);
      lciOptions.Text = "lciOptions";
      lciOptions.TextSize = new System.Drawing.Size(0, 0);
      lciOptions.TextToControlDistance = 0;
      lciOptions.TextVisible = false;
      // 
      // SqlPrimaryXmlIndexView
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(lcMain);
      Margin = new Padding(0);
      Name = "SqlPrimaryXmlIndexView";
      Size = new System.Drawing.Size(450, 387);
      ((ISupportInitialize)lcMain).EndInit();
      lcMain.ResumeLayout(false);
      ((ISupportInitialize)edDescription.Properties).EndInit();
      ((ISupportInitialize)edDescription).EndInit();
      ((ISupportInitialize)edIndexType.Properties).EndInit();
      ((ISupportInitialize)edIndexType).EndInit();
      ((ISupportInitialize)edName.Properties).EndInit();
      ((ISupportInitialize)edName).EndInit();
      ((ISupportInitialize)lcgMain).EndInit();
      ((ISupportInitialize)tcgTabs).EndInit();
      ((ISupportInitialize)lcgGeneralPage).EndInit();
      ((ISupportInitialize)lciName).EndInit();
      ((ISupportInitialize)lciIndexType).EndInit();
      ((ISupportInitialize)lcgDescription).EndInit();
      ((ISupportInitialize)lciDescription).EndInit();
      ((ISupportInitialize)lcgColumns).EndInit();
      ((ISupportInitialize)lciColumns).EndInit();
      ((ISupportInitialize)lcgOptionsPage).EndInit();
      ((ISupportInitialize)lciOptions).EndInit();
      ResumeLayout(false);
    }

    /// <summary>
    /// Each layout item and group takes its caption from SqlObjectEditorsRes, which overrides the
    /// text set in InitializeComponent.
    /// </summary>
    private void InitializeLocalization()
    {
      lcMain.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lcMain_Text;
      lcgMain.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lcgMain_Text;
      tcgTabs.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_tcgTabs_Text;
      lcgOptionsPage.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lcgOptionsPage_Text;
      lciOptions.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lciOptions_Text;
      lcgGeneralPage.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lcgGeneralPage_Text;
      lciName.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lciName_Text;
      lciIndexType.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lciIndexType_Text;
      lcgDescription.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lcgDescription_Text;
      lciDescription.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lciDescription_Text;
      lcgColumns.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lcgColumns_Text;
      lciColumns.Text = SqlObjectEditorsRes.SqlPrimaryXmlIndexView_lciColumns_Text;
    }

    #endregion
  }
}
