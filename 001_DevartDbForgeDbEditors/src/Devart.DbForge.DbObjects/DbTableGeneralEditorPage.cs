/*
 * Debounces column selection changes on a table editor's General page. Through the shell event
 * service it listens, on the UI thread, for a change of the selected column view model and for the
 * new-item row being selected. Each event restarts a 200 ms timer and records the pending view
 * model, which is null for the new-item row. When the timer fires while scMain is expanded, the
 * virtual OnTimerTick runs; its base version only stops the timer, so derived pages can act once
 * on the last PendingViewModel.
 */
using System;
using System.Windows.Forms;
using Devart.DbForge.DbObjects;
using System.ComponentModel;

using Devart.Shell;
using System.Runtime.CompilerServices;
using Devart.DbForge.DbObjectModels;

namespace Devart.DbForge.DbObjects
{
  public class DbTableGeneralEditorPage : MvvmEditorPage
  {
    private Timer _timer;
    private IContainer components;
    private DbObjectViewModel _pendingViewModel;

    #region Constructors
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DbTableGeneralEditorPage()
    {
      InitializeComponent();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      _timer.Stop();
    }
    #endregion

    public override string Id
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return "General";
      }
    }

    protected DbObjectViewModel PendingViewModel
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return _pendingViewModel; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      private set { _pendingViewModel = value; }
    }

    protected DbTable LocalTable
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return ((DbTable)LocalObject); }
    }

    #region Event handlers
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void SubscribeEvents(bool subscribe)
    {
      base.SubscribeEvents(subscribe);
      // Without an event service the page never receives selection changes, and the timer is never
      // started.
      if (ServiceManager.Events == null)
        return;

      if (subscribe)
      {
        ServiceManager.Events.GetEvent<DbObjectEditorSelectedColumnViewModelChanged>().Subscribe(OnSelectedItemModelChanged, ThreadOption.UserInterface, false, DefaultEventFilter);
        ServiceManager.Events.GetEvent<DbObjectEditorColumnNewItemSelected>().Subscribe(OnNewItemSelected, ThreadOption.UserInterface, false, DefaultEventFilter);
      }
      else
      {
        ServiceManager.Events.GetEvent<DbObjectEditorSelectedColumnViewModelChanged>().Unsubscribe(OnSelectedItemModelChanged);
        ServiceManager.Events.GetEvent<DbObjectEditorColumnNewItemSelected>().Unsubscribe(OnNewItemSelected);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnTimerTick()
    {
      // Stopping here gives one tick per burst of changes.
      _timer.Stop();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnSelectedItemModelChanged(DbColumnViewModel viewModel)
    {
      // Stop then Start restarts the 200 ms interval. With three changes 50 ms apart, the timer
      // fires only once, 200 ms after the last.
      _timer.Stop();
      _timer.Start();
      PendingViewModel = viewModel;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnNewItemSelected(DbObjectViewModel viewModel)
    {
      _timer.Stop();
      // Null marks that the new-item row is selected rather than a column view model.
      PendingViewModel = null;
      _timer.Start();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Timer_Tick(object sender, EventArgs e)
    {
      // Returns without stopping the timer, so it keeps ticking every 200 ms until scMain is
      // expanded, and then OnTimerTick runs.
      if (scMain.Collapsed)
        return;
      OnTimerTick();
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._timer = new System.Windows.Forms.Timer(this.components);
      this.scrMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
      this.scMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // _timer
      // 
      this._timer.Interval = 200;
      this._timer.Tick += new System.EventHandler(this.Timer_Tick);
      // 
      // DbTableGeneralEditorPage
      // 
      this.Name = "DbTableGeneralEditorPage";
      this.scrMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
      this.scMain.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
