namespace Welvidex.Opentree.Application;

/// <summary>
/// A version inside a series; Sequence gives its order.
/// </summary>
public class VersionDto
{
    public long Id { get; set; }
    public long VersionSeriesId { get; set; }
    public string Alias { get; set; }
    public long Sequence { get; set; }
}
