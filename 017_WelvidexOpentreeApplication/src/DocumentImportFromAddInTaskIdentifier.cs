using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Identifier for importing a document from an add-in; it is not advertised and needs the
    /// AuthorDocuments right.
    /// </summary>
    public class DocumentImportFromAddInTaskIdentifier : ITaskIdentifier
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
