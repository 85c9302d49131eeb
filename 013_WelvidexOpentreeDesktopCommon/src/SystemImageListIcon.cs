using System;

namespace Welvidex.Opentree.Desktop.Common
{
    public partial class SystemImageList
    {
        /// <summary>
        /// A copy of the icon at index in the image list; the native icon is freed at once.
        /// </summary>
        private System.Drawing.Icon Icon(int index)
        {
            IntPtr hIcon;
            using (var hIml = new DangerousHandleHandler(_hIml))
            {
                hIcon = SystemImageListSafeNativeMethods.ImageList_GetIcon(hIml.DangerousHandle, index,
                    (int)ImageListDrawItemConstants.Normal);
            }

            if (hIcon == IntPtr.Zero)
            {
                throw new InvalidOperationException($"The image list has no icon at index {index}.");
            }

            try
            {
                return (System.Drawing.Icon)System.Drawing.Icon.FromHandle(hIcon).Clone();
            }
            finally
            {
                SystemImageListSafeNativeMethods.DestroyIcon(hIcon);
            }
        }
    }
}
