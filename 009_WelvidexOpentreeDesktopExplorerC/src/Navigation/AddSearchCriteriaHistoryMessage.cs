/*
 * Message carrying a criteria string. The constructor rejects null, empty or whitespace-only text
 * with ArgumentNullException.
 */
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class AddSearchCriteriaHistoryMessage
    {
        public string CriteriaDtoString { get; set; }

        public AddSearchCriteriaHistoryMessage(string criteriaDtoString)
        {
            // Whitespace-only input such as "  " also throws here, though the public setter can
            // still assign any value later.
            if (String.IsNullOrWhiteSpace(criteriaDtoString)) throw new ArgumentNullException(nameof(criteriaDtoString));

            this.CriteriaDtoString = criteriaDtoString;
        }
    }
}
