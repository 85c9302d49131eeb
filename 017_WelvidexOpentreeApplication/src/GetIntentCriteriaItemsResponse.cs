using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents payload for the GetIntentCriteriaItems service operation
    /// </summary>
    public class GetIntentCriteriaItemsResponse
    {
        /// <summary>
        /// Gets or sets the list of <see cref="IntentDto" /> object
        /// </summary>
        public List<IntentDto> Intents { get; set; } = new List<IntentDto>();
    }
}
