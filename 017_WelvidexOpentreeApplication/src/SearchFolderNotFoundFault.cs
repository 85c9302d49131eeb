using ProtoBuf;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault for getting a search folder that wasn't found
    /// </summary>
    [ProtoContract]
    public class SearchFolderNotFoundFault
    {
        /// <summary>
        /// Gets or sets the search folder id value
        /// </summary>
        [ProtoMember(1)]
        public int SearchFolderId { get; set; }
    }
}
