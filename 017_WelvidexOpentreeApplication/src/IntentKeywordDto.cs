/*
 * Pairs a keyword with the requirement level it has within an intent.
 */
namespace Welvidex.Opentree.Application
{
    public class IntentKeywordDto 
    {
        public KeywordRequirement Required { get; set; }

        public KeywordDto Keyword { get; set; }
    }
}
