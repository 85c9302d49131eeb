namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches the TEMPLATE ID
    /// </summary>
    public class TemplateCriteriaDto : CriteriaDto
    {
    }
}
