/*
 * Gives the handler for view-not-found exceptions the application messenger and the view mediator.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IViewNotFoundExceptionHandlerAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
        IViewMediator ViewMediator { get; set; }
    }
}
