/*
 * Returns the top-level column definition groups; the list starts null.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class GetAllColumnDefinitionsResponse
{
    public List<ColumnDefinitionGroupDto> ColumnDefinitionGroups { get; set; }
}
