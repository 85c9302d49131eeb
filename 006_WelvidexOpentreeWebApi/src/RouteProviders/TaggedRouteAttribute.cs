using System;

namespace Welvidex.Opentree.WebApi.RouteProviders
{
    /// <summary>
    /// Tagged Route attribute for custom Http routing on controllers
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class TaggedRouteAttribute : Attribute
    {
        /// <summary>
        /// Gets the Tag
        /// </summary>
        public string Tag { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaggedRouteAttribute" /> class.
        /// </summary>
        /// <param name="tag">Tag</param>
        public TaggedRouteAttribute(string tag)
        {
            // No validation: a null or empty tag is kept. Several attributes may be put on one
            // class to give it several tags.
            Tag = tag;
        }
    }
}
