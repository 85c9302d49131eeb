namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Records whether the ribbon is pinned.
    /// </summary>
    public interface IRibbonPinUpdatedUow : IUnitOfWork
    {
    }
}
