/*
 * Declares a class with no members, so its instances carry no data.
 */
namespace Welvidex.Opentree.Application
{
    public class DiscardChangesActionPostRequest
    {
    }
}
