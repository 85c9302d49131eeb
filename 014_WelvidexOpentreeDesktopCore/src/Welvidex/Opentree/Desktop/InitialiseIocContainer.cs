using System;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Core;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
	/// <summary>
	/// Initial configuration of the Autofac container.
	/// </summary>
	static class InitialiseIocContainer
	{
		/// <summary>
		/// Initialises the Autofac container to be injected with types from the relevant assemblies and creates it.
		/// </summary>
		/// <param name="assemblyNames">A collection of assembly names to be injected.</param>
		/// <returns>The finished <see cref="IContainer"/></returns>
		public static IContainer Initialise(params string[] assemblyNames)
		{
			var cb = new ContainerBuilder();

			// Load the local cabinets
			cb.ScanAssembly(typeof(IUnitOfWork).Assembly);

			foreach(string assemblyName in assemblyNames)
			{
				// Each name must resolve to a loadable assembly; a missing one throws, and no
				// container is built.
				var assembly = AppDomain.CurrentDomain.Load(assemblyName);
				cb.ScanAssembly(assembly);
			}

			var thisAssembly = Assembly.GetExecutingAssembly();
			cb.ScanAssembly(thisAssembly);

			// This entry will return null when the caller is a test
			var entryAssembly = Assembly.GetEntryAssembly();
			// Skipping the entry assembly when it is this assembly avoids scanning, and so
			// registering, the same types twice.
			if(entryAssembly != null && !thisAssembly.Equals(entryAssembly))
			{
				cb.ScanAssembly(entryAssembly);
			}

			return cb.Build();
		}
	}
}
