/*
 * Holds a flag that UnitOfWorkInterceptor sets on each intercepted call.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree
{
    [IocType(InstanceScope.Hierarchical)]
    internal class UnitOfWorkContext : IUnitOfWorkContext
    {
        public bool IsInUow { get; set; }
    }
}
