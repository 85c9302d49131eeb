using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Identifier for the document that a copy-to task creates; it is not advertised and needs the
    /// AuthorDocuments right.
    /// </summary>
    public class DocumentCreateFromCopyToTaskIdentifier : ITaskIdentifier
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
