using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select template intents.
    /// </summary>
    public interface IGetSelectTemplateIntentsUow : IUnitOfWork<SelectTemplateIntentActionGetResponse>
    {
    }
}
