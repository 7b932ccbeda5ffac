/*
 * Declares COM interop views of the top-level automation object and its tool window chain. DTE2
 * exposes Name, Events, the active document and ToolWindows. ToolWindows returns a tool window by
 * name or gives the error list, which in turn gives its parent window and its error items. A
 * caller reaches the error count by going from DTE2 to ToolWindows, then ErrorList, then
 * ErrorItems, then Count.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace EnvDTE80
{
    using EnvDTE;
    using EnvDTE80;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("2EE1E9FA-0AFE-4348-A89F-ED9CB45C99CF"), TypeIdentifier, DefaultMember("Name")]
    public interface DTE2 : _DTE
    {
        /// <summary>
        /// Name is declared again here with the same dispatch id 0 it has in _DTE.
        /// </summary>
        [DispId(0)]
        string Name { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(111)]
        EnvDTE.Events Events { [DispId(111), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// The result is typed as the Document interface declared in the EnvDTE namespace.
        /// </summary>
        [DispId(0xdd)]
        EnvDTE.Document ActiveDocument { [DispId(0xdd), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(300)]
        ToolWindows ToolWindows { [DispId(300), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, Guid("DCF93A30-D013-42F4-8AEE-9F5BA215FB8B"), TypeIdentifier]
    public interface ErrorItems
    {
        /// <summary>
        /// Count is the only member declared, so individual error items cannot be read through this
        /// view.
        /// </summary>
        [DispId(4)]
        int Count { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [ComImport, Guid("7BF84EF1-8246-498A-A127-2EA37824FDA1"), TypeIdentifier]
    public interface ErrorList
    {
        [DispId(2)]
        EnvDTE.Window Parent { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(6)]
        ErrorItems ErrorItems { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, TypeIdentifier, DefaultMember("GetToolWindow"), Guid("19AC6F68-3019-4D65-8D98-404DFB96B8E2")]
    public interface ToolWindows
    {
        /// <summary>
        /// This is the default member; the window comes back as a late-bound IDispatch object and
        /// needs a cast before typed use.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetToolWindow([MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(10)]
        ErrorList ErrorList { [DispId(10), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
