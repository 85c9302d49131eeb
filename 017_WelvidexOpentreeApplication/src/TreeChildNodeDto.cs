using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a requested persisted tree state child node.
    /// </summary>
    public class TreeChildNodeDto
    {
        /// <summary>
        ///     The Id of the node's entity.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        ///     The Uuid of the node's entity.
        /// </summary>
        public Guid Uuid { get; set; }

        /// <summary>
        ///     The name of the node's entity.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     The type of the node's entity.
        /// </summary>
        public ContentType Type { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the node is hidden.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the node has children.
        /// </summary>
        public bool HasChildren { get; set; }
    }
}
