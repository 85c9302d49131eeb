/*
 * Untyped and result-returning unit-of-work contracts with Run as entry point, marked for Autofac
 * interception by IUnitOfWorkInterceptor.
 */
namespace Welvidex.Opentree
{
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Autofac.Extras.DynamicProxy;

    [Intercept(typeof(IUnitOfWorkInterceptor))]
    public interface IUnitOfWork
    {
        Task Run();
    }

    [Intercept(typeof(IUnitOfWorkInterceptor))]
    public interface IUnitOfWork<TReturnType>
    {
        Task<TReturnType> Run();
    }
}
