using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// What the message box resolves from the container: the view mediator that closes it.
    /// </summary>
    [IocAggregateService]
    internal interface IMessageBoxAggregateService
    {
        IViewMediator ViewMediator { get; set; }
    }
}
