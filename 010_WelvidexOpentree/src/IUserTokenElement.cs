namespace Welvidex.Opentree
{
    /// <summary>
    /// An element of the <see cref="IClusterIdentityElement"/>, kept with the user's token.
    /// </summary>
    public interface IUserTokenElement : IModelElement
    {
    }
}
