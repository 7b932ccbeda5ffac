/*
 * Edits a trigger's body in a code editor that the page creates on the first load and docks into
 * the first panel of the main split container. On the first load the editor also gets a language
 * source, set once, that parses the text as a trigger and carries the object's quote setting,
 * owning database and the document's error provider; every load then copies the trigger body into
 * it. Edits write the trimmed text back to the local trigger, may rename it from what the language
 * service parses, and raise the object-changed notification. Applying rejects a blank body, and
 * clipboard, command, search and status-bar requests are passed on to the code editor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.LanguageService;

using Devart.DbForge.DeclarationRepository;
using Devart.DbForge.Utils;

using Devart.DbForge.Options;

using Devart.DbForge.UI.Interfaces;
using compLangSvc;
using System.Runtime.CompilerServices;

namespace Devart.DbForge.DbObjects
{
  /// <summary>
  /// CodeEditor stays null until the first LoadToControlsInternal call, so the members that pass
  /// requests to it depend on that load having run.
  /// </summary>
  public class DbTriggerGeneralEditorPage : MvvmGeneralEditorPage, ICommandTarget, IClipboardUser, ITextSearchProvider, IStatusBarUser
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DbTriggerGeneralEditorPage()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private DbTrigger GetLocalDbTrigger()
    {
      return (DbTrigger) this.LocalObject;
    }

    /// <summary>
    /// Gives null if the created editor does not implement ITextEditor.
    /// </summary>
    internal override ITextEditor TextEditor
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.CodeEditor as ITextEditor; }
    }

    protected Control CodeEditor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.codeEditor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      private set
      {
        this.codeEditor = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void LoadToControlsInternal(DbObject dbObject)
    {
      base.LoadToControlsInternal(dbObject);
      // The editor is created only on the first load, so later loads reuse the same control and
      // its single TextChanged subscription instead of adding another editor to the panel.
      if (this.CodeEditor == null)
      {
        this.CodeEditor = (Control) ServiceManager.TextEditors.CreateEditor(TextEditorType.CodeEditor);
        // The handler is attached before any text is set, so it relies on the Loading flag to
        // ignore the text assigned during load.
        this.CodeEditor.TextChanged += new EventHandler(this.OnCodeEditorTextChanged);
        this.CodeEditor.Dock = DockStyle.Fill;
        this.scMain.Panel1.Controls.Add(this.CodeEditor);
      }

      ICodeEditor codeTextEditor = (ICodeEditor) this.CodeEditor;
      // The source is set up only once; later reloads only replace the text and keep the parser
      // and completion setup.
      if (codeTextEditor.Source == null)
      {
        ILanguageService langService = this.IocContainer.ResolveDbLanguage();

        codeTextEditor.SetProperty("AllowSplit", false);
        codeTextEditor.Source = langService.CreateSource();
        codeTextEditor.Source.Moniker = this.Editor.Document.Moniker;

        // The source from the language service is used as IDbSource, and the trigger parse rule
        // makes it read the text as a trigger definition.
        IDbSource dbCodeSource = codeTextEditor.Source as IDbSource;
        dbCodeSource.StartParseRule = StartParseRule.Trigger;
        dbCodeSource.ContextObject = dbObject;

        // The quote setting is copied only when the object provides one; otherwise the script
        // state keeps its own value.
        IAnsiQuotesSettingProvider ansiQuotesSettingProvider = dbObject as IAnsiQuotesSettingProvider;
        if (ansiQuotesSettingProvider != null)
          dbCodeSource.ScriptState.AnsiQuotes = ansiQuotesSettingProvider.AnsiQuotes;
        dbCodeSource.ScriptState.Database = dbObject.Owner;
        dbCodeSource.ErrorProvider = this.Editor.Document as IErrorProvider;

        // Completion helpers are attached for this editor and document; the resolved helper object
        // is not kept in a field.
        this.IocContainer.Resolve<ISqlCompleteWindowMultiHostHelper>(codeTextEditor, this.Editor.Document)
          .CreateAdapterHelpers(null);
      }

      codeTextEditor.Text = ((DbTrigger) this.LocalObject).Body;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BeforeApplyChanges()
    {
      base.BeforeApplyChanges();
      // A body of only spaces or line breaks counts as empty. Focus moves to the editor before the
      // exception so the user lands on the field to fix.
      if (string.IsNullOrWhiteSpace(((DbTrigger) this.LocalObject).Body))
      {
        this.CodeEditor.Focus();
        throw new MessageException(DbErrorsRes.EmptyBody);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnCodeEditorTextChanged(object sender, EventArgs e)
    {
      // Text set while the page is loading is not treated as a user edit.
      if (this.Loading)
        return;

      // Trimming means an edit that only adds surrounding whitespace, e.g. "  CREATE TRIGGER
      // ...\n" over a stored "CREATE TRIGGER ...", compares equal below and changes nothing.
      string bodyText = this.TextEditor.Text.Trim();

      // Case-sensitive comparison, so changing only letter case still counts as an edit.
      if (string.Compare(((DbTrigger) this.LocalObject).Body, bodyText, false) != 0)
      {
        ((DbTrigger) this.LocalObject).Body = bodyText;
        // The trigger takes the name its text gives it, as the T-SQL tab reads it.
        DbObjectsInfo info = new DbObjectsInfo { ConnectionSupport = this.LocalObject.ConnectionSupport, Owner = this.LocalObject.Owner };
        this.IocContainer.ResolveDbLanguage().GetDatabaseObjects(new System.IO.StringReader(bodyText), info);
        // The name changes only if parsing found no syntax errors and found an object of this
        // type; with several matches the first one wins, and otherwise the old name stays.
        if (!info.HasSyntaxErrors && info.DbObjects.ContainsKey(this.LocalObject.ObjectType))
          this.LocalObject.Name = info.DbObjects[this.LocalObject.ObjectType][0].Name;
        // Raised after both the body and the name are updated, so listeners see the final state.
        this.OnDbObjectChanged();
      }
    }

    #region ICommandTarget Members
    /// <summary>
    /// True only while the code editor is the active control; the cast expects the editor to
    /// implement IClipboardUser.
    /// </summary>
    public bool CanCopy
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return this.ActiveControl == this.CodeEditor && ((IClipboardUser) this.CodeEditor).CanCopy; }
    }

    /// <summary>
    /// Passes the call on without a focus check; CanCopy is the gate callers check first.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Copy()
    {
      ((IClipboardUser) this.CodeEditor).Copy();
    }

    public bool CanPaste
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return this.ActiveControl == this.CodeEditor && ((IClipboardUser) this.CodeEditor).CanPaste; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Paste()
    {
      ((IClipboardUser) this.CodeEditor).Paste();
    }

    public bool CanCut
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return this.ActiveControl == this.CodeEditor && ((IClipboardUser) this.CodeEditor).CanCut; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Cut()
    {
      ((IClipboardUser) this.CodeEditor).Cut();
    }

    /// <summary>
    /// "TextEditor" only while the code editor has focus, otherwise an empty context.
    /// </summary>
    public string ShortcutContext
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (!this.CodeEditor.Focused)
          return string.Empty;

        return "TextEditor";
      }
    }

    /// <summary>
    /// Nothing is registered here; commands reach the editor through UpdateCommand and
    /// InvokeCommand.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke,
      CommandHandler update)
    {
    }

    /// <summary>
    /// Passed on only when the editor is a command target and has focus; otherwise Unsupported.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CommandStatus UpdateCommand(ICommand command, object instance)
    {
      if (this.CodeEditor is ICommandTarget && this.CodeEditor.Focused)
        return ((ICommandTarget) this.CodeEditor).UpdateCommand(command, instance);

      return CommandStatus.Unsupported;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CommandStatus InvokeCommand(ICommand command, object instance)
    {
      if (this.CodeEditor is ICommandTarget && this.CodeEditor.Focused)
        return ((ICommandTarget) this.CodeEditor).InvokeCommand(command, instance);

      return CommandStatus.Unsupported;
    }

    #endregion ICommandTarget Members

    #region TextSearchProvider Members
    /// <summary>
    /// Zero when the editor is not a search provider.
    /// </summary>
    public int ItemCount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (this.SearchTarget == null)
            return 0;
        return this.SearchTarget.ItemCount;
      }
    }

    public ITextSearchProvider NextTarget
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return null; }
    }

    public virtual ITextSearchProvider SearchTarget
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return this.CodeEditor as ITextSearchProvider; }
    }

    #endregion

    #region Members: IStatusBarUser

    /// <summary>
    /// Always reports true; assigned values are ignored.
    /// </summary>
    public virtual bool UseStatusBar
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return true; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SetInfo()
    {
      // Uses the editor's own status info when it provides one, else asks the owning editor to
      // reset the bar; the cast expects Editor to be a DbTriggerEditor.
      if (this.CodeEditor is IStatusBarUser statusBar)
        statusBar.SetInfo();
      else
        ((DbTriggerEditor) this.Editor).ResetStatusBar();
    }

    #endregion

    /// <summary>
    /// Backing field for CodeEditor, null until the first load.
    /// </summary>
    private Control codeEditor;
  }
}
