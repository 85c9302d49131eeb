using System;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A view model that is given the native handle of its window once the window has loaded.
    /// </summary>
    public interface IWindowHandle
    {
        IntPtr Handle { get; set; }
    }
}
