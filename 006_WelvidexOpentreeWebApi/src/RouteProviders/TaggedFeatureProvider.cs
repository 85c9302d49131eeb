/*
 * Builds the MVC controller list from attributes rather than from the application parts. Every
 * type in the given assemblies that carries a TaggedRouteAttribute whose tag is among the
 * configured tags is registered as a controller. The parts argument is not consulted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;

namespace Welvidex.Opentree.WebApi.RouteProviders
{
    /// <summary>
    /// Controller feature provider
    /// </summary>
    public class TaggedFeatureProvider : IApplicationFeatureProvider<ControllerFeature>
    {
        /// <summary>
        /// Assemblies
        /// </summary>
        private IEnumerable<Assembly> _assemblies;

        /// <summary>
        /// Tags
        /// </summary>
        private IEnumerable<string> _tags;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaggedFeatureProvider" /> class.
        /// </summary>
        /// <param name="assemblies">Assemblies.</param>
        /// <param name="tags">Tags</param>
        public TaggedFeatureProvider(IEnumerable<Assembly> assemblies, IEnumerable<string> tags)
        {
            _assemblies = assemblies ?? throw new ArgumentNullException(nameof(assemblies));
            _tags = tags ?? throw new ArgumentNullException(nameof(tags));
        }

        /// <summary>
        /// Populates the feature.
        /// </summary>
        /// <param name="parts">Parts</param>
        /// <param name="feature">Feature</param>
        public void PopulateFeature(IEnumerable<ApplicationPart> parts, ControllerFeature feature)
        {
            // A type qualifies when any of its tags equals any configured tag, compared by
            // ordinal, case-sensitive string equality. For example, a class tagged "api" and
            // "admin" is picked when the tags are {"admin"} but not when they are {"Admin"}. Only
            // attributes declared directly on the type count, not ones on base classes.
            var controllers = _assemblies
                .SelectMany(a => a.GetTypes())
                .Where(t => t.GetCustomAttributes(typeof(TaggedRouteAttribute), false)
                    .OfType<TaggedRouteAttribute>()
                    .Select(a => a.Tag)
                    .Intersect(_tags)
                    .Any())
                .ToList();

            foreach (var controllerType in controllers)
            {
                feature.Controllers.Add(controllerType.GetTypeInfo());
            }
        }
    }
}
