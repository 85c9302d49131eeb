/*
 * Identifies the review task type: it has the same whitelist and Workflow right as the
 * request-review identifier, but it is not advertised.
 */
using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    public class DocumentReviewTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise
        {
            get { return false; }
        }

        /// <summary>
        /// The whitelist's single entry, an update-stage identifier, is created anew on each call.
        /// </summary>
        public List<ITaskIdentifier> GetConcurrentTaskWhitelist()
        {
            return new List<ITaskIdentifier>() 
            { 
                new DocumentUpdateStageTaskIdentifier() 
            };
        }

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.Workflow;

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        /// <summary>
        /// Equality is passed to the HashCompare extension from Internal.Build.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.HashCompare(obj);
        }
    }
}
