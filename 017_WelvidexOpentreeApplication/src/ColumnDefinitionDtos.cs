/*
 * Describes a tree of column groups: each group nests child groups and lists columns with a
 * selected flag and a visible position.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class ColumnDefinitionSelectionDto
{
    public ColumnDefinition Column { get; set; }
    public bool Selected { get; set; }
    public int VisiblePosition { get; set; }
}

public class ColumnDefinitionGroupDto
{
    public ColumnDefinitionGroupType GroupType { get; set; }
    public string Name { get; set; }

    /// <summary>
    /// Neither list is initialised, so both start null until set.
    /// </summary>
    public List<ColumnDefinitionGroupDto> ChildGroups { get; set; }
    public List<ColumnDefinitionSelectionDto> Columns { get; set; }
}
