using System;
using System.Runtime.InteropServices;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// SHGetFileInfo flags (SHGFI_*).
    /// </summary>
    [Flags]
    internal enum GetFileInfoConstants
    {
        SmallIcon = 0x1,
        UseFileAttr = 0x10,
        SysIconIndex = 0x4000
    }

    /// <summary>
    /// SHGetFileInfo flags for the state of the icon (SHGFI_OPENICON, SHGFI_SELECTED, ...).
    /// </summary>
    [Flags]
    internal enum ShellIconStateConstants
    {
        None = 0,
        OpenIcon = 0x2,
        Selected = 0x10000,
        LinkOverlay = 0x8000
    }

    /// <summary>
    /// Image list drawing styles (ILD_*).
    /// </summary>
    [Flags]
    internal enum ImageListDrawItemConstants
    {
        Normal = 0x0,
        Transparent = 0x1
    }

    /// <summary>
    /// File attributes that SHGetFileInfo takes (FILE_ATTRIBUTE_*).
    /// </summary>
    [Flags]
    internal enum FileAttributes
    {
        Normal = 0x80
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct ShFileInfo
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ImageListDrawParams
    {
        public int cbSize;
        public IntPtr himl;
        public int i;
        public IntPtr hdcDst;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public int xBitmap;
        public int yBitmap;
        public int rgbBk;
        public int rgbFg;
        public int fStyle;
        public int dwRop;
        public int fState;
        public int Frame;
        public int crEffect;
    }

    /// <summary>
    /// The shell and common-control calls behind the system image list.
    /// </summary>
    internal static class SystemImageListSafeNativeMethods
    {
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, ref ShFileInfo psfi, uint cbFileInfo, uint uFlags);

        [DllImport("comctl32.dll")]
        internal static extern int ImageList_GetIconSize(IntPtr himl, ref int cx, ref int cy);

        [DllImport("comctl32.dll")]
        internal static extern IntPtr ImageList_GetIcon(IntPtr himl, int i, int flags);

        [DllImport("comctl32.dll")]
        internal static extern int ImageList_DrawIndirect(ref ImageListDrawParams pimldp);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DestroyIcon(IntPtr hIcon);
    }
}
