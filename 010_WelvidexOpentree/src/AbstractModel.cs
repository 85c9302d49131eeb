/*
 * Keeps a list of model elements and finds, adds and removes them by type. The list sits behind a
 * reader/writer lock, and matching uses type assignability, so asking for an interface or base
 * type finds the element that implements it. Adding an element connects it to the shared
 * ModelMessenger. Removing an element unregisters it and disposes it, and disposing the model
 * disposes and clears every element. The two-parameter subclass adds Properties, which is a
 * GetElement lookup for one chosen element type.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace Welvidex.Opentree
{
    /// <inheritdoc />
    /// <typeparam name="TModelElementType"></typeparam>
    /// <typeparam name="TPropertiesElement"></typeparam>
    [ComVisible(false)]
    public abstract class AbstractModel<TModelElementType, TPropertiesElement> : AbstractModel<TModelElementType>
        where TModelElementType : IModelElement
        where TPropertiesElement : IModelElement
    {
        /// <summary>
        /// Gets the properties element. Throws <see cref="InvalidOperationException"/> if not found.
        /// </summary>
        /// <value>The properties element.</value>
        public TPropertiesElement Properties => GetElement<TPropertiesElement>();
    }

    /// <inheritdoc />
    /// <summary>
    /// Implementation of model.
    /// </summary>
    /// <seealso cref="T:Welvidex.Opentree.IModel`1" />
    [ComVisible(false)]
    public abstract class AbstractModel<TModelElementType> : IAbstractModel<TModelElementType>
        where TModelElementType : IModelElement
    {
        /// <summary>
        /// Guards _elements: reads go through EnterReadLock and changes through EnterWriteLock,
        /// each scoped by a using block so the lock is released when an exception escapes.
        /// </summary>
        private LockWrapper _lockWrapper = new LockWrapper();

        /// <summary>
        /// One messenger is shared by every element of this model; it is handed to elements as they
        /// are added and unregistered from when they are removed.
        /// </summary>
        private ModelMessenger _messenger = new ModelMessenger();

        /// <inheritdoc />
        public IModelMessenger Messenger => _messenger;

        /// <inheritdoc />
        public ReadOnlyCollection<TModelElementType> Elements
        {
            get
            {
                using (_lockWrapper.EnterReadLock())
                {
                    // Returns a copy taken under the read lock, so callers can enumerate it
                    // without holding the lock and later adds or removes do not change it.
                    return _elements == null ? null : new ReadOnlyCollection<TModelElementType>(_elements.ToList());
                }
            }
        }

        private System.Collections.Generic.IList<TModelElementType> _elements = new System.Collections.Generic.List<TModelElementType>();

        /// <inheritdoc />
        public virtual void AddElement(TModelElementType element, bool replace = false)
        {
            // A null element is rejected with IncorrectElementTypeException rather than
            // ArgumentNullException.
            if (element == null)
            {
                throw new IncorrectElementTypeException();
            }

            using (_lockWrapper.EnterWriteLock())
            {
                // The match is on the new element's runtime type. Without replace, a second
                // element of the same type is added beside the first, and GetElement for that type
                // then throws because Single finds two.
                if (replace && ContainsElement(element.GetType()))
                {
                    // This removes the existing element of the same type, not the passed instance,
                    // which is added just below.
                    RemoveElement(element);
                }

                _elements.Add(element);

                // allow elements to get standard messages
                if (element is IInternalPropertiesElement internalPropertiesElement)
                {
                    internalPropertiesElement.Messenger = _messenger;
                }

                // allow elements with child elements with notifications to register for child element messages
                if (element is IParentMessengerElement parentMessengerElement)
                {
                    parentMessengerElement.RegisterForNotifications(_messenger);
                }
                else if (element is IStandardMessengerElement child)
                {
                    // allow certain standard elements to register for standard messages
                    child.RegisterForNotifications(_messenger);
                }
            }
        }

        /// <inheritdoc />
        public virtual void RemoveElement(TModelElementType element) => RemoveElementOfType(element.GetType());

        /// <inheritdoc />
        public virtual void RemoveElementOfType(Type elementType)
        {
            // Only types assignable to TModelElementType are valid queries; anything else throws
            // before the lock is taken.
            if (!typeof(TModelElementType).IsAssignableFrom(elementType))
            {
                throw new IncorrectElementTypeException();
            }

            using (_lockWrapper.EnterWriteLock())
            {
                // SingleOrDefault throws InvalidOperationException when two elements match, and
                // returns null when none match, which becomes ObjectNotFoundInCollectionException.
                var element = _elements.SingleOrDefault(x => elementType.IsAssignableFrom(x.GetType()));
                if (element == null)
                {
                    throw new ObjectNotFoundInCollectionException();
                }

                // The order is removal from the list, then from the messenger, then Dispose, so a
                // disposed element is never still in the collection.
                _elements.Remove(element);
                _messenger.Unregister(element);

                if (element is IDisposable dispElement)
                {
                    dispElement.Dispose();
                }
            }
        }

        /// <inheritdoc />
        public virtual void RemoveElementOfType<TElementType>()
            where TElementType : IModelElement
        {
            if (!typeof(TModelElementType).IsAssignableFrom(typeof(TElementType)))
            {
                throw new IncorrectElementTypeException();
            }

            using (_lockWrapper.EnterWriteLock())
            {
                // Enumerates the Elements snapshot rather than _elements, so the Remove calls in
                // the loop do not invalidate the enumeration. Unlike the Type overload, zero
                // matches is not an error and several matches are all removed.
                var elements = Elements.OfType<TElementType>().Cast<TModelElementType>();

                // Remove element from Model and Messenger
                foreach (var element in elements)
                {
                    _elements.Remove(element);
                    _messenger.Unregister(element);
                    if (element is IDisposable dispElement)
                    {
                        dispElement.Dispose();
                    }
                }
            }
        }

        /// <inheritdoc />
        public bool ContainsElement(TModelElementType element) => ContainsElement(element.GetType());

        /// <inheritdoc />
        public bool ContainsElement(Type elementType)
        {
            if (!typeof(TModelElementType).IsAssignableFrom(elementType))
            {
                throw new IncorrectElementTypeException();
            }

            if (_elements == null)
            {
                return false;
            }

            using (_lockWrapper.EnterReadLock())
            {
                // Example: if the only element derives from a base type B, asking for typeof(B)
                // returns true because the match uses IsAssignableFrom.
                return _elements.Where(x => elementType.IsAssignableFrom(x.GetType())).Any();
            }
        }

        /// <inheritdoc />
        public bool ContainsElement<TElementType>()
            where TElementType : IModelElement
        {
            if (!typeof(TModelElementType).IsAssignableFrom(typeof(TElementType)))
            {
                throw new IncorrectElementTypeException();
            }

            if (_elements == null)
            {
                return false;
            }

            using (_lockWrapper.EnterReadLock())
            {
                // OfType applies the same assignability test as the Type overload.
                return _elements.OfType<TElementType>().Any();
            }
        }

        /// <inheritdoc />
        public TElementType GetElement<TElementType>()
            where TElementType : IModelElement
        {
            if (!typeof(TModelElementType).IsAssignableFrom(typeof(TElementType)))
            {
                throw new IncorrectElementTypeException();
            }

            if (_elements == null)
            {
                return default(TElementType);
            }

            using (_lockWrapper.EnterReadLock())
            {
                // Single throws InvalidOperationException when no element or more than one element
                // matches; Properties relies on this to throw when its element is absent.
                return _elements.OfType<TElementType>().Single();
            }
        }

        /// <inheritdoc />
        public TElementType TryGetElement<TElementType>()
            where TElementType : IModelElement
        {
            if (!typeof(TModelElementType).IsAssignableFrom(typeof(TElementType)))
            {
                throw new IncorrectElementTypeException();
            }

            if (_elements == null)
            {
                return default(TElementType);
            }

            using (_lockWrapper.EnterReadLock())
            {
                // Returns default (null for reference types) when nothing matches, but still
                // throws when two elements match.
                return _elements.OfType<TElementType>().SingleOrDefault();
            }
        }

        /// <inheritdoc />
        public void ClearElements()
        {
            // Each element is disposed before the list is emptied; messenger registrations are
            // left as they are.
            using (_lockWrapper.EnterWriteLock())
            {
                // Dispose the elements
                foreach (var element in _elements)
                {
                    if (element is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }

                _elements.Clear();
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Dispose(true) runs ClearElements, so disposing the model disposes every element it
            // holds.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <inheritdoc />
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearElements();
            }
        }
    }
}
