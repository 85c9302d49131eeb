/*
 * Has no members, so its type alone signals the event.
 */
namespace Welvidex.Opentree.Application;

public class SidePanelClosedRequest
{
}
