namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a major version criteria
    /// </summary>
    public class MajorVersionCriteriaDto : CriteriaDto
    {
    }
}
