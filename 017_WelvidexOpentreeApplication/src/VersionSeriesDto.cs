using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class VersionSeriesDto
{
    public long Id { get; set; }
    public string Alias { get; set; }
    /// <summary>
    /// Starts empty, so a series with no versions is an empty list.
    /// </summary>
    public List<VersionDto> Versions { get; set; } = new List<VersionDto>();
}
