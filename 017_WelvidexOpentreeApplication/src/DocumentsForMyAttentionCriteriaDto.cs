namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a documents for my attention criteria
    /// </summary>
    public class DocumentsForMyAttentionCriteriaDto : CriteriaDto
    {
    }
}
