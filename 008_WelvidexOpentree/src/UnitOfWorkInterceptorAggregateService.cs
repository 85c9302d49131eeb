/*
 * Aggregate-service contract supplying a unit-of-work context flag and a transaction register.
 */
namespace Welvidex.Opentree
{
    using Autofac.Extras.Bootstrap;

    [IocAggregateService]
    public interface IUnitOfWorkInterceptorAggregateService
    {
        IUnitOfWorkContext UowContext { get; set; }

        ITransactionRegister Transaction { get; set; }
    }

    public interface IUnitOfWorkContext
    {
        bool IsInUow { get; set; }
    }
}
