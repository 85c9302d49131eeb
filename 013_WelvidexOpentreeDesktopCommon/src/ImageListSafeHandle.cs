using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A safe handle for system image list handler.
    /// </summary>
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, UnmanagedCode = true )]
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, UnmanagedCode = true)]
    internal sealed class ImageListSafeHandle : System.Runtime.InteropServices.SafeHandle
    {
        /// <summary>
        /// Set flags to set size of the system image handler.
        /// </summary>
        /// <param name="size"></param>
        public ImageListSafeHandle(SystemImageListSize size)
            : base(IntPtr.Zero, true)
        {
            // The icon-index flag makes SHGetFileInfo return the system image list. The
            // file-attribute flag means ".txt" is only an extension lookup and need not exist.
            var afsSmallIconFileInfoConstant = GetFileInfoConstants.SysIconIndex | GetFileInfoConstants.UseFileAttr;
            // Any size other than SmallIcons keeps the large image list.
            if (size == SystemImageListSize.SmallIcons)
            {
                afsSmallIconFileInfoConstant |= GetFileInfoConstants.SmallIcon;
            }

            // Pass the flags to the native method.
            ShFileInfo fileInfo = new ShFileInfo();
            // The call needs the marshalled size of the struct, not the managed size.
            var cbFileInfo = Convert.ToUInt32(Marshal.SizeOf(fileInfo.GetType()), CultureInfo.InvariantCulture);
            var handle = SystemImageListSafeNativeMethods.SHGetFileInfo(".txt", Convert.ToInt32(FileAttributes.Normal, CultureInfo.InvariantCulture), ref fileInfo, cbFileInfo, Convert.ToUInt32( afsSmallIconFileInfoConstant, CultureInfo.InvariantCulture));
            // A zero result marks the handle invalid through IsInvalid.
            SetHandle(handle);
        }

        /// <summary>
        /// Checks to see if the handle is stale or defective.
        /// </summary>
        public override bool IsInvalid => IsClosed || handle == IntPtr.Zero;

        /// <summary>
        /// The system image list belongs to the shell and must not be destroyed: the handle is
        /// only given up.
        /// </summary>
        protected override bool ReleaseHandle() => true;
    }
}
