namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: copy basic folder details action post.
    /// </summary>
    public interface ICopyBasicFolderDetailsActionPostUow : IUnitOfWork
    {
    }
}
