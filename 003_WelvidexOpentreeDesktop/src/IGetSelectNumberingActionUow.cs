using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select numbering action.
    /// </summary>
    public interface IGetSelectNumberingActionUow : IUnitOfWork<SelectNumberingActionGetResponse>
    {
    }
}
