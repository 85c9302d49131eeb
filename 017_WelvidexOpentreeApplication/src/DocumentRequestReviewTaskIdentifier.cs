/*
 * Identifies the request-review task type: it is advertised, needs the Workflow right, and
 * whitelists only the update-stage task to run alongside it.
 */
using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    public class DocumentRequestReviewTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise
        {
            get { return true; }
        }

        /// <summary>
        /// Builds a new one-item list on every call, so a caller can change the result without
        /// affecting later calls.
        /// </summary>
        public List<ITaskIdentifier> GetConcurrentTaskWhitelist()
        {
            return new List<ITaskIdentifier>() 
            { 
                new DocumentUpdateStageTaskIdentifier() 
            };
        }

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.Workflow;

        /// <summary>
        /// The hash depends only on the runtime type, so all instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return this.HashCompare(obj);
        }
    }
}
