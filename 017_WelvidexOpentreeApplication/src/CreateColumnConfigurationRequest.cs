/*
 * Carries the inputs for a new column configuration: name, ordered columns, source, sort column
 * and sort order. Columns starts null, not empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class CreateColumnConfigurationRequest
{
    public string Name { get; set; }

    public List<ColumnDefinition> Columns { get; set; }
    public ContainerConfigurationSourceDto Source { get; set; }
    public ColumnDefinition SortColumn { get; set; }
    public SortColumnOrder SortOrder { get; set; }
}
