/*
 * Builds the Autofac container by scanning assemblies in a fixed order: first the one that holds
 * IUnitOfWork, then each named assembly, then the executing assembly, and last the entry assembly
 * when it is a different one.
 */
using System;
using System.Reflection;
using Autofac;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    internal static class InitialiseIocContainer
    {
        public static IContainer Initialise(params string[] assemblyNames)
        {
            var container = new ContainerBuilder();
            container.ScanAssembly(typeof(IUnitOfWork).Assembly);

            foreach (var assemblyName in assemblyNames)
            {
                // Each name is loaded into the current AppDomain before it is scanned, so a name
                // that cannot be resolved stops the build.
                var assembly = AppDomain.CurrentDomain.Load(assemblyName);
                container.ScanAssembly(assembly);
            }

            var assemblyBeingExecutedNow = Assembly.GetExecutingAssembly();
            container.ScanAssembly(assemblyBeingExecutedNow);

            var editEntryAssembly = Assembly.GetEntryAssembly();
            // GetEntryAssembly can return null. The Equals check keeps the executing assembly from
            // being scanned a second time.
            if (editEntryAssembly != null && !assemblyBeingExecutedNow.Equals(editEntryAssembly))
            {
                container.ScanAssembly(editEntryAssembly);
            }

            return container.Build();
        }
    }
}
