namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches the NUMBERING_ID
    /// </summary>
    public class NumberingSystemCriteriaDto : CriteriaDto
    {
    }
}
