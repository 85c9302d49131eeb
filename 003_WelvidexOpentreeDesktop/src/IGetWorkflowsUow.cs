using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Lists the workflows of a context.
    /// </summary>
    public interface IGetWorkflowsUow : IUnitOfWork<GetWorkflowsResponse>
    {
    }
}
