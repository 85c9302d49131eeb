/*
 * Holds a settable list of comment strings that stays null until assigned.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class TestInteractiveActionGetResponse
    {
        public List<string> Comments { get; set; }
    }
}
