using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get post checkout action.
    /// </summary>
    public interface IGetPostCheckoutActionUow : IUnitOfWork<PostCheckoutActionGetResponse>
    {
    }
}
