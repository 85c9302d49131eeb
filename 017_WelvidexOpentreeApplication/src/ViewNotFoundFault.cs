using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents that the view does not exist.
    /// </summary>
    public class ViewNotFoundFault
    {
        /// <summary>
        ///     The Id of view.
        /// </summary>
        public Guid ViewId { get; set; }
    }
}
