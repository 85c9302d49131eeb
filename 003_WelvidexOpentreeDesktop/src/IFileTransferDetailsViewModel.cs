/*
 * Declares a view model for one file transfer: file name, start time and a replaceable summary
 * view model.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Serilog;
using System;

namespace Welvidex.Opentree.Desktop
{
    public interface IFileTransferDetailsViewModel : IViewModel
    {
        string Filename { get; set; }

        DateTime StartTime { get; set; }

        IViewModel Summary { get; set; }
    }
}
