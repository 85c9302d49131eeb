/*
 * Lists configuration summaries (id, name, source) with the Guid of the selected configuration,
 * which is Guid.Empty until set.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class GetAvailableColumnConfigurationsResponse
{
    public Guid SelectedConfiguration { get; set; }

    /// <summary>
    /// Initialised empty so callers can add summaries without a null check.
    /// </summary>
    public List<ColumnConfigurationSummaryDto> ColumnConfigurations { get; set; } =
        new List<ColumnConfigurationSummaryDto>();
}

public class ColumnConfigurationSummaryDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public ContainerConfigurationSourceDto Source { get; set; }
}
