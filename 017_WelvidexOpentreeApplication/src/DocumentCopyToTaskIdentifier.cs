/*
 * Identifies the copy-to task type: it is advertised, has an empty concurrent-task whitelist, and
 * requires the Workflow product right.
 */
using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    public class DocumentCopyToTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise
        {
            get { return true; }
        }

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist()
        {
            return new List<ITaskIdentifier>();
        }

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.Workflow;

        /// <summary>
        /// The hash comes only from the runtime type, so every instance gives the same value.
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
