/*
 * Declares a summary view model for a file transfer in progress, holding an integer progress
 * value.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Serilog;
using System;

namespace Welvidex.Opentree.Desktop
{
    public interface IFileTransferProgressSummaryViewModel : IViewModel
    {
        int Progress { get; set; }
    }
}
