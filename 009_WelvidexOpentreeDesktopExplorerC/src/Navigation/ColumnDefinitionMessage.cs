using System;
using System.Collections.Generic;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Whether the columns of a ColumnDefinitionMessage are those of a running search.
    /// </summary>
    public enum ColumnsRetrievalStatus
    {
        None,
        Searching
    }

    /// <summary>
    /// The mode tells handlers whether the columns belong to a search. The list must not be
    /// null.
    /// </summary>
    public class ColumnDefinitionMessage
    {
        public List<ColumnDefinition> Columns { get; set; }
        public ColumnsRetrievalStatus Mode { get; }

        public ColumnDefinitionMessage(ColumnsRetrievalStatus mode, List<ColumnDefinition> columns)
        {
            this.Mode = mode;
            this.Columns = columns ?? throw new ArgumentNullException(nameof(columns));
        }
    }
}
