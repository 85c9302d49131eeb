using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get discard changes action.
    /// </summary>
    public interface IGetDiscardChangesActionUow : IUnitOfWork<DiscardChangesActionGetResponse>
    {
    }
}
