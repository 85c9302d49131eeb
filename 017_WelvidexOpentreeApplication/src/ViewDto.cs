using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a user's view.
    /// </summary>
    public class ViewDto
    {
        /// <summary>
        ///     Holds the Id of the view.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        ///     Hold the current path of the view.
        /// </summary>
        public PathCriteriaItemValueDto CurrentPath { get; set; }
    }
}
