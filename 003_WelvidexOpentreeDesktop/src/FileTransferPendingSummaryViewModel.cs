/*
 * Holds the view model for a pending file transfer. It has an empty input type that the
 * constructor only checks for null and stores, so all behaviour is inherited.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop
{
    public class FileTransferPendingSummaryViewModelInput
    {
    }

    [IocType]
    internal class FileTransferPendingSummaryViewModel : AbstractViewModel, IFileTransferPendingSummaryViewModel
    {
        private readonly FileTransferPendingSummaryViewModelInput _input;        

        public FileTransferPendingSummaryViewModel(FileTransferPendingSummaryViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
    }
}
