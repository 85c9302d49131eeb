namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Records that a side panel was opened.
    /// </summary>
    public interface ISidePanelOpenedUow : IUnitOfWork
    {
    }
}
