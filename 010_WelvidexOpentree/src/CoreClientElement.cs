using System;
using System.Collections.Generic;
using System.IO;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Represents the user's storage location.
    /// </summary>
    public class CoreClientElement : ICoreClientElement
    {
        /// <summary>
        /// Names are read on every access to UserDataPath. Before the product is initialised its
        /// Name is null, and Path.Combine then throws ArgumentNullException. For example, the path
        /// is &lt;ApplicationData&gt;\&lt;company Name&gt;\&lt;product Name&gt;.
        /// </summary>
        private ICoreCompanyElement _companyElement;
        private ICoreProductElement _productElement;

        /// <summary>
        /// Gets the user's data path.
        /// </summary>
        public string UserDataPath =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                _companyElement.Name,
                _productElement.Name);

        /// <summary>
        /// Gets a list of service dependencies. These are given to all RESTful service agents and do not apply
        /// to non-standard services such as the SessionManager and WarehouseManager. The client will only use
        /// services that it knows it can work with. The service resolver is backwards compatible and will supply
        /// services that have a version greater or equal to the minimum version specified in this list, but it
        /// will not use a service that is a prior version than specified.
        /// </summary>
        public List<ServiceDependency> Dependencies { get; }

        /// <summary>
        /// Internal so that instances come from Client(), which supplies the model's own company
        /// and product elements.
        /// </summary>
        internal CoreClientElement(
            ICoreCompanyElement companyElement,
            ICoreProductElement productElement)
        {
            this._companyElement = companyElement;
            this._productElement = productElement;
            this.Dependencies = new List<ServiceDependency>();
        }
    }
}
