namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto tied to the Path
    /// </summary>
    public class PathCriteriaDto : CriteriaDto
    {
    }
}
