using System;
using System.Runtime.ExceptionServices;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Create new instances of the <see cref="WebApiFaultException{TDetail}"/> on a WebApiConnection.
    /// </summary>
    public static class WebApiFault
    {
        /// <summary>
        /// Create an instance of a <see cref="WebApiFaultException{TDetail}"/> suitable for returning
        /// from an action result.
        /// <para>
        /// This version takes an instance of an exception that will also be returned in the deserialisation of the
        /// <see cref="WebApiFaultException{TDetail}"/>
        /// </para>
        /// <para>
        /// Note actual instance only is returned in any subsequent promotion
        /// of the exception
        /// </para>
        /// </summary>
        /// <typeparam name="TDetail">
        /// The detail type, a type derived from <see cref="Exception"/>.
        /// </typeparam>
        /// <param name="fault">
        /// The actual exception being thrown
        /// </param>
        /// <returns>
        /// A new instance of <see cref="WebApiFaultException{TDetail}"/> to be thrown.
        /// </returns>
        /// <seealso cref="ExceptionDispatchInfo">
        /// A simple mechanism to 'preserve' an actual exception type, stacktrace and the other formattable properties
        /// and to re-throw them on the other side where required
        /// </seealso>
        public static WebApiFaultException<TDetail> Create<TDetail>(TDetail fault)
        {
            // Nothing is thrown here; the caller throws or returns the wrapped fault. TDetail has
            // no constraint, so any type can be wrapped.
            return new WebApiFaultException<TDetail>(fault);
        }
    }
}
