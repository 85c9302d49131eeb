/*
 * Posts the keywords and values chosen for a folder; no default list.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectFolderKeywordValuesActionPostRequest
    {        
        public List<SelectedKeywordDto> Keywords { get; set; }
    }
}
