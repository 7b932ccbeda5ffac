/*
 * Shows a database object's name and owner in a text box and a database combo box, and copies the
 * user's edits back into the local object. Loading fills the controls from the object. Name
 * editing is allowed for new or renamable objects, and the owner can be chosen only for objects
 * not yet created. Edits made while loading, or in a disabled control, are ignored; other edits
 * update the object and raise the change notification. An empty name stops an apply, and after an
 * apply the controls are refreshed and the owner is locked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Devart.Shell.Controls;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
  public partial class GeneralEditorPage : EditorPage
  {
    private IDisposable styleServiceSubscription;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public GeneralEditorPage()
    {
      InitializeComponent();
      InitializeLocalization();
      // The first delegate hooks the style handler once the service exists, and the second removes
      // it; the returned subscription is kept so Dispose can end it.
      styleServiceSubscription = ServiceManager.DoWhenServiceCreated<IVisualStyleService>(
        service => service.StyleChanged += VisualStyleService_StyleChanged,
        service => service.StyleChanged -= VisualStyleService_StyleChanged);
      SetupVisualStyles();
      // The owner list comes from the virtual GetDatabaseNames, so subclasses can change the
      // choices.
      cbOwner.ObjectsGetter = GetDatabaseNames;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      if (disposing)
      {
        // Ending the subscription stops style changes from reaching a disposed page.
        ObjectExtensions.TryDispose(styleServiceSubscription);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void VisualStyleService_StyleChanged(object sender, EventArgs e)
    {
      SetupVisualStyles();
    }

    public override string Id
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return "General"; }
    }

    public override bool CanSelectObjects
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return true; }
    }

    public override object SelectedObject
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return null; }
    }

    protected virtual string CollapsedGeneralText
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return this.LocalObject.FullName; }
    }

    protected virtual string OwnerName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return this.LocalObject.Owner; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { this.LocalObject.Owner = value; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void LoadToControlsInternal(DbObject localObject)
    {
      base.LoadToControlsInternal(localObject);
      this.edName.Text = NameConverter.Validate(localObject.Name, ValidateOptions.AllowAnyName | ValidateOptions.SuppressNormalizing);
      // A new object can always be named; an existing one only if the overridable CanRenameObject
      // allows it.
      this.edName.Enabled = localObject.IsNotCreated || this.CanRenameObject();
      this.cbOwner.Enabled = localObject.IsNotCreated;
      // A stale list that lacks the current owner is cleared before the value is set, but only
      // once the combo has been filled.
      if (!this.cbOwner.Properties.Items.Contains(this.OwnerName) && this.cbOwner.Initialized)
        this.cbOwner.Clear();
      this.cbOwner.SetValue(this.OwnerName);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BeforeApplyChanges()
    {
      this.edName.SelectionLength = 0;
      base.BeforeApplyChanges();
      // Only an exactly empty name is rejected; focus moves to the name box so the user lands on
      // the field named in the message.
      if (LocalObject.Name == string.Empty)
      {
        edName.Focus();
        throw new MessageException(DbErrorsRes.DbObjectEditor_EmptyName);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void AfterApplyChanges()
    {
      base.AfterApplyChanges();
      this.edName.Text = NameConverter.Validate(LocalObject.Name, ValidateOptions.AllowAnyName | ValidateOptions.SuppressNormalizing);
      this.edName.Enabled = LocalObject.CanRename;
      // Once applied, the object exists, so the owner is fixed from then on.
      this.cbOwner.Enabled = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual bool CanRenameObject()
    {
      return this.LocalObject.CanRename;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void SetupVisualStyles()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeLocalization()
    {
      this.lbOwner.Text = Devart.DbForge.DbEditorsRes.GeneralEditorPage_lbOwner_Text;
      this.lbName.Text = Devart.DbForge.DbEditorsRes.GeneralEditorPage_lbName_Text;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual ICollection GetDatabaseNames(bool force)
    {
      // The force flag is passed through unchanged, so the combo decides when to bypass any cached
      // list.
      return (this.LocalObject.ConnectionSupport.GetDatabaseNames(force));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      this.ActiveControl = this.edName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnResizeForm(object sender, EventArgs e)
    {
      this.OnResize(EventArgs.Empty);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void edName_TextChanged(object sender, EventArgs e)
    {
      OnNameChanged();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void OnNameChanged()
    {
      // The change notification fires only when ChangeName actually wrote a new name.
      if (ChangeName())
        OnDbObjectChanged();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual bool ChangeName()
    {
      // This guard keeps the text set during loading from being written back as a user edit.
      if (this.Loading || !this.edName.Enabled)
        return false;
      // The typed text is normalized before it is stored, so the object can hold a different form
      // than the box shows.
      this.LocalObject.Name = NameConverter.NormalizeObjectName(this.edName.Text);
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbOwner_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A negative index means nothing is selected; the other checks skip events raised by loading
      // or by a locked combo.
      if (this.cbOwner.SelectedIndex < 0 || this.Loading || !this.cbOwner.Enabled)
        return;
      this.OwnerName = this.cbOwner.Text;
      this.OnDbObjectChanged();
    }
  }
}
