namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches a version date
    /// </summary>
    public class VersionDateCriteriaDto : InstanceCriteriaDto
    {
    }
}
