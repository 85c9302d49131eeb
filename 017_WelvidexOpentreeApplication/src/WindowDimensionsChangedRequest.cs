/*
 * Carries the new window width and height; null until set.
 */
namespace Welvidex.Opentree.Application;

public class WindowDimensionsChangedRequest
{
    public ViewDimensionsDto Dimensions { get; set; }
}
