namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post prompt for reference policy action.
    /// </summary>
    public interface IPostPromptForReferencePolicyActionUow : IUnitOfWork
    {
    }
}
