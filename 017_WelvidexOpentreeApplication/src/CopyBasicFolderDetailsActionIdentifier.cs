/*
 * Empty class implementing IActionIdentifier; instances hold no data, only their type.
 */
namespace Welvidex.Opentree.Application
{
    public class CopyBasicFolderDetailsActionIdentifier : IActionIdentifier
    {

    }
}
