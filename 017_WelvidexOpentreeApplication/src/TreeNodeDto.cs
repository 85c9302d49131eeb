using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a requested persisted tree state node.
    /// </summary>
    public class TreeNodeDto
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
        ///     The Id of the node's parent entity.
        /// </summary>
        public long ParentId { get; set; }

        /// <summary>
        ///     The name of the node's entity.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     The type of the node's entity.
        /// </summary>
        public ContentType Type { get; set; }

        /// <summary>
        ///     A collection containing child nodes.
        /// </summary>
        public List<TreeChildNodeDto> Children { get; set; }
    }
}
