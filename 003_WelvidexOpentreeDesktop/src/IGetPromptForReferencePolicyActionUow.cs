using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get prompt for reference policy action.
    /// </summary>
    public interface IGetPromptForReferencePolicyActionUow : IUnitOfWork<PromptForReferencePolicyActionGetResponse>
    {
    }
}
