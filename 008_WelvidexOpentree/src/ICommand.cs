/*
 * Untyped and result-returning command contracts, marked for Autofac interface interception by
 * ICommandInterceptor.
 */
namespace Welvidex.Opentree
{
    using System.Threading.Tasks;
    using Autofac.Extras.DynamicProxy;

    [Intercept(typeof(ICommandInterceptor))]
    public interface ICommand
    {
        Task Execute();
    }

    [Intercept(typeof(ICommandInterceptor))]
    public interface ICommand<TReturnType>
    {
        Task<TReturnType> Execute();
    }
}
