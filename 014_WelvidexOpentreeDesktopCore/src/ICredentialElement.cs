namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Defines the TCore's data contract element (POCO) <see cref="ICredentialElement"/>.
    /// </summary>
    public interface ICredentialElement : IUserTokenElement
    {
        /// <summary>
        /// Sets how long the stored credential lasts in Credential Manager.
        /// </summary>
        CredentialPersistence Persistence { get; set; }
    }
}
