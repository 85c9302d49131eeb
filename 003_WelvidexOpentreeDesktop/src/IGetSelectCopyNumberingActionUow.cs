using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select copy numbering action.
    /// </summary>
    public interface IGetSelectCopyNumberingActionUow : IUnitOfWork<SelectCopyNumberingActionGetResponse>
    {
    }
}
