using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines the basic functionality of interface to a data set. Every data set (also called a store) must
    /// be able to access its own properties (which we call the Properties element), cannot have more than one 
    /// element of any one type and can be cleared back to default state. Notifications can also be sent
    /// by the wrapped services (which will appear as elements).
    /// </summary>
    [ComVisible(false)]
    public interface IAbstractModel<TModelElementType> : IDisposable
        where TModelElementType : IModelElement
    {
        /// <summary>
        /// Gets the object packaging the concept of communication between an object and its properties.
        /// </summary>
        IModelMessenger Messenger { get; }

        /// <summary>
        /// Gets the masked backing field.
        /// </summary>
        ReadOnlyCollection<TModelElementType> Elements { get; }

        /// <summary>
        /// Add an element to the store. As a rule we don't want duplicate elements
        /// so if the element type exists it should throw an exception.
        /// </summary>
        /// <param name="element">The element.</param>
        void AddElement(TModelElementType element, bool replace = false);

        /// <summary>
        /// Remove the specified element from the list of elements.
        /// </summary>
        void RemoveElement(TModelElementType element);

        /// <summary>
        /// Remove the specified element from the list of elements if it
        /// exists.
        /// </summary>
        void RemoveElementOfType(Type elementType);

        /// <summary>
        /// Remove the specified element from the list of elements if it
        /// exists.
        /// </summary>
        void RemoveElementOfType<TElementType>()
            where TElementType : IModelElement;

        /// <summary>
        /// Tests to see if the element exists in the store.
        /// </summary>
        bool ContainsElement(Type elementType);

        /// <summary>
        /// Tests to see if the element exists in the store.
        /// </summary>
        bool ContainsElement(TModelElementType element);

        /// <summary>
        /// Tests to see if the element exists in the store.
        /// </summary>
        bool ContainsElement<TElementType>()
            where TElementType : IModelElement;

        /// <summary>
        /// Gets the element of the specified type.
        /// </summary>
        /// <exception cref="ModelElementNotFoundException"/>
        TElementType GetElement<TElementType>()
            where TElementType : IModelElement;

        /// <summary>
        /// Tries to returns the element of the specified type. Does not throw if the element
        /// does not exist, instead returns null.
        /// </summary>
        TElementType TryGetElement<TElementType>()
            where TElementType : IModelElement;

        /// <summary>
        /// Empties the list of elements.
        /// </summary>
        void ClearElements();
    }

    /// <summary>
    /// Define an abstract model.
    /// </summary>
    [ComVisible(false)]
    public interface IAbstractModel<TModelElementType, TPropertiesElement> :
        IAbstractModel<TModelElementType>
        where TModelElementType : IModelElement
        where TPropertiesElement : IModelElement
    {
        /// <summary>
        /// The properties of the model.
        /// </summary>
        TPropertiesElement Properties { get; }
    }
}
