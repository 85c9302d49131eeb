using System;
using System.Runtime.Serialization;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// A fault sent by a service in a Bad Request response; the caller catches it without knowing
    /// its detail type.
    /// </summary>
    [Serializable]
    public class WebApiFaultException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebApiFaultException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public WebApiFaultException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Restores the fault from its serialised form.
        /// </summary>
        protected WebApiFaultException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// A fault that carries its detail to the caller; see <see cref="WebApiFault"/>.
    /// </summary>
    /// <typeparam name="TDetail">The detail type.</typeparam>
    [Serializable]
    public class WebApiFaultException<TDetail> : WebApiFaultException
    {
        /// <summary>
        /// Gets the fault detail.
        /// </summary>
        public TDetail Fault { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebApiFaultException{TDetail}"/> class.
        /// </summary>
        /// <param name="fault">The fault detail.</param>
        public WebApiFaultException(TDetail fault)
            : base(typeof(TDetail).Name)
        {
            Fault = fault;
        }

        /// <summary>
        /// Restores the fault and its detail from its serialised form.
        /// </summary>
        protected WebApiFaultException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Fault = (TDetail)info.GetValue(nameof(Fault), typeof(TDetail));
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(Fault), Fault, typeof(TDetail));
        }
    }
}
