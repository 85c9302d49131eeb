using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select copy keyword values.
    /// </summary>
    public interface IGetSelectCopyKeywordValuesUow : IUnitOfWork<SelectCopyKeywordValuesActionGetResponse>
    {
    }
}
