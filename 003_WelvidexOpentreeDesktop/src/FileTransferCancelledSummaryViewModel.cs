/*
 * Holds the view model shown for a cancelled file transfer. Its input type carries no data, and
 * the constructor only stores that input after rejecting null, so everything it exposes comes from
 * AbstractViewModel.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Diagnostics.CodeAnalysis; 

namespace Welvidex.Opentree.Desktop
{
    public class FileTransferCancelledSummaryViewModelInput
    {
    }

    [IocType]
    [SuppressMessage(
        "Security",
        "CA3075:Insecure DTD processing in XML",
        Justification = "Does not process XML.")]
    internal class FileTransferCancelledSummaryViewModel : AbstractViewModel, IFileTransferCancelledSummaryViewModel
    {
        private readonly FileTransferCancelledSummaryViewModelInput _input;        

        public FileTransferCancelledSummaryViewModel(FileTransferCancelledSummaryViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
    }
}
