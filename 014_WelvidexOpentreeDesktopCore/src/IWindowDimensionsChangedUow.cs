namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Records the main window's size.
    /// </summary>
    public interface IWindowDimensionsChangedUow : IUnitOfWork
    {
    }
}
