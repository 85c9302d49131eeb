/*
 * Input for creating an intent, carrying only the new intent's name.
 */
namespace Welvidex.Opentree.Application
{
    public class CreateIntentRequest
    {
        public string Name { get; set; }
    }
}
