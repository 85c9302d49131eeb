/*
 * IoC-marked aggregate interface bundling one dependency, the settable core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface IGetAllColumnDefinitionsUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
    }
