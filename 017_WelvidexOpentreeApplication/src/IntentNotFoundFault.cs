/*
 * Signals a missing intent, carrying the Id that was requested.
 */
namespace Welvidex.Opentree.Application
{
    public class IntentNotFoundFault
    {
        public long Id { get; set; }
    }
}
