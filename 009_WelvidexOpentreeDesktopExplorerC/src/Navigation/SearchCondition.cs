/*
 * Names one search condition and holds the list of values it can take.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class SearchCondition
    {
        public string ConditionName { get; set; }

        public IList<SearchValue> Values { get; } = new List<SearchValue>();
    }
}
