namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches the source name
    /// </summary>
    public class SourceNameCriteriaDto : InstanceCriteriaDto
    {
    }
}
