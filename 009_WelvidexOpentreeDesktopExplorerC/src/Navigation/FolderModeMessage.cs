using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Request to change folder mode interaction behavior
    /// </summary>
    public class FolderModeMessage
    {
        /// <summary>
        /// Folder mode - real time or when users triggers changes manually triggers changes
        /// </summary>
        public FolderMode Mode { get; }

        /// <summary>
        /// Create a new message
        /// </summary>
        /// <param name="mode">desired mode</param>
        public FolderModeMessage(FolderMode mode)
        {
            // The value is stored as given; this message does no range or validity check on the
            // mode.
            Mode = mode;
        }
    }
}
