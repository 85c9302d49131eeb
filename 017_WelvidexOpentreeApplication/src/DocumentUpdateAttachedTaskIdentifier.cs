/*
 * Identifies the update-attached task type: it is not advertised, has no whitelisted concurrent
 * tasks, and requires the AuthorDocuments right.
 */
using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    public class DocumentUpdateAttachedTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise
        {
            get { return false; }
        }

        /// <summary>
        /// A new empty list is returned on each call.
        /// </summary>
        public List<ITaskIdentifier> GetConcurrentTaskWhitelist()
        {
            return new List<ITaskIdentifier>();
        }

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        /// <summary>
        /// Returns the type's hash, so any two instances give the same value.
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
