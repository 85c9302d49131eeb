/*
 * Dependency bundle, marked instance-per-dependency, for the basic folder details action. It holds
 * the messenger and view mediator, factories for a message box view and its view model, and Owned
 * unit-of-work factories for getting and posting folder details.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IBasicFolderDetailsActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewMediator ViewMediator { get; set; }

        Func<MessageBoxViewModelInput, IMessageBoxViewModel> CreateMessageBoxViewModel { get; set; }

        Func<MessageBoxViewInput, IMessageBoxView> CreateMessageBoxView { get; set; }

        Func<BasicFolderDetailsActionGetUowInput, Owned<IBasicFolderDetailsActionGetUow>> BasicFolderDetailsActionGetUow { get; set; }

        Func<BasicFolderDetailsActionPostUowInput, Owned<IBasicFolderDetailsActionPostUow>> BasicFolderDetailsActionPostUow { get; set; }
    }
}
