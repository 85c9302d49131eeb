/*
 * Three read-only strings; DefaultScope is not part of this contract.
 */
namespace Welvidex.Opentree.Identity
{
    public interface INotification
    {
        string Action { get; }

        string Context { get; }

        string UserDisplayName { get; }
    }
}
