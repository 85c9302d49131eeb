/*
 * Request that sets the reference checkout policy, a dependency type, for one view.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class UpdateReferenceCheckOutPolicyRequest
    {
        public Guid ViewId { get; set; }
        public ReferenceDependencyType ReferenceCheckoutPolicy { get; set; }
    }
}
