// Stand-in for Autofac.Extras.Bootstrap (no registry serves it): the registration attributes and
// their scope values, as the parts name them. ContainerBuilderExtensions.ScanAssembly reads them.
using System;

namespace Autofac.Extras.Bootstrap
{
    /// <summary>Lifetime of a class registered with [IocType]; several names stand for one lifetime.</summary>
    public enum InstanceScope
    {
        PerDependency = 0,
        /// <summary>One instance per lifetime scope, so each Owned unit of work has its own.</summary>
        PerLifetime = 1,
        SingleInstance = 2,
        InstancePerUi = 3,
        /// <summary>One instance for the container (its root scope), whichever scope resolves it.</summary>
        InstancePerLifetimeScope = 4,
        Hierarchical = PerLifetime,
        Shared = SingleInstance,
        Single = SingleInstance,
        Singleton = SingleInstance,
    }

    public enum IocTypeScope { PerDependency, SingleInstance }

    public enum IocTypeResolve { Default, AutoResolve }

    public enum InstanceRegistrationType { Default, Singleton, Factory }

    public enum IocTypes { PerDependency, RenewPerDependency }

    public enum IocService { AsImplementedInterfaces, AsSelf }

    /// <summary>Lifetime of an aggregate service; several names stand for one lifetime.</summary>
    public enum AggregateServiceInstanceScope
    {
        PerDependency = 0,
        InstancePerDependency = PerDependency,
        Transient = PerDependency,
        PerCall = PerDependency,
        NewInstancePerAggregate = PerDependency,
        Instance = PerDependency,
        InstancePerViewModel = PerDependency,
        LocalModelScope = PerDependency,
        SingleInstanceNoScope = 1,
        Runtime = SingleInstanceNoScope,
        LifetimeScope = 2,
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class IocTypeAttribute : Attribute
    {
        public IocTypeAttribute() { }

        /// <summary>Registers the class as the given service types only.</summary>
        public IocTypeAttribute(params Type[] services) { Services = services; }

        public IocTypeAttribute(InstanceScope instanceScope) { InstanceScope = instanceScope; }

        public IocTypeAttribute(IocTypeScope scope)
        {
            InstanceScope = scope == IocTypeScope.SingleInstance ? InstanceScope.SingleInstance : InstanceScope.PerDependency;
        }

        /// <summary>A factory registration is built anew on each call, with the arguments handed in.</summary>
        public IocTypeAttribute(InstanceRegistrationType registrationType)
        {
            if (registrationType == InstanceRegistrationType.Singleton) InstanceScope = InstanceScope.SingleInstance;
        }

        /// <summary>Every class is registered as itself and as its interfaces, new on each resolve unless scoped.</summary>
        public IocTypeAttribute(IocTypes types, IocService service) { }

        public Type[] Services { get; }
        public InstanceScope InstanceScope { get; set; }
        public string Key { get; set; }
        public string[] Keys { get; set; }
        /// <summary>AutoResolve: built from the input each caller hands in, so new on each resolve whatever the scope.</summary>
        public IocTypeResolve Resolve { get; set; }
        public bool ExternallyOwned { get; set; }
        /// <summary>Ignores the registration type: the class is registered, new on each resolve.</summary>
        public bool IocIgnoreRegistration { get; set; }
        public Type IocExternalFactoryKey { get; set; }
        public bool IocUseAggregateServiceFactory { get; set; }
        public bool IocUseInstanceWithParameters { get; set; }
    }

    [AttributeUsage(AttributeTargets.Interface, Inherited = false)]
    public sealed class IocAggregateServiceAttribute : Attribute
    {
        public IocAggregateServiceAttribute() { }

        public IocAggregateServiceAttribute(AggregateServiceInstanceScope instanceScope) { InstanceScope = instanceScope; }

        public AggregateServiceInstanceScope InstanceScope { get; set; }
    }

    /// <summary>Runs a command (an <see cref="AbstractIocInterceptorCommand"/>) on each activated instance.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class IocActivationCommandAttribute : Attribute
    {
        public Type CommandType { get; set; }
    }
}

namespace Autofac.Extras.DynamicProxy
{
    /// <summary>Names the interceptor service that wraps every class implementing the marked interface.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public sealed class InterceptAttribute : Attribute
    {
        public InterceptAttribute(Type interceptorService) { InterceptorService = interceptorService; }

        public Type InterceptorService { get; }
    }
}
