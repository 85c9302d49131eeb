/*
 * Identifies the replace task type: it is not advertised, has an empty concurrent-task whitelist,
 * and needs the AuthorDocuments right.
 */
using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    public class DocumentReplaceTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise
        {
            get { return false; }
        }

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist()
        {
            return new List<ITaskIdentifier>();
        }

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.AuthorDocuments;

        /// <summary>
        /// Hashing on the runtime type gives all instances the same hash code, whether they are
        /// used as dictionary keys or as set members.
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
