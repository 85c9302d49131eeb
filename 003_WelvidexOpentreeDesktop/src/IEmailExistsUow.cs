namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Asks whether an e-mail address is already taken.
    /// </summary>
    public interface IEmailExistsUow : IUnitOfWork<bool>
    {
    }
}
