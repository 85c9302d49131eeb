using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select import intents.
    /// </summary>
    public interface IGetSelectImportIntentsUow : IUnitOfWork<SelectImportIntentsActionGetResponse>
    {
    }
}
