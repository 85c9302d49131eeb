namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Records the main window's position.
    /// </summary>
    public interface IWindowPositionChangedUow : IUnitOfWork
    {
    }
}
