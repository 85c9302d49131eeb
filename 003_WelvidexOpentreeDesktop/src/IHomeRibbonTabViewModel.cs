/*
 * Declares the home ribbon tab view model, which is initialised asynchronously for a given view
 * identifier.
 */
using Welvidex.Opentree.Application;
using Autofac.Extras.Bootstrap;
using System;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public interface IHomeRibbonTabViewModel : IRibbonTabViewModel
    {
        Task Initialise(Guid viewId);
    }
}
