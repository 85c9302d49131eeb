namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches the file type
    /// </summary>
    public class FileTypeCriteriaDto : CriteriaDto
    {
    }
}
