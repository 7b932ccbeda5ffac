/*
 * Declares IUnknown-based COM interfaces for Visual Studio UI data. They cover an event sink that
 * can be disconnected from a source and a data source that gets and sets named values and advises
 * listeners of property changes. The property change sink is declared too, along with an element
 * pane that is sited and then creates its UI element. The last is a UI object that reports its
 * type, format and data and compares itself with another. Every method uses PreserveSig, so each
 * returns an HRESULT as int; PaneEditorImplementation checks these with
 * ErrorHandler.ThrowOnFailure.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Shell.Interop
{
    [ComImport]
    [Guid("515953AC-99C6-4F1B-8645-636A57E4B1E2")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVsUIEventSink
    {
        /// <summary>
        /// Because of PreserveSig, a failure comes back as an HRESULT value instead of an
        /// exception.
        /// </summary>
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int Disconnect([In, MarshalAs(UnmanagedType.Interface)] IVsUISimpleDataSource pSource);
    }

    [ComImport]
    [Guid("8D11DD44-7EF2-4C7A-B188-7DA136657F68")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVsUIDataSource : IVsUISimpleDataSource
    {
        /// <summary>
        /// Property names cross as LPWStr, a null-terminated UTF-16 string. The value arrives
        /// through the out parameter and can be used only when the returned HRESULT shows success.
        /// </summary>
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetValue([In, MarshalAs(UnmanagedType.LPWStr)] string prop, [MarshalAs(UnmanagedType.Interface)] out IVsUIObject ppValue);
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int SetValue([In, MarshalAs(UnmanagedType.LPWStr)] string prop, [In, MarshalAs(UnmanagedType.Interface)] IVsUIObject pValue);
        /// <summary>
        /// The cookie returned here is the value UnadvisePropertyChangeEvents takes to stop
        /// notifications, so it must be kept until then.
        /// </summary>
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int AdvisePropertyChangeEvents([In, MarshalAs(UnmanagedType.Interface)] IVsUIDataSourcePropertyChangeEvents pAdvise, out uint pCookie);
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int UnadvisePropertyChangeEvents([In] uint cookie);
    }

    [ComImport]
    [Guid("EC495559-B090-435E-8D7E-3D95286A9BE8")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVsUIDataSourcePropertyChangeEvents : IVsUIEventSink
    {
        /// <summary>
        /// Disconnect is declared again from IVsUIEventSink so it takes the first vtable slot ahead
        /// of OnPropertyChanged. For IUnknown interfaces, declaration order sets slot order, so
        /// these two must not be swapped.
        /// </summary>
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int Disconnect([In, MarshalAs(UnmanagedType.Interface)] IVsUISimpleDataSource pSource);
        /// <summary>
        /// The handler receives the source, the property name, and the old and new values as
        /// IVsUIObject instances.
        /// </summary>
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int OnPropertyChanged([In, MarshalAs(UnmanagedType.Interface)] IVsUIDataSource pDataSource, [In, MarshalAs(UnmanagedType.LPWStr)] string prop, [In, MarshalAs(UnmanagedType.Interface)] IVsUIObject pVarOld, [In, MarshalAs(UnmanagedType.Interface)] IVsUIObject pVarNew);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    [Guid("D5083078-66C7-4047-B101-62A5F7997EC5")]
    public interface IVsUIElementPane
    {
        /// <summary>
        /// This must be called before CreateUIElementPane, as PaneEditorImplementation does, so the
        /// pane has its site when the element is built.
        /// </summary>
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int SetUIElementSite([In, MarshalAs(UnmanagedType.Interface)] Microsoft.VisualStudio.OLE.Interop.IServiceProvider pSP);
        /// <summary>
        /// The element is returned as a raw IUnknown object; PaneEditorImplementation casts it to a
        /// WPF FrameworkElement.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        int CreateUIElementPane([MarshalAs(UnmanagedType.IUnknown)] out object punkUIElement);        
    }

    [ComImport]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("86FD1A37-A8C2-41DF-98FA-086D79BFD33E")]
    public interface IVsUIObject
    {
        /// <summary>
        /// The getters are declared as plain methods in vtable order, so these four must stay in
        /// this sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        int get_Type([MarshalAs(UnmanagedType.BStr)] out string pTypeName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        int get_Format(out uint pdwDataFormat);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        int get_Data([MarshalAs(UnmanagedType.Struct)] out object pVar);
        /// <summary>
        /// The comparison result is reported through pfAreEqual while the return value is the
        /// HRESULT. The parameter type differs from object.Equals(object), so the two do not clash.
        /// </summary>
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int Equals([In, MarshalAs(UnmanagedType.Interface)] IVsUIObject pOtherObject, out bool pfAreEqual);
    }
}
