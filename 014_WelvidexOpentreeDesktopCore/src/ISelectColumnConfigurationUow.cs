namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Selects the column configuration of a view.
    /// </summary>
    public interface ISelectColumnConfigurationUow : IUnitOfWork
    {
    }
}
