using System;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Provides properties and methods for defining a common dialog box that displays the file system to allow the user to select one or more local files to open.
    /// </summary>
    public class OpenFileDialogArgument
    { 
        /// <summary>
        /// Gets or sets a value indicating whether the dialog box allows multiple files to be selected.
        /// If true the user can select multiple files.
        /// </summary>
        public bool AllowMultiselect { get; set; }

        /// <summary>
        /// Gets or sets the file dialog box title.
        /// The file dialog box title. The default value is an empty string ("").
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog box displays a warning if the user specifies a path that does not exist.
        /// If true the dialog box displays a warning if the user specifies a file name that does not exist.
        /// </summary>
        public bool CheckPathExists { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the dialog box automatically adds an extension to a file name if the user omits the extension.
        /// 
        /// </summary>
        public bool AddExtension { get; set; }

        /// <summary>
        /// Gets or sets the current file name filter string, which determines the choices that appear in the "Save as file type" or "Files of type" box in the dialog box.
        /// This filter string can be one or more file types separated by |. Sample 'Worksheets|*.xlsx'
        /// The file filtering options available in the dialog box.
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog box accepts only valid Win32 file names.
        /// If true the dialog box accepts only valid Win32 file names.
        /// </summary>
        public bool ValidateNames { get; set; }

        /// <summary>
        /// Gets or sets the default file name extension. The returned string does not include the period.
        /// The default file extension. The returned string does not include the period.
        /// </summary>
        public string DefaultExt { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog box restores the current directory before closing.
        /// If true the file dialog box restores the current directory to its original value if the user changed the directory while searching for files.
        /// </summary>
        public bool RestoreDirectory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the file dialog displays a warning if the user specifies a file name that does not exist.
        /// If true the dialog box displays a warning if the user specifies a file name that does not exist.
        /// </summary>
        public bool CheckFileExists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the read-only check box is selected.
        /// True if the read-only check box is selected; otherwise, false. The default value is false.
        /// </summary>
        public bool ShowReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the initial directory displayed by the file dialog box.
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog box allows multiple files to be selected.
        /// If true the user can select multiple files.
        /// </summary>
        public bool MultiSelect { get; set; }

        /// <summary>
        /// Event raised when the dialog is completed.
        /// </summary>
        public EventHandler<OpenFileDialogResult> DialogComplete { get; set; }
    }

    /// <summary>
    /// Event arguments from the <see cref="OpenFileDialogArgument"/>.
    /// Used for triggering events.
    /// </summary>
    public class OpenFileDialogResult: EventArgs
    {
        /// <summary>
        /// The selected file names.
        /// </summary>
        public System.Collections.Generic.IList<System.String> FileNames { get; set; }

        /// <summary>
        /// The selected file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Accepted dialog.
        /// </summary>
        public bool DialogAccepted { get; set; }
    }
}
