using System.Collections.Generic;
using Internal.Build;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Identifier for pasting copied folders into a folder; it is advertised and needs the
    /// ManageFolders right.
    /// </summary>
    public class FolderPasteFolderTaskIdentifier : ITaskIdentifier
    {
        public bool Advertise
        {
            get { return true; }
        }

        public List<ITaskIdentifier> GetConcurrentTaskWhitelist()
        {
            return new List<ITaskIdentifier>();
        }

        public string RequiredRight => Welvidex.Opentree.Identity.ProductRights.ManageFolders;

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
