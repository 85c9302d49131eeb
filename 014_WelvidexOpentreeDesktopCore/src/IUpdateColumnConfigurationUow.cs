namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Updates a column configuration.
    /// </summary>
    public interface IUpdateColumnConfigurationUow : IUnitOfWork
    {
    }
}
