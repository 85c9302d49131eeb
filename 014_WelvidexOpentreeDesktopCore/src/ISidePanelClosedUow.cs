namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Records that a side panel was closed.
    /// </summary>
    public interface ISidePanelClosedUow : IUnitOfWork
    {
    }
}
