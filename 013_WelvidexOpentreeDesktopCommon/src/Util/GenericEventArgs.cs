using System;
using System.Diagnostics;

namespace Welvidex.Opentree.Desktop.Common.Util
{
    /// <summary>
    /// Carries one value with an event; the value is never null.
    /// </summary>
    public class GenericEventArgs<TObjectType> : EventArgs
    {
        private readonly TObjectType _eventValue;

        [DebuggerHidden]
        public GenericEventArgs(TObjectType eventValue)
            : base()
        {
            if (eventValue == null)
            {
                throw new ArgumentNullException(nameof(eventValue));
            }

            _eventValue = eventValue;
        }

        /// <summary>
        /// Never use this constructor, use this only when TObjectType is null and set param to eventValue an explicit null, because the object
        /// can't be get and you need to throw it!
        /// </summary>
        [DebuggerHidden]
        public GenericEventArgs(object eventValue)
            : base()
        {
            if (eventValue == null)
            {
                throw new ArgumentNullException(nameof(eventValue));
            }

            _eventValue = (TObjectType)eventValue;
        }

        #region Public Members

        public TObjectType EventValue
        {
            get { return _eventValue; }
        }

        #endregion //public Members
    }

    public static class GenericEventArgs
    {
        /// <summary>
        /// Lets the compiler infer TObjectType; a null argument of reference type binds to the
        /// object overload and still throws.
        /// </summary>
        public static GenericEventArgs<TObjectType> Create<TObjectType>(TObjectType eventValue)
        {
            return new GenericEventArgs<TObjectType>(eventValue);
        }
    }
}
