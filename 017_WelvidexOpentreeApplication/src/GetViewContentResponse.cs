/*
 * Requests a page by offset and size, both 0 by default, and returns the sort order, a numeric
 * sort column and the row items. Content starts empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class GetViewContentRequest
{
    public int PageOffset { get; set; }
    public int PageSize { get; set; }
}

public class GetViewContentResponse
{
    public SortOrderDto SortOrder { get; set; }
    public long SortColumn { get; set; }
    public List<RowItemDto> Content { get; set; } = new List<RowItemDto>();
}
