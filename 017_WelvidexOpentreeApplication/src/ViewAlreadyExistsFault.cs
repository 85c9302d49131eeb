using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents that the view already exists.
    /// </summary>
    public class ViewAlreadyExistsFault
    {
        /// <summary>
        ///     The Id of view.
        /// </summary>
        public Guid ViewId { get; set; }
    }
}
