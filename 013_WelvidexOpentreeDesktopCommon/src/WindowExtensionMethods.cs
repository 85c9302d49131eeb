/*
 * Returns a window's native handle, calling non-public WPF members by reflection when
 * WindowInteropHelper still reports a zero handle.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace Welvidex.Opentree.Desktop.Common
{
    public static class WindowExtensionMethods
    {
        public static IntPtr EnsureHandle(this WindowInteropHelper helper)
        {
            if (helper == null)
            {
                throw new ArgumentNullException(nameof(helper));
            }

            if (helper.Handle == IntPtr.Zero)
            {
                // Reads the helper's non-public _window field and invokes Window's non-public
                // SafeCreateWindow on it; if either member cannot be found, InvokeMember throws a
                // MissingMemberException.
                Window window = (Window)typeof(WindowInteropHelper).InvokeMember("_window", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField, null, helper, null);
                typeof(Window).InvokeMember("SafeCreateWindow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, window, null);
            }

            return helper.Handle;
        }

        public static IntPtr EnsureHandle(this Window window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            return new WindowInteropHelper(window).EnsureHandle();
        }
    }
}
