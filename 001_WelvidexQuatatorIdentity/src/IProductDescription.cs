/*
 * Read-only id and name; ProductDescription implements it with fixed values.
 */
using System;

namespace Welvidex.Opentree.Identity {
    public interface IProductDescription {
        Guid ProductId { get; }

        string ProductName { get; }
    }
}
