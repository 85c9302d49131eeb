using System;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Passed to DialogComplete and returned. SelectedPath is filled even on cancel.
    /// </summary>
    public class FolderBrowserDialogResult: EventArgs
    {
        /// <summary>
        /// Accepted dialog.
        /// </summary>
        public bool DialogAccepted { get; set; }

        /// <summary>
        /// The selected folder path.
        /// </summary>
        public string SelectedPath { get; set; }
    }
}
