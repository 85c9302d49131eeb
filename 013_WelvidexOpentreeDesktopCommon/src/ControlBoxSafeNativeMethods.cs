using System;
using System.Runtime.InteropServices;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The window style calls behind ControlBox.
    /// </summary>
    internal static class ControlBoxSafeNativeMethods
    {
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
