using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select folder keyword values.
    /// </summary>
    public interface IGetSelectFolderKeywordValuesUow : IUnitOfWork<SelectFolderKeywordValuesActionGetResponse>
    {
    }
}
