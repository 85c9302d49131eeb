namespace Welvidex.Opentree
{
    /// <summary>
    /// An element of the <see cref="IClusterModel"/>.
    /// </summary>
    public interface IClusterElement : IModelElement
    {
    }
}
