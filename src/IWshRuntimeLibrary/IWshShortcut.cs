/*
 * Declares a COM interface that the runtime binds by its GUID instead of implementing it in
 * managed code, so every call is forwarded to the COM object the interface is cast from. Each
 * member is reached by its dispatch id, and strings cross the boundary as BSTR.
 */
namespace IWshRuntimeLibrary
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// IWshShortcut
    /// </summary>
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), TypeIdentifier, ComImport]
    [DefaultMember("FullName")]
    public interface IWshShortcut
    {
        /// <summary>
        /// The getter and setter carry the same dispatch id, so both reach one COM property.
        /// </summary>
        [DispId(1003)]
        string IconLocation
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1003), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(1003), MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Dispatch id 0 matches the DefaultMember attribute, which makes FullName the type's
        /// default value.
        /// </summary>
        [DispId(0)]
        string FullName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(2001)]
        void Save();

        /// <summary>
        /// Accessor order here has no effect, because binding goes by dispatch id.
        /// </summary>
        [DispId(1005)]
        string TargetPath
        {
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(1005), MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1005), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1001)]
        string Description
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1001), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(1001), MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
    }
}
