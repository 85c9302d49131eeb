using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Identifier for deleting documents; it is advertised and needs the ManageDocuments right.
    /// </summary>
    public class DocumentDeleteTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise
        {
            get { return true; }
        }

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist()
        {
            return new List<ITaskIdentifier>();
        }

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.ManageDocuments;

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
