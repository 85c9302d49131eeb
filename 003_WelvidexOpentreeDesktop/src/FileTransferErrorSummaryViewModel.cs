/*
 * Holds the view model shown when a file transfer fails. Its input type is empty, and the
 * constructor only stores that input after a null check, leaving all behaviour to
 * AbstractViewModel.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Diagnostics.CodeAnalysis; 

namespace Welvidex.Opentree.Desktop
{
    public class FileTransferErrorSummaryViewModelInput
    {
    }

    [IocType]
    [SuppressMessage(
        "Security",
        "CA3075:Insecure DTD processing in XML",
        Justification = "Does not process XML.")]
    internal class FileTransferErrorSummaryViewModel : AbstractViewModel, IFileTransferErrorSummaryViewModel
    {
        private readonly FileTransferErrorSummaryViewModelInput _input;        

        public FileTransferErrorSummaryViewModel(FileTransferErrorSummaryViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
    }
}
