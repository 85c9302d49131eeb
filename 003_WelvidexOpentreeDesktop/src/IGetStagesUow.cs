using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Lists the workflow stages of a context.
    /// </summary>
    public interface IGetStagesUow : IUnitOfWork<GetStagesResponse>
    {
    }
}
