namespace Welvidex.Opentree
{
    /// <summary>
    /// An element of the <see cref="ICoreModel"/>.
    /// </summary>
    public interface ICoreElement : IModelElement
    {
    }
}
