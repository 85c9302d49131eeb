using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select copy folder keyword values.
    /// </summary>
    public interface IGetSelectCopyFolderKeywordValuesUow : IUnitOfWork<SelectCopyFolderKeywordValuesActionGetResponse>
    {
    }
}
