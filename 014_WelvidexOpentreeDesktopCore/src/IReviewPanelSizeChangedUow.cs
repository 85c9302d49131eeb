namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Records a new review panel size.
    /// </summary>
    public interface IReviewPanelSizeChangedUow : IUnitOfWork
    {
    }
}
