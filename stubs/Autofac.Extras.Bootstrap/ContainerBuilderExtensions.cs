// Stand-in for Autofac.Extras.Bootstrap (no registry serves it): ScanAssembly, which registers an
// assembly's [IocType] classes and [IocAggregateService] interfaces on the real Autofac.
using System;
using System.Linq;
using System.Reflection;

namespace Autofac.Extras.Bootstrap
{
    public static class ContainerBuilderExtensions
    {
        /// <summary>An assembly that the builder has already scanned is not registered twice.</summary>
        public static ContainerBuilder ScanAssembly(this ContainerBuilder builder, Assembly assembly)
        {
            var scanned = "Autofac.Extras.Bootstrap.Scanned:" + assembly.FullName;
            if (builder.Properties.ContainsKey(scanned))
            {
                return builder;
            }

            builder.Properties[scanned] = assembly;
            foreach (var type in LoadableTypes(assembly))
            {
                var iocType = type.GetCustomAttribute<IocTypeAttribute>(false);
                if (iocType != null && type.IsClass && !type.IsAbstract)
                {
                    IocRegistration.RegisterType(builder, type, iocType);
                }

                var aggregate = type.GetCustomAttribute<IocAggregateServiceAttribute>(false);
                if (aggregate != null && type.IsInterface)
                {
                    AggregateService.Register(builder, type, aggregate.InstanceScope);
                }
            }

            return builder;
        }

        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
