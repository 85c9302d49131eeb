using System;
using Serilog.Events;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines an object which can be used to obtain information about
    /// the current product.
    /// </summary>
    public interface ICoreProductElement : ICoreElement
    {
        /// <summary>
        /// Gets the identifier of the product.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the name of the product.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Set by ICoreProductElement.Initialise.
        /// </summary>
        LogEventLevel LogLevel { get; set; }

        /// <summary>
        /// Initialises the product information.
        /// </summary>
        void Initialise(
            Guid id,
            string name);

        /// <summary>
        /// Counts running processes whose name matches the current process, ignoring case. The
        /// current process is included, so the result is at least 1 when listing is allowed.
        /// </summary>
        int GetInstanceCount();
    }
}
