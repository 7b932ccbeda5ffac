/*
 * Declares a COM interop view of an add-in that exposes only its Description string. The string is
 * read and written through dispatch id 0 and marshalled as a BSTR both ways.
 */
namespace EnvDTE
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// TypeIdentifier with this Guid lets the runtime treat this local declaration as the same type
    /// as the COM interface declared elsewhere.
    /// </summary>
    [ComImport, DefaultMember("Description"), Guid("53A87FA1-CE93-48BF-958B-C6DA793C5028"), TypeIdentifier]
    public interface AddIn
    {
        [DispId(0)]
        string Description { 
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
