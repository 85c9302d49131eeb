using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Adapts a window handle to IWin32Window so Windows Forms dialogs can be owned by a WPF or
    /// native window.
    /// </summary>
    internal class Wpf32Window : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Gets the Win32 window handle.
        /// </summary>
        public IntPtr Handle { get; private set; }

        /// <summary>
        /// Creates a new reference from a <see cref="Window"/> for use within Windows Forms.
        /// </summary>
        /// <param name="wpfWindow"></param>
        public Wpf32Window(Window wpfWindow)
        {
            if (wpfWindow == null)
            {
                throw new ArgumentNullException(nameof(wpfWindow));
            }
            // The handle is IntPtr.Zero if the WPF window has no native window yet.
            Handle = new WindowInteropHelper(wpfWindow).Handle;
        }

        /// <summary>
        /// Creates a new reference based off the window handle.
        /// </summary>
        /// <param name="handle"></param>
        public Wpf32Window(IntPtr handle)
        {
            // The handle is not checked.
            Handle = handle;
        }
    }
}
