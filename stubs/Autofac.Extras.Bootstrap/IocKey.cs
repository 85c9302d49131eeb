// Stand-in for Autofac.Extras.Bootstrap (no registry serves it): a registration key handed to an
// aggregate service member, and the resolver that such a member returns.
namespace Autofac.Extras.Bootstrap
{
    public sealed class IocKey
    {
        public IocKey(string key) { Key = key; }

        public string Key { get; }
    }

    public interface IIocKeyedTypeResolver<out T>
    {
        /// <summary>The instance registered under the key, or null where none is.</summary>
        T ResolvedType { get; }
    }
}
