namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches the STAGE_ID
    /// </summary>
    public class StageCriteriaDto : CriteriaDto
    {
    }
}
