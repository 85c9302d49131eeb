/*
 * Message carrying a column configuration summary and, through the two-argument constructor, a
 * list of column definitions. Columns stays null with the one-argument constructor. When a list is
 * passed, a null one throws only after the configuration check passes.
 */
using System;
using System.Collections.Generic;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class UpdateColumnConfigurationMessage
    {
        public ColumnConfigurationSummaryDto ColumnConfiguration { get; }
        public List<ColumnDefinition> Columns { get; }

        public UpdateColumnConfigurationMessage(ColumnConfigurationSummaryDto configuration)
        {
            this.ColumnConfiguration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        public UpdateColumnConfigurationMessage(ColumnConfigurationSummaryDto configuration, List<ColumnDefinition> columns)
            : this(configuration)
        {
            this.Columns = columns ?? throw new ArgumentNullException(nameof(columns));
        }
    }
}
