/*
 * Obtains Visual Studio services from a DTE2 object through its COM IServiceProvider and returns
 * them as runtime-callable wrappers. The generic helpers use a type's GUID as the service id and
 * cast the resulting object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using EnvDTE80;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace ServiceProviders
{
internal static class ServiceProviderHelper
{
  /// <summary>
  /// Asking for IUnknown yields a raw pointer that Marshal.GetObjectForIUnknown can turn into a
  /// managed wrapper.
  /// </summary>
  private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static object QueryService(DTE2 dte, Guid guidService)
  {
    if (!(dte is IServiceProvider serviceProvider))
      return null;
    IntPtr ppvObject = IntPtr.Zero;
    Guid riid = ServiceProviderHelper.IID_IUnknown;
    // A negative HRESULT or a null pointer makes the method return null.
    if (serviceProvider.QueryService(ref guidService, ref riid, out ppvObject) >= 0)
    {
      if (ppvObject != IntPtr.Zero)
      {
        try
        {
          return Marshal.GetObjectForIUnknown(ppvObject);
        }
        finally
        {
          // Releases the reference that QueryService added, after the wrapper has taken its own.
          Marshal.Release(ppvObject);
        }
      }
    }
    return null;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static T GetDteService<T>(DTE2 dte)
  {
    return (T) ServiceProviderHelper.QueryService(dte, typeof (T).GUID);
  }

  /// <summary>
  /// T supplies only the service GUID (for example SComponentModel), and T2 is the interface the
  /// result is cast to.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public static T2 GetComponentModelService<T, T2>(DTE2 dte)
  {
    return (T2) ServiceProviderHelper.QueryService(dte, typeof (T).GUID);
  }
}
}
