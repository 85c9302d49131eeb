/*
 * Holds a named column layout: its source, sort column, sort order and an ordered list of column
 * definitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welvidex.Opentree.Application;

public class ColumnConfiguration
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public ContainerConfigurationSourceDto Source { get; set; }
    public ColumnDefinition SortColumn { get; set; }
    public SortColumnOrder SortOrder { get; set; }

    public List<ColumnDefinition> Columns { get; set; } = new List<ColumnDefinition>();

    /// <summary>
    /// Parameterless path: Id stays Guid.Empty and Columns keeps the empty list from its
    /// initialiser.
    /// </summary>
    public ColumnConfiguration()
    {
    }
    
    public ColumnConfiguration(string name, ContainerConfigurationSourceDto source, ColumnDefinition sortColumn, SortColumnOrder sortOrder, params ColumnDefinition[] containerDefinitions)
    {
        // Each call mints a fresh Id, so two configurations built from identical arguments still
        // get different Ids.
        Id   = Guid.NewGuid();
        Name = name;
        Source = source;
        SortColumn = sortColumn;
        SortOrder = sortOrder;
        // ToList copies the params array, so later changes to the caller's array do not reach
        // Columns; passing no columns yields an empty list.
        Columns = containerDefinitions.ToList();
    }
}
