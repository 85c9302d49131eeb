/*
 * Returns view descriptions in a list that starts null.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class GetViewsResponse
{
    public List<ViewDto> Views { get; set; }
}
