/*
 * Carries the new pinned state as one flag, false by default.
 */
namespace Welvidex.Opentree.Application;

public class RibbonPinUpdatedRequest
{
    public bool IsRibbonPinned { get; set; }
}
