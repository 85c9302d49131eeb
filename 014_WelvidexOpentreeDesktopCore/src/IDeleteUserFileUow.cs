namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Deletes a user file record.
    /// </summary>
    public interface IDeleteUserFileUow : IUnitOfWork
    {
    }
}
