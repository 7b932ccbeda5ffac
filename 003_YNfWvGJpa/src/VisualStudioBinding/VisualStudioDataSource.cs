/*
 * Wraps the Visual Studio main window's UI data source as an IVisualDataSource. It reads, writes
 * and tests properties by name. It also relays the shell's property-change notifications as
 * PropertyChanged events with plain .NET values. The constructor fetches the data source from the
 * shell and advises for change events, keeping the cookie that Disconnect later uses to unadvise.
 * Values cross the boundary as IVsUIObject: ReadValue unwraps them, and SetValue wraps them with
 * VsUIValue.Create.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Devart;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using UIObjects;

namespace VisualStudioBinding
{
  /// <summary>
  /// Handle VsUIDataSource events.
  /// </summary>
  internal class VisualStudioDataSource : IVisualDataSource, IVsUIDataSourcePropertyChangeEvents, IVsUIEventSink
  {
    private const int ShellDataSourcePropertyId = (int)__VSSPROPID4.VSSPROPID_MainWindowDataSource;

    private IVsShell _vsShell;
    private IVsUIDataSource _vsUIData;
    /// <summary>
    /// Cookie returned by AdvisePropertyChangeEvents; the same value must go to
    /// UnadvisePropertyChangeEvents.
    /// </summary>
    private uint dwCookie;

    public VisualStudioDataSource()
    {
      
        _vsShell = (IVsShell)ServiceManager.GetService<IIntegratedServiceProvider>().GetService<Microsoft.VisualStudio.Shell.Interop.SVsShell>();
      
        object dataPack;
        // A failing HRESULT becomes an exception here, so a constructed instance always has a
        // fetched data pack.
        int hr = _vsShell.GetProperty(ShellDataSourcePropertyId, out dataPack);
        ErrorHandler.ThrowOnFailure(hr);
        // The as cast yields null if the property holds some other object; the subscription call
        // below then fails.
        _vsUIData = (dataPack as IVsUIDataSource);
      
      SubscribeToVsShellNotifications(true);
    }      

    /// <summary>
    /// Subscribe or Unsubscribe to shell notifications.
    /// </summary>
    private void SubscribeToVsShellNotifications(bool bSubscribe)
    {
      if (bSubscribe)
        _vsUIData.AdvisePropertyChangeEvents(this, out dwCookie);
      else
        _vsUIData.UnadvisePropertyChangeEvents(dwCookie);
    }

    #region IVisualDataSource Members

    public event EventHandler<VisualPropertyChangedEventArgs> PropertyChanged; 
    /// <summary>
    /// True only when the stored object is a VsUIValue; a null or any other IVsUIObject
    /// implementation gives false.
    /// </summary>
    public bool IsCustomValue(string propertyName)
    {
      Guard.ArgumentNotNull(propertyName, "propertyName");
      IVsUIObject uiData;
      ErrorHandler.ThrowOnFailure(_vsUIData.GetValue(propertyName, out uiData));
      return uiData is VsUIValue;
    }

    public object GetValue(string propertyName)
    {
      Guard.ArgumentNotNull(propertyName, "propertyName");
      IVsUIObject uiData;
      ErrorHandler.ThrowOnFailure(_vsUIData.GetValue(propertyName, out uiData));
      return ReadValue(uiData);
    }

    public void SetValue(string propertyName, object value)
    {
      Guard.ArgumentNotNull(propertyName, "propertyName");
      // Null is rejected, so this method cannot set a property to null.
      Guard.ArgumentNotNull(value, "value");
      VsUIValue vsUIObject = VsUIValue.Create(value);
      ErrorHandler.ThrowOnFailure(_vsUIData.SetValue(propertyName, vsUIObject));
    }

    #endregion

    /// <summary>
    /// A null object reads as null; otherwise its data is fetched, and a failing HRESULT throws.
    /// </summary>
    public static object ReadValue(IVsUIObject uiObject)
    {
      object data = null;
      if (uiObject != null)
        ErrorHandler.ThrowOnFailure(uiObject.get_Data(out data));
      return data;
    }

    #region IVsUIDataSourcePropertyChangeEvents Members

    /// <summary>
    /// Old and new values are unwrapped only when someone is subscribed; the method returns S_OK in
    /// either case.
    /// </summary>
    public int OnPropertyChanged(IVsUIDataSource dataSource, string stringPropName, IVsUIObject varOldValue, IVsUIObject varNewValue)
    {
      if (null != PropertyChanged)
      {
        object oldValue = ReadValue(varOldValue);
        object newValue = ReadValue(varNewValue);

        PropertyChanged(this, new VisualPropertyChangedEventArgs(stringPropName, oldValue, newValue));
      }

      return VSConstants.S_OK;
    }
    /// <summary>
    /// The shell's disconnect request removes the subscription using the cookie stored at
    /// construction.
    /// </summary>
    public int Disconnect(Microsoft.VisualStudio.Shell.Interop.IVsUISimpleDataSource pSimpleData)
    {
      SubscribeToVsShellNotifications(false);
      return VSConstants.S_OK;
    }
    #endregion
  }
}
