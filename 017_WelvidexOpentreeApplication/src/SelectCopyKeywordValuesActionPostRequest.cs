/*
 * Posts the keywords and values chosen for copying; no default list.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectCopyKeywordValuesActionPostRequest
    {        
        public List<SelectedKeywordDto> Keywords { get; set; }
    }
}
