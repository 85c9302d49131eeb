using ProtoBuf;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Request payload for the CreateSearchFolder operation
    /// </summary>
    [ProtoContract]
    public class CreateSearchFolderRequest
    {
        /// <summary>
        /// Gets or sets the search folder context id value
        /// </summary>
        [ProtoMember(1)]
        public int ContextId { get; set; }

        /// <summary>
        /// Gets or sets the search folder alias value
        /// </summary>
        [ProtoMember(2)]
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the search folder parent id value
        /// </summary>
        [ProtoMember(3)]
        public int ParentId { get; set; }

        /// <summary>
        /// Gets or sets whether the search folder should inherit permissions
        /// </summary>
        [ProtoMember(4)]
        public bool InheritPermissions { get; set; }
    }
}
