namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Records a new side panel size.
    /// </summary>
    public interface IPanelSizeChangedUow : IUnitOfWork
    {
    }
}
