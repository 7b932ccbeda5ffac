/*
 * Declares a COM interop view of a document with three read-only properties: its full name, its
 * name, and its selection.
 */
namespace EnvDTE
{
    using EnvDTE80;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, DefaultMember("Name"), Guid("63EB5C39-CA8F-498E-9A66-6DD4A27AC95B")]
    public interface Document
    {
        [DispId(103)]
        string FullName { [DispId(103), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0)]
        string Name { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Selection comes back as a plain object marshalled from IDispatch, so getting a typed
        /// view needs a cast to a COM interface the object implements.
        /// </summary>
        [DispId(0x83)]
        object Selection { [DispId(0x83), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
