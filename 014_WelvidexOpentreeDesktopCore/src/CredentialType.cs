namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Kinds of credential the application keeps in Credential Manager. Generic is the Win32
    /// CRED_TYPE_GENERIC value, and the access token is that credential; the refresh token is kept
    /// as a generic credential under its own target name (see <see cref="CredentialManager"/>).
    /// </summary>
    public enum CredentialType : uint
    {
        Generic = 1,
        Token = Generic,
        Refresh = 0x100
    }
}
