using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// What the picker dialog resolves from the container: the view mediator that closes it.
    /// </summary>
    [IocAggregateService]
    internal interface IPickerDialogViewModelAggregateSevice
    {
        IViewMediator ViewMediator { get; set; }
    }
}
