/*
 * Holds the integer progress value shown for a file transfer. Its input type is empty and is only
 * checked for null.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop
{
    public class FileTransferProgressSummaryViewModelInput
    {
    }

    [IocType]
    internal class FileTransferProgressSummaryViewModel : AbstractViewModel, IFileTransferProgressSummaryViewModel
    {
        private readonly FileTransferProgressSummaryViewModelInput _input;

        /// <summary>
        /// Gets or sets the file progress.
        /// </summary>
        public int Progress
        {
            get => _progress;
            // Stores the value as given, with no clamping, and raises a change notification on
            // every assignment, even when the value is unchanged.
            set
            {
                _progress = value;
                OnPropertyChanged(nameof(Progress));
            }
        }

        private int _progress;

        public FileTransferProgressSummaryViewModel(FileTransferProgressSummaryViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
    }
}
