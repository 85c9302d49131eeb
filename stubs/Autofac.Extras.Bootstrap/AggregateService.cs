// Stand-in for Autofac.Extras.Bootstrap (no registry serves it): an [IocAggregateService]
// interface becomes a Castle DynamicProxy whose every property resolves from the lifetime scope the
// proxy was resolved in. A Func property resolves on each call, its arguments handed to the
// constructor; Owned<T>/IOwned<T> results get their own child scope; an IocKey argument selects a
// keyed registration and IIocKeyedTypeResolver<T> answers null where none is registered.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Autofac.Core;
using Castle.DynamicProxy;

namespace Autofac.Extras.Bootstrap
{
    internal static class AggregateService
    {
        internal static void Register(ContainerBuilder builder, Type serviceType, AggregateServiceInstanceScope scope)
        {
            var registration = builder
                .Register(c => IocRegistration.Generator.CreateInterfaceProxyWithoutTarget(serviceType, new Interceptor(c.Resolve<ILifetimeScope>())))
                .As(serviceType);
            switch (scope)
            {
                case AggregateServiceInstanceScope.SingleInstanceNoScope:
                    registration.SingleInstance();
                    break;
                case AggregateServiceInstanceScope.LifetimeScope:
                    registration.InstancePerLifetimeScope();
                    break;
                default:
                    registration.InstancePerDependency();
                    break;
            }
        }

        private sealed class Interceptor : IInterceptor
        {
            private static readonly MethodInfo ResolveMethod = typeof(Interceptor).GetMethod(nameof(Resolve), BindingFlags.NonPublic | BindingFlags.Instance);

            private readonly ILifetimeScope _scope;
            private readonly ConcurrentDictionary<MethodInfo, Delegate> _factories = new ConcurrentDictionary<MethodInfo, Delegate>();

            public Interceptor(ILifetimeScope scope)
            {
                _scope = scope;
            }

            public void Intercept(IInvocation invocation)
            {
                var method = invocation.Method;
                var returnType = method.ReturnType;
                if (returnType == typeof(void))
                {
                    // Setters of the aggregate's properties change nothing.
                    return;
                }

                if (typeof(Delegate).IsAssignableFrom(returnType) && invocation.Arguments.Length == 0)
                {
                    invocation.ReturnValue = _factories.GetOrAdd(method, m => CreateFactory(m.ReturnType));
                    return;
                }

                invocation.ReturnValue = Resolve(returnType, method.GetParameters().Select(p => p.ParameterType).ToArray(), invocation.Arguments);
            }

            private Delegate CreateFactory(Type delegateType)
            {
                var invoke = delegateType.GetMethod("Invoke");
                var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
                var call = Expression.Call(
                    Expression.Constant(this),
                    ResolveMethod,
                    Expression.Constant(invoke.ReturnType),
                    Expression.Constant(parameters.Select(p => p.Type).ToArray()),
                    Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))));
                return Expression.Lambda(delegateType, Expression.Convert(call, invoke.ReturnType), parameters).Compile();
            }

            private object Resolve(Type resultType, Type[] argumentTypes, object[] arguments)
            {
                var key = arguments.OfType<IocKey>().FirstOrDefault();
                var parameters = arguments
                    .Select((a, i) => (Parameter)new TypedArgument(argumentTypes[i], a))
                    .Where((p, i) => !(arguments[i] is IocKey))
                    .ToArray();

                if (resultType.IsGenericType)
                {
                    var definition = resultType.GetGenericTypeDefinition();
                    var valueType = resultType.GetGenericArguments()[0];
                    if (definition == typeof(Owned<>) || definition == typeof(IOwned<>))
                    {
                        var child = _scope.BeginLifetimeScope();
                        try
                        {
                            var value = ResolveService(child, valueType, key, parameters, false);
                            return Activator.CreateInstance(typeof(Owned<>).MakeGenericType(valueType), value, child);
                        }
                        catch
                        {
                            child.Dispose();
                            throw;
                        }
                    }

                    if (definition == typeof(IIocKeyedTypeResolver<>))
                    {
                        var value = ResolveService(_scope, valueType, key, parameters, true);
                        return Activator.CreateInstance(typeof(KeyedTypeResolver<>).MakeGenericType(valueType), value);
                    }
                }

                return ResolveService(_scope, resultType, key, parameters, false);
            }

            private static object ResolveService(IComponentContext context, Type type, IocKey key, Parameter[] parameters, bool optional)
            {
                Service service = key == null ? new TypedService(type) : new KeyedService(key.Key, type);
                return optional ? context.ResolveOptionalService(service, parameters) : context.ResolveService(service, parameters);
            }
        }

        /// <summary>Hands an argument to the constructor parameter its declared type fits.</summary>
        private sealed class TypedArgument : ConstantParameter
        {
            public TypedArgument(Type type, object value)
                : base(value, p => p.ParameterType.IsAssignableFrom(type))
            {
            }
        }

        private sealed class KeyedTypeResolver<T> : IIocKeyedTypeResolver<T>
        {
            public KeyedTypeResolver(T resolvedType)
            {
                ResolvedType = resolvedType;
            }

            public T ResolvedType { get; }
        }
    }
}
