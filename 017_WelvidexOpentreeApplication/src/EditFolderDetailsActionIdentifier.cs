namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="EditFolderDetailsAction"/>.
    /// </summary>
    public class EditFolderDetailsActionIdentifier : IActionIdentifier
    {
    }
}
