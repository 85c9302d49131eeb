/*
 * Gives this service a fixed product id, a name and a list of securable type names.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    public class ProductDescription : IProductDescription
    {
        public Guid ProductId { get; } = Guid.Parse("FAE88E42-AF59-42B5-A7E2-DB46FDC556F5");
        public string ProductName { get; } = "Security Microservice";
        /// <summary>
        /// These are literal strings rather than ProductSecurableTypes constants, and Securable is
        /// not among them, so both places must be kept in step by hand.
        /// </summary>
        public List<string> SecurableTypes = new List<string>()
        {
            "Administration",
            "QuatatorAccount",
            "Cabinet",
            "Drawer"
        };
    }
}
