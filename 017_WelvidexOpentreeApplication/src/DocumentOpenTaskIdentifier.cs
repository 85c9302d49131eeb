using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Identifier for opening a document read-only; it is advertised and needs no right.
    /// </summary>
    public class DocumentOpenTaskIdentifier : ITaskIdentifier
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
