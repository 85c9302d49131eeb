using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Identifier for moving a document to another workflow stage; it is advertised and needs the
    /// Workflow right.
    /// </summary>
    public class DocumentUpdateStageTaskIdentifier : ITaskIdentifier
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
