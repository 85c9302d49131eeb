/*
 * An intent whose Intents list holds child intents, forming a tree; starts empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class IntentDto
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public List<IntentDto> Intents { get; set; } = new List<IntentDto>();
    }
}
