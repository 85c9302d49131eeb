/*
 * IoC-marked aggregate interface, with a fully qualified attribute, exposing the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [Autofac.Extras.Bootstrap.IocAggregateService]
    internal interface ICreateUserFileUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
