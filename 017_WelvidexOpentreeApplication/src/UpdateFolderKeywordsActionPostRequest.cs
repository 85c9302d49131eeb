/*
 * Empty request body posted for the update folder keywords action.
 */
namespace Welvidex.Opentree.Application
{
    public class UpdateFolderKeywordsActionPostRequest
    {        
    }
}
