using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Used for acquiring a handle to an unmanaged windows resource unsafely.
    /// You must have permission to reference unmanaged code.
    /// Using these resources MUST be wrapped in a <code>using</code> statement.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
    public class DangerousHandleHandler : IDisposable
    {
        private readonly SafeHandle _handle;
        private readonly bool _shouldRelease;
        private bool _disposed;
        public IntPtr DangerousHandle { get; private set; }
        public DangerousHandleHandler(SafeHandle handle)
        {
            _handle = handle ?? throw new ArgumentNullException(nameof(handle));
            // Adds a reference so the handle is not released while DangerousHandle is in use.
            // _shouldRelease becomes true only when the reference was taken.
            _handle.DangerousAddRef(ref _shouldRelease);
            DangerousHandle = _handle.DangerousGetHandle();
        }

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);

            // As dispose has taken place, there's no need to finalize
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Releases only a reference that was actually taken, balancing the constructor.
            if (disposing && _shouldRelease && !_disposed)
            {
                // free managed resources
                _disposed = true;
                _handle.DangerousRelease();
            }
        }
    }
}
