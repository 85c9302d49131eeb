using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select document keyword values.
    /// </summary>
    public interface IGetSelectDocumentKeywordValuesUow : IUnitOfWork<SelectDocumentKeywordValuesActionGetResponse>
    {
    }
}
