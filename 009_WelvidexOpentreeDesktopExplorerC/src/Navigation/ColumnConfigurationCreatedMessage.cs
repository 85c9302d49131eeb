/*
 * Message wrapping a newly created ColumnConfiguration. A null configuration throws at
 * construction, but the public setter does not repeat that check.
 */
using System;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class ColumnConfigurationCreatedMessage
    {
        public ColumnConfiguration ColumnConfiguration { get; set; }

        public ColumnConfigurationCreatedMessage(ColumnConfiguration configuration)
        {
            this.ColumnConfiguration = configuration ?? throw new System.ArgumentNullException(nameof(configuration));
        }
    }
}
