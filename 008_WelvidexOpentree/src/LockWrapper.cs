/*
 * Hands out disposable tokens over one shared reader-writer lock. Creating a ReadLockItem or
 * WriteLockItem takes the read or write lock in its constructor, and Dispose releases it, so each
 * token belongs in a using block. Recursion is allowed, so a thread already holding the lock can
 * take it again, but every entry needs its own Dispose.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Please use Nito.AsyncEx.AsyncReaderWriterLock"
    /// </summary>
    [Obsolete("Please use Nito.AsyncEx.AsyncReaderWriterLock")]
    public class LockWrapper
    {
        /// <summary>
        /// ReaderWriterLockSlim has thread affinity: a token must be disposed on the thread that
        /// created it, so it cannot be held across an await that may resume on another thread.
        /// </summary>
        private ReaderWriterLockSlim _lockElements = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public ReadLockItem EnterReadLock()
        {
            return new ReadLockItem(_lockElements);
        }

        public WriteLockItem EnterWriteLock()
        {
            return new WriteLockItem(_lockElements);
        }
    }

    public class WriteLockItem : IDisposable
    {
        private ReaderWriterLockSlim _lockParent;

        public WriteLockItem(ReaderWriterLockSlim lockParent)
        {
            _lockParent = lockParent;
            _lockParent.EnterWriteLock();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Clearing the field after the exit turns a second Dispose into a no-op instead of
            // releasing the lock twice.
            if (disposing && this._lockParent != null)
            {
                _lockParent.ExitWriteLock();
                _lockParent = null;
            }
        }
    }

    public class ReadLockItem : IDisposable
    {
        private ReaderWriterLockSlim _lockParent;

        public ReadLockItem(ReaderWriterLockSlim lockParent)
        {
            _lockParent = lockParent;
            _lockParent.EnterReadLock();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _lockParent != null)
            {
                _lockParent.ExitReadLock();
                _lockParent = null;
            }
        }
    }
}
