/*
 * Fault that wraps a more specific bound-reference fault as its InnerFault.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class BoundReferenceValidationFailureFault
    {
        public IBoundReferenceFault InnerFault { get; set; }

        public BoundReferenceValidationFailureFault()
        {

        }

        /// <summary>
        /// Throws ArgumentNullException on null, unlike the parameterless constructor, which leaves
        /// InnerFault null.
        /// </summary>
        public BoundReferenceValidationFailureFault(IBoundReferenceFault innerFault) => this.InnerFault = innerFault ?? throw new ArgumentNullException(nameof(innerFault));
    }
}
