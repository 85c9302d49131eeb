using System;

// ReSharper disable once CheckNamespace
namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Provides for a <see cref="System.Windows.Forms.FolderBrowserDialog"/> as a dialog to allow the user to choose a folder.
    /// </summary>
    public class FolderBrowserArgument
    {
        /// <summary>
        /// Gets or sets a value indicating whether the New Folder button appears in the folder browser dialog.
        /// True if the New Folder button is shown in the dialog box; otherwise, false. The default is false.
        /// </summary>
        public bool AllowNewFolderCreation { get; set; }

        /// <summary>
        /// Gets or sets the descriptive text displayed above the tree view control in the dialog box.
        /// The description to display. The default is an empty string ("").
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Event raised when the dialog is completed.
        /// </summary>
        public EventHandler<FolderBrowserDialogResult> DialogComplete { get; set; }
    }
}
