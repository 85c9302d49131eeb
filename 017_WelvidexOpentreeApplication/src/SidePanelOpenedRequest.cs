/*
 * Carries the identifier of the side panel that was opened.
 */
namespace Welvidex.Opentree.Application;

public class SidePanelOpenedRequest
{
    public ISidePanelIdentifier SidePanelIdentifier { get; set; }
}
