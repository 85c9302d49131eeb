/*
 * Holds one list of clipboard items for the whole process, guarded by an async reader-writer lock.
 * CopyAsync replaces the list, and PopAsync removes the first item of a given object type. Both
 * send a ClipboardStateChangedMessage, and readers get a read-only copy from CurrentItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using Nito.AsyncEx;
using Serilog;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Pairs a task item with a task identity; two items are equal when both parts are equal.
    /// </summary>
    public class ClipboardItem
    {
        public TaskItem TaskItem { get; set; }
        public TaskIdentityDto TaskIdentity { get; set; }

        /// <inheritdoc />
        public override bool Equals(object obj) => obj is ClipboardItem i && Equals(i.TaskItem, TaskItem) && Equals(i.TaskIdentity, TaskIdentity);

        /// <inheritdoc />
        public override int GetHashCode() => Tuple.Create(TaskItem, TaskIdentity).GetHashCode();
    }

    /// <summary>
    /// Clipboard state change message
    /// </summary>
    public class ClipboardStateChangedMessage
    {
        /// <summary>
        /// Clipboard items
        /// </summary>
        public IList<ClipboardItem> Items { get; }

        /// <summary>
        /// Items must not be null. The Clipboard passes its internal list, so the message shows
        /// later changes to that list.
        /// </summary>
        public ClipboardStateChangedMessage(IList<ClipboardItem> items)
        {
            Items = items ?? throw new ArgumentNullException(nameof(items));
        }
    }

    /// <summary>
    /// Clipboard for storing tasks items
    /// </summary>
    [IocType(InstanceScope = InstanceScope.SingleInstance)]
    public class Clipboard : IClipboard
    {
        private readonly IApplicationInfo _applicationInfo;
        private readonly IApplicationMessenger _messenger;

        private readonly AsyncReaderWriterLock _itemsLock = new AsyncReaderWriterLock();
        /// <summary>
        /// Replaced on each copy and mutated in place on each pop, always under the writer lock.
        /// </summary>
        private IList<ClipboardItem> _items = new List<ClipboardItem>();

        public Clipboard(IApplicationInfo applicationInfo, IApplicationMessenger messenger)
        {
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        }

        /// <inheritdoc />
        public IList<ClipboardItem> CurrentItems
        {
            get
            {
                // Uses the synchronous reader lock, so the getter blocks the calling thread while
                // a writer holds the lock.
                using (_itemsLock.ReaderLock(_applicationInfo.CoreCancellationToken))
                {
                    // Returns a read-only copy, so callers cannot change the clipboard through it.
                    return _items.ToList().AsReadOnly();
                }
            }
        }

        /// <inheritdoc />
        public async Task CopyAsync(IList<ClipboardItem> items, CancellationToken cancellationToken)
        {
            using (await _itemsLock.WriterLockAsync())
            {
                if (items == null) Log.Warning($"{this}: null value submitted to clipboard");
                // A null argument empties the clipboard. Otherwise the list is copied, so later
                // changes to the caller's list have no effect.
                _items = items?.ToList() ?? new List<ClipboardItem>();
                _messenger.Send(new ClipboardStateChangedMessage(_items));
            }
        }

        /// <inheritdoc />
        public async Task<ClipboardItem> PopAsync(ObjectType objectType, CancellationToken cancellationToken)
        {
            using (await _itemsLock.WriterLockAsync(cancellationToken))
            {
                // Returns the first matching item in list order. Only one item is removed even if
                // several share the object type.
                var item = _items.Where(i => i.TaskItem.ObjectType.Equals(objectType)).FirstOrDefault();

                if (item != null)
                {
                    _items.Remove(item);
                    _messenger.Send(new ClipboardStateChangedMessage(_items));
                }

                // Null when no item has the object type; in that case nothing is removed and no
                // message is sent.
                return item;
            }
        }
    }
}
