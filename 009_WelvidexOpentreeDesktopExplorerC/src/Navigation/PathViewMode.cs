/*
 * Modes of the navigation path view.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public enum PathViewMode
    {
        /// <summary>
        /// This member is zero, so a default or unset PathViewMode is Initialising.
        /// </summary>
        Initialising  = 0,
        Address        = 1,
        Search        = 2
    }
}
