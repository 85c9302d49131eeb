namespace Welvidex.Opentree
{
    /// <summary>
    /// The core refresh-token command (<see cref="DefaultRefreshTokenCommand"/>), which asks the identity
    /// service itself; a program's own <see cref="IRefreshTokenCommand"/> may hand on to it.
    /// </summary>
    public interface ICoreRefreshTokenCommand : IRefreshTokenCommand
    {
    }
}
