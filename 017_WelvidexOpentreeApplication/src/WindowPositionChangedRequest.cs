/*
 * Carries the new window X and Y position; null until set.
 */
namespace Welvidex.Opentree.Application;

public class WindowPositionChangedRequest
{
    public ViewPositionDto Position { get; set; }
}
