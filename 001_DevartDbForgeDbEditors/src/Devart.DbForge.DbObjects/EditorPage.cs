/*
 * Base user control for one page of a database-object editor. LoadToControls fills the page from a
 * DbObject. While it runs, a nesting counter keeps Loading true, and LoadToControlsInternal stores
 * the object and resolves a name converter from its provider's service container. UpdateControls
 * moves State to Actual unless the page is Invalid. Document and Modified come from the
 * DbObjectEditor assigned through Editor, and are null or false while none is set. The help
 * context is built on first read, and Activate refreshes its first keyword.
 */
using System;
using System.Xml;

using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
  public class EditorPage : DevExpress.XtraEditors.XtraUserControl, IEditorPage, IDocumentViewControl, IHelpContextProvider, ITextEditSupport, IOutlineSupport
  {
    protected EditorPage(): base()
    {
      Font = Devart.Shell.VisualStyleConstants.FontUI;
      AutoScroll = true;

      // Pages start NotLoaded; a successful UpdateControls later marks them Actual.
      State = PageState.NotLoaded;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    public event EventHandler DbObjectChanged;

    /// <summary>
    /// Depth of nested BeginLoading calls, so two Begins and one End still report Loading.
    /// </summary>
    private int loadingCount;

    private DbObjectEditor editor;

    public PageState State { get; set; }
    public bool Loading { get { return loadingCount > 0; } }
    public virtual string Id { get { throw new NotImplementedException(); } }
    public virtual bool CanSelectObjects { get { return false; } }
    private IHelpContext helpContext;
    public string HelpKeyword { get; set; }
    public virtual object SelectedObject { get { return null; } }
    internal virtual ITextEditor TextEditor { get { return null; } }

    public DbObjectEditor Editor {
      get { return this.editor; }
      set { this.SetEditor(value); }
    }

    /// <summary>
    /// Yields an outline only when TextEditor is an ICodeEditor whose Source implements IOutline;
    /// the base TextEditor is null, so base pages return null.
    /// </summary>
    public virtual IOutline Outline {
      get {
        var codeControl = TextEditor as ICodeEditor;
        return (codeControl != null ? codeControl.Source : null) as IOutline;
      }
    }

    public IIocContainer IocContainer { get; set; }
    protected DbObject LocalObject { get; private set; }
    protected ISchemaObjectNameConverter NameConverter { get; private set; }

    #region Core
    public void BeginLoading()
    {
      loadingCount++;
    }

    /// <summary>
    /// Clamped at zero, so an extra EndLoading leaves the counter at zero rather than negative.
    /// </summary>
    public void EndLoading()
    {
      if (loadingCount > 0)
        loadingCount--;
    }

    /// <summary>
    /// The argument must be a DbObject or the cast throws; finally keeps the counter balanced even
    /// if a subclass throws while loading.
    /// </summary>
    public void LoadToControls(IDbObject localObject)
    {
      BeginLoading();
      try {
        this.LoadToControlsInternal((DbObject)localObject);
      }
      finally {
        EndLoading();
      }
    }

    public virtual void SelectSubObject(IDbObject dbObject)
    {
    }
    #endregion

    #region Protected functions
    /// <summary>
    /// Overrides should call this first so LocalObject and NameConverter are set before use; a null
    /// ConnectionSupport makes the resolve line throw.
    /// </summary>
    protected virtual void LoadToControlsInternal(DbObject localObject)
    {
      this.LocalObject = localObject;
      this.NameConverter = ServiceManager.GetContainer(LocalObject.ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>(new object[0]);
    }

    public virtual void BeforeApplyChanges()
    {
    }

    public virtual void AfterApplyChanges()
    {
    }

    /// <summary>
    /// Overrides should call base so Invalid pages are rejected and State becomes Actual.
    /// </summary>
    public virtual void UpdateControls()
    {
      if (State == PageState.Invalid)
        throw new InvalidOperationException("Invalid page cannot be updated");
      State = PageState.Actual;
    }

    public virtual void SaveControlsState()
    {
    }

    /// <summary>
    /// Replaces only the first keyword, so help follows the current HelpKeyword; nothing happens
    /// until HelpContext has created the context with its one keyword.
    /// </summary>
    public virtual void Activate()
    {
      if ((helpContext != null))
        helpContext.Keywords[0] = new HelpKeyword(HelpKeyword, HelpKeywordUsage.Keyword);
    }

    protected DbObject GetDbObject()
    {
      return this.Editor.GetDbObject();
    }
    #endregion

    #region Protected helpers
    protected void OnDbObjectChanged()
    {
      if (DbObjectChanged != null)
        DbObjectChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// The object argument is ignored; both overloads raise DbObjectChanged with empty args.
    /// </summary>
    protected void OnDbObjectChanged(IDbObject dbObject)
    {
      OnDbObjectChanged();
    }

    protected virtual void SetEditor(DbObjectEditor editor)
    {
      this.editor = editor;
    }
    #endregion

    #region IDocumentViewControl
    public event EventHandler Changed;

    /// <summary>
    /// Null when no editor is attached; the setter accepts only null and throws for any other
    /// value.
    /// </summary>
    public IDocument Document {
      get {
        return Editor != null ? Editor.Document : null;
      }
      set {
        if (value != null)
          throw new NotImplementedException();
      }
    }

    public bool HasDataToSerialize { get { return false; } }

    public void LoadFromXml(XmlReader reader)
    {
      throw new NotImplementedException();
    }

    public void SaveToXml(XmlWriter writer, bool saveCopy = false)
    {
      throw new NotImplementedException();
    }

    public bool Modified
    {
      get
      {
        return Editor != null && Editor.Modified;
      }
      set
      {
        throw new NotImplementedException();
      }
    }
    #endregion

    #region IHelpContextProvider
    /// <summary>
    /// Built once on first read; if the Help service is null, it stays null and creation is retried
    /// on the next read.
    /// </summary>
    public IHelpContext HelpContext {
      get {
        if (helpContext == null) {
          var helpService = ServiceManager.Help;
          if (helpService != null) {
            helpContext = helpService.CreateEmptyHelpContext();
            helpContext.Keywords.Add(new HelpKeyword(HelpKeyword, HelpKeywordUsage.Keyword));
          }

          var _ = TextEditor;
        }

        return helpContext;
      }
    }
    #endregion

    #region ITextEditSupport
    ITextEditor ITextEditSupport.Editor {
      get {
        return TextEditor;
      }
    }
    #endregion

    private void ChangedCore()
    {
      if (Changed != null)
        Changed(this, EventArgs.Empty);
    }

    /// <summary>
    /// Explicit implementation forwarding to the control's own Visible property.
    /// </summary>
    bool IEditorPage.Visible
    {
      get
      {
        return base.Visible;
      }
      set
      {
        base.Visible = value;
      }
    }
  }
}
