/*
 * The read-only action, context and user display text that each notification exposes.
 */
namespace Welvidex.Opentree.Application
{
    public interface INotification
    {
        string Action { get; }
        string Context { get; }
        string UserDisplayName { get; }
    }
}
