using System;
using System.Collections.Generic;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// The mode tells handlers which navigation mode the columns belong to. The list must not be
    /// null.
    /// </summary>
    public class ColumnDefinitionMessage
    {
        public List<ColumnDefinition> Columns { get; set; }
        public FolderNavigationMode Mode { get; }

        public ColumnDefinitionMessage(FolderNavigationMode mode, List<ColumnDefinition> columns)
        {
            this.Mode = mode;
            this.Columns = columns ?? throw new ArgumentNullException(nameof(columns));
        }
    }
}
