using System;
using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Extensions for ActionResult
    /// </summary>
    public static class WebApiResult
    {
        /// <summary>
        /// Returns a successful ActionResult with embedded object
        /// </summary>
        /// <typeparam name="TValueType">TValueType</typeparam>
        /// <param name="value">Value</param>
        /// <returns>ActionResult</returns>
        /// <exception cref="WebApiFaultException{ArgumentNullFault}">Throws WebApiFaultException ArgumentNullFault</exception>
        public static ActionResult<TValueType> Ok<TValueType>(TValueType value)
        {
            var result = value;

            // For a non-nullable value type this test is always false, so only reference and
            // nullable types can fail here.
            if (result == null)
            {
                throw Fault(new ArgumentNullFault(nameof(value)));
            }

            return new ActionResult<TValueType>(result);
        }

        /// <summary>
        /// Create a WebApiFault fault
        /// </summary>
        /// <typeparam name="TDetail">Exception detail type</typeparam>
        /// <param name="fault">Fault</param>
        /// <returns>WebApiFaultException</returns>
        public static WebApiFaultException<TDetail> Fault<TDetail>(TDetail fault)
        {
            // Returns the exception without throwing it; the caller has to throw it, as Ok does.
            return new WebApiFaultException<TDetail>(fault);
        }
    }
}
