/*
 * Returns saved searches in a list that starts empty, not null.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class GetSavedSearchesResponse
{
    public List<SearchProperties> Searches { get; set; } = new List<SearchProperties>();

}
