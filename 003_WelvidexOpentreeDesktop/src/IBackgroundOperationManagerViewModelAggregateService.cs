/*
 * Dependency bundle, marked instance-per-dependency, holding the messenger and a factory that
 * builds the progress summary view model from its input object.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IBackgroundOperationManagerViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<BackgroundOperationProgressSummaryViewModelInput, IBackgroundOperationManagerProgressSummaryViewModel> CreateBackgroundOperationProgressSummaryViewModel { get; set; }
    }
}
