namespace Welvidex.Opentree
{
    /// <summary>
    /// An element that a model holds; a model holds one element of each type.
    /// </summary>
    public interface IModelElement
    {
    }
}
