using Castle.DynamicProxy;

namespace Welvidex.Opentree
{
    /// <summary>
    /// The interceptor that every <see cref="ICommand"/> call goes through.
    /// </summary>
    public interface ICommandInterceptor : IInterceptor
    {
    }
}
