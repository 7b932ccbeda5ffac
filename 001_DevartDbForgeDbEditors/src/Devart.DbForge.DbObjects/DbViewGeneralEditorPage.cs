/*
 * Edits a view's SQL query in a code editor that takes the place of a designer TextEdit
 * placeholder when the page is constructed. The first load attaches a language source configured
 * with the object's quote setting, owning database and error provider, plus completion helpers;
 * each load fills the editor with the view's SQL, formatted first when formatDllText is set. Each
 * edit writes the text into the local view, raises the object-changed notification and restarts a
 * 500 ms timer whose tick publishes DbViewSqlChangedEvent. The page also subscribes to that event
 * and, for events its filter lets through, copies the view's SQL back into the editor. Clipboard,
 * command, search and status-bar requests go to the editor, with fallbacks when it lacks an
 * interface or focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.Documents;
using Devart.Shell.LanguageService;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Devart.DbForge.UI.Interfaces;
using compLangSvc;

using Devart.DbForge.DeclarationRepository;
using Devart.DbForge.Options;
using Devart.DbForge.Utils;

namespace Devart.DbForge.DbObjects
{
  /// <summary>
  /// ICodeComplitionSupport lets the host switch completion helpers on and off through ChangeState.
  /// </summary>
  public class DbViewGeneralEditorPage : MvvmGeneralEditorPage, ICommandTarget, IStatusBarUser, ITextSearchProvider,
    IClipboardUser, ICodeComplitionSupport
  {
    /// <summary>
    /// Placeholder created by InitializeComponent; at run time the code editor takes its place.
    /// </summary>
    protected TextEdit edQueryTextStub;
    /// <summary>
    /// The control actually shown for the query, normally the code editor that replaced the stub.
    /// </summary>
    protected Control edQueryText;
    protected LabelControl lbQueryText;
    private TableLayoutPanel tlpText;
    private PanelControl pnTextHost;
    /// <summary>
    /// Delays publishing the change event until edits pause for 500 ms.
    /// </summary>
    private Timer timer;
    private IContainer components;
    /// <summary>
    /// Created on the first load and released in Dispose; null before the first load.
    /// </summary>
    private ISqlCompleteWindowMultiHostHelper multiHostHelper;
    /// <summary>
    /// The query editor as ICodeEditor, refreshed on every load; its own Source member is the
    /// language source.
    /// </summary>
    private ICodeEditor Source;
    /// <summary>
    /// When true, loading formats the view's SQL before showing it.
    /// </summary>
    protected bool formatDllText;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DbViewGeneralEditorPage()
    {
      this.InitializeComponent();
      this.SetResources();

      // edQueryText is assigned only inside this branch, so in the designer or without a
      // text-editor service it stays null.
      if (!this.DesignMode && ServiceManager.TextEditors != null)
      {
        // Substitute codeTextEdit stub by CodeTextEditor

        this.edQueryText = this.edQueryTextStub;
        ITextEditor queryTextEditor =
          (ITextEditor) ServiceManager.TextEditors.CreateEditor(TextEditorType.CodeEditor);
        queryTextEditor.SetProperty("AllowSplit", false);
        // edQueryText first points at the stub because SubstituteControl takes that field by ref
        // together with the new editor.
        MiscUtils.SubstituteControl(queryTextEditor, ref this.edQueryText, true);

        // The handler is attached to the new editor, not to the stub.
        queryTextEditor.TextChanged += this.OnTextChanged;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      // Completion helpers and the editor behind Source are released before base disposal and the
      // fields cleared so nothing uses them afterwards.
      this.multiHostHelper?.Dispose();
      this.multiHostHelper = null;

      ((IDisposable) this.Source)?.Dispose();
      this.Source = null;

      base.Dispose(disposing);
      // Stopping the timer keeps a pending tick from publishing for a disposed page.
      this.timer.Stop();
     }

    internal override ITextEditor TextEditor
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.edQueryText as ITextEditor; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private IClipboardUser GetClipboardUser()
    {
      // Clipboard actions apply only while the query editor is the active control; otherwise null.
      if (this.ActiveControl != this.edQueryText)
        return null;

      return this.edQueryText as IClipboardUser;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private IStatusBarUser GetStatusBarUser()
    {
      return this.edQueryText as IStatusBarUser;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private DbView GetLocalDbView()
    {
      return (DbView) this.LocalObject;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ICodeComplitionSupport.ChangeState()
    {
      // Toggles completion: hosted helpers are removed; otherwise helpers are created and the
      // language source is marked dirty.
      if (this.multiHostHelper != null && this.multiHostHelper.IsHosted)
        this.multiHostHelper.RemoveAdapterHelpers();
      else
      {
        this.multiHostHelper?.CreateAdapterHelpers(null);
        if (this.Source != null && this.Source.Source != null)
          this.Source.Source.IsDirty = true;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void LoadToControlsInternal(DbObject dbObject)
    {
      base.LoadToControlsInternal(dbObject);
      // Reassigned on every load; null if the query control is not an ICodeEditor.
      this.Source = this.edQueryText as ICodeEditor;

      var conn = dbObject.ConnectionSupport;

      ILanguageService langService = this.IocContainer.ResolveDbLanguage();
      IAnsiQuotesSettingProvider ansiProvider = dbObject as IAnsiQuotesSettingProvider;

      // Source, settings and completion helper are set up once; later loads only replace the text.
      if (this.Source.Source == null)
      {
        // Direct cast, so a source that is not IDbSource throws InvalidCastException here.
        IDbSource dbCodeSource = (IDbSource) langService.CreateSource();
        this.Source.Source = dbCodeSource;
        this.Source.Source.Moniker = this.Editor.Document.Moniker;
        if (ansiProvider != null)
          dbCodeSource.ScriptState.AnsiQuotes =
            ansiProvider.AnsiQuotes;

        dbCodeSource.ScriptState.Database = dbObject.Owner;
        dbCodeSource.ErrorProvider = this.Editor.Document as IErrorProvider;

        this.multiHostHelper = this.IocContainer.Resolve<ISqlCompleteWindowMultiHostHelper>(this.Source,
          this.Editor.Document);

        this.multiHostHelper.CreateAdapterHelpers(null);
      }

      // Formatter settings come from the container, with the object's quote setting overriding
      // them when it has one.
      if (this.formatDllText)
      {
        CodeFormatterSettings settings = new CodeFormatterSettings(this.IocContainer);
        if (ansiProvider != null)
          settings.AnsiQuotes = ansiProvider.AnsiQuotes;

        this.Source.Text = ((IDbLanguageService) langService).Formatter.FormatText(this.GetLocalDbView().Sql, null, settings);
      }
      else
      {
        this.Source.Text = this.GetLocalDbView().Sql;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BeforeApplyChanges()
    {
      base.BeforeApplyChanges();

      // Checks the editor's text, not the view's Sql; whitespace-only text is rejected and the
      // editor focused before the exception.
      if (string.IsNullOrEmpty(this.edQueryText.Text.Trim()))
      {
        this.edQueryText.Focus();
        throw new MessageException(DbErrorsRes.DbViewEditor_EmptyQuery);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnTextChanged(object sender, EventArgs args)
    {
      // Unlike trimming before storing, the text is compared and stored exactly as typed.
      string text = this.edQueryText.Text;

      // Case-sensitive comparison; edits during loading are ignored.
      if (this.Loading == false && string.Compare(this.GetLocalDbView().Sql, text, false) != 0)
      {
        this.GetLocalDbView().Sql = text;
        // Stop then Start restarts the 500 ms wait, so edits at 0, 300 and 600 ms give one tick at
        // about 1100 ms.
        this.timer.Stop();
        this.timer.Start();
        this.OnDbObjectChanged();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void SubscribeEvents(bool subscribe)
    {
      // Subscribing uses the page's default filter; passing false removes the handler.
      base.SubscribeEvents(subscribe);
      if (subscribe)
        ServiceManager.Events.GetEvent<DbViewSqlChangedEvent>()
          .Subscribe(this.dlt_DbViewQueryTextChanged, this.DefaultEventFilter);
      else
        ServiceManager.Events.GetEvent<DbViewSqlChangedEvent>().Unsubscribe(this.dlt_DbViewQueryTextChanged);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void dlt_DbViewQueryTextChanged(DbView view)
    {
      // The event's view argument is not used; the text is reloaded from this page's local view.
      this.TextEditor.Text = this.GetLocalDbView().Sql;
    }

    /// <summary>
    /// Expects the query control to be an ICodeEditor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetModified(bool modified)
    {
      ((ICodeEditor) this.edQueryText).Modified = modified;
    }

    #region IStatusBarUser Members

    public bool UseStatusBar
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        IStatusBarUser statusBar = this.GetStatusBarUser();
        // False when the editor is not a status-bar user.
        return statusBar != null ? statusBar.UseStatusBar : false;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        IStatusBarUser statusBar = this.GetStatusBarUser();
        if (statusBar != null)
          statusBar.UseStatusBar = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetInfo()
    {
      IStatusBarUser statusBar = this.GetStatusBarUser();
      if (statusBar != null)
        statusBar.SetInfo();

      // Without an editor status-bar user, or when it does not use the bar, the bar is cleared to
      // the Ready text.
      if (statusBar == null || !statusBar.UseStatusBar)
      {
        ServiceManager.StatusBar.Clear();
        ServiceManager.StatusBar.SetText(GlossaryRes.Ready);
      }
    }

    #endregion IStatusBarUser Members

    #region ICommandTarget Members

    /// <summary>
    /// "TextEditor" only while the query editor has focus, otherwise empty.
    /// </summary>
    public string ShortcutContext
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (!this.edQueryText.Focused)
          return string.Empty;

        return "TextEditor";
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke,
      CommandHandler update)
    {
    }

    /// <summary>
    /// Passed on only when the editor is a command target with focus; otherwise Unsupported.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CommandStatus UpdateCommand(ICommand command, object instance)
    {
      if (this.edQueryText is ICommandTarget && this.edQueryText.Focused)
        return ((ICommandTarget) this.edQueryText).UpdateCommand(command, instance);

      return CommandStatus.Unsupported;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CommandStatus InvokeCommand(ICommand command, object instance)
    {
      if (this.edQueryText is ICommandTarget && this.edQueryText.Focused)
        return ((ICommandTarget) this.edQueryText).InvokeCommand(command, instance);

      return CommandStatus.Unsupported;
    }

    /// <summary>
    /// Builds the layout: a two-row table with an auto-sized label row over a panel hosting the
    /// stub, and the 500 ms timer wired to OnTimerTick, all inside suspended layout.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.edQueryTextStub = new TextEdit();
      this.lbQueryText = new LabelControl();
      this.tlpText = new TableLayoutPanel();
      this.pnTextHost = new PanelControl();
      this.timer = new Timer();
      ((Control) this.scrMain).SuspendLayout();
      ((ISupportInitialize) this.scMain).BeginInit();
      ((Control) this.scMain).SuspendLayout();
      ((ISupportInitialize) this.edQueryTextStub).BeginInit();
      ((ISupportInitialize) this.edQueryTextStub.Properties).BeginInit();
      this.tlpText.SuspendLayout();
      ((ISupportInitialize) this.pnTextHost).BeginInit();
      ((Control) this.pnTextHost).SuspendLayout();
      this.SuspendLayout();
      // 
      // scrMain
      // 
      ((Control) this.scrMain).Margin = new Padding(0);
      ((Control) this.scrMain).Size = new Size(485, 420);
      // 
      // pnHeader
      // 
      this.pnHeader.Size = new Size(485, 64);
      // 
      // scMain
      // 
      ((Control) this.scMain.Panel1).Controls.Add(this.tlpText);
      ((Control) this.scMain).Size = new Size(485, 356);
      this.scMain.SplitterPosition = 243;
      // 
      // edQueryText
      // 
      ((Control) this.edQueryTextStub).Dock = DockStyle.Fill;
      ((Control) this.edQueryTextStub).Location = new Point(0, 0);
      ((Control) this.edQueryTextStub).Margin = new Padding(0);
      ((Control) this.edQueryTextStub).Name = "edQueryTextStub";
      ((Control) this.edQueryTextStub).Size = new Size(235, 20);
      ((Control) this.edQueryTextStub).TabIndex = 5;
      // 
      // lbQueryText
      // 
      this.lbQueryText.AutoSizeMode = LabelAutoSizeMode.Vertical;
      ((Control) this.lbQueryText).Dock = DockStyle.Fill;
      ((Control) this.lbQueryText).Location = new Point(8, 8);
      ((Control) this.lbQueryText).Margin = new Padding(8, 8, 0, 0);
      ((Control) this.lbQueryText).Name = "lbQueryText";
      ((Control) this.lbQueryText).Size = new Size(59, 13);
      ((Control) this.lbQueryText).TabIndex = 14;
      ((Control) this.lbQueryText).Text = "&Query Text:";
      // 
      // tlpText
      // 
      this.tlpText.AutoSize = true;
      this.tlpText.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.tlpText.ColumnCount = 1;
      this.tlpText.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tlpText.Controls.Add(this.lbQueryText, 0, 0);
      this.tlpText.Controls.Add(this.pnTextHost, 0, 1);
      this.tlpText.Dock = DockStyle.Fill;
      this.tlpText.Location = new Point(0, 0);
      this.tlpText.Margin = new Padding(0);
      this.tlpText.Name = "tlpText";
      this.tlpText.RowCount = 2;
      this.tlpText.RowStyles.Add(new RowStyle());
      this.tlpText.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
      this.tlpText.Size = new Size(243, 356);
      this.tlpText.TabIndex = 15;
      // 
      // pnTextHost
      // 
      this.pnTextHost.BorderStyle = BorderStyles.NoBorder;
      ((Control) this.pnTextHost).Controls.Add(this.edQueryTextStub);
      ((Control) this.pnTextHost).Dock = DockStyle.Fill;
      ((Control) this.pnTextHost).Location = new Point(8, 25); ((Control) this.pnTextHost).Margin = new Padding(8, 4, 0, 0);
      ((Control) this.pnTextHost).Name = "pnTextHost";
      ((Control) this.pnTextHost).Size = new Size(235, 331);
      ((Control) this.pnTextHost).TabIndex = 15;
      // 
      // timer
      // 
      this.timer.Interval = 500;
      this.timer.Tick += this.OnTimerTick;
      // 
      // DbViewGeneralEditorPage
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.Name = "DbViewGeneralEditorPage";
      ((Control) this.scrMain).ResumeLayout(false);
      ((ISupportInitialize) this.scMain).EndInit();
      ((Control) this.scMain).ResumeLayout(false);
      ((ISupportInitialize) this.edQueryTextStub.Properties).EndInit();
      ((ISupportInitialize) this.edQueryTextStub).EndInit();
      this.tlpText.ResumeLayout(false);
      this.tlpText.PerformLayout();
      ((ISupportInitialize) this.pnTextHost).EndInit();
      ((Control) this.pnTextHost).ResumeLayout(false);
      this.ResumeLayout(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetResources()
    {
      // Runs after InitializeComponent and replaces the designer label text with the resource
      // string.
      this.lbQueryText.Text = DbEditorsRes.DbViewGeneralEditorPage_lbQueryText_Text;
    }
    #endregion

    #region ITextSearchProvider Members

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

    /// <summary>
    /// Asks the editor for its own search target rather than using the editor itself; null if it is
    /// not a search provider.
    /// </summary>
    public ITextSearchProvider SearchTarget
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (this.edQueryText is ITextSearchProvider searchTextEditor)
          return searchTextEditor.SearchTarget;

        return null;
      }
    }

    #endregion ITextSearchProvider Members

    #region IClipboardUser Members

    public bool CanCopy
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        IClipboardUser clipboardUser = this.GetClipboardUser();
        if (clipboardUser == null)
          return false;

        return clipboardUser.CanCopy;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Copy()
    {
      // Relies on the caller checking CanCopy first, since GetClipboardUser returns null when the
      // editor is not active.
      this.GetClipboardUser().Copy();
    }

    public bool CanPaste
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        IClipboardUser clipboardUser = this.GetClipboardUser();
        if (clipboardUser == null)
          return false;

        return clipboardUser.CanPaste;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Paste()
    {
      this.GetClipboardUser().Paste();
    }

    public bool CanCut
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        IClipboardUser clipboardUser = this.GetClipboardUser();
        if (clipboardUser == null)
          return false;

        return clipboardUser.CanCut;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Cut()
    {
      this.GetClipboardUser().Cut();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTimerTick(object sender, EventArgs e)
    {
      // Stopped first so one pause in typing publishes only once.
      this.timer.Stop();

      // Published with this page as sender and its local view; OnTextChanged has already written
      // the text into it.
      ServiceManager.Events.GetEvent<DbViewSqlChangedEvent>().Publish(this, this.GetLocalDbView());
    }
#endregion IClipboardUser Members
  }
}
