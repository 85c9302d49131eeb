using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a response to save a search new saved search profile
    /// </summary>
    public class SaveSearchProfileResponseDto
    {
        /// <summary>
        /// Gets or sets a id of the created search profile
        /// </summary>
        public Guid Id { get; set; }
    }
}
