/*
 * Identifies the view-attached task type: it is advertised, has an empty concurrent-task
 * whitelist, and returns string.Empty as its required right instead of a product right constant.
 */
using System.Collections.Generic;
using Welvidex.Opentree.Identity;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    public class DocumentViewAttachedTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise
        {
            get { return true; }
        }

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist()
        {
            return new List<ITaskIdentifier>();
        }

        public string RequiredRight => string.Empty;

        /// <summary>
        /// The hash comes from the type alone, so all instances are equal.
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
