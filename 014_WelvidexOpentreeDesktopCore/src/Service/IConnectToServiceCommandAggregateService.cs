/*
 * IoC aggregate giving a command a cluster model factory, the network domain, the core model and
 * application info.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core.Service
{
    [IocAggregateService]
    internal interface IConnectToServiceCommandAggregateService
    {
        Func<IClusterModel> CreateClusterModel { get; set; }

        INetworkDomain NetworkDomain { get; set; }

        ICoreModel CoreModel { get; set; }

        IApplicationInfo ApplicationInfo { get; set; }
    }
}
