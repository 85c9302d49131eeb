namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a minor version criteria
    /// </summary>
    public class MinorVersionCriteriaDto : CriteriaDto
    {
    }
}
