// Stand-in for Autofac.Extras.Bootstrap (no registry serves it): registers one [IocType] class on
// Autofac with its scope and keys, wraps it in the Castle interceptors that its interfaces name
// with [Intercept], and runs its [IocActivationCommand] commands on each new instance.
using System;
using System.Linq;
using System.Reflection;
using Autofac.Builder;
using Autofac.Extras.DynamicProxy;
using Castle.DynamicProxy;

namespace Autofac.Extras.Bootstrap
{
    internal static class IocRegistration
    {
        internal static readonly ProxyGenerator Generator = new ProxyGenerator();

        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void RegisterType(ContainerBuilder builder, Type type, IocTypeAttribute iocType)
        {
            var services = iocType.Services ?? type.GetInterfaces().Where(i => i != typeof(IDisposable)).ToArray();
            var interceptors = services
                .SelectMany(s => s.GetInterfaces().Append(s))
                .SelectMany(InterceptorServices)
                .Distinct()
                .ToArray();

            var registration = builder.RegisterType(type).FindConstructorsWith(t => t.GetConstructors(AnyInstance));
            // A proxy is not the class, so an intercepted class is only its interfaces.
            var asServices = interceptors.Length == 0 ? services.Append(type).ToArray() : services;
            var keys = iocType.Keys ?? (iocType.Key != null ? new[] { iocType.Key } : null);
            if (keys != null)
            {
                foreach (var key in keys)
                {
                    foreach (var service in asServices)
                    {
                        registration.Keyed(key, service);
                    }
                }
            }
            else
            {
                registration.As(asServices);
            }

            var newOnEachResolve = iocType.IocIgnoreRegistration || iocType.Resolve == IocTypeResolve.AutoResolve;
            SetScope(registration, newOnEachResolve ? InstanceScope.PerDependency : iocType.InstanceScope);
            if (iocType.ExternallyOwned)
            {
                registration.ExternallyOwned();
            }

            if (interceptors.Length > 0)
            {
                registration.OnActivating(e => e.ReplaceInstance(Generator.CreateInterfaceProxyWithTargetInterface(
                    services[0],
                    services.Skip(1).ToArray(),
                    e.Instance,
                    InterceptOnlyMarked,
                    interceptors.Select(i => (IInterceptor)e.Context.Resolve(i)).ToArray())));
            }

            var commands = type.GetCustomAttributes<IocActivationCommandAttribute>(true).Select(a => a.CommandType).ToArray();
            if (commands.Length > 0)
            {
                registration.OnActivated(e =>
                {
                    foreach (var commandType in commands)
                    {
                        var constructor = commandType.GetConstructors(AnyInstance).First();
                        var arguments = constructor.GetParameters()
                            .Select((p, i) => i == 0 ? e.Instance : e.Context.Resolve(p.ParameterType))
                            .ToArray();
                        ((AbstractIocInterceptorCommand)constructor.Invoke(arguments)).Execute();
                    }
                });
            }
        }

        private static readonly ProxyGenerationOptions InterceptOnlyMarked = new ProxyGenerationOptions { Selector = new MarkedInterfaceSelector() };

        private static Type[] InterceptorServices(Type service) =>
            service.GetCustomAttributes<InterceptAttribute>(false).Select(a => a.InterceptorService).ToArray();

        /// <summary>A member goes through the interceptors that its own interface names; others reach the target directly.</summary>
        private sealed class MarkedInterfaceSelector : IInterceptorSelector
        {
            public IInterceptor[] SelectInterceptors(Type type, MethodInfo method, IInterceptor[] interceptors)
            {
                var named = InterceptorServices(method.DeclaringType);
                return interceptors.Where(i => named.Any(n => n.IsInstanceOfType(i))).ToArray();
            }
        }

        private static void SetScope<TActivatorData, TStyle>(IRegistrationBuilder<object, TActivatorData, TStyle> registration, InstanceScope scope)
        {
            switch (scope)
            {
                case InstanceScope.SingleInstance:
                case InstanceScope.InstancePerUi:
                case InstanceScope.InstancePerLifetimeScope:
                    registration.SingleInstance();
                    break;
                case InstanceScope.PerLifetime:
                    registration.InstancePerLifetimeScope();
                    break;
                default:
                    registration.InstancePerDependency();
                    break;
            }
        }
    }
}
