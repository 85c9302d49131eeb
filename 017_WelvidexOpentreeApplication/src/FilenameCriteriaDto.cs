namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches the FILENAME
    /// </summary>
    public class FilenameCriteriaDto : InstanceCriteriaDto
    {
    }
}
