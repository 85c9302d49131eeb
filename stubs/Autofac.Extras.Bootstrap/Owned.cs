// Stand-in for Autofac.Extras.Bootstrap (no registry serves it): an owned instance, a resolved value
// with the lifetime scope that holds it; disposing it releases the scope and what it created.
using System;

namespace Autofac.Extras.Bootstrap
{
    public interface IOwned<out T> : IDisposable
    {
        T Value { get; }
    }

    public class Owned<T> : IOwned<T>
    {
        private readonly IDisposable _lifetime;

        public Owned(T value, IDisposable lifetime)
        {
            Value = value;
            _lifetime = lifetime;
        }

        public T Value { get; }

        public void Dispose() => _lifetime.Dispose();
    }
}
