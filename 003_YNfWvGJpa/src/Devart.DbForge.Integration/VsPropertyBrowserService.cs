/*
 * Connects the shell's property browser service to Visual Studio's selection tracking.
 * UpdateSelectionContainer resolves the given frame's ITrackSelection through the frame's COM
 * service provider. It pushes a SelectionContainer whose selectable objects are the selected
 * components passed by the SelectableListFilter handlers. It then raises SelectionChanged with the
 * same collection. Filtering and notification go through the instance registered as
 * ServiceManager.PropertyBrowser rather than `this`, so that instance's handlers are the ones that
 * run. UpdateSelectedObject only asks the UI shell to refresh the browser, and the remaining
 * members are no-ops or throw NotSupportedException.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Threading;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Devart.Shell.Common;
using IServiceProvider = System.IServiceProvider;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Devart.DbForge.Integration
{
public sealed class VsPropertyBrowserService : IVsPropertyBrowserService, IPropertyBrowserService, IService
{
  /// <summary>
  /// Property browser tool window found at construction. It is null when the found window is not a
  /// VsToolWindow, and the Window property returns it as is.
  /// </summary>
  private VsToolWindow m_window;
  /// <summary>
  /// Shell used by UpdateSelectedObject, which skips the refresh while this is null.
  /// </summary>
  private IVsUIShell m_uiShell;
  private BrowseObjectChangedEventHandler m_selectionChanged;
  private EventHandler<SelectableListFilterEventArgs> m_selectableListFilter;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public VsPropertyBrowserService()
  {
    this.m_window = ServiceManager.Windows.FindToolWindow(ShellToolWindows.PropertyBrowser) as VsToolWindow;
    // A null service leaves m_uiShell null, while a non-null service that is not IVsUIShell throws
    // InvalidCastException here.
    this.m_uiShell = (IVsUIShell) ServiceManager.GetService<IIntegratedServiceProvider>().GetService<SVsUIShell>();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateSelectionContainer(IVsWindowFrame windowFrame, ICollection selectedObjects)
  {
    if (windowFrame == null)
      return;
    Guid pguidPersistenceSlot;
    windowFrame.GetGuidProperty((int)__VSFPROPID.VSFPROPID_GuidPersistenceSlot, out pguidPersistenceSlot);
    // Frames whose persistence slot is the property browser's own GUID are skipped, so the browser
    // never pushes a selection container into itself.
    if (pguidPersistenceSlot == ShellToolWindows.PropertyBrowser)
      return;
    object pvar = null;
    IServiceProvider serviceProvider = null;
    // The frame's service provider arrives as an OLE IServiceProvider and is wrapped so
    // GetService(Type) can be used. Any other value ends the method.
    windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_SPFrame, out pvar);
    if (pvar is Microsoft.VisualStudio.OLE.Interop.IServiceProvider)
      serviceProvider = new ServiceProvider(pvar as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
    if (serviceProvider == null)
      return;
    ITrackSelection trackSelection = null;
    SelectionContainer selectionContainer;
    VsPropertyBrowserService browserService;
    try
    {
      trackSelection = (ITrackSelection) serviceProvider.GetService(typeof (ITrackSelection));
    }
    catch (Exception ex)
    {
      // A failed lookup is only traced, with the frame caption read into the reused pvar.
      // trackSelection then stays null and the method returns.
      windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_Caption, out pvar);
      Tracer.WriteLine(string.Format("Failed to retrieve TrackSelection for \"{0}\": {1}", pvar, ex.Message));
    }
    if (trackSelection == null)
      return;
    selectionContainer = new SelectionContainer(false, false);
    selectionContainer.SelectedObjects = selectedObjects;
    // Holds null when no selected item is a component that passes the filter.
    selectionContainer.SelectableObjects = VsPropertyBrowserService.GetSelectableObjects(selectedObjects);
    trackSelection.OnSelectChange(selectionContainer);
    browserService = ServiceManager.PropertyBrowser as VsPropertyBrowserService;
    if (browserService == null)
      return;
    // Listeners are notified only after Visual Studio has received the new container, and they get
    // the unfiltered selected collection.
    browserService.OnSelectionChanged(selectedObjects);
  }

  /// <summary>
  /// Returns null both for null input and when nothing qualifies, because the list is created only
  /// on the first match, so callers never receive an empty list. For example, {componentA, "text",
  /// componentB} with a filter that hides componentB gives a list holding only componentA, since
  /// the string is not an IComponent. The filter test runs on the registered service through a
  /// direct cast.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static ICollection GetSelectableObjects(ICollection selectedObjs)
  {
    ArrayList arrayList = null;
    if (selectedObjs == null)
      return null;
    IEnumerator enumerator = selectedObjs.GetEnumerator();
    enumerator.Reset();
    while (enumerator.MoveNext())
    {
      IComponent current = enumerator.Current as IComponent;
      if (current != null && ((VsPropertyBrowserService) ServiceManager.PropertyBrowser).IsSelectable(current))
      {
        if (arrayList == null)
          arrayList = new ArrayList();
        arrayList.Add(current);
      }
    }
    return arrayList;
  }

  /// <summary>
  /// With no filter handlers, every component is selectable. Otherwise each handler sees the same
  /// args, built from the component, its full type name and the IDesignerHost taken from its site
  /// (null when the site is missing or gives none). The component is hidden when Display is false
  /// after all handlers have run.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private bool IsSelectable(IComponent component)
  {
    if (this.m_selectableListFilter != null)
    {
      string typeName = component.GetType().FullName;
      IDesignerHost designerHost = null;
      if (component.Site is IServiceProvider site)
        designerHost = site.GetService(typeof (IDesignerHost)) as IDesignerHost;
      SelectableListFilterEventArgs e = new SelectableListFilterEventArgs(designerHost, component, typeName);
      this.m_selectableListFilter(this, e);
      if (!e.Display)
        return false;
    }
    return true;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void OnSelectionChanged(ICollection list)
  {
    // The delegate is copied to a local first, so a concurrent unsubscribe cannot leave it null
    // between the check and the call.
    BrowseObjectChangedEventHandler objectChangedEventHandler = this.m_selectionChanged;
    if (objectChangedEventHandler == null)
      return;
    objectChangedEventHandler(list, null);
  }

  /// <summary>
  /// Always reports true, and the setter discards its value.
  /// </summary>
  public bool AllowShowDescription
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
      return true;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
    }
  }

  /// <summary>
  /// Both accessors throw. Selection reaches the browser in this service only through
  /// UpdateSelectionContainer.
  /// </summary>
  public object SelectedObject
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
      throw new NotSupportedException();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
      throw new NotSupportedException();
    }
  }

  public ICollection SelectedObjects
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
      throw new NotSupportedException();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
      throw new NotSupportedException();
    }
  }

  public IWindow Window
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    get => this.m_window;
  }

  public event BrowseObjectChangedEventHandler SelectionChanged
  {
    // Lock-free subscribe. The current delegate is read, a combined one is built, and
    // CompareExchange stores it only if the field is unchanged. Otherwise the loop retries with
    // the newer value, so concurrent subscriptions are not lost.
    [MethodImpl(MethodImplOptions.NoInlining)] add
    {
      BrowseObjectChangedEventHandler objectChangedEventHandler = this.m_selectionChanged;
      BrowseObjectChangedEventHandler comparand;
      do
      {
        comparand = objectChangedEventHandler;
        objectChangedEventHandler = Interlocked.CompareExchange<BrowseObjectChangedEventHandler>(ref this.m_selectionChanged, comparand + value, comparand);
      }
      while (objectChangedEventHandler != comparand);
    }
    [MethodImpl(MethodImplOptions.NoInlining)] remove
    {
      BrowseObjectChangedEventHandler objectChangedEventHandler = this.m_selectionChanged;
      BrowseObjectChangedEventHandler comparand;
      do
      {
        comparand = objectChangedEventHandler;
        objectChangedEventHandler = Interlocked.CompareExchange<BrowseObjectChangedEventHandler>(ref this.m_selectionChanged, comparand - value, comparand);
      }
      while (objectChangedEventHandler != comparand);
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void ClearSelectedObject()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateSelectedObject(bool force)
  {
    // The force flag is ignored.
    if (this.m_uiShell == null)
      return;
    // -1 is DISPID_UNKNOWN, which refreshes the whole browser rather than a single property.
    this.m_uiShell.RefreshPropertyBrowser(-1);
  }

  /// <summary>
  /// Handlers of this event decide through IsSelectable which selected components become selectable
  /// objects, using the same compare-and-swap subscription loop as SelectionChanged.
  /// </summary>
  public event EventHandler<SelectableListFilterEventArgs> SelectableListFilter
  {
    [MethodImpl(MethodImplOptions.NoInlining)] add
    {
      EventHandler<SelectableListFilterEventArgs> eventHandler = this.m_selectableListFilter;
      EventHandler<SelectableListFilterEventArgs> comparand;
      do
      {
        comparand = eventHandler;
        eventHandler = Interlocked.CompareExchange<EventHandler<SelectableListFilterEventArgs>>(ref this.m_selectableListFilter, comparand + value, comparand);
      }
      while (eventHandler != comparand);
    }
    [MethodImpl(MethodImplOptions.NoInlining)] remove
    {
      EventHandler<SelectableListFilterEventArgs> eventHandler = this.m_selectableListFilter;
      EventHandler<SelectableListFilterEventArgs> comparand;
      do
      {
        comparand = eventHandler;
        eventHandler = Interlocked.CompareExchange<EventHandler<SelectableListFilterEventArgs>>(ref this.m_selectableListFilter, comparand - value, comparand);
      }
      while (eventHandler != comparand);
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Load()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Unload()
  {
  }
}
}
