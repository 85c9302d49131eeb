using System;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Describes a context and the details of its last admin edit. AdminGroupId and AutoDisable are
    /// ints that default to 0. The date fields stay at DateTime.MinValue when they are not set.
    /// </summary>
    public class ContextDto
    {
        /// <summary>
        /// Gets the context id.
        /// </summary>
        public long ContextId { get; set; }

        /// <summary>
        /// Gets the name of the context.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the description of the context.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets the user Group ID of the at the Context GUI admin.
        /// </summary>
        public int AdminGroupId { get; set; } = 0;

        /// <summary>
        /// Gets a value indicating whether hosting info should be auto disabled based on administrator.
        /// </summary>
        public int AutoDisable { get; set; } = 0;

        /// <summary>
        /// Gets the date at which the last applet targeting this context was installed.
        /// </summary>
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// Gets the date and time at which the context was last modified in the admin GUI.
        /// </summary>
        public DateTime AdminDate { get; set; }

        /// <summary>
        /// Gets the name of the machine on which the context was last modified in the admin GUI.
        /// </summary>
        public string AdminMachine { get; set; }

        /// <summary>
        /// Gets the name of the user who last modified the context in the admin GUI.
        /// </summary>
        public string AdminUser { get; set; }
    }
}
