namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Deletes a column configuration.
    /// </summary>
    public interface IDeleteColumnConfigurationUow : IUnitOfWork
    {
    }
}
