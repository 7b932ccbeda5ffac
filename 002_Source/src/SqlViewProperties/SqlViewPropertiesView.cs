/*
 * Presents a view's four options as check boxes, each bound two-way to a ViewPropertiesViewModel.
 * The constructor builds the controls and then overwrites their captions with localized text, so
 * LocalizeComponents must run after InitializeComponent. GetViewModel's cast relies on
 * CreateViewModelInstance producing a ViewPropertiesViewModel.
 */
using System;
using System.Windows.Forms;
using Devart.DbForge.DbObjects;
using Devart.Shell.Common;
using SqlViewModels;

namespace SqlViewProperties
{
  internal partial class SqlViewPropertiesView : DbObjectView
  {
    public SqlViewPropertiesView()
    {
      InitializeComponent();
      LocalizeComponents();
    }
    private ViewPropertiesViewModel GetViewModel()
    {
      return (ViewPropertiesViewModel) base.ViewModel;
    }
    protected override DbObjectViewModel CreateViewModelInstance()
    {
      return new ViewPropertiesViewModel();
    }
    protected override void InitializeBinding()
    {
      base.InitializeBinding();
      // OnPropertyChanged pushes each toggle into the view model at once, rather than when the
      // check box loses focus.
      BindingHelper.Bind(this.chkWithCheckOption, "Checked", GetViewModel(), "IsCheckOptionValue", DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind(this.chkEncryption, "Checked", GetViewModel(), "IsEncryptionValue", DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind(this.chkSchemaBinding, "Checked", GetViewModel(), "IsSchemaBindingValue", DataSourceUpdateMode.OnPropertyChanged);
      BindingHelper.Bind(this.chkViewMetadata, "Checked", GetViewModel(), "IsViewMetadataValue", DataSourceUpdateMode.OnPropertyChanged);
    }
    public override void ValidateInput()
    {
      base.ValidateInput();
      // ValidateSchemaBinding raises a MessageException whenever the view model reports indexes;
      // chkSchemaBinding is passed as the control that check belongs to.
      ValidateInput(new Action(ValidateSchemaBinding), this.chkSchemaBinding);
    }
    protected override void Dispose(bool disposing)
    {
      // The designer sets components to null, so it is disposed only if something has assigned it.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
