/*
 * Returns intents as a list of IntentDto trees, with no default list.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class GetIntentsResponse
    {
        public List<IntentDto> Intents { get; set; }
    }
}
