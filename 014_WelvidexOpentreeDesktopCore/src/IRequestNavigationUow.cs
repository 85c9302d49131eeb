namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Asks the server to navigate the user's views to the path given on the command line.
    /// </summary>
    public interface IRequestNavigationUow : IUnitOfWork
    {
    }
}
