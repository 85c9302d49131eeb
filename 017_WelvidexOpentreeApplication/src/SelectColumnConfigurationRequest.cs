/*
 * Picks a column configuration by Guid for the given source.
 */
using System;

namespace Welvidex.Opentree.Application;

public class SelectColumnConfigurationRequest
{
    public Guid ColumnConfigurationId { get; set; }
    public ContainerConfigurationSourceDto Source { get; set; }
}
