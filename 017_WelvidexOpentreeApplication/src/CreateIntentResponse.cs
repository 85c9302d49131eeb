/*
 * Returns the Guid identifier assigned to a newly created intent.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class CreateIntentResponse
    {
        public Guid Id { get; set; }
    }
}
