using Castle.DynamicProxy;

namespace Welvidex.Opentree
{
    /// <summary>
    /// The interceptor that every <see cref="IUnitOfWork"/> run goes through.
    /// </summary>
    public interface IUnitOfWorkInterceptor : IInterceptor
    {
    }
}
