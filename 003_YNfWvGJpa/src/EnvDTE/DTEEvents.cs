/*
 * Declares COM interop views of several automation types. They cover a shutdown event delegate, an
 * Events root exposing DTEEvents, a text selection that can be read, set or inserted into, and a
 * window that can be shown, activated, closed, captioned and given a tab picture. A minimal _DTE
 * with only Name and the save-changes enum complete the set. Each member carries its dispatch id
 * and marshalling so a call binds to the matching COM member.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace EnvDTE
{
    using EnvDTE80;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The delegate has no Guid, so it is matched to its equivalent by the scope and type name
    /// given here; it takes no arguments.
    /// </summary>
    [TypeIdentifier("80cc9f66-e7d8-4ddd-85b6-d9e6cd0e93e2", "EnvDTE._dispDTEEvents_OnBeginShutdownEventHandler")]
    public delegate void _dispDTEEvents_OnBeginShutdownEventHandler();

    [ComImport, Guid("134170F8-93B1-42DD-9F89-A2AC7010BA07"), TypeIdentifier]
    public interface Events
    {
        [DispId(0x134)]
        DTEEvents DTEEvents { [DispId(0x134), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, TypeIdentifier, DefaultMember("Text"), Guid("1FA0E135-399A-4D2C-A4FE-D21E2480F921")]
    public interface TextSelection
    {
        [DispId(0)]
        string Text { 
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The second argument is optional and is passed as 1 when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)]
        void Insert([In, MarshalAs(UnmanagedType.BStr)] string Text, [In, Optional, DefaultParameterValue(1)] int vsInsertFlagsCollapseToEndValue);
    }

    [ComImport, TypeIdentifier, Guid("0BEAB46B-4C07-4F94-A8D7-1626020E4E53"), DefaultMember("Caption")]
    public interface Window
    {
        [DispId(0x6a)]
        bool Visible { 
            [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(0x83), MethodImpl(MethodImplOptions.InternalCall)]
        void Activate();
        /// <summary>
        /// When called with no argument, Close passes vsSaveChangesNo, which is value 2.
        /// </summary>
        [DispId(0x84), MethodImpl(MethodImplOptions.InternalCall)]
        void Close([In] vsSaveChanges SaveChanges = vsSaveChanges.vsSaveChangesNo);
        [DispId(0)]
        string Caption { 
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The picture is marshalled as a VARIANT (UnmanagedType.Struct), so it is passed as a
        /// boxed object rather than as a typed interface.
        /// </summary>
        [DispId(0x8a), MethodImpl(MethodImplOptions.InternalCall)]
        void SetTabPicture([MarshalAs(UnmanagedType.Struct)] object Picture);
    }

    /// <summary>
    /// A minimal base interface with only Name; DTE2 derives from it.
    /// </summary>
    [ComImport, TypeIdentifier, DefaultMember("Name"), Guid("04A72314-32E9-48E2-9B87-A63603454F3E")]
    public interface _DTE
    {
        [DispId(0)]
        string Name { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// The values are not in declaration order (Yes 1, No 2, Prompt 3). These numbers are what
    /// crosses the COM boundary, so they must not be renumbered.
    /// </summary>
    [TypeIdentifier("80cc9f66-e7d8-4ddd-85b6-d9e6cd0e93e2", "EnvDTE.vsSaveChanges"), Guid("AAE3FAE8-8AFC-11D2-ADEE-00C04F7971C3")]
    public enum vsSaveChanges
    {
        vsSaveChangesNo = 2,
        vsSaveChangesPrompt = 3,
        vsSaveChangesYes = 1
    }
}
