using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select copy intents.
    /// </summary>
    public interface IGetSelectCopyIntentsUow : IUnitOfWork<SelectCopyIntentActionGetResponse>
    {
    }
}
